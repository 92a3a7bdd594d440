/// <summary>
/// The slot item table from XML/SlotItem, indexed by slot item id, and one slot item as the slot
/// and inventory lists hold it. Single items have ids 0 to 6 and network items 128 to 139, both
/// in eSlotItemIndex order with the random item last; the random item turns into one of the other
/// items of its mode when its gauge is full.
/// </summary>
public class CSlotItemInfo
{
	/// <summary>
	/// Column indices: number, name and kind into statisticData, the others into info.
	/// </summary>
	public enum Para
	{
		number		= (int)eStatisticDataType.EventName,
		name		= (int)eStatisticDataType.Param1,
		kind		= (int)eStatisticDataType.Param2,
		Image		= (int)eSlotItemInfoIndex.ImgIndex,
		Cost		= (int)eSlotItemInfoIndex.Price,
		BuyQuantity	= (int)eSlotItemInfoIndex.Quantity,
		HideCount	= (int)eSlotItemInfoIndex.Infinity,
	}

	public enum Name
	{
		SPRITE = (int)eSlotItemInfoIndex.ImgIndex,
	}

	public const int nStartSingleItemID		= 0;
	public const int nSingleRandomItemID	= 6;
	public const int nStartNetItemID		= 128;
	public const int nNetRandomItemID		= 139;
	/// <summary>
	/// One past the last id.
	/// </summary>
	public const int nEndNetItemID			= 140;

	/// <summary>
	/// [id, eSlotItemInfoIndex]. Target 0 is used on the own board, 1 is sent to the opponent. The
	/// gauge of a single item fills in ms of play, of a network item by the balancing fill amounts
	/// per scoring move; duration is the ms an effect sent to the opponent runs. Infinity 1 is
	/// an item that is never used up and cannot be bought.
	/// </summary>
	public static int[,] info;
	public static string[,] statisticData;
	/// <summary>
	/// [language, id]: the name and the effect of each item.
	/// </summary>
	public static string[,] description1;
	public static string[,] description2;

	public int id;
	public int imgIndex;
	public int gaugeTerms;
	public int remainCount;
	public int _currentGauge;
	public int _fillGaugeLastTime;
	public int _aniStartTime;
	public eSlotItemStatus _status;
	public bool _isRandomItem;

	static CSlotItemInfo()
	{
		info = new int[nEndNetItemID, (int)eSlotItemInfoIndex.Max];
		statisticData = new string[nEndNetItemID, (int)eStatisticDataType.Max];
		description1 = new string[(int)eLanguageType.Max, nEndNetItemID];
		description2 = new string[(int)eLanguageType.Max, nEndNetItemID];

		XmlBalancing xml = new XmlBalancing("XML/SlotItem");
		xml.LoadSlotItemData(ref info, ref statisticData);
		xml.LoadDescription(ref description1, ref description2);
	}

	public CSlotItemInfo(int id)
	{
		SetInfo(id);
	}

	/// <summary>
	/// -1 is an empty slot.
	/// </summary>
	public void SetInfo(int id)
	{
		this.id = id;
		if(id == -1)
		{
			imgIndex = 0;
			gaugeTerms = 0;
		}
		else
		{
			imgIndex = info[id, (int)eSlotItemInfoIndex.ImgIndex];
			gaugeTerms = info[id, (int)eSlotItemInfoIndex.Gauge];
		}
	}
}
