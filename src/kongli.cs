/*
 * Adjusts the 内力 level used for attacks in steps of one between 0 and maxneili/40, keeping it in
 * the kongli key and its label.
 */
using UnityEngine;
using UnityEngine.UI;
public class kongli : MonoBehaviour {
    //内力值显示
    public Text neiliNumTxt;
    //内力统一单位1 0-maxneili/40 前期maxneili＜40
    public int neiliNum;
    public void add(int num) {
        if (num == 1) {
            int nextNeiliNum = me.GetInt("kongli") + 1;
            Debug.LogError("nextNeiliNum==" + nextNeiliNum + "  me.GetInt(maxneili)/40==" + (me.GetInt("maxneili") / 40));
            // Integer division: maxneili 100 allows at most 2, and any maxneili under 40 allows 0.
            if (nextNeiliNum > me.GetInt("maxneili") / 40) {
                PlayerPrefs.SetString("tishiwenzi2", "最大内力不足，无法设置更高伤害");
                return;
            }
        }
        // Lowering below zero is ignored silently.
        if (neiliNum == 0 && num == -1) {
            return;
        }
        if (neiliNum == me.GetInt("maxneili") / 40 && num == 1) {
            PlayerPrefs.SetString("tishiwenzi2", "当前内力已达最大值");
            return;
        }
        neiliNum = neiliNum + num;
        neiliNumTxt.text = neiliNum + "";
        // The result is saved through me, so it also reaches mudjson.
        me.SetInt("kongli", neiliNum);
    }

    public void max() {

    }


    public void back() {
        this.gameObject.SetActive(false);
    }
    public void open() {
        this.gameObject.SetActive(true);
    }
    void Start() {
        neiliNum = me.GetInt("kongli");
        neiliNumTxt.text = neiliNum + "";
    }
}
