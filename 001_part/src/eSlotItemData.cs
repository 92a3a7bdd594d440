/// <summary>
/// Columns of CSlotItemInfo.info read by name.
/// </summary>
public enum eSlotItemData
{
	SlotEvent = (int)eSlotItemInfoIndex.EventType,
}
