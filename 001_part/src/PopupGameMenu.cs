/*
 * Runs the in-game pause menu for single play. Awake builds seven child sprites, InitPopupScene
 * re-finds the popup camera and loading controller and resets the state to Menu, and Update passes
 * the first touch to the press, move, end and cancel handlers while in Menu. Sound and vibration
 * toggle on press and are saved at once; the other buttons act only when a touch both starts and
 * ends on them. Restart and Exit go through confirmation popups answered in PopupResult, then
 * through SetState, which may send a finish packet and wait for a reply in NetworkEventHandler or
 * for a timeout checked in Update. Closing is deferred: states set _bClosePopup and the next
 * Update turns the popup scene off.
 */
using UnityEngine;

public class PopupGameMenu : MonoBehaviour {
	/// <summary>
	/// Steps of the menu's flow, changed only through SetState; Update reads touches only in Menu,
	/// so every other state freezes the buttons until a popup answer or network reply moves it on.
	/// </summary>
	private enum State {
		Menu,
		Resume,
		SendFinishForNewGame,
		SendNewGame,
		NewGameEffect,
		NewGame,
		SendFinishForExit,
		GoWaitRoom,
		ConfirmTimeOut,
		Max,
	}

	/// <summary>
	/// Indexes both _objUI and _sUI, and the hit loops test entries in this order and take the
	/// first collider hit. Max is the array length and also the value of _currentPressedUI when
	/// nothing is pressed.
	/// </summary>
	private enum UIIndex {
		BG,
		BG1,
		Resume,
		Restart,
		Exit,
		Sound,
		Vib,
		Max,
	}
	
	public Camera			_camera;
	
	public SpriteManager _sm;
	GameObject[]				_objUI;
	Sprite[]					_sUI;
	
	bool					_bPress;
	UIIndex					_currentPressedUI;
	
	State					_state;
	
	public Loading _loadingController;
	/// <summary>
	/// Time.time of the last send; Update compares it with CNetwork.fLimitTime only while
	/// _bCheckTimeout is set.
	/// </summary>
	float					_fSendPacketTime;
	
	/// <summary>
	/// Armed by the sending states and cleared at the start of every SetState, so any state change,
	/// including the one a reply causes, cancels the pending timeout.
	/// </summary>
	bool					_bCheckTimeout = false;
	
	/// <summary>
	/// Set by states that leave the menu; Update checks it first and turns this popup scene off
	/// instead of handling input that frame.
	/// </summary>
	bool					_bClosePopup = false;
	
	
	// Use this for initialization
	void Start () {}

	// 처음 로딩될때만 지속되는 함수
	void Awake()
	{
		// Each child is built once, on this object's layer and parented to it; BG and BG1 are
		// backgrounds and the remaining five are buttons.
		_objUI = new GameObject[(int)UIIndex.Max];
		_sUI = new Sprite[(int)UIIndex.Max];
	
		_objUI[(int)UIIndex.BG] = new GameObject("BG");						_objUI[(int)UIIndex.BG].layer = gameObject.layer;
		_objUI[(int)UIIndex.BG].transform.parent = gameObject.transform;
		_objUI[(int)UIIndex.BG].transform.localPosition = new Vector3(0,0,0);
		_sUI[(int)UIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG], _sm, UI_game_menu.info, 0, false);
		
		// Full screen width, and 60 scaled units taller than MyUIScreen.height.
		_sUI[(int)UIIndex.BG].SetSizeXY(MyUIScreen.width,
										MyUIScreen.height + 60 * MyUIScreen.scale);
		
		_objUI[(int)UIIndex.BG1] = new GameObject("BG1");					_objUI[(int)UIIndex.BG1].layer = gameObject.layer;
		_objUI[(int)UIIndex.BG1].transform.parent = gameObject.transform;
		// Anchors BG1 to the bottom: from -halfHeight the center is raised by half of info[1,3]
		// less 6, times scale; with info[1,3] = 100 and scale 1, y = -halfHeight + 44.
		_objUI[(int)UIIndex.BG1].transform.localPosition = new Vector3(0,
																		-MyUIScreen.halfHeight + 
																		(UI_game_menu.info[1,3]/2 - 6) * MyUIScreen.scale,
																		0);
		_sUI[(int)UIIndex.BG1] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG1], _sm, UI_game_menu.info, 1, false);
		
		
		
		_objUI[(int)UIIndex.Resume] = new GameObject("Resume");				_objUI[(int)UIIndex.Resume].layer = gameObject.layer;
		_objUI[(int)UIIndex.Resume].transform.parent = gameObject.transform;
		// Buttons are fixed offsets from the center in design units times scale: Resume 130,
		// Restart 8, Exit -106, Sound -202, Vib -280.
		_objUI[(int)UIIndex.Resume].transform.localPosition = new Vector3(0,
																			130 * MyUIScreen.scale,
																		0);
		_sUI[(int)UIIndex.Resume] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Resume], _sm, UI_game_menu.info, 4, true);
		
		
		_objUI[(int)UIIndex.Restart] = new GameObject("Restart");			_objUI[(int)UIIndex.Restart].layer = gameObject.layer;
		_objUI[(int)UIIndex.Restart].transform.parent = gameObject.transform;
		_objUI[(int)UIIndex.Restart].transform.localPosition = new Vector3(0,
																			8 * MyUIScreen.scale,
																		0);
		_sUI[(int)UIIndex.Restart] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Restart], _sm, UI_game_menu.info, 6, true);
		
		
		_objUI[(int)UIIndex.Exit] = new GameObject("Exit");					_objUI[(int)UIIndex.Exit].layer = gameObject.layer;
		_objUI[(int)UIIndex.Exit].transform.parent = gameObject.transform;
		_objUI[(int)UIIndex.Exit].transform.localPosition = new Vector3(0,
																		-106 * MyUIScreen.scale,
																		0);
		_sUI[(int)UIIndex.Exit] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Exit], _sm, UI_game_menu.info, 8, true);
		
		_objUI[(int)UIIndex.Sound] = new GameObject("Sound");				_objUI[(int)UIIndex.Sound].layer = gameObject.layer;
		_objUI[(int)UIIndex.Sound].transform.parent = gameObject.transform;
		_objUI[(int)UIIndex.Sound].transform.localPosition = new Vector3(0 * MyUIScreen.scale,
																			-202 * MyUIScreen.scale,
																			0);
		// Frame 2 is the sound-on look; InitPopupScene swaps it for 3 when sound is off.
		_sUI[(int)UIIndex.Sound] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Sound], _sm, UI_game_menu.info, 2, true);
		
		_objUI[(int)UIIndex.Vib] = new GameObject("Vib");					_objUI[(int)UIIndex.Vib].layer = gameObject.layer;
		_objUI[(int)UIIndex.Vib].transform.parent = gameObject.transform;
		_objUI[(int)UIIndex.Vib].transform.localPosition = new Vector3(0 * MyUIScreen.scale,
																		-280 * MyUIScreen.scale,
																		0);
		_sUI[(int)UIIndex.Vib] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Vib], _sm, UI_game_menu.info, 10, true);
		
	}
	
	/// <summary>
	/// Awake runs before the first OnEnable, so the sprite array is filled by then; visibility
	/// follows this component's enabled state through each sprite's hidden flag.
	/// </summary>
	void OnEnable() 
	{
		for(int i = 0 ; i < (int)UIIndex.Max ; i++)
		{
			_sUI[i].hidden = false;
		}
	}
	
	void OnDisable()
	{
		for(int i = 0 ; i < (int)UIIndex.Max ; i++)
		{
			_sUI[i].hidden = true;
		}
	}
	
	/// <summary>
	/// Runs on each opening: clears the close flag left from the last use, re-finds the camera and
	/// loading controller by path, and sets the Sound and Vib frames from the saved settings,
	/// hiding Vib when the device has vibration disabled.
	/// </summary>
	void InitPopupScene()
	{
		_bClosePopup = false;
		_camera = GameObject.Find("PopupScene").camera;
		
		_loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;
		
		// SetState(Menu) also clears _bCheckTimeout, so a timeout armed before the last close
		// cannot fire now.
		SetState(State.Menu);
		
		if(Document.nSoundOnOff == 1)
		{				
			UISpriteController.ChangeSprite(_sUI[(int)UIIndex.Sound], _sm, UI_game_menu.info, 2);	
		}
		else
		{
			UISpriteController.ChangeSprite(_sUI[(int)UIIndex.Sound], _sm, UI_game_menu.info, 3);
		}
		
		if(Document.bEnableVibrate)
		{
			if(Document.nVibrateOnOff == 1)
			{
				UISpriteController.ChangeSprite(_sUI[(int)UIIndex.Vib], _sm, UI_game_menu.info, 10);
			}
			else
			{
				UISpriteController.ChangeSprite(_sUI[(int)UIIndex.Vib], _sm, UI_game_menu.info, 11);
			}
		}
		else
		{
			UISpriteController.HideSprite(_sUI[(int)UIIndex.Vib]);
		}
	}
	
	void OutPopupScene()
	{	
	
		MyDebugMsg.Log("popupGameMenu >> OutPopupScene() call ");
	}
	
	
	
	
	// Update is called once per frame
	void Update () 
	{
		// Closing outranks everything else, and the return keeps input from being handled in the
		// same frame.
		if( _bClosePopup )
		{
			MyDebugMsg.Log("=========================================================");
			MyDebugMsg.Log("PopupGameMEnu >> call OffPopupScene()");
			MyDebugMsg.Log("=========================================================");
			PopupSceneManager.OffPopupScene(PopupSceneType.GameMenu);
			return;
		}
		
		// Fires once: ConfirmTimeOut is excluded and entering it clears _bCheckTimeout. Example: a
		// send at 10.0 s with a limit of 5 s triggers on the first frame after 15.0 s.
		if(Time.time - _fSendPacketTime > CNetwork.fLimitTime && _bCheckTimeout && _state != State.ConfirmTimeOut)
		{
			SetState(State.ConfirmTimeOut);
			return;
		}
		
		// Touches are ignored while any CPopupController popup is up or the loading animation
		// plays.
		if(CPopupController.popupOn || _loadingController.bAni)
			return;
			
		if(Input.touchCount > 0)
		{
			// Only the first touch is read, and only in Menu.
			if(_state == State.Menu)
			{
			
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					InputPressResult(Input.GetTouch(0).position);
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					InputMovedResult(Input.GetTouch(0).position);
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					InputEndedResult(Input.GetTouch(0).position);
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Canceled)
				{
					InputCanceledResult();
				}
			}
		}
	}
	
	/// <summary>
	/// Casts a ray from the touch through _camera against each child's collider within 100 units
	/// and keeps the first hit in UIIndex order.
	/// </summary>
	void InputPressResult(Vector3 input)
	{
		Ray ray = _camera.ScreenPointToRay(input);
		RaycastHit hit;
		
		
		int nHitIndex = -1;
		
		for(int i = 0 ; i < (int)UIIndex.Max ; i++)
		{
			if(_objUI[i].GetComponent("BoxCollider") as BoxCollider != null)
			{
				if((_objUI[i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100))
				{
					nHitIndex = i;
					break;
				}
			}
		}
		
		if(nHitIndex != -1)
		{
			// Toggles act on press rather than release and never set _bPress, so a later drag or
			// lift has no effect on them.
			if(nHitIndex == (int)UIIndex.Sound)
			{
				// (n+1)%2 flips 1 to 0 and 0 to 1; the frame is 2 when on and 3 when off, and the
				// settings file is saved right away.
				Document.nSoundOnOff = (Document.nSoundOnOff+1)%2;
				
				if(Document.nSoundOnOff == 1)
				{				
					UISpriteController.ChangeSprite(_sUI[(int)UIIndex.Sound], _sm, UI_game_menu.info, 2);	
				}
				else
				{
					UISpriteController.ChangeSprite(_sUI[(int)UIIndex.Sound], _sm, UI_game_menu.info, 3);
				}
								
				FileManager.Save(FileManagerType.SAVE);
			}
			else if(nHitIndex == (int)UIIndex.Vib)
			{
				// Same flip for vibration, with frame 10 for on and 11 for off, also saved at
				// once.
				Document.nVibrateOnOff = (Document.nVibrateOnOff+1)%2;
				
				if(Document.nVibrateOnOff == 1)
				{				
					UISpriteController.ChangeSprite(_sUI[(int)UIIndex.Vib], _sm, UI_game_menu.info, 10);	
				}
				else
				{
					UISpriteController.ChangeSprite(_sUI[(int)UIIndex.Vib], _sm, UI_game_menu.info, 11);
				}
				
				FileManager.Save(FileManagerType.SAVE);
			}
			else
			{
				// Other buttons only arm the press and move to the next frame, e.g. Resume's 4
				// becomes 5; the action waits for the touch to end on the same button.
				_bPress = true;
				_currentPressedUI = (UIIndex)nHitIndex;
				UISpriteController.ChangeSprite(_sUI[nHitIndex],  _sm, UI_game_menu.info,  _sUI[nHitIndex].uiIndex+1);
			}
		}
	}
	
	void InputMovedResult(Vector3 input)
	{
		if(_bPress)
		{
				
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hit;
			
			int nHitIndex = -1;
			
			for(int i = 0 ; i < (int)UIIndex.Max ; i++)
			{
				if(_objUI[i].GetComponent("BoxCollider") as BoxCollider != null)
				{
					if((_objUI[i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100))
					{
						nHitIndex = i;
						break;				
					}
				}
			}
			
			// Sliding off the pressed button, or onto another, cancels the press and steps the
			// frame back by one, so a later lift does nothing.
			if(nHitIndex == -1 || nHitIndex != (int)_currentPressedUI)
			{
				if(_currentPressedUI != UIIndex.Sound)
				{
					UISpriteController.ChangeSprite(_sUI[(int)_currentPressedUI],  _sm, UI_game_menu.info,  _sUI[(int)_currentPressedUI].uiIndex-1);
				}
				
				_bPress = false;
				
				_currentPressedUI = UIIndex.Max;
			}		
		}
	}
	
	void InputEndedResult(Vector3 input)
	{
		if(_bPress)
		{
				
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hit;
			
			int nHitIndex = -1;
			
			for(int i = 0 ; i < (int)UIIndex.Max ; i++)
			{
				if(_objUI[i].GetComponent("BoxCollider") as BoxCollider != null)
				{
					if((_objUI[i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100))
					{
						nHitIndex = i;
						break;				
					}
				}
			}
			
			// The action runs only when the release lands on the button the press began on; in
			// every case the press is cleared afterwards.
			if(nHitIndex != -1 && nHitIndex == (int)_currentPressedUI)
			{
				if(_currentPressedUI != UIIndex.Sound)
				{
					UISpriteController.ChangeSprite(_sUI[(int)_currentPressedUI],  _sm, UI_game_menu.info,  _sUI[(int)_currentPressedUI].uiIndex-1);
				}
				
				switch(_currentPressedUI)
				{
				// Resume acts directly; Restart and Exit only push confirmation popups, and the
				// state stays Menu until PopupResult gets the answer.
				case UIIndex.Resume:
					SetState(State.Resume);
					break;
				case UIIndex.Restart:
					CPopupController.PushPopup(CPopupInfo.Index.RestartGame);
					break;
				case UIIndex.Exit:
					CPopupController.PushPopup(CPopupInfo.Index.ExitGame);
					break;
				}
			}
			
			_bPress = false;
			
			_currentPressedUI = UIIndex.Max;
		}	
	}
	
	void InputCanceledResult()
	{
		if(_bPress)
		{
			// For a cancelled touch, restores the previous frame and clears the press.
			if(_currentPressedUI == UIIndex.Resume ||
				_currentPressedUI == UIIndex.Restart ||
				_currentPressedUI == UIIndex.Exit ||
				_currentPressedUI == UIIndex.Sound
				)
				
			{
				UISpriteController.ChangeSprite(_sUI[(int)_currentPressedUI],  _sm, UI_game_menu.info,  _sUI[(int)_currentPressedUI].uiIndex-1);
				_bPress = false;
				_currentPressedUI = UIIndex.Max;
			}			
		}
	}
	
	/// <summary>
	/// Single place where the flow changes state: it records the state, disarms the timeout, then
	/// runs the entry action. Some entries call SetState again, so one call can pass through
	/// several states, e.g. SendFinishForExit offline goes straight on to GoWaitRoom.
	/// </summary>
	void SetState(State newState)
	{
	
		_state = newState;
		
		_bCheckTimeout = false;
		
		switch(_state)
		{
		case State.Resume:
			
			CGame.gameState = CGame.GameState.Resume;
			
			_bClosePopup = true;
			
			break;
		
		case State.SendFinishForExit:
			
			// Resets the current run's score, level and combo to 0, 1 and 0 before anything else,
			// whether or not a packet is sent.
			SaveData.myInfo.singleGame.nCurrentGameScore = 0; 
			SaveData.myInfo.singleGame.nCurrentGameLevel = 1; 
			SaveData.myInfo.singleGame.nCurrentGameComboCnt = 0;
			
			if(Document.bOfflinePlay)
			{
				SetState(State.GoWaitRoom);
			}
			else
			{
				// Without a usable connection the exit proceeds locally; the break leaves the
				// switch so no packet is sent.
				if(Document.bOfflinePlay || !CNetworkController.IsNetworkEnable || !CNetworkController.IsConnected)
				{
					SetState(State.GoWaitRoom);				
					break;
				}
			
				// Online path: arm the timeout from now, show the loading animation, which also
				// blocks touches in Update, and send COMM_SINGLE_FINISH with a record whose last
				// argument is the whole seconds since GalrarexStatistic.fGameStartTime.
				_bCheckTimeout = true;
				_fSendPacketTime = Time.time;
			
				_loadingController.SetActive(true);
				CNetworkController.BeginSend(PacketMessageType.COMM_SINGLE_FINISH,
											SaveData.myInfo.singleGame.ConvertToBuffSingleRecord(	SaveData.myInfo.singleMission.GetNextMission(), 
																									0, 
																									(int)(Time.time - GalrarexStatistic.fGameStartTime)));
			}
			break;
		// Same reset and send as the exit path, but the reply leads to SendNewGame and the local
		// fallback goes to NewGameEffect.
		case State.SendFinishForNewGame:
			
			SaveData.myInfo.singleGame.nCurrentGameScore = 0; 
			SaveData.myInfo.singleGame.nCurrentGameLevel = 1; 
			SaveData.myInfo.singleGame.nCurrentGameComboCnt = 0;
			
			if(Document.bOfflinePlay)
			{
				SetState(State.NewGameEffect);
			}
			else
			{
				if(Document.bOfflinePlay || !CNetworkController.IsNetworkEnable || !CNetworkController.IsConnected)
				{
					SetState(State.NewGameEffect);	
					break;
				}
			
				_loadingController.SetActive(true);
				
				_bCheckTimeout = true;
				_fSendPacketTime = Time.time;
				
				CNetworkController.BeginSend(PacketMessageType.COMM_SINGLE_FINISH,
											SaveData.myInfo.singleGame.ConvertToBuffSingleRecord(	SaveData.myInfo.singleMission.GetNextMission(), 
																									0, 
																									(int)(Time.time - GalrarexStatistic.fGameStartTime)));
			}
			break;
		// Online, reached after the finish reply: sends COMM_SINGLE_START and waits for its reply.
		// The offline branch here resumes the timer, sets up an Arrange3 single game and switches
		// to the Game scene without the effect popup.
		case State.SendNewGame:
			if(Document.bOfflinePlay)
			{
				CGame._Timer.resumeTime();
			
				Document.myGameSlotItem.SetInfo(CGameSlotItemList._SingleStartIndex, 0);
				CGame.GameSetting(CGame.GameType.Arrange3, CGame.GameMode.Single);
				SceneManager.SetScene(SceneType.Game);
				
				_bClosePopup = true;
			}
			else
			{
				_loadingController.SetActive(true);
				
				_bCheckTimeout = true;
				_fSendPacketTime = Time.time;
				
				
				CNetworkController.BeginSend(PacketMessageType.COMM_SINGLE_START);
			}
			break;
		// Resumes the game timer and opens the SingleGameEffect popup scene; the flow continues
		// when RecvSingleGameEffect is called.
		case State.NewGameEffect:
			
			CGame._Timer.resumeTime();
			
			PopupSceneManager.OnPopupScene(PopupSceneType.SingleGameEffect);
			break;
		case State.NewGame:
			CGame.GameSetting(CGame.GameType.Arrange3, CGame.GameMode.Single);
			SceneManager.SetScene(SceneType.Game);
			
			_bClosePopup = true;
			break;
		// Resumes the timer, turns on the background animation and switches to the single wait
		// room scene; this popup closes on the next Update.
		case State.GoWaitRoom:
		
			CGame._Timer.resumeTime();
			
			SceneManager.script.bgAniController.SetActive(true);
			SceneManager.SetScene(SceneType.GameSingleWaitRoom);
			
			_bClosePopup = true;
			break;
			
		// Hides the loading animation if it is running and shows the NetworkTimeout popup; the
		// state stays ConfirmTimeOut, so menu touches stay ignored.
		case State.ConfirmTimeOut:
			_bCheckTimeout = false;
			
			if(_loadingController.bAni){ _loadingController.SetActive(false); }
			CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
			break;
		}
	}

	/// <summary>
	/// Acts only on received packets; the other connection states have empty branches.
	/// </summary>
	public void NetworkEventHandler()
	{
		if(CNetwork.state == NetState.Connected){}
		else if(CNetwork.state == NetState.FailConnect){}
		else if(CNetwork.state == NetState.Ready){}
		else if(CNetwork.state == NetState.SendError ||
				CNetwork.state == NetState.ReceiveError){}
		else if(CNetwork.state == NetState.Receive){

			// A finish reply in a state other than the two finish-send states only hides the
			// loading animation.
			if(	CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_SINGLE_FINISH )
			{
				_loadingController.SetActive(false);
			
				if(_state == State.SendFinishForExit)
				{				
					SetState(State.GoWaitRoom);
				}
				else if(_state == State.SendFinishForNewGame)
				{
					SetState(State.SendNewGame);
				}
			}
			else if(CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_SINGLE_START )
			{
				_loadingController.SetActive(false);
				
				GalrarexStatistic.SendSingleGameCount();
				
				SetState(State.NewGameEffect);
			}
			else if(	CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_LOGIN_ERR ||
						CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_ROOM_CREATE_ERR ||
						CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_ROOM_JOIN_ERR ||
						CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_ROOM_OUT_ERR ||
						CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_START_ERR ||
						CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_PLAYING_ERR ||
						CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_INVALID_ROOM_INFO ||
						CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_SINGLE_FINISH_ERR ||
						CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_SINGLE_START_ERR

				)
			{
				// Error payload layout: byte 0 is the code, byte 1 the message length, and the
				// text starts at byte 2; e.g. {7, 3, ...} reads code 7 and three bytes of text.
				int errCode = CNetwork.recvPacket.msg[0];
				
			  	string err = CNetUtil.BytesToString(CNetwork.recvPacket.msg, 2, CNetwork.recvPacket.msg[1]);
			   	
				// Disarms the timeout without leaving the current state; the OK answer to this
				// popup is handled in PopupResult, which returns to the title scene.
				_bCheckTimeout = false;
				
				_loadingController.SetActive(false);
				CPopupController.PushPopup(	CPopupInfo.Index.CommErrorPacket, 
											 "Error code["+errCode+"]\n" + err
											);
			}
			else if( CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_SAME_HUBID)
			{
				// This packet shows its own popup and leaves the state and timeout flag as they
				// are.
				if(_loadingController.bAni){ _loadingController.SetActive(false); }
				CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
			}
		}
	}
	
	
	/// <summary>
	/// Moves to NewGame, which sets up an Arrange3 single game, switches to the Game scene and
	/// closes this popup.
	/// </summary>
	public void RecvSingleGameEffect()
	{
		SetState(State.NewGame);
	}

	/// <summary>
	/// Maps popup answers back into the flow: Yes on Restart or Exit starts the matching
	/// finish-send state, No returns to Menu and so re-enables touches, and OK on a comm error
	/// clears the hub login and offline flags, disconnects, closes every popup scene and goes to
	/// the title. Other popups and answers are ignored here.
	/// </summary>
	public void PopupResult(CPopup popup)
	{
		if( popup.index == CPopupInfo.Index.RestartGame )
		{
			if(popup.result == CPopupInfo.Result.Yes)
			{
				SetState(State.SendFinishForNewGame);
			}
			else if(popup.result == CPopupInfo.Result.No)
			{
				SetState(State.Menu);
			}
		}
		else if( popup.index == CPopupInfo.Index.ExitGame )
		{
			if(popup.result == CPopupInfo.Result.Yes)
			{
				SetState(State.SendFinishForExit);
			}
			else if(popup.result == CPopupInfo.Result.No)
			{
				SetState(State.Menu);
			}
		}
		else if (popup.index == CPopupInfo.Index.CommErrorPacket)
		{
			if(popup.result == CPopupInfo.Result.Ok)
			{
				Document.bHubLogin = false;
				Document.bOfflinePlay = false;
			
				CNetworkController.Disconnect();
				
				PopupSceneManager.AllPopupSceneOff();
				
				SceneManager.SetScene(SceneType.Title);
			}			
		}
	}
}
