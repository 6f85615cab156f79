/*
 * Plain data holder with public fields id, name, des and five int amounts, guanqia_exp through
 * guanqia_shouhe, and no behavior.
 */
using UnityEngine;

public class guanqiaawarddic : MonoBehaviour {
    public int id;
    public string name;
    public string des;
    public int guanqia_exp;
    public int guanqia_pot;
    public int guanqia_lingshi;
    public int guanqia_coin;
    public int guanqia_shouhe;
}
