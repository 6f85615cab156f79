/*
 * Stands in for Unity's object model: Object, GameObject, Component, Transform, Behaviour and
 * MonoBehaviour, with the activation, lifecycle and destroy semantics the game relies on.
 * Nothing is drawn; Engine drives the frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_name;
		internal bool destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		/// <summary>
		/// ToString gives the bare name here, whereas Unity's Object.ToString appends the type in
		/// parentheses, as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }
		public override bool Equals(object o) { return o is Object x ? this == x : (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object x, Object y)
		{
			bool xn = x is null || x.destroyed, yn = y is null || y.destroyed;
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return !(o == null); }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null); }
		public static Object Instantiate(Object original, Transform parent) { return Engine.Instantiate(original, parent); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Instantiate(original, parent); }
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		bool m_active = true;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Register(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
		}

		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy
		{
			get { return m_active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			bool before = activeInHierarchy;
			m_active = value;
			Engine.ActivationChanged(this, before);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		/// <summary>Finds an active object of the loaded scene by name, or by a path such as "a/b".</summary>
		public static GameObject Find(string name) { return Engine.Find(name, false); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public virtual Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; else base.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 eulerAngles;

		public override Transform transform { get { return this; } }
		public Transform parent { get { return m_parent; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }
		/// <summary>
		/// worldPositionStays is ignored in this stub, so local position, rotation and scale are
		/// kept as they are. In Unity, passing true changes them so that the world pose stays put.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (m_parent == p) return;
			bool before = gameObject.activeInHierarchy;
			if (m_parent != null) m_parent.children.Remove(this);
			m_parent = p;
			if (p != null) p.children.Add(this);
			if (p != null && p.gameObject.isAsset) Engine.Prefab(gameObject);
			Engine.ActivationChanged(gameObject, before);
		}

		/// <summary>
		/// Only eulerAngles grows here and localRotation is left alone, whereas Unity's Rotate
		/// turns the transform itself, so its rotation changes.
		/// </summary>
		public void Rotate(float x, float y, float z) { eulerAngles += new Vector3(x, y, z); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				Engine.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled { get { return m_enabled && gameObject.activeInHierarchy; } }
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly MonoBehaviour owner;
		internal object waitingFor;
		internal bool done;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awakened, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
