using UnityEngine;
using UnityEngine.UI;
public class itemprefabShow : MonoBehaviour {
    public Text tx;
    public void setTx(string arg) {
        tx.text = arg;
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
