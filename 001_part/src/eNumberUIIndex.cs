/// <summary>
/// First digit row of the coin shop's money numbers in UI_coinshop.
/// </summary>
public enum eNumberUIIndex
{
    YellowNormal = (int)UI_coinshop.Index.T_COIN_0,
}
