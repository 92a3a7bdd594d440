/// <summary>
/// Costume themes (the theme column of costumeData) by the script each theme's items carry, in the
/// same order as CostumeItemData.eKind and the costume shop's pages.
/// </summary>
public enum eCostumeOriginalScript
{
    Weapon_Normal = 0,
    Weapon_Companion,
    Weapon_Skill,
    Helmet_Normal,
    Helmet_HP,
    Stick_Normal,
    Stick_CP,
    Stick_CC,
    Stick_SB,
    Wear_Normal,
    Wear_Jump,
    Wear_Wind,
    Wear_Batman,
    Trail_Normal,
    Trail_Star,
}
