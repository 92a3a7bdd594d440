/// <summary>
/// Language rows of LoadingOtherText's tables, in eLanguageType order.
/// </summary>
public enum MyLanguage
{
    Korean = (int)eLanguageType.KR,
    English = (int)eLanguageType.EN,
    French = (int)eLanguageType.FR,
    German = (int)eLanguageType.DE,
    Japan = (int)eLanguageType.JP,
    Chinese = (int)eLanguageType.CN,
    ChineseOld = (int)eLanguageType.TW,
}
