/*
 * Declares the shared enumerations and three plain data structs that the rest of the program can
 * use as named constants instead of raw integers. Most enums count up from zero and end in a Max
 * member whose value is the number of distinct values before it, so Max works as a count. Several
 * enums give one value two names. An alias takes the value of the member it names, and the next
 * unassigned member continues from that value. Enums that reuse a member name do not share
 * numbering, so a value should not be cast from one enum to another.
 */
using System;
using System.Collections;
using System.Xml.XPath;

/////////////////////// ------------------------------------------------- ///////////////////////
/////////////////////// 
/////////////////////// DATA Define
/////////////////////// 
public enum eApplicationType
{
    /// <summary>
    /// Aliases add no new values. After the three names for 0, TestServer_iPhone_Free is 1 and both
    /// RealServer_iPhone_Paid and RealServer_iPhone_GA are 2.
    /// </summary>
    TestServer_iPhone_Paid,
    /// <summary>
    /// Other names the code gives the paid iPhone builds: the store build on the test server
    /// (ServerRedirection), the test server build (GameCenter) and the release build (XmlBalancing).
    /// </summary>
    TestServer_iPhone_Stroe = TestServer_iPhone_Paid,
    TestServer = TestServer_iPhone_Paid,
	TestServer_iPhone_Free, 
	RealServer_iPhone_Paid, 
    RealServer_iPhone_GA = RealServer_iPhone_Paid,
	RealServer_iPhone_Free, 
    
    TestServer_Android_Free_Google, 
    TestServer_Android_Free_Google_China,
    TestServer_Android_Free_Tstore, 
    TestServer_Android_Free_OllehMarket, 
    TestServer_Android_Free_OZstore, 

    RealServer_Android_Free_Google,
    RealServer_Android_Free_Google_China,
    RealServer_Android_Free_Tstore,
    RealServer_Android_Free_OllehMarket,
    RealServer_Android_Free_OZstore,

    /// <summary>
    /// Evaluates to 14: the ten Android entries take 4 to 13, after the four iPhone values 0 to 3.
    /// </summary>
    Max,
}

public enum eLanguageType
{
    KR,
    EN,
    FR,
    DE,
    JP,
    CN,
    TW,
    Max,
}

public enum eSlotItemIndex
{
    /// <summary>
    /// RemoveCol is 0 here but 3 in eGameItemEventType, and Bomb is 3 here but 6 there, so
    /// converting between the two needs an explicit mapping, not a cast.
    /// </summary>
    RemoveCol = 0,
    RemoveCross,
    RemoveSame,
    Bomb,
    Packman,
    Eraser,
    Add1Line,
    Add2Line,
    SpeedUp,
    Cloud,
    Box,
    RandItem,
    Max,
}

public enum eGameItemType
{
    Board = 0,
    Slot,
    Max
}

public enum eGameItemEventType
{
    /// <summary>
    /// With its aliases, the values run Null 0, Clock 1, DoubleScore and ScoreX2 4, AllSameBlock
    /// and Box 11, SpeedUp and DecBlockTime 12, and AddLine2 15, so Max is 16.
    /// </summary>
    Null = 0,
    Clock,		
    RemoveRow, 	
    RemoveCol, 	
    DoubleScore,
    ScoreX2 = DoubleScore,
	RemoveSame,	
    Bomb, 	
    Packman, 	
    Eraser, 	
    RemoveCross,
    Cloud,
    AllSameBlock,
    /// <summary>
    /// The same events under the names CBoard and CGame read them by: the box item turns every
    /// block into a box, and speed-up shortens the block making time.
    /// </summary>
    Box = AllSameBlock,
    SpeedUp,
    DecBlockTime = SpeedUp,
    AddLine,
    ConvertXBlock,
    AddLine2,
    Max
}

public enum eBGType
{
    Menu = 0,
    GameResult,
    
    Max,
}

public enum eBGSubType
{
    Title = 0,
    MainMenu,
    WaitRoom,
    ReadyRoom,
    ReadyRoomLeave,
    GameResultWin,
    GameResultLose,
    Default,

    Max,
}

public enum eSlotItemTargetIndex
{
    Me = 0,
    Other,
    Unknown,
    Max
}

public enum eSlotItemInfoIndex
{
    /// <summary>
    /// ImgIndex is 0 and Infinity is 9, so Max is 10.
    /// </summary>
    ImgIndex = 0,
    Target,
    Gauge,
    Duration,    
    FuntionId,
    PriceType,
    Price,
    Quantity,
    EventType,
    Infinity,
    Max
}

public enum eSlotItemStatus
{
    InitGauge = 0,
    Unusable,
    Unusable1,
    Unusable2,
    FullGauge,
    ReadyUsable,
    Usable,
    Press,
    Max
}

public enum eGamePlayAniStatus
{
    Normal = 0,
    Danger,
    Clock,
    Fever,
    
    Max
}
public enum eGamePlayEffectAniStatus
{
    LevelUp = 0,
    Attacked,
    
    Max
}

public enum eCostumeTap
{
    Costume = 0,
    Character,
    
    Max
}

public enum eCostumeIndex
{
    Null = 0,
    Hair,
    HairAcc,
    FaceAcc,
    Hand,
    Body,

    /// <summary>
    /// Max is 6, counting Null and the five parts. White, declared after Max, evaluates to 3, the
    /// same value as FaceAcc, so Enum.ToString and a switch cannot tell those two apart.
    /// </summary>
    Max,

    /// <summary>
    /// Column of charData holding the character's voice set (eCharDataIndex.Voice).
    /// </summary>
    White = (int)eCharDataIndex.Voice
}

public enum eCostumeItemType
{
    Null = 0,
    Char,
    Costume,
    
    Max
}

public enum eCharDataIndex
{
    /// <summary>
    /// Voice is 3 and Max is 6. eCostumeIndex.White takes its value from Voice, so reordering these
    /// members changes White as well.
    /// </summary>
    ImgId = 0,
    PriceType,
    Price,
    Voice,
    AbillityType,
    AbillityParameter,

    Max
}

public enum eCostumeDataIndex
{
    /// <summary>
    /// Max evaluates to 17. The lock, equip, background and arrow coordinates are paired as X then
    /// Y, from ImgLockX at 6 to ImgArrowY at 14.
    /// </summary>
    ThemaId = 0,
    ImgId,
    Part,
    EquipType,
    PriceType,
    Price,
    ImgLockX,
    ImgLockY,
    ImgEquipX,
    ImgEquipY,
    ImgBGId,
    ImgBGX,
    ImgBGY,    
    ImgArrowX,
    ImgArrowY,
    AbillityType,
    AbillityParameter,
    
    Max
}

/// <summary>
/// Because this is a struct, copying it copies the attributes reference, so both copies see the
/// same ArrayList. A default instance leaves every string and the list null.
/// </summary>
public struct TapjoyVirtualGood
{
    public string name;
    public string type;
    public string storeItemID;
    public string description;
    public string currencyName;
    public string thumbURL;
    public string imageURL;
    public string dataURL;
    public int price;
    /// <summary>
    /// ArrayList is untyped, so each element read from it needs a cast to its real type.
    /// </summary>
    public System.Collections.ArrayList attributes;
}

public struct TapjoyVirtualGoodAttribute
{
    public string type;
    public string value;
}

/// <summary>
/// Carries the same fields as TapjoyVirtualGood except the attributes list.
/// </summary>
public struct TapjoyVirtualGoodDummy
{
	public string name;
    public string type;
    public string storeItemID;
    public string description;
    public string currencyName;
    public string thumbURL;
    public string imageURL;
    public string dataURL;
    public int price;
}

public enum eCostumeAbiilityType
{
    None = 0,
    IncWinPoint,
    DecLosePoint,
    SlotItemGauge,
    BoombItem,
    FeverGauge, 
    BoardItemDisappear,  
    BoardItemAppear, 
    HPGauge, 
    
    Max
}

public enum ePriceType
{
    Dollar = 0,
	Won,
	Lebi,
	Max
}

public enum eClassType
{
    Begginer = 0, 
    
    Max
}

public enum eChannelType
{
    Begginer = 0,
    Master,
    Legend,
    Free,
    
    Max
}

public enum eChannelStatus
{
    Enter = 0,
    Loser,
    Lock,
    
    Max
}

public enum eTutorialProcessData
{
    Popup = 0,
    Input,
    Max
}

public enum eTutorialProcessStatus
{
    None = 0,
    Wait,
    Complete,
    Max
}

/// <summary>
/// The input a game tutorial step waits for, as Arrange3 names them: a tap on lane 0, 1 or 2, on
/// the cool item, or on the character. CPopupTutorialData writes them as INPUT_TYPE values.
/// </summary>
public enum eTutorialInput
{
    /// <summary>
    /// Each alias shares its target's value: CurrentLine is 0, Col1 is 1, Col2 is 2, CoolItemSkill
    /// is 3 and Character is 4, so Max is 5.
    /// </summary>
    Line1 = 0,
    CurrentLine = Line1,
    Line2,
    Col1 = Line2,
    Line3,
    Col2 = Line3,
    SlotItem,
    CoolItemSkill = SlotItem,
    AddLine,
    Character = AddLine,
    Max
}

public enum eBlockAniIndex
{
    Idle1 = 0,
    Idle2,
    Select,
    Move,
    Add,
    AddByAttacked,
    GameOverIdle,
    ItemIdleBad,
    ItemIdleGood,
    ItemIdle2,
    ItemSelect,
    ItemGameOverIdle,
    XBlockIdle,
    
    Max
}

public enum eCharacterDirectionType
{
    /// <summary>
    /// The four Left states are 0 to 3 and each matching Right state sits four above, so Left_Join
    /// at 1 pairs with Right_Join at 5.
    /// </summary>
    Left_GameGo = 0,
    Left_Join,
    Left_JoinIdle,
    Left_Out,
    Right_GameGo,
    Right_Join,
    Right_JoinIdle,
    Right_Out,

    Max    
}

public enum eCoinShopStatus
{
    None = 0,
    Sale,
    Bonus,
    
    Max
}
public enum eGameItemShopType
{
    Single = 0,
    Network,
    
    Max
}

public enum eRewardType
{
    Coin = 0,
    Costume,
    SlotItem,
    Max
}

public enum eGameEventEffect
{
    Null = 0,
    ReadyGo,
    GameOver,
    LevelUp,
    Max
}

public enum eGameStatisticType
{
    BATTLE_PLAY_TIME = 0,
    BATTLE_PLAY_COUNT,
    SINGLE_PLAY_TIME,
    SINGLE_PLAY_COUNT,
    
    Max
}

public enum eStatisticDataType
{
    EventName = 0,
    Param1,
    Param2,
    
    Max
}

public enum eBadItemCountAniIndex
{
    Scale = 0,
    Max
}

public enum eNumberAlign
{
    Left = 0,
    Center,
    Right,
    
    Max
}

public enum TotalItemProbIdx
{
	/// <summary>
	/// The value is built from mode, then good or bad, then board or slot: mode times 4, plus 2 for
	/// bad, plus 1 for slot. So NetworkBadItemInSlot is 4 + 2 + 1 = 7.
	/// </summary>
	SingleGoodItemInBoard = 0,
	SingleGoodItemInSlot,
	SingleBadItemInBoard,
	SingleBadItemInSlot,
	NetworkGoodItemInBoard,
	NetworkGoodItemInSlot,
	NetworkBadItemInBoard,
	NetworkBadItemInSlot,

	Max
}

public enum eGradeGroup
{
    Grade1 = 0,
    Grade2,
    Grade3,
    Grade4,
    Grade5,
    
    Max
}

public enum ePopupTutorialIndex
{
	EnterSlotItemShop = 0,
	OnlineBattle,
	HowToAttack,
	UsingGoodItem,
	UsingBadItem,
	FeverMode,
	
	/// <summary>
	/// GameTutorial1 takes 6, after the six popups, so GameTutorialN is N + 5 and Max is 12.
	/// </summary>
	GameTutorial1,
	GameTutorial2,
	GameTutorial3,
	GameTutorial4,
	GameTutorial5,
	GameTutorial6,

	Max
}

public enum ePopupTutorialType
{
	Text = 0,
	Subject,
	SubjectImg,
	
	Max
}

public enum ePopupTutorialDataIndex
{
	Type = 0,
	ImgFileNum,
	ImgIndex,
	NextPopupIndex,
	
	Max
}

public enum eSingleMissionType
{
	/// <summary>
	/// Null takes 0 here, so ReachScore is 1, while eBattleMissionType.ReachScore is 0. CommingSoon
	/// is 18 and Max is 19.
	/// </summary>
	Null = 0,
	ReachScore,
	UsingSlotItemCnt,
	ReachCombo,
	ReachLevel,
	ReachLevelWithoutCombo,
	GameOverScore,
	EquipSlotItem,
	CloudCombo,
	BoxCombo,
	ClearAllBlock,
	WithoutBadItemLevel,
	FeverModeCnt, 
	EquipCostumeItem,
	EquipCostumeItemSet,
	ComboCnt,
	UsingSlotItemRemoveBlock,
	FeverClockItem,
    CommingSoon,

    Max
}

public enum eBattleMissionType
{
    /// <summary>
    /// This enum has no Null member, so 0 is a real mission (ReachScore). AddFriend is 13 and Max
    /// is 14.
    /// </summary>
    ReachScore = 0,
	UsingSlotItemCnt,
	PlayCountinue,
	ConsecutiveGames,
    ConsecutiveDefeats,
    NotEquipSlotItemWin,
	EquipSlotItem,
	EquipCostumeItemSet,
	GradeHigher,
	AnotherCountry,
	SendAttackComboCnt,
	SameEnemy,
	PopBlockCnt,
	AddFriend,
    
    Max
}
