/// <summary>
/// Sprite table for the single-mission screen. info rows and Index members share one order, so each
/// enum value is its row number.
/// </summary>
public class UI_single_mission
{
    /// <summary>
    /// Six ints per row, with the last two zero. A new row needs its Index member added at the same
    /// position.
    /// </summary>
    public static int[,] info = new int[,]
    {		
        {    1,   165,   624,   165, 0, 0 },     //	I_MISSION_CLEAR
        {    1,   331,   624,   165, 0, 0 },     //	I_NEW_MISSION
        {  627,   243,   374,   243, 0, 0 },     //	I_MISSION_SCORE
        {    1,   975,   203,    55, 0, 0 },     //	I_CLEAR
        {  206,   975,   203,    55, 0, 0 },     //	I_NEW
        {  466,   838,    31,    50, 0, 0 },     //	T_SCORE_L_X
        {  499,   838,    39,    50, 0, 0 },     //	T_SCORE_L_0
        {  540,   838,    28,    50, 0, 0 },     //	T_SCORE_L_1
        {  570,   838,    38,    50, 0, 0 },     //	T_SCORE_L_2
        {  610,   838,    38,    50, 0, 0 },     //	T_SCORE_L_3
        {  650,   838,    39,    50, 0, 0 },     //	T_SCORE_L_4
        {  691,   838,    36,    50, 0, 0 },     //	T_SCORE_L_5
        {  729,   838,    34,    50, 0, 0 },     //	T_SCORE_L_6
        {  764,   838,    34,    50, 0, 0 },     //	T_SCORE_L_7
        {  800,   838,    36,    50, 0, 0 },     //	T_SCORE_L_8
        {  838,   838,    36,    50, 0, 0 },     //	T_SCORE_L_9
        {  876,   859,    51,    71, 0, 0 },     //	T_SCORE_L_Q
        {    1,   919,   463,   587, 0, 0 },     //	BG_SINGLE_MISSION
        {  466,   445,   410,   113, 0, 0 },     //	I_MISSION_BOX
        {  466,   559,   410,   113, 0, 0 },     //	I_MISSION_CLOSED
        {  466,   673,   410,   113, 0, 0 },     //	I_MISSON_COMPLETE
        {  466,   787,   410,   113, 0, 0 },     //	I_MISSION_ONGOING
        {  970,   280,     8,    36, 0, 0 },     //	I_SCROLL
        {  627,   283,    23,    39, 0, 0 },     //	T_SCORE_S_X
        {  652,   283,    30,    39, 0, 0 },     //	T_SCORE_S_0
        {  684,   283,    21,    39, 0, 0 },     //	T_SCORE_S_1
        {  707,   283,    28,    39, 0, 0 },     //	T_SCORE_S_2
        {  737,   283,    28,    39, 0, 0 },     //	T_SCORE_S_3
        {  767,   283,    29,    39, 0, 0 },     //	T_SCORE_S_4
        {  798,   283,    27,    39, 0, 0 },     //	T_SCORE_S_5
        {  827,   283,    26,    39, 0, 0 },     //	T_SCORE_S_6
        {  855,   283,    26,    39, 0, 0 },     //	T_SCORE_S_7
        {  883,   283,    26,    39, 0, 0 },     //	T_SCORE_S_8
        {  911,   283,    27,    39, 0, 0 },     //	T_SCORE_S_9
        {  940,   283,    28,    39, 0, 0 },     //	T_SCORE_S_Q
        {  466,   914,    74,    75, 0, 0 },     //	B_GAMECENTER
        {  542,   914,    74,    75, 0, 0 },     //	B_GAMECENTER_CHANGE
        {  619,   957,   177,   117, 0, 0 },     //	I_NEW_MISSION_TUTO
        {  878,   413,   132,   128, 0, 0 },     //	I_SCORE_BOX
    };
					 

    public enum Index
    {
        I_MISSION_CLEAR    , 	  //	I_MISSION_CLEAR
        I_NEW_MISSION      , 	  //	I_NEW_MISSION
        I_MISSION_SCORE    , 	  //	I_MISSION_SCORE
        I_CLEAR            , 	  //	I_CLEAR
        I_NEW              , 	  //	I_NEW
        /// <summary>
        /// The large score glyphs run X, then 0 to 9, then Q. T_SCORE_L_0 is 6, so digit d is row 6
        /// + d.
        /// </summary>
        T_SCORE_L_X        , 	  //	T_SCORE_L_X
        T_SCORE_L_0        , 	  //	T_SCORE_L_0
        T_SCORE_L_1        , 	  //	T_SCORE_L_1
        T_SCORE_L_2        , 	  //	T_SCORE_L_2
        T_SCORE_L_3        , 	  //	T_SCORE_L_3
        T_SCORE_L_4        , 	  //	T_SCORE_L_4
        T_SCORE_L_5        , 	  //	T_SCORE_L_5
        T_SCORE_L_6        , 	  //	T_SCORE_L_6
        T_SCORE_L_7        , 	  //	T_SCORE_L_7
        T_SCORE_L_8        , 	  //	T_SCORE_L_8
        T_SCORE_L_9        , 	  //	T_SCORE_L_9
        T_SCORE_L_Q        , 	  //	T_SCORE_L_Q
        BG_SINGLE_MISSION  , 	  //	BG_SINGLE_MISSION
        /// <summary>
        /// The four mission box states share the same size values and step by 114 in the second
        /// column.
        /// </summary>
        I_MISSION_BOX      , 	  //	I_MISSION_BOX
        I_MISSION_CLOSED   , 	  //	I_MISSION_CLOSED
        I_MISSON_COMPLETE  , 	  //	I_MISSON_COMPLETE
        I_MISSION_ONGOING  , 	  //	I_MISSION_ONGOING
        I_SCROLL           , 	  //	I_SCROLL
        /// <summary>
        /// The small glyphs repeat the large layout 18 rows later. T_SCORE_S_X is 23, which is 5 +
        /// 18, and T_SCORE_S_0 is 24.
        /// </summary>
        T_SCORE_S_X        , 	  //	T_SCORE_S_X
        T_SCORE_S_0        , 	  //	T_SCORE_S_0
        T_SCORE_S_1        , 	  //	T_SCORE_S_1
        T_SCORE_S_2        , 	  //	T_SCORE_S_2
        T_SCORE_S_3        , 	  //	T_SCORE_S_3
        T_SCORE_S_4        , 	  //	T_SCORE_S_4
        T_SCORE_S_5        , 	  //	T_SCORE_S_5
        T_SCORE_S_6        , 	  //	T_SCORE_S_6
        T_SCORE_S_7        , 	  //	T_SCORE_S_7
        T_SCORE_S_8        , 	  //	T_SCORE_S_8
        T_SCORE_S_9        , 	  //	T_SCORE_S_9
        T_SCORE_S_Q        , 	  //	T_SCORE_S_Q
        B_GAMECENTER       , 	  //	B_GAMECENTER
        /// <summary>
        /// Each _CHANGE row directly follows its button, here 35 and 36.
        /// </summary>
        B_GAMECENTER_CHANGE, 	  //	B_GAMECENTER_CHANGE
        I_NEW_MISSION_TUTO , 	  //	I_NEW_MISSION_TUTO
        I_SCORE_BOX        , 	  //	I_SCORE_BOX
		/// <summary>
		/// Max is 39, the row count of info.
		/// </summary>
		Max,

		/// <summary>
		/// Names SingleMission lays the list out with. Each mission box gets a status frame (closed
		/// until set), and its score multiplier is drawn as x and small digits, or ? when the
		/// mission is coming soon.
		/// </summary>
		BG = BG_SINGLE_MISSION,
		ScrollBar = I_SCROLL,
		ListBG = I_MISSION_BOX,
		ListStatus = I_MISSION_CLOSED,
		ListStatusDeactivate = I_MISSION_CLOSED,
		ListStatusComplete = I_MISSON_COMPLETE,
		ListStatusCurrent = I_MISSION_ONGOING,
		ListScore = T_SCORE_S_X,
		ListScoreNumber = T_SCORE_S_0,
		ListScoreCount = T_SCORE_S_Q
    };
}
