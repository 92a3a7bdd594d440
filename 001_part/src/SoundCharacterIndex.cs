/// <summary>
/// Grouped sounds: Glade 0 to GladeMax 2, Attack 3 to AttackMax 4, Ouch 5 to OuchMax 6, Die 7; Max
/// is 8.
/// </summary>
public enum SoundCharacterIndex
{
    Glade,
    GladeMax = 2,
    Attack,
    AttackMax = 4,
    Ouch,
    OuchMax = 6,
    Die,
    
    Max
};
