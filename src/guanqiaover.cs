/*
 * Shows and pays a chapter's clear reward when enabled. award looks up the chapter saved in 最后进入关卡
 * in the InitXml award table, adds experience, potential and coins through shuxing, and sorts 灵石
 * into a grade by size. It then appends gridbag's drop text and deletes the guanqia_* PlayerPrefs
 * keys. Update polls those keys each frame and pays again whenever any is positive, and close
 * fires yindao step 2 and hides the related panels.
 */
using UnityEngine;
using UnityEngine.UI;
public class guanqiaover : MonoBehaviour {
    public GameObject gridbag;
    public GameObject Save;
    public GameObject 人物属性;
	public Text 奖励语句;
    public GameObject NPC信息UI;
    public GameObject 房间信息UI;
    public GameObject 战斗精灵UI;

    public GameObject 元宝按钮;
    private bool 是否奖励;

    /// <summary>
    /// Reward amounts shared between getvalue, award and clear; getvalue overwrites them each
    /// frame.
    /// </summary>
    private int 经验;
    private int 潜能;
    private int 灵石;
    private int 银两;
    private int 兽核;
    /// <summary>
    /// Called after the guanqia_* keys are deleted; the next getvalue reads 0 for the missing keys,
    /// so Update stops calling award.
    /// </summary>
    private void clear()
    {
        经验 = 0;
        潜能 = 0;
        灵石 = 0;
        银两 = 0;
        兽核 = 0;
    }
    private void getvalue()
    {
        经验 = PlayerPrefs.GetInt("guanqia_exp");
        潜能 = PlayerPrefs.GetInt("guanqia_pot");
        灵石 = PlayerPrefs.GetInt("guanqia_lingshi");
        银两 = PlayerPrefs.GetInt("guanqia_coin");
        兽核 = PlayerPrefs.GetInt("guanqia_shouhe");
    }
    void Start()
    {
        元宝按钮.SetActive(true);
    }
    /// <summary>
    /// Every time the panel is enabled the 元宝 button reappears and a reward is paid, so each show
    /// pays once.
    /// </summary>
    void OnEnable()
    {
        元宝按钮.SetActive(true);
		award ();
    }
    public void ShowAd()
    {
    }
    /// <summary>
    /// Adds 10 元宝 after triggering the testoneway OnClick on the onewayads object, then hides the
    /// button until the next OnEnable.
    /// </summary>
    public void 获取元宝()
    {
        ShowAd();
        OnShowUnityAds();
        me.AddInt("元宝",10);
        元宝按钮.SetActive(false);
    }
    private void OnShowUnityAds()
    {
        GameObject.Find("onewayads").GetComponent<testoneway>().OnClick();
    }

    /// <summary>
    /// Calls check on the Sound object's SoundManager whenever the panel is hidden.
    /// </summary>
    private void OnDisable()
    {
        GameObject.Find("Sound").GetComponent<SoundManager>().check();
    }

	/// <summary>
	/// Pays again if any guanqia_* key holds a positive value, so writing those keys while the
	/// panel is open triggers an extra payout.
	/// </summary>
	void Update () 
    {
        getvalue();
        if (经验 > 0 || 潜能 > 0 || 灵石 > 0 || 银两 > 0 || 兽核 > 0)
        {
            award();
        }
    }
	public void award()
	{
        Debug.LogError("award()" + Random.Range(1, 9999));
        string awardresult="你获得了\n";
        System.Collections.Generic.Dictionary<int, guanqiaawarddic> guanqiaaward_dic = new System.Collections.Generic.Dictionary<int, guanqiaawarddic>();//取出XML的值
        guanqiaaward_dic = Save.GetComponent<InitXml>().get_guanqiaaward_dic();
        guanqiaawarddic tmp;
        tmp = new guanqiaawarddic();
        // The loop stops at the key equal to this chapter. If no key matches, such as 0 or a value
        // above Count, tmp ends as entry Count.
        int lastjinruguanqia = PlayerPrefs.GetInt("最后进入关卡");
        for(int i = 1; i <= guanqiaaward_dic.Count; i++)
        {
            tmp = guanqiaaward_dic[i];
            if(i==lastjinruguanqia)
            {
                break;
            }
        }
        //奖励这个关
        经验 = tmp.guanqia_exp;
        潜能 = tmp.guanqia_pot;
        银两 = tmp.guanqia_coin;
        灵石 = tmp.guanqia_lingshi;
        兽核 = tmp.guanqia_shouhe;
        if (经验 > 0 || 潜能 > 0 || 灵石 > 0 || 银两 > 0 || 兽核 > 0)
        {
            if (经验 > 0)
            {
                人物属性.GetComponent<shuxing>().addexp(经验);
                awardresult = awardresult + 经验 + "点经验\n";
            }
            if (潜能 > 0)
            {
                人物属性.GetComponent<shuxing>().addqianneng(潜能);
                awardresult = awardresult + 潜能 + "点潜能\n";
            }
            if (银两 > 0)
            {
                人物属性.GetComponent<shuxing>().addcoin(银两);
                awardresult = awardresult + 银两 + "铜板\n";
            }
            // Only one 灵石 grade is paid, with the tier base taken off: 250 gives 50 上品灵石, 150
            // gives 50 中品灵石, and 80 gives 80 下品灵石.
            if (灵石 > 200)
            {
                灵石 = 灵石 - 200;
                int num = PlayerPrefs.GetInt("上品灵石");
                me.SetInt("上品灵石", num + 灵石);
                awardresult = awardresult + 灵石 + "块上品灵石\n";
            }
            else if (灵石 > 100)
            {
                灵石 = 灵石 - 100;
                int num = PlayerPrefs.GetInt("中品灵石");
                me.SetInt("中品灵石", num + 灵石);
                awardresult = awardresult + 灵石 + "块中品灵石\n";
            }
            else if (灵石 > 0)
            {
                int num = PlayerPrefs.GetInt("下品灵石");
                me.SetInt("下品灵石", num + 灵石);
                awardresult = awardresult + 灵石 + "块下品灵石\n";
            }
            if (兽核 > 0)
            {
                awardresult = awardresult + 兽核 + "枚兽核\n";
                me.AddInt("兽核", 兽核);
            }

        }
        awardresult += gridbag.GetComponent<gridbag>().guanqiadrop();

        奖励语句.text = awardresult;
        // Deleting the keys makes later GetInt calls return 0, which keeps Update from paying the
        // same reward again.
        PlayerPrefs.DeleteKey("guanqia_exp");
        PlayerPrefs.DeleteKey("guanqia_pot");
        PlayerPrefs.DeleteKey("guanqia_lingshi");
        PlayerPrefs.DeleteKey("guanqia_coin");
        PlayerPrefs.DeleteKey("guanqia_shouhe");
        clear();
    }

	/// <summary>
	/// Fires yindao step 2 before hiding the NPC, room and battle panels and this panel itself.
	/// </summary>
	public void close()
	{
        GameObject.Find("yindao").GetComponent<yindao>().chufa(2);
        NPC信息UI.gameObject.SetActive(false);
        房间信息UI.gameObject.SetActive(false);
		战斗精灵UI.gameObject.SetActive(false);

        this.gameObject.SetActive(false);
    }
}
