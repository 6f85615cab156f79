/*
 * Runs one level's story. init copies the dialogue steps whose level equals the PlayerPrefs value
 * 最后进入关卡 into parallel lists, and the 主线 counter indexes all of those lists at once. meet handles
 * talking to an NPC and killnpc handles defeating one. Both act only on the current step, write
 * the text to show into PlayerPrefs key tishiwenzi, and hand off to 主线推进, which either moves the
 * counter forward or ends the level. guanqiajiangli then stores the level's rewards, raises the
 * best completed level and opens the end screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class zhuxian : MonoBehaviour
{

    public GameObject 关卡结束界面;

    public GameObject juqingnextob;
    public GameObject Save;

    /// <summary>
    /// Parallel lists, all filled together by init. Entry i of each list describes the i-th step of
    /// the current level in dictionary key order, and the 主线 counter is the position used in every
    /// one of them.
    /// </summary>
    List<int> indexlist = new List<int>();
    List<int> guanqialist = new List<int>();
    List<string> npclist = new List<string>();
    List<string> talklist = new List<string>();
    List<string> addshuxing = new List<string>{ "qianneng","exp","coin","qianneng","exp","coin","coin"};

    List<int> explist = new List<int>();
    List<int> potlist = new List<int>();
    List<int> coinlist = new List<int>();

    List<int> lingshilist = new List<int>();
    List<int> shouhelist = new List<int>();

    /// <summary>
    /// A nonzero flag means the step is completed by defeating its NPC rather than by talking, so
    /// meet leaves such steps for killnpc to advance.
    /// </summary>
    List<int> killList = new List<int>();
    List<int> endlist = new List<int>();//表明这个是本关最后一个进行的对话，对话结束奖励掉落


    /// <summary>
    /// Filled from the InitXml component on the Save object in init, which reads it by keys 1 to
    /// Count, so all of those keys must exist or the lookup throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int ,zhuxiandic> zhuxian_dic = new Dictionary<int,zhuxiandic>();
 
    public void init()
    {
        Debug.LogError("zhuxian init() 开始了");
        // Every init restarts the story at the first step, since the counter indexes the freshly
        // rebuilt lists.
        me.SetInt("主线", 0);

        int currentguanqia = PlayerPrefs.GetInt("最后进入关卡");

        Debug.LogError("我读到的最后关卡是"+currentguanqia);
        zhuxian_dic = GameObject.Find("Save").GetComponent<InitXml>().get_zhuxian_dic();

        // Rebuilding every list before the loop means a repeated init replaces the previous
        // level's steps instead of appending to them.
        npclist = new List<string>();
        explist = new List<int>();
        potlist = new List<int>();
        coinlist = new List<int>();
        lingshilist = new List<int>();
        shouhelist = new List<int>();

        guanqialist = new List<int>();
        killList = new List<int>();//表明这个是本关的一个重点对话，对话结束，进入战斗
        endlist = new List<int>();//表明这个是本关最后一个进行的对话，对话结束奖励掉落



        talklist = new List<string>();
        indexlist = new List<int>();

        // Key order fixes step order: keys 4, 5 and 9 for this level become list positions 0, 1
        // and 2. indexlist is only ever read for its Count.
        for (int i = 1 ; i <= zhuxian_dic.Count; i++)
        {
            if (zhuxian_dic[i].guanqia != currentguanqia)//关卡不匹配
                continue;
            indexlist.Add(zhuxian_dic[i].index);
            talklist.Add(zhuxian_dic[i].des);
            npclist.Add(zhuxian_dic[i].name);
            explist.Add(zhuxian_dic[i].exp);
            potlist.Add(zhuxian_dic[i].pot);
            coinlist.Add(zhuxian_dic[i].coin);
            lingshilist.Add(zhuxian_dic[i].lingshi);
            shouhelist.Add(zhuxian_dic[i].shouhe);
            killList.Add(zhuxian_dic[i].kill);
            endlist.Add(zhuxian_dic[i].end);
        }

      

    }

    public void show()
    {
        // Logs the entry at position 1, the second step, so it throws ArgumentOutOfRangeException
        // when the level has fewer than two steps.
        myindex(1);
    }

    /// <summary>
    /// index is a list position, not a dictionary key, and any nonzero kill flag counts as a defeat
    /// step.
    /// </summary>
    public bool ifkill(int index)
    {
        if (killList[index] == 0)
            return false;
        return true;
    }

    /// <summary>
    /// Advances the counter when the named NPC owns the current step, with no reward or
    /// end-of-level check, and always returns an empty string.
    /// </summary>
    public string panduannpc(string npcname)
    {
        int index = me.GetInt("主线");
        if (npclist[index] == npcname )
        {
            Debug.LogError(talklist[index]);
            me.AddInt("主线",1);

        }
        return "";
    }



    public void meetNPC(GameObject go)
    {
        meet(go.name);
    }

    /// <summary>
    /// Only logs, and never changes progress: the current step's line for its NPC, the previous
    /// step's line for the NPC just finished, and otherwise a fallback.
    /// </summary>
    public void showbtn(string npcname)
    {
        int index = me.GetInt("主线");
        Debug.LogError("主线进程=="+index + "talklist.Count=="+talklist.Count+ "npclist[主线进程] =="+npclist[index]);
        if (npclist[index] == npcname)
        {
            Debug.LogError(talklist[index]);
            if (killList[index] == 0)
            {
                Debug.LogError("可对话");
            }

        }
        else if (index >= 1 && npclist[index - 1] == npcname)
        {
            Debug.LogError(talklist[index - 1]);
            
        }

        else
        {
            Debug.LogError(npcname + "好想没什么想跟你说的");
        }
    }








    //对话
    public void meet(string npcname)
    {
        // The counter must lie inside the lists, or npclist[index] throws before any name is
        // compared.
        int index = me.GetInt("主线");
        Debug.LogError("主线进程==" + index + "talklist.Count==" + talklist.Count +"npclist[主线进程] =="+ npclist[index]);
        if ( npclist[index] == npcname)
        {
            Debug.LogError(talklist[index]);
            PlayerPrefs.SetString("tishiwenzi", "<color=#bb6007>" + npcname + ":" + talklist[index] + "</color>");

            int awardcoin = coinlist[index];
            int awardexp = explist[index];
            int awardpot = potlist[index];
            int awardsoul = lingshilist[index];
            int awardshouhe = shouhelist[index];
            string awardcoinmsg = awardcoin + "枚铜钱";
            string awardexpmsg = awardexp + "点经验";
            string awardpotmsg = awardpot + "点潜能";
            string awardsoulmsg = awardsoul + "颗灵石";
            string awardshouhemsg = awardshouhe + "枚兽核";


            string awardmsg = "";
            if (awardcoin + awardexp + awardpot + awardsoul + awardshouhe > 0)
                awardmsg = "你获得了";

            if (awardcoin > 0)
                awardmsg = awardmsg + awardcoinmsg;
            if (awardexp > 0)
                awardmsg = awardmsg + awardexpmsg;
            if (awardpot > 0)
                awardmsg = awardmsg + awardpotmsg;
            if (awardsoul > 0)
                awardmsg = awardmsg + awardsoulmsg;
            if (awardshouhe > 0)
                awardmsg = awardmsg + awardshouhemsg;
        

            Debug.LogError("awardmsg=="+awardmsg);
            Debug.LogError("");
            // Only talk steps advance here. A step with a kill flag stays current until killnpc
            // sees its NPC defeated.
            if (killList[index] == 0)
            {
                if (indexlist.Count != index)
                    主线推进();
            }

        }
        else if ( index >= 1 && npclist[index - 1] == npcname)
        {
            // Talking again to the NPC of the step just completed repeats its line without any
            // progress.
            Debug.LogError(talklist[index - 1]);
             PlayerPrefs.SetString("tishiwenzi", "<color=#bb6007>" + npcname + ":" + talklist[index - 1] + "</color>");
        }
        else
        {
            Debug.LogError("<color=#2881ef>" + npcname + "好想没什么想跟你说的</color>");
            PlayerPrefs.SetString("tishiwenzi", "<color=#2881ef>" + npcname + "好想没什么想跟你说的</color>");
        }
    }



    //传递的任务数据，例如npc的名字可能需要点击才能获得
    public string zhuxiandes()
    {
        Debug.LogError("zhuxian zhuxiandes() 开始了");
        // Kill flag 1 gives 提示:击败 plus the NPC name, and any other value gives 提示:对话 plus the
        // name.
        int index = me.GetInt("主线");
        string msg = "";
        Debug.LogError("killList.Count=="+killList.Count +"主线进程=="+index);
        if (killList[index] == 1)
            msg = "提示:击败" + npclist[index];
        else
            msg = "提示:对话" + npclist[index];

        return msg;
    }

    public void justtest()
    {
        me.SetInt("maxhp",100);
    }

    //击败npc
    public void killnpc(string npcname)
    {
        // A defeat counts only when the named NPC owns the current step and that step has a
        // nonzero kill flag; otherwise nothing changes.
        int index = me.GetInt("主线");

        Debug.LogError("killnpc 被调用");
        if (index < npclist.Count && npclist[index] == npcname )
        {
            Debug.LogError("killnpc 被调用2");
            if (killList[index] == 0)//不是必须要击败才能获得奖励的npc
                return;
            Debug.LogError("killnpc 被调用3");

            int awardcoin = coinlist[index];
            int awardexp = explist[index];
            int awardpot = potlist[index];
            int awardsoul = lingshilist[index];
            int awardshouhe = shouhelist[index];
        
            string awardcoinmsg = awardcoin + "枚铜钱";
            string awardexpmsg = awardexp + "点经验";
            string awardpotmsg = awardpot + "点潜能";
            string awardsoulmsg = awardsoul + "颗灵石";
            string awardshouhemsg = awardshouhe + "枚兽核";


            // Parts appear in coin, exp, pot, lingshi, shouhe order, and zero amounts are dropped.
            // For example, coin 50 and pot 10 with the rest zero gives 你获得了50枚铜钱10点潜能, and all
            // zero leaves the text empty.
            string awardmsg = "";
            if (awardcoin + awardexp + awardpot + awardsoul + awardshouhe > 0)
                awardmsg = "你获得了";

            if (awardcoin > 0)
                awardmsg = awardmsg + awardcoinmsg;
            if (awardexp > 0)
                awardmsg = awardmsg + awardexpmsg;
            if (awardpot > 0)
                awardmsg = awardmsg + awardpotmsg;
            if (awardsoul > 0)
                awardmsg = awardmsg + awardsoulmsg;
            if (awardshouhe > 0)
                awardmsg = awardmsg + awardshouhemsg;






            Debug.LogError("awardmsg==" + awardmsg);
            // The defeat prefix goes in front of the reward text, giving 你击败了, then the name, then
            // 你获得了50枚铜钱.
            awardmsg = "你击败了"+npcname + awardmsg;
            me.AddInt("coin", awardcoin);
            me.AddInt("exp", awardexp);
            me.AddInt("qianneng", awardpot);
            me.AddInt("下品灵石", awardsoul);
            me.AddInt("兽核", awardshouhe);


            PlayerPrefs.SetString("tishiwenzi", awardmsg);

            if (killList[index] == 1)
            {
                Debug.LogError("indexlist.Count=="+indexlist.Count+ "主线进程==" + index);
                // A final step (end 1) sets 关卡结束 and calls guanqiajiangli on the combat component
                // of the 战斗精灵 object instead of 主线推进, so the counter stays put.
                if (endlist[index] == 1)
                {
                    Debug.LogError("关卡结束界面已经打开!!!");
                    me.SetInt("关卡结束",1);
                    GameObject.Find("战斗精灵").GetComponent<combat>().guanqiajiangli();
                }

                else
                    主线推进();
            }
        }

        else 
        {
            return;
        }

    }



    public void 主线推进()
    {
        Debug.LogError("主线被推进了,主线正式被推进前，当前主线的进程为" + me.GetInt("主线"));
        // With 3 steps the counter goes from 0 to 1 to 2. A call at 2 (Count - 1) sets 关卡结束 and
        // opens the reward screen instead of advancing, so this method never moves the counter
        // past the last step.
        if (me.GetInt("主线") == indexlist.Count-1)
        {
            me.SetInt("关卡结束", 1);
            Debug.LogError("按道理来说，现在关卡已经结束了，那么请给我弹出奖励界面吧");
            guanqiajiangli();
        }
        else
        {
            me.AddInt("主线", 1);
            juqingnextob.GetComponent<juqingnext>().Reset();
        }
        Debug.LogError("主线被推进了,主线正式被推进后，当前主线的进程为" + me.GetInt("主线"));
    }

    public void kill(string npcname)
    {
        // Advances unconditionally, ignoring npcname and skipping the end-of-list check that 主线推进
        // performs.
        me.AddInt("主线", 1);
    }

    public void myindex(int num)
    {
        string name = npclist[num];
        string des = talklist[num];
        Debug.LogError(name+":"+des);
    }

    public void check()
    {
    }
    void Start()
    {
        // Until init runs here, every list is empty, so meet, killnpc and the other readers throw
        // on index 0.
        init();
    }


    public void guanqiajiangli()
    {
        
        int guanqia = me.GetInt("最后进入关卡");
        Dictionary<int, guanqiaawarddic> guanqiaaward_dic = new Dictionary<int, guanqiaawarddic>();
        guanqiaaward_dic = GameObject.Find("Save").GetComponent<InitXml>().get_guanqiaaward_dic();
        Debug.LogError("最后关卡==" + guanqia);
        // The level number must be a key of the award dictionary, or this lookup throws
        // KeyNotFoundException.
        guanqiaawarddic _g = guanqiaaward_dic[guanqia];
        me.SetInt("guanqia_exp", _g.guanqia_exp);
        me.SetInt("guanqia_pot", _g.guanqia_pot);
        me.SetInt("guanqia_coin", _g.guanqia_coin);
        me.SetInt("最后完成关卡", guanqia);//其实就是刚刚完成的关卡
        int maxguanqia = me.GetInt("最大完成关卡");
        // The best level only rises: with a best of 4, finishing level 3 keeps 4, while finishing
        // level 5 stores 5.
        if (maxguanqia < guanqia)
        {
            maxguanqia = guanqia;
            me.SetInt("最大完成关卡", maxguanqia);
            Debug.LogError("战斗结束，设置最大完成关卡为"+ maxguanqia);
        }
        关卡结束界面.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}


/// <summary>
/// One story step as InitXml supplies it. guanqia selects the level and des is the spoken line. The
/// five amounts are the step's rewards, a nonzero kill makes it a defeat step, and end 1 marks the
/// step that ends the level.
/// </summary>
public class zhuxiandic : MonoBehaviour
{
    public int id;
    public new string name;
    public string des;
    public int exp;
    public int pot;
    public int lingshi;
    public int coin;
    public int shouhe;
    public int guanqia;
    public int index;
    public int kill;
    public int end;
}
