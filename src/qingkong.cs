using UnityEngine;

public class qingkong : MonoBehaviour {

	public void onclick(){

		PlayerPrefs.DeleteAll ();

	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
