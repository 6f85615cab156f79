/*
 * Stands in for Unity's Resources and its assets: Load finds <Application.dataPath>/Resources/<path>
 * with any extension and gives a TextAsset of its text, or a blank Sprite named after the file; a
 * missing file gives null. Art, sound and animation are blank placeholders that keep state.
 */
using System;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public class Sprite : Object { }
	public class Texture : Object { }
	public class Material : Object { public Texture mainTexture; }
	public class AudioClip : Object { }

	public static class Resources
	{

		public static Object Load(string path, Type type)
		{
			string full = Path.Combine(Application.dataPath, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string[] found = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			if (found.Length == 0) return null;
			Array.Sort(found, StringComparer.Ordinal);
			Object asset;
			if (type == typeof(Sprite)) asset = new Sprite();
			else asset = new TextAsset(File.ReadAllText(found[0]));
			asset.name = Path.GetFileName(full);
			return asset;
		}
	}

	public class Renderer : Component { public Material material = new Material(); }
	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public class Animator : Behaviour
	{
		System.Collections.Generic.Dictionary<string, int> ints = new System.Collections.Generic.Dictionary<string, int>();
		public string state;
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
		public void Play(string stateName) { state = stateName; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>The clip last started by PlayOneShot.</summary>
		public AudioClip lastOneShot { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { lastOneShot = c; }
	}
}
