/*
 * Polls tishiwenzi2 every frame and, when it holds text, shows it in a fresh 弹出文字 instance under
 * this object.
 */
using UnityEngine;

public class tanchu : MonoBehaviour {

    public GameObject 弹出文字;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (PlayerPrefs.GetString("tishiwenzi2").Length > 0)
        {
            string resultTxt = PlayerPrefs.GetString("tishiwenzi2");
            // The key is deleted before spawning so each message pops up once; if it is written
            // twice in one frame, only the last text is shown.
            PlayerPrefs.DeleteKey("tishiwenzi2");
            GameObject h = Instantiate(弹出文字);
            h.transform.SetParent(transform);
            h.transform.localPosition = new Vector2(0, 0);
            h.transform.localScale = new Vector2(1, 1);
            h.GetComponent<弹出提示>().settxt(resultTxt);
        }
    }
}
