/*
 * Every frame it turns PlayerPrefs neili over maxneili into a percentage and eases num toward that
 * value. The image is filled at num / 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class 进度条 : MonoBehaviour {

    //读取当前内力/最大内力，就可以得到进度条的数值，然后渐变完成
    public float num;
    void Start()
    {
        //根据num值来显示几分之几
        GetComponent<Image>().fillAmount = num * 0.01f;
    }
    public float temp;
    // Update is called once per frame
    void Update()
    {
        float neili = PlayerPrefs.GetInt("neili");
        float maxneili = PlayerPrefs.GetInt("maxneili");
        // A value above the maximum has the maximum subtracted once, so 150 of 100 shows as 50
        // percent.
        if (neili > maxneili)
        {
            neili = neili-maxneili;
        }
        temp = neili * 100f / maxneili;

        // Within one point of the target, or above it, num snaps to the target, so decreases are
        // immediate. Otherwise num rises by 10 points per second.
        if (num + 1 > temp)
        {
            num = temp;
        }
        else
        {
            num = num + Time.deltaTime * 10;
        }
        GetComponent<Image>().fillAmount = num * 0.01f;
    }
}
