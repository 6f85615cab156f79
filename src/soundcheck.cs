/*
 * Calls check on the SoundManager of the object named "Sound" from Start, OnEnable and OnDisable;
 * on first activation OnEnable runs before Start, so check runs twice then.
 */
using UnityEngine;

public class soundcheck : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {

        GameObject Sound = GameObject.Find("Sound");
        Sound.GetComponent<SoundManager>().check();
    }
    void OnEnable()
    {

        GameObject Sound = GameObject.Find("Sound");
        Sound.GetComponent<SoundManager>().check();
    }
    void OnDisable()
    {

        GameObject Sound = GameObject.Find("Sound");
        Sound.GetComponent<SoundManager>().check();
    }

	// Update is called once per frame
	void Update () 
    {
	
	}
}
