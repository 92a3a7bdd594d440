/// <summary>
/// Eight item info fields, FuncType through RunningTime at 0 to 7; Max is 8.
/// </summary>
public enum ItemInfoIdx
{
	FuncType,
    IncCombo,
    IncScore,
	ProbField,
	ProbSlot,
	LevelField,
	LevelSlot,
	RunningTime,
	
    Max
};
