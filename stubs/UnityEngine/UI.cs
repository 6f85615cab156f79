/*
 * Stands in for Unity's UI components (UnityEngine.UI) and scene manager (UnityEngine.SceneManagement):
 * they keep the state the game sets and reads; nothing is drawn.
 */
using UnityEngine;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text = ""; }
	public class Image : Graphic
	{
		public Sprite sprite;
		public Sprite overrideSprite;
		public float fillAmount = 1f;
	}
	public class InputField : Behaviour { public string text = ""; }
	public class CanvasScaler : Behaviour { public float matchWidthOrHeight; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Switches to a registered scene at the end of this frame.</summary>
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

		/// <summary>Loads in the background: progress rises to 0.9, then the switch waits for allowSceneActivation.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation { scene = sceneName };
			Engine.pendingAsync = op;
			return op;
		}
	}
}
