using UnityEngine;

public sealed class CTitlePopupData  {

	public enum eType{
		OK,
		HubloginGuestplay,
		TryAgainPlayOffline,
		
		Max,
	}
	
	/// <summary>
	/// The account case each popup type serves: a guest gets the OK popup, no account the hub
	/// login or guest play popup, a blocked login the try again or play offline popup.
	/// </summary>
	public enum eTitlePopupAccountType{
		Guest = (int)eType.OK,
		NoAccount = (int)eType.HubloginGuestplay,
		NProtect = (int)eType.TryAgainPlayOffline,
	}
	
	public static int maxCount;
    public static string[,] text;
	public static int[] type;
	
	public CTitlePopupData()
	{
		// Runs once, from the static _instance initializer below, and refills the static fields
		// every time it runs.
		XmlBalancing xml = new XmlBalancing("XML/title_imagepopup");
		
		maxCount = xml.GetMaxTitlePopupCount();
		
		// Seven text slots per popup. Every cell starts as an empty string, so a slot the XML
		// leaves unset reads as empty rather than null.
		text = new string[7, maxCount];
		
		for(int i=0; i<7; ++i)
		{
			for(int j=0; j<maxCount; ++j)
			{
				text[i,j] = string.Empty;
			}
		}
		
		type = new int[maxCount];
		
		for(int i=0; i<maxCount; ++i)
		{
			type[i] = 0;
		}
		
		xml.LoadTitlePopup(ref text, ref type);
	}
	
	public static CTitlePopupData _instance = new CTitlePopupData();
}
