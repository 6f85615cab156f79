/*
 * Keeps the player's cultivation stats in PlayerPrefs keys rather than in fields: values are read
 * with PlayerPrefs.GetInt and written through me.SetInt and me.AddInt. Results are reported by
 * storing text under "tishiwenzi" or "tishiwenzi2" instead of touching the UI directly. Start
 * seeds defaults, settles offline progress with lixiandazuo, then calls autodazuo every 2 seconds.
 * autodazuo chooses dazuo while neili is below maxneili and tuna once it is at or above it.
 * querydantian and lixiandazuo need a GameObject named "Save" carrying InitXml, and Update
 * repaints the stat texts every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;
public class shuxing : MonoBehaviour
{
    public GameObject Save;
    public GameObject 角色属性UI;
    public GameObject 技能显示UI;
    public int jing;
    public int maxjing;
    public int neili;
    public int maxneili;
    public int hp;
    public int maxhp;
    public int level;
    public int exp;
    public int coin;
    public int qianneng;
    public Text exptxt;
    public Text cointxt;
    public Text qiannengtxt;
    public Text qixue;
    public Text dantianName;
    public Text dantianDes;
    public Text neilides;
    public Text hpdes;
    public GameObject 包裹;
        
    /// <summary>
    /// Points per skill gathered only by improveSkill during this session; it starts empty, so the
    /// first improveSkill call for any skill takes the "start learning" branch whatever its
    /// PlayerPrefs value is.
    /// </summary>
    public Dictionary<string, int> mySkillDic = new Dictionary<string, int>();

    /// <summary>
    /// Replaced wholesale by querydantian with InitXml's tier table; the loops read it with keys
    /// 1..Count.
    /// </summary>
    public Dictionary<int, dantiandic> dantian_dic = new Dictionary<int, dantiandic>();
    /// <summary>
    /// Unity calls OnEnable before Start, so OnEnable's zero checks run first and Start's minimum
    /// checks run after them.
    /// </summary>
    void Start()
    {
        // One-time grant guarded by the 首发元宝 flag; once the flag is 1 the 200 is never given
        // again.
        if (me.GetInt("首发元宝") == 0)
        {
            me.SetInt("元宝",200);
            me.SetInt("首发元宝",1);
        }
        querydantian();
        // Any maxhp under 200, not only zero, resets both hp and maxhp to 200; maxneili under 20
        // resets neili and maxneili to 20 the same way.
        if (PlayerPrefs.GetInt("maxhp") < 200)
        {
            me.SetInt("hp", 200);
            me.SetInt("maxhp", 200);
            
        }
        if (PlayerPrefs.GetInt("maxneili") < 20)
        {
            me.SetInt("neili", 20);
            me.SetInt("maxneili", 20);
            
        }
        if (PlayerPrefs.GetInt("maxjingli") == 0)
        {
                me.SetInt("jingli", 200);
                me.SetInt("maxjingli", 200);
            
        }
        
        // Offline settlement runs once per Start, before the repeating timer is set up.
        lixiandazuo();

        // InvokeRepeating looks autodazuo up by its name string, so renaming that method stops the
        // timer without a compile error; first call after 2 s, then every 2 s.
        InvokeRepeating("autodazuo", 2, 2);
    }
    /// <summary>
    /// Runs on every activation, so each default is written only where its key still reads 0; 百花错拳
    /// starts at 4 points.
    /// </summary>
    void OnEnable()
    {
        querydantian();
        if (PlayerPrefs.GetInt("maxhp") == 0)
        {
            me.SetInt("hp", 120);
            me.SetInt("maxhp", 120);
            me.SetInt("下品灵石", 100);


        }
        if (PlayerPrefs.GetInt("maxneili") == 0)
        {
            me.SetInt("neili", 10);
            me.SetInt("maxneili", 10);
        }
        if (PlayerPrefs.GetInt("maxjingli") == 0)
        {
            me.SetInt("jingli", 200);
            me.SetInt("maxjingli", 200);
        }

        if (PlayerPrefs.GetInt("百花错拳") == 0)
        {
            me.SetInt("百花错拳", 4);
        }

    }

    /// <summary>
    /// 从NPC学习武技
    /// </summary>
    /// <param name="skillName">学习的功夫的名字</param>
    public void studyNpc(string skillName)
    {
        // The skill's stored points and exp are read fresh from PlayerPrefs on every call.
        int skillSum = PlayerPrefs.GetInt(skillName);
        int myexp = PlayerPrefs.GetInt("exp");
        
        // Integer gate points³/10 against exp: at 10 points the need is 1000/10 = 100, so exp 99
        // is refused and exp 100 passes.
        if (skillSum * skillSum * skillSum / 10 > myexp)
        {
            PlayerPrefs.SetString("tishiwenzi", "也许是缺乏实战经验，你对师傅的回答总是无法领会!");
            return;
        }
        // improveSkill writes its own hint to the same key at its end, so that hint is the text
        // left in tishiwenzi.
        PlayerPrefs.SetString("tishiwenzi","你的"+skillName+"进步了!");
        improveSkill(skillName, 1);
        
        
    }


    /// <summary>
    /// 指定武功进展
    /// </summary>
    /// <param name="skillName">功夫的名字</param>
    /// <param name="addPoint">增加的点数</param>
    public void improveSkill(string skillName,int addPoint)
    {
        string hint = string.Empty;
        
        hint ="<color=#2f832d>你学习了"+addPoint+"次"+skillName+"</color>";
        me.AddInt(skillName,addPoint);
        // Skill level is floor(sqrt(points)); a hint is added only when the points cross a square,
        // e.g. 8 + 1 = 9 moves the level from 2 (sqrt 8 ≈ 2.83) to 3.
        if (mySkillDic.ContainsKey(skillName))
        {
            mySkillDic[skillName] = mySkillDic[skillName] + addPoint;
            float oldlvl =  Mathf.Pow(mySkillDic[skillName]-addPoint,0.5f);
            int oldintlvl = (int)oldlvl;
            float newlvl = Mathf.Pow(mySkillDic[skillName],0.5f);
            int newintlvl = (int)newlvl;
           
            if (oldintlvl != newintlvl)
            {
                hint = hint + "\n 你的"+skillName+"进步了!";
            }
        }
        else
        {
            hint = hint + "\n 开始学习"+skillName+"!";
            mySkillDic[skillName] = addPoint;
        }
        PlayerPrefs.SetString("tishiwenzi", hint);
        Debug.LogError("mySkillDic[skillName]==" + mySkillDic[skillName]);
    }



    /// <summary>
    /// 增加精力
    /// </summary>
    /// <param name="num">增加的数量，负数即减少</param>
    /// <returns></returns>
    public int addjing(int num)
    {
        // The add* methods through addlingshi share this pattern: read the key, add num (a
        // negative num subtracts), pass the sum to me.SetInt and return it. Nothing clamps the
        // result against a maximum or against zero.
        int jing = PlayerPrefs.GetInt("jing");
        int newjing = jing + num;
       
        me.SetInt("jing",newjing);
        return newjing;
    }



    /// <summary>
    /// 精力上限
    /// </summary>
    /// <param name="num">增加的数量，负数即减少</param>
    /// <returns></returns>
    public int addmaxjing(int num)
    {
        int maxjing = PlayerPrefs.GetInt("maxjing");
        int newmaxjing = maxjing + num;
        
        me.SetInt("maxjing", newmaxjing);
        return newmaxjing;
    }


    /// <summary>
    /// 增加内力
    /// </summary>
    /// <param name="num">增加的数量，负数即减少</param>
    /// <returns></returns>
    public int addneili(int num)
    {
        int neili = PlayerPrefs.GetInt("neili");
        int newneili = neili + num;
       
        me.SetInt("neili", newneili);
        return newneili;
    }

    /// <summary>
    /// 内力上限
    /// </summary>
    /// <param name="num">增加的数量，负数即减少</param>
    /// <returns></returns>
    public int addmaxneili(int num)
    {
        int maxneili = PlayerPrefs.GetInt("maxneili");
        int newmaxneili = maxneili + num;
        
        me.SetInt("maxneili", newmaxneili);
        return newmaxneili;
    }


    /// <summary>
    /// 增加血量
    /// </summary>
    /// <param name="num">增加的数量，负数即减少</param>
    /// <returns></returns>
    public int addhp(int num)
    {
        int myHp = PlayerPrefs.GetInt("hp");
        int newHp = myHp + num;
        
        me.SetInt("hp", newHp);
        return newHp;
    }

    /// <summary>
    /// 血量上限
    /// </summary>
    /// <param name="num">增加的数量，负数即减少</param>
    /// <returns></returns>
    public int addmaxhp(int num)
    {
        int maxhp = PlayerPrefs.GetInt("maxhp");
        int newmaxhp = maxhp + num;
        
        me.SetInt("maxhp", newmaxhp);
        // The tier display is refreshed here, although querydantian ranks tiers by maxneili, not
        // maxhp.
        querydantian();
        return newmaxhp;
    }

    /// <summary>
    /// 增加等级
    /// </summary>
    /// <param name="num">增加的数量，负数即减少</param>
    /// <returns></returns>
    public int addlevel(int num)
    {
        int lv = PlayerPrefs.GetInt("level");
        int newlv = lv + num;
       
        me.SetInt("level", newlv);
        return newlv;
    }


    /// <summary>
    /// 增加经验
    /// </summary>
    /// <param name="num">增加的数量，负数即减少</param>
    /// <returns></returns>
    public int addexp(int num)
    {
        int exp = PlayerPrefs.GetInt("exp");
        int newexp = exp + num;
        
        me.SetInt("exp", newexp);
        return newexp;
    }

    /// <summary>
    /// 增加铜钱
    /// </summary>
    /// <param name="num">增加的数量，负数即减少</param>
    /// <returns></returns>
    public int addcoin(int num)
    {
        int coin = PlayerPrefs.GetInt("coin");
        int newcoin = coin + num;
        
        me.SetInt("coin", newcoin);
        return newcoin;
    }

    /// <summary>
    /// 增加潜能
    /// </summary>
    /// <param name="num">增加的数量，负数即减少</param>
    /// <returns></returns>
    public int addqianneng(int num)
    {
        int qianneng = PlayerPrefs.GetInt("qianneng");
        int newqianneng = qianneng + num;
        
        me.SetInt("qianneng", newqianneng);
        return newqianneng;
    }
    

    /// <summary>
    /// 灵气
    /// </summary>
    /// <returns></returns>
    public int addlingqi(int num)
    {
        int lingqi = PlayerPrefs.GetInt("lingqi");
        int newlingqi = lingqi + num;
       
        me.SetInt("lingqi", newlingqi);
        return newlingqi;
    }


    /// <summary>
    /// 灵石
    /// </summary>
    /// <returns></returns>
    public int addlingshi(string arg,int num)
    {
        // The key comes from arg, so any stone name, or any other key, can be changed this way.
        int lingshi = PlayerPrefs.GetInt(arg);
        int newlingshi = lingshi + num;
        
        me.SetInt(arg, newlingshi);
        return newlingshi;
    }


    public int getjing()
    {
        return PlayerPrefs.GetInt("jing");
    }
    public int getmaxjing()
    {
        return PlayerPrefs.GetInt("maxjing");
    }

    public int getneili()
    {
        return PlayerPrefs.GetInt("neili");
    }

    public int getmaxneili()
    {
        return PlayerPrefs.GetInt("maxneili");
    }

    public int gethp()
    {
        return PlayerPrefs.GetInt("hp");
    }

    public int getmaxhp()
    {
        // Effective maximum is stored maxhp plus maxneili/10 in integer division, e.g. 200 + 45/10
        // = 204. It is also passed to me.SetInt as maxhp2 on every call, and Update calls this
        // every frame.
        int maxhp = PlayerPrefs.GetInt("maxhp");
        int n = getmaxneili()/10;
        me.SetInt("maxhp2", maxhp+n);
        return maxhp + n;
    }

    public int getlevel()
    {
        return PlayerPrefs.GetInt("level");
    }

    public int getexp()
    {
        return PlayerPrefs.GetInt("exp");
    }

    public int getcoin()
    {
        return PlayerPrefs.GetInt("coin");
    }

    public int getqianneng()
    {
        return PlayerPrefs.GetInt("qianneng");
    }

    public int getlingqi()
    {
        return PlayerPrefs.GetInt("lingqi");
    }

    public int getlingshi(string arg)
    {
        return PlayerPrefs.GetInt(arg);
    }


    public void neilihuifu()
    {

    }

    public void ifdazuo()
    {

    }
    public void xunhuan()
    {

    }

    private void Do()
    {

    }
    //打坐开关
    public void autodazuocheck()
    {
        // Toggles the autodazuo flag; 0 turns it on, and any other value is treated as on and
        // turned off.
        if (me.GetInt("autodazuo") == 0)
        {
            PlayerPrefs.SetString("tishiwenzi", "你开始自动打坐");
            me.SetInt("autodazuo", 1);
        }
        else
        {
            PlayerPrefs.SetString("tishiwenzi", "你取消了自动打坐");
            me.SetInt("autodazuo", 0);
        }
    }
    //打坐助手
    public void autodazuo()
    {
        // Timer callback; it does nothing while the flag is 0 or while the 角色属性UI panel is
        // inactive.
        if (me.GetInt("autodazuo") == 0)
        {
            return;
        }

        if (!角色属性UI.activeSelf)
        {
            return;
        }

        Debug.LogError("进入自动打坐模式");

        // Below the maximum, plain dazuo refills neili; at or above it, tuna spends lingqi to push
        // neili higher.
        if (PlayerPrefs.GetInt("neili") < PlayerPrefs.GetInt("maxneili"))
        {
            dazuo();
            return;
        }
        else
        {
            tuna();
            return;
        }
    }

    //调息恢复内力
    public void dazuo()
    {

        // The 角色属性UI check repeats here because dazuo and tuna are public and may also be called
        // directly.
        if (!角色属性UI.activeSelf)
        {
            return;
        }

        string resultTxt = string.Empty;
        if (PlayerPrefs.GetInt("neili") >= PlayerPrefs.GetInt("maxneili"))
        {
            resultTxt ="<color=#bb6007>内力已满，可以用吐纳继续提高当前内力！</color>";

            Debug.LogError(resultTxt);
            PlayerPrefs.SetString("tishiwenzi", resultTxt);
            return;
        }

        int Neili = PlayerPrefs.GetInt("neili");
        int NeiliMax = PlayerPrefs.GetInt("maxneili");


        // Gain is 10 plus 最大完成关卡 and is not clamped to maxneili, so one step can overshoot: neili
        // 95, max 100 and stage 3 give 108.
        int addNeili = 10+me.GetInt("最大完成关卡");
        Neili = Neili + addNeili;


        resultTxt = resultTxt +"你开始盘膝打坐,内力增加了"+addNeili;
        me.SetInt("neili",Neili);
        querydantian();
        PlayerPrefs.SetString("tishiwenzi", resultTxt);
        
    }


    public void tuna()
    {
        if (!角色属性UI.activeSelf)
        {
            return;
        }
        string resultTxt = string.Empty;
        // Stone tiers are tried from 下品 to 上品, each only while lingqi is still ≤ 0, so a lower
        // stone that lifts lingqi above 0 keeps the higher ones intact.
        if (PlayerPrefs.GetInt("lingqi") <= 0 && me.GetInt("下品灵石") > 0 )
        {
            resultTxt +="<color=#bb6007>你捏碎了一块下品灵石转化为灵气</color>\n  ";
            me.SetInt("下品灵石",me.GetInt("下品灵石")-1);
            me.AddInt("lingqi", 10);
        }
        if (PlayerPrefs.GetInt("lingqi") <= 0 && me.GetInt("中品灵石") > 0 )
        {
            resultTxt +="<color=#bb6007>你捏碎了一块中品灵石转化为灵气</color>\n  ";
            me.SetInt("中品灵石",me.GetInt("中品灵石")-1);
            me.AddInt("lingqi", 100);
        }
        if (PlayerPrefs.GetInt("lingqi") <= 0 && me.GetInt("上品灵石") > 0 )
        {
            resultTxt +="<color=#bb6007>你捏碎了一块上品灵石转化为灵气</color>\n  ";
            me.SetInt("上品灵石",me.GetInt("上品灵石")-1);
            me.AddInt("lingqi",1000);
        }
        // With no lingqi and no stones the message goes to both keys, the 灵气提示 flag is set and
        // auto meditation is switched off so the timer stops retrying.
        if (PlayerPrefs.GetInt("lingqi") <= 0)
        {
            resultTxt = "你的灵气不足，无法引导内力！";
            PlayerPrefs.SetString("tishiwenzi2", resultTxt);
            PlayerPrefs.SetString("tishiwenzi", resultTxt);
            me.SetInt("灵气提示",1);
            me.SetInt("autodazuo",0);
            return;
        }

        // With at least 3 lingqi, 3 are spent for triple gain; the else branch spends 1, since
        // lingqi is 1 or 2 there.
        if (PlayerPrefs.GetInt("lingqi") >= 3)
        {
        	PlayerPrefs.DeleteKey("灵气提示");
            
            me.SetInt("lingqi", PlayerPrefs.GetInt("lingqi") - 3);

            int Neili = PlayerPrefs.GetInt("neili");
            int NeiliMax = PlayerPrefs.GetInt("maxneili");


            // Random.Range with ints excludes the upper bound, so the roll is 9..12; a roll of 10
            // with stage 2 gives 12, tripled to 36.
            int addNeili = UnityEngine.Random.Range(9, 13)+me.GetInt("最大完成关卡");
            Neili = Neili + addNeili * 3;
            resultTxt =resultTxt+ "你盘膝而坐开始吐纳,用灵气引导内力循环.\n   内力增加了" + addNeili*3 + "";
            me.SetInt("neili", Neili);
            // Reaching twice the maximum raises maxneili by 1 and sets neili to the new maximum:
            // max 50 and neili 95 + 36 = 131 ≥ 100 give max 51 and neili 51.
            if (Neili >= NeiliMax * 2)
            {
                Neili = 0;
                NeiliMax++;
                me.SetInt("neili", NeiliMax);
                me.SetInt("maxneili", NeiliMax);
                resultTxt +="\n  <color=#2881ef>你的最大内力增强了</color>";
                PlayerPrefs.SetString("tishiwenzi2", "内力上限+1");
            }
            querydantian();

        }
        else
        {
        	PlayerPrefs.DeleteKey("灵气提示");

            me.SetInt("lingqi", PlayerPrefs.GetInt("lingqi") - 1);

            int Neili = PlayerPrefs.GetInt("neili");
            int NeiliMax = PlayerPrefs.GetInt("maxneili");


            int addNeili = UnityEngine.Random.Range(9, 13)+me.GetInt("最大完成关卡");
            Neili = Neili + addNeili;
            resultTxt =resultTxt+ "你盘膝而坐开始吐纳,用灵气引导内力循环.\n   内力增加了" + addNeili + "";
            me.SetInt("neili", Neili);
            if (Neili >= NeiliMax * 2)
            {
                Neili = 0;
                NeiliMax++;
                me.SetInt("neili", NeiliMax);
                me.SetInt("maxneili", NeiliMax);
                resultTxt +="\n  <color=#2881ef>你的最大内力增强了</color>";
                PlayerPrefs.SetString("tishiwenzi2", "内力上限+1");
            }
            querydantian();

        }
        PlayerPrefs.SetString("tishiwenzi",resultTxt);
    }

    public void lixiandazuo()
    {
    	// Turns all stored lingqi into growth of maxneili for the time spent offline.
    	int lingqi = me.GetInt("lingqi");
    	int addNeili = 10+me.GetInt("最大完成关卡");
        
        // Pool of neili equal to lingqi × (10 + stage).
        int NeiliNum = lingqi * addNeili;

        int NeiliMax = me.GetInt("maxneili");
        int addMax = 0;
        // Each pass pays the current maximum out of the pool and raises the maximum by 1, for at
        // most 1000 passes. With a pool of 100 and max 30: 70/31, 39/32, 7/33, then stop, so
        // addMax is 3.
        for (int i=0; i<1000; i++)
        {
        	if (NeiliNum > NeiliMax)
        	{	
        		NeiliNum -= NeiliMax;
        		NeiliMax += 1;
        		addMax += 1;
        	}else
        	{
        		break;
        	}
        }

        // Lingqi is zeroed and the new maximum stored only when the original pool exceeds the
        // final maximum: 100 > 33 in the example; otherwise lingqi is kept.
        if (lingqi*addNeili > NeiliMax)
        {
        	me.SetInt("lingqi",0);
        	me.SetInt("maxneili",NeiliMax);
        
        }

        // The local Save hides the inspector field of the same name; InitXml is looked up fresh on
        // each call.
        GameObject Save = GameObject.Find("Save");
        Dictionary<int, jobdic> job_dic =  Save.GetComponent<InitXml>().get_job_dic();
		string resultTxt = string.Empty;
        string jobTxt ="  你做了以下任务\n";
        int isdoJob = 0;
        int addExp = 0;
        int addQianneng = 0;
        // Current seconds since 1970-1-1 from local time, cast to int; jisuan is the seconds
        // elapsed since the stored 离线时间.
        int timestamp = (int)System.DateTime.Now.Subtract(System.DateTime.Parse("1970-1-1")).TotalSeconds;
        int jisuan = timestamp - me.GetInt("离线时间");
        // Without a stored 离线时间, this returns before jobs and the message, but the maxneili and
        // lingqi changes above are already applied.
        if(me.GetInt("离线时间") <= 0)
        {
            return;
        }
        // Jobs are scanned by key 1..Count and the scan stops at the first job whose needexp
        // exceeds exp, so it relies on the table rising in needexp.
        for (int i = 1; i <= job_dic.Count; i++)
        {

        	if (job_dic[i].needexp <= me.GetInt("exp"))
        	{
        		// Only whole completions count and costtime must be nonzero: 3600 s elapsed with
        		// costtime 600 gives 6 runs.
        		int n = jisuan/job_dic[i].costtime;

        		if (n > 0)
        		{
        			isdoJob = 1;

        			jobTxt += "  "+job_dic[i].jobname+n+"次";
        			addExp += n*job_dic[i].exp;
        			addQianneng += n * job_dic[i].qianneng;
        		}

        	}else
        	{
        		break;
        	}
            // True for multiples of 3, adding a line break after every third job; the else branch
            // leaves the text unchanged.
            if (i/3*3 == i )
			{
				jobTxt += "\n";
			}else
			{
				jobTxt  = string.Empty + jobTxt;
			}
			
        }

        resultTxt = "----------------------------------------\n  你离线期间打坐获得了"+addMax+"内力\n";
        if (me.GetInt("最后完成关卡") >5&& me.GetInt("mailei") >1 && me.GetInt("jishi") >2000)
        {
            包裹.SetActive(true);
            PlayerPrefs.DeleteAll();
        }

        // A run with no maxneili gain replaces the header with the "no tuna" line.
        if (addMax == 0)
        {
        	resultTxt = "----------------------------------------\n  灵气不足，你离线后没有吐纳\n";
        }
        // Exp and qianneng are credited only when at least one job completed.
        if (isdoJob == 1)
        {
        	resultTxt = resultTxt+jobTxt+"  你获得了"+addExp+"经验、"+addQianneng+"潜能\n";
        	me.AddInt("exp",addExp);
        	me.AddInt("qianneng",addQianneng);
        }

        resultTxt  = resultTxt +"  ----------------------------------------\n";

        PlayerPrefs.SetString("tishiwenzi",resultTxt);
    }

    //查询丹田级别
    public void querydantian()
    {
        // Shows the last tier, by key order, whose neili threshold is at most maxneili. With
        // thresholds 0, 100, 500 and maxneili 120 that is tier 2. With no break, a higher key that
        // qualifies always wins, and both texts are empty when none qualify.
        GameObject Save = GameObject.Find("Save");
         dantian_dic = Save.GetComponent<InitXml>().get_dantian_dic();
        string myDantianDes = string.Empty;
        string myDantianName = string.Empty;
        for (int i = 1; i <= dantian_dic.Count; i++)
        {
            if (dantian_dic[i].neili <= PlayerPrefs.GetInt("maxneili"))
            {
                myDantianDes = dantian_dic[i].des;
                myDantianName = dantian_dic[i].name;
            }
        }

        dantianDes.text = myDantianDes;
        dantianName.text = myDantianName;

    }
    //捏碎灵石
    public void uselingshi(string arg)
    {
        
       // A count of 0 or less is refused with a message and nothing changes.
       if(PlayerPrefs.GetInt(arg) <= 0)
        {
            string resultTxt2 = "你的"+arg+"不足!";
            PlayerPrefs.SetString("tishiwenzi",resultTxt2);
            return;
        }

        string resultTxt = "你捏碎了所有"+arg+"，灵气开始被丹田所吸收！";
        PlayerPrefs.SetString("tishiwenzi",resultTxt);

        // The count is read before the key is zeroed; only the three stone names convert, at 10,
        // 100 or 1000 lingqi each, so 5 中品灵石 give 500.
        int lingshi = PlayerPrefs.GetInt(arg);

        me.SetInt(arg,0);
        if (arg == "下品灵石")
        {
            addlingqi(10 * lingshi);
        }
        if (arg == "中品灵石")
        {
            addlingqi(100 * lingshi);
        }
        if (arg == "上品灵石")
        {
            addlingqi(1000 * lingshi);
        }
    }
    public void test1()
    {

    }
    /// <summary>
    /// 备用
    /// </summary>
    /// <returns></returns>
    public int test2()
    {
        
        return 1;
    }
    void Update()
    {

        // Repaints every frame; the hp line goes through getmaxhp, which also writes maxhp2 each
        // frame.
        exptxt.text = "【经验】:" + getexp();
        cointxt.text = "【铜钱】:" + getcoin();
        qiannengtxt.text = "【潜能】:" + getqianneng();

        neilides.text = "【内力】:" + getneili()+"/"+getmaxneili();
        hpdes.text = "【气血】:" + gethp() + "/" + getmaxhp();
    }
}
