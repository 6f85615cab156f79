/*
 * Data fields for one skill entry; skillmsg.study finds an entry by name and compares its dantian
 * with the player's tier id.
 */
using UnityEngine;

public class skilldic : MonoBehaviour
{
    public int id;
    public int parry;
    public int force;
    public int dodge;
    public int damage;
    public int lvl;
    public string action;
    public string skill_name;
    public string name;
    public string damage_type;
    public int stage;
    public string pinji;

    public int dantian;

}
