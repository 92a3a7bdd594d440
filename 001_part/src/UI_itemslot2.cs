/*
 * Maps the item slot's check marks, item pictures in three styles, count digits and item box to
 * rows of info by enum value. The name enum gives other code short aliases for the starting rows
 * it offsets from.
 */
using UnityEngine;

public class UI_itemslot2
{
    /// <summary>
    /// The BIG_ITEM, IN_ITEM and CHANGE_IN_ITEM blocks hold the same twelve items in the same
    /// order, starting at 3, 15 and 27, so BIG_ITEM_UP + k and IN_ITEM_UP + k name the same item.
    /// Max is 51, the info row count.
    /// </summary>
    public enum Index
    {
       	// Check
        CHECK=0,
        NOT_ON,
        BLACK_70,


        // Big Item
        BIG_ITEM_UP,
        BIG_ITEM_4,
        BIG_ITEM_E,
        BIG_ITEM_BOMB,
        BIG_ITEM_PACMAN,
        BIG_ITEM_ERASE,
        BIG_ITEM_ONEMORE,
        BIG_ITEM_TWOMORE,
        BIG_ITEM_SPEEDUP,
        BIG_ITEM_CLOUD,
        BIG_ITEM_BOX,
        BIG_ITEM_TWOTONEQ,

        //In  Item
        IN_ITEM_UP,
        IN_ITEM_4,
        IN_ITEM_E,
        IN_ITEM_BOMB,
        IN_ITEM_PACMAN,
        IN_ITEM_ERASE,
        IN_ITEM_ONEMORE,
        IN_ITEM_TWOMORE,
        IN_ITEM_SPEEDUP,
        IN_ITEM_CLOUD,
        IN_ITEM_BOX,
        IN_ITEM_TWOTONEQ,

        //Change In Item
        CHANGE_IN_ITEM_UP,
        CHANGE_IN_ITEM_4,
        CHANGE_IN_ITEM_E,
        CHANGE_IN_ITEM_BOMB,
        CHANGE_IN_ITEM_PACMAN,
        CHANGE_IN_ITEM_ERASE,
        CHANGE_IN_ITEM_ONEMORE,
        CHANGE_IN_ITEM_TWOMORE,
        CHANGE_IN_ITEM_SPEEDUP,
        CHANGE_IN_ITEM_CLOUD,
        CHANGE_IN_ITEM_BOX,
        CHANGE_IN_ITEM_TWOTONEQ,

        // Symbole
        N_ITEM_X,
        N_ITEM_0,
        N_ITEM_1,
        N_ITEM_2,
        N_ITEM_3,
        N_ITEM_4,
        N_ITEM_5,
        N_ITEM_6,
        N_ITEM_7,
        N_ITEM_8,
        N_ITEM_9,

        I_ITEM_BOX,

        Max,
    }

    /// <summary>
    /// Names PopupRewardAd places by: the item box, the first big item (the slot item's SPRITE
    /// column is added to it), the count digits and the x in front of them.
    /// </summary>
    public enum name
    {
        /// <summary>
        /// Each alias copies an Index value, so reordering Index moves these too: itemBlank 50,
        /// swordItem1 3, number0 40, slashNumber 39. With a SPRITE value of 2, swordItem1 + 2 is 5,
        /// BIG_ITEM_E.
        /// </summary>
        itemBlank = (int)Index.I_ITEM_BOX,
        swordItem1 = (int)Index.BIG_ITEM_UP,
        number0 = (int)Index.N_ITEM_0,
        slashNumber = (int)Index.N_ITEM_X,
    }
	/// <summary>
	/// Holds 51 rows, every one ending in two zeros; NOT_ON shares its last five values with CHECK.
	/// </summary>
	public static int[,] info = new int[,]{{197, 206, 101, 103, 0, 0}, {300, 206, 101, 103, 0, 0}, {87, 377, 84, 85, 0, 0}, {1, 102, 96, 102, 0, 0}, {99, 102, 96, 102, 0, 0}, {197, 102, 96, 102, 0, 0}, {295, 102, 96, 102, 0, 0}, {393, 102, 96, 102, 0, 0}, {491, 102, 96, 102, 0, 0}, {589, 102, 96, 102, 0, 0}, {687, 102, 96, 102, 0, 0}, {785, 102, 96, 102, 0, 0}, {883, 102, 96, 102, 0, 0}, {1, 205, 96, 102, 0, 0}, {99, 205, 96, 102, 0, 0}, {1, 291, 84, 85, 0, 0}, {87, 291, 84, 85, 0, 0}, {173, 291, 84, 85, 0, 0}, {259, 291, 84, 85, 0, 0}, {345, 291, 84, 85, 0, 0}, {431, 291, 84, 85, 0, 0}, {517, 291, 84, 85, 0, 0}, {603, 291, 84, 85, 0, 0}, {689, 291, 84, 85, 0, 0}, {775, 291, 84, 85, 0, 0}, {861, 291, 84, 85, 0, 0}, {1, 377, 84, 85, 0, 0}, {1, 463, 84, 85, 0, 0}, {87, 463, 84, 85, 0, 0}, {173, 463, 84, 85, 0, 0}, {259, 463, 84, 85, 0, 0}, {345, 463, 84, 85, 0, 0}, {431, 463, 84, 85, 0, 0}, {517, 463, 84, 85, 0, 0}, {603, 463, 84, 85, 0, 0}, {689, 463, 84, 85, 0, 0}, {775, 463, 84, 85, 0, 0}, {861, 463, 84, 85, 0, 0}, {861, 377, 84, 85, 0, 0}, {1, 519, 40, 54, 0, 0}, {43, 519, 42, 54, 0, 0}, {87, 519, 30, 54, 0, 0}, {119, 519, 42, 54, 0, 0}, {163, 519, 41, 54, 0, 0}, {206, 519, 42, 54, 0, 0}, {250, 519, 39, 54, 0, 0}, {291, 519, 38, 54, 0, 0}, {331, 519, 38, 54, 0, 0}, {371, 519, 39, 54, 0, 0}, {412, 519, 38, 54, 0, 0}, {1, 666, 152, 145, 0, 0}};
}
