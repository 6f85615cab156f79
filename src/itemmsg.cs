/*
 * Item info box: show fills the name and description from an itemdic, and useItem forwards to the
 * item on 当前物品 (set by item.showItemUI), then moves the box to x 550.
 */
using UnityEngine;
using UnityEngine.UI;
public class itemmsg : MonoBehaviour {
    public Text msg;
    public Text des;
    public GameObject 当前物品;
    public void show(itemdic dic) {
        msg.text = dic.itemname;
        des.text = dic.des;
    }

    public void useItem() {
        Debug.LogError("开始使用当前物品");
        当前物品.GetComponent<item>().useItem();
        this.transform.localPosition = new Vector2(550f, this.transform.localPosition.y);
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
