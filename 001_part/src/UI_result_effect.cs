/// <summary>
/// Lists 43 rows of six integers for the result effect and names them through Index, whose Max of
/// 43 equals the row count. Position is the only link between a name and its row.
/// </summary>
public class UI_result_effect {
	/// <summary>
	/// Each row ends in two zeros. There are two eleven-row glyph sets, rows 15 to 25 and rows 26
	/// to 36. They match in their first, third and fourth values and differ only in the second, 736
	/// against 780.
	/// </summary>
	public static int[,] info = {
		{ 1, 242, 227, 242,  0, 0},
		{ 230, 242, 227, 242,  0, 0},
		{ 459, 242, 227, 242,  0, 0},
		{ 688, 242, 293, 149,  0, 0},		//3 win
		{ 1, 392, 293, 149,  0, 0},
		{ 296, 392, 293, 149,  0, 0},
		{ 591, 392, 293, 149,  0, 0},
		{ 1, 542, 293, 149,  0, 0},
		{ 296, 542, 293, 149,  0, 0},
		{ 591, 542, 293, 149,  0, 0},
		{ 1, 692, 293, 149,  0, 0},
		{ 296, 692, 293, 149,  0, 0},		//11
		{ 591, 692, 293, 149,  0, 0},
		{ 1, 831, 142, 138,  0, 0},		//13 lose_mns
		{ 145, 818, 124, 125,  0, 0},
		{ 577, 736, 42, 43,  0, 0},
		{ 621, 736, 32, 43,  0, 0},
		{ 655, 736, 23, 43,  0, 0},
		{ 680, 736, 31, 43,  0, 0},
		{ 713, 736, 29, 43,  0, 0},
		{ 744, 736, 31, 43,  0, 0},
		{ 777, 736, 29, 43,  0, 0},
		{ 808, 736, 29, 43,  0, 0},
		{ 839, 736, 28, 43,  0, 0},
		{ 869, 736, 29, 43,  0, 0},
		{ 900, 736, 29, 43,  0, 0},
    { 577, 780, 42, 43,  0, 0},    // 26 number_plus
		{ 621, 780, 32, 43,  0, 0},
		{ 655, 780, 23, 43,  0, 0},
		{ 680, 780, 31, 43,  0, 0},
		{ 713, 780, 29, 43,  0, 0},
		{ 744, 780, 31, 43,  0, 0},
		{ 777, 780, 29, 43,  0, 0},
		{ 808, 780, 29, 43,  0, 0},
		{ 839, 780, 28, 43,  0, 0},
		{ 869, 780, 29, 43,  0, 0},
		{ 900, 780, 29, 43,  0, 0},
    { 493, 720, 82, 27,  0, 0},		//37 point
		{ 1, 924, 203, 92,  0, 0},		// 616.9.1 lose btn
		{ 206, 924, 203, 92,  0, 0},	// 616.9.2 lose btn
		{ 1, 1017, 203, 92,  0, 0},		// 616.9.3 lose btn
		{ 206, 1017, 203, 92,  0, 0},	// 616.9.4 lose btn
		{ 411, 1000, 493, 219,  0, 0},		// 616.9.5 the_result_bg
	};
	public enum Index {
		CLOUD_0=0,
		CLOUD_1,
		CLOUD_2,
		WIN_0,
		WIN_1,
		WIN_2,
		WIN_3,
		WIN_4,
		WIN_5,
		WIN_6,
		WIN_7,
		WIN_8,
		WIN_9,
		UP_0,
		DOWN_0,
		/// <summary>
		/// The W set starts with its sign row at 15 and the R set with its sign row at 26. So
		/// N_POINT_W_0 + d and N_POINT_R_0 + d pick digit d in each set; for 7 these are rows 23
		/// and 34, both with first value 839.
		/// </summary>
		N_POINT_W_PLUS,
		N_POINT_W_0,
		N_POINT_W_1,
		N_POINT_W_2,
		N_POINT_W_3,
		N_POINT_W_4,
		N_POINT_W_5,
		N_POINT_W_6,
		N_POINT_W_7,
		N_POINT_W_8,
		N_POINT_W_9,
		N_POINT_R_MINUS,
		N_POINT_R_0,
		N_POINT_R_1,
		N_POINT_R_2,
		N_POINT_R_3,
		N_POINT_R_4,
		N_POINT_R_5,
		N_POINT_R_6,
		N_POINT_R_7,
		N_POINT_R_8,
		N_POINT_R_9,
		I_POINT,
		LOSE_1,
		LOSE_2,
		LOSE_3,
		LOSE_4,
		I_RESULT,
		Max
	}
}
