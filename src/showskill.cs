/*
 * Skill panel that finds every skill with a positive PlayerPrefs level, fills pre-made
 * `skillItemList` entries with name, level and tier, and shows a no-skills hint when none are
 * learned. `show` sets `save`, which `getpinzhi` needs. `equipSkill` keeps exactly one skill
 * marked with the `/bei` key.
 */
using UnityEngine;
using System.Collections.Generic;

public class showskill : MonoBehaviour {

	public UnityEngine.UI.Text tx;
	public GameObject mySkillItemPrefab;

	public GameObject grid;
	public GameObject 我的技能信息框;
	
	public GameObject 你没有学会任何技能;

	public Dictionary<int, skilldic> skill_dic = new Dictionary<int, skilldic> ();

	public List<GameObject>skillItemList=new List<GameObject>();


	Dictionary<string ,int>myskilldic=new Dictionary<string, int>();
	GameObject save;

	/// <summary>
	/// Tier is `(stage+2)/3` in integer math: stages 1-3 give 1, 4-6 give 2, 7 gives 3. An unknown
	/// skill gives 0.
	/// </summary>
	public int getpinzhi(string skillname){
		int pinzhi = 0;

		Dictionary<int, skilldic> skill_dic1 = new Dictionary<int, skilldic> ();
		
		skill_dic1 = save.GetComponent<InitXml>().get_skill_dic();

		for (int i = 1; i <= skill_dic1.Count; i++) {
			
			if (skill_dic1[i].name==skillname) {
				
				Debug.LogError(skillname+"skill_dic[i].stage=="+skill_dic1[i].stage);
				pinzhi = (skill_dic1[i].stage+2)/3;
				break;
			}
		}
		
		
		return pinzhi;
		
	}


	/// <summary>
	/// Clears the `/bei` mark only for skills already collected by `show`; a skill not yet in
	/// `myskilldic` keeps its mark.
	/// </summary>
	public void equipSkill(string arg){
		foreach (KeyValuePair<string,int> pair in myskilldic)
			{
			PlayerPrefs.DeleteKey (pair.Key+"/bei");
			}
		
		me.SetInt (arg + "/bei", 1);
		
		
		
		show ();
	}

	public void open(){
		
		我的技能信息框.transform.localPosition=new Vector2(671f,2.0f);
		show ();
		
		GetComponent<UIFadeTest>().UIShow();
	}
	
	public void close(){
		GetComponent<UIFadeTest>().UIHide();
	}

	public void show () {
		save = GameObject.Find ("Save");
		skill_dic = save.GetComponent<InitXml>().get_skill_dic();
		
		// Entries are only added or updated here and never removed, so a skill that once had a
		// level stays listed.
		for (int i = 1; i <= skill_dic.Count; i++) {
			
			string skillname=skill_dic [i].name;
			Debug.LogError("name =="+skillname);
			int mylevel = PlayerPrefs.GetInt(skillname);
			
			if (mylevel>0) {
				myskilldic[skillname]=mylevel;
				
			}
			
			
		}

		for (int i = 0; i < skillItemList.Count; i++) {
			skillItemList[i].SetActive(false);
		}

		string tempstr = string.Empty;
		int index = 0;
		int showstate = 1;
		foreach  (KeyValuePair<string ,int>pair in myskilldic)
		{
			tempstr += pair.Key;
			
			tempstr += "   ";
			tempstr += pair.Value;
			// Items are reused rather than created, so `skillItemList` must hold at least as many
			// objects as learned skills.
			GameObject myskillob = skillItemList[index];
			myskillob.SetActive(true);
			Debug.LogError(pair.Key+"myskillob.SetActive(true);");

			myskillob.GetComponent<mySkillItem>().setSkillName(pair.Key);
			myskillob.GetComponent<mySkillItem>().setSkillLevel(pair.Value);
			myskillob.GetComponent<mySkillItem>().pinzhi=getpinzhi(pair.Key);
			myskillob.GetComponent<mySkillItem>().show();
			myskillob.transform.SetParent(grid.transform);
			myskillob.transform.localScale = new Vector2(1f,1f);
			Debug.LogError("pair.Key=="+pair.Key);
			showstate=0;



			index++;
		}
		if(showstate==1)
		{
			Debug.LogError("你没有学会任何技能 的提示已经显示");
			// The hint is moved into view at the origin or off to x = 1000 instead of being
			// toggled on and off.
			你没有学会任何技能.transform.localPosition =	new Vector2(0,0);
		}
		else
		{
			你没有学会任何技能.transform.localPosition =	new Vector2(1000,0);
		}


		tx.text = tempstr;
	}
	
	void OnEnable(){
	}
	
	void Start () {
	}

	void Update () {
	
	}

}
