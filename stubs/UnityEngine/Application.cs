// Stand-in for Unity's Application (device facts set by the Host, level loading through the Host's
// LevelLoader), Debug (standard output), SystemInfo, Handheld and iPhoneUtils (no vibration).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		French = 14,
		German = 15,
		Japanese = 22,
		Korean = 23
	}

	public enum NetworkReachability
	{
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		static string _persistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
		static readonly List<KeyValuePair<string, AsyncOperation>> levelLoads = new List<KeyValuePair<string, AsyncOperation>>();

		// Builds the named level into the scene; called at the start of the frame after the request.
		public static Action<string> LevelLoader;

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }
		public static int targetFrameRate { get; set; }

		// A folder of the run; made on first use.
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(_persistentDataPath);
				return _persistentDataPath;
			}
			set { _persistentDataPath = value; }
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			levelLoads.Add(new KeyValuePair<string, AsyncOperation>(levelName, op));
			return op;
		}

		internal static void RunLevelLoads()
		{
			foreach (KeyValuePair<string, AsyncOperation> load in levelLoads.ToArray())
			{
				levelLoads.Remove(load);
				if (LevelLoader == null)
					Debug.LogError("Level '" + load.Key + "' can't be loaded: no LevelLoader");
				else
					LevelLoader(load.Key);
				load.Value.isDone = true;
			}
		}
	}

	public static class Debug
	{
		// Exceptions thrown by scripts in lifecycle calls and messages, logged and passed over.
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("ERROR: " + message);
		}

		public static void LogException(Exception exception)
		{
			Exceptions.Add(exception);
			LogError(exception);
		}
	}

	public static class SystemInfo
	{
		public static bool supportsVibration { get { return true; } }
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
		}
	}

	public static class iPhoneUtils
	{
		public static void Vibrate()
		{
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
	}
}
