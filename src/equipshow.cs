/*
 * Drives the detail panel for one bag item: ItemOb is the selected slot object, and its position
 * in gridbag.itemlist is used as the index into the parallel AllItemList of stat dictionaries.
 * Upgrade, grade-up, sell, equip and unequip each look up that entry, change it, hand the list
 * back to gridbag and redraw the grid, choosing showequip when the stored 装备按钮 value is positive.
 * Most actions then call msgOB to rebuild the text and the button state, while sell closes the
 * panel instead. Prompts are written to PlayerPrefs under tishiwenzi2, and jade counts go through
 * me calls keyed by colour name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class equipshow : MonoBehaviour {
    /// <summary>
    /// The selected slot must also be an element of gridbag.itemlist, otherwise IndexOf returns -1
    /// and every action throws on AllItemList[-1].
    /// </summary>
    public GameObject ItemOb;
    public Text tx;
    public GameObject grid;
	/// <summary>
	/// 装备按钮 and 卸下按钮 are toggled by msgOB so that only one of them shows: unequip when the item's
	/// equip flag is 1, equip otherwise.
	/// </summary>
	public GameObject 装备按钮;
	public GameObject 卸下按钮;
	public GameObject 包裹;

    public void cloesUI()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Upgrade costs lv jade of the item's colour, so the price grows with each level; for example,
    /// colour 1 at lv 3 with 5 白玉石 leaves 2 and raises lv to 4.
    /// </summary>
    public void shengji()
    {
        Debug.LogError("装备开始升级");
        // AllItemList and itemlist are treated as aligned by position, so the slot's index in one
        // addresses its data in the other.
        List<Dictionary<string, int>> AllItemList = grid.GetComponent<gridbag>().AllItemList;
        List<GameObject> itemlist = grid.GetComponent<gridbag>().itemlist;
        int index = itemlist.IndexOf(ItemOb);
        Dictionary<string, int> dic = AllItemList[index];
		int color = dic ["color"];
		// The cost equals the current level and is read before the increment at the end.
		int cost = dic ["lv"];
        if (dic["lv"] >= 10)
        {
            PlayerPrefs.SetString("tishiwenzi2", "该装备已升到满级!");
            return;
        }
        //进阶材料
		if (color == 1) {//白色
			// tt is the balance after paying; only a non-negative balance is written back,
			// otherwise the prompt is set and the method returns before lv changes.
			int tt = me.GetInt ("白玉石")-cost;
			if(tt>=0){
				me.SetInt ("白玉石",tt);

			}else{
				PlayerPrefs.SetString ("tishiwenzi2", "白玉石数量不足!");
				return;
			}
		}if (color == 2) {//绿色
			int tt = me.GetInt ("绿玉石")-cost;
			if(tt>=0){
				me.SetInt ("绿玉石",tt);

			}else{
				PlayerPrefs.SetString ("tishiwenzi2", "绿玉石数量不足!");
				return;
			}
		}if (color == 3) {//蓝色
			int tt = me.GetInt ("蓝玉石")-cost;
			if(tt>=0){
				me.SetInt ("蓝玉石",tt);

			}else{
				PlayerPrefs.SetString ("tishiwenzi2", "蓝玉石数量不足!");
				return;
			}
		}if (color == 4) {//紫色
			int tt = me.GetInt ("紫玉石")-cost;
			if(tt>=0){
				me.SetInt ("紫玉石",tt);

			}else{
				PlayerPrefs.SetString ("tishiwenzi2", "紫玉石数量不足!");
				return;
			}
		}if (color == 5) {//金色
			int tt = me.GetInt ("金玉石")-cost;
			if(tt>=0){
				me.SetInt ("金玉石",tt);

			}else{
				PlayerPrefs.SetString ("tishiwenzi2", "金玉石数量不足!");
				return;
			}
		}


		// dic is the same dictionary object held in AllItemList, so this line already updates the
		// list entry; the assignments below hand the list back to gridbag.
		dic ["lv"] += 1;
		AllItemList [index] = dic;
		grid.GetComponent<gridbag> ().AllItemList = AllItemList;
		// A positive stored 装备按钮 value redraws the grid through showequip with that value;
		// otherwise show is used.
		int equiptype = me.GetInt ("装备按钮");
		if (equiptype>0) {
			grid.GetComponent<gridbag> ().showequip (equiptype);
		} else {
			grid.GetComponent<gridbag> ().show ();
		}
        // Rebuilds the text so the new level, the scaled stats and the next cost appear.
        msgOB();

    }
    /// <summary>
    /// Grade-up only adds 1 to stage; no jade is read or spent here.
    /// </summary>
    public void jinjie()
    {
        Debug.LogError("装备开始进阶");
        List<Dictionary<string, int>> AllItemList = grid.GetComponent<gridbag>().AllItemList;
        List<GameObject> itemlist = grid.GetComponent<gridbag>().itemlist;
        int index = itemlist.IndexOf(ItemOb);
        Dictionary<string, int> dic = AllItemList[index];

        dic["stage"] += 1;

        AllItemList[index] = dic;
        grid.GetComponent<gridbag>().AllItemList = AllItemList;
		int equiptype = me.GetInt ("装备按钮");
		if (equiptype>0) {
			grid.GetComponent<gridbag> ().showequip (equiptype);
		} else {
			grid.GetComponent<gridbag> ().show ();
		}
        msgOB();
    }


    /// <summary>
    /// Selling is refused while the item is equipped; otherwise the entry is removed and jade of
    /// its colour equal to its level is credited, matching the 分解可得 line in msgOB.
    /// </summary>
    public void choushou()
    {
        Debug.LogError("装备开始出售");
        List<Dictionary<string, int>> AllItemList = grid.GetComponent<gridbag>().AllItemList;
        List<GameObject> itemlist = grid.GetComponent<gridbag>().itemlist;
        int index = itemlist.IndexOf(ItemOb);
        Dictionary<string, int> dic = AllItemList[index];
        // Level and colour are read before RemoveAt, because the reward is paid after the entry
        // has left the list.
        int shuliang = dic["lv"];

        int colortype = dic["color"];
		if (dic["equip"]==1) {
            PlayerPrefs.SetString("tishiwenzi2", "该装备正被使用，无法出售!");
            return;
		}
        // Only AllItemList loses the entry in this method; itemlist is not touched here.
        AllItemList.RemoveAt(index);
        grid.GetComponent<gridbag>().AllItemList = AllItemList;
		int equiptype = me.GetInt ("装备按钮");
		if (equiptype>0) {
			grid.GetComponent<gridbag> ().showequip (equiptype);
		} else {
			grid.GetComponent<gridbag> ().show ();
		}

		//进阶材料
		if (colortype == 1) {//白色
			PlayerPrefs.SetString("tishiwenzi2","你获得了白玉石x"+shuliang);
			me.AddInt ("白玉石",shuliang);
		}if (colortype == 2) {//绿色
			PlayerPrefs.SetString("tishiwenzi2","你获得了绿玉石x"+shuliang);
			me.AddInt ("绿玉石",shuliang);
		}if (colortype == 3) {//蓝色
			PlayerPrefs.SetString("tishiwenzi2","你获得了蓝玉石x"+shuliang);
			me.AddInt ("蓝玉石",shuliang);
		}if (colortype == 4) {//紫色
			PlayerPrefs.SetString("tishiwenzi2","你获得了紫玉石x"+shuliang);
			me.AddInt ("紫玉石",shuliang);
		}if (colortype == 5) {//金色
			PlayerPrefs.SetString("tishiwenzi2","你获得了金玉石x"+shuliang);
			me.AddInt ("金玉石",shuliang);
		}




        // The panel closes instead of calling msgOB, since the entry it showed no longer exists in
        // AllItemList.
        this.gameObject.SetActive(false);
    }


    /// <summary>
    /// Equipping keeps at most one equipped entry per type: any entry of the same type with equip 1
    /// is cleared first, then the selected one is set.
    /// </summary>
    public void equip()
    {
        List<Dictionary<string, int>> AllItemList = grid.GetComponent<gridbag>().AllItemList;
        List<GameObject> itemlist = grid.GetComponent<gridbag>().itemlist;
        int index = itemlist.IndexOf(ItemOb);//選中裝備的下標
        Dictionary<string, int> dic = AllItemList[index];
        for (int i = 0; i < AllItemList.Count; i++) {
            Dictionary<string, int> tempdic = AllItemList[i];
			// The selected entry also matches if it is already equipped, but it is set back to 1
			// right after the loop.
			if (tempdic ["equip"] == 1 && tempdic ["type"] == dic["type"]) {
                tempdic["equip"] = 0;
            }
        }
        dic["equip"] = 1;
        AllItemList[index] = dic;
        grid.GetComponent<gridbag>().AllItemList = AllItemList;
		int equiptype = me.GetInt ("装备按钮");
		if (equiptype>0) {
			grid.GetComponent<gridbag> ().showequip (equiptype);
		} else {
			grid.GetComponent<gridbag> ().show ();
		}
      
        msgOB();
    }
    /// <summary>
    /// Unequipping only clears this entry's flag; no other entry changes.
    /// </summary>
    public void remove()
    {
        List<Dictionary<string, int>> AllItemList = grid.GetComponent<gridbag>().AllItemList;
        List<GameObject> itemlist = grid.GetComponent<gridbag>().itemlist;
        int index = itemlist.IndexOf(ItemOb);//選中裝備的下標
        Dictionary<string, int> dic = AllItemList[index];
        dic["equip"] = 0;
        AllItemList[index] = dic;
        grid.GetComponent<gridbag>().AllItemList = AllItemList;
		int equiptype = me.GetInt ("装备按钮");
		if (equiptype>0) {
			grid.GetComponent<gridbag> ().showequip (equiptype);
		} else {
			grid.GetComponent<gridbag> ().show ();
		}

        msgOB();
    }
    /// <summary>
    /// Builds the panel text from the dictionary held by ItemOb's itemimage, not from the
    /// AllItemList entry.
    /// </summary>
    public void msgOB()
    {
        Dictionary<string, int> dic = ItemOb.GetComponent<itemimage>().myDic;
        string item = string.Empty;
        item = item + ItemOb.GetComponent<itemimage>().tx.text;
		item = item + "[Lv." + dic["lv"] + "]\n";
		item = item + "品阶:" + dic["stage"] + "\n";
        // Stats at zero or below are left out of the text.
        if (dic["atk"] > 0)
        {
			// Attack and defence grow by a tenth of the base per level, using integer division:
			// base 50 at lv 3 shows 50 + 150/10 = 65.
			item = item + "攻击:" + (dic["atk"]+dic["lv"] * dic["atk"]/10) + "\n";
        }
        if (dic["def"] > 0)
        {
			item = item + "防御:" + (dic["def"] + dic["lv"] * dic["def"]/10) + "\n";
        }
        if (dic["baojilv"] > 0)
        {
            item = item + "暴击:" + dic["baojilv"] + "\n";
        }
        if (dic["shanbi"] > 0)
        {
            item = item + "闪避:" + dic["shanbi"] + "\n";
        }
        if (dic["baojidamage"] > 0)
        {
            item = item + "暴击伤害:" + dic["baojidamage"] + "\n";
        }
        if (dic["didang"] > 0)
        {
            item = item + "抵挡:" + dic["didang"] + "\n";
        }
		//材料需求
		int colortype = dic["color"];
		// The upgrade line uses the same cost as shengji, the current level, shown as cost/owned;
		// the first colour marks a shortfall and the second marks enough stock.
		int cost = dic["lv"];
		item += "--升级条件--" + "\n";
		if (colortype == 1) {
			if (me.GetInt ("白玉石") < cost) {
				item = item + "<color=#bb6007>白玉石X" + cost + "/" + me.GetInt ("白玉石") + "</color>" + "\n";
			} else {
				item = item + "<color=#2f832d>白玉石X" + cost + "/" + me.GetInt ("白玉石") + "</color>" + "\n";
			}
		} else if (colortype == 2) {
			if (me.GetInt ("绿玉石") < cost) {
				item = item + "<color=#bb6007>绿玉石X" + cost + "/" + me.GetInt ("绿玉石") + "</color>"+ "\n";
			} else {
				item = item + "<color=#2f832d>绿玉石X" + cost + "/" + me.GetInt ("绿玉石") + "</color>"+ "\n";
			}
		} else if (colortype == 3) {
			if (me.GetInt ("蓝玉石") < cost) {
				item = item + "<color=#bb6007>蓝玉石X" + cost + "/" + me.GetInt ("蓝玉石") + "</color>" + "\n";
			} else {
				item = item + "<color=#2f832d>蓝玉石X" + cost + "/" + me.GetInt ("蓝玉石") + "</color>" + "\n";
			}
		} else if (colortype == 4) {
			if (me.GetInt ("紫玉石") < cost) {
				item = item + "<color=#bb6007>紫玉石X" + cost + "/" + me.GetInt ("紫玉石") + "</color>" + "\n";
			} else {
				item = item + "<color=#2f832d>紫玉石X" + cost + "/" + me.GetInt ("紫玉石") + "</color>" + "\n";
			}
		} else if (colortype == 5) {
			if (me.GetInt ("金玉石") < cost) {
				item = item + "<color=#bb6007>金玉石X" + cost + "/" + me.GetInt ("金玉石") + "</color>" + "\n";
			} else {
				item = item + "<color=#2f832d>金玉石X" + cost + "/" + me.GetInt ("金玉石") + "</color>" + "\n";
			}
		} 



		// The sale yield shown here is the same level value that choushou credits.
		item += "--分解可得--" + "\n";
		if (colortype == 1) {
			item = item + "<color=#2f832d>白玉石X" + cost + "</color>" + "\n";
		} else if (colortype == 2) {
			item = item + "<color=#2f832d>绿玉石X" + cost + "</color>" + "\n";
		} else if (colortype == 3) {
			item = item + "<color=#2f832d>蓝玉石X" + cost + "</color>" + "\n";
		} else if (colortype == 4) {
			item = item + "<color=#2f832d>紫玉石X" + cost + "</color>" + "\n";
		} else if (colortype == 5) {
			item = item + "<color=#2f832d>金玉石X" + cost + "</color>" + "\n";
		} 

        tx.text = item;
		if (dic ["equip"] == 1) {
			卸下按钮.SetActive (true);
			装备按钮.SetActive (false);
		} else {
			装备按钮.SetActive (true);
			卸下按钮.SetActive (false);
		}
    }

	// Use this for initialization
	void Start () {
		// 包裹 is only switched on when all three stored values pass these thresholds; otherwise
		// Start leaves it as the scene set it.
		if (me.GetInt ("最后完成关卡") > 3 && me.GetInt ("mailei") > 1 && me.GetInt ("jishi") > 2400) {
			包裹.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
