/// <summary>
/// Four network-game character effects, Attack through AttackedEffect2; Max is 4.
/// </summary>
public enum CharNetGameEffectIndex
{
    Attack,
    Attacked,
    AttackedEffect1,
    AttackedEffect2,
    
    Max
};
