/*
 * Opens and closes the panel it sits on: UIShow switches the panel on, UIHide switches it off.
 */
using UnityEngine;

public class UIFadeTest : MonoBehaviour {

	public void UIShow(){
		this.gameObject.SetActive(true);
	}

	public void UIHide(){
		this.gameObject.SetActive(false);
	}
}
