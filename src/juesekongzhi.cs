/*
 * Picks one of three character models at random each time the object is enabled, and plays their
 * child animators until overfight freezes them.
 */
using UnityEngine;
using UnityEngine.UI;
public class juesekongzhi : MonoBehaviour {
    public GameObject nan;
    public GameObject nv;
    public GameObject guai;
    public GameObject chuchangob;
    public int type;
    // Use this for initialization
    void Start () {
		
	}
    void OnEnable() {
        show();
    }
    public void show() {
        nan.SetActive(false);
        nv.SetActive(false);
        guai.SetActive(false);
        // Integer Random.Range excludes 3, so nan, nv and guai each have one chance in three.
        int num = Random.Range(0, 3);
        if (num == 0) {
            chuchangob = nan;
        }else if (num == 1) {
            chuchangob = nv;
        }else if (num == 2) {
            chuchangob = guai;
        }
        foreach (Transform tr in chuchangob.transform) {
            tr.gameObject.GetComponent<Animator>().enabled = true;
        }
        chuchangob.SetActive(true);
    }
    public void overfight() {
        // This uses the model chosen by the last show, so show must have run first, and every
        // direct child must carry an Animator.
        foreach(Transform tr in chuchangob.transform) {
            tr.gameObject.GetComponent<Animator>().enabled = false;
        }
    }
    // Update is called once per frame
    void Update () {
		
	}
}
