/*
 * Plays the cave and palace features and the guard and bandit fights through Play sessions. The
 * tests check prefs through Play.Int, UI text through Show and messages through Feed.
 * VisitFirstConsort makes the first selection and opens the chosen consort's palace. Beat starts a
 * guard fight from a given click and waits for the end panel. Some tests seed UnityEngine.Random
 * so that the outcomes of talk repeat, and others backdate the last mood regain using Now.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CaveTests
	{
		static string Screen(Play p) { return p.Show("屏幕"); }
		/// <summary>
		/// DateTime.Parse of the bare date gives local midnight and DateTime.Now is local, so this
		/// equals Unix time only when the local zone is UTC. The tests use it only to set
		/// xingzhilasttime a fixed number of seconds back.
		/// </summary>
		static int Now() { return (int)DateTime.Now.Subtract(DateTime.Parse("1970-1-1")).TotalSeconds; }

		static void VisitFirstConsort(Play p)
		{
			// The first selection needs no threshold, so the page lists one consort, 柳青青, whose
			// palace then opens.
			p.Do("click 洞府 opendongfu", "click 洞府 xuanxiu", "click 洞府 openfanpaizi", "click 仙府npc(Clone) fanpaizi", "wait 0.1");
		}

		static void Beat(Play p, string start)
		{
			// The 30-second wait leaves room for a whole fight, and the end-panel check stops the
			// test here if the fight is lost or unfinished.
			p.Do(start, "click 守门 OnClick", "click npc守门 OnClick", "click NPC信息 fight", "wait 30");
			Assert.True(Play.Active("战斗结束UI"));
		}

		[Fact]
		public void CaveSelectsAConsortAndHerPalaceServes()
		{
			using (Play p = new Play())
			{
				// A fresh guest's first selection picks 柳青青 at level 1, and her palace starts at
				// favour 0 and mood 600.
				p.Guest().Do("click 洞府 opendongfu", "click 洞府 xuanxiu", "wait 0.1");
				Assert.Equal(1, Play.Int("xiunvtotal"));
				Assert.Equal(1, Play.Int("美女等级/柳青青"));
				Assert.Contains("仙童:柳青青深得仙君欣赏，留牌子，赐香囊！", Screen(p));
				p.Do("click 洞府 openfanpaizi");
				Assert.Contains("fanpaiziui/grid/仙府npc(Clone)/npcName: 柳青青", p.Show("洞府"));
				p.Do("click 仙府npc(Clone) fanpaizi", "wait 0.1");
				string palace = p.Show("宫殿UI");
				Assert.Contains("gongnvname: 柳青青", palace);
				Assert.Contains("浣纱", palace);
				Assert.Contains("她当前品级是仙秀女", palace);
				Assert.Contains("roomname: 听雨轩", palace);
				Assert.Contains("好感度文字: (好感度0)", palace);
				Assert.Contains("xingzhitx: (兴致:600)", palace);
				Assert.Contains("你翻了柳青青的牌子", p.Feed());

				// shiqin spends 20 mood for 20 potential (600 to 580), and gewu spends 30 mood for
				// 40 exp (580 to 550).
				p.Do("click 宫殿UI shiqin", "wait 0.1");
				Assert.Equal(20, Play.Int("qianneng"));
				Assert.Equal(580, Play.Int("xingzhi"));
				Assert.Contains("(你的潜能增加了20)", Screen(p));
				p.Do("click 宫殿UI gewu");
				Assert.Equal(40, Play.Int("exp"));
				Assert.Equal(550, Play.Int("xingzhi"));
				Assert.Contains("柳青青唱到:", Screen(p));
				Assert.Contains("(你的经验增加了40)", Screen(p));

				p.Do("click gdnpc OnClick");
				Assert.True(Play.Active("showme"));
				p.Do("click gdnpc closeUI", "click 宫殿UI closeUI", "click 洞府 cloesefanpaizi");
				Assert.False(Play.Active("showme"));
				Assert.False(Play.Active("宫殿UI"));
				Assert.False(Play.Active("fanpaiziui"));
				p.Do("click 洞府 opengongdian");
				Assert.True(Play.Active("宫殿UI"));
				p.Do("click 洞府 closeUI");
				Assert.False(Play.Active("洞府"));
				Assert.Equal(6, Play.Int("yindao"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void SelectionNeedsExpAndForceAndPagesBySix()
		{
			using (Play p = new Play())
			{
				// The first selection is free. The next needs exp 100000 and max neili 10, and
				// each is first tried one short.
				p.Guest().Do("click 洞府 opendongfu", "click 洞府 xuanxiu");
				Play.Set("exp", 99999);
				p.Do("click 洞府 xuanxiu", "wait 0.1");
				Assert.Contains("经验达到100000方可选秀", p.Feed());
				Play.Set("exp", 100000);
				Play.Set("maxneili", 9);
				p.Do("click 洞府 xuanxiu", "wait 0.1");
				Assert.Contains("内力达到10方可选秀", p.Feed());
				Assert.Equal(1, Play.Int("xiunvtotal"));
				Play.Set("maxneili", 10);
				p.Do("click 洞府 xuanxiu", "wait 0.1");
				Assert.Equal(2, Play.Int("xiunvtotal"));
				Assert.Equal(1, Play.Int("美女等级/白玉蝉"));
				Assert.Contains("仙童:白玉蝉深得仙君欣赏", Screen(p));
				Play.Set("exp", 10000000);
				Play.Set("maxneili", 10000);
				// Even with both values far above the bars, a third selection is refused, so the
				// count stays at 2.
				p.Do("click 洞府 xuanxiu", "wait 0.1");
				Assert.Contains("你的嫔妃数量已经够多了！", p.Feed());
				Assert.Equal(2, Play.Int("xiunvtotal"));

				// Giving five more names a level makes seven consorts at six per page. The first
				// pagchange shows page two with 白玉蝉 alone, and the next wraps back to the first
				// six.
				foreach (string n in new[] { "老船夫", "村长", "小黄狗", "山贼头目", "泼皮" }) Play.Set("美女等级/" + n, 1);
				p.Do("click 洞府 closeUI", "click 洞府 opendongfu", "click 洞府 openfanpaizi", "click 洞府 pagchange", "wait 0.1");
				string page = p.Show("fanpaiziui");
				Assert.Single(Regex.Matches(page, "npcName"));
				Assert.Contains("npcName: 白玉蝉", page);
				p.Do("click 洞府 pagchange", "wait 0.1");
				page = p.Show("fanpaiziui");
				Assert.Equal(6, Regex.Matches(page, "npcName").Count);
				Assert.DoesNotContain("白玉蝉", page);
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void PromotionNeedsFavourAndStopsAtTheQueen()
		{
			using (Play p = new Play())
			{
				p.Guest();
				VisitFirstConsort(p);
				// The three thresholds tried are 100 at level 1, 400 at level 2 and 8100 at level
				// 9, which is 100 times the level squared.
				p.Do("click 宫殿UI jinfeng", "wait 0.1");
				Assert.Contains("好感度达到100才可以晋升柳青青", p.Feed());
				Assert.Equal(1, Play.Int("美女等级/柳青青"));
				Play.Set("好感度/柳青青", 100);
				p.Do("click 宫殿UI jinfeng", "wait 0.1");
				Assert.Equal(2, Play.Int("美女等级/柳青青"));
				Assert.Contains("着即册封柳青青为仙女子", Screen(p));
				Assert.Contains("你晋封柳青青为仙女子", p.Feed());
				Assert.Contains("她当前品级是仙女子", p.Show("宫殿UI"));
				p.Do("click 宫殿UI jinfeng", "wait 0.1");
				Assert.Contains("好感度达到400才可以晋升柳青青", p.Feed());
				Assert.Equal(2, Play.Int("美女等级/柳青青"));
				// Level 10 is 仙后: the first click promotes from 9, and the second is refused.
				Play.Set("美女等级/柳青青", 9);
				Play.Set("好感度/柳青青", 8100);
				p.Do("click 宫殿UI jinfeng", "wait 0.1", "click 宫殿UI jinfeng", "wait 0.1");
				Assert.Equal(10, Play.Int("美女等级/柳青青"));
				Assert.Contains("着即册封柳青青为仙后", Screen(p));
				Assert.Contains("柳青青已经位及仙后，无需晋升", p.Feed());
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void MoodCostsRefusalsAndRegain()
		{
			using (Play p = new Play())
			{
				p.Guest();
				VisitFirstConsort(p);
				// shiqin needs mood above 20, so 19 is refused. At 29, gewu and talk (30 each) are
				// refused while shiqin runs, taking mood from 29 to 9.
				Play.Set("xingzhi", 19);
				p.Do("click 宫殿UI shiqin", "wait 0.1");
				Assert.Contains("你的兴致需大于20", p.Feed());
				Assert.Equal(0, Play.Int("qianneng"));
				Play.Set("xingzhi", 29);
				p.Do("click 宫殿UI gewu", "click 宫殿UI talk", "wait 0.1");
				Assert.Contains("你的兴致值不够", p.Feed());
				Assert.Equal(0, Play.Int("exp"));
				Assert.Equal(29, Play.Int("xingzhi"));
				p.Do("click 宫殿UI shiqin");
				Assert.Equal(9, Play.Int("xingzhi"));
				Assert.Equal(20, Play.Int("qianneng"));

				// Regain counts from xingzhilasttime. 300 seconds back lifts mood from 100 to 105,
				// while an hour back lifts 590 only to 600, the starting mood.
				Play.Set("xingzhi", 100);
				Play.Set("xingzhilasttime", Now() - 300);
				p.Do("click 宫殿UI closeUI", "click 洞府 opengongdian");
				Assert.Equal(105, Play.Int("xingzhi"));
				Play.Set("xingzhi", 590);
				Play.Set("xingzhilasttime", Now() - 3600);
				p.Do("click 宫殿UI closeUI", "click 洞府 opengongdian");
				Assert.Equal(600, Play.Int("xingzhi"));

				// Seed 7 makes the twelve talks repeatable. Each talk costs 30 mood (360 of the
				// 600) and either adds 10 favour or opens chuqiUI, which buchuqi closes with
				// favour unchanged.
				UnityEngine.Random.InitState(7);
				int warmer = 0, grievances = 0;
				for (int i = 0; i < 12; i++)
				{
					int favour = Play.Int("好感度/柳青青"), mood = Play.Int("xingzhi");
					p.Do("click 宫殿UI talk");
					Assert.Equal(mood - 30, Play.Int("xingzhi"));
					if (Play.Int("好感度/柳青青") == favour + 10) { warmer++; continue; }
					Assert.Equal(favour, Play.Int("好感度/柳青青"));
					Assert.True(Play.Active("chuqiUI"));
					p.Do("click 宫殿UI buchuqi");
					Assert.False(Play.Active("chuqiUI"));
					grievances++;
				}
				Assert.True(warmer > 0 && grievances > 0);
				Assert.Contains("促膝长谈", p.Feed());
				Assert.Contains("不想被欺负了", p.Feed());
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void GuardFoeBeatenPleasesTheConsort()
		{
			using (Play p = new Play())
			{
				p.Guest();
				VisitFirstConsort(p);
				// With seed 1, repeated talk reaches the grievance panel, and its chuqi button
				// leads to the guard fight with 泼皮.
				UnityEngine.Random.InitState(1);
				while (!Play.Active("chuqiUI")) p.Do("click 宫殿UI talk");
				int favour = Play.Int("好感度/柳青青");
				Beat(p, "click 宫殿UI chuqi");
				Assert.Contains("你用神识开始搜索此处", p.Feed());
				Assert.Contains("按钮显示怪名: 泼皮", p.Show("守门"));
				p.Do("click 战斗界面 taopao", "wait 0.1");
				// Winning and then leaving the fight adds 20 favour and hides both the guard and
				// the fight screens.
				Assert.Equal(favour + 20, Play.Int("好感度/柳青青"));
				Assert.False(Play.Active("守门"));
				Assert.False(Play.Active("战斗界面"));
				Assert.Contains("柳青青对你的好感度增加了20", p.Feed());
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void GuardFoeFromTheBestChapterAndRecruitedAfterTheWin()
		{
			using (Play p = new Play())
			{
				p.Guest();
				// The guard's foe follows the best finished chapter: 2 gives 护院教头 and 1 gives 泼皮.
				Play.Set("最大完成关卡", 2);
				p.Do("click 守门 UIShow", "click 守门 OnClick");
				Assert.Contains("npc守门/nameTx: 护院教头", p.Show("守门"));
				Play.Set("最大完成关卡", 1);
				// equipAtk 1000 makes the win quick. Recruiting the beaten foe with zhaoxiang
				// hides it and leaves 守门击败 as an empty string.
				Play.Set("equipAtk", 1000);
				Beat(p, "click 守门 UIShow");
				Assert.Contains("泼皮<color=#bb6007>受伤过重，已经有如风中残烛", p.Feed());
				p.Do("click npc守门 OnClick", "click NPC信息 zhaoxiang", "wait 0.1");
				Assert.Contains("泼皮:愿为仙长效犬马之劳!", p.Feed());
				Assert.False(Play.Active("npc守门"));
				Assert.Equal("", PlayerPrefs.GetString("守门击败"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void BanditIsBribedOrBeatenForExp()
		{
			using (Play p = new Play())
			{
				// Two fresh sessions test the two ways out: a bribe, counted in 贿赂次数, and a fight.
				p.Guest().Do("click 镖局 UIShow", "click 土匪 OnClick");
				Assert.True(Play.Active("贿赂按钮"));
				p.Do("click NPC信息 huilu", "wait 0.1");
				Assert.Equal(1, Play.Int("贿赂次数"));
				Assert.False(Play.Active("土匪"));
				Assert.False(Play.Active("NPC信息"));
				Assert.Contains("强盗从镖车里卸下一些物资", p.Feed());
				Assert.Empty(p.Exceptions);
			}
			using (Play p = new Play())
			{
				p.Guest().Do("click 镖局 UIShow", "click 土匪 OnClick", "click NPC信息 fight", "wait 30");
				Assert.True(Play.Active("战斗结束UI"));
				p.Do("click 战斗界面 taopao", "wait 0.1");
				// The exact values 1000 and 100 hold because a fresh guest starts at 0 exp and 0
				// potential.
				Assert.Equal(1000, Play.Int("exp"));
				Assert.Equal(100, Play.Int("qianneng"));
				Assert.Equal(1, Play.Int("灵草"));
				Assert.False(Play.Active("土匪"));
				Assert.Contains("你增加了1000经验,100潜能，你获得了1颗灵草", p.Feed());
				Assert.Empty(p.Exceptions);
			}
		}
	}
}
