/*
 * A direction button: setName shows it with a destination room name, and OnClick moves the player
 * there unless the current room's character blocks that exit. OnClick finds the current room name,
 * the room table and the list of characters who no longer block through scene objects looked up by
 * name, so those objects must exist when the button is clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class fangxiang : MonoBehaviour {
    public GameObject roomOB ; 
    public Text tx; 
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public  void setName(string  str)
    {
        Debug.LogError(this.name+"setname被调用");

        this.gameObject.SetActive(true);
        tx.text = str;
    }
    public void OnClick()
    {
        GameObject dqdz = GameObject.Find("当前房间名称");
        GameObject fj = GameObject.Find("房间");
        string now_room_name = dqdz.GetComponent<Text>().text;
        GameObject save = GameObject.Find("Save");
        Dictionary<int, roomdesdic> roomdes_dic = GameObject.Find("房间").GetComponent<room>().roomdes_dic;
        string npc_name=string.Empty;
        string tishi = string.Empty;
        List<string> npc_lan = fj.GetComponent<room>().getNpcLan();

        // roomdes_dic is walked by keys 1 to Count, so the keys must run contiguously from 1; a
        // gap throws KeyNotFoundException.
        for (int i = 1; i <= roomdes_dic.Count; i++)
        {
           if( roomdes_dic[i].Name == now_room_name)
            {
                PlayerPrefs.SetString("tishiwenzi", "你来到了  " + now_room_name);
                npc_name = roomdes_dic[i].npc1;
                // A room blocks only when npc1 is longer than one character, its dang equals this
                // button's destination label, and the character is absent from the getNpcLan list.
                if (npc_name.Length > 1 && roomdes_dic[i].dang == tx.text && npc_lan.IndexOf(npc_name)<0)
                {
                    tishi = npc_name + "拦住了你的去路!";
                }
                
            }
        }
        if (tishi.Length > 1)
        {
            PlayerPrefs.SetString("tishiwenzi2", tishi );
            return;
        }
        GameObject.Find("Sound").GetComponent<SoundManager>().jiaobu();
        roomOB.GetComponent<room>().房间名 = tx.text;
        roomOB.GetComponent<room>().enter();
    }
   
}
