/// <summary>
/// BlockPop1 is 0, BlockPop2 is 1, and Combo runs from 2 to ComboMax 6; Max is 7.
/// </summary>
public enum SoundGameComboIndex
{
    BlockPop1,
    BlockPop2,
    
    Combo,
    ComboMax = 6,
    
    Max
};
