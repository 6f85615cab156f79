/*
 * What a Unity scene file holds, made in code: named objects in a hierarchy, their components,
 * prefab templates kept out of the scene, and the wiring of public fields. A public field left
 * empty is wired, as a scene author names things, to the object of the field's name: first below
 * the component's own object, then anywhere in the scene.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	static class SceneKit
	{
		/// <summary>A new object under the parent; inactive ones are panels the game opens.</summary>
		public static GameObject Node(string name, GameObject parent = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform);
			if (!active) go.SetActive(false);
			return go;
		}

		/// <summary>A new object with components of the given types.</summary>
		public static GameObject Node(string name, GameObject parent, bool active, params Type[] components)
		{
			GameObject go = Node(name, parent, active);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>A Text object under the parent.</summary>
		public static Text Label(string name, GameObject parent, string text = "")
		{
			Text t = Node(name, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}

		/// <summary>Text objects named after the given fields, under the parent.</summary>
		public static void Labels(GameObject parent, params string[] names)
		{
			foreach (string n in names) Label(n, parent);
		}

		/// <summary>A prefab asset: built like an object, then kept out of the scene.</summary>
		public static GameObject Prefab(string name, params Type[] components)
		{
			return Engine.Prefab(Node(name, null, true, components));
		}

		static IEnumerable<GameObject> Below(GameObject go)
		{
			foreach (Transform c in go.transform)
			{
				yield return c.gameObject;
				foreach (GameObject d in Below(c.gameObject)) yield return d;
			}
		}

		static GameObject Named(GameObject from, string name)
		{
			foreach (GameObject d in Below(from))
				if (d.name == name) return d;
			return Engine.Find(name, true);
		}

		/// <summary>Wires the empty public object fields of every behaviour under the roots (and in the scene) by name.</summary>
		public static void AutoWire(params GameObject[] prefabs)
		{
			List<GameObject> all = new List<GameObject>(Engine.SceneObjects);
			foreach (GameObject p in prefabs) { all.Add(p); all.AddRange(Below(p)); }
			foreach (GameObject go in all)
			{
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				{
					foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						if (!typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || (UnityEngine.Object)f.GetValue(mb) != null) continue;
						GameObject target = Named(go, f.Name);
						if (target == null) continue;
						object value = f.FieldType == typeof(GameObject) ? target : (object)target.GetComponent(f.FieldType);
						if (value != null) f.SetValue(mb, value);
					}
				}
			}
		}
	}
}
