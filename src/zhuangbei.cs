/*
 * One of the six gear slots of the bag (gridbag.equipList). equipItem is the worn item, an item
 * slot of gridbag.itemlist carrying an itemimage; wear puts an item in the slot, and show writes
 * the worn item's name on tx, or 无 when the slot is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class zhuangbei : MonoBehaviour {

	public GameObject equipItem;
	public Text tx;

	public void wear(GameObject item){
		equipItem = item;
		show();
	}

	public void show(){
		if (equipItem != null) {
			tx.text = equipItem.GetComponent<itemimage>().tx.text;
		} else {
			tx.text = "无";
		}
	}
}
