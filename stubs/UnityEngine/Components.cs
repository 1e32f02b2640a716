// Stand-in for the Unity engine: the components that the scripts use, with no rendering, sound or
// physics beyond what the scripts read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;

		public void AddClip(string newName) => states[newName] = new AnimationState();

		public void Play(string animation)
		{
			if (states.ContainsKey(animation)) playing = animation;
			else Debug.LogError("No animation state " + animation);
		}

		public bool IsPlaying(string name) => playing == name;

		internal override Component Clone()
		{
			var a = (Animation)base.Clone();
			a.states = states.ToDictionary(s => s.Key, s => new AnimationState { speed = s.Value.speed });
			return a;
		}
	}

	public class TrailRenderer : Behaviour { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	// A sphere of this radius around the object's position: all the physics the game needs.
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0, 1); }
	}

	public class Text : Behaviour
	{
		public string text;
	}
}
