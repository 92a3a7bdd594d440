using System;
using System.IO;
using System.Linq;
using RenvoDex;
using UnityEngine;
using Xunit;

// The hub's other requests, made through DRATADEXHub in the program as the Host starts it: the
// player's info, the friend list the wait rooms fetch, profiles, properties and game data. Each
// answer comes back to the object that asked, as the plug-in sends it.
public class HubJobsTests
{
	// A member's own info; the friend list that GalrarexHub asks for on "Scene", where Galrarex
	// fills Document.hubFriendList and the wait room opens its add-friend popup. A count of 0 is
	// refused, and a guest has no friend list.
	[Fact]
	public void PlayerInfoAndTheFriendListReachTheGame()
	{
		using (HubDevice hub = new HubDevice())
		{
			hub.Login("player1", "pass1");
			JSONObject info = hub.Ask(o => DRATADEXHub.plugin.GetPlayerInfo(o, "OnAnswer"));
			Assert.Equal(new[] { "1000001", "player1", "player1@hub.standin", "KR", "1" }, Fields(info, DRATADEXHub.RET_USER_INFO_UID,
				DRATADEXHub.RET_USER_INFO_USER_NAME, DRATADEXHub.RET_USER_INFO_EMAIL, DRATADEXHub.RET_USER_INFO_COUNTRY_CODE, DRATADEXHub.RET_USER_INFO_FRIEND_COUNT));

			SceneManager.SetScene(SceneType.GameSingleWaitRoom);
			Device.Frames(3);
			Document.hubFriendList.Init();
			GalrarexHub.GetCreateUserList(1);
			Device.Frames(2);
			Assert.Equal(new[] { "player2" }, Document.hubFriendList.list.Cast<CHubFriend>().Select(f => f.name));
			Assert.True(Member.Showing(PopupSceneType.AddFriend));

			JSONObject none = hub.Ask(o => DRATADEXHub.plugin.GetFriendList(o, "OnAnswer", 0, 0));
			Assert.Equal(new[] { DRATADEXHub.RET_RESULT_FAILED, "HUB_ERR_MSG_ID_ZERO_COUNT" }, Fields(none, DRATADEXHub.RET_RESULT, DRATADEXHub.RET_MESSAGE_ID));
			hub.Ask(o => DRATADEXHub.plugin.GuestLogin(o, "OnAnswer"));
			JSONObject guest = hub.Ask(o => DRATADEXHub.plugin.GetFriendList(o, "OnAnswer", 60, 0));
			Assert.Equal(new[] { DRATADEXHub.RET_RESULT_FAILED, "HUB_ERR_MSG_ID_NOT_FOR_GUEST" }, Fields(guest, DRATADEXHub.RET_RESULT, DRATADEXHub.RET_MESSAGE_ID));
		}
	}

	// Profiles of the uids asked for (an unknown one left out) and the properties the game reads:
	// the session's JSON agrees with the single properties and with GalrarexHub's readings; the
	// find-password page opens; an unknown key gives null.
	[Fact]
	public void ProfilesAndPropertiesDescribeTheSession()
	{
		using (HubDevice hub = new HubDevice())
		{
			hub.Login("player1", "pass1");
			JSONObject answer = hub.Ask(o => DRATADEXHub.plugin.GetUserBasicProfiles(o, "OnAnswer", new long[] { 1000002, 42 }));
			JSONObject profile = Assert.Single(answer.GetField(DRATADEXHub.RET_PROFILES).list);
			Assert.Equal(new[] { "1000002", "player2", "US", "F" }, Fields(profile, DRATADEXHub.RET_USER_INFO_UID, DRATADEXHub.RET_USER_INFO_USER_NAME,
				DRATADEXHub.RET_USER_INFO_COUNTRY_CODE, DRATADEXHub.RET_USER_INFO_GENDER));

			JSONObject session = new JSONObject(DRATADEXHub.plugin.GetProperty(DRATADEXHub.PROPERTY_SESSION_INFO_JSON));
			Assert.Equal(DRATADEXHub.plugin.GetProperty(DRATADEXHub.PROPERTY_UDID), session.GetField(DRATADEXHub.SESSION_INFO_DID).str);
			Assert.Equal(DRATADEXHub.plugin.GetProperty(DRATADEXHub.PROPERTY_SESSION_KEY), session.GetField(DRATADEXHub.SESSION_INFO_SESSIONKEY).str);
			Assert.Equal(GalrarexHub.GetStringSessionKey(), session.GetField(DRATADEXHub.SESSION_INFO_SESSIONKEY).str);
			Assert.Equal(GalrarexHub.GetUniqueDeviceId().ToString(), session.GetField(DRATADEXHub.SESSION_INFO_DID).str);
			Assert.Equal(1000001L, GalrarexHub.GetUniqueUserId());
			Assert.Equal("YOUR_GAME_INDEX", DRATADEXHub.plugin.GetProperty(DRATADEXHub.PROPERTY_APPID));
			Assert.Null(DRATADEXHub.plugin.GetProperty("property_shoe_size"));

			TextWriter console = Console.Out;
			StringWriter printed = new StringWriter();
			Console.SetOut(printed);
			try
			{
				GalrarexHub.GetProperty(HubPropertyType.HubPropertyType_ForgotURL);
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.Equal("OpenURL " + DRATADEXHub.plugin.GetProperty(DRATADEXHub.PROPERTY_FIND_PASSWORD_URL), printed.ToString().Trim());
		}
	}

	// The game's data kept on the hub: nothing at first (a download is refused), an upload, then
	// a second one without overwrite refused; the download gives the bytes back and completes
	// once.
	[Fact]
	public void GameDataIsCheckedUploadedDownloadedAndCompleted()
	{
		using (HubDevice hub = new HubDevice())
		{
			hub.Login("player2", "pass2");
			Assert.Equal(DRATADEXHub.RET_GAMEDATA_CHECK_NO_EXIST, hub.Ask(o => DRATADEXHub.plugin.GameDataCheck(o, "OnAnswer")).GetField(DRATADEXHub.RET_GAMEDATA_CHECK).str);
			Assert.Equal("HUB_ERR_MSG_ID_NO_DATA", hub.Ask(o => DRATADEXHub.plugin.GameDataDownload(o, "OnAnswer")).GetField(DRATADEXHub.RET_MESSAGE_ID).str);

			byte[] data = { 1, 2, 3, 250 };
			Assert.Equal(DRATADEXHub.RET_RESULT_SUCCESS, Result(hub.Ask(o => DRATADEXHub.plugin.GameDataUpload(o, "OnAnswer", false, data))));
			Assert.Equal(DRATADEXHub.RET_GAMEDATA_CHECK_EXIST, hub.Ask(o => DRATADEXHub.plugin.GameDataCheck(o, "OnAnswer")).GetField(DRATADEXHub.RET_GAMEDATA_CHECK).str);
			Assert.Equal(DRATADEXHub.RET_RESULT_FAILED, Result(hub.Ask(o => DRATADEXHub.plugin.GameDataUpload(o, "OnAnswer", false, new byte[] { 9 }))));

			Assert.Equal(DRATADEXHub.RET_RESULT_SUCCESS, Result(hub.Ask(o => DRATADEXHub.plugin.GameDataDownload(o, "OnAnswer"))));
			Assert.Equal(data, DRATADEXHub.plugin.GameDataGetDownloadedData());
			Assert.Equal(DRATADEXHub.RET_RESULT_SUCCESS, Result(hub.Ask(o => DRATADEXHub.plugin.GameDataDownloadComplete(o, "OnAnswer"))));
			Assert.Equal(DRATADEXHub.RET_RESULT_FAILED, Result(hub.Ask(o => DRATADEXHub.plugin.GameDataDownloadComplete(o, "OnAnswer"))));
		}
	}

	static string Result(JSONObject answer)
	{
		return answer.GetField(DRATADEXHub.RET_RESULT).str;
	}

	static string[] Fields(JSONObject json, params string[] keys)
	{
		return Array.ConvertAll(keys, k => json.GetField(k).str);
	}
}

// The program as the Host starts it, with a hub of its own and an object that takes the plug-in's
// answers.
sealed class HubDevice : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "hubjobs-" + Guid.NewGuid().ToString("N"));
	readonly Device device;
	readonly HubResults probe;

	public HubDevice()
	{
		Environment.SetEnvironmentVariable("HUB_STANDIN_DIR", folder);
		device = new Device();
		probe = new GameObject("HubProbe").AddComponent(typeof(HubResults)) as HubResults;
	}

	public void Dispose()
	{
		device.Dispose();
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
	}

	// The one answer to a request from the probe.
	public JSONObject Ask(Action<GameObject> request)
	{
		probe.answers.Clear();
		request(probe.gameObject);
		Device.Frames(1);
		return Assert.Single(probe.answers);
	}

	public void Login(string user, string password)
	{
		Assert.Equal(DRATADEXHub.RET_RESULT_SUCCESS, Ask(o => DRATADEXHub.plugin.Login(o, "OnAnswer", user, password)).GetField(DRATADEXHub.RET_RESULT).str);
	}
}
