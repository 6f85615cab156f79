/*
 * Hides the assigned 钻石ui object whenever zuanshiclose is invoked.
 */
using UnityEngine;

public class zuanshi : MonoBehaviour {
    public GameObject 钻石ui;

    public void zuanshiclose()
    {
        钻石ui.SetActive(false);
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
