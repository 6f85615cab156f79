using UnityEngine;
using UnityEngine.UI;

public class xingdongli : MonoBehaviour
{
    public Text xingdongliTx;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        xingdongliTx.text = "行动力:" + me.GetInt("行动力");

    }
}
