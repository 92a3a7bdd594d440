/// <summary>
/// Twenty-one game event sounds, Fever through ReadyRoomStart at 0 to 20; Max and its alias Num
/// both equal 21.
/// </summary>
public enum SoundGameEventIndex
{
    Fever,
    LevelUp,
    Ready,
    Go,
    GameOver,
    Box,
	SpeedUp,
	Cloud,
	Bomb,
	Eraser,
	RemoveBlock,
	Packman,
	GenerateXBlock,
	Clock,
	AddLine,
	ReadySlotItem,
	AttackedFly,
	Attacked,
	AttackFly,
	Attack,
	ReadyRoomStart,
	
    Max,
    Num = Max
};
