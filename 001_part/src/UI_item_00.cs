using UnityEngine;

/// <summary>
/// Lookup table for the costume atlas covering four themes. Each theme has a title row, then four
/// parts (hair, face accessory, body, hand), then the same four as _BUY versions, then four _S
/// versions.
/// </summary>
public class UI_item_00 {

	/// <summary>
	/// The offset columns place each part on screen. A _BUY row repeats the offset and size of its
	/// base part. For example KING_HAIR at 1,185 and its _BUY row at 207,185 are both 204 by 185,
	/// drawn at 557,229.
	/// </summary>
	public static int[,] info = {
		{ 792,973,79,98,0,0 },					 //KING_BG //사이즈 다시 작업 필요 1024 x 768
		{ 748,528,83,87,0,0 },					 //CHECK			//사이즈 다시 작업 필요 1024 x 768

		{ 289,312,451,111,671,62 },				 //타이틀 KING
		{ 1,185,204,185,557,229 },					 //KING_HAIR
		{ 413,96,92,96,549,401 },					 //KING_FACEACC		
		{ 413,201,94,104,803,200 },					 //KING_BODY
		{ 1,323,142,138,802,384 },					 //KING_HAND
		{ 207,185,204,185,557,229 },					 //KING_HAIR_BUY_BG
		{ 507,96,92,96,549,401 },					 //KING_FACEACC_BUY_BG
		{ 509,201,94,104,803,200 },					 //KING_BODY_BUY_BG
		{ 145,323,142,138,802,384 },					 //KING_HAND_BUY_BG
		{ 601,88,87,88,465,566 },					 //KING_HAIR_SOON
		{ 779,88,87,88,465,566 },					 //KING_FACEACC_SOON
		{ 690,88,87,88,465,566 },					 //KING_BODY_SOON
		{ 868,88,87,88,465,566 },					 //KING_HAND_SOON
		
		{ 1,434,457,111,671,62 },				 //타이틀 ZOMBIE	
		{ 1,633,194,199,550,218 },					 //ZOMBIE_HAIR
		{ 742,277,118,99,553,396 },					 //ZOMBIE_FACEACC
		{ 837,380,92,102,803,200 },					 //ZOMBIE_BODY
		{ 459,440,157,128,802,380 },					 //ZOMBIE_HAND
		{ 197,633,194,199,550,218 },					 //ZOMBIE_HAIR_BUY_BG
		{ 862,277,118,99,553,396 },					 //ZOMBIE_FACEACC_BUY_BG
		{ 931,380,92,102,803,200 },					 //ZOMBIE_BODY_BUY_BG
		{ 618,440,157,128,802,380 },					 //ZOMBIE_HAND_BUY_BG
		{ 605,177,87,88,465,566 },					 //ZOMBIE_HAIR_SOON
		{ 872,177,87,88,465,566 },					 //ZOMBIE_FACEACC_SOON
		{ 694,177,87,88,465,566 },					 //ZOMBIE_BODY_SOON
		{ 783,177,87,88,465,566 },					 //ZOMBIE_HAND_SOON

		{ 393,640,451,111,671,62 },				 //타이틀 PINK	
		{ 1,802,194,169,556,229 },					 //KING_HAIR
		{ 869,577,154,93,567,395 },					 //KING_FACEACC		
		{ 837,483,92,102,805,210 },					 //KING_BODY
		{ 872,833,151,161,809,374 },					 //KING_HAND
		{ 197,802,194,169,556,229 },					 //KING_HAIR_BUY_BG
		{ 869,671,154,93,567,395 },					 //KING_FACEACC_BUY_BG
		{ 931,483,92,102,805,210 },					 //KING_BODY_BUY_BG
		{ 872,995,151,161,809,369 },					 //KING_HAND_BUY_BG
		{ 393,528,87,88,465,566 },					 //KING_HAIR_SOON
		{ 571,528,87,88,465,566 },					 //KING_FACEACC_SOON
		{ 482,528,87,88,465,566 },					 //KING_BODY_SOON
		{ 660,528,86,88,465,566 },					 //KING_HAND_SOON

		{ 393,752,451,111,671,62 },				 //타이틀 PHANTOM
		{ 392,874,220,122,567,212 },					 //ZOMBIE_HAIR
		{ 353,1002,98,128,570,370 },					 //ZOMBIE_FACEACC
		{ 551,980,119,106,798,219 },					 //ZOMBIE_BODY
		{ 169,935,166,132,798,369 },					 //ZOMBIE_HAND
		{ 614,874,220,122,567,212 },					 //ZOMBIE_HAIR_BUY_BG
		{ 452,1002,98,128,570,370 },					 //ZOMBIE_FACEACC_BUY_BG
		{ 671,980,119,106,798,219 },					 //ZOMBIE_BODY_BUY_BG
		{ 1,935,166,132,798,369 },					 //ZOMBIE_HAND_BUY_BG
		{ 265,1023,87,88,465,566 },					 //ZOMBIE_HAIR_SOON
		{ 89,1023,87,88,465,566 },					 //ZOMBIE_FACEACC_SOON
		{ 1,1023,87,88,465,566 },					 //ZOMBIE_BODY_SOON
		{ 177,1023,87,88,465,566 },					 //ZOMBIE_HAND_SOON
	};

    public enum Index
    {
        /// <summary>
        /// I_THEMA_LOCK and I_CHECK come before the themes, so each theme's title sits at 2 plus 13
        /// times the theme's order in this file.
        /// </summary>
        I_THEMA_LOCK,//KING_BG //사이즈 다시 작업 필요 1024 x 768
		I_CHECK,				//CHECK			//사이즈 다시 작업 필요 1024 x 768
        KING_TITLE,						
        KING_HAIR,
		KING_FACEACC,
		KING_BODY,
		KING_HAND,
		KING_HAIR_BUY,
		KING_FACEACC_BUY,
		KING_BODY_BUY,
		KING_HAND_BUY,
		/// <summary>
		/// Every _S row is 87 by 88 (one is 86) and drawn at 465,566. All four parts therefore show
		/// in the same screen slot.
		/// </summary>
		KING_HAIR_S,
		KING_FACEACC_S,
		KING_BODY_S,
		KING_HAND_S,

		ZOMBIE_TITLE,						
        ZOMBIE_HAIR,
		ZOMBIE_FACEACC,
		ZOMBIE_BODY,
		ZOMBIE_HAND,
		ZOMBIE_HAIR_BUY,
		ZOMBIE_FACEACC_BUY,
		ZOMBIE_BODY_BUY,
		ZOMBIE_HAND_BUY,
		ZOMBIE_HAIR_S,
		ZOMBIE_FACEACC_S,
		ZOMBIE_BODY_S,
		ZOMBIE_HAND_S,

		PINK_TITLE,						
        /// <summary>
        /// PINK uses HAIRACC where the other themes in this file use FACEACC. It still takes the
        /// fourth row of its group.
        /// </summary>
        PINK_HAIR,
		PINK_HAIRACC,
		PINK_BODY,
		PINK_HAND,
		PINK_HAIR_BUY,
		PINK_HAIRACC_BUY,
		PINK_BODY_BUY,
		PINK_HAND_BUY,
		PINK_HAIR_S,
		PINK_HAIRACC_S,
		PINK_BODY_S,
		PINK_HAND_S,

		/// <summary>
		/// PHANTOM's _BUY rows are not always to the right of the base part. The hand has its _BUY
		/// row at x 1 and its base at 169, so look up each by its own index.
		/// </summary>
		PHANTOM_TITLE,						
        PHANTOM_HAIR,
		PHANTOM_FACEACC,
		PHANTOM_BODY,
		PHANTOM_HAND,
		PHANTOM_HAIR_BUY,
		PHANTOM_FACEACC_BUY,
		PHANTOM_BODY_BUY,
		PHANTOM_HAND_BUY,
		PHANTOM_HAIR_S,
		PHANTOM_FACEACC_S,
		PHANTOM_BODY_S,
		PHANTOM_HAND_S,
        

        //MAX
        Max        //MaxEound
    };
}
