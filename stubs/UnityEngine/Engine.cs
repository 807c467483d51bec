// Stand-in for the Unity engine, which can't be had here: only what the scripts in src/ call, plus
// what runs them (scenes by build index, frames, coroutines), and the little the host needs (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// Clones the object's whole tree with copies of its components; references inside the tree
		/// point at the copies. The clone is in the scene.
		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Engine.Clone(original as GameObject ?? (original as Component).gameObject, map);
			foreach (Object o in map.Values.ToList()) Engine.Remap(o, map);
			Engine.Awaken(copy);
			return (T)map[original];
		}

		public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

		public static T FindObjectOfType<T>() where T : Object { return Engine.Live<T>().FirstOrDefault(); }

		internal Object Copy() { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isActive = true, inScene = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return isActive; } }

		public bool activeInHierarchy
		{
			get { return isActive && inScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			isActive = value;
			Engine.Awaken(this);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = Attach(new T());
			Engine.Awaken(this);
			return c;
		}

		internal T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>()
		{
			return Engine.Tree(gameObject).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localScale = new Vector3(1, 1, 1);
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			if (this.parent != null) this.parent.children.Remove(this);
			this.parent = parent;
			if (parent != null) parent.children.Add(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			if (c.Resume()) Engine.routines.Add(c);
			return c;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.routines) if (c.routine == routine) c.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.routines) if (c.owner == this) c.done = true;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double until;
		internal bool done;

		internal bool Resume()
		{
			if (!routine.MoveNext()) return false;
			var wait = routine.Current as WaitForSeconds;
			until = Engine.time + (wait == null ? 0 : wait.seconds);
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// The host's side: scenes by build index, a frame step, clicks and keys.
	public static class Engine
	{
		public const float frame = 0.1f;
		public static List<Action> scenes = new List<Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static double time;
		internal static int level = -1, nextLevel = -1;
		static bool loading;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// Forgets every scene and object, as a new start of the program would.
		public static void Reset()
		{
			scenes.Clear();
			objects.Clear();
			routines.Clear();
			destroyQueue.Clear();
			keys.Clear();
			time = 0;
			level = nextLevel = -1;
			quit = false;
			Time.timeScale = 1;
		}

		/// Replaces the scene by the one at this build index, then wakes its active objects.
		public static void Load(int index)
		{
			foreach (GameObject g in objects) g.inScene = false;
			objects.Clear();
			routines.Clear();
			level = index;
			loading = true;
			scenes[index]();
			loading = false;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Awaken(g);
			Console.WriteLine("scene " + index + " loaded");
		}

		/// Takes a tree out of the scene: a prefab, to be cloned by Instantiate, or a destroyed object.
		public static void Prefab(GameObject g)
		{
			foreach (GameObject d in Tree(g)) { d.inScene = false; objects.Remove(d); }
		}

		/// One frame: the scene asked for in the frame before, Start for new behaviours, the frame's
		/// input, Update, coroutines, then what was destroyed goes and what was woken starts.
		public static void Step(Action input = null)
		{
			LoadAskedFor();
			Time.unscaledDeltaTime = frame;
			Time.deltaTime = frame * Time.timeScale;
			time += Time.deltaTime;
			Starts();
			input?.Invoke();
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.started)) if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (Coroutine c in routines.ToList())
			{
				if (!c.owner.gameObject.activeInHierarchy) c.done = true;
				if (!c.done && time >= c.until - 1e-6 && !c.Resume()) c.done = true;
			}
			routines.RemoveAll(c => c.done);
			keys.Clear();
			foreach (GameObject g in destroyQueue.OfType<GameObject>()) { Prefab(g); g.transform.SetParent(null); }
			destroyQueue.Clear();
			Starts();
		}

		/// Start for the behaviours that are new this frame, before their first Update.
		static void Starts()
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
		}

		/// LoadLevel replaces the scene once the frame that asked for it has been shown.
		static void LoadAskedFor()
		{
			if (nextLevel < 0) return;
			int index = nextLevel;
			nextLevel = -1;
			Load(index);
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frame) && !quit; i++) Step();
		}

		public static void Key(KeyCode key)
		{
			keys.Add(key);
			Step();
		}

		public static GameObject Find(string name)
		{
			return objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// A frame with a click: the object's UI Button, else OnMouseDown on its behaviours.
		public static bool Click(string name)
		{
			LoadAskedFor();
			GameObject g = Find(name);
			if (g == null) return false;
			UI.Button button = g.GetComponent<UI.Button>();
			Step(() => {
				if (button != null) button.onClick.Invoke();
				else foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, "OnMouseDown");
			});
			return true;
		}

		internal static IEnumerable<T> Live<T>()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		internal static IEnumerable<GameObject> Tree(GameObject g)
		{
			return new[] { g }.Concat(g.transform.children.SelectMany(t => Tree(t.gameObject))).ToList();
		}

		internal static void Awaken(GameObject g)
		{
			if (loading || !g.activeInHierarchy) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			foreach (Transform t in g.transform.children.ToList()) Awaken(t.gameObject);
		}

		/// Calls a message such as Start or OnMouseDown by name, private ones too, as Unity does.
		static void Call(MonoBehaviour b, string name)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = type; t != null && m == null; t = t.BaseType) m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
				methods[(type, name)] = m;
			}
			try { m?.Invoke(b, null); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static GameObject Clone(GameObject g, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(g.name) { isActive = g.isActive };
			map[g] = copy;
			map[g.transform] = copy.transform;
			copy.transform.localScale = g.transform.localScale;
			foreach (Component c in g.components.Where(c => !(c is Transform))) map[c] = copy.Attach((Component)c.Copy());
			foreach (Transform t in g.transform.children) Clone(t.gameObject, map).transform.SetParent(copy.transform);
			return copy;
		}

		/// Points a cloned behaviour's fields at the clone's own objects; its events start empty.
		internal static void Remap(Object o, Dictionary<Object, Object> map)
		{
			if (!(o is MonoBehaviour b)) return;
			b.awoken = b.started = false;
			for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o);
					if (v is Object r && map.ContainsKey(r)) f.SetValue(o, map[r]);
					else if (v is Events.UnityEvent) f.SetValue(o, new Events.UnityEvent());
					else if (v is Object[] a)
					{
						var array = (Object[])a.Clone();
						for (int i = 0; i < a.Length; i++) if (a[i] != null && map.ContainsKey(a[i])) array[i] = map[a[i]];
						f.SetValue(o, array);
					}
				}
		}
	}
}
