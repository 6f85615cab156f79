/*
 * These tests cover alchemy furnaces, pill use and its refusals, buying through the shop's confirm
 * panel and the timed free yuanbao. Counts are set and read straight from PlayerPrefs around typed
 * clicks. Pill results are checked through Sum over every kind a furnace can yield, so the tests
 * do not depend on which kind came out.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ShopTests
	{
		/// <summary>
		/// Totals the saved counts of the given pill keys. A sum of 1 means exactly one pill came
		/// out among those kinds.
		/// </summary>
		static int Sum(params string[] pills)
		{
			int n = 0;
			foreach (string s in pills) n += Play.Int(s);
			return n;
		}

		[Fact]
		public void AlchemyTurnsHerbsIntoAPillAndThePillBagShowsTheCounts()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Play.Set("灵草", 12);
				p.Do("click 丹炉 open");
				// The pill bag lists 18 entries, one des line for each slot 丹药1 to 丹药18.
				Assert.Equal(18, Regex.Matches(p.Show("丹囊系统"), "/des: ").Count);
				// The basic furnace spends 10 herbs: 12 leaves 2.
				p.Do("click 丹炉 liandan", "wait 0.1");
				Assert.Equal(2, Play.Int("灵草"));
				Assert.Contains("你获得了一枚", p.Show("信息滚动框"));
				Assert.Equal(1, Sum("潜能丹[下品]", "经验丹[下品]", "固元丹[下品]", "百草丹[下品]"));
				p.Do("click 丹囊系统 close");
				Play.Set("内力丹[中品]", 3);
				p.Do("click 丹囊系统 open");
				Assert.Contains("丹药17/des: 内力丹[中品]  3", p.Show("丹囊系统"));
				p.Do("click 丹炉 back");
				Assert.False(Play.Active("丹炉"));
				// Leaving the furnace reports guide step 4.
				Assert.Equal(4, Play.Int("yindao"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void FurnacesSpendTheirHerbsOrRefuse()
		{
			using (Play p = new Play())
			{
				p.Guest();
				Play.Set("灵草", 80);
				// With 80 herbs, liandan3 spends 50 (80 to 30), and liandan2 then spends the last
				// 30.
				p.Do("click 丹炉 open", "click 丹炉 liandan3");
				Assert.Equal(30, Play.Int("灵草"));
				Assert.Equal(1, Sum("潜能丹[上品]", "经验丹[上品]", "固元丹[上品]", "百草丹[上品]", "气血丹[中品]", "气血丹[上品]"));
				p.Do("click 丹炉 liandan2");
				Assert.Equal(0, Play.Int("灵草"));
				Assert.Equal(1, Sum("潜能丹[中品]", "经验丹[中品]", "固元丹[中品]", "百草丹[中品]", "气血丹[下品]"));
				// With 0 herbs the basic furnace refuses with a tip, and the count stays 0.
				p.Do("click 丹炉 liandan");
				Assert.Contains("你的灵草数量不足!", p.Show("弹出层"));
				Assert.Equal(0, Play.Int("灵草"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void PillsApplyTheirEffects()
		{
			using (Play p = new Play())
			{
				p.Guest().Do("click 丹炉 open");
				// Each slot's own danName is stocked with one pill, so every use below has stock.
				for (int i = 1; i <= 18; i++) Play.Set(Engine.Find("丹药" + i, true).GetComponent<danyaoPrefab>().danName, 1);
				// Fixed baselines make each effect give an exact number: qianneng 2000, exp 2500,
				// 250 hp healed, maxhp 1005 and maxneili 50 to 350.
				Play.Set("qianneng", 0); Play.Set("exp", 0); Play.Set("maxhp", 1000); Play.Set("hp", 100); Play.Set("maxneili", 50);
				p.Do("click 丹药3 use", "click 丹药5 use", "click 丹药11 use", "click 丹药13 use", "click 丹药18 use");
				Assert.Equal(2000, Play.Int("qianneng"));
				Assert.Equal(2500, Play.Int("exp"));
				Assert.Contains("百草丹[中品],气血恢复了250点", p.Show("信息滚动框"));
				Assert.Equal(1005, Play.Int("maxhp"));
				Assert.Equal(350, Play.Int("maxneili"));
				// The five pills used are each consumed, from 1 to 0.
				Assert.Equal(0, Sum("潜能丹[上品]", "经验丹[中品]", "百草丹[中品]", "气血丹[下品]", "内力丹[上品]"));
				Assert.Contains("丹药3/des: 潜能丹[上品]  0", p.Show("丹囊系统"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void PillRefusals()
		{
			using (Play p = new Play())
			{
				p.Guest().Do("click 丹炉 open");
				// Hp at 96 of 100 counts as not badly hurt, so the 百草丹 is refused.
				Play.Set("固元丹[下品]", 1); Play.Set("百草丹[下品]", 1); Play.Set("maxhp", 100); Play.Set("hp", 96);
				p.Do("click 丹药7 use");
				Assert.Contains("固元丹[下品]需在突破境界时使用", p.Show("信息滚动框"));
				p.Do("click 丹药10 use");
				Assert.Contains("只有当受伤严重时才能服用百草丹!", p.Show("信息滚动框"));
				// Both refused pills stay in stock.
				Assert.Equal(2, Sum("固元丹[下品]", "百草丹[下品]"));
				// Slot 1 has no stock, so use reports a shortage and qianneng stays 0.
				p.Do("click 丹药1 use");
				Assert.Contains("潜能丹[下品]数量不足!", p.Show("信息滚动框"));
				Assert.Equal(0, Play.Int("qianneng"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void ShopListsGoodsAndBuysThroughTheConfirmPanel()
		{
			using (Play p = new Play())
			{
				p.Guest().Do("click 商城 open", "wait 0.1");
				string shop = p.Show("商城");
				Assert.Equal(9, Regex.Matches(shop, "/itemPrice: ").Count);
				Assert.Contains("商品(Clone)/itemName: 内力丹[上品]X1", shop);
				Assert.Contains("元宝数量: 200", shop);
				Assert.Matches("元宝的冷却时间: \\d+秒后获取", shop);
				// The first product opens the confirm panel. Its purchase is 潜能丹[中品]X10 for 100
				// yuanbao, so 200 becomes 100.
				p.Do("click 商城/商城列表/商品(Clone) buyPre");
				Assert.Contains("购买面板/itemDes: 服用可增加潜能", p.Show("商城"));
				p.Do("click 购买面板 sure");
				Assert.Contains("你购买了潜能丹[中品]X10", p.Show("弹出层"));
				Assert.False(Play.Active("购买面板"));
				Assert.Equal(100, Play.Int("元宝"));
				Assert.Equal(10, Play.Int("潜能丹[中品]"));
				Assert.Contains("元宝数量: 100", p.Show("商城"));
				p.Do("click 商城 close");
				Assert.False(Play.Active("商城"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void BuyingNeedsEnoughYuanbao()
		{
			using (Play p = new Play())
			{
				p.Guest().Do("click 商城 open");
				Play.Set("元宝", 150);
				// Cancel closes the panel without spending. Then two purchases from 150 leave 50,
				// and the second one is refused.
				p.Do("click 商城/商城列表/商品(Clone) buyPre", "click 购买面板 cancel");
				Assert.False(Play.Active("购买面板"));
				Assert.Equal(150, Play.Int("元宝"));
				p.Do("click 商城/商城列表/商品(Clone) buyPre", "click 购买面板 sure", "click 商城/商城列表/商品(Clone) buyPre", "click 购买面板 sure");
				Assert.Contains("你的元宝数量不足!", p.Show("弹出层"));
				Assert.Equal(50, Play.Int("元宝"));
				Assert.Equal(10, Play.Int("潜能丹[中品]"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void FreeYuanbaoEveryFiveMinutes()
		{
			bool ad = false;
			// The handler records whether the game logged a rewarded ad. It is removed before the
			// asserts so it does not outlive the test.
			Application.LogCallback seen = (text, stack, type) => { if (text.Contains("rewarded ad shown")) ad = true; };
			using (Play p = new Play())
			{
				Application.logMessageReceived += seen;
				p.Guest().Do("click 商城 open", "click 商城 获取元宝");
				Assert.Contains("未到领取元宝时间!", p.Show("弹出层"));
				Assert.Equal(200, Play.Int("元宝"));
				// Raising jishi to 301 and waiting a frame makes the timer show the yuanbao as
				// claimable.
				Play.Set("jishi", 301);
				p.Do("wait 1");
				Assert.Contains("元宝的冷却时间: 可领取", p.Show("商城"));
				p.Do("click 商城 获取元宝");
				Application.logMessageReceived -= seen;
				Assert.True(ad);
				// A claim adds 10 (200 to 210), and the cooldown restarts at some 30x seconds.
				Assert.Equal(210, Play.Int("元宝"));
				Assert.Matches("元宝的冷却时间: 30\\d秒后获取", p.Show("商城"));
				Assert.Empty(p.Exceptions);
			}
		}
	}
}
