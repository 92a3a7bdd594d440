// Stand-in for Unity's Input, Touch, TouchScreenKeyboard and Screen: a device the Host drives.
// The Host queues a touch (Press, Move, Release) or a key (PressKey); each frame takes one touch event:
// Press gives a Began frame, Move a Moved frame, Release an Ended frame, no event a Stationary frame.
// The first touch is also the mouse (button 0), as on a device. The object named in Press/Move is the
// one the touch is on: Collider.Raycast hits only its colliders.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public enum KeyCode
	{
		Escape = 27,
		A = 97,
		B = 98,
		C = 99
	}

	public enum DeviceOrientation
	{
		LandscapeLeft = 3,
		LandscapeRight = 4
	}

	public static class Input
	{
		enum Kind
		{
			Press,
			Move,
			Release
		}

		static readonly Queue<KeyValuePair<Kind, Vector2>> events = new Queue<KeyValuePair<Kind, Vector2>>();
		static readonly Queue<GameObject> eventObjects = new Queue<GameObject>();
		static readonly List<string> queuedKeys = new List<string>();
		static List<string> keysDown = new List<string>(), keysUp = new List<string>();
		static bool touching;
		static Touch touch;
		internal static GameObject touched;

		public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.LandscapeLeft;
		public static bool multiTouchEnabled { get; set; }

		public static void Press(Vector2 position, GameObject on)
		{
			events.Enqueue(new KeyValuePair<Kind, Vector2>(Kind.Press, position));
			eventObjects.Enqueue(on);
		}

		public static void Move(Vector2 position, GameObject on)
		{
			events.Enqueue(new KeyValuePair<Kind, Vector2>(Kind.Move, position));
			eventObjects.Enqueue(on);
		}

		public static void Release()
		{
			events.Enqueue(new KeyValuePair<Kind, Vector2>(Kind.Release, touch.position));
			eventObjects.Enqueue(null);
		}

		// The key is down in the next frame and up in the one after.
		public static void PressKey(KeyCode key)
		{
			queuedKeys.Add(key.ToString().ToLowerInvariant());
		}

		internal static void NextFrame()
		{
			keysUp = keysDown;
			keysDown = new List<string>(queuedKeys);
			queuedKeys.Clear();
			if (touch.phase == TouchPhase.Ended)
			{
				touching = false;
				touched = null;
			}
			if (events.Count == 0)
			{
				if (touching)
					touch.phase = TouchPhase.Stationary;
				return;
			}
			KeyValuePair<Kind, Vector2> e = events.Dequeue();
			GameObject on = eventObjects.Dequeue();
			if (e.Key == Kind.Press)
				touching = true;
			else if (!touching)
				return;
			touch.position = e.Value;
			touch.phase = e.Key == Kind.Press ? TouchPhase.Began : e.Key == Kind.Move ? TouchPhase.Moved : TouchPhase.Ended;
			if (e.Key != Kind.Release)
				touched = on;
		}

		internal static void Clear()
		{
			events.Clear();
			eventObjects.Clear();
			queuedKeys.Clear();
			keysDown.Clear();
			keysUp.Clear();
			touching = false;
			touched = null;
			touch = new Touch();
		}

		public static int touchCount { get { return touching ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			return touch;
		}

		public static Vector3 mousePosition { get { return touch.position; } }

		public static bool GetMouseButton(int button)
		{
			return button == 0 && touching && touch.phase != TouchPhase.Ended;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && touching && touch.phase == TouchPhase.Began;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && touching && touch.phase == TouchPhase.Ended;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key.ToString().ToLowerInvariant());
		}

		public static bool GetKeyDown(string name)
		{
			return keysDown.Contains(name);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return keysUp.Contains(key.ToString().ToLowerInvariant());
		}
	}

	public enum TouchScreenKeyboardType
	{
		Default
	}

	// The Host answers the open keyboard (Current) with Submit(text), as the user typing and pressing Done;
	// as in Unity, it stays active until the script closes it (PopupAddFriend reads done while active).
	public class TouchScreenKeyboard
	{
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static TouchScreenKeyboard Current { get; private set; }

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; private set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			return Current = new TouchScreenKeyboard { text = text, active = true };
		}

		public void Submit(string text)
		{
			this.text = text;
			done = true;
		}
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int refreshRate { get; set; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 960;
		public static int height { get; private set; } = 640;

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, refreshRate = 60 }; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
