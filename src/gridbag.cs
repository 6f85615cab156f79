/*
 * Keeps the player's inventory as a list of string-to-int dictionaries, one per item, and mirrors
 * it onto a fixed pool of 99 slot objects. New items go through createItem, which is called
 * directly, from guanqiadrop's random drop or from createRanItem; it builds the dictionary from
 * the item table in NewItemDic, appends it and calls show. show is the hub. It refreshes every
 * slot, hands equipped items to the six equipment slots by type, recomputes the stat totals,
 * passes them to me.SetInt and saves the list as JSON to PlayerPrefs. Start must run LoadPerson
 * before show so that the saved list is in place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class gridbag : MonoBehaviour
{
    private string PathURL;//存储数据 文本路径
    public GameObject gridItem;//保存物品的格子
    /// <summary>
    /// Six equipment slots: indexes 0 to 5 receive equipped items whose type is 1 to 6, so show
    /// needs at least six entries here.
    /// </summary>
    public List<GameObject> equipList = new List<GameObject>();//装备物品
    /// <summary>
    /// Pool of slot objects built once in Start; entry i displays AllItemList[i], and entries past
    /// the end of the list are hidden.
    /// </summary>
    public List<GameObject> itemlist = new List<GameObject>();//物品列表

    public int allDef;//总防御力
    public int allAtk;//总攻击力
    /// <summary>
    /// Item table keyed by item id, fetched from the InitXml component on the object named Save.
    /// Every id stored in an item dictionary must exist here, or the lookups in show, NewItemDic
    /// and guanqiadrop throw KeyNotFoundException.
    /// </summary>
    public Dictionary<int, itemdic> item_dic = new Dictionary<int, itemdic>();
    public int baojilv;
    public int baojidamage;
    public int shanbi;
    public int didang;

    public GameObject item;//预制物体item


    //表示所有的物品信息
    public List<Dictionary<string, int>> AllItemList = new List<Dictionary<string, int>>();

    public List<int> drop_1 = new List<int>();
    public List<int> drop_2 = new List<int>();
    public List<int> drop_3 = new List<int>();
    public List<int> drop_4 = new List<int>();
    public List<int> drop_5 = new List<int>();
    // Use this for initialization
    void Start()
    {
        PathURL = Application.persistentDataPath + "/";
        // Passes 0 under the same key that showequip later sets to the chosen type.
        me.SetInt("装备按钮", 0);
        item_dic = GameObject.Find("Save").GetComponent<InitXml>().get_item_dic();
        Debug.LogError("item_dic.Count =" + item_dic.Count);

        // Creates all 99 slots up front, parented under this object and hidden; show activates
        // only as many as there are items, and createItem caps the list at 81 items.
        for (int ix = 0; ix < 99; ix++)
        {
            GameObject item1 = Instantiate(item);
            item1.name = "item"+ix;
            item1.transform.SetParent(transform);
            item1.transform.localScale = new Vector2(1, 1);
            itemlist.Add(item1);
            item1.SetActive(false);
        }
        // Labels slots for whatever AllItemList holds at this point, which is before LoadPerson
        // adds the saved items; show relabels every slot afterwards.
        for (int i = 0; i < AllItemList.Count; i++)
        {
            int id = AllItemList[i]["id"];
            GameObject item1 = itemlist[i];
            string setName = item_dic[id].itemname;
            Debug.LogError("要设置的名字是"+setName);
            item1.GetComponent<itemimage>().setTx(setName);
        }
        // Loading must come before show, because show ends by overwriting the save with the
        // current list; showing first would save an empty list over the stored one.
        LoadPerson();
        show();
    }
    public void rehash()
    {
    }

    public void show()
    {
        gridItem.SetActive(false);
        transform.localPosition = new Vector2(0, -1437);
        int count = AllItemList.Count;
        // Walks the whole pool, not just the items, so that slots left over from a longer list are
        // switched off again.
        for (int i = 0; i < itemlist.Count; i++)
        {
            GameObject item1 = itemlist[i];
            if (i < count)
            {
                Dictionary<string, int> myDic = AllItemList[i];
                int id = myDic["id"];
                int equip = myDic["equip"];
                string setName = item_dic[id].itemname;
                // The slot holds a reference to the same dictionary that is in AllItemList, and
                // the stats loop below and showequip read values through it.
                item1.GetComponent<itemimage>().myDic = myDic;
                item1.GetComponent<itemimage>().setTx(setName);               
                item1.SetActive(true);


                // An equipped item is handed to the slot at index type minus one. If two equipped
                // items share a type, the later one in the list is the one left in equipItem.
                // Types outside 1 to 6 go to no slot.
                if (equip == 1)
                {
                    if (myDic["type"] == 1)
                    {
                        equipList[0].GetComponent<zhuangbei>().equipItem = item1;
                        equipList[0].GetComponent<zhuangbei>().wear(item1);
                    }
                    if (myDic["type"] == 2)
                    {
                        equipList[1].GetComponent<zhuangbei>().equipItem = item1;
                        equipList[1].GetComponent<zhuangbei>().wear(item1);
                    }
                    if (myDic["type"] == 3)
                    {
                        equipList[2].GetComponent<zhuangbei>().equipItem = item1;
                        equipList[2].GetComponent<zhuangbei>().wear(item1);
                    }

                    if (myDic["type"] == 4)
                    {
                        equipList[3].GetComponent<zhuangbei>().equipItem = item1;
                        equipList[3].GetComponent<zhuangbei>().wear(item1);
                    }
                    if (myDic["type"] == 5)
                    {
                        equipList[4].GetComponent<zhuangbei>().equipItem = item1;
                        equipList[4].GetComponent<zhuangbei>().wear(item1);
                    }
                    if (myDic["type"] == 6)
                    {
                        equipList[5].GetComponent<zhuangbei>().equipItem = item1;
                        equipList[5].GetComponent<zhuangbei>().wear(item1);
                    }
                }

            }
            else
            {
                item1.SetActive(false);
            }
        }
        // One flag per type, set to 1 when any equipped item of that type exists; slots whose flag
        // stays 0 get equipItem cleared and are redrawn, so they do not keep an item that is no
        // longer equipped.
        int part1 = 0;
        int part2 = 0;
        int part3 = 0;
        int part4 = 0;
        int part5 = 0;
        int part6 = 0;
        for (int i = 0; i < AllItemList.Count; i++)
        {
            if (AllItemList[i]["equip"] == 1 && AllItemList[i]["type"] == 1)
            {
                part1 = 1;
            }
            if (AllItemList[i]["equip"] == 1 && AllItemList[i]["type"] == 2)
            {
                part2 = 1;
            }
            if (AllItemList[i]["equip"] == 1 && AllItemList[i]["type"] == 3)
            {
                part3 = 1;
            }
            if (AllItemList[i]["equip"] == 1 && AllItemList[i]["type"] == 4)
            {
                part4 = 1;
            }
            if (AllItemList[i]["equip"] == 1 && AllItemList[i]["type"] == 5)
            {
                part5 = 1;
            }
            if (AllItemList[i]["equip"] == 1 && AllItemList[i]["type"] == 6)
            {
                part6 = 1;
            }
        }
        if (part1 == 0)
        {

            equipList[0].GetComponent<zhuangbei>().equipItem = null;
            equipList[0].GetComponent<zhuangbei>().show();
        }
        if (part2 == 0)
        {
            equipList[1].GetComponent<zhuangbei>().equipItem = null;
            equipList[1].GetComponent<zhuangbei>().show();
        }
        if (part3 == 0)
        {
            equipList[2].GetComponent<zhuangbei>().equipItem = null;
            equipList[2].GetComponent<zhuangbei>().show();
        }
        if (part4 == 0)
        {
            equipList[3].GetComponent<zhuangbei>().equipItem = null;
            equipList[3].GetComponent<zhuangbei>().show();
        }
        if (part5 == 0)
        {
            equipList[4].GetComponent<zhuangbei>().equipItem = null;
            equipList[4].GetComponent<zhuangbei>().show();
        }
        if (part6 == 0)
        {
            equipList[5].GetComponent<zhuangbei>().equipItem = null;
            equipList[5].GetComponent<zhuangbei>().show();
        }
        //装备后更新数据
        allAtk = 0;
        allDef = 0;
        baojilv = 0;
        baojidamage = 0;
        shanbi = 0;
        didang = 0;
        for (int i = 0; i < AllItemList.Count; i++)
        {

            // Reads each item through its slot, relying on the first loop having just set myDic to
            // AllItemList[i] for every i in range.
            if (itemlist[i].GetComponent<itemimage>().myDic["equip"] == 1)
            {
                // Attack and defence grow by a tenth per level using integer math: def 25 at lv 3
                // gives 25 + 25*3/10 = 25 + 7 = 32. The other four stats are summed with no level
                // bonus.
                allDef += itemlist[i].GetComponent<itemimage>().myDic["def"] + itemlist[i].GetComponent<itemimage>().myDic["def"] * itemlist[i].GetComponent<itemimage>().myDic["lv"] / 10;
                allAtk += itemlist[i].GetComponent<itemimage>().myDic["atk"] + itemlist[i].GetComponent<itemimage>().myDic["atk"] * itemlist[i].GetComponent<itemimage>().myDic["lv"] / 10;
                baojilv += itemlist[i].GetComponent<itemimage>().myDic["baojilv"];
                baojidamage += itemlist[i].GetComponent<itemimage>().myDic["baojidamage"];
                shanbi += itemlist[i].GetComponent<itemimage>().myDic["shanbi"];
                didang += itemlist[i].GetComponent<itemimage>().myDic["didang"];
            }
        }


        // Totals are pushed on every show, so any change to the list or to an equip flag must be
        // followed by show to keep them current.
        me.SetInt("equipAtk", allAtk);
        me.SetInt("equipDef", allDef);
        me.SetInt("equipshanbi", shanbi);
        me.SetInt("equipdidang", didang);
        me.SetInt("equipbaojidamage", baojidamage);
        me.SetInt("equipbaojilv", baojilv);
        // Every show also rewrites the save, so an item added through createItem is persisted at
        // once.
        Save();
    }
    //根据装备种类显示物品
    public void showequip(int myType)
    {
        // show runs first because it reactivates every slot that has an item; the loop then hides
        // those of other types. Only slots within the list's length are touched, so pool slots
        // beyond it stay hidden.
        show();
        for (int i = 0; i < AllItemList.Count; i++)
        {



            Debug.LogError(itemlist[i].name +"  itemlist.Count=="+itemlist.Count);
            if (itemlist[i].GetComponent<itemimage>().myDic["type"] == myType)
            {
                itemlist[i].SetActive(true);
            }
            else
            {
                itemlist[i].SetActive(false);
            }
        }
        me.SetInt("装备按钮", myType);
    }
    public Dictionary<string, int> NewItemDic(int itemid)//创建物品字典
    {
        // Reloads the table if it is still empty, so an item can be built even when this runs
        // before Start has fetched it.
        if (item_dic.Count == 0)
        {
            item_dic = GameObject.Find("Save").GetComponent<InitXml>().get_item_dic();
        }
        Debug.LogError("创建物品ID"+itemid);
        Dictionary<string, int> dicTemp = new Dictionary<string, int>();
        // A new item starts at lv 1, stage 1 and unequipped, and the remaining keys copy the table
        // entry. The key set matches what LoadPerson rebuilds; show reads these keys directly, so
        // a key dropped here would throw there.
        dicTemp.Add("lv", 1);
        dicTemp.Add("stage", 1);
        dicTemp.Add("id", itemid);
        dicTemp.Add("equip", 0);
        int _type = item_dic[itemid].type;
        dicTemp.Add("type", _type);

        int color = item_dic[itemid].color;
        dicTemp.Add("color", color);
        int atk = item_dic[itemid].atk;
        dicTemp.Add("atk", atk);
        int def = item_dic[itemid].def;
        dicTemp.Add("def", def);
        int shanbi = item_dic[itemid].shanbi;
        dicTemp.Add("shanbi", shanbi);
        int baojilv = item_dic[itemid].baojilv;
        dicTemp.Add("baojilv", baojilv);
        int baojidamage = item_dic[itemid].baojidamage;
        dicTemp.Add("baojidamage", baojidamage);
        int didang = item_dic[itemid].didang;
        dicTemp.Add("didang", didang);

        return dicTemp;
    }
    /// <summary>
    /// Appends without any check and returns the same list object that the field holds.
    /// </summary>
    public List<Dictionary<string, int>> listAddDic(Dictionary<string, int> dic)//列表添加物品字典
    {
        AllItemList.Add(dic);
        return AllItemList;
    }
    /// <summary>
    /// 创建物品
    /// </summary>
    /// <param name="itemid">标识：具体物品标识id</param>
    public void createItem(int itemid)
    {
        // Refuses only once the list has more than 80 items, so the item that makes 81 is still
        // accepted; the refusal text goes to PlayerPrefs under tishiwenzi.
        if (AllItemList.Count > 80)
        {
            PlayerPrefs.SetString("tishiwenzi", "包裹已满,无法获得装备!"+"+AllItemList.Count=="+AllItemList.Count);
            Debug.LogError("包裹已满,无法获得装备!");
            return;
        }
        Dictionary<string, int> dicTemp = NewItemDic(itemid);
        listAddDic(dicTemp);
        show();
    }
    /// <summary>
    /// 掉落
    /// </summary>
    public string guanqiadrop()
    {
        // Range with int arguments excludes the upper bound, so dropRan is 1 to 99, and the values
        // 1 to 49 give no drop: 49 chances in 99.
        int dropRan = UnityEngine.Random.Range(1, 100);

        if (dropRan < 50)
        {
            return string.Empty;
        }
        // The full-bag message is returned instead of an empty string, so the caller can tell this
        // case from a plain miss.
        if (AllItemList.Count > 80)
        {
            return "包裹已满,无法获得装备!";
        }
       
        GameObject saveTemp = GameObject.Find("Save");

        // These locals hide the drop_1 to drop_5 fields of this class, and the pools are read from
        // InitXml on each call. A pool must be non-empty whenever its tier is chosen.
        List<int> drop_1 = saveTemp.GetComponent<InitXml>().drop_1;
        List<int> drop_2 = saveTemp.GetComponent<InitXml>().drop_2;
        List<int> drop_3 = saveTemp.GetComponent<InitXml>().drop_3;
        List<int> drop_4 = saveTemp.GetComponent<InitXml>().drop_4;
        List<int> drop_5 = saveTemp.GetComponent<InitXml>().drop_5;
        // r is 0 to 99. It gives tier 1 for 0 to 59 (60%), tier 2 for 60 to 74 (15%), tier 3 for
        // 75 to 84 (10%), tier 4 for 85 to 94 (10%) and tier 5 for 95 to 99 (5%). An id is then
        // picked uniformly from that tier's pool.
        int r = UnityEngine.Random.Range(0, 100);
        int dropid = 1;
        if (r < 60)
        {
            dropid = drop_1[UnityEngine.Random.Range(0, drop_1.Count)];
        }
        else if (r < 75)
        {
            dropid = drop_2[UnityEngine.Random.Range(0, drop_2.Count)];
        }
        else if (r < 85)
        {
            dropid = drop_3[UnityEngine.Random.Range(0, drop_3.Count)];
        }
        else if (r < 95)
        {
            dropid = drop_4[UnityEngine.Random.Range(0, drop_4.Count)];
        }
        else
        {
            dropid = drop_5[UnityEngine.Random.Range(0, drop_5.Count)];
        }
        string msg_drop = "你获得了";
        string itname = item_dic[dropid].itemname;
        int colorTemp = item_dic[dropid].color;

        // Wraps the name in a rich-text color tag chosen by the item's color value 1 to 5; any
        // other value leaves the name untagged.
        if (colorTemp == 1)
        {
            itname = "<color=#FFFFFF>" + itname + "</color>";
        }
        else if (colorTemp == 2)
        {
            itname = "<color=#2f832d>" + itname + "</color>";
        }
        else if (colorTemp == 3)
        {
            itname = "<color=#2881ef>" + itname + "</color>";
        }
        else if (colorTemp == 4)
        {
            itname = "<color=#FF00FF>" + itname + "</color>";
        }
        else if (colorTemp == 5)
        {
            itname = "<color=#FFFF00>" + itname + "</color>";
        }
        msg_drop = msg_drop + itname + "\n";
        // createItem runs show, so the drop is displayed, counted in the stats and saved before
        // the message is returned.
        createItem(dropid);

        return msg_drop;
    }
    public void createRanItem()
    {
        // Picks an id from 1 to 599; the id must exist in item_dic or NewItemDic throws.
        int itemid = UnityEngine.Random.Range(1, 600);
        createItem(itemid);

    }
    // Update is called once per frame
    void Update()
    {

    }
    //**************************文件存储部分**********************
    public void Save()
    {
        // Writes the whole list under the key mudsave, replacing the previous save; LitJson writes
        // each dictionary as a JSON object with its keys.
        string s = JsonMapper.ToJson(AllItemList);	// 将数据转化为字符串
        PlayerPrefs.SetString("mudsave", s);//保存
    }
    public void LoadPerson()
    {
        string s = PlayerPrefs.GetString("mudsave");	// 读取数据
        // GetString returns an empty string for an absent key, so on a first run the list is left
        // untouched.
        if (s.Length == 0) return;//还没有存档
        JsonData jd = JsonMapper.ToObject(s);		// 将字符串转化为实体类
        for (int i = 0; i < jd.Count; i++)
        {
            Dictionary<string, int> dic = new Dictionary<string, int>();
            // Each value is turned into text and parsed back to int, which accepts both numeric
            // and quoted JSON values; text that is not an integer makes int.Parse throw.
            dic["lv"] = int.Parse("" + jd[i]["lv"]);
            dic["id"] = int.Parse("" + jd[i]["id"]);
            dic["stage"] = int.Parse("" + jd[i]["stage"]);
            dic["equip"] = int.Parse("" + jd[i]["equip"]);

            dic["type"] = int.Parse("" + jd[i]["type"]);

            dic["color"] = int.Parse("" + jd[i]["color"]);
            dic["atk"] = int.Parse("" + jd[i]["atk"]);
            dic["def"] = int.Parse("" + jd[i]["def"]);
            dic["shanbi"] = int.Parse("" + jd[i]["shanbi"]);
            dic["baojilv"] = int.Parse("" + jd[i]["baojilv"]);
            dic["baojidamage"] = int.Parse("" + jd[i]["baojidamage"]);
            dic["didang"] = int.Parse("" + jd[i]["didang"]);
            // Items are appended without clearing the list first, so a second call would add every
            // saved item again.
            AllItemList.Add(dic);

        }
    }
    //**************************文件存储部分**********************
}
