/*
 * These tests run the editor-style tools through their click handlers against files written into a
 * fresh temporary project folder. InFolder starts a guest session, points the working directory
 * and Application.dataPath at that folder, runs the test, then restores both. Results are checked
 * by reading the files the tools wrote or the component's parsed dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ToolTests
	{
		/// <summary>Plays into the main scene, then runs the tool in a fresh working folder with Application.dataPath at its Assets, then restores both.</summary>
		static void InFolder(Action<string, Play> run)
		{
			// Each run gets its own folder with an Assets subfolder for dataPath.
			string root = Path.Combine(Path.GetTempPath(), "game-tool-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "Assets"));
			string data = Application.dataPath, cwd = Directory.GetCurrentDirectory();
			using (Play p = new Play())
			{
				p.Guest();
				try
				{
					// The finally block restores dataPath and the working directory even when an
					// assert inside run throws, so later tests see the real values.
					Directory.SetCurrentDirectory(root);
					Application.dataPath = Path.Combine(root, "Assets");
					run(Application.dataPath, p);
				}
				finally
				{
					Application.dataPath = data;
					Directory.SetCurrentDirectory(cwd);
				}
			}
		}

		static void Write(string path, string text)
		{
			// Creates the parent folders first, since the resource paths are nested.
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
		}

		[Fact]
		public void WenzitiquWritesTheRoomNamesAndTextsOfHuashan()
		{
			InFolder((assets, p) =>
			{
				// A minimal room file with a short name and a LONG text block.
				Write(Path.Combine(assets, "Resources/allcitys/huashan/yunv.c"),
					"inherit ROOM;\nvoid create()\n{\n\tset(\"short\", \"玉女峰\");\n\tset(\"long\", @LONG\n山势险峻，云雾缭绕。\nLONG );\n\tset(\"exits\", ([ \"north\" : __DIR__\"path1\" ]));\n}\n");
				p.Do("click wenzitiqu npcdesxml");
				// The output line is file name, short and long joined by |||. The full-width comma
				// becomes ASCII and the closing 。 is dropped. \r is removed so line endings don't
				// matter.
				Assert.Equal("yunv|||玉女峰|||山势险峻,云雾缭绕\n\n", File.ReadAllText(Path.Combine(assets, "huashan.txt")).Replace("\r", ""));
			});
		}

		[Fact]
		public void WenzitiquskillReadsEachMoveOfTheSkillFiles()
		{
			InFolder((assets, p) =>
			{
				// Two move entries; the second has a damage field and the first does not.
				Write(Path.Combine(assets, "Resources/testskill/baihua.c"),
					"mapping *action = ({\n([\n    \"action\" : \"$N左拳虚晃，右拳直捣$n\",\n    \"force\" : \"120\",\n    \"dodge\" : \"10\",\n    \"lvl\" : \"0\",\n    \"skill_name\" : \"春兰初绽\",\n    \"damage_type\" : \"瘀伤\"\n]),\n" +
					"([\n    \"action\" : \"$N双拳自下而上击向$n\",\n    \"force\" : \"150\",\n    \"dodge\" : \"5\",\n    \"damage\" : \"20\",\n    \"lvl\" : \"10\",\n    \"skill_name\" : \"秋菊傲霜\",\n    \"damage_type\" : \"瘀伤\"\n]),\n});\n");
				p.Do("click wenzitiquskill npcdesxml");
				wenzitiquskill tool = Engine.Find("wenzitiquskill", true).GetComponent<wenzitiquskill>();
				// The keys are the move names, in file order.
				Assert.Equal(new[] { "春兰初绽", "秋菊傲霜" }, new List<string>(tool.skdic.Keys).ToArray());
				skilldic last = tool.skdic["秋菊傲霜"];
				// The quoted numbers are parsed as integers: force 150, dodge 5, damage 20, lvl
				// 10.
				Assert.Equal((150, 5, 20, 10), (last.force, last.dodge, last.damage, last.lvl));
				Assert.Equal(("瘀伤", "$N双拳自下而上击向$n"), (last.damage_type, last.action));
			});
		}

		[Fact]
		public void TestXmlRewritesTheNameAttributesOfMyXml()
		{
			InFolder((assets, p) =>
			{
				string file = Path.Combine(assets, "my.xml");
				File.WriteAllText(file, "<root><item Name=\"甲\" id=\"1\" /><item Name=\"乙\" id=\"2\" /></root>");
				p.Do("click Save testXml");
				string xml = File.ReadAllText(file);
				// Every Name attribute is rewritten to fffff, and the id attributes are kept.
				Assert.Contains("<item Name=\"fffff\" id=\"1\" />", xml);
				Assert.Contains("<item Name=\"fffff\" id=\"2\" />", xml);
				Assert.DoesNotContain("甲", xml);
			});
		}
	}
}
