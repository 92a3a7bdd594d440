/*
 * Runs a costume shop page. It builds a fixed row of sprite buttons and a description text under
 * this object, then loads one theme prefab per page. Touches inside _cameraItem's pixel rect go to
 * the loaded CostumeShopCostume list; other touches are raycast against the button colliders
 * through _camera. A first tap on an item previews it and a second tap on the same item equips or
 * removes it. Gold buys, in-app buys and the closing equip upload all run through SetState, and
 * Update blocks input while _state is not None. InitScene must run before any other call, because
 * it creates the UI on first use and loads the page.
 */
using UnityEngine;
using System.Collections.Generic;

public class CostumeShopCostumeCommon : MonoBehaviour
{
	/// <summary>
	/// The order here must match _strUI and the _objUI/_sUI slots. BG and Back take their sprites
	/// from _smCommon and every later entry from _smUI, which the press handlers decide with a
	/// "&lt;= Back" test. Max also means that no button is held.
	/// </summary>
	private enum UIIndex
	{
		BG = 0,
		Back,
		Buy,	
		InfoBox,
		InfoMoney,
		InfoDescription,
		Prev,
		Next,
		Max
	};

	/// <summary>
	/// The names must stay in UIIndex order; the 8 entries equal UIIndex.Max.
	/// </summary>
	private string[] _strUI = new string[8] {"BG", "Back", "Buy", "InfoBox", "InfoMoney", "InfoDescription", "Prev", "Next"};
	public Camera _camera;	
	public Camera _cameraItem;
	public GameObject _objUISM;
	public SpriteManager _smCommon;
	public SpriteManager _smUI;
	
	private GameObject[] _objUI;
	private Sprite[] _sUI;
	
	public int _totalCategoryCnt;	
	private GameObject _objRootThema;
	private GameObject _objRootThemaTitle;
	
	private GameObject _objPage;
	
	/// <summary>
	/// Set while a UI button is held down. It is cleared when the touch slides off the button, is
	/// cancelled or ends.
	/// </summary>
	private bool _bPress;
	/// <summary>
	/// Set while the current touch belongs to the item list inside _cameraItem's viewport.
	/// </summary>
	private bool _bCostumePress;
	private UIIndex _currentButton;
	/// <summary>
	/// Holds a button whose action waited for a reconnect. RecvRetryConnection consumes it and then
	/// resets it to Max.
	/// </summary>
	private UIIndex _reserveButton;
	
	/// <summary>
	/// Zero-based page index. SetPage clamps it to 0.._totalCategoryCnt-1.
	/// </summary>
	private int _currentThema;
	private CostumeShopCostume _costumeCategory;
	/// <summary>
	/// Preview costume that the character shows while the player browses. PutOnItem during a
	/// preview touches only this object.
	/// </summary>
	private CEquipCostume _TempEquipCostume;
	/// <summary>
	/// Paired with the saved costume through CopyTo after each equip change and before a retried
	/// Back.
	/// </summary>
	private CEquipCostume _TempReserveEquipCostume;
	/// <summary>
	/// Item returned by the list when a touch ends, or -1 when none was hit.
	/// </summary>
	private int _wantToEquipID;
	/// <summary>
	/// Last previewed item, or -1. For example, a tap on item 5 previews it and stores 5; a second
	/// tap on 5 calls ProcessEquip(5). The buy, purchase and statistics code all read this id.
	/// </summary>
	private int _currentEquipID;
	
	private GameObject _objTitle;
	private Sprite _spriteTitle;
	private GameObject _objInfo;
	private Sprite _spriteInfo;
	
	public Camera _cursorCamera;
	public GameObject _objCursor;
	
	private enum State
	{
		None = 0,
		ConfirmBuy,
		ConfirmNotEnoughMoney,
		ConfirmAlreadyHaveItem,
		SendBuyItemPacket,
		BuyItemResult,
		SendEquipPacket,
		EquipPacketResult,
		ConfirmTimeOut,
		ConfirmPurchase,
		FailConfirmPurchase,
		SendReqInAppBuy,
		RecvConfirmInAppBuyAtServer,
		SetGoogleInAppType,
		Max
	};
	
	/// <summary>
	/// Any value other than None makes Update ignore touches, so every flow must end in
	/// SetState(State.None).
	/// </summary>
	private State _state;
	/// <summary>
	/// First byte of the last server reply. SetState reads it in BuyItemResult and
	/// RecvConfirmInAppBuyAtServer.
	/// </summary>
	private byte _byServerResult;
	private float _fSendPacketTime;
	/// <summary>
	/// Only the send states arm this flag; every SetState call clears it first.
	/// </summary>
	private bool _bCheckTimeout;
	
	public Loading _loadingController;
		
	private CProduct _CurrentProduct;
			
	private void Start()
	{
	}
	
	/// <summary>
	/// Runs once, from InitScene while _objUI is null. Positions are worked out from BG's place,
	/// and the sprite tables' columns 2 and 3 are used as width and height, all multiplied by
	/// MyUIScreen.scale.
	/// </summary>
	private void CreateUI()
	{
		_objUI = new GameObject[(int)UIIndex.Max];
		_sUI = new Sprite[(int)UIIndex.Max];

		for( int cnt = 0; cnt < (int)UIIndex.Max; cnt++)
		{
			_objUI[cnt] = new GameObject(_strUI[cnt]);
			_objUI[cnt].layer = gameObject.layer;
			_objUI[cnt].transform.parent = gameObject.transform;
		}	
		
		// BG sits at a quarter of the screen width less 65 scaled units. With z = 1 it is drawn
		// behind the buttons, which sit at z 0 or -1.
		_objUI[(int)UIIndex.BG].transform.localPosition = new Vector3(MyUIScreen.halfWidth/2.0f - 65.0f*MyUIScreen.scale, 0.0f, 1.0f);	
		_sUI[(int)UIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG], _smCommon, UI_shop.info, (int)UI_Shop.BG, false);
		
		Vector3 vec = _objUI[(int)UIIndex.BG].transform.localPosition;
		// The arrows sit 280 scaled units to each side of BG's centre, at the same height.
		vec.x = vec.x - 280*MyUIScreen.scale;
		vec.z = -1.0f;		
		_objUI[(int)UIIndex.Prev].transform.localPosition = vec;
		_sUI[(int)UIIndex.Prev] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Prev], _smUI, UI_shop_character_0.info, (int)UI_Shop_Ch0.ArrowL, true);
		
		vec = _objUI[(int)UIIndex.BG].transform.localPosition;		
		vec.x = vec.x + 280*MyUIScreen.scale;
		vec.z = -1.0f;
		_objUI[(int)UIIndex.Next].transform.localPosition = vec;		
		_sUI[(int)UIIndex.Next] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Next], _smUI, UI_shop_character_0.info, (int)UI_Shop_Ch0.ArrowR, true);		
				
		vec = _objUI[(int)UIIndex.BG].transform.localPosition;
		// Back goes in BG's top-right corner: half of BG's width minus the Exit sprite's width
		// minus a 14-unit margin, and 10 units on the vertical axis.
		vec.x = vec.x + (UI_shop.info[(int)UI_Shop.BG, 2]/2 - UI_shop.info[(int)UI_Shop.Exit, 2] - 14)*MyUIScreen.scale;
		vec.y = vec.y + (UI_shop.info[(int)UI_Shop.BG, 3]/2 - UI_shop.info[(int)UI_Shop.Exit, 3] - 10)*MyUIScreen.scale;
		vec.z = 0.0f;
		_objUI[(int)UIIndex.Back].transform.localPosition = vec;		
		_sUI[(int)UIIndex.Back] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Back], _smCommon, UI_shop.info, (int)UI_Shop.Exit, true);
		
		// Back's collider is widened by 80 by 50 scaled units, so touches a little outside the
		// sprite still press it.
		Vector3 temp = ((BoxCollider)_objUI[(int)UIIndex.Back].GetComponent("BoxCollider")).size;
		temp.x = temp.x + 80*MyUIScreen.scale;
		temp.y = temp.y + 50*MyUIScreen.scale;
		((BoxCollider)_objUI[(int)UIIndex.Back].GetComponent("BoxCollider")).size = temp;
		
				
		vec = _objUI[(int)UIIndex.BG].transform.localPosition;
		// Buy sits at BG's bottom-right, with its centre inset by half its own size plus 30 units.
		vec.x = vec.x + (UI_shop.info[(int)UI_Shop.BG, 2]/2 - UI_shop_character_0.info[(int)UI_Shop_Ch0.Get, 2]/2 - 30)*MyUIScreen.scale;
		vec.y = vec.y - (UI_shop.info[(int)UI_Shop.BG, 3]/2 - UI_shop_character_0.info[(int)UI_Shop_Ch0.Get, 3]/2 - 30)*MyUIScreen.scale;
		vec.z = 0.0f;
		_objUI[(int)UIIndex.Buy].transform.localPosition = vec;
		_sUI[(int)UIIndex.Buy] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Buy], _smUI, UI_shop_character_0.info, (int)UI_Shop_Ch0.Get, true);

		vec = _objUI[(int)UIIndex.BG].transform.localPosition;
		// InfoBox mirrors Buy at BG's bottom-left.
		vec.x = vec.x - (UI_shop.info[(int)UI_Shop.BG, 2]/2 - UI_shop_character_0.info[(int)UI_Shop_Ch0.More, 2]/2 - 30)*MyUIScreen.scale;
		vec.y = vec.y - (UI_shop.info[(int)UI_Shop.BG, 3]/2 - UI_shop_character_0.info[(int)UI_Shop_Ch0.More, 3]/2 - 30)*MyUIScreen.scale;
		vec.z = 0.0f;
		_objUI[(int)UIIndex.InfoBox].transform.localPosition = vec;
		_sUI[(int)UIIndex.InfoBox] = UISpriteController.AddSprite(_objUI[(int)UIIndex.InfoBox], _smUI, UI_shop_character_0.info, (int)UI_Shop_Ch0.More, false);		
				
		vec = _objUI[(int)UIIndex.InfoBox].transform.localPosition;
		// InfoMoney is placed to the right of InfoBox with 10 units of space, and its top edge is
		// lined up with InfoBox's.
		vec.x = vec.x + (UI_shop_character_0.info[(int)UI_Shop_Ch0.More, 2]/2 + UI_shop_character_0.info[(int)UI_Shop_Ch0.Gold, 2]/2 + 10)*MyUIScreen.scale; 
		vec.y = vec.y + (UI_shop_character_0.info[(int)UI_Shop_Ch0.More, 3]/2 - UI_shop_character_0.info[(int)UI_Shop_Ch0.Gold, 3]/2)*MyUIScreen.scale;
		vec.z = 0.0f;
		_objUI[(int)UIIndex.InfoMoney].transform.localPosition = vec;
		_sUI[(int)UIIndex.InfoMoney] = UISpriteController.AddSprite(_objUI[(int)UIIndex.InfoMoney], _smUI, UI_shop_character_0.info, (int)UI_Shop_Ch0.Gold, false);
		
		// InfoDescription carries a TextMesh and no sprite. Its null slot makes SetActive's sprite
		// loop skip it, so it is shown and hidden through textManager.
		_sUI[(int)UIIndex.InfoDescription] = null;
		SceneManager.script.textManager.SetTextConfig(new Color(0.0f, 0.0f, 0.0f), TextAlignment.Left, TextAnchor.UpperLeft, TextManager.FontSize.Small);
		SceneManager.script.textManager.AddTextMesh(_objUI[(int)UIIndex.InfoDescription], Document.currentLanguage, string.Empty, 40, -200);
		
		// Line spacing depends on the language: 1.3 for JP, TW and CN, 1.0 for DE and 1.1 for all
		// others.
		if(Document.currentLanguage == eLanguageType.JP || Document.currentLanguage == eLanguageType.TW || Document.currentLanguage == eLanguageType.CN)
		{
			((TextMesh)_objUI[(int)UIIndex.InfoDescription].GetComponent("TextMesh")).lineSpacing = 1.3f;
		}
		else if(Document.currentLanguage == eLanguageType.DE)
		{
			((TextMesh)_objUI[(int)UIIndex.InfoDescription].GetComponent("TextMesh")).lineSpacing = 1.0f;
		}
		else
		{
			((TextMesh)_objUI[(int)UIIndex.InfoDescription].GetComponent("TextMesh")).lineSpacing = 1.1f;
		}
		
		_objUI[(int)UIIndex.InfoDescription].transform.parent = gameObject.transform;
		
		//PAGE TEXT
		_objPage = new GameObject("PageText");
		SceneManager.script.textManager.SetTextConfig(new Color(183.0f/255.0f, 167.0f/255.0f, 24.0f/255.0f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
		// The page label starts as "1/N"; SetPage rewrites it each time the page changes.
		SceneManager.script.textManager.AddText(_objPage, "1/"+_totalCategoryCnt.ToString(), 330*MyUIScreen.wScale, 242*MyUIScreen.hScale - MyUIScreen.hHalfGap);	
		_objPage.transform.parent = gameObject.transform;			
		
		// These two costume objects are created only here, so InitScene's CopyTo calls rely on
		// CreateUI having run first.
		_TempEquipCostume = new CEquipCostume();
		_TempReserveEquipCostume = new CEquipCostume();
	}


	private void OnEnable()
	{
	}	
	
	private void OnDisable()
	{
	}
	
	private void Update()
	{
		// The timeout check runs before the state guard below, because a send state is not None
		// and would otherwise return first. It fires once CNetwork.fLimitTime seconds have passed
		// since SetState armed it.
		if( Time.time - _fSendPacketTime > CNetwork.fLimitTime && _bCheckTimeout == true && _state != State.ConfirmTimeOut )
		{
			SetState(State.ConfirmTimeOut);
			return;
		}	
				
		
		// Touches are ignored while a popup scene or popup is open, while the loading animation
		// plays, or while any shop state is pending.
		if( PopupSceneManager.bPopupSceneOn || _state != State.None || _loadingController.bAni == true || CPopupController.popupOn == true ) 
		{
			return;
		}
		
		// Only the first touch is tracked, and each phase goes to its own handler.
		if( Input.touchCount > 0 )
		{
			if( Input.GetTouch(0).phase == TouchPhase.Began )
			{
				InputPressHandler(Input.GetTouch(0).position);
			}
			else if( Input.GetTouch(0).phase == TouchPhase.Moved )
			{
				InputMovedHandler(Input.GetTouch(0).position);
			}
			else if( Input.GetTouch(0).phase == TouchPhase.Canceled )
			{
				InputCanceldHandler(Input.GetTouch(0).position);
			}
			else if( Input.GetTouch(0).phase == TouchPhase.Ended )
			{
				InputEndedHandler(Input.GetTouch(0).position);
			}
		}
	}

	private void InputPressHandler(Vector3 input)
	{
		
		
		if( _bPress )
		{	
			return;
		}
		
		// A touch inside the item viewport goes to the list. The method then goes on to raycast
		// the buttons as well, so a button under the viewport can still be pressed.
		if( input.x <= _cameraItem.pixelRect.xMax 
			&& input.x >= _cameraItem.pixelRect.xMin 
			&& input.y <= _cameraItem.pixelRect.yMax 
			&& input.y >= _cameraItem.pixelRect.yMin)
		{
			if( _costumeCategory.InputPressHandler(input) )
			{
				_bCostumePress = true;
			}
			
			_bPress = false;
		}
		
		int cnt;		
		Ray ray = _camera.ScreenPointToRay (input);
		RaycastHit hitinfo;
			
		int temp = -1;
		
		int fCameraFar = 160;
		// The first collider hit in UIIndex order wins. 160 is the ray length passed to Raycast.
		for( cnt = 0; cnt < (int)UIIndex.Max; cnt++ )
		{
			if( _objUI[cnt].GetComponent("BoxCollider") != null )			
			{				
				if( ((BoxCollider)(_objUI[cnt].GetComponent("BoxCollider"))).Raycast(ray, out hitinfo, fCameraFar) == true )
				{
					temp = cnt;
					break;
				}
			}
		}
		
		if( temp == -1)
		{
			return;
		}
		
		_bPress = true;
		_currentButton = (UIIndex)temp;	
		
		
		// The pressed frame is the sprite right after the normal one in the same table (uiIndex +
		// 1). The release paths step back with uiIndex - 1, so each press must be matched by
		// exactly one release.
		if( _currentButton <= UIIndex.Back )
		{
			UISpriteController.ChangeSprite(_sUI[temp], _smCommon, UI_shop.info, _sUI[temp].uiIndex + 1);
		}
		else
		{
			UISpriteController.ChangeSprite(_sUI[temp], _smUI, UI_shop_character_0.info, _sUI[temp].uiIndex + 1);
		}		
	
		return;
	}
	
	private void InputMovedHandler(Vector3 input)
	{
		if( _bPress )
		{
			int cnt;
			Ray ray = _camera.ScreenPointToRay (input);
			RaycastHit hitinfo;
				
			int temp = -1;
			
			int fCameraFar = 160;
			for( cnt = 0; cnt < (int)UIIndex.Max; cnt++ )
			{
				if( _objUI[cnt].GetComponent("BoxCollider") != null )
				{
					if( ((BoxCollider)(_objUI[cnt].GetComponent("BoxCollider"))).Raycast(ray, out hitinfo, fCameraFar) == true )
					{
						temp = cnt;
						break;
					}
				}
			}
			
			// Sliding off the held button restores its sprite and drops the press, so lifting the
			// finger later triggers nothing.
			if( temp == -1 || temp != (int)_currentButton)
			{				
				if( _currentButton <= UIIndex.Back )
				{
					UISpriteController.ChangeSprite(_sUI[(int)_currentButton], _smCommon, UI_shop.info, _sUI[(int)_currentButton].uiIndex - 1);
				}
				else
				{
					UISpriteController.ChangeSprite(_sUI[(int)_currentButton], _smUI, UI_shop_character_0.info, _sUI[(int)_currentButton].uiIndex - 1);
				}

				_bPress = false;
				_currentButton = UIIndex.Max;	
			}
		}
		else if( _bCostumePress ) 
		{			
			// The list can give up the touch by returning false, and later moves are then ignored.
			if( _costumeCategory.InputMovedHandler(input) == false )
			{
				_bCostumePress = false;
			}
		}
		else
		{
			return;
		}
	}
	
	private void InputEndedHandler(Vector3 input)
	{
		if( _bPress )
		{
			int cnt;		
			Ray ray = _camera.ScreenPointToRay (input);
			RaycastHit hitinfo;
				
			int temp = -1;
			
			int fCameraFar = 160;
			for( cnt = 0; cnt < (int)UIIndex.Max; cnt++ )
			{
				if( _objUI[cnt].GetComponent("BoxCollider") != null )
				{
					if( ((BoxCollider)(_objUI[cnt].GetComponent("BoxCollider"))).Raycast(ray, out hitinfo, fCameraFar) == true )
					{
						temp = cnt;
						break;
					}
				}
			}					
			
			
			// The sprite is restored on every release, whether or not the finger is still over the
			// button.
			if( _currentButton <= UIIndex.Back )
			{
				UISpriteController.ChangeSprite(_sUI[(int)_currentButton], _smCommon, UI_shop.info, _sUI[(int)_currentButton].uiIndex - 1);
			}
			else
			{
				UISpriteController.ChangeSprite(_sUI[(int)_currentButton], _smUI, UI_shop_character_0.info, _sUI[(int)_currentButton].uiIndex - 1);
			}
									
			// The action runs only when the finger is lifted over the same button it pressed.
			if( temp != -1 && temp == (int)_currentButton)
			{					
			
				// With no connection, the button is stored and a reconnect starts.
				// RecvRetryConnection replays Back and Buy but has no case for Prev or Next.
				if( CNetworkController.IsConnected == false || CNetworkController.IsNetworkEnable == false )
				{
					_reserveButton = _currentButton;										
					SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);
				}
				else
				{
					switch(_currentButton)
					{
					case UIIndex.Back:
						SceneManager.script.audio.PlayUI(SoundUIIndex.Back);					
						ProcessBack();
						break;
						
					case UIIndex.Buy:
						ProcessBuy();
						break;
						
					case UIIndex.Prev:
						{
							SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
							// SetPage clamps the index, so Prev on page 0 stays on page 0. The
							// arrows are also hidden at the ends.
							SetPage(_currentThema - 1);							
						}
						break;
						
					case UIIndex.Next:
						{
							SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
							SetPage(_currentThema + 1);							
						}
						break;						
					}					
				}
			}
		
			_bPress = false;
			_currentButton = UIIndex.Max;
		}
		else if( _bCostumePress )
		{			
			_wantToEquipID = _costumeCategory.InputEndedHandler(input);
			
			// When the list returns -1, nothing is selected and _bCostumePress stays set.
			if( _wantToEquipID != -1 )
			{
				// A tap on a new item only previews it; a tap on the item already previewed equips
				// or removes it.
				if( _currentEquipID != _wantToEquipID)
				{
					ProcessPreview(_wantToEquipID);
					_currentEquipID = _wantToEquipID;
				}				
				else
				{
					ProcessEquip(_currentEquipID);
				}
					
				_bCostumePress = false;
				_wantToEquipID = -1;
			}
		}
		else
		{
			return;
		}
	}
	
	private void InputCanceldHandler(Vector3 input)
	{
		// Only a held button is reset here; a list touch keeps _bCostumePress as it is.
		if( _bPress )
		{	
			if( _currentButton <= UIIndex.Back )
			{
				UISpriteController.ChangeSprite(_sUI[(int)_currentButton], _smCommon, UI_shop.info, _sUI[(int)_currentButton].uiIndex - 1);
			}
			else
			{
				UISpriteController.ChangeSprite(_sUI[(int)_currentButton], _smUI, UI_shop_character_0.info, _sUI[(int)_currentButton].uiIndex - 1);
			}
			
				
			_bPress = false;			
			_currentButton = UIIndex.Max;
		}
	}	
	
	public void InitScene(int currentThema)
	{
		// CAMERA
		_camera = GameObject.Find("SpriteManager").camera;				
		
		// The loading controller is fetched on every InitScene, before CreateUI and SetState use
		// it.
		_loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;

		if( _objUI == null )
		{		
			CreateUI();
		}
		
		_objCursor.transform.localScale = new Vector3(MyUIScreen.scale, MyUIScreen.scale, MyUIScreen.scale);
		MyUtil.SetGameObjectActive(_objCursor, false);
		MyUtil.SetUICameraOrthographicSize(_cursorCamera, false);
						
		_CurrentProduct = new CProduct();
		
		_cameraItem.transform.localPosition = new Vector3(181.0f*MyUIScreen.wScale, 22.0f*MyUIScreen.scale, 0.0f);		
		// This rect is the item viewport. InputPressHandler compares touch positions against it to
		// route them to the list.
		_cameraItem.pixelRect = new Rect(MyUIScreen.halfWidth/2.0f - 50*MyUIScreen.wScale + MyUIScreen.halfGap + MyUIScreen.hHalfGap, 
											85*MyUIScreen.hScale, 260*MyUIScreen.scale, 180*MyUIScreen.scale);
				
		// The orthographic size is set to the rect's pixel height, so the list's world units
		// follow the viewport size.
		_cameraItem.orthographicSize = _cameraItem.pixelRect.height;
		
		_bPress = false;
		_bCostumePress = false;
		_reserveButton = UIIndex.Max;
		
		// SetState(None) also clears the timeout and hides a running loading animation.
		SetState(State.None);

		_wantToEquipID = -1;
		
		_TempEquipCostume.CopyTo(SaveData.myInfo.character.costumeInfo);
		_TempReserveEquipCostume.CopyTo(SaveData.myInfo.character.costumeInfo);
		// SetPage clamps currentThema and loads that theme's prefabs.
		SetPage(currentThema);		
	}
	
	private void SetState(State newState)
	{
		// _bCheckTimeout is cleared on every change; only SendBuyItemPacket and SendEquipPacket
		// set it again. SendReqInAppBuy has no case, so it runs without a timeout.
		_state = newState;
		_bCheckTimeout = false;
		switch(_state)
		{
		case State.None:
			if( _loadingController.bAni == true)
			{
				_loadingController.SetActive(false);
			}			
			break;
			
		case State.ConfirmNotEnoughMoney:
			CPopupController.PushPopup(CPopupInfo.Index.ConfirmNotEnoughNetMoney);
			break;
		
		case State.ConfirmAlreadyHaveItem:
			CPopupController.PushPopup(CPopupInfo.Index.ConfirmAlreadyHaveItem);
			break;
		
		case State.BuyItemResult:
			// The server result is mapped to a popup. Each popup's answer arrives in PopupResult,
			// which sets the state back to None. A temporary-user login gets the hub login notice
			// in place of the normal confirmation.
			if( _byServerResult == (byte)eClienttoServerError.Success )
			{
				if( GalrarexHub.IsLoginTempUser() )
				{
					CPopupController.PushPopup(CPopupInfo.Index.ShopHubLoginNotice);
				}
				else
				{
					CPopupController.PushPopup(CPopupInfo.Index.ConfirmBuyItem);
				}
			}
			else if( _byServerResult == (byte)eClienttoServerError.PurchaseAlreadyBought )
			{
				CPopupController.PushPopup(CPopupInfo.Index.ConfirmAlreadyHaveItem);
			}
			else if( _byServerResult == (byte)eClienttoServerError.GiftCantAfford )
			{
				CPopupController.PushPopup(CPopupInfo.Index.ConfirmNotEnoughNetMoney);
			}
			else if( _byServerResult == (byte)eClienttoServerError.PurchaseWrongGiftID )
			{
				CPopupController.PushPopup(CPopupInfo.Index.ConfirmUnknownItem);
			}
			else if( _byServerResult == (byte)eClienttoServerError.RegisterGiftInven )
			{
				CPopupController.PushPopup(CPopupInfo.Index.ConfirmDontPurchase);
			}
			else
			{
				CPopupController.PushPopup(CPopupInfo.Index.UnknownError);
			}
			break;		
			
		case State.SendBuyItemPacket:
			// Starts the timeout clock that Update checks.
			_bCheckTimeout = true;
			_fSendPacketTime = Time.time;				
			break;
			
		case State.SendEquipPacket:
			_bCheckTimeout = true;
			_fSendPacketTime = Time.time;			
			break;	
			
		case State.ConfirmTimeOut:
			// Setting the flag again here also stops Update from re-entering this state while the
			// popup is shown.
			_bCheckTimeout = false;
			_loadingController.SetActive(false);
			CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);	
			break;
			
		case State.ConfirmPurchase:
			_bCheckTimeout = false;
			if(InAppPurchase.CanMakePurchase() == true )
			{
				// The store product id comes from the item last previewed, so _currentEquipID must
				// still be valid when this state is entered.
				string strPID = CProductList.getAndroidPID(CostumeItemData.costumeProductID[_currentEquipID]);
				// With both of these flags set, no purchase starts and the offline popup is shown;
				// its PopupResult case decides what follows.
				if( ( Document.bGoogleLebi == true ) && ( Document.isGuestPlay == true ) )
				{
					_loadingController.SetActive(false);
					CPopupController.PushPopup(CPopupInfo.Index.OfflineMenutouched);
				}
				else
				{
					_loadingController.SetActive(true);
					// The state stays ConfirmPurchase, which keeps input blocked until a later
					// store callback changes it.
					InAppPurchase.PurchaseItem( strPID );
				}
			}
			else
			{
				CPopupController.PushPopup(CPopupInfo.Index.PaidSystemError);
			}
			break;
			
		case State.FailConfirmPurchase:
			if( _loadingController.bAni == true )
			{	
				_loadingController.SetActive(false);
			}
			
			CPopupController.PushPopup(CPopupInfo.Index.PaidSystemError);
			break;
			
		case State.RecvConfirmInAppBuyAtServer:
			switch( _byServerResult )
			{
			case 0:	//	0 : 성공
				RecvInAppPurchaseFinishTransaction();					
				break;
				
			case 2:	//		2 : 재시도
				// Result 2 resends the product kept in _CurrentProduct and waits again in
				// SendReqInAppBuy.
				CNetworkController.BeginSend(PacketMessageType.COMM_INAPP_APPLE_BUY, _CurrentProduct.ConvertToBuff());					
				SetState( State.SendReqInAppBuy );					
				break;
				
			case 1: //		1 : 확인실패
			default:	//		그 외	: 실패
				// Result 1 and any unknown value both lead to FailConfirmPurchase.
				RecvInAppPurchaseFail();
				break;
			}
			break;
		
		case State.SetGoogleInAppType:			
			_bCheckTimeout = false;
			if( _loadingController.bAni == true )
			{	
				_loadingController.SetActive(false);
			}
			// This state never stays set: it hides the loading animation and passes straight on to
			// None.
			SetState(State.None);
			break;
		}
	}
	
	public void SetActive(bool bActive)
	{		
		if( bActive == true )
		{
			MyUtil.SetGameObjectActive(gameObject, true);
		}
		else
		{
			// Deactivating destroys the theme, title and info objects and unloads assets after
			// each. SetPage rebuilds them the next time a page is shown.
			MyUtil.SetGameObjectActive(gameObject, false);
			if( _objRootThema != null )
			{
				DestroyImmediate(_objRootThema);
				Resources.UnloadUnusedAssets();
			}
			if( _objRootThemaTitle != null )
			{
				DestroyImmediate(_objRootThemaTitle);
				Resources.UnloadUnusedAssets();
			}
			if( _objTitle != null )
			{
				DestroyImmediate(_objTitle);
				Resources.UnloadUnusedAssets();
			}
			if( _objInfo != null )
			{
				DestroyImmediate(_objInfo);
				Resources.UnloadUnusedAssets();
			}
		}
		
		
		// Before CreateUI has run there are no sprites or text to toggle.
		if( _objUI == null )
		{
			return;
		}
		
		for( int cnt = 0; cnt < _objUI.Length; cnt++)
		{	
			if( _sUI[cnt] != null )
			{
				UISpriteController.SetSpriteHidden(_sUI[cnt], !bActive);
			}
		}	

		MyUtil.SetGameObjectActive(gameObject, bActive);
		
		if( bActive == true )
		{
			SceneManager.script.textManager.ShowText(_objUI[(int)UIIndex.InfoDescription]);
		}
		else
		{
			SceneManager.script.textManager.HideText(_objUI[(int)UIIndex.InfoDescription]);
		}
	}
	
	private void SetPage(int page)
	{
		// The index is clamped to the valid pages. For example, with 15 themes, 15 becomes 14 and
		// -1 becomes 0; with 0 themes the upper bound is Max(-1, 0) = 0.
		page = Mathf.Clamp(page, 0, Mathf.Max(_totalCategoryCnt - 1, 0));
		_currentThema = page;
				
		SceneManager.script.textManager.SetTextConfig(new Color(183.0f/255.0f, 167.0f/255.0f, 24.0f/255.0f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSizeNum.Size10);
		SceneManager.script.textManager.ChangeText(_objPage, (_currentThema + 1).ToString() + "/" + _totalCategoryCnt.ToString());
		
		// The old list is told to leave before its root object is destroyed.
		if( _costumeCategory != null )
		{
			_costumeCategory.OutScene();
		}		
		
		if( _objRootThema != null )
		{
			DestroyImmediate(_objRootThema);
			Resources.UnloadUnusedAssets();
		}
		if( _objRootThemaTitle != null )
		{
			DestroyImmediate(_objRootThemaTitle);
			Resources.UnloadUnusedAssets();
		}
		if( _objTitle != null )
		{
			DestroyImmediate(_objTitle);
			Resources.UnloadUnusedAssets();
		}
		if( _objInfo != null )
		{
			DestroyImmediate(_objInfo);
			Resources.UnloadUnusedAssets();
		}
		
		
		// With one page or fewer both arrows are hidden. Otherwise Prev is hidden on the first
		// page and Next on the last.
		if(_totalCategoryCnt <= 1)
		{
			UISpriteController.HideSprite(_sUI[(int)UIIndex.Prev]);
			UISpriteController.HideSprite(_sUI[(int)UIIndex.Next]);
		}
		else if( _currentThema == 0 )
		{
			UISpriteController.HideSprite(_sUI[(int)UIIndex.Prev]);
			UISpriteController.ShowSprite(_sUI[(int)UIIndex.Next]);
		}
		else if( _currentThema == _totalCategoryCnt - 1)
		{
			UISpriteController.ShowSprite(_sUI[(int)UIIndex.Prev]);
			UISpriteController.HideSprite(_sUI[(int)UIIndex.Next]);
		}
		else
		{
			UISpriteController.ShowSprite(_sUI[(int)UIIndex.Prev]);
			UISpriteController.ShowSprite(_sUI[(int)UIIndex.Next]);
		}
		
		// The prefabs are loaded by name, "Thema" and "ThemaTitle" followed by the page index, so
		// one pair must exist for every page up to _totalCategoryCnt - 1.
		_objRootThema = Instantiate(Resources.Load("CostumeThemaPrefab/Thema" + _currentThema.ToString())) as GameObject;
		_objRootThemaTitle = Instantiate(Resources.Load("CostumeThemaPrefab/ThemaTitle" + _currentThema.ToString())) as GameObject;
		_objRootThema.transform.parent = gameObject.transform;
		_objRootThemaTitle.transform.parent = gameObject.transform;

		_costumeCategory = _objRootThema.GetComponent("CostumeShopCostume") as CostumeShopCostume;
		// Each theme uses its own image table. Pages above 14 get no SetImgInfo call.
		switch(_currentThema)
		{
		case 0:
			_costumeCategory.SetImgInfo(UI_item_00.info);			
			break;
		case 1:
			_costumeCategory.SetImgInfo(UI_item_00.info);
			break;
		case 2:
			_costumeCategory.SetImgInfo(UI_item_00.info);
			break;
			
		case 3:
			_costumeCategory.SetImgInfo(UI_item_01.info);
			break;
		case 4:
			_costumeCategory.SetImgInfo(UI_item_01.info);
			break;
		case 5:
			_costumeCategory.SetImgInfo(UI_item_03.info);
			break;
		case 6:
			_costumeCategory.SetImgInfo(UI_item_01.info);
			break;		

		case 7:
			_costumeCategory.SetImgInfo(UI_item_03.info);
			break;
		case 8:
			_costumeCategory.SetImgInfo(UI_item_03.info);
			break;
		case 9:
			_costumeCategory.SetImgInfo(UI_item_00.info);
			break;
			
		case 10:
			_costumeCategory.SetImgInfo(UI_item_02.info);
			break;
		case 11:
			_costumeCategory.SetImgInfo(UI_item_02.info);
			break;
		case 12:
			_costumeCategory.SetImgInfo(UI_item_04.info);
			break;		

		case 13:
			_costumeCategory.SetImgInfo(UI_item_02.info);
			break;
		case 14:
			_costumeCategory.SetImgInfo(UI_item_04.info);
			break;
		}
			
		_costumeCategory.InitScene();
		
		// The preview costume is reset against the saved one. The character and the list's equip
		// marks then show that state.
		_TempEquipCostume.CopyTo(SaveData.myInfo.character.costumeInfo);
		
		SceneManager.script.character.SetCostume(SaveData.myInfo.character, _TempEquipCostume);
		_costumeCategory.UpdateEquipCheck(_TempEquipCostume);
		
		Vector3 pos = _objUI[(int)UIIndex.InfoBox].transform.localPosition;
		pos.z = -2.0f;
		_objInfo = new GameObject("info");
		_objInfo.layer = gameObject.layer;
		_objInfo.transform.parent = gameObject.transform;
		_objInfo.transform.localPosition = pos;
		
		// The info and title sprites are drawn from the title prefab's SpriteManager, so they have
		// to be rebuilt for every page.
		_spriteInfo = UISpriteController.AddSprite(_objInfo, _objRootThemaTitle.GetComponent("SpriteManager") as SpriteManager, _costumeCategory.GetImgInfo(), _costumeCategory.GetInfoImgInfoByIndex(), false);		
		
		_objTitle = new GameObject("Title");
		_objTitle.layer = gameObject.layer;
		_objTitle.transform.parent = gameObject.transform;
		
		pos = _objUI[(int)UIIndex.BG].transform.localPosition;
		pos.y += 260.0f*MyUIScreen.scale;
		_objTitle.transform.localPosition = new Vector3(pos.x, pos.y, -2.0f);
		
		_spriteTitle = UISpriteController.AddSprite(_objTitle, _objRootThemaTitle.GetComponent("SpriteManager") as SpriteManager, _costumeCategory.GetImgInfo(), _costumeCategory.GetTitleImgInfo(), false);
		
		_objRootThemaTitle.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
		_objUISM.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		
		// A new page starts with no selection, so the first tap there always previews.
		HideCursor();
		UpdateItemInfomation(-1);	
		_currentEquipID = -1;
	}
	
	private void ProcessPreview(int id)
	{		
		// Only _TempEquipCostume receives the item here; the saved costume changes only in
		// ProcessEquip and the two buy-result handlers.
		_TempEquipCostume.CopyTo(SaveData.myInfo.character.costumeInfo);
		_TempEquipCostume.PutOnItem(id);
		SceneManager.script.character.SetCostume(SaveData.myInfo.character, _TempEquipCostume);
		SceneManager.script.audio.PlayUI(SoundUIIndex.CostumePreview);
		
		UpdateItemInfomation(id);
	}
	
	/// <summary>
	/// Places the blinking cursor at item id's X and Y from costumeData, plus a 46-unit offset and
	/// the screen gap terms, then converts that point through MyUtil.ConvertCoordinate.
	/// </summary>
	public void RecvUpdateCursor(int id)
	{
		MyUtil.SetGameObjectActive(_objCursor, true);
		_objCursor.transform.localPosition = MyUtil.ConvertCoordinate(new Vector3(CostumeItemData.costumeData[id, (int)eCostumeElement.X] + 
															46 + 2.0f*MyUIScreen.halfGap + 3.0f*MyUIScreen.hHalfGap - 0, 
					CostumeItemData.costumeData[id, (int)eCostumeElement.Y] + 46 + 1.0f*MyUIScreen.hHalfGap - 0, -1.0f));
																
		MyUtil.SetGameObjectAnimation(_objCursor, true);
	}
	
	private void HideCursor()
	{
		MyUtil.SetGameObjectAnimation(_objCursor, false);
		MyUtil.SetGameObjectActive(_objCursor, false);
	}
	
	private void ProcessEquip(int id)
	{
		// An item the player does not own cannot be equipped. The preview is dropped, the saved
		// costume is shown again and the selection is cleared, which also hides the Buy button.
		if( Document.myInvenCostume.IsEnableItem(eCostumeItemType.Costume, id) == false )
		{			
			_TempEquipCostume.CopyTo(SaveData.myInfo.character.costumeInfo);
			SceneManager.script.character.SetCostume(SaveData.myInfo.character, _TempEquipCostume);
			HideCursor();					
			UpdateItemInfomation(-1);	
			_currentEquipID = -1;
		}
		else if( SaveData.myInfo.character.costumeInfo.IsEquippedItem(id) == true )
		{	
			SaveData.myInfo.character.costumeInfo.PutOffItem(id);
			
			_TempReserveEquipCostume.CopyTo(SaveData.myInfo.character.costumeInfo);
			SceneManager.script.character.SetCostume(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo);			
			HideCursor();
			_costumeCategory.UpdateEquipCheck(SaveData.myInfo.character.costumeInfo);
			UpdateItemInfomation(-1);	
			_currentEquipID = -1;			
		}
		else
		{			
			// Otherwise the item is put on the saved costume. The selection and cursor are kept in
			// this case only.
			SaveData.myInfo.character.costumeInfo.PutOnItem(id);
			
			_TempReserveEquipCostume.CopyTo(SaveData.myInfo.character.costumeInfo);
			SceneManager.script.character.SetCostume(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo);	
			_costumeCategory.UpdateEquipCheck(SaveData.myInfo.character.costumeInfo);				
			SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
		}
	}
	
	private void ProcessBuy()
	{			
		// In offline play the connection check is skipped.
		if( Document.bOfflinePlay == false )
		{
			if( CNetworkController.IsNetworkEnable == false || CNetworkController.IsConnected == false )
			{										
				SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);			
				return;
			}
		}
				
		// _currentEquipID is read as a row of costumeData, so a valid item must have been
		// previewed. UpdateItemInfomation(-1) hides Buy whenever the selection is cleared.
		if( Document.myInvenCostume.IsEnableItem(eCostumeItemType.Costume, _currentEquipID) == false )
		{
			if( CostumeItemData.costumeData[_currentEquipID, (int)eCostumeElement.Product_Type] == (byte)eProductType.PaidByCurrency )
			{	// 유료 타입 - 현재 av = 1 : 유료, av = 0 : 무료
				SetState(State.ConfirmPurchase);
			}
			else if( CostumeItemData.costumeData[_currentEquipID, (int)eCostumeElement.Gold] > SaveData.myInfo.nNetworkMoney)
			{
				SetState(State.ConfirmNotEnoughMoney);
			}
			else
			{				
				// The state is set before the send, so the timeout and the input block are already
				// active when the reply can arrive.
				SetState(State.SendBuyItemPacket);
				
				// Three bytes: the payment-mode byte, then the item id as a ushort at offset 1.
				// For example, id 300 takes bytes 1 and 2 in CNetUtil's byte order.
				byte[] packet = new byte[sizeof(byte) + sizeof(ushort)];
				packet[0] = 2;	//	0 : 안받음, 1 : 티켓, 2 : 금액
				CNetUtil.UInt16ToBytes((ushort)_currentEquipID).CopyTo(packet, 1);				
				
				CNetworkController.BeginSend(PacketMessageType.COMM_ITEM_BUY_COSTUME, packet);	
				_loadingController.SetActive(true);
			}
		}
		else
		{			
			SetState(State.ConfirmAlreadyHaveItem);
		}
	}	
	
	public void BuyItemResult(byte[] buff)
	{		
		int step = 0;
		
		_loadingController.SetActive(false);
						
		// The first byte is the result code. SetState(BuyItemResult) later turns it into a popup.
		_byServerResult = buff[step];
		step += 1;
		
		if( _byServerResult == (byte)eClienttoServerError.Success )
		{
			SceneManager.script.audio.PlayUI(SoundUIIndex.Buy);
			Document.myInvenCostume.AddItem(eCostumeItemType.Costume, _currentEquipID);
			SaveData.myInfo.character.costumeInfo.PutOnItem(_currentEquipID);
			_costumeCategory.UpdateLockCheck();
			_costumeCategory.UpdateEquipCheck(SaveData.myInfo.character.costumeInfo);
			UpdateBuyUI(_currentEquipID);
			
			GalrarexStatistic.Send(CostumeItemData.costumeStatisticsData[_currentEquipID, 0], 
					CostumeItemData.costumeStatisticsData[_currentEquipID, 1],
					CostumeItemData.costumeStatisticsData[_currentEquipID, 2]);	
			
			SetState(State.BuyItemResult);
		}
		else
		{			
			SetState(State.BuyItemResult);
		}		
	}
	
	private void ProcessBack()
	{					
		// The character is shown in the saved costume before its contents are uploaded.
		SceneManager.script.character.SetCostume(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo);		
				
		int step = 0;
		
		int putItemCnt = SaveData.myInfo.character.costumeInfo.GetPutOnItemCount();
		
		// The layout is charID (ushort), count (byte), then one ushort per positive costumeID
		// entry. For example, 2 worn items make 2 + 1 + 2*2 = 7 bytes. GetPutOnItemCount must
		// equal the number of positive entries for the writes to fit, and the count byte keeps
		// only the low 8 bits.
		byte[] packet = new byte[sizeof(ushort) + sizeof(byte) + sizeof(ushort) * putItemCnt];
				
		CNetUtil.UInt16ToBytes((ushort)SaveData.myInfo.character.costumeInfo.charID).CopyTo(packet, step);
		step += 2;		
		packet[step] = (byte)putItemCnt;
		step++;
		
		for(int cnt = 0; cnt < SaveData.myInfo.character.costumeInfo.costumeID.Length; cnt++)
		{
			if( SaveData.myInfo.character.costumeInfo.costumeID[cnt] > 0 )
			{
				CNetUtil.UInt16ToBytes((ushort)SaveData.myInfo.character.costumeInfo.costumeID[cnt]).CopyTo(packet, step);	
				step += 2;
			}
		}
		
		CNetworkController.BeginSend(PacketMessageType.COMM_UPDATE_ITEM_EQUIP_COSTUME, packet);		
		_loadingController.SetActive(true);
		// SendEquipPacket arms the timeout; EquipItemResult receives the reply.
		SetState(State.SendEquipPacket);
	}
	
	public void EquipItemResult(byte[] buff)
	{
		_loadingController.SetActive(false);
		// On success the shop closes by sending RecvCostumeCloseMessage up the hierarchy with the
		// current page. On failure a popup is shown, and its PopupResult case sets the state back
		// to None.
		if( buff[0] == (byte)eClienttoServerError.Success )
		{
			if( _costumeCategory != null )
			{
				_costumeCategory.OutScene();
			}
			
			SendMessageUpwards("RecvCostumeCloseMessage", _currentThema);
		}
		else if( buff[1] == (byte)eClienttoServerError.PacketError )
		{
			CPopupController.PushPopup(CPopupInfo.Index.ConfirmUnknownItem);
		}
		else
		{
			CPopupController.PushPopup(CPopupInfo.Index.UnknownError);
		}
	
		return;
	}	
	
	public void ResultBuyCashItem( byte[] buff )
	{
		int step = 0;
		int cnt;
				
		int ItemCount;
		int CashItemId;
		
		_byServerResult = buff[step];	
		step += sizeof(byte);
		
		// On success the reply holds two ints that are skipped, then a count byte and that many
		// ushort item ids.
		if( _byServerResult == (byte)eClienttoServerError.Success )
		{
			step += sizeof(int);

			step += sizeof(int);

			// buy item
			ItemCount = buff[step];
			step += sizeof(byte);
			
			step += sizeof(ushort) * ItemCount;
			
			// used cash item
			ItemCount = buff[step];
			for(cnt=0;cnt<ItemCount;++cnt)
			{
				CashItemId = CNetUtil.BytesToUInt16(buff, step);									
				step += sizeof(ushort);
			}				
		}		
		
		// The success path matches BuyItemResult's, except that no statistics are sent. The
		// statistics are sent in RecvInAppPurchaseFinishTransaction.
		if( _byServerResult == (byte)eClienttoServerError.Success )
		{			
			SceneManager.script.audio.PlayUI(SoundUIIndex.Buy);
			Document.myInvenCostume.AddItem(eCostumeItemType.Costume, _currentEquipID);
			SaveData.myInfo.character.costumeInfo.PutOnItem(_currentEquipID);
			_costumeCategory.UpdateLockCheck();
			_costumeCategory.UpdateEquipCheck(SaveData.myInfo.character.costumeInfo);
			UpdateBuyUI(_currentEquipID);			
		}
		
		// The same result byte is read again by SetState's RecvConfirmInAppBuyAtServer case.
		SetState(State.RecvConfirmInAppBuyAtServer);
	}

	private void UpdateItemInfomation(int id)
	{
		
		// A negative id shows the "select to view" prompt centred and hides the info image, the
		// price icon and Buy.
		if( id < 0 )
		{
			SceneManager.script.textManager.SetTextConfig(new Color(0.43f, 0.33333334f, 0.05490196f, 1), TextAlignment.Center, TextAnchor.UpperCenter, TextManager.FontSize.Small);
			SceneManager.script.textManager.ShowText(_objUI[(int)UIIndex.InfoDescription]);			
			SceneManager.script.textManager.ChangeTextMeshPosition(_objUI[(int)UIIndex.InfoDescription], new Vector3(185.0f*MyUIScreen.wScale/MyUIScreen.hScale, -230.0f, -1.0f));		
			SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, _objUI[(int)UIIndex.InfoDescription], LoadingOtherText.strMsg[(int)Document.currentLanguage, (int)LoadingOtherText.Index.Shop_SelectToView]);
			

			
			UISpriteController.HideSprite(_spriteInfo);		
			UISpriteController.HideSprite(_sUI[(int)UIIndex.Buy]);		
			UISpriteController.HideSprite(_sUI[(int)UIIndex.InfoBox]);
			
			UISpriteController.HideSprite(_sUI[(int)UIIndex.InfoMoney]);
		}
		else
		{
			string strInfo = string.Empty;
		
			UpdateBuyUI(id);	
			UISpriteController.ShowSprite(_sUI[(int)UIIndex.InfoBox]);	
			UISpriteController.Transform(_sUI[(int)UIIndex.InfoBox]);
			
			// Gold items put the amount on the first line, with a per-language indent that leaves
			// room for the InfoMoney coin sprite, and the description below it.
			if( CostumeItemData.costumeData[id, (int)eCostumeElement.Product_Type] == (byte)eProductType.PaidByGold )
			{
				if( Document.currentLanguage == eLanguageType.TW )
				{
					strInfo = "    "+ CostumeItemData.costumeData[id, (int)eCostumeElement.Gold].ToString() + "\n" + CostumeItemData.costumeDescription[(int)Document.currentLanguage, id];
				}
				else if( Document.currentLanguage == eLanguageType.CN )
				{
					strInfo = "    "+ CostumeItemData.costumeData[id, (int)eCostumeElement.Gold].ToString() + "\n" + CostumeItemData.costumeDescription[(int)Document.currentLanguage, id];
				}
				else if( Document.currentLanguage == eLanguageType.DE)
				{
					strInfo = "\t    "+ CostumeItemData.costumeData[id, (int)eCostumeElement.Gold].ToString() + "\n" + CostumeItemData.costumeDescription[(int)Document.currentLanguage, id];
				}
				else
				{
					strInfo = "\t  "+ CostumeItemData.costumeData[id, (int)eCostumeElement.Gold].ToString() + "\n" + CostumeItemData.costumeDescription[(int)Document.currentLanguage, id];
				}							
				
				UISpriteController.ShowSprite(_sUI[(int)UIIndex.InfoMoney]);	
				UISpriteController.Transform(_sUI[(int)UIIndex.InfoMoney]);
			}
			else
			{
				// Items sold for real currency show the store's local price string. For the Lebi
				// price type it is converted with fromDollarToLebi. No coin sprite is shown for
				// these items.
				string strPrice = Document.appProduct.GetLocalPrice( CostumeItemData.costumeProductID[ id ] );
				switch(Document.GetPriceType())
				{
				case ePriceType.Dollar:
					break;
				case ePriceType.Won:
					break;
				case ePriceType.Lebi:
					{				
						strPrice = CProductList.fromDollarToLebi( strPrice );
					}
					break;
				}

				strInfo = strPrice + "\n" + CostumeItemData.costumeDescription[(int)Document.currentLanguage, id];
				UISpriteController.HideSprite(_sUI[(int)UIIndex.InfoMoney]);
			}
			
			UISpriteController.ShowSprite(_spriteInfo);
			UISpriteController.ChangeSprite(_spriteInfo, _objRootThemaTitle.GetComponent("SpriteManager") as SpriteManager, _costumeCategory.GetImgInfo(), _costumeCategory.GetInfoImgInfo(id));
	
			SceneManager.script.textManager.SetTextConfig(new Color(0.43f, 0.33333334f, 0.05490196f, 1), TextAlignment.Left, TextAnchor.UpperLeft, TextManager.FontSize.Small);
			SceneManager.script.textManager.ShowText(_objUI[(int)UIIndex.InfoDescription]);	
			
			
			// On screens 1024 pixels wide or more, half of hHalfGap is added to both offsets of
			// the text.
			if( Screen.width >= 1024 )
			{
				SceneManager.script.textManager.ChangeTextMeshPosition(_objUI[(int)UIIndex.InfoDescription], new Vector3(20.0f + MyUIScreen.halfGap/MyUIScreen.scale + MyUIScreen.hHalfGap/2.0f, -198.0f + MyUIScreen.hHalfGap/2.0f, -1.0f));
				SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, _objUI[(int)UIIndex.InfoDescription], strInfo);
			}
			else
			{
				SceneManager.script.textManager.ChangeTextMeshPosition(_objUI[(int)UIIndex.InfoDescription], new Vector3(20.0f + MyUIScreen.halfGap/MyUIScreen.scale, -198.0f, -1.0f));
				SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, _objUI[(int)UIIndex.InfoDescription], strInfo);
			}
		}	
	}
	
	private void UpdateBuyUI(int id)
	{
		// Buy is shown only for items the player does not own yet.
		if( Document.myInvenCostume.IsEnableItem(eCostumeItemType.Costume, id) == false )
		{
			UISpriteController.ShowSprite(_sUI[(int)UIIndex.Buy]);	
			UISpriteController.Transform(_sUI[(int)UIIndex.Buy]);
		}
		else
		{
			UISpriteController.HideSprite(_sUI[(int)UIIndex.Buy]);	
		}
	}
	
	public void PopupResult( CPopup popup )
	{
		// Most popups send the state back to None, which unblocks input. The cases that break
		// without doing anything leave the state as it was.
		switch(popup.index)
		{
		case CPopupInfo.Index.CommErrorPacket:
			if( popup.result == CPopupInfo.Result.Ok )
			{
				// A packet error logs out of the hub, disconnects and returns to the title scene.
				Document.bHubLogin = false;
				Document.bOfflinePlay = false;
				CNetworkController.Disconnect();
				SceneManager.SetScene(SceneType.Title);
			}
			break;
			
		case CPopupInfo.Index.OtherPlayerNetworkEnded:
		case CPopupInfo.Index.ServerCheck:
		case CPopupInfo.Index.ConfirmBuyCoin:
		case CPopupInfo.Index.GetCoinFromAdd:
		case CPopupInfo.Index.BetaTimeError:	
			break;
			
		case CPopupInfo.Index.PaidSystemError:	
		case CPopupInfo.Index.PaidAlreadyPaid:
		case CPopupInfo.Index.PaidCheckError:		
		case CPopupInfo.Index.PaidWrongAppID:
		case CPopupInfo.Index.PaidWrongPID:
		case CPopupInfo.Index.PaidWrongUserInfo:		
			SetState(State.None);
			break;		
				

		case CPopupInfo.Index.ConfirmAlreadyHaveItem:			
			SetState(State.None);
			break;
			
		case CPopupInfo.Index.ConfirmNotEnoughNetMoney:
			// Yes requests in-app product info while the state stays ConfirmNotEnoughMoney, so
			// input remains blocked.
			if( popup.result == CPopupInfo.Result.Yes )
			{
				_loadingController.SetActive(true);
				CNetworkController.BeginSend(PacketMessageType.COMM_INAPP_INFO);
			}
			else
			{
				SetState( State.None );			
			}
			break;			
			
		case CPopupInfo.Index.ConfirmBuyItem:		
			SetState(State.None);
			break;
				
		case CPopupInfo.Index.ShopHubLoginNotice:
			// A temporary user who chooses hub login is sent to the title scene with bHubLogin
			// set.
			if( popup.result == CPopupInfo.Result.HubLogin )
			{		
				Document.bHubLogin = true;			
				SceneManager.SetScene(SceneType.Title);
			}
			else
			{
				SetState(State.None);
			}
			break;				
			
		case CPopupInfo.Index.ConfirmUnknownItem:
			SetState(State.None);
			break;
			
		case CPopupInfo.Index.ConfirmDontPurchase:
			SetState(State.None);		
			break;	
			
		case CPopupInfo.Index.UnknownError:
			SetState(State.None);			
			break;
			
		case CPopupInfo.Index.OfflineMenutouched:
			// Hub login disconnects, logs out, closes every popup scene and returns to the title
			// scene. Later only unblocks input; any other result changes nothing.
			if(popup.result == CPopupInfo.Result.HubLogin)
			{
				CNetworkController.Disconnect();
				Document.bConnectDuplication = true;
				GalrarexHub.Logout();
				PopupSceneManager.AllPopupSceneOff();
				SceneManager.SetScene(SceneType.Title);
			}
			else if(popup.result == CPopupInfo.Result.Later)
			{
				SetState(State.None);
			}
			break;
		}
	}
	
	public void ReturnPopupScene()
	{		
		SetState(State.None);		
	}

	public void RecvNetworkError()
	{		
		// The state is left as it is; this only stops the timeout, hides the loading animation and
		// shows the timeout popup.
		_bCheckTimeout = false;
		_loadingController.SetActive(false);		
		CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
	}
	
	//////////////////////////////////////////////////////////////////////////	
	public void RecvRetryConnection()
	{
		// Replays the button stored in InputEndedHandler. Before Back is retried, CopyTo runs
		// between the saved costume and _TempReserveEquipCostume.
		switch(_reserveButton)
		{
		case UIIndex.Back:
			SaveData.myInfo.character.costumeInfo.CopyTo(_TempReserveEquipCostume);
			SceneManager.script.character.SetCostume(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo);
			ProcessBack();
			break;
			
		case UIIndex.Buy:
			ProcessBuy();
			break;
		
		case UIIndex.Max:
			SetState(State.None);
			break;
		}
		
		_reserveButton = UIIndex.Max;
	}
	
	//////////////////////////////////////////////////////////////////////////	
	public void RecvCompletePurchaseInStore( CProduct product)
	{			
		// The state is set first so that input stays blocked. The product is copied into
		// _CurrentProduct so that a retry result (2) can resend it.
		SetState(State.SendReqInAppBuy);
		_CurrentProduct.Init();
		_CurrentProduct.Copy(product);

		// Only the two Android Google app types send the verification request; any other type only
		// writes a log entry.
		if( Document.appType == eApplicationType.RealServer_Android_Free_Google || 
			Document.appType == eApplicationType.TestServer_Android_Free_Google )
		{
			CNetworkController.BeginSend( PacketMessageType.COMM_INAPP_GOOGLE_BUY_REQ, _CurrentProduct.ConvertToBuffGoogleVer() );
		}
		else
		{
			MyDebugMsg.Log("[error] RecvCompletePurchaseInStore() >> unknown apptype ");
		}	
	}

	public void RecvInAppPurchaseFail()
	{		
		SetState(State.FailConfirmPurchase);
	}

	public void RecvInAppPurchaseCanceled()
	{
		SetState(State.None);
	}
	
	public void RecvInAppPurchaseFinishTransaction()
	{			
		_loadingController.SetActive(false);
		// Codes other than 0 map to store-error popups, and code 2 shows none. iapBuyFinish is
		// called for every code.
		switch( _byServerResult )
		{
		case 0:				
			{
				GalrarexStatistic.Send(CostumeItemData.costumeStatisticsData[_currentEquipID, 0], 
						CostumeItemData.costumeStatisticsData[_currentEquipID, 1],
						CostumeItemData.costumeStatisticsData[_currentEquipID, 2]);					
						
				if( GalrarexHub.IsLoginTempUser() )
				{
					CPopupController.PushPopup(CPopupInfo.Index.ShopHubLoginNotice);
				}
				else
				{
					CPopupController.PushPopup(CPopupInfo.Index.ConfirmBuyItem);
				}

			}
			break;
			
		case 1:	CPopupController.PushPopup(CPopupInfo.Index.PaidAlreadyPaid);	break;	// 이미 지불한 상품
		case 2:	break;	// 재시도
		case 3:	CPopupController.PushPopup(CPopupInfo.Index.PaidCheckError);	break;	//	결재 실패. 현금 지불이 실패함..
		case 4:	CPopupController.PushPopup(CPopupInfo.Index.PaidWrongAppID);	break;	//	서버에서 사용하는 App ID에 이상		
		
		case 5:	CPopupController.PushPopup(CPopupInfo.Index.PaidWrongPID);		break;	// 구매시도한 PID가 허가된 PID가 아님
		case 6:	CPopupController.PushPopup(CPopupInfo.Index.PaidWrongUserInfo);	break;	//	구매시도한 유저 정보가 잘못됨
		
		default: CPopupController.PushPopup(CPopupInfo.Index.UnknownError);	break;			
		}

		InAppManager.inAppUnityPlugin.iapBuyFinish();
	}
	
	public void RecvInAppPurchaseGoogleInAppType()
	{
		// SetState shows nothing for this state: it hides the loading animation and returns to
		// None.
		SetState(State.SetGoogleInAppType);
	}
}
