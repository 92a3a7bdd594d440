// Stand-in for Unity's UnityEngine.Object, Component, Behaviour and MonoBehaviour: object lifetime
// (destroyed objects compare equal to null), Instantiate/Destroy and message dispatch by method name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string _name;

		public string name
		{
			get { Component c = this as Component; return c != null && c.go != null ? c.go.name : _name; }
			set { Component c = this as Component; if (c != null && c.go != null) c.go.name = value; else _name = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		// A GameObject or a component is cloned with its whole tree (name + "(Clone)") and put in the scene.
		public static Object Instantiate(Object original)
		{
			if (original is GameObject || original is Component)
			{
				GameObject src = original as GameObject ?? ((Component)original).go;
				Dictionary<Object, Object> map = new Dictionary<Object, Object>();
				GameObject clone = Prefab.CloneTree(src, map);
				clone.name = src.name + "(Clone)";
				EngineLoop.Spawn(clone);
				return map[original];
			}
			// Any other object gets a shallow MemberwiseClone, so its reference-type fields still
			// point at the original's arrays, lists and objects, unlike Unity, which copies the
			// object's serialized data into the clone.
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static void Destroy(Object obj)
		{
			EngineLoop.DestroyLater(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			EngineLoop.DestroyLater(obj, t);
		}

		public static void DestroyObject(Object obj, float t)
		{
			EngineLoop.DestroyLater(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			EngineLoop.DestroyNow(obj);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public Animation animation { get { return go == null ? null : go.animation; } }
		public Renderer renderer { get { return go == null ? null : go.renderer; } }
		public GUIText guiText { get { return go == null ? null : go.guiText; } }

		public Component GetComponent(string type)
		{
			return go.GetComponent(type);
		}

		public void SendMessageUpwards(string methodName)
		{
			SendUpwards(methodName, null, false);
		}

		public void SendMessageUpwards(string methodName, object value)
		{
			SendUpwards(methodName, value, true);
		}

		void SendUpwards(string methodName, object value, bool hasValue)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				received |= Messages.Send(t.go, methodName, value, hasValue);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Engine components start work when their object becomes active (Animation.playAutomatically).
		internal virtual void OnActivate()
		{
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null)
					EngineLoop.UpdateEnabled(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, onEnableCalled;
	}

	// Calls a message method by name on the MonoBehaviours of an object, as Unity does: public or not,
	// declared in the class or a base class; an exception inside is logged and the caller goes on.
	internal static class Messages
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		static MethodInfo[] Find(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!cache.TryGetValue(type, out byName))
				cache[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (!byName.TryGetValue(name, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1)
							list.Add(m);
				byName[name] = found = list.ToArray();
			}
			return found;
		}

		// True when the behaviour has a method of that name (it is then called).
		internal static bool Call(MonoBehaviour target, string name, object value, bool hasValue)
		{
			MethodInfo[] methods = Find(target.GetType(), name);
			if (methods.Length == 0)
				return false;
			MethodInfo chosen = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] p = m.GetParameters();
				if (hasValue && p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))
					|| !hasValue && p.Length == 0)
				{
					chosen = m;
					break;
				}
			}
			if (chosen == null)
				chosen = methods[0];
			object[] args = null;
			if (chosen.GetParameters().Length == 1)
			{
				Type pt = chosen.GetParameters()[0].ParameterType;
				args = new object[] { hasValue ? value : (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try
			{
				chosen.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return true;
		}

		// Sends to every MonoBehaviour of an active object; true when one of them had the method.
		internal static bool Send(GameObject go, string name, object value, bool hasValue)
		{
			if (go == null || !go.activeSelf)
				return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed)
					received |= Call(mb, name, value, hasValue);
			}
			return received;
		}
	}
}
