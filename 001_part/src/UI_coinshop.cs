/*
 * Image table of 23 rows, with Index naming each row in order; Max is 23.
 */
using UnityEngine;

public class UI_coinshop
{
    /// <summary>
    /// Row order must stay in step with Index: rows 4 to 13 are T_COIN_0 to T_COIN_9 and rows 15 to
    /// 20 are the six I_COIN images, each run consecutive.
    /// </summary>
    public static int[,] info = new int[,]  {
    	{    0,  640,  960,    641,    	0,	    0 },
        {    1, 1024,  244,    384,        0,     0 },
        {  962,  323,   61,     67,        0,     0 },
        {  962,  391,   61,     67,        0,     0 },
        {  287,  866,   28,     35,        0,     0 },
        {  317,  866,   20,     35,        0,     0 },
        {  339,  866,   27,     35,        0,     0 },
        {  368,  866,   26,     35,        0,     0 },
        {  396,  866,   27,     35,        0,     0 },
        {  425,  866,   25,     35,        0,     0 },
        {  452,  866,   25,     35,        0,     0 },
        {  479,  866,   24,     35,        0,     0 },
        {  505,  866,   25,     35,        0,     0 },
        {  532,  866,   25,     35,        0,     0 },
        {  247,  870,   38,     39,        0,     0 },
        {  961,  640,   59,    189,        0,     0 },
        {  916,  831,   96,    189,        0,     0 },
        {  779,  831,  136,    189,        0,     0 },
        {  627,  831,  151,    189,        0,     0 },
        {  451,  831,  175,    189,        0,     0 },
        {  247,  831,  203,    189,        0,     0 },
        {  247, 1018,  772,     73,        0,     0 },
        {  247,  944,  772,     73,        0,     0 },
    };
    
    public enum Index
    {
        BG_COINSHOP,
        BG_COIN,
        B_CLOSE,
        B_CLOSE_CHANGE,
        /// <summary>
        /// T_COIN_0 is row 4, so T_COIN_0 + d reaches T_COIN_d; for 7 that is row 11, T_COIN_7.
        /// </summary>
        T_COIN_0,
        T_COIN_1,
        T_COIN_2,
        T_COIN_3,
        T_COIN_4,
        T_COIN_5,
        T_COIN_6,
        T_COIN_7,
        T_COIN_8,
        T_COIN_9,
        I_COIN_MINE,
        /// <summary>
        /// I_COIN_0 to I_COIN_5 are rows 15 to 20, so I_COIN_0 + n reaches the n-th image; the
        /// close and free-coin buttons each keep their *_CHANGE row right after them.
        /// </summary>
        I_COIN_0,
        I_COIN_1,
        I_COIN_2,
        I_COIN_3,
        I_COIN_4,
        I_COIN_5,
        B_FREECOIN,
        B_FREECOIN_CHANGE,
        Max,
    }
}
