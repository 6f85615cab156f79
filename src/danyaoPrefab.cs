/*
 * Backs one pill slot in the bag: show sets its label text, and use consumes the slot's pill and
 * applies its effect. use turns away 固元丹 outright and 百草丹 unless at least 5 hp is missing. It then
 * needs me.GetInt of the pill name above zero, calls me.AddInt with -1, and raises qianneng, exp,
 * hp, maxhp or maxneili according to grade. Refusals go to msg.notify and results to msg.des.
 * Afterwards the 丹囊系统 bag is found by name and redrawn.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class danyaoPrefab : MonoBehaviour {

	public Text des;
	public String danName;
	/// <summary>
	/// Positions match dannang's list; use compares danName against fixed indices here, so
	/// reordering this list changes which effect each pill gets.
	/// </summary>
	List<String> danyaoList = new List<String>{"潜能丹[下品]","潜能丹[中品]","潜能丹[上品]",
		"经验丹[下品]","经验丹[中品]","经验丹[上品]",
		"固元丹[下品]","固元丹[中品]","固元丹[上品]",
		"百草丹[下品]","百草丹[中品]","百草丹[上品]",
		"气血丹[下品]","气血丹[中品]","气血丹[上品]",
		"内力丹[下品]","内力丹[中品]","内力丹[上品]"
	};

	public void show(String arg)
	{
		des.text=arg;
	}

	public void use()
	{
		// Indices 6 to 8 are the three 固元丹 grades, turned away before the count check so none is
		// spent.
		if(danName==danyaoList[6] || danName==danyaoList[7]
			|| danName==danyaoList[8])
		{
			msg.notify(danName+"需在突破境界时使用");
			return;
		}

		if(danName==danyaoList[9] || danName==danyaoList[10]
			|| danName==danyaoList[11])
		{
			// Example: maxhp 100 and hp 97 leave 3 missing, which is under 5, so 百草丹 is refused.
			if(me.GetInt("maxhp")-me.GetInt("hp") <5)
			{
				msg.notify(danName+"只有当受伤严重时才能服用百草丹!");
				return;
			}
		}

		int numInt=me.GetInt(danName);
		if(numInt>0)
		{
			int recovery=10;
			int addqn=0;
			int addexp=0;
			int addmaxhp=0;
			msg.des("你服下一枚"+danName);
			// The count is reduced before any effect branch runs.
			me.AddInt(danName,-1);
			if(danName==danyaoList[0])
			{
				addqn=100;
				msg.des("你服下了一枚"+danName+"你的潜能增加了"+addqn+"点");
				me.AddInt("qianneng",addqn);
			}
			else if(danName==danyaoList[1])
			{
				addqn=400;
				msg.des("你服下了一枚"+danName+"你的潜能增加了"+addqn+"点");
				me.AddInt("qianneng",addqn);
			}
			else if(danName==danyaoList[2])
			{
				addqn=2000;
				msg.des("你服下了一枚"+danName+"你的潜能增加了"+addqn+"点");
				me.AddInt("qianneng",addqn);
			}
			else if(danName=="经验丹[下品]")
			{
				addexp=500;
				msg.des("你服下了一枚"+danName+"你的经验增加了"+addexp+"点");
				me.AddInt("exp",addexp);

			}else if(danName==danyaoList[4])
			{
				addexp=2500;
				msg.des("你服下了一枚"+danName+"你的经验增加了"+addexp+"点");
				me.AddInt("exp",addexp);

			}else if(danName==danyaoList[5])
			{
				addexp=10000;
				msg.des("你服下了一枚"+danName+"你的经验增加了"+addexp+"点");
				me.AddInt("exp",addexp);

			}else if(danName==danyaoList[9])
			{
				// The heal is a fifth of maxhp by integer division, capped at what is missing.
				// With maxhp 100 and hp 90, 20 is capped to 10 and 100 goes to me.SetInt. The mid
				// and high grades use a quarter and a third.
				recovery=PlayerPrefs.GetInt("maxhp")/5;
				int sheng=PlayerPrefs.GetInt("maxhp")-PlayerPrefs.GetInt("hp");
				if(recovery>sheng)
				{
					recovery=sheng;
				}
				me.SetInt("hp",PlayerPrefs.GetInt("hp")+recovery);
				msg.des("你服下了一枚"+danName+",气血恢复了"+recovery+"点");

			}else if(danName==danyaoList[10])
			{
				//百草丹中
				recovery=PlayerPrefs.GetInt("maxhp")/4;
				int shengyu=PlayerPrefs.GetInt("maxhp")-PlayerPrefs.GetInt("hp");
				if(recovery>shengyu)
				{
					recovery=shengyu;
				}
				me.SetInt("hp",PlayerPrefs.GetInt("hp")+recovery);
				msg.des("你服下了一枚"+danName+",气血恢复了"+recovery+"点");

			}else if(danName==danyaoList[11])
			{
				//百草丹上
				recovery=PlayerPrefs.GetInt("maxhp")/3;
				int shengyus=PlayerPrefs.GetInt("maxhp")-PlayerPrefs.GetInt("hp");
				if(recovery>shengyus)
				{
					recovery=shengyus;
				}
				me.SetInt("hp",PlayerPrefs.GetInt("hp")+recovery);
				msg.des("你服下了一枚"+danName+",气血恢复了"+recovery+"点");

			}else if(danName==danyaoList[12])
			{
				// 气血丹 grades raise maxhp by 5, 10 or 15 and leave hp as it is.
				addmaxhp=5;
				me.SetInt("maxhp",PlayerPrefs.GetInt("maxhp")+addmaxhp);
				msg.des("你服下了一枚"+danName+",最大气血增加了"+addmaxhp+"点");

			}else if(danName==danyaoList[13])
			{
				addmaxhp=10;
				me.SetInt("maxhp",PlayerPrefs.GetInt("maxhp")+addmaxhp);
				msg.des("你服下了一枚"+danName+",最大气血增加了"+addmaxhp+"点");

			}else if(danName==danyaoList[14])
			{
				addmaxhp=15;
				me.SetInt("maxhp",PlayerPrefs.GetInt("maxhp")+addmaxhp);
				msg.des("你服下了一枚"+danName+",最大气血增加了"+addmaxhp+"点");
			}else if(danName==danyaoList[15])
			{
				// 内力丹 grades add 100, 200 or 300 to maxneili.
				int shengjie=100;
				me.SetInt("maxneili",PlayerPrefs.GetInt("maxneili")+shengjie);
				msg.des("你服下了一枚"+danName+",最大内力增加了"+shengjie+"点");
			}else if(danName==danyaoList[16])
			{
				int shengjie=200;
				me.SetInt("maxneili",PlayerPrefs.GetInt("maxneili")+shengjie);
				msg.des("你服下了一枚"+danName+",最大内力增加了"+shengjie+"点");
			}else if(danName==danyaoList[17])
			{
				int shengjie=300;
				me.SetInt("maxneili",PlayerPrefs.GetInt("maxneili")+shengjie);
				msg.des("你服下了一枚"+danName+",最大内力增加了"+shengjie+"点");
			}

			// GameObject.Find only returns active objects, so the redraw needs 丹囊系统 active in the
			// scene.
			GameObject ob=GameObject.Find("丹囊系统");
			ob.GetComponent<dannang>().show();
		}else
		{
			msg.notify(danName+"数量不足!");
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
