/*
 * Image table of 21 rows, named in order by Index, plus int constants for rows and for two
 * columns, so a lookup is written as info[row, column].
 */
using UnityEngine;

public class UI_battle_mission_00
{
    /// <summary>
    /// Row order must match Index, and the mission rows 7 to 20 form one consecutive run in type
    /// order.
    /// </summary>
    public static int[,] info = new int[,]  {
    	{    1,  641,  960,    641,    	0,	    0 },
        {   83, 1003,   66,     67,        0,     0 },
        {  151, 1003,   66,     67,        0,     0 },
        {    1, 1021,   80,     85,        0,     0 },
        {  499, 1023,  184,    185,        0,     0 },
        {  685,  975,  168,    137,        0,     0 },
        {  855,  975,  168,    137,        0,     0 },
        {    1,  739,  164,     97,        0,     0 },
        {  167,  739,  164,     97,        0,     0 },
        {  333,  739,  164,     97,        0,     0 },
        {  499,  739,  164,     97,        0,     0 },
        {  665,  739,  164,     97,        0,     0 },
        {  831,  739,  164,     97,        0,     0 },
        {    1,  837,  164,     97,        0,     0 },
        {  167,  837,  164,     97,        0,     0 },
        {  333,  837,  164,     97,        0,     0 },
        {  499,  837,  164,     97,        0,     0 },
        {  665,  837,  164,     97,        0,     0 },
        {  831,  837,  164,     97,        0,     0 },
        {    1,  935,  164,     97,        0,     0 },
        {  167,  935,  164,     98,        0,     0 },
    };
    
    public enum Index
    {
        BG_TODAY_mission,
        B_CLOSE,
        B_CLOSE_CHANGE,
        I_CHECK,
        I_COIN,
        I_REWARD,
        I_GET,
        I_mission_00,
        I_mission_01,
        I_mission_02,
        I_mission_03,
        I_mission_04,
        I_mission_05,
        I_mission_06,
        I_mission_07,
        I_mission_08,
        I_mission_09,
        I_mission_10,
        I_mission_11,
        I_mission_12,
        I_mission_13,
        Max,
    }

    /// <summary>
    /// Rows PopupBattleMission places by, and the width and height columns of info. MissionList
    /// plus a mission type gives that mission's image.
    /// </summary>
    public const int BG = (int)Index.BG_TODAY_mission;
    /// <summary>
    /// Each constant is an Index value cast to int, so reordering Index moves these rows with it;
    /// Back, for example, is 1.
    /// </summary>
    public const int Back = (int)Index.B_CLOSE;
    public const int MissionComplete = (int)Index.I_CHECK;
    public const int RewardCoin = (int)Index.I_COIN;
    public const int MissionStatus = (int)Index.I_REWARD;
    public const int MissionStatusComplete = (int)Index.I_GET;
    /// <summary>
    /// MissionList is row 7, so mission type 3 gives 7 + 3 = row 10, which is I_mission_03, and the
    /// last type, 13, gives row 20.
    /// </summary>
    public const int MissionList = (int)Index.I_mission_00;
    /// <summary>
    /// W and H are column numbers, not rows: info[RewardCoin, W] reads row 4, column 2, and
    /// info[RewardCoin, H] reads row 4, column 3.
    /// </summary>
    public const int W = 2;
    public const int H = 3;
}
