/*
 * A leaderboard panel. Start calls show, which adds four banners to grid, each with a name "名字"
 * followed by a random number and a random score, and appends them to userBannerList. Random.Range
 * with integers excludes its maximum, so both values fall between 1 and 98.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using System.Collections.Generic;
public class paihangbang : MonoBehaviour {

	public Text tx1;
	public Text tx2;
	public GameObject userBanner;
	public List<GameObject> userBannerList;
	public GameObject grid;
	public void show(){
		createBanners ();
		Debug.LogError ("排行榜信息开始显示");
	}

	public void createBanners(){

		// Each call adds four more banners and keeps the earlier ones.
		for (int i = 0; i < 4; i++) {
			GameObject obj = Instantiate(userBanner); 
			obj.transform.SetParent(grid.transform);
			obj.GetComponent<userbanner> ().show ("名字" + Random.Range (1, 99), Random.Range (1, 99));
			userBannerList.Add (obj);
		}
	}

	public void mypaihang(){
		Debug.LogError ("我当前的排名位置是");
	}

	// Use this for initialization
	void Start () {
		show ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
