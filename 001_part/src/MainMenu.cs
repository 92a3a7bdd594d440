/*
 * Drives the main menu scene. Awake builds the menu objects and sprites once, InitScene shows them
 * and sets each icon from saved settings, and OutScene removes them all. Touches pass from Update
 * to the Began, Moved, Ended and Canceled handlers: a press is highlighted on Began and acted on
 * only if the release still lands on the same item. Actions that need the server move _eState into
 * a send state, which shows the loading view and arms a timeout that Update checks. The remaining
 * public methods are not called from this class; they take in network replies, popup answers,
 * popup-scene returns and reconnect results.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public SpriteManager	_spriteManager			= null;
	/// <summary>
	/// Values double as indexes into _strMenuName, _posMenu, _objMenu and _sMenu. Max (11) means no
	/// item is pressed.
	/// </summary>
	private enum Menu
	{	
		NetworkPlay = 0,
		SinglePlay = 1,
		BattleMission = 2,
		Costume = 3,
		SingleMission = 4,
		CoinShop = 5,
		Info = 6,
		Sound = 7,
		Vib = 8,
		Notice = 9,
		CoinShopStatus = 10,
		Max = 11,
	}
	/// <summary>
	/// Holds one object name per Menu value below Max, because Awake reads an entry for every menu
	/// slot.
	/// </summary>
	private string [] _strMenuName =
	{	"Network Play",
		"Single Play",
		"BattleMission",
		"Costume",
		"Ranking",
		"CoinShop",
		"Info",
		"Sound",
		"Vib",
		"Notice",
		"CoinShopStatus"
	};
	
	/// <summary>
	/// _objMenu and _sMenu are sized by UIIndex.Max (14) and shared. Slots 0 to 10 hold menu items
	/// and slots 11 to 13 hold the extra UI pieces.
	/// </summary>
	private GameObject[]	_objMenu		= null;
	private Sprite[]		_sMenu			= null;
	private Vector3[]		_posMenu		= null;
	
	/// <summary>
	/// Starts at 11 so these entries follow the Menu slots in the same arrays without overlapping
	/// them.
	/// </summary>
	private enum UIIndex
	{
		BGStick = 11,
		BGStickTop = 12,
		BattleMissionCount = 13,
		
		Max = 14,
	}
	private GameObject _objBuildTime;

	/// <summary>
	/// In Menu, touches are accepted. The three Send states wait for a server reply while the
	/// timeout is armed.
	/// </summary>
	private enum State
	{
		Menu = 0,
		SendRequestInven,
		SendReqInAppInfo,
		SendRequestReward,
		ShowReward,
		ConfirmTimeOut,
		
		Max
	}
	
	private State _eState		= State.Menu;
	
	private Menu _currentMenu	= Menu.Max;
	/// <summary>
	/// Keeps the last item released on, so RecvRetryConnection can repeat its action after a
	/// reconnect.
	/// </summary>
	private Menu _reserveMenu	= Menu.Max;
	private byte _byBattleAns	= 0;	
	private byte _byServerResult = 0;
	
	
	public Loading				_loadingController	= null;
	public NetworkPlayerInfo	_myInfoUI			= null;
	public NetMoneyUI			_netMoney			= null;
	public BackButton			_uiBackButton		= null;
		
	/// <summary>
	/// Set to the time each request is sent. When _bCheckTimeout is set, Update switches to
	/// ConfirmTimeOut once more than CNetwork.fLimitTime seconds have passed.
	/// </summary>
	private float _fSendPacketTime = 0.0f;
	private bool _bCheckTimeout = false;
	/// <summary>
	/// Set when the channel-select popup closes without a channel. It makes the next SetState(Menu)
	/// skip InitOtherUserInfo once.
	/// </summary>
	private bool _bReturnPopupScene = false;
	

	void Start()
	{
	}
	
	/// <summary>
	/// Runs once. It caches the shared UI components, computes the menu positions, and creates
	/// every menu object and sprite that InitScene later shows and OutScene destroys.
	/// </summary>
	void Awake()
	{ 
		_loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;	
		_myInfoUI = GameObject.Find("UI/MyInfo").GetComponent("NetworkPlayerInfo") as NetworkPlayerInfo;
		_netMoney = GameObject.Find("UI/MyMoney").GetComponent("NetMoneyUI") as NetMoneyUI;

		// Index 10 stays at zero here. The CoinShopStatus object is placed further down, relative
		// to the CoinShop object.
		_posMenu = new Vector3[11];
		
		float x = 0.0f;
		
		x = (MyUIScreen.halfWidth)/2-20*MyUIScreen.scale;

		_posMenu[0] = new Vector3(x, 84*MyUIScreen.scale, 0f);
		_posMenu[1] = new Vector3(x-40*MyUIScreen.scale, -88*MyUIScreen.scale, 0f);
	
		_posMenu[7] = new Vector3(x-13*MyScreen.scale, -202*MyUIScreen.scale, 0f);
		_posMenu[8] = new Vector3(x-13*MyScreen.scale, -280*MyUIScreen.scale, 0f);
		
		_posMenu[9] = new Vector3(MyUIScreen.halfWidth-(UI_menu.info[113, 2]/2+6)*MyUIScreen.scale, -MyUIScreen.halfHeight+(UI_menu.info[113, 3]/2+6)*MyUIScreen.scale, 0f);
		

		// Lays out items 6 down to 2 from the right screen edge. Each step subtracts half the
		// item's width plus 2 scaled units, both before and after placing it, which leaves a gap
		// of 4 units. With halfWidth 240, scale 1 and width 40, item 6 sits at 218 and the next
		// item starts from 196.
		x = MyUIScreen.halfWidth;
		for( int i = 4; i > -1; i-- )
		{
			x -= (UI_menu.info[2+i, 2]/2+2)*MyUIScreen.scale;
			_posMenu[2+i] = new Vector3( x, MyUIScreen.halfHeight-UI_menu.info[2, 3]/2*MyUIScreen.scale, 0f );
			x -= (UI_menu.info[2+i, 2]/2+2)*MyUIScreen.scale;
		}
		
		_objMenu	= new GameObject[(int)UIIndex.Max];
		_sMenu		= new Sprite[(int)UIIndex.Max];
		
		_objMenu[(int)UIIndex.BGStick] = new GameObject("BG");
		_objMenu[(int)UIIndex.BGStick].layer = SceneManager.script.uiSprite.gameObject.layer;
		_objMenu[(int)UIIndex.BGStick].transform.parent = this.gameObject.transform;
		_objMenu[(int)UIIndex.BGStick].transform.localPosition = new Vector3( (MyUIScreen.halfWidth)/2-36*MyUIScreen.scale, -MyUIScreen.halfHeight+UI_menu.info[(int)UI_menu.Index.I_STICK, 3]/2*MyUIScreen.scale, 0f );
		_sMenu[(int)UIIndex.BGStick] = UISpriteController.AddSprite(_objMenu[(int)UIIndex.BGStick], _spriteManager, UI_menu.info, (int)UI_menu.Index.I_STICK, false);
		_sMenu[(int)UIIndex.BGStick].hidden = true;
		
		_objMenu[(int)UIIndex.BGStickTop] = new GameObject("BGStickTop");
		_objMenu[(int)UIIndex.BGStickTop].layer = SceneManager.script.uiSprite.gameObject.layer;
		_objMenu[(int)UIIndex.BGStickTop].transform.parent = this.gameObject.transform;
		_objMenu[(int)UIIndex.BGStickTop].transform.localPosition = new Vector3( (MyUIScreen.halfWidth)/2-36*MyUIScreen.scale, -MyUIScreen.halfHeight+(UI_menu.info[(int)UI_menu.Index.I_STICK, 3]-20)*MyUIScreen.scale, 0f );
		_sMenu[(int)UIIndex.BGStickTop] = UISpriteController.AddSprite(_objMenu[(int)UIIndex.BGStickTop], _spriteManager, UI_menu.info, (int)UI_menu.Index.I_STICK_IPAD, false);
		_sMenu[(int)UIIndex.BGStickTop].hidden = true;
		
		// Gives every Menu slot a named child object at its computed position. Sprites are
		// attached afterwards, because Notice and CoinShopStatus use different atlas rows.
		for( int i = 0; i < (int)Menu.Max; i++ )
		{
			_objMenu[i] = new GameObject(_strMenuName[i]);
			_objMenu[i].layer = SceneManager.script.uiSprite.gameObject.layer;
			_objMenu[i].transform.parent = this.gameObject.transform;
			_objMenu[i].transform.localPosition = _posMenu[i];
		}
		// Items 0 to 8 (NetworkPlay to Vib) show the atlas row equal to their index. The touch
		// handlers restore this same 0+index row when a press ends.
		for( int i = 0; i <= (int)Menu.Vib; i++ )
		{
			_sMenu[i] = UISpriteController.AddSprite(_objMenu[i], _spriteManager, UI_menu.info, 0+i, true);
		}
		
		_sMenu[(int)Menu.Notice] = UISpriteController.AddSprite(_objMenu[(int)Menu.Notice], _spriteManager, UI_menu.info, 113, true);
		
		_objMenu[(int)Menu.CoinShopStatus].transform.localPosition = new Vector3( _objMenu[(int)Menu.CoinShop].transform.localPosition.x, 
																				  _objMenu[(int)Menu.CoinShop].transform.localPosition.y-10*MyUIScreen.scale, 
																				  -1.0f ); 
		_sMenu[(int)Menu.CoinShopStatus] = UISpriteController.AddSprite(_objMenu[(int)Menu.CoinShopStatus], _spriteManager, UI_menu.info, 112, false );
		UISpriteController.HideSprite( _sMenu[(int)Menu.CoinShopStatus] );
		
		// Placed 36 scaled units right of and 8 below the BattleMission item, in front at z -1. It
		// starts on row 121 until UpdateMissionInfo picks a row from the remaining count.
		_objMenu[(int)UIIndex.BattleMissionCount] = new GameObject("BattleMissionCount");
		_objMenu[(int)UIIndex.BattleMissionCount].layer = base.gameObject.layer;
		_objMenu[(int)UIIndex.BattleMissionCount].transform.parent = this.gameObject.transform;
		_objMenu[(int)UIIndex.BattleMissionCount].transform.localPosition = new Vector3( _posMenu[(int)Menu.BattleMission].x+36f*MyUIScreen.scale, _posMenu[(int)Menu.BattleMission].y-8f*MyUIScreen.scale, -1f );
		_sMenu[(int)UIIndex.BattleMissionCount] = UISpriteController.AddSprite(_objMenu[(int)UIIndex.BattleMissionCount], _spriteManager, UI_menu.info, 121, false);
	}
	
	/// <summary>
	/// Runs on each entry to the scene. It first unhides all menu sprites, then hides or swaps
	/// individual icons from saved state, so those checks must come after the unhide loop.
	/// </summary>
	public void InitScene()
	{
		_sMenu[(int)UIIndex.BGStick].hidden = false;
		for( int i = 0; i < (int)Menu.Max; i++ )
		{
			_sMenu[i].hidden = false;
		}
		

		_objBuildTime = new GameObject("build time");
		SceneManager.script.textManager.SetTextConfig( Color.black, TextAlignment.Right, TextAnchor.MiddleRight, TextManager.FontSize.Small );
		
		_myInfoUI.SetActive(true);
		_myInfoUI.UpdateInformation(Document.myNickName, SaveData.myInfo.netGame.nPoint, (int)SaveData.myInfo.netGame.byGrade, SaveData.myInfo.shCountry);
		_netMoney.SetActive( true, new Vector3( -MyUIScreen.halfWidth + 6.0f*MyUIScreen.scale, MyUIScreen.halfHeight - 6.0f*MyUIScreen.scale, 0f ) );

		SceneManager.script.uiCommon.SetUI( SceneType.MainMenu );
		SceneManager.script.uiCommon.UpdateMyMoney( SaveData.myInfo.nNetworkMoney );
		
		// Returning from the info, costume or single mission scenes keeps the current background.
		// Coming from any other scene sets the menu background.
		if( SceneManager.prevSC == SceneType.InfoMenu ||
			SceneManager.prevSC == SceneType.Costume ||
			SceneManager.prevSC == SceneType.SingleMission )
		{
		}
		else
		{
			SceneManager.script.bgAniController.SetBG( eBGType.Menu, eBGSubType.MainMenu );
		}
		
		SceneManager.script.audio.PlayBGM( SoundBGMIndex.Menu );
		SceneManager.script.character.SetAction( SaveData.myInfo.character, CharacterAction.Walking, true );
		
		
		// The Sound icon uses row 7 when the setting is 1 and row 16 otherwise. InputHandler uses
		// the same pair when toggling.
		if( Document.nSoundOnOff == 1 )
		{
			UISpriteController.ChangeSprite( _sMenu[(int)Menu.Sound], _spriteManager, UI_menu.info, 7 );
		}
		else
		{
			UISpriteController.ChangeSprite( _sMenu[(int)Menu.Sound], _spriteManager, UI_menu.info, 16 );
		}
		
		
		// On devices where vibration is not enabled, the Vib item is hidden entirely. Otherwise
		// rows 8 and 17 show on and off.
		if( Document.bEnableVibrate )
		{
			if( Document.nVibrateOnOff == 1 )
			{
				UISpriteController.ChangeSprite( _sMenu[(int)Menu.Vib], _spriteManager, UI_menu.info, 8 );
			}
			else
			{
				UISpriteController.ChangeSprite( _sMenu[(int)Menu.Vib], _spriteManager, UI_menu.info, 17 );
			}
		}
		else
		{
			UISpriteController.HideSprite( _sMenu[(int)Menu.Vib] );
		}

		
		// A new notice shows row 114. With no notices the icon is hidden; otherwise it shows row
		// 113.
		if( Document.notice.bNew )
		{
			UISpriteController.ChangeSprite( _sMenu[(int)Menu.Notice], _spriteManager, UI_menu.info, 114 );
		}
		else if( Document.notice.count <= 0 )
		{
			UISpriteController.HideSprite( _sMenu[(int)Menu.Notice] );
		}
		else
		{
			UISpriteController.ChangeSprite( _sMenu[(int)Menu.Notice], _spriteManager, UI_menu.info, 113 );	
		}
		
				
		// Sale shows row 111 and Bonus shows row 112. Any other status hides the badge.
		switch( Document.eCurrentCoinShopStatus )
		{
		case eCoinShopStatus.Sale :
			UISpriteController.ShowSprite( _sMenu[(int)Menu.CoinShopStatus] );
			UISpriteController.ChangeSprite( _sMenu[(int)Menu.CoinShopStatus], _spriteManager, UI_menu.info, 111 );
			break;
		case eCoinShopStatus.Bonus :
			UISpriteController.ShowSprite( _sMenu[(int)Menu.CoinShopStatus] );
			UISpriteController.ChangeSprite( _sMenu[(int)Menu.CoinShopStatus], _spriteManager, UI_menu.info, 112 );
			break;
		default :
			UISpriteController.HideSprite( _sMenu[(int)Menu.CoinShopStatus] );
			break;
		}
		

		UpdateMissionInfo();
		
		UISpriteController.HideSprite( _sMenu[(int)UIIndex.BGStickTop] );
		
		// Clears the item kept from an earlier visit, so RecvRetryConnection does nothing until a
		// new item is released.
		_reserveMenu = Menu.Max;
		
		SetState( State.Menu );
		
		// Pending daily rewards open their popup on top of the freshly shown menu.
		if( Document.recvDailyReward > 0 )
		{
			PopupSceneManager.OnPopupScene( PopupSceneType.DailyReward );
		}
	}
	
	/// <summary>
	/// Every one of the 14 slots was given both an object and a sprite in Awake. So this loop over
	/// _objMenu.Length removes the menu items and the extra pieces alike.
	/// </summary>
	public void OutScene()
	{
		for( int i = 0; i < _objMenu.Length; i++ )
		{
			_spriteManager.RemoveSprite( _sMenu[i] );
			Destroy( _objMenu[i] );
		}
	
		SceneManager.script.textManager.RemoveText(_objBuildTime);

		_myInfoUI.SetActive(false);
		_netMoney.SetActive(false);
		
		_uiBackButton.Destroy();
	}
	
	/// <summary>
	/// The timeout check runs before the popup and loading guards, so a stalled request still times
	/// out while the loading view is up.
	/// </summary>
	void Update()
	{	
		if( _bCheckTimeout && _eState != State.ConfirmTimeOut )
		{
			if( Time.time - _fSendPacketTime > CNetwork.fLimitTime )
			{
				SetState( State.ConfirmTimeOut );
				return;
			}
		}
		
		// While a popup scene, the loading animation or a popup is active, this return also skips
		// the back-key check below.
		if( PopupSceneManager.bPopupSceneOn 
			|| _loadingController.bAni
			|| CPopupController.popupOn ) return;
	
	
		// Only the first touch is read. A new press is taken only in State.Menu, while move,
		// cancel and end are passed on in any state so the handlers can clear a highlight.
		if( Input.touchCount > 0 )
		{
			if( Input.GetTouch(0).phase == TouchPhase.Began && _eState == State.Menu )
			{
				InputHandler( (Vector3)Input.GetTouch(0).position );
			}
			else if( Input.GetTouch(0).phase == TouchPhase.Moved )
			{
				InputMovedHandler( (Vector3)Input.GetTouch(0).position );
			}
			else if( Input.GetTouch(0).phase == TouchPhase.Canceled )
			{
				InputCanceldHandler( (Vector3)Input.GetTouch(0).position );
			}
			else if( Input.GetTouch(0).phase == TouchPhase.Ended )
			{
				InputEndedHandler( (Vector3)Input.GetTouch(0).position );
			}

		}
		
		// BACK KEY
		if( Input.GetKeyUp(KeyCode.Escape) )
		{
			SceneManager.script.audio.PlayUI( SoundUIIndex.Back );
			PopupSceneManager.OffPopupScene();
		}
	}
	
	/// <summary>
	/// Picks the first menu item, in Menu order, whose BoxCollider the touch ray hits within 300
	/// units. Objects without a collider are skipped, and a miss leaves _currentMenu at Max.
	/// </summary>
	public void InputHandler( Vector3 input )
	{		
		if( SceneManager.script._friendBattle.bProcessingBattle || _eState != State.Menu ) return;
		
		int		i, touch = (int)Menu.Max;
		Ray		r = SceneManager.script.uiSprite._camera.ScreenPointToRay(input);
		RaycastHit hit;
		
		for( i = 0; i < (int)Menu.Max; i++ )
		{
			if( (_objMenu[i].GetComponent("BoxCollider") as BoxCollider) != null &&
				(_objMenu[i].GetComponent("BoxCollider") as BoxCollider).Raycast( r, out hit, 300.0f ) )
			{
				touch = i;
				break;
			}
		}
		
		_currentMenu = (Menu)touch;
		
		if( touch >= (int)Menu.Max )
		{
		}
		else
		{
			_currentMenu = (Menu)touch;
			if( _currentMenu == Menu.Sound )
			{
				// Toggles 1 to 0 and 0 to 1, moves the icon's UV to the matching row, and saves at
				// once. _currentMenu is reset so the release triggers nothing.
				Document.nSoundOnOff = (Document.nSoundOnOff+1)%2;
				int index;
				if( Document.nSoundOnOff == 1 )
				{
					index = 7;
				}
				else
				{
					index = 16;
				}
				_sMenu[touch].lowerLeftUV = _spriteManager.PixelCoordToUVCoord( UI_menu.info[index, 0], UI_menu.info[index, 1] );
				
				FileManager.Save( FileManagerType.SAVE );
				_currentMenu = Menu.Max;
			}
			else if( _currentMenu == Menu.Vib )
			{
				// Works the same way as the sound toggle, using rows 8 and 17.
				Document.nVibrateOnOff = (Document.nVibrateOnOff+1)%2;
				int index;
				if( Document.nVibrateOnOff == 1 )
				{
					index = 8;
				}
				else
				{
					index = 17;
				}
				
				_sMenu[touch].lowerLeftUV = _spriteManager.PixelCoordToUVCoord( UI_menu.info[index, 0], UI_menu.info[index, 1] );
				
				FileManager.Save( FileManagerType.SAVE );
				_currentMenu = Menu.Max;
				
			}
			else if( _currentMenu == Menu.Notice )
			{
				// Notice opens its popup on press rather than on release.
				_currentMenu = Menu.Max;
				
				PopupSceneManager.OnPopupScene( PopupSceneType.Notice );
			}
			else
			{
				// Other items only show their pressed image, row 9 plus the index; Costume (3),
				// for example, uses row 12. They keep _currentMenu set so InputEndedHandler can
				// act on release.
				SceneManager.script.audio.PlayUI( SoundUIIndex.Select );

				_sMenu[touch].lowerLeftUV = _spriteManager.PixelCoordToUVCoord( UI_menu.info[9+touch, 0], UI_menu.info[9+touch, 1] );
			}
		}
	}
	
	/// <summary>
	/// Cancels the press if the state has left Menu or the finger slides off the pressed item's
	/// collider, and restores the normal row. Staying on the item changes nothing.
	/// </summary>
	public void InputMovedHandler( Vector3 input )
	{
		if( _eState != State.Menu )
		{
			if( _currentMenu < Menu.Max )
			{
				_sMenu[(int)_currentMenu].lowerLeftUV = _spriteManager.PixelCoordToUVCoord( UI_menu.info[0+(int)_currentMenu, 0], UI_menu.info[0+(int)_currentMenu, 1] );
				_currentMenu = Menu.Max;
			}
			return;
		}
		
		if( _currentMenu < Menu.Max )
		{
			
			Ray r = SceneManager.script.uiSprite._camera.ScreenPointToRay(input);
			RaycastHit hit;
			
			// MENU 안에 포함되는지 확인
			if( (_objMenu[(int)_currentMenu].GetComponent("BoxCollider") as BoxCollider) != null && 
				!(_objMenu[(int)_currentMenu].GetComponent("BoxCollider") as BoxCollider).Raycast( r, out hit, 300.0F ) )
			{
				_sMenu[(int)_currentMenu].lowerLeftUV = _spriteManager.PixelCoordToUVCoord( UI_menu.info[0+(int)_currentMenu, 0], UI_menu.info[0+(int)_currentMenu, 1] );
				_currentMenu = Menu.Max;
			}
		}
	}

	/// <summary>
	/// Always restores the normal image of a pressed item. The action runs only if the state is
	/// still Menu and the release point still hits that item's collider.
	/// </summary>
	public void InputEndedHandler( Vector3 input )
	{
		if( _eState != State.Menu )
		{
			if( _currentMenu < Menu.Max )
			{
				_sMenu[(int)_currentMenu].lowerLeftUV = _spriteManager.PixelCoordToUVCoord( UI_menu.info[0+(int)_currentMenu, 0], UI_menu.info[0+(int)_currentMenu, 1] );
				_currentMenu = Menu.Max;
			}
			return;
		}
		
		if( _currentMenu < Menu.Max )
		{
			
			Ray r = SceneManager.script.uiSprite._camera.ScreenPointToRay(input);
			RaycastHit hit;
			
			if( !(_objMenu[(int)_currentMenu].GetComponent("BoxCollider") as BoxCollider).Raycast( r, out hit, 300.0F ) )
			{
				_sMenu[(int)_currentMenu].lowerLeftUV = _spriteManager.PixelCoordToUVCoord( UI_menu.info[0+(int)_currentMenu, 0], UI_menu.info[0+(int)_currentMenu, 1] );
				_currentMenu = Menu.Max;
			}
			else
			{
				_sMenu[(int)_currentMenu].lowerLeftUV = _spriteManager.PixelCoordToUVCoord( UI_menu.info[0+(int)_currentMenu, 0], UI_menu.info[0+(int)_currentMenu, 1] );
				
				{
					// Recorded before acting, so a reconnect started below can be followed by
					// RecvRetryConnection repeating this item.
					_reserveMenu = _currentMenu;
					
					switch( _currentMenu )
					{
					// NetworkPlay, SinglePlay, Costume and CoinShop need a live connection unless
					// offline play is on. Without one they start a reconnect, and the break leaves
					// the switch without acting.
					case Menu.NetworkPlay:		
						if( !Document.bOfflinePlay )
						{
							if( !CNetworkController.IsNetworkEnable || !CNetworkController.IsConnected )
							{
								MyDebugMsg.Log( "[test] InputEndedHandler" );
								if( Document.bOfflinePlay )		MyDebugMsg.Log( "Document.bOfflinePlay == true" );
								else							MyDebugMsg.Log( "Document.bOfflinePlay == false" );
								if( CNetworkController.IsNetworkEnable )	MyDebugMsg.Log( "CNetworkController.IsNetworkEnable == true" );
								else										MyDebugMsg.Log( "CNetworkController.IsNetworkEnable == false" );
								if( CNetworkController.IsConnected )		MyDebugMsg.Log( "CNetworkController.IsConnected == true" );
								else                                        MyDebugMsg.Log( "CNetworkController.IsConnected == false" );

								SceneManager.script._retryConnection.StartReConnect( CPopupInfo.Index.NetworkErrorNotinsingle );
								break;
							}
						}

						PopupSceneManager.OnPopupScene( PopupSceneType.ChannelSelect );
						break;
					case Menu.SinglePlay:
						if( !Document.bOfflinePlay )
						{
							if( !CNetworkController.IsNetworkEnable || !CNetworkController.IsConnected )
							{
								SceneManager.script._retryConnection.StartReConnect( CPopupInfo.Index.NetworkErrorNotinsingle );
								break;
							}
						}
						
						SceneManager.SetScene( SceneType.GameSingleWaitRoom );
						break;
					case Menu.BattleMission:
						PopupSceneManager.OnPopupScene( PopupSceneType.BattleMission );
						break;
					case Menu.Costume:
						if( !Document.bOfflinePlay )
						{
							if( !CNetworkController.IsNetworkEnable || !CNetworkController.IsConnected )
							{
								SceneManager.script._retryConnection.StartReConnect( CPopupInfo.Index.NetworkErrorNotinsingle );
								
								break;
							}
						}
						
						// Waits for the inventory reply. NetworkEventHandler opens the costume
						// scene when COMM_MY_INFO_INVEN_COSTUME arrives.
						SetState( State.SendRequestInven );
						break;
					case Menu.SingleMission:
						SceneManager.SetScene( SceneType.SingleMission );
						break;
					case Menu.CoinShop:
						if( !Document.bOfflinePlay )
						{
							if( !CNetworkController.IsNetworkEnable || !CNetworkController.IsConnected )
							{
								SceneManager.script._retryConnection.StartReConnect( CPopupInfo.Index.NetworkErrorNotinsingle );
								break;
							}
						}
						
						// The coin shop opens only after NetworkEventHandler has parsed the
						// COMM_INAPP_INFO reply.
						SetState( State.SendReqInAppInfo );
						break;
					case Menu.Info:
						SceneManager.SetScene( SceneType.InfoMenu );
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Drops any highlighted press in every state, restoring its normal atlas row.
	/// </summary>
	public void InputCanceldHandler( Vector3 input )
	{
		if( _currentMenu < Menu.Max )
		{
			_sMenu[(int)_currentMenu].lowerLeftUV = _spriteManager.PixelCoordToUVCoord( UI_menu.info[0+(int)_currentMenu, 0], UI_menu.info[0+(int)_currentMenu, 1] );
			_currentMenu = Menu.Max;
		}
	}

	/// <summary>
	/// Stores the new state first, then runs its entry actions.
	/// </summary>
	private void SetState( State st )
	{
		_eState = st;
		
		switch( st )
		{
		case State.Menu :
			_bCheckTimeout = false;

			_currentMenu = Menu.Max;
			
			// Consumes the one-shot flag from ReturnPopupScene. In every other case the other-user
			// room info is reset.
			if( _bReturnPopupScene )
			{
				_bReturnPopupScene = false;
			}
			else
			{
				CNetwork.roomInfo.InitOtherUserInfo();
			}
			
			break;
			
		case State.SendRequestInven :
			// Each send state stamps the time and arms the timeout before sending, so Update
			// measures from the moment of sending.
			_fSendPacketTime = Time.time;
			_bCheckTimeout = true;
			
			_loadingController.SetActive( true ); 
	
			CNetworkController.BeginSend( PacketMessageType.COMM_MY_INFO_INVEN_COSTUME );
			break;
		case State.SendReqInAppInfo :
			_fSendPacketTime = Time.time;
			_bCheckTimeout = true;
			
			_loadingController.SetActive( true ); 
			
			CNetworkController.BeginSend( PacketMessageType.COMM_INAPP_INFO );
			break;
		case State.SendRequestReward :
			_fSendPacketTime = Time.time;
			_bCheckTimeout = true;
			
			_loadingController.SetActive( true ); 
			
			CNetworkController.BeginSend( PacketMessageType.COMM_MY_REWARD );
			break;
		case State.ShowReward :
			_bCheckTimeout = false;
			
			_loadingController.SetActive( false );
			
			// Shows the reward popup while any rewards are queued. With none, it returns to Menu
			// through a nested SetState call.
			if( Document.myReward.list.Count > 0 )
			{
				PopupSceneManager.OnPopupScene( PopupSceneType.Reward );
			}
			else
			{
				SetState( State.Menu );
			}
			break;
		case State.ConfirmTimeOut :
			// Disarms the timeout so Update does not enter this state again, then hides loading
			// and shows the timeout popup.
			_bCheckTimeout = false;
			_loadingController.SetActive(false);
			CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
			break;
		}
	}
	
	/// <summary>
	/// Reacts to CNetwork.state, and on Receive dispatches on the packet's message type. Connected,
	/// FailConnect and Ready need no action here.
	/// </summary>
	public void NetworkEventHandler()
	{

		switch( CNetwork.state )
		{
		case NetState.Connected :
			
			break;
		case NetState.FailConnect :
			
			break;
		case NetState.Ready :
			
			break;
		// Send and receive errors disarm the timeout and show the same popup as ConfirmTimeOut,
		// but they leave _eState unchanged.
		case NetState.SendError :
		case NetState.ReceiveError :
			_bCheckTimeout = false;
			_loadingController.SetActive(false);
			CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
			break;
		case NetState.Receive :

		{
			switch( CNetwork.recvPacket.msgType )
			{
			case (byte)PacketMessageType.COMM_MY_INFO_INVEN_COSTUME:
			{
				_bCheckTimeout = false;
				
				Document.myInvenCostume.DecodeInvenCostume( CNetwork.recvPacket.msg );
				
				SceneManager.SetScene( SceneType.Costume );
			}
				break;
			case (byte)PacketMessageType.COMM_REWARD:
			{
				// A leading 0 byte marks a reward to decode and queue. In both cases ShowReward
				// then decides from the queued list.
				if( CNetwork.recvPacket.msg[0] == 0 )
				{
					CReward reward = new CReward();
					reward.DecodeData( CNetwork.recvPacket.msg );
					
					Document.myReward.Enqueue( reward );
				}
				SetState( State.ShowReward );
			}
				break;
			case (byte)PacketMessageType.COMM_INAPP_INFO:
			{
				if( _loadingController.bAni ) 
				{
					_loadingController.SetActive( false );
				}
				
				_bCheckTimeout = false;
				
				
				if( CNetwork.recvPacket.msg[0] == 0 )	//정상처리
				{
					// After the status byte come a product count and then each product in turn: a
					// 1-byte ID length and the ID, one skipped byte, three 32-bit values (original
					// coin, final coin, rate), five skipped bytes, a 1-byte name length and the
					// name.
					byte[] msg = CNetwork.recvPacket.msg;
					
					int count = 0;
					
					int i = 1;

					int val = 0;
					
					bool bValid = HasBytes( msg, i, 1 );
				
					if( bValid )
					{
						count = msg[i++];
						// The count may not exceed the existing product array, because product j
						// is written into slot j.
						bValid = count <= ((System.Collections.ICollection)Document.infoCoinShopProduct).Count;
					}
					for( int j = 0; bValid && j < count; j++ )
					{
						CCoinShopProduct product = new CCoinShopProduct();
						
						if( !HasBytes( msg, i, 1 ) )
						{
							bValid = false;
							break;
						}
						val = msg[i++];
						// val+19 covers the ID, the 1+12+1+4 bytes after it and the name length
						// byte. For a 3-byte ID, 22 bytes must remain before any of them is read.
						if( !HasBytes( msg, i, val + 19 ) )
						{
							bValid = false;
							break;
						}
						product.strPID = CNetUtil.BytesToString( CNetwork.recvPacket.msg, i, val );
						i += val;
						
						i++;
						product.nOriginalCoin = CNetUtil.BytesToInt32( CNetwork.recvPacket.msg, i );
						i += 4;
						product.nFinalCoin = CNetUtil.BytesToInt32( CNetwork.recvPacket.msg, i );
						i += 4;
						// Negative rates are clamped to 0. A rate of 0 forces the final coin to
						// the original. A positive rate marks both the product and the shop-wide
						// status as Bonus, and this loop never sets the shop status back to None.
						product.nRate = Mathf.Max( 0, CNetUtil.BytesToInt32( CNetwork.recvPacket.msg, i ) );
						i += 4;
						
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
						
						i++;
						i += 4;
	
						val = msg[i++];
						if( !HasBytes( msg, i, val ) )
						{
							bValid = false;
							break;
						}
						product.strName = CNetUtil.BytesToString( CNetwork.recvPacket.msg, i, val );
						i += val;
						
						Document.infoCoinShopProduct[j] = product;
					}

					// A count that is too large or a truncated product shows UnknownError instead
					// of the shop. Confirming that popup returns to Menu through PopupResult.
					if( bValid )
					{
						PopupSceneManager.OnPopupScene( PopupSceneType.CoinShop );
					}
					else
					{
						CPopupController.PushPopup( CPopupInfo.Index.UnknownError );
					}
				}
				else
				{
					CPopupController.PushPopup( CPopupInfo.Index.UnknownError );
				}
			}
				break;
			case (byte)PacketMessageType.COMM_UPDATE_MISSION_COUNT:
			{
				// The server pushed a new mission count, so the badge row is refreshed.
				UpdateMissionInfo();
			}
				break;
			case (byte)PacketMessageType.COMM_SERVER_RESULT:
				{
					// The layout is an error code byte, a text length byte, then the text. An
					// empty message gives code 0, and the length is capped to the bytes present:
					// msg[1]=10 in a 5-byte message reads 3 bytes from offset 2.
					byte[] msg = CNetwork.recvPacket.msg;
					int code = msg.Length > 0 ? msg[0] : 0;
					int len = msg.Length > 1 ? Mathf.Min( msg[1], msg.Length - 2 ) : 0;
					string content = len > 0 ? CNetUtil.BytesToString(msg, 2, len) : string.Empty;
					_bCheckTimeout = false;
					_loadingController.SetActive(false);
					// Confirming this popup makes PopupResult disconnect and return to the title
					// scene.
					CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket, "Error code["+code+"]\n"+content);
				}
				break;
			case (byte)PacketMessageType.COMM_LOGIN_DOUBLE_IP:	// 동일한 허브아이디로 로그인을 시도 하였습니다.
				{
					// Closes loading and disarms the timeout before showing the popup, so Update
					// does not stack a timeout popup on top of it.
					if( _loadingController.bAni ) 
					{
						_loadingController.SetActive( false );
					}
					
					_bCheckTimeout = false;
					
					CPopupController.PushPopup( CPopupInfo.Index.SameHubIdLogIn );
				}
				break;
			}
		}
			break;
		}
		
	}
	
	/// <summary>
	/// Skips the status byte and forwards the 32-bit transaction ID at offset 1 to the
	/// InAppPurchaseReceiver object by SendMessage.
	/// </summary>
	public void recvTID()
	{
		MyDebugMsg.Log("call sendmessage -> RecvInAppTransactionID");
		byte[] recv = CNetwork.recvPacket.msg;
		int index = 0;
		
		index++;	//status msg
		
		uint tid = CNetUtil.BytesToUInt32( recv, index );
		index += 4;

		MyDebugMsg.Log("tID : " + tid);
		
		GameObject.Find("InAppPurchaseReceiver").SendMessage("RecvInAppTransactionID", tid);		
	}
	/// <summary>
	/// Collapses the status byte to 0 for zero and 1 for any other value before forwarding it as
	/// the purchase result.
	/// </summary>
	public void recvBuyRes()
	{
		MyDebugMsg.Log("call sendmessage -> RecvInAppResult");
		byte[] recv = CNetwork.recvPacket.msg;
		int index = 0;
		
		int result = recv[0];
		
		if( recv[0] == 0 )
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		index++;
		
		MyDebugMsg.Log("result : " + result);
		
		GameObject.Find("InAppPurchaseReceiver").SendMessage("RecvInAppResult", result);
	}

	/// <summary>
	/// Handles popup answers. NetworkErrorNotinsingle needs no action here.
	/// </summary>
	public void PopupResult( CPopup popup )
	{
		switch( popup.index )
		{
		case CPopupInfo.Index.NetworkErrorNotinsingle :
			break;
		case CPopupInfo.Index.CommErrorPacket :
			// On Ok, clears the hub login and offline flags and disconnects before going to the
			// title scene.
			if( popup.result == CPopupInfo.Result.Ok )
			{
				Document.bHubLogin = false;
				Document.bOfflinePlay = false;
				CNetworkController.Disconnect();
				
				
				SceneManager.SetScene( SceneType.Title );
			}
				
			break;
		case CPopupInfo.Index.UnknownError :
			// Confirming UnknownError, shown after a bad coin shop reply, puts the menu back into
			// the touch-accepting state.
			if( popup.result == CPopupInfo.Result.Ok )
				SetState( State.Menu );
			break;
		}
	}
	
	/// <summary>
	/// Refreshes the menu according to the popup scene that was current, then re-enters Menu or
	/// starts the follow-up step.
	/// </summary>
	public void ReturnPopupScene()
	{
		if( PopupSceneManager.currentPSC == PopupSceneType.ChannelSelect )
		{
			// With a channel chosen, the game moves on to the network wait room. Otherwise the
			// menu resumes and keeps the other-user room info.
			if( Document.bSelectChannel )
			{
				SceneManager.SetScene( SceneType.GameNetWaitRoom );
			}
			else
			{
				_bReturnPopupScene = true;
				SetState( State.Menu );
			}
		}
		else if( PopupSceneManager.currentPSC == PopupSceneType.CoinShop )
		{
			// Refreshes the badge and money after a possible purchase, then requests rewards.
			// Loading stays up until the COMM_REWARD reply reaches ShowReward.
			switch( Document.eCurrentCoinShopStatus )
			{
			case eCoinShopStatus.Sale :
				UISpriteController.ShowSprite( _sMenu[(int)Menu.CoinShopStatus] );
				UISpriteController.ChangeSprite( _sMenu[(int)Menu.CoinShopStatus], _spriteManager, UI_menu.info, 111 );
				break;
			case eCoinShopStatus.Bonus :
				UISpriteController.ShowSprite( _sMenu[(int)Menu.CoinShopStatus] );
				UISpriteController.ChangeSprite( _sMenu[(int)Menu.CoinShopStatus], _spriteManager, UI_menu.info, 112 );
				break;
			default :
				UISpriteController.HideSprite( _sMenu[(int)Menu.CoinShopStatus] );
				break;
			}
			
			_netMoney.UpdateMyMoney( SaveData.myInfo.nNetworkMoney );
			
			
			SetState( State.SendRequestReward );
		}
		else if( PopupSceneManager.currentPSC == PopupSceneType.BattleMission )
		{
			// Refreshes the mission badge, because the remaining count may have changed inside the
			// popup.
			UpdateMissionInfo();
			SetState( State.Menu );
		}
		else
		{
			_netMoney.UpdateMyMoney( SaveData.myInfo.nNetworkMoney );
			SetState( State.Menu );
		}
	}
	
	public void RecvPressedBackMessage()
	{
		// Ignored while the loading animation runs, so leaving for the title screen cannot
		// interrupt a pending request.
		if( !_loadingController.bAni )
		{
			SceneManager.SetScene( SceneType.Title );
		}
	}
	
	/// <summary>
	/// Repeats the action of the item kept in _reserveMenu. Only the four network-dependent items
	/// have an action here.
	/// </summary>
	public void RecvRetryConnection()
	{
		switch( _reserveMenu )
		{
		case Menu.NetworkPlay :
			PopupSceneManager.OnPopupScene( PopupSceneType.ChannelSelect );
			break;
		case Menu.SinglePlay :
			SceneManager.SetScene( SceneType.GameSingleWaitRoom );
			break;
		case Menu.Costume :
			SetState( State.SendRequestInven );
			break;
		case Menu.CoinShop :
			SetState( State.SendReqInAppInfo );
			break;
		}                                                  
	}
	
	/// <summary>
	/// True when the range from index of the given length lies inside msg. For a 10-byte message,
	/// index 8 with length 2 passes, and length 3 fails.
	/// </summary>
	private static bool HasBytes( byte[] msg, int index, int length )
	{
		return msg != null && index >= 0 && length >= 0 && index + length <= msg.Length;
	}
	
	/// <summary>
	/// A count of 1 selects row 119 and a count of 3 selects row 121. A count of 0 hides the badge.
	/// </summary>
	private void UpdateMissionInfo()
	{
		if( Document.battleMission.remainMissionCount == 0 )
		{
			UISpriteController.HideSprite( _sMenu[(int)UIIndex.BattleMissionCount] );
		}
		else
		{
			UISpriteController.ChangeSprite( _sMenu[(int)UIIndex.BattleMissionCount], _spriteManager, UI_menu.info, 119+Document.battleMission.remainMissionCount - 1 );
		}
	}
}
