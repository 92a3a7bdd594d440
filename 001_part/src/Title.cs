using UnityEngine;

/// <summary>
/// Title scene controller (ScenePrefab/Title, beside TitleUI). It logs in through the hub, asks
/// ServerRedirection for the game server, runs the login packet chain and then opens the first-play
/// tutorial or MainMenu; offline play skips the server.
/// </summary>
public class Title : MonoBehaviour {
	
	/// <summary>
	/// Touch is the only state that takes taps. AutoLogin to Connect wait for an answer behind the
	/// loading animation; Max means the scene is being left.
	/// </summary>
	enum State
	{
		Touch, Popup, AutoLogin, Login, LastLogin, Server, Connect, Max
	}
	private State _eState = State.Max;
	
	/// <summary>
	/// Entries from TouchToStart on have a collider; entries from Guest on are buttons whose pressed
	/// art is the next UI_loading row.
	/// </summary>
	enum UIIndex
	{
		GameTitle, Logo, Version, TouchToStart, Guest, Game, HubLogin, Max
	}
	private string[] _strUIName = { "GameTitle", "Logo", "Version", "TouchToStart", "Guest", "Game", "HubLogin" };
	private UI_loading.Index[] _infoIndex = { UI_loading.Index.I_GAME_TITLE, UI_loading.Index.I_GALRAREX_LOGO, UI_loading.Index.I_VERSION,
		UI_loading.Index.I_TOUCH_TO_START, UI_loading.Index.B_GUEST, UI_loading.Index.B_GAME, UI_loading.Index.B_HUB_LOGIN };
	private float[,] _fUIPos = { {0, 150}, {-260, -290}, {270, -300}, {0, -60}, {0, -150}, {-420, 240}, {380, 270} };
	
	private SpriteManager	_smTitle;
	private GameObject[]	_objUI;
	private Sprite[]		_spriteUI;
	private Camera			_camera;
	private Loading			_loadingController;
	
	private int		_nPressUI = -1;
	private bool	_bHubMain = false;
	
	private TouchScreenKeyboard	_keyboard;
	private string				_strID;
	
	private GameObject	_objRedirection;
	private float		_fSendPacketTime = 0.0f;
	
	void Awake()
	{
		_smTitle = (GetComponent("TitleUI") as TitleUI)._smTitle;
		_loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;
		
		_objUI = new GameObject[(int)UIIndex.Max];
		_spriteUI = new Sprite[(int)UIIndex.Max];
		for( int i = 0; i < (int)UIIndex.Max; ++i )
		{
			_objUI[i] = new GameObject(_strUIName[i]);
			_objUI[i].transform.parent = this.gameObject.transform;
			_objUI[i].layer = this.gameObject.layer;
			_objUI[i].transform.localPosition = new Vector3(_fUIPos[i, 0] * MyUIScreen.scale, _fUIPos[i, 1] * MyUIScreen.scale, 0);
			_spriteUI[i] = UISpriteController.AddSprite(_objUI[i], _smTitle, UI_loading.info, (int)_infoIndex[i], i >= (int)UIIndex.TouchToStart);
		}
	}
	
	public void InitScene()
	{
		_camera = GameObject.Find("SpriteManager").camera;
		Document.bOfflinePlay = false;
		
		SceneManager.script.bgAniController.SetBG(eBGType.Menu, eBGSubType.Title);
		SceneManager.script.audio.PlayBGM(SoundBGMIndex.Title);
		GalrarexHub.ShowHubIcon();
		
		// The news banner is shown on the first title of a run only.
		if( !Document.bShowNewsbanner2 )
		{
			Document.bShowNewsbanner2 = true;
			GalrarexHelp.NoticeInitialize(0);
			GalrarexHelp.NoticeShow();
		}
		
		SetState(State.Touch);
		
		// A guest who asked for a hub account elsewhere comes back here with bHubLogin set.
		if( Document.bHubLogin )
		{
			Document.bHubLogin = false;
			GalrarexHub.ShowLogin();
		}
	}
	
	public void OutScene()
	{
		if( GalrarexHelp.newsbanner2 != null )
		{
			GalrarexHelp.NoticeHide();
		}
	}
	
	void SetState(State newState)
	{
		_eState = newState;
		_loadingController.SetActive(_eState >= State.AutoLogin && _eState < State.Max);
	}
	
	void Update()
	{
		if( _keyboard != null )
		{
			UpdateKeyboard();
			return;
		}
		
		if( _eState == State.Connect && CNetwork.fLimitTime < Time.time - _fSendPacketTime )
		{
			GalrarexStatistic.SendNetworkConnection(SceneType.Title, GalrarexStatistic.eNetworkStatus.Timeout);
			Fail(CPopupInfo.Index.FailNetworkConnect, null);
			return;
		}
		
		if( _eState != State.Touch || _bHubMain || PopupSceneManager.bPopupSceneOn || CPopupController.popupOn || Input.touchCount == 0 )
		{
			return;
		}
		
		Ray ray = _camera.ScreenPointToRay(Input.GetTouch(0).position);
		
		if( Input.GetTouch(0).phase == TouchPhase.Began )
		{
			_nPressUI = -1;
			for( int i = (int)UIIndex.TouchToStart; i < (int)UIIndex.Max; ++i )
			{
				if( Hit(i, ray) )
				{
					_nPressUI = i;
					break;
				}
			}
			if( _nPressUI >= (int)UIIndex.Guest )
			{
				UISpriteController.ChangeSprite(_spriteUI[_nPressUI], _smTitle, UI_loading.info, _spriteUI[_nPressUI].uiIndex + 1);
			}
		}
		else if( _nPressUI != -1 )
		{
			if( Input.GetTouch(0).phase == TouchPhase.Moved && Hit(_nPressUI, ray) )
			{
				return;
			}
			
			int nSelect = (Input.GetTouch(0).phase == TouchPhase.Ended && Hit(_nPressUI, ray)) ? _nPressUI : -1;
			if( _nPressUI >= (int)UIIndex.Guest )
			{
				UISpriteController.ChangeSprite(_spriteUI[_nPressUI], _smTitle, UI_loading.info, _spriteUI[_nPressUI].uiIndex - 1);
			}
			_nPressUI = -1;
			
			if( nSelect != -1 )
			{
				Select((UIIndex)nSelect);
			}
		}
	}
	
	bool Hit(int index, Ray ray)
	{
		RaycastHit hit;
		BoxCollider box = _objUI[index].GetComponent("BoxCollider") as BoxCollider;
		return box != null && box.Raycast(ray, out hit, 100.0f);
	}
	
	void Select(UIIndex index)
	{
		SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
		
		switch( index )
		{
		case UIIndex.TouchToStart:
			SetState(State.AutoLogin);
			SceneManager.script.galrarex.HubAutoLogin();
			break;
		case UIIndex.Guest:
			ShowTitlePopup(CTitlePopupData.eTitlePopupAccountType.Guest);
			break;
		case UIIndex.Game:
			// ID first, then the password on a secure keyboard.
			_strID = null;
			_keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, false);
			break;
		case UIIndex.HubLogin:
			GalrarexHub.ShowLogin();
			break;
		}
	}
	
	void UpdateKeyboard()
	{
		if( _keyboard.done )
		{
			if( _strID == null )
			{
				_strID = _keyboard.text;
				_keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, true, false);
			}
			else
			{
				string strPassword = _keyboard.text;
				_keyboard = null;
				SetState(State.Login);
				SceneManager.script.galrarex.HubLogin(_strID, strPassword);
			}
		}
		else if( !_keyboard.active )
		{
			_keyboard = null;
		}
	}
	
	void ShowTitlePopup(CTitlePopupData.eTitlePopupAccountType type)
	{
		SetState(State.Popup);
		Document.titlePopupIndex = (int)type;
		PopupSceneManager.OnPopupScene(PopupSceneType.TitlePopup);
	}
	
	void Fail(CPopupInfo.Index index, string msg)
	{
		CNetworkController.Disconnect();
		SetState(State.Popup);
		if( msg == null )
		{
			CPopupController.PushPopup(index);
		}
		else
		{
			CPopupController.PushPopup(index, msg);
		}
	}
	
	void CheckGameServer()
	{
		SetState(State.Server);
		// ServerRedirection asks in its Start and answers RecvCheckGameServer(Fail).
		_objRedirection = new GameObject("ServerRedirection");
		_objRedirection.transform.parent = this.gameObject.transform;
		_objRedirection.AddComponent("ServerRedirection");
	}
	
	/// <summary>
	/// Offline play and the end of the login chain: the first play runs the game tutorial, which
	/// goes on to MainMenu itself.
	/// </summary>
	void Finish()
	{
		SetState(State.Max);
		
		if( !Document.myTutorial.IsCompleteGameTutorial() )
		{
			PopupSceneManager.OnPopupScene(PopupSceneType.SingleGameEffect);
		}
		else
		{
			SceneManager.SetScene(SceneType.MainMenu);
		}
	}
	
	public void RecvSingleGameEffect()
	{
		Document.myGameSlotItem.SetInfo(CGameSlotItemList._SingleStartIndex, 0);
		CGame.GameSetting(CGame.GameType.Arrange3, CGame.GameMode.Tutorial);
		SceneManager.SetScene(SceneType.Game);
	}
	
	// Auto login, ID and password, guest and dashboard logins all answer here (Galrarex.cs).
	public void GalrarexHubResult(int nResult)
	{
		if( _eState != State.Touch && _eState != State.AutoLogin && _eState != State.Login )
		{
			return;
		}
		
		if( nResult == WrpError.M_E_SUCCESS )
		{
			// The save file reads the user back as nHubUID, which the redirect asks with.
			SaveData.myInfo.nHubUID = Document.currentHubUID;
			FileManager.Save(FileManagerType.SAVE);
			SaveData.LoadFile(Document.currentHubUID.ToString());
			
			CheckGameServer();
		}
		else if( _eState == State.AutoLogin )
		{
			SetState(State.LastLogin);
			GalrarexHub.GetLastLoginInformation();
		}
		else if( _eState == State.Login )
		{
			SetState(State.Popup);
			CPopupController.PushPopup(CPopupInfo.Index.FailGalrarexHub);
		}
	}
	
	// A failed guest login answers with a logout only.
	public void GalrarexHubLogoutResult()
	{
		if( _eState == State.Login )
		{
			SetState(State.Touch);
		}
	}
	
	// An account used on this device before: try again from the title or play offline with its data.
	public void SuccessGetLastLoginInfo()
	{
		if( _eState == State.LastLogin )
		{
			ShowTitlePopup(CTitlePopupData.eTitlePopupAccountType.NProtect);
		}
	}
	
	public void FailGetLastLoginInfo()
	{
		if( _eState == State.LastLogin )
		{
			ShowTitlePopup(CTitlePopupData.eTitlePopupAccountType.NoAccount);
		}
	}
	
	public void RecvHubGetLastLoginInfo()
	{
		SuccessGetLastLoginInfo();
	}
	
	public void RecvHubFailGetLastLoginInfo()
	{
		FailGetLastLoginInfo();
	}
	
	public void RecvHubMainOpen()
	{
		_bHubMain = true;
	}
	
	public void RecvHubMainClose()
	{
		_bHubMain = false;
	}
	
	// The country code needs no answer from the title.
	public void RecvGalrarexGetCountryCode()
	{
	}
	
	public void NewsBanner2Callback(string msg)
	{
		MyDebugMsg.Log("NewsBanner2Callback : " + msg);
	}
	
	public void RecvTitlePopupResult(PopupTitlePopup.ResultType result)
	{
		switch( result )
		{
		case PopupTitlePopup.ResultType.Offline:
			Document.bOfflinePlay = true;
			Document.currentHubUID = SaveData.myInfo.nHubUID;
			SaveData.LoadFile(Document.currentHubUID.ToString());
			Finish();
			break;
		case PopupTitlePopup.ResultType.HubLogin:
			SetState(State.Touch);
			GalrarexHub.ShowLogin();
			break;
		case PopupTitlePopup.ResultType.GuestPlay:
		case PopupTitlePopup.ResultType.OK:
			SetState(State.Login);
			GalrarexHub.TempLogin();
			break;
		default:
			SetState(State.Touch);
			break;
		}
	}
	
	public void RecvCheckGameServerFail()
	{
		GalrarexStatistic.SendNetworkConnection(SceneType.Title, GalrarexStatistic.eNetworkStatus.ConnectionError);
		Fail(CPopupInfo.Index.FailNetworkConnect, null);
	}
	
	public void RecvCheckGameServer()
	{
		Destroy(_objRedirection);
		if( _eState != State.Server )
		{
			return;
		}
		
		SetState(State.Connect);
		_fSendPacketTime = Time.time;
		
		if( CNetworkController.IsConnected )
		{
			CNetworkController.Disconnect();
		}
		CNetwork.connectInfo.Set();
		CNetworkController.Connect();
	}
	
	/// <summary>
	/// Retry comes from the network failure popup; the other title popups have OK only.
	/// </summary>
	public void PopupResult(CPopup popup)
	{
		if( popup.result == CPopupInfo.Result.Retry )
		{
			CheckGameServer();
			return;
		}
		
		if( popup.index == CPopupInfo.Index.FailServerCertificationAppVersion )
		{
			Application.OpenURL("http://m.example/r?c=1668");
		}
		if( popup.index == CPopupInfo.Index.FailServerCertificationAppVersion || popup.index == CPopupInfo.Index.FailServerCertificationHub )
		{
			GalrarexHub.Logout();
		}
		SetState(State.Touch);
	}
	
	void Send(PacketMessageType type)
	{
		_fSendPacketTime = Time.time;
		CNetworkController.BeginSend(type);
	}
	
	/// <summary>
	/// The login chain of RetryConnection.cs, then the notice and, when one is due, the daily
	/// reward list. Scene decodes MISSION_INFO itself before it calls this.
	/// </summary>
	public void NetworkEventHandler()
	{
		if( _eState != State.Connect )
		{
			return;
		}
		
		switch( CNetwork.state )
		{
		case NetState.Connected :
			_fSendPacketTime = Time.time;
			CNetworkController.BeginSend(PacketMessageType.COMM_CONNECT_GLOBAL, CNetwork.connectInfo.ConvertToBuf());
			break;
			
		case NetState.FailConnect :
		case NetState.SendError :
		case NetState.ReceiveError :
			GalrarexStatistic.SendNetworkConnection(SceneType.Title, GalrarexStatistic.eNetworkStatus.ConnectionError);
			Fail(CPopupInfo.Index.FailNetworkConnect, null);
			break;
			
		case NetState.Receive :
			byte[] msg = CNetwork.recvPacket.msg;
			
			switch( CNetwork.recvPacket.msgType )
			{
			case (byte)PacketMessageType.COMM_CONNECT_GLOBAL :
				// Byte 0 is the server's answer: 0 accepted, 2 app version refused, else hub session refused.
				if( msg[0] != 0 )
				{
					Fail(msg[0] == 2 ? CPopupInfo.Index.FailServerCertificationAppVersion : CPopupInfo.Index.FailServerCertificationHub, null);
					break;
				}
				Document.byCPIDisplay = msg[1];
				Document.byAdDisplay = msg[4];
				Document.recvDailyReward = msg[5];
				Document.byAdDisplayDayPermission = (byte)(Document.byAdDisplay == 1 ? 1 : 0);
				Document.strConnectTime = CNetUtil.BytesToString(msg, 7, msg[6]);
				Send(PacketMessageType.COMM_MY_INFO);
				break;
				
			case (byte)PacketMessageType.COMM_MY_INFO :
				SaveData.DecodeMyInfo(msg);
				SceneManager.script.character.SetCostume(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo);
				Send(PacketMessageType.COMM_FRIEND_LIST);
				break;
				
			case (byte)PacketMessageType.COMM_FRIEND_LIST :
				Document.friendList.DecodeFriendList(msg);
				Send(PacketMessageType.COMM_FRIEND_LIST_UPDATE);
				break;
				
			case (byte)PacketMessageType.COMM_FRIEND_LIST_UPDATE :
				Document.friendList.DecodeUpdateFriendList(msg);
				Send(PacketMessageType.COMM_MY_INFO_INVEN_SLOT);
				break;
				
			case (byte)PacketMessageType.COMM_MY_INFO_INVEN_SLOT :
				Document.myInvenSlotItem.DecodeData(msg);
				Document.myGameSlotItem.SetCount(Document.myInvenSlotItem);
				Send(PacketMessageType.COMM_MISSION_INFO);
				break;
				
			case (byte)PacketMessageType.COMM_MISSION_INFO :
				Send(PacketMessageType.COMM_NOTICE);
				break;
				
			case (byte)PacketMessageType.COMM_NOTICE :
				Document.notice.DecodeServerMsg(msg);
				// MainMenu opens the daily reward popup on this list when recvDailyReward > 0.
				if( Document.recvDailyReward > 0 )
				{
					Send(PacketMessageType.COMM_DAILY_INFO);
				}
				else
				{
					Finish();
				}
				break;
				
			case (byte)PacketMessageType.COMM_DAILY_INFO :
				Document.dailyReward.Decode(msg);
				Finish();
				break;
				
			case (byte)PacketMessageType.COMM_ERROR_PACKET :
				Fail(CPopupInfo.Index.CommErrorPacket, "Error code[" + msg[0] + "]\n" + CNetUtil.BytesToString(msg, 2, msg[1]));
				break;
				
			case (byte)PacketMessageType.COMM_LOGIN_REMOTE :
				Fail(CPopupInfo.Index.SameHubIdLogIn, null);
				break;
			}
			break;
		}
	}
}
