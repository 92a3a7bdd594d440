/*
 * Lists the item-slot screen's elements, each enum value being its row number in info; every row
 * holds six integers, and all rows here end in two zeros.
 */
using UnityEngine;

public class UI_itemslot
{
    public enum Index
    {
        I_NETWORK_TAPE=0,
        I_BOARD,
        I_PAUSE,
        I_PAUSE_CHANGE,
        I_X5,
        B_ADD,
        B_ADD_CHANGE,
        B_BUY,
        B_BUY_CHANGE,
        FREE,
        MONEY_HEART,
        /// <summary>
        /// The ten money digits and the ten lock digits are consecutive, so digit d is N_MONEY_0 +
        /// d; for 7 that is 11 + 7 = 18, N_MONEY_7, row {678, 677, 24, 35, 0, 0}.
        /// </summary>
        N_MONEY_0,	// Symbol
        N_MONEY_1,
        N_MONEY_2,
        N_MONEY_3,
        N_MONEY_4,
        N_MONEY_5,
        N_MONEY_6,
        N_MONEY_7,
        N_MONEY_8,
        N_MONEY_9,
        N_LOCK_0,	// Symbol
        N_LOCK_1,
        N_LOCK_2,
        N_LOCK_3,
        N_LOCK_4,
        N_LOCK_5,
        N_LOCK_6,
        N_LOCK_7,
        N_LOCK_8,
        N_LOCK_9,
        /// <summary>
        /// N_LOCK_INFINITE sits right after N_LOCK_9, so N_LOCK_0 + 10 reaches it.
        /// </summary>
        N_LOCK_INFINITE,
        I_ENTERED_0,
        I_ENTERED_1,
        I_BOX,
        Max,
    }
	
/// <summary>
/// Holds 35 rows, one per member before Max; a row added or removed without its member misaligns
/// every later entry.
/// </summary>
public static int[,] info = new int[,]{{1, 802, 483, 160, 0, 0}, {1, 641, 960, 641, 0, 0}, {837, 709, 66, 67, 0, 0}, {905, 709, 66, 67, 0, 0}, {719, 744, 21, 26, 0, 0}, {526, 715, 47, 37, 0, 0}, {575, 715, 47, 37, 0, 0}, {363, 905, 143, 102, 0, 0}, {508, 905, 143, 102, 0, 0}, {758, 677, 77, 35, 0, 0}, {486, 717, 38, 39, 0, 0}, {486, 677, 28, 35, 0, 0}, {516, 677, 20, 35, 0, 0}, {538, 677, 27, 35, 0, 0}, {567, 677, 26, 35, 0, 0}, {595, 677, 27, 35, 0, 0}, {624, 677, 25, 35, 0, 0}, {651, 677, 25, 35, 0, 0}, {678, 677, 24, 35, 0, 0}, {704, 677, 25, 35, 0, 0}, {731, 677, 25, 35, 0, 0}, {486, 744, 20, 26, 0, 0}, {508, 744, 12, 26, 0, 0}, {522, 744, 19, 26, 0, 0}, {543, 744, 18, 26, 0, 0}, {563, 744, 20, 26, 0, 0}, {585, 744, 17, 26, 0, 0}, {604, 744, 17, 26, 0, 0}, {623, 744, 17, 26, 0, 0}, {642, 744, 18, 26, 0, 0}, {662, 744, 17, 26, 0, 0}, {681, 744, 36, 26, 0, 0}, {1, 933, 179, 130, 0, 0}, {182, 933, 179, 130, 0, 0}, {965, 639, 20, 23, 0, 0}};
}
