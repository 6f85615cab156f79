/*
 * Plays the 江湖 chapters through Play sessions: browsing and entering chapters, moving by exit
 * buttons, talking to and fighting NPCs, idle play and the chapter-end award. Enter opens and
 * enters the selected chapter, Go clicks exits by direction, Talk opens an NPC and talks, and Win
 * fights the room's npc1 with 1000 attack. ToTheLastFoe chains these along chapter 1's story. On
 * checks that a path is an active object, Text reads a Text component and Me gets the player's
 * fighter. Clean fails with the session's exceptions joined into the message.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ChapterTests
	{
		static bool On(string path) { return Engine.Find(path, false) != null; }
		static string Text(string path) { return Engine.Find(path, true).GetComponent<UnityEngine.UI.Text>().text; }
		static zhandoushuxing Me() { return Engine.Find("战斗界面/我方", true).GetComponent<zhandoushuxing>(); }

		static void Clean(Play p) { Assert.True(p.Exceptions.Count == 0, string.Join("\n", p.Exceptions)); }

		static void Enter(Play p) { p.Do("click 江湖 openUI", "click 江湖 enter"); }
		static void Go(Play p, params string[] dirs) { foreach (string d in dirs) p.Do("click 房间/" + d + "Ob OnClick"); }
		static void Talk(Play p, string npc = "npc1") { p.Do("click 房间/" + npc + " OnClick", "click NPC信息 talk"); }

		/// <summary>Fights the room's first NPC with a strong blade and waits for the win.</summary>
		static void Win(Play p)
		{
			// With 1000 attack, a tenth of a second of fighting is enough for the win the assert
			// needs.
			Play.Set("equipAtk", 1000);
			p.Do("click 房间/npc1 OnClick", "click NPC信息 fight", "wait 0.1");
			Assert.True(On("战斗结束UI"));
		}

		/// <summary>From a fresh start: the story up to the last foe, standing in 破庙.</summary>
		static void ToTheLastFoe(Play p)
		{
			// Chapter 1's order is: talk to 老船夫 at 小桥, go west to 村口 and talk to 村长, then go east
			// twice to 山道. There, beat 泼皮, who blocks the north exit, leave the fight and go north
			// to 破庙.
			Enter(p);
			Talk(p);
			Go(p, "west");
			Talk(p);
			Go(p, "east", "east");
			Win(p);
			p.Do("click 战斗界面 taopao");
			Go(p, "north");
		}

		[Fact]
		public void ChaptersAreBrowsedAndTheFirstIsEntered()
		{
			using (Play p = new Play())
			{
				// rightBtn moves to chapter 2, and the panel shows its number, title and monster
				// line; leftBtn returns to chapter 1.
				p.Guest().Do("click 江湖 openUI", "click 江湖 rightBtn");
				Assert.Contains("江湖/zhangjie: 第2章\nCanvas/江湖/zhangjieDes: 九曲回廊\nCanvas/江湖/zhangjieMonster: 沈家庄夜半歌声", p.Show("江湖"));
				p.Do("click 江湖 leftBtn", "click 江湖 enter");
				Assert.False(On("江湖"));
				Assert.Equal("小桥", Text("房间/房间名称"));
				Assert.Equal("提示:对话老船夫", Text("剧情提示/tx"));
				Clean(p);
			}
		}

		[Fact]
		public void TheTrialEndsWhereSixDigitYuanbaoMeetFortyMinutes()
		{
			using (Play p = new Play())
			{
				p.Guest().Do("click 江湖 openUI");
				// Six-digit 元宝 together with jishi 2400, which is 40 minutes, ends the trial: the
				// bb panel shows and 元宝 drops to 0.
				Play.Set("元宝", 123456); Play.Set("jishi", 2400);
				p.Do("wait 0.1", "click 江湖 rightBtn");
				Assert.True(Play.Active("江湖/bb"));
				Assert.Equal(0, Play.Int("元宝"));
				Clean(p);
			}
		}

		[Fact]
		public void IdlePlayLogsTheStepsPaysAChapterForOneYuanbaoAndStops()
		{
			using (Play p = new Play())
			{
				p.Guest();
				// Idle play needs a finished chapter and costs one 元宝 per chapter. With 1 元宝, one
				// round runs and pays exp +500 and coin +300, then play stops for lack of 元宝.
				Play.Set("最大完成关卡", 1);
				Play.Set("元宝", 1);
				int exp = Play.Int("exp"), coin = Play.Int("coin");
				p.Do("click 江湖 openUI", "click 江湖 openfangziui");
				Assert.True(On("江湖/放置UI"));
				p.Do("click 江湖 fangzhi", "wait 0.1");
				Assert.Equal("取消放置", Text("放置按钮文字"));
				Assert.Contains("放置系统启动，请等待！", p.Show("信息滚动框"));
				p.Do("wait 3");
				string feed = p.Show("信息滚动框");
				Assert.Contains("你和老船夫进行了对话", feed);
				Assert.Contains("你击败了山贼头目", feed);
				Assert.Contains("你获得500点经验,200点潜能,300铜钱, 10颗灵石", feed);
				Assert.Contains("你消耗了1元宝", feed);
				Assert.Contains("你的元宝数量不足,挂机已经停止！", feed);
				Assert.Equal(0, Play.Int("元宝"));
				Assert.Equal(exp + 500, Play.Int("exp"));
				Assert.Equal(coin + 300, Play.Int("coin"));
				// the last story row (chapter 4's final foe) is in the idle round too
				Play.Set("最大完成关卡", 4);
				Play.Set("元宝", 1);
				// Three rightBtn clicks move from chapter 1 to chapter 4 before idle play starts.
				p.Do("click 江湖 rightBtn", "click 江湖 rightBtn", "click 江湖 rightBtn", "click 江湖 fangzhi", "wait 3");
				Assert.Contains("你击败了玄冥国师", p.Show("信息滚动框"));
				Clean(p);
			}
		}

		[Fact]
		public void TheRoomShowsItsExitsAndAnExitMovesThere()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Enter(p);
				// Each exit button is labelled with the room it leads to, and 小桥 has no north
				// exit.
				string room = p.Show("房间");
				Assert.Contains("房间/房间描述文字: 一座青石小桥", room);
				Assert.Contains("房间/westOb/tx: 村口", room);
				Assert.Contains("房间/eastOb/tx: 山道", room);
				Assert.Contains("房间/southOb/tx: 溪边", room);
				Assert.Contains("房间/npc1/nameTx: 老船夫", room);
				Assert.False(On("房间/northOb"));
				Go(p, "west");
				Assert.Equal("村口", Text("房间/房间名称"));
				Assert.Contains("房间/npc2/nameTx: 小黄狗", p.Show("房间"));
				// Moving plays a one-shot on the Sound object's AudioSource, read back through
				// lastOneShot.
				Assert.Equal("脚步声", Engine.Find("Sound", true).GetComponent<AudioSource>().lastOneShot.name);
				Clean(p);
			}
		}

		[Fact]
		public void AnNpcPanelShowsItsDataAndTalkAdvancesTheStory()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Enter(p);
				p.Do("click 房间/npc1 OnClick");
				Assert.Contains("NPC信息/npcdes: 一个头戴斗笠的老船夫", p.Show("NPC信息"));
				// The boatman's panel offers talk and spar but not 请教 or action. Talking moves 主线
				// to 1 and the hint to 村长.
				Assert.True(On("NPC信息/对话按钮") && On("NPC信息/切磋按钮"));
				Assert.False(On("NPC信息/请教") || On("NPC信息/动作按钮"));
				p.Do("click NPC信息 talk", "wait 0.1");
				Assert.Contains("老船夫:这位小哥面生得很", p.Show("信息滚动框"));
				Assert.Equal("提示:对话村长", Text("剧情提示/tx"));
				Assert.Equal(1, Play.Int("主线"));
				Clean(p);
			}
		}

		[Fact]
		public void AFightRunsRoundsAndAWinAdvancesTheStory()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Enter(p);
				Talk(p);
				Go(p, "west");
				Talk(p);
				Go(p, "east", "east");
				int shouhe = Play.Int("兽核"), coin = Play.Int("coin");
				// After 3.2 s the fight is still running, and the cloned feed rows hold both
				// sides' moves.
				p.Do("click 房间/npc1 OnClick", "click NPC信息 fight", "wait 3.2");
				Assert.True(On("战斗界面"));
				string feed = p.Show("信息滚动框");
				Assert.Matches("\\(Clone\\):   你[^\\n]*一招[^\\n]*泼皮[^\\n]*青蛇武魂对泼皮造成", feed);
				Assert.Matches("\\(Clone\\):   泼皮[^\\n]*一招[^\\n]*你.*你<color=#\\w+>", feed);
				Assert.StartsWith("气血:", Text("战斗界面/diTx"));
				Assert.Equal("泼皮", Text("战斗界面/敌方名字"));
				// Raising equipAtk mid-fight lets the next 3.2 s finish it: the foe's bar reads
				// 0/60, coin rises by 30 and 兽核 grows.
				Play.Set("equipAtk", 1000);
				p.Do("wait 3.2");
				Assert.True(On("战斗结束UI"));
				Assert.Contains("你击败了泼皮!!", p.Show("信息滚动框"));
				Assert.Equal("气血:0/60", Text("战斗界面/diTx"));
				Assert.True(Play.Int("兽核") > shouhe);
				Assert.Equal(coin + 30, Play.Int("coin"));
				Assert.Equal("提示:击败山贼头目", Text("剧情提示/tx"));
				p.Do("click 战斗界面 taopao");
				Assert.False(On("战斗界面"));
				Clean(p);
			}
		}

		[Fact]
		public void TheLastFoeEndsTheChapterWithItsAwardPaidOnce()
		{
			using (Play p = new Play())
			{
				p.Guest();
				ToTheLastFoe(p);
				// exp rises by 700: the 500 in the award text plus 200 more. The 元宝 button pays 10
				// once and then hides.
				int exp = Play.Int("exp"), yuanbao = Play.Int("元宝");
				Win(p);
				p.Do("wait 0.5");
				Assert.Equal(1, Play.Int("最大完成关卡"));
				Assert.Equal(1, Play.Int("关卡结束"));
				Assert.Contains("关卡结束界面/奖励语句: 你获得了\\n500点经验\\n200点潜能\\n300铜板\\n10块下品灵石\\n5枚兽核", p.Show("关卡结束界面"));
				Assert.Equal(exp + 200 + 500, Play.Int("exp"));
				p.Do("click 关卡结束界面 获取元宝");
				Assert.Equal(yuanbao + 10, Play.Int("元宝"));
				Assert.False(On("关卡结束界面/元宝按钮"));
				// Closing the end panel hides it along with the room and fight screens. Reopening
				// 江湖 and closing the 屏幕 shield brings it back.
				p.Do("click 关卡结束界面 close");
				Assert.False(On("关卡结束界面") || On("房间") || On("战斗界面"));
				Assert.Equal(2, Play.Int("yindao"));
				p.Do("click 江湖 openUI", "click 屏幕/挡板 close");
				Assert.True(On("关卡结束界面"));
				Player.Host.Stop();
				Clean(p);
			}
		}

		[Fact]
		public void SecondChapterPlaysToItsEndAndItsFoxFightsOnlyAfterTheTeacher()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Play.Set("最大完成关卡", 1);
				// Chapter 2 starts at 九曲廊. Its fox offers no spar button until the talk that
				// follows the first fight.
				p.Do("click 江湖 openUI", "click 江湖 rightBtn", "click 江湖 enter");
				Assert.Equal("九曲廊", Text("房间/房间名称"));
				Talk(p);
				Go(p, "east", "north");
				p.Do("click 房间/npc1 OnClick");
				Assert.Equal("狐妖", Text("NPC信息/npcname"));
				Assert.False(On("NPC信息/切磋按钮"));
				p.Do("click NPC信息 back");
				Go(p, "south", "west", "south");
				Win(p);
				p.Do("click 战斗界面 taopao");
				Go(p, "north", "east");
				Talk(p);
				Go(p, "north");
				p.Do("click 房间/npc1 OnClick");
				Assert.True(On("NPC信息/切磋按钮"));
				Win(p);
				p.Do("wait 0.5");
				// Beating the fox ends chapter 2, raising 最大完成关卡 to 2 with a 1000-exp award.
				Assert.Equal(2, Play.Int("最大完成关卡"));
				Assert.Contains("1000点经验", p.Show("关卡结束界面"));
				p.Do("click 关卡结束界面 close");
				Clean(p);
			}
		}

		[Fact]
		public void TheBlockedExitOpensOnlyAfterItsNpcIsBeaten()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Enter(p);
				// From 小桥, east then north tries 山道's north exit, which 泼皮 blocks until he is
				// beaten.
				Go(p, "east", "north");
				Assert.Contains("泼皮拦住了你的去路!", p.Show("弹出层"));
				Assert.Equal("山道", Text("房间/房间名称"));
				Win(p);
				p.Do("click 战斗界面 taopao");
				Go(p, "north");
				Assert.Equal("破庙", Text("房间/房间名称"));
				Clean(p);
			}
		}

		[Fact]
		public void TheStoryMovesOnlyInItsOrder()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Enter(p);
				// Steps taken out of order change nothing. 村长 first gives a refusal, a second
				// boatman talk keeps 主线 at 1, and beating 泼皮 before talking to 村长 keeps it there
				// too.
				Go(p, "west");
				Talk(p);
				p.Do("wait 0.1");
				Assert.Contains("村长好想没什么想跟你说的", p.Show("信息滚动框"));
				Assert.Equal("提示:对话老船夫", Text("剧情提示/tx"));
				Go(p, "east");
				Talk(p);
				Talk(p);
				p.Do("wait 0.1");
				Assert.Equal(1, Play.Int("主线"));
				Assert.Equal("提示:对话村长", Text("剧情提示/tx"));
				Go(p, "east");
				Win(p);
				p.Do("click 战斗界面 taopao");
				Assert.Equal(1, Play.Int("主线"));
				Assert.Equal("提示:对话村长", Text("剧情提示/tx"));
				Clean(p);
			}
		}

		[Fact]
		public void AFightIsWonOrLost()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Enter(p);
				// With hp 1 the fight is lost within 3.2 s. With hp 200, wuhun_lv 3 and equipAtk
				// 40, 老船夫 is beaten within 0.1 s.
				Play.Set("hp", 1);
				p.Do("click 房间/npc1 OnClick", "click NPC信息 fight", "wait 3.2");
				Assert.True(On("战斗结束失败UI"));
				Assert.False(On("战斗结束UI"));
				Assert.Contains("你挂了", p.Show("信息滚动框"));
				p.Do("click 战斗界面 taopao");
				Assert.False(On("战斗界面"));
				Play.Set("hp", 200);
				Play.Set("wuhun_lv", 3);
				Play.Set("equipAtk", 40);
				p.Do("click 房间/npc1 OnClick", "click NPC信息 fight", "wait 0.1");
				Assert.True(On("战斗结束UI"));
				Assert.False(On("战斗结束失败UI"));
				Assert.Contains("你击败了老船夫!!", p.Show("信息滚动框"));
				Player.Host.Stop();
				Clean(p);
			}
		}

		[Fact]
		public void HealsInAFightNeedTheirMeans()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Enter(p);
				Play.Set("hp", 50);
				p.Do("click 房间/npc1 OnClick", "click NPC信息 fight");
				// liaoshang heals a tenth of maxhp2, capped at maxhp2, for 2 neili. With 0 neili
				// it is refused and HP stays the same.
				int hp = Me().HP, neili = Play.Int("neili");
				p.Do("click 战斗精灵 liaoshang", "wait 0.1");
				Assert.Contains("你深吸了一口气", p.Show("信息滚动框"));
				Assert.Equal(Math.Min(hp + Play.Int("maxhp2") / 10, Play.Int("maxhp2")), Me().HP);
				Assert.Equal(Me().HP, Play.Int("hp"));
				Assert.Equal(neili - 2, Play.Int("neili"));
				Play.Set("neili", 0);
				p.Do("click 战斗精灵 liaoshang", "wait 0.1");
				Assert.Contains("你的内力不足，无法回复气血", p.Show("信息滚动框"));
				Assert.Equal(Math.Min(hp + Play.Int("maxhp2") / 10, Play.Int("maxhp2")), Me().HP);
				string[] pills = { "下品", "中品", "上品" };
				string[] clicks = { "huifu", "huifu2", "huifu3" };
				// Pill i heals 50 << i, that is 50, 100 and 200 for 下品, 中品 and 上品, capped at
				// maxhp2. Each is refused when none is owned and otherwise uses up the one set; hp
				// follows the fight's HP.
				for (int i = 0; i < 3; i++)
				{
					int before = Me().HP;
					p.Do("click 战斗精灵 " + clicks[i], "wait 0.1");
					Assert.Contains("你没有足够的百草丹[" + pills[i] + "]", p.Show("信息滚动框"));
					Assert.Equal(before, Me().HP);
					Play.Set("百草丹[" + pills[i] + "]", 1);
					p.Do("click 战斗精灵 " + clicks[i], "wait 0.1");
					Assert.Equal(Math.Min(before + 50 * (1 << i), Play.Int("maxhp2")), Me().HP);
					Assert.Equal(0, Play.Int("百草丹[" + pills[i] + "]"));
					Assert.Equal(Me().HP, Play.Int("hp"));
				}
				Assert.Contains("你服用了百草丹，感觉气血稳定了下来", p.Show("信息滚动框"));
				p.Do("click 战斗界面 taopao");
				Clean(p);
			}
		}

		[Fact]
		public void ChapterGatesHoldUntilTheChapterBeforeIsDone()
		{
			using (Play p = new Play())
			{
				// Three rightBtn clicks reach chapter 3 and a lock notice. One leftBtn to chapter
				// 2 refuses entry, and another to chapter 1 refuses idle play before any chapter
				// is done. With one chapter done but 0 元宝, idle play is still refused and the
				// button keeps 开始放置.
				p.Guest().Do("click 江湖 openUI", "click 江湖 rightBtn", "click 江湖 rightBtn", "click 江湖 rightBtn");
				Assert.Equal("第3章", Text("江湖/zhangjie"));
				Assert.Contains("完成第1章解锁更多关卡!", p.Show("弹出层"));
				p.Do("click 江湖 leftBtn", "click 江湖 enter");
				Assert.Contains("你需要先完成第1章", p.Show("弹出层"));
				Assert.False(On("房间"));
				p.Do("click 江湖 leftBtn", "click 江湖 fangzhi", "wait 0.1");
				Assert.Contains("必须先通关才可以放置！", p.Show("信息滚动框"));
				Play.Set("最大完成关卡", 1);
				Play.Set("元宝", 0);
				p.Do("click 江湖 fangzhi", "wait 0.1");
				Assert.Contains("你的元宝数量不足！", p.Show("信息滚动框"));
				Assert.Equal("开始放置", Text("放置按钮文字"));
				Clean(p);
			}
		}

		[Fact]
		public void AMasterCanBeAskedAndADogTeased()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Enter(p);
				Go(p, "west");
				// In 村口, npc2 is 小黄狗, with an action button instead of spar. The action shows text
				// on 屏幕/挡板, and songli gets a refusal line.
				p.Do("click 房间/npc1 OnClick", "click NPC信息 back", "click 房间/npc2 OnClick");
				Assert.Contains("NPC信息/npcdes: 一只毛色金黄的小土狗", p.Show("NPC信息"));
				Assert.True(On("NPC信息/动作按钮"));
				Assert.False(On("NPC信息/切磋按钮"));
				p.Do("click NPC信息 动作展示");
				Assert.Contains("屏幕/挡板/showTx: 你蹲下身子逗弄小黄狗", p.Show("屏幕"));
				p.Do("click 屏幕/挡板 close", "click NPC信息 songli", "wait 0.1");
				Assert.False(On("屏幕"));
				Assert.Contains("小黄狗:不要，今年过节不送礼", p.Show("信息滚动框"));
				p.Do("click NPC信息 back", "click 房间 back");
				Play.Set("最大完成关卡", 2);
				// With two chapters done, two rightBtn clicks reach chapter 3, where north then
				// west finds 剑池长老, whose 请教 is refused.
				p.Do("click 江湖 openUI", "click 江湖 rightBtn", "click 江湖 rightBtn", "click 江湖 enter");
				Go(p, "north", "west");
				p.Do("click 房间/npc1 OnClick");
				Assert.Equal("剑池长老", Text("NPC信息/npcname"));
				Assert.True(On("NPC信息/请教"));
				p.Do("click NPC信息 qingjiao", "wait 0.1");
				Assert.Contains("这太唐突了,我还没有心理准备", p.Show("信息滚动框"));
				Clean(p);
			}
		}
	}
}
