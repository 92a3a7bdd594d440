/*
 * Binds native Tapjoy functions linked into the app itself and wraps each binding in a static
 * method that skips the call when running in the macOS editor. There, void wrappers do nothing and
 * int wrappers return 0, so editor code can call every wrapper without native symbols.
 * GetPurchasedVirtualGoodsArray asks for the purchased count, then for each index copies the
 * good's fields out of a dummy struct filled by native code. It collects each good's attributes
 * one by one and returns managed TapjoyVirtualGood objects in an ArrayList.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;

public class TapjoyPlugin : MonoBehaviour {
	public const int TJC_FEATURED_COUNT_INF = -1;
	
    /// <summary>
    /// __Internal resolves to functions linked into the player binary rather than a separate
    /// library. This is the only public extern, so calling _SetCallbackHandler directly skips the
    /// editor check that SetCallbackHandler adds.
    /// </summary>
    [DllImport ("__Internal")]
    public static extern void _SetCallbackHandler(string handlerName);

    [DllImport ("__Internal")]
    private static extern void _RequestTapjoyConnect(string appID, string secretKey);

    [DllImport ("__Internal")]
    private static extern void _ActionComplete(string actionID);

    [DllImport ("__Internal")]
    private static extern void _SetUserID(string userID);

    [DllImport ("__Internal")]
    private static extern void _ShowOffers();

    [DllImport ("__Internal")]
    private static extern void _GetFeaturedApp();

    [DllImport ("__Internal")]
    private static extern void _SetFeaturedAppDisplayCount(int displayCount);
    
    [DllImport ("__Internal")]
    private static extern void _ShowFeaturedAppFullScreenAd();
    
    [DllImport ("__Internal")]
    private static extern int _GetFeaturedAppStatus();
	
    [DllImport ("__Internal")]
    private static extern void _ShowDefaultEarnedCurrencyAlert();

    [DllImport ("__Internal")]
    private static extern void _GetTapPoints();

    [DllImport ("__Internal")]
    private static extern void _SpendTapPoints(int points);

    [DllImport ("__Internal")]
    private static extern void _AwardTapPoints(int points);

    [DllImport ("__Internal")]
    private static extern int _GetTapPointsStatus();

    [DllImport ("__Internal")]
    private static extern int _QueryTapPoints();

    [DllImport ("__Internal")]
    private static extern int _GetEarnedCurrencyStatus();

    [DllImport ("__Internal")]
    private static extern void _GetDisplayAd();

    [DllImport ("__Internal")]
    private static extern void _SetDisplayAdContentSize(int sizeIndex);

    [DllImport ("__Internal")]
    private static extern void _RefreshDisplayAd();

    [DllImport ("__Internal")]
    private static extern void _MoveDisplayAd(int x, int y);
	
    [DllImport ("__Internal")]
    private static extern void _SetUserDefinedColorWithIntValue(int color);

    [DllImport ("__Internal")]
    private static extern void _SetTransitionEffect(int transition);

    [DllImport ("__Internal")]
    private static extern void _InitVideoAd();

    [DllImport ("__Internal")]
    private static extern void _SetVideoCacheCount(int cacheCount);

    [DllImport ("__Internal")]
    private static extern void _InitVirtualGoods();
    
    [DllImport ("__Internal")]
    private static extern void _ShowVirtualGoodsView();

    /// <summary>
    /// Native code fills vgItem through the ref, so TapjoyVirtualGoodDummy's layout has to match
    /// the native struct it writes.
    /// </summary>
    [DllImport ("__Internal")]
    private static extern void _GetVirtualGood(int index, ref TapjoyVirtualGoodDummy vgItem);

    [DllImport ("__Internal")]
    private static extern int _GetPurchasedVirtualGoodCount();

    [DllImport ("__Internal")]
    private static extern int _GetVirtualGoodAttributeCount(int index);

    /// <summary>
    /// The int this returns is not read by GetVirtualGood.
    /// </summary>
    [DllImport ("__Internal")]
    private static extern int _GetVirtualGoodAttribute(int virtualGoodIndex, int attributeIndex, ref TapjoyVirtualGoodAttribute attribute);

    /// <summary>
    /// The single-call wrappers below, apart from GetVirtualGood, follow this pattern: test the
    /// platform, then forward the arguments unchanged to the native function.
    /// </summary>
    public static void SetCallbackHandler(string handlerName) {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _SetCallbackHandler(handlerName);
        }
    }

    /// <summary>
    /// appID and secretKey pass straight to native code, and nothing here stores them.
    /// </summary>
    public static void RequestTapjoyConnect(string appID, string secretKey) {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _RequestTapjoyConnect(appID, secretKey);
        }
    }

    public static void ActionComplete(string actionID) {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _ActionComplete(actionID);
        }
    }

    public static void SetUserID(string userID) {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _SetUserID(userID);
        }
    }

    public static void ShowOffers() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _ShowOffers();
        }
    }

    public static void GetFeaturedApp() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _GetFeaturedApp();
        }
    }

    /// <summary>
    /// No range check is made on displayCount here.
    /// </summary>
    public static void SetFeaturedAppDisplayCount(int displayCount) {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _SetFeaturedAppDisplayCount(displayCount);
        }
    }

    public static void ShowFeaturedAppFullScreenAd() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _ShowFeaturedAppFullScreenAd();
        }
    }
    
    /// <summary>
    /// In the editor this returns 0, which callers cannot tell apart from a native status of 0.
    /// </summary>
    public static int GetFeaturedAppStatus() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            return _GetFeaturedAppStatus();
        }
        else {
            return 0;
        }
    }

    public static void ShowDefaultEarnedCurrencyAlert() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _ShowDefaultEarnedCurrencyAlert();
        }
    }

    public static void GetTapPoints() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _GetTapPoints();
        }
    }

    /// <summary>
    /// points goes to native code as given, with no sign or range check here.
    /// </summary>
    public static void SpendTapPoints(int points) {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _SpendTapPoints(points);
        }
    }

    public static void AwardTapPoints(int points) {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _AwardTapPoints(points);
        }
    }

    public static int GetTapPointsStatus() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            return _GetTapPointsStatus();
        }
        else {
            return 0;
        }
    }

    /// <summary>
    /// A zero balance and the editor case both give 0.
    /// </summary>
    public static int QueryTapPoints() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            return _QueryTapPoints();
        }
        else {
            return 0;
        }
    }
    
    public static int GetEarnedCurrencyStatus() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            return _GetEarnedCurrencyStatus();
        }
        else {
            return 0;
        }
    }
    
    public static void GetDisplayAd() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _GetDisplayAd();
       }
    }

    /// <summary>
    /// sizeIndex is forwarded as given, and which size each value picks is decided natively.
    /// </summary>
    public static void SetDisplayAdContentSize(int sizeIndex) {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _SetDisplayAdContentSize(sizeIndex);
       }
    }

    public static void RefreshDisplayAd() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _RefreshDisplayAd();
       }
    }

    /// <summary>
    /// x and y pass through unchanged, and their units and origin are set by native code.
    /// </summary>
    public static void MoveDisplayAd(int x, int y) {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _MoveDisplayAd(x, y);
       }
    }
	
    /// <summary>
    /// The color arrives as one int, and how its bits split into channels is up to native code.
    /// </summary>
    public static void SetUserDefinedColorWithIntValue(int color) {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _SetUserDefinedColorWithIntValue(color);
       }
    }

    public static void SetTransitionEffect(int transition) {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _SetTransitionEffect(transition);
       }
    }

    public static void InitVideoAd() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _InitVideoAd();
        }
    }

    public static void SetVideoCacheCount(int cacheCount) {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _SetVideoCacheCount(cacheCount);
        }
    }

    public static void InitVirtualGoods() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _InitVirtualGoods();
        }
    }
    
    public static void ShowVirtualGoodsView() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _ShowVirtualGoodsView();
        }
    }

    /// <summary>
    /// Has no editor check of its own. It is reached only through GetPurchasedVirtualGoodsArray,
    /// where the editor count of 0 means the loop never runs.
    /// </summary>
    private static TapjoyVirtualGood GetVirtualGood(int index) {
        // The dummy is a receiving buffer whose fields are copied one by one into the
        // TapjoyVirtualGood that callers get.
        TapjoyVirtualGoodDummy vgDummy = new TapjoyVirtualGoodDummy();
        TapjoyVirtualGood vgItem = new TapjoyVirtualGood();
        _GetVirtualGood(index, ref vgDummy);
        vgItem.name = vgDummy.name;
        vgItem.type = vgDummy.type;
        vgItem.storeItemID = vgDummy.storeItemID;
        vgItem.description = vgDummy.description;
        vgItem.currencyName = vgDummy.currencyName;
        vgItem.thumbURL = vgDummy.thumbURL;
        vgItem.imageURL = vgDummy.imageURL;
        vgItem.dataURL = vgDummy.dataURL;
        vgItem.price = vgDummy.price;

        int attributeCount = _GetVirtualGoodAttributeCount(index);
        // attributes is always a list, left empty when the native count is zero or negative.
        vgItem.attributes = new ArrayList();
        if(attributeCount > 0) {
            for(int attributeIndex = 0; attributeIndex < attributeCount; attributeIndex++) {
                // A new instance for each attribute keeps the list's entries separate from one
                // another.
                TapjoyVirtualGoodAttribute attribute = new TapjoyVirtualGoodAttribute();
                _GetVirtualGoodAttribute(index, attributeIndex, ref attribute);
                vgItem.attributes.Add(attribute);
            }
        }
        return vgItem;
    }

    /// <summary>
    /// Private, so outside code gets the goods through GetPurchasedVirtualGoodsArray.
    /// </summary>
    private static int GetPurchasedVirtualGoodCount() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            return _GetPurchasedVirtualGoodCount();
        }
        else {
            return 0;
        }
    }

    /// <summary>
    /// Example: a count of 2 returns the goods read at indices 0 and 1, in that order. In the macOS
    /// editor the count is 0 and an empty list returns.
    /// </summary>
    public static ArrayList GetPurchasedVirtualGoodsArray() {
        ArrayList array = new ArrayList();
        int count = TapjoyPlugin.GetPurchasedVirtualGoodCount();

        for(int index = 0; index < count; index++) {
            array.Add(TapjoyPlugin.GetVirtualGood(index));
        }
        return array;
    }
}
