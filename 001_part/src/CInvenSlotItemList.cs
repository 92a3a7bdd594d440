/// <summary>
/// The slot items the player owns, indexed by slot item id, with the count left of each. The
/// shops list single items from _SingleStartIndex and network items from _NetStartIndex.
/// </summary>
public class CInvenSlotItemList
{
	public const int _SingleStartIndex	= CSlotItemInfo.nStartSingleItemID;
	public const int _NetStartIndex		= CSlotItemInfo.nStartNetItemID;
	/// <summary>
	/// Most of one item a player can hold.
	/// </summary>
	public const int _nMaxCount			= 99;

	public CSlotItemInfo[] list;

	public CInvenSlotItemList()
	{
		list = new CSlotItemInfo[CSlotItemInfo.nEndNetItemID];
		for(int i = 0; i < list.Length; i++)
		{
			list[i] = new CSlotItemInfo(i);
		}
	}

	/// <summary>
	/// Layout of the MY_INFO_INVEN_SLOT reply: [u8 n][n × (u8 id, u8 count)]. It lists every item
	/// owned, so every other count is 0.
	/// </summary>
	public void DecodeData(byte[] buff)
	{
		for(int i = 0; i < list.Length; i++)
		{
			list[i].remainCount = 0;
		}

		int count = buff[0];
		for(int i = 0; i < count; i++)
		{
			list[buff[1 + i * 2]].remainCount = buff[2 + i * 2];
		}
	}
}
