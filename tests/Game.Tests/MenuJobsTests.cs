using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The menu-side jobs in the program as the Host starts it: a phone with its own data folder,
// playing as a hub guest against the stand-in game server.
public class MenuJobsTests
{
	const string Menu = "Scene/MainMenu(Clone)/";

	// Each entry opens its scene or popup scene and the back key returns; a press that slides off
	// its button does nothing. The sound and vibration toggles are in AP.sav at the next start.
	[Fact]
	public void MainMenuEntriesOpenTheirScenesAndTheTogglesAreReadBackAtTheNextStart()
	{
		using (Phone phone = new Phone())
		{
			phone.server.AddNotice("Hello", "A notice.");
			phone.PlayAsGuest();
			object[,] entries = {
				{ "Network Play", PopupSceneType.ChannelSelect }, { "Single Play", SceneType.GameSingleWaitRoom },
				{ "BattleMission", PopupSceneType.BattleMission }, { "Costume", SceneType.Costume },
				{ "Ranking", SceneType.SingleMission }, { "CoinShop", PopupSceneType.CoinShop },
				{ "Info", SceneType.InfoMenu }, { "Notice", PopupSceneType.Notice } };
			for (int i = 0; i < entries.GetLength(0); i++)
			{
				Phone.Tap(Menu + entries[i, 0]);
				if (entries[i, 1] is SceneType)
					Phone.Until(() => SceneManager.currentSC.Equals(entries[i, 1]) && GameObject.Find(Menu) == null);
				else
					Phone.Until(() => PopupSceneManager.bPopupSceneOn && PopupSceneManager.currentPSC.Equals(entries[i, 1]));
				Phone.Frames(30);
				Phone.Key(KeyCode.Escape);
				Phone.Until(() => GameObject.Find(Menu) != null && Phone.Idle);
			}

			Input.Press(Vector2.zero, GameObject.Find(Menu + "Info"));
			Phone.Frames(1);
			Input.Move(Vector2.zero, GameObject.Find(Menu + "Costume"));
			Phone.Frames(1);
			Input.Release();
			Phone.Frames(30);
			Assert.Equal(SceneType.MainMenu, SceneManager.currentSC);

			Phone.Tap(Menu + "Sound");
			Phone.Tap(Menu + "Vib");
			Assert.Equal(0, Document.nSoundOnOff);
			Assert.Equal(1, Document.nVibrateOnOff);

			Document.nVibrateOnOff = 0;
			phone.Start();
			Assert.Equal(0, Document.nSoundOnOff);
			Assert.Equal(1, Document.nVibrateOnOff);
			Assert.Empty(UnityEngine.Debug.Exceptions);
		}
	}

	// A first play goes from the title into the game tutorial: every rules popup is read to its
	// last page and every step waits for the input the hand points at; the end saves it done and
	// opens the main menu. Info's replay ends early, after the third rules popup, back in Info.
	[Fact]
	public void TheFirstPlayTutorialStepsOnItsInputsAndInfoReplaysIt()
	{
		using (Phone phone = new Phone(false))
		{
			phone.PlayAsGuest();
			Assert.Equal(CGame.GameMode.Tutorial, CGame.gameMode);
			PlayTutorial();
			phone.ToMenu();
			Assert.True(Document.myTutorial.IsCompleteGameTutorial());
			Assert.Equal("True", phone.Read("AP.sav", FileManager.strFileCode).Split('\n')[14]);

			Phone.Tap(Menu + "Info");
			Phone.Tap("Scene/InfoMenu(Clone)/Tutorial");
			Phone.Tap("Popup/Button1");
			Phone.Until(() => SceneManager.currentSC == SceneType.Game);
			Assert.True(Document.gameTutorialReplay);
			PlayTutorial();
			Phone.Until(() => GameObject.Find("Scene/InfoMenu(Clone)") != null);
			Assert.Empty(UnityEngine.Debug.Exceptions);
		}
	}

	// Taps the tutorial through while it runs: the OK of each rules popup, or the target of the
	// step the hand shows, which is then done.
	static void PlayTutorial()
	{
		string game = "Scene/GameArrange3(Clone)";
		string[] targets = { game + "/Lines/Line0", game + "/Lines/Line1", game + "/Lines/Line2", game + "/UI/CoolItem", "Character/MyCharacter/GameObject/Character/Collider" };
		for (int i = 0; i < 2000 && SceneManager.currentSC == SceneType.Game; i++)
		{
			int step = Document.myTutorial.gameTutorialCount;
			if (PopupSceneManager.bPopupSceneOn && PopupSceneManager.currentPSC == PopupSceneType.Tutorial)
				Phone.Tap("PopupScene/Tutorial(Clone)/AniRoot/Button");
			else if (step < CPopupTutorialData.gameTutorialInputData.Length && CGame.gameState == CGame.GameState.Play
				&& CPopupTutorialData.gameTutorialData[step, 0] != 0 && Document.myTutorial.gameTutorialStatus[step] == eTutorialProcessStatus.Wait)
			{
				Phone.Tap(targets[(int)GameObject.Find(game + "/Tutorial").GetComponent<GameTutorial>().input]);
				Assert.Equal(step + 1, Document.myTutorial.gameTutorialCount);
			}
			else
				Phone.Frames(1);
		}
	}

	// AP.sav (settings, FILEKEY1) and <hub uid>.sav (local records, FILEKEY2) are written DES
	// encrypted; at the next start AP.sav is read back and the hub login reads the record file.
	// A first start, with neither file there, starts from the defaults.
	[Fact]
	public void TheSaveFilesAreWrittenEncryptedAndReadBackAtTheNextStart()
	{
		using (Phone phone = new Phone())
		{
			phone.PlayAsGuest();
			Assert.Empty(UnityEngine.Debug.Exceptions);
			string uid = Document.currentHubUID.ToString();
			Phone.Tap(Menu + "Single Play");
			Phone.Tap("Scene/GameSingleWaitRoom(Clone)/Play");
			Phone.Until(() => CGame.gameState == CGame.GameState.Play && Phone.Idle);
			for (int i = 0; i < 13 && CGame.gameState == CGame.GameState.Play; i++)
				Phone.Tap("Character/MyCharacter/GameObject/Character/Collider");
			Phone.Until(() => CGame.gameState == CGame.GameState.GameOver);

			Assert.DoesNotContain(uid, File.ReadAllText(Path.Combine(phone.folder, "AP.sav")));
			Assert.Equal(uid, phone.Read("AP.sav", FileManager.strFileCode).Split('\n')[18]);
			string[] records = phone.Read(uid + ".sav", FileManager.strFileCode2).Split('\n');
			Assert.Equal("1", records[5]);

			// The last single mission, done, is read back as the current one.
			CMissionList missions = SaveData.myInfo.singleMission;
			missions.SetCurrentMission(missions.maxCount - 1);
			missions.GetCurrentMission().Complete();
			SaveData.SaveFile(uid);
			missions.Init();

			SaveData.myInfo.nHubUID = 0;
			SaveData.myInfo.singleGame.Init();
			phone.Start();
			Assert.Equal(uid, SaveData.myInfo.nHubUID.ToString());
			phone.PlayAsGuest();
			Assert.Single(SaveData.myInfo.singleGame.LocalSaveData);
			Assert.Equal(records[6], (SaveData.myInfo.singleGame.LocalSaveData[0] as CSingleGameRecordData).score.ToString());
			Assert.Equal(missions.maxCount - 1, missions.nCurrentMission);
			Assert.True(missions.GetCurrentMission().bComplete);
		}
	}

	// The device going to the background sends SUSPEND and coming back RESUME (Scene); a single
	// game in play comes back paused, with its game menu open.
	[Fact]
	public void PauseAndResumeGoOnAndASingleGameComesBackPaused()
	{
		using (Phone phone = new Phone())
		{
			phone.PlayAsGuest();
			Host.Program.Run("pause");
			Assert.True(Document.bResume);
			Host.Program.Run("resume");
			Assert.False(Document.bResume);
			Phone.Tap(Menu + "Single Play");
			Phone.Until(() => GameObject.Find("Scene/GameSingleWaitRoom(Clone)") != null);

			Phone.Tap("Scene/GameSingleWaitRoom(Clone)/Play");
			Phone.Until(() => CGame.gameState == CGame.GameState.Play && Phone.Idle);
			Host.Program.Run("pause");
			Phone.Frames(30);
			Host.Program.Run("resume");
			Phone.Frames(2);
			Assert.Equal(PopupSceneType.GameMenu, PopupSceneManager.currentPSC);
			Assert.Equal(CGame.GameState.GameMenu, CGame.gameState);
			Phone.Tap("PopupScene/GameMenu(Clone)/Resume");
			Phone.Until(() => CGame.gameState == CGame.GameState.Play && Phone.Idle);
			Assert.True(CNetworkController.IsConnected);
			Assert.Empty(UnityEngine.Debug.Exceptions);
		}
	}

	// The server drops the client: the menu shows the network popup, whose retry has
	// RetryConnection log in again, and the menu goes on with the server.
	[Fact]
	public void AfterTheServerDropsTheClientRetryReconnectsAndTheMenuGoesOn()
	{
		using (Phone phone = new Phone())
		{
			phone.PlayAsGuest();
			phone.RestartServer();
			Phone.Until(() => CPopupController.popupOn);
			Assert.Equal(CPopupInfo.Index.NetworkTimeout, CPopupController.GetCurrentPopup().index);
			Assert.False(CNetworkController.IsConnected);

			Phone.Tap("Popup/Button1");
			Phone.Until(() => Phone.Idle);
			Assert.True(CNetworkController.IsConnected);
			Assert.Equal(SceneType.MainMenu, SceneManager.currentSC);
			Phone.Tap(Menu + "Costume");
			Phone.Until(() => GameObject.Find("Scene/CostumeItemShop(Clone)") != null);
			Assert.Empty(UnityEngine.Debug.Exceptions);
		}
	}

	// FreeVersionInfo is the first scene of the iPhone free build only: SceneManager's constructor
	// picks it when Document.appType is RealServer_iPhone_Free or TestServer_iPhone_Free, and this
	// build is fixed to the Android Google one, so here it is opened as that start would. Buy
	// opens the store page and Free plays on; both go on to the title.
	[Fact]
	public void FreeVersionInfoBuysOrPlaysOnToTheTitle()
	{
		using (Phone phone = new Phone())
		{
			foreach (string button in new string[] { "Free", "Buy" })
			{
				SceneManager.SetScene(SceneType.FreeVersionInfo);
				StringWriter output = new StringWriter();
				TextWriter console = Console.Out;
				Console.SetOut(output);
				try
				{
					Phone.Tap("Scene/FreeVersionInfo(Clone)/" + button);
				}
				finally
				{
					Console.SetOut(console);
				}
				Assert.Equal(SceneType.Title, SceneManager.currentSC);
				Assert.Equal(button == "Buy", output.ToString().Contains("OpenURL http://m.publisher.example/r?c=1508"));
				Phone.Until(() => GameObject.Find("Scene/Title(Clone)") != null);
			}
			Assert.Empty(UnityEngine.Debug.Exceptions);
		}
	}
}

// A device as the Host starts it (Host.Program.Boot) with its own data folder, against a stand-in
// game server that the redirect request reaches through the proxy setting. The Host paces its
// frames to the clock; these run the engine's frames at the Host's step as fast as they go, and
// touch objects the way the Host's tap does.
sealed class Phone : IDisposable
{
	public readonly string folder = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
	public GameServer server = GameServer.Start(0, 0);
	readonly IWebProxy proxy = HttpClient.DefaultProxy;

	public Phone(bool tutorialDone = true)
	{
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.HttpPort);
		if (tutorialDone)
			Document.myTutorial.gameTutorialComplete = true;
		else
			Document.myTutorial.ResetGameTutorial();
		Start();
	}

	// AppStarter, then RunScene with the start scene (the first run of the process makes it; a
	// later one asks for it).
	public void Start()
	{
		CNetworkController.Disconnect();
		EngineLoop.Reset();
		Host.Program.Boot(folder);
		Until(() => GameObject.Find("AppStarter") == null);
		if (GameObject.Find("Scene/Title(Clone)") == null)
			SceneManager.SetScene(SceneType.Title);
		Until(() => GameObject.Find("Scene/Title(Clone)") != null);
	}

	// The stand-in server goes down and comes back on the same ports: every client is dropped.
	public void RestartServer()
	{
		int tcp = server.TcpPort, http = server.HttpPort;
		server.Dispose();
		server = GameServer.Start(tcp, http);
	}

	public void Dispose()
	{
		for (int i = 0; i < 10 && PopupSceneManager.bPopupSceneOn; i++)
			PopupSceneManager.OffPopupScene();
		while (CPopupController.popupOn && CPopupController.cnt > 0)
			UnityEngine.Object.Destroy(CPopupController.PopPopup());
		CPopupController.popupOn = false;
		SaveData.myInfo.singleMission.Init();
		CNetworkController.Disconnect();
		EngineLoop.Reset();
		server.Dispose();
		HttpClient.DefaultProxy = proxy;
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
	}

	// The title's guest play to the main menu (through the first-play tutorial when it is not
	// done), its daily reward closed.
	public void PlayAsGuest()
	{
		Tap("Scene/Title(Clone)/Guest");
		Tap("PopupScene/TitlePopup(Clone)/AniRoot/Button3");
		Until(() => SceneManager.currentSC != SceneType.Title);
		if (SceneManager.currentSC == SceneType.MainMenu)
			ToMenu();
	}

	public void ToMenu()
	{
		Until(() => GameObject.Find("Scene/MainMenu(Clone)") != null);
		Frames(2);
		if (PopupSceneManager.bPopupSceneOn && PopupSceneManager.currentPSC == PopupSceneType.DailyReward)
			Tap("PopupScene/DailyReward(Clone)/Okay");
		Until(() => Idle);
	}

	// No popup scene, popup, loading or reconnect in the way of a touch.
	public static bool Idle
	{
		get
		{
			return !PopupSceneManager.bPopupSceneOn && !CPopupController.popupOn && !SceneManager.script._retryConnection.bConnect
				&& !GameObject.Find("UI/Loading").GetComponent<Loading>().bAni;
		}
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			EngineLoop.Step(Host.Program.FrameTime);
			Thread.Sleep(1);
		}
	}

	// Frames until the condition holds.
	public static void Until(Func<bool> condition, int frames = 900)
	{
		for (int i = 0; i < frames && !condition(); i++)
			Frames(1);
		Assert.True(condition(), "timed out in scene " + SceneManager.currentSC);
	}

	// A touch that begins and ends on the object, once it is there.
	public static void Tap(string path)
	{
		Until(() => GameObject.Find(path) != null);
		Input.Press(Vector2.zero, GameObject.Find(path));
		Frames(1);
		Input.Release();
		Frames(1);
	}

	public static void Key(KeyCode key)
	{
		Input.PressKey(key);
		Frames(2);
	}

	// A save file as FileManager reads it: DES with the key as the IV.
	public string Read(string file, string key)
	{
		using (DES des = DES.Create())
		{
			des.Key = Encoding.ASCII.GetBytes(key);
			return Encoding.UTF8.GetString(des.DecryptCbc(File.ReadAllBytes(Path.Combine(folder, file)), des.Key));
		}
	}
}
