/*
 * Holds the name label and a detail panel for the NPC used by gongdian: gongdian.show calls
 * setName to fill tx, and OnClick and closeUI fade showme in and out through UIFadeTest.
 */
using UnityEngine;
using UnityEngine.UI;

public class gongdiannpc : MonoBehaviour {
    public Text tx;
    public GameObject showme;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void setName(string arg) {
        tx.text = arg;
    }

    public void OnClick() {
        showme.GetComponent<UIFadeTest>().UIShow();
    }

    public void closeme() {
        gameObject.SetActive(false);
    }
    public void closeUI() {
        showme.GetComponent<UIFadeTest>().UIHide();
    }
}
