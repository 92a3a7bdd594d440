// The start (Unity's part): sets the device up, builds the first scene (Scenes/AppStarter.scene) and,
// when the game loads a level, Scenes/<level>.scene; then runs frames at a fixed step, paced to the
// clock as a device is, and plays a device script, one command a line:
//   frames N | tap PATH | press PATH | move PATH [DX DY] | release | key NAME | type TEXT
//   pause | resume | dump [PATH] | quit            (# starts a comment)
// It prints a line when the scene, the popup scene or the modal popup changes.
// Usage: Host [--data DIR] [--script FILE] [--screen WxH]   (the script is read from stdin by default)
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public const float FrameTime = 1f / 30f;

		static readonly Stopwatch clock = new Stopwatch();
		static int frames;
		static bool runScene;
		static string shownScene, shownPopupScene, shownPopup;

		public static TextWriter Out = Console.Out;

		public static int Main(string[] args)
		{
			string data = Environment.GetEnvironmentVariable("HOST_DATA"), script = null;
			int width = 960, height = 640;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--data":
						data = args[i + 1];
						break;
					case "--script":
						script = args[i + 1];
						break;
					case "--screen":
						string[] size = args[i + 1].Split('x');
						width = int.Parse(size[0]);
						height = int.Parse(size[1]);
						break;
					default:
						Console.Error.WriteLine("usage: Host [--data DIR] [--script FILE] [--screen WxH]");
						return 2;
				}
			}
			Screen.SetResolution(width, height, true);
			Boot(data);
			using (TextReader reader = script == null ? Console.In : new StreamReader(script))
				return Play(reader) ? 0 : 1;
		}

		// The device and the first scene; the persistent data folder is the run's own (null: the default).
		public static void Boot(string persistentDataPath)
		{
			Application.platform = RuntimePlatform.Android;
			if (persistentDataPath != null)
				Application.persistentDataPath = Path.GetFullPath(persistentDataPath);
			Application.LevelLoader = Load;
			Load("AppStarter");
			clock.Restart();
		}

		static void Load(string level)
		{
			Prefab.BuildScene(Path.Combine(AppContext.BaseDirectory, "Scenes", level + ".scene"));
			runScene |= level == "RunScene";
		}

		// Plays the script to its end or to quit, then quits the application; false when a command failed.
		public static bool Play(TextReader script)
		{
			string line;
			bool ok = true;
			try
			{
				while ((line = script.ReadLine()) != null && Run(line))
				{
				}
			}
			catch (ArgumentException e)
			{
				Out.WriteLine("[host] " + e.Message);
				ok = false;
			}
			EngineLoop.Quit();
			Out.WriteLine("[host] quit after " + frames + " frames, " + UnityEngine.Debug.Exceptions.Count + " exceptions");
			return ok;
		}

		// One command; false for quit. A path runs to the end of the line (names may hold spaces).
		public static bool Run(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				return true;
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? null : line.Substring(space + 1).Trim();
			GameObject target;
			switch (command)
			{
				case "frames":
					Step(int.Parse(arg, CultureInfo.InvariantCulture));
					break;
				case "tap":
					// Release ends the touch where it is, so it is queued once the press has been taken.
					target = Find(arg);
					Input.Press(ScreenPoint(target), target);
					Step(1);
					Input.Release();
					Step(1);
					break;
				case "press":
					target = Find(arg);
					Input.Press(ScreenPoint(target), target);
					Step(1);
					break;
				case "move":
					string[] w = arg.Split(' ');
					float dx = 0f, dy = 0f;
					if (w.Length > 2 && float.TryParse(w[w.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
						&& float.TryParse(w[w.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
						arg = string.Join(" ", w, 0, w.Length - 2);
					target = Find(arg);
					Vector2 p = ScreenPoint(target);
					Input.Move(new Vector2(p.x + dx, p.y + dy), target);
					Step(1);
					break;
				case "release":
					Input.Release();
					Step(1);
					break;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
					Step(2);
					break;
				case "type":
					if (TouchScreenKeyboard.Current == null || !TouchScreenKeyboard.Current.active)
						throw new ArgumentException("no keyboard open: " + line);
					TouchScreenKeyboard.Current.Submit(arg ?? "");
					Step(1);
					break;
				case "pause":
					EngineLoop.Pause(true);
					break;
				case "resume":
					EngineLoop.Pause(false);
					break;
				case "dump":
					if (arg == null)
						foreach (GameObject root in EngineLoop.Roots)
							Dump(root.transform, "");
					else
						Dump(Find(arg).transform, "");
					break;
				case "quit":
					return false;
				default:
					throw new ArgumentException("unknown command: " + line);
			}
			return true;
		}

		// Runs frames at the fixed step, no faster than the clock.
		public static void Step(int count)
		{
			for (int i = 0; i < count; i++)
			{
				EngineLoop.Step(FrameTime);
				frames++;
				if (runScene)
					Watch();
				int ahead = (int)(frames * FrameTime * 1000f - clock.ElapsedMilliseconds);
				if (ahead > 0)
					Thread.Sleep(ahead);
			}
		}

		// Read only once RunScene is up: Scene.Awake is the first to touch SceneManager.
		static void Watch()
		{
			Show("scene", ref shownScene, SceneManager.currentSC.ToString());
			Show("popup scene", ref shownPopupScene, PopupSceneManager.bPopupSceneOn ? PopupSceneManager.currentPSC.ToString() : "none");
			CPopup popup = CPopupController.popupOn ? CPopupController.GetCurrentPopup() : null;
			Show("popup", ref shownPopup, popup == null ? "none" : popup.index.ToString());
		}

		static void Show(string what, ref string shown, string now)
		{
			if (now != shown)
				Out.WriteLine("[host] frame " + frames + ": " + what + " " + now);
			shown = now;
		}

		static GameObject Find(string path)
		{
			GameObject go = GameObject.Find(path);
			if (go == null)
				throw new ArgumentException("no active object " + path);
			return go;
		}

		// Art has no placement, so a touch goes where the object's UI position puts it: the UI
		// cameras show two units a pixel around the screen centre (MyUIScreen), kept on the screen.
		static Vector2 ScreenPoint(GameObject go)
		{
			Vector3 p = go.transform.position;
			return new Vector2(Mathf.Clamp(Screen.width / 2f + p.x / 2f, 0f, Screen.width - 1), Mathf.Clamp(Screen.height / 2f + p.y / 2f, 0f, Screen.height - 1));
		}

		static void Dump(Transform t, string indent)
		{
			TextMesh text = t.gameObject.GetComponent<TextMesh>();
			Out.WriteLine(indent + t.gameObject.name + (t.gameObject.active ? "" : " (inactive)")
				+ (text != null && !string.IsNullOrEmpty(text.text) ? " \"" + text.text.Replace("\n", "\\n") + "\"" : ""));
			for (int i = 0; i < t.childCount; i++)
				Dump(t.GetChild(i), indent + "  ");
		}
	}
}
