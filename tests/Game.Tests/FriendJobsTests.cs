using System.Linq;
using UnityEngine;
using Xunit;

public class FriendJobsTests
{
	// Two hub members on one device: player2 plays once, then player1 logs in. In the single wait
	// room player1 searches the hub's users for a friend (an empty name sends nothing, an unknown
	// name is refused, player2 is added), sorts the list and opens the friend's info with its two
	// tabs; in the network wait room the list sorts by grade and the friend is deleted from the
	// info.
	[Fact]
	public void FriendsFromTheHubInBothWaitRooms()
	{
		if (FreshDevice.Isolate(this))
			return;
		using (FreshDevice device = new FreshDevice())
		{
			const string single = "Scene/GameSingleWaitRoom(Clone)/", net = "Scene/GameNetWaitRoom(Clone)/", info = "PopupScene/FriendInfo(Clone)/";
			device.LogInAndTakeDailyReward("player2", "pass2");
			device.Play("key Escape");
			device.Until(() => GameObject.Find("Scene/Title(Clone)") != null);
			device.Play("frames 5", "tap Scene/Title(Clone)/Game", "type player1", "type pass1");
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.DailyReward);
			device.Play("tap PopupScene/DailyReward(Clone)/Okay");
			device.Until(() => !PopupSceneManager.bPopupSceneOn);

			device.Play("tap Scene/MainMenu(Clone)/Single Play");
			device.Until(() => GameObject.Find(single + "Add Friend") != null);
			Assert.Equal(new[] { "player1" }, Document.friendList.list.Cast<CFriend>().Select(f => f.nickName));
			device.Play("tap " + single + "Add Friend");
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.AddFriend);
			Assert.Equal(new[] { "player2" }, Document.hubFriendList.hubList.Cast<CHubFriend>().Select(f => f.name));
			device.Play("tap PopupScene/AddFriend(Clone)/TextBox", "type ");
			device.Play("tap PopupScene/AddFriend(Clone)/TextBox", "type nobody");
			device.Answer(CPopupInfo.Index.CannotFindFriend);
			device.Play("tap PopupScene/AddFriend(Clone)/TextBox", "type player2");
			device.Answer(CPopupInfo.Index.SuccessAddFriend);
			device.Play("key Escape");
			device.Until(() => !PopupSceneManager.bPopupSceneOn);
			device.Until(() => Document.friendList.count == 2);

			device.Play("tap " + single + "FriendListSortWeekly");
			Assert.Equal(CFriendList.eComparerType.SingleWeeklyScore, Document.friendList.currentComparer);
			device.Play("tap " + single + "FriendListSort");
			Assert.Equal(CFriendList.eComparerType.SingleScore, Document.friendList.currentComparer);
			device.Play("tap " + single + "FriendList/BG" + Row("player2"));
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.FriendInfo);
			Assert.NotNull(GameObject.Find(info + "Score"));
			Assert.Null(GameObject.Find(info + "Point"));
			device.Play("tap " + info + "TapBattle");
			Assert.NotNull(GameObject.Find(info + "Point"));
			Assert.Null(GameObject.Find(info + "Score"));
			device.Play("tap " + info + "Back");
			device.Until(() => !PopupSceneManager.bPopupSceneOn);

			device.Play("key Escape");
			device.Until(() => GameObject.Find("Scene/MainMenu(Clone)") != null);
			device.Play("tap Scene/MainMenu(Clone)/Network Play");
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.ChannelSelect);
			device.Play("tap PopupScene/ChannelSelect(Clone)/channel1");
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.Tutorial);
			// The network tutorial has two pages.
			device.Play("tap PopupScene/Tutorial(Clone)/AniRoot/Button");
			device.Frames(30);
			device.Play("tap PopupScene/Tutorial(Clone)/AniRoot/Button");
			device.Until(() => !PopupSceneManager.bPopupSceneOn);
			device.Play("tap " + net + "FriendListSortGrade");
			Assert.Equal(CFriendList.eComparerType.Point, Document.friendList.currentComparer);
			device.Play("tap " + net + "FriendList/BG" + Row("player2"));
			device.Until(() => FreshDevice.PopupScene == PopupSceneType.FriendInfo);
			Assert.NotNull(GameObject.Find(info + "Point"));
			device.Play("tap " + info + "Delete");
			device.Answer(CPopupInfo.Index.ConfirmDeleteFriend);
			device.Answer(CPopupInfo.Index.ConfirmDeleteFriendSuccess);
			device.Until(() => !PopupSceneManager.bPopupSceneOn);
			Assert.Equal(new[] { "player1" }, Document.friendList.list.Cast<CFriend>().Select(f => f.nickName));
			Assert.Empty(UnityEngine.Debug.Exceptions);
		}
	}

	// A battle request that comes while another's popup is open is refused on its own (FriendBattle):
	// the first stays to be answered, the server's answer to the refusal leaves it, and once its
	// requester cancels it the next request is offered again.
	[Fact]
	public void ASecondBattleRequestIsRefusedWhileTheFirstWaits()
	{
		using (new Servers())
		using (new Member("player1", "pass1"))
		{
			FriendBattle battle = SceneManager.script._friendBattle;
			Receive(PacketMessageType.COMM_BATTLE_REQ, 7, "A");
			Assert.Equal(CPopupInfo.Index.RecvBattleReq, CPopupController.GetCurrentPopup().index);
			Receive(PacketMessageType.COMM_BATTLE_REQ, 8, "B");
			Receive(PacketMessageType.COMM_BATTLE_CANCEL_S, 8, "B");
			Assert.Equal(CPopupInfo.Index.RecvBattleReq, CPopupController.GetCurrentPopup().index);
			Assert.Equal(7, battle.friendBattleReq.Seq);

			Receive(PacketMessageType.COMM_BATTLE_CANCEL_S, 7, "A");
			Assert.Equal(CPopupInfo.Index.ConfirmBattleCaenceledbyFriend, CPopupController.GetCurrentPopup().index);
			Device.Tap("Popup/Button1");
			Receive(PacketMessageType.COMM_BATTLE_REQ, 9, "C");
			Assert.Equal(CPopupInfo.Index.RecvBattleReq, CPopupController.GetCurrentPopup().index);
			Assert.Equal(9, battle.friendBattleReq.Seq);
		}
	}

	// A friend battle packet as the server frames it: [i32 seq][u8 n][nick].
	static void Receive(PacketMessageType type, int seq, string nickName)
	{
		byte[] name = CNetUtil.StringToBytes(nickName);
		byte[] msg = new byte[5 + name.Length];
		CNetUtil.Int32ToBytes(seq).CopyTo(msg, 0);
		msg[4] = (byte)name.Length;
		name.CopyTo(msg, 5);
		CNetwork.PostPacket(new PacketInfo((byte)type, msg));
		Device.Frames(2);
	}

	static int Row(string nickName)
	{
		for (int i = 0; i < Document.friendList.count; i++)
		{
			if (Document.friendList.GetByIndex(i).nickName == nickName)
				return i;
		}
		return -1;
	}
}
