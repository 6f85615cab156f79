using UnityEngine;

public class gongdiannpcshow : MonoBehaviour {
    public string npcname;
    public string npcdes;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
