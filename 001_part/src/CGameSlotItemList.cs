using UnityEngine;

/// <summary>
/// The equipped slot items: slot 0 holds the single game's item, slots 1 to 3 the network game's.
/// In a game a slot's gauge fills while it is Unusable; CGame moves it on to Usable when full, and
/// InitGauge starts it again after use.
/// </summary>
public class CGameSlotItemList
{
	public const int _SingleStartIndex	= 0;
	public const int _NetStartIndex		= 1;
	public const int _NetMaxIndex		= 3;

	public int _nMaxSingleIndex;
	public int _nMaxNetIndex;
	public CSlotItemInfo[] list;

	public CGameSlotItemList()
	{
		_nMaxSingleIndex = 1;
		_nMaxNetIndex = _NetMaxIndex;

		list = new CSlotItemInfo[_NetStartIndex + _NetMaxIndex];
		for(int i = 0; i < list.Length; i++)
		{
			list[i] = new CSlotItemInfo(-1);
		}
		Init();
	}

	public void Init()
	{
		for(int i = 0; i < list.Length; i++)
		{
			SetInfo(i, -1);
			list[i].remainCount = 0;
			ClearGauge(i);
		}
	}

	/// <summary>
	/// An empty slot travels in packets as (byte)-1, that is 255.
	/// </summary>
	public void SetInfo(int slot, int id)
	{
		if(id == byte.MaxValue)
		{
			id = -1;
		}

		list[slot].SetInfo(id);
		list[slot]._isRandomItem = (id == CSlotItemInfo.nSingleRandomItemID || id == CSlotItemInfo.nNetRandomItemID);
	}

	/// <summary>
	/// Layout: [u8 n][n × (u8 slot, u8 id)], slot as this list indexes it and id 255 for an empty
	/// slot; the same pairs as each player's part of the START packet. It is the whole equipped set
	/// (the MY_INFO slot block, the UPDATE_ITEM_EQUIP_SLOT reply), so the list is cleared first.
	/// </summary>
	public void DecodeData(byte[] buff)
	{
		Init();

		int count = buff[0];
		for(int i = 0; i < count; i++)
		{
			SetInfo(buff[1 + i * 2], buff[2 + i * 2]);
		}
	}

	public void SetCount(CInvenSlotItemList inven)
	{
		for(int i = 0; i < list.Length; i++)
		{
			if(list[i].id != -1)
			{
				list[i].remainCount = inven.list[list[i].id].remainCount;
			}
		}
	}

	public void SetItemStatus(int slot, eSlotItemStatus status)
	{
		list[slot]._status = status;
	}

	public void InitGauge(int slot)
	{
		list[slot]._currentGauge = 0;
		list[slot]._status = eSlotItemStatus.Unusable;
	}

	/// <summary>
	/// Single slots fill by play time, so the fill is counted from time (ms).
	/// </summary>
	public void InitGauge(int slot, int time)
	{
		InitGauge(slot);
		list[slot]._fillGaugeLastTime = time;
	}

	public void AddGauge(int slot, int amount)
	{
		list[slot]._currentGauge += amount;
	}

	public void AddGauge(int slot, int amount, int time)
	{
		AddGauge(slot, amount);
		list[slot]._fillGaugeLastTime = time;
	}

	/// <summary>
	/// The random item is the last id of its mode, so the roll covers every other item of the mode.
	/// The slot stays a random slot and goes back to the random item after use.
	/// </summary>
	public void ChangeRandomItem(CGame.GameMode mode, int slot)
	{
		if(mode == CGame.GameMode.Network)
		{
			list[slot].SetInfo(Random.Range(CSlotItemInfo.nStartNetItemID, CSlotItemInfo.nNetRandomItemID));
		}
		else
		{
			list[slot].SetInfo(Random.Range(CSlotItemInfo.nStartSingleItemID, CSlotItemInfo.nSingleRandomItemID));
		}
	}

	/// <summary>
	/// A game uses up one of each equipped item of its mode; an item with none left is not in the
	/// game. Infinity items are never used up.
	/// </summary>
	public void DecItemCount(CGame.GameMode mode)
	{
		int start = StartIndex(mode);

		for(int i = start; i < start + MaxIndex(mode); i++)
		{
			if(list[i].id == -1 || CSlotItemInfo.info[list[i].id, (int)eSlotItemInfoIndex.Infinity] == 1)
			{
				continue;
			}

			if(list[i].remainCount > 0)
			{
				list[i].remainCount--;
			}
			else
			{
				SetInfo(i, -1);
			}
		}
	}

	/// <summary>
	/// After a game: a random slot that turned into an item is random again and the gauges start
	/// from empty.
	/// </summary>
	public void ResetList(CGame.GameMode mode)
	{
		int start = StartIndex(mode);

		for(int i = start; i < start + MaxIndex(mode); i++)
		{
			if(list[i]._isRandomItem)
			{
				list[i].SetInfo(mode == CGame.GameMode.Network ? CSlotItemInfo.nNetRandomItemID : CSlotItemInfo.nSingleRandomItemID);
			}
			ClearGauge(i);
		}
	}

	public int GetNetworkSlotItemCount()
	{
		int count = 0;
		for(int i = _NetStartIndex; i < _NetStartIndex + _NetMaxIndex; i++)
		{
			if(list[i].id != -1)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Network slots holding an item that has a price.
	/// </summary>
	public int GetBattlePaidItemCount()
	{
		int count = 0;
		for(int i = _NetStartIndex; i < _NetStartIndex + _NetMaxIndex; i++)
		{
			if(list[i].id != -1 && CSlotItemInfo.info[list[i].id, (int)eSlotItemInfoIndex.Price] > 0)
			{
				count++;
			}
		}
		return count;
	}

	private int StartIndex(CGame.GameMode mode)
	{
		return (mode == CGame.GameMode.Network) ? _NetStartIndex : _SingleStartIndex;
	}

	private int MaxIndex(CGame.GameMode mode)
	{
		return (mode == CGame.GameMode.Network) ? _nMaxNetIndex : _nMaxSingleIndex;
	}

	private void ClearGauge(int slot)
	{
		list[slot]._status = eSlotItemStatus.InitGauge;
		list[slot]._currentGauge = 0;
		list[slot]._fillGaugeLastTime = 0;
		list[slot]._aniStartTime = 0;
	}
}
