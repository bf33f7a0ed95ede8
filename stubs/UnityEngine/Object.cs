// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Transform and MonoBehaviour,
// only the members that Chick Clinic's scripts call, with the behaviour of Unity's that they rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return o is Object other ? this == other : o == null && this == null; }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Unity's Object.ToString gives the name followed by the type in brackets; this stub gives
		/// the name alone.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return EngineHost.Clone(original); }

		public static void Destroy(Object obj) { EngineHost.Destroy(obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool prefab;
		readonly Transform _transform;

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
			EngineHost.Register(this);
		}

		public Transform transform { get { return _transform; } }
		// As in Unity, a destroyed object may no longer be touched.
		public GameObject gameObject
		{
			get
			{
				// Unity throws a MissingReferenceException here; this stub throws an
				// InvalidOperationException instead.
				if (destroyed) throw new InvalidOperationException("The GameObject '" + name + "' has been destroyed but is still accessed.");
				return this;
			}
		}
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }

		public bool active { get { return activeSelf; } set { activeSelf = value; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform child in _transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			return components.FindAll(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour b && EngineHost.loaded && !IsPrefab && activeInHierarchy) EngineHost.Awake(b);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		internal bool IsPrefab { get { return prefab || (_transform.parent != null && _transform.parent.gameObject.IsPrefab); } }

		public static GameObject Find(string name) { return EngineHost.Find(name); }
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public AudioSource audio { get { return go.audio; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
	}

	public sealed class Transform : Component
	{
		Vector3 _position;
		Vector3 _eulerAngles;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localScale = Vector3.one;

		// Moving an object moves its children with it.
		public Vector3 position
		{
			get { return _position; }
			set
			{
				Vector3 delta = value - _position;
				_position = value;
				foreach (Transform child in children) child.position = child.position + delta;
			}
		}

		// Read back in [0, 360), as Unity does.
		public Vector3 eulerAngles
		{
			get { return _eulerAngles; }
			set { _eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}

		internal void CopyFrom(Transform t)
		{
			_position = t._position;
			_eulerAngles = t._eulerAngles;
			localScale = t.localScale;
		}

		static float Wrap(float angle)
		{
			float r = angle % 360f;
			if (r < 0f) r += 360f;
			if (r >= 360f) r -= 360f;
			return r;
		}
	}
}
