/*
 * Search screen that shows a random room description when enabled and, on `OnClick`, reveals one
 * monster button named after a chosen NPC. It reads all its tables from the `InitXml` component on
 * `Save`. `showmename` shows the player's nickname or a placeholder.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;

public class shoumen : MonoBehaviour {

	public UnityEngine.UI.Text 按钮显示怪名;

	public GameObject 怪物按钮;

	private bool 来怪;

	public UnityEngine.UI.Text 房间描写;

	public UnityEngine.UI.Text 房间名;

	public GameObject npcmsg;

	private string npcname;

	public Dictionary<int, npcdesdic> npcdes_dic = new Dictionary<int, npcdesdic>();

	private Dictionary<int, roomdesdic> roomdes_dic = new Dictionary<int, roomdesdic>();

	public Dictionary<int, zhuxiandic> zhuxian_dic = new Dictionary<int, zhuxiandic>();

	/// <summary>
	/// Defaults to NPC id 6 and then takes the first main-line entry whose `guanqia` equals the
	/// highest cleared stage (at least 1) and whose `kill` is 1.
	/// </summary>
	public void OnClick () {
		int maxguanqia = me.GetInt ("最大完成关卡");
		if (maxguanqia < 1) {
			maxguanqia = 1;
		}
		npcname = npcdes_dic [6].name;
		for (int i = 1; i <= zhuxian_dic.Count; i++) {
			if (zhuxian_dic [i].guanqia == maxguanqia && zhuxian_dic [i].kill == 1) {
				npcname = zhuxian_dic [i].name;
				break;
			}
		}
		string tishi = " 你用神识开始搜索此处，果然有所发现";
		PlayerPrefs.SetString ("tishiwenzi", tishi);
		来怪 = true;
		Do ();
	}

	void Start () {
		怪物按钮.SetActive (false);
		zhuxian_dic = GameObject.Find ("Save").GetComponent<InitXml> ().get_zhuxian_dic ();
		roomdes_dic = GameObject.Find ("Save").GetComponent<InitXml> ().get_roomdes_dic ();
		npcdes_dic = GameObject.Find ("Save").GetComponent<InitXml> ().get_npcdes_dic ();
		// `Random.Range` with ints excludes the upper bound, so ids 1 to 18 are used and must
		// exist in the room table.
		int index = UnityEngine.Random.Range (1, 19);
		房间描写.text = roomdes_dic [index].des;
		房间名.text = roomdes_dic [index].Name;
	}

	void OnEnable () {
		怪物按钮.SetActive (false);
		zhuxian_dic = GameObject.Find ("Save").GetComponent<InitXml> ().get_zhuxian_dic ();
		roomdes_dic = GameObject.Find ("Save").GetComponent<InitXml> ().get_roomdes_dic ();
		npcdes_dic = GameObject.Find ("Save").GetComponent<InitXml> ().get_npcdes_dic ();
		int index = UnityEngine.Random.Range (1, 19);
		房间描写.text = roomdes_dic [index].des;
		房间名.text = roomdes_dic [index].Name;
	}

	public void closeUI () {
		GetComponent<UIFadeTest> ().UIHide ();
	}

	public void Do () {
		按钮显示怪名.text = npcname;
		怪物按钮.GetComponent<npc> ().setName (npcname);
		怪物按钮.SetActive (true);
	}

	void Update () {

	}
}

public class showmename : MonoBehaviour {

	public UnityEngine.UI.Text tx;

	void Start () {
		tx.text ="【名号】"+me.GetString("nickname");
		// Nicknames shorter than two characters are replaced by the placeholder.
		if (me.GetString ("nickname").Length < 2) {
			tx.text ="【名号】未有名号";
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
