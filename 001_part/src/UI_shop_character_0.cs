/// <summary>
/// Sprite lookup for the shop's character screen. info holds one row per Index member, and each
/// Index value is its row number.
/// </summary>
public class UI_shop_character_0
{
    /// <summary>
    /// Each row has six ints, the same count as NBCSymbolInfoIndex.Max, and the last two are zero
    /// in every row here. Rows must stay in Index order, or every later lookup shifts.
    /// </summary>
    public static int[,] info = new int[,]
    {
		{     1,   441,   583,   441, 0, 0 },     //	    BG_SHOP_MAIN_0
		{   586,    84,   204,    84, 0, 0 },     //	B_CHARACTER
		{   792,    84,   204,    84, 0, 0 },     //	B_CHARACTER_CHANGE
		{   586,   169,   204,    84, 0, 0 },     //	B_COSTUME
		{   792,   169,   204,    84, 0, 0 },     //	B_COSTUME_CHANGE
		{   934,   268,    79,    98, 0, 0 },     //	I_THEMA_LOCK
		{   964,   416,    59,    59, 0, 0 },     //	B_BACK
		{   964,   476,    59,    59, 0, 0 },     //	B_BACK_CHANGE
		{   586,   343,   172,   173, 0, 0 },     //	BG_CHARACTER
		{   760,   343,   172,   173, 0, 0 },     //	I_C_SELECT
		{   586,   521,    75,    75, 0, 0 },     //	I_NEW
		{     1,   753,   162,   163, 0, 0 },     //	I_CHRACTER_0
		{   165,   753,   162,   163, 0, 0 },     //	I_CHRACTER_1
		{   329,   753,   162,   163, 0, 0 },     //	I_CHRACTER_2
		{   493,   753,   162,   163, 0, 0 },     //	I_CHRACTER_3
		{   657,   753,   162,   163, 0, 0 },     //	I_CHRACTER_4
		{     1,   917,   162,   163, 0, 0 },     //	I_CHRACTER_0_G
		{   165,   917,   162,   163, 0, 0 },     //	I_CHRACTER_1_G
		{   329,   917,   162,   163, 0, 0 },     //	I_CHRACTER_2_G
		{   493,   917,   162,   163, 0, 0 },     //	I_CHRACTER_3_G
		{   657,   917,   162,   163, 0, 0 },     //	I_CHRACTER_4_G
		{     1,  1009,    90,    91, 0, 0 },     //	I_CHRACTER_S_0
		{    93,  1009,    90,    91, 0, 0 },     //	I_CHRACTER_S_1
		{   185,  1009,    90,    91, 0, 0 },     //	I_CHRACTER_S_2
		{   277,  1009,    90,    91, 0, 0 },     //	I_CHRACTER_S_3
		{   369,  1009,    90,    91, 0, 0 },     //	I_CHRACTER_S_4
		{   586,   445,   117,   101, 0, 0 },     //	B_BUY
		{   705,   445,   117,   101, 0, 0 },     //	B_BUY_CHANGE
		{     1,   589,   583,   147, 0, 0 },     //	BG_SHOP_MAIN_1
		{   934,   356,    84,    87, 0, 0 },     //	I_CHECK
		{   933,   372,    14,    15, 0, 0 },     //	I_PAGE
		{   948,   372,    14,    15, 0, 0 },     //	I_PAGE_CHANGE
		{   824,   445,   101,   101, 0, 0 },     //	BG_ITEM_SMALL
		{   663,   481,    28,    35, 0, 0 },     //	T_COIN_0
		{   693,   481,    20,    35, 0, 0 },     //	T_COIN_1
		{   715,   481,    27,    35, 0, 0 },     //	T_COIN_2
		{   744,   481,    26,    35, 0, 0 },     //	T_COIN_3
		{   772,   481,    27,    35, 0, 0 },     //	T_COIN_4
		{   801,   481,    25,    35, 0, 0 },     //	T_COIN_5
		{   828,   481,    25,    35, 0, 0 },     //	T_COIN_6
		{   855,   480,    24,    34, 0, 0 },     //	T_COIN_7
		{   881,   481,    25,    35, 0, 0 },     //	T_COIN_8
		{   908,   481,    25,    35, 0, 0 },     //	T_COIN_9
		{   663,   521,    38,    39, 0, 0 },     //	I_COIN_MINE
		{   703,   519,    47,    37, 0, 0 },     //	B_EXCHANGE
		{   752,   519,    47,    37, 0, 0 },     //	B_EXCHANGE_CHANGE
		{   801,   521,    38,    39, 0, 0 },     //	I_COIN_PRICE
		{   822,   806,    47,   284, 0, 0 },     //	B_PAGE_L
		{   871,   806,    47,   284, 0, 0 },     //	B_PAGE_L_CHANGE
		{   920,   806,    47,   284, 0, 0 },     //	B_PAGE_R
		{   969,   806,    47,   284, 0, 0 },     //	B_PAGE_R_CHANGE
    };

    public enum Index
    {
        BG_SHOP_MAIN_0     , 	  //	    BG_SHOP_MAIN_0
        B_CHARACTER        , 	  //	B_CHARACTER
        B_CHARACTER_CHANGE , 	  //	B_CHARACTER_CHANGE
        B_COSTUME          , 	  //	B_COSTUME
        B_COSTUME_CHANGE   , 	  //	B_COSTUME_CHANGE
        I_THEMA_LOCK       , 	  //	I_THEMA_LOCK
        B_BACK             , 	  //	B_BACK
        B_BACK_CHANGE      , 	  //	B_BACK_CHANGE
        BG_CHARACTER       , 	  //	BG_CHARACTER
        I_C_SELECT         , 	  //	I_C_SELECT
        I_NEW              , 	  //	I_NEW
        /// <summary>
        /// The five portrait rows step by 164 in the first column while the third column is 162.
        /// I_CHRACTER_0 is 11, so portrait n is row 11 + n.
        /// </summary>
        I_CHRACTER_0       , 	  //	I_CHRACTER_0
        I_CHRACTER_1       , 	  //	I_CHRACTER_1
        I_CHRACTER_2       , 	  //	I_CHRACTER_2
        I_CHRACTER_3       , 	  //	I_CHRACTER_3
        I_CHRACTER_4       , 	  //	I_CHRACTER_4
        /// <summary>
        /// The _G set starts at 16 and the _S set at 21. Each set sits five rows after the previous
        /// one, in the same 0 to 4 order.
        /// </summary>
        I_CHRACTER_0_G     , 	  //	I_CHRACTER_0_G
        I_CHRACTER_1_G     , 	  //	I_CHRACTER_1_G
        I_CHRACTER_2_G     , 	  //	I_CHRACTER_2_G
        I_CHRACTER_3_G     , 	  //	I_CHRACTER_3_G
        I_CHRACTER_4_G     , 	  //	I_CHRACTER_4_G
        I_CHRACTER_S_0     , 	  //	I_CHRACTER_S_0
        I_CHRACTER_S_1     , 	  //	I_CHRACTER_S_1
        I_CHRACTER_S_2     , 	  //	I_CHRACTER_S_2
        I_CHRACTER_S_3     , 	  //	I_CHRACTER_S_3
        I_CHRACTER_S_4     , 	  //	I_CHRACTER_S_4
        /// <summary>
        /// Each button's _CHANGE row directly follows it, here 26 and 27.
        /// </summary>
        B_BUY              , 	  //	B_BUY
        B_BUY_CHANGE       , 	  //	B_BUY_CHANGE
        BG_SHOP_MAIN_1     , 	  //	BG_SHOP_MAIN_1
        I_CHECK            , 	  //	I_CHECK
        I_PAGE             , 	  //	I_PAGE
        I_PAGE_CHANGE      , 	  //	I_PAGE_CHANGE
        BG_ITEM_SMALL      , 	  //	BG_ITEM_SMALL
        /// <summary>
        /// The coin digits run 0 to 9 with no gaps. T_COIN_0 is 33, so digit 7 is 33 + 7 = 40,
        /// T_COIN_7.
        /// </summary>
        T_COIN_0           , 	  //	T_COIN_0
        T_COIN_1           , 	  //	T_COIN_1
        T_COIN_2           , 	  //	T_COIN_2
        T_COIN_3           , 	  //	T_COIN_3
        T_COIN_4           , 	  //	T_COIN_4
        T_COIN_5           , 	  //	T_COIN_5
        T_COIN_6           , 	  //	T_COIN_6
        T_COIN_7           , 	  //	T_COIN_7
        T_COIN_8           , 	  //	T_COIN_8
        T_COIN_9           , 	  //	T_COIN_9
        I_COIN_MINE        , 	  //	I_COIN_MINE
        B_EXCHANGE         , 	  //	B_EXCHANGE
        B_EXCHANGE_CHANGE  , 	  //	B_EXCHANGE_CHANGE
        I_COIN_PRICE       , 	  //	I_COIN_PRICE
        B_PAGE_L           , 	  //	B_PAGE_L
        B_PAGE_L_CHANGE    , 	  //	B_PAGE_L_CHANGE
        B_PAGE_R           , 	  //	B_PAGE_R
        B_PAGE_R_CHANGE    , 	  //	B_PAGE_R_CHANGE
		/// <summary>
		/// Max is 51, the row count of info, and names no sprite.
		/// </summary>
		Max
    };

    /// <summary>
    /// Names CostumeItemShop draws its money line with: the exchange button, the coin mark and the
    /// first coin digit.
    /// </summary>
    public enum Sprite
    {
        Exchange = (int)Index.B_EXCHANGE,
        Money = (int)Index.I_COIN_MINE,
        Number = (int)Index.T_COIN_0,
    };
}

/// <summary>
/// Rows of UI_shop_character_0 that CostumeShopCostumeCommon places: the page arrows, the buy
/// button, the small item box and the price coin beside it.
/// </summary>
public enum UI_Shop_Ch0
{
    ArrowL = (int)UI_shop_character_0.Index.B_PAGE_L,
    ArrowR = (int)UI_shop_character_0.Index.B_PAGE_R,
    Get = (int)UI_shop_character_0.Index.B_BUY,
    More = (int)UI_shop_character_0.Index.BG_ITEM_SMALL,
    Gold = (int)UI_shop_character_0.Index.I_COIN_PRICE,
}
