/// <summary>
/// Maps each Index name to a row of info, the enum value being the row number, and names a row's
/// first four columns X, Y, WIDTH and HEIGHT, so info[(int)Index.LINE, WIDTH] reads 460.
/// </summary>
public class UI_friend_list
{
	/// <summary>
	/// Holds 29 rows, one per enum member before Max.
	/// </summary>
	public static int[ , ] info =
	new int[ , ]
	{
		{ 1, 634, 555, 634, 0, 0 },
		{ 796, 60, 60, 60, 0, 0 },
		{ 858, 60, 60, 60, 0, 0 },
		{ 920, 60, 11, 60, 0, 0 },
		{ 558, 108, 130, 37, 0, 0 },
		{ 690, 108, 130, 37, 0, 0 },
		{ 822, 108, 130, 37, 0, 0 },
		{ 558, 70, 117, 70, 0, 0 },
		{ 677, 70, 117, 70, 0, 0 },
		{ 558, 201, 106, 87, 0, 0 },
		{ 558, 113, 460, 4, 0, 0 },
		{ 666, 149, 35, 35, 0, 0 },
		{ 703, 149, 35, 35, 0, 0 },
		{ 740, 149, 35, 35, 0, 0 },
		{ 777, 149, 35, 35, 0, 0 },
		{ 814, 149, 35, 35, 0, 0 },
		{ 851, 149, 35, 35, 0, 0 },
		{ 888, 149, 35, 35, 0, 0 },
		{ 925, 149, 35, 35, 0, 0 },
		{ 666, 171, 16, 21, 0, 0 },
		{ 684, 171, 16, 21, 0, 0 },
		{ 702, 171, 16, 21, 0, 0 },
		{ 720, 171, 16, 21, 0, 0 },
		{ 738, 171, 16, 21, 0, 0 },
		{ 756, 171, 16, 21, 0, 0 },
		{ 774, 171, 16, 21, 0, 0 },
		{ 792, 171, 16, 21, 0, 0 },
		{ 810, 171, 16, 21, 0, 0 },
		{ 828, 171, 16, 21, 0, 0 }
	};

	public enum Index
	{
		BOARD,
		B_BACK,
		B_BACK_CHANGE,
		SCROLL_BAR,
		B_ADD,
		B_ADD_CHANGE,
		I_ADDED,
		B_FIND,
		B_FIND_CHANGE,
		/// <summary>
		/// MAX is an ordinary entry with its own row, 9; the row count is Max, 29.
		/// </summary>
		MAX,
		LINE,
		/// <summary>
		/// The eight loading frames are 35 wide and 37 apart in x, from 666 to 925.
		/// </summary>
		LOADING_0,
		LOADING_1,
		LOADING_2,
		LOADING_3,
		LOADING_4,
		LOADING_5,
		LOADING_6,
		LOADING_7,
		/// <summary>
		/// Digits are 16 wide and 18 apart, and Num0 plus a digit picks one, so 3 gives row 22 at x
		/// 720.
		/// </summary>
		N_FRIENDS_0,
		N_FRIENDS_1,
		N_FRIENDS_2,
		N_FRIENDS_3,
		N_FRIENDS_4,
		N_FRIENDS_5,
		N_FRIENDS_6,
		N_FRIENDS_7,
		N_FRIENDS_8,
		N_FRIENDS_9,
		Max,

		/// <summary>
		/// Names PopupAddFriend uses: the list line, the friend count digits, the eight loading
		/// frames and the add button with its added mark.
		/// </summary>
		Line = LINE,
		Num0 = N_FRIENDS_0,
		Progress1 = LOADING_0,
		Progress8 = LOADING_7,
		SearchAdd_Add = B_ADD,
		SearchAdd_Add_Ok = I_ADDED
	}

	/// <summary>
	/// Columns of an info row.
	/// </summary>
	public const int X = 0;
	public const int Y = 1;
	public const int WIDTH = 2;
	public const int HEIGHT = 3;
}
