/// <summary>
/// Item function types, Good = 0 and Bad = 1, with no Max.
/// </summary>
public enum ItemFuncType
{
    Good,
    Bad,
};
