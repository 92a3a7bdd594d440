// Stand-in game server: the game protocol (see GameServer.cs for the frame). Users are keyed by
// the hub uid of CONNECT_GLOBAL and kept in memory; every reply is computed from the request and
// that state. A reply has its request's type unless noted; the other player of a room or a friend
// battle is told with the _OTHER type. Layouts follow what the game's decoders read:
//   slot block   [u8 n][n x (u8 slot, u8 itemId)]            equipped slot items (SaveData, START)
//   inventory    [u8 n][n x (u8 itemId, u8 count)]           MY_INFO_INVEN_SLOT, items with count > 0
//   equip block  [i16 charId][u8 n][n x i16 costumeId]       worn character and costumes
//   user block   [i32 seq][u8 len][nick][i16 country][i32 point][i32 win][i32 lose][i32 rank]
//                [u8 grade][u8 roomState][equip block]       room member
//   error        [u8 code][u8 len][text]                      type 3
// Store receipts are never credited: the stand-in cannot verify them. A user's nickname is the
// hub's user name (the stand-in hub's accounts.json), as the game matches hub friends by it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Xml;

public sealed partial class GameServer
{
	enum MsgType : byte
	{
		CONNECT_GLOBAL = 0, PING, DISCONNECT, ERROR, SUSPEND = 5, RESUME, NOTICE = 11, MISSION_INFO,
		MY_INFO = 25, MY_INFO_INVEN_COSTUME, MY_INFO_INVEN_SLOT, MY_REWARD, UPDATE_CHANNEL, UPDATE_LANGUAGE,
		UPDATE_ITEM_EQUIP_COSTUME = 32, UPDATE_ITEM_EQUIP_SLOT, ITEM_BUY_COSTUME, ITEM_BUY_SLOT, INAPP_INFO,
		INAPP_APPLE_BUY, ADVERTISEMENT_CLICK, DAILY_INFO, DAILY_REWARD, MISSION_CLEAR, ROOM_FINISH_MISSION_DATA,
		FRIEND_LIST = 50, FRIEND_LIST_UPDATE, FRIEND_ADD, FRIEND_DEL, FRIEND_INFO,
		BATTLE_REQ, BATTLE_REQ_OTHER, BATTLE_ANS, BATTLE_ANS_OTHER, BATTLE_CANCEL, BATTLE_CANCEL_OTHER,
		SINGLE_START, SINGLE_FINISH, RANKING_BATTLE, RANKING_SINGLE,
		ROOM_JOIN, ROOM_INFO, ROOM_JOIN_OTHER, ROOM_LEAVE, ROOM_LEAVE_OTHER, ROOM_HOST_CHANGED, ROOM_READY,
		ROOM_READY_OTHER, ROOM_START, ROOM_FINISH, ROOM_GAME_DATA, ROOM_GAME_DATA_OTHER, ROOM_GAME_ITEM,
		ROOM_GAME_ITEM_OTHER, ROOM_REGAME, ROOM_REGAME_OTHER, ROOM_IN_SHOP, ROOM_IN_SHOP_OTHER, ROOM_OUT_SHOP,
		ROOM_OUT_SHOP_OTHER, INAPP_GOOGLE_BUY_REQ, INAPP_GOOGLE_BUY_RES,
	}

	// Rules of the stand-in.
	const int StartMoney = 1000, MaxSlotCount = 99, MaxFriends = 59, AdClicksPerDay = 10, MissionReward = 500;
	const int WinPoint = 10, LosePoint = 5, WinMoney = 100, LoseMoney = 20, PointsPerGrade = 100, MaxGrade = 25;
	// Today's three battle missions are types (day + offset) % 14 (eBattleMissionType order)
	// unless SetMissions chose them, each with the target below.
	static readonly int[] MissionOffsets = { 0, 5, 9 };
	static readonly int[] MissionTargets = { 20000, 3, 3, 2, 2, 1, 3, 1, 1, 1, 5, 2, 200, 1 };
	// The mission types the server itself counts: those the game cannot see.
	const int ReachScore = 0, PlayCountinue = 2, ConsecutiveGames = 3, ConsecutiveDefeats = 4, GradeHigher = 8, AnotherCountry = 9, SameEnemy = 11;
	// Coin packs of the store (CProductList.GoogleProductID order).
	const string CoinPid = "com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.coin0";
	static readonly int[] CoinPacks = { 8000, 25000, 44000, 95000, 320000, 600000 };

	readonly List<User> _users = new List<User>();
	readonly Dictionary<long, User> _byUid = new Dictionary<long, User>();
	readonly Dictionary<long, string> _langByUid = new Dictionary<long, string>();
	readonly Dictionary<long, List<int>> _creditsByUid = new Dictionary<long, List<int>>();	// offer wall coins for a uid not signed in yet
	readonly List<Room> _rooms = new List<Room>();
	readonly List<string[]> _notices = new List<string[]>();
	// From the game's XML data: slot item id -> {price, quantity}; costume and character id -> coin
	// price, or -1 when sold only in the store.
	readonly SortedDictionary<int, int[]> _slotItems = new SortedDictionary<int, int[]>();
	readonly Dictionary<int, int> _costumes = new Dictionary<int, int>(), _chars = new Dictionary<int, int>();

	sealed class User
	{
		public int Seq;
		public long Uid;
		public string Nick, Lang = "EN";
		public short Country;
		public int Point, Win, Lose, Money = StartMoney;
		public int Mission, Best, BestLevel, BestCombo, Weekly, WeeklyLevel, WeeklyCombo, Week;
		public byte Channel;
		public readonly SortedDictionary<int, int> Slots = new SortedDictionary<int, int>();	// slot -> item id
		public readonly int[] Inven = new int[256];												// item id -> count
		public readonly List<int> Chars = new List<int> { 0 }, Costumes = new List<int>(), Wear = new List<int>();
		public int WearChar;
		public readonly List<User> Friends = new List<User>();
		public DateTime Day, DailyDate;
		public int DailyStreak, AdClicks, Battles, BattleBest, NoticesSeen;
		public int WinStreak, LoseStreak, PlayedOn;					// PlayedOn: the most losses in a row played on after today
		public bool BeatHigher, BeatForeign;
		public readonly Dictionary<long, int> Met = new Dictionary<long, int>();	// opponent uid -> battles today
		public readonly byte[] MissionStatus = new byte[3];	// 0 open, 2 done
		public bool MissionRewarded, InSingle;
		public User BattleFrom;	// pending friend battle request
		public readonly Queue<int> Rewards = new Queue<int>();	// coins credited by the offer wall, not yet shown
		public Session Session;

		public int Grade { get { return Math.Min(MaxGrade, 1 + Point / PointsPerGrade); } }
		public int NextGrade { get { return Grade * PointsPerGrade; } }
	}

	sealed class Room
	{
		public readonly List<Session> Members = new List<Session>();
		public Session Owner;
		public byte Channel;
		public bool Private, Playing;	// a friend battle room takes no one else
	}

	public void AddNotice(string title, string body)
	{
		lock (_gate)
			_notices.Add(new[] { title, body });
	}

	void LoadCatalog(string dir)
	{
		if (dir == null)
			return;
		foreach (string file in Directory.GetFiles(dir, "*.xml"))
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			foreach (XmlElement e in doc.GetElementsByTagName("ItemInfo"))
			{
				if (e.HasAttribute("slotItemId"))
					_slotItems[Int(e, "slotItemId")] = new[] { Int(e, "price"), Int(e, "quantity") };
			}
			foreach (XmlElement e in doc.GetElementsByTagName("CostumeInfo"))
				_costumes[Int(e, "id")] = Int(e, "pricetype") == 0 ? Int(e, "price") : -1;
			foreach (XmlElement e in doc.GetElementsByTagName("CharacterInfo"))
				_chars[Int(e, "id")] = Int(e, "pricetype") == 0 ? Int(e, "price") : -1;
		}
	}

	static int Int(XmlElement e, string name)
	{
		int v;
		int.TryParse(e.GetAttribute(name), out v);
		return v;
	}

	//--------------------------------------------------------------------------------
	void Handle(Session s, MsgType type, byte[] b)
	{
		if (type == MsgType.PING || type == MsgType.SUSPEND || type == MsgType.RESUME)
			return;
		if (type == MsgType.CONNECT_GLOBAL)
		{
			Login(s, b);
			return;
		}
		User u = s.User;
		if (u == null)
		{
			s.Send(MsgType.ERROR, new PacketWriter().U8(1).S8("not logged in"));
			return;
		}
		NewDay(u);
		switch (type)
		{
		case MsgType.MY_INFO:
			s.Send(type, new PacketWriter().I32(u.Seq).S8(u.Nick).Raw(Encoding.ASCII.GetBytes(u.Lang)).I16(u.Country)
				.I32(u.Point).I32(BattleRank(u)).I32(u.Win).I32(u.Lose)
				.I32(u.Mission).I32(u.Best).I32(u.BestLevel).I32(u.BestCombo).I32(SingleRank(u))
				.I32(u.Weekly).I32(u.WeeklyLevel).I32(u.WeeklyCombo)
				.I32(u.Money).U8(u.Grade).I32(u.NextGrade).U8(u.Channel).Raw(SlotBlock(u)).Raw(EquipBlock(u)));
			break;
		case MsgType.MY_INFO_INVEN_COSTUME:
			{
				PacketWriter p = new PacketWriter().I16(u.Chars.Count);
				u.Chars.ForEach(id => p.I16(id));
				p.I16(u.Costumes.Count);
				u.Costumes.ForEach(id => p.I16(id));
				s.Send(type, p);
			}
			break;
		case MsgType.MY_INFO_INVEN_SLOT:
			{
				int[] ids = Enumerable.Range(0, 256).Where(id => u.Inven[id] > 0).ToArray();
				PacketWriter p = new PacketWriter().U8(ids.Length);
				foreach (int id in ids)
					p.U8(id).U8(u.Inven[id]);
				s.Send(type, p);
			}
			break;
		case MsgType.MY_REWARD:
			// One pending reward: [u8 0][i32 money][i32 coins][u8 0 costumes][u8 0 slot items][u8 1][u8 len][message];
			// the message flag has the client ask again. [u8 1] when none is left.
			if (u.Rewards.Count == 0)
			{
				s.Send(type, new PacketWriter().U8(1));
				break;
			}
			{
				int coins = u.Rewards.Dequeue();
				u.Money += coins;
				s.Send(type, new PacketWriter().U8(0).I32(u.Money).I32(coins).U8(0).U8(0).U8(1).S8(coins + " free coins from the offer wall"));
			}
			break;
		case MsgType.NOTICE:
			{
				PacketWriter p = new PacketWriter().U8(0).U8(_notices.Count);
				for (int i = 0; i < _notices.Count; i++)
					p.U8(i >= u.NoticesSeen ? 1 : 0).S16(_notices[i][0]).S16(_notices[i][1]);
				u.NoticesSeen = _notices.Count;
				s.Send(type, p);
			}
			break;
		case MsgType.UPDATE_LANGUAGE:
			u.Lang = Encoding.ASCII.GetString(b, 0, 2);
			s.Send(type, new PacketWriter().U8(0).Raw(b));
			break;
		case MsgType.UPDATE_CHANNEL:
			u.Channel = b[0];
			s.Send(type, new PacketWriter().U8(0));
			break;
		case MsgType.MISSION_INFO:
			{
				PacketWriter p = new PacketWriter().U8(0).U8(3);
				for (int k = 0; k < 3; k++)
					p.I32(MissionId(k)).U8(MissionType(k) + 1).I32(MissionTargets[MissionType(k)]).U8(u.MissionStatus[k]);
				s.Send(type, p.U8(1).U8(0).I32(MissionReward));
			}
			break;
		case MsgType.MISSION_CLEAR:
			MissionClear(s, b);
			break;
		case MsgType.DAILY_INFO:
			{
				int[] ids = RewardItems();
				PacketWriter p = new PacketWriter().U8(0).U8(6);
				for (int day = 1; day <= 5; day++)
				{
					p.U8(day).U8(ids.Length > 0 ? 1 : 0);
					if (ids.Length > 0)
						p.U8(2).I32(DailyItem(ids, day)).I32(DailyCount(day));
				}
				s.Send(type, p);
			}
			break;
		case MsgType.DAILY_REWARD:
			{
				int day = DailyDay(u);
				int[] ids = RewardItems();
				if (day > 0)
				{
					u.DailyStreak = day;
					u.DailyDate = DateTime.Today;
					if (ids.Length > 0)
						u.Inven[DailyItem(ids, day)] += DailyCount(day);
				}
				s.Send(type, new PacketWriter().U8(day > 0 ? 0 : 1));
			}
			break;
		case MsgType.ADVERTISEMENT_CLICK:
			{
				int[] ids = RewardItems();
				if (u.AdClicks >= AdClicksPerDay || ids.Length == 0)
				{
					s.Send(type, new PacketWriter().U8(1));
					break;
				}
				int id = ids[u.AdClicks % ids.Length];
				u.AdClicks++;
				u.Inven[id]++;
				s.Send(type, new PacketWriter().U8(0).U8(id).U8(1).U8(u.Inven[id]).U8(u.AdClicks));
			}
			break;
		case MsgType.INAPP_INFO:
			{
				PacketWriter p = new PacketWriter().U8(0).U8(CoinPacks.Length);
				for (int i = 0; i < CoinPacks.Length; i++)
					p.S8(CoinPid + (i + 1)).U8(0).I32(CoinPacks[i]).I32(CoinPacks[i]).I32(0).U8(0).I32(0).S8(CoinPacks[i] + " coins");
				s.Send(type, p);
			}
			break;
		case MsgType.INAPP_APPLE_BUY:
			s.Send(type, new PacketWriter().U8(3));	// 3: receipt check failed
			break;
		case MsgType.INAPP_GOOGLE_BUY_REQ:
			s.Send(MsgType.INAPP_GOOGLE_BUY_RES, new PacketWriter().U8(3));
			break;
		case MsgType.ITEM_BUY_COSTUME:
			BuyCostume(s, b[0] == 1 ? _chars : _costumes, b[0] == 1 ? u.Chars : u.Costumes, U16(b, 1));
			break;
		case MsgType.UPDATE_ITEM_EQUIP_COSTUME:
			{
				// [u16 charId][u8 n][n x u16 costumeId] -> [u8 result][u8 result]: 0, or 1 when one
				// of them is neither owned nor free
				List<int> wear = Enumerable.Range(0, b[2]).Select(i => U16(b, 3 + 2 * i)).ToList();
				bool owned = Owns(u.Chars, _chars, U16(b, 0)) && wear.All(id => Owns(u.Costumes, _costumes, id));
				if (owned)
				{
					u.WearChar = U16(b, 0);
					u.Wear.Clear();
					u.Wear.AddRange(wear);
				}
				s.Send(type, new PacketWriter().U8(owned ? 0 : 1).U8(owned ? 0 : 1));
			}
			break;
		case MsgType.ITEM_BUY_SLOT:
			BuySlot(s, b[0]);
			break;
		case MsgType.UPDATE_ITEM_EQUIP_SLOT:
			// [u8 log index][(u8 slot, u8 itemId)...]; item 255 (-1) empties the slot
			for (int i = 1; i + 1 < b.Length; i += 2)
			{
				if (b[i + 1] == 255)
					u.Slots.Remove(b[i]);
				else
					u.Slots[b[i]] = b[i + 1];
			}
			s.Send(type, new PacketWriter().U8(0).Raw(SlotBlock(u)));
			break;
		case MsgType.FRIEND_LIST:
			{
				PacketWriter p = new PacketWriter().U8(u.Friends.Count);
				foreach (User f in u.Friends)
					p.I32(f.Seq).S8(f.Nick).I16(f.Country).I32(f.Point).I32(f.Best).I32(f.Weekly).U8(f.Grade);
				s.Send(type, p);
			}
			break;
		case MsgType.FRIEND_LIST_UPDATE:
			{
				PacketWriter p = new PacketWriter().U8(u.Friends.Count);
				foreach (User f in u.Friends)
					p.I32(f.Seq).I32(f.Point).I32(f.Best).I32(f.Weekly).U8(f.Grade).U8(FriendState(f));
				s.Send(type, p);
			}
			break;
		case MsgType.FRIEND_ADD:
			AddFriend(s, _users.FirstOrDefault(x => x.Nick == S8(b, 0)));
			break;
		case MsgType.FRIEND_DEL:
			{
				User f = u.Friends.FirstOrDefault(x => x.Seq == I32(b, 0));
				if (f != null)
				{
					u.Friends.Remove(f);
					f.Friends.Remove(u);
				}
				s.Send(type, new PacketWriter().U8(f != null ? 0 : 1));
			}
			break;
		case MsgType.FRIEND_INFO:
			{
				User f = _users.FirstOrDefault(x => x.Nick == S8(b, 0));
				if (f == null)
					s.Send(type, new PacketWriter().U8(1));
				else
					s.Send(type, new PacketWriter().U8(0).I32(f.Seq).S8(f.Nick).I16(f.Country).I32(f.Point).I32(BattleRank(f)).I32(f.Win).I32(f.Lose)
						.I32(f.Best).I32(SingleRank(f)).I32(f.BestCombo).I32(f.BestLevel).U8(f.Grade).I32(f.NextGrade).Raw(EquipBlock(f)));
			}
			break;
		case MsgType.BATTLE_REQ:
			BattleRequest(s, _users.FirstOrDefault(x => x.Seq == I32(b, 0)));
			break;
		case MsgType.BATTLE_ANS:
			BattleAnswer(s, _users.FirstOrDefault(x => x.Seq == I32(b, 0)), b[4]);
			break;
		case MsgType.BATTLE_CANCEL:
			{
				User f = _users.FirstOrDefault(x => x.Seq == I32(b, 0));
				if (f == null)
					break;
				if (u.BattleFrom == f)
					u.BattleFrom = null;
				if (f.BattleFrom == u)
					f.BattleFrom = null;
				// Both sides get _OTHER: the game reads it as the answer to its own cancel too.
				s.Send(MsgType.BATTLE_CANCEL_OTHER, new PacketWriter().I32(f.Seq).S8(f.Nick));
				if (f.Session != null)
					f.Session.Send(MsgType.BATTLE_CANCEL_OTHER, new PacketWriter().I32(u.Seq).S8(u.Nick));
			}
			break;
		case MsgType.SINGLE_START:
			u.InSingle = true;
			s.Send(type, new PacketWriter().U8(0));
			break;
		case MsgType.SINGLE_FINISH:
			SingleFinish(s, b);
			break;
		case MsgType.RANKING_SINGLE:
		case MsgType.RANKING_BATTLE:
			Ranking(s, type, b[0]);
			break;
		case MsgType.ROOM_JOIN:
			{
				Leave(s);
				Room r = _rooms.FirstOrDefault(x => !x.Private && !x.Playing && x.Members.Count == 1 && x.Channel == u.Channel);
				if (r == null)
				{
					r = new Room { Channel = u.Channel };
					_rooms.Add(r);
				}
				Enter(r, s);
				s.Send(type, new PacketWriter().U8(0));
				s.Send(MsgType.ROOM_INFO, RoomInfo(s));
				if (Other(s) != null)
					Other(s).Send(MsgType.ROOM_JOIN_OTHER, new PacketWriter().Raw(UserBlock(s)));
			}
			break;
		case MsgType.ROOM_LEAVE:
			Leave(s);
			s.Send(type, new PacketWriter().U8(0));
			break;
		case MsgType.ROOM_READY:
			SetRoomState(s, type, s.RoomState == 2 ? 1 : 2, MsgType.ROOM_READY_OTHER);
			break;
		case MsgType.ROOM_REGAME:
			SetRoomState(s, type, 2, MsgType.ROOM_REGAME_OTHER);
			break;
		case MsgType.ROOM_IN_SHOP:
			SetRoomState(s, type, 6, MsgType.ROOM_IN_SHOP_OTHER);
			break;
		case MsgType.ROOM_OUT_SHOP:
			SetRoomState(s, type, 1, MsgType.ROOM_OUT_SHOP_OTHER);
			break;
		case MsgType.ROOM_GAME_DATA:
			// [i32 score gained][i32 level][u8 gameOver][the rest as the opponent reads it]
			if (s.Room == null || !s.Room.Playing)
				break;
			s.Score += I32(b, 0);
			s.Send(type, new PacketWriter().I32(s.Score));
			if (Other(s) != null)
				Other(s).Send(MsgType.ROOM_GAME_DATA_OTHER, new PacketWriter().I32(u.Seq).I32(s.Score).Raw(b, 9));
			if (b[8] == 1)
				Finish(s.Room, s);
			break;
		case MsgType.ROOM_GAME_ITEM:
			if (s.Room == null || !s.Room.Playing)
				break;
			s.Send(type, new PacketWriter());
			if (Other(s) != null)
				Other(s).Send(MsgType.ROOM_GAME_ITEM_OTHER, new PacketWriter().I32(u.Seq).Raw(b));
			break;
		}
	}

	//--------------------------------------------------------------------------------
	// CONNECT_GLOBAL: [u16 gameCode][u8 L][appId L][version 6][device id 64][device name 20]
	// [number 32][os 20][u8 network][mac 20][i64 hub uid][i64 device id][session key 32][i64 tmp].
	// Reply: [u8 0][u8 approval-in-progress 0][u8 0][u8 0][u8 ad rewards used up][u8 daily reward
	// day, 0 if taken today][u8 len][connect time]. A second login with the same uid logs the
	// first connection out and tells it with DISCONNECT.
	void Login(Session s, byte[] b)
	{
		long uid = I64(b, 166 + b[2]);
		User u;
		if (!_byUid.TryGetValue(uid, out u))
		{
			u = new User { Seq = _users.Count + 1, Uid = uid };
			u.Nick = "User" + u.Seq;
			string lang;
			if (_langByUid.TryGetValue(uid, out lang))
				u.Lang = lang;
			List<int> credits;
			if (_creditsByUid.Remove(uid, out credits))
				credits.ForEach(u.Rewards.Enqueue);
			_users.Add(u);
			_byUid[uid] = u;
		}
		string name = HubAccount(uid, "username");
		if (name != null)
			u.Nick = name;
		u.Country = CountryNumeric(HubAccount(uid, "country"));
		if (u.Session != null && u.Session != s)
		{
			Session old = u.Session;
			old.Send(MsgType.DISCONNECT, new PacketWriter());
			Leave(old);
			old.User = null;
		}
		u.Session = s;
		s.User = u;
		NewDay(u);
		s.Send(MsgType.CONNECT_GLOBAL, new PacketWriter().U8(0).U8(0).U8(0).U8(0).U8(u.AdClicks >= AdClicksPerDay ? 1 : 0).U8(DailyDay(u))
			.S8(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
	}

	// A field of a hub account, null for a uid the hub does not know.
	static string HubAccount(long uid, string field)
	{
		string dir = Environment.GetEnvironmentVariable("HUB_STANDIN_DIR");
		string path = Path.Combine(string.IsNullOrEmpty(dir) ? Path.Combine(Path.GetTempPath(), "hub-standin") : dir, "accounts.json");
		if (uid == 0 || !File.Exists(path))
			return null;
		foreach (JsonElement a in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateArray())
		{
			if (a.GetProperty("uid").GetInt64() == uid)
				return a.GetProperty(field).GetString();
		}
		return null;
	}

	// The ISO 3166-1 numeric code the server keeps for the hub's two-letter country code, 0 for
	// none: five characters a country, the letters only ever found at its start.
	const string Countries =
		"AD020AE784AF004AG028AI660AL008AM051AN530AO024AQ010AR032AS016AT040AU036AW533AX248AZ031BA070BB052BD050" +
		"BE056BF854BG100BH048BI108BJ204BL652BM060BN096BO068BR076BS044BT064BV074BW072BY112BZ084CA124CC166CD180" +
		"CF140CG178CH756CI384CK184CL152CM120CN156CO170CR188CU192CV132CX162CY196CZ203DE276DJ262DK208DM212DO214" +
		"DZ012EC218EE233EG818EH732ER232ES724ET231FI246FJ242FK238FM583FO234FR250GA266GB826GD308GE268GF254GG831" +
		"GH288GI292GL304GM270GN324GP312GQ226GR300GS239GT320GU316GW624GY328HK344HM334HN340HR191HT332HU348ID360" +
		"IE372IL376IM833IN356IO086IQ368IR364IS352IT380JE832JM388JO400JP392KE404KG417KH116KI296KM174KN659KP408" +
		"KR410KW414KY136KZ398LA418LB422LC662LI438LK144LR430LS426LT440LU442LV428LY434MA504MC492MD498ME499MF663" +
		"MG450MH584MK807ML466MM104MN496MO446MP580MQ474MR478MS500MT470MU480MV462MW454MX484MY458MZ508NA516NC540" +
		"NE562NF574NG566NI558NL528NO578NP524NR520NU570NZ554OM512PA591PE604PF258PG598PH608PK586PL616PM666PN612" +
		"PR630PS275PT620PW585PY600QA634RE638RO642RS688RU643RW646SA682SB090SC690SD729SE752SG702SH654SI705SJ744" +
		"SK703SL694SM674SN686SO706SR740ST678SV222SY760SZ748TC796TD148TF260TG768TH764TJ762TK772TL626TM795TN788" +
		"TO776TR792TT780TV798TW158TZ834UA804UG800UM581US840UY858UZ860VA336VC670VE862VG092VI850VN704VU548WF876" +
		"WS882YE887YT175ZA710ZM894ZW716";

	static short CountryNumeric(string code)
	{
		int i = string.IsNullOrEmpty(code) ? -1 : Countries.IndexOf(code, StringComparison.Ordinal);
		return i < 0 ? (short)0 : short.Parse(Countries.Substring(i + 2, 3));
	}

	// The offer wall's server credits coins for a hub uid; they wait for the user's MY_REWARD (from
	// its first sign-in, for a uid the server has not seen yet).
	public void CreditOffer(long uid, int coins)
	{
		lock (_gate)
		{
			User u;
			List<int> credits;
			if (_byUid.TryGetValue(uid, out u))
				u.Rewards.Enqueue(coins);
			else if (_creditsByUid.TryGetValue(uid, out credits))
				credits.Add(coins);
			else
				_creditsByUid[uid] = new List<int> { coins };
		}
	}

	// A closed connection leaves its room (losing a match in play) and its user goes offline.
	void Drop(Session s)
	{
		if (!_sessions.Remove(s))
			return;
		Leave(s);
		if (s.User != null && s.User.Session == s)
		{
			s.User.Session = null;
			s.User.InSingle = false;
		}
	}

	void NewDay(User u)
	{
		if (u.Day != DateTime.Today)
		{
			u.Day = DateTime.Today;
			Array.Clear(u.MissionStatus, 0, 3);
			u.MissionRewarded = false;
			u.AdClicks = u.Battles = u.BattleBest = u.PlayedOn = 0;
			u.BeatHigher = u.BeatForeign = false;
			u.Met.Clear();
		}
		int week = (int)(DateTime.Today - new DateTime(2000, 1, 3)).TotalDays / 7;
		if (u.Week != week)
		{
			u.Week = week;
			u.Weekly = u.WeeklyLevel = u.WeeklyCombo = 0;
		}
	}

	int BattleRank(User u) { return 1 + _users.Count(x => x.Point > u.Point); }
	int SingleRank(User u) { return 1 + _users.Count(x => x.Best > u.Best); }
	static int FriendState(User f) { return f.Session == null ? 0 : f.InSingle || (f.Session.Room != null && f.Session.Room.Playing) ? 2 : 1; }

	static byte[] SlotBlock(User u)
	{
		PacketWriter p = new PacketWriter().U8(u.Slots.Count);
		foreach (KeyValuePair<int, int> slot in u.Slots)
			p.U8(slot.Key).U8(slot.Value);
		return p.ToArray();
	}

	static byte[] EquipBlock(User u)
	{
		PacketWriter p = new PacketWriter().I16(u.WearChar).U8(u.Wear.Count);
		u.Wear.ForEach(id => p.I16(id));
		return p.ToArray();
	}

	byte[] UserBlock(Session x)
	{
		User u = x.User;
		return new PacketWriter().I32(u.Seq).S8(u.Nick).I16(u.Country).I32(u.Point).I32(u.Win).I32(u.Lose).I32(BattleRank(u))
			.U8(u.Grade).U8(x.RoomState).Raw(EquipBlock(u)).ToArray();
	}

	//--------------------------------------------------------------------------------
	int[] _missions;
	int MissionType(int k) { return _missions != null ? _missions[k] : ((int)(DateTime.Today - new DateTime(2000, 1, 1)).TotalDays + MissionOffsets[k]) % MissionTargets.Length; }

	// The operator's choice of today's three missions (eBattleMissionType values).
	public void SetMissions(int first, int second, int third)
	{
		lock (_gate)
			_missions = new[] { first, second, third };
	}
	static int MissionId(int k) { return int.Parse(DateTime.Today.ToString("yyyyMMdd")) * 10 + k; }

	// [u8 n][(i32 id, i32 progress)...] -> [u8 n][(i32 id, u8 1 newly done)...][u8 m][(u8 0 coin,
	// i32 reward, i32 money)...]; the reward comes once all three of today's missions are done.
	void MissionClear(Session s, byte[] b)
	{
		User u = s.User;
		List<int> done = new List<int>();
		for (int j = 0; j < b[0]; j++)
		{
			int k = I32(b, 1 + 8 * j) - MissionId(0);
			if (k >= 0 && k < 3)
			{
				u.MissionStatus[k] = 2;
				done.Add(MissionId(k));
			}
		}
		PacketWriter p = new PacketWriter().U8(done.Count);
		done.ForEach(id => p.I32(id).U8(1));
		if (u.MissionStatus.All(x => x == 2) && !u.MissionRewarded)
		{
			u.MissionRewarded = true;
			u.Money += MissionReward;
			p.U8(1).U8(0).I32(MissionReward).I32(u.Money);
		}
		else
			p.U8(0);
		s.Send(MsgType.MISSION_CLEAR, p);
	}

	// After a match: [u8 n][(u8 order, i32 id, i32 progress, u8 status 1 newly done / 2 done / 0)...]
	// for today's missions that the server counts itself.
	PacketWriter BattleMissions(User u)
	{
		List<int> ks = Enumerable.Range(0, 3).Where(k => ServerProgress(u, MissionType(k)) >= 0).ToList();
		PacketWriter p = new PacketWriter().U8(ks.Count);
		foreach (int k in ks)
		{
			int progress = ServerProgress(u, MissionType(k));
			int status = u.MissionStatus[k];
			if (status == 0 && progress >= MissionTargets[MissionType(k)])
			{
				u.MissionStatus[k] = 2;
				status = 1;
			}
			p.U8(k).I32(MissionId(k)).I32(progress).U8(status);
		}
		return p;
	}

	// The progress of a mission type the server counts, -1 for one the game counts itself.
	static int ServerProgress(User u, int type)
	{
		switch (type)
		{
		case ReachScore: return u.BattleBest;
		case PlayCountinue: return u.Battles;
		case ConsecutiveGames: return u.WinStreak;
		case ConsecutiveDefeats: return u.PlayedOn;
		case GradeHigher: return u.BeatHigher ? 1 : 0;
		case AnotherCountry: return u.BeatForeign ? 1 : 0;
		case SameEnemy: return u.Met.Count == 0 ? 0 : u.Met.Values.Max();
		default: return -1;
		}
	}

	// What a battle of u against o counts for the missions, before either's result is applied.
	static void CountBattle(User u, User o, bool won)
	{
		u.PlayedOn = Math.Max(u.PlayedOn, u.LoseStreak);
		u.WinStreak = won ? u.WinStreak + 1 : 0;
		u.LoseStreak = won ? 0 : u.LoseStreak + 1;
		u.BeatHigher |= won && o.Grade > u.Grade;
		u.BeatForeign |= won && o.Country != u.Country;
		int met;
		u.Met.TryGetValue(o.Uid, out met);
		u.Met[o.Uid] = met + 1;
	}

	// Daily reward: five days in a row, restarting after day five or a missed day.
	int DailyDay(User u)
	{
		if (u.DailyDate == DateTime.Today)
			return 0;
		return (u.DailyDate == DateTime.Today.AddDays(-1) ? u.DailyStreak % 5 : 0) + 1;
	}

	// Daily and advertisement rewards hand out the slot items that are sold.
	int[] RewardItems() { return _slotItems.Where(i => i.Value[0] > 0).Select(i => i.Key).ToArray(); }
	static int DailyItem(int[] ids, int day) { return ids[(day - 1) % ids.Length]; }
	static int DailyCount(int day) { return day == 5 ? 3 : 1; }

	//--------------------------------------------------------------------------------
	// [u8 kind 1 character / 2 costume][u16 id] -> [u8 result][u16 id][i32 money]; results as
	// eClienttoServerError: 1 owned, 2 too few coins, 3 unknown, 4 sold only in the store.
	void BuyCostume(Session s, Dictionary<int, int> prices, List<int> owned, int id)
	{
		User u = s.User;
		int price, result;
		if (!prices.TryGetValue(id, out price))
			result = 3;
		else if (owned.Contains(id))
			result = 1;
		else if (price < 0)
			result = 4;
		else if (u.Money < price)
			result = 2;
		else
		{
			result = 0;
			u.Money -= price;
			owned.Add(id);
		}
		s.Send(MsgType.ITEM_BUY_COSTUME, new PacketWriter().U8(result).I16(id).I32(u.Money));
	}

	static bool Owns(List<int> owned, Dictionary<int, int> prices, int id)
	{
		int price;
		return owned.Contains(id) || prices.TryGetValue(id, out price) && price == 0;
	}

	// [u8 itemId] -> [u8 result][u8 itemId][u8 count][i32 money]; results as CNetwork.NetResult:
	// 2 too few coins, 3 unknown item, 5 count would pass the maximum.
	void BuySlot(Session s, int id)
	{
		User u = s.User;
		int[] item;
		int result;
		if (!_slotItems.TryGetValue(id, out item))
			result = 3;
		else if (u.Inven[id] + item[1] > MaxSlotCount)
			result = 5;
		else if (u.Money < item[0])
			result = 2;
		else
		{
			result = 0;
			u.Money -= item[0];
			u.Inven[id] += item[1];
		}
		s.Send(MsgType.ITEM_BUY_SLOT, new PacketWriter().U8(result).U8(id).U8(u.Inven[id]).I32(u.Money));
	}

	// [i32 nextMission][i32 score][i32 level][i32 combo][i32 fever][i32 seconds] ->
	// [i32 mission][i32 best score][i32 best level][i32 best combo][i32 weekly score][i32 weekly level]
	// [i32 weekly combo][i32 coins gained][i32 money]; a game earns one coin per 100 points.
	void SingleFinish(Session s, byte[] b)
	{
		User u = s.User;
		int score = I32(b, 4), level = I32(b, 8), combo = I32(b, 12), gained = score / 100;
		u.InSingle = false;
		u.Mission = Math.Max(u.Mission, I32(b, 0));
		u.Best = Math.Max(u.Best, score);
		u.BestLevel = Math.Max(u.BestLevel, level);
		u.BestCombo = Math.Max(u.BestCombo, combo);
		u.Weekly = Math.Max(u.Weekly, score);
		u.WeeklyLevel = Math.Max(u.WeeklyLevel, level);
		u.WeeklyCombo = Math.Max(u.WeeklyCombo, combo);
		u.Money += gained;
		s.Send(MsgType.SINGLE_FINISH, new PacketWriter().I32(u.Mission).I32(u.Best).I32(u.BestLevel).I32(u.BestCombo)
			.I32(u.Weekly).I32(u.WeeklyLevel).I32(u.WeeklyCombo).I32(gained).I32(u.Money));
	}

	// [u8 1 friends / 2 country / 3 everyone] -> [u8 same][my record][u8 n][records], best first:
	// single [i32 rank][i16 country][u8 len][nick][i32 score][i32 level],
	// battle [i32 rank][i16 country][u8 len][nick][u8 grade][i32 point].
	void Ranking(Session s, MsgType type, byte group)
	{
		User u = s.User;
		IEnumerable<User> members = group == 1 ? u.Friends.Concat(new[] { u }) : group == 2 ? _users.Where(x => x.Country == u.Country) : _users;
		List<User> list = (type == MsgType.RANKING_SINGLE ? members.OrderByDescending(x => x.Best) : members.OrderByDescending(x => x.Point)).ToList();
		PacketWriter p = new PacketWriter().U8(group);
		Action<User> record = x =>
		{
			int rank = 1 + list.Count(y => type == MsgType.RANKING_SINGLE ? y.Best > x.Best : y.Point > x.Point);
			p.I32(rank).I16(x.Country).S8(x.Nick);
			if (type == MsgType.RANKING_SINGLE)
				p.I32(x.Best).I32(x.BestLevel);
			else
				p.U8(x.Grade).I32(x.Point);
		};
		record(u);
		p.U8(Math.Min(list.Count, 50));
		list.Take(50).ToList().ForEach(record);
		s.Send(type, p);
	}

	//--------------------------------------------------------------------------------
	// FRIEND_ADD [u8 len][nick] -> [u8 result as eSvrRslt] and on 0 [i32 seq][u8 len][nick]
	// [i16 country][i32 point][i32 rank][u8 grade][i32 win][i32 lose][equip block]. Friendship goes
	// both ways.
	void AddFriend(Session s, User f)
	{
		User u = s.User;
		int result = f == null ? 1 : f == u ? 4 : u.Friends.Contains(f) ? 2 : u.Friends.Count >= MaxFriends ? 3 : 0;
		PacketWriter p = new PacketWriter().U8(result);
		if (result == 0)
		{
			u.Friends.Add(f);
			if (!f.Friends.Contains(u))
				f.Friends.Add(u);
			p.I32(f.Seq).S8(f.Nick).I16(f.Country).I32(f.Point).I32(BattleRank(f)).U8(f.Grade).I32(f.Win).I32(f.Lose).Raw(EquipBlock(f));
		}
		s.Send(MsgType.FRIEND_ADD, p);
	}

	// BATTLE_REQ [i32 friend seq] -> BATTLE_REQ_OTHER [u8 result: 0 sent, 1 friend offline, 2 no
	// such friend, 3 friend busy]; the friend gets BATTLE_REQ [i32 seq][u8 len][nick].
	void BattleRequest(Session s, User f)
	{
		User u = s.User;
		int result = f == null || !u.Friends.Contains(f) ? 2 : f.Session == null ? 1
			: f.Session.Room != null || f.InSingle || f.BattleFrom != null ? 3 : 0;
		s.Send(MsgType.BATTLE_REQ_OTHER, new PacketWriter().U8(result));
		if (result == 0)
		{
			f.BattleFrom = u;
			f.Session.Send(MsgType.BATTLE_REQ, new PacketWriter().I32(u.Seq).S8(u.Nick));
		}
	}

	// BATTLE_ANS [i32 requester seq][u8 1 accept / 0 decline] -> [u8 0, or 1 when no such request
	// waits]; the requester gets BATTLE_ANS_OTHER [i32 seq][u8 answer], and on accept both get
	// ROOM_INFO of a new room of their own.
	void BattleAnswer(Session s, User from, byte answer)
	{
		User u = s.User;
		bool waiting = from != null && u.BattleFrom == from && from.Session != null;
		u.BattleFrom = null;
		s.Send(MsgType.BATTLE_ANS, new PacketWriter().U8(waiting ? 0 : 1));
		if (!waiting)
			return;
		Session other = from.Session;
		other.Send(MsgType.BATTLE_ANS_OTHER, new PacketWriter().I32(u.Seq).U8(answer));
		if (answer != 1)
			return;
		Leave(other);
		Leave(s);
		Room r = new Room { Private = true, Channel = from.Channel };
		_rooms.Add(r);
		Enter(r, other);
		Enter(r, s);
		other.Send(MsgType.ROOM_INFO, RoomInfo(other));
		s.Send(MsgType.ROOM_INFO, RoomInfo(s));
	}

	//--------------------------------------------------------------------------------
	// Rooms pair two players. ROOM_INFO [i32 owner seq][u8 others 0|1][user block of the other].
	void Enter(Room r, Session s)
	{
		r.Members.Add(s);
		if (r.Owner == null)
			r.Owner = s;
		s.Room = r;
		s.RoomState = 1;
	}

	static Session Other(Session s)
	{
		return s.Room == null ? null : s.Room.Members.FirstOrDefault(x => x != s);
	}

	PacketWriter RoomInfo(Session s)
	{
		Session o = Other(s);
		PacketWriter p = new PacketWriter().I32(s.Room.Owner.User.Seq).U8(o == null ? 0 : 1);
		return o == null ? p : p.Raw(UserBlock(o));
	}

	// The other player gets ROOM_LEAVE_OTHER [i32 seq] and, when the owner left, ROOM_HOST_CHANGED
	// [i32 new owner seq]. Leaving a match in play loses it.
	void Leave(Session s)
	{
		Room r = s.Room;
		if (r == null)
			return;
		if (r.Playing)
			Finish(r, s);
		r.Members.Remove(s);
		s.Room = null;
		Session o = r.Members.FirstOrDefault();
		if (o == null)
		{
			_rooms.Remove(r);
			return;
		}
		r.Private = false;
		o.Send(MsgType.ROOM_LEAVE_OTHER, new PacketWriter().I32(s.User.Seq));
		if (r.Owner == s)
		{
			r.Owner = o;
			o.Send(MsgType.ROOM_HOST_CHANGED, new PacketWriter().I32(o.User.Seq));
		}
	}

	// READY toggles waiting/ready, REGAME sets ready, IN_SHOP and OUT_SHOP set 6 and 1. The reply
	// is [u8 new state]; the other player gets [i32 seq][u8 state] (REGAME_OTHER reads the seq
	// only). Two ready players start: ROOM_START to both, [u8 0][i32 n][(i32 seq, slot block)...].
	void SetRoomState(Session s, MsgType type, int state, MsgType otherType)
	{
		s.RoomState = (byte)state;
		s.Send(type, new PacketWriter().U8(state));
		Session o = Other(s);
		if (o == null)
			return;
		o.Send(otherType, new PacketWriter().I32(s.User.Seq).U8(state));
		if (state == 2 && o.RoomState == 2 && !s.Room.Playing)
		{
			PacketWriter p = new PacketWriter().U8(0).I32(2);
			foreach (Session m in s.Room.Members)
			{
				m.Score = 0;
				p.I32(m.User.Seq).Raw(SlotBlock(m.User));
			}
			s.Room.Playing = true;
			foreach (Session m in s.Room.Members)
				m.Send(MsgType.ROOM_START, p);
		}
	}

	// The first board to fill loses. ROOM_FINISH to both: [u8 n][(i32 seq, u8 1 won, i32 point,
	// i32 old point, u8 grade, u8 old grade, i32 next grade point, i32 money, i32 old money,
	// i32 rank)...], then each gets ROOM_FINISH_MISSION_DATA.
	void Finish(Room r, Session loser)
	{
		r.Playing = false;
		if (r.Members.Count == 2)
		{
			CountBattle(r.Members[0].User, r.Members[1].User, r.Members[0] != loser);
			CountBattle(r.Members[1].User, r.Members[0].User, r.Members[1] != loser);
		}
		List<int[]> before = new List<int[]>();
		foreach (Session m in r.Members)
		{
			User u = m.User;
			before.Add(new[] { u.Point, u.Grade, u.Money });
			if (m != loser)
			{
				u.Win++;
				u.Point += WinPoint;
				u.Money += WinMoney;
			}
			else
			{
				u.Lose++;
				u.Point = Math.Max(0, u.Point - LosePoint);
				u.Money += LoseMoney;
			}
			u.Battles++;
			u.BattleBest = Math.Max(u.BattleBest, m.Score);
			m.RoomState = 1;
		}
		PacketWriter p = new PacketWriter().U8(r.Members.Count);
		for (int i = 0; i < r.Members.Count; i++)
		{
			User u = r.Members[i].User;
			p.I32(u.Seq).U8(r.Members[i] != loser ? 1 : 0).I32(u.Point).I32(before[i][0]).U8(u.Grade).U8(before[i][1])
				.I32(u.NextGrade).I32(u.Money).I32(before[i][2]).I32(BattleRank(u));
		}
		foreach (Session m in r.Members)
		{
			m.Send(MsgType.ROOM_FINISH, p);
			m.Send(MsgType.ROOM_FINISH_MISSION_DATA, BattleMissions(m.User));
		}
	}
}
