/*
 * Image table of 27 rows, with Index naming each row in order and Max equal to 27; it holds two
 * ten-row runs named T_0 to T_9, one WHITE and one YELLOW.
 */
using UnityEngine;

public class UI_coinshop1
{
    /// <summary>
    /// Rows must stay in Index order: the white run covers rows 6 to 15 and the yellow run rows 16
    /// to 25, so the same name in the two runs is always 10 rows apart.
    /// </summary>
    public static int[,] info = new int[,]  {
    	{    1,   93,   90,     93,    	0,	    0 },
        {   93,   95,  121,     95,        0,     0 },
        {    1,  200,  110,    104,        0,     0 },
        {  113,  200,  110,    104,        0,     0 },
        {  225,   22,   30,     22,        0,     0 },
        {  225,   45,   30,     22,        0,     0 },
        {  257,   45,   16,     21,        0,     0 },
        {  275,   45,   10,     21,        0,     0 },
        {  287,   45,   16,     21,        0,     0 },
        {  305,   45,   15,     21,        0,     0 },
        {  322,   45,   16,     21,        0,     0 },
        {  340,   45,   14,     21,        0,     0 },
        {  356,   45,   13,     21,        0,     0 },
        {  371,   45,   14,     21,        0,     0 },
        {  387,   45,   14,     21,        0,     0 },
        {  403,   45,   13,     21,        0,     0 },
        {  225,   74,   21,     28,        0,     0 },
        {  248,   74,   13,     28,        0,     0 },
        {  263,   74,   19,     28,        0,     0 },
        {  284,   74,   19,     28,        0,     0 },
        {  305,   74,   20,     28,        0,     0 },
        {  327,   74,   18,     28,        0,     0 },
        {  347,   74,   18,     28,        0,     0 },
        {  367,   74,   17,     28,        0,     0 },
        {  386,   74,   18,     28,        0,     0 },
        {  406,   74,   17,     28,        0,     0 },
        {  225,  497,  260,    401,        0,     0 },
    };
    
    public enum Index
    {
        I_OFF_BG,
        I_BONUS_BG,
        I_SALE,
        I_BONUS,
        I_ARROW_0,
        I_ARROW_1,
        /// <summary>
        /// T_0_WHITE is row 6, so T_0_WHITE + d picks entry d; for 4 that gives row 10, T_4_WHITE.
        /// </summary>
        T_0_WHITE,
        T_1_WHITE,
        T_2_WHITE,
        T_3_WHITE,
        T_4_WHITE,
        T_5_WHITE,
        T_6_WHITE,
        T_7_WHITE,
        T_8_WHITE,
        T_9_WHITE,
        /// <summary>
        /// T_0_YELLOW is row 16, so T_0_YELLOW + 4 is row 20, T_4_YELLOW, exactly 10 rows past its
        /// white twin.
        /// </summary>
        T_0_YELLOW,
        T_1_YELLOW,
        T_2_YELLOW,
        T_3_YELLOW,
        T_4_YELLOW,
        T_5_YELLOW,
        T_6_YELLOW,
        T_7_YELLOW,
        T_8_YELLOW,
        T_9_YELLOW,
        /// <summary>
        /// SYMBOL_0 is the last row, 26, and any row added after it raises Max.
        /// </summary>
        SYMBOL_0,
        Max,
    }
}
