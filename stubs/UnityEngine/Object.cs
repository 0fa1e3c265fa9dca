// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with Unity's null semantics for destroyed objects, deep-cloning Instantiate, deferred
// Destroy, SendMessage and coroutines. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			return Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, position, rotation);
		}

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			copy.name = source.name + "(Clone)";
			Engine.Created(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (var c in source.components)
				if (!(c is Transform)) map[c] = copy.AddComponentOfType(c.GetType(), false);
			foreach (var child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Engine components copy all their state; a script copies its public fields, as Unity's
		// serialisation does. References into the cloned tree are remapped.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool isScript = from.GetType().Assembly != typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private script fields marked SerializeField are skipped here, though Unity
					// copies them.
					if (isScript && !f.IsPublic) continue;
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object v = f.GetValue(from);
					if (v is Object && map.TryGetValue((Object)v, out Object mapped)) v = mapped;
					else if (v is Array && f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1)
					{
						var array = (Array)((Array)v).Clone();
						for (int i = 0; i < array.Length; i++)
							if (array.GetValue(i) is Object && map.TryGetValue((Object)array.GetValue(i), out Object m)) array.SetValue(m, i);
						v = array;
					}
					// A List or other reference field ends up shared by the original and the copy;
					// Unity serialises a List field and gives the copy its own.
					f.SetValue(to, v);
				}
			}
		}

		public static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null)) Engine.destroyQueue.Add(obj);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool isPrefab;
		Transform ownTransform;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool register)
		{
			this.name = name;
			ownTransform = (Transform)AddComponentOfType(typeof(Transform), false);
			if (register) Engine.Created(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return ownTransform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		/// <summary>The object's own flag; it runs only while it and every parent are active.</summary>
		public bool active { get { return activeSelf; } set { activeSelf = value; } }

		internal bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelf || t.gameObject.isPrefab) return false;
				return !destroyed;
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponentOfType(typeof(T), true);
		}

		internal Component AddComponentOfType(Type type, bool awake)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (awake) Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var c in components)
				if (c is T && !c.destroyed) return (T)c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (var c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type && !c.destroyed) return c;
			return null;
		}

		public void SendMessage(string methodName) { Send(methodName, false, null); }
		public void SendMessage(string methodName, object value) { Send(methodName, true, value); }

		void Send(string methodName, bool hasArgument, object value)
		{
			bool received = false;
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				// With an argument, only one-parameter methods match here, and inactive objects
				// still receive the message; Unity also calls a parameterless method of that name
				// and sends nothing to inactive objects.
				MethodInfo method = behaviour.FindMethod(methodName, hasArgument ? 1 : 0);
				if (method == null) continue;
				received = true;
				behaviour.CallMethod(method, hasArgument ? new[] { value } : null);
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(o => o.name == name);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Rigidbody rigidbody { get { return owner.GetComponent<Rigidbody>(); } }
		public Light light { get { return owner.GetComponent<Light>(); } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal MethodInfo FindMethod(string methodName, int parameters)
		{
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && m.GetParameters().Length == parameters) return m;
			return null;
		}

		/// <summary>Calls the method; one that returns an IEnumerator runs on as a coroutine under its name.</summary>
		internal void CallMethod(MethodInfo method, object[] args)
		{
			object result = method.Invoke(this, args);
			if (result is IEnumerator) StartCoroutine((IEnumerator)result, method.Name);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = FindMethod(methodName, 0);
			return StartCoroutine((IEnumerator)method.Invoke(this, null), methodName);
		}

		internal Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			var coroutine = new Coroutine { routine = routine, name = methodName };
			coroutines.Add(coroutine);
			Engine.Resume(this, coroutine);
			return coroutine;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (var c in coroutines.Where(c => c.name == methodName).ToList()) c.done = true;
			coroutines.RemoveAll(c => c.name == methodName);
		}

		public void StopAllCoroutines()
		{
			foreach (var c in coroutines) c.done = true;
			coroutines.Clear();
		}
	}

	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// Rotation is a plain field: it is not combined with the parent's and does not turn the
		/// children, unlike Unity's world rotation.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// World position is the parent's position plus the local one, with no parent rotation
			// or scale applied, unlike Unity.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		internal Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		/// <summary>Setting the parent keeps the world position, as in Unity.</summary>
		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

		internal void SetParent(Transform value, bool keepWorld)
		{
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			if (keepWorld) position = world;
		}

		public Transform GetChild(int index) { return children[index]; }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal string name;
		internal float resumeAt;
		internal int resumeFrame;
		internal Coroutine waitFor;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// This has no isDone or progress, unlike Unity's AsyncOperation.
	/// </summary>
	public class AsyncOperation { }
}
