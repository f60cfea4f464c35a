// A stand-in for the Unity engine, not the engine: time, input, screen, camera, physics and
// PlayerPrefs. The camera is a plain pinhole; physics only finds sphere colliders, it simulates nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		public static bool runInBackground { get; set; }
	}

	public static class Debug
	{
		/// <summary>
		/// Writes straight to standard output; Unity sends the message to its console and log.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 here; Unity reports the actual screen or window size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Input
	{
		internal static bool released;

		// In pixels, origin bottom-left.
		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Only the left button is ever reported as released here; Unity reports any button.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && released; }
	}

	public class Camera : Behaviour
	{
		const float FieldOfView = 60f;
		static float Focal { get { return Screen.height * 0.5f / (float)Math.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad); } }

		/// <summary>
		/// Returns the first camera on any live object, ignoring tags; Unity's Camera.main looks
		/// for the MainCamera tag.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in StandIn.LiveObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null)
						return c;
				}
				return null;
			}
		}

		// x, y in pixels from the bottom-left; z the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Rotate(Quaternion.Inverse(transform.rotation), position - transform.position);
			return new Vector3(Screen.width * 0.5f + p.x / p.z * Focal, Screen.height * 0.5f + p.y / p.z * Focal, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 dir = new Vector3((position.x - Screen.width * 0.5f) / Focal, (position.y - Screen.height * 0.5f) / Focal, 1f);
			return new Ray { origin = transform.position, direction = Quaternion.Rotate(transform.rotation, dir).normalized };
		}
	}

	public struct Ray
	{
		internal Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		internal float distance;
		public Transform transform { get; internal set; }
	}

	// A sphere around its object's position; radius is the stand-in's own (Unity's SphereCollider has one).
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public static class Physics
	{
		// The live, active colliders.
		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in StandIn.LiveObjects())
			{
				Collider c = go.GetComponent<Collider>();
				if (c != null && go.activeInHierarchy)
					yield return c;
			}
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
				if (Vector3.Distance(position, c.transform.position) <= radius + c.radius)
					found.Add(c);
			return found.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Vector3 toCentre = c.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction);
				float miss = Vector3.Dot(toCentre, toCentre) - along * along;
				if (miss > c.radius * c.radius)
					continue;
				float distance = Mathf.Max(0f, along - (float)Math.Sqrt(c.radius * c.radius - miss));
				if (along >= 0f && distance <= hitInfo.distance)
					hitInfo = new RaycastHit { distance = distance, transform = c.transform };
			}
			return hitInfo.transform != null;
		}
	}

	// Kept in the file that the host names (StandIn.UsePlayerPrefsFile), written at the end of each frame that changed them.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;
		static bool changed;

		internal static void Use(string path)
		{
			file = path;
			changed = false;
			values.Clear();
			if (path == null || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 3)
					values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2]) : (object)parts[2];
			}
		}

		internal static void Write()
		{
			if (file == null || !changed)
				return;
			changed = false;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
				lines.Add(pair.Key + (pair.Value is int ? "\ti\t" : "\ts\t") + pair.Value);
			File.WriteAllLines(file, lines);
		}

		public static void SetInt(string key, int value) { values[key] = value; changed = true; }
		public static void SetString(string key, string value) { values[key] = value; changed = true; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); changed = true; }
	}
}
