/// <summary>
/// The values are fixed at 0 and 1, and Max follows at 2.
/// </summary>
public enum HubPropertyType
{

	//--------------------------------------------------------------------------
	HubPropertyType_DefaultLanguage = 0,	//기본 언어
    HubPropertyType_ForgotURL       = 1,    //" 암호를 잊어 버렸어요! " URL
	
	//--------------------------------------------------------------------------
	HubPropertyType_Max,
}; 
