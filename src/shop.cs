/*
 * Shop panel that grants 200 yuanbao once, builds one `shopitem` per entry of four parallel lists,
 * and offers 10 yuanbao per ad view after a 300-unit cooldown measured against the PlayerPrefs
 * counter `jishi`. The displayed cooldown and balance are refreshed every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;


public class shop : MonoBehaviour {

	public GameObject 商品ITEM;
	
	public GameObject 商城列表;
	
	public GameObject 购买面板;
	
	public Text 元宝数量;
	
	public Text 元宝的冷却时间;
	
	/// <summary>
	/// The four lists are read by the same index and `itemNamesList` sets the count, so every list
	/// must have the same length and order.
	/// </summary>
	private List<string> itemNamesList = new List<string> 
	{ 
		"潜能丹[中品]", 
		"经验丹[中品]", 
		"气血丹[中品]", 
		"潜能丹[上品]", 
		"经验丹[上品]", 
		"气血丹[上品]",
		"内力丹[下品]",
		"内力丹[中品]",
		"内力丹[上品]"
	};
	private List<string> itemDesList = new List<string> 
	{ 
		"服用可增加潜能", 
		"服用增加战斗经验", 
		"服用可增加最大血量", 
		"服用可增加大量潜能", 
		"服用可增加大量战斗经验", 
		"服用增加最大血量",
		"增加100永久内力",
		"增加200永久内力",
		"增加300永久内力"
		
	};
	
	
	private List<int> itemPriceList = new List<int> 
	{ 
		100, 
		100, 
		100, 
		1000,
		1000,
		1000,
		1000,
		2000,
		3000
	};
	private List<int> itemNum = new List<int> 
	{ 
		10, 
		10, 
		10, 
		30,
		30,
		30,
		1,
		1,
		1
	};
	
	public void 调用购买面板(string des,GameObject ob)
	{
		购买面板.SetActive (true);
		购买面板.GetComponent<buysure> ().购买物品 = ob;
		购买面板.GetComponent<buysure> ().itemDes.text = des;
	}
	// Use this for initialization
	void Start () {
		// The `首发元宝` flag makes the 200-yuanbao grant happen only once; it overwrites any existing
		// balance.
		if (me.GetInt ("首发元宝") == 0) {
			me.SetInt("元宝",200);
			me.SetInt("首发元宝",1);

		}
		
		for (int i = 0; i < itemNamesList.Count; i++) {
			
			GameObject tempGO = Instantiate (商品ITEM);
			tempGO.transform.SetParent (商城列表.transform);
			
			tempGO.transform.localScale = new Vector2(1f,1f);
			
			String nametemp = itemNamesList [i];
			
			string numtemp = itemNum [i].ToString ();
			
			// The label shows name and quantity, e.g. "潜能丹[中品]X10", while `Name` keeps the bare
			// name used as the stored key when buying.
			nametemp = nametemp + "X" + numtemp;
			tempGO.GetComponent<shopitem> ().setName (nametemp);
			tempGO.GetComponent<shopitem> ().Name = itemNamesList [i];
			tempGO.GetComponent<shopitem> ().setPrice (itemPriceList [i]);
			tempGO.GetComponent<shopitem> ().setDes (itemDesList [i]);
			tempGO.GetComponent<shopitem> ().Num = itemNum [i];
			Debug.LogError("itemNamesList[i]=="+itemNamesList[i]);
			Debug.LogError("itemPriceList[i]=="+itemPriceList[i]);
			
		}
	}
	
	public void  ShowAd()
	{
		GameObject.Find ("onewayads").GetComponent<testoneway>().OnClick();
	}
	
	public void 获取元宝()
	{
		int now = PlayerPrefs.GetInt ("jishi");
		
		if(元宝冷却时间()==0)
		{

			PlayerPrefs.SetString("tishiwenzi2","收看广告获取元宝!");

			// Stores the current `jishi` value as the start of the next cooldown before adding the
			// reward.
			me.SetInt("元宝上次冷却时间",now);
			me.AddInt("元宝",10);
			ShowAd ();
			
		}
		else
		{
			PlayerPrefs.SetString("tishiwenzi2","未到领取元宝时间!");
		}
		
		
	}
	
	
	
	
	/// <summary>
	/// Remaining wait is `300 - pass`, floored at 0. Example: `jishi` 1000, last claim 800 gives
	/// pass 200 and 100 left; a pass of 300 or more gives 0.
	/// </summary>
	int 元宝冷却时间()
	{
		int qinlengtime = 0;
		
		int needtime=300;
		
		int pass = 获取元宝后流逝时间 ();
		
		if (pass > needtime) {
			qinlengtime=0;
		} else {
			qinlengtime=needtime-pass;
		}
		
		
		
		return qinlengtime;
	}
	
	
	
	int 获取元宝后流逝时间()
	{
		int now = PlayerPrefs.GetInt ("jishi");
		
		int last = me.GetInt("元宝上次冷却时间");
		
		int pass = now - last;
		return pass;
	}



	public void open(){
		GetComponent<UIFadeTest>().UIShow();
	}
	public void close(){
		GameObject.Find ("信息滚动框").GetComponent<productsliderm>().clearAll ();
		
		GetComponent<UIFadeTest>().UIHide();
	}
	void Update () {
		if(元宝冷却时间()==0)
		{
			
			元宝的冷却时间.text="可领取";
		}
		else
		{
			元宝的冷却时间.text=元宝冷却时间()+"秒后获取";
		}
		
		元宝数量.text=me.GetInt("元宝")+"";
	}
}
