using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The info menu and the missions, single and battle, in the program as the Host starts it, signed
// in to the stand-in servers.
public class InfoJobsTests
{
	const string Info = "Scene/InfoMenu(Clone)", Rank = "PopupScene/Rank(Clone)";

	// The local tab lists the device's own games (none at first: placeholders; then the game just
	// played); the single and battle tabs ask the server for the friends (just the member here),
	// everyone (player2, from the US, has played on this server too) and the member's country (KR).
	[Fact]
	public void RankingShowsLocalRecordsAndTheServersRanks()
	{
		using (new Servers())
		{
			new Member("player2", "pass2").Dispose();
			using (new Member("player1", "pass1"))
			{
				OpenRank();
				Assert.Equal(new[] { "-", "-", "--.--.--" }, Texts("MyScore", "MyLevel", "MyDate"));
				Device.Tap(Rank + "/BACK");
				Member.Until(() => !PopupSceneManager.bPopupSceneOn);
				Member.Back();
				Member.Until(() => SceneManager.currentSC == SceneType.MainMenu);

				Member.PlaySingleToGameOver();
				OpenRank();
				DateTime today = DateTime.Today;
				Assert.Equal(new[] { "0", "1", today.Year + "." + today.Month + "." + today.Day }, Texts("MyScore", "MyLevel", "MyDate"));

				Device.Tap(Rank + "/SingleTap");
				Member.Until(() => Texts("Nickname")[0] == "player1\n");
				Assert.Equal(new[] { "player1", "0\n", "1\n" }, Texts("MyNickname", "Score", "Level"));
				Device.Tap(Rank + "/Global");
				Member.Until(() => Texts("Nickname")[0] == "player2\nplayer1\n");
				Device.Tap(Rank + "/Country");
				Member.Until(() => Texts("Nickname")[0] == "player1\n");

				Device.Tap(Rank + "/BattleTap");
				Member.Until(() => Texts("Point")[0] == "0\n");
				Assert.Equal("player1\n", Texts("Nickname")[0]);
				Device.Tap(Rank + "/Global");
				Member.Until(() => Texts("Nickname")[0] == "player2\nplayer1\n");
				Assert.Equal("0\n0\n", Texts("Point")[0]);
			}
		}
	}

	// A guest's ranking button asks for a hub login instead; "later" leaves the menu as it was.
	[Fact]
	public void AGuestIsAskedToLogInForTheRanking()
	{
		using (new Servers())
		using (new Member(null, null))
		{
			OpenInfo();
			Member.TapUntil(Info + "/Rank", () => CPopupController.popupOn);
			Assert.Equal(CPopupInfo.Index.GuestRankingpage, CPopupController.GetCurrentPopup().index);
			Device.Tap("Popup/Button2");
			Device.Frames(30);
			Assert.False(CPopupController.popupOn || PopupSceneManager.bPopupSceneOn);
			Assert.Equal(SceneType.InfoMenu, SceneManager.currentSC);
		}
	}

	// Opening the language page without a connection reconnects and sends the present language. A
	// flag sends its language (UPDATE_LANGUAGE) and, on the server's yes, the notice is asked for
	// again (NOTICE): the one posted meanwhile comes in new. The credits' links, built when the
	// menu opens, take the Japanese form; the server keeps the language for the next sign-in.
	[Fact]
	public void AChosenLanguageIsSentAndItsTextsShow()
	{
		try
		{
			using (Servers servers = new Servers())
			{
				using (new Member("player1", "pass1"))
				{
					Document.currentLanguage = eLanguageType.EN;
					OpenInfo();
					CNetworkController.Disconnect();
					Device.Tap(Info + "/Language");
					Member.Until(() => CNetworkController.IsConnected && !Member.Loading);
					Assert.Equal(eLanguageType.EN, Document.currentLanguage);
					servers.game.AddNotice("Sale", "Coins at half price");
					Device.Tap(Info + "/JP");
					Member.Until(() => Document.notice.bNew && !Member.Loading);
					Assert.Equal(eLanguageType.JP, Document.currentLanguage);
					Assert.Equal("Sale", Document.notice.msgTitle[0]);

					Member.Back();
					OpenInfo();
					Device.Tap(Info + "/Credit");
					Assert.Contains("FACEBOOK.COM/PUBLISHERJAPAN", GameObject.Find(Info + "/CreditRoot/URL").GetComponent<TextMesh>().text);
				}
				Document.currentLanguage = eLanguageType.EN;
				using (new Member("player1", "pass1"))
					Assert.Equal(eLanguageType.JP, Document.currentLanguage);
			}
		}
		finally
		{
			Document.currentLanguage = eLanguageType.EN;
		}
	}

	// The company page's buttons open their links (printed by the engine); the credits page
	// replaces it with the scrolling credits, which a drag moves.
	[Fact]
	public void TheLinksOpenAndTheCreditsShow()
	{
		using (new Device())
		{
			SceneManager.SetScene(SceneType.InfoMenu);
			Device.Frames(3);
			TextWriter console = Console.Out;
			StringWriter printed = new StringWriter();
			Console.SetOut(printed);
			try
			{
				foreach (string button in new[] { "Galrarex", "Facebook", "Twitter", "Banner" })
					Device.Tap(Info + "/" + button);
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.Equal(new[] { "975", "976", "977", "1639" }, Array.ConvertAll(printed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries),
				line => line.Substring(line.IndexOf("c=") + 2).Trim()));

			Device.Tap(Info + "/Credit");
			GameObject credits = GameObject.Find(Info + "/CreditRoot/Credit");
			Assert.True(credits.active);
			Assert.StartsWith("<Game Design Support>", credits.GetComponent<TextMesh>().text);
			Assert.Null(GameObject.Find(Info + "/Galrarex"));
			Camera view = GameObject.Find(Info).GetComponent<InfoMenu>()._listCamera;
			float top = view.transform.localPosition.y;
			Rect rect = view.pixelRect;
			Input.Press(new Vector2(rect.x + rect.width / 2f, rect.y + 10f), credits);
			Device.Frames(1);
			Input.Move(new Vector2(rect.x + rect.width / 2f, rect.y + 110f), credits);
			Device.Frames(1);
			Assert.Equal(top - 100f, view.transform.localPosition.y, 3);
			Input.Release();
			Device.Frames(30);
		}
	}

	// The tutorial button asks first: no stays on the menu, yes plays the game's tutorial again.
	[Fact]
	public void TheTutorialIsPlayedAgainOnYes()
	{
		using (new Device())
		{
			SceneManager.SetScene(SceneType.InfoMenu);
			Device.Frames(3);
			Device.Tap(Info + "/Tutorial");
			Assert.Equal(CPopupInfo.Index.InfoTutorial, CPopupController.GetCurrentPopup().index);
			Device.Tap("Popup/Button2");
			Device.Frames(30);
			Assert.Equal(SceneType.InfoMenu, SceneManager.currentSC);
			Assert.False(PopupSceneManager.bPopupSceneOn);

			Device.Tap(Info + "/Tutorial");
			Device.Tap("Popup/Button1");
			Member.Until(() => CGame.gameState == CGame.GameState.Tutorial);
			Assert.Equal(CGame.GameMode.Tutorial, CGame.gameMode);
			Assert.True(Document.gameTutorialReplay);
		}
	}

	// A new player's mission list: the first mission current, the others to come; the wait room's
	// info box opens the current mission's card, which its button closes.
	[Fact]
	public void TheMissionListAndTheCardShowTheCurrentMission()
	{
		using (new Device())
		{
			SceneManager.SetScene(SceneType.SingleMission);
			Device.Frames(3);
			Assert.Equal(new[] { "Score 1,000", "", "Combo 3\nLevel 3\nItem user\nFever\nComing soon\n" },
				Array.ConvertAll(new[] { "Title", "TitleComplete", "TitleNext" }, n => Text("Scene/SingleMission(Clone)/ListRoot/" + n)));

			SceneManager.SetScene(SceneType.GameSingleWaitRoom);
			Device.Frames(30);
			Device.Tap("UI/MyInfo/Box");
			Device.Frames(30);
			Assert.True(Member.Showing(PopupSceneType.MissionPopup));
			Assert.Equal("Score 1,000\nScore 1,000 points in one game. ", Text("PopupScene/MissionPopup(Clone)/AniRoot/Text"));
			Device.Tap("PopupScene/MissionPopup(Clone)/AniRoot/Button");
			Member.Until(() => !PopupSceneManager.bPopupSceneOn);
		}
	}

	// The first mission (score 1,000) done in a game: its banner shows over the game and goes by
	// itself; the game's end reports the next mission to the server, and the result's card shows
	// the mission cleared, then the next one, now current, with the multiplier (x2) it earned.
	[Fact]
	public void AMissionDoneInAGameMakesTheNextOneCurrent()
	{
		using (new Servers())
		using (new Member("player1", "pass1"))
		{
			CMissionList missions = SaveData.myInfo.singleMission;
			Member.StartSingleGame();
			CGame.SetComboZero();
			for (int i = 0; i < 300 && !missions.GetCurrentMission().bComplete; i++)
				CGame.ComputeScore(3, 0, Vector3.zero);
			Assert.True(Member.Showing(PopupSceneType.MissionCompletePopup));
			Assert.Equal(0, missions.nCurrentMission);
			Member.Until(() => !PopupSceneManager.bPopupSceneOn);
			Assert.Equal(CGame.GameState.Play, CGame.gameState);

			Member.EndSingleGame();
			Member.Until(() => PopupSceneManager.bPopupSceneOn);
			Assert.True(Member.Showing(PopupSceneType.MissionPopup));
			Assert.StartsWith("Score 1,000\n", Text("PopupScene/MissionPopup(Clone)/AniRoot/Text"));
			Assert.True(GameObject.Find("PopupScene/MissionPopup(Clone)/MissionCompleteBG").active);
			Device.Tap("PopupScene/MissionPopup(Clone)/AniRoot/Button");
			Assert.Equal("Combo 3\nMake a 3 combo. ", Text("PopupScene/MissionPopup(Clone)/AniRoot/Text"));
			Assert.Equal(1, missions.nCurrentMission);
			Assert.Equal(2, missions.nScoreMultiple);
			Assert.Equal(1, SaveData.myInfo.singleGame.nCurrentMission);

			// The next game does the second mission (a 3 combo): the server is told of the third.
			Member.TapUntil("PopupScene/MissionPopup(Clone)/AniRoot/Button", () => !PopupSceneManager.bPopupSceneOn);
			Device.Frames(150);
			Member.TapUntil("Scene/GameSingleResultRoom(Clone)", () => SceneManager.currentSC == SceneType.GameSingleWaitRoom);
			Member.TapUntil("Scene/GameSingleWaitRoom(Clone)/Play", () => SceneManager.currentSC == SceneType.Game && CGame.gameState == CGame.GameState.Play);
			CGame.SetComboZero();
			for (int i = 0; i < 10 && !missions.GetCurrentMission().bComplete; i++)
				CGame.ComputeScore(3, 0, Vector3.zero);
			Member.Until(() => !PopupSceneManager.bPopupSceneOn);
			Member.EndSingleGame();
			Member.Until(() => PopupSceneManager.bPopupSceneOn);
			Assert.Equal(2, missions.nCurrentMission);
			Assert.Equal(2, SaveData.myInfo.singleGame.nCurrentMission);
		}
	}

	// Today's missions come with MISSION_INFO at sign-in (here the server's pick: a win without
	// slot items, a win over a player from another country, a 5 combo) and the battle mission
	// popup lists them. In a network game won against player2 (US) the combo counts up; the server
	// counts the foreign win and the result the win without items; MISSION_CLEAR reports the
	// game's two, and with all three done the reward is paid: 500 coins.
	[Fact]
	public void BattleMissionsAreDoneInANetworkGameAndPayTheirReward()
	{
		using (Servers servers = new Servers())
		{
			eBattleMissionType[] today = { eBattleMissionType.NotEquipSlotItemWin, eBattleMissionType.AnotherCountry, eBattleMissionType.SendAttackComboCnt };
			servers.game.SetMissions((int)today[0], (int)today[1], (int)today[2]);
			using (new Member("player1", "pass1"))
			using (Opponent player2 = new Opponent(servers.game, 1000002))
			{
				CBattleMissionList missions = Document.battleMission;
				Assert.Equal(today, missions.todayList.Cast<CBattleMission>().Select(m => m.eMissionType));
				// A match's mission data that lists a mission not of today still reads the entries
				// after it.
				CBattleMission listed = (CBattleMission)missions.todayList[1];
				byte[] reply = { 2, 0, 0, 0, 0, 9, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
				CNetUtil.Int32ToBytes(listed.nID).CopyTo(reply, 12);
				missions.DecodeMissionClearFromServer(reply);
				Assert.True(listed.bServerMission);
				Member.TapUntil("Scene/MainMenu(Clone)/BattleMission", () => Member.Showing(PopupSceneType.BattleMission));
				Assert.Equal(new[] { "Win a battle without slot items. ", "Beat a player from another country. ", "Make a 5 combo in a battle. " },
					Array.ConvertAll(new[] { 0, 1, 2 }, i => Text("PopupScene/BattleMission(Clone)/Description" + i)));
				Member.Back();
				Member.Until(() => !PopupSceneManager.bPopupSceneOn);

				Member.StartNetworkGame(player2);
				int money = SaveData.myInfo.nNetworkMoney;
				CGame.SetComboZero();
				for (int i = 0; i < 6; i++)
					CGame.ComputeScore(3, 0, Vector3.zero);
				Assert.Equal(5, missions.GetProgress(eBattleMissionType.SendAttackComboCnt));
				Assert.Equal(3, missions.remainMissionCount);

				player2.Lose();
				Member.Until(() => Member.Showing(PopupSceneType.BattleMissionComplete));
				Assert.Equal(0, missions.remainMissionCount);
				Assert.Equal(eRewardType.Coin, missions.reward.type);
				Assert.Equal(500, missions.reward.missionReward);
				Assert.Equal(money + 100 + 500, SaveData.myInfo.nNetworkMoney);
			}
		}
	}

	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<TextMesh>().text;
	}

	// The texts of the rank popup's text objects, null for one not shown.
	static string[] Texts(params string[] names)
	{
		return Array.ConvertAll(names, n => GameObject.Find(Rank + "/" + n) == null ? null : Text(Rank + "/" + n));
	}

	static void OpenInfo()
	{
		Member.Until(() => GameObject.Find("Scene/MainMenu(Clone)/Info") != null);
		Member.TapUntil("Scene/MainMenu(Clone)/Info", () => GameObject.Find(Info + "/Rank") != null);
	}

	static void OpenRank()
	{
		OpenInfo();
		Member.TapUntil(Info + "/Rank", () => Member.Showing(PopupSceneType.Rank) && !Member.Loading);
	}
}

// The stand-in game server with the redirect that points at it, and a hub of its own.
sealed class Servers : IDisposable
{
	public readonly GameServer game = GameServer.Start(0, 0);
	readonly string hub = Path.Combine(Path.GetTempPath(), "hub-" + Guid.NewGuid().ToString("N"));

	public Servers()
	{
		Environment.SetEnvironmentVariable("HUB_STANDIN_DIR", hub);
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + game.HttpPort);
	}

	public void Dispose()
	{
		game.Dispose();
		if (Directory.Exists(hub))
			Directory.Delete(hub, true);
	}
}

// A device whose hub member has signed in at the title (ID and password on the keyboard; a guest
// when no user is given) and reached the main menu, the day's reward taken.
sealed class Member : IDisposable
{
	readonly Device device;

	public Member(string user, string password)
	{
		device = new Device();
		// The game's static state outlives the boot of an earlier test in this process: the scene
		// it left is the one this boot starts on.
		SceneManager.SetScene(SceneType.Title);
		Device.Frames(2);
		// A fresh device: no records yet, and the tutorial of its first play done.
		SaveData.myInfo.singleGame.ClearLocalData();
		Document.myTutorial.gameTutorialComplete = true;
		if (user == null)
		{
			Device.Tap("Scene/Title(Clone)/Guest");
			Until(() => Showing(PopupSceneType.TitlePopup));
			Device.Tap("PopupScene/TitlePopup(Clone)/AniRoot/Button3");
		}
		else
		{
			Device.Tap("Scene/Title(Clone)/Game");
			TouchScreenKeyboard.Current.Submit(user);
			Device.Frames(1);
			TouchScreenKeyboard.Current.Submit(password);
		}
		Until(() => SceneManager.currentSC == SceneType.MainMenu);
		if (Document.recvDailyReward > 0)
		{
			Until(() => Showing(PopupSceneType.DailyReward));
			Device.Tap("PopupScene/DailyReward(Clone)/Okay");
			Until(() => !PopupSceneManager.bPopupSceneOn);
		}
	}

	public void Dispose()
	{
		CNetworkController.Disconnect();
		device.Dispose();
	}

	public static bool Showing(PopupSceneType popup)
	{
		return PopupSceneManager.bPopupSceneOn && PopupSceneManager.currentPSC == popup;
	}

	public static bool Loading
	{
		get { return (GameObject.Find("UI/Loading").GetComponent("Loading") as Loading).bAni; }
	}

	// Runs frames, letting the server's answers come in, until the condition holds (a second or so).
	public static void Until(Func<bool> condition)
	{
		for (int i = 0; i < 500 && !condition(); i++)
		{
			Thread.Sleep(2);
			Device.Frames(1);
		}
		Assert.True(condition(), "stuck at " + SceneManager.currentSC + ", popup scene " + (PopupSceneManager.bPopupSceneOn ? PopupSceneManager.currentPSC.ToString() : "none")
			+ ", popup " + (CPopupController.popupOn ? CPopupController.GetCurrentPopup().index.ToString() : "none"));
	}

	// Taps the object until the condition holds, as a player taps again on a screen that is not
	// taking taps yet (one that has just opened, or is still busy with the server).
	public static void TapUntil(string path, Func<bool> condition)
	{
		for (int i = 0; i < 10 && !condition(); i++)
		{
			Device.Tap(path);
			for (int j = 0; j < 30 && !condition(); j++)
			{
				Thread.Sleep(2);
				Device.Frames(1);
			}
		}
		Until(condition);
	}

	// Until the game scene's board is up and play has begun (the state of an earlier game in this
	// process lasts until the board starts a new one).
	static void UntilPlay()
	{
		Until(() => GameObject.Find("Scene/GameArrange3(Clone)") != null && CGame.gameState == CGame.GameState.Play);
	}

	// The device's back key (the screens keep their back buttons hidden).
	public static void Back()
	{
		Input.PressKey(KeyCode.Escape);
		Device.Frames(2);
	}

	// From the main menu through the wait room's Play into a single game.
	public static void StartSingleGame()
	{
		TapUntil("Scene/MainMenu(Clone)/Single Play", () => GameObject.Find("Scene/GameSingleWaitRoom(Clone)/Play") != null);
		Device.Tap("Scene/GameSingleWaitRoom(Clone)/Play");
		UntilPlay();
	}

	// The character's lines fill the board; once the server has the game, a tap goes on to the
	// result.
	public static void EndSingleGame()
	{
		for (int i = 0; i < 20 && CGame.gameState == CGame.GameState.Play; i++)
			Device.Tap("Character/MyCharacter/GameObject/Character/Collider");
		Until(() => CGame.gameState == CGame.GameState.GameOver);
		Device.Tap("Scene/GameArrange3(Clone)/Lines/Line0");
		Until(() => SceneManager.currentSC == SceneType.GameSingleResult);
	}

	// From the main menu through the channel select (channel 1), the wait room's quick match and
	// the ready room into a network game with the opponent, who waits ready in the same channel;
	// inWaitRoom runs in the wait room before the match, inReadyRoom in the ready room before Start.
	public static void StartNetworkGame(Opponent opponent, Action inWaitRoom = null, Action inReadyRoom = null)
	{
		TapUntil("Scene/MainMenu(Clone)/Network Play", () => Showing(PopupSceneType.ChannelSelect));
		Device.Tap("PopupScene/ChannelSelect(Clone)/channel1");
		Until(() => SceneManager.currentSC == SceneType.GameNetWaitRoom);
		Device.Frames(30);
		while (Showing(PopupSceneType.Tutorial))
		{
			Device.Tap("PopupScene/Tutorial(Clone)/AniRoot/Button");
			Device.Frames(20);
		}
		if (inWaitRoom != null)
			inWaitRoom();
		opponent.Join(SaveData.myInfo.netGame.byChannel);
		Device.Tap("Scene/GameNetWaitRoom(Clone)/Quick Match");
		Until(() => SceneManager.currentSC == SceneType.GameNetReadyRoom);
		Device.Frames(60);
		if (inReadyRoom != null)
			inReadyRoom();
		Device.Tap("Scene/GameNetReadyRoom(Clone)/Start");
		UntilPlay();
	}

	// A single game to its end, then the result's tap back to the wait room and the back key to
	// the main menu.
	public static void PlaySingleToGameOver()
	{
		StartSingleGame();
		EndSingleGame();
		Device.Frames(150);
		Device.Tap("Scene/GameSingleResultRoom(Clone)");
		Until(() => SceneManager.currentSC == SceneType.GameSingleWaitRoom);
		Back();
		Until(() => SceneManager.currentSC == SceneType.MainMenu);
	}
}

// A second player on the game server, as a bare connection: signs in with a hub uid, joins a room
// of a channel, is ready, and loses when told (its board full).
sealed class Opponent : IDisposable
{
	readonly TcpClient client = new TcpClient();
	readonly NetworkStream stream;

	public Opponent(GameServer server, long uid)
	{
		client.Connect(IPAddress.Loopback, server.TcpPort);
		stream = client.GetStream();
		new Thread(() => { try { stream.CopyTo(Stream.Null); } catch (IOException) { } catch (ObjectDisposedException) { } }) { IsBackground = true }.Start();
		// CONNECT_GLOBAL with no app id: the hub uid at byte 166.
		byte[] login = new byte[222];
		for (int i = 0; i < 8; i++)
			login[166 + i] = (byte)(uid >> (56 - 8 * i));
		Send(PacketMessageType.COMM_CONNECT_GLOBAL, login);
	}

	public void Join(byte channel)
	{
		Send(PacketMessageType.COMM_UPDATE_CHANNEL, new byte[] { channel });
		Send(PacketMessageType.COMM_ROOM_JOIN, new byte[0]);
		Send(PacketMessageType.COMM_ROOM_READY, new byte[0]);
	}

	// A game data packet with the game-over flag: no score, level 1.
	public void Lose()
	{
		Send(PacketMessageType.COMM_ROOM_GAME_DATA, new byte[] { 0, 0, 0, 0, 0, 0, 0, 1, 1 });
	}

	void Send(PacketMessageType type, byte[] body)
	{
		byte[] frame = new byte[5 + body.Length];
		frame[0] = (byte)type;
		frame[1] = (byte)(body.Length >> 24);
		frame[2] = (byte)(body.Length >> 16);
		frame[3] = (byte)(body.Length >> 8);
		frame[4] = (byte)body.Length;
		body.CopyTo(frame, 5);
		stream.Write(frame, 0, frame.Length);
		Thread.Sleep(20);
	}

	public void Dispose()
	{
		client.Close();
	}
}
