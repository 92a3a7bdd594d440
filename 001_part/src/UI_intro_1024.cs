using UnityEngine;

/// <summary>
/// Lookup table for the 1024-wide intro image. Its single row spans the full 1024 width.
/// </summary>
public class UI_intro_1024 {

	public static int[,] info = {
		{ 0,768,1024,769,0,0 },					 //intro 로고 중앙으로 해됨	//사이즈 다시 작업 필요 1024 x 768
	};

    public enum Index
    {
        SYMBOL_0,						//intro 로고 중앙으로 해됨	//사이즈 다시 작업 필요 1024 x 768


        //MAX
        Max        //MaxEound
    };
}
