/*
 * Lists the skills a named NPC can teach. show takes the NPC's skill string from InitXml and reads
 * it as "name|level" pairs into skilldic. It then clears Grid and adds one itemSKill per pair.
 * Each entry gets a grade from getpinzhi, which looks the skill's stage up in InitXml's skill
 * table.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using System.Collections.Generic;
public class npcskill:MonoBehaviour {
	public GameObject itemSKill;
	public GameObject Grid;
	public Text skillTx;
	public GameObject 技能信息框;
	public Text 师父描述;
	public Dictionary<string,int> skilldic= new Dictionary<string, int> ();
	public GameObject save;
	
	public void closeUI()
	{
		// Closes by moving the panel to x 1890 and keeping its y.
		transform.localPosition =new Vector2 (1890, transform.localPosition.y);
	}
	public int getpinzhi(string skillname){
		int pinzhi = 0;
		Dictionary<int,skilldic> skill_dic=new Dictionary<int, skilldic>();
		skill_dic = save.GetComponent<InitXml> ().get_skill_dic ();
		for (int i = 1; i <= skill_dic.Count; i++) {
			if (skill_dic [i].name == skillname) {
				Debug.LogError(skillname+"skill_dic[i].stage=="+skill_dic [i].stage);
				// Integer division groups stages by three: stages 1–3 give 1, 4–6 give 2, 7 gives
				// 3; an unknown name returns 0.
				pinzhi = (skill_dic [i].stage+2)/3;
				break;
			}
		}
		return pinzhi;
	}

	public void show(string npcName){
		// Sets save here, so getpinzhi works only after show has run or save was assigned in the
		// Inspector.
		save = GameObject.Find ("Save");

		师父描述.text = npcName + "可以传授给你的技能";
		Dictionary<int,npcdesdic> npcdes_dic=save.GetComponent<InitXml>().get_npcdes_dic ();

		技能信息框.transform.localPosition = new Vector3(1622f, 技能信息框.transform.localPosition.y);



		string skillKey =string.Empty ;
		// The loop has no break, so the last matching record wins. With no match the key stays
		// empty, the split yields a single "", and skilldic ends up empty.
		for (int i = 1; i <= npcdes_dic.Count; i++) {
			if (npcName == npcdes_dic [i].name) {
				skillKey=npcdes_dic [i].skill;
			}
		}
		Debug.LogError ("skillKey=="+skillKey);
		string[] skill=skillKey.Split('|');
		skilldic = new Dictionary<string, int>();
		string key=string.Empty;
		int value=0;
		for (int a = 0; a < skill.Length; a++) {
			// Even indexes are names and odd indexes are levels: "A|3|B|5" gives {A:3, B:5}. A
			// repeated name keeps its last level, and a non-numeric level makes int.Parse throw.
			if (a / 2 * 2 == a) {
				key = skill [a];
				Debug.LogError("just is "+a);
			} else {
				value = int.Parse (skill [a]);
				skilldic [key] = value;
			}
		}


		string skillInfo = string.Empty;
		// Destroy takes effect at the end of the frame, so childCount stays the same while this
		// loop walks the children.
		for (int i = 0; i < Grid.transform.childCount; i++) {
			GameObject skb = Grid.transform.GetChild (i).gameObject;
			Debug.LogError ("清除" + skb.name);
			Destroy (skb);
		}
		foreach (KeyValuePair<string,int> skilll in skilldic) {
			skillInfo = string.Empty;
			skillInfo += skilll.Key;
			skillInfo += "  ";
			skillInfo += skilll.Value;

			GameObject obj = Instantiate(itemSKill); 
			obj.transform.SetParent(Grid.transform);
			obj.transform.localScale=new Vector2(1, 1);
			int pinzhi = getpinzhi (skilll.Key);
			Debug.LogError ("now ..." + skilll.Key + "pinzhi is " + pinzhi);
			obj.GetComponent<skillitem> ().pinzhi =pinzhi;
			obj.GetComponent<skillitem> ().show (skilll.Key, skilll.Value);
		}

		// skillInfo is reset on every pass, so only the last pair's "name  level" is shown, and
		// nothing at all when there are no skills.
		skillTx.text = skillInfo;
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
