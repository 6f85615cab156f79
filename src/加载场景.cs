/*
 * Drives a fill image from the progress of Login's async field. The fill restarts at 0.1 on
 * enable, and yibuover is called on every frame once progress reaches 0.88.
 */
using UnityEngine;
using UnityEngine.UI;

public class 加载场景 : MonoBehaviour
{

    public GameObject loginui;
    private float num = 20;

    void Start()
    {
        //根据num值来显示几分之几
        GetComponent<Image>().fillAmount = num * 0.01f;
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so on first activation Start's 0.2 fill replaces this 0.1
        // until Update overwrites both.
        num = 0;
        GetComponent<Image>().fillAmount = 0.1f;
    }

    // Update is called once per frame
    void Update()
    {
        float progress = loginui.GetComponent<Login>().async.progress;
        Debug.LogError("progress=="+progress);
        GetComponent<Image>().fillAmount = progress;
        if (progress >= 0.88f)
        {
            loginui.GetComponent<Login>().yibuover();
        }
    }
}
