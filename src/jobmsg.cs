/*
 * Single job entry. The key 任务/ plus its name stores an unlock point on the jishi counter, and
 * each collection pushes that point forward by 冷却时间, so cooldowns stack. Work is allowed while the
 * unlock point lies at most 600 ticks ahead, which lets up to ten minutes of backlog queue up.
 * guaji selects the job for idle mode, check and OnClick decide and pay out (jishi.Do calls them
 * each second), and Update shows the count and the wait.
 */
using UnityEngine;
using UnityEngine.UI;
public class jobmsg : MonoBehaviour {
    public int exp = 2;
    public int coin = 5;
    public int qianneng = 8;
    public GameObject shuxing;
    public Text exptx;
    public Text cointx;
    public Text qiangnengtx;
    public Text Name;
    public int 冷却时间;
    public int needexp;
    public int 解锁时间;
    public Text BtnTx;
    void Start () {
        shuxing = GameObject.Find("人物属性");
    }
    public void guaji() {
        if (PlayerPrefs.GetInt("exp") < needexp) {
            PlayerPrefs.SetString("tishiwenzi", "经验达到" + needexp + "才可以进行" + Name.text);
            return;
        }
        Debug.LogError("find gameobject == " + GameObject.Find("任务").name);
        // The job component is expected exactly three parents above this entry.
        this.transform.parent.parent.parent.GetComponent<job>().setguajiItem(this.gameObject);
        changeTxt();
    }
    public void changeTxt() {
        BtnTx.text = "挂机中";
    }
    public void changeTxt2() {
        BtnTx.text = "放置";
    }
    /// <summary>
    /// 此处针对的是挂机过程中会调用此方法
    /// </summary>
    /// <returns></returns>
    public int  check() {

        int timenow = PlayerPrefs.GetInt("jishi");
        解锁时间 = PlayerPrefs.GetInt("任务/" + this.Name.text);//当前任务临界解锁点
        int costtime = 解锁时间 - timenow;
        // Mirrors the time gate in OnClick without changing saved data: 1 means a collection would
        // pass.
        if (costtime > 600) {
            System.TimeSpan hms = new System.TimeSpan(0, 0, costtime);
            string str = ((int)hms.TotalHours) + "时" + hms.Minutes + "分" + hms.Seconds + "秒";
            return 0;
        } else {
            return 1;
        }      
    }
    /// <summary>
    /// 这是点击任务产生收益的
    /// </summary>
    public void OnClick() {
        int timenow = PlayerPrefs.GetInt("jishi");
        解锁时间 = PlayerPrefs.GetInt("任务/" + this.Name.text);//当前任务临界解锁点
        int costtime = 解锁时间 - timenow;
        if (costtime > 600) {
            System.TimeSpan hms = new System.TimeSpan(0, 0, costtime);
            string str = ((int)hms.TotalHours) + "时" + hms.Minutes + "分" + hms.Seconds + "秒";
            PlayerPrefs.SetString("tishiwenzi", "冷却时间还有" + str);
            return;
        } else {
            if (PlayerPrefs.GetInt("exp") < needexp) {
                PlayerPrefs.SetString("tishiwenzi", "经验达到" + needexp + "才可以进行" + Name.text);
                return;
            }
            // Random.Range with ints excludes the upper bound, so each reward gets 0 to 2 extra.
            int expgain = exp + Random.Range(0, 3);
            int coingain = coin + Random.Range(0, 3);
            int qiannenggain = qianneng + Random.Range(0, 3);
            shuxing.GetComponent<shuxing>().addcoin(coingain);
            shuxing.GetComponent<shuxing>().addexp(expgain);
            shuxing.GetComponent<shuxing>().addqianneng(qiannenggain);
            msg.des("<color=#bb6007>你开始做[" + Name.text + "]任务</color>\n <color=#2881ef>获得" + expgain + "经验," + coingain + "铜钱，" + qiannenggain + "潜能</color>");
            //修改cd
            解锁时间 = 解锁时间 + 冷却时间;
            // A lapsed unlock point restarts from now. Example with cooldown 120 at tick 1000 and
            // an unset key: 0+120 is lifted to 1120, then 1240 and so on. The click at 1600 (600
            // ahead) still passes and gives 1720, and the next click is refused.
            if (解锁时间 < (timenow + 冷却时间)) {
                解锁时间 = timenow + 冷却时间;
            }
            Debug.LogError(Name.text + "的解锁时间为" + 解锁时间);
            me.SetInt("任务/" + this.Name.text, 解锁时间);
        }
    }

    // Update is called once per frame
    void Update () {
        int timenow = PlayerPrefs.GetInt("jishi");
        解锁时间 = PlayerPrefs.GetInt("任务/" + this.Name.text);//当前任务临界解锁点
        if (解锁时间 > timenow) {
            // Example: cooldown 120 and an unlock point 120 ticks ahead give (600-120)/120 = 4.
            // The count is floored at 0 once more than 600 is queued.
            int num = ((600-(解锁时间 - timenow))/冷却时间);
            if (num < 0) {
                num = 0;
            }
            exptx.text = "可以做" + num + "次";
            System.TimeSpan hms = new System.TimeSpan(0, 0, 解锁时间 - timenow);
            qiangnengtx.text = ((int)hms.TotalHours) + "时" + hms.Minutes + "分" + hms.Seconds + "秒";
        }else {
            exptx.text = "经验:" + this.exp;
            qiangnengtx.text = "潜能"+this.qianneng;
        }
        
    }
}
