using UnityEngine;

/// <summary>
/// Lookup table for the intro atlas, matched by position with Index.
/// </summary>
public class UI_intro {

	public static int[,] info = {
		{ 0,640,960,641,0,0 },					 //intro 로고 중앙으로 해됨	//사이즈 다시 작업 필요 1024 x 768
		{ 1,806,342,161,0,0 },				 //상단으로 붙는 로고
		{ 345,719,228,74,0,0 },					 //회원가입 이용약관 버튼		
		{ 345,794,228,74,0,0 },					 //회원가입 이용약관 버튼
		{ 575,681,8,36,0,0 },					 //roding(가운데 bar) 이건 나중에 다시
		{ 783,805,240,161,0,0 },
	};

    public enum Index
    {
        BG_INTRO_LOADING,						//intro 로고 중앙으로 해됨	//사이즈 다시 작업 필요 1024 x 768
		I_LOGO,				//상단으로 붙는 로고
		/// <summary>
		/// B_AGREE and B_AGREE_CHANGE share the 228 by 74 size and differ only in y. I_SCROLL is an
		/// 8 by 36 bar.
		/// </summary>
		B_AGREE,						
		B_AGREE_CHANGE,
		I_SCROLL,
		BG_BLACK,


        //MAX
        Max        //MaxEound
    };
}
