/*
 * Lists image rectangles for three costume sets, each row six integers, and names every row
 * through Index so that a caller reads info[(int)Index.X, column]. Each set is a title row
 * followed by its pieces, one _BUY row per piece and one _S row per piece.
 */
using UnityEngine;

public class UI_item_01 {

	/// <summary>
	/// Row order is the contract with Index: row n belongs to the member whose value is n, so a row
	/// may only be added or removed together with the member at the same place. A piece and its
	/// _BUY row share width, height and the last two values. For example, MARS_HAIR {
	/// 1,213,183,213,564,225 } and MARS_HAIR_BUY { 186,213,183,213,564,225 } differ only in x,
	/// which is 185 further right.
	/// </summary>
	public static int[,] info = {
		{ 661,772,79,98 ,0, 0},					 //MARS_BG
		{ 911,443,84,87,0,0 },					 //CHECK			

		{ 370,229,451,111,671,62 },				 //타이틀 MARS
		{ 1,213,183,213,564,225 },					 //MARS_HAIR	
		{ 371,118,113,118,561,411 },					 //MARS_FACEACC		
		{ 601,102,92,102,803,200 },					 //MARS_BODY
		{ 1,372,159,158,804,369 },					 //MARS_HAND
		{ 186,213,183,213,564,225 },					 //MARS_HAIR_BUY
		{ 486,118,113,118,561,411 },					 //MARS_FACEACC_BUY
		{ 695,102,92,102,803,200 },					 //MARS_BODY_BUY
		{ 162,372,159,158,804,369 },					 //MARS_HAND_BUY
		{ 789,88,87,88,465,566 },					 //MARS_HAIR_SOON
		{ 822,177,87,88,465,566 },					 //MARS_FACEACC_SOON
		{ 878,88,87,88,465,566 },					 //MARS_BODY_SOON
		{ 911,177,87,88,465,566 },					 //MARS_HAND_SOON

		{ 322,341,451,111,0,0 },				 //타이틀 APPLE	
		{ 1,556,183,183,531,222 },					 //APPLE_HAIR
		{ 781,562,115,111,704,325 },					 //APPLE_HAIRACC
		{ 482,580,148,92,534,413 },					 //APPLE_FACEACC		
		{ 632,451,147,109,837,193 },					 //APPLE_BODY
		{ 370,487,129,145,855,392 },					 //APPLE_HAND
		{ 185,556,183,183,531,222 },					 //APPLE_HAIR
		{ 898,562,115,111,704,325 },					 //APPLE_HAIRACC_BUY
		{ 482,673,148,92,534,413 },					 //APPLE_FACEACC_BUY
		{ 632,561,147,109,837,193 },					 //APPLE_BODY_BUY
		{ 501,487,129,145,855,392 },					 //APPLE_HAND_BUY
		{ 822,266,87,88,465,566 },					 //APPLE_HAIR_SOON
		{ 822,444,87,88,465,566 },					 //APPLE_HAIRACC_SOON
		{ 911,355,87,88,465,566 },					 //APPLE_FACEACC_SOON
		{ 911,266,87,88,465,566 },					 //APPLE_BODY_SOON
		{ 822,355,87,88,465,566 },					 //APPLE_HAND_SOON

		{ 1,668,451,111,0,0 },				 //타이틀 PHARAOH	
		{ 1,868,209,199,576,235 },					 //PHARAOH_HAIR
		{ 820,673,83,91,578,408 },					 //PHARAOH_FACEACC
		{ 632,673,92,102,804,212 },					 //PHARAOH_BODY		
		{ 423,807,117,133,794,387 },					 //PHARAOH_HAND
		{ 212,868,209,199,576,235 },					 //PHARAOH_HAIR_BUY
		{ 905,673,83,91,578,408 },					 //PHARAOH_FACEACC_BUY
		{ 726,673,92,102,804,212 },					 //PHARAOH_BODY_BUY
		{ 542,807,117,133,794,387 },					 //PHARAOH_HAND_BUY
		{ 1,957,87,88,465,566 },					 //PHARAOH_HAIR_SOON
		{ 179,957,87,88,465,566 },					 //PHARAOH_FACEACC_SOON
		{ 90,957,87,88,465,566 },					 //PHARAOH_BODY_SOON
		{ 268,957,87,88,465,566 },					 //PHARAOH_HAND_SOON
	};

    /// <summary>
    /// Max is 44, the row count, so it can serve as the loop bound over info.
    /// </summary>
    public enum Index
    {
        I_THEMA_LOCK,//MARS_BG
		I_CHECK,				//CHECK			
        MARS_TITLE,						
        MARS_HAIR,
		MARS_FACEACC,
		MARS_BODY,
		MARS_HAND,
		MARS_HAIR_BUY,
		MARS_FACEACC_BUY,
		MARS_BODY_BUY,
		MARS_HAND_BUY,
		MARS_HAIR_S,
		MARS_FACEACC_S,
		MARS_BODY_S,
		MARS_HAND_S,

		/// <summary>
		/// The APPLE set has an extra HAIRACC piece, so it takes 16 rows instead of 13 and
		/// PHARAOH_TITLE lands at 31, not 28.
		/// </summary>
		APPLE_TITLE,						
        APPLE_HAIR,
		APPLE_HAIRACC,
		APPLE_FACEACC,
		APPLE_BODY,
		APPLE_HAND,
		APPLE_HAIR_BUY,
		APPLE_HAIRACC_BUY,
		APPLE_FACEACC_BUY,
		APPLE_BODY_BUY,
		APPLE_HAND_BUY,
		APPLE_HAIR_S,
		APPLE_HAIRACC_S,
		APPLE_FACEACC_S,
		APPLE_BODY_S,
		APPLE_HAND_S,

		PHARAOH_TITLE,						
        PHARAOH_HAIR,
		PHARAOH_FACEACC,
		PHARAOH_BODY,
		PHARAOH_HAND,
		PHARAOH_HAIR_BUY,
		PHARAOH_FACEACC_BUY,
		PHARAOH_BODY_BUY,
		PHARAOH_HAND_BUY,
		PHARAOH_HAIR_S,
		PHARAOH_FACEACC_S,
		PHARAOH_BODY_S,
		PHARAOH_HAND_S,
        

        //MAX
        Max        //MaxEound
    };
}
