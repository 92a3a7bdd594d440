/// <summary>
/// Language rows of CPopupInfo.strMsg, in eLanguageType order.
/// </summary>
public enum Language
{
    Korean = (int)eLanguageType.KR,
    English = (int)eLanguageType.EN,
    France = (int)eLanguageType.FR,
    German = (int)eLanguageType.DE,
    Japanese = (int)eLanguageType.JP,
    China = (int)eLanguageType.CN,
    Taiwan = (int)eLanguageType.TW,
}
