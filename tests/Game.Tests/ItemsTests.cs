using System.Collections.Generic;
using RenvoDex;
using UnityEngine;
using Xunit;

// Items, slot items, balancing, missions and countries, as CGame, the decoders and the hub use them.
public class ItemsTests
{
	[Fact]
	public void BalancingAndMissionFilesReachCGame()
	{
		CGame.GameSetting(CGame.GameType.Arrange3, CGame.GameMode.Single);
		CGame.Config();

		// XML/SingleGameBalancing: startBlockNum 4.
		Assert.Equal(4, CGame.currentNumOfBlocks);
		// XML/mission: the first mission is to score 1000.
		Assert.Equal(eSingleMissionType.ReachScore, SaveData.myInfo.singleMission.GetCurrentMission().eMissionType);
		Assert.Equal(1000, SaveData.myInfo.singleMission.GetMissionParam1());
	}

	[Fact]
	public void AGoodItemFiresItsEventWhichEndsAfterItsDuration()
	{
		CGame.GameSetting(CGame.GameType.Arrange3, CGame.GameMode.Single);
		CItemInfo.SetTotalProb(CGame.gameType, CGame.gameMode, new CEquipCostume());
		CItem item;
		do
		{
			item = CItemGenerator.GoodItemInBoard();
			Assert.Equal(ItemFuncType.Good, item.funcType);
		}
		while (CItemInfo.RunningTime[0, 0, (int)item.index] == 0);
		int duration = CItemInfo.RunningTime[0, 0, (int)item.index];

		// As CGame.SetGameItemEvent starts it and RunItemEvent ends it.
		CGameItemEvent itemEvent = CGame._myItemEvent[CItemInfo.GameItemEventTypeSet[(int)item.index]];
		itemEvent.Start(eGameItemType.Board, (int)item.index, 1000, Vector3.zero, CGame.gameType, CGame.gameMode);

		Assert.True(itemEvent.isRunning);
		Assert.True(itemEvent.IsRunning(1000 + duration - 1));
		Assert.False(itemEvent.IsRunning(1000 + duration));
	}

	[Fact]
	public void SlotListsDecodeThePacketsOfTheStandInServer()
	{
		// ROOM_START: [u8 0][i32 n][n x (i32 seq, u8 count, count x (u8 slot, u8 id))]; the other
		// player is 7, with 136 in slot 1 and the random item in slot 3.
		CNetwork.Init();
		CNetwork.roomInfo.otherUserInfo.nSEQ = 7;
		CNetwork.roomInfo.DecodeRoomStart(new byte[] { 0, 0, 0, 0, 2, 0, 0, 0, 3, 1, 1, 128, 0, 0, 0, 7, 2, 1, 136, 3, 139 });
		CGameSlotItemList other = CNetwork.roomInfo.otherUserInfo.slotItem;
		Assert.Equal(new int[] { -1, 136, -1, 139 }, System.Array.ConvertAll(other.list, s => s.id));
		Assert.Equal(CSlotItemInfo.info[136, (int)eSlotItemInfoIndex.Gauge], other.list[1].gaugeTerms);
		Assert.True(other.list[3]._isRandomItem);

		// The MY_INFO slot block [u8 n][n x (u8 slot, u8 id)] and MY_INFO_INVEN_SLOT
		// [u8 n][n x (u8 id, u8 count)].
		Document.myGameSlotItem.DecodeData(new byte[] { 2, 0, 1, 1, 129 });
		Document.myInvenSlotItem.DecodeData(new byte[] { 2, 1, 5, 129, 3 });
		Document.myGameSlotItem.SetCount(Document.myInvenSlotItem);
		Assert.Equal(5, Document.myGameSlotItem.list[0].remainCount);
		Assert.Equal(3, Document.myGameSlotItem.list[1].remainCount);
	}

	// Every country the hub has a flag for keeps it through its numeric code; an unknown code is
	// "not set", which shows the flag of 410.
	[Fact]
	public void CountryCodesGoToTheirFlagIndexAndBack()
	{
		Assert.Equal(410, CCountryInfo.GetCountry3Digit("kr"));
		Assert.Equal(120, CCountryInfo.GetCountryImgIndex(410));
		foreach (KeyValuePair<string, int> flag in DRATADEXHub.countries)
		{
			Assert.Equal(flag.Value, CCountryInfo.GetCountryImgIndex(CCountryInfo.GetCountry3Digit(flag.Key)));
		}

		Assert.Equal(-1, CCountryInfo.GetCountry3Digit("ZZ"));
		Assert.Equal(120, CCountryInfo.GetCountryImgIndex(-1));
	}

	// A bad item block holds one of the bad items that have a chance in the game.
	[Fact]
	public void BadItemsComeOnlyFromTheBadItemsWithAChance()
	{
		CGame.GameSetting(CGame.GameType.Arrange3, CGame.GameMode.Single);
		CItemInfo.SetTotalProb(CGame.gameType, CGame.gameMode, new CEquipCostume());

		for (int i = 0; i < 100; i++)
		{
			int bad = CItemGenerator.BadItemInBoard();
			Assert.Equal(ItemFuncType.Bad, new CItem((ItemIndex)bad, CGame.gameType, CGame.gameMode).funcType);
			Assert.True(CItemInfo.BoardProb[bad] > 0, ((ItemIndex)bad).ToString());
		}
	}

	// The attack row a battle combo sends by (CGame.ComboAttackToOtherPlayer) is read for every
	// block count from the start count up to the most, and must name one of the three rows.
	[Fact]
	public void EveryChannelNamesAnAttackRowForEachBlockCount()
	{
		for (int channel = 0; channel < 4; channel++)
		{
			int start = CGameBalancing.GetData(CGame.GameType.Arrange3, CGame.GameMode.Network, (eChannelType)channel, eBalancingDataIndex.InitBlockNum);
			int most = CGameBalancing.GetData(CGame.GameType.Arrange3, CGame.GameMode.Network, (eChannelType)channel, eBalancingDataIndex.MaxBlockNum);
			Assert.InRange(most - start, 0, 4);
			for (int added = 0; added <= most - start; added++)
			{
				Assert.InRange(CGameBalancing.GetData(CGame.GameType.Arrange3, CGame.GameMode.Network, (eChannelType)channel, eBalancingDataIndex.AttackLine + added), 1, 3);
			}
		}
	}

	// A game uses up one of each item, drops an item with none left, never uses up an infinity
	// item; a random slot that turned into an item is random again after the game.
	[Fact]
	public void AGameUsesUpSlotItemsAndResetsRandomSlots()
	{
		CGameSlotItemList slots = new CGameSlotItemList();
		slots.DecodeData(new byte[] { 3, 1, 128, 2, 129, 3, 139 });
		slots.list[2].remainCount = 1;
		slots.list[3].remainCount = 0;

		slots.DecItemCount(CGame.GameMode.Network);
		Assert.Equal(new int[] { -1, 128, 129, -1 }, System.Array.ConvertAll(slots.list, s => s.id));
		Assert.Equal(0, slots.list[2].remainCount);

		slots.SetInfo(3, CSlotItemInfo.nNetRandomItemID);
		slots.ChangeRandomItem(CGame.GameMode.Network, 3);
		Assert.InRange(slots.list[3].id, CSlotItemInfo.nStartNetItemID, CSlotItemInfo.nNetRandomItemID - 1);
		slots.ResetList(CGame.GameMode.Network);
		Assert.Equal(CSlotItemInfo.nNetRandomItemID, slots.list[3].id);
	}
}
