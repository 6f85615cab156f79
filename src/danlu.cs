/*
 * Turns herbs counted under the 灵草 pref into one random pill, in three tiers costing 10, 30 or 50
 * herbs. Each liandan method checks the pref, calls me.AddInt with the negative cost, draws
 * uniformly from its tier's list, writes the outcome to the tishiwenzi pref and passes the pill
 * name to me.AddInt with 1. It then redraws the 丹囊系统 bag so the new pill shows. open and back fade
 * this panel in or out through UIFadeTest, and open also refreshes the bag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;


public class danlu : MonoBehaviour {
	public GameObject 丹囊系统;
	List<String> danyaoList = new List<String>{"潜能丹[下品]","潜能丹[中品]","潜能丹[上品]",
		"经验丹[下品]","经验丹[中品]","经验丹[上品]","固元丹[下品]","固元丹[中品]","固元丹[上品]",
		"百草丹[下品]","百草丹[中品]","百草丹[上品]","气血丹[下品]","气血丹[中品]","气血丹[上品]"};

	/// <summary>
	/// Tier drawn by liandan: four low-grade pills, each with a 1 in 4 chance.
	/// </summary>
	List<String> danyaoList1 = new List<String>{"潜能丹[下品]","经验丹[下品]","固元丹[下品]","百草丹[下品]"};

	List<String> danyaoList2 = new List<String>{"潜能丹[中品]","经验丹[中品]","固元丹[中品]","百草丹[中品]","气血丹[下品]"};

	/// <summary>
	/// Tier drawn by liandan3: two of the six entries are 气血丹, so that pill comes out 2 times in 6.
	/// </summary>
	List<String> danyaoList3 = new List<String>{"潜能丹[上品]","经验丹[上品]","固元丹[上品]","百草丹[上品]","气血丹[中品]","气血丹[上品]"};


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	public void liandan()
	{
		int lingcaoNum=PlayerPrefs.GetInt("灵草");

		// With too few herbs a warning goes to tishiwenzi2 and the method returns before any cost
		// is taken.
		if(lingcaoNum<10)
		{
			PlayerPrefs.SetString("tishiwenzi2", "你的灵草数量不足!");
			return;
		}

		me.AddInt("灵草",-10);

		string thistime="你将10株灵草投入丹炉,开始炼丹，丹炉青烟袅袅";

		// Random.Range with int arguments excludes the maximum, so randDan runs from 0 to Count-1
		// and always indexes the list.
		int randDan=UnityEngine.Random.Range(0,danyaoList1.Count);
		string dan=danyaoList1[randDan];
		thistime+="你获得了一枚"+dan;
		PlayerPrefs.SetString("tishiwenzi", thistime);
		me.AddInt(dan,1);

		// The bag is redrawn right away so its label reflects the pill just added.
		丹囊系统.GetComponent<dannang>().show();
	}

	public void liandan2()
	{
		int lingcaoNum=PlayerPrefs.GetInt("灵草");

		if(lingcaoNum<30)
		{
			PlayerPrefs.SetString("tishiwenzi2", "你的灵草数量不足!");
			return;
		}

		me.AddInt("灵草",-30);

		string thistime="你将30株灵草投入丹炉,开始炼丹，丹炉青烟袅袅";

		int randDan=UnityEngine.Random.Range(0,danyaoList2.Count);
		string dan=danyaoList2[randDan];
		thistime+="你获得了一枚"+dan;
		PlayerPrefs.SetString("tishiwenzi", thistime);
		me.AddInt(dan,1);

		丹囊系统.GetComponent<dannang>().show();
	}

	public void liandan3()
	{
		int lingcaoNum=PlayerPrefs.GetInt("灵草");

		if(lingcaoNum<50)
		{
			PlayerPrefs.SetString("tishiwenzi2", "你的灵草数量不足!");
			return;
		}

		me.AddInt("灵草",-50);

		string thistime="你将50株灵草投入丹炉,开始炼丹，丹炉青烟袅袅";

		int randDan=UnityEngine.Random.Range(0,danyaoList3.Count);
		string dan=danyaoList3[randDan];
		thistime+="你获得了一枚"+dan;
		PlayerPrefs.SetString("tishiwenzi", thistime);
		me.AddInt(dan,1);

		丹囊系统.GetComponent<dannang>().show();
	}

	public void open()
	{
		this.gameObject.GetComponent<UIFadeTest>().UIShow();
		丹囊系统.GetComponent<dannang>().show();
	}

	public void back()
	{
		// Calls chufa(4) on the yindao object and clears the 信息滚动框 scroller before the panel fades
		// out.
		GameObject.Find("yindao").GetComponent<yindao>().chufa(4);
		GameObject.Find("信息滚动框").GetComponent<productsliderm>().clearAll();
		this.gameObject.GetComponent<UIFadeTest>().UIHide();
	}
}
