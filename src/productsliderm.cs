/*
 * Shows posted messages as a scrolling list. Each frame Update reads the PlayerPrefs key
 * "tishiwenzi". When the key holds text, Update creates a copy of the Textslidermessage template
 * under the parent, queues it and deletes the key. Other scripts post messages by writing this
 * key. An object named "信息滚动框" stops reading while "技能滚动框" exists, so the message waits in the key
 * for it.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.UI;
using System.Collections.Generic;
public class productsliderm : MonoBehaviour {
	public GameObject Textslidermessage;
	public GameObject Textslidermessage_parents;
	private GameObject texts;
	private Vector3 textpositon;
	private Quaternion textrotation;
	private string content;
	public Queue<GameObject> Textslider_queue = new Queue<GameObject>();
	private float production_timer=2;
	[HideInInspector] public string[] DanMuStrings = new string[]{
		"这个剧情也太雷人了吧！",
		"还是好莱坞的电影经典啊，这个太次了还是好莱坞的电影经典啊，这个太次了",
		"是电锯惊魂的主角，尼玛",
		"这个游戏还是很良心的么",
		"卧槽还要花钱，这一关也太难卧槽还要花钱，这一关也太难了卧槽还要花钱，这一关也太难了卧槽还要花钱，这一关也太难了了",
		"这个游戏好棒偶",
		"全是傻逼",
		"求约：13000000000",
		"最近好寂寞啊，还是这个游戏好啊是胸再大点就更是胸再大点就更是胸再大点就更",
		"难道玩游戏还能撸",
		"办证：000 - 000000",
		"为什么女主角没有死？",
		"好帅呦，你这个娘们儿",
		"欠揍啊，东北人不知道啊",
		"我去都是什么人啊，请文明用语还是好莱坞的电影经典啊，这个太次了是胸再大点就更",
		"这个还是不错的",
		"要是胸再大点就更好了",
		"这个游戏必须顶啊",
		"还是好莱坞的电影经典啊，这个太次了还是好莱坞的电影经典啊，这个太次了怎么没有日本动作爱情片中的角色呢？",
		"好吧，这也是醉了！",
		"他只想做一个安静的美男子！"
	};
	void  Update (){
		if (gameObject.name == "信息滚动框"&&GameObject.Find ("技能滚动框")!=null) {
			return;
		}

		// Only one message is taken per frame, and deleting the key stops it from being shown
		// twice.
		if (PlayerPrefs.GetString("tishiwenzi").Length>0) {
			content = PlayerPrefs.GetString ("tishiwenzi");;
			createDanMuEntity (content);
			PlayerPrefs.DeleteKey ("tishiwenzi");
		}
		// At most one entry is added per frame, so removing one keeps the count at 18 after each
		// Update: adding the 19th destroys the oldest in the same frame.
		if (Textslider_queue.Count>18){
			GameObject go=Textslider_queue.Peek();
			Textslider_queue.Dequeue ();
			Destroy(go);
		}
	}

	public void clearAll(){
		for (int i = 0; i < Textslidermessage_parents.transform.childCount; i++) {
			Destroy (Textslidermessage_parents.transform.GetChild (i).gameObject);
		}
	}
	/// <summary>
	/// 更新弹幕UI
	/// </summary>
	/// <param name="textMsg">Text message.</param>
	public   void createDanMuEntity(string textMsg){
			texts = Instantiate(Textslidermessage);  
		if(texts!=null){		
			texts.transform.SetParent(Textslidermessage_parents.transform);
			texts.transform.localScale=new Vector3(1,1,1);
			// Adds two leading spaces before the message.
			texts.GetComponent<Text>().text ="  "+textMsg;
			Textslider_queue.Enqueue (texts);
		}
	}
}
