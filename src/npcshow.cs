/*
 * Drives the NPC info panel and its buttons. Awake fetches the NPC and level tables from InitXml
 * on the "Save" object. show(name) finds the NPC's record by name, keeps it in dic, writes the
 * description and decides which buttons are visible. The button handlers (talk, fight, qingjiao)
 * read that stored record, so show must run before them. Most handlers report back by writing the
 * "tishiwenzi" PlayerPrefs key, which productsliderm picks up as a scrolling line, and then hide
 * this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;
public class npcshow:MonoBehaviour {
	public GameObject 房间;
	public GameObject 技能自动打斗模板;
	public GameObject 战斗精灵;
	public Text npcname;
	public Text npcdes;
	public GameObject 对话按钮;
	public GameObject 送礼按钮;
	public GameObject 切磋按钮;
	public GameObject 请教按钮;
	public GameObject 动作按钮;
	public GameObject 招降按钮;
	public GameObject 贿赂按钮;
	public Text 动作文字;
	public string 动作文字保存;
	public GameObject 屏幕走字;
	public GameObject 屏幕走字挡板;
	GameObject Save;

	Dictionary<int,npcdesdic> npcdes_dic;

	private Dictionary<int,guanqiadic> guanqia_dic = new Dictionary<int, guanqiadic>();

	public GameObject 关卡结束界面;//关卡结束耶
	public GameObject 怪物选择;

	/// <summary>
	/// Record picked by the last show call; the button handlers read it.
	/// </summary>
	npcdesdic dic = new npcdesdic();

	/// <summary>
	/// Needs an active object named "Save" carrying InitXml; otherwise Save is null and the
	/// GetComponent calls throw.
	/// </summary>
	void Awake(){
		Save= GameObject.Find("Save");
		npcdes_dic= Save.GetComponent<InitXml>().get_npcdes_dic ();
		guanqia_dic= Save.GetComponent<InitXml> ().get_guanqia_dic ();

	}

	public void show(string name){
		// Names from room, checked against prenpc further down.
		List<string> npc_lv = 房间.GetComponent <room>().getNpcLan ();
		npcname.text = name;
		PlayerPrefs.SetString ("npcshowskill", name);

		// Table keys are assumed to run without gaps from 1 to Count; a missing key throws
		// KeyNotFoundException, and the first record whose name matches wins.
		dic = new npcdesdic();
		for(int i=1;i<=npcdes_dic.Count;i++){
			if(npcdes_dic[i].name==name){
				dic = npcdes_dic [i];
				break;
			}
		}
			int rongmaoIndex = dic.rongmao;
			int sex =dic.sex ;


		string template = dic.des;




		// Only descriptions shorter than three characters get an appearance line: des "" with sex
		// 1 and rongmao 7 becomes "\n此人长得" plus male entry 7 and a newline.
		if(dic.des.Length <3){
			 template =dic.des+"\n此人长得" + rongmao (sex, rongmaoIndex)+"\n";
		}

		npcdes.text = template;
		// For sex 1 the skill line is always appended; for any other sex only when skillequip is
		// not "野兽".
		if (dic.sex == 1) {
			npcdes.text = template + "此人擅长的武功是" + dic.skillequip +"\n";
		} else {
			if (dic.skillequip != "野兽") {
				npcdes.text = template + "此人擅长的武功是" + dic.skillequip +"\n";
			}
		}
		Debug.LogError ("dic.dongzuo=="+dic.dongzuo);
		Debug.LogError ("dic.dongzuodes=="+dic.dongzuodes);
		// A dongzuodes longer than one character switches to the single action button labelled
		// dongzuo and keeps the text for 动作展示.
		if (dic.dongzuodes.Length > 1) {
			对话按钮.SetActive (false);
			送礼按钮.SetActive (false);
			切磋按钮.SetActive (false);
			请教按钮.SetActive (false);
			动作按钮.SetActive (true);
			动作文字.text = dic.dongzuo;
			动作文字保存 = dic.dongzuodes;
		} else {
			对话按钮.SetActive (true);
			送礼按钮.SetActive (true);
			切磋按钮.SetActive (true);
			请教按钮.SetActive (true);
			动作按钮.SetActive (false);
		}

		// These run after the branch above, so talk ends up visible and gift hidden whichever
		// branch ran.
		对话按钮.SetActive (true);
		送礼按钮.SetActive (false);

		// This also replaces the ask-for-advice visibility set by the branch above.
		if (dic.qingjiao == 1) {
			请教按钮.SetActive (true);
		} else {
			请教按钮.SetActive (false);
		}

		string pre = dic.prenpc;
		// Sparring is hidden when a prerequisite NPC is named (longer than one character) and is
		// missing from room's list.
		if (pre.Length > 1 &&npc_lv.IndexOf (pre) < 0) {
			切磋按钮.SetActive (false);
		}

		// The bribe button appears only while an active object named "镖局" exists.
		if (GameObject.Find ("镖局") != null) {
			贿赂按钮.SetActive (true);

		} else {
			贿赂按钮.SetActive (false);
		}

		if (dic.if_end >0) {
			Debug.LogError ("关卡结束");
			me.SetInt ("关卡结束", 1);
		}
	}

	/// <summary>
	/// 有些怪物不是战斗出来的,而是需要一些必要的交互获得的,这里是获得它的动作描述
	/// </summary>
	public void 动作展示(){
		Debug.LogError ("动作展示=="+动作文字保存);
		屏幕走字.SetActive (true);
		// Opens the scrolling-text panel and hands heimu the action description saved by show.
		屏幕走字挡板.GetComponent<heimu> ().show (动作文字保存);
	}


	public void huilu(){
		PlayerPrefs.SetString ("tishiwenzi", "强盗从镖车里卸下一些物资，道：记住了，以后就按今天的份例给！\n");
		// Adds 1 to 贿赂次数 through me, then hides the "土匪" object and this panel.
		me.AddInt ("贿赂次数",1);
		GameObject.Find ("土匪").SetActive(false);
		gameObject.SetActive (false);
	}
	public void talk(){
		// Reloads both tables from InitXml before the lookup below.
		npcdes_dic= Save.GetComponent<InitXml>().get_npcdes_dic ();
		guanqia_dic= Save.GetComponent<InitXml> ().get_guanqia_dic ();
		Debug.LogError ("你正在交互的NPC是.." + npcname.text);
		// Inside "洞府" talking is refused and the method returns early, leaving the panel open.
		if (GameObject.Find ("洞府") != null) {
			PlayerPrefs.SetString ("tishiwenzi", "看起来" + npcname.text + "不想和你聊天!");
			return;
		}
		string des;

		GameObject na = GameObject.Find ("主线");
		na.GetComponent<zhuxian> ().meet (npcname.text);
		// Finds the first level entry whose npcname equals the current NPC, with guanqiatype 1 and
		// done 0 or 1. It posts that entry's text, calls InitXml.guanqiaDone and sets done to 1;
		// entries with any other done value are skipped.
		for (int i = 1; i <= guanqia_dic.Count;i++){
			if (guanqia_dic[i].npcname  == dic.name && guanqia_dic[i].done==0 &&guanqia_dic[i].guanqiatype==1) {
				des = guanqia_dic [i].des;
				PlayerPrefs.SetString ("tishiwenzi", des);
				Save.GetComponent<InitXml> ().guanqiaDone (dic.name);
				guanqia_dic[i].done=1;
				break;
			}else if(guanqia_dic[i].npcname== dic.name&&guanqia_dic[i].done==1 && guanqia_dic[i].guanqiatype==1){
				des = guanqia_dic [i].des;
				PlayerPrefs.SetString ("tishiwenzi", des);
				Save.GetComponent<InitXml> ().guanqiaDone (dic.name);
				guanqia_dic[i].done=1;
				break;
			}
		}
		gameObject.SetActive (false);
	}
	public void fight(){
		Debug.LogError ("npcshow ...fight.." + gameObject.name+"dic.xulieid=="+dic.xulieid+"dic.name=="+dic.name);

		// selectmonster gets the NPC's xulieid first; then the battle template is shown at the
		// centre and combat starts against the displayed name.
		怪物选择.GetComponent<selectmonster>().getmonster(dic.xulieid);


		技能自动打斗模板.SetActive (true);
		技能自动打斗模板.transform.localPosition = new Vector2 (0, 0);
		战斗精灵.GetComponent<combat> ().fightwith (npcname.text);
		gameObject.SetActive (false);
	}

	public void songli(){

		PlayerPrefs.SetString ("tishiwenzi", npcname.text + ":不要，今年过节不送礼，送礼只收脑白金!");

	}

	/// <summary>
	/// Only posts a fixed refusal message.
	/// </summary>
	public void qingjiao(){
		string tempskill = dic.skill;
		PlayerPrefs.SetString ("tishiwenzi", "这太唐突了,我还没有心理准备");
	}

	public void zhaoxiang(){
		string di =me.GetString("守门击败");
		// Runs only when 守门击败 holds more than one character; it then posts a message, deletes that
		// PlayerPrefs key and hides "npc守门" and this panel.
		if (di.Length>1) {
			PlayerPrefs.SetString ("tishiwenzi", di + ":愿为仙长效犬马之劳!");
			PlayerPrefs.DeleteKey ("守门击败");
			GameObject.Find ("npc守门").SetActive (false);
			gameObject.SetActive (false);
		}

	}

	public void back(){
		
		gameObject.SetActive (false);
	}
	/// <summary>
	/// Both lists hold 21 entries, so index must be 0 to 20; a value outside that range throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public string rongmao(int sex,int index){
		List<string> malelist = new List<string>(){"眉歪眼斜，瘌头癣脚，不象人样\n",
			"呲牙咧嘴，黑如锅底，奇丑无比\n",
			"面如桔皮，头肿如猪，让人不想再看第二眼\n",
			"贼眉鼠眼，身高三尺，宛若猴状\n",
			"肥头大耳，腹圆如鼓，手脚短粗，令人发笑\n",
			"面颊凹陷，瘦骨伶仃，可怜可叹\n",
			"傻头傻脑，痴痴憨憨，看来倒也老实\n",
			"相貌平平，不会给人留下什么印象\n",
			"膀大腰圆，满脸横肉，恶形恶相\n",
			"腰圆背厚，面阔口方，骨格不凡\n",
			"眉目清秀，端正大方，一表人才\n",
			"双眼光华莹润，透出摄人心魄的光芒\n",
			"举动如行云游水，独蕴风情，吸引所有异性目光\n",
			"双目如星，眉梢传情，所见者无不为之心动\n",
			"粉面朱唇，身姿俊俏，举止风流无限\n",
			"丰神如玉，目似朗星，令人过目难忘\n",
			"面如美玉，粉妆玉琢，俊美不凡\n",
			"飘逸出尘，潇洒绝伦\n",
			"丰神俊朗，长身玉立，宛如玉树临风\n",
			"神清气爽，骨格清奇，宛若仙人\n",
			"一派神人气度，仙风道骨，举止出尘\n"};

		List<string> femalelist= new List<string>(){
			"丑如无盐，状如夜叉\n",
			"歪鼻斜眼，脸色灰败，直如鬼怪一般\n",
			"八字眉，三角眼，鸡皮黄发，让人一见就想吐\n",
			"眼小如豆，眉毛稀疏，手如猴爪，不成人样\n",
			"一嘴大暴牙，让人一看就没好感\n",
			"满脸疙瘩，皮色粗黑，丑陋不堪\n",
			"干黄枯瘦，脸色腊黄，毫无女人味\n",
			"身材瘦小，肌肤无光，两眼无神\n",
			"虽不标致，倒也白净，有些动人之处\n",
			"肌肤微丰，雅淡温宛，清新可人\n",
			"鲜艳妍媚，肌肤莹透，引人遐思\n",
			"娇小玲珑，宛如飞燕再世，楚楚动人\n",
			"腮凝新荔，肌肤胜雪，目若秋水","粉嫩白至，如芍药笼烟，雾里看花\n",
			"丰胸细腰，妖娆多姿，让人一看就心跳不已\n",
			"娇若春花，媚如秋月，真的能沉鱼落雁\n",
			"眉目如画，肌肤胜雪，真可谓闭月羞花\n",
			"气质美如兰，才华馥比山，令人见之忘俗\n",
			"灿若明霞，宝润如玉，恍如神妃仙子\n",
			"美若天仙，不沾一丝烟尘","宛如玉雕冰塑，似梦似幻，已不再是凡间人物\n"};

		string readresult = string.Empty;

		if (sex == 1) {
			readresult = malelist [index];
		} else {
			readresult = femalelist [index];
		}

		return readresult;
	}
}
