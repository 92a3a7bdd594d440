/*
 * Maps in-app purchase product identifiers and display prices between stores. ProductID and Price
 * describe the App Store products, and each other store has its own ID and price table. Every
 * table holds 12 entries in the same order, so index i names the same product everywhere. The
 * static conversion methods find an ID's index in one table and return the entry at that index in
 * another, giving a fixed unknown string when nothing matches. An instance keeps an ArrayList of
 * CProduct built from ProductID and Price; store-reported local prices are attached to it by index
 * and read back by ID.
 */
using UnityEngine;
using System.Collections;

public class CProductList
{
	/// <summary>
	/// Number of entries treated as valid by GetLocalPrice and GetIndex; the constructor and Init
	/// set it to 12, and AddProductLocalPrice raises it.
	/// </summary>
	public int count;
	public ArrayList list;

	/// <summary>
	/// Indexes 0 to 11; every other ID and price table below is parallel to this one.
	/// </summary>
	public static string[] ProductID = 
	{
		"com.galrarex.puzzlefamilyvs.normal.paidfull.apple.global.ios.universal.8000coins",
		"com.galrarex.puzzlefamilyvs.normal.paidfull.apple.global.ios.universal.25000coins",
		"com.galrarex.puzzlefamilyvs.normal.paidfull.apple.global.ios.universal.44000coins",
		"com.galrarex.puzzlefamilyvs.normal.paidfull.apple.global.ios.universal.95000coins",
		"com.galrarex.puzzlefamilyvs.normal.paidfull.apple.global.ios.universal.320000coins",
		"com.galrarex.puzzlefamilyvs.normal.paidfull.apple.global.ios.universal.600000coins",

		"com.galrarex.puzzlefamilyvs.normal.paidfull.apple.global.ios.universal.horseheadtact_",
		"com.galrarex.puzzlefamilyvs.normal.paidfull.apple.global.ios.universal.twinklingstar_",
		"com.galrarex.puzzlefamilyvs.normal.paidfull.apple.global.ios.universal.octopusfinshingrod_",
		"com.galrarex.puzzlefamilyvs.normal.paidfull.apple.global.ios.universal.applehead_",
		"com.galrarex.puzzlefamilyvs.normal.paidfull.apple.global.ios.universal.lilbrother_",
		"com.galrarex.puzzlefamilyvs.normal.paidfull.apple.global.ios.universal.sister_"

	};

	/// <summary>
	/// Display price for the ProductID at the same index; fromDollarToLebi also matches its input
	/// against these.
	/// </summary>
	public static string[] Price = 
	{
		"$0.99",
		"$2.99",
		"$4.99",
		"$9.99",
		"$29.99",
		"$49.99",
		
		"$1.99",
		"$1.99",
		"$0.99",
		"$2.99",
		"$1.99",
		"$0.99"
	};

    // Google Free전용
	public static string[] GoogleProductID = 
	{
    	"com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.coin01", 
        "com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.coin02", 
        "com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.coin03", 
        "com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.coin04", 
        "com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.coin05", 
        "com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.coin06", 
        "com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.item01",
        "com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.item02",
        "com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.item03",
        "com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.item04",
        "com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.item05",
        "com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.item06"
	};

	public static string[] GooglePrice = 
	{
		"$0.99",
		"$2.99",
		"$4.99",
		"$9.99",
		"$29.99",
		"$49.99",
		
		"$1.99",
		"$1.99",
		"$0.99",
		"$2.99",
		"$1.99",
		"$0.99"
	};

    // Google Lebi Free
    public static string[] GoogleLebiProductID = 
	{
        "020101240001",
        "020101240002",
        "020101240003",
        "020101240004",
        "020101240005",
        "020101240006",
        "020101240007",
        "020101240008",
        "020101240009",
        "020101240010",
        "020101240011",
        "020101240012"
    };

	/// <summary>
	/// fromDollarToLebi returns its result from this table.
	/// </summary>
	public static string[] GoogleLebiPrice = 
	{
        "120 Lebi",
        "360 Lebi",
        "600 Lebi",
        "1,200 Lebi",
        "3,600 Lebi",
        "6,000 Lebi",
        "240 Lebi",
        "240 Lebi",
        "120 Lebi",
        "360 Lebi",
        "240 Lebi",
        "120 Lebi"
    };

       // Google China Free
    public static string[] GoogleChinaProductID = 
    {
        "010302190001", 
        "010302190002", 
        "010302190003", 
        "010302190004", 
        "010302190005", 
        "010302190006", 
        "010302190007", 
        "010302190008", 
        "010302190009", 
        "010302190010", 
        "010302190011", 
        "010302190012"
    };

    public static string[] GoogleChinaPrice = 
	{
        "120 Lebi",
        "360 Lebi",
        "600 Lebi",
        "1,200 Lebi",
        "3,600 Lebi",
        "6,000 Lebi",
        "240 Lebi",
        "240 Lebi",
        "120 Lebi",
        "360 Lebi",
        "240 Lebi",
        "120 Lebi"
    };

   //Tstore
    public static string[] TstoreProductID = 
	{
        "0900645103", 
        "0900645129", 
        "0900645130", 
        "0900645131", 
        "0900645132", 
        "0900645133", 
        "0900645134", 
        "0900645135", 
        "0900645136", 
        "0900645137", 
        "0900645138", 
        "0900645139"
    };

    public static string[] TstorePrice = 
	{
        "1,100won", 
        "3,300won", 
        "5,500won", 
        "11,000won", 
        "33,000won", 
        "55,000won", 
        "2,200won", 
        "2,200won", 
        "1,100won", 
        "3,300won", 
        "2,200won", 
        "1,100won"
    };

	/// <summary>
	/// Chooses the conversion by Document.appType, with the real and test server builds of a store
	/// sharing one mapping. Any other app type is logged and gets the literal "_Null_".
	/// </summary>
	public static string getAndroidPID(string AppStorePID)
	{

        if (Document.appType == eApplicationType.RealServer_Android_Free_Google 
        	|| Document.appType == eApplicationType.TestServer_Android_Free_Google)
        {
             return fromAppStoreToGoogle(AppStorePID);
        }
        else if (Document.appType == eApplicationType.RealServer_Android_Free_Google_China 
        	|| Document.appType == eApplicationType.TestServer_Android_Free_Google_China)
        {
             return fromAppStoreToGoogleChina(AppStorePID);
        }
        else if (Document.appType == eApplicationType.RealServer_Android_Free_Tstore 
        	|| Document.appType == eApplicationType.TestServer_Android_Free_Tstore)
        {
             return fromAppStoreToTstore(AppStorePID);
        }

		MyDebugMsg.Log("Undefined AppStorePID : " + AppStorePID + " -> ???");
		return "_Null_";
	}

	// from iTune To Google Free version
	public static string fromAppStoreToGoogle(string AppStorePID)
	{
		MyDebugMsg.Log("fromAppStoreToGoogle >> AppStorePID : " + AppStorePID);
		// Linear search where the first match wins, so the App Store ID at index 3 maps to the
		// Google ID at index 3. CompareTo returns 0 for strings that are equal under the current
		// culture's comparison.
		for (int i = 0; i < ProductID.Length; i ++)
		{
			MyDebugMsg.Log("fromAppStoreToGoogle >> ProductID[" + i + "] : " + ProductID[i]);
			if ( AppStorePID.CompareTo(ProductID[i]) == 0)
				return GoogleProductID[i];
		}

		MyDebugMsg.Log("fromAppStoreToGoogle >> return unknown appID");

		return "unknown AppStorePID";
	}

    // from iTune To Google China Free version
	public static string fromAppStoreToGoogleChina(string AppStorePID)
	{
		MyDebugMsg.Log("fromAppStoreToGoogleChina >> AppStorePID : " + AppStorePID);
		for (int i = 0; i < ProductID.Length; i ++)
		{
			MyDebugMsg.Log("fromAppStoreToGoogleChina >> ProductID[" + i + "] : " + ProductID[i]);
			if ( AppStorePID.CompareTo(ProductID[i]) == 0)
				return GoogleChinaProductID[i];
		}

		MyDebugMsg.Log("fromAppStoreToGoogleChina >> return unknown appID");

		return "unknown AppStorePID";
	}

	/// <summary>
	/// Reverse of fromAppStoreToGoogle: it searches GoogleProductID and returns the ProductID at
	/// the match.
	/// </summary>
	public static string fromGoogleToAppStore(string GooglePlayPID)
	{
		MyDebugMsg.Log("fromGoogleToAppStore >> GooglePlayPID : " + GooglePlayPID);
		for (int i = 0; i < GoogleProductID.Length; i ++)
		{
			MyDebugMsg.Log("fromGoogleToAppStore >> GoogleProductID[" + i + "] : " + GoogleProductID[i]);
			if ( GooglePlayPID.CompareTo(GoogleProductID[i]) == 0)
				return ProductID[i];
		}
		
		MyDebugMsg.Log("fromGoogleToAppStore >> return unknown appID");

		return "unknown GooglePlayPID";
	}

    /// <summary>
    /// Looks the input up in GoogleProductID and returns the GoogleLebiProductID at that index; the
    /// loop bound comes from GoogleLebiProductID, which has the same 12 entries.
    /// </summary>
    public static string fromGoogleToGoogleLebi(string GooglePlayPID)
    {
		MyDebugMsg.Log("fromGoogleToGoogleLebi >> GooglePlayPID : " + GooglePlayPID);
        for (int i = 0; i < GoogleLebiProductID.Length; i ++)
        {
			MyDebugMsg.Log("fromGoogleToGoogleLebi >> GoogleLebiProductID[" + i + "] : " + GoogleLebiProductID[i]);
            if ( GooglePlayPID.CompareTo(GoogleProductID[i]) == 0)
                return GoogleLebiProductID[i];
        }
		
		MyDebugMsg.Log("fromGoogleToGoogleLebi >> return unknown appID");

        return "unknown GooglePlayPID";
    }

	/// <summary>
	/// Same lookup as fromAppStoreToGoogle, but it returns from TstoreProductID and logs nothing.
	/// </summary>
	public static string fromAppStoreToTstore(string AppStoreID)
	{
		for (int i = 0; i < ProductID.Length; i ++)
		{
			if ( AppStoreID.CompareTo(ProductID[i]) == 0)
				return TstoreProductID[i];
		}
		
		return "unknown AppStoreID";
	}
	
    /// <summary>
    /// Matches the input against the App Store Price table and returns the GoogleLebiPrice at the
    /// first match. Several products share a price, so "$1.99" always returns index 6's "240 Lebi",
    /// and "$0.99" returns index 0's "120 Lebi".
    /// </summary>
    public static string fromDollarToLebi(string dollar)
	{
		MyDebugMsg.Log("fromDollarToLebi >> dollar : " + dollar);
		for (int i = 0; i < GoogleLebiPrice.Length; i ++)
		{
			MyDebugMsg.Log("fromDollarToLebi >> GoogleLebiPrice[" + i + "] : " + GoogleLebiPrice[i]);
			if ( dollar.CompareTo(Price[i]) == 0)
				return GoogleLebiPrice[i];
		}
		
		MyDebugMsg.Log("fromDollarToLebi >> return unknown dollar");
		
		return "unknown dollar";
	}

	/// <summary>
	/// Creates one CProduct per App Store product with its dollar price, leaving count at 12.
	/// </summary>
	public CProductList()
	{
		list = new ArrayList();

		count = 0;

		for (int i = 0; i < ProductID.Length; i ++)
		{
			CProduct product = new CProduct(ProductID[i], Price[i]);

			list.Add(product);
			count ++;
		}
	}

	/// <summary>
	/// Rebuilds the same list as the constructor, discarding any local prices and inserted
	/// products.
	/// </summary>
	public void Init()
	{
		list.Clear();

		count = 0;
		
		for (int i = 0; i < ProductID.Length; i ++)
		{
			CProduct product = new CProduct(ProductID[i], Price[i]);
			
			list.Add(product);
			count ++;
		}
	}

	/// <summary>
	/// Inserts a CProduct with only its id set at index, shifting later entries up, and leaves
	/// count unchanged. An index above count is ignored.
	/// </summary>
	public void AddProduct(int index, string id)
	{
		if (index > count)
			return;

		CProduct p = new CProduct();
		p.id = id;

		list.Insert(index, p);
	}

	/// <summary>
	/// Sets localPrice on the product at index and raises count by one; an index above count is
	/// ignored.
	/// </summary>
	public void AddProductLocalPrice(int index, string price)
	{
		if (index > count)
			return;
		
		if (list[index] == null)
			return;

		((CProduct)list[index]).localPrice = price;
		count ++;
	}	

	/// <summary>
	/// Scans the first count products by id and returns the first match's localPrice; an unknown ID
	/// gives an empty string.
	/// </summary>
	public string GetLocalPrice(string pid)
	{
		string localPrice = string.Empty;

		for (int i = 0; i < count; i ++)
		{
			if (((CProduct)list[i]).id.Equals(pid))
			{
				return ((CProduct)list[i]).localPrice;
			}
		}

		return localPrice;
	}
	
	/// <summary>
	/// Searches the static ProductID table, not the list, over the first count indexes. When
	/// nothing matches it returns 0, the same result as a match at index 0.
	/// </summary>
	public int GetIndex(string pid)
	{
		int index = 0;

		for (int i = 0; i < count; i ++)
		{
			if (ProductID[i].Equals(pid))
			{
				return i;
			}
		}

		return index;
	}
}
