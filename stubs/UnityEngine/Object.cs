// A stand-in for the Unity engine, not the engine: the object model (objects, GameObjects,
// components, Transform, MonoBehaviour and its coroutines) that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		internal bool destroyed;

		// A component's name is its GameObject's.
		public string name
		{
			get { return this is Component c && c.gameObject != null ? c.gameObject.name : ownName; }
			set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else ownName = value; }
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Serializer.Clone(original, position, rotation);
		}

		public static Object Instantiate(Object original)
		{
			Transform t = original is GameObject g ? g.transform : ((Component)original).transform;
			return Serializer.Clone(original, t.position, t.rotation);
		}

		public static void Destroy(Object obj) { StandIn.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { StandIn.Destroy(obj, t); }
		/// <summary>
		/// Does nothing here; Unity keeps the target alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in StandIn.LiveObjects())
			{
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			StandIn.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		/// <summary>
		/// Only flips the flag here; Unity also sends OnEnable or OnDisable to the object's
		/// behaviours.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool live { get { return !destroyed && !transform.root.gameObject.prefab; } }

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			Attach(c);
			Serializer.Fill(c, 0);
			if (StandIn.woken && c is MonoBehaviour b && live && activeInHierarchy)
				StandIn.Awaken(b);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed)
					return found;
			return default(T);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found)
		{
			if (!t.gameObject.activeSelf)
				return;
			foreach (Component c in t.gameObject.components)
				if (c is T item)
					found.Add(item);
			foreach (Transform child in t.children)
				Collect(child, found);
		}
	}

	public class Transform : Component
	{
		internal Vector3 local;
		internal Quaternion localRotation = Quaternion.identity;
		internal Transform parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return local; } set { local = value; } }

		public Vector3 position
		{
			get { return parent == null ? local : parent.TransformPoint(local); }
			set { local = parent == null ? value : Quaternion.Rotate(Quaternion.Inverse(parent.rotation), value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : Quaternion.Multiply(parent.rotation, localRotation); }
			set { localRotation = parent == null ? value : Quaternion.Multiply(Quaternion.Inverse(parent.rotation), value); }
		}

		public Transform root { get { return parent == null ? this : parent.root; } }

		public void SetParent(Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parent != null)
				parent.children.Remove(this);
			parent = p;
			if (p != null)
				p.children.Add(this);
			position = pos;
			rotation = rot;
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (Vector3.Dot(dir, dir) > 0f)
				rotation = Quaternion.LookRotation(dir);
		}

		public Vector3 TransformPoint(Vector3 p) { return position + Quaternion.Rotate(rotation, p); }
		public Vector3 TransformDirection(Vector3 d) { return Quaternion.Rotate(rotation, d); }
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			if (c.Step())
				routines.Add(c);
			return c;
		}

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Unity finds its messages by name, whatever their access.
		internal void Send(string message)
		{
			if (!messages.TryGetValue((GetType(), message), out MethodInfo m))
			{
				for (Type t = GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(GetType(), message)] = m;
			}
			if (m != null)
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly IEnumerator body;
		int frame;
		float due;

		internal Coroutine(IEnumerator body) { this.body = body; }

		internal bool Due { get { return StandIn.frameCount > frame && StandIn.now >= due; } }

		// Runs to the next yield; false once the routine has ended.
		internal bool Step()
		{
			if (!body.MoveNext())
				return false;
			frame = StandIn.frameCount;
			// Any yield other than WaitForSeconds, a started Coroutine included, resumes on the
			// next frame here; Unity waits for a yielded Coroutine to finish.
			due = StandIn.now + (body.Current is WaitForSeconds w ? w.seconds : 0f);
			return true;
		}
	}
}
