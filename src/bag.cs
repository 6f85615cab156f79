/*
 * On the object "背包": holds the gear detail panel (the one with equipshow) that a bag item opens.
 */
using UnityEngine;

public class bag : MonoBehaviour {
	public GameObject equipshow;
}
