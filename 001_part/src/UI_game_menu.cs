using UnityEngine;

/// <summary>
/// Lookup table for the pause menu atlas, matched by position with Index.
/// </summary>
public class UI_game_menu {

	public static int[,] info = {
		{ 1, 321, 480, 321 ,0, 0},				 //BLACK			//사이즈 나중에 협의
		{ 692,559,88,554,0,0 },					 //TREE			//사이즈 나중에 협의
		{ 485,146,71,72,0,0 },					 //SOUND_ON		
		{ 558,146,71,72,0,0 },					 //SOUND_OFF
		{ 10,435,339,113,0,0 },					 //B_RESUME
		{ 351,435,339,113,0,0 },					 //B_RESUME_CHANGE
		{ 10,548,339,112,0,0 },					 //B_RESTART
		{ 351,548,339,112,0,0 },					 //B_RESTART_CHANGE
		{ 10,641,339,92,0,0 },					 //B_EXIT
		{ 351,641,339,92,0,0 },					 //B_EXIT_CHANGE
		{ 485,72,71,71,0,0 },					 //B_VIBRATE_ON
		{ 558,72,71,71,0,0 },					 //B_VIBRATE_OFF
	};

    /// <summary>
    /// Each button member is followed by its _CHANGE partner, which has the same size at an x 341
    /// pixels to the right, for example 10 and 351. Keep each pair adjacent and in order.
    /// </summary>
    public enum Index
    {
        BLACK,				//BLACK				//사이즈 나중에 협의
		TREE,				//TREE				//사이즈 나중에 협의
        SOUND_ON,						
        SOUND_OFF,						
        B_RESUME,
		B_RESUME_CHANGE,
		B_RESTART,
		B_RESTART_CHANGE,
		B_EXIT,
		B_EXIT_CHANGE,
		B_VIBRATE_ON,
		B_VIBRATE_OFF,
        

        //MAX
        Max        //MaxEound
    };
}
