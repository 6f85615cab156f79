/*
 * The newbie guide. Screens report the step they finish through chufa (1 sect, 2 chapter end,
 * 3 character, 4 alchemy, 5 martial soul, 6 cave); the highest step reached is kept under
 * "yindao", and only the hint of the step that follows is shown: 提示[0] before step 1, 提示[n]
 * after step n, none once every hint is done.
 */
using UnityEngine;

public class yindao : MonoBehaviour {

	public GameObject[] 提示;

	void Start () {
		show();
	}

	public void chufa(int step){
		if (step > me.GetInt("yindao")) {
			me.SetInt("yindao", step);
		}
		show();
	}

	public void show(){
		int step = me.GetInt("yindao");
		for (int i = 0; i < 提示.Length; i++) {
			提示[i].SetActive(i == step);
		}
	}
}
