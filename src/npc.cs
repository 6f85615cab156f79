/*
 * NPC list entry: setName shows the entry and labels it, and OnClick opens the npcmsg panel
 * through npcshow.show with the stored name.
 */
using UnityEngine;
using UnityEngine.UI;
public class npc : MonoBehaviour {
    public Text nameTx;
    public string Name;
    public string Des;
    public int per;//明杀概率
    public string say;
    public GameObject npcmsg;
    public void setName(string npcname) {
        this.gameObject.SetActive(true);
        this.Name = npcname;
        nameTx.text = npcname;
    }
    public void OnClick() {
        //展示具体信息
        Debug.LogError("我就是" + this.Name);
        this.npcmsg.SetActive(true);
        this.npcmsg.GetComponent<npcshow>().show(this.Name);
    }
    public void show() {
        
    }
    public void qiecuo() {
        //切磋
    }
    public void kill() {
        
    }
}
