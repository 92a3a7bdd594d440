/// <summary>
/// Columns of CostumeItemData.costumeData that a battle mission reward is drawn from: its theme and
/// its image.
/// </summary>
public enum eCostumeItemInfo
{
    originalIndex = (int)eCostumeDataIndex.ThemaId,
    portraitIndex = (int)eCostumeDataIndex.ImgId,
}
