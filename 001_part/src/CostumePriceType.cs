/// <summary>
/// Costume prices are paid in Star (0) or Cash (1); Max is 2.
/// </summary>
public enum CostumePriceType
{
    Star,
    Cash,
    
    Max
}
