/*
 * Drives the chapter selection panel. leftBtn and rightBtn step zhangjieNum through 1 to 40, and
 * each step calls showzhangjie, which reloads the InitXml tables and collects that chapter's
 * zhuxian entry ids. enter checks the unlock and progress limits, records the entry, points roomOb
 * at the chapter's map and description data, and starts the room. fangzhi toggles the 放置 flag.
 * While the flag is on, each guaji call plays one zhuxian entry of the shown chapter. A full pass
 * through the chapter pays its award and costs one 元宝, and all messages go out through the
 * tishiwenzi PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;

public class guanqialist : MonoBehaviour
{
	public GameObject 元宝解锁关卡UI;
	public Text 放置按钮文字;
	public GameObject 放置UI;
	public GameObject gridbag;
	public GameObject 剧情提示;
	public GameObject 人物属性;
	public GameObject roomOb;
	public Text zhangjie;
	public Text zhangjieDes;
	public Text zhangjieMonster;
	/// <summary>
	/// Chapter currently shown and entered, kept between 1 and 40 by the arrow buttons; Start sets
	/// it to 1.
	/// </summary>
	int zhangjieNum;
	public System.Collections.Generic.Dictionary<int, zhuxiandic> zhuxian_dic = new System.Collections.Generic.Dictionary<int, zhuxiandic>();//取出XML的值
	public GameObject Save;

	public System.Collections.Generic.Dictionary<int, guanqiaawarddic> guanqiaaward_dic = new System.Collections.Generic.Dictionary<int, guanqiaawarddic>();//取出XML的值
	public System.Collections.Generic.Dictionary<int, npcdesdic> npcdes_dic = new System.Collections.Generic.Dictionary<int, npcdesdic>();//取出XML的值
	/// <summary>
	/// Ids of the zhuxian entries whose guanqia equals zhangjieNum, in key order, rebuilt by
	/// showzhangjie and walked by guaji through tempid.
	/// </summary>
	private System.Collections.Generic.List<int> zhuxian_dic_idlist = new System.Collections.Generic.List<int>();
	/// <summary>
	/// Steps back one chapter but never below 1, then refreshes the panel even when the number did
	/// not change.
	/// </summary>
	public void leftBtn()
	{
		if (zhangjieNum > 1) {
			zhangjieNum--;
		}
		showzhangjie ();
	}
	public void rightBtn()
	{
		//如果试玩版最后关
		if (chekctx.text.Length >= 8)
		{
            // Taken only when chekctx holds at least 8 characters and the jishi counter is at
            // least 2400; it activates bb and wipes every PlayerPrefs key, and then the method
            // carries on.
            if (me.GetInt("jishi") >= 2400)
            {
                bb.SetActive(true);
                PlayerPrefs.DeleteAll();
            }

		}
		// The browse limit is three chapters past 最大完成关卡: with a maximum of 3, chapter 5 may still
		// step to 6, while at 6 the check 6 > 5 shows the hint and returns.
		if (zhangjieNum > me.GetInt("最大完成关卡")+2)
		{
			PlayerPrefs.SetString("tishiwenzi2", "完成第" + (me.GetInt("最大完成关卡") +1)+ "章解锁更多关卡!");
			return;
		}

		// 40 is the last chapter with room settings in enter, so stepping stops there.
		if (zhangjieNum < 40) {

            zhangjieNum++;
		}
		showzhangjie ();
	}
	/// <summary>
	/// Rebuilds everything shown for zhangjieNum. guanqiaaward_dic must have an entry for that
	/// chapter, and zhuxian_dic must have keys 1 to Count with at least one entry in the chapter,
	/// or the indexers throw. It also turns placement off, so changing chapter always stops the
	/// idle loop.
	/// </summary>
	public void showzhangjie()
	{
        guanqiaaward_dic = Save.GetComponent<InitXml>().get_guanqiaaward_dic();
		npcdes_dic = Save.GetComponent<InitXml>().get_npcdes_dic();
        guanqiaawarddic award = new guanqiaawarddic();
        Debug.LogError("zhangjieNum=="+ zhangjieNum);
        award = guanqiaaward_dic[zhangjieNum];
		Debug.LogError("showzhangjie()...");


        zhangjie.text = "第" + zhangjieNum + "章";
		zhuxian_dic = Save.GetComponent<InitXml>().get_zhuxian_dic();//取出XML的值
		zhuxian_dic_idlist=new System.Collections.Generic.List<int>();
		// Scans keys 1 to Count instead of enumerating, so ids are collected in ascending key
		// order, which guaji relies on when it increments tempid.
		for(int n=1;n<=zhuxian_dic.Count;n++){
			if (zhuxian_dic [n].guanqia == zhangjieNum) 
			{
				zhuxian_dic_idlist.Add(zhuxian_dic[n].id);
			}
		}
		// Starts the idle loop at the chapter's first entry.
		tempid = zhuxian_dic_idlist [0];
		放置 = false;
		checkfangzhi ();
		guanqiaaward_dic = Save.GetComponent<InitXml>().get_guanqiaaward_dic();//取出XML的值
		zhangjieDes.text = award.name;
			zhangjieMonster.text = "" + award.des;
	}

	/// <summary>
	/// Opens the panel with a fade and hides the placement popup. It also raises 最大完成关卡 to 最后完成关卡
	/// when it lags: last 5 and max 3 stores 5, which is what later unlocks browsing, entry and
	/// placement.
	/// </summary>
	public void openUI()
	{
        Debug.LogError("你在点击历练按钮"+ Random.Range(1, 9999));
        this.GetComponent<UIFadeTest>().UIShow();
		checkfangzhi ();
        closefangziui();
        int lastgq = me.GetInt("最后完成关卡");
        int maxgq = me.GetInt("最大完成关卡");
        if (maxgq < lastgq) {
            maxgq = lastgq;
            me.SetInt("最大完成关卡", maxgq);
            Debug.LogError("战斗结束，设置最大完成关卡为" + maxgq);
        }
	}

    /// <summary>
    /// While placement is running, the button that opens the popup instead stops placement and
    /// leaves the popup closed.
    /// </summary>
    public void openfangziui()
    {
		if (放置) {
			PlayerPrefs.SetString ("tishiwenzi", "放置系统关闭！");
			放置 = false;
			checkfangzhi ();
			return;
		}
        放置UI.SetActive(true);
    }

    public void closefangziui()
    {
        放置UI.SetActive(false);
    }

    /// <summary>
    /// Refreshes the placement button text before fading the panel out.
    /// </summary>
    public void closeUI()
	{
		checkfangzhi ();
		this.GetComponent<UIFadeTest>().UIHide();

	}
	/// <summary>
	/// Runs the entry checks in order, first the 元宝 unlock limit and then the completion limit.
	/// Either one can return early, and only after both pass are progress keys written and the room
	/// started.
	/// </summary>
	public void enter()
	{
        Debug.LogError("准备进入第" + zhangjieNum + "章");

            //当前元宝解锁多少关
            if (me.GetInt("元宝解锁关卡") == 0)
            {
                // An unset unlock limit is treated as the first 10 chapters.
                me.SetInt("元宝解锁关卡", 10);
            }
            //如果前往的章比元宝解锁关大，给出提示
            if (zhangjieNum > PlayerPrefs.GetInt("元宝解锁关卡"))
            {
                // wen and wen2 are computed but the branch only shows 元宝解锁关卡UI and returns.
                int wen = me.GetInt("元宝解锁关卡") + 1;
                int wen2 = me.GetInt("元宝解锁关卡") + 10;
                //继续游戏——解锁关卡数量

                元宝解锁关卡UI.SetActive(true);
                return;
            }

		//如果当前最大+2>本关，可以过去，否则不可以
		Debug.LogError("最大完成关卡=="+me.GetInt("最大完成关卡")+"章");
		// Entry is allowed up to one chapter past the highest completed: with 最大完成关卡 at 4, chapter
		// 5 passes (difference 1) and chapter 6 is refused (difference 2).
		if (zhangjieNum -  me.GetInt("最大完成关卡") > 1) {

			PlayerPrefs.SetString ("tishiwenzi2", "你需要先完成第" + (zhangjieNum-1) + "章");
			return;
		}
            // 最后进入关卡 is the key guanqiaover later reads to pick which chapter's award to pay.
            me.SetInt("最后进入关卡", zhangjieNum);
            //进入一个新章节之前，把当前时间记录下来，通关之后确定挂机时间
            int jishi = PlayerPrefs.GetInt("jishi");
            // Stores the current jishi value under "章" plus the chapter number, as the existing
            // comment describes, before any room state changes.
            me.SetInt("章" + zhangjieNum, jishi);
		// The zhuxian and juqingnext components are reset and the 信息滚动框 log is cleared before the
		// room is started, so it begins with fresh story state.
		GameObject.Find ("主线").GetComponent<zhuxian> ().init ();
		GameObject.Find ("主线").GetComponent<zhuxian> ().zhuxiandes ();
		剧情提示.GetComponent<juqingnext> ().Reset ();
		//添加前清理剧情
		GameObject.Find ("信息滚动框").GetComponent<productsliderm> ().clearAll ();
        
        closeUI ();
        // Chapters 1 to 13 map to map01 through map13 with the roomdes descriptions, and each gets
        // a fixed room name.
        if (zhangjieNum == 1)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map01";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes";
            roomOb.GetComponent<room>().房间名 = "小桥";

        }
        else if (zhangjieNum == 2)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map02";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes";
            roomOb.GetComponent<room>().房间名 = "九曲廊";
        }
        else if (zhangjieNum == 3)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map03";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes";
            roomOb.GetComponent<room>().房间名 = "蜀山山脚";
        }
        else if (zhangjieNum == 4)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map04";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes";
            roomOb.GetComponent<room>().房间名 = "宫门";
        }
        else if (zhangjieNum == 5)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map05";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes";
            roomOb.GetComponent<room>().房间名 = "十字街头";
        }
        else if (zhangjieNum == 6)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map06";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes";
            roomOb.GetComponent<room>().房间名 = "出海口";
        }
        else if (zhangjieNum == 7)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map07";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes";
            roomOb.GetComponent<room>().房间名 = "华山脚下";
        }
        else if (zhangjieNum == 8)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map08";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes";
            roomOb.GetComponent<room>().房间名 = "百丈涧";
        }
        else if (zhangjieNum == 9)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map09";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes";
            roomOb.GetComponent<room>().房间名 = "清都瑶台";
        }
        else if (zhangjieNum == 10)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map10";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes";
            roomOb.GetComponent<room>().房间名 = "白龙洞";
        }
        else if (zhangjieNum == 11)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map11";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes";
            roomOb.GetComponent<room>().房间名 = "荷花荡";
        }
        else if (zhangjieNum == 12)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map12";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes";
            roomOb.GetComponent<room>().房间名 = "一线天";
        }
        else if (zhangjieNum == 13)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map13";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes";
            roomOb.GetComponent<room>().房间名 = "五毒山路";
        }

        // Chapters 14 to 26 reuse map01 through map13 in the same order and names, but read
        // descriptions from roomdes2, so chapter n uses map n-13.
        if (zhangjieNum == 14)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map01";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes2";
            roomOb.GetComponent<room>().房间名 = "小桥";
        }
        else if (zhangjieNum == 15)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map02";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes2";
            roomOb.GetComponent<room>().房间名 = "九曲廊";
        }
        else if (zhangjieNum == 16)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map03";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes2";
            roomOb.GetComponent<room>().房间名 = "蜀山山脚";
        }
        else if (zhangjieNum == 17)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map04";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes2";
            roomOb.GetComponent<room>().房间名 = "宫门";
        }
        else if (zhangjieNum == 18)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map05";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes2";
            roomOb.GetComponent<room>().房间名 = "十字街头";
        }
        else if (zhangjieNum == 19)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map06";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes2";
            roomOb.GetComponent<room>().房间名 = "出海口";
        }
        else if (zhangjieNum == 20)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map07";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes2";
            roomOb.GetComponent<room>().房间名 = "华山脚下";
        }
        else if (zhangjieNum == 21)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map08";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes2";
            roomOb.GetComponent<room>().房间名 = "百丈涧";
        }
        else if (zhangjieNum == 22)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map09";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes2";
            roomOb.GetComponent<room>().房间名 = "清都瑶台";
        }
        else if (zhangjieNum == 23)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map10";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes2";
            roomOb.GetComponent<room>().房间名 = "白龙洞";
        }
        else if (zhangjieNum == 24)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map11";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes2";
            roomOb.GetComponent<room>().房间名 = "荷花荡";
        }
        else if (zhangjieNum == 25)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map12";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes2";
            roomOb.GetComponent<room>().房间名 = "一线天";
        }
        else if (zhangjieNum == 26)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map13";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes2";
            roomOb.GetComponent<room>().房间名 = "五毒山路";
        }

        // Chapters 27 to 30 reuse map01 to map04 and chapters 31 to 40 have their own map31 to
        // map40, all with roomdes3. A chapter outside 1 to 40 matches no branch and keeps whatever
        // settings the room already had.
        if (zhangjieNum == 27)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map01";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes3";
            roomOb.GetComponent<room>().房间名 = "小桥";
        }
        else if (zhangjieNum == 28)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map02";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes3";
            roomOb.GetComponent<room>().房间名 = "九曲廊";
        }
        else if (zhangjieNum == 29)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map03";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes3";
            roomOb.GetComponent<room>().房间名 = "蜀山山脚";
        }
        else if (zhangjieNum == 30)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map04";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes3";
            roomOb.GetComponent<room>().房间名 = "烧香坊";
        }
        else if (zhangjieNum == 31)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map31";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes3";
            roomOb.GetComponent<room>().房间名 = "灵塔1层1";
        }
        else if (zhangjieNum == 32)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map32";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes3";
            roomOb.GetComponent<room>().房间名 = "灵塔2层1";
        }
        else if (zhangjieNum == 33)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map33";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes3";
            roomOb.GetComponent<room>().房间名 = "灵塔3层1";
        }
        else if (zhangjieNum == 34)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map34";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes3";
            roomOb.GetComponent<room>().房间名 = "灵塔4层1";
        }
        else if (zhangjieNum == 35)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map35";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes3";
            roomOb.GetComponent<room>().房间名 = "灵塔5层1";
        }
        else if (zhangjieNum == 36)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map36";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes3";
            roomOb.GetComponent<room>().房间名 = "灵塔6层1";
        }
        else if (zhangjieNum == 37)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map37";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes3";
            roomOb.GetComponent<room>().房间名 = "灵塔7层1";
        }
        else if (zhangjieNum == 38)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map38";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes3";
            roomOb.GetComponent<room>().房间名 = "灵塔8层1";
        }
        else if (zhangjieNum == 39)
        {
            roomOb.GetComponent<room>().mapxmlstr = "data/map/map39";
            roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes3";
            roomOb.GetComponent<room>().房间名 = "灵塔9层1";
        }
		else if (zhangjieNum == 40)
		{
			roomOb.GetComponent<room>().mapxmlstr = "data/map/map40";
			roomOb.GetComponent<room>().roomdesxmlstr = "data/roomdes3";
			roomOb.GetComponent<room>().房间名 = "灵塔十层1";
		}



            // All room fields are assigned before the object is activated, and RoomInit runs
            // before the room's enter.
            roomOb.GetComponent<room>().zhangjieNum = zhangjieNum;

            roomOb.SetActive(true);

            roomOb.GetComponent<room>().RoomInit();
            
            roomOb.GetComponent<room>().enter();
    }
    


    int tempid;
	/// <summary>
	/// On first activation Unity runs OnEnable before Start, so the first chapter is only shown
	/// once Start has set zhangjieNum to 1.
	/// </summary>
	void Start()
	{
		zhangjieNum = 1;
		showzhangjie ();
		me.SetInt ("行动力", 20);
	}
	/// <summary>
	/// Every reactivation resets 行动力 to 20 and hides the placement popup.
	/// </summary>
	void OnEnable()
	{
        me.SetInt ("行动力", 20);
        closefangziui();
	}

	/// <summary>
	/// Advances the idle loop one zhuxian entry per call and does nothing unless placement is on. A
	/// call with fewer than 1 元宝 turns placement off and only posts the stop message.
	/// </summary>
	public void guaji()
	{
        if (!放置)
        {
            return;
        }
        int guajino = me.GetInt("元宝");
        if (guajino < 1)
        {
            放置 = false;
            PlayerPrefs.SetString("tishiwenzi", "你的元宝数量不足,挂机已经停止！");
            return;
        }
        // tempid comes from showzhangjie, so the chapter must have been shown before the loop can
        // run.
        zhuxiandic cc = zhuxian_dic[tempid];
        string showlog = "<color=#2881ef>" + cc.name + ":" + cc.des + "</color>";
        // A kill entry finds the first npcdes entry with the same name and, if the named skill key
        // holds a value from 2 to 9999, adds a random 20 to 29 to it; Random.Range with int bounds
        // excludes the upper bound.
        if (cc.kill == 1)
        {
            showlog = "<color=#2f832d>你击败了" + cc.name + "</color>";
            for (int i = 1; i <= npcdes_dic.Count; i++)
            {
                if (npcdes_dic[i].name == cc.name)
                {
                    string skillequip = npcdes_dic[i].skillequip;
                    if (me.GetInt(skillequip) < 10000 && me.GetInt(skillequip) > 1)
                    {
                        showlog += "\n<color=#2881ef>" + "  你在与" + npcdes_dic[i].name + "的实战中提高了" + npcdes_dic[i].skillequip + "</color>";
                        me.AddInt(skillequip,Random.Range(20,30));
                    }
                    break;
                }
            }
        }
        else
        {
            showlog="<color=#2881ef>你和" + cc.name + "进行了对话</color>";
        }
        // Stepping past the last id ends the cycle. With chapter ids 5, 6 and 7, moving from 7 to
        // 8 misses the list, so tempid wraps to 5 and the chapter award below is paid, which
        // assumes a chapter's ids are consecutive.
        tempid++;
        if (!zhuxian_dic_idlist.Contains(tempid))
        {
            tempid = zhuxian_dic_idlist[0];
            //给出关卡奖励
            int dingjun_coin = guanqiaaward_dic[zhangjieNum].guanqia_coin;
            int dingjun_exp = guanqiaaward_dic[zhangjieNum].guanqia_exp;
            int dingjun_pot = guanqiaaward_dic[zhangjieNum].guanqia_pot;

            int dingjun_lingshi = guanqiaaward_dic[zhangjieNum].guanqia_lingshi;
            int dingjun_shouhe = guanqiaaward_dic[zhangjieNum].guanqia_shouhe;
            string dingjun_xiaojicoin = dingjun_coin + "枚铜钱";
            string dingjun_xiaojiexp = dingjun_exp + "点经验";
            string dingjun_xiaojipot = dingjun_pot + "点潜能";
            string dingjun_xiaojilingshi = dingjun_lingshi + "颗灵石";
            string dingjun_xiaojishouhe = dingjun_shouhe + "枚兽核";
            string result = dingjun_xiaojicoin + dingjun_xiaojiexp+ dingjun_xiaojipot+ dingjun_xiaojilingshi +dingjun_xiaojishouhe;
            showlog += "<color=#FFFF00>\n  你获得";

            // pot, lingshi and shouhe are added under these keys on every completed cycle,
            // separately from the shuxing calls and the 下品灵石 and 兽核 keys in the block below.
            me.AddInt("pot", dingjun_pot);
            me.AddInt("lingshi", dingjun_lingshi);
            me.AddInt("shouhe", dingjun_shouhe);
            if (dingjun_exp > 0 || dingjun_coin > 0 || dingjun_lingshi > 0
                || dingjun_pot > 0 || dingjun_shouhe > 0)
            {

                if (dingjun_exp > 0)
                {
                    人物属性.GetComponent<shuxing>().addexp(dingjun_exp);
                    showlog = showlog + dingjun_exp + "点经验,";
                }
                if (dingjun_pot > 0)
                {
                    人物属性.GetComponent<shuxing>().addqianneng(dingjun_pot);
                    showlog = showlog + dingjun_pot + "点潜能,";
                }
                if (dingjun_coin > 0)
                {
                    人物属性.GetComponent<shuxing>().addcoin(dingjun_coin);
                    showlog = showlog + dingjun_coin + "铜钱, ";
                }
                
                if (dingjun_lingshi > 0)
                {
                    me.AddInt("下品灵石", dingjun_lingshi);
                    showlog = showlog + dingjun_lingshi + "颗灵石\n  ";
                }
                if (dingjun_shouhe > 0)
                {
                    showlog = showlog + dingjun_shouhe + "枚兽核,";
                    me.AddInt("兽核", dingjun_shouhe);
                }
                // Inside the award block 1 or 2 灵草 are always added, since the upper bound 3 is
                // excluded.
                int dingjun_lingcao = Random.Range(1, 3);
                showlog = showlog + dingjun_lingcao + "颗灵草,";
                me.AddInt("灵草", dingjun_lingcao);
            }
            // gridbag's guanqiadrop text is appended on every completed cycle, whether or not the
            // award table gave anything.
            showlog += gridbag.GetComponent<gridbag>().guanqiadrop();
            showlog += "</color>"; 
			// One 元宝 is charged per completed chapter cycle, not per call; guaji's entry check
			// only needs at least 1.
			showlog += "  你消耗了1元宝\n";
            guajino = me.GetInt("元宝");
            guajino--;
            me.SetInt("元宝",guajino);
        }
        // The message is written on every call that gets past the flag and 元宝 checks, whether or
        // not the cycle completed.
        PlayerPrefs.SetString("tishiwenzi", showlog);
	}

    /// <summary>
    /// Toggles idle placement. It is only allowed for a chapter at or below 最大完成关卡 and needs at
    /// least 1 元宝 for either direction; either failure leaves the flag unchanged and only posts a
    /// message.
    /// </summary>
    public void fangzhi()
    {
		closefangziui ();
        int maxnum =me.GetInt ("最大完成关卡");
        if (zhangjieNum > maxnum)
        {
            PlayerPrefs.SetString("tishiwenzi", "必须先通关才可以放置！");
            return;
        }
        int fei = me.GetInt("元宝");
       if (fei < 1)
        {
            PlayerPrefs.SetString("tishiwenzi", "你的元宝数量不足！");
            return;
        }
		if (放置) {
			PlayerPrefs.SetString ("tishiwenzi", "放置系统关闭！");
			放置 = false;
		} else {
			PlayerPrefs.SetString ("tishiwenzi", "放置系统启动，请等待！");
			放置 = true;
		}
		checkfangzhi ();
    }
	/// <summary>
	/// Placement switch read by guaji. fangzhi and openfangziui toggle it, and showzhangjie and an
	/// empty 元宝 balance clear it.
	/// </summary>
	private bool 放置;
	/// <summary>
	/// Makes the button read 取消放置 while running and 开始放置 otherwise; called after every change to
	/// 放置.
	/// </summary>
	private void checkfangzhi()
	{
		if (放置) {
			放置按钮文字.text = "取消放置";
		} else {
			放置按钮文字.text = "开始放置";
		}
	}
    
    public Text 冷却时间;
    private void Update()
    {
    }
    public GameObject bb;
	public Text chekctx;
}
