/// <summary>
/// Rectangle lookup for the first shop page; a row of info is addressed by casting an Index member
/// to int.
/// </summary>
public class UI_shop_01 {

	/// <summary>
	/// Seven rows equal Max. All of them share the size 166 by 219.
	/// </summary>
	public static int[,] info = { // height shoud be divided by 4
		{ 1,  219, 166, 219,  0, 0},		// 511.1.1 skin select page BG 7 to2
		{ 169, 219, 166, 219,  0, 0},
		{ 337, 219, 166, 219,  0, 0},
		{ 505, 219, 166, 219,  0, 0},
		{1,  439, 166, 219,  0, 0},
		{841, 219, 166, 219,  0, 0},
		{673, 219, 166, 219,  0, 0}
	};
	
	public enum Index {
		B_CHANGE=0,
		B_PHANTOM,		// tiger item
		B_BEAR,		// 559.1.5 skin
		B_MONKEY,		// pharaoh item
		B_HOMERUN,
		B_CHEF,		// cat item
		B_BATTERGIZER,		// F-cat item
		Max
	}
}
