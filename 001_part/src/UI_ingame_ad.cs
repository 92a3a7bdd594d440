using UnityEngine;

/// <summary>
/// Lookup table for the in-game ad atlas, matched by position with Index.
/// </summary>
public class UI_ingame_ad {

	public static int[,] info = {
		{ 1,547,646,547,0,0 },					 //인게임 광고 딜레이 배경	//사이즈 다시 작업 필요 1024 x 768
		{ 650,161,240,161,0,0 },				 //게임 화면 가리는 검은색	//사이즈 다시 작업 필요 1024 x 768
		{ 652,258,101,93,0,0 },					 //Skip 버튼
		{ 755,258,101,93,0,0 },					 //SKip 버튼
		{ 1,617,501,67,0,0 },					 //SKip 버튼
	};

    public enum Index
    {
        BG_INGAMEAD,								//인게임 광고 딜레이 배경				//사이즈 다시 작업 필요 1024 x 768
		BG_BLACK,								//게임 화면 가리는 검은색			//사이즈 다시 작업 필요 1024 x 768
        /// <summary>
        /// B_SKIP and B_SKIP_CHANGE are both 101 by 93 and sit side by side at x 652 and 755.
        /// </summary>
        B_SKIP,						
        B_SKIP_CHANGE,						
		BG_TEXT_BOX,							//텍스트 배경 하얀색에 검은 선		//사이즈 다시 작업 필요 1024 x 768


        //MAX
        Max        //MaxEound
    };

    /// <summary>
    /// Names PopupAd places by: BG is the black cover stretched over the screen, Edge the ad frame.
    /// </summary>
    public enum UIIndex
    {
        BG = (int)Index.BG_BLACK,
        Edge = (int)Index.BG_INGAMEAD,
        Skip = (int)Index.B_SKIP,
        TextBox = (int)Index.BG_TEXT_BOX
    };
}
