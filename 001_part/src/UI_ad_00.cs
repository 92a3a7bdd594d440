/*
 * One-row image table whose single Index entry names row 0.
 */
using UnityEngine;

public class UI_ad_00
{
    public static int[,] info = new int[,]  {
    	{    0,  640,  960,    641,    	0,	    0 },
    };
    
    public enum Index
    {
        I_AD_00,
        Max,
    }
}
