using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using UnityEngine;
using Xunit;

// Two clients of one stand-in server play the README's two device scripts (Host/*.script) side by
// side. The game keeps its state in statics, so each client loads the game, the engine and the Host
// in a load context of its own. The two take turns a frame at a time, as two devices started
// together, and at a device's pace: the scripts' waits hold the network's answers as on a device.
public class BattleTests
{
	// Both in the Beginner channel: one waits in its room, the other joins; the loser's board
	// fills, both see the result and go back to the room, then one asks for a regame and both leave.
	[Fact]
	public void NetworkBattleEndsInAWinAndALoss()
	{
		string[] a, b;
		Play("battle-a.script", "battle-b.script", out a, out b);
		string[] scenes = { "scene GameNetResult", "scene GameNetReadyRoom", "scene GameNetWaitRoom" };
		Assert.Equal(scenes, a.SkipWhile(x => x != scenes[0]).Where(x => x.StartsWith("scene ")));
		Assert.Equal(scenes, b.SkipWhile(x => x != scenes[0]).Where(x => x.StartsWith("scene ")));
		Assert.Equal("won 1 lost 0, 0 exceptions", a.Last());
		Assert.Equal("won 0 lost 1, 0 exceptions", b.Last());
	}

	// player1 adds player2 and asks for a battle: declined, cancelled, then accepted, and both are
	// in the ready room with each other.
	[Fact]
	public void FriendBattleReachesTheReadyRoom()
	{
		string[] a, b;
		Play("friend-a.script", "friend-b.script", out a, out b);
		Assert.Equal(new[] { "popup ConfirmBattleCancel", "popup ConfirmBattleCaenceledbyYou" },
			a.Where(x => x.StartsWith("popup ConfirmBattle")));
		Assert.Contains("popup ConfirmBattleCaenceledbyFriend", b);
		Assert.Equal("scene GameNetReadyRoom", a.Last(x => x.StartsWith("scene ")));
		Assert.Equal("scene GameNetReadyRoom", b.Last(x => x.StartsWith("scene ")));
		Assert.Equal(new[] { "with player2", "won 0 lost 0, 0 exceptions" }, a.Skip(a.Length - 2));
		Assert.Equal(new[] { "with player1", "won 0 lost 0, 0 exceptions" }, b.Skip(b.Length - 2));
	}

	const int PaceMilliseconds = (int)(Host.Program.FrameTime * 1000f);

	static void Play(string scriptA, string scriptB, out string[] seenA, out string[] seenB)
	{
		string folder = Path.Combine(Path.GetTempPath(), "battle-" + Guid.NewGuid().ToString("N"));
		using (GameServer server = GameServer.Start(0, 0))
		{
			// Today's missions are fixed to ones that one game does not complete (a popup would
			// cover the ready room): three battles, two wins in a row, play on after two losses.
			server.SetMissions(2, 3, 4);
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.HttpPort);
			Environment.SetEnvironmentVariable("HUB_STANDIN_DIR", Path.Combine(folder, "hub"));
			Client a = new Client(scriptA, Path.Combine(folder, "a")), b = new Client(scriptB, Path.Combine(folder, "b"));
			Stopwatch clock = Stopwatch.StartNew();
			while (!a.Done || !b.Done)
			{
				Client next = b.Done || !a.Done && a.Frame <= b.Frame ? a : b;
				int ahead = next.Frame * PaceMilliseconds - (int)clock.ElapsedMilliseconds;
				if (ahead > 0)
					Thread.Sleep(ahead);
				next.Step();
			}
			seenA = a.Quit();
			seenB = b.Quit();
		}
		Directory.Delete(folder, true);
	}

	// One client in its load context, playing its script.
	sealed class Client
	{
		sealed class Context : AssemblyLoadContext
		{
			static readonly string[] Own = { "Game", "UnityEngine", "Plugins", "Host", "Game.Tests" };

			protected override Assembly Load(AssemblyName name)
			{
				return Own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
			}
		}

		readonly Type side;
		readonly Queue<string> lines;
		int wait, patience;
		public int Frame;
		public bool Done { get { return wait == 0 && lines.Count == 0; } }

		public Client(string script, string data)
		{
			string dir = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "Host", script)))
				dir = Path.GetDirectoryName(dir);
			lines = new Queue<string>(File.ReadAllLines(Path.Combine(dir, "Host", script)));
			side = new Context().LoadFromAssemblyPath(typeof(BattleClient).Assembly.Location).GetType(nameof(BattleClient));
			Call("Boot", data);
		}

		object Call(string method, params object[] args)
		{
			return side.GetMethod(method).Invoke(null, args);
		}

		// A frame of a wait, or the next line of the script and the frames it takes. An object to
		// touch that is not there yet is waited for, up to ten seconds of game time.
		public void Step()
		{
			if (wait > 0)
			{
				wait--;
				Frame++;
				Call("Frame");
				return;
			}
			string line = lines.Peek().Trim();
			if (line.StartsWith("frames "))
				wait = int.Parse(line.Substring(7));
			else if (line == "quit")
				lines.Clear();
			else
			{
				try
				{
					Frame += (int)Call("Run", line);
				}
				catch (TargetInvocationException e) when (e.InnerException.Message.StartsWith("no active object") && patience++ < 300)
				{
					Frame++;
					Call("Frame");
					return;
				}
				patience = 0;
			}
			if (lines.Count > 0)
				lines.Dequeue();
		}

		public string[] Quit()
		{
			return (string[])Call("Quit");
		}
	}
}

// A client's side, run in its own load context: the Host's start, its script lines and frames, and
// the lines the Host prints when the scene, popup scene or modal popup changes.
public static class BattleClient
{
	static readonly List<string> seen = new List<string>();
	static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

	public static void Boot(string data)
	{
		Host.Program.Out = TextWriter.Null;
		Host.Program.Boot(data);
	}

	public static void Frame()
	{
		EngineLoop.Step(Host.Program.FrameTime);
		Watch();
	}

	// One line of a script; the frames it took.
	public static int Run(string line)
	{
		int frame = Time.frameCount;
		if (!Host.Program.Run(line))
			throw new ArgumentException("no such line in a side-by-side run: " + line);
		Watch();
		return Time.frameCount - frame;
	}

	// What was seen, then the room's other player, and the battle record with the exceptions.
	public static string[] Quit()
	{
		EngineLoop.Quit();
		seen.Add("with " + CNetwork.roomInfo.otherUserInfo.szNickName);
		seen.Add("won " + SaveData.myInfo.netGame.nMatchWinCnt + " lost " + SaveData.myInfo.netGame.nMatchLoseCnt
			+ ", " + UnityEngine.Debug.Exceptions.Count + " exceptions");
		return seen.ToArray();
	}

	// RunScene is up once Scene is: it is the first to touch SceneManager.
	static void Watch()
	{
		if (GameObject.Find("Scene") == null)
			return;
		Show("scene", SceneManager.currentSC.ToString());
		Show("popup scene", PopupSceneManager.bPopupSceneOn ? PopupSceneManager.currentPSC.ToString() : "none");
		Show("popup", CPopupController.popupOn ? CPopupController.GetCurrentPopup().index.ToString() : "none");
	}

	static void Show(string what, string now)
	{
		string was;
		if (!shown.TryGetValue(what, out was) || was != now)
			seen.Add(what + " " + now);
		shown[what] = now;
	}
}
