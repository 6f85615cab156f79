/*
 * Plain data holder for one record: id, guanqia, npcname, des, type, two talk strings, done and
 * guanqiatype, with no methods.
 */
using UnityEngine;

public class guanqiadic : MonoBehaviour {
    public int id;
    public int guanqia;
    public string npcname;
    public string des;
    public string type;
    public string talk1;
    public string talk2;
    public int done;
    public int guanqiatype;
}
