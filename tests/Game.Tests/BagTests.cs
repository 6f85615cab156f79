/*
 * Drives the bag through Play sessions. Each test issues click and wait commands, then checks the
 * shown text of UI paths, ints read back through Play, and the mudsave string in PlayerPrefs. Tab
 * reads the name of a tab's override sprite, which tells which category is picked. Every test ends
 * by asserting that the session logged no exceptions. The last test opens a second session on the
 * first one's folder to check what survives a restart.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class BagTests
	{
		/// <summary>
		/// Counts items by how often the text "id": occurs in the mudsave string, so the count can
		/// be compared with the pieces created and sold.
		/// </summary>
		static int Items() { return Regex.Matches(PlayerPrefs.GetString("mudsave"), "\"id\":").Count; }
		static string Tab(string name) { return Engine.Find(name, true).GetComponent<Image>().overrideSprite.name; }

		[Fact]
		public void BagListsGearAndTheDetailPanelWearsIt()
		{
			using (Play p = new Play())
			{
				// Creating ids 1 and 6 fills cells item0 and item1 in that order, and their colour
				// tags differ: white for id 1, yellow for id 6.
				p.Guest().Do("click gridbag createItem 1", "click gridbag createItem 6");
				string grid = p.Show("背包/gridbag");
				Assert.Contains("item0/tx: <color=#FFFFFF>青钢剑</color>", grid);
				Assert.Contains("item1/tx: <color=#FFFF00>墨玉佩</color>", grid);
				Assert.DoesNotContain("item2/", grid);
				p.Do("click 背包/gridbag/item1 openUI");
				// The detail text for id 6 at Lv.1 lists attack 16, crit 8 and crit damage 30. Its
				// upgrade needs one 金玉石 against 0 owned, and breaking it down yields one.
				Assert.Equal("Canvas/背包/装备详情/tx: <color=#FFFF00>墨玉佩</color>[Lv.1]\\n品阶:1\\n攻击:16\\n暴击:8\\n暴击伤害:30\\n"
					+ "--升级条件--\\n<color=#bb6007>金玉石X1/0</color>\\n--分解可得--\\n<color=#2f832d>金玉石X1</color>\\n\n", p.Show("装备详情"));
				p.Do("click 装备详情 equip");
				// Wearing the piece fills slot 装备6, swaps the panel's buttons and puts its 16
				// attack into equipAtk; removing it resets all three.
				Assert.Contains("装备6/tx: <color=#FFFF00>墨玉佩</color>", p.Show("背包"));
				Assert.True(Play.Active("装备详情/卸下按钮"));
				Assert.False(Play.Active("装备详情/装备按钮"));
				Assert.Equal(16, Play.Int("equipAtk"));
				p.Do("click 装备详情 remove");
				Assert.Contains("装备6/tx: 无", p.Show("背包"));
				Assert.True(Play.Active("装备详情/装备按钮"));
				Assert.Equal(0, Play.Int("equipAtk"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void TypeFilterAndTabsHoldThroughRedraws()
		{
			using (Play p = new Play())
			{
				// Three pieces with ids 1, 2 and 1 fill item0 to item2.
				p.Guest().Do("click gridbag createItem 1", "click gridbag createItem 2", "click gridbag createItem 1");
				p.Do("click 装备分类 onclick 分类2");
				// Choosing category 2 gives only tab 分类2 the teb2 sprite; the other five keep
				// teb1.
				for (int i = 1; i <= 6; i++) Assert.Equal(i == 2 ? "teb2" : "teb1", Tab("分类" + i));
				// showequip 1 stores 1 in the int 装备按钮. After jinjie raises item2's grade and the
				// grid redraws, the grid still lists only the two id-1 cells, so the filter holds.
				p.Do("click gridbag showequip 1");
				Assert.Equal(1, Play.Int("装备按钮"));
				p.Do("click 背包/gridbag/item2 openUI", "click 装备详情 jinjie");
				Assert.Contains("品阶:2", p.Show("装备详情"));
				string grid = p.Show("背包/gridbag");
				Assert.Contains("item0/", grid);
				Assert.Contains("item2/", grid);
				Assert.DoesNotContain("item1/", grid);
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void MaterialsListTheJadeOwned()
		{
			using (Play p = new Play())
			{
				p.Guest();
				// Only jade with a count gets a row; each row is a clone of the 材料条 template,
				// labelled with the name, X and the count.
				Play.Set("白玉石", 3);
				Play.Set("绿玉石", 2);
				p.Do("click 材料 open", "wait 0.1");
				string list = p.Show("材料");
				Assert.Contains("材料条(Clone)/tx: 白玉石X3", list);
				Assert.Contains("材料条(Clone)/tx: 绿玉石X2", list);
				Assert.DoesNotContain("蓝玉石", list);
				Play.Set("蓝玉石", 1);
				// The rows are built on open, so jade set while the list is open shows up only
				// after closing and reopening it.
				p.Do("click 材料 close", "click 材料 open");
				Assert.Contains("材料条(Clone)/tx: 蓝玉石X1", p.Show("材料"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void UpgradeCostsJadeOfItsColourByLevel()
		{
			using (Play p = new Play())
			{
				// This white piece upgrades with 白玉石, and each step costs its current level. With
				// none owned, the first click is refused and the piece stays at Lv.1.
				p.Guest().Do("click gridbag createItem 1", "click 背包/gridbag/item0 openUI", "click 装备详情 shengji");
				Assert.Contains("白玉石数量不足!", p.Show("弹出层"));
				Assert.Contains("[Lv.1]", p.Show("装备详情"));
				Play.Set("白玉石", 3);
				// Worked: with 3 jade, Lv.1 to 2 costs 1, leaving 2, and Lv.2 to 3 costs 2,
				// leaving 0. The panel then asks 3 for the next level and shows attack 10.
				p.Do("click 装备详情 shengji");
				Assert.Equal(2, Play.Int("白玉石"));
				p.Do("click 装备详情 shengji");
				Assert.Equal(0, Play.Int("白玉石"));
				string text = p.Show("装备详情");
				Assert.Contains("[Lv.3]", text);
				Assert.Contains("攻击:10", text);
				Assert.Contains("白玉石X3/0", text);
				// The seven steps from Lv.3 to Lv.10 cost 3+4+…+9, which is 42. The eighth click
				// is refused at full level, so the extra 25 is left over.
				Play.Set("白玉石", 3 + 4 + 5 + 6 + 7 + 8 + 9 + 25);
				for (int lv = 3; lv < 10; lv++)
					p.Do("click 装备详情 shengji");
				p.Do("click 装备详情 shengji");
				Assert.Contains("该装备已升到满级!", p.Show("弹出层"));
				Assert.Contains("[Lv.10]", p.Show("装备详情"));
				Assert.Equal(25, Play.Int("白玉石"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void OneWornPerTypeAndTheTotalsOfWornGear()
		{
			using (Play p = new Play())
			{
				p.Guest();
				// The two id-1 pieces share a type, so wearing the second takes the first off.
				// Only four of the five items carry "equip":1, and item0's panel offers 装备按钮
				// again.
				foreach (int id in new[] { 1, 1, 6, 5, 3 }) p.Do("click gridbag createItem " + id);
				for (int i = 0; i < 5; i++) p.Do("click 背包/gridbag/item" + i + " openUI", "click 装备详情 equip");
				Assert.Equal(4, Regex.Matches(PlayerPrefs.GetString("mudsave"), "\"equip\":1").Count);
				p.Do("click 背包/gridbag/item0 openUI");
				Assert.True(Play.Active("装备详情/装备按钮"));
				// Totals sum the worn gear: attack 24 is 16 from the id-6 piece plus 8 from one
				// id-1 piece at Lv.1. Crit 8 and crit damage 30 come from the id-6 piece alone.
				Assert.Equal(24, Play.Int("equipAtk"));
				Assert.Equal(11, Play.Int("equipDef"));
				Assert.Equal(12, Play.Int("equipshanbi"));
				Assert.Equal(5, Play.Int("equipdidang"));
				Assert.Equal(8, Play.Int("equipbaojilv"));
				Assert.Equal(30, Play.Int("equipbaojidamage"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void SaleIsRefusedWhileWornAndAFullBagRefusesGear()
		{
			using (Play p = new Play())
			{
				// Selling a worn piece is refused, and the panel and the item both stay.
				p.Guest().Do("click gridbag createItem 3", "click 背包/gridbag/item0 openUI", "click 装备详情 equip", "click 装备详情 choushou");
				Assert.Contains("该装备正被使用，无法出售!", p.Show("弹出层"));
				Assert.True(Play.Active("装备详情"));
				Assert.Equal(1, Items());
				Play.Set("绿玉石", 1);
				// One 绿玉石 pays this green piece's Lv.1 upgrade. Once the piece is taken off, the
				// sale returns 2 jade, closes the panel and empties the bag.
				p.Do("click 装备详情 shengji", "click 装备详情 remove", "click 装备详情 choushou");
				Assert.Equal(2, Play.Int("绿玉石"));
				Assert.False(Play.Active("装备详情"));
				Assert.Equal(0, Items());
				// 82 attempts leave 81 items: the bag holds 81, and the 82nd is refused with a
				// notice in the scrolling feed.
				for (int i = 0; i < 82; i++) p.Do("click gridbag createItem 2");
				Assert.Equal(81, Items());
				Assert.Contains("包裹已满,无法获得装备!", p.Show("信息滚动框"));
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void TheBagComesBackAfterARestart()
		{
			string folder;
			using (Play p = new Play())
			{
				// The first session makes ids 1 and 6, upgrades item0 to Lv.2 with one jade and
				// wears it.
				p.Guest().Do("click gridbag createItem 1", "click gridbag createItem 6");
				Play.Set("白玉石", 1);
				p.Do("click 背包/gridbag/item0 openUI", "click 装备详情 shengji", "click 装备详情 equip");
				folder = p.Folder;
			}
			// The second session is given the first one's Folder. It finds both items, item0 worn
			// in slot 装备1, and its Lv.2 attack of 9 in equipAtk.
			using (Play p = new Play(folder))
			{
				p.Guest();
				string bag = p.Show("背包");
				Assert.Contains("item0/tx: <color=#FFFFFF>青钢剑</color>", bag);
				Assert.Contains("item1/tx: <color=#FFFF00>墨玉佩</color>", bag);
				Assert.Contains("装备1/tx: <color=#FFFFFF>青钢剑</color>", bag);
				p.Do("click 背包/gridbag/item0 openUI");
				Assert.Contains("[Lv.2]", p.Show("装备详情"));
				Assert.Equal(9, Play.Int("equipAtk"));
				Assert.Empty(p.Exceptions);
			}
		}
	}
}
