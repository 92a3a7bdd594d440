/*
 * Takes store and purchase callbacks as methods with string payloads, adds product IDs and prices
 * to Document.appProduct, and builds each purchase in one reused CProduct. A finished purchase is
 * sent by SendMessage to the coin shop popup if that popup is open, else to the costume scene,
 * else it is put in _ProductQueue. If some other popup is open, the purchase is neither sent nor
 * queued. Failure, timeout, cancel, finish and type notices go to the coin shop popup or, with no
 * popup open, to the current scene. Most callbacks also append to _log.
 */
using UnityEngine;
using System.Collections;

public class InAppPurchaseReceiver : MonoBehaviour {
	
	/// <summary>
	/// Filled by the success callbacks and reset by Init at the start of each purchase. It is
	/// created in Awake, so no callback may arrive before Awake runs.
	/// </summary>
	private CProduct _currentProduct;
	private bool	_bLock;
	
	/// <summary>
	/// Completed purchases that arrived while neither the coin shop popup nor the costume scene
	/// could take them.
	/// </summary>
	public Queue _ProductQueue;
	public string _log = "<<<<<<<<<START>>>>>>>>>\n";
	public Vector2 scrollPosition = Vector2.zero;

	// Use this for initialization
	void Start () {
	}
	
	void Awake() {
		_ProductQueue = new Queue();
		_ProductQueue.Clear();
        _currentProduct = new CProduct();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void RecvInAppPurchaseProductInfoComplete() {
        InAppPurchase.bLoadStore = false;
	}
	
	public void RecvInAppPurchaseReceiveProductInfoId(string msg) {
		MyDebugMsg.Log("RecvInAppPurchaseReceiveProductInfoId >> msg : " + msg);
		
		// The current product count is passed along with the ID, and the price callback passes the
		// same count. The two rely on AddProduct and AddProductLocalPrice agreeing on what that
		// index means.
		Document.appProduct.AddProduct(Document.appProduct.count, msg);
	}
	public void RecvInAppPurchaseReceiveProductInfoPrice(string msg) {
		Document.appProduct.AddProductLocalPrice(Document.appProduct.count, msg);
	}
	
	/// <summary>
	/// First of two calls for one purchase: resets the shared product and sets its ID, which the
	/// receipt call then completes and routes.
	/// </summary>
	public void RecvInAppPurchaseSuccessInfoID(string msg) {
		_currentProduct.Init();
		_currentProduct.id = msg;
		
		_log += "RecvInAppPurchaseSuccessInfoID()\n" + msg + "\n";
	}
	
	public void RecvInAppPurchaseSuccessInfoReceipt(string msg) {
		_log += "RecvInAppPurchaseSuccessInfoReceipt()\n" + msg + "\n";
		_currentProduct.receipt = msg;
		
		if(PopupSceneManager.bPopupSceneOn) {
			if(PopupSceneManager.currentPSC == PopupSceneType.CoinShop) {
				PopupSceneManager.currentPopupSceneObj.SendMessage("RecvCompletePurchaseInStore", _currentProduct);
			}
		}
		else if (SceneManager.currentSC == SceneType.Costume ) {
			SceneManager.script.objCurrentSC.SendMessage("RecvCompletePurchaseInStore", _currentProduct);
		}
		else			
			_ProductQueue.Enqueue(_currentProduct);
	}
	
	public void RecvGoogleInAppPurchaseSuccessInfo(object obj) {
		// obj must be a string array in the order ID, signature, receipt. Any other type fails the
		// cast, and fewer than three entries throws IndexOutOfRangeException.
		string[] temp = (string[])obj;
		
		_currentProduct.Init();
		
		_currentProduct.id = temp[0];
		_currentProduct.signature = temp[1];
		_currentProduct.receipt = temp[2];
		
		MyDebugMsg.Log("RecvGoogleInAppPurchaseSuccessInfo()");
		MyDebugMsg.Log("_currentProduct.id : " + _currentProduct.id);
		MyDebugMsg.Log("_currentProduct.signature : " + _currentProduct.signature);
		MyDebugMsg.Log("_currentProduct.receipt : " + _currentProduct.receipt);
		
		if(PopupSceneManager.bPopupSceneOn) {
			if(PopupSceneManager.currentPSC == PopupSceneType.CoinShop) {
				PopupSceneManager.currentPopupSceneObj.SendMessage("RecvCompletePurchaseInStore", _currentProduct);
			}
		}
		else if (SceneManager.currentSC == SceneType.Costume ) {
			SceneManager.script.objCurrentSC.SendMessage("RecvCompletePurchaseInStore", _currentProduct);
		}
		else			
			_ProductQueue.Enqueue(_currentProduct);
	}
	
	/// <summary>
	/// A timeout reaches listeners as the same RecvInAppPurchaseFail message as a real failure.
	/// </summary>
	public void RecvInAppPurchaseTimeout() {
		_log += "RecvInAppPurchaseTimeout()\n";
		
		if(PopupSceneManager.bPopupSceneOn) {
			if(PopupSceneManager.currentPSC == PopupSceneType.CoinShop) {
				PopupSceneManager.currentPopupSceneObj.SendMessage("RecvInAppPurchaseFail");
			}
		}
		else {
			// Here any current scene gets the notice, not only the costume scene that the success
			// path checks.
			SceneManager.script.objCurrentSC.SendMessage("RecvInAppPurchaseFail");
		}
	}
	
	public void RecvInAppPurchaseFail() {
		_log += "RecvInAppPurchaseFail()\n";
		
		if(PopupSceneManager.bPopupSceneOn) {
			if(PopupSceneManager.currentPSC == PopupSceneType.CoinShop) {
				PopupSceneManager.currentPopupSceneObj.SendMessage("RecvInAppPurchaseFail");
			}
		}
		else {
			SceneManager.script.objCurrentSC.SendMessage("RecvInAppPurchaseFail");
		}
	}
	
	public void RecvInAppPurchaseCanceled() {
		_log += "RecvInAppPurchaseCanceled()\n";
		
		if(PopupSceneManager.bPopupSceneOn) {
			if(PopupSceneManager.currentPSC == PopupSceneType.CoinShop) {
				PopupSceneManager.currentPopupSceneObj.SendMessage("RecvInAppPurchaseCanceled");
			}
		}
		else {
			SceneManager.script.objCurrentSC.SendMessage("RecvInAppPurchaseCanceled");
		}
	}
	
	public void RecvInAppPurchaseFinishTransaction() {
		_log += "RecvInAppPurchaseFinishTransaction()\n";
		
		if(PopupSceneManager.bPopupSceneOn) {
			if(PopupSceneManager.currentPSC == PopupSceneType.CoinShop) {
				PopupSceneManager.currentPopupSceneObj.SendMessage("RecvInAppPurchaseFinishTransaction");
			}
		}
		else {
			SceneManager.script.objCurrentSC.SendMessage("RecvInAppPurchaseFinishTransaction");
		}
	}
	
	public void RecvInAppPurchaseGoogleInAppType() {
		_log += "RecvInAppPurchaseGoogleInAppType()\n";
		
		if(PopupSceneManager.bPopupSceneOn) {
			if(PopupSceneManager.currentPSC == PopupSceneType.CoinShop) {
				PopupSceneManager.currentPopupSceneObj.SendMessage("RecvInAppPurchaseGoogleInAppType");
			}
		}
		else {
			SceneManager.script.objCurrentSC.SendMessage("RecvInAppPurchaseGoogleInAppType");
		}
	}
	
	public void RecvInAppPurchaseLog(string msg) {
		MyDebugMsg.Log("RecvInAppPurchaseLog : " + msg);
	}
}
