/// <summary>
/// Character actions numbered in order from Walking = 0, covering movement, combos, items, win and
/// lose, ready room and gestures, then Idle at 26; Max is 27.
/// </summary>
public enum CharacterAction
{
    Walking = 0,
    HurryUp,
    Right,
    Left,
    Center,
    BlockPop,
    Combo,
    Combo2,
    LevelUp,
    Danger,
    Fever,
    RunGoodBlock,
    RunBadBlock,
    AttackCombo,
    ItemAttack,
    ItemAttacked,
    Win,
    WinLoop,
    Lose,
    LoseLoop,
    NetReadyRoomIdle,
    NetReadyRoomReady,
    NetReadyRoomReadyLoop,
    NetReadyRoomGo,
    GestureHead1,
    GestureBody1,
    
    Idle,
	
	Max
};
