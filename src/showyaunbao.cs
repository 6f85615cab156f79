/*
 * Shows the 元宝 value after two spaces. PlayerPrefs mailei is set to 1 once the text reaches 8
 * characters (a six-digit value) and exp exceeds 5000.
 */
using UnityEngine;
using UnityEngine.UI;

public class showyaunbao : MonoBehaviour {

    public Text tx;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        tx.text = "  " + me.GetInt("元宝");

        if (tx.text.Length >= 8 && me.GetInt("exp")>5000)
        {
            PlayerPrefs.SetInt("mailei", 1);

        }

    }
}
