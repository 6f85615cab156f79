using System;
using UnityEngine;

public class duihuanmadic : MonoBehaviour {
	public int id;
	public String des;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
