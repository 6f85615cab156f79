/*
 * Drives the wuhun panel. Start loads the level table from InitXml and the current level from
 * PlayerPrefs. check fills the texts and cost line for that level. jinhua spends the current
 * level's cost, raises the level, plays the animation and calls check again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class wuhun:MonoBehaviour
{
    public Animator ani;
    public GameObject 武魂图片;
    public Text 名称;
    public Text 灵石数量;
    public Text 描述;
    public Text 兽核;
    public Text 兽核消耗;
    private GameObject Save;
    private int wuhun_lv;
    private int 灵石 = 200;
    private Dictionary<int, wuhundic> wuhun_dic = new Dictionary<int, wuhundic>();
    // Use this for initialization
    void Start()
    {
        ani = 武魂图片.GetComponent<Animator>();
        Save = GameObject.Find("Save");
        wuhun_dic = Save.GetComponent<InitXml>().get_wuhun_dic();
        wuhun_lv = PlayerPrefs.GetInt("wuhun_lv");
        // GetInt returns 0 for a missing key, so a first run starts at level 1.
        if(wuhun_lv == 0)
        {
            wuhun_lv = 1;
            me.SetInt("wuhun_lv", wuhun_lv);
        }
        check();
    }

    /// <summary>
    /// On the first enable Unity calls OnEnable before Start. At that point wuhun_dic is still
    /// empty, the lookup loop does nothing and the costs show as 0; Start calls check again after
    /// loading.
    /// </summary>
    void OnEnable()
    {
        check();
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void open()
    {
        GetComponent<UIFadeTest>().UIShow();
    }
    public void back()
    {
        GameObject.Find("yindao").GetComponent<yindao>().chufa(5);
        GetComponent<UIFadeTest>().UIHide();

    }
    public void check()
    {
        名称.text = "灵蛇武魂";
        描述.text = "一条小蛇一样的武魂，形态比较虚无，若隐若现";
        wuhundic dic = new wuhundic();
        Debug.LogError("wuhun_dic.Count==" + wuhun_dic.Count);
        // Assumes the table keys run from 1 to Count without gaps, since a missing key throws. If
        // wuhun_lv exceeds Count, dic ends up as the last entry and the default description stays.
        for (int i = 1; i <= wuhun_dic.Count; i++)
        {
            dic = wuhun_dic[i];
            if (i == wuhun_lv)
            {
                描述.text = dic.des +
                    "\n攻击:" + dic.atk + "\n";

                break;
            }
        }
        灵石数量.text = "灵石x" + 灵石;
        int xuanheg = PlayerPrefs.GetInt("兽核");
        兽核.text = "你有兽核" + xuanheg + "枚";
        // Each cost is wrapped in a color tag when the player holds less than it.
        string s = "<color=#bb6007>兽核x" + dic.costlingshi + "/" + xuanheg + "</color>";
        if (xuanheg >= dic.costlingshi)
        {
            s = "兽核x" + dic.costlingshi + "/" + xuanheg;
        }
        if (PlayerPrefs.GetInt("coin") >= dic.costcoin)
        {
            s = s + "\n铜钱X" + dic.costcoin + "/" + PlayerPrefs.GetInt("coin");
        }
        else
        {
            s = s + "<color=#bb6007>" + "\n铜钱X" + dic.costcoin + "/" + PlayerPrefs.GetInt("coin") + "</color>";

        }


        兽核消耗.text = s;
    }
    public void jinhua()
    {
        // The last level in the table cannot be upgraded, because a level's cost is taken from its
        // own entry.
        if (wuhun_lv >= wuhun_dic.Count)
        {
            PlayerPrefs.SetString("tishiwenzi2", "武魂已达最高等级");
            return;
        }
        //jinhua
        wuhundic dic = wuhun_dic[wuhun_lv];
        int xuanhecost = dic.costlingshi;
        int xuanheg = PlayerPrefs.GetInt("兽核");
        if(me.GetInt("coin")<dic.costcoin)
        {
            PlayerPrefs.SetString("tishiwenzi2", "你没有足够的铜钱!");
            return;
        }
        if (xuanhecost > xuanheg)
        {
            PlayerPrefs.SetString("tishiwenzi2", "你没有足够的兽核!");
            return;
        }
        // Costs are taken only after both checks pass: with costlingshi 5 and 7 兽核 held, 2 remain.
        xuanheg = xuanheg - xuanhecost;
        me.SetInt("兽核", xuanheg);
        me.AddInt("coin", -dic.costcoin);
        string s = "你开始进化武魂!";
        PlayerPrefs.SetString("tishiwenzi", s);
        wuhun_lv = wuhun_lv + 1;
        me.SetInt("wuhun_lv", wuhun_lv);
        ani.Play("wuhun");
        check();
    }
    public void jineng()
    {
        string s = "你查看武魂技能!";
        PlayerPrefs.SetString("tishiwenzi", s);
    }
}

/// <summary>
/// Plain data for one level as returned by get_wuhun_dic; check and jinhua read des, atk,
/// costlingshi and costcoin.
/// </summary>
public class wuhundic:MonoBehaviour
{

    public int id;
    public string name;
    public string des;
    public int atk;
    public int def;
    public int costlingshi;
    public int costcoin;
}
