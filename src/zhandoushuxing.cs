/*
 * The fighting values of one side of a combat (我方 or 敌方). setName keeps the fighter's name and
 * shows it on tx; InitOb fills HP, atk and skillEquipList from the npcdes row of that name. The
 * player's fighter has no row, so its values are cleared and combat sets its HP afterwards.
 * CostHp takes damage off HP, never below 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class zhandoushuxing : MonoBehaviour {

	public Text tx;
	public string 名字;
	public int HP;
	public int atk;
	public List<string> skillEquipList = new List<string>();

	public void setName(string arg){
		名字 = arg;
		tx.text = arg;
	}

	public void InitOb(){
		Dictionary<int, npcdesdic> npcdes_dic = GameObject.Find("Save").GetComponent<InitXml>().get_npcdes_dic();
		HP = 0;
		atk = 0;
		skillEquipList = new List<string>();
		foreach (npcdesdic dic in npcdes_dic.Values) {
			if (dic.name == 名字) {
				HP = dic.hp;
				atk = dic.atk;
				skillEquipList.Add(dic.skillequip);
				break;
			}
		}
	}

	public void CostHp(int num){
		HP -= num;
		if (HP < 0) {
			HP = 0;
		}
	}

	public int getHp(){
		return HP;
	}

	public int getAtk(){
		return atk;
	}
}
