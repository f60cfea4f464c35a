// A stand-in for the Unity engine, not the engine: what Unity's serializer does for the scripts,
// filling a new component's empty serializable fields and copying an object for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Serializer
	{
		/// <summary>
		/// Only public instance fields are filled and copied here. Unity also serializes private
		/// fields marked SerializeField and skips fields marked NonSerialized, but this stub still
		/// fills and copies those.
		/// </summary>
		const BindingFlags Fields = BindingFlags.Public | BindingFlags.Instance;

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static bool IsPlainClass(Type t) { return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t); }

		// A null public field of a serializable class, list or array gets an empty instance, and so do
		// those of the serializable objects it holds; a null string gets "".
		internal static void Fill(object target, int depth)
		{
			foreach (FieldInfo f in target.GetType().GetFields(Fields))
			{
				Type t = f.FieldType;
				object v = f.GetValue(target);
				if (t == typeof(string))
				{
					if (v == null)
						f.SetValue(target, "");
				}
				else if (t.IsArray || IsList(t))
				{
					if (v == null)
						f.SetValue(target, t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t));
					else if (depth < 8)
						foreach (object item in (IList)v)
							if (item != null && IsPlainClass(item.GetType()))
								Fill(item, depth + 1);
				}
				else if (IsPlainClass(t) && depth < 8)
				{
					if (v == null)
						f.SetValue(target, v = Activator.CreateInstance(t, true));
					Fill(v, depth + 1);
				}
			}
		}

		// Copies the original's whole GameObject: references inside it point at the copy's counterparts.
		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject copy = CloneTree(source, map, made);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component c && !(c is Transform))
				{
					CopyFields(c, pair.Value, map);
					Fill(pair.Value, 0);
				}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (GameObject go in made)
				StandIn.Awaken(go);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<GameObject> made)
		{
			GameObject copy = new GameObject(made.Count == 0 ? source.name + "(Clone)" : source.name);
			made.Add(copy);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			copy.transform.local = source.transform.local;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map, made);
				childCopy.transform.parent = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in from.GetType().GetFields(Fields))
				f.SetValue(to, Copy(f.GetValue(from), map));
		}

		static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null)
				return null;
			if (v is Object o)
				return map.TryGetValue(o, out object counterpart) ? counterpart : o;
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array from = (Array)v;
				Array to = Array.CreateInstance(t.GetElementType(), from.Length);
				for (int i = 0; i < from.Length; i++)
					to.SetValue(Copy(from.GetValue(i), map), i);
				return to;
			}
			if (IsList(t))
			{
				IList to = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v)
					to.Add(Copy(item, map));
				return to;
			}
			if (t != typeof(string) && IsPlainClass(t))
			{
				object to = Activator.CreateInstance(t, true);
				CopyFields(v, to, map);
				return to;
			}
			// Any other reference, such as a Dictionary, is shared with the original here. Unity
			// does not serialize such a field, so in Unity the copy keeps whatever its own field
			// initializer gave it.
			return v;
		}
	}
}
