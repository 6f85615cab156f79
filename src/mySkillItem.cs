/*
 * Skill list row. show reads the skill's level from PlayerPrefs, splits it into a square-root
 * stage and progress toward the next square, tints the name by pinzhi and marks equipped skills.
 * OnClick opens 我的技能信息框 with the stored name and level.
 */
using UnityEngine;
using UnityEngine.UI;
public class mySkillItem : MonoBehaviour {
    public Text skillTx;
    public string skillName;
    public int skilllevel;
    public int pinzhi;
    public void OnClick() {
        GameObject.Find("我的技能信息框").GetComponent<mySkillMsg>().show(skillName, skilllevel);
        Debug.LogError(this.name + "  OnClick");
    }
    public void setSkillLevel(int count) {
        this.skilllevel = count;
    }
    public void setSkillName(string arg) {
        this.skillName = arg;
    }

    public void show() {
        Debug.LogError(skillName + "...." + " show() " + "mySkillItem");
        this.skilllevel = PlayerPrefs.GetInt(skillName);
        //1 4 9 16
        float sqtLevel = Mathf.Pow(skilllevel, 0.5f);
        int SqrtLevelInt = (int)sqtLevel;
        // Stage s = floor(sqrt(level)) needs (s+1)² - s² = 2s+1 points. Example: level 10 gives s
        // 3, now 1 and max 7, shown as 3(1/7).
        int max = ((SqrtLevelInt + 1) * (SqrtLevelInt + 1)) - (SqrtLevelInt * SqrtLevelInt);
        int now = skilllevel - (SqrtLevelInt * SqrtLevelInt);
        string colorTxt = string.Empty;
        // Tiers of 1 or lower fall to white and 5 or higher to yellow, so every pinzhi gets a
        // color.
        if (pinzhi <= 1) {  //无
            colorTxt = "<color=#FFFFFF>" + skillName + "</color>";
        }
        if (pinzhi == 2) {  //绿
            colorTxt ="<color=#6adc5e>" + skillName+ "</color>";
        }
        if (pinzhi == 3) {  //蓝
            colorTxt ="<color=#48b8e7>" + skillName+ "</color>"; 
        }
        if (pinzhi == 4) {  //紫
            colorTxt ="<color=#f04bfb>" + skillName+ "</color>"; 
        }
        if (pinzhi >= 5) {  //黄
            colorTxt ="<color=#f1e800>" + skillName + "</color>";
        }
        // Three-character names get different padding to keep the numbers aligned.
        if (skillName.Length == 3) {
            skillTx.text = colorTxt + "<color=#2C4254FF>      " + SqrtLevelInt + "(" +  now + "/" + max + ")</color>";
        }else {
            skillTx.text = colorTxt + "<color=#2C4254FF>    " + SqrtLevelInt + "(" + now + "/" + max + ")</color>";
        }
        //备
        if (PlayerPrefs.GetInt(skillName + "/bei") > 0) {
            if (skillName.Length == 3) {
                skillTx.text = colorTxt + "<color=#2C4254FF>       [备]   " + SqrtLevelInt + "(" + now + "/" + max + ")</color>";
            }else {
                skillTx.text = colorTxt + "<color=#2C4254FF>   [备]   " + SqrtLevelInt + "(" + now + "/" + max + ")</color>";
            }
        }
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
