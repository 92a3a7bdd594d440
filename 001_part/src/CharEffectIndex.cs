/// <summary>
/// Three character effect slots, Combo, UseGoodItem and UseBadItem; Max is 3.
/// </summary>
public enum CharEffectIndex
{
    Combo,
    UseGoodItem,
    UseBadItem,
    
    Max
};
