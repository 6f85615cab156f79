/*
 * Runs a timed duel between the player object 我方 and the enemy object 敌方. fightwith resets both
 * sides and sets IsFight. Update then drives fight_heart, which calls Attack every attackTime
 * seconds, and Attack gives each side two strikes in a row before switching. meAtk and diAtk build
 * a narrative line from skill_dic templates, fill it through damage_msg, buwei, GiveColor and
 * eff_status_msg, apply damage with zhandoushuxing.CostHp, and end the fight when a side's HP
 * reaches 0. Text and status lines go out through PlayerPrefs keys such as tishiwenzi, and
 * refreshtiao rescales the bars from stored values.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;
using System;
public class combat : MonoBehaviour {



	/// <summary>
	/// Receives overfight() when the player loses in diAtk.
	/// </summary>
	public GameObject 角色控制器;
	/// <summary>
	/// The x scale of this object is set to the player's HP fraction (0 to 1) by refreshtiao.
	/// </summary>
	public GameObject 血条底板我方;
	public GameObject 血条底板敌方;
	public GameObject 内力底版我方;

	/// <summary>
	/// When active, a defeated enemy gives a loot roll through award the first time its name is
	/// added to room.NpcLanList.
	/// </summary>
	public GameObject 房间;
	/// <summary>
	/// Gates Update: fightwith sets it true, and the first side to reach 0 HP in meAtk or diAtk
	/// sets it false.
	/// </summary>
	public bool IsFight;
	public GameObject 我方;
	public GameObject 敌方;
	/// <summary>
	/// Countdown in seconds until the next strike. fightwith sets it to 0 so the first strike fires
	/// on the next Update, and fight_heart reloads it from attackTime after each strike.
	/// </summary>
	public float attackTimer;

	public float attackTime;
	/// <summary>
	/// Side that strikes next: "me" for the player, and any other value for the enemy.
	/// </summary>
	public string chushouob;
	/// <summary>
	/// Strikes made so far in the current side's turn. Attack resets it to 0 when it reaches 2.
	/// </summary>
	public int 出手次数;
	public GameObject 战斗结束UI;
	public GameObject 战斗结束失败UI;
	/// <summary>
	/// Enemy name, overwritten by fightwith. It replaces the $p, $n and 敌人名字 placeholders and is
	/// used to look up NPC, stage and room records.
	/// </summary>
	public string diname="张三丰";


	/// <summary>
	/// Both tables are reloaded from the Save object's InitXml on each attack. The loops index them
	/// by keys 1..Count, so those keys must run contiguously from 1.
	/// </summary>
	public Dictionary<int, skilldic> skill_dic=new Dictionary<int, skilldic>();
	public Dictionary<int, npcdesdic> npcdes_dic=new Dictionary<int, npcdesdic>();




	/// <summary>
	/// Set by wuhunCheck from the entry for the current wuhun_lv. It is added to the player's
	/// damage on every strike.
	/// </summary>
	public int 武魂攻击;
	public int 武魂防御;

	public GameObject 关卡结束界面;
	public GameObject 怪物选择;

	/// <summary>
	/// Scratch list rebuilt on each skillmsg call with the skill_dic keys whose name matches.
	/// </summary>
	List<int> myskillList=new List<int>();




	/// <summary>
	/// Each side strikes twice before play passes over. Starting from "me", the order is me, me,
	/// di, di, me, and so on. The counter rises before the strike, so the switch happens right
	/// after the second strike.
	/// </summary>
	void Attack(){
		if (chushouob == "me") {//如果我的话，我方攻击，
			出手次数++;
			meAtk ();
			if (出手次数 == 2) {
				chushouob = "di";
				出手次数=0;
			}
		} else {
			出手次数++;
			diAtk ();
			if (出手次数 == 2) {
				chushouob = "me";
				出手次数=0;
			}
		}

	}



	/// <summary>
	/// Spends a tenth of maxneili to heal a tenth of maxhp2, capped at maxhp2. Example: maxneili
	/// 500 costs 50, and neili must be at least 51 because the test is strict. With maxhp2 300 and
	/// HP 290, the heal gives 320, which is clamped to 300.
	/// </summary>
	public void liaoshang(){
		int neili = me.GetInt ("neili");
		int maxneili = me.GetInt ("maxneili");
		int maxhp2 = me.GetInt ("maxhp2");
		if (neili > maxneili/10) {//消耗十分之一
			neili -= maxneili/10;
			我方.GetComponent<zhandoushuxing> ().HP += maxhp2/10;
			if(我方.GetComponent<zhandoushuxing> ().HP >maxhp2){
				我方.GetComponent<zhandoushuxing> ().HP = maxhp2;
			}
			PlayerPrefs.SetInt ("hp", 我方.GetComponent<zhandoushuxing> ().HP);
			me.SetInt ("neili", neili);
			me.SetString ("tishiwenzi", "你深吸了一口气，恢复了" + maxhp2/10 + "点气血");
		} else {
			me.SetString ("tishiwenzi", "你的内力不足，无法回复气血");
		}
		refreshtiao ();


	}
	/// <summary>
	/// Uses one 百草丹[下品] for +50 HP, capped at the PlayerPrefs value maxhp2. The new HP is stored
	/// under "hp". huifu2 and huifu3 do the same with the 中品 (+100) and 上品 (+200) grades.
	/// </summary>
	public void huifu(){
		int baicaodan = me.GetInt ("百草丹[下品]");
		if (baicaodan > 0) {
			baicaodan--;
			me.SetInt ("百草丹[下品]", baicaodan);
			我方.GetComponent<zhandoushuxing> ().HP += 50;
			if(我方.GetComponent<zhandoushuxing> ().HP >PlayerPrefs.GetInt ("maxhp2")){
				我方.GetComponent<zhandoushuxing> ().HP = PlayerPrefs.GetInt ("maxhp2");
			}
			PlayerPrefs.SetInt ("hp", 我方.GetComponent<zhandoushuxing> ().HP);
			PlayerPrefs.SetString ("tishiwenzi", "你服用了百草丹，感觉气血稳定了下来");
		} else {
			PlayerPrefs.SetString ("tishiwenzi", "你没有足够的百草丹[下品]");
		}
	}
	public void huifu2(){
		int baicaodan = me.GetInt ("百草丹[中品]");
		if (baicaodan > 0) {
			baicaodan--;
			me.SetInt ("百草丹[中品]", baicaodan);
			我方.GetComponent<zhandoushuxing> ().HP += 100;
			if(我方.GetComponent<zhandoushuxing> ().HP >PlayerPrefs.GetInt ("maxhp2")){
				我方.GetComponent<zhandoushuxing> ().HP = PlayerPrefs.GetInt ("maxhp2");
			}
			PlayerPrefs.SetInt ("hp", 我方.GetComponent<zhandoushuxing> ().HP);
			PlayerPrefs.SetString ("tishiwenzi", "你服用了百草丹，感觉气血稳定了下来");
		} else {
			PlayerPrefs.SetString ("tishiwenzi", "你没有足够的百草丹[中品]");
		}
	}
	public void huifu3(){
		int baicaodan = me.GetInt ("百草丹[上品]");
		if (baicaodan > 0) {
			baicaodan--;
			me.SetInt ("百草丹[上品]", baicaodan);
			我方.GetComponent<zhandoushuxing> ().HP += 200;
			if(我方.GetComponent<zhandoushuxing> ().HP >PlayerPrefs.GetInt ("maxhp2")){
				我方.GetComponent<zhandoushuxing> ().HP = PlayerPrefs.GetInt ("maxhp2");
			}
			PlayerPrefs.SetInt ("hp", 我方.GetComponent<zhandoushuxing> ().HP);
			PlayerPrefs.SetString ("tishiwenzi", "你服用了百草丹，感觉气血稳定了下来");
		} else {
			PlayerPrefs.SetString ("tishiwenzi", "你没有足够的百草丹[上品]");
		}
	}



	/// <summary>
	/// Reads the spirit level from PlayerPrefs and treats 0 (unset) as level 1, writing that back.
	/// It then copies atk/def from the wuhun_dic entry with the same key. If the level is above
	/// wuhun_dic.Count, no entry matches and 武魂攻击/武魂防御 keep their previous values.
	/// </summary>
	public void wuhunCheck(){
		GameObject gameObject=GameObject.Find("Save");
		Dictionary<int, wuhundic> wuhun_dic=new Dictionary<int, wuhundic>();
		wuhun_dic=gameObject.GetComponent<InitXml>().get_wuhun_dic();

		int wuhun_lv = PlayerPrefs.GetInt ("wuhun_lv");

		if (wuhun_lv == 0) {
			wuhun_lv = 1;
			me.SetInt ("wuhun_lv", wuhun_lv);  
		}

		for(int i=1;i<=wuhun_dic.Count;i++){
			wuhundic diyiw=wuhun_dic[i];
			if(i==wuhun_lv){
				武魂攻击=diyiw.atk;
				武魂防御=diyiw.def;
			}

		}
	}

	/// <summary>
	/// Player strike: picks a skill, builds the combat text, sums the damage, applies it to the
	/// enemy, publishes status strings, and on a kill handles rewards and the end screen.
	/// </summary>
	void meAtk(){
		GameObject gameObject=GameObject.Find("Save");
		npcdes_dic =gameObject.GetComponent<InitXml>().get_npcdes_dic();
		Debug.LogError("meAtk.................");
		skill_dic=gameObject.GetComponent<InitXml>().get_skill_dic();
		string response = string.Empty;
		List<string> zhu=我方.GetComponent<zhandoushuxing> ().skillEquipList;
		string wuqiName = "百花错拳";
		// The first skill_dic entry whose name has a PlayerPrefs "/bei" flag of 1 or more is used.
		// If none has one, 百花错拳 stays the default.
		for (int i = 1; i <= skill_dic.Count; i++) {
			
			string key=skill_dic [i].name;
			if(PlayerPrefs.GetInt(key+"/bei")>=1){
				wuqiName = key;
				break;

			}
		}


		Debug.LogError("PPPPP我方正在使用的技能名  "+wuqiName+"他的等级为"+PlayerPrefs.GetInt(wuqiName)+
		               "开方后为");

		// Picks a random skill_dic entry among those sharing this name. The name must exist in
		// skill_dic, because skillmsg indexes into the matched list.
		int skillMsgIndex=skillmsg (wuqiName);

		string miaoshu = skill_dic[skillMsgIndex].action;
		Debug.LogError ("我方拿到的描述为"+miaoshu);
		response = miaoshu;

		//在设置造成的伤害，判断是内伤还是其他伤
		string shanghai = damage_msg (UnityEngine.Random.Range (1, 250), skill_dic[skillMsgIndex].damage_type);
		shanghai=shanghai.Replace("$p",diname);
		shanghai=shanghai.Replace("敌人名字",diname);
		string buwei = this.buwei ();
		shanghai=shanghai.Replace("$l",buwei);
		// $N is replaced before shanghai is appended, while the $l, $p, $n and $w replacements
		// below run on the combined text. Both parts therefore name the same body part from one
		// buwei() roll.
		response = response.Replace ("$N", "你");
		response += shanghai;
		response = response.Replace ("$l", buwei);//敌方身上部位的描述

		response = response.Replace ("$p", diname);//将替换成的名字放到************里面
		response = response.Replace ("$n", diname);
		response = response.Replace ("$w", "兵刃");


		response = GiveColor (response);



		//自己对敌人造成的伤害
		int sonder = skill_dic[skillMsgIndex].damage;//技能自己对主角攻击威力
		// Damage = base damage + stage²/2 + floor(sqrt(skill level))/3, using integer division,
		// plus the extras below. Example: damage 20, stage 3, and level 100 give 20 + 4 + 3 = 27.
		sonder+=skill_dic[skillMsgIndex].stage*skill_dic[skillMsgIndex].stage/2;//技能的等阶


		int wuqiDengji=(int)(Mathf.Sqrt(PlayerPrefs.GetInt(wuqiName)));
		sonder+=wuqiDengji/3;
		int neng=me.GetInt("kongli");//每回合消耗的内力
		// kongli neili is spent, and added to the damage, only when enough neili remains.
		// Otherwise the strike goes ahead without it.
		if(me.GetInt("neili")>=neng){
			me.AddInt("neili",-neng);
			sonder+=neng;
		}
		wuhunCheck();
		sonder += 武魂攻击;
		sonder +=me.GetInt ("equipAtk");

		int baojilv=me.GetInt("equipbaojilv");
		int gailv=UnityEngine.Random.Range(0,100);
		// gailv is 0 to 99, so a rate of 30 crits on 31 of 100 rolls. A rate of 0 still crits when
		// gailv rolls 0.
		if(baojilv>=gailv){
			sonder+=me.GetInt("equipbaojidamage");
			response="你在发招之时，若有感悟，下手比平时重了几分\n"+response;
		}

		// One of three spirit flavour lines, each with chance 1/3. The damage figure shown is 武魂攻击
		// alone, which is already part of sonder.
		int wuhunTempInt=UnityEngine.Random.Range(0,3);
		if(wuhunTempInt==0){
			response+= "<color=#2881ef>青蛇武魂领悟你的授意，身子一弹，像箭一样射向"+diname+"</color>\n";
		}else if(wuhunTempInt==1){
			response+= "<color=#2881ef>青蛇武魂双目圆睁，射出一道闪电击中"+diname+"</color>\n";
		}else{
			response+= "<color=#2881ef>青蛇武魂张开嘴，喷出一团毒雾笼罩了"+diname+"</color>\n";

		}


		response+="<color=#2881ef>青蛇武魂对"+diname+"造成"+武魂攻击+"点伤害\n</color>";
		Debug.LogError("你的武魂对敌人造成伤害");
		敌方.GetComponent<zhandoushuxing>().CostHp(sonder);

		int hp=我方.GetComponent<zhandoushuxing>().getHp();//我方血量
		PlayerPrefs.SetString("我方战斗状态","气血:"+hp+"/"+me.GetInt("maxhp2"));
		PlayerPrefs.SetString("我方战斗状态内力","内力:"+me.GetInt("neili")+"/"+me.GetInt("maxneili"));

		int hp2=敌方.GetComponent<zhandoushuxing>().getHp();//敌方血量
		PlayerPrefs.SetString("敌方战斗状态","气血:"+hp2+"/"+PlayerPrefs.GetInt("最大敌血"));
		PlayerPrefs.SetString("敌方战斗名字",diname);

		int maxHp2=PlayerPrefs.GetInt("最大敌血");//最大敌人血量
		// Integer percentage of the enemy's remaining HP. Example: 37 of 50 gives 74, which
		// eff_status_msg reports as the >60 band.
		int temp = hp2 *100/ maxHp2;//敌方血量的比例
		response += diname+eff_status_msg (temp);//敌方伤势描述
		refreshtiao();
		// Sets 关卡结束 on every strike against an enemy marked if_end, whether or not this strike
		// kills it.
		for(int i=1;i<=npcdes_dic.Count;i++){
			npcdesdic tempDict = npcdes_dic[i];
			if(tempDict.name == diname){
				if(tempDict.if_end==1){
					Debug.LogError("关卡结束");
					me.SetInt("关卡结束",1);
				}
			}
		}
		if (hp2 <= 0) {//如果敌人血量少于或等于0
			IsFight = false;
			// If an object named 守门 exists, the kill is recorded under 守门击败 and the method returns
			// early. That skips the 主线 killnpc call and the room award.
			if (GameObject.Find ("守门") != null) {
				me.SetString ("守门击败", diname);
			}
			Debug.LogError ("hp2 <= 0");
			GameObject tempobj = GameObject.Find ("主线");
			if (GameObject.Find ("守门") == null) {
				tempobj.GetComponent<zhuxian> ().killnpc (diname);
			} else {
				
				战斗结束UI.SetActive (true);
				怪物选择.GetComponent<selectmonster> ().allfalse ();
				PlayerPrefs.SetString("tishiwenzi",response);

				return; //守门结束后进行判断
			}

			Debug.LogError ("hp2 <= 0   end ");

			response += "\n<color=#FFFFFF>你击败了" + diname + "!!</color>\n\n";
			
			战斗结束UI.SetActive (true);
			怪物选择.GetComponent<selectmonster> ().allfalse ();
			if (房间.activeSelf) {
				// Loot comes only the first time this enemy is added to the room's NpcLanList.
				// award writes tishiwenzi itself, but the SetString below replaces it with the
				// full combined text.
				if (!房间.GetComponent<room> ().NpcLanList.Contains (diname)) {
					response+=award (diname);
				}
				房间.GetComponent<room> ().addNpcLan (diname);
			}

			PlayerPrefs.SetString("tishiwenzi",response);

		} else {
			PlayerPrefs.SetString("tishiwenzi",response);
		}
	}

	/// <summary>
	/// Gives 1000 exp and 300 qianneng for the first stage entry of type 2 for this NPC that is not
	/// yet done. It marks that entry done in InitXml and in the loaded copy, so it pays once. It
	/// then rolls the material loot.
	/// </summary>
	public string award(string diname){
		GameObject gameObject=GameObject.Find("Save");
		Dictionary<int, guanqiadic> guanqia_dic=new Dictionary<int, guanqiadic>();
		guanqia_dic=gameObject.GetComponent<InitXml>().get_guanqia_dic();

		string temp;
		string response=string.Empty;
		for(int i=1;i<=guanqia_dic.Count;i++){
			if(guanqia_dic[i].npcname==diname&&guanqia_dic[i].done==0&&guanqia_dic[i].guanqiatype==2){
				temp=guanqia_dic[i].des;
				response="你击败了"+diname+"获得了1000经验,300潜能";
				me.AddInt("exp",1000);
				me.AddInt("qianneng",300);
				gameObject.GetComponent<InitXml>().guanqiaDone(diname);//设置为已完成
				guanqia_dic[i].done=1;
				break;
			}
		}

		// awardRatio is 0 to 99, so each of the five tiers has a 20% chance. The last test (<100)
		// catches every remaining roll.
		int awardRatio=UnityEngine.Random.Range(0,100);
		if(awardRatio<20){
			int lingshi=1;
			int shouhe=1;
			int lingcao=3;
			response+="<color=#2881ef>你获得了兽核x"+shouhe+",灵石x"+lingshi+",灵草x"+lingcao+"</color>";
			me.AddInt("下品灵石",lingshi);
			me.AddInt("兽核",shouhe);
			me.AddInt("灵草",lingcao);
		}else if(awardRatio<40){
			int lingshi=2;
			int shouhe=2;
			int lingcao=4;
			response+="<color=#2881ef>你获得了兽核x"+shouhe+",灵石x"+lingshi+",灵草x"+lingcao+"</color>";
			me.AddInt("下品灵石",lingshi);
			me.AddInt("兽核",shouhe);
			me.AddInt("灵草",lingcao);
		}else if(awardRatio<60){
			int lingshi=2;
			int shouhe=3;
			int lingcao=4;
			response+="<color=#2881ef>你获得了兽核x"+shouhe+",灵石x"+lingshi+",灵草x"+lingcao+"</color>";
			me.AddInt("下品灵石",lingshi);
			me.AddInt("兽核",shouhe);
			me.AddInt("灵草",lingcao);
		}else if(awardRatio<80){
			int lingshi=3;
			int shouhe=4;
			int lingcao=4;
			response+="<color=#2881ef>你获得了兽核x"+shouhe+",灵石x"+lingshi+",灵草x"+lingcao+"</color>";
			me.AddInt("下品灵石",lingshi);
			me.AddInt("兽核",shouhe);
			me.AddInt("灵草",lingcao);
		}else if(awardRatio<100){
			int lingshi=5;
			int shouhe=5;
			int lingcao=5;
			response+="<color=#2881ef>你获得了兽核x"+shouhe+",灵石x"+lingshi+",灵草x"+lingcao+"</color>";
			me.AddInt("下品灵石",lingshi);
			me.AddInt("兽核",shouhe);
			me.AddInt("灵草",lingcao);
		}

		response+="\n\n\n";


		PlayerPrefs.SetString("tishiwenzi",response);


		Dictionary<int, npcdesdic> npcdes_dic=new Dictionary<int, npcdesdic>();
		npcdes_dic=gameObject.GetComponent<InitXml>().get_npcdes_dic();
		int ifend=0;
		for(int i=1;i<=npcdes_dic.Count;i++){
			npcdesdic tempDict = npcdes_dic[i];
			if(tempDict.name == diname){
				if(tempDict.if_end==1){
					ifend=1;
					break;
				}
			}
		}
		if(ifend==1){
			//关卡奖励由主线 killnpc 发放，这里再调用会重复发放
		}

		return response;
	}


	/// <summary>
	/// Looks up the reward row for 最后进入关卡, which must be a key in guanqiaaward_dic. It copies the
	/// exp/pot/coin amounts into guanqia_* keys, records the last completed stage and raises the
	/// highest one if needed, then shows the stage-end screen.
	/// </summary>
	public void guanqiajiangli(){
		int guanqia=me.GetInt("最后进入关卡");
		Dictionary<int, guanqiaawarddic> guanqiaaward_dic=new Dictionary<int, guanqiaawarddic>();
		guanqiaaward_dic=GameObject.Find("Save").GetComponent<InitXml>().get_guanqiaaward_dic();
		Debug.LogError("最后关卡=="+guanqia);

		guanqiaawarddic tempOb= guanqiaaward_dic[guanqia];
		me.SetInt("guanqia_exp",tempOb.guanqia_exp);
		me.SetInt("guanqia_pot",tempOb.guanqia_pot);
		me.SetInt("guanqia_coin",tempOb.guanqia_coin);
		//设置最后完成副本
		me.SetInt("最后完成关卡",guanqia);
		//设置最大完成副本
		int max = me.GetInt("最大完成关卡");
		if(max<guanqia){
			max=guanqia;
			me.SetInt("最大完成关卡",max);
			Debug.LogError("战斗结束，设置最大完成关卡为"+max);
		}

		关卡结束界面.gameObject.SetActive(true);
	}


	/// <summary>
	/// Enemy strike: always uses the first skill in the enemy's skillEquipList, which therefore
	/// cannot be empty. It then runs dodge, skill-insight, damage, parry and defeat checks in that
	/// order.
	/// </summary>
	void diAtk(){//随机技能


		Debug.LogError("mmmmmmmmmmmmmmmmmmm敌方发起攻击"+UnityEngine.Random.Range(1,99999));
		GameObject gameObject=GameObject.Find("Save");
		skill_dic=gameObject.GetComponent<InitXml>().get_skill_dic();
		string response = string.Empty;
		List<string> zhu=敌方.GetComponent<zhandoushuxing> ().skillEquipList;

		string wuqiName=zhu[0];
		Debug.LogError("敌方正在使用的技能名  "+wuqiName);
		int skillMsgIndex=skillmsg (wuqiName);
		string miaoshu = skill_dic[skillMsgIndex].action;
		response = miaoshu;


		response =response.Replace("$N",diname);
		Debug.LogError("miaoshu=="+miaoshu);
		string shanghai = damage_msg(UnityEngine.Random.Range (1, 250), skill_dic[skillMsgIndex].damage_type);

		shanghai=shanghai.Replace("$p","你");
		shanghai=shanghai.Replace("敌人名字","你");
		string buwei = this.buwei ();
		shanghai=shanghai.Replace("$l",buwei);
		response += shanghai;
		response = response.Replace ("$l", buwei);

		//不同技能对应的伤害进行描述
		response = response.Replace ("$p", "你");//将替换成的名字放到************里面
		response = response.Replace ("$n", "你");
		response = response.Replace ("$w", "兵刃");

		response = GiveColor (response);


		int shanbi = me.GetInt ("equipshanbi");
		int temp_rnd = UnityEngine.Random.Range (0, 200);
		// Dodge chance is equipshanbi/200. Example: 50 dodges on 50 of 200 rolls (25%). A dodge
		// writes the text and returns before any damage, status update or bar refresh.
		if (shanbi > temp_rnd) {

			int rnd = UnityEngine.Random.Range (0, 3);
			if (rnd == 0) {
				response += "\n你闪身避开了的这一击\n";
			} else if (rnd == 1) {
				response += "\n你身形晃动，迅雷之势避开了的这一击\n";
			} else if (rnd == 2) {
				response += "\n你虚晃一招，青云流水般避开了的这一击\n";
			}

			PlayerPrefs.SetString ("tishiwenzi", response);
			return; //无伤害
		}



		// If the player already knows this skill (level 1 to 9999), watching it has 20 of 99 rolls
		// (about 20%) to add 2 to 4 levels, since Random.Range's integer upper bound is exclusive.
		if (me.GetInt (wuqiName) >=1&&me.GetInt (wuqiName)<10000) {
			if (UnityEngine.Random.Range (0, 99) < 20) {
				response = response+"你仔细观察" + diname + "使用" + wuqiName + ",对" + wuqiName + "有了一丝领悟!\n";
				me.AddInt (wuqiName, UnityEngine.Random.Range (2, 5));
			}
		}




		// Enemy attack + 1 or 2 - equipDef, floored at 1. Example: atk 30, roll 2, def 10 gives
		// 22. A parry (rolls 71 to 99, 29 of 99) subtracts equipdidang/5, so equipdidang 50 brings
		// it to 12. It is then floored at 1 again.
		int sonder = 敌方.GetComponent<zhandoushuxing> ().getAtk() +UnityEngine.Random.Range(1,3);
		sonder -= me.GetInt ("equipDef");
		if (sonder < 1) {
			sonder = 1;
		}

		if (UnityEngine.Random.Range (1, 100) > 70) {
			
			response += "\n你急分开兵刃前去去招架,化解了来招一部分力道\n";
			sonder -= me.GetInt ("equipdidang")/5;
		}

	


		if (sonder < 1) {
			sonder = 1;
		}



		我方.GetComponent<zhandoushuxing> ().CostHp (sonder);

		int hp = 我方.GetComponent<zhandoushuxing> ().getHp ();//我方血量
		me.SetInt ("hp", hp);
	
		PlayerPrefs.SetString ("我方战斗状态", "气血:" + hp + "/" + me.GetInt ("maxhp2"));
		PlayerPrefs.SetString ("我方战斗状态内力", "内力:" + me.GetInt ("neili") + "/" + me.GetInt ("maxneili"));

		int hp2 = 敌方.GetComponent<zhandoushuxing> ().getHp ();//敌方血量
		PlayerPrefs.SetString ("敌方战斗状态", "气血:" + hp2 + "/" + PlayerPrefs.GetInt ("最大敌血"));
		PlayerPrefs.SetString ("敌方战斗名字", diname);

		int mymaxHp=PlayerPrefs.GetInt("maxhp2");
		Debug.LogError("最大我血=="+mymaxHp);
		// The player's own condition uses the stored "hp" value against the PlayerPrefs value
		// maxhp2, not the getHp result above.
		int temp = PlayerPrefs.GetInt("hp")*100/mymaxHp;
		response += "你" + eff_status_msg (temp);
		PlayerPrefs.SetString("tishiwenzi",response);
		refreshtiao();
		if (hp <= 0) {
			IsFight = false;
			response += "你挂了\n";
			战斗结束失败UI.gameObject.SetActive(true);
			怪物选择.GetComponent<selectmonster>().allfalse();
			PlayerPrefs.SetString ("tishiwenzi", response);
			角色控制器.GetComponent<juesekongzhi>().overfight();
			return;
		}

	}


	/// <summary>
	/// Sets each bar's x scale to a 0-to-1 fraction. The player ratios use integer division before
	/// converting to float, so they move in whole-percent steps. Example: HP 149 of 300 gives 49,
	/// then 0.49. Values outside 0 to 1 are clamped.
	/// </summary>
	public void refreshtiao(){
		Debug.LogError("refreshtiao()...............");
		float neiliTemp = 100 * me.GetInt("neili") / me.GetInt("maxneili");//我方内力比例
		float neiliratio = neiliTemp / 100;//0到1之间的内力比例
		if (neiliratio < 0) {
			neiliratio = 0.0f;
		}
		if (neiliratio > 1) {
			neiliratio = 1.0f;
		}
		内力底版我方.transform.localScale = new UnityEngine.Vector2(neiliratio,1);//更新我方内力底板


		float temp = PlayerPrefs.GetInt("hp")*100/PlayerPrefs.GetInt("maxhp2");
		Debug.LogError("now ratio =="+temp);
		float ratio2 = temp / 100;
		if (ratio2 < 0) {
			ratio2 = 0.0f;
		}
		if (ratio2 > 1) {
			ratio2 = 1.0f;
		}
		Debug.LogError("我方血条temp_ratio="+ratio2);
		血条底板我方.transform.localScale=new UnityEngine.Vector2(ratio2,1);
		

		int hp2 = 敌方.GetComponent<zhandoushuxing>().getHp();//敌方血量
		int maxHp2=PlayerPrefs.GetInt("最大敌血");//最大敌人血量
		int temp1 = hp2 *100/ maxHp2;//敌方血量的比例
		float temp_ratio = temp1 / 100f;//0到1之间敌方血的比例
		if (temp_ratio <= 0) {
			temp_ratio = 0.0f;
		}
		if (temp_ratio >= 1) {
			temp_ratio = 1.0f;
		}
		血条底板敌方.transform.localScale=new UnityEngine.Vector2(temp_ratio,1);
	}




	/// <summary>
	/// Swaps colour codes in skill text for Unity rich-text tags by plain substring replacement, so
	/// the codes match anywhere in the string. NOR becomes the closing tag. Several codes share a
	/// colour, for example RED, YEL, HIR and HIY.
	/// </summary>
	public string GiveColor(string msg) {
		string mRED = "<color=#bb6007>";
		string mGRN = "<color=#006400>";
		string mYEL = "<color=#bb6007>";
		string mBLU = "<color=#0000FF>";
		string mMAG = "<color=#2881ef>";
		string mCYN = "<color=#2881ef>";
		string mWHT = "<color=#FFFFFF>";
		string HIR = "<color=#bb6007>";
		string HIG = "<color=#2f832d>";
		string HIY = "<color=#bb6007>";
		string HIB = "<color=#0000FF>";
		string HIM = "<color=#FF00FF>";
		string HIC = "<color=#2881ef>";
		string HIW = "<color=#FFFFFF>";
		string NOR = "</color>";

		msg = msg.Replace ("HIR", HIR);
		msg = msg.Replace ("HIG", HIG);
		msg = msg.Replace ("HIY", HIY);
		msg = msg.Replace ("HIB", HIB);
		msg = msg.Replace ("HIM", HIM);
		msg = msg.Replace ("HIC", HIC);
		msg = msg.Replace ("HIW", HIW);
		msg = msg.Replace ("RED", mRED);
		msg = msg.Replace ("GRN", mGRN);
		msg = msg.Replace ("YEL", mYEL);
		msg = msg.Replace ("BLU", mBLU);
		msg = msg.Replace ("MAG", mMAG);
		msg = msg.Replace ("CYN", mCYN);
		msg = msg.Replace ("WHT", mWHT);
		msg = msg.Replace ("NOR", NOR);

		return msg;
	}



	/// <summary>
	/// Gathers every skill_dic key whose name equals skillName and returns one of them at random.
	/// With no match, the list is empty, Random.Range(0, 0) returns 0, and the list indexing fails.
	/// </summary>
	private int skillmsg(string skillName){//把找到的技能ID返回
		string response=string.Empty;



		myskillList=new List<int>();
		for (int i = 1; i <= skill_dic.Count; i++) {
			if (skill_dic [i].name == skillName)  {
				myskillList.Add(i);
			}
		}
		int tempIndex=UnityEngine.Random.Range(0,myskillList.Count);
		Debug.LogError("skillName== "+skillName+"tempIndex == "+tempIndex+"myskillList.Count=="+myskillList.Count);
		int idTemp=myskillList[tempIndex];

			response = skill_dic[idTemp].action;


		return idTemp;
	}


	/// <summary>
	/// Same random pick among same-named entries as skillmsg, but returns that entry's damage_type.
	/// </summary>
	private string damage_Type(string skillName){//所有skillName相同的放在一起，找到类型
		List<int> myskillList=new List<int>();
	for (int i = 1; i <= skill_dic.Count; i++) {
			Debug.LogError(skill_dic [i].name+"|"+skillName);
			if (skill_dic [i].name == skillName)  {
				myskillList.Add(i);
			}
		}
		Debug.LogError("myskillList.Count=="+myskillList.Count);
		int tempIndex=UnityEngine.Random.Range(0,myskillList.Count);
		int idTemp=myskillList[tempIndex];
		return skill_dic[idTemp].damage_type;
	}




	/// <summary>
	/// Starts a fight against arg. If mailei &gt; 0 and jishi &gt; 1600, it only writes a fixed
	/// notice to tishiwenzi2 and returns with IsFight unchanged.
	/// </summary>
	public void fightwith(string arg){
		diname = arg;
		if (me.GetInt ("mailei") > 0 && me.GetInt ("jishi") > 1600) {
			PlayerPrefs.SetString ("tishiwenzi2", "游戏体验，请去taptap下载正版放置修仙，群号123456");
			return;
		}
		attackTimer = 0.0f;
		attackTime = 1.55f;//1.55
		chushouob = "me";
		敌方.GetComponent<zhandoushuxing> ().setName (diname);//设置形象名字
		List<string> npcskill = new List<string> ();

		//该ob赋值得到的属性值
		敌方.GetComponent<zhandoushuxing>().InitOb ();
		// Must follow the enemy's InitOb so that 最大敌血 holds the freshly initialised HP. Later HP
		// percentages and bars divide by this value.
		me.SetInt("最大敌血",敌方.GetComponent<zhandoushuxing>().HP);

		我方.GetComponent<zhandoushuxing> ().InitOb ();
		// Replaces the HP set by InitOb with the stored "hp", so damage carries over between
		// fights.
		我方.GetComponent<zhandoushuxing> ().HP=PlayerPrefs.GetInt("hp");
		IsFight = true;
	}


	// Use this for initialization
	void Start () {
		IsFight=false;
	}



	// Update is called once per frame
	void Update () {
		if (IsFight) {
			refreshHP ();
			fight_heart ();//战斗计时器
		}
	}
	/// <summary>
	/// Counts attackTimer down by frame time and clamps it at 0. The strike fires on the frame it
	/// reaches 0, then the timer reloads with attackTime (1.55 s).
	/// </summary>
	private void fight_heart(){
		if (attackTimer > 0)
			attackTimer -= Time.deltaTime;
		if(attackTimer < 0)
			attackTimer = 0;

		if (attackTimer == 0) {
			Attack ();
			attackTimer = attackTime;
		}
	}



	/// <summary>
	/// Returns one of 16 body parts, chosen uniformly. It fills the $l placeholder.
	/// </summary>
	public string buwei(){
		List<string> buweiList=new List<string>(){"头部","颈部","胸口","后心","左肩","右肩","左臂","右臂","左手","右手","腰间","小腹","左腿","右腿","左脚","右脚"};
		int tempbuwei = UnityEngine.Random.Range (0, buweiList.Count);
		return buweiList[tempbuwei];
	}

	/// <summary>
	/// Maps an HP percentage to a condition phrase. Only exactly 100 reads as unhurt, and values
	/// above 100 fall into the &gt;95 band. Everything at or below 5, including negative HP, gets
	/// the last phrase.
	/// </summary>
	private string eff_status_msg(int ratio) {//自己对对方的伤害伤势描述
		if( ratio == 100 )
			return "<color=#2f832d>看起来气血充盈，并没有受伤</color>";
		if( ratio > 95 )
			return "<color=#2f832d>似乎受了点轻伤，不过光从外表看不大出来。</color>";
		if( ratio > 90 )
			return "<color=#bb6007>看起来可能受了点轻伤。</color>";
		if( ratio > 80 )
			return "<color=#bb6007>受了几处伤，不过似乎并不碍事。</color>";
		if( ratio > 60 )
			return "<color=#bb6007>受伤不轻，看起来状况并不太好。</color>";
		if( ratio > 40 )
			return "<color=#bb6007>气息粗重，动作开始散乱，看来所受的伤著实不轻。</color>";
		if( ratio > 30 )
			return "<color=#bb6007>已经伤痕累累，正在勉力支撑著不倒下去。</color>";
		if( ratio > 20 )
			return "<color=#bb6007>受了相当重的伤，只怕会有生命危险。</color>";
		if( ratio > 10 )
			return "<color=#bb6007>伤重之下已经难以支撑，眼看就要倒在地上。</color>";
		if( ratio >  5 )
			return "<color=#bb6007>受伤过重，已经奄奄一息，命在旦夕了。</color>";
		return "<color=#bb6007>受伤过重，已经有如风中残烛，随时都可能断气。</color>";
	}

	//根据随机产生的伤害damage 和伤害类型type 输出结果
private string damage_msg(int damage, string type) {

	   // The thresholds pick a phrase by damage band. The phrases keep $p, $l, $w and 敌人名字 for the
	   // caller to fill. An unlisted type falls to default, which uses the type itself as the
	   // noun. Example: damage 45 gives "结果造成一处严重" + type.
	   if(damage == 0 )
		   return "结果没有造成任何伤害。\n";

		   switch(type) {
		   case "擦伤":
		   case "割伤":
			   if(damage < 10)
				   return "结果只是轻轻地划破$p的皮肉。\n";
			   if(damage < 20)
				   return"结果在$p$l划出一道细长的血痕。\n";
			   if(damage < 40)
				   return"结果「嗤」地一声划出一道伤口！\n";
			   if(damage < 80)
				   return"结果「嗤」地一声划出一道血淋淋的伤口！\n";
			   if(damage < 160)
				   return"结果「嗤」地一声划出一道又长又深的伤口,溅得敌人名字满脸鲜血！\n";
			   return"结果只听见敌人名字一声惨嚎,$w已在$p$l划出一道深及见骨的可怕伤口！！\n";

		   case "刺伤":
			   if(damage < 10)
				   return"结果只是轻轻地刺破$p的皮肉。\n";
			   if(damage < 20)
				   return"结果在$p$l刺出一个创口。\n";
			   if(damage < 40)
				   return"结果「噗」地一声刺入了敌人名字$l寸许！\n";
			   if(damage < 80)
				   return"结果「噗」地一声刺进敌人名字的$l,使$p不由自主地退了几步！\n";
			   if(damage < 160)
				   return"结果「噗嗤」地一声,$w已在$p$l刺出一个血肉模糊的血窟窿！\n";
			   return"结果只听见敌人名字一声惨嚎,$w已在$p的$l对穿而出,鲜血溅得满地！！\n";

		   case "瘀伤":
			   if(damage < 10)
				   return"结果只是轻轻地碰到,比拍苍蝇稍微重了点。\n";
			   if(damage < 20)
				   return"结果在$p的$l造成一处瘀青。\n";
			   if(damage < 40)
				   return"结果一击命中,敌人名字的$l登时肿了一块老高！\n";
			   if(damage < 80)
				   return"结果一击命中,敌人名字闷哼了一声显然吃了不小的亏！\n";
			   if(damage < 120)
				   return"结果「砰」地一声,敌人名字退了两步！\n";
			   if(damage < 160)
				   return"结果这一下「砰」地一声打得敌人名字连退了好几步,差一点摔倒！\n";
			   if(damage < 240)
				   return"结果重重地击中,敌人名字「哇」地一声吐出一口鲜血！\n";
			   return"结果只听见「砰」地一声巨响,敌人名字像一捆稻草般飞了出去！！\n";

		   case "内伤":
			   if(damage < 10)
				   return"结果只是把敌人名字打得退了半步,毫发无损。\n";
			   if(damage < 20)
				   return"结果敌人名字痛哼一声,在$p的$l造成一处瘀伤。\n";
			   if(damage < 40)
				   return"结果一击命中,把敌人名字打得痛得弯下腰去！\n";
			   if(damage < 80)
				   return"结果敌人名字闷哼了一声,脸上一阵青一阵白,显然受了点内伤！\n";
			   if(damage < 120)
				   return"结果敌人名字脸色一下变得惨白,昏昏沉沉接连退了好几步！\n";
			   if(damage < 160)
				   return"结果重重地击中,敌人名字「哇」地一声吐出一口鲜血！\n";
			   if(damage < 240)
				   return"结果「轰」地一声,敌人名字全身气血倒流,口中鲜血狂喷而出！\n";
			   return"结果只听见几声喀喀轻响,敌人名字一声惨叫,像滩软泥般塌了下去！！\n";

		   default:
			   string level;
			   if(damage < 10)         level = "结果只是勉强造成一处轻微";
			   else if(damage < 20)    level = "结果造成轻微的";
			   else if(damage < 30)    level = "结果造成一处";
			   else if(damage < 50)    level = "结果造成一处严重";
			   else if(damage < 80)    level = "结果造成颇为严重的";
			   else if(damage < 120)   level = "结果造成相当严重的";
			   else if(damage < 170)   level = "结果造成十分严重的";
			   else if(damage < 230)   level = "结果造成极其严重的";
			   else                    level = "结果造成非常可怕的严重";
			   return level + type + "！\n";
		   }

}



	/// <summary>
	/// With these fixed values the integer math comes to 0 and is raised to 1. For usage 1:
	/// skill_level 40, (int)sqrt(40) = 6, 6*40/5100 = 0, 100/5100 = 0, so ggg = 0 and it returns 1.
	/// </summary>
	private int skill_power(object ob, string skill, int usage) {//how_good(return)就是showpower
		int how_good;

		int power = 100;
		if( power < 0 ) power = 0;
		if( power > 2100000000 ) power = 2100000000;
		////////////////////////////////////////////
		int skill_level;
		int explvl;
		int ggg;

		int skill_blade = 30;
		if( skill_blade < 0 ) skill_blade = 0;
		if( skill_blade > 100 ) skill_blade = 100;
		int skill_dodge = 20;
		if( skill_dodge < 0 ) skill_dodge = 0;
		if( skill_dodge > 100 ) skill_dodge = 100;
		int skill_force = 15;
		if( skill_force < 0 ) skill_force = 0;
		if( skill_force > 50 ) skill_force = 50;

		

		/////////////////////////////////挖去了武器方法判断
		skill_level = 10;
		//////////////////////////////////
		switch( usage ) {
		case 1 : skill_level += skill_blade; break;
		case 2 : skill_level += skill_dodge; break;
		default : skill_level += 0; break;
		}
		//////////////////////////////////
		if( skill_level < 1 ) explvl = power / 5100;
		else explvl = (int)Mathf.Sqrt(skill_level) * skill_level / 5100 * skill_level + power / 5100;

		if( usage == 1 ) {
			ggg = explvl * (12 + skill_force);
			if( ggg < 1 ) ggg = 1;
			how_good = ggg;
			return how_good;
		}
		ggg = explvl * 14;
		if( ggg < 1 ) ggg = 1;

		how_good = ggg;

		return how_good;
	}

	private int do_attack(object player, object victim, object weapon, int attack_type) {//告诉战斗结果信息
		string l;
		string n;
		int ap;
		int dp;

		ap = skill_power(player, "unarmed", 1);
		dp = skill_power(victim, "dodge", 2);
		if( dp < 1 ) dp = 1;

		// Dodge succeeds when a 1-to-99 roll is below dp/(ap/100 + dp/100). With ap = dp = 1 the
		// threshold is 50.
		if( UnityEngine.Random.Range(1,100) < dp / (ap / 100d + dp / 100d) ) {
			l = "dodge";
			////////////////////////////////////////////////////////////
			if( dp < ap && UnityEngine.Random.Range(1,UnityEngine.PlayerPrefs.GetInt("jing")*100/UnityEngine.PlayerPrefs.GetInt("max_jing")+UnityEngine.PlayerPrefs.GetInt("int")) > 50 ) {
				int exptemp=UnityEngine.PlayerPrefs.GetInt("exp");
				exptemp++;
				me.SetInt("exp",exptemp);

			}
		} else {
			dp = skill_power(victim, "unarmed", 2);
			if( dp < 1 ) dp = 1;
			if( UnityEngine.Random.Range(1,100) < dp / (ap / 100d + dp / 100d) ) {
				n = "parry";
			} else {
				n = "parry";
			}
		}
		return 1;
	}




	/// <summary>
	/// Needs an active object named Sound carrying a SoundManager, because GameObject.Find returns
	/// null otherwise.
	/// </summary>
	void OnDisable(){
		GameObject.Find("Sound").GetComponent<SoundManager>().check();
	}


public void refreshHP()
	{
	}
}
