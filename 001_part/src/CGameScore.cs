/*
 * Holds a static table of integer score parameters, with rows picked by game type and columns by
 * DataIndex; GetData casts both enums to read one cell.
 */
using UnityEngine;
using Common;

public sealed class CGameScore
{
	private CGameScore()
	{
		
	}

	//----------------------------------------------
	// 数値データ
	//----------------------------------------------
	public static int[,] _GameScoreData = new int[,]{
		{	// NORMAL
			4,
			1,
			2,
		},
	};

	public enum DataIndex
	{
		BaseScore,
		AddBlockWeighted,
		ComboWeighted,

		/// <summary>
		/// DataIndexMax counts the three columns and is not itself a readable column.
		/// </summary>
		DataIndexMax
	}

	public static CGameScore _instance = new CGameScore();

	public static int GetData(CGame.GameType type , DataIndex index)
	{
		// Only row 0 is filled, so a type that does not cast to 0 is out of range and throws.
		return _GameScoreData[(int)type , (int)index];
	}


}
