/// <summary>
/// Null = 0 comes first, fourteen items follow it, and Max is 15.
/// </summary>
public enum ItemIndex
{
    Null,
    Clock,
    RemoveRow,
    RemoveCol,
    DoubleScore,
    RemoveSame,
    Bomb,
    Packman,
    Eraser,
    RemoveCross,
    Cloud,
    AllSameBlock,
    SpeedUp,
    AddLine,
    ConvertXBlock,
	Max
};
