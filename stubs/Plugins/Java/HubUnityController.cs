// Stand-in for the sign-in hub's Java HubUnityController (MainActivity.mHubUnityController), which
// RenvoDexAndroid calls by method name. The hub's accounts live in accounts.json under the folder named
// by HUB_STANDIN_DIR (a temp folder by default), so clients sharing the folder see each other; a fresh
// folder starts with two members (player1/pass1, player2/pass2). The device's own state (device id,
// last login, session kept for auto-login, guest account) lives in hub-device.json in
// Application.persistentDataPath. Every request is answered by UnitySendMessage to the named object
// and callback with the JSON keys of RenvoDex.DRATADEXHub. Nothing is shown: a dashboard goes on as
// its user would (see DashBoardOpen and DashBoardOpenForJoin).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public class HubUnityController
{
	// Read by RenvoDexAndroid right after GetProperty and after a download.
	public string property;
	public byte[] GameDataDownloaded;

	static readonly JsonSerializerOptions JSON_OPTIONS = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

	string m_gameIndex;
	string m_gameDataId;
	string m_eventObject = string.Empty;
	string m_eventCallback = string.Empty;
	HubDevice m_device;
	// The signed-in account, 0 when none.
	long m_uid;
	string m_sessionKey = string.Empty;

	public void Initialize(string gameIndex, string gameDataId, bool useTestServer)
	{
		m_gameIndex = gameIndex;
		m_gameDataId = gameDataId;
		string path = DevicePath();
		if (File.Exists(path))
		{
			m_device = JsonSerializer.Deserialize<HubDevice>(File.ReadAllText(path), JSON_OPTIONS);
		}
		else
		{
			m_device = new HubDevice();
			m_device.did = System.Random.Shared.NextInt64(1, long.MaxValue);
			SaveDevice();
		}
	}

	public void Login(string obj, string callback, string userName, string password)
	{
		HubAccount a = LoadAccounts().Find(x => !x.guest && (x.username == userName || x.email == userName));
		if (a == null || a.password != password)
		{
			Fail(obj, callback, "HUB_ERR_MSG_ID_NO_LOGIN_USER", REASON_INVALID_INPUT_PARAM, "Wrong user name or password");
			return;
		}
		SignIn(a);
		Answer(obj, callback, SignedIn("LOGIN", a));
	}

	public void AutoLogin(string obj, string callback)
	{
		HubAccount a = LoadAccounts().Find(x => x.uid == m_device.sessionUid);
		if (a == null)
		{
			Fail(obj, callback, "HUB_ERR_MSG_ID_NO_SESSION_DATA", REASON_INTERNAL_STATE_ERROR, "No session kept on this device");
			return;
		}
		SignIn(a);
		Answer(obj, callback, SignedIn("AUTO_LOGIN", a));
	}

	public void GuestLogin(string obj, string callback)
	{
		HubAccount a = GuestAccount();
		SignIn(a);
		Answer(obj, callback, SignedIn("GUEST_LOGIN", a));
	}

	public void Logout(string obj, string callback)
	{
		if (m_uid == 0)
		{
			Fail(obj, callback, "HUB_ERR_MSG_ID_NO_LOGIN_USER", REASON_INVALID_OPERATION, "Nobody is signed in");
			return;
		}
		m_uid = 0;
		m_sessionKey = string.Empty;
		m_device.sessionUid = 0;
		SaveDevice();
		Answer(obj, callback, Success("LOGOUT"));
	}

	public void VerifyUserPassword(string obj, string callback, string password)
	{
		HubAccount a = Member(obj, callback, LoadAccounts());
		if (a == null)
			return;
		if (a.password != password)
		{
			Fail(obj, callback, "HUB_ERR_MSG_ID_UNDEFINED", REASON_INVALID_INPUT_PARAM, "Wrong password");
			return;
		}
		Answer(obj, callback, Success("VERIFY_PASSWORD"));
	}

	public void GetLastLoginInformation(string obj, string callback)
	{
		HubAccount a = LoadAccounts().Find(x => x.uid == m_device.lastUid);
		if (a == null)
		{
			Fail(obj, callback, "HUB_ERR_MSG_ID_NO_DATA", REASON_INVALID_OPERATION, "No login on this device yet");
			return;
		}
		JsonObject json = Success("LAST_LOGIN_INFORMATION");
		json["email"] = a.email;
		json["username"] = a.username;
		Answer(obj, callback, json);
	}

	/// <summary>
	/// The login dialog: with nobody signed in, its user signs in the member who last signed in on
	/// this device, or joins when there is none; the outcome goes to the event callback.
	/// </summary>
	public void DashBoardOpen()
	{
		if (m_uid != 0)
			return;
		HubAccount a = LoadAccounts().Find(x => x.uid == m_device.lastUid);
		if (a == null)
		{
			DashBoardOpenForJoin();
			return;
		}
		SignIn(a);
		Event("dashboard_login");
	}

	// The other games' page: nothing to pick.
	public void DashBoardOpenForMoreGames()
	{
	}

	/// <summary>
	/// The join dialog: its user joins with a new account, named after its uid with a new password
	/// (both logged), and is signed in.
	/// </summary>
	public void DashBoardOpenForJoin()
	{
		List<HubAccount> accounts = LoadAccounts();
		HubAccount a = NewAccount(accounts);
		Join(accounts, a);
	}

	// As DashBoardOpenForJoin, but a signed-in guest keeps its uid and data as the new member.
	public void DashBoardOpenForJoinAsGuestTrans()
	{
		List<HubAccount> accounts = LoadAccounts();
		HubAccount a = accounts.Find(x => x.uid == m_uid && x.guest);
		if (a == null)
		{
			a = NewAccount(accounts);
		}
		else
		{
			m_device.guestUid = 0;
		}
		Join(accounts, a);
	}

	public void SetEventCBFunction(string obj, string callback)
	{
		m_eventObject = obj;
		m_eventCallback = callback;
	}

	public void GetPlayerInfo(string obj, string callback)
	{
		List<HubAccount> accounts = LoadAccounts();
		HubAccount a = SignedInAccount(obj, callback, accounts);
		if (a == null)
			return;
		JsonObject json = Success("PLAYER_INFO");
		AddProfile(json, a);
		json["email"] = a.email;
		json["friend_count"] = Contacts(accounts, a).Count.ToString();
		Answer(obj, callback, json);
	}

	/// <summary>
	/// Every other member of the hub counts as a contact; the stand-in keeps no friend requests.
	/// </summary>
	public void GetFriendList(string obj, string callback, int count, int offset)
	{
		List<HubAccount> accounts = LoadAccounts();
		HubAccount a = Member(obj, callback, accounts);
		if (a == null)
			return;
		List<HubAccount> contacts = Contacts(accounts, a);
		if (count <= 0)
		{
			Fail(obj, callback, "HUB_ERR_MSG_ID_ZERO_COUNT", REASON_INVALID_INPUT_PARAM, "count must be above 0");
			return;
		}
		if (offset < 0 || offset > contacts.Count)
		{
			Fail(obj, callback, "HUB_ERR_MSG_ID_INVALID_OFFSET", REASON_INVALID_INPUT_PARAM, "offset out of the list");
			return;
		}
		JsonArray friends = new JsonArray();
		for (int i = offset; i < contacts.Count && i < offset + count; i++)
		{
			JsonObject friend = new JsonObject();
			AddProfile(friend, contacts[i]);
			friends.Add(friend);
		}
		JsonObject json = Success("FRIEND_LIST");
		json["friend_array"] = friends;
		Answer(obj, callback, json);
	}

	public void GetUserBasicProfiles(string obj, string callback, long[] uids)
	{
		List<HubAccount> accounts = LoadAccounts();
		if (SignedInAccount(obj, callback, accounts) == null)
			return;
		JsonArray profiles = new JsonArray();
		foreach (long uid in uids)
		{
			HubAccount a = accounts.Find(x => x.uid == uid);
			if (a != null)
			{
				JsonObject profile = new JsonObject();
				AddProfile(profile, a);
				profiles.Add(profile);
			}
		}
		JsonObject json = Success("USER_BASIC_PROFILES");
		json["profiles"] = profiles;
		Answer(obj, callback, json);
	}

	public void GameDataCheck(string obj, string callback)
	{
		HubAccount a = SignedInAccount(obj, callback, LoadAccounts());
		if (a == null)
			return;
		JsonObject json = Success("GAMEDATA_CHECK");
		json["gamedata_check"] = a.gameData.ContainsKey(m_gameDataId) ? "exist" : "not exist";
		Answer(obj, callback, json);
	}

	public void GameDataUpload(string obj, string callback, bool overwrite, byte[] data)
	{
		List<HubAccount> accounts = LoadAccounts();
		HubAccount a = SignedInAccount(obj, callback, accounts);
		if (a == null)
			return;
		if (!overwrite && a.gameData.ContainsKey(m_gameDataId))
		{
			Fail(obj, callback, "HUB_ERR_MSG_ID_UNDEFINED", REASON_INVALID_OPERATION, "Game data exists");
			return;
		}
		a.gameData[m_gameDataId] = data;
		SaveAccounts(accounts);
		Answer(obj, callback, Success("GAMEDATA_UPLOAD"));
	}

	public void GameDataDownload(string obj, string callback)
	{
		HubAccount a = SignedInAccount(obj, callback, LoadAccounts());
		if (a == null)
			return;
		byte[] data;
		if (!a.gameData.TryGetValue(m_gameDataId, out data))
		{
			Fail(obj, callback, "HUB_ERR_MSG_ID_NO_DATA", REASON_INVALID_OPERATION, "No game data");
			return;
		}
		GameDataDownloaded = data;
		JsonObject json = Success("GAMEDATA_DOWNLOAD");
		json["gamedata_data"] = Convert.ToBase64String(data);
		Answer(obj, callback, json);
	}

	public void GameDataDownloadComplete(string obj, string callback)
	{
		if (GameDataDownloaded == null)
		{
			Fail(obj, callback, "HUB_ERR_MSG_ID_NO_DATA", REASON_INVALID_OPERATION, "Nothing downloaded");
			return;
		}
		GameDataDownloaded = null;
		Answer(obj, callback, Success("GAMEDATA_DOWNLOAD_COMPLETE"));
	}

	/// <summary>
	/// Leaves the value in property; a key the hub does not know gives null.
	/// </summary>
	public void GetProperty(string key)
	{
		switch (key)
		{
		case "property_udid":
			property = m_device.did.ToString();
			break;
		case "property_session_key":
			property = m_sessionKey;
			break;
		case "property_appid":
			property = m_gameIndex;
			break;
		case "property_find_password_url":
			// The stand-in's passwords are found in its account file.
			property = new Uri(AccountsPath()).AbsoluteUri;
			break;
		case "property_session_info_json":
			if (m_uid == 0)
			{
				property = string.Empty;
			}
			else
			{
				JsonObject json = new JsonObject();
				json["uid"] = m_uid.ToString();
				json["did"] = m_device.did.ToString();
				json["sessionkey"] = m_sessionKey;
				property = json.ToJsonString();
			}
			break;
		default:
			property = null;
			break;
		}
	}

	public void MessageWrite(string obj, string callback, string uidOpponent, string message)
	{
		List<HubAccount> accounts = LoadAccounts();
		HubAccount a = Member(obj, callback, accounts);
		if (a == null)
			return;
		HubAccount opponent = accounts.Find(x => x.uid.ToString() == uidOpponent);
		if (opponent == null)
		{
			Fail(obj, callback, "HUB_ERR_MSG_ID_NOT_FOUND_PLAYER_INFO", REASON_INVALID_INPUT_PARAM, "No such user");
			return;
		}
		HubMessage note = new HubMessage();
		note.from = a.uid;
		note.text = message;
		opponent.messages.Add(note);
		SaveAccounts(accounts);
		Answer(obj, callback, Success("MESSAGE_WRITE"));
	}

	public void ModifiyGender(string obj, string callback, string genderValue)
	{
		List<HubAccount> accounts = LoadAccounts();
		HubAccount a = SignedInAccount(obj, callback, accounts);
		if (a == null)
			return;
		if (genderValue != "M" && genderValue != "F")
		{
			Fail(obj, callback, "HUB_ERR_MSG_ID_UNDEFINED", REASON_INVALID_INPUT_PARAM, "Gender is M or F");
			return;
		}
		a.gender = genderValue;
		SaveAccounts(accounts);
		JsonObject json = Success("MODIFY_GENDER");
		json["gender"] = a.gender;
		Answer(obj, callback, json);
	}

	const string REASON_INTERNAL_STATE_ERROR = "Hub Internal State Error";
	const string REASON_INVALID_OPERATION = "Hub Invalid Operation Error";
	const string REASON_INVALID_INPUT_PARAM = "Hub Invalid Input Param Error";

	void SignIn(HubAccount a)
	{
		m_uid = a.uid;
		m_sessionKey = Guid.NewGuid().ToString("N");
		m_device.sessionUid = a.uid;
		if (!a.guest)
			m_device.lastUid = a.uid;
		SaveDevice();
	}

	void Join(List<HubAccount> accounts, HubAccount a)
	{
		a.guest = false;
		a.username = "user" + a.uid;
		a.email = a.username + "@hub.standin";
		a.password = Guid.NewGuid().ToString("N").Substring(0, 8);
		SaveAccounts(accounts);
		Debug.Log("Hub stand-in: joined " + a.username + " with password " + a.password);
		SignIn(a);
		Event("dashboard_login");
	}

	// The device's guest account, made on its first use.
	HubAccount GuestAccount()
	{
		List<HubAccount> accounts = LoadAccounts();
		HubAccount a = accounts.Find(x => x.uid == m_device.guestUid);
		if (a == null)
		{
			a = NewAccount(accounts);
			a.guest = true;
			a.username = "guest" + a.uid;
			SaveAccounts(accounts);
			m_device.guestUid = a.uid;
		}
		return a;
	}

	// A new account in the device's country, added to accounts (the caller saves them).
	static HubAccount NewAccount(List<HubAccount> accounts)
	{
		HubAccount a = new HubAccount();
		foreach (HubAccount other in accounts)
		{
			a.uid = Math.Max(a.uid, other.uid);
		}
		a.uid++;
		string country = System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName;
		a.country = country == "IV" ? string.Empty : country;
		accounts.Add(a);
		return a;
	}

	static List<HubAccount> Contacts(List<HubAccount> accounts, HubAccount a)
	{
		List<HubAccount> contacts = accounts.FindAll(x => !x.guest && x.uid != a.uid);
		contacts.Sort((x, y) => x.uid.CompareTo(y.uid));
		return contacts;
	}

	static void AddProfile(JsonObject json, HubAccount a)
	{
		json["uid"] = a.uid.ToString();
		json["username"] = a.username;
		json["country_code"] = a.country;
		json["gender"] = a.gender;
	}

	HubAccount SignedInAccount(string obj, string callback, List<HubAccount> accounts)
	{
		HubAccount a = m_uid == 0 ? null : accounts.Find(x => x.uid == m_uid);
		if (a == null)
			Fail(obj, callback, "HUB_ERR_MSG_ID_NO_LOGIN_USER", REASON_INVALID_OPERATION, "Nobody is signed in");
		return a;
	}

	// The signed-in account when it is a member, not a guest.
	HubAccount Member(string obj, string callback, List<HubAccount> accounts)
	{
		HubAccount a = SignedInAccount(obj, callback, accounts);
		if (a != null && a.guest)
		{
			Fail(obj, callback, "HUB_ERR_MSG_ID_NOT_FOR_GUEST", REASON_INVALID_OPERATION, "Not for a guest");
			return null;
		}
		return a;
	}

	static JsonObject Success(string request)
	{
		JsonObject json = new JsonObject();
		json["result"] = "success";
		json["messageId"] = "HUB_MSG_ID_" + request + "_SUCCESS";
		json["message"] = "Hub " + request + " success";
		return json;
	}

	static JsonObject SignedIn(string request, HubAccount a)
	{
		JsonObject json = Success(request);
		json["uid"] = a.uid.ToString();
		json["username"] = a.username;
		json["email"] = a.email;
		return json;
	}

	static void Fail(string obj, string callback, string messageId, string reason, string message)
	{
		JsonObject json = new JsonObject();
		json["result"] = "failed";
		json["messageId"] = messageId;
		json["message"] = message;
		json["reason"] = reason;
		Answer(obj, callback, json);
	}

	static void Answer(string obj, string callback, JsonObject json)
	{
		UnityPlayer.UnitySendMessage(obj, callback, json.ToJsonString());
	}

	void Event(string eventId)
	{
		JsonObject json = new JsonObject();
		json["result"] = "success";
		json["messageId"] = "HUB_MSG_ID_EVENT";
		json["message"] = eventId;
		Answer(m_eventObject, m_eventCallback, json);
	}

	static string AccountsPath()
	{
		string dir = Environment.GetEnvironmentVariable("HUB_STANDIN_DIR");
		if (string.IsNullOrEmpty(dir))
			dir = Path.Combine(Path.GetTempPath(), "hub-standin");
		Directory.CreateDirectory(dir);
		return Path.Combine(dir, "accounts.json");
	}

	// Read afresh for every request, as another client may have changed them.
	static List<HubAccount> LoadAccounts()
	{
		string path = AccountsPath();
		if (File.Exists(path))
			return JsonSerializer.Deserialize<List<HubAccount>>(File.ReadAllText(path), JSON_OPTIONS);

		List<HubAccount> accounts = new List<HubAccount>();
		accounts.Add(new HubAccount { uid = 1000001, username = "player1", email = "player1@hub.standin", password = "pass1", country = "KR", gender = "M" });
		accounts.Add(new HubAccount { uid = 1000002, username = "player2", email = "player2@hub.standin", password = "pass2", country = "US", gender = "F" });
		SaveAccounts(accounts);
		return accounts;
	}

	static void SaveAccounts(List<HubAccount> accounts)
	{
		// Another client may read the file at any time: it sees the old or the new list, never half of one.
		string tmp = AccountsPath() + "." + Environment.ProcessId + ".tmp";
		File.WriteAllText(tmp, JsonSerializer.Serialize(accounts, JSON_OPTIONS));
		File.Move(tmp, AccountsPath(), true);
	}

	static string DevicePath()
	{
		return Path.Combine(Application.persistentDataPath, "hub-device.json");
	}

	void SaveDevice()
	{
		File.WriteAllText(DevicePath(), JsonSerializer.Serialize(m_device, JSON_OPTIONS));
	}
}

// One account of the stand-in hub, as stored in accounts.json.
class HubAccount
{
	public long uid;
	public string username = string.Empty;
	public string email = string.Empty;
	public string password = string.Empty;
	public string country = string.Empty;
	public string gender = string.Empty;
	public bool guest;
	// Per game data id.
	public Dictionary<string, byte[]> gameData = new Dictionary<string, byte[]>();
	public List<HubMessage> messages = new List<HubMessage>();
}

class HubMessage
{
	public long from;
	public string text;
}

// What the hub keeps on the device.
class HubDevice
{
	public long did;
	public long lastUid;
	// The account auto-login signs in again, 0 after a logout.
	public long sessionUid;
	public long guestUid;
}
