/// <summary>
/// Two file manager kinds, BALANCING = 0 and SAVE = 1, with no Max entry.
/// </summary>
public enum FileManagerType
{
    //Global
    BALANCING,
    SAVE,
}
