/*
 * Maps each named costume-screen element to one six-integer row of info, where a member's enum
 * value is its row number, so a lookup reads info[(int)Index.X, column]. After the two shared
 * icons at 0 and 1, entries come in three blocks of thirteen, one per theme, starting at the
 * titles 2, 15 and 28. Each block holds a title, four parts, the four parts' _BUY members and the
 * four parts' _S members.
 */
using UnityEngine;

public class UI_item_03
{
    /// <summary>
    /// Max is 41, the number of info rows; inserting or reordering a member without moving its row
    /// shifts every later lookup.
    /// </summary>
    public enum Index
    {
        I_THEMA_LOCK=0,
        I_CHECK,
        CAT_TITLE,
        CAT_HAIR,
        CAT_FACEACC,
        CAT_BODY,
        CAT_HAND,
        /// <summary>
        /// Within a block a part's _BUY member is four past the part and its _S member eight past,
        /// e.g. CAT_HAIR 3, CAT_HAIR_BUY 7, CAT_HAIR_S 11.
        /// </summary>
        CAT_HAIR_BUY,	// Symbol
        CAT_FACEACC_BUY,
        CAT_BODY_BUY,
        CAT_HAND_BUY,
        CAT_HAIR_S,	// Symbol
        CAT_FACEACC_S,
        CAT_BODY_S,
        CAT_HAND_S,
        REDHOOD_TITLE,
        REDHOOD_HAIR,
        REDHOOD_HAIRACC,
        REDHOOD_BODY,
        REDHOOD__HAND,
        REDHOOD_HAIR_BUY,	// Symbol
        REDHOOD_HAIRACC_BUY,
        REDHOOD_BODY_BUY,
        REDHOOD_HAND_BUY,
        REDHOOD_HAIR_S,	// Symbol
        REDHOOD_HAIRACC_S,
        REDHOOD_BODY_S,
        REDHOOD_HAND_S,
        BUYKING_TITLE,
        BUYKING_HAIR,
        BUYKING_FACEACC,
        BUYKING_BODY,
        BUYKING_HAND,
        BUYKING_HAIR_BUY,	// Symbol
        BUYKING_FACE_BUY,
        BUYKING_BODY_BUY,
        BUYKING_HAND_BUY,
        BUYKING_HAIR_S,	// Symbol
        BUYKING_FACEACC_S,
        BUYKING_BODY_S,
        BUYKING_HAND_S,

        Max,
    }

/// <summary>
/// Only the I_THEMA_LOCK and I_CHECK rows end in two zeros; each _BUY row repeats most of its
/// part's values, and every _S row ends in 87, 88, 465, 566.
/// </summary>
public static int[,] info = new int[,]{{774, 187, 79, 98, 0, 0}, {805, 87, 84, 87, 0, 0}, {1, 111, 451, 111, 671, 62}, {1, 421, 182, 197, 559, 231}, {922, 615, 101, 79, 557, 409}, {890, 119, 133, 119, 792, 212}, {614, 222, 158, 133, 792, 386}, {185, 421, 182, 197, 559, 231}, {819, 615, 101, 79, 557, 409}, {890, 239, 133, 119, 792, 212}, {454, 222, 158, 133, 792, 386}, {453, 88, 87, 88, 465, 566}, {629, 88, 87, 88, 465, 566}, {541, 88, 87, 88, 465, 566}, {717, 88, 87, 88, 465, 566}, {1, 223, 451, 111, 671, 62}, {369, 417, 252, 193, 569, 225}, {861, 828, 80, 110, 556, 402}, {487, 523, 105, 105, 798, 212}, {889, 387, 134, 147, 804, 386}, {623, 417, 252, 193, 569, 225}, {943, 828, 80, 110, 556, 402}, {594, 523, 105, 105, 798, 212}, {889, 535, 134, 147, 804, 386}, {466, 612, 87, 88, 465, 566}, {642, 612, 87, 88, 465, 566}, {554, 612, 87, 88, 465, 566}, {730, 612, 87, 88, 465, 566}, {1, 533, 451, 111, 671, 62}, {1, 762, 221, 228, 560, 238}, {823, 717, 99, 101, 569, 413}, {700, 520, 93, 102, 807, 216}, {491, 830, 164, 128, 810, 377}, {224, 762, 221, 228, 560, 238}, {924, 717, 99, 101, 569, 413}, {795, 520, 92, 102, 807, 216}, {657, 830, 164, 128, 810, 377}, {447, 701, 87, 88, 465, 566}, {625, 701, 87, 88, 465, 566}, {536, 701, 87, 88, 465, 566}, {714, 701, 87, 88, 465, 566}};
}
