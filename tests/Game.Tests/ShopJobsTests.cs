using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Threading;
using UnityEngine;
using Xunit;

// A device running the game as Host starts it, with the stand-in game server and hub. Each test
// runs in an AssemblyLoadContext of its own, so the game's, the engine's and the plug-ins' statics
// start afresh as in a new process; frames run as fast as they can, with a millisecond between
// them for the network's answers.
sealed class FreshDevice : IDisposable
{
	static readonly string[] Fresh = { "Game", "UnityEngine", "Plugins", "Host", "GameServer", "Game.Tests" };

	sealed class Context : AssemblyLoadContext
	{
		protected override Assembly Load(AssemblyName name)
		{
			return Fresh.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
		}
	}

	// False inside the fresh context: the test goes on. Outside it runs the test there and is true.
	public static bool Isolate(object test, [CallerMemberName] string method = null)
	{
		if (AssemblyLoadContext.GetLoadContext(test.GetType().Assembly) != AssemblyLoadContext.Default)
			return false;
		Assembly tests = new Context().LoadFromAssemblyPath(test.GetType().Assembly.Location);
		object copy = Activator.CreateInstance(tests.GetType(test.GetType().FullName));
		try
		{
			copy.GetType().GetMethod(method).Invoke(copy, null);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		return true;
	}

	readonly string folder = Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N"));
	public readonly GameServer Server = GameServer.Start(0, 0);

	public FreshDevice()
	{
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Server.HttpPort);
		Environment.SetEnvironmentVariable("HUB_STANDIN_DIR", Path.Combine(folder, "hub"));
		Host.Program.Out = TextWriter.Null;
		Host.Program.Boot(Path.Combine(folder, "device"));
	}

	public void Dispose()
	{
		EngineLoop.Quit();
		Server.Dispose();
		Directory.Delete(folder, true);
	}

	// Script lines as Host plays them, but frames go as fast as they can.
	public void Play(params string[] lines)
	{
		foreach (string line in lines)
		{
			if (line.StartsWith("frames "))
				Frames(int.Parse(line.Substring(7)));
			else
				Host.Program.Run(line);
		}
	}

	// The open popup scene, Max when none.
	public static PopupSceneType PopupScene
	{
		get { return PopupSceneManager.bPopupSceneOn ? PopupSceneManager.currentPSC : PopupSceneType.Max; }
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			EngineLoop.Step(Host.Program.FrameTime);
			Thread.Sleep(1);
		}
	}

	// The modal popup that shows (or is about to), answered with its first button (OK, Yes) or its
	// second (No, Later); it takes taps once it is open.
	public void Answer(CPopupInfo.Index popup, int button = 1)
	{
		Until(() => CPopupController.popupOn);
		CPopup shown = CPopupController.GetCurrentPopup();
		Assert.Equal(popup, shown.index);
		for (int i = 0; i < 100 && CPopupController.popupOn && CPopupController.GetCurrentPopup() == shown; i++)
			Play("tap Popup/Button" + button);
		Frames(1);
	}

	// Frames until the condition holds (by default at most ten seconds of game time).
	public void Until(Func<bool> condition, int frames = 300)
	{
		for (int i = 0; i < frames && !condition(); i++)
			Frames(1);
		Assert.True(condition());
	}

	// A hub member logs in on the title; the first play is the game tutorial, then MainMenu.
	public void LogIn(string user, string password)
	{
		Play("frames 70", "tap Scene/Title(Clone)/Game", "type " + user, "type " + password);
		Until(() => SceneManager.currentSC == SceneType.Game);
		string next = "tap PopupScene/Tutorial(Clone)/AniRoot/Button", line = "tap Scene/GameArrange3(Clone)/Lines/Line",
			character = "tap Character/MyCharacter/GameObject/Character/Collider";
		Play("frames 120", next, "frames 40", line + 0, "frames 30", line + 2, "frames 30", line + 1, "frames 30", line + 2,
			"frames 40", next, "frames 40", line + 1, "frames 30", line + 0, "frames 30", line + 1, "frames 30", line + 2,
			"frames 40", next, "frames 40", "tap Scene/GameArrange3(Clone)/UI/CoolItem", "frames 40", next,
			"frames 40", character, "frames 30", character, "frames 30", character, "frames 40", next, "frames 40", next);
		Until(() => GameObject.Find("Scene/MainMenu(Clone)") != null);
	}

	// LogIn, then the day's reward that MainMenu opens with taken.
	public void LogInAndTakeDailyReward(string user, string password)
	{
		LogIn(user, password);
		Play("tap PopupScene/DailyReward(Clone)/Okay");
		Until(() => !PopupSceneManager.bPopupSceneOn);
	}
}

public class ShopJobsTests
{
	// The coin shop shows the products of INAPP_INFO; a purchase goes unpaid (the store's failure
	// path); free coins open the offer wall, and the coins of an offer taken there come with the
	// reward queue that MainMenu asks for when the shop closes.
	[Fact]
	public void CoinShop()
	{
		if (FreshDevice.Isolate(this))
			return;
		using (FreshDevice device = new FreshDevice())
		{
			device.LogInAndTakeDailyReward("player1", "pass1");
			device.Play("tap Scene/MainMenu(Clone)/CoinShop");
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.CoinShop);
			Assert.Equal(new[] { 8000, 25000, 44000, 95000, 320000, 600000 }, Document.infoCoinShopProduct.Select(p => p.nFinalCoin));

			// A first tap picks a product, a second buys it.
			device.Play("tap PopupScene/CoinShop(Clone)/ListRoot/List2", "tap PopupScene/CoinShop(Clone)/ListRoot/List2");
			device.Answer(CPopupInfo.Index.PaidSystemError);

			C2STapjoyPlugin.TakeOfferForTest = 300;
			device.Play("tap PopupScene/CoinShop(Clone)/FreeCoin", "key Escape");
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.Reward);
			Assert.Equal("300 free coins from the offer wall", Document.myReward.GetReward().msg);
			Assert.Equal(1300, SaveData.myInfo.nNetworkMoney);
			device.Play("tap PopupScene/Reward(Clone)/AniRoot/Button");
			device.Until(() => !PopupSceneManager.bPopupSceneOn);
			Assert.Empty(Document.myReward.list);
			Assert.Empty(UnityEngine.Debug.Exceptions);
		}
	}

	// The costume shop: a theme's costume previewed and bought with coins, a dearer one refused for
	// want of coins, one sold for money left unpaid by the store; the bought costume is worn and
	// the shop saves it on the server, which MY_INFO gives back at the next login. The characters.
	[Fact]
	public void CostumeShop()
	{
		if (FreshDevice.Isolate(this))
			return;
		using (FreshDevice device = new FreshDevice())
		{
			const string shop = "Scene/CostumeItemShop(Clone)", thema = shop + "/CostumeThema";
			device.LogInAndTakeDailyReward("player1", "pass1");
			device.Play("tap Scene/MainMenu(Clone)/Costume");
			device.Until(() => GameObject.Find(shop + "/CostumeMain/Thema 0") != null);
			device.Play("tap " + shop + "/CostumeMain/Thema 0");
			device.Until(() => GameObject.Find(thema + "/Thema0(Clone)") != null);

			// Theme 0: costume 1 (1000 coins), costume 2 (1500).
			device.Play("tap " + thema + "/Thema0(Clone)/costume 0");
			Assert.Contains("1000", GameObject.Find(thema + "/InfoDescription").GetComponent<TextMesh>().text);
			device.Play("tap " + thema + "/Buy");
			device.Answer(CPopupInfo.Index.ConfirmBuyItem);
			Assert.Equal(0, SaveData.myInfo.nNetworkMoney);
			Assert.True(SaveData.myInfo.character.costumeInfo.IsEquippedItem(1));
			device.Play("tap " + thema + "/Thema0(Clone)/costume 1", "tap " + thema + "/Buy");
			device.Answer(CPopupInfo.Index.ConfirmNotEnoughNetMoney, 2);

			// Theme 2's costume 9 is sold for money.
			device.Play("tap " + thema + "/Next", "frames 5", "tap " + thema + "/Next", "frames 5");
			device.Play("tap " + thema + "/Thema2(Clone)/costume 0", "tap " + thema + "/Buy");
			device.Answer(CPopupInfo.Index.PaidSystemError);
			Assert.False(Document.myInvenCostume.IsEnableItem(eCostumeItemType.Costume, 9));

			device.Play("tap " + thema + "/Back");
			device.Until(() => GameObject.Find(shop + "/CostumeMain/Thema 0") != null);
			device.Play("tap " + shop + "/Main/Character");
			device.Until(() => GameObject.Find(shop + "/CharMain/Char 1") != null);
			device.Play("tap " + shop + "/CharMain/Char 1", "tap " + shop + "/CharMain/Buy");
			device.Answer(CPopupInfo.Index.ConfirmNotEnoughNetMoney, 2);
			device.Play("key Escape");
			device.Until(() => GameObject.Find("Scene/MainMenu(Clone)") != null);

			// Back to the title and in again: MY_INFO puts the costume on.
			SaveData.myInfo.character.costumeInfo.PutOffItem(1);
			device.Play("key Escape");
			device.Until(() => GameObject.Find("Scene/Title(Clone)") != null);
			device.Play("frames 5", "tap Scene/Title(Clone)/Game", "type player1", "type pass1");
			device.Until(() => GameObject.Find("Scene/MainMenu(Clone)") != null);
			Assert.True(SaveData.myInfo.character.costumeInfo.IsEquippedItem(1));
			Assert.Empty(UnityEngine.Debug.Exceptions);
		}
	}

	// The slot item shop, network (three slots) and single (one): items bought, one refused for want
	// of coins, the slots equipped and saved on the server; in a single game the slot's gauge fills
	// with play time and the item fires.
	[Fact]
	public void SlotItemShop()
	{
		if (FreshDevice.Isolate(this))
			return;
		using (FreshDevice device = new FreshDevice())
		{
			const string shop = "PopupScene/GameItemShop(Clone)/";
			device.LogInAndTakeDailyReward("player1", "pass1");
			device.Play("tap Scene/MainMenu(Clone)/Network Play");
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.ChannelSelect);
			device.Play("tap PopupScene/ChannelSelect(Clone)/channel1");
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.Tutorial);
			// The network tutorial has two pages.
			device.Play("tap PopupScene/Tutorial(Clone)/AniRoot/Button");
			device.Frames(30);
			device.Play("tap PopupScene/Tutorial(Clone)/AniRoot/Button");
			device.Until(() => !PopupSceneManager.bPopupSceneOn);
			device.Play("tap Scene/GameNetWaitRoom(Clone)/SlotItem/Slot item BG");
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.Tutorial);
			device.Play("tap PopupScene/Tutorial(Clone)/AniRoot/Button");
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.GameItemShop);

			// The list starts at item 128: 129 and 130 cost 200, 131 costs 300 and 133 costs 500.
			foreach (int item in new[] { 1, 2, 3 })
			{
				device.Play("tap " + shop + "slot item " + item, "tap " + shop + "Buy");
				device.Until(() => Document.myInvenSlotItem.list[128 + item].remainCount == 5);
				device.Play("frames 10", "tap " + shop + "slot item " + item);
			}
			Assert.Equal(300, SaveData.myInfo.nNetworkMoney);
			device.Play("tap " + shop + "slot item 5", "tap " + shop + "Buy");
			device.Answer(CPopupInfo.Index.ConfirmNotEnoughNetMoney, 2);
			device.Play("tap " + shop + "Back");
			device.Until(() => !PopupSceneManager.bPopupSceneOn);
			Assert.Equal(new[] { 129, 130, 131 }, Document.myGameSlotItem.list.Skip(1).Select(i => i.id));

			device.Play("key Escape");
			device.Until(() => GameObject.Find("Scene/MainMenu(Clone)") != null);
			device.Play("tap Scene/MainMenu(Clone)/Single Play");
			device.Until(() => GameObject.Find("Scene/GameSingleWaitRoom(Clone)") != null);
			device.Play("tap Scene/GameSingleWaitRoom(Clone)/SlotItem/Slot item BG");
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.GameItemShop);
			device.Play("tap " + shop + "slot item 2", "tap " + shop + "Buy");
			device.Until(() => Document.myInvenSlotItem.list[2].remainCount == 5);
			device.Play("frames 10", "tap " + shop + "slot item 0", "tap " + shop + "Back");
			device.Until(() => !PopupSceneManager.bPopupSceneOn);
			Assert.Equal(0, Document.myGameSlotItem.list[0].id);

			device.Play("tap Scene/GameSingleWaitRoom(Clone)/Play");
			device.Until(() => CGame.gameState == CGame.GameState.Play);
			device.Until(() => Document.myGameSlotItem.list[0]._status == eSlotItemStatus.Usable, 600);
			Assert.Equal(CGame.GameState.Play, CGame.gameState);
			Assert.Equal(eSlotItemStatus.Usable, Document.myGameSlotItem.list[0]._status);
			device.Play("tap Scene/GameArrange3(Clone)/UI/CoolItem");
			Assert.InRange(Document.myGameSlotItem.list[0]._currentGauge, 0, 1000);
			Assert.Empty(UnityEngine.Debug.Exceptions);
		}
	}

	// A network slot item bought and equipped in the wait room's shop; the ready room's shop stays
	// open past the request timeout with no network error. In a battle the item's gauge fills as
	// blocks pop, and a tap on the full slot fires it and starts the gauge again.
	[Fact]
	public void NetworkSlotItemFillsAndFiresInABattle()
	{
		const string shop = "PopupScene/GameItemShop(Clone)/";
		using (Servers servers = new Servers())
		using (new Member("player1", "pass1"))
		using (Opponent player2 = new Opponent(servers.game, 1000002))
		{
			Member.StartNetworkGame(player2, () =>
			{
				Member.TapUntil("Scene/GameNetWaitRoom(Clone)/SlotItem/Slot item BG", () => Member.Showing(PopupSceneType.Tutorial));
				Member.TapUntil("PopupScene/Tutorial(Clone)/AniRoot/Button", () => Member.Showing(PopupSceneType.GameItemShop));
				Device.Tap(shop + "slot item 1");
				Device.Tap(shop + "Buy");
				Member.Until(() => Document.myInvenSlotItem.list[129].remainCount == 5);
				Device.Frames(10);
				Device.Tap(shop + "slot item 1");
				Member.TapUntil(shop + "Back", () => !PopupSceneManager.bPopupSceneOn);
			}, () =>
			{
				Member.TapUntil("Scene/GameNetReadyRoom(Clone)/SlotItem/Slot item BG", () => Member.Showing(PopupSceneType.GameItemShop));
				Device.Frames((int)(CNetwork.fLimitTime / Host.Program.FrameTime) + 30);
				Assert.False(CPopupController.popupOn);
				Member.TapUntil(shop + "Back", () => !PopupSceneManager.bPopupSceneOn);
			});
			CSlotItemInfo slot = Document.myGameSlotItem.list[CGameSlotItemList._NetStartIndex];
			Assert.Equal(129, slot.id);
			for (int i = 0; i < 100 && slot._status != eSlotItemStatus.Usable; i++)
			{
				CGame.ComputeScore(3, 0, Vector3.zero);
				Device.Frames(1);
			}
			Assert.Equal(eSlotItemStatus.Usable, slot._status);
			Device.Tap("Scene/GameArrange3(Clone)/UI/SlotItem1");
			Assert.Equal(eSlotItemStatus.Unusable, slot._status);
			Assert.Equal(0, slot._currentGauge);
			Assert.Equal(4, slot.remainCount);
			Assert.Empty(UnityEngine.Debug.Exceptions);
		}
	}

	// A connect that gives a daily reward day opens the daily reward on MainMenu; OK sends
	// DAILY_REWARD and the server hands out the day's item, after which the next login gives no
	// day. The server's notice is marked new and shown from the notice button.
	[Fact]
	public void DailyRewardAndNotice()
	{
		if (FreshDevice.Isolate(this))
			return;
		using (FreshDevice device = new FreshDevice())
		{
			device.Server.AddNotice("Maintenance", "The server stops at noon.");
			device.LogIn("player1", "pass1");
			Assert.Equal(1, Document.recvDailyReward);
			Assert.True(Document.notice.bNew);
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.DailyReward);
			device.Play("tap PopupScene/DailyReward(Clone)/Okay");
			device.Until(() => !PopupSceneManager.bPopupSceneOn);
			Assert.Equal(0, Document.recvDailyReward);

			device.Play("tap Scene/MainMenu(Clone)/Notice");
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.Notice);
			Assert.Equal("The server stops at noon.", GameObject.Find("PopupScene/Notice(Clone)/AniRoot/Text").GetComponent<TextMesh>().text.Trim());
			device.Play("key Escape");
			device.Until(() => !PopupSceneManager.bPopupSceneOn);

			// At the next login the same day the day's item is in the inventory and no day is given.
			device.Play("key Escape");
			device.Until(() => GameObject.Find("Scene/Title(Clone)") != null);
			device.Play("frames 5", "tap Scene/Title(Clone)/Game", "type player1", "type pass1");
			device.Until(() => GameObject.Find("Scene/MainMenu(Clone)") != null);
			Assert.Equal(0, Document.recvDailyReward);
			Assert.Equal(1, Document.myInvenSlotItem.list[1].remainCount);
			device.Frames(5);
			Assert.False(PopupSceneManager.bPopupSceneOn);
			Assert.Empty(UnityEngine.Debug.Exceptions);
		}
	}

	// Ads: only the iPhone free build opens the Ad popup (before a game, GameSingleWaitRoom's
	// State.PopupAd), so the test opens it over MainMenu as that state does. A click on the ad (the
	// ad SDK's RecvAdClick to Scene) sends ADVERTISEMENT_CLICK; the server's slot item reward shows
	// in the reward ad. The tenth click of the day reaches the limit: later ads send no click, and
	// the next login keeps the limit.
	[Fact]
	public void AdClickRewardAndDailyLimit()
	{
		if (FreshDevice.Isolate(this))
			return;
		using (FreshDevice device = new FreshDevice())
		{
			device.LogInAndTakeDailyReward("player1", "pass1");
			for (int click = 1; click <= 10; click++)
			{
				PopupSceneManager.OnPopupScene(PopupSceneType.Ad);
				device.Frames(2);
				Assert.NotNull(GameObject.Find("PopupScene/Ad(Clone)/Discription"));
				AndroidJavaStandIn.UnitySendMessage("Scene", "RecvAdClick", "");
				device.Until(() => FreshDevice.PopupScene == PopupSceneType.RewardAd);
				Assert.Equal(click, Document.myRewardAd.itemDailyCount);
				device.Play("frames 20", "tap PopupScene/RewardAd(Clone)/AniRoot/Button");
				device.Until(() => !PopupSceneManager.bPopupSceneOn);
			}
			Assert.Equal(1, Document.byAdDisplayDayPermission);

			PopupSceneManager.OnPopupScene(PopupSceneType.Ad);
			device.Frames(2);
			Assert.Null(GameObject.Find("PopupScene/Ad(Clone)/Discription"));
			AndroidJavaStandIn.UnitySendMessage("Scene", "RecvAdClick", "");
			device.Frames(10);
			Assert.Equal(PopupSceneType.Ad, FreshDevice.PopupScene);
			device.Play("tap PopupScene/Ad(Clone)/Skip");
			device.Until(() => !PopupSceneManager.bPopupSceneOn);

			device.Play("key Escape");
			device.Until(() => GameObject.Find("Scene/Title(Clone)") != null);
			device.Play("frames 5", "tap Scene/Title(Clone)/Game", "type player1", "type pass1");
			device.Until(() => GameObject.Find("Scene/MainMenu(Clone)") != null);
			Assert.Equal(1, Document.byAdDisplay);
			Assert.Empty(UnityEngine.Debug.Exceptions);
		}
	}
}
