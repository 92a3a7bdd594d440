using UnityEngine;

/// <summary>
/// Lookup table for the effects atlas. Each info row pairs with the Index member at the same
/// position.
/// </summary>
public class UI_game_effect {

	/// <summary>
	/// The column layout is the same as UI_game: x, y, width, height, offset x, offset y. Every row
	/// here has a zero offset.
	/// </summary>
	public static int[,] info = {
		{ 1,268,296,268,0,0 },			//COMBO_ITEM_00	안씀
		{ 299,268,296,269,0,0 },		//COMBO_ITEM_01	안씀
		{ 597,268,296,268,0,0 },		//COMBO_ITEM_02	안씀
		{ 1,537,296,268,0,0 },			//COMBO_ITEM_03	안씀
		{ 299,537,296,268,0,0 },		//COMBO_ITEM_04	안씀

		{ 597,390,147,121,0,0 },		//CLOUD_BOARD_00
		{ 746,390,147,121,0,0 },		//CLOUD_BOARD_01
		{ 597,512,147,121,0,0 },		//CLOUD_BOARD_02
		{ 746,512,147,121,0,0 },		//CLOUD_BOARD_03

		{ 493,659,140,121,0,0 },		//BOX_BOARD_00
		{ 635,659,140,121,0,0 },		//BOX_BOARD_01
		{ 777,659,140,121,0,0 },		//BOX_BOARD_02

		{ 493,789,123,129,0,0 },		//PACMAN_BOARD_00
		{ 618,789,123,129,0,0 },		//PACMAN_BOARD_01
		{ 743,789,123,129,0,0 },		//PACMAN_BOARD_02

		{ 1,690,162,152,0,0 },			//BOOM_00
		{ 165,690,162,152,0,0 },		//BOOM_01
		{ 329,690,162,152,0,0 },		//BOOM_02

		{ 1,843,162,152,0,0 },			//BOOM_03
		{ 165,843,162,152,0,0 },		//BOOM_04
		{ 329,843,162,152,0,0 },		//BOOM_05

		{ 1,953,176,109,0,0 },			//SPEED_UP

		{ 868,825,139,165,0,0 },		//BOARD_ATTACK_BOX

		{ 179,962,179,118,0,0 },	// GAME OVER 글씨
	};

    public enum Index
    {
        /// <summary>
        /// The first five members are marked unused, but they still hold rows 0 to 4. Removing them
        /// would renumber every effect after them.
        /// </summary>
        COMBO_ITEM_00,					//COMBO_ITEM_00	안씀
        COMBO_ITEM_01,				//COMBO_ITEM_01	안씀
        COMBO_ITEM_02,				//COMBO_ITEM_02	안씀
        COMBO_ITEM_03,				//COMBO_ITEM_03	안씀
        COMBO_ITEM_04,				//COMBO_ITEM_04	안씀
        
        /// <summary>
        /// The frame groups are consecutive, so CLOUD_BOARD_00 + frame, BOX_BOARD_00 + frame and
        /// BOOM_00 + frame step through an animation. CLOUD has 4 frames, BOX and PACMAN 3, and
        /// BOOM 6.
        /// </summary>
        CLOUD_BOARD_00,				//CLOUD_BOARD_00
        CLOUD_BOARD_01,				//CLOUD_BOARD_01
        CLOUD_BOARD_02,				//CLOUD_BOARD_02
        CLOUD_BOARD_03,				//CLOUD_BOARD_03

        BOX_BOARD_00,				//BOX_BOARD_00
        BOX_BOARD_01,				//BOX_BOARD_01
        BOX_BOARD_02,				//BOX_BOARD_02

        PACMAN_BOARD_00,				//PACMAN_BOARD_00
        PACMAN_BOARD_01,				//PACMAN_BOARD_01
        PACMAN_BOARD_02,				//PACMAN_BOARD_02

        BOOM_00,						//BOOM_00
        BOOM_01,						//BOOM_01
        BOOM_02,						//BOOM_02
        BOOM_03,						//BOOM_03
        BOOM_04,						//BOOM_04
        BOOM_05,						//BOOM_05

        SPEED_UP,						//SPEED_UP

        BOARD_ATTACK_BOX,				//BOARD_ATTACK_BOX

        GAMEOVER,		// GAME OVER 글씨
        
        //MAX
        Max        //MaxEound
    };

    /// <summary>
    /// The game over text shown on the opponent's board.
    /// </summary>
    public enum eOBJ
    {
        OBJ_G_GAMEOVER = (int)Index.GAMEOVER
    };
}
