/*
 * Runs the network wait-room screen. It builds the screen's sprite buttons, passes single-touch
 * input to the press, move, end and cancel handlers, and turns button taps into state changes that
 * send packets, open popup scenes or switch scenes. SetState runs each state's one-off action;
 * Update only checks for a request timeout, gates input and clears the change flag. Server replies
 * come in through NetworkEventHandler, which decodes packets and moves the state on, while closed
 * popups come back through PopupResult and ReturnPopupScene. A tap that needs a reconnect is kept
 * in _reservePressUI or _bPressSlotItem so RecvRetryConnection can replay it.
 */
using UnityEngine;

public class GameNetWaitRoom : MonoBehaviour {
	enum State{
		Wait, RoomJoinSend, RoomJoinWait, FailRoomJoin, GoReadyRoom, GoPrevScene, SendSlotItemInven, GoGameItemShop, GoPopupAd,
		GoChannelSelect, GoHubLogin, WaitHubFriendList,
		ConfirmTimeOut,
	Max}
	/// <summary>
	/// The order matters: InputPressResult compares raw indices 4 and 5, which are FriendListSort
	/// and FriendListSortGrade, and Max is both the array length and the "no button" marker.
	/// </summary>
	enum UIIndex{ListBG, QuickMatch, Channel, AddFriend, FriendListSort, FriendListSortGrade,
	Max}
	/// <summary>
	/// Changed only through SetState, which also sets _isStateChange and disarms the timeout check.
	/// </summary>
	State _state;
	
	public Camera _camera;
	public SpriteManager _smUI;
	/// <summary>
	/// Parallel arrays indexed by UIIndex and filled by CreateUI for all six entries; InitScene,
	/// OutScene and the input handlers read them by the same index.
	/// </summary>
	GameObject[] _objUI = null;
	Sprite[] _sUI = null;
	/// <summary>
	/// True from a touch that began on a button until that touch moves off, ends or is cancelled;
	/// the sort buttons never set it.
	/// </summary>
	bool _bPress;
	/// <summary>
	/// _currentUI is the held button, or Max when none is held; _reservePressUI keeps the released
	/// button so RecvRetryConnection can repeat its action after a reconnect.
	/// </summary>
	UIIndex _currentUI, _reservePressUI;
	/// <summary>
	/// Set when the slot item button is pressed without a connection; RecvRetryConnection checks it
	/// before _reservePressUI.
	/// </summary>
	bool _bPressSlotItem;
	bool _isStateChange;
	string _inputFriendName;
	/// <summary>
	/// Result byte from a failed room join (message 65) or from DecodeFriendInfo (message 54);
	/// SetState(FailRoomJoin) picks its popup from it.
	/// </summary>
	byte _byServerResult;
	
	private TextManager _textManager{get{return SceneManager.script.textManager;}}

	public FriendListView _friendListView;

	public NetworkPlayerInfo _myInfoUI;
	public NetworkSlotItemButton _slotItemButtonUI;
	public BackButton _uiBackButton;
	
	public Loading _loadingController;

	public NetMoneyUI _netMoney;

	/// <summary>
	/// The send time and the armed flag are set together by SetState for RoomJoinSend and
	/// SendSlotItemInven; Update compares the elapsed time against CNetwork.fLimitTime.
	/// </summary>
	private float _fSendPacketTime;
	private bool _bCheckTimeout;

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Builds the sprites here so that _sUI and _objUI exist before InitScene or OutScene index
	/// them.
	/// </summary>
	void Awake () {
		CreateUI();
		_friendListView.CreateUI();
	}

	void Update () {
		// The switch has no case actions, so a state change only clears the flag here; the real
		// work happens inside SetState.
		if (_isStateChange)
		{
			switch (_state)
			{
			case State.Wait:
				break;
			case State.RoomJoinSend:
				break;
			case State.RoomJoinWait:
				break;
			case State.FailRoomJoin:
				break;
			case State.GoReadyRoom:
				break;
			case State.GoPrevScene:
				break;
			case State.SendSlotItemInven:
				break;
			}
			_isStateChange = false;
		}

		// The timeout check comes before the loading and popup gates, so a pending request can
		// still time out while the loading animation plays. For example, with a 10 second limit
		// and a join sent at time 5.0, the check fires at time 15.1; SetState then disarms the
		// flag, so it fires only once.
		if ((Time.time - _fSendPacketTime) > CNetwork.fLimitTime && _bCheckTimeout && _state != State.ConfirmTimeOut)
		{
			SetState(State.ConfirmTimeOut);
			return;
		}

		// Blocks touch input while the loading animation runs, while a friend battle is being
		// processed, or while the scene is changing.
		if (_loadingController.bAni || SceneManager.script._friendBattle.bProcessingBattle || SceneManager._isChange)
			return;

		// Only the first touch is read, and only when no popup, no popup scene and no friend list
		// view mode other than Normal is active.
		if (!CPopupController.popupOn && !PopupSceneManager.bPopupSceneOn &&
			_friendListView.state == FriendListView.State.Normal && Input.touchCount > 0 )
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
				InputPressResult( (Vector3)Input.GetTouch(0).position );
			else if( Input.GetTouch(0).phase == TouchPhase.Moved )
				InputMovedResult( (Vector3)Input.GetTouch(0).position );
			else if( Input.GetTouch(0).phase == TouchPhase.Ended )
				InputEndedResult( (Vector3)Input.GetTouch(0).position );
			else if( Input.GetTouch(0).phase == TouchPhase.Canceled )
				InputCanceledResult( (Vector3)Input.GetTouch(0).position );
		}
	}
	
	/// <summary>
	/// Gets the scene ready after each entry. It looks up the camera and UI components by object
	/// path, resets room info, marks netGame.byState as 1, shows the sprites, refreshes and sorts
	/// the friend list, asks the server for a friend list update, and enters Wait. A tutorial popup
	/// opens when tutorial step 1 or 2 is not yet done.
	/// </summary>
	public void InitScene()
	{
		_camera = GameObject.Find("SpriteManager").camera;

		_loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;
		_myInfoUI = GameObject.Find("UI/MyInfo").GetComponent("NetworkPlayerInfo") as NetworkPlayerInfo;
		_netMoney = GameObject.Find("UI/MyMoney").GetComponent("NetMoneyUI") as NetMoneyUI;
		
		CNetwork.roomInfo.Init();

		_isStateChange = false;
		
		SaveData.myInfo.netGame.byState = 1;

		MyUtil.SetUICameraOrthographicSize(_camera, true);

		SceneManager.script.uiCommon.SetUI(SceneType.GameNetWaitRoom);
		SceneManager.script.uiCommon.UpdateMyMoney(SaveData.myInfo.nNetworkMoney, false, true);

		_netMoney.SetActive(true, new Vector3(-MyUIScreen.halfWidth + 190f*MyUIScreen.scale, MyUIScreen.halfHeight - 6f*MyUIScreen.scale,0f));
		_myInfoUI.SetActive(true);
		_myInfoUI.UpdateInformation(
			Document.myNickName, 
			SaveData.myInfo.netGame.nPoint, 
			(int)SaveData.myInfo.netGame.byGrade,
			SaveData.myInfo.shCountry);

		for (int i=0; i<(int)UIIndex.Max; i++)
		{
			if(_sUI[i] != null)
				UISpriteController.ShowSprite(_sUI[i]);
		}

		_friendListView.InitScene();
		Document.friendList.UpdateMyData();
		// Reapplies the stored comparer so the two sort button sprites match the active sort
		// order.
		ChangeFriendListSort(Document.friendList.currentComparer);

		_slotItemButtonUI.SetActive(true);
		_slotItemButtonUI.UpdateSlotItem();

		// Replaces the Channel sprite that CreateUI placed with the one for the saved channel.
		ChangeChannelUI();

		// Clears press tracking so that no press or reserved tap from an earlier visit carries
		// over.
		_bPress = false;
		_currentUI = UIIndex.Max;
		_reservePressUI = UIIndex.Max;
		_bPressSlotItem = false;

		// The reply is handled by NetworkEventHandler, which refreshes the friend list view.
		CNetworkController.BeginSend(PacketMessageType.COMM_FRIEND_LIST_UPDATE);

		// Effect, Sound
		SceneManager.script.bgAniController.SetBG(eBGType.Menu, eBGSubType.WaitRoom);
		SceneManager.script.audio.PlayBGM(SoundBGMIndex.Menu);

		SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Walking, true);

		SetState(State.Wait);

		if( !Document.myTutorial.Status[1] || !Document.myTutorial.Status[2] )
		{
			Document.currentPopupTutorialID = 1;
			PopupSceneManager.OnPopupScene(PopupSceneType.Tutorial);
		}
	}
	
	/// <summary>
	/// Removes each sprite that CreateUI made and destroys its GameObject, then hides or destroys
	/// the shared UI pieces that InitScene showed.
	/// </summary>
	public void OutScene()
	{
		for (int i=0; i<(int)UIIndex.Max; i++)
		{
			if(_sUI[i] != null)
			{
				_smUI.RemoveSprite(_sUI[i]);
				GameObject.DestroyImmediate(_objUI[i]);
			}
		}
		
		_friendListView.OutScene();
		_myInfoUI.SetActive(false);
		_slotItemButtonUI.Destroy();
		
		_netMoney.SetActive(false);
		_uiBackButton.Destroy();
	}
	
	/// <summary>
	/// Clears _bCheckTimeout first, so only RoomJoinSend and SendSlotItemInven arm the timer; each
	/// state's entry action runs once, here.
	/// </summary>
	void SetState(State state)
	{
		_state = state;
		_isStateChange = true;

		_bCheckTimeout = false;

		switch(state)
		{
		case State.Wait:
			break;
		case State.RoomJoinSend:
			_loadingController.SetActive(true);
			
			_bCheckTimeout = true;
			_fSendPacketTime = Time.time;
			CNetworkController.BeginSend(PacketMessageType.COMM_ROOM_JOIN);
			break;
		case State.RoomJoinWait:
			break;
		case State.FailRoomJoin:
			// Server code 0 shows no popup, 1, 2 and 4 have their own popups, and any other value,
			// such as 3, shows UnknownError.
			switch(_byServerResult)
			{
			case 0:
				break;
			case 1:
				CPopupController.PushPopup(CPopupInfo.Index.NoRoomLeft);
				break;
			case 2:
				CPopupController.PushPopup(CPopupInfo.Index.RoomAlreadyFull);
				break;
			case 4:
				CPopupController.PushPopup(CPopupInfo.Index.BetaTimeError);
				break;
			default:
				CPopupController.PushPopup(CPopupInfo.Index.UnknownError);
				break;
			}
			break;
		case State.GoReadyRoom:
			SceneManager.SetScene(SceneType.GameNetReadyRoom);
			break;
		case State.GoPrevScene:
			SceneManager.SetScene(SceneType.MainMenu);
			break;
		case State.GoGameItemShop:
			Document.SetGameItemShopType(eGameItemShopType.Network);
			PopupSceneManager.OnPopupScene(PopupSceneType.GameItemShop);
			break;
		// Free iPhone builds show an ad before a quick match; when the ad scene closes,
		// ReturnPopupScene moves on to RoomJoinSend.
		case State.GoPopupAd:
			PopupSceneManager.OnPopupScene(PopupSceneType.Ad);
			break;
		case State.GoChannelSelect:
			PopupSceneManager.OnPopupScene(PopupSceneType.ChannelSelect);
			break;
		case State.SendSlotItemInven:
			_loadingController.SetActive(true);
			
			_bCheckTimeout = true;
			_fSendPacketTime = Time.time;
			CNetworkController.BeginSend(PacketMessageType.COMM_MY_INFO_INVEN_SLOT);
			break;
		case State.GoHubLogin:
			SceneManager.SetScene(SceneType.Title);
			break;
		case State.WaitHubFriendList:
			// The hub friend list is cleared and loading stays visible until RecvHubFriendList
			// opens the AddFriend popup scene.
			Document.hubFriendList.Init();
			_loadingController.SetActive(true);
			break;
		case State.ConfirmTimeOut:
			_bCheckTimeout = false;
			
			// Hides the loading indicator only if it is animating, then tells the user about the
			// timeout.
			if(_loadingController.bAni)
				_loadingController.SetActive(false);

			CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
			break;
		}
	}

	/// <summary>
	/// Creates one child GameObject per UIIndex on this object's layer. Each is placed relative to
	/// ListBG using halved values from UI_room.info rows, multiplied by MyUIScreen.scale, and then
	/// gets a sprite from the given UI_room.info row.
	/// </summary>
	void CreateUI()
	{
		
		_objUI = new GameObject[(int)UIIndex.Max];
		_sUI = new Sprite[(int)UIIndex.Max];

		_objUI[(int)UIIndex.ListBG] = new GameObject("List BG");
		_objUI[(int)UIIndex.ListBG].layer = gameObject.layer;
		_objUI[(int)UIIndex.ListBG].transform.parent = gameObject.transform;
		_objUI[(int)UIIndex.ListBG].transform.localPosition = 
			new Vector3((UI_room.info[UIIndex.ListBG.GetHashCode(), 2] / 2 -10) *MyUIScreen.scale, -30f*MyUIScreen.scale, 0f);

		_objUI[(int)UIIndex.Channel] = new GameObject("Channel");
		_objUI[(int)UIIndex.Channel].layer = gameObject.layer;
		_objUI[(int)UIIndex.Channel].transform.parent = gameObject.transform;
		// Channel starts at the ListBG position and is shifted from there, so moving ListBG also
		// moves Channel.
		_objUI[(int)UIIndex.Channel].transform.localPosition = _objUI[(int)UIIndex.ListBG].transform.localPosition;
		Vector3 vector3 = _objUI[(int)UIIndex.Channel].transform.localPosition;
		vector3.x -= 25.5f*MyUIScreen.scale;
		vector3.y += 
			((UI_room.info[UIIndex.ListBG.GetHashCode(), 3] / 2 + UI_room.info[31, 3]/2) - 26) *MyUIScreen.scale;
		_objUI[(int)UIIndex.Channel].transform.localPosition = vector3;
		_sUI[(int)UIIndex.Channel] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Channel], _smUI, UI_room.info, 37, true);
		
		_sUI[(int)UIIndex.ListBG] = 
			UISpriteController.AddSprite(_objUI[(int)UIIndex.ListBG], _smUI, UI_room.info, UIIndex.ListBG.GetHashCode(), false);
		
		_objUI[(int)UIIndex.QuickMatch] = new GameObject("Quick Match");
		_objUI[(int)UIIndex.QuickMatch].layer = gameObject.layer;
		_objUI[(int)UIIndex.QuickMatch].transform.parent = gameObject.transform;
		_objUI[(int)UIIndex.QuickMatch].transform.localPosition =
			new Vector3((UI_room.info[10, 2]/2 + 42) *MyUIScreen.scale, 120f*MyUIScreen.scale, 0f);
		
		_sUI[(int)UIIndex.QuickMatch] = 
			UISpriteController.AddSprite(_objUI[(int)UIIndex.QuickMatch], _smUI, UI_room.info, 10, true);
		
		_objUI[(int)UIIndex.AddFriend] = new GameObject("Add friend");
		_objUI[(int)UIIndex.AddFriend].layer = gameObject.layer;
		_objUI[(int)UIIndex.AddFriend].transform.parent = gameObject.transform;
		vector3 = _objUI[(int)UIIndex.ListBG].transform.localPosition;
		vector3.x += 128f*MyUIScreen.scale;
		vector3.y += -(UI_room.info[UIIndex.ListBG.GetHashCode(), 3]/2 - UI_room.info[29, 3] - 4) *MyUIScreen.scale;
		_objUI[(int)UIIndex.AddFriend].transform.localPosition = vector3;
		
		_sUI[(int)UIIndex.AddFriend] = 
			UISpriteController.AddSprite(_objUI[(int)UIIndex.AddFriend], _smUI, UI_room.info, 29, true);


		_objUI[(int)UIIndex.FriendListSort] = new GameObject("FriendListSort");
		_objUI[(int)UIIndex.FriendListSort].layer = gameObject.layer;
		_objUI[(int)UIIndex.FriendListSort].transform.parent = gameObject.transform;
		vector3 = _objUI[(int)UIIndex.ListBG].transform.localPosition;
		vector3.x -= 152f*MyUIScreen.scale;
		vector3.y -= (UI_room.info[UIIndex.ListBG.GetHashCode(), 3]/2 - UI_room.info[54, 3]/2 - 16.5f) *MyUIScreen.scale;
		_objUI[(int)UIIndex.FriendListSort].transform.localPosition = vector3;
		
		_sUI[(int)UIIndex.FriendListSort] = 
			UISpriteController.AddSprite(_objUI[(int)UIIndex.FriendListSort], _smUI, UI_room.info, 54, true);

		
		_objUI[(int)UIIndex.FriendListSortGrade] = new GameObject("FriendListSortGrade");
		_objUI[(int)UIIndex.FriendListSortGrade].layer = gameObject.layer;
		_objUI[(int)UIIndex.FriendListSortGrade].transform.parent = gameObject.transform;
		// The grade sort button sits 136 scaled units to the right of FriendListSort, at the same
		// height.
		vector3 = _objUI[(int)UIIndex.FriendListSort].transform.localPosition;
		vector3.x += 136f*MyUIScreen.scale ;
		_objUI[(int)UIIndex.FriendListSortGrade].transform.localPosition = vector3;
		
		_sUI[(int)UIIndex.FriendListSortGrade] = 
			UISpriteController.AddSprite(_objUI[(int)UIIndex.FriendListSortGrade], _smUI, UI_room.info, 56, true);
	}

	void ChangeChannelUI()
	{
		// Channel rows step by two because a press shows row uiIndex+1 and a release goes back to
		// uiIndex-1. For example, channel 0 gives row 31 and channel 2 gives row 35.
		int index = 31 + SaveData.myInfo.netGame.byChannel*2;
		UISpriteController.ChangeSprite(_sUI[(int)UIIndex.Channel], _smUI, UI_room.info, index);
	}

	/// <summary>
	/// Stores the comparer, then shows rows 55/56 for the State sort or rows 54/57 for any other
	/// sort on the two sort buttons. Afterwards it re-sorts the friend list and redraws the view.
	/// </summary>
	void ChangeFriendListSort(CFriendList.eComparerType type)
	{
		Document.friendList.SetComparer(type);

		if (Document.friendList.currentComparer == CFriendList.eComparerType.State)
		{
			UISpriteController.ChangeSprite(_sUI[(int)UIIndex.FriendListSort], _smUI, UI_room.info, 55);
			UISpriteController.ChangeSprite(_sUI[(int)UIIndex.FriendListSortGrade], _smUI, UI_room.info, 56);
		}
		else
		{
			UISpriteController.ChangeSprite(_sUI[(int)UIIndex.FriendListSort], _smUI, UI_room.info, 54);
			UISpriteController.ChangeSprite(_sUI[(int)UIIndex.FriendListSortGrade], _smUI, UI_room.info, 57);
		}

		Document.friendList.Sort();
		_friendListView.UpdateFriendList();
	}

	/// <summary>
	/// The back button is ignored unless the screen is idle in Wait with no loading animation.
	/// </summary>
	public void RecvPressedBackMessage()
	{
		if (!_loadingController.bAni && _state == State.Wait)
			SetState(State.GoPrevScene);		
	}

	/// <summary>
	/// Without a connection, it remembers the press and starts a reconnect; RecvRetryConnection
	/// then sends the inventory request. With a connection, it sends the request right away.
	/// </summary>
	public void RecvPressedSlotItemButton()
	{
		if (!CPopupController.popupOn && _state == State.Wait)
		{
			if (!CNetworkController.IsConnected || !CNetworkController.IsNetworkEnable)
			{
				_bPressSlotItem = true;
				SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);
				return;
			}

			_bPressSlotItem = false;
			SetState(State.SendSlotItemInven);
		}
	}

	/// <summary>
	/// Called after a reconnect. A pending slot item press is replayed first. Otherwise the
	/// reserved button's action is replayed, and the reservation is cleared so it cannot replay
	/// twice. joinSend marks that any action ran; if none did, the screen returns to Wait.
	/// </summary>
	public void RecvRetryConnection()
	{
		if (_bPressSlotItem)
		{
			_bPressSlotItem = false;
			SetState(State.SendSlotItemInven);
			return;
		}

		bool joinSend = false;
		
		switch(_reservePressUI)
		{
		case UIIndex.QuickMatch:
			joinSend = true;
			_reservePressUI = UIIndex.Max;

			if( Document.appType == eApplicationType.RealServer_iPhone_Free ||
				Document.appType == eApplicationType.TestServer_iPhone_Free )
			{
				SetState(State.GoPopupAd);
			}
			else
				SetState(State.RoomJoinSend);
			break;

		case UIIndex.AddFriend:
			joinSend = true;
			
			_reservePressUI = UIIndex.Max;
			
			ProcessAddFriend();
			break;

		case UIIndex.Channel:
			joinSend = true;
			
			_reservePressUI = UIIndex.Max;
			
			SetState(State.GoChannelSelect);
			break;
		}
		
		if (!joinSend)
			SetState(State.Wait);
	}

	/// <summary>
	/// Called when a popup scene closes. It refreshes the channel sprite and money, then picks the
	/// next state by which scene closed: the shop refreshes the slot item, AddFriend merges hub
	/// friends into the friend list, and an ad continues into the room join.
	/// </summary>
	public void ReturnPopupScene()
	{
		ChangeChannelUI();

		_netMoney.UpdateMyMoney(SaveData.myInfo.nNetworkMoney);
		SceneManager.script.uiCommon.UpdateMyMoney(SaveData.myInfo.nNetworkMoney, false, true);

		_friendListView.SetActive(true);

		if (PopupSceneManager.currentPSC == PopupSceneType.GameItemShop)
		{
			_slotItemButtonUI.UpdateSlotItem();
			SetState(State.Wait);
		}
		else if (PopupSceneManager.currentPSC == PopupSceneType.AddFriend)
		{
			_uiBackButton.SetActive(false);
			
			SetState(State.Wait);

			Document.hubFriendList.SetGameFriend(Document.friendList);
			_friendListView.UpdateFriendList();
			_friendListView.InitScrollBar();
		}
		else if (PopupSceneManager.currentPSC == PopupSceneType.Ad || 
		         PopupSceneManager.currentPSC == PopupSceneType.RewardAd)
		{
			SetState(State.RoomJoinSend);
		}
		else
		{
			SetState(State.Wait);
		}
	}

	/// <summary>
	/// Acts only in Wait. Objects are tested in UIIndex order and the first collider hit wins. The
	/// sort buttons act at once on press; any other button is held and switches to its pressed row,
	/// uiIndex+1.
	/// </summary>
	public void InputPressResult(Vector3 input)
	{
		if (_state != State.Wait)
			return;

		int i, objIndex;

		Ray ray = _camera.ScreenPointToRay(input);

		objIndex = -1;
		for (i=0; i<(int)UIIndex.Max; i++)
		{
			// Objects without a BoxCollider are skipped, and each ray test reaches at most 100
			// units.
			if (_objUI[i].GetComponent("BoxCollider") != null)
			{
				RaycastHit hit;
				if( ((BoxCollider)_objUI[i].GetComponent("BoxCollider")).Raycast(ray, out hit, 100.0f) )
				{
					objIndex = i;
					break;
				}
			}
		}

		if (objIndex != -1)
		{
			if (objIndex == 4)
			{
				_bPress = false;
				
				SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
				ChangeFriendListSort(CFriendList.eComparerType.State);
			}
			else if (objIndex == 5)
			{
				_bPress = false;
				
				SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
				ChangeFriendListSort(CFriendList.eComparerType.Point);
			}
			else
			{
				SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
				
				_bPress = true;
				_currentUI = (UIIndex)objIndex;
				
				UISpriteController.ChangeSprite(_sUI[(int)_currentUI], _smUI, UI_room.info, _sUI[(int)_currentUI].uiIndex + 1);
			}
		}
	}
	
	/// <summary>
	/// Dragging off the held button restores its sprite and drops the press, so a later release
	/// there does nothing.
	/// </summary>
	public void InputMovedResult(Vector3 input)
	{
		if (_bPress)
		{
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hit;
			if (!((BoxCollider)_objUI[(int)_currentUI].GetComponent("BoxCollider")).Raycast(ray, out hit, 100.0f))
			{
				UISpriteController.ChangeSprite(_sUI[(int)_currentUI], _smUI, UI_room.info, _sUI[(int)_currentUI].uiIndex - 1);

				_bPress = false;
				_currentUI = UIIndex.Max;
			}
		}
	}
	
	/// <summary>
	/// The sprite is restored on any release, but the action runs only if the release is still
	/// inside the same collider.
	/// </summary>
	public void InputEndedResult(Vector3 input)
	{
		if (_bPress)
		{
			Ray ray = _camera.ScreenPointToRay(input);

			UISpriteController.ChangeSprite(_sUI[(int)_currentUI], _smUI, UI_room.info, _sUI[(int)_currentUI].uiIndex - 1);

			RaycastHit hit;
			if (((BoxCollider)_objUI[(int)_currentUI].GetComponent("BoxCollider")).Raycast(ray, out hit, 100.0f))
			{
				// The tap is reserved before the connection check, so RecvRetryConnection can
				// replay it after a reconnect.
				_reservePressUI = _currentUI;
				_bPressSlotItem = false;
				
				if (!Document.bOfflinePlay)
				{
					// The connection check is skipped when Document.bOfflinePlay is set.
					if (!CNetworkController.IsNetworkEnable || !CNetworkController.IsConnected)
					{
						SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);
						_bPress = false;
						_currentUI = UIIndex.Max;
						return;
					}
				}

				switch (_currentUI)
				{
				case UIIndex.QuickMatch:
					if( Document.appType == eApplicationType.RealServer_iPhone_Free ||
						Document.appType == eApplicationType.TestServer_iPhone_Free )
					{
						SetState(State.GoPopupAd);
					}
					else
						SetState(State.RoomJoinSend);
					break;
					
				case UIIndex.AddFriend:
					ProcessAddFriend();
					break;
					
				case UIIndex.Channel:
					SetState(State.GoChannelSelect);
					break;
				}
			}

			_bPress = false;
			_currentUI = UIIndex.Max;
		}
	}
	
	/// <summary>
	/// Restores the held button's sprite without running its action.
	/// </summary>
	public void InputCanceledResult(Vector3 input)
	{
		if (_bPress)
		{
			if (_currentUI != UIIndex.Max)
			{
				UISpriteController.ChangeSprite(_sUI[(int)_currentUI], _smUI, UI_room.info, _sUI[(int)_currentUI].uiIndex - 1);
			}

			_bPress = false;
			_currentUI = UIIndex.Max;
		}
	}

	/// <summary>
	/// Handles the current network event. Send and receive errors disarm the timer and show the
	/// timeout popup; a Receive event is dispatched on the packet's message type.
	/// </summary>
	public void NetworkEventHandler() {
		switch(CNetwork.state)
		{
		case NetState.Connected:
			break;
		case NetState.FailConnect:
			break;
		case NetState.Ready:
			break;
		case NetState.SendError:
		case NetState.ReceiveError:
			_bCheckTimeout = false;

			_loadingController.SetActive(false);
			CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
			break;
		case NetState.Receive:
			string strError;

			switch (CNetwork.recvPacket.msgType)
			{
			// If the first message byte is 0, the join was accepted and the screen waits for the
			// room packet. Any other value is kept for the FailRoomJoin popup. The packet is
			// ignored during a friend battle.
			case 65:
				if (SceneManager.script._friendBattle.bProcessingBattle)
					return;
				
				if (CNetwork.recvPacket.msg[0] == 0)
					SetState(State.RoomJoinWait);
				else
				{
					_loadingController.SetActive(false);
					
					_byServerResult = CNetwork.recvPacket.msg[0];
					SetState(State.FailRoomJoin);
				}
				
				break;
			case 66:
				if (SceneManager.script._friendBattle.bProcessingBattle)
					return;
				
				// After the room info is decoded, a user count of 0 clears the other-user data
				// before the screen moves to the ready room.
				CNetwork.roomInfo.DecodeRoomInfo(CNetwork.recvPacket.msg);
				if (CNetwork.roomInfo.byUserCount == 0)
					CNetwork.roomInfo.InitOtherUserInfo();
				SetState(State.GoReadyRoom);
				break;
			case 67:
				// Decodes the join data and moves to the ready room. Unlike messages 65 and 66,
				// this one is handled even during a friend battle.
				CNetwork.roomInfo.DecodeRoomJoinOther(CNetwork.recvPacket.msg);
				SetState(State.GoReadyRoom);
				break;
			case 51:
				Document.friendList.DecodeUpdateFriendList(CNetwork.recvPacket.msg);
				_friendListView.UpdateFriendList();
				break;
			case 54:
				_loadingController.SetActive(false);
				
				// Any non-zero decode result is reported to the view as 1; otherwise the first
				// message byte is passed through.
				_byServerResult = Document.friendList.DecodeFriendInfo(CNetwork.recvPacket.msg);
				if( _byServerResult != 0)
				{
					_friendListView.RecvCommFriendInfo(1);	// Friend ID Unknown
				}
				else
				{
					// CommFriend는 1byte 밖에 안줘서 한계가 있음.
					_friendListView.RecvCommFriendInfo(CNetwork.recvPacket.msg[0]);
				}
				break;
			case 27:
				// This is the reply to SendSlotItemInven: it decodes the inventory, copies the
				// counts to the game slot items and opens the shop, whose SetState call also
				// disarms the timer.
				Document.myInvenSlotItem.DecodeData(CNetwork.recvPacket.msg);
				Document.myGameSlotItem.SetCount(Document.myInvenSlotItem);
				
				SetState(State.GoGameItemShop);
				break;
			case 3:
				// msg[0] is the failing packet type, msg[1] is the text length, and the text
				// starts at offset 2. For example, [27, 5, five bytes] shows "Error code[27]"
				// followed by those five bytes as text.
				int packetType = (int)CNetwork.recvPacket.msg[0];
				strError = CNetUtil.BytesToString(CNetwork.recvPacket.msg, 2, CNetwork.recvPacket.msg[1]);
				
				_bCheckTimeout = false;
				
				_loadingController.SetActive(false);
				CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket, 
				                           "Error code["+packetType+"]\n"+strError);
				break;

			case 2:
				// Hides loading if needed and tells the user the same hub ID has logged in
				// elsewhere.
				if(_loadingController.bAni)
					_loadingController.SetActive(false);

				CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
				break;
			}

			break;
		}
	}

	/// <summary>
	/// Room-join failure popups return the screen to Wait. Choosing hub login on the guest
	/// add-friend popup disconnects, logs out of the hub, closes all popup scenes and goes to
	/// Title. Ok on a packet error clears the login and offline flags, disconnects, and goes to
	/// Title.
	/// </summary>
	public void PopupResult(CPopup popup)
	{
		switch(popup.index)
		{
		case CPopupInfo.Index.UnknownError:
		case CPopupInfo.Index.FailRoomJoin:
		case CPopupInfo.Index.RoomAlreadyFull:
		case CPopupInfo.Index.NoRoomLeft:
		case CPopupInfo.Index.BetaTimeError:
			SetState(State.Wait);
			break;

		case CPopupInfo.Index.GuestAddFriend_List:
			if (popup.result == CPopupInfo.Result.HubLogin)
			{
				CNetworkController.Disconnect();
				Document.bConnectDuplication = true;
				GalrarexHub.Logout();
				PopupSceneManager.AllPopupSceneOff();
				SceneManager.SetScene(SceneType.Title);
			}
			else
			{
				SetState(State.Wait);
			}
			break;
		case CPopupInfo.Index.NetworkErrorNotinsingle:
			break;
		case CPopupInfo.Index.CommErrorPacket:
			if(popup.result == CPopupInfo.Result.Ok)
			{
				Document.bHubLogin = false;
				Document.bOfflinePlay = false;
				
				CNetworkController.Disconnect();
				
				SceneManager.SetScene(SceneType.Title);
			}
			break;
		}
	}

	/// <summary>
	/// Temporary hub users get a popup instead. Other users start a hub user-list request, and on
	/// success the screen waits in WaitHubFriendList until RecvHubFriendList is called.
	/// </summary>
	public void ProcessAddFriend()
	{
		if (GalrarexHub.IsLoginTempUser())
			CPopupController.PushPopup(CPopupInfo.Index.GuestAddFriend_List);
		else
		{
			if ((uint)GalrarexHub.GetCreateUserList(1) == WrpError.M_E_SUCCESS)
				SetState(State.WaitHubFriendList);
			else
				CPopupController.PushPopup(CPopupInfo.Index.FailedUpdateFriendFromHub);
		}
	}

	/// <summary>
	/// Ends WaitHubFriendList by hiding loading and the back button, then opening the AddFriend
	/// popup scene, which ReturnPopupScene handles when it closes.
	/// </summary>
	public void RecvHubFriendList()
	{
		_loadingController.SetActive(false);
		_uiBackButton.SetActive(false);
		
		PopupSceneManager.OnPopupScene(PopupSceneType.AddFriend);
	}
}
