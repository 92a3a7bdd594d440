/*
 * Holds one reward decoded from a server buffer: money totals, granted costumes, slot-item counts
 * and an optional popup message.
 */
using UnityEngine;

public class CReward
{
	public eRewardType type;

	public int nTotalMoney;	// 전체 보유 재화	
	public int nDiffMoney;	// 획득한 재화량

	public int[] nCostumeID;

	public int[] nSlotID;
	public int[] nSlotItemTotalCount;
	public int[] nSlotItemDiffCount;

	public string msg;		// 보상알림 팝업 메세지
	public bool bNextReward;

	public CReward()
	{
	}

	public void Init()
	{
		type = eRewardType.Max;
		nTotalMoney = 0;
		nDiffMoney = 0;

		nCostumeID = null;
		nSlotID = null;
		nSlotItemTotalCount = null;
		nSlotItemDiffCount = null;

		bNextReward = false;
	}

	/// <summary>
	/// Reads from offset 1: two 4-byte money values, a costume count byte plus 4 bytes each, a slot
	/// count byte plus 12 bytes each, then a message flag byte. Each section overwrites type in
	/// that order, so slot items beat costumes and costumes beat coins; with none of them, type
	/// keeps its earlier value.
	/// </summary>
	public void DecodeData(byte[] buff)
	{
		int index = 1; 
		int count = 0;
		int len = 0;
		
		// 재화량
		nTotalMoney = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		nDiffMoney = CNetUtil.BytesToInt32(buff, index);
		index += 4;

		if (nDiffMoney > 0)
			type = eRewardType.Coin;
		
		// 의상
		len = buff[index];
		index ++;
		
		if (len > 0) {
			type = eRewardType.Costume;
			nCostumeID = new int[len];
		}

		for (int i = 0; i < len; i ++)
		{
			nCostumeID[i] = CNetUtil.BytesToInt32(buff, index);
			index += 4;
		}

		// 슬롯
		len = buff[index];
		index ++;
				
		if (len > 0) {
			type = eRewardType.SlotItem;
			nSlotID = new int[len];
			nSlotItemTotalCount = new int[len];
			nSlotItemDiffCount = new int[len];
		}

		for (int i = 0; i < len; i ++)
		{
			nSlotID[i] = CNetUtil.BytesToInt32(buff, index);
			index += 4;
			nSlotItemTotalCount[i] = CNetUtil.BytesToInt32(buff, index);
			index += 4;
			nSlotItemDiffCount[i] = CNetUtil.BytesToInt32(buff, index);
			index += 4;
		}

		// 보상 알림 팝업 메세지
		len = buff[index];
		index ++;
		
		// Only flag 1 reads a length byte and that many message bytes, and sets bNextReward.
		if (len == 1)
		{
			count = buff[index];
			index ++;
			
			msg = CNetUtil.BytesToString(buff, index, count);
			index += count;

			bNextReward = true;
		}		
	}
}
