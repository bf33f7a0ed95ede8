// The host's side of the Unity stand-in: what a player of the game needs and Unity has no member for.
// Marking prefabs (assets that are never awakened, updated or found, only cloned), loading the scene,
// running frames at a fixed step, the pointer and the back key, the screen size, the place of PlayerPrefs,
// and starting afresh. Also the engine's own work behind Instantiate, Destroy, Find and StartCoroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>
		/// Every frame advances time by a fixed 1/60 s in this stub, unlike Unity, where frame time
		/// follows the real frame rate.
		/// </summary>
		public const float deltaTime = 1f / 60f;
		public static double time;
		public static int frameCount;
		public static int screenWidth = 480;
		public static int screenHeight = 800;
		public static string prefsPath = "playerprefs.json";
		public static bool loaded;
		public static bool quit;
		public static readonly List<string> openedUrls = new List<string>();
		public static readonly List<Exception> errors = new List<Exception>();

		internal static Vector3 mousePosition;
		internal static bool mouseDownThisFrame;
		internal static bool mouseUpThisFrame;
		internal static bool backThisFrame;

		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<Object> _pendingDestroy = new List<Object>();
		static readonly Dictionary<FieldInfo, object> _firstStatics = new Dictionary<FieldInfo, object>();
		static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

		static object CopyStatic(object value)
		{
			return value is ArrayList list ? new ArrayList(list) : CopyValue(value, new Dictionary<Object, Object>());
		}

		// Starting afresh: no objects, time zero, and the game's statics as they were at the first start.
		public static void Reset(params Assembly[] gameAssemblies)
		{
			_objects.Clear();
			_coroutines.Clear();
			_pendingDestroy.Clear();
			openedUrls.Clear();
			PlayerPrefs.Forget();
			errors.Clear();
			time = 0;
			frameCount = 0;
			loaded = false;
			quit = false;
			mouseDownThisFrame = mouseUpThisFrame = backThisFrame = false;
			foreach (Assembly assembly in gameAssemblies)
			{
				foreach (Type type in assembly.GetTypes())
				{
					if (type.ContainsGenericParameters) continue;
					foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsLiteral || f.IsInitOnly) continue;
						object first;
						if (!_firstStatics.TryGetValue(f, out first))
						{
							first = CopyStatic(f.GetValue(null));
							_firstStatics[f] = first;
						}
						f.SetValue(null, CopyStatic(first));
					}
				}
			}
		}

		public static void SetScreen(int width, int height)
		{
			screenWidth = width;
			screenHeight = height;
		}

		// An asset: never awakened, updated or found, only cloned.
		public static void MarkPrefab(GameObject go) { go.prefab = true; }

		// Loading the scene: Awake on all, then Start, before the first frame.
		public static void LoadScene()
		{
			loaded = true;
			foreach (MonoBehaviour b in LiveBehaviours()) Awake(b);
			foreach (MonoBehaviour b in LiveBehaviours())
			{
				if (!b.destroyed && !b.started && b.gameObject.activeInHierarchy) Begin(b);
			}
		}

		public static void Press(Vector3 position)
		{
			mousePosition = position;
			mouseDownThisFrame = true;
		}

		public static void Move(Vector3 position) { mousePosition = position; }

		public static void Release()
		{
			mouseUpThisFrame = true;
		}

		public static void Back() { backThisFrame = true; }

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && !quit; i++) Frame();
		}

		public static void RunSeconds(float seconds) { RunFrames((int)Math.Round(seconds / deltaTime)); }

		// One frame: Start where due, Update on active objects, coroutines, then the destroyed objects go.
		public static void Frame()
		{
			frameCount++;
			time = frameCount * (double)deltaTime;
			MonoBehaviour[] behaviours = LiveBehaviours();
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.destroyed && b.gameObject.activeInHierarchy)
				{
					if (!b.awoken) Awake(b);
					if (!b.started) Begin(b);
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.destroyed && b.started && b.gameObject.activeInHierarchy) Send(b, "Update");
			}
			foreach (Coroutine c in _coroutines.ToArray())
			{
				// Coroutines here stop only when their owner is destroyed and keep running while
				// its object is inactive, unlike Unity, which also stops them when the object is
				// deactivated.
				if (c.done || c.owner.destroyed) continue;
				if (c.lastFrame < frameCount && time + 1e-6 >= c.wakeTime) Step(c);
			}
			_coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			Object[] pending = _pendingDestroy.ToArray();
			_pendingDestroy.Clear();
			foreach (Object o in pending) DestroyNow(o);
			mouseDownThisFrame = mouseUpThisFrame = backThisFrame = false;
		}

		public static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject go in _objects.ToArray())
			{
				if (!go.destroyed && !go.IsPrefab) yield return go;
			}
		}

		internal static void Register(GameObject go) { _objects.Add(go); }

		internal static GameObject Find(string name)
		{
			foreach (GameObject go in Objects())
			{
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		static MonoBehaviour[] LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects())
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour b && !b.destroyed) list.Add(b);
				}
			}
			return list.ToArray();
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Send(b, "Awake");
		}

		static void Begin(MonoBehaviour b)
		{
			b.started = true;
			Send(b, "Start");
		}

		static void Send(MonoBehaviour b, string message)
		{
			Type type = b.GetType();
			MethodInfo m;
			if (!_messages.TryGetValue((type, message), out m))
			{
				m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				_messages[(type, message)] = m;
			}
			if (m == null) return;
			try
			{
				object result = m.Invoke(b, null);
				if (result is IEnumerator routine) StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e)
			{
				Fault(e.InnerException);
			}
		}

		// As in Unity, a script's exception is logged and the game goes on; errors keeps it for the tests.
		static void Fault(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			_coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.lastFrame = frameCount;
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				c.done = true;
				Fault(e);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			// Anything other than WaitForSeconds, including another coroutine, waits one frame
			// here, unlike Unity, where yielding a coroutine waits until it has finished.
			c.wakeTime = wait != null ? time + wait.seconds : 0;
		}

		// Destroy takes effect at the end of the frame.
		internal static void Destroy(Object obj)
		{
			if (obj == null || _pendingDestroy.Contains(obj)) return;
			_pendingDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			go.transform.parent = null;
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			_objects.Remove(go);
		}

		// Instantiate: the object and its children at the original's place; each component made new, with the
		// original's serialized fields copied deep; references inside the clone point at the copies.
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			}
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Value is MonoBehaviour b && b.gameObject.activeInHierarchy && loaded) Awake(b);
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.activeSelf = source.activeSelf;
			go.transform.CopyFrom(source.transform);
			if (parent != null) go.transform.parent = parent;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.IsPublic && (f.Attributes & FieldAttributes.NotSerialized) == 0) || f.IsDefined(typeof(SerializeField), false))
					{
						f.SetValue(target, CopyValue(f.GetValue(source), map));
					}
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string) return value;
			if (value is Object uo)
			{
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsClass && (type.Attributes & TypeAttributes.Serializable) != 0)
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			// Objects of non-serializable classes are shared with the clone here, unlike Unity,
			// which does not serialize such fields and leaves the clone's own value.
			return value;
		}
	}
}
