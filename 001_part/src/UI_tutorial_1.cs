/// <summary>
/// Sprite table for the later tutorial and hub login screens. Index value n reads row n of info.
/// </summary>
public class UI_tutorial_1
{
    /// <summary>
    /// Six ints per row, with the last two zero. Row order must match Index exactly.
    /// </summary>
    public static int[,] info = new int[,]
    {
        {    1,    69,   443,    69, 0, 0 },     //	BAD_ITEM
        {    1,   284,   410,   214, 0, 0 },     //	BAD_ITEM_I
        {  446,    69,   443,    69, 0, 0 },     //	ABOUT_FEVER
        {  413,   286,   371,   216, 0, 0 },     //	ABOUT_FEVER_I
        {  379,   811,   443,    69, 0, 0 },     //	FANTASTIC
        {    1,   960,   376,   218, 0, 0 },     //	FANTASTIC_I
        {    1,   741,   679,   454, 0, 0 },     //	TUTORIAL_BOX
        {  682,   448,   240,   161, 0, 0 },     //	BG_TUTORIAL
        {  891,    57,    62,    57, 0, 0 },     //	B_NEXT
        {  955,    57,    62,    57, 0, 0 },     //	B_NEXT_CHANGE
        {  379,   934,   458,   122, 0, 0 },     //	I_GALRAREX_HUB
        {  682,   513,   174,    64, 0, 0 },     //	B_HUB_LOGIN
        {  682,   578,   174,    64, 0, 0 },     //	B_HUB_LOGIN_CHANGE
        {  682,   643,   174,    64, 0, 0 },     //	B_GUEST_PLAY
        {  682,   708,   174,    64, 0, 0 },     //	B_GUEST_PLAY_CHANGE
        {  839,   773,   174,    64, 0, 0 },     //	B_LATER
        {  839,   838,   174,    64, 0, 0 },     //	B_LATER_CHANGE
        {  839,   903,   174,    64, 0, 0 },     //	B_OKAY
        {  839,   968,   174,    64, 0, 0 },     //	B_OKAY_CHANGE
        {  891,   115,    62,    57, 0, 0 },     //	B_BACK
        {  955,   115,    62,    57, 0, 0 },     //	B_BACK_CHANGE
        {  925,   302,    14,    15, 0, 0 },     //	I_PAGE
        {  942,   302,    14,    15, 0, 0 },     //	I_PAGE_CHANGE
	};

    public enum Index
    {
        BAD_ITEM          , 	  //	BAD_ITEM
        BAD_ITEM_I        , 	  //	BAD_ITEM_I
        ABOUT_FEVER       , 	  //	ABOUT_FEVER
        ABOUT_FEVER_I     , 	  //	ABOUT_FEVER_I
        FANTASTIC         , 	  //	FANTASTIC
        FANTASTIC_I       , 	  //	FANTASTIC_I
        TUTORIAL_BOX      , 	  //	TUTORIAL_BOX
        BG_TUTORIAL       , 	  //	BG_TUTORIAL
        /// <summary>
        /// Button rows come in adjacent pairs, the plain row and then its _CHANGE row, so each
        /// _CHANGE value is one higher.
        /// </summary>
        B_NEXT            , 	  //	B_NEXT
        B_NEXT_CHANGE     , 	  //	B_NEXT_CHANGE
        I_GALRAREX_HUB      , 	  //	I_GALRAREX_HUB
        B_HUB_LOGIN       , 	  //	B_HUB_LOGIN
        B_HUB_LOGIN_CHANGE, 	  //	B_HUB_LOGIN_CHANGE
        B_GUEST_PLAY      , 	  //	B_GUEST_PLAY
        B_GUEST_PLAY_CHANGE, 	  //	B_GUEST_PLAY_CHANGE
        B_LATER           , 	  //	B_LATER
        B_LATER_CHANGE    , 	  //	B_LATER_CHANGE
        B_OKAY            , 	  //	B_OKAY
        B_OKAY_CHANGE     , 	  //	B_OKAY_CHANGE
        B_BACK            , 	  //	B_BACK
        B_BACK_CHANGE     , 	  //	B_BACK_CHANGE
        I_PAGE            , 	  //	I_PAGE
        I_PAGE_CHANGE     , 	  //	I_PAGE_CHANGE
		/// <summary>
		/// Max is 23, the row count of info.
		/// </summary>
		Max 
    };

    /// <summary>
    /// Names PopupReward and PopupRewardAd place by: the box and the OK button below it with its
    /// pressed row.
    /// </summary>
    public enum name
    {
        BOX = (int)Index.TUTORIAL_BOX,
        box4WordPopupButton = (int)Index.B_OKAY,
        box4WordPopupButtonAfter = (int)Index.B_OKAY_CHANGE,
    };

    /// <summary>
    /// Names PopupTutorial places by; the contents rows are placeholders the tutorial data replaces.
    /// </summary>
    public enum SPRITE
    {
        TUTORIAL_BOX = (int)Index.TUTORIAL_BOX,
        TUTORIAL_CONTENTS_0 = (int)Index.BAD_ITEM,
        TUTORIAL_CONTENTS_1 = (int)Index.BAD_ITEM_I,
    };
}
