using UnityEngine;
using UnityEngine.UI;
public class userbanner : MonoBehaviour {
    public Text Name;
    public Text Mingci;
    public void show(string myname,int mingci)
    {
        Name.text = myname;
        Mingci.text = "（第" + mingci + "名）";
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
