using UnityEngine;

public class pinfeidic : MonoBehaviour {

	public int id;
	public string name;
	public string gongdian;
	public string gongdiandes;
	public int exp;
	public int pot;
	public int par;
	public int maxneili;
	public int maxhp;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
