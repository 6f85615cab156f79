/*
 * Reveals the screen by shrinking this object's Image fill from full and shows 继续按钮 once the fill
 * drops below 0.1; both are reset on Start and each OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;

public class heimumask : MonoBehaviour {

    private float num = 1;
    public GameObject 继续按钮;
    void Start()
    {
        num = 1;
        this.GetComponent<Image>().fillAmount = 1f;
        继续按钮.SetActive(false);
    }
    void OnEnable()
    {
        num = 1;
        this.GetComponent<Image>().fillAmount = 1f;
        继续按钮.SetActive(false);
    }
    void Update()
    {
        // fill = 1 - num × 0.003 with num rising 20 per second from 1, so it crosses 0.1 when num
        // passes 300, about 15 seconds.
        num += Time.deltaTime * 20;
        this.GetComponent<Image>().fillAmount = 1f-( num * 0.003f);
        // Once the fill is below 0.1 the button is set active again every frame; nothing hides it
        // until the next OnEnable.
        if (this.GetComponent<Image>().fillAmount < 0.1)
        {
            继续按钮.SetActive(true);

        }
    }
}
