/*
 * Master panel that lists up to `NPCList.Count` fixed NPC names when enabled and may grant a timed
 * max-neili reward. It shows and hides itself through `UIFadeTest`, puts its action messages in
 * the PlayerPrefs key `tishiwenzi`, and refreshes the experience and potential labels every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class shimen : MonoBehaviour {
	public Text titletx;
	
	public Text Destx;
	
	
	public List<GameObject> NPCList;

	public List<string> npcnameList;
	
	public Text 经验文本;
	
	public Text 潜能文本;

	public GameObject 技能模板;

	public void openUI()
	{
		GetComponent<UIFadeTest>().UIShow();
	}
	public void coseUI()
	{
		Debug.LogError("师门关闭调用触发");
		GameObject.Find ("yindao").GetComponent<yindao> ().chufa (1);
		GameObject.Find ("信息滚动框").GetComponent<productsliderm>().clearAll ();
		技能模板.SetActive(false);
		GetComponent<UIFadeTest>().UIHide();
	}
	public void qingjiao()
	{
		PlayerPrefs.SetString ("tishiwenzi", "你像师傅开始请教疑惑!");
	}
	public void myskill()
	{
		PlayerPrefs.SetString ("tishiwenzi", "你开始查看自己的武功!");
	}
	public void koutou()
	{
		PlayerPrefs.SetString ("tishiwenzi", "你恭恭敬敬的给师傅磕头!");
	}

	void testnpclist()
	{
		npcnameList = new List<string> ();
	
		npcnameList.Add("天乾道长");
		npcnameList.Add("醉道士");
		npcnameList.Add("墨云上神");


	}
	/// <summary>
	/// Extra names beyond the number of `NPCList` slots are skipped; each shown slot is renamed
	/// after its NPC.
	/// </summary>
	public void shownpclist()
	{
		testnpclist ();
		for (int i = 0; i < NPCList.Count; i++) {
			NPCList[i].SetActive(false);
		}
		for (int i = 0; i < npcnameList.Count; i++) {
			
			if(i<NPCList.Count)
			{
				NPCList[i].SetActive(true);
				NPCList[i].gameObject.name=npcnameList[i];
				NPCList[i].GetComponent<menpainpc>().showname(npcnameList[i]);
			}
		}
		
	}

	void OnEnable(){

		shownpclist ();
		jiangli();


	}
	
	/// <summary>
	/// Grants +20 `maxneili` at most once per hour 12 or 18 on a given day of the month. Example:
	/// at 12:40 on the 7th, with stored day 7 and hour 12, it returns; at 18:05 the same day the
	/// hour differs, so it awards again and stores 18.
	/// </summary>
	void jiangli()
	{
		int hour = DateTime.Now.Hour;
		int day = DateTime.Now.Day;
		if (hour != 12 && hour != 18) {
			return;		
		}
		
		if(day==me.GetInt("neiliday")&&hour==me.GetInt("neilihour"))
		{
			return;
		}
		
		
		me.AddInt ("maxneili", 20);
		PlayerPrefs.SetString ("tishiwenzi", " 墨云上神手一挥，你身上白光一闪，\n 增加了20内力上限");
		me.SetInt("neilihour",hour);
		me.SetInt("neiliday",day);

		
	}
	
	// Update is called once per frame
	void Update () {
		经验文本.text = "【经验】" + PlayerPrefs.GetInt ("exp");
		潜能文本.text = "【潜能】" + PlayerPrefs.GetInt ("qianneng");
	}
}
