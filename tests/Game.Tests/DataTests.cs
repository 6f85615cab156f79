/*
 * Checks the tables that the Save object's InitXml loads, its string split helpers and the static
 * fenge helpers. Both tests get the component through SaveObject after a guest start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DataTests
	{
		/// <summary>
		/// Starts a guest so that the Save object exists, then returns its InitXml component.
		/// </summary>
		static InitXml SaveObject(Play p)
		{
			p.Guest();
			return Engine.Find("Save", true).GetComponent<InitXml>();
		}

		[Fact]
		public void SaveObjectLoadsEveryTableAndFillsTheDropLists()
		{
			using (Play p = new Play())
			{
				InitXml x = SaveObject(p);
				IDictionary[] tables = { x.item_dic, x.map_dic, x.roomdes_dic, x.npcdes_dic, x.skill_dic, x.guanqia_dic, x.job_dic,
					x.yuanbao_dic, x.wuhun_dic, x.dantian_dic, x.guanqiaaward_dic, x.zhuxian_dic, x.pinfei_dic, x.duihuanma_dic };
				foreach (IDictionary t in tables)
				{
					Assert.NotEmpty(t);
					// Keys must run from 1 to Count with no gap, for example 3 rows keyed 1, 2 and
					// 3.
					Assert.Equal(Enumerable.Range(1, t.Count), t.Keys.Cast<int>().OrderBy(k => k));
				}
				List<int>[] drops = { x.drop_1, x.drop_2, x.drop_3, x.drop_4, x.drop_5 };
				for (int c = 1; c <= 5; c++)
				{
					Assert.NotEmpty(drops[c - 1]);
					// drop_c holds only item ids whose color is c, for each c from 1 to 5.
					Assert.All(drops[c - 1], id => Assert.Equal(c, x.item_dic[id].color));
				}
				Assert.Empty(p.Exceptions);
			}
		}

		[Fact]
		public void SplitHelpersSplitOnTheirSeparatorOrTakeOneValue()
		{
			using (Play p = new Play())
			{
				InitXml x = SaveObject(p);
				Assert.Equal(new[] { 2, 5, 9 }, x.str_split_int("2|5|9"));
				Assert.Equal(new[] { 7 }, x.str_split_int("7"));
				// A trailing separator leaves an empty piece, and parsing it throws
				// FormatException.
				Assert.Throws<FormatException>(() => x.str_split_int("3|"));
				Assert.Equal(new[] { 1.5f, 2f }, x.str_split_float("1.5|2"));
				Assert.Equal(new[] { 0.25f }, x.str_split_float("0.25"));

				Assert.Equal(new[] { 2, 5 }, fenge.str_to_int("2|5"));
				Assert.Equal(new[] { 9 }, fenge.str_to_int("9"));
				Assert.Equal(new[] { 4, 1 }, fenge.str_to_int3("4:1"));
				Assert.Equal(new[] { 4 }, fenge.str_to_int3("4"));
				// With an empty second argument, str_split2 splits on '|' and fenge.str_split_int
				// splits on ':'.
				Assert.Equal(new[] { "7:120", "8:30" }, fenge.str_split2("7:120|8:30", ""));
				Assert.Equal(new[] { "7:120" }, fenge.str_split2("7:120", ""));
				Assert.Equal(new[] { 7, 120 }, fenge.str_split_int("7:120", ""));
				Assert.Equal(new[] { 5 }, fenge.str_split_int("5", ""));
			}
		}
	}
}
