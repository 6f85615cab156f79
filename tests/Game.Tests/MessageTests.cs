/*
 * These tests cover the message feed, drifting pop-up tips, the typed story, the leaderboard,
 * reset buttons, small panels, the guide and bag items. Each test opens a Play session, drives the
 * game with typed click and wait commands, and reads results through PlayerPrefs, Engine.Find and
 * the text dump from Show. Messages are posted by writing the tishiwenzi or tishiwenzi2 key, which
 * the game reads on a later frame. Nearly every test ends by asserting that the game logged no
 * exception.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class MessageTests
	{
		/// <summary>
		/// Path of the main feed's line container; each posted message becomes a child named
		/// 信息(Clone) under it.
		/// </summary>
		const string Feed = "信息滚动框/Textslidermessage_parents";

		/// <summary>
		/// Live passes false, and the tests use it where a closed or destroyed object must come
		/// back null. Any passes true, the same form Play.Active uses before reading activeSelf.
		/// </summary>
		static GameObject Live(string path) { return Engine.Find(path, false); }
		static GameObject Any(string path) { return Engine.Find(path, true); }
		static string Text(string path) { return Any(path).GetComponent<Text>().text; }
		/// <summary>
		/// A missing container counts as zero lines instead of throwing, so a cleared or closed
		/// feed reads as 0.
		/// </summary>
		static int Lines(string path) { GameObject go = Live(path); return go == null ? 0 : go.transform.childCount; }

		/// <summary>
		/// Writes the message key, then waits 0.02 s so the game can read it before the next write.
		/// Without the wait, the twenty writes in a loop would overwrite each other and be read as
		/// one.
		/// </summary>
		static void Say(Play p, string key, string text)
		{
			PlayerPrefs.SetString(key, text);
			p.Do("wait 0.02");
		}


		[Fact]
		public void AMessageBecomesAFeedLine()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Say(p, "tishiwenzi", "你来到了小桥");
				Assert.Contains(Feed + "/信息(Clone):   你来到了小桥", p.Show());
				// The key reads back empty, which shows the game consumed the message.
				Assert.Equal("", PlayerPrefs.GetString("tishiwenzi"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void FeedKeepsEighteenLinesGoesToTheSkillPanelWhileUpAndClears()
		{
			using (Play p = new Play())
			{
				p.Guest();
				// Twenty messages go into a feed that keeps 18, so 消息1 and 消息2 are dropped and 消息3
				// to 消息20 stay.
				for (int i = 1; i <= 20; i++) Say(p, "tishiwenzi", "消息" + i);
				p.Do("wait 0.1");
				string feed = p.Show("信息滚动框");
				Assert.Equal(18, Lines(Feed));
				// The trailing \n keeps "消息2" from matching inside "消息20".
				Assert.DoesNotContain("消息2\n", feed);
				Assert.Contains("消息3\n", feed);
				Assert.Contains("消息20\n", feed);

				p.Do("click 信息滚动框 clearAll", "wait 0.1");
				Assert.Equal(0, Lines(Feed));

				// While the battle skill panel is open, a message lands in its own 技能滚动框 and the
				// main feed stays at zero lines.
				p.FightFirstNpc();
				p.Do("click 战斗界面/grid open", "click 信息滚动框 clearAll", "wait 0.1");
				Say(p, "tishiwenzi", "技能说明");
				Assert.Contains("技能滚动框/Textslidermessage_parents/信息(Clone):   技能说明", p.Show("战斗界面"));
				Assert.Equal(0, Lines(Feed));

				// Once the panel is closed, messages go to the main feed again; taopao then leaves
				// the fight.
				p.Do("click 战斗界面/grid close", "wait 0.1");
				Say(p, "tishiwenzi", "回到信息框");
				Assert.Contains(Feed + "/信息(Clone):   回到信息框", p.Show());
				p.Do("click 战斗界面 taopao");
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void ATipDriftsDownAndIsDestroyedBelowMinus50()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Say(p, "tishiwenzi2", "你的灵草数量不足!");
				// After 1 s the tip sits between y -50 and -20 at x 0. After another 0.5 s it is
				// lower but still alive. After 0.6 s more it is gone.
				p.Do("wait 1");
				GameObject tip = Live("弹出层/弹出提示(Clone)");
				Assert.NotNull(tip);
				Assert.Equal("你的灵草数量不足!", Text("弹出层/弹出提示(Clone)/tx"));
				float y = tip.transform.localPosition.y;
				Assert.InRange(y, -50f, -20f);
				Assert.Equal(0f, tip.transform.localPosition.x);
				p.Do("wait 0.5");
				Assert.True(tip.transform.localPosition.y < y);
				Assert.NotNull(Live("弹出层/弹出提示(Clone)"));
				p.Do("wait 0.6");
				Assert.Null(Live("弹出层/弹出提示(Clone)"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void TheStoryTypesLetterByLetterThenPlaysTheQueuedOne()
		{
			using (Play p = new Play())
			{
				p.Do("click Login youke", "wait 1");
				List<string> seen = new List<string>();
				// Inserts a second story while the first is still typing. Sampling 300 frames at
				// 0.02 s covers 6 s.
				p.Do("click 剧情 insertJuqing 山路崎岖");
				for (int i = 0; i < 300; i++)
				{
					string t = Text("剧情/tishiwenzi");
					// Only changed texts are recorded, so seen holds the distinct stages: a
					// partial "你打", the full first story, a partial "山路" and, last of all, the
					// full inserted story.
					if (seen.Count == 0 || seen[seen.Count - 1] != t) seen.Add(t);
					p.Do("wait 0.02");
				}
				Assert.Contains("你打", seen);
				Assert.Contains("你打开香炉，只见一个圆溜溜的小药丸，呈红色，一股丹丹的丹香缓缓飘来", seen);
				Assert.Contains("山路", seen);
				Assert.Equal("山路崎岖", seen[seen.Count - 1]);
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void TheLeaderboardShowsFourRows()
		{
			using (Play p = new Play())
			{
				p.Guest();
				string board = p.Show("排行榜");
				Assert.Equal(4, Lines("排行榜/grid"));
				// The regexes count four name rows and four rank rows in the board's dump.
				Assert.Equal(4, Regex.Matches(board, "userbanner\\(Clone\\)/Name: 名字\\d+\n").Count);
				Assert.Equal(4, Regex.Matches(board, "userbanner\\(Clone\\)/Mingci: （第\\d+名）\n").Count);
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void ResetButtonsClearEverySavedValueSoTheNextStartIsFresh()
		{
			// The same reset check runs for three buttons; Main Camera is quoted because its name
			// has a space.
			foreach (string button in new[] { "qingkong onclick", "teskill onClick", "\"Main Camera\" deleteALL" })
			{
				string folder;
				using (Play p = new Play())
				{
					p.Guest();
					Play.Set("元宝", 5);
					p.Do("click " + button, "wait 0.1");
					Assert.Equal(0, Play.Int("首发元宝"));
					Assert.Equal(0, Play.Int("元宝"));
					Assert.Empty(p.Exceptions);
					// The save folder is kept so the second session starts on the same saved data.
					folder = p.Folder;
				}
				using (Play p = new Play(folder))
				{
					// After the reset, a new guest start shows 200 yuanbao again.
					p.Guest().Do("wait 0.1");
					Assert.Contains("showyaunbao/tx:   200", p.Show());
				}
			}
		}

		[Fact]
		public void LingshitestSetsEachStoneCountToOne()
		{
			using (Play p = new Play())
			{
				p.Guest();
				// Every stone is set to 7 first, so reading 1 afterwards shows the button wrote
				// it.
				foreach (string s in new[] { "下品灵石", "中品灵石", "上品灵石" }) Play.Set(s, 7);
				p.Do("click lingshitest onclick");
				foreach (string s in new[] { "下品灵石", "中品灵石", "上品灵石" }) Assert.Equal(1, Play.Int(s));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void SmallPanelsOpenAndClose()
		{
			using (Play p = new Play())
			{
				// The announcement panel can be closed before logging in.
				p.Do("click 公告 closeUI");
				Assert.Null(Live("公告"));
				p.Guest();
				p.Do("click zuanshi zuanshiclose");
				Assert.Null(Live("钻石ui"));
				p.Do("click 洞府 opendongfu", "click 洞府 opengongdian", "wait 0.1", "click gdnpc OnClick");
				Assert.NotNull(Live("宫殿UI/showme"));
				p.Do("click gdnpc closeUI");
				Assert.Null(Live("宫殿UI/showme"));
				p.Do("click gdnpc closeme");
				Assert.Null(Live("宫殿UI/gdnpc"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void TheSkillPanelOpensFreshAndCloses()
		{
			using (Play p = new Play())
			{
				p.Guest();
				p.FightFirstNpc();
				// Opening twice still leaves one child in the grid, so a second open does not
				// stack another panel.
				p.Do("click 战斗界面/grid open", "wait 0.1", "click 战斗界面/grid open", "wait 0.1");
				Assert.Equal(1, Lines("战斗界面/grid"));
				Assert.NotNull(Live("grid/技能面板(Clone)/技能滚动框"));
				Assert.NotNull(Live("战斗界面/closeBtn"));
				p.Do("click 战斗界面/grid close", "wait 0.1");
				Assert.Null(Live("技能滚动框"));
				Assert.Null(Live("战斗界面/grid"));
				Assert.Null(Live("战斗界面/closeBtn"));
				p.Do("click 战斗界面 taopao");
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void TheGuideFollowsStepsOneToSixAsTheScreensReportThem()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Assert.NotNull(Live("yindao/提示1"));
				// Entry step-1 is the screen whose close button reports guide step `step`.
				string[] screens = { "师门 coseUI", "关卡结束界面 close", "角色属性UI closeUI", "丹炉 back", "武魂 back", "洞府 closeUI" };
				for (int step = 1; step <= 6; step++)
				{
					p.Do("click " + screens[step - 1]);
					Assert.Equal(step, Play.Int("yindao"));
					// After step n, the yindao key holds n and only hint n+1 is live. For example,
					// step 6 leaves only 提示7.
					for (int i = 1; i <= 7; i++) Assert.Equal(i == step + 1, Live("yindao/提示" + i) != null);
				}
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void ABagItemShowsItselfAndUsingItSetsItsSkillTo100()
		{
			using (Play p = new Play())
			{
				p.Guest();
				p.Do("click 秘籍 showItemUI");
				Assert.Contains("物品信息框/msg: 青锋剑诀秘籍", p.Show("背包"));
				// The info box sits at x 216 while shown. After the item is used, it moves to x
				// 550 and the bag slot is gone.
				Assert.Equal(216f, Any("物品信息框").transform.localPosition.x);
				p.Do("click 物品信息框 useItem", "wait 0.1");
				Assert.Equal(100, Play.Int("青锋剑诀"));
				Assert.Null(Any("背包/秘籍"));
				Assert.Equal(550f, Any("物品信息框").transform.localPosition.x);
				Assert.Contains(Feed + "/信息(Clone):   你使用了青锋剑诀", p.Show());
				Assert.Empty(p.Exceptions);
			}
		}
	}
}
