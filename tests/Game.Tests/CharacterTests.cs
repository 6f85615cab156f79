/*
 * Drives the character sheet, task panel, kongli, healing and status widgets through a Play
 * session and checks the results by reading saved values with Play.Int, feed and screen text, and
 * Play.Exceptions. Each test starts a guest with p.Guest(), changes stored values with Play.Set,
 * sends clicks and waits through p.Do, and then asserts. Values set before Guest are the ones the
 * start loads, and values set after it change the running game. Two tests dispose one session and
 * open another on the same p.Folder to check what survives a restart.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class CharacterTests
	{

		[Fact]
		public void CharacterSheetShowsTheSavedValuesAndTheRealm()
		{
			using (Play p = new Play())
			{
				Play.Set("maxneili", 1000);
				p.Guest();
				Play.Set("exp", 1234); Play.Set("coin", 56); Play.Set("qianneng", 78);
				Play.Set("hp", 400); Play.Set("maxhp", 300); Play.Set("neili", 900);
				Play.Set("中品灵石", 3); Play.Set("lingqi", 42);
				string s = p.Do("click 角色属性UI openUI", "wait 0.1", "show 人物属性");
				// hp 400 with maxhp 300 is expected as 400/400 in one label and 400/300 in
				// another. The 100 下品灵石 comes from the guest start, since this test never sets it.
				foreach (string t in new[] { "【经验】:1234", "【铜钱】:56", "【潜能】:78", "【内力】:900/1000", "【气血】:400/400", "气血:400/300",
					"下品灵石:100块", "中品灵石:3块", "上品灵石:0块", "灵气:42", "dantianName: 金丹", "真气凝结成丹" })
					Assert.Contains(t, s);
				// Nothing here sets 元宝, so 200 is the value the guest start leaves.
				Assert.Equal(200, Play.Int("元宝"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void DazuoTunaAndLingshiRaiseInternalForce()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Play.Set("neili", 5); Play.Set("maxneili", 100); Play.Set("最大完成关卡", 2);
				p.Do("click 角色属性UI openUI", "click 人物属性 dazuo", "wait 0.1");
				// From 5, one dazuo adds 12 with 最大完成关卡 at 2, giving 17. The auto test below sees
				// 10 with it at 0.
				Assert.Equal(17, Play.Int("neili"));
				Assert.Contains("你开始盘膝打坐,内力增加了12", p.Feed());

				p.Do("click 人物属性 tuna", "wait 0.1");
				// Tuna crushes one 下品灵石 (100 to 99), and neili gains somewhere from 33 to 42, so
				// the check takes a range.
				Assert.Equal(99, Play.Int("下品灵石"));
				Assert.Equal(7, Play.Int("lingqi"));
				Assert.InRange(Play.Int("neili"), 17 + 33, 17 + 42);
				Assert.Contains("你捏碎了一块下品灵石转化为灵气", p.Feed());

				p.Do("click 人物属性 uselingshi 下品灵石", "wait 0.1");
				Assert.Equal(0, Play.Int("下品灵石"));
				// uselingshi crushes all 99 remaining stones at once, giving 99 × 10 = 990 lingqi
				// on top of the 7 that tuna left.
				Assert.Equal(7 + 990, Play.Int("lingqi"));
				Assert.Contains("你捏碎了所有下品灵石", p.Feed());
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void DazuoTunaAndLingshiRefusals()
		{
			using (Play p = new Play())
			{
				p.Guest();
				p.Do("click 角色属性UI openUI", "click 人物属性 dazuo", "wait 0.1");
				// A fresh guest's neili of 20 already counts as full, so dazuo refuses and leaves
				// it at 20.
				Assert.Equal(20, Play.Int("neili"));
				Assert.Contains("内力已满，可以用吐纳继续提高当前内力！", p.Feed());

				p.Do("click 人物属性 uselingshi 中品灵石", "wait 0.1");
				Assert.Contains("你的中品灵石不足!", p.Feed());

				// With no 下品灵石 left, tuna falls back to the single 中品灵石, and lingqi lands at 97.
				Play.Set("下品灵石", 0); Play.Set("中品灵石", 1); Play.Set("lingqi", 0);
				p.Do("click 人物属性 tuna", "wait 0.1");
				Assert.Equal(0, Play.Int("中品灵石"));
				Assert.Equal(97, Play.Int("lingqi"));

				// autodazuo is on so that the refusal can also be checked to switch it off and to
				// show a popup.
				Play.Set("lingqi", 0); Play.Set("autodazuo", 1);
				p.Do("click 人物属性 tuna", "wait 0.1");
				Assert.Contains("你的灵气不足，无法引导内力！", p.Feed());
				Assert.Contains("你的灵气不足，无法引导内力！", p.Show("弹出层"));
				Assert.Equal(0, Play.Int("autodazuo"));

				Play.Set("neili", 0);
				// With the sheet closed, dazuo changes nothing, and neili stays at 0.
				p.Do("click 角色属性UI closeUI", "click 人物属性 dazuo", "wait 0.1");
				Assert.Equal(0, Play.Int("neili"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void TunaPastTwiceTheMaximumRaisesMaxNeiliAndTheRealm()
		{
			using (Play p = new Play())
			{
				p.Guest();
				// 390 plus the tuna gain passes twice maxneili (398), so maxneili rises by one to
				// 200, neili is cut to the new 200 and the realm shown becomes 筑基.
				Play.Set("maxneili", 199); Play.Set("neili", 390); Play.Set("lingqi", 3);
				string s = p.Do("click 角色属性UI openUI", "click 人物属性 tuna", "wait 0.1", "show");
				Assert.Equal(200, Play.Int("maxneili"));
				Assert.Equal(200, Play.Int("neili"));
				Assert.Equal(0, Play.Int("lingqi"));
				Assert.Contains("你的最大内力增强了", s);
				Assert.Contains("弹出提示(Clone)/tx: 内力上限+1", s);
				Assert.Contains("dantianName: 筑基", s);

				// Far below twice the maximum, one lingqi adds only 9 to 12 neili, and maxneili
				// stays the same.
				Play.Set("neili", 50); Play.Set("lingqi", 1);
				p.Do("click 人物属性 tuna", "wait 0.1");
				Assert.Equal(200, Play.Int("maxneili"));
				Assert.InRange(Play.Int("neili"), 59, 62);
				Assert.Equal(0, Play.Int("lingqi"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void AutoDazuoRunsEveryTwoSecondsWhileTheSheetIsOpen()
		{
			using (Play p = new Play())
			{
				p.Guest();
				// With neili and 最大完成关卡 both at 0, the first dazuo adds 10, as checked below.
				Play.Set("neili", 0); Play.Set("最大完成关卡", 0);
				p.Do("click 角色属性UI openUI", "click 人物属性 autodazuocheck", "wait 0.1");
				Assert.Equal(1, Play.Int("autodazuo"));
				// Show escapes line breaks inside a text, so the check uses a literal backslash-n.
				// The label changes while auto is on.
				Assert.Contains("dazuotxt: 取\\n消", p.Show("人物属性"));
				// Six seconds cover about three runs at the two-second interval. Both dazuo and
				// tuna run, and exactly one 下品灵石 is used.
				p.Do("wait 6");
				Assert.Contains("你开始盘膝打坐,内力增加了10", p.Feed());
				Assert.Contains("你盘膝而坐开始吐纳", p.Feed());
				Assert.Equal(99, Play.Int("下品灵石"));

				// Closing the sheet stops the timer. neili is sampled after the close, so a run
				// just before it does not count.
				p.Do("click 角色属性UI closeUI");
				int neili = Play.Int("neili");
				p.Do("wait 6");
				Assert.Equal(neili, Play.Int("neili"));

				p.Do("click 角色属性UI openUI", "wait 0.1");
				// Reopening finds autodazuo reset to 0, so closing also turns auto off. The two
				// clicks then switch it on and off again.
				Assert.Equal(0, Play.Int("autodazuo"));
				p.Do("click 人物属性 autodazuocheck", "click 人物属性 autodazuocheck", "wait 0.1");
				Assert.Contains("你取消了自动打坐", p.Feed());
				Assert.Contains("dazuotxt: 打\\n坐", p.Show("人物属性"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void JishiAddsOneHpASecondUpToTheMaximum()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Play.Set("hp", 100);
				// Five seconds at one hp a second give 105, with a tolerance of one tick either
				// way.
				p.Do("wait 5");
				Assert.InRange(Play.Int("hp"), 104, 106);
				// 202 is the guest's maximum hp (see YunqiRestoresHpAndNeili), so regeneration
				// adds nothing here.
				Play.Set("hp", 202);
				p.Do("wait 3");
				Assert.Equal(202, Play.Int("hp"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void RestartAfterAnHourOfflinePrintsTheOfflineReport()
		{
			string folder;
			using (Play p = new Play())
			{
				p.Guest();
				folder = p.Folder;
				Play.Set("exp", 600); Play.Set("lingqi", 10); Play.Set("元宝", 5);
				// Moving 离线时间 back 3600 makes the next start count one hour offline.
				Play.Set("离线时间", Play.Int("离线时间") - 3600);
			}
			using (Play p = new Play(folder))
			{
				p.Guest();
				string s = p.Feed();
				Assert.Contains("你离线期间打坐获得了4内力", s);
				// 砍柴 has a cooldown of 120 (see TaskPanelListsTasksAndPressingOnePays), and 3600 /
				// 120 = 30 runs. 挑水 needs exp 500, which 600 meets. 采药 is absent because it needs
				// 3000.
				Assert.Contains("砍柴30次", s);
				Assert.Contains("挑水12次", s);
				Assert.DoesNotContain("采药", s);
				// 294 exp = 30 × 5 for 砍柴 plus 12 × 12 for 挑水, using the panel's rewards, and 600
				// + 294 = 894.
				Assert.Contains("你获得了294经验、186潜能", s);
				Assert.Equal(894, Play.Int("exp"));
				Assert.Equal(186, Play.Int("qianneng"));
				Assert.Equal(24, Play.Int("maxneili"));
				// The offline tuna used up all 10 lingqi, and the report leaves 元宝 untouched.
				Assert.Equal(0, Play.Int("lingqi"));
				Assert.Equal(5, Play.Int("元宝"));
				// Moving another hour back, now with lingqi at 0, makes the third start report no
				// tuna while the tasks still run.
				Play.Set("离线时间", Play.Int("离线时间") - 3600);
				Assert.Empty(p.Exceptions);
			}
			using (Play p = new Play(folder))
			{
				p.Guest();
				Assert.Contains("灵气不足，你离线后没有吐纳", p.Feed());
				Assert.Contains("砍柴30次", p.Feed());
			}
		}

		[Fact]
		public void TaskPanelListsTasksAndPressingOnePays()
		{
			using (Play p = new Play())
			{
				p.Guest();
				string s = p.Do("click 任务 open", "wait 0.1", "show 任务");
				foreach (string t in new[] { "Name: 砍柴", "经验:5", "潜能3", "Name: 挑水", "经验:12", "Name: 采药", "潜能20" })
					Assert.Contains(t, s);
				int now = Play.Int("jishi");
				// Pressing the first row (砍柴) pays its 5 exp, 5 coin and 3 潜能. The checks allow up
				// to two more of each.
				p.Do("click 任务条(Clone) OnClick", "wait 0.1");
				Assert.InRange(Play.Int("exp"), 5, 7);
				Assert.InRange(Play.Int("coin"), 5, 7);
				Assert.InRange(Play.Int("qianneng"), 3, 5);
				// 任务/砍柴 stores the jishi value at which the cooldown ends, 120 ahead. One more is
				// allowed in case jishi ticks during the wait.
				Assert.InRange(Play.Int("任务/砍柴"), now + 120, now + 121);
				Assert.Contains("你开始做[砍柴]任务", p.Feed());
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void TaskCooldownAndExpRefusals()
		{
			using (Play p = new Play())
			{
				p.Guest();
				p.Do("click 任务 open", "wait 0.1");
				// The first press pays and starts the cooldown, and the later presses land inside
				// it.
				for (int i = 0; i < 6; i++) p.Do("click 任务条(Clone) OnClick");
				int exp = Play.Int("exp");
				p.Do("click 任务条(Clone) OnClick", "wait 0.1");
				Assert.Equal(exp, Play.Int("exp"));
				Assert.Contains("冷却时间还有0时1", p.Feed());

				// 挑水 needs exp 500, which this guest lacks, so nothing is paid and 任务/挑水 stays 0.
				p.Do("click 任务条(Clone)#2 OnClick", "wait 0.1");
				Assert.Contains("经验达到500才可以进行挑水", p.Feed());
				Assert.Equal(0, Play.Int("任务/挑水"));
				p.Do("click 任务条(Clone)#3 guaji", "wait 0.1");
				Assert.Contains("经验达到3000才可以进行采药", p.Feed());
				// A refused guaji leaves job.guajiItem unset.
				Assert.Null(Engine.Find("任务", true).GetComponent<job>().guajiItem);
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void IdleTaskRunsFromJishiWhileTheTaskPanelIsOpen()
		{
			using (Play p = new Play())
			{
				p.Guest();
				// exp 500 unlocks 挑水 for the second part of the test.
				Play.Set("exp", 500);
				p.Do("click 任务 open", "wait 0.1", "click 任务条(Clone) guaji", "wait 0.1");
				Assert.Contains("BtnTx: 挂机中", p.Show("任务"));
				// The idle task is driven by jishi, so the 砍柴 cooldown value is set within 1.5 s.
				p.Do("wait 1.5");
				Assert.True(Play.Int("任务/砍柴") > 0);

				// Only one row idles at a time: choosing 挑水 turns the 砍柴 button back to 放置.
				p.Do("click 任务条(Clone)#2 guaji", "wait 1.5");
				Assert.Contains("BtnTx: 放置", p.Show("任务条(Clone)"));
				Assert.Contains("BtnTx: 挂机中", p.Show("任务条(Clone)#2"));
				Assert.True(Play.Int("任务/挑水") > 0);

				p.Do("click 任务 close");
				int exp = Play.Int("exp");
				// Clearing the 挑水 cooldown would let it pay again, so unchanged exp after 3 s
				// shows that closing the panel stopped the idle task.
				Play.Set("任务/挑水", 0);
				p.Do("wait 3");
				Assert.Equal(exp, Play.Int("exp"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void KongliStepsWithinAFortiethOfMaxNeili()
		{
			using (Play p = new Play())
			{
				p.Guest();
				// With maxneili 80 the cap is 80 / 40 = 2, so one step up to 1 is allowed.
				Play.Set("maxneili", 80);
				p.Do("click kongli open", "click kongli add 1", "wait 0.1");
				Assert.Equal(1, Play.Int("kongli"));
				Assert.Contains("neiliNumTxt: 1", p.Show("kongli"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void KongliLoadsTheStoredValueAndKeepsItsBounds()
		{
			using (Play p = new Play())
			{
				// Both values are set before Guest, so the start loads 2 as the stored kongli.
				Play.Set("maxneili", 120); Play.Set("kongli", 2);
				p.Guest();
				p.Do("click kongli open", "wait 0.1");
				Assert.Contains("neiliNumTxt: 2", p.Show("kongli"));
				p.Do("click kongli add 1", "wait 0.1");
				Assert.Equal(3, Play.Int("kongli"));
				// 120 / 40 = 3 is the cap, so the second add is refused with a popup and kongli
				// stays at 3.
				p.Do("click kongli add 1", "wait 0.1");
				Assert.Equal(3, Play.Int("kongli"));
				Assert.Contains("最大内力不足，无法设置更高伤害", p.Show("弹出层"));
				// Four steps down from 3 stop at 0, so the fourth click does not go negative.
				for (int i = 0; i < 4; i++) p.Do("click kongli add -1");
				Assert.Equal(0, Play.Int("kongli"));
				Assert.Contains("neiliNumTxt: 0", p.Show("kongli"));
				p.Do("click kongli back");
				Assert.False(Engine.Find("kongli", true).activeSelf);
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void YunqiRestoresHpAndNeili()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Play.Set("hp", 50); Play.Set("neili", 5);
				p.Do("click liaoshang yunqi", "wait 0.1");
				// yunqi fills both values to the guest's maxima, 202 hp and 20 neili.
				Assert.Equal(202, Play.Int("hp"));
				Assert.Equal(20, Play.Int("neili"));
				Assert.Contains("开始疗伤", p.Feed());
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void HealingRefusesWhenFullAndDazuoAddsNeili()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Play.Set("hp", 202);
				// hp 202 is full and neili is still at its starting 20, so both clicks refuse.
				p.Do("click liaoshang yunqi", "click liaoshang dazuo", "wait 0.1");
				Assert.Contains("你当前气血充沛无需疗伤!", p.Show("弹出层"));
				Assert.Contains("内力已满，无需打坐！", p.Feed());
				Play.Set("neili", 10);
				p.Do("click liaoshang dazuo", "wait 0.1");
				// From 10, dazuo in this panel adds one or two.
				Assert.InRange(Play.Int("neili"), 11, 12);
				Assert.Contains("你开始盘膝打坐,内力增加了", p.Feed());
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void StatusWidgetsShowTheirValues()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Play.Set("行动力", 7); Play.Set("灵草", 12); Play.Set("元宝", 345);
				string s = p.Do("wait 0.1", "show");
				Assert.Contains("xingdongliTx: 行动力:7", s);
				Assert.Contains("灵草数量显示: 灵草数量:12", s);
				Assert.Contains("showyaunbao/tx:   345", s);
				Assert.Contains("showmename/tx: 【名号】未有名号", s);
				// mailei starts at 0 and becomes 1 after exp 6000 and 元宝 123456 are both set.
				Assert.Equal(0, Play.Int("mailei"));
				Play.Set("exp", 6000); Play.Set("元宝", 123456);
				p.Do("wait 0.1");
				Assert.Equal(1, Play.Int("mailei"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void NameWidgetShowsTheNickname()
		{
			using (Play p = new Play())
			{
				// The nickname is written to PlayerPrefs before Guest, so the start reads it.
				PlayerPrefs.SetString("nickname", "李逍遥");
				p.Guest();
				Assert.Contains("showmename/tx: 【名号】李逍遥", p.Show());
			}
		}

		[Fact]
		public void NeiliBarEasesUpAndDropsAtOnce()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Image bar = Engine.Find("进度条", true).GetComponent<Image>();
				Play.Set("neili", 10);
				// Six seconds let the bar settle at 10 / 20 = 0.5, which fits a guest neili
				// maximum of 20.
				p.Do("wait 6");
				Assert.Equal(0.5f, bar.fillAmount, 3);
				Play.Set("neili", 20);
				// A rise eases in, so one second later the bar is only part of the way from 0.5 to
				// 1.
				p.Do("wait 1");
				Assert.InRange(bar.fillAmount, 0.55f, 0.65f);
				p.Do("wait 5");
				Assert.Equal(1f, bar.fillAmount, 3);
				Play.Set("neili", 5);
				// A drop shows at once: 5 / 20 = 0.25 within 0.1 s.
				p.Do("wait 0.1");
				Assert.Equal(0.25f, bar.fillAmount, 3);
			}
		}
	}
}
