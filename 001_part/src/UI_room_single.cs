/// <summary>
/// Holds an 83-row table of six integers for the single-room screen and an enum that names each row
/// by position; Max is 83, the row count. Most of the table is runs of glyph rows, one row per
/// digit, so an enum run such as N_SCORE_0 to N_SCORE_9 lines up with ten consecutive rows. Names
/// follow row number alone, so adding a row shifts every later name.
/// </summary>
public class UI_room_single {
	
	/// <summary>
	/// Every row ends in two zeros. The glyph runs can be told apart by their second value: rows 11
	/// to 20 use 736, rows 21 to 30 use 765, rows 31 to 40 use 757, rows 41 to 51 use 804, rows 52
	/// to 61 use 846 and rows 62 to 71 use 585.
	/// </summary>
	public static int[,] info = {
		{ 1, 587, 463, 587,  0, 0},
		{ 466, 554, 468, 554,  0, 0},
		{ 1, 740, 362, 152,  0, 0},
		{ 1, 892, 362, 152,  0, 0},
		{ 365, 646, 429, 58,  0, 0},
		{ 365, 704, 429, 58,  0, 0},
		{ 365, 779, 75, 74,  0, 0},
		{ 441, 779, 75, 74,  0, 0},
		{ 365, 853, 75, 74,  0, 0},
		{ 441, 853, 75, 74,  0, 0},
		{ 518, 810, 84, 44,  0, 0},
		{ 518, 736, 25, 31,  0, 0},		//11 num_mine
		{ 545, 736, 18, 31,  0, 0},
		{ 565, 736, 24, 31,  0, 0},
		{ 591, 736, 23, 31,  0, 0},
		{ 616, 736, 24, 31,  0, 0},
		{ 642, 736, 22, 31,  0, 0},
		{ 666, 736, 22, 31,  0, 0},
		{ 690, 736, 22, 31,  0, 0},
		{ 714, 736, 23, 31,  0, 0},
		{ 739, 736, 23, 31,  0, 0},
		{ 518, 765, 22, 28,  0, 0},
		{ 542, 765, 13, 28,  0, 0},
		{ 557, 765, 20, 28,  0, 0},
		{ 579, 765, 20, 28,  0, 0},
		{ 601, 765, 20, 28,  0, 0},
		{ 623, 765, 18, 28,  0, 0},
		{ 643, 765, 17, 28,  0, 0},
		{ 662, 765, 18, 28,  0, 0},
		{ 682, 765, 18, 28,  0, 0},
		{ 702, 765, 18, 28,  0, 0},
		{ 722, 757, 14, 20,  0, 0},		//31 num_friends
		{ 738, 757, 9, 20,  0, 0},
		{ 749, 757, 13, 20,  0, 0},
		{ 764, 757, 13, 20,  0, 0},
		{ 779, 757, 14, 20,  0, 0},
		{ 795, 757, 12, 20,  0, 0},
		{ 809, 757, 12, 20,  0, 0},
		{ 823, 757, 12, 20,  0, 0},
		{ 837, 757, 13, 20,  0, 0},
		{ 852, 757, 12, 20,  0, 0},
		{ 604, 804, 27, 38,  0, 0},		//41 scores
		{ 633, 804, 30, 38,  0, 0},
		{ 665, 804, 21, 38,  0, 0},
		{ 688, 804, 28, 38,  0, 0},
		{ 718, 804, 28, 38,  0, 0},
		{ 748, 804, 29, 38,  0, 0},
		{ 779, 804, 26, 38,  0, 0},
		{ 807, 804, 25, 38,  0, 0},
		{ 834, 804, 26, 38,  0, 0},
		{ 862, 804, 26, 38,  0, 0},
		{ 890, 804, 26, 38,  0, 0},
		{ 518, 846, 26, 35,  0, 0},		//52 missions
		{ 546, 846, 17, 35,  0, 0},
		{ 565, 846, 24, 35,  0, 0},
		{ 591, 846, 24, 35,  0, 0},
		{ 617, 846, 25, 35,  0, 0},
		{ 644, 846, 22, 35,  0, 0},
		{ 668, 846, 22, 35,  0, 0},
		{ 692, 846, 22, 35,  0, 0},
		{ 716, 846, 22, 35,  0, 0},
		{ 740, 846, 23, 35,  0, 0},
		{ 466, 585, 22, 30,  0, 0},		//62 salary
		{ 490, 585, 13, 30,  0, 0},
		{ 505, 585, 20, 30,  0, 0},
		{ 527, 585, 21, 30,  0, 0},
		{ 550, 585, 22, 30,  0, 0},
		{ 574, 585, 19, 30,  0, 0},
		{ 595, 585, 18, 30,  0, 0},
		{ 615, 585, 19, 30,  0, 0},
		{ 636, 585, 20, 30,  0, 0},
		{ 658, 585, 19, 30,  0, 0},		//71
		{ 784, 922, 177, 117,  0, 0},	// 200.1.2.2 the_new_mission
		{ 830, 585, 149, 30,  0, 0},	// 200.1.2.3 score_title
		{ 679, 585, 149, 30,  0, 0},		//200.1.2.4 level_title
		{ 772, 841, 8, 36,  0, 0},		//200.1.2.5 level_title bar
		{ 1, 942, 141, 49,  0, 0},		// 614.2.1 basic Button
		{ 1, 992, 141, 49,  0, 0},		// 614.2.2 basic Button
		{ 144, 942, 141, 49,  0, 0},	// 614.2.3 basic Button
		{ 144, 992, 141, 49,  0, 0},	// 614.2.4 basic Button
		// cv point
		{ 797, 698, 157, 110,  0, 0},
		{ 918, 804, 33, 38,  0, 0},
		{ 289, 951, 429, 58,  0, 0},	// the_channel
	};
	public enum Index {
		SINGLE_BG = 0,
		RESULT_BG,
		B_SINGLE,
		B_SINGLE_CHANGE,
		B_FRIEND_LIST,
		B_FRIEND_LIST_CHANGE,
		B_FACEBOOK,
		B_FACEBOOK_CHANGE,
		B_TWITTER,
		B_TWITTER_CHANGE,
		I_NEW,
		N_MINE_0,
		N_MINE_1,
		N_MINE_2,
		N_MINE_3,
		N_MINE_4,
		N_MINE_5,
		N_MINE_6,
		N_MINE_7,
		N_MINE_8,
		N_MINE_9,
		N_FRIEND_0,
		N_FRIEND_1,
		N_FRIEND_2,
		N_FRIEND_3,
		N_FRIEND_4,
		N_FRIEND_5,
		N_FRIEND_6,
		N_FRIEND_7,
		N_FRIEND_8,
		N_FRIEND_9,
		/// <summary>
		/// N_RESULT_BEST_0 to N_RESULT_BEST_9 are rows 31 to 40, the set with a fourth value of 20.
		/// </summary>
		N_RESULT_BEST_0,
		N_RESULT_BEST_1,
		N_RESULT_BEST_2,
		N_RESULT_BEST_3,
		N_RESULT_BEST_4,
		N_RESULT_BEST_5,
		N_RESULT_BEST_6,
		N_RESULT_BEST_7,
		N_RESULT_BEST_8,
		N_RESULT_BEST_9,
		/// <summary>
		/// N_COIN_PLUS is row 41 and the digits follow at rows 42 to 51, so N_COIN_0 + d is digit
		/// d. N_COIN_5 is row 47, {779, 804, 26, 38, 0, 0}.
		/// </summary>
		N_COIN_PLUS,
		N_COIN_0,
		N_COIN_1,
		N_COIN_2,
		N_COIN_3,
		N_COIN_4,
		N_COIN_5,
		N_COIN_6,
		N_COIN_7,
		N_COIN_8,
		N_COIN_9,
		N_SCORE_0,
		N_SCORE_1,
		N_SCORE_2,
		N_SCORE_3,
		N_SCORE_4,
		N_SCORE_5,
		N_SCORE_6,
		N_SCORE_7,
		N_SCORE_8,
		N_SCORE_9,
		/// <summary>
		/// N_LV_0 to N_LV_9 are rows 62 to 71, with a fourth value of 30.
		/// </summary>
		N_LV_0,
		N_LV_1,
		N_LV_2,
		N_LV_3,
		N_LV_4,
		N_LV_5,
		N_LV_6,
		N_LV_7,
		N_LV_8,
		N_LV_9,
		I_NEW_MISSION_TUTO,
		B_FRIENDS,
		B_FIRENDS_CHANGE,
		B_SCROLL,
		/// <summary>
		/// B_TOTAL and B_WEEKLY pair with their _CAHNGE rows by the second value: 942 on the plain
		/// row and 992 on the next one. Their first values are 1 and 144.
		/// </summary>
		B_TOTAL,
		B_TOTAL_CAHNGE,
		B_WEEKLY,
		B_WEEKLY_CAHNGE,
		SYMBOL_0,
		I_COIN,
		I_MIND_LISTBG,
		Max
	}
}
