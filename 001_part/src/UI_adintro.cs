/*
 * One-row background image table, where BG_ADINTRO names row 0.
 */
using UnityEngine;

public class UI_adintro
{
    public static int[,] info = new int[,]  {
    	{    0,  640,  960,    641,    	0,	    0 },
    };
    
    public enum Index
    {
        BG_ADINTRO,
        Max,
    }
}
