/*
 * Six-row image table, with Index naming rows 0 to 5 and Max equal to the row count.
 */
using UnityEngine;

public class UI_ad_01
{
    public static int[,] info = new int[,]  {
    	{    0,  640,  960,    641,    	0,	    0 },
        {  294,  771,  291,    121,        0,     0 },
        {  294,  893,  291,    121,        0,     0 },
        {    1,  771,  291,    121,        0,     0 },
        {    1,  893,  291,    121,        0,     0 },
        {    1,  959,  298,     65,        0,     0 },
    };
    
    public enum Index
    {
        I_AD_00,
        B_FREE,
        B_FREE_CHANGE,
        B_BUY,
        B_BUY_CHANGE,
        BG_TEXTBOX,
        Max,
    }

    /// <summary>
    /// Names FreeVersionInfo places by; each *_CHANGE row stays the next one.
    /// </summary>
    public enum Sprite
    {
        /// <summary>
        /// These values are cast from Index, so they follow it if rows are reordered; BtnFree is 1
        /// and BtnBuy is 3.
        /// </summary>
        BG = (int)Index.I_AD_00,
        BtnFree = (int)Index.B_FREE,
        BtnBuy = (int)Index.B_BUY,
        BtnInfoBG = (int)Index.BG_TEXTBOX,
    }
}
