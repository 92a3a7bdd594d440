/// <summary>
/// Four block input sounds, 0 to 3; Max and its alias Num both equal 4.
/// </summary>
public enum SoundGameInputIndex
{
    BlockSelect,
    BlockMove,
    BlockDown,
    BlockCancel,
    
    Max,
    Num = Max
};
