/// <summary>
/// Holds a fixed table of 57 rows of six integers for the info menu, and an enum that names each
/// row by its position. The two are linked only by order: (int)Index.X is the row number, and Max
/// equals 57, the number of rows. Adding or removing a row without a matching enum entry at the
/// same place moves every later name onto another row's numbers.
/// </summary>
public class UI_menu_info {

	/// <summary>
	/// The table is public, static and writable, so any code can change an entry and every reader
	/// sees the change. Every row ends in two zeros. A row named X and its X_CHANGE partner sit
	/// next to each other with equal third and fourth values. For example, B_BACK is {892, 289, 59,
	/// 59} and B_BACK_CHANGE is {953, 289, 59, 59}.
	/// </summary>
	public static int[,] info = {
		{ 1, 513, 509, 513,  0, 0},
		{ 512, 229, 392, 230,  0, 0},
		{ 906, 76, 72, 76,  0, 0},
		{ 892, 289, 59, 59,  0, 0},	//3 back
		{ 953, 289, 59, 59,  0, 0},
		{ 512, 372, 378, 142,  0, 0},
		{ 906, 151, 75, 74,  0, 0},
		{ 906, 226, 75, 74,  0, 0},
		{ 838, 683, 75, 74,  0, 0},	//8 faceboock
		{ 915, 683, 75, 74,  0, 0},
		{ 838, 758, 75, 74,  0, 0},	//10 twitter
		{ 915, 758, 75, 74,  0, 0},
		{ 512, 513, 417, 6,  0, 0},
		{ 1, 633, 95, 119,  0, 0},	//13 tutorial
		{ 98, 633, 95, 119,  0, 0},
		{ 195, 633, 86, 119,  0, 0},	//15 rank
		{ 283, 633, 86, 119,  0, 0},
		{ 371, 633, 90, 119,  0, 0},	//17 crodit
		{ 463, 633, 90, 119,  0, 0},
		{ 555, 633, 108, 119,  0, 0},	//19 language
		{ 665, 633, 108, 119,  0, 0},
		{ 1, 736, 99, 102,  0, 0},	//21 contry
		{ 102, 736, 99, 102,  0, 0},
		{ 203, 736, 99, 102,  0, 0},
		{ 304, 736, 99, 102,  0, 0},
		{ 405, 736, 99, 102,  0, 0},
		{ 506, 736, 99, 102,  0, 0},
		{ 607, 736, 99, 102,  0, 0},
		{ 1, 769, 108, 32,  0, 0},
		{ 111, 769, 108, 32,  0, 0},
		{ 221, 769, 108, 32,  0, 0},
		{ 331, 769, 108, 32,  0, 0},
		{ 708, 670, 108, 32,  0, 0},
		{ 708, 703, 108, 32,  0, 0},
		{ 708, 736, 108, 32,  0, 0},
		{ 1, 996, 236, 227,  0, 0},	//35 ryu
		{ 239, 1023, 182, 254,  0, 0},	//36 chul
		{ 472, 1023, 186, 264,  0, 0},	//37 bo
		{ 660, 1023, 176, 273,  0, 0},	//38 sin
		{ 838, 1023, 185, 264,  0, 0},	//39 ji
		{ 512, 506, 284, 51,  0, 0},
		{ 512, 393, 344, 19,  0, 0},	//41 link
		{ 512, 413, 376, 19,  0, 0},	//42 faceboock
		{ 512, 434, 386, 20,  0, 0},	//43 twitter
		{ 512, 454, 416, 19,  0, 0},	//44 youtube
		{ 799, 476, 15, 20,  0, 0},	//45 number
		{ 816, 476, 10, 20,  0, 0},	//46 number
		{ 827, 476, 15, 20,  0, 0},	//47 number
		{ 844, 476, 14, 20,  0, 0},	//48 number
		{ 860, 476, 15, 20,  0, 0},	//49 number
		{ 877, 476, 13, 20,  0, 0},	//50 number
		{ 892, 476, 13, 20,  0, 0},	//51 number
		{ 907, 476, 13, 20,  0, 0},	//52 number
		{ 922, 476, 13, 20,  0, 0},	//53 number
		{ 937, 476, 13, 20,  0, 0},	//54 number
		{ 952, 476, 17, 20,  0, 0},	//55 number-V
		{ 971, 476, 5, 20,  0, 0},	//56 number-dot
	};

	public enum Index {
		BG_INFO = 0,
		BG_GALRAREX,
		I_CHECK,
		B_BACK,
		B_BACK_CHANGE,
		I_BANNER,
		B_GALRAREX,
		B_GALRAREX_CHANGE,
		B_FACEBOOK,
		B_FACEBOOK_CHANGE,
		B_TWITTER,
		B_TWITTER_CHANGE,
		I_LINE,
		B_TUTORIAL,
		B_TUTORIAL_CHANGE,
		B_RANK,
		B_RANK_CHANGE,
		B_CREDIT,
		B_CREDIT_CHANGE,
		B_LANGUAGE,
		B_LANGUAGE_CHANGE,
		I_COUNTRY_0,
		I_COUNTRY_1,
		I_COUNTRY_2,
		I_COUNTRY_3,
		I_COUNTRY_4,
		I_COUNTRY_5,
		I_COUNTRY_6,
		T_COUNTRY_0,
		T_COUNTRY_1,
		T_COUNTRY_2,
		T_COUNTRY_3,
		T_COUNTRY_4,
		T_COUNTRY_5,
		T_COUNTRY_6,
		I_RYU,
		I_CHUL,
		I_BO,
		I_SIN,
		I_JI,
		I_GALRAREX,
		I_GLOBAL_LINK,
		I_FACEBOOK_LINK,
		I_TWITTER_LINK,
		I_YOUTUBE_LINK,
		/// <summary>
		/// N_VER_0 to N_VER_9 are consecutive, at rows 45 to 54, so N_VER_0 + 3 gives row 48, {844,
		/// 476, 14, 20, 0, 0}. N_VER_V and N_VER_DOT follow at 55 and 56.
		/// </summary>
		N_VER_0,
		N_VER_1,
		N_VER_2,
		N_VER_3,
		N_VER_4,
		N_VER_5,
		N_VER_6,
		N_VER_7,
		N_VER_8,
		N_VER_9,
		N_VER_V,
		N_VER_DOT,
		Max
	}
}
