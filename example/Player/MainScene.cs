/*
 * The main scene as the scripts imply it: every object they find by name, every panel they open,
 * the hierarchies they walk and the prefabs they copy, with each public field wired to what its
 * code uses (by name where the scene names the object after the field, else here). Panels the game
 * opens start inactive. A real Unity scene would replace this builder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using cn.bmob.api;
using static Player.SceneKit;

namespace Player
{
	/// <summary>
	/// Builds the main scene in three passes: it creates each object with its components, assigns
	/// by hand the fields whose target carries a different name, and finally calls AutoWire, which
	/// fills only public fields still left null.
	/// </summary>
	static class MainScene
	{
		/// <summary>
		/// Shorthand for GetComponent, used wherever a freshly added component has to be reached
		/// for wiring; it gives null if the object lacks that component.
		/// </summary>
		static T C<T>(GameObject go) where T : Component { return go.GetComponent<T>(); }

		/// <summary>
		/// Makes count sibling objects named name1 to nameN, so numbering starts at 1, with the
		/// given components; for example Many("丹药", 18, ...) yields 丹药1 to 丹药18.
		/// </summary>
		static List<GameObject> Many(string name, int count, GameObject parent, Action<GameObject> fill, params Type[] components)
		{
			List<GameObject> list = new List<GameObject>();
			for (int i = 1; i <= count; i++)
			{
				GameObject go = Node(name + i, parent, true, components);
				// fill runs after the node exists, so it can put children such as a tx or nameTx
				// label under each copy; a null fill adds no children.
				fill?.Invoke(go);
				list.Add(go);
			}
			return list;
		}

		/// <summary>
		/// The explicit assignments here must come before the final AutoWire call, because AutoWire
		/// skips any field that already holds an object; moving it earlier would let name matching
		/// claim fields meant for other objects.
		/// </summary>
		public static void Build()
		{
			// Tables first: other objects read them in their own Awake and OnEnable.
			GameObject save = Node("Save", null, true, typeof(InitXml));
			Node("Main Camera", null, true, typeof(demo), typeof(BmobUnity));
			Node("onewayads", null, true, typeof(testoneway), typeof(guanggao));
			// The editor's text tools, run by hand: click wenzitiqu npcdesxml, click wenzitiquskill npcdesxml.
			Node("wenzitiqu", null, true, typeof(wenzitiqu));
			Node("wenzitiquskill", null, true, typeof(wenzitiquskill));
			// The fighter is live from the start: its Start (IsFight = false) must run before the first fight.
			GameObject fighter = Node("战斗精灵", null, true, typeof(combat));
			GameObject sound = Node("Sound", null, true, typeof(AudioSource), typeof(SoundManager));
			GameObject canvas = Node("Canvas", null, true, typeof(CanvasScaler), typeof(shipei));

			// Messages: the feed, the floating tips and the story typer.
			GameObject feed = Node("信息滚动框", canvas, true, typeof(productsliderm));
			Node("Textslidermessage_parents", feed);
			// The feed line is a prefab kept out of the scene. The skill panel's own scroller
			// below reuses the same template.
			GameObject feedLine = Prefab("信息", typeof(Text));
			C<productsliderm>(feed).Textslidermessage = feedLine;
			GameObject tipLayer = Node("弹出层", canvas, true, typeof(tanchu));
			GameObject tip = Prefab("弹出提示", typeof(弹出提示));
			// The tip prefab's tx child is wired later, because tip is one of the prefabs passed
			// to AutoWire and its children are searched first.
			Label("tx", tip);
			C<tanchu>(tipLayer).弹出文字 = tip;
			GameObject story = Node("剧情", canvas, true, typeof(juqing));
			Label("tishiwenzi", story);
			C<juqing>(story).SaveOb = save;

			// The character and the status widgets.
			GameObject person = Node("人物属性", canvas, true, typeof(shuxing));
			// The character sheet starts inactive; its status labels are created as children so
			// that shuxingUI fields with the same names find them below their own object.
			GameObject sheet = Node("角色属性UI", person, false, typeof(shuxingUI), typeof(UIFadeTest));
			Labels(sheet, "exptxt", "cointxt", "qiannengtxt", "qixue", "dantianName", "dantianDes", "neilides", "hpdes",
				"neiliTx", "qixueTx", "lingqiTx", "下品灵石", "中品灵石", "上品灵石", "dazuotxt");
			Node("技能显示UI", person, false);
			Node("包裹", canvas, false);
			Node("jishi", canvas, true, typeof(jishi));
			Node("进度条", canvas, true, typeof(Image), typeof(进度条));
			Label("xingdongliTx", Node("xingdongli", canvas, true, typeof(xingdongli)));
			Label("灵草数量显示", Node("lingcaoshuliang", canvas, true, typeof(lingcaoshuliang)));
			// The yuanbao label's Text is kept because guanqialist.chekctx is assigned from it
			// near the end, and that field name matches no object.
			Text yuanbao = Label("tx", Node("showyaunbao", canvas, true, typeof(showyaunbao)));
			Label("tx", Node("showmename", canvas, true, typeof(showmename)));
			Label("neiliNumTxt", Node("kongli", canvas, false, typeof(kongli)));
			GameObject heal = Node("liaoshang", canvas, false, typeof(liaoshang));
			Labels(heal, "气血", "内力");
			// Both paths point at labels made under 角色属性UI above, so liaoshang reads the same Text
			// components the character sheet shows.
			C<liaoshang>(heal).原始气血 = C<Text>(Engine.Find("角色属性UI/qixueTx", true));
			C<liaoshang>(heal).原始内力 = C<Text>(Engine.Find("角色属性UI/neiliTx", true));

			// The guide: one hint per step.
			GameObject guide = Node("yindao", canvas, true, typeof(yindao));
			// Seven hints, 提示1 to 提示7, fill 提示[0] to 提示[6]; yindao.show activates the index equal
			// to the saved step, so a saved step of 2 leaves only 提示3 active.
			C<yindao>(guide).提示 = Many("提示", 7, guide, null).ToArray();

			// The story line of the chapter.
			GameObject main = Node("主线", null, true, typeof(zhuxian));

			// Tasks: lines under jobshow, three parents below the task panel.
			GameObject tasks = Node("任务", canvas, false, typeof(job), typeof(UIFadeTest));
			Labels(tasks, "exptx", "cointx", "qiangnengtx");
			Node("quitui", tasks, false);
			// The inner call creates 滚动视图 under the task panel, and jobshow goes below that.
			GameObject jobs = Node("jobshow", Node("滚动视图", tasks), true, typeof(jobshow));
			GameObject jobLine = Prefab("任务条", typeof(jobmsg));
			Labels(jobLine, "Name", "exptx", "cointx", "qiangnengtx");
			// The button label starts with its text already set, unlike the empty labels Labels
			// creates.
			Label("BtnTx", jobLine, "放置");
			C<jobshow>(jobs).jobPrefab = jobLine;

			// Chapters, rooms and NPCs.
			GameObject world = Node("江湖", canvas, false, typeof(guanqialist), typeof(UIFadeTest));
			Labels(world, "zhangjie", "zhangjieDes", "zhangjieMonster", "冷却时间");
			Label("放置按钮文字", Node("放置UI", world, false), "放置");
			Node("元宝解锁关卡UI", world, false);
			Node("bb", world, false);

			GameObject roomPanel = Node("房间", canvas, false, typeof(room));
			Labels(roomPanel, "房间描述文字", "房间名称");
			GameObject here = Node("当前房间名称", roomPanel, true, typeof(Text), typeof(fangxiang));
			// Set by hand because AutoWire would look for an object named tx, and with no child of
			// that name it would take some other tx from elsewhere in the scene.
			C<fangxiang>(here).tx = C<Text>(here);
			foreach (string dir in new[] { "westOb", "eastOb", "northOb", "southOb" })
				Label("tx", Node(dir, roomPanel, true, typeof(fangxiang)));
			GameObject hint = Node("剧情提示", roomPanel, true, typeof(juqingnext));
			Label("tx", hint);
			C<juqingnext>(hint).主线OB = main;

			GameObject npcPanel = Node("NPC信息", canvas, false, typeof(npcshow));
			Labels(npcPanel, "npcname", "npcdes");
			// These buttons are bare objects, present only so the name search can find them.
			foreach (string b in new[] { "对话按钮", "送礼按钮", "切磋按钮", "招降按钮", "贿赂按钮" }) Node(b, npcPanel);
			Label("动作文字", Node("动作按钮", npcPanel));
			// Four NPC buttons, npc1 to npc4, each with a nameTx child; their npcmsg fields are
			// pointed at the NPC panel near the end.
			C<room>(roomPanel).npcbtnList = Many("npc", 4, roomPanel, b => Label("nameTx", b), typeof(npc));

			// The fight panel: fighters, bars, monster figures, the character figures and the end panels.
			GameObject fight = Node("战斗界面", canvas, false, typeof(hpshow), typeof(soundcheck));
			Labels(fight, "meTx", "meneiliTx", "diTx", "我方名字", "敌方名字");
			// 我方 and 敌方 each get a tx child, so each zhandoushuxing.tx binds to its own side's
			// label and not the other's.
			foreach (string side in new[] { "我方", "敌方" }) Label("tx", Node(side, fight, true, typeof(zhandoushuxing)));
			foreach (string bar in new[] { "血条底板我方", "血条底板敌方", "内力底版我方" }) Node(bar, fight, true, typeof(Image));
			GameObject monsters = Node("怪物选择", fight, true, typeof(selectmonster));
			Many("怪物", 3, monsters, null);
			GameObject figures = Node("角色控制器", fight, true, typeof(juesekongzhi));
			juesekongzhi jk = C<juesekongzhi>(figures);
			// The three figure roots are assigned straight to the controller's fields, then each
			// gets a 身体 child carrying an Animator.
			jk.nan = Node("男", figures); jk.nv = Node("女", figures); jk.guai = Node("怪", figures);
			foreach (GameObject f in new[] { jk.nan, jk.nv, jk.guai }) Node("身体", f, true, typeof(Animator));
			GameObject won = Node("战斗结束UI", fight, false);
			Node("战斗结束失败UI", fight, false);
			// The fight panel's grid object carries skillkaiguan; other scenes objects named grid
			// sit under other parents.
			GameObject log = Node("grid", fight, true, typeof(skillkaiguan));
			Node("closeBtn", fight, false);
			GameObject skillPanel = Prefab("技能面板");
			Node("技能滚动框", skillPanel, true, typeof(productsliderm));
			// GetChild(0) is 技能滚动框, the first and only child added to the skill panel prefab on
			// the line above.
			Node("Textslidermessage_parents", skillPanel.transform.GetChild(0).gameObject);
			C<productsliderm>(skillPanel.transform.GetChild(0).gameObject).Textslidermessage = feedLine;
			C<skillkaiguan>(log).skillPanelPrefab = skillPanel;
			// won is held in a variable for combat below, while the failure panel is fetched again
			// by its unique name.
			C<hpshow>(fight).战斗失败UI = Engine.Find("战斗结束失败UI", true);

			GameObject award = Node("关卡结束界面", canvas, false, typeof(guanqiaover));
			Label("奖励语句", award);
			Node("元宝按钮", award);
			guanqiaover gq = C<guanqiaover>(award);
			// guanqiaover receives the NPC, room and fight panels, so it can reach each of them
			// through its own fields.
			gq.NPC信息UI = npcPanel; gq.房间信息UI = roomPanel; gq.战斗精灵UI = fight;

			// The black screen for actions, story and decrees.
			GameObject screen = Node("屏幕", canvas, false);
			GameObject curtain = Node("挡板", screen, true, typeof(Image), typeof(heimu));
			Node("btn", curtain, false);
			Text screenText = Label("showTx", curtain);
			// The curtain's heimu component gets both the outer 屏幕 object and the chapter award
			// panel.
			C<heimu>(curtain).屏幕GO = screen;
			C<heimu>(curtain).关卡奖励界面 = award;
			GameObject mask = Node("遮罩", canvas, true, typeof(Image), typeof(heimumask));
			Node("继续按钮", mask, false);

			npcshow ns = C<npcshow>(npcPanel);
			ns.技能自动打斗模板 = fight; ns.屏幕走字 = screen; ns.屏幕走字挡板 = curtain;
			combat cb = C<combat>(fighter);
			cb.战斗结束UI = won;
			sound.GetComponent<SoundManager>().战斗界面 = fight;

			// Bag, gear and materials.
			GameObject bagOb = Node("背包", canvas, true, typeof(bag), typeof(beibao));
			GameObject grid = Node("gridbag", bagOb, true, typeof(gridbag));
			Node("gridItem", bagOb);
			GameObject slot = Prefab("item", typeof(Image), typeof(itemimage));
			Label("tx", slot);
			C<gridbag>(grid).item = slot;
			// Six gear slots, 装备1 to 装备6, each with a tx label that zhuangbei.show writes the worn
			// item's name or 无 into.
			C<gridbag>(grid).equipList = Many("装备", 6, bagOb, s => Label("tx", s), typeof(zhuangbei));
			GameObject detail = Node("装备详情", bagOb, false, typeof(equipshow));
			Label("tx", detail);
			Node("装备按钮", detail); Node("卸下按钮", detail);
			C<equipshow>(detail).grid = grid;
			C<bag>(bagOb).equipshow = detail;
			GameObject tabs = Node("装备分类", bagOb, true, typeof(equipbutton));
			// The six category tabs carry Images, one per 分类 button held in btnlist.
			C<equipbutton>(tabs).btnlist = Many("分类", 6, tabs, null, typeof(Image));
			GameObject stones = Node("材料", bagOb, false, typeof(griditem));
			GameObject stoneLine = Prefab("材料条", typeof(itemprefabShow));
			Label("tx", stoneLine);
			C<griditem>(stones).itemPrefab = stoneLine;
			GameObject itemInfo = Node("物品信息框", bagOb, true, typeof(itemmsg));
			Labels(itemInfo, "msg", "des");
			GameObject book = Node("秘籍", bagOb, true, typeof(item), typeof(itemdic));
			Label("itemTxt", book, "青锋剑诀X1");
			// The sample book's item data is set directly; its dic field points at the itemdic on
			// the same object.
			C<item>(book).itemName = "青锋剑诀"; C<item>(book).itemNum = 1; C<item>(book).dic = C<itemdic>(book);
			C<itemdic>(book).itemname = "青锋剑诀秘籍"; C<itemdic>(book).des = "记载青锋剑诀的秘籍，研读之后青锋剑诀可至百级";

			// Alchemy and the pill bag.
			GameObject furnace = Node("丹炉", canvas, false, typeof(danlu), typeof(UIFadeTest));
			GameObject pills = Node("丹囊系统", furnace, true, typeof(dannang));
			GameObject vertical = Node("vertical", pills);
			// Eighteen pill entries sit under vertical, each with a des label, and the list is
			// held by dannang.
			C<dannang>(pills).danList = Many("丹药", 18, vertical, p => Label("des", p), typeof(danyaoPrefab));

			// The shop.
			GameObject shopOb = Node("商城", canvas, false, typeof(shop), typeof(UIFadeTest));
			Labels(shopOb, "元宝数量", "元宝的冷却时间");
			Node("商城列表", shopOb);
			GameObject good = Prefab("商品", typeof(shopitem));
			Labels(good, "itemName", "itemPrice", "itemDes");
			C<shop>(shopOb).商品ITEM = good;
			GameObject confirm = Node("购买面板", shopOb, false, typeof(buysure));
			Label("itemDes", confirm);

			// My skills, the sect, the masters' skills and the martial soul.
			GameObject mySkills = Node("我的技能", canvas, false, typeof(showskill), typeof(UIFadeTest));
			Label("tx", mySkills);
			GameObject skillGrid = Node("grid", mySkills);
			// Ten skill rows under the grid, each with a skillTx label; the grid object itself is
			// assigned to showskill near the end.
			C<showskill>(mySkills).skillItemList = Many("技能", 10, skillGrid, s => Label("skillTx", s), typeof(mySkillItem));
			Label("你没有学会任何技能", mySkills, "你没有学会任何技能");
			GameObject skillInfo = Node("我的技能信息框", mySkills, true, typeof(mySkillMsg));
			Labels(skillInfo, "skillMsg", "skillDes");
			C<mySkillMsg>(skillInfo).技能模板 = mySkills;

			GameObject sect = Node("师门", canvas, false, typeof(shimen), typeof(UIFadeTest));
			Labels(sect, "titletx", "Destx", "经验文本", "潜能文本");
			GameObject masterSkills = Node("NPC技能", canvas, false, typeof(npcskill));
			Labels(masterSkills, "skillTx", "师父描述");
			Node("Grid", masterSkills);
			Label("msgTx", Node("技能信息框", masterSkills, true, typeof(skillmsg)));
			GameObject skillLine = Prefab("技能条", typeof(skillitem));
			Labels(skillLine, "skillDes", "skillDes2");
			C<npcskill>(masterSkills).itemSKill = skillLine;
			// Three master buttons carry menpainpc; the 请教 button below reuses the same component
			// under the NPC panel.
			C<shimen>(sect).NPCList = Many("师父", 3, sect, m => Label("nametx", m), typeof(menpainpc));
			C<shimen>(sect).技能模板 = masterSkills;
			GameObject ask = Node("请教", npcPanel, true, typeof(menpainpc));
			Label("nametx", ask, "请教");
			ns.请教按钮 = ask;

			GameObject soul = Node("武魂", canvas, false, typeof(wuhun), typeof(UIFadeTest));
			Labels(soul, "名称", "灵石数量", "描述", "兽核", "兽核消耗");
			Node("武魂图片", soul, true, typeof(Animator));

			// The cave, its palace, the guard map and the escort's bandits.
			GameObject cave = Node("洞府", canvas, false, typeof(dongfu), typeof(UIFadeTest));
			Label("npcstr", cave);
			GameObject pick = Node("fanpaiziui", cave, false, typeof(UIFadeTest));
			Node("grid", pick);
			GameObject consort = Prefab("仙府npc", typeof(Image), typeof(xianfunpc));
			Label("npcName", consort);
			C<dongfu>(cave).xfnpc = consort;
			Node("pinfeiimage2", cave, true, typeof(Image));
			Label("pinfeinametxt", cave);
			GameObject palace = Node("宫殿UI", cave, false, typeof(gongdian), typeof(UIFadeTest));
			Labels(palace, "rongmao", "gongnvname", "好感度文字", "roomdes", "roomname", "xingzhitx");
			Node("meinvImage", palace, true, typeof(Image));
			GameObject maid = Node("gdnpc", palace, true, typeof(gongdiannpc));
			Label("tx", maid);
			Node("showme", palace, false, typeof(UIFadeTest), typeof(gongdiannpcshow));
			Node("chuqiUI", palace, false, typeof(UIFadeTest));

			GameObject guard = Node("守门", canvas, false, typeof(shoumen), typeof(UIFadeTest));
			Labels(guard, "按钮显示怪名", "房间描写", "房间名");
			GameObject foe = Node("npc守门", guard, false, typeof(npc));
			Label("nameTx", foe);
			C<shoumen>(guard).怪物按钮 = foe;
			C<shoumen>(guard).npcmsg = npcPanel;
			C<gongdian>(palace).chuqiMap = guard;
			// dongfu and gongdian both declare public fields named heimu and heimutx; no object
			// carries those names, so they are set by reflection in one loop to the black screen
			// and its showTx label.
			foreach (MonoBehaviour m in new MonoBehaviour[] { C<dongfu>(cave), C<gongdian>(palace) })
			{
				m.GetType().GetField("heimu").SetValue(m, screen);
				m.GetType().GetField("heimutx").SetValue(m, screenText);
			}

			GameObject escort = Node("镖局", canvas, false, typeof(UIFadeTest));
			// The bandit's label starts as 土匪; its npc fields are set near the end through a
			// lookup by name.
			Label("nameTx", Node("土匪", escort, true, typeof(npc)), "土匪");

			// Leaderboard, small panels, test buttons and effects.
			GameObject board = Node("排行榜", canvas, true, typeof(paihangbang));
			Labels(board, "tx1", "tx2");
			Node("grid", board);
			GameObject banner = Prefab("userbanner", typeof(userbanner));
			Labels(banner, "Name", "Mingci");
			C<paihangbang>(board).userBanner = banner;
			// The inner call creates zuanshi on the canvas, and 钻石ui is its child.
			Node("钻石ui", Node("zuanshi", canvas, true, typeof(zuanshi)));
			Node("qingkong", canvas, true, typeof(qingkong));
			Node("teskill", canvas, true, typeof(teskill));
			Node("lingshitest", canvas, true, typeof(lingshitest));
			Node("test01", canvas, true, typeof(Image), typeof(test01));
			Node("底座", canvas, true, typeof(底座移动));
			GameObject frames = Node("donghua", canvas, true, typeof(SpriteRenderer), typeof(donghua));
			// Three empty sprites give donghua frames to cycle at speed 10.
			C<donghua>(frames).Sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
			C<donghua>(frames).speed = 10;
			GameObject orb = Node("guangqiu", canvas, true, typeof(Renderer), typeof(guangqiu));
			// Fills each slot of guangqiu's existing ani array, so the number of textures follows
			// that array's own length.
			for (int i = 0; i < C<guangqiu>(orb).ani.Length; i++) C<guangqiu>(orb).ani[i] = new Texture();
			GameObject duel = Node("testanimation", canvas, true, typeof(testanimation));
			C<testanimation>(duel).leftnpc = Node("leftnpc", duel, true, typeof(Animator));
			C<testanimation>(duel).rightnpc = Node("rightnpc", duel, true, typeof(Animator));

			// The clips are named after their fields, and the music source is the AudioSource on
			// the same Sound object.
			SoundManager sm = sound.GetComponent<SoundManager>();
			sm.音乐 = sound.GetComponent<AudioSource>();
			sm.主音乐 = new AudioClip { name = "主音乐" };
			sm.战斗音乐 = new AudioClip { name = "战斗音乐" };
			sm.脚步声 = new AudioClip { name = "脚步声" };

			// The rest is wired by name; these fields name their object otherwise.
			C<jishi>(Engine.Find("jishi", true)).shuxing = person;
			C<room>(roomPanel).thisroom = here;
			C<room>(roomPanel).Save = save;
			foreach (string dir in new[] { "westOb", "eastOb", "northOb", "southOb" })
				C<fangxiang>(Engine.Find("房间/" + dir, true)).roomOB = roomPanel;
			// Each NPC button, and the guard and the bandit below, opens the same NPC panel.
			foreach (GameObject b in C<room>(roomPanel).npcbtnList) C<npc>(b).npcmsg = npcPanel;
			C<npc>(foe).npcmsg = npcPanel;
			C<npc>(Engine.Find("土匪", true)).npcmsg = npcPanel;
			C<npc>(Engine.Find("土匪", true)).Name = "土匪";
			C<guanqialist>(world).gridbag = grid;
			C<guanqialist>(world).roomOb = roomPanel;
			C<guanqialist>(world).chekctx = yuanbao;
			gq.gridbag = grid;
			ns.房间 = roomPanel;
			cb.房间 = roomPanel;
			cb.角色控制器 = figures;
			C<zhuxian>(main).juqingnextob = hint;
			C<danlu>(furnace).丹囊系统 = pills;
			C<shop>(shopOb).购买面板 = confirm;
			C<showskill>(mySkills).grid = skillGrid;
			C<showskill>(mySkills).我的技能信息框 = skillInfo;
			C<npcskill>(masterSkills).save = save;
			foreach (GameObject m in C<shimen>(sect).NPCList) C<menpainpc>(m).NPC技能 = masterSkills;
			C<menpainpc>(ask).NPC技能 = masterSkills;
			// The pick panel's first child is the grid node made right after it.
			C<dongfu>(cave).grid = pick.transform.GetChild(0).gameObject;
			// Child index 2 is grid, because tx1 and tx2 were added first as children 0 and 1.
			C<paihangbang>(board).grid = board.transform.GetChild(2).gameObject;
			C<beibao>(bagOb).物品信息框 = itemInfo;
			C<item>(book).物品信息框 = itemInfo;
			C<lingshitest>(Engine.Find("lingshitest", true)).go = person;
			// Runs last so that only fields still empty are filled. The prefabs are passed
			// explicitly because they are kept out of the scene list, and without them their
			// children's fields would stay null.
			AutoWire(feedLine, tip, jobLine, skillPanel, slot, stoneLine, good, skillLine, consort, banner);
		}
	}
}
