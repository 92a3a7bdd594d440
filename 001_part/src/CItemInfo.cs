/// <summary>
/// Board item table from XML/ItemBlock, per game type, game mode and ItemIndex: whether the item is
/// good or bad, whether popping it keeps the combo and scores, its chance to be made on the board
/// and how long its event runs (ms). The XML ids are ItemIndex - 1, as XmlBalancing stores them.
/// </summary>
public static class CItemInfo
{
	/// <summary>
	/// Event type of each ItemIndex. The two enums share their order, so the index maps to itself.
	/// </summary>
	public static int[] GameItemEventTypeSet;
	public static int[,,] ItemPropertyIncCombo;
	public static int[,,] ItemPropertyIncScore;
	public static int[,,] FuncType;
	public static int[,,] RunningTime;
	private static int[,,] _probField;

	/// <summary>
	/// Chance weight of each ItemIndex on the board in the current game, and their sums per
	/// ItemFuncType; both set by SetTotalProb.
	/// </summary>
	public static int[] BoardProb;
	public static int[] TotalBoardProb;

	static CItemInfo()
	{
		GameItemEventTypeSet = new int[(int)ItemIndex.Max];
		for(int i = 0; i < (int)ItemIndex.Max; i++)
		{
			GameItemEventTypeSet[i] = i;
		}

		ItemPropertyIncCombo = new int[(int)CGame.GameType.Max, (int)CGame.GameMode.Max, (int)ItemIndex.Max];
		ItemPropertyIncScore = new int[(int)CGame.GameType.Max, (int)CGame.GameMode.Max, (int)ItemIndex.Max];
		FuncType = new int[(int)CGame.GameType.Max, (int)CGame.GameMode.Max, (int)ItemIndex.Max];
		RunningTime = new int[(int)CGame.GameType.Max, (int)CGame.GameMode.Max, (int)ItemIndex.Max];
		_probField = new int[(int)CGame.GameType.Max, (int)CGame.GameMode.Max, (int)ItemIndex.Max];

		XmlBalancing xml = new XmlBalancing("XML/ItemBlock");
		xml.LoadItemBlockData(ref FuncType, "FuncType");
		xml.LoadItemBlockData(ref ItemPropertyIncCombo, "IncCombo");
		xml.LoadItemBlockData(ref ItemPropertyIncScore, "IncScore");
		xml.LoadItemBlockData(ref _probField, "ProbField");
		xml.LoadItemBlockData(ref RunningTime, "RunningTime");

		BoardProb = new int[(int)ItemIndex.Max];
		TotalBoardProb = new int[2];
	}

	/// <summary>
	/// Empty on purpose: the first call runs the static constructor, which loads the table.
	/// </summary>
	public static void FirstCall()
	{
	}

	public static void SetTotalProb(CGame.GameType type, CGame.GameMode mode, CEquipCostume costume)
	{
		int i;

		for(i = 0; i < (int)ItemIndex.Max; i++)
		{
			BoardProb[i] = _probField[(int)type, (int)mode, i];
		}

		// A worn costume with a board item ability names an item by its parameter: Disappear keeps
		// it off the board, Appear doubles its chance.
		for(i = 0; i < costume.costumeID.Length; i++)
		{
			int index = costume.GetBoardItemIndex(i, eCostumeAbiilityType.BoardItemDisappear);
			if(index != -1)
			{
				BoardProb[index] = 0;
			}

			index = costume.GetBoardItemIndex(i, eCostumeAbiilityType.BoardItemAppear);
			if(index != -1)
			{
				BoardProb[index] *= 2;
			}
		}

		TotalBoardProb[(int)ItemFuncType.Good] = 0;
		TotalBoardProb[(int)ItemFuncType.Bad] = 0;
		for(i = 1; i < (int)ItemIndex.Max; i++)
		{
			TotalBoardProb[FuncType[(int)type, (int)mode, i]] += BoardProb[i];
		}
	}
}
