/// <summary>
/// Values of Document.nSoundOnOff, which is saved as 1 for sound on.
/// </summary>
public enum SoundOn
{
    No = 0,
    Yes = 1,
}
