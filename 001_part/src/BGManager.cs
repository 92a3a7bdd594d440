/// <summary>
/// The backdrop layers of the reward popups, as indices of their _objSM arrays, back to front.
/// </summary>
public class BGManager
{
    public enum Type
    {
        WhiteBright = 0,
        Black80,
        White80,
        TransPos0,
    }
}
