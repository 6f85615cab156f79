/*
 * Drives a Unity panel for the character whose name is stored under the PlayerPrefs key 翻牌子宫女.
 * show finds that name in two dictionaries taken from the InitXml component on the Save object,
 * then fills the portrait, description, rank and room texts and passes the name to gongdiannpc.
 * shiqin, gewu and talk each spend xingzhi through me. shiqin adds qianneng, gewu adds exp, and
 * talk raises 好感度 on some draws. jinfeng raises the 美女等级 rank once 好感度 is high enough. Longer
 * results go into heimutx with the heimu overlay turned on, and short prompts go into the
 * PlayerPrefs key tishiwenzi.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;

public class gongdian : MonoBehaviour {
    public GameObject heimu;
    public Text heimutx;
    public GameObject gdnpc;
    public GameObject chuqiUI;
    public GameObject chuqiMap;
    public Text rongmao;
    public Text gongnvname;
    public Text 好感度文字;
    public Text roomdes;
    public Text roomname;
    public Text xingzhitx;
    public GameObject meinvImage;

    public Dictionary<int, npcdesdic> npcdes_dic = new Dictionary<int, npcdesdic>();
    public Dictionary<int, pinfeidic> pinfei_dic = new Dictionary<int, pinfeidic>();
    /// <summary>
    /// Rank titles indexed by the 美女等级 value, indices 0 through 10; jinfeng stops promoting at 10
    /// so zhiwei[meinvLv] stays inside these 11 entries.
    /// </summary>
    List<string> zhiwei = new List<string>() { "无品", "仙秀女", "仙女子", "仙答应", "仙常在", "仙贵人", "仙嫔", "仙妃", "仙贵妃", "仙皇贵妃", "仙后" };

    // Use this for initialization
    void Start() {
        npcdes_dic = GameObject.Find("Save").GetComponent<InitXml>().get_npcdes_dic();
        pinfei_dic = GameObject.Find("Save").GetComponent<InitXml>().get_pinfei_dic();
        show();
    }

    /// <summary>
    /// Start and OnEnable both reload the dictionaries and call show; on the first activation Unity
    /// runs OnEnable before Start, so show runs twice then.
    /// </summary>
    void OnEnable() {
        npcdes_dic = GameObject.Find("Save").GetComponent<InitXml>().get_npcdes_dic();
        pinfei_dic = GameObject.Find("Save").GetComponent<InitXml>().get_pinfei_dic();
        show();
    }

    public void closeUI() {
        GetComponent<UIFadeTest>().UIHide();
    }
    public void show() {
        int npcId = 0;
        // Applies the time-based xingzhi refill before anything else, so the spend checks in
        // shiqin, gewu and talk see minutes passed while the panel was closed.
        xingzhicheck();
        string gongnv = PlayerPrefs.GetString("翻牌子宫女");
        rongmao.text = "她就是" + gongnv;
        gongnvname.text = gongnv;
        string des = string.Empty;
        // Linear search by name that assumes npcdes_dic is keyed 1..Count; when no name matches,
        // des stays empty and npcId stays 0.
        for(int i = 1; i <= npcdes_dic.Count; i++) {
            if(npcdes_dic[i].name == gongnv) {
                des = npcdes_dic[i].des;
                npcId = npcdes_dic[i].id;
                break;
            }
        }

        int pinfeiId = 0;
        // Same search over pinfei_dic; pinfeiId stays 0 when the name is missing, which makes
        // loadImage ask for meinv0.
        for(int i = 1; i <= pinfei_dic.Count; i++) {
            if(pinfei_dic[i].name == gongnv) {
                pinfeiId = pinfei_dic[i].id;
                break;
            }
        }
        Debug.LogError("meinvImage s pinfeiId ==" + pinfeiId);
        loadImage(meinvImage,pinfeiId);

        // The rank key is 美女等级/ followed by the name; shiqin, jinfeng and gewu build the same key,
        // so all four read one stored rank.
        string zhiweiName = "美女等级" + "/" + gongnv;
        int meinvLv = me.GetInt(zhiweiName);

        // The rank title is appended straight after the description, and the result overwrites the
        // 她就是 text set on rongmao a few lines up.
        des = des + "她当前品级是" + zhiwei[meinvLv];
        rongmao.text = des;
        // Pushes the name to the gongdiannpc label on gdnpc.
        gdnpc.GetComponent<gongdiannpc>().setName(gongnv);
        RoomDes();
    }

    /// <summary>
    /// Fills the room name and description from the pinfei_dic entry whose name matches; both texts
    /// become empty when none matches.
    /// </summary>
    void RoomDes() {
        string gongnv = PlayerPrefs.GetString("翻牌子宫女");
        string gongdiandes = string.Empty;
        string roomNameArg = string.Empty;
        for(int i = 1; i <= pinfei_dic.Count; i++) {
            if(pinfei_dic[i].name == gongnv) {
                gongdiandes = pinfei_dic[i].gongdiandes;
                roomNameArg = pinfei_dic[i].gongdian;
                break;
            }
        }

        roomname.text = roomNameArg;
        roomdes.text = gongdiandes;
    }
    public void shiqin() {
        int xingzhiH = me.GetInt("xingzhi");
        int cost = 20;
        // Checks before spending, so this subtraction never takes xingzhi below zero; on failure
        // only the tishiwenzi prompt changes.
        if(xingzhiH < cost) {
            PlayerPrefs.SetString("tishiwenzi", "你的兴致需大于" + cost);
            return;
        }
        me.AddInt("xingzhi", -cost);

        string gongnv = PlayerPrefs.GetString("翻牌子宫女");
        string zhiweiName = "美女等级" + "/" + gongnv;
        int meinvLv = me.GetInt(zhiweiName);

        int pot = 0;
        int par = 1;
        string roomNameArg = string.Empty;
        // pot and par keep their defaults of 0 and 1 when the name is missing, which makes the
        // gain 0.
        for(int i = 1; i <= pinfei_dic.Count; i++) {
            if(pinfei_dic[i].name == gongnv) {
                pot = pinfei_dic[i].pot;
                par = pinfei_dic[i].par;
                break;
            }
        }

        // Integer division truncates: pot 50, par 2, rank 3 gives 50*5/10 = 25, while pot 7, par
        // 1, rank 0 gives 7/10 = 0.
        int addpot = pot * (par + meinvLv) / 10;
        string warnMsg = "\n";
        warnMsg += "君问归期未有期,巴山夜雨涨秋池。\n\n";
        warnMsg += "何当共剪西窗烛,却话巴山夜雨时\n\n";
        warnMsg += "你开始卧床休息\n\n";
        warnMsg += "窗外，月光皎白，一群大雁往南飞，一会排成一个人字，一会排成一个一字,非常的嘚瑟\n\n";
        warnMsg += "窗外，青蛙在荷叶上鸣叫着，而此时，像是有着节奏的乐章，时不时几只青蛙跳入水中，发出一阵阵声响\n\n";
        warnMsg += "窗外，几只无聊的老鼠似乎正嗑着房门，发出了咯吱~咯吱~的响声\n\n";
        warnMsg += "睡梦中，柔风吹拂，你张开双臂，风吹拂在你的手掌上，吹乱了你的头发，吹干了你的汗滴\n\n";
        warnMsg += "你发出梦语:此刻我怎么可以输给你?所以我每一个都选C\n\n";
        warnMsg += "睡梦中，你在幽谷中凝气练剑，忽然有所顿悟，你的潜能有了较大的提高\n\n";
        warnMsg += "(你的潜能增加了"+ addpot + ")\n\n";
        me.AddInt("qianneng", addpot);
        heimutx.text = warnMsg;
        heimu.SetActive(true);


        PlayerPrefs.SetString("tishiwenzi", "<color=#FF00FF>" + gongnv + "：仙君就在此处歇息吧~</color>");
    }

    public void jinfeng() {
        string gongnv = PlayerPrefs.GetString("翻牌子宫女");
        string meinvlvName = "美女等级" + "/" + gongnv;
        int meinvLv = me.GetInt(meinvlvName);
        // Rank 10 is the last zhiwei index, so promotion stops there.
        if(meinvLv >= 10) {
            PlayerPrefs.SetString("tishiwenzi", gongnv+"已经位及仙后，无需晋升");
            return;
        }

        string hgdName = "好感度" + "/" + gongnv;
        int hgd = me.GetInt(hgdName);

        // Required 好感度 grows with the square of the current rank: rank 2 needs 400 and rank 9
        // needs 8100. Rank 0 needs 0, so the first promotion passes whenever 好感度 is not negative.
        int needhgd = meinvLv * meinvLv * 100;
        if(needhgd <= hgd) {
            meinvLv += 1;

        } else {
            PlayerPrefs.SetString("tishiwenzi", "好感度达到" + needhgd + "才可以晋升"+ gongnv);
            return;
        }
        string warnMsg = "\n\n\n";
        warnMsg += "你朗声道:"+gongnv + "近前听封~\n\n"+ gongnv + "恭谨面你而跪，眼中流露害羞和期待\n\n";
        // zhiwei[meinvLv] already uses the incremented rank, so the text names the new title.
        warnMsg += gongnv + "深得本仙君欣赏\n\n贤良淑德，淑慎性成\n\n勤勉柔顺，雍和粹纯\n\n性行温良，克娴内则\n\n淑德含章，静容婉柔\n\n丽质轻灵，风华幽静\n\n柔嘉维则，深慰君心\n\n着即册封" + gongnv + "为" + zhiwei[meinvLv] + "\n\n";
        warnMsg += gongnv + "对你行了三叩九拜大礼\n\n";
        warnMsg += gongnv + ":"+ gongnv + "跪谢仙君天恩！";
        heimutx.text = warnMsg;
        heimu.SetActive(true);
        PlayerPrefs.SetString("tishiwenzi", "你晋封"+ gongnv+"为"+ zhiwei[meinvLv]);

        // The new rank is stored only after the text is built; show then re-reads it to refresh
        // the rank line in rongmao.
        me.SetInt(meinvlvName, meinvLv);
        show();
    }

    public void gewu() {
        int xingzhiH = me.GetInt("xingzhi");
        int cost = 30;
        if(xingzhiH < cost) {
            PlayerPrefs.SetString("tishiwenzi", "你的兴致值不够");
            return;
        }
        me.AddInt("xingzhi", -cost);

        List<string> dance = new List<string>();
        dance.Add("忽如间水袖甩将开来，衣袖舞动，似有无数花瓣飘飘荡荡的凌空而下，飘摇曳曳，一瓣瓣，牵着一缕缕的沉香");
        dance.Add("飘逸得犹如漫天轻盈的雪花，清雅得就像步步生莲的仙子.轻高曼舞");
        dance.Add("用她的长眉，妙目，手指，腰肢；用她髻上的花朵，腰间的褶裙；用她细碎的舞步，轻云般慢移，舞出离合悲欢。");
        dance.Add("在月色下翩翩起舞，白纱衣随风飘动，这一身的白及她优美的舞姿加上月的照耀使这女子仿若一个仙子");
        dance.Add("长袖漫舞，无数娇艳的花瓣轻轻翻飞于天地之间，沁人肺腑的花香令人迷醉。");
        dance.Add("如空谷幽兰般出现，随著她轻盈优美、飘忽若仙的舞姿，宽阔的广袖开合遮掩，更衬托出她仪态万千的绝美姿容。");
        dance.Add("以右足为轴。轻舒长袖，娇躯随之旋转，愈转愈快。忽然自地上翩然飞起。");
        dance.Add("玉手挥舞，数十条蓝色绸带轻扬而出，仿佛泛起蓝色波涛，凌空飞到那绸带之上，纤足轻点，衣决飘飘，宛若凌波仙子。");
        dance.Add("她的身姿亦舞动的越来越快，如玉的素手婉转流连，裙裾飘飞，一双如烟的水眸欲语还休");
        dance.Add("如花间飞舞的蝴蝶，如潺潺的流水，如深山中的明月，如小巷中的晨曦，如荷叶尖的圆露，步步生莲");
        dance.Add("时而抬腕低眉，时而轻舒云手，玉袖生风，典雅矫健。乐声清泠于耳畔，曲，流水行云若龙飞若凤舞。");

        List<string> shuffling = new List<string>();
        shuffling.Add("闹花深处层楼，画帘半卷东风软。");
        shuffling.Add("春归翠陌，平莎茸嫩，垂杨金浅。");
        shuffling.Add("迟日催花，淡云阁雨，轻寒轻暖。");
        shuffling.Add("恨芳菲世界，游人未赏，都付与、莺和燕。");
        shuffling.Add("寂寞凭高念远，向南楼、一声归雁。");
        shuffling.Add("金钗斗草，青丝勒马，风流云散。");
        shuffling.Add("罗绶分香，翠绡封泪，几多幽怨！");
        shuffling.Add("正消魂又是，疏烟淡月，子规声断。");
        shuffling.Add("若有人兮山之阿，被薜荔兮带女萝。");
        shuffling.Add("既含睇兮又宜笑，子慕予兮善窈窕。");
        shuffling.Add("乘赤豹兮从文狸，辛夷车兮结桂旗。");
        shuffling.Add("被石兰兮带杜衡，折芳馨兮遗所思。");
        shuffling.Add("余处幽篁兮终不见天，路险难兮独后来。");
        shuffling.Add("表独立兮山之上，云容容兮而在下。");
        shuffling.Add("杳冥冥兮羌昼晦，东风飘兮神灵雨。");
        shuffling.Add("留灵修兮憺忘归，岁既晏兮孰华予？");
        shuffling.Add("采三秀兮於山间，石磊磊兮葛曼曼。");
        shuffling.Add("怨公子兮怅忘归，君思我兮不得闲。");
        shuffling.Add("山中人兮芳杜若，饮石泉兮廕松柏。");
        shuffling.Add("雷填填兮雨冥冥，猨啾啾兮又夜鸣。");
        shuffling.Add("风飒飒兮木萧萧，思公子兮徒离忧。");

        // Range with int arguments excludes the max, so draws are 0..19. Here 8 and 19 become 1
        // and 9. The paired reply is the next index, so both lines are consecutive entries inside
        // the 21-line list. The second and third pairs below use the same scheme with their own
        // remapped values.
        int shuffling1 = UnityEngine.Random.Range(0, 20);
        if(shuffling1 == 8) {
            shuffling1 = 1;
        }
        if(shuffling1 == 19) {
            shuffling1 = 9;
        }
        int shuffling2 = shuffling1 + 1;

        int shuffling3 = UnityEngine.Random.Range(0, 20);
        if(shuffling3 == 8) {
            shuffling3 = 3;
        }
        if(shuffling3 == 19) {
            shuffling3 = 11;
        }
        int shuffling4 = shuffling3 + 1;

        int shuffling5 = UnityEngine.Random.Range(0, 20);
        if(shuffling5 == 10) {
            shuffling5 = 3;
        }

        if(shuffling5 == 19) {
            shuffling5 = 13;
        }
        int shuffling6 = shuffling5 + 1;

        string one = shuffling[shuffling1];
        string one2 = shuffling[shuffling2];

        string two = shuffling[shuffling3];
        string two2 = shuffling[shuffling4];

        string three = shuffling[shuffling5];
        string three2 = shuffling[shuffling6];

        // Dance ids come from 0..8, so only the first nine dance entries can appear.
        int danceId1 = UnityEngine.Random.Range(0,9);
        int danceId2 = UnityEngine.Random.Range(0, 9);
        int danceId3 = UnityEngine.Random.Range(0, 9);

        // Redraws up to 99 times until the second id differs from the first; if every try matches,
        // the duplicate is kept.
        for(int i = 0;i< 99; i++) {
            danceId2 = UnityEngine.Random.Range(0, 9);
            if(danceId1 != danceId2) {
                break;
            }
        }

        // Same retry for the third id, which must differ from both earlier ids.
        for(int i = 0; i < 99; i++) {
            danceId3 = UnityEngine.Random.Range(0, 9);
            if(danceId3 != danceId2 && danceId3 != danceId1) {
                break;
            }
        }

        string dance1 = dance[danceId1];
        string dance2 = dance[danceId2];
        string dance3 = dance[danceId3];

        string gongnv = PlayerPrefs.GetString("翻牌子宫女");

        int s = UnityEngine.Random.Range(1, 11);
        if(s == 1) {

        }
        string danceDes = dance[0];


        string warnMsg = "\n\n\n";
        warnMsg += gongnv + dance1 + "\n\n";
        warnMsg += gongnv + "唱到:" + one + "\n\n";
        warnMsg += "你扶手道:" + one2 + "\n\n";

        warnMsg += gongnv + dance2 + "\n\n";
        warnMsg += gongnv + "唱到:" + two + "\n\n";
        warnMsg += "你击缶道:" + two2 + "\n\n";

        warnMsg += gongnv + dance3 + "\n\n";
        warnMsg += gongnv + "唱到:" + three + "\n\n";
        warnMsg += "你拂袖道:" + three2 + "\n\n";
        int addexp = 0;
        int par = 1;
        // addexp and par keep their defaults of 0 and 1 when the name is missing, so the gain is
        // 0.
        for(int i = 1; i <= pinfei_dic.Count; i++) {
            if(pinfei_dic[i].name == gongnv) {
                addexp = pinfei_dic[i].exp;
                par = pinfei_dic[i].par;
                break;
            }
        }

        string meinvlvName = "美女等级" + "/" + gongnv;
        int meinvLv = me.GetInt(meinvlvName);

        // Same formula as shiqin: exp 40, par 1, rank 4 gives 40*5/10 = 20.
        int addexphao = addexp * (par + meinvLv) / 10;

        warnMsg += "(你的经验增加了" + addexphao + ")\n\n";

        me.AddInt("exp", addexphao);
        heimutx.text = warnMsg;
        heimu.SetActive(true);
    }

    public void xingzhicheck() {
        // Seconds since 1970-1-1 in local time, cast to int; xingzhiadd writes the same clock, so
        // the difference is elapsed seconds.
        int now = (int)(System.DateTime.Now.Subtract(System.DateTime.Parse("1970-1-1")).TotalSeconds);
        int lastAddTime = me.GetInt("xingzhilasttime");
        // One point per whole elapsed minute: 150 seconds gives 2.
        int num = (now - lastAddTime) / 60;
        int cunNow = me.GetInt("xingzhi");
        // Caps the total at 600: a stored 590 with 30 minutes elapsed gives num 10. A stored value
        // already above 600 makes num negative, so nothing is added.
        if(cunNow + num >600) {
            num = 600 - cunNow;
        }
        // Under a minute gives num 0 and leaves the timestamp alone, so the leftover seconds count
        // toward the next call.
        if(num > 0) {
            xingzhiadd(num);
        }
    }

    public void xingzhiadd(int addnum) {
       
        int xingzhi = me.GetInt("xingzhi");
        xingzhi += addnum;
        me.SetInt("xingzhi", xingzhi);

        // Only a positive add moves the timestamp, so passing 0 or less keeps the refill clock
        // running. After a capped refill, minutes beyond the cap are not carried over.
        if(addnum > 0) {
            int nowtime = (int)(System.DateTime.Now.Subtract(System.DateTime.Parse("1970-1-1")).TotalSeconds);
            me.SetInt("xingzhilasttime", nowtime);
        }
    }

    public void talk() {
        int xingzhiH = me.GetInt("xingzhi");
        int cost = 30;
        if(xingzhiH < cost) {
            PlayerPrefs.SetString("tishiwenzi", "你的兴致值不够");
            return;
        }
        me.AddInt("xingzhi", -cost);

        string gongnv = PlayerPrefs.GetString("翻牌子宫女");
        // Range(0,100) yields 0..99, so 51..99 (49 of 100 draws) add 10 to 好感度 and 0..50 take the
        // other branch.
        int sj = UnityEngine.Random.Range(0, 100);
        if(sj > 50) {
            string hgdName = "好感度" + "/" + gongnv;
            int hgd = me.GetInt(hgdName);

            hgd += 10;
            me.SetInt(hgdName, hgd);
            好感度文字.text = "(好感度" + hgd + ")";
            PlayerPrefs.SetString("tishiwenzi", "你和" + gongnv + "促膝长谈,感觉关系更近了一步(好感度+10)");
        } else {
            string talk = string.Empty;
            // Splits 0..32, 33..65 and 66..99 across the three messages.
            int swz = UnityEngine.Random.Range(0, 100);
            if(swz < 33) {
                talk = "昨日奴家出去游玩，不想被欺负了";
            } else if(swz >= 33 && swz < 66) {
                talk = "昨日奴家出去采药，不想被欺负了";
            } else {
                talk = "昨日奴家出去修炼，不想被欺负了";
            }
            PlayerPrefs.SetString("tishiwenzi", "<color=#bb6007>"+gongnv + "："+ talk + "</color>");
            int swz2 = UnityEngine.Random.Range(0, 99);
            // Range(0,99) never returns below 0, so this branch opens the chuqi prompt each time.
            if(swz2 > -1) {
                ifchuqi();
            }
        }
    }

    public void ifchuqi() {
        chuqiUI.GetComponent<UIFadeTest>().UIShow();
    }
    /// <summary>
    /// Closes the prompt by deactivating chuqiUI directly rather than through UIFadeTest, then
    /// activates chuqiMap; buchuqi only closes the prompt.
    /// </summary>
    public void chuqi() {
        string gongnv = PlayerPrefs.GetString("翻牌子宫女");
        PlayerPrefs.SetString("tishiwenzi", "<color=#FF00FF>" + gongnv + "：仙君肯为奴家做主，奴家感激不尽~</color>");
        chuqiUI.SetActive(false);
        chuqiMap.SetActive(true);
    }
    public void buchuqi() {
        string gongnv = PlayerPrefs.GetString("翻牌子宫女");
        PlayerPrefs.SetString("tishiwenzi", "<color=#FF00FF>" + gongnv + "：......仙君且回吧，奴家想自己静一静~</color>");
        chuqiUI.SetActive(false);
    }

    public void automsgtalk() {
    }

    public void automsg() {
    }
    /// <summary>
    /// Loads the Resources path UI/xiuxian/dongfu/meinv plus the id, for example meinv3 for id 3,
    /// as a Sprite and sets it as overrideSprite on ob's Image component.
    /// </summary>
    public void loadImage(GameObject ob, int id) {
        ob.GetComponent<Image>().overrideSprite = Resources
                    .Load("UI/xiuxian/dongfu/meinv" + id, typeof(Sprite)) as Sprite;
    }

    // Update is called once per frame
    void Update() {
        // Re-reads 好感度 and xingzhi every frame, so changes made by the actions or by xingzhicheck
        // appear without calling show.
        string gongnv = PlayerPrefs.GetString("翻牌子宫女");
        string hgdName = "好感度" + "/" + gongnv;
        int hgd = me.GetInt(hgdName);
        好感度文字.text = "(好感度" + hgd + ")";

        int xingzhi = me.GetInt("xingzhi");
        xingzhitx.text = "(兴致:" + xingzhi + ")";
    }
}
