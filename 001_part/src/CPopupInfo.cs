/*
 * Holds the localized popup texts and button layouts, loaded once when the type is initialized
 * through its static _instance. The constructor reads the TextAsset at Resources path XML/popup.
 * From each TextInfo element it fills strMsg, indexed [language, popup], and type, indexed by
 * popup. Index names each popup and doubles as the column and EnumIndex key, Type selects the
 * buttons PopupView draws, and Result records which one was pressed.
 */
using UnityEngine;
using System.Xml;


public sealed class CPopupInfo
{

	private CPopupInfo()
	{
		int     ii, jj;
		int     eEnumIndex = 0;
		// Every cell starts empty, so popups without a TextInfo row read as empty text; a TextInfo
		// row missing a Text_ attribute stores null, which is what GetAttribute returns for an
		// absent attribute.
		strMsg = new string[7, (int)(Index.Max)];
		for ( ii = 0 ; ii < 7 ; ii++ ) {
			for ( jj = 0 ; jj < (int)(Index.Max) ; jj++ ) {
				strMsg[ii, jj] = string.Empty;
			}
		}

		// Unlisted popups keep 0, which is Type.YesNo.
		type = new int[(int)(Index.Max)];
		for ( ii = 0 ; ii < (int)(Index.Max) ; ii++) {
			type[ii] = 0;
		}

		TextAsset xmlAsset;
		XmlTextReader xmlStart;
		xmlAsset = (TextAsset) Resources.Load( "XML/popup", typeof(TextAsset));
		xmlStart = new XmlTextReader (new System.IO.StringReader (xmlAsset.text));
		// With no resolver, external DTDs and entities are not fetched.
		xmlStart.XmlResolver = null;
		// Consumes the root start tag so the loop walks its children.
		xmlStart.ReadStartElement ();
		while (xmlStart.Read()) {
			switch (xmlStart.NodeType) {
				case XmlNodeType.Element:
				// EnumIndex must lie in 0 to 101, or the array stores throw; a non-numeric
				// EnumIndex or Type makes int.Parse throw. Example: EnumIndex 12 with Type 1 gives
				// NetworkError an Ok button.
				if (xmlStart.Name == "TextInfo") {
					eEnumIndex = int.Parse (xmlStart.GetAttribute ("EnumIndex"));
					type[eEnumIndex] = int.Parse (xmlStart.GetAttribute ("Type"));
					strMsg [(int)(Language.English), eEnumIndex] = xmlStart.GetAttribute ("Text_EN");
					strMsg [(int)(Language.Korean), eEnumIndex] = xmlStart.GetAttribute ("Text_KR");
					strMsg [(int)(Language.France), eEnumIndex] = xmlStart.GetAttribute ("Text_FR");
					strMsg [(int)(Language.German), eEnumIndex] = xmlStart.GetAttribute ("Text_DE");
					strMsg [(int)(Language.Japanese), eEnumIndex] = xmlStart.GetAttribute ("Text_JP");
					strMsg [(int)(Language.China), eEnumIndex] = xmlStart.GetAttribute ("Text_CN");
					strMsg [(int)(Language.Taiwan), eEnumIndex] = xmlStart.GetAttribute ("Text_TW");
                    break;
				}
				break;
			}
		}
		xmlStart.Close();
	}

	public static CPopupInfo _instance = new CPopupInfo();
	public static string[,]	strMsg;
	public static int[]		type;

	/// <summary>
	/// Values are the EnumIndex keys in the XML; Max sizes both arrays, so a new popup goes before
	/// Max with a matching XML row.
	/// </summary>
	public enum Index {
		GameMenu						=0,
		ConfirmNetworkConnect			=1,
		FailNetworkConnect				=2,
		FailGalrarexHub					=3,
		HubAlreadyConnected				=4,
		HubBlacklistUser				=5,
		FailServerCertificationHub		=6,
		FailServerCertificationAppVersion=7,
		NetworkNotice					=8,
		FailNickNameForbid				=9,
		FailNickNameDuplication			=10,
		FailRoomJoin					=11,
		NetworkError					=12,
		ConfirmBuyCostumeItem			=13,
		BuyNotEnoughMoney				=14,
		BuySuccess						=15,
		SuccessAddFriend				=16,
		CannotAddGuestFriend			=17,
		FailAddFriend					=18,
		FailedUpdateFriendFromHub		=19,
		CannotFindFriend				=20,
		AlreadyFriend					=21,
		MaxFriendReach					=22,
		EnterMoreWords					=23,
		CannotAddYourself				=24,
		CannotFindFriendInfo			=25,
		ConfirmDeleteFriend				=26,
		ConfirmDeleteFriendSuccess		=27,
		ConfirmDeleteFriendFail			=28,
		ConfirmSendBattleReq			=29,
		FailBattleReq1					=30,
		FailBattleReq2					=31,
		FailBattleReq3					=32,
		FailBattleReq					=33,
		WaitBattleReq					=34,
		RecvBattleReq					=35,
		ConfirmBattleCancel				=36,
		ConfirmBattleCaenceledbyFriend	=37,
		ConfirmBattleCaenceledbyYou		=38,
		ConfirmBattleCaenceledbyTimeout	=39,
		NoRoomLeft						=40,
		RoomAlreadyFull					=41,
		ConfirmNotEnoughItem			=42,
		ConfirmOverMaxQuantity			=43,
		ConfirmNotEnoughMoney			=44,
		ConfirmNotEmptySlot				=45,
		FailEquipItem					=46,
		RestartGame						=47,
		ExitGame						=48,
		FailSelectChannel				=49,
		ChannelCannotEnter				=50,
		ConfirmAlreadyHaveItem			=51,
		CannotBuyByCoin					=52,
		ConfirmNotEnoughNetMoney		=53,
		ConfirmBuyItem					=54,
		UnvalidItem						=55,
		ConfirmUnknownItem				=56,
		ConfirmDontPurchase				=57,
		UnknownError					=58,
		GuestAddFriend_Ready			=59,
		GuestAddFriend_List				=60,
		GuestRankingpage				=61,
		GuestShops						=62,
		OfflineEnterMainmenu			=63,
		OfflineBackfromsinglewaiting	=64,
		OfflineMenutouched				=65,
		OfflineEnterWhileGameing		=66,
		NetworkErrorNotinsingle			=67,
		NetworkErrorInsingle			=68,
		NetworkErrorInBattle			=69,
		SameHubIdLogIn					=70,
		NetworkTimeout					=71,
		NetworkRetrySuccess				=72,
		NetworkRetryNoConnection		=73,
		NetworkRetryBadConnection		=74,
		InfoTutorial					=75,
		ReviewSingleMission				=76,
		ReviewOnline50Win				=77,		// 온라인 50승시
		ReviewOnline100Win				=78,		// 온라인 100승시
		ReviewOnline200Win				=79,		// 온라인 200승시
		CommErrorPacket					=80,		// 패킷 리턴값 에러
		OtherPlayerNetworkEnded			=81,
		ServerCheck						=82,
		PaidSystemError					=83,
		ConfirmBuyCoin					=84,
		PaidAlreadyPaid					=85,
		PaidCheckError					=86,
		GetCoinFromAdd					=87,
		BetaTimeError					=88,
		PaidWrongAppID					=89,
		PaidWrongPID					=90,
		PaidWrongUserInfo				=91,
		ReviewOnline5Win				=92,		// 온라인 5승시
		ReviewOnline20Win				=93,		// 온라인 20승시
		RecommandVersionUpdate			=94,		// 업데이트 권장
		LocalPushDay24_1				=95,
		LocalPushDay24_2				=96,
		LocalPushDay72_1				=97,
		LocalPushDay72_2				=98,
		LocalPushDay120_1				=99,
		LocalPushDay120_2				=100,
		ShopHubLoginNotice				=101,
		Max								=102,	// 팝업 갯수
	}
	/// <summary>
	/// Stored as int in type; PopupView puts the first result on Button1 and the second on Button2,
	/// and Ok and Cancel show Button1 only.
	/// </summary>
	public enum Type {
		YesNo							=0,
		Ok								=1,
		Cancel							=2,
		HubloginLater					=3,
		RetryPlayoffline				=4,
		Max								=5,
	}
	/// <summary>
	/// Null means no button has been resolved yet; InputEndedResult resets to it before mapping the
	/// press.
	/// </summary>
	public enum Result {
		Null							=0,
		Ok,
		Yes,
		No,
		Cancel,
		HubLogin,
		Later,
		Retry,
		PlayOffline,
		Max,
	}
}
