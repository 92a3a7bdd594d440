/// <summary>
/// Sprite table for the first tutorial screens. Row n of info belongs to Index value n.
/// </summary>
public class UI_tutorial_0
{
    /// <summary>
    /// Rows here differ from UI_tutorial_1 even where names match, such as B_BACK, so use each
    /// table only with its own Index.
    /// </summary>
    public static int[,] info = new int[,]
    {
        {  280,   394,   240,   161, 0, 0 },     //	TUTORIAL_BG
        {  522,   391,   443,    69, 0, 0 },     //	GOOD_JOB
        {    1,   636,   250,   241, 0, 0 },     //	GOOD_JOB_I
        {  522,   461,   445,    69, 0, 0 },     //	CONGRATULATION
        {  253,   614,   190,   219, 0, 0 },     //	CONGRATULATION_I
        {  840,   665,   137,   133, 0, 0 },     //	APPLE_HAIRACC_BUY
        {  522,   531,   443,    69, 0, 0 },     //	ONLINE_BATTELE
        {    1,   851,   414,   214, 0, 0 },     //	ONLINE_BATTELE_I
        {    1,   921,   443,    69, 0, 0 },     //	HOWTO_ATTACK
        {  446,   947,   378,   200, 0, 0 },     //	HOWTO_ATTACK_I
        {    1,   991,   443,    69, 0, 0 },     //	GOOD_ITEM
        {  446,   746,   392,   214, 0, 0 },     //	GOOD_ITEM_I
        {  840,   828,   128,   162, 0, 0 },     //	I_HAND
        {  522,   281,   456,   119, 0, 0 },     //	NETWORK_ERROR
        {  446,  1012,   174,    64, 0, 0 },     //	B_PALY_OFFLINE
        {  622,  1012,   174,    64, 0, 0 },     //	B_PLAY_OFFLINE_CHANGE
        {  826,   893,   174,    64, 0, 0 },     //	B_TRY_AGAIN
        {  826,   958,   174,    64, 0, 0 },     //	B_TRY_AGAIN_CHANGE
        {  569,   161,   454,   138, 0, 0 },     //	CHECK_IT_UP
        {  798,  1016,    62,    57, 0, 0 },     //	B_NEXT
        {  862,  1016,    62,    57, 0, 0 },     //	B_NEXT_CHANGE
        {  393,   231,    62,    57, 0, 0 },     //	B_BACK
        {  457,   231,    62,    57, 0, 0 },     //	B_BACK_CHANGE
        {  971,   827,    14,    15, 0, 0 },     //	I_PAGE
        {  988,   827,    14,    15, 0, 0 },     //	I_PAGE_CHANGE
	};
			
    public enum Index
    {
        TUTORIAL_BG       , 	  //	TUTORIAL_BG
        /// <summary>
        /// Each heading row is directly followed by its _I image row.
        /// </summary>
        GOOD_JOB          , 	  //	GOOD_JOB
        GOOD_JOB_I        , 	  //	GOOD_JOB_I
        CONGRATULATION    , 	  //	CONGRATULATION
        CONGRATULATION_I  , 	  //	CONGRATULATION_I
        APPLE_HAIRACC_BUY , 	  //	APPLE_HAIRACC_BUY
        ONLINE_BATTELE    , 	  //	ONLINE_BATTELE
        ONLINE_BATTELE_I  , 	  //	ONLINE_BATTELE_I
        HOWTO_ATTACK      , 	  //	HOWTO_ATTACK
        HOWTO_ATTACK_I    , 	  //	HOWTO_ATTACK_I
        GOOD_ITEM         , 	  //	GOOD_ITEM
        GOOD_ITEM_I       , 	  //	GOOD_ITEM_I
        I_HAND            , 	  //	I_HAND
        NETWORK_ERROR     , 	  //	NETWORK_ERROR
        /// <summary>
        /// Each button row is directly followed by its _CHANGE row.
        /// </summary>
        B_PALY_OFFLINE    , 	  //	B_PALY_OFFLINE
        B_PLAY_OFFLINE_CHANGE, 	  //	B_PLAY_OFFLINE_CHANGE
        B_TRY_AGAIN       , 	  //	B_TRY_AGAIN
        B_TRY_AGAIN_CHANGE, 	  //	B_TRY_AGAIN_CHANGE
        CHECK_IT_UP       , 	  //	CHECK_IT_UP
        B_NEXT            , 	  //	B_NEXT
        B_NEXT_CHANGE     , 	  //	B_NEXT_CHANGE
        B_BACK            , 	  //	B_BACK
        B_BACK_CHANGE     ,	  //	B_BACK_CHANGE
        I_PAGE            , 	  //	I_PAGE
        I_PAGE_CHANGE     , 	  //	I_PAGE_CHANGE
		/// <summary>
		/// Max is 25, the row count of info.
		/// </summary>
		Max 
    };

    /// <summary>
    /// Names PopupReward and PopupRewardAd place by: the backdrop, the box title and the corner
    /// button with its pressed row.
    /// </summary>
    public enum name
    {
        phase0_UI = (int)Index.TUTORIAL_BG,
        boxTitle4WordPopup = (int)Index.CONGRATULATION,
        button4EffectDial = (int)Index.B_NEXT,
        button4EffectDialAfter = (int)Index.B_NEXT_CHANGE,
    };

    /// <summary>
    /// Names PopupTutorial places by. The two contents rows are placeholders the tutorial data
    /// replaces; the reward row is the item picture shown on the free-version page.
    /// </summary>
    public enum SPRITE
    {
        TUTORIAL_BUTTON_BG = (int)Index.TUTORIAL_BG,
        TUTORIAL_BUTTON_CONTENTS_0 = (int)Index.GOOD_JOB,
        TUTORIAL_BUTTON_CONTENTS_1 = (int)Index.GOOD_JOB_I,
        TUTORIAL_BUTTON_OK = (int)Index.B_NEXT,
        TUTORIAL_BUTTON_PRESS = (int)Index.B_NEXT_CHANGE,
        TUTORIAL_REWARD = (int)Index.APPLE_HAIRACC_BUY,
    };
}
