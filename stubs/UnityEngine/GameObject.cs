// Stand-in for Unity's GameObject and Transform: the object tree (parent/children by Transform),
// Find by path, components by type or class name, Unity 3.x active flags and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelf = true, inScene;
		[NonSerialized] internal string tag = "Untagged";
		[NonSerialized] readonly Transform _transform;
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		// Objects outside the scene (prefab templates, blank placeholders) get no lifecycle and are not found.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			_transform = new Transform();
			_transform.go = this;
			components.Add(_transform);
			if (inScene)
				EngineLoop.Register(this);
		}

		public Transform transform { get { return _transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		// Unity 3.x: each object has its own flag; deactivating a parent leaves the children as they are.
		public bool active
		{
			get { return activeSelf; }
			set { EngineLoop.SetActive(this, value); }
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			for (int i = 0; i < _transform.children.Count; i++)
				_transform.children[i].go.SetActiveRecursively(state);
		}

		// "A/B/C" finds an active object C whose parent is B whose parent is A ("/A/..." : A is a root).
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in EngineLoop.objects)
			{
				if (go.destroyed || !go.activeSelf || go.name != parts[parts.Length - 1])
					continue;
				Transform t = go._transform.parent;
				int i = parts.Length - 2;
				for (; i >= 0 && t != null && t.go.name == parts[i]; i--)
					t = t.parent;
				if (i < 0 && (!rooted || t == null))
					return go;
			}
			return null;
		}

		public Component AddComponent(string className)
		{
			Type type = EngineLoop.FindType(className);
			if (type == null)
			{
				Debug.LogError("AddComponent: no class named " + className);
				return null;
			}
			return AddComponent(type);
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
			{
				Debug.LogError("AddComponent: " + componentType.Name + " can't be added");
				return null;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			EngineLoop.Added(c);
			return c;
		}

		public Component GetComponent(string type)
		{
			Type t = EngineLoop.FindType(type);
			return t == null ? null : GetComponent(t);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, false, options);
		}

		internal void SendMessage(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value, hasValue) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public sealed class Transform : Component
	{
		[NonSerialized] internal Transform _parent;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world position, as Unity does.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		// World position: the parents' positions added up (no rotation or scale: nothing is drawn).
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public int childCount { get { return children.Count; } }

		public int GetChildCount()
		{
			return children.Count;
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// A child by name or by path "a/b", active or not.
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.go.name == part)
					{
						next = c;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return direction;
		}

		public void LookAt(Transform target)
		{
		}

		public void Rotate(Vector3 eulerAngles)
		{
		}
	}
}
