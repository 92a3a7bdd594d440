/// <summary>
/// Rectangle lookup for pop-ups; a row of info is addressed by casting an Index member to int.
/// </summary>
public class UI_pop_up {

	/// <summary>
	/// Row order must follow Index. There are 28 rows, which equals Max. The last two values are 0
	/// in every row.
	/// </summary>
	public static int[,] info = {
		{ 8, 507, 741, 501,  0, 0},
		{ 753, 191, 5, 185,  0, 0},
		{ 760, 42, 9, 36,  0, 0},
		{ 10, 592, 162, 66,  0, 0},
		{ 184, 592, 162, 66,  0, 0},
		{ 10, 667, 162, 66,  0, 0},
		{ 184, 667, 162, 66,  0, 0},
		{ 10, 741, 162, 66,  0, 0},
		{ 184, 741, 162, 66,  0, 0},
		{ 10, 816, 162, 66,  0, 0},
		{ 184, 816, 162, 66,  0, 0},
		{ 347, 592, 162, 66,  0, 0},		//11 retry longin
		{ 510, 592, 162, 66,  0, 0},		//12 retry longin
		{ 347, 658, 183, 66,  0, 0},		//13 don't try
		{ 531, 658, 183, 66,  0, 0},		//14 don't try
		{ 347, 724, 213, 66,  0, 0},		//15 login join
		{ 561, 724, 213, 66,  0, 0},		//16 login join
		{ 775, 724, 213, 66,  0, 0},		//17 login join
		{ 347, 790, 213, 66,  0, 0},		//18 long guest
		{ 561, 790, 213, 66,  0, 0},		//19 long guest
		{ 347, 856, 162, 66,  0, 0},		//20 later
		{ 510, 856, 162, 66,  0, 0},		//21 later
		{ 772, 107, 101, 101,  0, 0},		//22 item bg
		{ 347, 923, 213, 66,  0, 0},		//23 combo hub login
		{ 561, 923, 213, 66,  0, 0},		//24 combo hub login
		{ 347, 990, 213, 66,  0, 0},		//25 combo hub offline
		{ 561, 990, 213, 66,  0, 0},		//26 combo hub offline
		{ 762, 271, 240, 161,  0, 0},		// t_chara
	};

		/// <summary>
		/// Most buttons have a pressed row right after them. B_LOGINJOIN (15) has two, a pressed
		/// row (16) and a gray row (17), so the next button starts at 18.
		/// </summary>
		public enum Index {
		BOARD = 0,
		SCROLL_BG,
		SCROLL_BAR,
		B_CANCLE,
		B_CANCLE_CHANGE,
		B_OKAY,
		B_OKAY_CHANGE,
		B_YES,
		B_YES_CHANGE,
		B_NO,
		B_NO_CHANGE,
		B_RETRY,
		B_RETRY_CHANGE,
		B_DONTTRY,
		B_DONTTRY_CHANGE,
		B_LOGINJOIN,
		B_LOGINJOIN_CHANGE,
		B_LOGINJOIN_GRAY,
		B_GUSETMODE,
		B_GUESTMODE_CHANGE,
		B_LATER,
		B_LATER_CHANGE,
		/// <summary>
		/// BG_ITEM and TUTORIAL_BG have no pressed row.
		/// </summary>
		BG_ITEM,
		B_HUB_LOGIN,
		B_HUB_LOGIN_CHANGE,
		B_PLAY_OFFLINE,
		B_PLAY_OFFLINE_CHANGE,
		TUTORIAL_BG,
		Max
	}

	/// <summary>
	/// The pop-up board PopupView draws under the text and buttons.
	/// </summary>
	public enum index {
		pop_up = (int)Index.BOARD,
	}
}
