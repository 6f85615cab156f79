/*
 * Data row for one job: name, description, rewards, cooldown seconds and required experience.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class jobdic : MonoBehaviour {
    public int id;
    public string jobname;
    public string des;
    public int exp;
    public int qianneng;
    public int costtime;
    public int needexp;
    
}
