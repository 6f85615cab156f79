/*
 * Builds a navigable room view from two XML resources: `mapxml` turns each map row into a 39-cell
 * list keyed by row id, and `roomdesxml` loads room texts and NPC names, which it also hands to
 * the `InitXml` component on `Save`. `RoomInit` must run before `enter`. `enter` reads the current
 * room name from `房间名`, finds that name in the grid to fill the four neighbour names, fills the
 * description texts and the NPC buttons, and hides any exit arrow whose neighbour is empty.
 * `roomdesdic` is the record type for one room description.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Collections.Generic;

using UnityEngine.UI;

/// <summary>
/// One room description row; `roomdesxml` fills `id`, `guanqia`, `Name`, `des`, `npc1`-`npc4` and
/// `dang`, and leaves the item fields unset.
/// </summary>
public class roomdesdic : MonoBehaviour
{
	public int id;

	public string Name;
	
	public string des;
	
	public string npc1;
	
	public string npc2;

	public string npc3;

	public string npc4;
	
	public string item1;
	
	public string item2;
	
	public string item3;
	
	public string item1des;
	
	public string item2des;
	
	public string item3des;
	

	public string dang;
	
	public int guanqia;
}
public class room : MonoBehaviour {
	public int zhangjieNum;
	
	public Text 房间描述文字;
	
	public Text 房间名称;
	
	public GameObject thisroom;
	
	public GameObject westOb;
	
	public GameObject  eastOb;
	
	public GameObject  northOb;
	
	public GameObject  southOb;
	
	public GameObject Save;
	

	
	
	public string 房间名;
	
	
	
	/// <summary>
	/// Names added through `addNpcLan`; `clearNpcLan` swaps in a new list, so a list reference
	/// taken earlier from `getNpcLan` keeps its old contents.
	/// </summary>
	public List<string> NpcLanList = new List<string>();

	public Dictionary<int, mapdic> get_map_dic()
	{
		return map_dic;
	}
	
	
	public void addNpcLan(string npcName)
	{
		NpcLanList.Add(npcName);
		
		Debug.LogError("NpcLanList.Count="+NpcLanList.Count);
	}
	
	public void clearNpcLan()
	{
		NpcLanList=new List<string>();
	}
	
	public List<string> getNpcLan()
	{
		return NpcLanList;
	}
	
	
	
	
	public List<string> npcList = new List<string>();

	public List<GameObject> npcbtnList=new List<GameObject>();
	
	/// <summary>
	/// The four direction names are reset to empty at the start of each `enter`; an empty name is
	/// what hides that exit.
	/// </summary>
	public string testfindroom = string.Empty;
	
	public string west = string.Empty;
	
	public string east= string.Empty;
	
	public string north = string.Empty;
	
	public string south = string.Empty;
	
	
	
	public Dictionary<int, mapdic> map_dic = new Dictionary<int, mapdic>();
	
	public Dictionary<int, roomdesdic> roomdes_dic = new Dictionary<int, roomdesdic>();

	public string mapxmlstr = "data/map/maphuashan";
	
	public string roomdesxmlstr = "data/roomdes";
	


	/// <summary>
	/// Each child element must carry `id` and all of `t1`..`t39`, because `GetNamedItem` returns
	/// null for a missing attribute. A repeated id makes `Dictionary.Add` throw.
	/// </summary>
	public void mapxml()
	{
		map_dic = new  Dictionary<int,mapdic>();
		TextAsset textAsset = (TextAsset)Resources.Load(mapxmlstr, typeof(TextAsset));
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(textAsset.text);
		XmlNode levelsDataXmlNode = doc.DocumentElement;
		foreach (XmlNode node in levelsDataXmlNode.ChildNodes) {
			mapdic mapdic1 = new  mapdic();
			int _id = int.Parse (node.Attributes.GetNamedItem ("id").Value);
			mapdic1.id = _id;
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t1").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t2").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t3").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t4").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t5").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t6").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t7").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t8").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t9").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t10").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t11").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t12").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t13").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t14").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t15").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t16").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t17").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t18").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t19").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t20").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t21").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t22").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t23").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t24").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t25").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t26").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t27").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t28").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t29").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t30").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t31").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t32").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t33").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t34").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t35").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t36").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t37").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t38").Value);
			mapdic1.mapList.Add(node.Attributes.GetNamedItem ("t39").Value);
			map_dic.Add (_id, mapdic1);
		}
		
	}
	
	/// <summary>
	/// Every child needs `id`, `guanqia`, `name`, `des`, `npc1`-`npc4` and `dang`; an NPC attribute
	/// may be an empty string, and `enter` then skips that slot.
	/// </summary>
	public void roomdesxml()
	{
		roomdes_dic = new  Dictionary<int,roomdesdic>();
		TextAsset textAsset = (TextAsset)Resources.Load(roomdesxmlstr, typeof(TextAsset));
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(textAsset.text);
		XmlNode levelsDataXmlNode = doc.DocumentElement;
		foreach (XmlNode node in levelsDataXmlNode.ChildNodes) {
			roomdesdic roomdes1 = new  roomdesdic();
			int _id = int.Parse (node.Attributes.GetNamedItem ("id").Value);
			roomdes1.id = _id;
			int _guanqia = int.Parse (node.Attributes.GetNamedItem ("guanqia").Value);
			roomdes1.guanqia = _guanqia;
			string _Name = node.Attributes.GetNamedItem ("name").Value;
			roomdes1.Name = _Name;
			string _des = node.Attributes.GetNamedItem ("des").Value;
			roomdes1.des = _des;

			string _npc1 = node.Attributes.GetNamedItem("npc1").Value;
			roomdes1.npc1 = _npc1;
			string _npc2 = node.Attributes.GetNamedItem("npc2").Value;
			roomdes1.npc2 = _npc2;
			string _npc3 = node.Attributes.GetNamedItem("npc3").Value;
			roomdes1.npc3 = _npc3;
			string _npc4 = node.Attributes.GetNamedItem("npc4").Value;
			roomdes1.npc4 = _npc4;
			string _dang = node.Attributes.GetNamedItem("dang").Value;
			roomdes1.dang = _dang;

			roomdes_dic.Add (_id, roomdes1);
		}
		// Shares the freshly built dictionary with `InitXml`, where `shoumen` later reads it
		// through `get_roomdes_dic`.
		Save.GetComponent<InitXml>().roomdes_dic=roomdes_dic;
	}
	
	public void RoomInit(){
		roomdes_dic = new  Dictionary<int,roomdesdic>();
		map_dic = new Dictionary<int, mapdic>();
		mapxml ();
		roomdesxml ();
	}

	public void enter()
	{
		Debug.LogError("enter=="+UnityEngine.Random.Range(1,9999));
		npcList=new List<string>();

		testfindroom = string.Empty;
		
		west = string.Empty;
		
		east= string.Empty;
		
		north = string.Empty;
		
		south = string.Empty;
		
		
		// Row ids must run from 1 to Count with no gaps, or the indexer throws. The scan stops at
		// the first row containing the room name.
		for (int i = 1; i <=  map_dic.Count; i++) {
			
			mapdic map_dic1 = map_dic [i];
			int shangfanwei= checkmapdic( map_dic1);
			if(shangfanwei>0)
			{
				break;
			}
		}
		// Only the last matching description sets the texts, but NPCs are appended from every
		// description that has this name.
		thisroom.GetComponent<fangxiang> ().setName (房间名);

		Debug.LogError("此处的房间名为"+房间名);

		for (int i = 1; i <= roomdes_dic.Count; i++) {
			if(roomdes_dic[i].Name==房间名)
			{
				Debug.LogError(roomdes_dic[i].des);
				房间描述文字.text=roomdes_dic[i].des;
				房间名称.text=roomdes_dic[i].Name;
				if(roomdes_dic[i].npc1.Length>0)
				{
					npcList.Add(roomdes_dic[i].npc1);
				}
				if(roomdes_dic[i].npc2.Length>0)
				{
					npcList.Add(roomdes_dic[i].npc2);
				}
				if(roomdes_dic[i].npc3.Length>0)
				{
					npcList.Add(roomdes_dic[i].npc3);
				}
				if(roomdes_dic[i].npc4.Length>0)
				{
					npcList.Add(roomdes_dic[i].npc4);
				}
			}
		}
		
		shownpc (npcList);

		// Each exit either receives its neighbour's name or is deactivated; a hidden exit stays
		// hidden until something reactivates it.
		if (west.Length > 0) {
			westroom (west);
		} else {
			westOb.SetActive(false);
		}
		if (east.Length > 0) {
			eastroom (east);
		} else {
			eastOb.SetActive(false);
		}
		if (north.Length > 0) {
			northroom (north);
		} else {
			northOb.SetActive(false);
		}
		if (south.Length > 0) {
			southroom (south);
		} else {
			southOb.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Hides every button and then enables one per name, so `npcbtnList` must hold at least as many
	/// buttons as there are NPC names.
	/// </summary>
	void shownpc(List<string> npclist)
	{
		Debug.LogError("npclist=="+npclist.Count);
		for (int i = 0; i < npcbtnList.Count; i++) {
			npcbtnList[i].SetActive (false);
		}
		
		for (int i = 0; i < npclist.Count; i++) {
			npcbtnList [i].SetActive (true);
			npcbtnList [i].GetComponent<npc> ().setName (npcList [i]);
		}
		
	}
	
	
	void westroom(string name) {
		westOb.GetComponent<fangxiang> ().setName (name);
	}
	
	void eastroom(string name) {
		eastOb.GetComponent<fangxiang> ().setName (name);
	}
	
	void northroom(string name) {
		northOb.GetComponent<fangxiang>().setName (name);
	}
	
	void  southroom(string name) {
		southOb.GetComponent<fangxiang> ().setName (name);
	}
	
	/// <summary>
	/// Returns 1 if the room name is found in this row's cells, otherwise 0. A neighbour is linked
	/// through a "go" cell: west is two cells to the left, east two to the right, north two rows up
	/// and south two rows down, each at the same column. Example: if cells 2, 3 and 4 are "A", "go"
	/// and the room name, then at i = 4 west becomes "A".
	/// </summary>
	int checkmapdic(mapdic dic) {
		int flag = 0;
		List<string>list= dic.mapList;
		// Starting at index 3 keeps `list[i-2]` inside the list; names in the first three cells
		// are never matched.
		for (int i = 3; i < list.Count; i++) {
			
			if(list[i]==房间名)
			{
				Debug.LogError("找到了"+房间名);
				if(list[i-1]=="go")
				{
					west=list[i-2];
				}
				// The bounds check covers only `i+1`, so a "go" in the last cell but one needs a
				// name after it.
				if(i+1<list.Count&&list[i+1]=="go")
				{
					east=list[i+2];
				}
				
				Debug.LogError("dic.id=="+dic.id+"map_dic.Count=="+map_dic.Count);
				if(map_dic.ContainsKey(dic.id-1)&&map_dic[dic.id-1].mapList[i]=="go")
				{
					north=map_dic[dic.id-2].mapList[i];
				}
				if(map_dic.ContainsKey(dic.id+1)&&map_dic[dic.id+1].mapList[i]=="go")
				{
					south=map_dic[dic.id+2].mapList[i];
				}
				
				flag=1;
				Debug.LogError("north="+north+" south="+south+" west="+west+" east="+east);
				break;
			}
		}
		return flag;
	}
	
	public void back(){
		this.gameObject.SetActive (false);
	}



	
	
	
	/// <summary>
	/// Clears the message scroll box whenever this room view is deactivated, including through
	/// `back`.
	/// </summary>
	void OnDisable () {
		
		GameObject.Find ("信息滚动框").GetComponent<productsliderm>().clearAll ();
		
	}
	
	void Start () {
		enter ();
	}
	void OnEnable() {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
