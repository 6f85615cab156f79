using UnityEngine;
using UnityEngine.UI;
public class lingcaoshuliang : MonoBehaviour {
    public Text 灵草数量显示;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        灵草数量显示.text = "灵草数量:" + PlayerPrefs.GetInt("灵草");
    }
}
