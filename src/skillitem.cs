/*
 * One row in a skill list. show tints the name by pinzhi and records the name and level. A click
 * passes them to the skillmsg on 技能信息框, and study checks limits before handing learning to
 * skillmsg.study.
 */
using UnityEngine;
using UnityEngine.UI;
public class skillitem : MonoBehaviour {

    public Text skillDes;
    public Text skillDes2;
    public string myname;
    public int skillLevel;
    public int pinzhi;
	public void show(string name, int Num)
    {
        Debug.LogError(name + "  pinzhi ==" + pinzhi);
        // Pinzhi 1 or below is white, 5 or above shares one colour, and 2 to 4 each have their
        // own.
        if (pinzhi <= 1)
        {
            skillDes.text  = "<color=#FFFFFF>" + name + "</color>";
        }
        if (pinzhi == 2)
        {
            skillDes.text = "<color=#6adc5e>" + name +"</color>";
        }
        if (pinzhi == 3)
        {
            skillDes.text = "<color=#48b8e7>" + name + "</color>";
        }
        if (pinzhi == 4)
        {
            skillDes.text = "<color=#f04bfb>" + name + "</color>";
        }
        if (pinzhi >= 5)
        {
            skillDes.text = "<color=#f1e800>" + name + "</color>";
        }
        skillDes2.text = Num + "";
        myname = name;
        skillLevel = Num;
    }
	public void OnClick()
    {
        GameObject msgOB = GameObject.Find("技能信息框");
        msgOB.GetComponent<skillmsg>().show(myname, skillLevel);
    }
    public void study(int num)
    {
        // OnClick runs first so the info box holds this skill's name before its study(num) uses
        // it.
        OnClick();

        int skillLv = PlayerPrefs.GetInt(myname);
        float lvl = Mathf.Pow(skillLv, 0.5f);
        int lvlnum = (int)lvl;

        // Current level is floor(sqrt(stored points)), capped by this row's skillLevel: 16 points
        // gives level 4, refused when skillLevel is 4.
        if (lvlnum >= skillLevel)
        {
            PlayerPrefs.SetString("tishiwenzi2", "该技能你已经不输给师父!");
            return;
        }

        // Float exp need is level³/10, so level 4 needs 6.4 exp.
        float exp = Mathf.Pow(lvlnum,3)/10;

        if (exp > me.GetInt("exp"))
        {
            PlayerPrefs.SetString("tishiwenzi2", "你的经验太低，无法继续学习"+myname+"!");
            return;
        }




        GameObject msgOB = GameObject.Find("技能信息框");
        msgOB.GetComponent<skillmsg>().study(num);
        Debug.LogError("你的该技能增加了"+num+"点");
    }
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}
}
