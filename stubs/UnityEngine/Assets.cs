// A stand-in for the Unity engine, not the engine: assets and parts with no behaviour of their
// own here. A texture is a blank placeholder with a name; nothing plays, emits or renders.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class AnimationClip : Object
	{
	}

	public class Material : Object
	{
		public Color color { get; set; }
	}

	public class Renderer : Component
	{
		Material own;
		public Material material { get { return own ?? (own = new Material()); } }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class ParticleEmitter : Component
	{
		public void Simulate(float deltaTime) { }
	}

	public sealed class AnimationState
	{
		public string name { get; internal set; }
		public int layer { get; set; }
		public float speed { get; set; } = 1f;
	}

	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s))
					states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public void CrossFade(string animation) { }
	}
}
