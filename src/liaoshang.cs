/*
 * Healing panel: yunqi restores hp and 内力 to their maxima at once, dazuo adds a random amount of
 * 内力, and Update copies the source labels into this panel every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class liaoshang : MonoBehaviour {
    //气血
    public Text 原始气血;
    //内力
    public Text 原始内力;
    public Text 气血;
    public Text 内力;
    public void yunqi() {
        if (me.GetInt("hp") < me.GetInt("maxhp2") || PlayerPrefs.GetInt("neili") < PlayerPrefs.GetInt("maxneili")) {
            // hp goes through me, so it is mirrored into mudjson, while neili is written to
            // PlayerPrefs directly.
            me.SetInt("hp", me.GetInt("maxhp2"));
            PlayerPrefs.SetInt("neili", PlayerPrefs.GetInt("maxneili"));
            PlayerPrefs.SetString("tishiwenzi", "<color=#bb6007>你盘膝坐下，在内力的加持下开始疗伤，良久~你觉得伤势有所缓解，内力获得了恢复!</color>");
        } else {
            PlayerPrefs.SetString("tishiwenzi2", "你当前气血充沛无需疗伤!");
        }
        
    }
    public void dazuo() {
        string tishi = string.Empty;
        if (PlayerPrefs.GetInt("neili") >= PlayerPrefs.GetInt("maxneili")) {
            tishi = "内力已满，无需打坐！";
            Debug.LogError(tishi);
            PlayerPrefs.SetString("tishiwenzi", tishi);
            return;
        }
        int neili = PlayerPrefs.GetInt("neili");
        int maxneili = PlayerPrefs.GetInt("maxneili");
        // Integer Random.Range excludes its top, so maxneili 50 gives a gain of 1 to 5, and below
        // 10 the gain is always 1.
        int addNeili = 1 + Random.Range(0, maxneili / 10);
        neili = neili + addNeili;
        tishi = tishi + "你开始盘膝打坐,内力增加了"+ addNeili;
        me.SetInt("neili",neili);
        PlayerPrefs.SetString("tishiwenzi", tishi);
    }

    public void close() {
        this.gameObject.SetActive(false);
    }
    public void open() {
        this.gameObject.SetActive(true);
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        气血.text = 原始气血.text;
        内力.text = 原始内力.text;
    }
}
