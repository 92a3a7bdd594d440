/*
 * Runs the costume shop scene. It draws a coin-exchange button with the player's coin count beside
 * it, and turns a tap on that button into a coin-shop info request. It also routes network
 * replies, back presses, popup results and in-app purchase callbacks to whichever sub-panel is
 * showing. The target panel is chosen from _shopMain.currentTap or from which of _costumeCommon
 * and _charMain is active. Awake builds the sprites. InitScene has to run before input or network
 * events are handled, because it finds the camera and loading controller they use. UpdateMyMoney
 * redraws the digits whenever the balance changes.
 */
using UnityEngine;

public class CostumeItemShop : MonoBehaviour 
{
	/// <summary>
	/// Slots in _objUI and _sUI are Exchange 0, MoneySymbol 1, and Money1..MoneyMax 2..10 for nine
	/// digit sprites. Max 11 is the array length, and it must match _strUI's count because Awake
	/// names each object from that array.
	/// </summary>
	enum UIIndex
	{
		Exchange, MoneySymbol, Money1, MoneyMax = Money1 + 8, Max = MoneyMax + 1
	}
	
	public		Camera			_camera;
	public		CostumeShopMain	_shopMain;
	public		CostumeShopCostumeMain	_costumeMain;
	public		CostumeShopCharMain		_charMain;
	public		CostumeShopCostumeCommon	_costumeCommon;
	
	public		BackButton		_uiBack;
	public NetworkPlayerInfo	_myInfoUI;
	
	public		Loading			_loadingController;

	public SpriteManager		_smUI;
	private		GameObject[]		_objUI;
	private		Sprite[]		_sUI;
	/// <summary>
	/// Child object names, one per UIIndex slot, in slot order.
	/// </summary>
	private		string[]		_strUI	= new string[]
	{
		"Exchange", "Symbol", "Money1",
		"Money2", "Money3", "Money4",
		"Money5", "Money6", "Money7",
		"Money8", "Money9",
	};
	/// <summary>
	/// True only while a touch that began on the exchange button is still held over it. The button
	/// shows its pressed sprite only in this state.
	/// </summary>
	private		bool			_bPress = false;
	
	
	void Start() 
	{
	}
	
	void Awake()
	{
		_objUI	= new GameObject[(int)UIIndex.Max];
		_sUI	= new Sprite[(int)UIIndex.Max];

		// Every slot gets a child object on this object's layer, so the same camera renders and
		// raycasts it.
		for( int i = 0; i < (int)UIIndex.Max; ++i )
		{
			_objUI[i] = new GameObject( _strUI[i] );
			_objUI[i].layer = gameObject.layer;
			_objUI[i].transform.parent = gameObject.transform;
		}

		// Places the button at the top left, inset from the left and top screen edges by half its
		// width and height plus a 6-unit margin, all scaled. Info columns 2 and 3 are used as
		// width and height.
		_objUI[(int)UIIndex.Exchange].transform.localPosition	= new Vector3(
			-MyUIScreen.halfWidth + (UI_shop_character_0.info[(int)UI_shop_character_0.Sprite.Exchange, 2]/2 + 6) * MyUIScreen.scale,
			MyUIScreen.halfHeight - (UI_shop_character_0.info[(int)UI_shop_character_0.Sprite.Exchange, 3]/2 + 6) * MyUIScreen.scale,
			0
		);

		_sUI[(int)UIIndex.Exchange]		= UISpriteController.AddSprite( _objUI[(int)UIIndex.Exchange], _smUI, UI_shop_character_0.info, (int)UI_shop_character_0.Sprite.Exchange, true );
		
		// Enlarges the hit area beyond the sprite, making it 360 scaled units wider and twice as
		// tall.
		BoxCollider	col = _objUI[(int)UIIndex.Exchange].GetComponent("BoxCollider") as BoxCollider;
		Vector3		vSize = col.size;
		vSize.x += (360*MyUIScreen.scale);
		vSize.y = vSize.y * 2;
		col.size = vSize;

		// The symbol sits to the right of the button with their edges touching: it is shifted by
		// half the button width plus half the symbol width.
		Vector3		vPos = _objUI[(int)UIIndex.Exchange].transform.localPosition;
		vPos.x += (UI_shop_character_0.info[(int)UI_shop_character_0.Sprite.Exchange, 2]/2 + UI_shop_character_0.info[(int)UI_shop_character_0.Sprite.Money, 2]/2) * MyUIScreen.scale;
		_objUI[(int)UIIndex.MoneySymbol].transform.localPosition	= vPos;
		_sUI[(int)UIIndex.MoneySymbol]	= UISpriteController.AddSprite( _objUI[(int)UIIndex.MoneySymbol], _smUI, UI_shop_character_0.info, (int)UI_shop_character_0.Sprite.Money, false );

		// The digit sprites are only created here. UpdateMyMoney positions them and picks their
		// frames.
		for( int i = (int)UIIndex.Money1; i <= (int)UIIndex.MoneyMax; ++i )
		{
			_sUI[i]	= UISpriteController.AddSprite( _objUI[i], _smUI, UI_shop_character_0.info, (int)UI_shop_character_0.Sprite.Number, false );
		}
	}
	
	/// <summary>
	/// Looks up the camera and overlays by scene path, then hides the player-info and loading
	/// overlays. It sets the character to idle, draws the balance and clears the press state before
	/// both shop panels initialise.
	/// </summary>
	void InitScene()
	{
		SceneManager.script.audio.StopBGM();
		SceneManager.script.audio.PlayBGM(SoundBGMIndex.Shop);

		_camera = GameObject.Find( "SpriteManager" ).camera;

		_myInfoUI = GameObject.Find( "UI/MyInfo" ).GetComponent("NetworkPlayerInfo") as NetworkPlayerInfo;

		_loadingController 	= GameObject.Find( "UI/Loading" ).GetComponent("Loading") as Loading;
		
		
		_myInfoUI.SetActive( false );
		_loadingController.SetActive( false );
		
		SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Idle, true);
		
		UpdateMyMoney();

		_bPress = false;

		_shopMain.InitScene();
		_costumeMain.InitScene();
	}
	
	void OutScene()
	{
		_myInfoUI.SetActive( false );
		_shopMain.OutScene();
		_costumeMain.OutScene();
		// Re-applies the saved costumeInfo to the character when leaving, so a previewed costume
		// is not kept.
		SceneManager.script.character.SetCostume(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo);
	}
	
	void Update()
	{
		// Touches are ignored while a popup scene, a popup or the loading animation is up. This
		// stops a second tap from firing during a pending request.
		if( PopupSceneManager.bPopupSceneOn || CPopupController.popupOn ||
			_loadingController.bAni ) return;

		// Only the first touch is read.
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

	void InputPressHandler( Vector3 input )
	{
		Ray				ray	= _camera.ScreenPointToRay( input );
		RaycastHit		hit;

		if( (_objUI[(int)UIIndex.Exchange].GetComponent("BoxCollider") as BoxCollider).Raycast( ray, out hit, 100.0f ) )
		{
			_bPress = true;
			// The pressed frame is uiIndex+1 and the release paths step back by 1. The normal and
			// pressed frames must therefore stay adjacent in UI_shop_character_0.info, and each -1
			// must follow exactly one +1.
			UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Exchange], _smUI, UI_shop_character_0.info, _sUI[(int)UIIndex.Exchange].uiIndex + 1);
		}
		else
		{
			_bPress = false;
		}
	}

	void InputMovedHandler( Vector3 input )
	{
		// Dragging off the button cancels the press and restores the sprite. Dragging back on does
		// not press it again.
		if( !_bPress ) return;

		Ray				ray	= _camera.ScreenPointToRay( input );
		RaycastHit		hit;

		if( !(_objUI[(int)UIIndex.Exchange].GetComponent("BoxCollider") as BoxCollider).Raycast( ray, out hit, 100.0f ) )
		{
			_bPress = false;
			UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Exchange], _smUI, UI_shop_character_0.info, _sUI[(int)UIIndex.Exchange].uiIndex - 1);
		}

	}

	void InputEndedHandler( Vector3 input )
	{
		if( _bPress )
		{
			Ray				ray	= _camera.ScreenPointToRay( input );
			
			// The sprite is restored before the hit test, so it returns to normal whether or not
			// the release lands on the button.
			UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Exchange], _smUI, UI_shop_character_0.info, _sUI[(int)UIIndex.Exchange].uiIndex - 1);
			
			RaycastHit		hit;
			
			if( (_objUI[(int)UIIndex.Exchange].GetComponent("BoxCollider") as BoxCollider).Raycast( ray, out hit, 100.0f ) )
			{
				SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
				
				// The loading overlay stays up until the COMM_INAPP_INFO_RES reply reaches
				// NetworkEventHandler, which hides it.
				_loadingController.SetActive( true );
				CNetworkController.BeginSend( PacketMessageType.COMM_INAPP_INFO );
			}
		}
		
		_bPress = false;
	}

	void InputCanceldHandler( Vector3 input )
	{
		if( _bPress )
		{
			UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Exchange], _smUI, UI_shop_character_0.info, _sUI[(int)UIIndex.Exchange].uiIndex - 1);
		}

		_bPress = false;
	}

	public void UpdateMyMoney()
	{
		// The digits start at the symbol's right edge (symbol x plus half its width), at the
		// symbol's height. They are left-aligned and fill slots Money1..MoneyMax.
		float	x = (UI_shop_character_0.info[(int)UI_shop_character_0.Sprite.Money, 2]/2) * MyUIScreen.scale + _objUI[(int)UIIndex.MoneySymbol].transform.localPosition.x;
		UISpriteController.DrawNumber( 	SaveData.myInfo.nNetworkMoney,
						_smUI, _sUI, (int)UIIndex.Money1, (int)UIIndex.MoneyMax,
						UI_shop_character_0.info, (int)UI_shop_character_0.Sprite.Number,
						x, _objUI[(int)UIIndex.MoneySymbol].transform.localPosition.y, -4, eNumberAlign.Left );
	}
	
	/// <summary>
	/// Runs on a tab change. It unloads unreferenced assets first, then hides the other panel and
	/// initialises the one for the current tab. Leaving the character tab calls _charMain.OutScene
	/// before hiding it.
	/// </summary>
	public void RecvShopMainMessage()
	{
		Resources.UnloadUnusedAssets();
		
		if( _shopMain.currentTap == eCostumeTap.Costume )
		{
			_costumeCommon.SetActive( false );
			_charMain.OutScene();
			_charMain.SetActive( false );
			_costumeMain.SetActive( true );
			_costumeMain.InitScene();
		}
		else
		{
			_costumeCommon.SetActive( false );
			_costumeMain.SetActive( false );
			_charMain.SetActive( true );
			_charMain.InitScene();
		}
	}

	/// <summary>
	/// Opens the detail panel for _costumeMain._selectedThema and hides the list, the tab bar and
	/// the back button.
	/// </summary>
	public void RecvSelectCostumeThemaMessage()
	{
		_costumeMain.SetActive( false );
		_shopMain.SetActive( false );
		_uiBack.SetActive( false );
		_costumeCommon.SetActive( true );
		_costumeCommon.InitScene( _costumeMain._selectedThema );
	}

	public void RecvCostumeCloseMessage( int currentThema )
	{
		// Stores the theme the detail panel was showing, so the costume list reopens on it.
		_costumeMain._selectedThema = currentThema;

		_costumeCommon.SetActive( false );
		_shopMain.SetActive( true );
		_uiBack.SetActive( false );
		
		_charMain.OutScene();
		_charMain.SetActive( false );
		_costumeMain.SetActive( true );
		
		_costumeMain.InitScene();
	}

	/// <summary>
	/// Tears down the character panel, re-applies the saved costume, then switches to the main
	/// menu.
	/// </summary>
	public void RecvCharacterCloseMessage()
	{
		_charMain.OutScene();
		_charMain.Destroy();
		SceneManager.script.character.SetCostume(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo);		SceneManager.SetScene(SceneType.MainMenu);
	}
	
	public void RecvPressedBackMessage()
	{	
		// Back is ignored while loading. On the character tab the panel handles back itself;
		// otherwise the saved costume is re-applied and the scene returns to the main menu.
		if( _loadingController.bAni ) return;
		
		if( _shopMain.currentTap == eCostumeTap.Character )
		{
			_charMain.ProcessBack();
		}
		else
		{
			SceneManager.script.character.SetCostume(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo);
			SceneManager.SetScene(SceneType.MainMenu);
		}
	}

	public void RecvRetryConnection()
	{
		if( _shopMain.currentTap == eCostumeTap.Costume )
		{
			_costumeCommon.RecvRetryConnection();
		}
		else
		{
			_charMain.RecvRetryConnection();
		}
	}

	/// <summary>
	/// Reacts to CNetwork.state; Connected, FailConnect and Ready need no action here. Errors and
	/// most replies go to _costumeCommon on the costume tab and to _charMain otherwise.
	/// </summary>
	public void NetworkEventHandler()
	{
		switch( CNetwork.state )
		{
		case NetState.Connected:
			break;
		case NetState.FailConnect:
			break;
		case NetState.Ready:
			break;
		case NetState.SendError:
		case NetState.ReceiveError:
			if( _shopMain.currentTap == eCostumeTap.Costume )
			{
				_costumeCommon.RecvNetworkError();
			}
			else
			{
				_charMain.RecvNetworkError();
			}
			break;
		case NetState.Receive:
			if( CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_INAPP_INFO_RES )
			{
				if( _loadingController.bAni ) _loadingController.SetActive(false);

				// msg[0] is a status byte. Only 0 parses the product list and opens the coin shop
				// popup; any other value just leaves the loading overlay hidden.
				if( CNetwork.recvPacket.msg[0] == 0 )
				{
					// The layout from offset 1 is a count byte, then for each product: a PID
					// length byte and the PID, one skipped byte, three int32s (original coin,
					// final coin, rate), one skipped byte, four skipped bytes, a name length byte
					// and the name.
					int				nCount		= 0, nPos = 1;
					int				nSize		= 0;
					int				nMsgLength	= CNetwork.recvPacket.msg.Length;

					nCount	= ( nPos < nMsgLength ) ? CNetwork.recvPacket.msg[nPos] : 0;	++nPos;
					// The count is capped at the product table size. Slots after the last product
					// parsed keep their previous contents.
					nCount	= Mathf.Min( nCount, Document.infoCoinShopProduct.Length );
					
					for( int i = 0; i < nCount; ++i )
					{
						CCoinShopProduct product = new CCoinShopProduct();
						
						if( nPos >= nMsgLength ) break;
						nSize = CNetwork.recvPacket.msg[nPos];	++nPos;
						// Checks that the PID plus the 19 fixed bytes through the name length byte
						// fit in the packet. Example: with the size byte at 2, nPos becomes 3 and
						// a PID size of 5 needs a length of at least 27. The PID fills 3..7, 8 is
						// skipped, the ints fill 9..20, 21..25 are skipped, the name length sits
						// at 26 and the name starts at 27.
						if( nPos + nSize + 1 + 12 + 1 + 4 + 1 > nMsgLength ) break;
						product.strPID = CNetUtil.BytesToString( CNetwork.recvPacket.msg, nPos, nSize ); nPos += nSize;
						++nPos;
						product.nOriginalCoin = CNetUtil.BytesToInt32( CNetwork.recvPacket.msg, nPos );	nPos += 4;
						product.nFinalCoin = CNetUtil.BytesToInt32( CNetwork.recvPacket.msg, nPos );	nPos += 4;
						// Negative rates are clamped to 0. A rate of 0 means no bonus, and the
						// final coin is forced to the original. Any positive rate marks both the
						// product and Document.eCurrentCoinShopStatus as Bonus, and this loop
						// never sets the status back.
						product.nRate = Mathf.Max(0, CNetUtil.BytesToInt32( CNetwork.recvPacket.msg, nPos ));	nPos += 4;
						if( product.nRate == 0 )
						{
							product.eStatus = eCoinShopStatus.None;
							product.nFinalCoin = product.nOriginalCoin;
						}
						else
						{
							product.eStatus = eCoinShopStatus.Bonus;
							Document.eCurrentCoinShopStatus = eCoinShopStatus.Bonus;
						}
						++nPos;
						nPos += 4;
						nSize = CNetwork.recvPacket.msg[nPos];	++nPos;
						if( nPos + nSize > nMsgLength ) break;
						product.strName = CNetUtil.BytesToString( CNetwork.recvPacket.msg, nPos, nSize ); nPos += nSize;

						Document.infoCoinShopProduct[i] = product;
					}
					
					// Hides the active list panel while the coin shop popup is open;
					// ReturnPopupScene shows it again.
					if( _shopMain.currentTap == eCostumeTap.Costume )
					{
						_costumeMain.SetActive( false );
					}
					else
					{
						_charMain.SetActive( false );
					}

					PopupSceneManager.OnPopupScene( PopupSceneType.CoinShop );
				}
			}
			else if( CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_CASH_BUY_RESULT )
			{
				if( _shopMain.currentTap == eCostumeTap.Costume )
				{
					_costumeCommon.BuyItemResult( CNetwork.recvPacket.msg );
				}
				else
				{
					_charMain.BuyItemResult( CNetwork.recvPacket.msg );
				}
				
				// The new coin balance is an int32 at offset 3 of the purchase result. It is read
				// after the panel has handled the reply.
				int nPos = 3;
				SaveData.myInfo.nNetworkMoney = CNetUtil.BytesToInt32( CNetwork.recvPacket.msg, nPos );
				UpdateMyMoney();
			}
			else if( CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_WEAR_ITEM_RESULT )
			{
				if( _shopMain.currentTap == eCostumeTap.Costume )
				{
					_costumeCommon.EquipItemResult( CNetwork.recvPacket.msg );
				}
				else
				{
					_charMain.EquipItemResult( CNetwork.recvPacket.msg );
				}
			}
			else if( CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_INAPP_APPLE_BUY	||
			         CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_INAPP_GOOGLE_BUY_RES )
			{
				MyDebugMsg.Log("network packet type : COMM_INAPP_APPLE_BUY or COMM_INAPP_GOOGLE_BUY_RES");
				
				if( _shopMain.currentTap == eCostumeTap.Costume )
				{
					_costumeCommon.ResultBuyCashItem( CNetwork.recvPacket.msg );
				}
				else
				{
					_charMain.ResultBuyCashItem( CNetwork.recvPacket.msg );
				}
			}
			else if( CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_INAPP_STORE_TID_RES )
			{
				MyDebugMsg.Log("network packet type : COMM_INAPP_STORE_TID_RES");
				recvTID();
			}
			else if( CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_INAPP_STORE_BUY_RES )
			{
				MyDebugMsg.Log("network packet type : COMM_INAPP_STORE_BUY_RES");
				recvBuyRes();
			}
			else if( CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_ERROR )
			{
				byte errorCode = CNetwork.recvPacket.msg[0];
				// msg[1] gives the message length. It is clamped to the bytes after offset 2 so
				// the read stays inside the packet.
				string errorMessage = CNetUtil.BytesToString( CNetwork.recvPacket.msg, 2, Mathf.Max( 0, Mathf.Min( CNetwork.recvPacket.msg[1], CNetwork.recvPacket.msg.Length - 2 ) ) );
				
				_loadingController.SetActive(false);

				CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket, "Error code[" + errorCode + "]\n" + errorMessage);
			}
			else if( CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_SAME_HUBID_LOGIN )
			{
				if (_loadingController.bAni) _loadingController.SetActive(false);

				CPopupController.PushPopup( CPopupInfo.Index.SameHubIdLogIn );
			}
			break;
		}
		
	}
	
	/// <summary>
	/// The reply has a result byte at 0, which is only logged, and a uint32 transaction id at
	/// offset 1. The id is passed by SendMessage to the object named InAppPurchaseReceiver; if that
	/// object is missing, the id is dropped after a log line.
	/// </summary>
	public void recvTID()
	{
		MyDebugMsg.Log("call sendmessage -> RecvInAppTransactionID");
		int nPos = 0;
		byte result = CNetwork.recvPacket.msg[nPos];	++nPos;
		MyDebugMsg.Log("result : "+result);
		uint tID = CNetUtil.BytesToUInt32( CNetwork.recvPacket.msg, nPos );	nPos += 4;
		MyDebugMsg.Log("tID : "+tID);
		
		GameObject iapReciver	= GameObject.Find( "InAppPurchaseReceiver" );
		if( iapReciver == null )
		{
			MyDebugMsg.Log("recvTID gameObject Find result : null");
			return;
		}
		
		iapReciver.SendMessage("RecvInAppTransactionID" , tID );
	}
	
	public void recvBuyRes()
	{
		if( _shopMain.currentTap == eCostumeTap.Costume )
		{
			_costumeCommon.ResultBuyCashItem( CNetwork.recvPacket.msg );
		}
		else
		{
			_charMain.ResultBuyCashItem( CNetwork.recvPacket.msg );
		}
	}
	
	/// <summary>
	/// Like the in-app purchase callbacks below, this checks the detail panel first and then the
	/// character panel. If neither is active, the call is dropped.
	/// </summary>
	public void PopupResult( CPopup popup )
	{
		if( _costumeCommon.gameObject.active )
		{
			_costumeCommon.PopupResult( popup );
		}
		else if( _charMain.gameObject.active )
		{
			_charMain.PopupResult( popup );
		}
	}
	
	public void ReturnPopupScene()
	{
		// On the costume tab, the list is shown again if the tab bar is active, because it was
		// hidden for the coin shop popup; otherwise the detail panel restores itself. On the
		// character tab, the panel is always re-activated and told to restore.
		if( _shopMain.currentTap == eCostumeTap.Costume )
		{
			if( _shopMain.gameObject.active )
			{
				_costumeMain.SetActive( true );
			}
			else if( _costumeCommon.gameObject.active )
			{
				_costumeCommon.ReturnPopupScene();
			}
		}
		else
		{
			_charMain.SetActive( true );
			_charMain.ReturnPopupScene();
		}
	}
	
	public void RecvCompletePurchaseInStore( CProduct product )
	{
		if( _costumeCommon.gameObject.active )
		{
			_costumeCommon.RecvCompletePurchaseInStore( product );
		}
		else if( _charMain.gameObject.active )
		{
			_charMain.RecvCompletePurchaseInStore( product );
		}
	}
	
	public void RecvInAppPurchaseFail()
	{
		if( _costumeCommon.gameObject.active )
		{
			_costumeCommon.RecvInAppPurchaseFail();
		}
		else if( _charMain.gameObject.active )
		{
			_charMain.RecvInAppPurchaseFail();
		}
	}
	
	public void RecvInAppPurchaseCanceled()
	{
		if( _costumeCommon.gameObject.active )
		{
			_costumeCommon.RecvInAppPurchaseCanceled();
		}
		else if( _charMain.gameObject.active )
		{
			_charMain.RecvInAppPurchaseCanceled();
		}
	}
	
	public void RecvInAppPurchaseFinishTransaction()
	{
		if( _costumeCommon.gameObject.active )
		{
			_costumeCommon.RecvInAppPurchaseFinishTransaction();
		}
		else if( _charMain.gameObject.active )
		{
			_charMain.RecvInAppPurchaseFinishTransaction();
		}
	}
	
	public void RecvInAppPurchaseGoogleInAppType()
	{
		if( _costumeCommon.gameObject.active )
		{
			_costumeCommon.RecvInAppPurchaseGoogleInAppType();
		}
		else if( _charMain.gameObject.active )
		{
			_charMain.RecvInAppPurchaseGoogleInAppType();
		}
	}
}
