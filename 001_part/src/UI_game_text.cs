using UnityEngine;

/// <summary>
/// Lookup table for the large game text atlas, matched by position with Index.
/// </summary>
public class UI_game_text {

	public static int[,] info = {
		{ 2,277,429,276,0,0 },					 //GAMEOVER		//사이즈 나중에 협의
		{ 432,197,369,196,0,0 },				 //READY			//사이즈 나중에 협의
		{ 503,493,431,296,0,0 },				 //GAMEOUT		
		{ 2,578,500,301,0,0 },					 //GO
		{ 2,780,436,201,0,0 },					 //FEVER
		{ 803,119,172,118,0,0 },					 //FEVER_2
		{ 504,692,291,198,0,0 },					 //LEVEL_UP
		{ 440,781,367,88,0,0 },					 //LEVEL_UP_WIDTH
	};

    /// <summary>
    /// FEVER and FEVER_2 are separate pictures with different sizes, 436 by 201 and 172 by 118.
    /// </summary>
    public enum Index
    {
        GAMEOVER,				//GAMEOVER				//사이즈 나중에 협의
		READY,				//READY				//사이즈 나중에 협의
        GAMEOUT,						
        GO,						
        FEVER,
		FEVER_2,
		LEVEL_UP,
		LEVEL_UP_WIDTH,
        

        //MAX
        Max        //MaxEound
    };
}
