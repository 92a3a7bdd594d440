/*
 * Runs the channel-selection popup for network play. InitPopupScene builds the sprites and text
 * once through CreateUI, which also loads each channel's grade range and descriptions. It then
 * sets each channel button to available, loser or locked from the player's saved grade, and shows
 * the current channel's details. Update feeds touches to the Input* handlers only in the Menu
 * state. Tapping a different channel only selects it; tapping the already-selected channel sends
 * COMM_UPDATE_CHANNEL. NetworkEventHandler passes the reply to SetState, and on success Update
 * closes the popup and switches to the network wait room on the next frame.
 */
using System;
using UnityEngine;

public class PopupChannel : MonoBehaviour
{
	/// <summary>
	/// Menu is the only state that accepts touch input; SendUpdateChannel arms the reply timeout,
	/// RecvUpdateChannel acts on the server result, and ConfirmTimeOut reports an expired wait.
	/// </summary>
	private enum State
	{
		Menu,
		SendUpdateChannel,
		RecvUpdateChannel,
		ConfirmTimeOut,
		
		Max,

	}

	/// <summary>
	/// Indexed by eButtonIdx, so the order must match that enum; Channel1..Channel4 are 1..4, which
	/// is why channel index = button index - 1 throughout.
	/// </summary>
	private string[] _strButtonName = { "back", "channel1", "channel2", "channel3", "channel4" };
	private enum eButtonIdx
	{
		Back,

		Channel1,
		Channel2,
		Channel3,
		Channel4,

		Max
	}
	/// <summary>
	/// Indexed by eUIIndex and must keep the same order and count (21 entries, equal to
	/// eUIIndex.Max).
	/// </summary>
	private string[] _strUIName = { "bg", "channel select",
									"channel name", "description",
									"grade1", "grade2", "grade3", "grade4", "grade5",
									"ChannelLoserBG1", "ChannelLoserBG2", "ChannelLoserBG3", "ChannelLoserBG4",
									"ChannelLockBG1", "ChannelLockBG2", "ChannelLockBG3", "ChannelLockBG4",
									"ChannelPreesedBG1", "ChannelPreesedBG2", "ChannelPreesedBG3", "ChannelPreesedBG4"};
	private enum eUIIndex
	{
		BG,
		ChannelSelect,

		ChannelName,
		ChannelDescription,
		ChannelGrade1,
		ChannelGrade2,
		ChannelGrade3,
		ChannelGrade4,
		ChannelGrade5,

		ChannelLoserBG1,
		ChannelLoserBG2,
		ChannelLoserBG3,
		ChannelLoserBG4,

		ChannelLockBG1,
		ChannelLockBG2,
		ChannelLockBG3,
		ChannelLockBG4,

		ChannelPreesedBG1,
		ChannelPreesedBG2,
		ChannelPreesedBG3,
		ChannelPreesedBG4,

		Max
	}
	/// <summary>
	/// Popup-scene camera used to turn touch positions into rays; it is looked up again in
	/// InitPopupScene.
	/// </summary>
	public Camera _camera;
	public Camera _textCamera;

	private GameObject[] _objButton;
	private Sprite[] _sButton;
	public SpriteManager _smButton;

	private GameObject[] _objUI;
	private Sprite[] _sUI;
	public SpriteManager _smUI;
	private UVAnimation _selectAni;

	/// <summary>
	/// Both button fields use eButtonIdx.Max to mean no button. _currentButton is the button held
	/// by the current touch, and _selectButton the channel button whose press may need the info
	/// panel redrawn.
	/// </summary>
	private eButtonIdx _selectButton;
	private eButtonIdx _currentButton;
	private bool _bPressButton;

	private State _state;
	private string[,] _strChannelDescriptipn1;
	private string[,] _strChannelDescriptipn2;
	/// <summary>
	/// Per channel, [c,0] is the lowest and [c,1] the highest grade allowed, both inclusive as
	/// GetChannelFromGrade compares them.
	/// </summary>
	private int[,] _nChannelMargin;
	/// <summary>
	/// Five grade slots; the value 5 marks an unused slot (see GetGradeFromChannel).
	/// </summary>
	private int[] _nChannelGrade;
	/// <summary>
	/// Per channel: 0 available, 1 grade above the range (loser), 2 grade below the range (locked).
	/// </summary>
	private int[] _nChannelStatus;
	private int _nCurrentChannel;          // select서버 보내기 용도
	/// <summary>
	/// First byte of the COMM_UPDATE_CHANNEL reply; 0 means the change was accepted.
	/// </summary>
	private byte _byServerResult;
	private float _fSendPacketTime;
	/// <summary>
	/// Only true while a channel update is awaiting its reply; Update compares Time.time with
	/// _fSendPacketTime only while this is set.
	/// </summary>
	private bool _bCheckTimeout;
	public Loading _loadingController;
	/// <summary>
	/// Set on a successful reply and handled by the next Update, so closing the scene happens in
	/// the frame loop and not inside the network callback.
	/// </summary>
	private bool _bClosePopup;

	private void Start()
	{

	}

	//create popup ui
	private void CreateUI()
	{
		#region Background + Table + Sliding Channel
		// One GameObject per eUIIndex entry, parented to the popup and on its layer.
		_objUI = new GameObject[(int)eUIIndex.Max];
		_sUI = new Sprite[(int)eUIIndex.Max];

		for (int i = 0; i < (int)eUIIndex.Max; i++)
		{
			//UI
			_objUI[i] = new GameObject(_strUIName[i]);
			_objUI[i].layer = gameObject.layer;
			_objUI[i].transform.parent = gameObject.transform;
		}

		//background
		_objUI[(int)eUIIndex.BG].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		_sUI[(int)eUIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.BG], _smUI, UI_channel.info, (int)eUIIndex.BG);

		//sliding channel
		_objUI[(int)eUIIndex.ChannelName].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		// Frame 8 is only a starting frame; SetChannelInformation switches it to 8 + current
		// channel.
		_sUI[(int)eUIIndex.ChannelName] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.ChannelName], _smUI, UI_channel.info, 8);

		//text
		SceneManager.script.textManager.SetTextConfig(new Color(0.0f, 0.0f, 0.0f),
													  TextAlignment.Left,
													  TextAnchor.UpperLeft,
													  TextManager.FontSize.Small);
		// The description is a text mesh and gets no sprite, so its _sUI slot stays null;
		// OutPopupScene checks for that. It is moved to the text camera's layer so that camera
		// renders it.
		SceneManager.script.textManager.AddTextMesh(_objUI[(int)eUIIndex.ChannelDescription], Document.currentLanguage, string.Empty,
													-394.0f + MyUIScreen.hHalfGap, -180.0f + MyUIScreen.hHalfGap / 2.0f);
		_objUI[(int)eUIIndex.ChannelDescription].transform.parent = gameObject.transform;
		_objUI[(int)eUIIndex.ChannelDescription].layer = _textCamera.gameObject.layer;

		//grade
		for (int i = (int)eUIIndex.ChannelGrade1; i <= (int)eUIIndex.ChannelGrade5; i++)
		{
			_objUI[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			// Frame = i - 1, so Grade1..Grade5 (indices 4..8) start on UI_channel frames 3..7;
			// SetChannelInformation later uses frame 3 + grade value.
			_sUI[i] = UISpriteController.AddSprite(_objUI[i], _smUI, UI_channel.info, ((int)eUIIndex.ChannelGrade1 - 1) + (i - (int)eUIIndex.ChannelGrade1));
		}
		#endregion

		#region Button + Select Channel + Locked Channel + Loser Channel
		//Button
		_objButton = new GameObject[(int)eButtonIdx.Max];
		_sButton = new Sprite[(int)eButtonIdx.Max];

		for (int i = 0; i < (int)eButtonIdx.Max; i++)
		{
			//Button
			_objButton[i] = new GameObject(_strButtonName[i]);
			_objButton[i].layer = gameObject.layer;
			_objButton[i].transform.parent = gameObject.transform;
		}

		//back button
		_objButton[(int)eButtonIdx.Back].transform.localPosition = new Vector3((UI_channel.info[0, 2] / 2 - UI_channel.info[1, 2] / 2 - 20) * MyUIScreen.scale,
																		 (UI_channel.info[0, 3] / 2 - UI_channel.info[1, 3] / 2 - 16) * MyUIScreen.scale,
																		 0.0f);
		// The back button uses UI_channel frame 1 on _smUI; its pressed look is frame uiIndex + 1,
		// and every release path subtracts 1 again.
		_sButton[(int)eButtonIdx.Back] = UISpriteController.AddSprite(_objButton[(int)eButtonIdx.Back], _smUI, UI_channel.info, (int)eUIIndex.ChannelSelect, true);


		//channel button
		float startX = -(float)(UI_channel_2.info[0, 2] * 2 + 52) * MyUIScreen.scale;

		//select
		for (int i = (int)eUIIndex.ChannelPreesedBG1; i <= (int)eUIIndex.ChannelPreesedBG4; i++)
		{
			startX += (UI_channel_2.info[0, 2] / 2 + 13) * MyUIScreen.scale;
			_objUI[i].transform.localPosition = new Vector3(startX, 56.0f * MyUIScreen.scale, 0.0f);
			// Pressed backgrounds sit at the same x positions as the channel buttons and start on
			// UI_channel frame 13.
			_sUI[i] = UISpriteController.AddSprite(_objUI[i], _smUI, UI_channel.info, 13);
			startX += (UI_channel_2.info[0, 2] / 2 + 13) * MyUIScreen.scale;
		}

		//channel button
		startX = -(float)(UI_channel_2.info[0, 2] * 2 + 52) * MyUIScreen.scale;

		//select
		for (int i = (int)eButtonIdx.Channel1; i <= (int)eButtonIdx.Channel4; i++)
		{
			startX += (UI_channel_2.info[0, 2] / 2 + 13) * MyUIScreen.scale;
			_objButton[i].transform.localPosition = new Vector3(startX, 56.0f * MyUIScreen.scale, 0.0f);
			// Channel buttons use UI_channel_2 frames 0..3 ((1 - 1) + (i - 1)).
			_sButton[i] = UISpriteController.AddSprite(_objButton[i], _smButton, UI_channel_2.info, ((int)eButtonIdx.Channel1 - 1) + (i - (int)eButtonIdx.Channel1), true);
			startX += (UI_channel_2.info[0, 2] / 2 + 13) * MyUIScreen.scale;
		}

		//loser , locked channel
		startX = -(float)(UI_channel_2.info[0, 2] * 2 + 52) * MyUIScreen.scale;		
		for (int i = 0; i <= 3; i++)
		{
			//Locked
			startX += (UI_channel_2.info[0, 2] / 2 + 13) * MyUIScreen.scale;
			// Loser (frame 12) and lock (frame 13) overlays share each button's position at z = -1
			// and live on _smButton, which OutPopupScene relies on when removing them.
			_objUI[((int)eUIIndex.ChannelLoserBG1) + i].transform.localPosition = new Vector3(startX, 56.0f * MyUIScreen.scale, -1.0f);
			_sUI[((int)eUIIndex.ChannelLoserBG1) + i] = UISpriteController.AddSprite(_objUI[((int)eUIIndex.ChannelLoserBG1) + i], _smButton, UI_channel_2.info, 
																					 12, true);
			_objUI[((int)eUIIndex.ChannelLockBG1) + i].transform.localPosition = new Vector3(startX, 56.0f * MyUIScreen.scale, -1.0f);
			_sUI[((int)eUIIndex.ChannelLockBG1) + i] = UISpriteController.AddSprite(_objUI[((int)eUIIndex.ChannelLockBG1) + i], _smButton, UI_channel_2.info, 
																					13, true);
			startX += (UI_channel_2.info[0, 2] / 2 + 13) * MyUIScreen.scale;
		}

		// select channel
		_objUI[(int)eUIIndex.ChannelSelect].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		// The select marker lives on _smButton, with frame 14 of UI_channel_2.
		_sUI[(int)eUIIndex.ChannelSelect] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.ChannelSelect], _smButton, UI_channel_2.info, 14, false);

		// Must run after the ChannelSelect sprite exists, because the animation is attached to it.
		CreateSelectUIAnimation();
		#endregion

		// Loads the grade ranges that SetChannelUI needs in InitPopupScene right after this
		// returns.
		ReadDataFile();
	}


	private void Update()
	{
		// Runs every frame, even while waiting for a reply, to keep the select marker bobbing.
		PlaySelectUIAnimation();

		// The state check prevents re-entering ConfirmTimeOut, and SetState also clears
		// _bCheckTimeout, so a timeout fires once per send.
		if (Time.time - _fSendPacketTime > (float)CNetwork.fLimitTime && _bCheckTimeout == true && _state != State.ConfirmTimeOut)
		{
			SetState(State.ConfirmTimeOut);

			return;
		}

		if (_bClosePopup == true)
		{
			_loadingController.SetActive(false);
			PopupSceneManager.OffPopupScene();
			SceneManager.SetScene(SceneType.GameNetWaitRoom);

			return;
		}

		//check value
		if (CPopupController.popupOn ||
			_loadingController.bAni == true)
			return;

		//touch input
		if (Input.touchCount > 0 && _state == State.Menu)
		{
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                InputPressResult(Input.GetTouch(0).position);
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                InputMovedResult(Input.GetTouch(0).position);
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                InputEndedResult(Input.GetTouch(0).position);
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                InputCanceledResult();
            }

        }


		#region Back key
		// Escape closes without sending anything and clears the channel-chosen flag, like the back
		// button.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Document.bSelectChannel = false;

			SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
			PopupSceneManager.OffPopupScene();
		}
		#endregion
	}

	private void OnEnable()
	{

	}

	private void OnDisable()
	{

	}

	public void InitPopupScene()
	{
		_bClosePopup = false;

		// Found before CreateUI because CreateUI assigns the description text to this camera's
		// layer.
		_textCamera = GameObject.Find("PopupScene/TextCamera").camera;

		//create popup
		if (_objUI == null)
		{
			CreateUI();
		}

		_camera = GameObject.Find("PopupScene").camera;
		_loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;

		//set
		_smButton.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);

		#region active false in the beginning
		//Loser, Locked
		for (int i = (int)eUIIndex.ChannelLoserBG1; i <= (int)eUIIndex.ChannelLockBG4; i++)
		{
			// This range covers both the loser and the lock overlays, which are consecutive in
			// eUIIndex.
			_sUI[i].hidden = true;
		}

		//pressed
		for (int i = (int)eUIIndex.ChannelPreesedBG1; i <= (int)eUIIndex.ChannelPreesedBG4; i++)
		{
			_sUI[i].hidden = true;
		}
		#endregion

		_sUI[(int)eUIIndex.ChannelSelect].PlayAnim(_selectAni);

		Document.bSelectChannel = false;
		// The saved channel must be 0..3, since it indexes the status arrays, buttons and frame
		// offsets.
		_nCurrentChannel = SaveData.myInfo.netGame.byChannel;
		// Needs _nChannelMargin from ReadDataFile and the saved grade to pick each button's frame.
		SetChannelUI();

		_selectButton = eButtonIdx.Max;
		_currentButton = eButtonIdx.Max;
		_bPressButton = false;

		_loadingController.SetActive(false);

		//channel guideline
		SetChannelInformation();

		//last state that push before
		SetState(State.Menu);
	}

	public void OutPopupScene()
	{
        _loadingController.SetActive(false);

        SceneManager.script.textManager.HideText(_objUI[(int)eUIIndex.ChannelDescription]);

		for (int i = 0; i < _objUI.Length; i++)
		{
			// Sprites are removed from the same manager that CreateUI added them to: ChannelSelect
			// and the loser/lock overlays from _smButton, all other sprites from _smUI; the
			// description slot has no sprite.
			if(_sUI[i] != null)
			{
				if (i == (int)eUIIndex.ChannelSelect ||
					(i >= (int)eUIIndex.ChannelLoserBG1 && i <= (int)eUIIndex.ChannelLockBG4))
					_smButton.RemoveSprite(_sUI[i]);
				else
					_smUI.RemoveSprite(_sUI[i]);
			}

			DestroyImmediate(_objUI[i]);
		}

		for (int i = 0; i < _objButton.Length; i++)
		{
			// The back button was added on _smUI and the channel buttons on _smButton.
			if (i == (int)eButtonIdx.Back)
				_smUI.RemoveSprite(_sButton[i]);
			else
				_smButton.RemoveSprite(_sButton[i]);

			DestroyImmediate(_objButton[i]);
		}
	}

	void SetState(State newState)
	{
		_state = newState;
		// Every transition clears the timeout flag; only SendUpdateChannel sets it again.
		_bCheckTimeout = false;

		switch (_state)
		{
		case State.SendUpdateChannel:
				byte[] data;

				_bCheckTimeout = true;
				_fSendPacketTime = Time.time;

				data = new byte[1];
				// The channel index travels as a single byte.
				data[0] = (byte)_nCurrentChannel;

				CNetworkController.BeginSend(PacketMessageType.COMM_UPDATE_CHANNEL, data);
				_loadingController.SetActive(true);

				break;
		case State.RecvUpdateChannel:
				if (_byServerResult == 0)
				{
					SaveData.myInfo.netGame.byChannel = (byte)_nCurrentChannel;
					Document.bSelectChannel = true;

					// The loading indicator stays on; Update turns it off when it closes the scene
					// on the next frame.
					_bClosePopup = true;
				}
				else
				{
					_loadingController.SetActive(false);
					// The player confirms this popup, and PopupResult then returns to Menu.
					CPopupController.PushPopup(CPopupInfo.Index.FailSelectChannel);					
				}
				
				break;
		case State.ConfirmTimeOut:
				_bCheckTimeout = false;
				_loadingController.SetActive(false);

				CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);

				break;
		}
	}

	public void NetworkEventHandler()
	{
		NetState state = CNetwork.state;

		switch (state)
		{
		case NetState.Connected:
			break;
		case NetState.FailConnect:
			break;
		case NetState.Ready:
			break;
		case NetState.Send:
			break;
		case NetState.SendError:
		case NetState.ReceiveError:
			_bCheckTimeout = false;
			_loadingController.SetActive(false);

			CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);

			break;
		case NetState.Receive:
			// Room updates are decoded into the shared room info while this popup is open, so it
			// stays current for the wait room.
			switch (CNetwork.recvPacket.msgType)
			{
			case (byte)PacketMessageType.NORM_ROOM_JOIN_OTHER:
					CNetwork.roomInfo.DecodeRoomJoinOther(CNetwork.recvPacket.msg);
					break;
			case (byte)PacketMessageType.NORM_ROOM_LEAVE_OTHER:
					CNetwork.roomInfo.DecodeRoomLeaveOther(CNetwork.recvPacket.msg);
					break;
			case (byte)PacketMessageType.NORM_ROOM_READY_OTHER:
					CNetwork.roomInfo.DecodeRoomReadyOther(CNetwork.recvPacket.msg);
					break;
			case (byte)PacketMessageType.NORM_ROOM_REGAME_OTHER:
					CNetwork.roomInfo.DecodeRoomRegameOther(CNetwork.recvPacket.msg);
					break;
			case (byte)PacketMessageType.NORM_ROOM_INOUT_SHOP:
			case (byte)PacketMessageType.NORM_ROOM_PAYMENT_COIN:
					CNetwork.roomInfo.DecodeRoomInOutShop(CNetwork.recvPacket.msg);
					break;
			case (byte)PacketMessageType.COMM_UPDATE_CHANNEL:
					//update process
					_byServerResult = CNetwork.recvPacket.msg[0];
					SetState(State.RecvUpdateChannel);
					break;
			case (byte)PacketMessageType.COMM_ERROR:
					Byte errorCode = CNetwork.recvPacket.msg[0];
					// Byte 0 is the error code, byte 1 the message length, and the message text
					// starts at byte 2.
					String errorMessage = CNetUtil.BytesToString(CNetwork.recvPacket.msg, 2, CNetwork.recvPacket.msg[1]);

					_bCheckTimeout = false;
					_loadingController.SetActive(false);
					CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket,
												"Error code[" + errorCode + "]\n" + 
												errorMessage);
					break;

			case (byte)PacketMessageType.COMM_LOGIN_BLOCKED:

					if (_loadingController.bAni == true)
					{
						_loadingController.SetActive(false);
					}

					CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
					break;
			}
			break;
		}
	}

	public void PopupResult(CPopup popup)
	{
		switch (popup.index)
		{
		case CPopupInfo.Index.FailSelectChannel:
			SetState(State.Menu);
			break;

		case CPopupInfo.Index.CommErrorPacket:
			// Confirming a communication error drops the connection and all popups and returns to
			// the title scene.
			if (popup.result == CPopupInfo.Result.Ok)
			{
				Document.bHubLogin = false;
				Document.bOfflinePlay = false;
				CNetworkController.Disconnect();

				PopupSceneManager.AllPopupSceneOff();
				SceneManager.SetScene(SceneType.Title);
			}
			break;
		}
	}

	/// <summary>
	/// Called after a reconnect: the pending channel is sent only if the player's grade still fits
	/// it.
	/// </summary>
	public void RecvRetryConnection()
	{
		if (_nChannelStatus[_nCurrentChannel] == 0)
		{
			//channel available
			SetState(State.SendUpdateChannel);
		}
		else
		{
			//not available (because grade diff)
			SetState(State.Menu);
		}
	}



	#region input handle
	void InputPressResult(Vector3 input)
	{
        // Rays are tested against each button's BoxCollider up to 160 units; the first hit in
        // eButtonIdx order wins, and buttons without a collider are skipped.
        Ray ray = _camera.ScreenPointToRay(input);
        RaycastHit hit = new RaycastHit();

		//processing
		int i;
		int nTouchIndex = -1;	// 터치한 인덱스
		for (i = 0; i < (int)eButtonIdx.Max; i++)
		{
			if(_objButton[i].GetComponent<BoxCollider>() !=null)
			{
				if (_objButton[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 160.0f))
				{
					nTouchIndex = i;
					break;
				}
			}

        }
		if (nTouchIndex != -1)
		{
			_bPressButton = true;
			_currentButton = (eButtonIdx)nTouchIndex;

			// Pressing Back only shows its pressed frame; the channel and menu change happen on
			// release.
			if (_currentButton == eButtonIdx.Back)
			{
				UISpriteController.ChangeSprite(_sButton[(int)eButtonIdx.Back], _smUI, UI_channel.info,
												_sButton[(int)eButtonIdx.Back].uiIndex + 1);
			}
			else
			{
				_selectButton = _currentButton;
				SetPressedChannelUI(_currentButton);
			}
		}
		else
		{
			// A touch that starts off every button clears the press, so the later Moved and Ended
			// phases do nothing.
			_bPressButton = false;
			_currentButton = eButtonIdx.Max;
			_selectButton = eButtonIdx.Max;
		}
	}

	void InputMovedResult(Vector3 input)
	{
		//processing
		if (_bPressButton == true)
		{
			int i;
			int nTouchIndex = -1;	// 터치한 인덱스
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hit = new RaycastHit();

			for (i = 0; i < (int)eButtonIdx.Max; i++)
			{
				if (_objButton[i].GetComponent<BoxCollider>() != null &&
					_objButton[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 160.0f))
				{
					nTouchIndex = i;
					break;
				}
			}

			// Staying on the same button keeps the press. Sliding off restores the normal look and
			// cancels the press for good, even if the finger comes back.
			if (nTouchIndex == (int)_currentButton)
			{
				return;
			}

			if (_currentButton == eButtonIdx.Back)
			{
				UISpriteController.ChangeSprite(_sButton[(int)eButtonIdx.Back], _smUI, UI_channel.info,
												_sButton[(int)eButtonIdx.Back].uiIndex - 1);                
            }
			else 
			{
                SetNormalChannelUI(_currentButton);
            }

			_bPressButton = false;
			_currentButton = eButtonIdx.Max;
			_selectButton = eButtonIdx.Max;
		}
	}

	void InputEndedResult(Vector3 input)
	{
		//processing
		if (_bPressButton == true)
		{
			int i;
			int nTouchIndex = -1;	// 터치한 인덱스
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hit = new RaycastHit();

			for (i = 0; i < (int)eButtonIdx.Max; i++)
			{
				if (_objButton[i].GetComponent<BoxCollider>() != null &&
					_objButton[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 160.0f))
				{
					nTouchIndex = i;
					break;
				}
			}
						
			// The normal look is restored before the result is decided, whether or not the release
			// lands on the pressed button.
			if (_currentButton == eButtonIdx.Back)
			{
				UISpriteController.ChangeSprite(_sButton[(int)eButtonIdx.Back], _smUI, UI_channel.info,
												_sButton[(int)eButtonIdx.Back].uiIndex - 1);                
            }
			else
			{
				SetNormalChannelUI(_currentButton);
            }

			if (nTouchIndex == (int)_currentButton)
			{
				if (_currentButton == eButtonIdx.Back)
				{
					Document.bSelectChannel = false;

					SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
					PopupSceneManager.OffPopupScene();
				}
				else
				{
					// The first tap on another channel only moves the selection and its details; a
					// second tap on the selected channel confirms it.
					if (_nCurrentChannel != ((int)_currentButton - 1))
					{
						_nCurrentChannel = ((int)_currentButton - 1);
						SetChannelInformation();
					}
					else
					{
						SetChannelInformation();
						SceneManager.script.audio.PlayUI(SoundUIIndex.Select);

						// Online play needs a live connection; otherwise a reconnect starts, and
						// RecvRetryConnection continues the send afterwards.
						if (Document.bOfflinePlay == false)
						{
							if (CNetworkController.IsNetworkEnable == false ||
								CNetworkController.IsConnected == false)
							{
								SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);

								return;
							}
						}

						// Loser and locked channels can be selected to view their details but are
						// never sent.
						if (_nChannelStatus[_nCurrentChannel] == 0)
						{
							//success
							SetState(State.SendUpdateChannel);
						}
					}
				}
			}

			// 상태 초기화
			_bPressButton = false;
			_currentButton = eButtonIdx.Max;
			_selectButton = eButtonIdx.Max;
		}
	}

	void InputCanceledResult()
	{
		//processing
		if (_bPressButton == true)
		{
			// A cancelled touch restores the button, and for a channel it redraws the current
			// channel's details.
			if (_currentButton == eButtonIdx.Back)
			{
				UISpriteController.ChangeSprite(_sButton[(int)eButtonIdx.Back], _smUI, UI_channel.info,
												_sButton[(int)eButtonIdx.Back].uiIndex - 1);
			}
			else
			{
                SetNormalChannelUI(_currentButton);
                SetChannelInformation();
            }

			// 상태 초기화
			_bPressButton = false;
			_currentButton = eButtonIdx.Max;
		}
	}
	#endregion

	void ReadDataFile()
	{
		// Every entry starts as an empty string so channels or languages missing from the XML
		// still show text.
		_strChannelDescriptipn1 = new string[(int)Document.Language.Max, (int)eChannelType.Max];
		_strChannelDescriptipn2 = new string[(int)Document.Language.Max, (int)eChannelType.Max];

		//initialize
		for (int i = 0; i < (int)Document.Language.Max; i++)
		{
			for (int j = 0; j < (int)eChannelType.Max; j++)
			{
				_strChannelDescriptipn1[i, j] = string.Empty;
				_strChannelDescriptipn2[i, j] = string.Empty;
			}
		}

		_nChannelMargin = new int[(int)eChannelType.Max, 2];
		_nChannelStatus = new int[(int)eChannelType.Max];
		_nChannelGrade = new int[5];

		//xml data
		XmlBalancing Config = new XmlBalancing("XML/channel");
		// Fills the grade ranges and both description tables from the XML/channel resource.
		Config.LoadChannelData(ref _nChannelMargin, ref _strChannelDescriptipn1, ref _strChannelDescriptipn2);
	}

	void SetChannelUI()
	{
		//channel status
		GetChannelFromGrade(SaveData.myInfo.netGame.byGrade, ref _nChannelStatus);

		for (int i = (int)eButtonIdx.Channel1; i <= (int)eButtonIdx.Channel4; i++)
		{
			// _nChannelStatus is indexed by channel (button - 1). Available buttons use frames
			// 0..3, and loser buttons use frames 10..13.
			if (_nChannelStatus[i - 1] == 0)
			{
				//available
				UISpriteController.ChangeSprite(_sButton[i], _smButton, UI_channel_2.info, ((int)eButtonIdx.Channel1 - 1) + (i - (int)eButtonIdx.Channel1));
			}
			else if (_nChannelStatus[i - 1] == 1)
			{
				//loser
				UISpriteController.ChangeSprite(_sButton[i], _smButton, UI_channel_2.info, 10 + (i - (int)eButtonIdx.Channel1));
			}
			else if (_nChannelStatus[i - 1] == 2)
			{
				//locked
				UISpriteController.ChangeSprite(_sButton[i], _smButton, UI_channel_2.info, 8 + (i - (int)eButtonIdx.Channel2));
			}
		}

		//back
		UISpriteController.HideSprite(_sButton[(int)eButtonIdx.Back]);
	}


	void SetPressedChannelUI(eButtonIdx idx)
	{
		// Available channels switch to their pressed frame, 4 + channel (frames 4..7); loser and
		// locked channels keep their frame and show their overlay instead.
		if (_nChannelStatus[(int)idx - 1] == 0)
		{
			//activation
			UISpriteController.ChangeSprite(_sButton[(int)idx], _smButton, UI_channel_2.info, 4 + ((int)idx - 1));
		}
		else if (_nChannelStatus[(int)idx - 1] == 1)
		{
			//loser
			_sUI[((int)eUIIndex.ChannelLoserBG1) + ((int)idx - 1)].hidden = false;
		}
		else if (_nChannelStatus[(int)idx - 1] == 2)
		{
			//lock
			_sUI[((int)eUIIndex.ChannelLockBG1) + ((int)idx - 1)].hidden = false;
		}

		//below
		_sUI[((int)eUIIndex.ChannelPreesedBG1) + ((int)idx - 1)].hidden = false;
		UISpriteController.ChangeSprite(_sUI[((int)eUIIndex.ChannelPreesedBG1) + ((int)idx - 1)], _smUI, UI_channel.info,
										12);
	}

	void SetNormalChannelUI(eButtonIdx idx)
	{
		if (_nChannelStatus[(int)idx - 1] == 0)
		{
			//activation
			UISpriteController.ChangeSprite(_sButton[(int)idx], _smButton, UI_channel_2.info, (int)eButtonIdx.Channel1 - 1 + ((int)idx - 1));
		}
		else if (_nChannelStatus[(int)idx - 1] == 1)
		{
			//loser
			_sUI[((int)eUIIndex.ChannelLoserBG1) + ((int)idx - 1)].hidden = true;
        }
		else if (_nChannelStatus[(int)idx - 1] == 2)
		{
			//lock
			_sUI[((int)eUIIndex.ChannelLockBG1) + ((int)idx - 1)].hidden = true;
        }

		//below
		_sUI[((int)eUIIndex.ChannelPreesedBG1) + ((int)idx - 1)].hidden = true;

		if (_selectButton == idx)
		{
			SetChannelInformation();
		}
	}

	void SetChannelInformation()
	{
		Vector3 tmpVec;
		int i;

		//slideing background
		tmpVec = new Vector3((UI_channel.info[0, 2] / -2 + 90) * MyUIScreen.scale,
							 (UI_channel.info[0, 3] / -2 + 142) * MyUIScreen.scale,
							  0.0f);
		tmpVec.x += UI_channel.info[8 + _nCurrentChannel, 2] / 2 * MyUIScreen.scale;
		tmpVec.y += UI_channel.info[8 + _nCurrentChannel, 3] / 2 * MyUIScreen.scale;
		_objUI[(int)eUIIndex.ChannelName].transform.localPosition = tmpVec;
		UISpriteController.ChangeSprite(_sUI[(int)eUIIndex.ChannelName], _smUI, UI_channel.info, 8 + _nCurrentChannel);

		//select channel
		tmpVec = _objButton[((int)eButtonIdx.Channel1) + _nCurrentChannel].transform.localPosition;
		// The marker sits 166 units (scaled) below the current button; PlaySelectUIAnimation
		// alternates it between 166 and 160.
		tmpVec.y -= 166.0f * MyUIScreen.scale;
		_objUI[(int)eUIIndex.ChannelSelect].transform.localPosition = tmpVec;
		_sUI[(int)eUIIndex.ChannelSelect].Transform();

		//text
		SceneManager.script.textManager.SetTextConfig(new Color(0.0f, 0.0f, 0.0f),
													  TextAlignment.Left,
													  TextAnchor.UpperLeft,
													  TextManager.FontSize.Small);
		SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, _objUI[(int)eUIIndex.ChannelDescription],
													   _strChannelDescriptipn1[(int)Document.currentLanguage, _nCurrentChannel] + "\n" +
													   _strChannelDescriptipn2[(int)Document.currentLanguage, _nCurrentChannel]);

		//grade
		GetGradeFromChannel((eChannelType)_nCurrentChannel, ref _nChannelGrade);

		// Counts slots that are not the 5 placeholder.
		int nGradeNum = 0;
		for (i = 0; i < _nChannelGrade.Length; i++)
		{
			if (_nChannelGrade[i] != 5)
				nGradeNum++;
		}

		//not active
		for (i = (int)eUIIndex.ChannelGrade1; i <= (int)eUIIndex.ChannelGrade5; i++)
		{
			_sUI[i].hidden = true;
		}

		float startX;

		//x 
		startX = (UI_channel.info[0, 2] / 2 - 66) * MyUIScreen.scale;
		startX -= (float)UI_channel.info[((int)eUIIndex.ChannelGrade1 - 1), 2] * (float)nGradeNum * MyUIScreen.scale;

		for (i = 0; i < nGradeNum; i++)
		{
			_sUI[(int)eUIIndex.ChannelGrade1 + i].hidden = false;

			startX += UI_channel.info[((int)eUIIndex.ChannelGrade1 - 1), 2] / 2 * MyUIScreen.scale;
			_objUI[(int)eUIIndex.ChannelGrade1 + i].transform.localPosition = new Vector3(startX, -154.0f * MyUIScreen.scale, 0.0f);
			UISpriteController.ChangeSprite(_sUI[(int)eUIIndex.ChannelGrade1 + i], _smUI, UI_channel.info,
											((int)eUIIndex.ChannelGrade1 - 1) + _nChannelGrade[i]);
			startX += (UI_channel.info[((int)eUIIndex.ChannelGrade1 - 1), 2] / 2 + 1) * MyUIScreen.scale;
		}
		
		//pressed BG
		for (i = (int)eUIIndex.ChannelPreesedBG1; i <= (int)eUIIndex.ChannelPreesedBG4; i++)
		{
			_sUI[i].hidden = true;
		}
		// Only the current channel's background is visible, on frame 13.
		_sUI[(int)eUIIndex.ChannelPreesedBG1 + _nCurrentChannel].hidden = false;
		UISpriteController.ChangeSprite(_sUI[((int)eUIIndex.ChannelPreesedBG1) + _nCurrentChannel], _smUI, UI_channel.info,
										13);

	}

	/// <summary>
	/// Example with a range of [10, 19]: grade 5 gives 2 (locked), 15 gives 0 (available) and 25
	/// gives 1 (loser).
	/// </summary>
	void GetChannelFromGrade(int grade, ref int[] channelStatus)
	{
		for (int i = 0; i < (int)eChannelType.Max; i++)
		{
			if (grade >= _nChannelMargin[i, 0] && grade <= _nChannelMargin[i, 1])
			{
				channelStatus[i] = 0;
			}
			else if (grade < _nChannelMargin[i, 0])
			{
				channelStatus[i] = 2;
			}
			else if (grade > _nChannelMargin[i, 1])
			{
				channelStatus[i] = 1;
			}
		}
	}

	void GetGradeFromChannel(eChannelType type, ref int[] channelGrade)
	{
		int i;
		int nMin = 0, nMax = 0;

		// Fills every slot with the 5 placeholder so unused slots are skipped by
		// SetChannelInformation.
		for (i = 0; i < channelGrade.Length; i++)
		{
			channelGrade[i] = 5;
		}

		// Integer division turns the grade bounds into icon values. For example, [10, 24] gives
		// nMin 2 and nMax 4, so the slots become 2, 3, 5, 5, 5. The loop needs nMax - nMin to be
		// at most the array's length of 5.
		nMin = _nChannelMargin[(int)type, 0] / 5;
		nMax = _nChannelMargin[(int)type, 1] / 5;

		for (i = 0; i < (nMax - nMin); i++)
		{
			channelGrade[i] = nMin + i;
		}
	}

	void CreateSelectUIAnimation()
	{
		int i;

		// All four frames use the same UV, frame 14's position, so the animation changes no image.
		// It serves as a 40 fps frame counter that PlaySelectUIAnimation reads to move the marker,
		// and loopCycles is -1.
		Vector2[] vt2Anim = new Vector2[4];
		for (i = 0; i < 4; i++)
		{
			vt2Anim[i] = _smButton.PixelCoordToUVCoord(new Vector2(UI_channel_2.info[14, 0],
																   UI_channel_2.info[14, 1]));
		}

		_selectAni = new UVAnimation();
		_selectAni.SetAnim(vt2Anim);
		_selectAni.framerate = 40;
		_selectAni.loopCycles = -1;

		_sUI[(int)eUIIndex.ChannelSelect].AddAnimation(_selectAni);
	}

	void PlaySelectUIAnimation()
	{
		Vector3 tmpVec;

		// Frame 0 places the marker 166 below the button and frame 2 places it 160 below; frames 1
		// and 3 leave it where it is, so it bobs 6 units (scaled) once per four-frame cycle.
		// Transform() applies the new position to the sprite.
		if (_sUI[(int)eUIIndex.ChannelSelect].curAnim.curFrame == 0)
		{
			//select channel
			tmpVec = _objButton[((int)eButtonIdx.Channel1) + _nCurrentChannel].transform.localPosition;
			tmpVec.y -= 166.0f * MyUIScreen.scale;
			_objUI[(int)eUIIndex.ChannelSelect].transform.localPosition = tmpVec;
			_sUI[(int)eUIIndex.ChannelSelect].Transform();
		}
		else if (_sUI[(int)eUIIndex.ChannelSelect].curAnim.curFrame == 2)
		{
			//select channel
			tmpVec = _objButton[((int)eButtonIdx.Channel1) + _nCurrentChannel].transform.localPosition;
			tmpVec.y -= 160.0f * MyUIScreen.scale;
			_objUI[(int)eUIIndex.ChannelSelect].transform.localPosition = tmpVec;
			_sUI[(int)eUIIndex.ChannelSelect].Transform();
		}
	}
}
