using UnityEngine;

/// <summary>
/// Picks the item of a new item block by the chances CItemInfo.SetTotalProb set for the game.
/// </summary>
public static class CItemGenerator
{
	public static CItem GoodItemInBoard()
	{
		return new CItem(PickItem(ItemFuncType.Good), CGame.gameType, CGame.gameMode);
	}

	/// <summary>
	/// Returns the ItemIndex of a bad item.
	/// </summary>
	public static int BadItemInBoard()
	{
		return (int)PickItem(ItemFuncType.Bad);
	}

	private static ItemIndex PickItem(ItemFuncType funcType)
	{
		// A roll below the total weight lands on the item whose weight range holds it. Example:
		// weights 30 and 70 with a roll of 45 give the second item.
		int roll = Random.Range(0, CItemInfo.TotalBoardProb[(int)funcType]);

		for(int i = 1; i < (int)ItemIndex.Max; i++)
		{
			if(CItemInfo.FuncType[(int)CGame.gameType, (int)CGame.gameMode, i] == (int)funcType)
			{
				roll -= CItemInfo.BoardProb[i];
				if(roll < 0)
				{
					return (ItemIndex)i;
				}
			}
		}

		return ItemIndex.Null;
	}
}
