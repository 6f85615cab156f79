using UnityEngine;
using System.Collections.Generic;

public class teskill : MonoBehaviour {

    public void onClick()
    {
        PlayerPrefs.DeleteAll();
    }

    public Dictionary<int, skilldic> skill_dic = new Dictionary<int, skilldic>();
    // Use this for initialization
    void Start () {
        GameObject Save = GameObject.Find("Save");
        skill_dic = Save.GetComponent<InitXml>().get_skill_dic();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
