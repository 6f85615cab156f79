/*
 * Each click swaps the "zhandou" integers of the two NPC Animators, so the left and right sides
 * always get opposite values.
 */
using UnityEngine;

public class testanimation : MonoBehaviour {
    public GameObject leftnpc;
    public GameObject rightnpc;
    int dongzuonum = 0;
    int dongzuonum2 = 0;
    public void onclick()
    {
        // The first click, from 0, gives left 1 and right 2; the next gives 2 and 1, and they keep
        // alternating.
        if (dongzuonum == 0 || dongzuonum == 2)
        {
            dongzuonum = 1;
            dongzuonum2 = 2;
        }
        else {
            dongzuonum = 2;
            dongzuonum2 = 1;
        }
        Debug.LogError("dongzuonum=="+ dongzuonum);
        leftnpc.GetComponent<Animator>().SetInteger("zhandou", dongzuonum);
        rightnpc.GetComponent<Animator>().SetInteger("zhandou", dongzuonum2);
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
