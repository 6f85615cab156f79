/*
 * Battle status panel. Each frame it polls PlayerPrefs keys that other code fills with our side's
 * and the enemy's status text, copies them into its labels, and deletes the key, so each posted
 * value is shown only once. Enabling the panel hides both result panels and clears the action-icon
 * grid. taopao ends the fight, grants rewards for a won 守门 or 土匪 fight, and deactivates the panel,
 * which in turn stops the sound through OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
public class hpshow : MonoBehaviour {
    public Text meTx;
    public Text meneiliTx;
    public Text diTx;
    public Text 我方名字;
    public Text 敌方名字;
    public GameObject 战斗精灵;
    public GameObject grid;
    public GameObject 战斗结束UI;
    public GameObject 战斗失败UI;
    void OnDisable() {
        GameObject.Find("Sound").GetComponent<SoundManager>().stop();
    }
    // Use this for initialization
    void Start () {
	}
    void OnEnable() {
        战斗结束UI.SetActive(false);
        战斗失败UI.SetActive(false);
        //清除上场生物行动图片
        for (int i = grid.transform.childCount - 1; i >= 0; i--) {
            GameObject.Destroy(grid.transform.GetChild(i).gameObject);
        }
    }
	// Update is called once per frame
	void Update () {
        if (PlayerPrefs.GetString("我方战斗状态").Length > 0) {
            meTx.text = PlayerPrefs.GetString("我方战斗状态");
            // The 内力 label is refreshed only together with a new status string, and the 内力 key
            // itself is not deleted.
            meneiliTx.text = PlayerPrefs.GetString("我方战斗状态内力");
            PlayerPrefs.DeleteKey("我方战斗状态");
        }
        if (PlayerPrefs.GetString("敌方战斗状态").Length > 0) {
            diTx.text = PlayerPrefs.GetString("敌方战斗状态");
            敌方名字.text = PlayerPrefs.GetString("敌方战斗名字");
            PlayerPrefs.DeleteKey("敌方战斗状态");
        }
	}
    public void taopao() {
        战斗精灵.GetComponent<combat>().IsFight = false;
        //当胜利的时候处理,守门,土匪,其他后续的
        if (GameObject.Find("守门") != null && 战斗结束UI.activeSelf) {
            string girl = PlayerPrefs.GetString("翻牌子宫女");
            int nowhaogandu = me.GetInt("好感度/"+ girl);
            nowhaogandu += 20;
            me.SetInt("好感度/"+ girl, nowhaogandu);
            GameObject.Find("守门").SetActive(false);
            PlayerPrefs.SetString("tishiwenzi", "你对" + girl + "说道，我已将那厮教训了一番\n" + "(" + girl + "对你的好感度增加了20)");
        }
        if (GameObject.Find("土匪") != null && 战斗结束UI.activeSelf) {
            GameObject.Find("土匪").SetActive(false);
            me.AddInt("exp",1000);
            me.AddInt("qianneng", 100);
            me.AddInt("灵草", 1);
            string s = "你增加了1000经验,100潜能，你获得了1颗灵草";
            PlayerPrefs.SetString("tishiwenzi", s);
        }
        this.gameObject.SetActive(false);
    }
}
