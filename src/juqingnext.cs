using UnityEngine;
using UnityEngine.UI;
public class juqingnext : MonoBehaviour {
    public Text tx;
    public GameObject 主线OB;
    public void settxt() {
        string txt = 主线OB.GetComponent<zhuxian>().zhuxiandes();
        tx.text = txt;
    }
    public void Reset() {
        this.settxt();
    }
    // Use this for initialization
    void Start () {
        this.settxt();
	}

    // Update is called once per frame
    void Update () {
		
	}
}
