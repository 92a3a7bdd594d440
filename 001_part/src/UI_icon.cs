using UnityEngine;

/// <summary>
/// Lookup table for the icon atlas. B_HUB and B_HUB_CHANGE share the 168 by 45 size, with their y
/// values 47 apart.
/// </summary>
public class UI_icon {

	public static int[,] info = {
		{ 1,46,168,45 ,0, 0},					 //버튼
		{ 1,93,168,45,0,0 },					 //체인지 버튼
		{ 1,143,67,48,0,0 },					 //이용약관
		{ 29,994,102,118,0,0 },					 //지뒤우
	};

    public enum Index
    {
        B_HUB,				//B_HUB
		B_HUB_CHANGE,				//B_HUB_CHANGE
        B_TERMS,						
        B_GDW,						

        //MAX
        Max        //MaxEound
    };
}
