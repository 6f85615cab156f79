/*
 * Loads the game's data tables at startup from XML text assets under the Resources folder "data/"
 * into public dictionaries keyed by each row's "id" attribute. Every loader repeats one pattern:
 * load the asset, parse it with XmlDocument, walk the root element's children, read named
 * attributes, and add a row object to its dictionary. The item loader also sorts item ids into
 * five lists by their "color" value. Other components read the tables through the getters or the
 * public fields, and guanqiaDone changes rows in place. Two helpers turn "|"-separated strings
 * into int or float lists, and a test method rewrites an XML file on disk.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Collections.Generic;

public class InitXml : MonoBehaviour {
	/// <summary>
	/// Each table is filled by exactly one loader called from Awake and is never cleared, so
	/// running a loader a second time throws on the first id it adds again.
	/// </summary>
	public Dictionary<int, yuanbaodic> yuanbao_dic = new Dictionary<int, yuanbaodic>();
	public Dictionary<int, mapdic> map_dic = new Dictionary<int, mapdic>();
	public Dictionary<int, roomdesdic> roomdes_dic = new Dictionary<int, roomdesdic>();
	public Dictionary<int, npcdesdic> npcdes_dic = new Dictionary<int, npcdesdic>();
	public Dictionary<int, skilldic> skill_dic = new Dictionary<int, skilldic>();
	public Dictionary<int, guanqiadic> guanqia_dic = new Dictionary<int, guanqiadic>();
	public Dictionary<int, jobdic> job_dic = new Dictionary<int, jobdic>();
	public Dictionary<int, guanqiaawarddic> guanqiaaward_dic = new Dictionary<int, guanqiaawarddic>();
	public Dictionary<int, wuhundic> wuhun_dic = new Dictionary<int, wuhundic>();
	public Dictionary<int, dantiandic> dantian_dic = new Dictionary<int, dantiandic>();
	public Dictionary<int, itemdic> item_dic = new Dictionary<int, itemdic>();
	public Dictionary<int, zhuxiandic> zhuxian_dic = new Dictionary<int, zhuxiandic>();
	public Dictionary<int, pinfeidic> pinfei_dic = new Dictionary<int, pinfeidic>();
	public Dictionary<int, duihuanmadic> duihuanma_dic = new Dictionary<int, duihuanmadic>();

	/// <summary>
	/// drop_1 to drop_5 hold the ids of items whose color is 1 to 5, in file order. An item with
	/// any other color is in item_dic but in none of these lists.
	/// </summary>
	public List<int> drop_1 = new List<int> ();
	public List<int> drop_2 = new List<int> ();
	public List<int> drop_3 = new List<int> ();
	public List<int> drop_4 = new List<int> ();
	public List<int> drop_5 = new List<int> ();



	 /// <summary>
	 /// None of the loaders reads another table, so their order only matters on failure. An
	 /// exception from any of them (missing asset, missing attribute, bad number, duplicate id)
	 /// leaves Awake early, and every table loaded after it stays empty.
	 /// </summary>
	 void Awake() {
		itemxml ();
		mapxml ();
		roomdesxml ();


		npcdesxml ();
		skillxml ();
		guanqiaxml ();
		jobxml ();
		yuanbaoxml ();
		wuhunxml ();
		dantianxml ();
		guanqiaaward ();
		zhuxianxml ();
		pinfeixml ();
		duihuanmaxml ();
	}
		

	/// <summary>
	/// These getters hand out the live dictionaries rather than copies, so a caller that adds,
	/// removes or edits rows changes the data every other caller sees.
	/// </summary>
	public Dictionary<int, duihuanmadic> get_duihuanma_dic() {
		return duihuanma_dic;
	}

	public Dictionary<int, pinfeidic> get_pinfei_dic() {
		return pinfei_dic;
	}

	public Dictionary<int, yuanbaodic> get_yuanbao_dic() {
		return yuanbao_dic;
	}

	public Dictionary<int, itemdic> get_item_dic() {
		return item_dic;
	}

	public Dictionary<int, guanqiadic> get_guanqia_dic() {
		return guanqia_dic;
	}

	public Dictionary<int, guanqiaawarddic> get_guanqiaaward_dic() {
		return guanqiaaward_dic;
	}

	public Dictionary<int, skilldic> get_skill_dic() {
		return skill_dic;
	}

	public Dictionary<int, npcdesdic> get_npcdes_dic() {
		return npcdes_dic;
	}

	public Dictionary<int, mapdic> get_map_dic() {
		return map_dic;
	}

	public Dictionary<int, roomdesdic> get_roomdes_dic() {
		return roomdes_dic;
	}

	public Dictionary<int, jobdic> get_job_dic() {
		return job_dic;
	}

	public Dictionary<int, wuhundic> get_wuhun_dic() {
		return wuhun_dic;
	}

	public Dictionary<int, dantiandic> get_dantian_dic() {
		return dantian_dic;
	}

	public Dictionary<int, zhuxiandic> get_zhuxian_dic() {
		return zhuxian_dic;
	}
		
	/// <summary>
	/// Fills duihuanma_dic from "data/duihuanma" with only id and des per row. Resources.Load
	/// returns null when the asset is absent, and reading .text on it then throws a
	/// NullReferenceException.
	/// </summary>
	public void duihuanmaxml()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("data/duihuanma", typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(textAsset.text);
		XmlNode root = xmlDoc.DocumentElement;
		// Each child of the root is treated as one row. The data file must hold only elements
		// there, because a comment or text node has null Attributes and makes the loop throw.
		foreach (XmlNode node in root.ChildNodes)
		{
			duihuanmadic dic = new duihuanmadic ();
			// GetNamedItem returns null for a missing attribute, so every attribute read here is
			// required. int.Parse throws on non-numeric text and on values outside the int range.
			int id = int.Parse (node.Attributes.GetNamedItem ("id").Value);
			dic.id = id;
			string des = node.Attributes.GetNamedItem ("des").Value;
			dic.des = des;



			// Dictionary.Add rejects a repeated id with ArgumentException, so ids in the file must
			// be unique.
			duihuanma_dic.Add (id, dic);
		}
	}

	/// <summary>
	/// Fills pinfei_dic from "data/pinfei". Every numeric column (exp, pot, par, maxneili, maxhp)
	/// must be a plain integer.
	/// </summary>
	public void pinfeixml()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("data/pinfei", typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(textAsset.text);
		XmlNode root = xmlDoc.DocumentElement;
		foreach (XmlNode node in root.ChildNodes)
		{
			pinfeidic dic = new pinfeidic ();
			int id = int.Parse (node.Attributes.GetNamedItem ("id").Value);
			dic.id = id;
			string name = node.Attributes.GetNamedItem ("name").Value;
			dic.name = name;
			string gongdian = node.Attributes.GetNamedItem ("gongdian").Value;
			dic.gongdian = gongdian;
			string gongdiandes = node.Attributes.GetNamedItem ("gongdiandes").Value;
			dic.gongdiandes = gongdiandes;
			int exp = int.Parse(node.Attributes.GetNamedItem ("exp").Value);
			dic.exp = exp;
			int pot = int.Parse(node.Attributes.GetNamedItem ("pot").Value);
			dic.pot = pot;
			int par = int.Parse(node.Attributes.GetNamedItem ("par").Value);
			dic.par = par;
			int maxneili = int.Parse(node.Attributes.GetNamedItem ("maxneili").Value);
			dic.maxneili = maxneili;
			int maxhp = int.Parse(node.Attributes.GetNamedItem ("maxhp").Value);
			dic.maxhp = maxhp;


			pinfei_dic.Add (id, dic);
		}
	}

	/// <summary>
	/// Fills item_dic from "data/item" and, as a side effect, appends each id to the drop list that
	/// matches its color.
	/// </summary>
	public void itemxml() {
		TextAsset itemxml = (TextAsset)Resources.Load ("data/item", typeof(TextAsset));  
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.LoadXml(itemxml.text);  
		XmlNode xn0 = xmlDoc.DocumentElement;  

		foreach (XmlNode node in xn0.ChildNodes)  
		{  
			itemdic mItem = new itemdic();
			int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
			mItem.id = id;
			int color = int.Parse(node.Attributes.GetNamedItem("color").Value);
			mItem.color = color;
			// Each color picks at most one list. For example, a row with id 105 and color 3 adds
			// 105 to drop_3 only, while a row with color 0 or 6 adds nothing.
			if (color == 1) {
				drop_1.Add (id);
			}
			if (color == 2) {
				drop_2.Add (id);
			}
			if (color == 3) {
				drop_3.Add (id);
			}
			if (color == 4) {
				drop_4.Add (id);
			}
			if (color == 5) {
				drop_5.Add (id);
			}
			// The id has already gone into its drop list at this point. If any attribute read
			// below throws, the id stays in that list but never reaches item_dic.
			int type = int.Parse(node.Attributes.GetNamedItem("type").Value);
			mItem.type = type;
			string itemname = node.Attributes.GetNamedItem("name").Value;
			mItem.itemname = itemname;
			int levelper = int.Parse(node.Attributes.GetNamedItem("levelper").Value);
			mItem.levelper = levelper;
			int stageper = int.Parse(node.Attributes.GetNamedItem("stageper").Value);
			mItem.stageper = stageper;
			int atk = int.Parse(node.Attributes.GetNamedItem("atk").Value);
			mItem.atk = atk;
			int def = int.Parse(node.Attributes.GetNamedItem("def").Value);
			mItem.def = def;
			int baojilv = int.Parse(node.Attributes.GetNamedItem("baojilv").Value);
			mItem.baojilv = baojilv;
			int baojidamage = int.Parse(node.Attributes.GetNamedItem("baojidamage").Value);
			mItem.baojidamage = baojidamage;
			int shanbi = int.Parse(node.Attributes.GetNamedItem("shanbi").Value);
			mItem.shanbi = shanbi;
			int didang = int.Parse(node.Attributes.GetNamedItem("didang").Value);
			mItem.didang = didang;





			item_dic.Add (id, mItem);
		}  
	}

	/// <summary>
	/// Fills yuanbao_dic from "data/yuanbao". The "name" attribute is stored in the field myname.
	/// </summary>
	public void yuanbaoxml()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("data/yuanbao", typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(textAsset.text);
		XmlNode root = xmlDoc.DocumentElement;
		foreach (XmlNode node in root.ChildNodes)
		{
			yuanbaodic dic = new yuanbaodic ();
			int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
			dic.id = id;
			string des = node.Attributes.GetNamedItem("des").Value;
			dic.des = des;
			string myname = node.Attributes.GetNamedItem("name").Value;
			dic.myname = myname;
			int num = int.Parse(node.Attributes.GetNamedItem("num").Value);
			dic.num = num;
			int price = int.Parse(node.Attributes.GetNamedItem("price").Value);
			dic.price = price;




			yuanbao_dic.Add (id, dic);
		}
	}

	/// <summary>
	/// Fills wuhun_dic from "data/wuhun", reading atk, def, costlingshi and costcoin as integers.
	/// </summary>
	public void wuhunxml()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("data/wuhun", typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(textAsset.text);
		XmlNode root = xmlDoc.DocumentElement;
		foreach (XmlNode node in root.ChildNodes)
		{
			wuhundic dic = new wuhundic ();
			int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
			dic.id = id;
			string des = node.Attributes.GetNamedItem("des").Value;
			dic.des = des;
			string name = node.Attributes.GetNamedItem("name").Value;
			dic.name = name;
			int atk = int.Parse(node.Attributes.GetNamedItem("atk").Value);
			dic.atk = atk;
			int def = int.Parse(node.Attributes.GetNamedItem("def").Value);
			dic.def = def;
			int costlingshi = int.Parse(node.Attributes.GetNamedItem("costlingshi").Value);
			dic.costlingshi = costlingshi;
			int costcoin = int.Parse(node.Attributes.GetNamedItem("costcoin").Value);
			dic.costcoin = costcoin;



			wuhun_dic.Add (id, dic);
		}
	}

	/// <summary>
	/// Fills guanqiaaward_dic from "data/guanqiaaward". Each attribute name here carries the
	/// guanqia_ prefix and is copied to the field of the same name.
	/// </summary>
	public void guanqiaaward()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("data/guanqiaaward", typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(textAsset.text);
		XmlNode root = xmlDoc.DocumentElement;
		foreach (XmlNode node in root.ChildNodes)
		{
			guanqiaawarddic dic = new guanqiaawarddic ();
			int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
			dic.id = id;
			string name = node.Attributes.GetNamedItem("name").Value;
			dic.name = name;
			string des = node.Attributes.GetNamedItem("des").Value;
			dic.des = des;




			int guanqia_exp = int.Parse(node.Attributes.GetNamedItem("guanqia_exp").Value);
			dic.guanqia_exp = guanqia_exp;
			int guanqia_pot = int.Parse(node.Attributes.GetNamedItem("guanqia_pot").Value);
			dic.guanqia_pot = guanqia_pot;
			int guanqia_coin = int.Parse(node.Attributes.GetNamedItem("guanqia_coin").Value);
			dic.guanqia_coin = guanqia_coin;
			int guanqia_lingshi = int.Parse(node.Attributes.GetNamedItem("guanqia_lingshi").Value);
			dic.guanqia_lingshi = guanqia_lingshi;
			int guanqia_shouhe = int.Parse(node.Attributes.GetNamedItem("guanqia_shouhe").Value);
			dic.guanqia_shouhe = guanqia_shouhe;


			guanqiaaward_dic.Add (id, dic);
		}
	}

	/// <summary>
	/// Fills zhuxian_dic from "data/zhuxian". All eleven columns except name and des must parse as
	/// integers, including index, guanqia, kill and end.
	/// </summary>
	public void zhuxianxml()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("data/zhuxian", typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(textAsset.text);
		XmlNode root = xmlDoc.DocumentElement;
		foreach (XmlNode node in root.ChildNodes)
		{
			zhuxiandic dic = new zhuxiandic ();
			int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
			dic.id = id;
			string name = node.Attributes.GetNamedItem("name").Value;
			dic.name = name;
			string des = node.Attributes.GetNamedItem("des").Value;
			dic.des = des;
			int exp = int.Parse(node.Attributes.GetNamedItem("exp").Value);
			dic.exp = exp;
			int pot = int.Parse(node.Attributes.GetNamedItem("pot").Value);
			dic.pot = pot;
			int coin = int.Parse(node.Attributes.GetNamedItem("coin").Value);
			dic.coin = coin;
			int lingshi = int.Parse(node.Attributes.GetNamedItem("lingshi").Value);
			dic.lingshi = lingshi;
			int shouhe = int.Parse(node.Attributes.GetNamedItem("shouhe").Value);
			dic.shouhe = shouhe;
			int index = int.Parse(node.Attributes.GetNamedItem("index").Value);
			dic.index = index;
			int guanqia = int.Parse(node.Attributes.GetNamedItem("guanqia").Value);
			dic.guanqia = guanqia;
			int kill = int.Parse(node.Attributes.GetNamedItem("kill").Value);
			dic.kill = kill;
			int end = int.Parse(node.Attributes.GetNamedItem("end").Value);
			dic.end = end;



			zhuxian_dic.Add (id, dic);
		}
	}

	/// <summary>
	/// Fills dantian_dic from "data/dantian" with id, des, name and neili.
	/// </summary>
	public void dantianxml()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("data/dantian", typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(textAsset.text);
		XmlNode root = xmlDoc.DocumentElement;
		foreach (XmlNode node in root.ChildNodes)
		{
			dantiandic dic = new dantiandic ();
			int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
			dic.id = id;
			string des = node.Attributes.GetNamedItem("des").Value;
			dic.des = des;
			string name = node.Attributes.GetNamedItem("name").Value;
			dic.name = name;
			int neili = int.Parse(node.Attributes.GetNamedItem("neili").Value);
			dic.neili = neili;





			dantian_dic.Add (id, dic);
		}
	}

	/// <summary>
	/// Fills job_dic from "data/job". The name column in this file is called "jobname", not "name".
	/// </summary>
	public void jobxml()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("data/job", typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(textAsset.text);
		XmlNode root = xmlDoc.DocumentElement;
		foreach (XmlNode node in root.ChildNodes)
		{
			jobdic dic = new jobdic ();
			int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
			dic.id = id;
			string des = node.Attributes.GetNamedItem("des").Value;
			dic.des = des;
			string jobname = node.Attributes.GetNamedItem("jobname").Value;
			dic.jobname = jobname;
			int exp = int.Parse(node.Attributes.GetNamedItem("exp").Value);
			dic.exp = exp;
			int qianneng = int.Parse(node.Attributes.GetNamedItem("qianneng").Value);
			dic.qianneng = qianneng;
			int costtime = int.Parse(node.Attributes.GetNamedItem("costtime").Value);
			dic.costtime = costtime;
			int needexp = int.Parse(node.Attributes.GetNamedItem("needexp").Value);
			dic.needexp = needexp;

			job_dic.Add (id, dic);
		}
	}

	/// <summary>
	/// Marks one row of guanqia_dic as done for the given npcName, changing the shared row object
	/// that every holder of the dictionary sees.
	/// </summary>
	public void guanqiaDone(string npcName)
	{
		// The loop looks up keys 1 to Count, so it expects ids to run 1..N with no gaps. A gap
		// inside that range makes the indexer throw KeyNotFoundException. With gaps, ids above
		// Count are never checked.
		for (int i = 1; i <= guanqia_dic.Count; i++) {
			// The row must match the name exactly and still have done == 0. For example, if rows 1
			// and 3 both name the NPC and row 1 is already done, row 3 is the one marked.
			if (guanqia_dic [i].npcname == npcName && guanqia_dic[i].done == 0) {
				guanqia_dic [i].done = 1;
				// Stopping here marks at most one row per call, the lowest matching id. If nothing
				// matches, nothing changes.
				break;
			}
		}
	}

	/// <summary>
	/// Fills guanqia_dic from "data/guanqia". done is not read from the file, so a row keeps
	/// whatever value a new guanqiadic starts with until guanqiaDone sets it.
	/// </summary>
	public void guanqiaxml()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("data/guanqia", typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(textAsset.text);
		XmlNode root = xmlDoc.DocumentElement;
		foreach (XmlNode node in root.ChildNodes)
		{
			guanqiadic dic = new guanqiadic ();
			int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
			dic.id = id;
			int guanqia = int.Parse(node.Attributes.GetNamedItem("guanqia").Value);
			dic.guanqia = guanqia;
			int guanqiatype = int.Parse(node.Attributes.GetNamedItem("guanqiatype").Value);
			dic.guanqiatype = guanqiatype;
			string npcname = node.Attributes.GetNamedItem("npcname").Value;
			dic.npcname = npcname;
			string des = node.Attributes.GetNamedItem("des").Value;
			dic.des = des;
			string type = node.Attributes.GetNamedItem("type").Value;
			dic.type = type;
			string talk1 = node.Attributes.GetNamedItem("talk1").Value;
			dic.talk1 = talk1;
			string talk2 = node.Attributes.GetNamedItem("talk2").Value;
			dic.talk2 = talk2;



			guanqia_dic.Add (id, dic);
		}
	}

    /// <summary>
    /// Fills skill_dic from the asset "data/jineng". Its rows mix integer columns with text columns
    /// such as damage_type, action and pinji.
    /// </summary>
    public void skillxml()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("data/jineng", typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(textAsset.text);
		XmlNode root = xmlDoc.DocumentElement;
		foreach (XmlNode node in root.ChildNodes)
		{
			skilldic dic = new skilldic ();
			int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
			dic.id = id;
			int parry = int.Parse(node.Attributes.GetNamedItem("parry").Value);
			dic.parry = parry;
			int force = int.Parse(node.Attributes.GetNamedItem("force").Value);
			dic.force = force;
			int dodge = int.Parse(node.Attributes.GetNamedItem("dodge").Value);
			dic.dodge = dodge;
			int damage = int.Parse(node.Attributes.GetNamedItem("damage").Value);
			dic.damage = damage;
			int lvl = int.Parse(node.Attributes.GetNamedItem("lvl").Value);
			dic.lvl = lvl;
			string damage_type = node.Attributes.GetNamedItem("damage_type").Value;
			dic.damage_type = damage_type;
			string name = node.Attributes.GetNamedItem("name").Value;
			dic.name = name;
			string action = node.Attributes.GetNamedItem("action").Value;
			dic.action = action;
			// The XML attribute is spelled "skillName" in camel case but is stored in skill_name.
			string skill_name = node.Attributes.GetNamedItem("skillName").Value;
			dic.skill_name = skill_name;
			int stage = int.Parse(node.Attributes.GetNamedItem("stage").Value);
			dic.stage = stage;
			string pinji = node.Attributes.GetNamedItem("pinji").Value;
			dic.pinji = pinji;
			int dantian = int.Parse(node.Attributes.GetNamedItem("dantian").Value);
			dic.dantian = dantian;

			skill_dic.Add(id, dic);
		}
    }

	/// <summary>
	/// Fills map_dic from "data/map1". Each row must carry all 39 attributes t1 to t39, and the
	/// code relies on mapList being non-null on a new mapdic.
	/// </summary>
	public void mapxml() {
		TextAsset mapxml = (TextAsset)Resources.Load ("data/map1", typeof(TextAsset));  
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.LoadXml(mapxml.text);  
		XmlNode xn0 = xmlDoc.DocumentElement;  

		foreach (XmlNode node in xn0.ChildNodes)  
		{  
			mapdic mapdic_temp = new mapdic ();
			int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
			mapdic_temp.id = id;

			// Values are appended in order, so mapList[k] holds attribute t(k+1). For example,
			// index 0 holds t1 and index 38 holds t39.
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t1").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t2").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t3").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t4").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t5").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t6").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t7").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t8").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t9").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t10").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t11").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t12").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t13").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t14").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t15").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t16").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t17").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t18").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t19").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t20").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t21").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t22").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t23").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t24").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t25").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t26").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t27").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t28").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t29").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t30").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t31").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t32").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t33").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t34").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t35").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t36").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t37").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t38").Value);
			mapdic_temp.mapList.Add(node.Attributes.GetNamedItem("t39").Value);



			map_dic.Add (id, mapdic_temp);
		}  
	}




	/// <summary>
	/// Fills roomdes_dic from "data/roomdes". The four npc columns and dang are kept as raw strings
	/// and are not parsed here.
	/// </summary>
	public void roomdesxml() {
		TextAsset roomdesxml = (TextAsset)Resources.Load ("data/roomdes", typeof(TextAsset));  
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.LoadXml(roomdesxml.text);  
		XmlNode xn0 = xmlDoc.DocumentElement;  

		foreach (XmlNode node in xn0.ChildNodes)  
		{  
			roomdesdic mRoom = new roomdesdic ();
			int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
			mRoom.id = id;
			int guanqia = int.Parse(node.Attributes.GetNamedItem("guanqia").Value);
			mRoom.guanqia = guanqia;
			string roomname = node.Attributes.GetNamedItem("name").Value;
			// The file's "name" attribute goes into the capitalised field Name on this type.
			mRoom.Name = roomname;
			string des = node.Attributes.GetNamedItem("des").Value;
			mRoom.des = des;
			string npc1 = node.Attributes.GetNamedItem("npc1").Value;
			mRoom.npc1 = npc1;
			string npc2 = node.Attributes.GetNamedItem("npc2").Value;
			mRoom.npc2 = npc2;
			string npc3 = node.Attributes.GetNamedItem("npc3").Value;
			mRoom.npc3 = npc3;
			string npc4 = node.Attributes.GetNamedItem("npc4").Value;
			mRoom.npc4 = npc4;
			string dang = node.Attributes.GetNamedItem("dang").Value;
			mRoom.dang = dang;



			roomdes_dic.Add (id, mRoom);
		}  
	}

	/// <summary>
	/// Fills npcdes_dic from "data/npcdes". The required integer columns include if_end, age,
	/// rongmao, sex, qingjiao, hp, atk and xulieid.
	/// </summary>
	public void npcdesxml() {
		TextAsset npcdesxml = (TextAsset)Resources.Load ("data/npcdes", typeof(TextAsset));  
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.LoadXml(npcdesxml.text);  
		XmlNode xn0 = xmlDoc.DocumentElement;  

		foreach (XmlNode node in xn0.ChildNodes)  
		{  
			npcdesdic mNpc = new npcdesdic ();
			int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
			mNpc.id = id;
			string npcname = node.Attributes.GetNamedItem("name").Value;
			mNpc.name = npcname;
			string des = node.Attributes.GetNamedItem("des").Value;
			mNpc.des = des;
			string skill = node.Attributes.GetNamedItem("skill").Value;
			mNpc.skill = skill;
			string skillequip = node.Attributes.GetNamedItem("skillequip").Value;
			mNpc.skillequip = skillequip;
			string dongzuo = node.Attributes.GetNamedItem("dongzuo").Value;
			mNpc.dongzuo = dongzuo;
			string dongzuodes = node.Attributes.GetNamedItem("dongzuodes").Value;
			mNpc.dongzuodes = dongzuodes;
			int if_end = int.Parse(node.Attributes.GetNamedItem("if_end").Value);
			mNpc.if_end = if_end;

			int age = int.Parse(node.Attributes.GetNamedItem("age").Value);
			mNpc.age = age;
			int rongmao = int.Parse(node.Attributes.GetNamedItem("rongmao").Value);
			mNpc.rongmao = rongmao;
			int sex = int.Parse(node.Attributes.GetNamedItem("sex").Value);
			mNpc.sex = sex;

			string prenpc = node.Attributes.GetNamedItem("prenpc").Value;
			mNpc.prenpc = prenpc;

			int qingjiao = int.Parse(node.Attributes.GetNamedItem("qingjiao").Value);
			mNpc.qingjiao = qingjiao;
			int hp = int.Parse(node.Attributes.GetNamedItem("hp").Value);
			mNpc.hp = hp;
			int atk = int.Parse(node.Attributes.GetNamedItem("atk").Value);
			mNpc.atk = atk;
			int xulieid = int.Parse(node.Attributes.GetNamedItem("xulieid").Value);
			mNpc.xulieid = xulieid;

			npcdes_dic.Add (id, mNpc);
		}  

		// Reports the loaded row count at error level, so the message appears even when the
		// console shows errors only.
		Debug.LogError ("bbbbbbbbbbbbbbbbbbb npcdes_dic==" + npcdes_dic.Count);
	}

	/// <summary>
	/// Reads the same "data/npcdes" asset, not a skill table, and stores only id, name and des.
	/// Awake never calls it, and calling it after npcdesxml throws on the first id that is already
	/// present.
	/// </summary>
	public void getSkillxml() {
		TextAsset npcdesxml = (TextAsset)Resources.Load ("data/npcdes", typeof(TextAsset));  
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.LoadXml(npcdesxml.text);  
		XmlNode xn0 = xmlDoc.DocumentElement;  

		foreach (XmlNode node in xn0.ChildNodes)  
		{  
			npcdesdic mNpc = new npcdesdic ();
			int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
			mNpc.id = id;
			string npcname = node.Attributes.GetNamedItem("name").Value;
			mNpc.name = npcname;
			string des = node.Attributes.GetNamedItem("des").Value;
			mNpc.des = des;

			npcdes_dic.Add (id, mNpc);
		}  
	}
	/// <summary>
	/// Turns a "|"-separated list of integers into a List&lt;int&gt;, or a single integer into a
	/// one-element list.
	/// </summary>
	public List<int> str_split_int(string split_str) {
		List<int> retList = new List<int> ();
		// Only the first "|" is checked, and it must be neither the first nor the last character.
		// For example, "3|5|7" has its first bar at index 1, so it is split into [3, 5, 7]. "5|"
		// and "|5" fall to the else branch, where parsing the bar throws.
		if (split_str.IndexOf ("|") > 0 && split_str.IndexOf("|") <split_str.Length - 1) {
			// IgnoreCase has no effect on a literal bar. Consecutive bars, as in "3||5", produce
			// an empty piece, and int.Parse throws on it.
			string[] splitList = System.Text.RegularExpressions.Regex.Split (split_str, @"\|", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			foreach (string str in splitList) {
				retList.Add (int.Parse (str));
			}
		} else {
			// Covers strings with no bar at all. For example, "7" gives [7], an empty string
			// throws FormatException, and a null argument already throws at IndexOf.
			retList.Add (int.Parse (split_str));
		}
		return retList;
	}

	/// <summary>
	/// Does the same split as str_split_int but parses floats. For example, "0.5|1.5" gives [0.5,
	/// 1.5] and "2" gives [2].
	/// </summary>
	public List<float> str_split_float(string split_str) {
		List<float> retList = new List<float> ();
		if (split_str.IndexOf ("|") > 0 && split_str.IndexOf("|") <split_str.Length - 1) {
			string[] splitList = System.Text.RegularExpressions.Regex.Split (split_str, @"\|", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			foreach (string str in splitList) {
				// float.Parse uses the current culture, so the decimal separator in the data must
				// match the device's locale setting.
				retList.Add (float.Parse (str));
			}
		} else {
			retList.Add (float.Parse (split_str));
		}
		return retList;
	}



	/// <summary>
	/// Reads my.xml under Application.dataPath, logs every child's Name attribute, replaces it with
	/// a fixed text, and writes the file back. Awake never calls it, and after one call the earlier
	/// Name values are gone from the file.
	/// </summary>
	public void testXml() {
		string filepath = Application.dataPath  + "/my.xml";
		//這裡是實現為一個XmlDocument 物件
		XmlDocument xmlDoc = new XmlDocument();
		// XmlDocument.Load throws if the file is missing or is not well-formed XML, and nothing is
		// logged in that case.
		xmlDoc.Load(filepath);

		//找到根節點
		XmlElement xmlRoot = xmlDoc.DocumentElement;
		XmlNodeList xmlNodelist = xmlRoot.ChildNodes;

		//顯示讀取的XML
		foreach (XmlNode node in xmlNodelist) {

			Debug.Log ("We are test =" + node.Attributes.GetNamedItem ("Name").Value);
			// This changes only the in-memory document. The file on disk stays the same until Save
			// runs after the loop.
			node.Attributes.GetNamedItem("Name").Value = "fffff";
		}
		Debug.Log ("filepath == " + filepath);
		// Saving over the same path replaces the file in place, with no backup of its previous
		// contents.
		xmlDoc.Save (filepath);
	}
}
