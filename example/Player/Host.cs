/*
 * The host's commands: type into an InputField, press a button (call a public method of a
 * component), run frames for some game time, and show the active Texts, as a player sees them.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public static class Host
	{
		/// <summary>Points the save folder, registers the scenes and loads the log-in scene.</summary>
		public static void Start(string saveFolder)
		{
			Directory.CreateDirectory(saveFolder);
			Application.persistentDataPath = Path.GetFullPath(saveFolder);
			Engine.RegisterScene("login", LoginScene.Build);
			Engine.RegisterScene("main", MainScene.Build);
			Engine.LoadScene("login");
			Engine.Step();
		}

		/// <summary>Closes the scene, so that its teardown runs in this session, then writes the PlayerPrefs, as Unity does on quit.</summary>
		public static void Stop() { Engine.Unload(); PlayerPrefs.Save(); }

		/// <summary>Runs one command line and returns what it prints.</summary>
		public static string Run(string line)
		{
			string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			// An OBJECT name holding a space is written in quotes: click "Main Camera" savedata
			Match q = Regex.Match(line.Trim(), "^(\\S+) +\"([^\"]+)\" *(.*)$");
			if (q.Success) parts = q.Groups[3].Value.Length > 0 ? new[] { q.Groups[1].Value, q.Groups[2].Value, q.Groups[3].Value } : new[] { q.Groups[1].Value, q.Groups[2].Value };
			if (parts.Length == 0) return "";
			try
			{
				switch (parts[0])
				{
					case "type":
						Need(parts, 2);
						Find(parts[1]).GetComponent<InputField>().text = parts.Length > 2 ? parts[2] : "";
						Engine.Step();
						return "";
					case "click":
						Need(parts, 3);
						Click(parts[1], parts[2]);
						Engine.Step();
						return "";
					case "wait":
						Need(parts, 2);
						Engine.Run(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
						return "";
					case "show":
						return Show(parts.Length > 1 ? string.Join(" ", parts, 1, parts.Length - 1) : null);
					default:
						return "unknown command: " + parts[0] + "\n";
				}
			}
			catch (ArgumentException e)
			{
				return e.Message + "\n";
			}
		}

		static void Need(string[] parts, int count)
		{
			if (parts.Length < count) throw new ArgumentException("usage: type OBJECT TEXT | click OBJECT METHOD [ARG] | wait SECONDS | show [OBJECT] | quit");
		}

		/// <summary>An object of the scene by name or path, active or not; NAME#N is the Nth of copies that share a path.</summary>
		public static GameObject Find(string name)
		{
			int mark = name.LastIndexOf('#'), nth;
			if (mark > 0 && int.TryParse(name.Substring(mark + 1), out nth)) name = name.Substring(0, mark);
			else nth = 1;
			GameObject go = Engine.Find(name, false, nth) ?? Engine.Find(name, true, nth);
			if (go == null) throw new ArgumentException("no object " + name);
			return go;
		}

		/// <summary>A button press: calls METHOD of a component on OBJECT, with ARG as an int, an object's name or a string.</summary>
		static void Click(string obj, string rest)
		{
			string[] mp = rest.Split(' ', 2);
			GameObject go = Find(obj);
			foreach (Component c in go.GetComponents<Component>())
			{
				foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
				{
					if (m.Name != mp[0] || m.GetParameters().Length != (mp.Length > 1 ? 1 : 0)) continue;
					object[] args = mp.Length > 1 ? new[] { Arg(m.GetParameters()[0].ParameterType, mp[1]) } : null;
					Engine.Guard(() => m.Invoke(c, args));
					return;
				}
			}
			throw new ArgumentException("no method " + mp[0] + " on " + obj);
		}

		static object Arg(Type type, string text)
		{
			if (type == typeof(int)) return int.Parse(text);
			if (type == typeof(GameObject)) return Find(text);
			return text;
		}

		/// <summary>The screen: `path: text` for every active Text or InputField (under the object named).</summary>
		public static string Show(string under)
		{
			GameObject root = under == null ? null : Find(under);
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in Engine.SceneObjects)
			{
				Text label = go.GetComponent<Text>();
				InputField field = go.GetComponent<InputField>();
				Behaviour t = label != null ? label : field;
				string text = label != null ? label.text : field != null ? field.text : null;
				if (t == null || !t.isActiveAndEnabled || string.IsNullOrEmpty(text) || !Below(go, root)) continue;
				sb.Append(Engine.PathOf(go)).Append(": ").Append(text.Replace("\n", "\\n")).Append('\n');
			}
			return sb.ToString();
		}

		static bool Below(GameObject go, GameObject root)
		{
			if (root == null) return true;
			for (Transform t = go.transform; t != null; t = t.parent)
				if (t.gameObject == root) return true;
			return false;
		}
	}
}
