/// <summary>
/// Max is the only member and equals 0.
/// </summary>
public enum SaveDataIndex
{
    Max,
};
