/*
 * Image table of 15 rows, with Index naming each row in order; Max is 15.
 */
using UnityEngine;

public class UI_battle_mission_01
{
    /// <summary>
    /// Mission images fill rows 0 to 13 in type order, so here a mission type is its own row,
    /// unlike UI_battle_mission_00, where the same run starts at row 7; I_COIN is row 14.
    /// </summary>
    public static int[,] info = new int[,]  {
    	{    1,  161,  285,    161,    	0,	    0 },
        {  288,  161,  285,    161,        0,     0 },
        {  575,  161,  285,    161,        0,     0 },
        {    1,  323,  285,    161,        0,     0 },
        {  288,  323,  285,    161,        0,     0 },
        {  575,  323,  285,    161,        0,     0 },
        {    1,  485,  285,    161,        0,     0 },
        {  288,  485,  285,    161,        0,     0 },
        {  575,  485,  285,    161,        0,     0 },
        {    1,  647,  285,    161,        0,     0 },
        {  288,  647,  285,    161,        0,     0 },
        {  575,  647,  285,    161,        0,     0 },
        {    1,  809,  285,    161,        0,     0 },
        {  288,  809,  285,    161,        0,     0 },
        {  676,  833,  184,    185,        0,     0 },
    };
    
    /// <summary>
    /// Adding a mission means inserting both a row and a name before I_COIN, which moves I_COIN to
    /// row 15.
    /// </summary>
    public enum Index
    {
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
        I_COIN,
        Max,
    }
}
