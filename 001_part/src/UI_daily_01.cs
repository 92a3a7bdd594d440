/// <summary>
/// Pairs a table of image rows with an Index enum whose values are the row numbers, so Index.I_GET
/// picks row 1. Each row holds six ints, laid out like the rows of UI_friend_list, whose first four
/// columns are X, Y, WIDTH and HEIGHT.
/// </summary>
public class UI_daily_01
{
	/// <summary>
	/// Holds 33 rows, one per enum member before Max, so adding or removing a row shifts every
	/// later member and both must change together.
	/// </summary>
	public static int[ , ] info =
	new int[ , ]
	{
		{ 1, 173, 176, 117, 0, 0 },
		{ 389, 139, 95, 83, 0, 0 },
		{ 179, 144, 68, 88, 0, 0 },
		{ 0, 262, 69, 88, 0, 0 },
		{ 211, 233, 68, 88, 0, 0 },
		{ 211, 322, 68, 88, 0, 0 },
		{ 1, 351, 68, 88, 0, 0 },
		{ 249, 144, 68, 88, 0, 0 },
		{ 71, 262, 68, 88, 0, 0 },
		{ 281, 233, 68, 88, 0, 0 },
		{ 281, 322, 68, 88, 0, 0 },
		{ 71, 351, 68, 88, 0, 0 },
		{ 319, 144, 68, 88, 0, 0 },
		{ 141, 262, 68, 88, 0, 0 },
		{ 351, 233, 68, 88, 0, 0 },
		{ 351, 322, 68, 88, 0, 0 },
		{ 141, 351, 68, 88, 0, 0 },
		{ 1, 55, 43, 55, 0, 0 },
		{ 46, 55, 31, 55, 0, 0 },
		{ 79, 55, 42, 55, 0, 0 },
		{ 123, 55, 41, 55, 0, 0 },
		{ 166, 55, 42, 55, 0, 0 },
		{ 210, 55, 39, 55, 0, 0 },
		{ 251, 55, 38, 55, 0, 0 },
		{ 291, 55, 37, 55, 0, 0 },
		{ 330, 55, 39, 55, 0, 0 },
		{ 371, 55, 39, 55, 0, 0 },
		{ 412, 55, 34, 55, 0, 0 },
		{ 1, 421, 334, 69, 0, 0 },
		{ 1, 491, 334, 69, 0, 0 },
		{ 486, 353, 176, 117, 0, 0 },
		{ 486, 117, 176, 117, 0, 0 },
		{ 486, 235, 176, 117, 0, 0 }
	};

	public enum Index
	{
		BG_DAY_GREY_TOP,
		I_GET,
		/// <summary>
		/// Gray, color and today numbers each run over five rows in order, so the first of a run
		/// plus 0 to 4 picks a day: N_COLOR_1 (7) plus 2 gives row 9, N_COLOR_3.
		/// </summary>
		N_GRAY_1,
		N_GRAY_2,
		N_GRAY_3,
		N_GRAY_4,
		N_GRAY_5,
		N_COLOR_1,
		N_COLOR_2,
		N_COLOR_3,
		N_COLOR_4,
		N_COLOR_5,
		N_TODAY_1,
		N_TODAY_2,
		N_TODAY_3,
		N_TODAY_4,
		N_TODAY_5,
		/// <summary>
		/// Digit widths run from 31 to 43, so a number built from them must read each digit's own
		/// width.
		/// </summary>
		N_ITEM_0,
		N_ITEM_1,
		N_ITEM_2,
		N_ITEM_3,
		N_ITEM_4,
		N_ITEM_5,
		N_ITEM_6,
		N_ITEM_7,
		N_ITEM_8,
		N_ITEM_9,
		N_ITEM_X,
		B_OKAY,
		B_OKAY_CHANGE,
		BG_DAY_BLUE_TOP,
		BG_DAY_TODAY_TOP,
		BG_DAY_5_TOP,
		Max,

		/// <summary>
		/// Names PopupDailyReward uses. Days already received take the gray tops and the gray
		/// numbers (N_GRAY_1 + day), days to come the color ones and today the today ones.
		/// </summary>
		BGTop_SMALL = BG_DAY_BLUE_TOP,
		BGTop_SMALL_GET = BG_DAY_TODAY_TOP,
		BGTop_BIG = BG_DAY_5_TOP,
		BGTop_BIG_A = BG_DAY_GREY_TOP,
		Day1 = N_COLOR_1,
		Day1_GET = N_TODAY_1,
		GetR = I_GET,
		Num0 = N_ITEM_0,
		NumX = N_ITEM_X,
		OkayR = B_OKAY,
		OkayP = B_OKAY_CHANGE
	}
}
