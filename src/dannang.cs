/*
 * Keeps the pill-bag slots in step with the values me.GetInt returns for eighteen pill names,
 * redrawing on Start, on each re-enable, and whenever the furnace or a used pill calls show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class dannang : MonoBehaviour {
	public GameObject vertical;
	public List<GameObject> danList;

	List<String> danyaoList = new List<String>{"潜能丹[下品]","潜能丹[中品]","潜能丹[上品]",
		"经验丹[下品]","经验丹[中品]","经验丹[上品]",
		"固元丹[下品]","固元丹[中品]","固元丹[上品]",
		"百草丹[下品]","百草丹[中品]","百草丹[上品]",
			"气血丹[下品]","气血丹[中品]","气血丹[上品]",
			"内力丹[下品]","内力丹[中品]","内力丹[上品]"
		};


	public void show()
	{
		Debug.LogError("dannang show "+UnityEngine.Random.Range(1,9999));
		for(int c=0;c<danList.Count;c++)
		{
			danList[c].SetActive(false);
		}
		Debug.LogError("danyaoList.Count=="+danyaoList.Count);
		// Slot i shows pill i, so danList needs at least 18 entries; any slots past the eighteenth
		// stay hidden by the loop above. A label reads like "潜能丹[下品]  3".
		for(int i=0;i<danyaoList.Count;i++)
		{
			danList[i].SetActive(true);

			GameObject ob=danList[i];
			string danname=danyaoList[i];
			int numInt=me.GetInt(danname);
			Debug.LogError(danname+" num is "+numInt);
			// The slot keeps the pill name so its use method knows which pill to consume.
			ob.GetComponent<danyaoPrefab>().danName=danname;
			string str=danname+"  "+numInt;
			ob.GetComponent<danyaoPrefab>().show(str);
			Debug.LogError(str);
		}
	}

	public void open()
	{
		this.gameObject.SetActive(true);
	}

	public void close()
	{
		this.gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start () {
		show();
	}
	void OnEnable()
	{
		show();
	}

	// Update is called once per frame
	void Update () {
		
	}
}
