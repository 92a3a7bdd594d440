/// <summary>
/// Columns of CostumeItemData.costumeData the costume shop reads: the gold price, the price type
/// (eProductType) and where the shop's cursor arrow points at the item.
/// </summary>
public enum eCostumeElement
{
    Gold = (int)eCostumeDataIndex.Price,
    Product_Type = (int)eCostumeDataIndex.PriceType,
    X = (int)eCostumeDataIndex.ImgArrowX,
    Y = (int)eCostumeDataIndex.ImgArrowY,
}
