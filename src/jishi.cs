/*
 * Game clock driven by InvokeRepeating. Do ticks the saved jishi counter once per second, heals 1
 * hp, and auto-collects the selected idle job when its check allows. Do2 records wall-clock
 * seconds as 离线时间 and runs 江湖 idle combat. savedata and Do3 fire every 300 seconds to push data
 * and to announce free 元宝.
 */
using UnityEngine;
using UnityEngine.UI;
public class jishi : MonoBehaviour {
    public GameObject shuxing;
    public GameObject 任务;
    public GameObject 江湖;
    int timenow;
	// Use this for initialization
	void Start () {
        timenow = PlayerPrefs.GetInt("jishi");
        InvokeRepeating("Do", 1,1f);
        InvokeRepeating("Do2", 2, 0.5f);
        InvokeRepeating("savedata", 3,  300f);
        InvokeRepeating("Do3", 2, 300f);
    }
    void savedata() {
        GameObject.Find("Main Camera").GetComponent<demo>().updateData();
    }

    void Do() {
        // The counter is re-read from PlayerPrefs each tick, so writes made elsewhere are not
        // overwritten by a stale field.
        this.timenow = PlayerPrefs.GetInt("jishi");
        //本身记时就是1s，现在计时改成1次1秒。
        timenow = timenow + 1;
        me.SetInt("jishi", timenow);
        shuxingReresh();
        if (任务.GetComponent<job>().guajiItem != null && 任务.activeSelf) {
            GameObject item = 任务.GetComponent<job>().guajiItem;
            if (item.GetComponent<jobmsg>().check() == 1) {
                item.GetComponent<jobmsg>().OnClick();
            }
        }
    }
    void Do2() {
        int timenow = (int)(System.DateTime.Now - System.DateTime.Parse("1970-1-1")).TotalSeconds;
        me.SetInt("离线时间", timenow);
        if (江湖.activeSelf) {
            江湖.GetComponent<guanqialist>().guaji();
        }
    }
    void Do3() {
        int lasttime = me.GetInt("元宝上次冷却时间");
        int nowTime = PlayerPrefs.GetInt("jishi");
        // This compares counter ticks, one per second, so 5*60 is five minutes of play since the
        // last claim.
        if (nowTime - lasttime > (5 * 60)) {
            PlayerPrefs.SetString("tishiwenzi", "你有免费元宝可以在黑市领取");
        }
    }
    //自动回血
    void shuxingReresh() {
        //hp
        if (PlayerPrefs.GetInt("hp") < shuxing.GetComponent<shuxing>().getmaxhp()) {
            shuxing.GetComponent<shuxing>().addhp(1);
        }
    }
}
