/// <summary>
/// Eleven UI sounds, Back through EnterOtherPlayer; Max and Num both equal 11.
/// </summary>
public enum SoundUIIndex
{
    Back,
    OK,
    Popup01,
    Popup02,
    Select,
    Buy,
    Money,
    MissionComplete,
    SoundOn,
    CostumePreview,
    EnterOtherPlayer,
    Max,
    Num = Max
};
