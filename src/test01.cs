using UnityEngine;
using UnityEngine.UI;

public class test01 : MonoBehaviour
{
    float num;
    // Use this for initialization
    void Start()
    {
        
        GetComponent<Image>().fillAmount = num * 0.01f;
    }
    void OnEnable()
    {
        num = 0;
        GetComponent<Image>().fillAmount = num * 0.01f;

    }
    // Update is called once per frame
    void Update()
    {
        num = num + Time.deltaTime * 20f;
        GetComponent<Image>().fillAmount = num * 0.01f;
    }
}
