/*
 * Hides its panel by deactivating the object it is attached to.
 */
using UnityEngine;
using UnityEngine.UI;
public class login : MonoBehaviour {

    public void closeUI() {
        this.gameObject.SetActive(false);
    }
}
