/*
 * Acts as a tab bar. onclick sets every button in btnlist to the teb1 sprite, then gives the
 * clicked one teb2, so only it looks selected. The order matters because the clicked button is
 * usually in the list too.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class equipbutton : MonoBehaviour {

	public List<GameObject> btnlist=new List<GameObject>();


	// Use this for initialization
	void Start () {
		
	}

	public void onclick(GameObject ob)
	{
		for(int i=0;i<btnlist.Count;i++)
		{
			loadImage1(btnlist[i]);
		}
		loadImage2(ob);
	}

	public void loadImage1(GameObject ob)
	{
		string image="UI/xiuxian/equip/teb1";
		ob.GetComponent<Image>().overrideSprite = Resources.Load(image, typeof(Sprite)) as Sprite;
	}
	public void loadImage2(GameObject ob)
	{
		string image2="UI/xiuxian/equip/teb2";
		ob.GetComponent<Image>().overrideSprite= Resources.Load(image2, typeof(Sprite)) as Sprite;
	}


	// Update is called once per frame
	void Update () {
		
	}
}
