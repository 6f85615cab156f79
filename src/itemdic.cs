/*
 * Data holder for one item's description, type, color tier and combat stats; item and itemmsg read
 * itemname and des from it.
 */
using UnityEngine;
public class itemdic : MonoBehaviour {
    public int id;
    public string itemname;
    public string des;
    public int levelper;
    public int stageper;
    public int type;
    public int color;
    public int atk;
    public int def;
    public int baojilv;
    public int baojidamage;
    public int shanbi;
    public int didang;
}
