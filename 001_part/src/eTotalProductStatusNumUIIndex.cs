/// <summary>
/// First digit row of a bonus product's original coin count in UI_coinshop1.
/// </summary>
public enum eTotalProductStatusNumUIIndex
{
    Normal = (int)UI_coinshop1.Index.T_0_YELLOW,
}
