/*
 * Runs a black-screen countdown on this object's Image: the fill drains from full and the continue
 * button appears once it is low. close hides 屏幕GO and, when a chapter has ended in the 江湖 scene
 * outside 洞府, opens the chapter reward panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class heimu : MonoBehaviour
{

	/// <summary>
	/// Countdown value: fill is num/100, it starts at 100 and is reset on Start and each OnEnable.
	/// </summary>
	private float num = 100;
    public GameObject 屏幕GO;

    public GameObject btn;

    public Text showTx;
	void Start () {
		num = 100;
		this.GetComponent<Image>().fillAmount=1f;
        Debug.LogError("Start ... start");
        btn.SetActive(false);
        string msg = string.Empty;
	}
    public GameObject 关卡奖励界面;
	void OnEnable (){
		num = 100;
		this.GetComponent<Image>().fillAmount=1f;
        Debug.LogError("OnEnable ... start");
        btn.SetActive(false);
        Debug.LogError("按钮隐藏结束");
        string msg = string.Empty;
	}

    public void close()
    {
        
        屏幕GO.SetActive(false);
        // The reward panel opens only when 关卡结束 is positive, no object named 洞府 exists and one
        // named 江湖 does.
        if (PlayerPrefs.GetInt("关卡结束") > 0 && GameObject.Find("洞府") == null&& GameObject.Find("江湖")!=null)
        {
            //通关了，出现通关奖励
            关卡奖励界面.gameObject.SetActive(true);
        }
    }

    public void noguanqiajiangli()
    {
        关卡奖励界面.gameObject.SetActive(false);
    }
	void Update()
	{
		//帧率发生变化的时候，这个需要适当地调节
		num -= Time.deltaTime*6;
		// num falls by 6 per second, so fill reaches 0.2 and the button shows after about (100 -
		// 20) / 6 ≈ 13.3 seconds.
		this.GetComponent<Image> ().fillAmount = num*0.01f;
		if (num <= 20) {
            btn.SetActive(true);

		}
	}
	public void show(string arg)
	{
        showTx.text = arg;
	}
	/// <summary>
	/// Returns fixed verse text for arg 1 and an empty string for any other value.
	/// </summary>
	public string msgtx(int arg)
	{
		string msg = string.Empty;
		if (arg == 1) {
			msg+="\n\n\n";
			msg+=	"手持金丹一颗\n\n脚下祥云朵朵\n\n待到修真显圣\n\n踏破上古江河\n\n-墨云上神";
		}
		return msg;
	}
}
