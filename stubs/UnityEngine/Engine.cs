// Stand-in for the Unity player's own loop, written for this project: not Unity's code.
// The host (example/, tests) registers scene builders, loads a scene and runs frames through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<(GameObject go, float due)> s_Destroys = new List<(GameObject, float)>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		static bool s_Building, s_InFrame;
		internal static string s_PendingScene;

		/// <summary>Everything a player sees or hears goes out here, a line each.</summary>
		public static void Print(string line) => Console.WriteLine(line);

		public static void RegisterScene(string name, Action builder) => s_Scenes[name] = builder;

		/// <summary>Clears the whole world, kept objects too, so a new run starts from nothing.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (go.transform.parent == null)
					DestroyNow(go);
			s_Destroys.Clear();
			Physics.Clear();
			s_PendingScene = null;
			Time.time = 0;
			Time.timeScale = 1;
			Input.Release();
			Screen.Reset();
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}

		/// <summary>One frame of dt seconds: Starts, physics, Update, timers, LateUpdate, OnGUI, destroys, scene load.</summary>
		public static void Frame(float dt)
		{
			s_InFrame = true;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			StartPending();
			Physics.Step(Time.deltaTime);
			foreach (MonoBehaviour b in Live())
			{
				EnsureStarted(b);
				Send(b, "Update");
			}
			foreach (MonoBehaviour b in Live())
				for (int i = 0; i < b.m_Timers.Count; i++)
					if (b.m_Timers[i].next <= Time.time)
					{
						b.m_Timers[i] = (b.m_Timers[i].method, b.m_Timers[i].next + Math.Max(b.m_Timers[i].rate, 1e-3f), b.m_Timers[i].rate);
						Send(b, b.m_Timers[i].method);
					}
			foreach (MonoBehaviour b in Live())
				Send(b, "LateUpdate");
			foreach (MonoBehaviour b in Live())
				Send(b, "OnGUI");
			foreach (var d in s_Destroys.Where(d => d.due <= Time.time).ToArray())
			{
				s_Destroys.Remove(d);
				DestroyNow(d.go);
			}
			s_InFrame = false;
			Input.EndFrame();
			if (s_PendingScene != null)
				LoadScene(s_PendingScene);
		}

		/// <summary>Runs the Starts still due, as a frame does before anything else; the host does so before a click it hands on.</summary>
		public static void StartPending()
		{
			foreach (MonoBehaviour b in Live())
				EnsureStarted(b);
		}

		static MonoBehaviour[] Live() => s_Behaviours.Where(b => b.m_Awoken && b.enabled && b.gameObject.activeInHierarchy).ToArray();

		static void EnsureStarted(MonoBehaviour b)
		{
			if (b.m_Started || !b.enabled || !b.gameObject.activeInHierarchy)
				return;
			b.m_Started = true;
			Send(b, "Start");
		}

		internal static void LoadScene(string name)
		{
			if (s_InFrame)
			{
				s_PendingScene = name;
				return;
			}
			s_PendingScene = null;
			foreach (GameObject go in s_Objects.ToArray())
				if (go.transform.parent == null && !go.m_Kept)
					DestroyNow(go);
			Print("scene " + name);
			s_Building = true;
			try { s_Scenes[name](); }
			finally { s_Building = false; }
			WakeAll();
		}

		internal static Component Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour b)
				s_Behaviours.Add(b);
			else if (c is Collider col)
				Physics.s_Colliders.Add(col);
			return c;
		}

		/// <summary>Awake, in creation order, for every behaviour that is active and has not had it yet.</summary>
		internal static void WakeAll()
		{
			if (s_Building)
				return;
			for (int i = 0; i < s_Behaviours.Count; i++)
			{
				MonoBehaviour b = s_Behaviours[i];
				if (!b.m_Awoken && !b.m_Destroyed && b.gameObject.activeInHierarchy)
				{
					b.m_Awoken = true;
					Send(b, "Awake");
				}
			}
		}

		internal static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (GameObject child in s_Objects.Where(g => g.transform.parent == root.transform).ToArray())
				foreach (GameObject g in Tree(child))
					yield return g;
		}

		/// <summary>Calls a message by name, public or private; an exception is printed and the frame goes on.</summary>
		internal static void Send(MonoBehaviour b, string method, object arg = null)
		{
			if (b.m_Destroyed)
				return;
			MethodInfo m = FindMethod(b.GetType(), method);
			if (m == null)
				return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				Print(inner.GetType().Name + ": " + inner.Message + "\n  at " + b.GetType().Name + "." + method + "()");
			}
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			if (!s_Methods.TryGetValue((type, name), out MethodInfo found))
			{
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				s_Methods[(type, name)] = found;
			}
			return found;
		}

		internal static void Message(GameObject go, string method, object arg)
		{
			foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>().ToArray())
				Send(b, method, arg);
		}

		/// <summary>
		/// Clones the object with its children and components. Public fields are copied (all fields of the
		/// engine's own components), and references to objects inside the clone point to the clones.
		/// </summary>
		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(original, null, map);
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				CopyFields(pair.Key, pair.Value, map);
			if (position.HasValue)
				root.transform.localPosition = position.Value;
			if (rotation.HasValue)
				root.transform.localRotation = rotation.Value;
			WakeAll();
			return root;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(original.name) { tag = original.tag, m_Active = original.m_Active };
			Transform from = original.transform, to = go.transform;
			to.m_Parent = parent;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			map[original] = go;
			map[from] = to;
			foreach (Component c in original.m_Components.Skip(1))
				map[c] = Attach(go, (Component)Activator.CreateInstance(c.GetType(), true));
			foreach (GameObject child in s_Objects.Where(g => g.transform.parent == from).ToArray())
				CloneTree(child, to, map);
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour fb)
				((Behaviour)to).enabled = fb.enabled;
			bool engine = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engine || f.IsPublic)
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object c) ? c : o;
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null)
				s_Destroys.Add((go, Time.time + t));
		}

		internal static void KeepOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			go.m_Kept = true;
		}

		/// <summary>Removes the object and its children; OnDestroy goes to each behaviour that woke.</summary>
		static void DestroyNow(GameObject root)
		{
			if (root.m_Destroyed)
				return;
			GameObject[] tree = Tree(root).ToArray();
			foreach (GameObject go in tree)
				foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>().Where(b => b.m_Awoken).ToArray())
					Send(b, "OnDestroy");
			foreach (GameObject go in tree)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
					c.m_Destroyed = true;
				s_Objects.Remove(go);
			}
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			Physics.s_Colliders.RemoveAll(c => c.m_Destroyed);
		}
	}
}
