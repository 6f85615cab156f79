/*
 * Checks timed UI effects, animations, screen fitting and music by sampling components after waits
 * in a guest session. Any reaches a component whether or not its object is shown, while Live
 * serves as the presence check, since tests expect it to be null once a panel closes. Fights start
 * with p.FightFirstNpc and end with the taopao click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class EffectTests
	{
		static GameObject Live(string path) { return Engine.Find(path, false); }
		static GameObject Any(string path) { return Engine.Find(path, true); }
		/// <summary>
		/// The music tests check clip, isPlaying and lastOneShot on this AudioSource.
		/// </summary>
		static AudioSource Music { get { return Any("Sound").GetComponent<AudioSource>(); } }
		static Animator Body(string figure) { return Any("角色控制器/" + figure + "/身体").GetComponent<Animator>(); }


		[Fact]
		public void HeimuFadesShowsItsButtonAndClosesIntoTheChapterAward()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Image curtain = Any("屏幕/挡板").GetComponent<Image>();
				p.Do("click 江湖 openUI", "click NPC信息 动作展示", "click 挡板 show 一掌拍出，石碑应声而碎");
				Assert.Contains("屏幕/挡板/showTx: 一掌拍出，石碑应声而碎", p.Show("屏幕"));
				p.Do("wait 5");
				// After 5 s the fill has dropped to about 0.7, and the button is still hidden.
				Assert.InRange(curtain.fillAmount, 0.65f, 0.75f);
				Assert.Null(Live("挡板/btn"));
				// By 14 s the fill is at most 0.2 and the button shows. Closing then hides 屏幕, and
				// without 关卡结束 it opens no chapter award.
				p.Do("wait 9");
				Assert.True(curtain.fillAmount <= 0.2f);
				Assert.NotNull(Live("挡板/btn"));
				p.Do("click 挡板 close");
				Assert.Null(Live("屏幕"));
				Assert.Null(Live("关卡结束界面"));

				// With 关卡结束 set, the curtain starts full with no button, and closing it opens
				// 关卡结束界面.
				Play.Set("关卡结束", 1);
				p.Do("click NPC信息 动作展示");
				Assert.True(curtain.fillAmount > 0.99f);
				Assert.Null(Live("挡板/btn"));
				p.Do("click 挡板 close", "wait 0.1");
				Assert.Null(Live("屏幕"));
				Assert.NotNull(Live("关卡结束界面"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void HeimumaskShowsItsButtonOnceNearlyClear()
		{
			using (Play p = new Play())
			{
				p.Guest().Do("wait 10");
				Image mask = Any("遮罩").GetComponent<Image>();
				// 10 s after the start the mask is between 0.15 and 0.5. The continue button
				// appears only once the fill drops below 0.1.
				Assert.InRange(mask.fillAmount, 0.15f, 0.5f);
				Assert.Null(Live("遮罩/继续按钮"));
				p.Do("wait 5");
				Assert.True(mask.fillAmount < 0.1f);
				Assert.NotNull(Live("遮罩/继续按钮"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void Test01FillsOverTime()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Image bar = Any("test01").GetComponent<Image>();
				float before = bar.fillAmount;
				p.Do("wait 1");
				// The bar fills 0.2 per second, within 0.01.
				Assert.InRange(bar.fillAmount - before, 0.19f, 0.21f);
			}
		}

		[Fact]
		public void TheBaseBobsBetweenPlusAndMinus10_8()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Transform b = Any("底座").transform;
				float min = float.MaxValue, max = float.MinValue;
				// 220 samples 0.02 s apart cover 4.4 s, long enough to catch both ends of the bob
				// near ±10.8.
				for (int i = 0; i < 220; i++)
				{
					p.Do("wait 0.02");
					min = System.Math.Min(min, b.localPosition.y);
					max = System.Math.Max(max, b.localPosition.y);
				}
				Assert.InRange(max, 10.7f, 10.8f);
				Assert.InRange(min, -10.8f, -10.7f);
			}
		}

		[Fact]
		public void DonghuaStepsThroughItsFrames()
		{
			using (Play p = new Play())
			{
				p.Guest();
				donghua d = Any("donghua").GetComponent<donghua>();
				SpriteRenderer r = Any("donghua").GetComponent<SpriteRenderer>();
				List<Sprite> seen = new List<Sprite>();
				for (int i = 0; i < 20; i++)
				{
					p.Do("wait 0.02");
					// A sprite is recorded only when it changes, so seen holds consecutive
					// distinct frames.
					if (seen.Count == 0 || seen[seen.Count - 1] != r.sprite) seen.Add(r.sprite);
				}
				Assert.True(seen.Count >= 3);
				int start = System.Array.IndexOf(d.Sprites, seen[0]);
				// Frames must follow d.Sprites in order from wherever sampling began, and the
				// modulo wraps the index. With 5 sprites and a start of 4, the expected order is
				// 4, 0, 1.
				for (int i = 0; i < seen.Count; i++) Assert.Same(d.Sprites[(start + i) % d.Sprites.Length], seen[i]);
			}
		}

		[Fact]
		public void GuangqiuTurns()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Transform orb = Any("guangqiu").transform;
				float before = orb.eulerAngles.z;
				p.Do("wait 1");
				// The orb turns 100 degrees per second around z.
				Assert.Equal(100f, orb.eulerAngles.z - before, 2);
			}
		}

		[Fact]
		public void ShipeiMatchesTheScreensShape()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Assert.Equal(0f, Any("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
			}
			// The default screen gives 0 and 2400×1080 gives 1. The size is restored in finally so
			// that later tests see the default.
			int w = Screen.width, h = Screen.height;
			try
			{
				Screen.width = 2400; Screen.height = 1080;
				using (Play p = new Play())
				{
					p.Guest();
					Assert.Equal(1f, Any("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
				}
			}
			finally { Screen.width = w; Screen.height = h; }
		}

		[Fact]
		public void AFightShowsOneFigureWithItsAnimatorsOnAndALostFightTurnsThemOff()
		{
			using (Play p = new Play())
			{
				p.Guest();
				string[] figures = { "男", "女", "怪" };
				// Switching every Animator off first means the enabled check proves the fight
				// turned on the one it shows.
				foreach (string f in figures) Body(f).enabled = false;
				// hp 1 makes the fight a loss, so the second half can check that the animator goes
				// off.
				Play.Set("hp", 1);
				p.FightFirstNpc();
				List<string> shown = new List<string>(figures).FindAll(f => Live("角色控制器/" + f) != null);
				Assert.Single(shown);
				foreach (string f in figures) Assert.Equal(f == shown[0], Body(f).enabled);

				p.Do("click NPC信息 fight", "wait 5");
				Assert.NotNull(Live("战斗结束失败UI"));
				Assert.False(Body(shown[0]).enabled);
				p.Do("click 战斗界面 taopao");
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void TestanimationSetsTheFiguresZhandouInTurn()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Animator left = Any("leftnpc").GetComponent<Animator>(), right = Any("rightnpc").GetComponent<Animator>();
				p.Do("click testanimation onclick");
				// Each click swaps the values 1 and 2 between left and right.
				Assert.Equal((1, 2), (left.GetInteger("zhandou"), right.GetInteger("zhandou")));
				p.Do("click testanimation onclick");
				Assert.Equal((2, 1), (left.GetInteger("zhandou"), right.GetInteger("zhandou")));
				p.Do("click testanimation onclick");
				Assert.Equal((1, 2), (left.GetInteger("zhandou"), right.GetInteger("zhandou")));
			}
		}

		[Fact]
		public void MainMusicPlaysAndAMoveBetweenRoomsPlaysFootsteps()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Assert.Equal("主音乐", Music.clip.name);
				Assert.True(Music.isPlaying);
				// Moving east into 山道 plays 脚步声 as a one-shot.
				p.Do("click 江湖 openUI", "click 江湖 enter", "wait 1", "click 房间/eastOb OnClick");
				Assert.Contains("房间/房间名称: 山道", p.Show("房间"));
				Assert.Equal("脚步声", Music.lastOneShot.name);
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void MusicSwitchesToBattleDuringAFightAndBackWhenItEnds()
		{
			using (Play p = new Play())
			{
				p.Guest();
				p.FightFirstNpc();
				Assert.Equal("战斗音乐", Music.clip.name);
				Assert.True(Music.isPlaying);
				p.Do("click 战斗界面 taopao");
				Assert.Equal("主音乐", Music.clip.name);
				Assert.True(Music.isPlaying);

				p.Do("click NPC信息 fight", "wait 0.1");
				Assert.Equal("战斗音乐", Music.clip.name);
				// With 关卡结束 set, closing the curtain opens the award screen, and battle music
				// keeps playing until that screen closes.
				Play.Set("关卡结束", 1);
				p.Do("click 江湖 openUI", "click NPC信息 动作展示", "click 挡板 close", "wait 0.1");
				Assert.NotNull(Live("关卡结束界面"));
				Assert.Equal("战斗音乐", Music.clip.name);
				p.Do("click 关卡结束界面 close");
				Assert.Null(Live("关卡结束界面"));
				Assert.Null(Live("战斗界面"));
				Assert.Equal("主音乐", Music.clip.name);
				Assert.True(Music.isPlaying);
				Assert.Empty(p.Exceptions);
			}
		}
	}
}
