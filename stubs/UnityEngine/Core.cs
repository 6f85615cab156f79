/*
 * Stands in for Unity's small value and service types: vectors, Quaternion, Color, Mathf, Random,
 * Time, Debug, Application, Screen and the yield instructions. Time advances by a fixed step a frame.
 */
using System;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y) : this(x, y, 0) { }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public static class Mathf
	{
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		/// <summary>An int from min up to but not including max (min when max is not above it).</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>A float from min to max, both included.</summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 seconds unless the host changes it, where Unity measures each frame's real
		/// length; Engine.Step adds it to time once a frame.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float time { get; internal set; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		static void Write(object message, LogType type, string stack)
		{
			string text = message == null ? "Null" : message.ToString();
			// Goes to standard error rather than Unity's console, with the type written in front
			// of every message but a plain log.
			Console.Error.WriteLine(type == LogType.Log ? text : type + ": " + text);
			if (type == LogType.Exception) Console.Error.WriteLine(stack);
			Application.Report(text, stack, type);
		}
		public static void Log(object message) { Write(message, LogType.Log, ""); }
		public static void LogError(object message) { Write(message, LogType.Error, ""); }
		public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message, LogType.Exception, e.StackTrace); }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void Report(string text, string stack, LogType type) { logMessageReceived?.Invoke(text, stack, type); }

		static string data, persistent;
		/// <summary>The game's folder: src/ of the checkout unless the host sets another.</summary>
		public static string dataPath
		{
			get { return data ?? (data = FindSrc()); }
			set { data = value; }
		}
		/// <summary>Where PlayerPrefs and saves are kept; the host points it at a save folder.</summary>
		public static string persistentDataPath
		{
			get { return persistent ?? (persistent = Path.Combine(Path.GetTempPath(), "game-save")); }
			set { persistent = value; PlayerPrefs.Reload(); }
		}

		static string FindSrc()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (File.Exists(Path.Combine(d.FullName, "src", "Game.csproj"))) return Path.Combine(d.FullName, "src");
			// When neither start folder nor any folder above it holds src/Game.csproj, the current
			// directory is used.
			return Directory.GetCurrentDirectory();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed portrait size unless the host assigns it, whereas Unity reports the real
		/// screen's size and lets neither be assigned.
		/// </summary>
		public static int width = 1080;
		public static int height = 1920;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}
