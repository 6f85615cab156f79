/*
 * Keeps one monster child visible at a time: it collects the object's children into `monsterlist`,
 * snaps them to the local origin, and `getmonster` hides them all before showing the one at the
 * given index.
 */
using UnityEngine;
using System.Collections.Generic;


public class selectmonster : MonoBehaviour {

	public List<GameObject> monsterlist = new List<GameObject> ();
	

	void Start () {
		 
		if (monsterlist.Count == 0) {
			foreach(Transform child in transform)
			{
				monsterlist.Add(child.gameObject);
				child.transform.localPosition=new Vector2(0,0);

			}
			
		}
	}
	void OnEnable(){

	
	}
	public void allfalse(){
		for (int i = 0; i < monsterlist.Count; i++) {
			monsterlist[i].SetActive(false);
		}
		
	}
	/// <summary>
	/// Fills the list itself if it is still empty, because it may be called before `Start`; `index`
	/// must be below the child count.
	/// </summary>
	public void getmonster(int index){
		
		if (monsterlist.Count == 0) {
			int j=0;
			foreach(Transform child in transform)
			{
				monsterlist.Add(child.gameObject);
				Debug.LogError(j+".."+child.name);
				j++;
				child.transform.localPosition=new Vector2(0,0);
			}
			
		}
		for (int i = 0; i < monsterlist.Count; i++) {
			monsterlist[i].SetActive(false);

		}

		monsterlist [index].SetActive (true);
	}

	void Update () {

	}

}
