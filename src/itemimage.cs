/*
 * Equipment slot label whose text is tinted by the color tier in myDic and which opens the bag's
 * equipshow panel on itself; shengji and jinhua only log.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class itemimage : MonoBehaviour {
    public Dictionary<string,int> myDic = new Dictionary<string, int>();
    public Text tx;
    public void openUI() {
        GameObject.Find("背包").GetComponent<bag>().equipshow.GetComponent<equipshow>().ItemOb = this.gameObject;
        GameObject.Find("背包").GetComponent<bag>().equipshow.GetComponent<equipshow>().msgOB();
        GameObject.Find("背包").GetComponent<bag>().equipshow.SetActive(true);
    }
    public void shengji() {
        Debug.LogError("开始升级");
    }
    public void jinhua() {
        Debug.LogError("开始进化");
    }
    public void setTx(string arg) {
        int num = Random.Range(1, 99);
        // An empty myDic leaves the text untinted. A non-empty one must hold a color key or the
        // lookup throws, and tiers outside 1 to 5 also stay plain. Example: tier 3 and 剑 give
        // <color=#2881ef>剑</color>.
        if (myDic.Count > 0) {
            if (myDic["color"] == 1) {
                arg = "<color=#FFFFFF>" + arg + "</color>";
            } else if (myDic["color"] == 2) {
                arg = "<color=#2f832d>" + arg + "</color>";
            } else if (myDic["color"] == 3) {
                arg = "<color=#2881ef>" + arg + "</color>";
            } else if (myDic["color"] == 4) {
                arg = "<color=#FF00FF>" + arg + "</color>";
            }
            else if (myDic["color"] == 5) {
                arg = "<color=#FFFF00>" + arg + "</color>";
            }
         }
        tx.text = arg;
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
