/// <summary>
/// Holds a 60-row table of six integers for the room screen and an enum that names rows by
/// position, with Max equal to 60. Names follow row number alone. Row 31 is B_CHANNEL1, and rows 58
/// and 59 are I_MIND_LISTBG and I_SHOP_IN. A row inserted anywhere shifts every later name by one.
/// </summary>
public class UI_room {
	
	/// <summary>
	/// Every row ends in two zeros. A button with a _CHANGE partner has that partner on the next
	/// row with the same third and fourth values. For example, B_EXIT is {828, 283, 155, 78} and
	/// B_EXIT_CHANGE is {828, 361, 155, 78}.
	/// </summary>
	public static int[,] info = {
		{1, 535, 463, 535,  0, 0},
		{ 465, 102, 225, 102,  0, 0},
		{ 692, 102, 225, 102,  0, 0},
		{ 465, 205, 225, 102,  0, 0},
		{ 692, 205, 225, 102,  0, 0},
		{ 919, 176, 48, 33,  0, 0},		// off
		{ 919, 142, 48, 33,  0, 0},		// on
		{ 969, 144, 48, 35,  0, 0},		// playing
		{ 828, 283, 155, 78,  0, 0},		//8 exit
		{ 828, 361, 155, 78,  0, 0},
		{ 465, 357, 362, 152,  0, 0},
		{ 465, 509, 362, 152,  0, 0},
		{ 914, 547, 108, 82,  0, 0},
		{ 914, 630, 108, 82,  0, 0},		//13 friend button
		{ 828, 426, 178, 65,  0, 0},		// ready
		{ 969, 181, 8, 36,  0, 0},
		{ 465, 643, 200, 134,  0, 0},		//16 CV VS
		{ 667, 538, 22, 28,  0, 0},	// blue plus
		{ 691, 538, 13, 28,  0, 0},
		{ 706, 538, 20, 28,  0, 0},
		{ 728, 538, 20, 28,  0, 0},
		{ 750, 538, 20, 28,  0, 0},
		{ 772, 538, 18, 28,  0, 0},
		{ 792, 538, 17, 28,  0, 0},
		{ 811, 538, 18, 28,  0, 0},
		{ 831, 538, 18, 28,  0, 0},		//25 blue num
		{ 851, 538, 18, 28,  0, 0},
		{ 1, 594, 429, 58,  0, 0},
		{ 1, 653, 429, 58,  0, 0},
		{ 667, 601, 149, 30,  0, 0},	//29 O
		{ 667, 632, 149, 30,  0, 0},	//30 X
		{ 1, 733, 404, 79,  0, 0},		//31 Grade 0
		{ 1, 812, 404, 79,  0, 0},		//32 Grade 1
		{ 432, 723, 404, 79,  0, 0},	//33
		{ 432, 802, 404, 79,  0, 0},
		{ 1, 891, 404, 79,  0, 0},
		{ 1, 970, 404, 79,  0, 0},
		{ 432, 881, 404, 79,  0, 0},
		{ 432, 960, 404, 79,  0, 0},		//38 Grade 7
		{ 829, 464, 35, 37,  0, 0},	// black plus
		{ 866, 464, 35, 37,  0, 0},
		{ 903, 464, 35, 37,  0, 0},
		{ 940, 464, 35, 37,  0, 0},
		{ 977, 464, 35, 37,  0, 0},		//43 black num
		{ 667, 570, 25, 31,  0, 0},	//44 black num
		{ 694, 570, 18, 31,  0, 0},
		{ 713, 570, 25, 31,  0, 0},
		{ 740, 570, 23, 31,  0, 0},
		{ 765, 570, 24, 31,  0, 0},
		{ 791, 570, 22, 31,  0, 0},
		{ 815, 570, 22, 31,  0, 0},
		{ 839, 570, 22, 31,  0, 0},
		{ 862, 570, 23, 31,  0, 0},
		{ 887, 570, 23, 31,  0, 0},		//53
		{ 1, 1020, 141, 49,  0, 0},		// 615.1.1 basic Button
		{ 144, 1020, 141, 49,  0, 0},	// 615.1.2 basic Button
		{ 287, 1020, 141, 49,  0, 0},	// 615.1.3 basic Button
		{ 430, 1020, 141, 49,  0, 0},	// 615.1.4 basic Button
		{ 585, 1019, 429, 58,  0, 0},	// 615.1.5 the_channel
		{ 850, 798, 172, 167,  0, 0},	// 615.1.6 the_mind_list_BG
	};
	public enum Index {
		BG_FRIENDS = 0,
		B_START,
		B_START_CHANGE,
		B_RETRY,
		B_RETRY_CHANGE,
		I_OFF,
		I_ON,
		I_PLAYING,
		B_EXIT,
		B_EXIT_CHANGE,
		B_QUICK,
		B_QUICK_CHANGE,
		B_FRIEND,
		B_FRIEND_CHANGE,
		I_READY,
		B_SCROLL,
		I_VS,
		/// <summary>
		/// N_FRIEND_0 to N_FRIEND_9 are rows 17 to 26, all with a fourth value of 28. N_FRIEND_0 +
		/// 4 is row 21, {750, 538, 20, 28, 0, 0}.
		/// </summary>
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
		B_FRIEND_LIST,
		B_FRIEND_LIST_CHANGE,
		B_FRIEND_L,
		B_FRIEND_L_CHANGE,
		B_CHANNEL1,
		B_CHANNEL1_CHANGE,
		B_CHANNEL2,
		B_CHANNEL2_CHANGE,
		B_CHANNEL3,
		B_CHANNEL3_CHANGE,
		B_CHANNEL4,
		B_CHANNEL4_CHANGE,
		/// <summary>
		/// I_GRADE_0 to I_GRADE_4 are rows 39 to 43, five entries whose third and fourth values are
		/// 35 and 37 and whose first value steps by 37 from 829.
		/// </summary>
		I_GRADE_0,
		I_GRADE_1,
		I_GRADE_2,
		I_GRADE_3,
		I_GRADE_4,
		/// <summary>
		/// N_MINE_0 to N_MINE_9 are rows 44 to 53 with a fourth value of 31. N_MINE_0 is {667, 570,
		/// 25, 31, 0, 0} and N_MINE_9 is {887, 570, 23, 31, 0, 0}.
		/// </summary>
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
		B_ONLINE,
		B_ONLINE_CHANGE,
		B_GRADE,
		B_GRADE_CHANGE,
		I_MIND_LISTBG,
		I_SHOP_IN,
		Max
	}
}
