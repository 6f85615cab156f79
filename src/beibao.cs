/*
 * On the object "背包": holds the item detail panel (the one with itemmsg) that an item shows itself in.
 */
using UnityEngine;

public class beibao : MonoBehaviour {
	public GameObject 物品信息框;
}
