/// <summary>
/// Rectangle lookup for the shop; a row of info is addressed by casting an Index member to int.
/// </summary>
public class UI_shop {
	
	/// <summary>
	/// Row order must follow Index; 23 rows equal Max. Several skin rows share the size 166 by 219.
	/// </summary>
	public static int[,] info = {
		{ 1, 147, 583, 147,  0, 0},
		{ 999, 15, 14, 15,  0, 0},		// new mark
		{ 999, 31, 14, 15,  0, 0},		// new mark
		{ 754, 219, 166, 219,  0, 0},
		{ 922, 114, 37, 38,  0, 0},		//4 close button
		{ 961, 114, 37, 38,  0, 0},
		{ 922, 75, 75, 75,  0, 0},
		{ 1, 795, 581, 647,  0, 0},		// 511.1.2.BG_SET_PAGE
		{ 586, 219, 166, 219,  0, 0},		// 511.1.1 skin select page BG 7 to2
		{ 169, 1015, 166, 219,  0, 0},
		{ 586, 439, 166, 219,  0, 0},
		{ 586, 659, 166, 219,  0, 0},
		{ 505, 1015, 166, 219,  0, 0},		// tiger item
		{ 337, 1015, 166, 219,  0, 0},		// 559.1.5 skin
		{ 1, 1015, 166, 219,  0, 0},		// pharaoh item
		{ 754, 439, 166, 219,  0, 0},
		{ 754, 659, 166, 219,  0, 0},		// cat item
		{ 673, 1015, 166, 219,  0, 0},		// F-cat item
		{ 841, 1015, 166, 219,  0, 0},		// micahel jackson item
		{ 922, 399, 47, 284,  0, 0},	// redhood
		{ 971, 399, 47, 284,  0, 0},	// redhood
		{ 922, 684, 47, 284,  0, 0},	// buy_king
		{ 971, 684, 47, 284,  0, 0},	// buy_king
	};

	/// <summary>
	/// I_PAGE and I_PAGE_CHANGE are the two page marker states, rows 1 and 2.
	/// </summary>
	public enum Index {
		BG_SHOP_SET =0,
		I_PAGE,
		I_PAGE_CHANGE,
		I_COMPLETED,
		B_CLOSE,
		B_CLOSE_CHANGE,
		I_NEW,
		BG_SET_PAGE,
		BG_SET_ICON,
		B_CHANGE,
		/// <summary>
		/// B_KING through B_BUYKING are item cards at 10 to 18. Their row comments name other
		/// items; go by the member name.
		/// </summary>
		B_KING,
		B_ZOMBIE,
		B_PINK,
		B_MARS,
		B_APPLE,
		B_REDHOOD,		//15
		B_PHARAOH,
		B_CAT,
		B_BUYKING,
		/// <summary>
		/// Page arrows are pairs, so the pressed left arrow is 20 and the pressed right arrow is
		/// 22.
		/// </summary>
		B_PAGE_L,
		B_PAGE_L_CHANGE,
		B_PAGE_R,
		B_PAGE_R_CHANGE,
		Max
	}
}

/// <summary>
/// Rows of UI_shop that CostumeShopCostumeCommon places: the costume page background and its close
/// button.
/// </summary>
public enum UI_Shop
{
	BG = (int)UI_shop.Index.BG_SET_PAGE,
	Exit = (int)UI_shop.Index.B_CLOSE,
}
