/*
 * Typewriter story player. bofang reveals a line one character every 0.05 seconds; two seconds
 * after it finishes, check pops the next queued line from juqingList and plays it, until the queue
 * is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class juqing : MonoBehaviour {
    public List<string> juqingList = new List<string>();

    public GameObject SaveOb;
    public Text tishiwenzi;
    private string word;
    private float letterPause = 0.05f;
    private string text = "你打开香炉，只见一个圆溜溜的小药丸，呈红色，一股丹丹的丹香缓缓飘来";
    // Use this for initialization
    void Start () {
        bofang(text);
    }
    public void insertJuqing(string msg) {
        juqingList.Add(msg);
    }
    public IEnumerator check() {
        yield return new WaitForSeconds(2f);
        string tempstr = string.Empty;
        if (juqingList.Count >= 1) {
            tempstr = juqingList[0];
            // Lines are taken first in, first out.
            juqingList.RemoveAt(0);
            bofang(tempstr);
        } else {
            text = string.Empty;
        }
    }
    public void bofang(string tempstr) {
        this.gameObject.SetActive(true);
        word = tempstr;
        text = string.Empty;
        StartCoroutine(TypeText());
    }
    IEnumerator TypeText() {
        foreach (char letter in word.ToCharArray()) {
            text += letter;
            tishiwenzi.text = text;
            yield return new WaitForSeconds(letterPause);
            // The follow-up check starts from inside the loop after the last character. An empty
            // line never enters the loop, so playback stops there.
            if (text.Length == word.Length) {
                StartCoroutine(check());
            }
        }
    }
}
