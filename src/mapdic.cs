/*
 * Data holder pairing a numeric id with a list of map strings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class mapdic : MonoBehaviour {
    public int id;
    public List<string> mapList = new List<string>();
}
