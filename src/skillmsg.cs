/*
 * Skill detail box. show records skillName, which study then uses. study checks the realm tier and
 * the qianneng cost, calls improveSkill on the shuxing of 人物属性 and deducts the cost. GiveColor
 * turns colour codes into rich-text tags.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using UnityEngine.UI;
public class skillmsg : MonoBehaviour {
    public Text msgTx;
    public string skillName;
    public void show(string name,int num)
    {
        msgTx.text = name + "(" + num + ")";
        transform.localScale = new Vector2(1, 1);
        skillName = name;
    }

    public void study(int num)
    {
        Dictionary<int, dantiandic> dantian_dic = new Dictionary<int, dantiandic>();

        Debug.LogError("study ...技能信息框" + Random.Range(1, 8988));
        GameObject Save = GameObject.Find("Save");
        dantian_dic = Save.GetComponent<InitXml>().get_dantian_dic();
        int mydantianID = 0;
        // Unlike querydantian, this breaks at the first unmet threshold, so the id is the last
        // tier in the unbroken run from key 1; it stays 0 if tier 1 is not met.
        for (int i = 1; i <= dantian_dic.Count; i++)
        {
            if (dantian_dic[i].neili <= PlayerPrefs.GetInt("maxneili"))
            {
                mydantianID = dantian_dic[i].id;
            }
            else
            {
                break;
            }
        }

        Dictionary<int, skilldic> skill_dic = Save.GetComponent<InitXml>().get_skill_dic();
        int mydantian = 0;
        Debug.LogError("skill_dic.Count==" + skill_dic.Count);
        // Linear search by name; with no match, mydantian stays 0 and no tier is required.
        for (int i = 1; i <= skill_dic.Count; i++)
        {
            Debug.LogError("i==" + i);
            Debug.LogError("skillName====" + skillName);
            string s = skill_dic[i].name;

            if (skillName == s)
            {
                mydantian = skill_dic[i].dantian;
                Debug.LogError("skillName==" + skillName);
                break;
            }

        }
        Debug.LogError("武功所需丹田ID==" + mydantian + "mydantianID==" + mydantianID);
        if (mydantian > mydantianID)
        {
            // The required dantian value is used as a key into the tier table, so it must match an
            // existing tier id.
            string dantianname = dantian_dic[mydantian].name;
            PlayerPrefs.SetString("tishiwenzi2", "境界需要到达" + dantianname + "才能学习!");
            Debug.LogError("武功所需丹田ID = " + mydantian + "mydantianID" + mydantianID);
            return;
        }
        int qiannengNum = 0;
        int skillLv = PlayerPrefs.GetInt(skillName);
        float lvl = Mathf.Pow(skillLv, 0.5f);
        int lvlnum = (int)lvl;
        // Cost per point is (level+1)² with level = floor(sqrt(points)): 10 points means level 3,
        // 16 each, so num 5 needs 80 qianneng.
        qiannengNum = (lvlnum + 1) * (lvlnum + 1);

        if (PlayerPrefs.GetInt("qianneng") < qiannengNum * num)
        {
            Debug.LogError("<color=#bb6007>你的潜能不足，无法学习!</color>");
            PlayerPrefs.SetString("tishiwenzi2", "<color=#bb6007>你的潜能不足，无法学习!</color>");
            return;
        }


        Debug.LogError("<color=#2f832d>你学习了" + num + "次" + skillName+"</color>");
        // improveSkill runs before the deduction, and the deduction rereads qianneng from
        // PlayerPrefs.
        GameObject.Find("人物属性").GetComponent<shuxing>().improveSkill(skillName, num);
        me.SetInt("qianneng", PlayerPrefs.GetInt("qianneng") - qiannengNum * num);
    }

    public string GiveColor(string msg)
    {
        string RED = "<color=#bb6007>";
        string GRN = "<color=#006400>";
        string YEL = "<color=#bb6007>";
        string BLU = "<color=#0000FF>";
        string MAG = "<color=#2881ef>";
        string CYN = "<color=#2881ef>";
        string WHT = "<color=#FFFFFF>";


        string HIR = "<color=#bb6007>";
        string HIG = "<color=#2f832d>";
        string HIY = "<color=#bb6007>";
        string HIB = "<color=#0000FF>";
        string HIM = "<color=#FF00FF>";
        string HIC = "<color=#2881ef>";
        string HIW = "<color=#FFFFFF>";

        string NOR = "</color>";



        // Plain case-sensitive substring replacement: any occurrence of a code such as "RED"
        // inside ordinary words is also replaced. "HIRhitNOR" becomes the orange tag, "hit", a
        // closing tag, and then the whole result is wrapped in green.
        msg = msg.Replace("HIR", HIR);
        msg = msg.Replace("HIG", HIG);
        msg = msg.Replace("HIY", HIY);
        msg = msg.Replace("HIB", HIB);
        msg = msg.Replace("HIM", HIM);
        msg = msg.Replace("HIC", HIC);
        msg = msg.Replace("HIW", HIW);

        msg = msg.Replace("RED", RED);
        msg = msg.Replace("GRN", GRN);
        msg = msg.Replace("YEL", YEL);
        msg = msg.Replace("BLU", BLU);
        msg = msg.Replace("MAG", MAG);
        msg = msg.Replace("CYN", CYN);
        msg = msg.Replace("WHT", WHT);

        msg = msg.Replace("NOR", NOR);

        msg = GRN + msg + NOR;

        return msg;
    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
