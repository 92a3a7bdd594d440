/*
 * Names the image rectangles of three more costume sets through Index, in the same row layout as
 * the other item tables: two shared rows, then for each set a title, four pieces, their _BUY rows
 * and their _S rows.
 */
using UnityEngine;

public class UI_item_02 {

	/// <summary>
	/// Each row belongs to the Index member with its position, so rows and members must move
	/// together. Every _S row here is 87 by 88 and ends with 465,566, while a piece and its _BUY
	/// row repeat the size and the last two values. For example, BEAR_HAIR sits at x 1 and
	/// BEAR_HAIR_BUY at x 228, just past its 225 width.
	/// </summary>
	public static int[,] info = {
		{ 642,414,79,98 ,0, 0},					 //BEAR_BG
		{ 902,309,84,87,0,0 },					 //CHECK			

		{ 1,111,451,111,671,62 },				 //타이틀 BEAR
		{ 1,305,225,193,567,224 },					 //BEAR_HAIR	
		{ 455,315,123,81,562,403 },					 //BEAR_HAIRACC		
		{ 455,233,124,144,799,204 },					 //BEAR_BODY
		{ 707,221,113,132,795,391 },					 //BEAR_HAND
		{ 228,305,225,193,567,224 },					 //BEAR_HAIR
		{ 580,315,123,81,562,403 },					 //BEAR_HAIRACC_BUY
		{ 581,233,124,144,799,204 },					 //BEAR_BODY_BUY
		{ 822,221,113,132,795,391 },					 //BEAR_HAND_BUY
		{ 454,88,87,88,465,566 },					 //BEAR_HAIR_SOON
		{ 632,88,87,88,465,566 },					 //BEAR_HAIRACC_SOON
		{ 543,88,87,88,465,566 },					 //BEAR_BODY_SOON
		{ 721,88,87,88,465,566 },					 //BEAR_HAND_SOON

		{ 1,417,451,111,671,62 },				 //타이틀 MONKEY	
		{ 1,735,237,205,566,228 },					 //MONKEY_HAIR
		{ 454,529,172,110,581,402 },					 //MONKEY_FACEACC
		{ 454,418,92,102,811,218 },					 //MONKEY_BODY		
		{ 846,521,168,121,804,383 },					 //MONKEY_HAND
		{ 240,735,237,205,566,228 },					 //MONKEY_HAIR
		{ 628,529,172,110,581,402 },					 //MONKEY_FACEACC_BUY
		{ 548,418,92,102,811,218 },					 //MONKEY_BODY_BUY
		{ 846,643,168,121,804,383 },					 //MONKEY_HAND_BUY
		{ 724,310,87,88,465,566 },					 //MONKEY_HAIR_SOON
		{ 723,399,87,88,465,566 },					 //MONKEY_FACEACC_SOON
		{ 813,310,87,88,465,566 },					 //MONKEY_BODY_SOON
		{ 812,399,87,88,465,566 },					 //MONKEY_HAND_SOON

		{ 1,529,451,111,671,62 },				 //타이틀 CHEF	
		{ 1,925,220,189,559,225 },					 //CHEF_HAIR
		{ 445,969,147,83,578,397 },					 //CHEF_FACEACC
		{ 479,721,92,102,811,219 },					 //CHEF_BODY		
		{ 445,885,167,149,807,375 },					 //CHEF_HAND
		{ 223,925,220,189,559,225 },					 //CHEF_HAIR_BUY
		{ 594,969,147,83,578,397 },					 //CHEF_FACEACC_BUY
		{ 573,721,92,102,811,219 },					 //CHEF_BODY_BUY
		{ 614,885,167,149,807,375 },					 //CHEF_HAND_BUY
		{ 479,618,87,88,465,566 },					 //CHEF_HAIR_SOON
		{ 657,618,87,88,465,566 },					 //CHEF_FACEACC_SOON
		{ 568,618,87,88,465,566 },					 //CHEF_BODY_SOON
		{ 746,618,87,88,465,566 },					 //CHEF_HAND_SOON
	};

    /// <summary>
    /// All three sets have 13 rows, so the titles fall at 2, 15 and 28, and Max is 41, the row
    /// count.
    /// </summary>
    public enum Index
    {
        I_THEMA_LOCK,//BEAR_BG
		I_CHECK,				//CHECK			
        BEAR_TITLE,						
        BEAR_HAIR,
		BEAR_HAIRACC,
		BEAR_BODY,
		BEAR_HAND,
		BEAR_HAIR_BUY,
		BEAR_HAIRACC_BUY,
		BEAR_BODY_BUY,
		BEAR_HAND_BUY,
		BEAR_HAIR_S,
		BEAR_HAIRACC_S,
		BEAR_BODY_S,
		BEAR_HAND_S,

		/// <summary>
		/// MONKEY has FACEACC where BEAR has HAIRACC, so the same position in each set can name a
		/// different piece.
		/// </summary>
		MONKEY_TITLE,						
        MONKEY_HAIR,
		MONKEY_FACEACC,
		MONKEY_BODY,
		MONKEY_HAND,
		MONKEY_HAIR_BUY,
		MONKEY_FACEACC_BUY,
		MONKEY_BODY_BUY,
		MONKEY_HAND_BUY,
		MONKEY_HAIR_S,
		MONKEY_FACEACC_S,
		MONKEY_BODY_S,
		MONKEY_HAND_S,

		CHEF_TITLE,						
        CHEF_HAIR,
		CHEF_FACEACC,
		CHEF_BODY,
		CHEF_HAND,
		CHEF_HAIR_BUY,
		CHEF_FACEACC_BUY,
		CHEF_BODY_BUY,
		CHEF_HAND_BUY,
		CHEF_HAIR_S,
		CHEF_FACEACC_S,
		CHEF_BODY_S,
		CHEF_HAND_S,
        

        //MAX
        Max        //MaxEound
    };
}
