using UnityEngine;

public sealed class CTitlePopupData  {

	public enum eType{
		OK,
		HubloginGuestplay,
		TryAgainPlayOffline,
		
		Max,
	}
	
	public static int maxCount;
    public static string[,] text;
	public static int[] type;
	
	public CTitlePopupData()
	{
		XmlBalancing xml = new XmlBalancing("XML/title_imagepopup");
		
		maxCount = xml.GetMaxTitlePopupCount();
		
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
