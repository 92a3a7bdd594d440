/*
 * Maps the menu, result, score and coin-shop elements to info rows, with each member's enum value
 * as its row. Several groups rely on consecutive values for arithmetic: the _CHANGE and _OFF
 * twins, a twelve-item strip, the grade icons and four digit sets. Every row holds six integers
 * ending in two zeros.
 */
using UnityEngine;

public class UI_menu
{
    /// <summary>
    /// Max is 122 and equals the info row count; insert a member only together with its row in the
    /// same position.
    /// </summary>
    public enum Index
    {
        /// <summary>
        /// Each of the first nine buttons has its _CHANGE or _OFF twin exactly nine later, e.g.
        /// B_COIN 5 to B_COIN_CHANGE 14 and B_SOUND_ON 7 to B_SOUND_OFF 16, so both runs must keep
        /// the same length and order.
        /// </summary>
        B_ONLINE=0,
        B_SINGLE,
        B_MISSION,
        B_COSTUME,
        B_TROPHY,
        B_COIN,
        B_HELP,
        B_SOUND_ON,
        B_VIBRATE_ON,
        B_ONLINE_CHANGE,
        B_SINGLE_CHANGE,
        B_MISSION_CHANGE,
        B_COSTUME_CHANGE,
        B_TROPHY_CHANGE,
        B_COIN_CHANGE,
        B_HELP_CHANGE,
        B_SOUND_OFF,
        B_VIBRATE_OFF,
        /// <summary>
        /// From here on twins are adjacent instead: B_BACK, B_ITEM_3, B_ITEM_1, I_NOTICE and B_HUB
        /// are each followed by their _CHANGE member.
        /// </summary>
        B_BACK,
        B_BACK_CHANGE,
		/// <summary>
		/// The five flag members directly follow BG_FLAG (20), so I_KOREA to I_JAPAN are 21 to 25.
		/// </summary>
		BG_FLAG,
        I_KOREA,
        I_GERMAN,
        I_FRANCE,
        I_USA,
        I_JAPAN,
        I_COIN,
        B_ITEM_3,
        B_ITEM_3_CHANGE,
        /// <summary>
        /// These twelve members keep the same order as the BIG_ITEM block in UI_itemslot2, so
        /// ITEM_UP + k matches BIG_ITEM_UP + k there.
        /// </summary>
        ITEM_UP,
        ITEM_4,
        ITEM_E,
        ITEM_BOMB,
        ITEM_PACMAN,
        ITEM_ERASE,
        ITEM_ONEMORE,
        ITEM_TWOMORE,
        ITEM_SPEEDUP,
        ITEM_CLOUD,
        ITEM_BOX,
        ITEM_TWOTONEQ,
        ITEM_Q_0,  // Qusetion Item
        I_STICK,
        /// <summary>
        /// I_GRADE_0 to I_GRADE_4 are 43 to 47, so grade g is I_GRADE_0 + g; the I_GRADE_S_ set
        /// follows the same scheme from 81.
        /// </summary>
        I_GRADE_0,
        I_GRADE_1,
        I_GRADE_2,
        I_GRADE_3,
        I_GRADE_4,
        I_STAR_ON,
        I_STAR,
        I_NAME_BLUE,
        I_NAME_RED,
        B_ITEM_1,
        B_ITEM_1_CHANGE,
        I_STAR_BLUE,
        I_STAR_RED,
        BG_RESULT_MINE,
        BG_RESULT_YOUR,
        I_RANK_UP,
        I_RANK_DOWN,
        N_COIN_PLUS,
        /// <summary>
        /// N_COIN_PLUS (60) comes just before coin digits 61 to 70, and the N_POINT digits follow
        /// at 71 to 80; digit d is N_COIN_0 + d or N_POINT_0 + d.
        /// </summary>
        N_COIN_0,  // word
        N_COIN_1,
        N_COIN_2,
        N_COIN_3,
        N_COIN_4,
        N_COIN_5,
        N_COIN_6,
        N_COIN_7,
        N_COIN_8,
        N_COIN_9,
        N_POINT_0,		// word
        N_POINT_1,
        N_POINT_2,
        N_POINT_3,
        N_POINT_4,
        N_POINT_5,
        N_POINT_6,
        N_POINT_7,
        N_POINT_8,
        N_POINT_9,
        I_GRADE_S_0,
        I_GRADE_S_1,
        I_GRADE_S_2,
        I_GRADE_S_3,
        I_GRADE_S_4,
        I_NOITEM,
        I_COIN_MINE,
        /// <summary>
        /// T_COIN_0 is 88, so T_COIN digit d is row 88 + d, up to 97.
        /// </summary>
        T_COIN_0,  // alphabet
        T_COIN_1,
        T_COIN_2,
        T_COIN_3,
        T_COIN_4,
        T_COIN_5,
        T_COIN_6,
        T_COIN_7,
        T_COIN_8,
        T_COIN_9,
        BG_SCORE_SINGLE,
        /// <summary>
        /// T_SCORE_X (99) and T_SCORE_Q (110) bracket digits 100 to 109; digit 4 gives T_SCORE_4,
        /// 104, row {822, 893, 29, 39, 0, 0}.
        /// </summary>
        T_SCORE_X,
        T_SCORE_0,
        T_SCORE_1,
        T_SCORE_2,
        T_SCORE_3,
        T_SCORE_4,
        T_SCORE_5,
        T_SCORE_6,
        T_SCORE_7,
        T_SCORE_8,
        T_SCORE_9,
        T_SCORE_Q,					// alphabet
        I_COINSHOP_SALE,
        I_COINSHOP_BONUS,
        I_NOTICE,
        I_NOTICE_CHANGE,
        I_STICK_IPAD,
        I_PLUS,
        B_HUB,
        B_HUB_CHANGE,
        T_MISSION_1,
        T_MISSION_2,
        T_MISSION_3,

        Max,
    }
    /// <summary>
    /// Each of the first nine rows matches its twin nine rows later in its third and fourth values,
    /// e.g. B_ONLINE {1, 183, 413, 183} and B_ONLINE_CHANGE {416, 183, 413, 183}.
    /// </summary>
    public static int[,] info = new int[,]{{1, 183, 413, 183, 0, 0}, {1, 339, 405, 155, 0, 0}, {785, 1013, 118, 119, 0, 0}, {97, 472, 105, 119, 0, 0}, {1, 472, 95, 119, 0, 0}, {203, 472, 86, 119, 0, 0}, {290, 472, 83, 119, 0, 0}, {831, 122, 71, 72, 0, 0}, {165, 967, 71, 71, 0, 0}, {416, 183, 413, 183, 0, 0}, {408, 339, 405, 155, 0, 0}, {905, 1013, 118, 119, 0, 0}, {97, 592, 105, 119, 0, 0}, {1, 592, 95, 119, 0, 0}, {203, 592, 86, 119, 0, 0}, {290, 592, 83, 119, 0, 0}, {831, 195, 71, 72, 0, 0}, {238, 967, 71, 71, 0, 0}, {935, 109, 59, 59, 0, 0}, {935, 169, 59, 59, 0, 0}, {831, 45, 44, 45, 0, 0}, {877, 24, 34, 24, 0, 0}, {912, 24, 34, 24, 0, 0}, {877, 48, 34, 24, 0, 0}, {912, 48, 34, 24, 0, 0}, {948, 24, 34, 24, 0, 0}, {815, 273, 38, 39, 0, 0}, {462, 430, 191, 77, 0, 0}, {462, 508, 191, 77, 0, 0}, {655, 412, 53, 59, 0, 0}, {709, 412, 53, 59, 0, 0}, {763, 412, 53, 59, 0, 0}, {817, 412, 53, 59, 0, 0}, {871, 412, 53, 59, 0, 0}, {925, 412, 53, 59, 0, 0}, {655, 471, 53, 59, 0, 0}, {709, 471, 53, 59, 0, 0}, {763, 471, 53, 59, 0, 0}, {817, 471, 53, 59, 0, 0}, {871, 471, 53, 59, 0, 0}, {925, 471, 53, 59, 0, 0}, {815, 352, 53, 59, 0, 0}, {980, 780, 43, 493, 0, 0}, {674, 535, 60, 63, 0, 0}, {735, 535, 60, 63, 0, 0}, {796, 535, 60, 63, 0, 0}, {857, 535, 60, 63, 0, 0}, {918, 535, 60, 63, 0, 0}, {815, 233, 21, 21, 0, 0}, {838, 233, 21, 21, 0, 0}, {759, 582, 219, 46, 0, 0}, {759, 629, 219, 46, 0, 0}, {462, 588, 85, 79, 0, 0}, {549, 588, 85, 79, 0, 0}, {861, 233, 21, 21, 0, 0}, {884, 233, 21, 21, 0, 0}, {1, 812, 341, 219, 0, 0}, {344, 812, 341, 219, 0, 0}, {636, 527, 31, 18, 0, 0}, {636, 546, 31, 18, 0, 0}, {1, 851, 27, 38, 0, 0}, {30, 851, 30, 38, 0, 0}, {62, 851, 21, 38, 0, 0}, {85, 851, 28, 38, 0, 0}, {115, 851, 28, 38, 0, 0}, {145, 851, 29, 38, 0, 0}, {176, 851, 26, 38, 0, 0}, {204, 851, 25, 38, 0, 0}, {231, 851, 26, 38, 0, 0}, {259, 851, 26, 38, 0, 0}, {287, 851, 26, 38, 0, 0}, {315, 844, 24, 31, 0, 0}, {341, 844, 16, 31, 0, 0}, {359, 844, 23, 31, 0, 0}, {384, 844, 23, 31, 0, 0}, {409, 844, 24, 31, 0, 0}, {435, 844, 21, 31, 0, 0}, {458, 844, 21, 31, 0, 0}, {481, 844, 21, 31, 0, 0}, {504, 844, 22, 31, 0, 0}, {528, 844, 21, 31, 0, 0}, {720, 681, 50, 51, 0, 0}, {772, 681, 50, 51, 0, 0}, {824, 681, 50, 51, 0, 0}, {876, 681, 50, 51, 0, 0}, {928, 681, 50, 51, 0, 0}, {762, 784, 216, 102, 0, 0}, {1, 1011, 38, 39, 0, 0}, {41, 1007, 28, 35, 0, 0}, {71, 1007, 20, 35, 0, 0}, {93, 1007, 27, 35, 0, 0}, {122, 1007, 26, 35, 0, 0}, {150, 1007, 27, 35, 0, 0}, {179, 1007, 25, 35, 0, 0}, {206, 1007, 25, 35, 0, 0}, {233, 1007, 24, 35, 0, 0}, {259, 1007, 25, 35, 0, 0}, {286, 1007, 25, 35, 0, 0}, {749, 853, 274, 69, 0, 0}, {682, 893, 23, 39, 0, 0}, {707, 893, 30, 39, 0, 0}, {739, 893, 21, 39, 0, 0}, {762, 893, 28, 39, 0, 0}, {792, 893, 28, 39, 0, 0}, {822, 893, 29, 39, 0, 0}, {853, 893, 27, 39, 0, 0}, {882, 893, 26, 39, 0, 0}, {910, 893, 26, 39, 0, 0}, {938, 893, 26, 39, 0, 0}, {966, 893, 27, 39, 0, 0}, {995, 893, 28, 39, 0, 0}, {888, 315, 84, 36, 0, 0}, {881, 352, 97, 36, 0, 0}, {1, 936, 79, 84, 0, 0}, {82, 936, 79, 84, 0, 0}, {687, 849, 43, 167, 0, 0}, {164, 894, 75, 41, 0, 0}, {374, 472, 86, 119, 0, 0}, {374, 592, 86, 119, 0, 0}, {653, 1013, 42, 43, 0, 0}, {697, 1013, 42, 43, 0, 0}, {741, 1013, 42, 43, 0, 0}};
}
