/// <summary>
/// The item on a board cell: its ItemIndex and whether CItemInfo lists it as good or bad for the
/// game type and mode it was made in.
/// </summary>
public class CItem
{
	public ItemIndex index;
	public ItemFuncType funcType;

	public CItem(ItemIndex index, CGame.GameType type, CGame.GameMode mode)
	{
		this.index = index;
		funcType = (ItemFuncType)CItemInfo.FuncType[(int)type, (int)mode, (int)index];
	}
}
