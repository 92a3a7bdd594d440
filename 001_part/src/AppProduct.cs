/// <summary>
/// Which price list of CProductList the coin shop shows, by Document.GetPriceType().
/// </summary>
public class AppProduct
{
    public enum PriceType
    {
        AppStore = (int)ePriceType.Dollar,
        Tstore = (int)ePriceType.Won,
        googleLebi = (int)ePriceType.Lebi,
    }
}
