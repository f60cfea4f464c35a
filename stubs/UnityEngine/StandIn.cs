// A stand-in for the Unity engine, not the engine. StandIn and Drawing are the stand-in's own, not Unity's:
// the few members a host (the example, the tests) calls to wake a scene built in code, run its
// frames, drive the mouse and read what the last frame drew.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Drawing
	{
		public readonly string Text, Texture;
		public readonly Rect Rect;

		internal Drawing(string text, string texture, Rect rect) { Text = text; Texture = texture; Rect = rect; }

		public override string ToString() { return Texture != null ? "[" + Texture + "] " + Rect : "\"" + Text.Replace("\n", "\\n") + "\" " + Rect; }
	}

	public static class StandIn
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static List<Drawing> drawing = new List<Drawing>();
		static bool pressed;
		internal static bool woken;
		internal static float now;
		internal static int frameCount;

		// What the last frame's OnGUI calls drew, in order.
		public static IReadOnlyList<Drawing> LastFrame { get; private set; } = new List<Drawing>();

		// PlayerPrefs are read from and written to this file; null keeps them in memory only.
		public static void UsePlayerPrefsFile(string path) { PlayerPrefs.Use(path); }

		// A prefab stays out of the scene: it gets no messages, and Instantiate makes live copies of it.
		public static void MakePrefab(GameObject go) { go.prefab = true; }

		// Ends the current scene, so that a new one can be built as at a fresh start.
		public static void Unload()
		{
			foreach (GameObject go in objects.ToArray())
				Kill(go);
			objects.Clear();
			doomed.Clear();
			woken = pressed = Input.released = false;
			now = 0f;
			frameCount = 0;
			LastFrame = new List<Drawing>();
			Random.source = new System.Random(1);
		}

		// As at a scene's load, each object's serializable fields are filled; then every behaviour
		// gets Awake, and Start before its first Update.
		public static void Wake()
		{
			woken = true;
			List<GameObject> scene = LiveObjects();
			foreach (GameObject go in scene)
				foreach (Component c in go.components)
					Serializer.Fill(c, 0);
			foreach (GameObject go in scene)
				Awaken(go);
		}

		// GUI pixels, origin top-left, as LastFrame gives them.
		public static void MoveMouse(float x, float y) { Input.mousePosition = new Vector3(x, Screen.height - y, 0f); }

		// The left button is released in the next frame.
		public static void ReleaseMouse() { pressed = true; }

		public static void RunFrame(float deltaTime)
		{
			frameCount++;
			now += deltaTime;
			Time.deltaTime = deltaTime;
			Input.released = pressed;
			pressed = false;
			List<MonoBehaviour> running = Behaviours();
			foreach (MonoBehaviour b in running)
				if (Live(b) && !b.started)
				{
					b.started = true;
					b.Send("Start");
				}
			foreach (MonoBehaviour b in running)
				if (Live(b))
					b.Send("Update");
			foreach (MonoBehaviour b in Behaviours())
				foreach (Coroutine c in b.routines.ToArray())
					if (Live(b) && c.Due && !c.Step())
						b.routines.Remove(c);
			drawing = new List<Drawing>();
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b) && b.started)
					b.Send("OnGUI");
			LastFrame = drawing;
			Input.released = false;
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= now)
				{
					doomed.Remove(d);
					Kill(d.Key);
				}
			PlayerPrefs.Write();
		}

		// Each live object with a collider that the main camera sees, at its point on the screen (GUI pixels).
		public static List<KeyValuePair<string, Vector2>> Seen()
		{
			List<KeyValuePair<string, Vector2>> seen = new List<KeyValuePair<string, Vector2>>();
			Camera camera = Camera.main;
			foreach (Collider c in Physics.Colliders())
			{
				Vector3 p = camera.WorldToScreenPoint(c.transform.position);
				if (p.z > 0f && p.x >= 0f && p.x < Screen.width && p.y > 0f && p.y <= Screen.height)
					seen.Add(new KeyValuePair<string, Vector2>(c.name, new Vector2(p.x, Screen.height - p.y)));
			}
			return seen;
		}

		internal static void Draw(string text, string texture, Rect rect) { drawing.Add(new Drawing(text, texture, rect)); }

		internal static List<GameObject> LiveObjects()
		{
			List<GameObject> live = new List<GameObject>();
			foreach (GameObject go in objects)
				if (go.live)
					live.Add(go);
			return live;
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.gameObject.live && b.gameObject.activeInHierarchy; }

		// The live, active behaviours, each awake.
		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				Awaken(go);
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && Live(b))
						found.Add(b);
			}
			return found;
		}

		internal static void Awaken(GameObject go)
		{
			if (go.activeInHierarchy && go.live)
				foreach (Component c in go.components.ToArray())
					Awaken(c as MonoBehaviour);
		}

		internal static void Awaken(MonoBehaviour b)
		{
			if (b == null || b.awoken)
				return;
			b.awoken = true;
			b.Send("Awake");
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (!ReferenceEquals(obj, null))
				doomed.Add(new KeyValuePair<Object, float>(obj, now + delay));
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed)
				return;
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				foreach (Component c in go.components)
					c.destroyed = true;
				foreach (Transform child in go.transform.children.ToArray())
					Kill(child.gameObject);
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component c)
				c.gameObject.components.Remove(c);
		}
	}
}
