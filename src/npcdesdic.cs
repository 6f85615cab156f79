/*
 * Holds one NPC record as public fields; npcshow and npcskill find a record by its name in
 * InitXml's table and read these values to fill panels.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;
public class npcdesdic : MonoBehaviour
{

	public int id;
	public string name;
	public string des;
	public string skill;
	public string skillequip;
	/// <summary>
	/// Shown as the label of the single action button when dongzuodes is longer than one character.
	/// </summary>
	public string dongzuo;//可以进行的交互动作
	public string dongzuodes;//与动作相关的描述
	/// <summary>
	/// Any value above 0 makes npcshow.show set 关卡结束 to 1 through me.
	/// </summary>
	public int if_end;//关卡内的最后一个NPC
	public int age;
	public int rongmao;
	/// <summary>
	/// npcshow.rongmao uses the male list only for 1; any other value selects the female list.
	/// </summary>
	public int sex;//1男2女
	public string prenpc;//前置NPC
	public int qingjiao;//是否能请教
	public int hp;
	public int atk;
	public int xulieid;
}
