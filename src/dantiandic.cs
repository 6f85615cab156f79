/*
 * Holds one id, name, description and neili value per component, with no behaviour.
 */
using UnityEngine;

public class dantiandic : MonoBehaviour {
	public int id;
	public string name;
	public string des;
	public int neili;
}
