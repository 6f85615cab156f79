/*
 * The shop's confirm panel. shop.调用购买面板 opens it with the chosen goods (购买物品, a shop item
 * with shopitem) and its description on itemDes; sure buys the goods and closes the panel, cancel
 * only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class buysure : MonoBehaviour {

	public GameObject 购买物品;
	public Text itemDes;

	public void sure(){
		购买物品.GetComponent<shopitem>().buy();
		this.gameObject.SetActive(false);
	}

	public void cancel(){
		this.gameObject.SetActive(false);
	}
}
