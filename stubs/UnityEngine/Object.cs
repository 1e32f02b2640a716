// Stand-in for the Unity engine, a host program that is not rebuilt here: objects, components and
// their life cycle, with only the members that src/, the example and the tests call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool Alive => !destroyed;
		static bool Live(Object o) => !ReferenceEquals(o, null) && o.Alive;

		// As in Unity, a destroyed object compares equal to null and is false.
		public static bool operator ==(Object a, Object b) => Live(a) ? ReferenceEquals(a, b) : !Live(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Live(o);

		public static void Destroy(Object obj)
		{
			// Only GameObjects are destroyed here, and at once; Unity's Destroy also takes
			// components, and it destroys at the end of the current frame.
			if (obj is GameObject g && !g.destroyed)
			{
				g.transform.SetParent(null);
				g.Kill();
			}
		}

		// The copy is active, as a prefab asset's copy is.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// Components are copied member by member, so a field that refers to an object inside
			// the original still refers to it in the copy; Unity points such fields at the
			// matching objects of the copy.
			var copy = original.Copy();
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(true);
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.comps.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy) Switch(value);
		}

		internal void Switch(bool on)
		{
			foreach (var b in comps.OfType<Behaviour>().ToArray())
				if (on) b.Wake(); else b.Sleep();
			if (!on) Engine.routines.RemoveAll(r => r.owner.gameObject == this);
			foreach (var t in transform.children.ToArray())
				if (t.gameObject.self) t.gameObject.Switch(on);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = Attach(new T());
			(c as Behaviour)?.Wake();
			return c;
		}

		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (var b in comps.OfType<MonoBehaviour>().ToArray()) received |= b.Send(methodName);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			comps.Add(c);
			return c;
		}

		internal GameObject Copy()
		{
			var copy = new GameObject(name) { self = false };
			foreach (var c in comps)
				if (!(c is Transform)) copy.Attach(c.Clone());
			foreach (var t in transform.children)
			{
				var child = t.gameObject.Copy();
				child.transform.position = t.position;
				child.transform.SetParent(copy.transform);
				child.self = t.gameObject.self;
			}
			return copy;
		}

		internal void Kill()
		{
			foreach (var t in transform.children.ToArray()) t.gameObject.Kill();
			var behaviours = comps.OfType<Behaviour>().ToArray();
			foreach (var b in behaviours) b.Sleep();
			foreach (var b in behaviours) if (b.awoken) b.Send("OnDestroy");
			destroyed = true;
			Engine.objects.Remove(this);
			Engine.calls.RemoveAll(c => c.owner.gameObject == this);
			Engine.routines.RemoveAll(r => r.owner.gameObject == this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool Alive => !gameObject.destroyed;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal virtual Component Clone() => (Component)MemberwiseClone();

		// A message calls the named method, public or not; false where there is none.
		internal bool Send(string method, params object[] args)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try { m.Invoke(this, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awoken, started, live;

		public bool enabled
		{
			get => on;
			set { on = value; if (value) Wake(); else Sleep(); }
		}

		internal void Wake()
		{
			if (!gameObject.activeInHierarchy || gameObject.destroyed) return;
			if (!awoken) { awoken = true; Send("Awake"); }
			if (on && !live && gameObject.activeInHierarchy) { live = true; Send("OnEnable"); }
		}

		internal void Sleep()
		{
			if (live) { live = false; Send("OnDisable"); }
		}

		internal override Component Clone()
		{
			var b = (Behaviour)base.Clone();
			b.awoken = b.started = b.live = false;
			return b;
		}
	}
}
