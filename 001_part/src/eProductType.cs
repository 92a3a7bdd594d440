/// <summary>
/// Price types of a costume (the pricetype attribute of XML/CharCostume): 0 is bought with gold and
/// has no store product, any other is bought in the store.
/// </summary>
public enum eProductType
{
    PaidByGold = 0,
    PaidByCurrency,
}
