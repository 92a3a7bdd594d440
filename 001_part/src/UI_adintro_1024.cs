/*
 * One-row background image table, where BG_ADINTRO_1024 names row 0.
 */
using UnityEngine;

public class UI_adintro_1024
{
    public static int[,] info = new int[,]  {
    	{    0,  768, 1024,    769,    	0,	    0 },
    };
    
    public enum Index
    {
        BG_ADINTRO_1024,
        Max,
    }
}
