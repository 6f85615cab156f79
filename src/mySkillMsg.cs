/*
 * Skill info box. show scans the InitXml skill dictionary for moves whose name matches the skill,
 * lists their skill_name values, moves the box to (197, 0) and titles it. equip passes the current
 * skill to showskill on 技能模板.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class mySkillMsg : MonoBehaviour {
    public GameObject 技能模板;
    public Text skillMsg;
    public string skillName;
    public int skillLevel;
    public GameObject Save;
    public Text skillDes;
	public void equip() {
        Debug.LogError("mySkillMsg ...equip()");
        this.技能模板.GetComponent<showskill>().equipSkill(this.skillName);
	}
    public void show(string name,int level) {
        Dictionary<int, skilldic> skillDic = Save.GetComponent<InitXml>().get_skill_dic();
        string skillAllName = string.Empty ;
        int Inum = 0;
        // Ids are read as 1 through Count, so they must be contiguous from 1.
        for (int num = 1; num <= skillDic.Count; num++) {
            string tempName = skillDic[num].name;
            if (name == tempName) {
                
                skillAllName = skillAllName + skillDic[num].skill_name;
                int newInum = Inum / 2;
                int Inum2 = newInum * 2;
                // Inum counts matches: even-numbered ones end with a newline, and odd ones end
                // with spaces (2 for four-character names, 6 for three). Matches A, B and C give
                // A, newline, B, spaces, C, newline.
                if (Inum2 == Inum) {
                    skillAllName = skillAllName + "\n";
                } else {
                    if (name.Length == 4) {
                        skillAllName = skillAllName + "  ";
                    } else if (name.Length == 3) {
                        skillAllName = skillAllName + "      ";
                    }
                }
                Inum = Inum + 1;
            }
        }

        skillDes.text = skillAllName;
        this.gameObject.transform.localPosition = new Vector2(197f,0f);
        this.skillName = name;
        this.skillLevel = level;
        this.skillMsg.text = name + "招式";
    }
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
