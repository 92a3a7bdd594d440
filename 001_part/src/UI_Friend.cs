/*
 * Image table: each row of info is one image, reached by casting an Index value, so row r pairs
 * with the r-th Index name.
 */
using UnityEngine;

public class UI_Friend
{
    /// <summary>
    /// The table has 31 rows of six integers; inserting or removing a row shifts every later row,
    /// so the matching Index entry must change at the same place.
    /// </summary>
    public static int[,] info = new int[,]  {
    	{    1,  499,  589,    499,    	0,	    0 },
        {  592,   57,   57,     57,        0,     0 },
        {  651,   57,   57,     57,        0,     0 },
        {  592,  213,  172,     82,        0,     0 },
        {  766,  213,  172,     82,        0,     0 },
        {  592,  278,   85,     64,        0,     0 },
        {  679,  278,   85,     64,        0,     0 },
        {  592,  442,  172,     82,        0,     0 },
        {  766,  442,  172,     82,        0,     0 },
        {  837,   39,  125,     39,        0,     0 },
        {  592,  482,  125,     39,        0,     0 },
        {  710,   39,  125,     39,        0,     0 },
        {  837,   79,  125,     39,        0,     0 },
        {  719,  482,  125,     39,        0,     0 },
        {  710,   79,  125,     39,        0,     0 },
        {  592,  130,   47,     50,        0,     0 },
        {  641,  130,   47,     50,        0,     0 },
        {  690,  130,   47,     50,        0,     0 },
        {  739,  130,   47,     50,        0,     0 },
        {  788,  130,   47,     50,        0,     0 },
        {  964,   23,   24,     23,        0,     0 },
        {  990,   23,   24,     23,        0,     0 },
        {  766,  254,   78,     40,        0,     0 },
        {  846,  233,   40,     19,        0,     0 },
        {  888,  231,   47,     17,        0,     0 },
        {  846,  275,   88,     41,        0,     0 },
        {  592,  303,  163,     18,        0,     0 },
        {  592,  322,  200,     18,        0,     0 },
        {  592,  340,  126,     17,        0,     0 },
        {  592,  359,  111,     18,        0,     0 },
        {  593,  493,  249,     9,        0,     0 },
    };
    
    /// <summary>
    /// Names the rows in table order from 0, and Max is 31, the row count. Each button's *_CHANGE
    /// row sits right after it, and each tab has INACTIVE, CHANGE and ACTIVE rows in that order.
    /// I_GRADE_0 to I_GRADE_4 are consecutive rows 15 to 19, so I_GRADE_0 + 2 reaches I_GRADE_2.
    /// </summary>
    public enum Index
    {
        POPUP_BOARD,
        B_BACK,
        B_BACK_CHANGE,
        B_GAMEREQUEST,
        B_GAMEREQUEST_CHANGE,
        B_DELETEFRIEND,
        B_DELETEFRIEND_CHANGE,
        B_SEND_PUSH,
        B_SEND_PUSH_CHANGE,
        B_TAP_BATTLE_INACTIVE,
        B_TAP_BATTLE_CHANGE,
        B_TAP_BATTLE_ACTIVE,
        B_TAP_SINGLE_INACTIVE,
        B_TAP_SINGLE_CHANGE,
        B_TAP_SINGLE_ACTIVE,
        I_GRADE_0,
        I_GRADE_1,
        I_GRADE_2,
        I_GRADE_3,
        I_GRADE_4,
        I_STAR_ON,
        I_STAR,
        I_LEGEND_POINT,
        I_WIN,
        I_LOSE,
        I_TOTAL_RANKING,
        I_TOTAL_RANKING_SINGLE,
        I_TOTAL_BEST_SCORE,
        I_MAX_COMBO,
        I_MAX_LEVEL,
        I_BAR,
        Max,
    }
}
