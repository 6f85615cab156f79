/*
 * Job panel that keeps at most one idle job selected, shows the player's exp, coin and qianneng
 * every frame, and fades itself in or out through UIFadeTest.
 */
using UnityEngine;
using UnityEngine.UI;
public class job : MonoBehaviour {
    public GameObject guajiItem;
    public GameObject shuxing;
    public Text exptx;
    public Text cointx;
    public Text qiangnengtx;
    public GameObject quitui;
    // Use this for initialization
    void Start () {
        shuxing = GameObject.Find("人物属性");
    }

    public void setguajiItem(GameObject item) {
        // The previously selected item's button is switched back to 放置 before it is replaced, so
        // only the current one reads 挂机中.
        if (guajiItem != null) {
            guajiItem.GetComponent<jobmsg>().changeTxt2();
        }
        this.guajiItem = item;
    }
    // Update is called once per frame
    void Update () {
       
        exptx.text = "经验:" + shuxing.GetComponent<shuxing>().getexp();
        cointx.text = "铜钱:" +shuxing.GetComponent<shuxing>().getcoin();
        qiangnengtx.text = "潜能:" + shuxing.GetComponent<shuxing>().getqianneng();
    }

    public void close() {
        // Closing also empties the scrolling message box.
        GameObject.Find("信息滚动框").GetComponent<productsliderm>().clearAll();
        closequitui();
    }

    public void open() {
        quitui.SetActive(false);
        GetComponent<UIFadeTest>().UIShow();
    }

    public void closequitui() {
        GetComponent<UIFadeTest>().UIHide();
    }

    public void IFclosequitui() {
        quitui.SetActive(true);
    }

}
