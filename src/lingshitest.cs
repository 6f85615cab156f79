using UnityEngine;
using UnityEngine.UI;
public class lingshitest : MonoBehaviour {

    public GameObject go;
	// Use this for initialization
	void Start () {
		
	}
    public void onclick() {
        me.SetInt("下品灵石", 1);
        me.SetInt("中品灵石", 1);
        me.SetInt("上品灵石", 1);
    }
	// Update is called once per frame
	void Update () {
		
	}
}
