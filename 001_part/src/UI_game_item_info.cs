using UnityEngine;

/// <summary>
/// Lookup table for the item info atlas. It has three rows, matched by position with Index.
/// </summary>
public class UI_game_item_info {

	public static int[,] info = {
		{ 1,199,406,199,0,0 },			//BG_MINE
		{ 1,402,406,202,0,0 },			//BG_ENEMY
		{ 1,511,129,91,0,0 },			//I_VS
	};

    /// <summary>
    /// I_VS must stay third to keep the 129 by 91 row.
    /// </summary>
    public enum Index
    {
        BG_MINE,					
        BG_ENEMY,						
		I_VS,	// VS MARK


        //MAX
        Max        //MaxEound
    };
}
