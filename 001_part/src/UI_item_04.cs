/*
 * Uses the same scheme as UI_item_03 for two themes: enum values are info row numbers, and each
 * theme block starts at its title (2 and 15) with four parts, their _BUY members and their _S
 * members.
 */
using UnityEngine;

public class UI_item_04
{
    /// <summary>
    /// Max is 28 and must equal the info row count, since members are used directly as row numbers.
    /// </summary>
    public enum Index
    {
        I_THEMA_LOCK=0,
        I_CHECK,
        BATTERGIZER_TITLE,
        BATTERGIZER_HAIR,
        BATTERGIZER_HAIRACC,
        BATTERGIZER_BODY,
        BATTERGIZER_HAND,
        /// <summary>
        /// BATTERGIZER_HAIR is 3, so its _BUY row is 7 and its _S row 11; HOMERUN repeats the
        /// pattern thirteen later at 16, 20 and 24.
        /// </summary>
        BATTERGIZER_HAIR_BUY,	// Symbol
        BATTERGIZER_HAIRACC_BUY,
        BATTERGIZER_BODY_BUY,
        BATTERGIZER_HAND_BUY,
        BATTERGIZER_HAIR_S,	// Symbol
        BATTERGIZER_HAIRACC_S,
        BATTERGIZER_BODY_S,
        BATTERGIZER_HAND_S,
        HOMERUN_TITLE,
        HOMERUN_HAIR,
        HOMERUN_HAIRACC,
        HOMERUN_BODY,
        HOMERUN_HAND,
        HOMERUN_HAIR_BUY,	// Symbol
        HOMERUN_HAIRACC_BUY,
        HOMERUN_BODY_BUY,
        HOMERUN_HAND_BUY,
        HOMERUN_HAIR_S,	// Symbol
        HOMERUN_HAIRACC_S,
        HOMERUN_BODY_S,
        HOMERUN_HAND_S,
        Max,
    }

/// <summary>
/// As in UI_item_03, only the first two rows end in zeros and every _S row ends in 87, 88, 465,
/// 566.
/// </summary>
public static int[,] info = new int[,]{{866, 276, 79, 98, 0, 0}, {908, 176, 84, 87, 0, 0}, {1, 111, 451, 111, 671, 62}, {1, 431, 187, 207, 567, 228}, {454, 283, 204, 86, 588, 393}, {835, 386, 92, 102, 811, 219}, {454, 197, 136, 108, 813, 382}, {190, 431, 187, 207, 567, 228}, {660, 283, 204, 86, 588, 393}, {741, 386, 92, 102, 811, 219}, {592, 197, 136, 108, 813, 382}, {454, 88, 87, 88, 465, 566}, {632, 88, 87, 88, 465, 566}, {543, 88, 87, 88, 465, 566}, {721, 88, 87, 88, 465, 566}, {1, 223, 451, 111, 671, 62}, {1, 626, 200, 194, 564, 228}, {379, 417, 175, 133, 582, 407}, {741, 489, 92, 102, 807, 219}, {405, 547, 166, 129, 808, 386}, {203, 626, 200, 194, 564, 228}, {556, 417, 175, 133, 582, 407}, {835, 489, 92, 102, 807, 219}, {573, 547, 166, 129, 808, 386}, {810, 88, 87, 88, 465, 566}, {730, 177, 87, 88, 465, 566}, {899, 88, 87, 88, 465, 566}, {819, 177, 87, 88, 465, 566}};
}
