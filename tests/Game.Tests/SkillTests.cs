/*
 * These tests cover the skill list, equipping a skill, learning from sect masters and evolving the
 * martial soul. They set saved keys such as qianneng, exp, coin and skill levels, click through
 * panels, and check the saved results, popup tips and feed lines. FightGuard starts a fight so a
 * test can see that an equipped skill or an evolved soul is used in battle.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SkillTests
	{
		static string Tips(Play p) { return p.Show("弹出层"); }

		/// <summary>
		/// Walks to the gate guard, opens its info and fights it, then waits 1 s so combat lines
		/// reach the feed.
		/// </summary>
		static void FightGuard(Play p)
		{
			p.Do("click 守门 UIShow", "click 守门 OnClick", "click npc守门 OnClick", "click NPC信息 fight", "wait 1");
		}

		[Fact]
		public void MySkillsListLevelsShowMovesAndEquip()
		{
			using (Play p = new Play())
			{
				p.Guest().Do("click 我的技能 open");
				Assert.Contains("技能1/skillTx: <color=#FFFFFF>百花错拳</color><color=#2C4254FF>    2(0/5)</color>", p.Show("我的技能"));
				// With a skill learned, the "no skill" line is parked at x 1000;
				// NoSkillShowsTheNoSkillLine sees it at x 0.
				Assert.Equal(1000f, Engine.Find("你没有学会任何技能", true).transform.localPosition.x);
				p.Do("click 技能1 OnClick");
				// The expected text uses \\n, a literal backslash-n, so the description holds
				// those two characters and not a line break.
				Assert.Contains("skillDes: 春兰初绽\\n秋菊傲霜  百花齐放\\n", p.Show("我的技能信息框"));
				p.Do("click 我的技能信息框 equip");
				Assert.Contains("[备]   2(0/5)", p.Show("技能1"));
				// Equipping writes 1 to the skill's "/bei" key and adds the [备] mark to its row.
				Assert.Equal(1, Play.Int("百花错拳/bei"));
				Play.Set("百花错拳", 9);
				p.Do("click 我的技能 open");
				Assert.Contains("我的技能/tx: 百花错拳   9", p.Show("我的技能"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void NoSkillShowsTheNoSkillLine()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Play.Set("百花错拳", 0);
				p.Do("click 我的技能 open");
				Assert.Equal(0f, Engine.Find("你没有学会任何技能", true).transform.localPosition.x);
				Assert.DoesNotContain("技能1/", p.Show("我的技能"));
			}
		}

		[Fact]
		public void EquipSwitchesTheMarkAndTheFightUsesThatSkill()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Play.Set("青锋剑诀", 9);
				// Equipping skill 2 after skill 1 moves the mark: 百花错拳/bei drops to 0 and 青锋剑诀/bei
				// becomes 1.
				p.Do("click 我的技能 open", "click 技能1 OnClick", "click 我的技能信息框 equip");
				p.Do("click 技能2 OnClick", "click 我的技能信息框 equip");
				Assert.Contains("skillDes: 青锋出鞘\\n燕回青峰  青霜满天\\n", p.Show("我的技能信息框"));
				Assert.Contains("<color=#48b8e7>青锋剑诀</color><color=#2C4254FF>   [备]   3(0/7)</color>", p.Show("技能2"));
				Assert.DoesNotContain("[备]", p.Show("技能1"));
				Assert.Equal(0, Play.Int("百花错拳/bei"));
				Assert.Equal(1, Play.Int("青锋剑诀/bei"));
				FightGuard(p);
				// The fight feed must show one of the three moves of the equipped sword skill.
				Assert.Matches("你.*「(青锋出鞘|燕回青峰|青霜满天)」", p.Feed());
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void SectListsMastersAndAMasterTeachesForPotential()
		{
			using (Play p = new Play())
			{
				p.Guest();
				int before = Play.Int("maxneili");
				// Opening the sect adds 20 maxneili only at hour 12 or 18. Reopening adds nothing
				// more.
				int hour = DateTime.Now.Hour;
				p.Do("click 师门 openUI", "wait 0.1");
				string sect = p.Show("师门");
				Assert.Contains("天乾道长/nametx: 天乾道长", sect);
				Assert.Contains("醉道士/nametx: 醉道士", sect);
				Assert.Contains("墨云上神/nametx: 墨云上神", sect);
				int bonus = hour == 12 || hour == 18 ? 20 : 0;
				Assert.Equal(before + bonus, Play.Int("maxneili"));
				p.Do("click 师门 coseUI", "click 师门 openUI");
				Assert.Equal(before + bonus, Play.Int("maxneili"));
				Assert.Equal(1, Play.Int("yindao"));
				// Each of the three buttons writes its own feed line.
				p.Do("click 师门 qingjiao", "wait 0.1", "click 师门 myskill", "wait 0.1", "click 师门 koutou", "wait 0.1");
				Assert.Contains("你像师傅开始请教疑惑!", p.Feed());
				Assert.Contains("你开始查看自己的武功!", p.Feed());
				Assert.Contains("你恭恭敬敬的给师傅磕头!", p.Feed());

				p.Do("click 天乾道长 OnClick");
				string skills = p.Show("NPC技能");
				Assert.Contains("师父描述: 天乾道长可以传授给你的技能", skills);
				Assert.Contains("skillDes: <color=#48b8e7>青锋剑诀</color>\nCanvas/NPC技能/Grid/技能条(Clone)/skillDes2: 60", skills);
				Assert.Contains("<color=#FFFFFF>百花错拳</color>\nCanvas/NPC技能/Grid/技能条(Clone)/skillDes2: 30", skills);
				Play.Set("qianneng", 5);
				// Studying once from level 0 costs 1 qianneng (5 to 4), and the cap shown
				// afterwards is 60.
				p.Do("click NPC技能/Grid/技能条(Clone) study 1", "wait 0.1");
				Assert.Equal(1, Play.Int("青锋剑诀"));
				Assert.Equal(4, Play.Int("qianneng"));
				Assert.Contains("你学习了1次青锋剑诀", p.Feed());
				Assert.Contains("msgTx: 青锋剑诀(60)", p.Show("技能信息框"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void AskButtonShowsTheSkillsOfTheLastNpcShown()
		{
			using (Play p = new Play())
			{
				p.Guest().Do("click npc1 setName 醉道士", "click npc1 OnClick", "click NPC信息/请教 OnClick");
				string skills = p.Show("NPC技能");
				Assert.Contains("师父描述: 醉道士可以传授给你的技能", skills);
				Assert.Contains("<color=#48b8e7>醉仙掌</color>\nCanvas/NPC技能/Grid/技能条(Clone)/skillDes2: 80", skills);
				Assert.Contains("<color=#6adc5e>流云刀法</color>", skills);
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void StudyRefusalsAndCosts()
		{
			using (Play p = new Play())
			{
				p.Guest().Do("click 师门 openUI", "click 天乾道长 OnClick");
				string line = "click NPC技能/Grid/技能条(Clone) study 1";
				Play.Set("qianneng", 0);
				p.Do(line, "wait 0.1");
				Assert.Contains("你的潜能不足，无法学习!", Tips(p));
				Assert.Equal(0, Play.Int("青锋剑诀"));

				// Going from level 9 to 10 costs 16 qianneng (100 to 84) when exp is 3.
				Play.Set("青锋剑诀", 9);
				Play.Set("exp", 3);
				Play.Set("qianneng", 100);
				p.Do(line);
				Assert.Equal(10, Play.Int("青锋剑诀"));
				Assert.Equal(84, Play.Int("qianneng"));

				// With exp 0, the level-10 study is refused and the level stays 10.
				Play.Set("exp", 0);
				p.Do(line, "wait 0.1");
				Assert.Contains("你的经验太低，无法继续学习青锋剑诀!", Tips(p));
				Assert.Equal(10, Play.Int("青锋剑诀"));

				// At level 3600 the master refuses to teach any more.
				Play.Set("青锋剑诀", 3600);
				p.Do(line, "wait 0.1");
				Assert.Contains("该技能你已经不输给师父!", Tips(p));
				Assert.Equal(3600, Play.Int("青锋剑诀"));

				// 醉道士's skill needs the 筑基 realm; the refusal spends nothing, so qianneng stays
				// 84.
				p.Do("click 醉道士 OnClick", "wait 0.1", line, "wait 0.1");
				Assert.Contains("境界需要到达筑基才能学习!", Tips(p));
				Assert.Equal(0, Play.Int("醉仙掌"));
				Assert.Equal(100 - 16, Play.Int("qianneng"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void MartialSoulShowsItsLevelAndEvolves()
		{
			using (Play p = new Play())
			{
				p.Guest().Do("click 武魂 open");
				string soul = p.Show("武魂");
				Assert.Contains("名称: 灵蛇武魂", soul);
				Assert.Contains("攻击:5", soul);
				Assert.Contains("兽核: 你有兽核0枚", soul);
				// Both costs are colored while the stock is short: 0 of 10 cores and 0 of 100
				// coins.
				Assert.Contains("兽核消耗: <color=#bb6007>兽核x10/0</color><color=#bb6007>\\n铜钱X100/0</color>", soul);
				p.Do("click 武魂 back");
				Assert.Equal(5, Play.Int("yindao"));
				Play.Set("兽核", 12);
				Play.Set("coin", 150);
				p.Do("click 武魂 open");
				Assert.Contains("兽核消耗: 兽核x10/12\\n铜钱X100/150", p.Show("武魂"));
				// Evolving spends 10 cores and 100 coins (12 to 2, 150 to 50) and raises attack
				// from 5 to 15. The fight then shows 15 damage.
				p.Do("click 武魂 jinhua", "wait 0.1", "click 武魂 jineng", "wait 0.1");
				Assert.Equal(2, Play.Int("wuhun_lv"));
				Assert.Equal(2, Play.Int("兽核"));
				Assert.Equal(50, Play.Int("coin"));
				Assert.Contains("攻击:15", p.Show("武魂"));
				Assert.Contains("你开始进化武魂!", p.Feed());
				Assert.Contains("你查看武魂技能!", p.Feed());
				FightGuard(p);
				Assert.Contains("青蛇武魂对泼皮造成15点伤害", p.Feed());
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void EvolveCostsAndRefusals()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Play.Set("兽核", 100);
				// 99 coins is one short of 100, so the evolve is refused and the level stays 1.
				Play.Set("coin", 99);
				p.Do("click 武魂 open", "click 武魂 jinhua", "wait 0.1");
				Assert.Contains("你没有足够的铜钱!", Tips(p));
				Assert.Equal(1, Play.Int("wuhun_lv"));

				Play.Set("兽核", 39);
				Play.Set("coin", 600);
				// The first evolve takes 10 cores and 100 coins (39 to 29, 600 to 500). The next
				// one needs more than 29 cores and is refused.
				p.Do("click 武魂 jinhua", "click 武魂 jinhua", "wait 0.1");
				Assert.Contains("你没有足够的兽核!", Tips(p));
				Assert.Equal(2, Play.Int("wuhun_lv"));
				Assert.Equal(29, Play.Int("兽核"));
				Assert.Equal(500, Play.Int("coin"));

				Play.Set("兽核", 30);
				// From level 2, evolving takes 30 cores and 500 coins, leaving both at 0. The
				// second click reports the top level, 3.
				p.Do("click 武魂 jinhua", "click 武魂 jinhua", "wait 0.1");
				Assert.Equal(3, Play.Int("wuhun_lv"));
				Assert.Equal(0, Play.Int("兽核"));
				Assert.Equal(0, Play.Int("coin"));
				Assert.Contains("武魂已达最高等级", Tips(p));
				Assert.Empty(p.Exceptions);
			}
		}
	}
}
