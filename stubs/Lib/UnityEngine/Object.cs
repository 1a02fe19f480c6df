// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour and the script attributes. Messages (Awake, OnEnable, Start, ...) are sent by
// PlayerLoop through reflection, private methods too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get => _name; set => _name = value; }

		public override string ToString() => name + " (" + GetType().Name + ")";
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		// Unity's null check: a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

		internal Object CloneRaw() => (Object)MemberwiseClone();

		/// <summary>Destroys the object at the end of the current (or next) frame.</summary>
		public static void Destroy(Object obj) => PlayerLoop.QueueDestroy(obj);

		public static void DontDestroyOnLoad(Object obj)
		{
			// Here a non-root GameObject or component marks its whole root tree to survive level
			// loads. Unity's DontDestroyOnLoad works only on root GameObjects and warns for the
			// others.
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}

		/// <summary>Clones a GameObject (or a component's GameObject) with fresh copies of its components.</summary>
		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return PlayerLoop.Clone(go, out _);
			if (original is Component c)
			{
				PlayerLoop.Clone(c.gameObject, out var map);
				return map[c];
			}
			return original.CloneRaw();
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

		/// <summary>Live objects of the type on active GameObjects.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var gos = PlayerLoop.objects.Where(g => !g.destroyed && g.activeInHierarchy);
			// Any type that GameObject derives from, Object included, yields only GameObjects
			// here. Unity's FindObjectsOfType(typeof(Object)) also returns components and other
			// loaded objects.
			if (type.IsAssignableFrom(typeof(GameObject))) return gos.ToArray();
			return gos.SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool live, dontDestroy;
		bool _active = true;

		public Transform transform { get; }
		/// <summary>
		/// Any int is kept as the layer here, while Unity accepts only 0 to 31 and logs an error
		/// otherwise.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
		/// its tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (var t in components) AddComponent(t);
		}

		internal GameObject(string name, bool live)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (live) { this.live = true; PlayerLoop.objects.Add(this); }
		}

		public GameObject gameObject => this;
		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			if (live && was != activeInHierarchy) PlayerLoop.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (t != null && GetComponent(t) == null) AddComponent(t);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (live) PlayerLoop.Register(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool inactive, List<T> list)
		{
			if (!inactive && !go.activeInHierarchy) return;
			list.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
			foreach (var child in go.transform.children) Collect(child.gameObject, inactive, list);
		}

		/// <summary>Calls the named method (public or not, with none or one parameter) on every MonoBehaviour here.</summary>
		public void SendMessage(string methodName) => SendMessage(methodName, null);
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (var b in components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToArray())
			{
				var m = PlayerLoop.FindMethod(b.GetType(), methodName, -1);
				if (m == null) continue;
				found = true;
				PlayerLoop.Invoke(b, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		/// <summary>The first active live GameObject with that name.</summary>
		public static GameObject Find(string name) =>
			PlayerLoop.objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
	}

	/// <summary>Position and scale in a hierarchy. Rotation is kept as Euler angles only and does not move children.</summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 pos = position, scale = lossyScale;
				SetParentRaw(value);
				position = pos;
				Vector3 ps = _parent != null ? _parent.lossyScale : Vector3.one;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}

		internal void SetParentRaw(Transform value)
		{
			_parent?.children.Remove(this);
			_parent = value;
			value?.children.Add(this);
		}

		static float Div(float a, float b) => b == 0 ? a : a / b;

		public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 d = value - _parent.position, s = _parent.lossyScale;
				localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}

		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		/// <summary>Child by name, or by a path like "a/b".</summary>
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (var part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform Find(string name) => FindChild(name);

		/// <summary>
		/// This adds axis times angle to the Euler angles, which matches a real rotation only about
		/// a single principal axis. Unity turns the transform by a true rotation about the given
		/// axis.
		/// </summary>
		public void RotateAround(Vector3 axis, float angle) => localEulerAngles += axis.normalized * angle;
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awoken, enableCalled, started;

		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				PlayerLoop.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine once a frame from now on; its first step runs at once.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine, null);

		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = PlayerLoop.FindMethod(GetType(), methodName, -1);
			var r = m?.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
			if (r == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started"); return null; }
			return PlayerLoop.StartCoroutine(this, r, methodName);
		}

		/// <summary>As in Unity, a name stops only the coroutines started by that name.</summary>
		public void StopCoroutine(string methodName) => PlayerLoop.StopCoroutines(c => ReferenceEquals(c.owner, this) && c.methodName == methodName);
		public void StopCoroutine(IEnumerator routine) => PlayerLoop.StopCoroutines(c => ReferenceEquals(c.owner, this) && c.root == routine);
		public void StopCoroutine(Coroutine routine) => PlayerLoop.StopCoroutines(c => c == routine);
		public void StopAllCoroutines() => PlayerLoop.StopCoroutines(c => ReferenceEquals(c.owner, this));

		public static void print(object message) => Debug.Log(message);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		/// <summary>
		/// Unity also has a three-type constructor. Here m_Type2 is never set, so AddComponent adds
		/// at most two required types per attribute.
		/// </summary>
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
	}

	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
