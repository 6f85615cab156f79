/*
 * NPC action button that opens the NPC技能 panel at the origin and fills it through npcskill.show.
 */
using UnityEngine;
using UnityEngine.UI;
public class menpainpc : MonoBehaviour {
    public Text nametx;
    public GameObject NPC技能;
    public void OnClick() {
        NPC技能.SetActive(true);
        GameObject go = NPC技能;
        go.transform.localPosition = new Vector2(0, 0f);
        //只有请教是弹出查看玩家技能，其他弹出其他技能
        if (this.gameObject.name == "请教") {
            string skillnname = PlayerPrefs.GetString("npcshowskill");
            go.GetComponent<npcskill>().show(skillnname);
        } else {
            go.GetComponent<npcskill>().show(this.gameObject.name);
        }

        Debug.LogError("你点击了" + nametx.text);
    }

    public void showname(string msg) {
        nametx.text = msg;
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
