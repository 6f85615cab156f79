/*
 * Runs the cave screen that lists recruited consorts six to a page and recruits new ones. On Start
 * and on each enable it fetches both dictionaries from InitXml on the Save object and rebuilds the
 * grid. show keeps the npcdes_dic names whose me.GetInt under 美女等级/name is above zero, and spawns
 * one xfnpc button per name on the current page. pagchange steps the page and wraps it. xuanxiu
 * gates recruitment on exp and maxneili, unlocks the next pinfei_dic entry, shows a scripted
 * selection scene on the heimu overlay, and redraws the list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using LitJson;
using System.Linq;

public class dongfu : MonoBehaviour {

	public GameObject 宫殿UI;
	public GameObject fanpaiziui;
	public GameObject grid;
	public GameObject xfnpc;
	public Text npcstr;

	/// <summary>
	/// show sets this to the number of listed consorts, and pagchange wraps against it.
	/// </summary>
	public int totalNpcNum;

	int page;

	public Dictionary<int,npcdesdic> npcdes_dic=new Dictionary<int, npcdesdic>();
	public Dictionary<int,pinfeidic> pinfei_dic=new Dictionary<int, pinfeidic>();

	public List<string> npcstrlist=new List<string>();

	public GameObject heimu;
	public Text heimutx;
	public GameObject pinfeiimage2;
	public Text pinfeinametxt;
    
	// Use this for initialization
	void Start () {
		roomDes();

		npcdes_dic=GameObject.Find("Save").GetComponent<InitXml>().get_npcdes_dic();
		pinfei_dic=GameObject.Find("Save").GetComponent<InitXml>().get_pinfei_dic();

		Restore();
		show();
	}

	void OnEnable()
	{
		roomDes();

		npcdes_dic=GameObject.Find("Save").GetComponent<InitXml>().get_npcdes_dic();
		pinfei_dic=GameObject.Find("Save").GetComponent<InitXml>().get_pinfei_dic();

		Restore();
		show();
	}

	void roomDes()
	{
	}

	
	// Update is called once per frame
	void Update () {
		
	}
	public void Restore(){
	}

	public void pagchange()
	{
		page++;
		// Six names per page: with 8 listed, moving to page 1 starts at 6 and stays, while page 2
		// would start at 12 and wraps to 0. With none listed the page stays 0.
		if(page*6 >= totalNpcNum)
		{
			page=0;
		}
		show();
	}

	public void show()
	{
		// Destroy takes effect at the end of the frame, so childCount stays fixed during this loop
		// and every old button is removed.
		for(int i=0;i<grid.transform.childCount;i++)
		{
			GameObject childGameObject=grid.transform.GetChild(i).gameObject;
			Destroy(childGameObject);
		}

		npcstrlist=new List<string>();
		String trueNPCNames="";
		// Reads keys 1 through Count, so the dictionary needs contiguous keys starting at 1.
		for(int i=1;i<=npcdes_dic.Count;i++)
		{
			string name=npcdes_dic[i].name;
			if(me.GetInt("美女等级/"+name)>0)
			{
				npcstrlist.Add(name);
				trueNPCNames+=name+"\n";
			}
		}

		Debug.LogError("npcdes_dic.Count="+npcdes_dic.Count);
		totalNpcNum=npcstrlist.Count;

		int indexstart=page*6;
		int indexend=(page+1)*6;
		Debug.LogError("indexstart=="+indexstart+"  indexend=="+indexend);

		// The second bound cuts the last page short: page 1 with 8 names spawns only indices 6 and
		// 7.
		for(int i=indexstart;i<indexend && i<npcstrlist.Count;i++)
		{
			Debug.LogError("i=="+i+" npcstrlist.Count=="+npcstrlist.Count);
			Debug.LogError("要创建的按钮是"+npcstrlist[i]+"此时I=="+i);

			GameObject ob=Instantiate(xfnpc);
			ob.transform.SetParent(grid.transform);

			int id=findPinfeiID(npcstrlist[i]);
			// Two subtractions fold ids up to 30 into 1 to 10: 25 becomes 15 and then 5. A name
			// that was not found keeps 0.
			if(id >10)
			{
				id-=10;
			}
			if(id >10)
			{
				id-=10;
			}
			ob.GetComponent<xianfunpc>().npcid=id;
			Debug.LogError("嫔妃的ID 为"+id);
			ob.GetComponent<xianfunpc>().setName(npcstrlist[i]);
		}
	}

	public int findPinfeiID(string npcname)
	{
		int i=0;
		// Returns the first key whose name matches, or 0 if none does.
		for(int j=1;j<=pinfei_dic.Count;j++)
		{
			if(pinfei_dic[j].name==npcname)
			{
				i=j;
				break;
			}
		}
		return i;
	}

	public void xuanxiu()
	{
		string npcname=string.Empty;
		for(int i=1;i<=pinfei_dic.Count;i++)
		{
			npcname=pinfei_dic[1].name;
		}

		int xiunvtotal=me.GetInt("xiunvtotal");
		// When xiunvtotal equals pinfei_dic.Count the method stops with a message.
		if(xiunvtotal==pinfei_dic.Count)
		{
			PlayerPrefs.SetString("tishiwenzi","你的嫔妃数量已经够多了！");
			return;
		}

		int myexp=me.GetInt("exp");
		// Both thresholds grow with the cube of xiunvtotal. At 2 they are 8 × 100000 = 800000 exp
		// and 80 maxneili, and at 0 both are 0.
		int minNeedExp=xiunvtotal*xiunvtotal*xiunvtotal*100000;
		int maxneili=me.GetInt("maxneili");
		int minneedmaxneili=xiunvtotal*xiunvtotal*xiunvtotal*10;

		if(myexp <minNeedExp)
		{
			PlayerPrefs.SetString("tishiwenzi","经验达到"+minNeedExp+"方可选秀");
			return;
		}
		if(maxneili<minneedmaxneili)
		{
			PlayerPrefs.SetString("tishiwenzi","内力达到"+minneedmaxneili+"方可选秀");
			return;
		}

		int thisNum=xiunvtotal+1;
		me.SetInt("xiunvtotal",thisNum);

		// The new recruit is pinfei_dic key xiunvtotal+1, so recruits unlock in key order.
		string strname=pinfei_dic[thisNum].name;
		me.SetInt("美女等级/"+strname,1);

		useheimu(xuanliudes(strname));

		// pagchange advances the page and calls show, which rebuilds the list including the new
		// name.
		pagchange();
	}

	public string xuanliudes(string arg)
	{
		string des=string.Empty;
		List<String> randNameList=new List<string>{"付凯文","文溪","白莎莎",
			"倪彩","顾小艾","赵婉晴",
			"吴冰冰","徐佳喆","范玉婷",
			"黄博姌","韩冉","杨慧慧",
			"王宇桥","马晓晓","张楠",
			"张子荷","王蓉","郭芮","孙欣怡","肖潇",
			"萧魅","楚妍","褚可盈", 
			"魏明月","蒋敏","沈佳佳",
			"刁雪倩","樊小娅"
		};

		string randName1=string.Empty;
		string randName2=string.Empty;
		string randName3=string.Empty;
		// Draws three names up to 100 times until all differ; if every try repeats a name, the
		// last draw is used as it stands.
		for(int i=0;i<100;i++)
		{
			randName1=randNameList[UnityEngine.Random.Range(0,randNameList.Count)];
			randName2=randNameList[UnityEngine.Random.Range(0,randNameList.Count)];
			randName3=randNameList[UnityEngine.Random.Range(0,randNameList.Count)];
			if(randName1!=randName2 && randName1!=randName3 && randName3!=randName2)
			{
				break;
			}
		}

		des+="仙童：此良辰美景，我仙君在此选秀\n\n";
		des+="（等待选秀的秀女们鱼贯而入排成一行）\n\n";
		des+="仙童：请"+randName1+"面见仙君\n";
		des+=randName1+":小女"+randName1+"面面见仙君,愿仙君千秋万代，一统天下\n";
		des+="你端详此女过于消瘦道:今儿风这么大，她站着应该很费劲吧\n";
		des+="仙童：撂牌子，赐花\n\n";
		des+="仙童：请"+randName2+"面见仙君\n";
		des+=randName2+":小女"+randName2+",愿仙君福寿安康\n";
		des+="你端详此女不是很白皙道:今儿风这么大，是被吹黑了吗\n";
		des+="仙童：是啊，脸上还有斑呢,撂牌子，赐花\n\n";
		des+="仙童：请"+randName3+"面见仙君\n";
		des+=randName3+":小女"+randName3+",愿仙君早成正果\n";
		des+="你道：本仙君现在难道不是正果吗？\n";
		des+="仙童：还果啊果的，不知道仙君不喜欢水果吗,撂牌子，赐花\n\n";
		des+="仙童：请"+arg+"面见仙君\n";
		des+="(此时走来一个妙龄女子，真是三宫粉黛无颜色，三千宠爱在一身)\n";
		des+="(你赶忙咳嗽一声，会心一笑，朝仙童使了个眼神)";
		des+="仙童:"+arg+"深得仙君欣赏，留牌子，赐香囊！";
		return des;
	}

	public void setImagePinfei(int id)
	{
		loadImage(pinfeiimage2,id);
	}

	public void opengongdian()
	{
		宫殿UI.GetComponent<UIFadeTest>().UIShow();
	}

	public void closeUI()
	{
		GameObject.Find("yindao").GetComponent<yindao>().chufa(6);
		this.gameObject.GetComponent<UIFadeTest>().UIHide();
	}

	public void openfanpaizi()
	{
		fanpaiziui.GetComponent<UIFadeTest>().UIShow();
	}

	public void cloesefanpaizi()
	{
		fanpaiziui.GetComponent<UIFadeTest>().UIHide();
	}

	public void opendongfu()
	{
		this.gameObject.GetComponent<UIFadeTest>().UIShow();
	}

	public void useheimu(String arg)
	{
		// Three leading newlines push the text down the overlay.
		String wenzi="\n\n\n";
		wenzi+=arg;
		heimutx.text=""+wenzi;
		this.heimu.SetActive(true);
	}

	public void setpinfeiname(string arg)
	{
		pinfeinametxt.text=arg;
	}

	public void loadImage(GameObject ob,int id)
	{
		// The sprite is loaded from Resources at UI/xiuxian/dongfu/meinv plus the id; a missing
		// asset gives null through the as cast.
		string image="UI/xiuxian/dongfu/meinv"+id;
		ob.GetComponent<Image>().overrideSprite = Resources.Load(image, typeof(Sprite)) as Sprite;
	}
}
