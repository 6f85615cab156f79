/*
 * Mirrors stone counts, neili, hp and lingqi from PlayerPrefs into texts every frame and labels
 * the meditate button by the autodazuo flag. openUI and closeUI show and hide the panel through
 * UIFadeTest.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class shuxingUI : MonoBehaviour
{

    public Text neiliTx;
    public Text qixueTx;
    public Text lingqiTx;
    public Text 下品灵石;
    public Text 中品灵石;
    public Text 上品灵石; 
    public Text dazuotxt;
    public void openUI()
    {

        // Opening the panel always switches auto meditation off.
        me.SetInt("autodazuo",0);
        GetComponent<UIFadeTest>().UIShow();
    }

    public void closeUI()
    {

        // Closing calls chufa(3) on the yindao object and clears the 信息滚动框 box, both found by
        // name, before fading out.
        GameObject.Find("yindao").GetComponent<yindao>().chufa(3);
        GameObject.Find("信息滚动框").GetComponent<productsliderm>().clearAll();
        GetComponent<UIFadeTest>().UIHide();
    }
    // Use this for initialization
    void Start()
    {
       

        
    }

    // Update is called once per frame
    void Update()
    {
        下品灵石.text = "下品灵石:" + PlayerPrefs.GetInt("下品灵石")+"块";
        中品灵石.text = "中品灵石:" + PlayerPrefs.GetInt("中品灵石") + "块";
        上品灵石.text = "上品灵石:" + PlayerPrefs.GetInt("上品灵石") + "块";


        neiliTx.text = "内力:" + PlayerPrefs.GetInt("neili") +"/"+ PlayerPrefs.GetInt("maxneili");
        // Shows stored maxhp, not the maxneili-adjusted value from shuxing.getmaxhp.
        qixueTx.text = "气血:" + PlayerPrefs.GetInt("hp") +"/"+ PlayerPrefs.GetInt("maxhp");
        lingqiTx.text = "灵气:" + PlayerPrefs.GetInt("lingqi");
        
        if (me.GetInt("autodazuo") == 0)
        {
            dazuotxt.text = "打\n坐";
        }
        else
        {
            dazuotxt.text = "取\n消";
        }
        

    }
}
