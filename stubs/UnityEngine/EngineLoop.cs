// Stand-in for Unity's player loop and Time: the scene's objects in creation order, the lifecycle
// messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplication*),
// Destroy at the end of the frame. The Host calls EngineLoop.Step once a frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Step runs one frame: it advances Time, runs queued Java-side answers and level loads, sends
	/// Start, Update and LateUpdate to the live behaviours in creation order, then carries out the
	/// destroys that are due.
	/// </summary>
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<float, Object>> pendingDestroys = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		// The live root objects (no parent), in creation order.
		public static GameObject[] Roots
		{
			get { return objects.FindAll(go => !go.destroyed && go.transform.parent == null).ToArray(); }
		}

		// One frame: queued Java-side answers and level loads, time, input, Start/Update/LateUpdate, destroys.
		public static void Step(float deltaTime)
		{
			Time.frameCount++;
			// This clock advances by the given step rather than by wall-clock time, unlike Unity's
			// realtimeSinceStartup.
			Time.realtimeSinceStartup += deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			AndroidJavaStandIn.Drain();
			Application.RunLevelLoads();
			Input.NextFrame();
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && Live(mb))
				{
					mb.started = true;
					Messages.Call(mb, "Start", null, false);
				}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Live(mb))
					Messages.Call(mb, "Update", null, false);
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Live(mb))
					Messages.Call(mb, "LateUpdate", null, false);
			foreach (KeyValuePair<float, Object> p in pendingDestroys.ToArray())
				if (p.Key <= Time.time)
				{
					pendingDestroys.Remove(p);
					DestroyNow(p.Value);
				}
		}

		public static void Pause(bool paused)
		{
			Broadcast("OnApplicationPause", paused, true);
		}

		public static void Focus(bool focused)
		{
			Broadcast("OnApplicationFocus", focused, true);
		}

		public static void Quit()
		{
			Broadcast("OnApplicationQuit", null, false);
		}

		// Empties the scene and the clocks (for tests); hooks and settings stay.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components)
					c.destroyed = true;
				go.destroyed = true;
			}
			objects.Clear();
			pendingDestroys.Clear();
			Time.frameCount = 0;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
			Input.Clear();
			Debug.Exceptions.Clear();
		}

		static void Broadcast(string message, object value, bool hasValue)
		{
			foreach (GameObject go in objects.ToArray())
				Messages.Send(go, message, value, hasValue);
		}

		// The behaviours of the scene, snapshot in creation order.
		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Live(MonoBehaviour mb)
		{
			// Only the object's own activeSelf is checked, so a behaviour under an inactive parent
			// still runs here; Unity uses activeInHierarchy.
			return mb.enabled && !mb.destroyed && mb.go.activeSelf && !mb.go.destroyed;
		}

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
		}

		// Puts an object tree built outside the scene into it, then wakes the active objects.
		internal static void Spawn(params GameObject[] roots)
		{
			List<GameObject> tree = new List<GameObject>();
			foreach (GameObject root in roots)
				Collect(root, tree);
			foreach (GameObject go in tree)
				Register(go);
			foreach (GameObject go in tree)
				if (go.activeSelf)
					Activate(go);
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children)
				Collect(child.go, list);
		}

		internal static void Added(Component c)
		{
			if (c.go.inScene && c.go.activeSelf)
				Activate(c);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelf == value)
				return;
			go.activeSelf = value;
			if (!go.inScene || go.destroyed)
				return;
			if (value)
				Activate(go);
			else
				foreach (Component c in go.components.ToArray())
					Disable(c as MonoBehaviour);
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (go.activeSelf && !c.destroyed)
					Activate(c);
		}

		static void Activate(Component c)
		{
			c.OnActivate();
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
				return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Messages.Call(mb, "Awake", null, false);
			}
			if (mb.enabled && !mb.onEnableCalled && c.go.activeSelf && !mb.destroyed)
			{
				mb.onEnableCalled = true;
				Messages.Call(mb, "OnEnable", null, false);
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (mb != null && mb.onEnableCalled)
			{
				mb.onEnableCalled = false;
				Messages.Call(mb, "OnDisable", null, false);
			}
		}

		internal static void UpdateEnabled(MonoBehaviour mb)
		{
			if (mb.go == null || !mb.go.inScene || !mb.go.activeSelf || mb.destroyed)
				return;
			if (mb.enabled)
				Activate(mb);
			else
				Disable(mb);
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			if (!ReferenceEquals(obj, null))
				pendingDestroys.Add(new KeyValuePair<float, Object>(delay > 0f ? Time.time + delay : float.MinValue, obj));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (c is Transform)
				go = c.go;
			if (go != null)
			{
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				DestroyTree(go);
			}
			else if (c != null)
			{
				DestroyComponent(c);
				c.go.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				DestroyComponent(c);
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.go);
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && c.go.inScene)
			{
				Disable(mb);
				if (mb.awoken)
					Messages.Call(mb, "OnDestroy", null, false);
			}
			c.destroyed = true;
		}

		// A component class by its name, in the engine, the game ("Game") or the plug-ins ("Plugins").
		internal static Type FindType(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found))
				return found;
			if (types.Count == 0)
				foreach (string assembly in new string[] { "Game", "Plugins" })
					try
					{
						Assembly.Load(assembly);
					}
					catch (Exception)
					{
					}
			List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			assemblies.Remove(typeof(EngineLoop).Assembly);
			assemblies.Insert(0, typeof(EngineLoop).Assembly);
			foreach (Assembly a in assemblies)
			{
				Type[] all;
				try
				{
					all = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					all = e.Types;
				}
				foreach (Type t in all)
					if (t != null && t.Name == name && !t.IsNested && typeof(Component).IsAssignableFrom(t))
						return types[name] = t;
			}
			return types[name] = null;
		}
	}

	public static class Time
	{
		public static int frameCount { get; internal set; }
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}
}
