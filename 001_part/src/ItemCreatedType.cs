/// <summary>
/// Items are created InSlot, InBoard or Both; there is no Max.
/// </summary>
public enum ItemCreatedType
{
    InSlot,
    InBoard,
    Both,
}
