/*
 * Image table of 14 rows, with Index naming each row in order and Max equal to 14.
 */
using UnityEngine;

public class UI_channel
{
    public static int[,] info = new int[,]  {
    	{    1,  613,  930,    613,    	0,	    0 },
        {  933,   57,   57,     57,        0,     0 },
        {  933,  114,   57,     57,        0,     0 },
        {    1,  662,   32,     46,        0,     0 },
        {   34,  662,   32,     46,        0,     0 },
        {   67,  662,   32,     46,        0,     0 },
        {  100,  662,   32,     46,        0,     0 },
        {  133,  662,   35,     46,        0,     0 },
        {    1,  712,  162,     30,        0,     0 },
        {    1,  741,  132,     28,        0,     0 },
        {    1,  771,  128,     29,        0,     0 },
        {    1,  801,   88,     29,        0,     0 },
        {  170,  958,  207,    344,        0,     0 },
        {  379,  958,  207,    344,        0,     0 },
    };
    
    /// <summary>
    /// The five GRADE_ rows run from 3 to 7 and the four T_ rows from 8 to 11, so GRADE_SKULL + g
    /// and T_BEGINNER + t reach the g-th and t-th entry of each run. B_BACK and B_BG_CLICK each
    /// have their change row right after them.
    /// </summary>
    public enum Index
    {
        BOARD,
        B_BACK,
        B_BACK_CHANGE,
        GRADE_SKULL,
        GRADE_SILVER,
        GRADE_GOLD,
        GRADE_SPECIAL,
        GRADE_CROWN,
        T_BEGINNER,
        T_MASTER,
        T_LEGEND,
        T_FREE,
        B_BG_CLICK,
        B_BG_CHANGE,
        Max,
    }
}
