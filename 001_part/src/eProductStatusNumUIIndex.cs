/// <summary>
/// First digit row of the sale or bonus rate drawn on a product's stamp in UI_coinshop1.
/// </summary>
public enum eProductStatusNumUIIndex
{
    Normal = (int)UI_coinshop1.Index.T_0_WHITE,
}
