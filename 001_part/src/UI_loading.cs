/*
 * Maps loading and login screen elements to info rows by enum value, with six integers per row and
 * the last two zero in every row here. Every B_ member is followed on the next value by its twin,
 * such as B_BACK 2 and B_BACK_CHANGE 3, or B_GUEST and B_GUEST_CHANE.
 */
using UnityEngine;

public class UI_loading
{
    public enum Index
    {
        I_LOADING=0,
        BG_LOADING,
        B_BACK,
        B_BACK_CHANGE,
        B_FORGOT,
        B_FORGOT_CHANGE,
        BG_LOGIN_0,
        B_LOGIN_S,
        B_LOGIN_S_CHANGE,
        B_SGINUP,
        B_SGINUP_CHANGE,
        BG_LOGIN_1,
        B_LOGIN_L,
        B_LOGIN_L_CHANGE,
        /// <summary>
        /// The eight I_LOADING_ frames run from 14 to 21, so frame f is I_LOADING_0 + f; all eight
        /// rows share the values 586, 79 and 80.
        /// </summary>
        I_LOADING_0,
        I_LOADING_1,
        I_LOADING_2,
        I_LOADING_3,
        I_LOADING_4,
        I_LOADING_5,
        I_LOADING_6,
        I_LOADING_7,
        BG_MESSAGE_BOX,
        I_VERSION,
        I_GAME_TITLE,
        I_GALRAREX_LOGO,
        I_TOUCH_TO_START,
        B_GUEST,
        B_GUEST_CHANE,
        B_GAME,
        B_GAME_CHANGE,
        B_HUB_LOGIN,
        B_HUB_LOGIN_CHANGE,
        BG_HUB_LOGIN_INFOBOX,
        I_HUB_MONEY,
        Max,
    }
   
    /// <summary>
    /// The 35 rows match Max; the two rows of each button pair differ only in their first or second
    /// value, as B_BACK at 869 and B_BACK_CHANGE at 930 show.
    /// </summary>
    public static int[,] info = new int[,]{{510, 275, 165, 41, 0, 0}, {783, 221, 240, 161, 0, 0}, {869, 59, 59, 59, 0, 0}, {930, 59, 59, 59, 0, 0}, {677, 275, 169, 41, 0, 0}, {848, 275, 169, 41, 0, 0}, {1, 260, 430, 260, 0, 0}, {183, 614, 180, 109, 0, 0}, {183, 724, 180, 109, 0, 0}, {1, 614, 180, 109, 0, 0}, {1, 724, 180, 109, 0, 0}, {470, 505, 530, 229, 0, 0}, {1, 858, 184, 133, 0, 0}, {187, 858, 184, 133, 0, 0}, {365, 586, 79, 80, 0, 0}, {446, 586, 79, 80, 0, 0}, {527, 586, 79, 80, 0, 0}, {608, 586, 79, 80, 0, 0}, {689, 586, 79, 80, 0, 0}, {770, 586, 79, 80, 0, 0}, {851, 586, 79, 80, 0, 0}, {932, 586, 79, 80, 0, 0}, {755, 646, 269, 59, 0, 0}, {365, 685, 405, 34, 0, 0}, {373, 949, 591, 263, 0, 0}, {364, 650, 390, 63, 0, 0}, {373, 1021, 492, 71, 0, 0}, {1, 449, 369, 54, 0, 0}, {1, 504, 369, 54, 0, 0}, {1, 978, 86, 119, 0, 0}, {89, 978, 86, 119, 0, 0}, {177, 920, 163, 61, 0, 0}, {177, 982, 163, 61, 0, 0}, {697, 52, 170, 52, 0, 0}, {991, 21, 21, 21, 0, 0}};
}
