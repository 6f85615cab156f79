/*
 * Stands in for the Unity player loop: the loaded scene's objects, their lifecycle calls (Awake,
 * OnEnable, deferred Start, Update, OnDisable, OnDestroy), Invoke by name, coroutines, deferred
 * Destroy, Instantiate and scene switching. The host registers scene builders by name, loads one
 * and steps frames; an exception thrown by game code is logged and the frame goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class InvokeCall { public MonoBehaviour target; public string method; public float due, repeat; }

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int building;
		static bool unloading;
		static string pendingScene;
		static double clock;

		public static string sceneName { get; private set; }
		internal static AsyncOperation pendingAsync;

		/// <summary>Registers the builder that creates a scene's objects when the scene loads.</summary>
		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Loads a registered scene now: the old scene's objects go, the builder runs, then Awake and OnEnable.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			Unload();
			sceneName = name;
			building++;
			try { scenes[name](); }
			finally { building--; }
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) Activate(go);
		}

		/// <summary>Closes the loaded scene: every object gets OnDisable while the scene is whole, then all go with their OnDestroy.</summary>
		public static void Unload()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && go.activeSelf) Propagate(go, false);
			unloading = true;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			unloading = false;
			objects = new List<GameObject>();
			toStart.Clear(); invokes.Clear(); coroutines.Clear(); toDestroy.Clear();
			pendingScene = null; pendingAsync = null;
			sceneName = null;
		}

		internal static void RequestScene(string name)
		{
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			pendingScene = name;
		}

		/// <summary>Marks an object made by a builder as a prefab asset: kept out of the scene, no lifecycle, not found by name.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject o in Hierarchy(go))
			{
				o.isAsset = true;
				objects.Remove(o);
			}
			return go;
		}

		/// <summary>Runs one frame: pending Starts, Updates, due Invokes, coroutines, then deferred Destroys.</summary>
		public static void Step()
		{
			// Summed in double, as Unity keeps its clock, so that a long run does not drift past the Invokes due.
			clock += Time.deltaTime;
			Time.time = (float)clock;
			// Behaviours made by a Start start in the same frame, before the first Update.
			while (toStart.Count > 0)
			{
				MonoBehaviour mb = toStart[0];
				toStart.RemoveAt(0);
				if (mb.destroyed || mb.started || !mb.isActiveAndEnabled) continue;
				mb.started = true;
				Call(mb, "Start");
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed && go.activeInHierarchy)
						Call(mb, "Update");
			}
			foreach (InvokeCall call in invokes.ToArray())
			{
				if (call.due > Time.time + 1e-4f || !invokes.Contains(call)) continue;
				if (call.repeat < 0) invokes.Remove(call); else call.due += call.repeat;
				if (!call.target.destroyed) Call(call.target, call.method);
			}
			foreach (Coroutine co in coroutines.ToArray())
				if (Ready(co)) Resume(co);
			coroutines.RemoveAll(co => co.done);
			AsyncOperation loading = null;
			if (pendingAsync != null)
			{
				loading = pendingAsync;
				loading.progress = Math.Min(0.9f, loading.progress + Time.deltaTime);
				if (loading.progress >= 0.9f && loading.allowSceneActivation) pendingScene = loading.scene;
			}
			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			if (pendingScene != null)
			{
				LoadScene(pendingScene);
				if (loading != null) { loading.progress = 1f; loading.isDone = true; }
			}
			PlayerPrefs.Flush();
		}

		/// <summary>Runs frames for that much game time.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.deltaTime);
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>Finds an object of the loaded scene by name or by a path "parent/child" (the end of its path).</summary>
		public static GameObject Find(string name, bool includeInactive) { return Find(name, includeInactive, 1); }

		/// <summary>The nth object, in creation order, whose path ends with the name or path given.</summary>
		public static GameObject Find(string name, bool includeInactive, int nth)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in objects)
			{
				if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parent; i--; }
				if (i < 0 && --nth == 0) return go;
			}
			return null;
		}

		/// <summary>The loaded scene's objects in creation order.</summary>
		public static IList<GameObject> SceneObjects { get { return objects.AsReadOnly(); } }

		public static string PathOf(GameObject go)
		{
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
			return path;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToArray())
				foreach (GameObject d in Hierarchy(c.gameObject)) yield return d;
		}

		static bool Live(GameObject go) { return building == 0 && !go.isAsset && !go.destroyed; }

		/// <summary>Runs Awake (first time) and OnEnable on each behaviour of an object that became active, and queues Start.</summary>
		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) Enable(mb);
		}

		static void Enable(MonoBehaviour mb)
		{
			if (!mb.awakened)
			{
				mb.awakened = true;
				Call(mb, "Awake");
			}
			if (!mb.enabled || !mb.gameObject.activeInHierarchy || mb.destroyed) return;
			Call(mb, "OnEnable");
			if (!mb.started && !toStart.Contains(mb)) toStart.Add(mb);
		}

		internal static void ActivationChanged(GameObject go, bool before)
		{
			if (!Live(go)) return;
			bool now = go.activeInHierarchy;
			if (before == now) return;
			Propagate(go, now);
		}

		static void Propagate(GameObject o, bool now)
		{
			if (now) Activate(o);
			else
			{
				foreach (Component c in o.components.ToArray())
					if (c is MonoBehaviour mb && mb.awakened && mb.enabled) Call(mb, "OnDisable");
				coroutines.RemoveAll(co => co.owner.gameObject == o);
			}
			foreach (Transform child in o.transform.children.ToArray())
				if (child.gameObject.activeSelf) Propagate(child.gameObject, now);
		}

		/// <summary>As Unity's serializer does, gives a game script's empty serialized strings, arrays and Lists their empty value.</summary>
		internal static void Serialize(Component c)
		{
			if (!(c is MonoBehaviour) || c.GetType().Assembly == typeof(Engine).Assembly) return;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly || f.GetValue(c) != null || !Serializable(f.FieldType)) continue;
					if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
		}

		internal static void ComponentAdded(Component c)
		{
			Serialize(c);
			if (c is MonoBehaviour mb && Live(c.gameObject) && c.gameObject.activeInHierarchy) Enable(mb);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !Live(b.gameObject) || !b.gameObject.activeInHierarchy) return;
			if (mb.enabled) Enable(mb);
			else if (mb.awakened) Call(mb, "OnDisable");
		}

		internal static void Destroy(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject go && (go.isAsset || building > 0)) { DestroyNow(go); return; }
			if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is Component comp)
			{
				if (comp is MonoBehaviour mb) Teardown(mb);
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			GameObject go = (GameObject)obj;
			bool active = go.activeInHierarchy;
			foreach (GameObject o in Hierarchy(go))
			{
				foreach (Component c in o.components.ToArray())
				{
					if (c is MonoBehaviour mb && active && !unloading && o.activeInHierarchy && mb.awakened && mb.enabled) Call(mb, "OnDisable");
					if (c is MonoBehaviour mb2) Teardown(mb2);
				}
			}
			foreach (GameObject o in Hierarchy(go))
			{
				o.destroyed = true;
				foreach (Component c in o.components) c.destroyed = true;
				objects.Remove(o);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		static void Teardown(MonoBehaviour mb)
		{
			if (mb.awakened) Call(mb, "OnDestroy");
			invokes.RemoveAll(i => i.target == mb);
			coroutines.RemoveAll(co => co.owner == mb);
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo mi)) return mi;
			for (Type t = type; t != null && mi == null; t = t.BaseType)
				mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			methods[(type, name)] = mi;
			return mi;
		}

		/// <summary>Calls a lifecycle or invoked method by name; an exception is logged as Unity's console would.</summary>
		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo mi = FindMethod(mb.GetType(), name);
			if (mi == null) return;
			object result = Guard(() => mi.Invoke(mb, null));
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
		}

		/// <summary>Runs game code as a callback or click: an exception is caught and logged, and the frame goes on.</summary>
		public static object Guard(Func<object> action)
		{
			try { return action(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Debug.LogException(e);
				return null;
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			invokes.Add(new InvokeCall { target = mb, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine co = new Coroutine(mb, routine);
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			if (co.done) return false;
			switch (co.waitingFor)
			{
				case WaitForSeconds w: return Time.time + 1e-4f >= w.until;
				case AsyncOperation op: return op.isDone;
				case Coroutine inner: return inner.done;
				default: return true;
			}
		}

		static void Resume(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more = false;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) w.until = Time.time + w.seconds;
				co.waitingFor = y;
				return;
			}
			co.done = true;
		}

		internal static Object Instantiate(Object original, Transform parent)
		{
			GameObject src = original is Component oc ? oc.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			building++;
			GameObject copy;
			try { copy = CopyTree(src, map, made); }
			finally { building--; }
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
			copy.name = src.name + "(Clone)";
			if (parent != null) { building++; copy.transform.SetParent(parent, false); building--; }
			foreach (GameObject go in made)
				if (go.activeInHierarchy) Activate(go);
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(src.name);
			made.Add(go);
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localRotation = src.transform.localRotation;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(nc);
				Serialize(nc);
				map[c] = nc;
			}
			if (!src.activeSelf) go.SetActive(false);
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CopyTree(child.gameObject, map, made);
				cc.transform.SetParent(go.transform);
			}
			return go;
		}

		/// <summary>Copies a component's serialized fields, pointing references into the copied hierarchy at the copies.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engine = from.GetType().Assembly == typeof(Engine).Assembly;
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly)) continue;
					if (!engine && !Serializable(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				IList nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) nl.Add(CopyValue(e, map));
				return nl;
			}
			return v;
		}
	}
}
