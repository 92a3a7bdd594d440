using UnityEngine;
using Xunit;

// The title as the program starts it (Host.Program.Boot, then frames), against the stand-in
// game server and hub.
public class TitleTests
{
	const string Guest = "tap Scene/Title(Clone)/Guest", Ok = "tap PopupScene/TitlePopup(Clone)/AniRoot/Button3";

	// A new player's guest login: the first-play tutorial, then MainMenu with the user the server
	// made for the hub's guest account (its first, named after the account, with the starting coins).
	[Fact]
	public void AGuestLoginReachesMainMenuWithMyInfoFromTheServer()
	{
		if (FreshDevice.Isolate(this))
			return;
		using (FreshDevice device = new FreshDevice())
		{
			device.Play("frames 70", Guest, "frames 20", Ok);
			device.Until(() => SceneManager.currentSC == SceneType.Game);
			string next = "tap PopupScene/Tutorial(Clone)/AniRoot/Button", line = "tap Scene/GameArrange3(Clone)/Lines/Line",
				character = "tap Character/MyCharacter/GameObject/Character/Collider";
			device.Play("frames 120", next, "frames 40", line + 0, "frames 30", line + 2, "frames 30", line + 1, "frames 30", line + 2,
				"frames 40", next, "frames 40", line + 1, "frames 30", line + 0, "frames 30", line + 1, "frames 30", line + 2,
				"frames 40", next, "frames 40", "tap Scene/GameArrange3(Clone)/UI/CoolItem", "frames 40", next,
				"frames 40", character, "frames 30", character, "frames 30", character, "frames 40", next, "frames 40", next);
			device.Until(() => SceneManager.currentSC == SceneType.MainMenu);

			Assert.Equal(1, SaveData.myInfo.netGame.nSEQ);
			Assert.Equal("guest" + Document.currentHubUID, Document.myNickName);
			Assert.Equal(1000, SaveData.myInfo.nNetworkMoney);
			Assert.Empty(UnityEngine.Debug.Exceptions);
		}
	}

	// The server goes down once the redirect has answered: the connection fails, and the popup
	// offers a retry or offline play, which opens the single wait room.
	[Fact]
	public void ARefusedConnectionOffersRetryAndOfflinePlay()
	{
		if (FreshDevice.Isolate(this))
			return;
		using (FreshDevice device = new FreshDevice())
		{
			device.Play("frames 70", Guest, "frames 20", Ok);
			device.Until(() => CNetInfo.serverPort != 0);
			device.Server.Dispose();
			device.Until(() => CPopupController.popupOn);
			Assert.Equal(CPopupInfo.Type.RetryPlayoffline, CPopupController.GetCurrentPopup().type);
			device.Answer(CPopupInfo.Index.FailNetworkConnect, 2);
			device.Until(() => SceneManager.currentSC == SceneType.GameSingleWaitRoom);
			Assert.True(Document.bOfflinePlay);
			Assert.Empty(UnityEngine.Debug.Exceptions);
		}
	}
}
