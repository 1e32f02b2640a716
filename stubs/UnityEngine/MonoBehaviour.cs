// Stand-in for the Unity engine: MonoBehaviour's invokes and coroutines, and the frame loop that
// Unity runs and does not expose.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.calls.Add(new Call { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });

		public void CancelInvoke(string methodName) => Engine.calls.RemoveAll(c => c.owner == this && c.method == methodName);

		/// <summary>
		/// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Routine { owner = this, it = routine };
			Engine.routines.Add(r);
			r.Step();
		}

		// As in Unity, a name stops only the coroutines started by that name, and nothing here starts one so.
		public void StopCoroutine(string methodName) { }

		public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);

		public static void print(object message) => Debug.Log(message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	class Call
	{
		public MonoBehaviour owner;
		public string method;
		public float at, rate;
	}

	class Routine
	{
		public MonoBehaviour owner;
		public IEnumerator it;
		public float at;

		public void Step()
		{
			bool more;
			try { more = it.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more) Engine.routines.Remove(this);
			else at = Time.time + (it.Current is WaitForSeconds w ? w.seconds : 0.001f);
		}
	}

	public static class Engine
	{
		/// <summary>
		/// Every frame advances time by exactly 0.02 s, whereas Unity's frames vary in length; run
		/// 1 is 50 frames.
		/// </summary>
		internal const float Step = 0.02f;
		const float Early = 0.0001f;
		internal static int frame;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Call> calls = new List<Call>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Loads a scene built inactive: every object is marked active first, then woken.
		public static void Load(params GameObject[] scene)
		{
			foreach (var o in scene) o.self = true;
			foreach (var o in scene) if (o.activeInHierarchy) o.Switch(true);
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / Step); n > 0; n--)
			{
				frame++;
				Triggers();
				var behaviours = objects.SelectMany(o => o.comps.OfType<Behaviour>()).ToArray();
				foreach (var b in behaviours)
					if (b.live && !b.started) { b.started = true; b.Send("Start"); }
				foreach (var b in behaviours)
					if (b.live) b.Send("Update");
				for (Call c; (c = calls.Where(x => x.at <= Time.time + Early).OrderBy(x => x.at).FirstOrDefault()) != null;)
				{
					if (c.rate > 0) c.at += c.rate; else calls.Remove(c);
					// A missing method is skipped silently here, whereas Unity logs an error for
					// an Invoke it cannot call.
					c.owner.Send(c.method);
				}
				foreach (var r in routines.ToArray())
					if (routines.Contains(r) && r.at <= Time.time + Early) r.Step();
			}
		}

		// An empty scene, with no preferences.
		public static void Reset()
		{
			foreach (var o in objects.ToArray()) if (o.transform.parent == null) Object.Destroy(o);
			objects.Clear();
			calls.Clear();
			routines.Clear();
			touching.Clear();
			PlayerPrefs.values.Clear();
			frame = 0;
		}

		// A collider that comes within reach of a trigger sends OnTriggerEnter to the trigger's object, once per entry.
		static void Triggers()
		{
			var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.comps.OfType<Collider>()).ToArray();
			touching.RemoveWhere(p => !p.Item1 || !p.Item2);
			foreach (var t in colliders.Where(c => c.isTrigger))
				foreach (var c in colliders)
				{
					if (c.gameObject == t.gameObject || !t || !c) continue;
					if (Vector3.Distance(t.transform.position, c.transform.position) > t.radius + c.radius) touching.Remove((t, c));
					else if (touching.Add((t, c)))
						foreach (var b in t.gameObject.comps.OfType<MonoBehaviour>().ToArray()) b.Send("OnTriggerEnter", c);
				}
		}
	}
}
