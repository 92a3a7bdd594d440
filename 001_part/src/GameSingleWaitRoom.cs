/*
 * Runs the single-player waiting room, where the player starts a solo game, opens the item shop
 * through the slot item button, adds friends and sorts the friend list. Update polls the first
 * touch, and the Input*Result methods turn a press, drag and release on a sprite button into an
 * action. SetState starts each action, whether a packet, a popup, a popup scene or a scene change.
 * NetworkEventHandler, PopupResult, ReturnPopupScene and the Recv* callbacks move the room on when
 * replies come back. _state, the press fields and _bCheckTimeout are shared across these paths, so
 * each action only begins from State.None and usually ends by returning there.
 */
using UnityEngine;
using System;

public class GameSingleWaitRoom : MonoBehaviour
{
	/// <summary>
	/// Steps the room can be in; None is the only state that accepts touch input in Update, and
	/// most flows return to it once their popup or reply is handled.
	/// </summary>
	private enum State
	{
		None,
        GoPrevScene,
        WaitHubFriendList,
        SendSlotItemInven,
        GoGameItemShop,
        PopupAd,
        SendStartGame,
        GoGameEffect,
        GoGame,
        OffLineConfirmPopup,
        OffLineLoginPopup,
        OffLineConstraintPopup,
        GoHubLogin,
        ConfirmTimeOut,
        Max
    }

    public SingleMyInfo _myInfoUI;
    public SingleSlotItemButton _slotItemButtonUI;

    private State _state = State.None;

    public Camera _camera;
    public SpriteManager _smUI;
    private GameObject[] _objUI;
    private Sprite[] _sUI;
    /// <summary>
    /// Slots of the _objUI, _sUI and _strUIName arrays; Max is the count. InputPressResult tests
    /// hit indices 3 and 4 as raw numbers, so those two entries must keep their positions.
    /// </summary>
    private enum UIIndex
    {
        ListBG,
        Play,
        AddFriend,
		FriendListSort,
        FriendListSortWeekly,
        NewMission,
		Cursor,
        Max
    }
    /// <summary>
    /// Button released on top of itself in InputEndedResult, kept so RecvRetryConnection can replay
    /// Play or AddFriend after a reconnect; Max means nothing is pending.
    /// </summary>
    private UIIndex _reservePressedUI = UIIndex.Max;
    /// <summary>
    /// Button currently held down; it is meaningful only while _bPress is true, and it is reset to
    /// Max whenever the press ends.
    /// </summary>
    private UIIndex _currentPressedUI = UIIndex.Max;
    /// <summary>
    /// True between a press on a non-sort button and its release, drag-off or cancel; the Moved,
    /// Ended and Canceled handlers do nothing while it is false.
    /// </summary>
    private bool _bPress = false;
    /// <summary>
    /// Set when the slot item button found no connection, so that RecvRetryConnection sends the
    /// inventory request instead of replaying a UI button.
    /// </summary>
    private bool _bPressSlotItem = false;

    public SingleFriendListView _friendListView;

    /// <summary>
    /// Result byte from decoding the friend info packet; zero means success.
    /// </summary>
    private byte _byServerResult;

    public Loading _loadingController;
    public NetMoneyUI _netMoney;

    public BackButton _uiBackButton;

    public GameObject _uiCursorRoot;
    public GameObject _uiCursorObject;

    public SpriteManager _smCursor;
    /// <summary>
    /// Time.time when the last packet that expects a reply was sent; Update compares it with
    /// CNetwork.fLimitTime.
    /// </summary>
    private float _fSendPacketTime;
    /// <summary>
    /// Arms the reply timeout in Update. SetState clears it on every call, and only the two sending
    /// states set it again.
    /// </summary>
    private bool _bCheckTimeout = false;
    
    /// <summary>
    /// Names for the created GameObjects. The array is sized by UIIndex.Max, so the initializer
    /// must list exactly one name per UIIndex entry in enum order.
    /// </summary>
    private string[] _strUIName = new string[(int)UIIndex.Max]{"List BG", "Play", "Add Friend", "FriendListSort", "FriendListSortWeekly", "NewMission", "Cursor"};

    void Start()
    {
    }

    /// <summary>
    /// Builds every button object once. Unity runs Awake before OnEnable, so _sUI already exists
    /// when OnEnable loops over it.
    /// </summary>
    void Awake()
    {
        CreateUI();
        _friendListView.CreateUI();
    }

    /// <summary>
    /// Shows every created sprite when the room is enabled; null slots are skipped because
    /// NewMission and Cursor get sprites only during the mission tutorial, and OnDisable hides the
    /// same set.
    /// </summary>
    void OnEnable()
    {
        for (int i = 0; i < (int)UIIndex.Max; i++)
        {
            if (_sUI[i] != null)
            {
                _sUI[i].hidden = false;
            }
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < (int)UIIndex.Max; i++)
        {
            if (_sUI[i] != null)
            {
                _sUI[i].hidden = true;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Checked before the loading and popup guard below, so a reply that never arrives still
        // raises the timeout popup while the loading animation is on; the state test stops it
        // firing again each frame.
        if (Time.time - _fSendPacketTime > CNetwork.fLimitTime && _bCheckTimeout && _state != State.ConfirmTimeOut)
        {
            SetState(State.ConfirmTimeOut);
            return;
        }

        // While loading, any popup scene, a friend battle or a popup is active, touches are
        // ignored, so buttons cannot be pressed underneath them.
        if (_loadingController.bAni || PopupSceneManager.bPopupSceneOn || SceneManager.script._friendBattle.bProcessingBattle || CPopupController.popupOn)
        {
            return;
        }

        // Input is read only when both this room and the friend list view are idle, and only the
        // first touch is used; Stationary frames call nothing.
        if (_state == State.None && _friendListView.state == SingleFriendListView.State.None)
        {
            if (Input.touchCount > 0)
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
                    InputCanceledResult(Input.GetTouch(0).position);
                }
            }
        }
    }

    /// <summary>
    /// Prepares the room on entry: it looks up shared UI objects, sets the background, music and
    /// character, clears any leftover press state and picks the starting state.
    /// </summary>
    void InitScene()
    {
        _myInfoUI = GameObject.Find("UI/MyInfo").GetComponent("SingleMyInfo") as SingleMyInfo;

        _camera = GameObject.Find("SpriteManager").camera;

        _loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;
        _netMoney = GameObject.Find("UI/MyMoney").GetComponent("NetMoneyUI") as NetMoneyUI;

        SceneManager.script.uiCommon.SetUI(SceneType.GameSingleWaitRoom);
        _loadingController.SetActive(false);
        _myInfoUI.SetActive(true);
        // The money display sits 80 and 6 scaled units in from the top-left corner of the screen,
        // using the screen half sizes from MyUIScreen.
        _netMoney.SetActive(true, new Vector3(-MyUIScreen.halfWidth + 80.0f * MyUIScreen.scale, MyUIScreen.halfHeight - 6.0f * MyUIScreen.scale, 0.0f));
        if (Document.bOfflinePlay)
        {
            _netMoney.SetActive(false);
        }

        // Offline play has no server inventory, so the game slot items are set from
        // CGameSlotItemList._SingleStartIndex with a count of 0.
        if (Document.bOfflinePlay)
        {
            Document.myGameSlotItem.SetInfo(CGameSlotItemList._SingleStartIndex, 0);
        }

        _slotItemButtonUI.SetActive(true);

        _slotItemButtonUI.UpdateSlotItem();

        _friendListView.InitScene();

        // The friend list is refreshed and re-sorted with the comparer already selected only when
        // online; ChangeFriendListSort would otherwise open the offline constraint popup.
        if (Document.bOfflinePlay == false)
        {
            Document.friendList.UpdateMyData();
            ChangeFriendListSort(Document.friendList.currentComparer);            
        }

        SceneManager.script.bgAniController.SetBG(eBGType.Menu, eBGSubType.WaitRoom);
        SceneManager.script.audio.PlayBGM(SoundBGMIndex.Menu);

        SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Walking, true);

        // Clears input left over from a previous visit so that a stale pressed button or a
        // deferred reconnect action is not replayed.
        _reservePressedUI = UIIndex.Max;
        _currentPressedUI = UIIndex.Max;
        _bPress = false;
        _bPressSlotItem = false;

        // The offline confirm popup appears only when offline and there was no previous scene; its
        // Ok result in PopupResult returns the room to None.
        if (Document.bOfflinePlay && SceneManager.prevSC == SceneType.None)
            SetState(State.OffLineConfirmPopup);
        else
            SetState(State.None);
    }


    /// <summary>
    /// Releases what CreateUI and InitScene set up: the buttons, the back button, the friend list
    /// view and the sprites this room created.
    /// </summary>
    void OutScene()
    {
        _slotItemButtonUI.Destroy();

        _uiBackButton.Destroy();

        _friendListView.OutScene();
        _myInfoUI.SetActive(false);

        _netMoney.SetActive(false);

        // Only slots that got a sprite are removed from the sprite manager and have their object
        // destroyed.
        for (int i = 0; i < _objUI.Length; i++)
        {
            if (_sUI[i] != null)
            {
                _smUI.RemoveSprite(_sUI[i]);
                GameObject.DestroyImmediate(_objUI[i]);
            }
        }        
    }


	/// <summary>
	/// Enters a state and performs its one-off action at once. Callers rely on this, for example
	/// the offline SendStartGame path recursing straight into GoGameEffect.
	/// </summary>
	void SetState(State newState)
	{
		_state = newState;

        // Cleared for every new state so a timeout armed by an earlier request cannot fire after
        // the room has moved on; SendSlotItemInven and the online SendStartGame re-arm it.
        _bCheckTimeout = false;
		switch (_state)
		{
			case State.None:
				break;
			case State.SendSlotItemInven:
                _loadingController.SetActive(true);
                _bCheckTimeout = true;
                _fSendPacketTime = Time.time;
                CNetworkController.BeginSend(PacketMessageType.COMM_MY_INFO_INVEN_SLOT);
				break;
			case State.GoGameItemShop:
                {
                    Document.SetGameItemShopType(eGameItemShopType.Single);
                    PopupSceneManager.OnPopupScene(PopupSceneType.GameItemShop);
                }
                break;
			case State.GoPrevScene:
				SceneManager.SetScene(SceneType.MainMenu);
				break;
            case State.PopupAd:
                PopupSceneManager.OnPopupScene(PopupSceneType.Ad);
                break;
			// Offline play skips the server start request and goes straight to the start effect;
			// online, the COMM_SINGLE_START reply in NetworkEventHandler leads to GoGameEffect.
			case State.SendStartGame:
                if (Document.bOfflinePlay)
                {
                    SetState(State.GoGameEffect);
                }
                else
                {
                    _loadingController.SetActive(true);
                    _bCheckTimeout = true;
                    _fSendPacketTime = Time.time;
                    CNetworkController.BeginSend(PacketMessageType.COMM_SINGLE_START);
                }
				break;

            case State.GoGameEffect:
                _loadingController.SetActive(false);
                PopupSceneManager.OnPopupScene(PopupSceneType.SingleGameEffect);
                break;
			case State.GoGame:
                CGame.GameSetting(CGame.GameType.Arrange3, CGame.GameMode.Single);
				SceneManager.SetScene(SceneType.Game);
				break;
            case State.OffLineConfirmPopup:
                CPopupController.PushPopup(CPopupInfo.Index.OfflineEnterMainmenu);
                break;
            case State.OffLineLoginPopup:
                CPopupController.PushPopup(CPopupInfo.Index.OfflineMenutouched);
                break;
            case State.OffLineConstraintPopup:
                CPopupController.PushPopup(CPopupInfo.Index.OfflineMenutouched);
                break;
            case State.GoHubLogin:
                GalrarexHub.Logout();
                SceneManager.SetScene(SceneType.Title);
                break;
            case State.WaitHubFriendList:
                Document.hubFriendList.Init();
                _loadingController.SetActive(true);
                break;
            // Hides the loading animation if it is still playing before the timeout popup is
            // pushed.
            case State.ConfirmTimeOut:
                _bCheckTimeout = false;
                if (_loadingController.bAni)
                {
                    _loadingController.SetActive(false);
                }

                CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
                break;

        }        
	}

    /// <summary>
    /// Handles a touch that has just begun: the my-info panel gets first claim, and then the
    /// buttons are hit-tested with a 160-unit ray against each BoxCollider.
    /// </summary>
    void InputPressResult(Vector3 input)
    {
        if (_myInfoUI.InputPressResult(input))
        {
            return;
        }

        int i = 0;
        Ray ray = _camera.ScreenPointToRay(input);
        RaycastHit hit;
        int hitSpriteIndex = -1;

        // The first collider hit in enum order wins; objects without a BoxCollider are skipped.
        for (i = 0; i < (int)UIIndex.Max; i++)
        {
            if (_objUI[i].GetComponent<BoxCollider>() != null && _objUI[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 160f))
            {
                hitSpriteIndex = i;
                break;
            }
        }

        if (hitSpriteIndex != -1)
        {
            // The two sort tabs act at once on press and never set _bPress, so they have no
            // release step; for example, a hit at index 4 selects the weekly score comparer.
            if (hitSpriteIndex == 3)
            {
                _bPress = false;
                SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
                ChangeFriendListSort(CFriendList.eComparerType.SingleScore);
            }
            else if (hitSpriteIndex == 4)
            {
                _bPress = false;
                SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
                ChangeFriendListSort(CFriendList.eComparerType.SingleWeeklyScore);
            }
            else
            {
                // Other buttons only switch to the sprite frame one after their own to show the
                // pressed look; the action waits for release in InputEndedResult.
                _bPress = true;
                _currentPressedUI = (UIIndex)hitSpriteIndex;
                UISpriteController.ChangeSprite(_sUI[hitSpriteIndex], _smUI, UI_room_single.info, (_sUI[hitSpriteIndex].uiIndex + 1));
            }
        }
    }

    /// <summary>
    /// Cancels a held button when the finger slides off it, restoring the previous sprite frame
    /// (uiIndex - 1) so it undoes the +1 from InputPressResult.
    /// </summary>
    void InputMovedResult(Vector3 input)
    {
        if (_bPress == true)
        {
            int i = 0;
            Ray ray = _camera.ScreenPointToRay(input);
            RaycastHit hit;
            int hitSpriteIndex = -1;

            for (i = 0; i < (int)UIIndex.Max; i++)
            {
                if (_objUI[i].GetComponent<BoxCollider>() != null && _objUI[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 160f))
                {
                    hitSpriteIndex = i;
                    break;
                }
            }

            // Dragging onto a different button also cancels; the press is not moved over to the
            // new button.
            if (hitSpriteIndex == -1 || hitSpriteIndex != (int)_currentPressedUI)
            {
                UISpriteController.ChangeSprite(_sUI[(int)_currentPressedUI], _smUI, UI_room_single.info, (_sUI[(int)_currentPressedUI].uiIndex - 1));
                _bPress = false;
                _currentPressedUI = UIIndex.Max;
            }
        }
    }

    /// <summary>
    /// Completes a press. The sprite is always restored, but the action runs only if the release
    /// lands on the same button that was pressed.
    /// </summary>
    void InputEndedResult(Vector3 input)
    {
        if (_bPress == true)
        {
            int i = 0;
            Ray ray = _camera.ScreenPointToRay(input);
            RaycastHit hit;
            int hitSpriteIndex = -1;

            for (i = 0; i < (int)UIIndex.Max; i++)
            {
                if (_objUI[i].GetComponent<BoxCollider>() != null && _objUI[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 160f))
                {
                    hitSpriteIndex = i;
                    break;
                }
            }

            // Restored before the hit check so that a release away from the button still leaves
            // the normal frame showing.
            UISpriteController.ChangeSprite(_sUI[(int)_currentPressedUI], _smUI, UI_room_single.info, (_sUI[(int)_currentPressedUI].uiIndex - 1));

            if (hitSpriteIndex != -1 && hitSpriteIndex == (int)_currentPressedUI)
            {
                _bPressSlotItem = false;
                // Remembered so that a reconnect started below can replay this same button in
                // RecvRetryConnection.
                _reservePressedUI = _currentPressedUI;

                switch (_currentPressedUI)
                {
                    case UIIndex.Play:
                        SceneManager.script.audio.PlayUI(SoundUIIndex.Select);

                        // Online without a working connection, a reconnect is started instead;
                        // when it finishes, RecvRetryConnection runs the reserved action.
                        if (Document.bOfflinePlay == false && (CNetworkController.IsNetworkEnable == false || CNetworkController.IsConnected == false))
                        {
                                SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorInsingle);
                        }
                        else
                        {
                            // Free iPhone builds show an ad first; when the ad popup scene closes,
                            // ReturnPopupScene moves on to SendStartGame.
                            if (Document.appType == eApplicationType.RealServer_iPhone_Free
                                || Document.appType == eApplicationType.TestServer_iPhone_Free)
                                SetState(State.PopupAd);
                            else
                                SetState(State.SendStartGame);
                        }
                        break;

                    case UIIndex.AddFriend:
                        SceneManager.script.audio.PlayUI(SoundUIIndex.Select);

                        if (Document.bOfflinePlay == false && (CNetworkController.IsNetworkEnable == false || CNetworkController.IsConnected == false))
                        {
                                SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorInsingle);
                        }
                        else
                        {
                            ProcessAddFriend();
                        }
                        break;
                }
            }

            _bPress = false;
            _currentPressedUI = UIIndex.Max;
        }
    }

    /// <summary>
    /// Only a cancelled press on Play is reset here; a cancelled press on any other button keeps
    /// _bPress set until a later Moved or Ended touch.
    /// </summary>
    void InputCanceledResult(Vector3 input)
    {
        if (_bPress == true && _currentPressedUI == UIIndex.Play)
        {
            UISpriteController.ChangeSprite(_sUI[(int)_currentPressedUI], _smUI, UI_room_single.info, (_sUI[(int)_currentPressedUI].uiIndex - 1));
            _bPress = false;
            _currentPressedUI = UIIndex.Max;
        }
    }

    /// <summary>
    /// Reacts to the shared network state. Errors drop the loading screen and timeout, and each
    /// received packet type advances the matching flow.
    /// </summary>
    public void NetworkEventHandler()
    {
        switch (CNetwork.state)
        {
            case NetState.Connected:
                break;

            case NetState.FailConnect:
                break;

            case NetState.Ready:
                break;

            // A send or receive error is handled like a timeout: the timer is disarmed, loading is
            // hidden and the timeout popup is shown.
            case NetState.SendError:
            case NetState.ReceiveError:
                _bCheckTimeout = false;
                _loadingController.SetActive(false);
                CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
                break;

            case NetState.Receive:
                // The inventory reply fills the player's inventory and copies its counts into the
                // game slot items before the item shop opens.
                if (CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_MY_INFO_INVEN_SLOT)
                {
                    Document.myInvenSlotItem.DecodeData(CNetwork.recvPacket.msg);
                    Document.myGameSlotItem.SetCount(Document.myInvenSlotItem);
                    SetState(State.GoGameItemShop);
                }
                else if (CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_FRIENDLIST_INFO)
                {
                    _loadingController.SetActive(false);

                    // The view gets 1 on a decode error; otherwise it gets the first byte of the
                    // message.
                    _byServerResult = Document.friendList.DecodeFriendInfo(CNetwork.recvPacket.msg);

                    if (_byServerResult != 0)
                    { // 에러 발생
                        _friendListView.RecvCommFriendInfo(1);
                    }
                    else
                    {
                        _friendListView.RecvCommFriendInfo(CNetwork.recvPacket.msg[0]);
                    }
                }
                else if (CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_FRIENDLIST_STATE)
                {
                    Document.friendList.DecodeUpdateFriendList(CNetwork.recvPacket.msg);

                    _friendListView.UpdateFriendList();
                }
                else if (CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_SINGLE_START)
                {

                    GalrarexStatistic.SendSingleGameCount();
                    SetState(State.GoGameEffect);
                }
                else if (CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_ERROR_CODE)
                {
                    // Error packet layout as read here: byte 0 is the code, byte 1 a string
                    // length, and the text starts at byte 2; for {5, 3, x, y, z} the popup shows
                    // code 5 and the 3 bytes x y z.
                    int iErrorCode = CNetwork.recvPacket.msg[0];
                    string strError = CNetUtil.BytesToString(CNetwork.recvPacket.msg, 2, CNetwork.recvPacket.msg[1]);
                    _bCheckTimeout = false;
                    _loadingController.SetActive(false);
                    CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket, "Error code[" + iErrorCode + "]\n" + strError);
                }
                else if (CNetwork.recvPacket.msgType == (byte)PacketMessageType.COMM_MULTI_LOGIN_ERROR)
                {
                    // 다른 곳에서 같은 Hub ID로 로그인했음
                    if (_loadingController.bAni)
                    {
                        _loadingController.SetActive(false);
                    }
                    CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
                }

        		break;


        }
    }

    /// <summary>
    /// Routes popup answers for this room. Most answers return to None, while hub login and error
    /// answers leave for the title scene.
    /// </summary>
    public void PopupResult(CPopup popup)
    {
        switch (popup.index)
        {
            // 친구추가 팝업(게스트 계정이기 때문에 친구 추가 못함)에서 확인을 보냄
            // 싱글 - 친구리스트 -> 게스트계정 친구추가 시도
        case (CPopupInfo.Index.GuestAddFriend_List):
            {
                // Choosing hub login as a guest disconnects, sets Document.bConnectDuplication,
                // logs out of the hub, closes every popup scene and returns to the title.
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
                    SetState(State.None);
                }

                break;
            }

        case (CPopupInfo.Index.OfflineEnterMainmenu):
            {
                if (popup.result == CPopupInfo.Result.Ok)
                {
                    SetState(State.None);
                }
                break;
            }
        // For the offline popups, HubLogin logs out and goes to the title through GoHubLogin, and
        // Later returns to None; any other result leaves the state unchanged.
        case (CPopupInfo.Index.OfflineBackfromsinglewaiting):
            {
                if (popup.result == CPopupInfo.Result.HubLogin)
                {
                    SetState(State.GoHubLogin);
                }
                else
                    if (popup.result == CPopupInfo.Result.Later)
                    {
                        SetState(State.None);
                    }

                break;
            }
        // The friend list view is told of the result first, since this popup can also be raised
        // from the view.
        case (CPopupInfo.Index.OfflineMenutouched):
            {
                _friendListView.RecvPopupResult(popup);
                if (popup.result == CPopupInfo.Result.HubLogin)
                {
                    SetState(State.GoHubLogin);
                }
                else
                    if (popup.result == CPopupInfo.Result.Later)
                    {
                        SetState(State.None);
                    }

                break;
            }
        // After a server error code, Ok clears auto login and offline play, then disconnects and
        // returns to the title.
        case (CPopupInfo.Index.CommErrorPacket):
            {
                if (popup.result == CPopupInfo.Result.Ok)
                {
                    Document.bHubLogin = false;//자동로그인 false -> 타이틀 가서 자동로그인 풀리도록
                    Document.bOfflinePlay = false; // 서버 연결이 가능했는데, 다른 Error Code 와 함께 여기로 온 거라면, 오프라인 플레이가 아님
                    CNetworkController.Disconnect();
                    SceneManager.SetScene(SceneType.Title);
                }
                break;
            }
        }
    }



	/// <summary>
	/// The back button starts a reconnect attempt and then leaves for the main menu at once through
	/// GoPrevScene.
	/// </summary>
	public void RecvPressedBackMessage()
	{
	    SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorInsingle);
		SetState(State.GoPrevScene);	
	}

	/// <summary>
	/// Accepted only when no popup is open and the room is idle. Offline shows the constraint
	/// popup, no connection defers through a reconnect, and otherwise the inventory request begins
	/// the path to the item shop.
	/// </summary>
	public void RecvPressedSlotItemButton()
	{
        if (CPopupController.popupOn == false && _state == State.None)
        {
            if (Document.bOfflinePlay)
            {
                SetState(State.OffLineConstraintPopup);
            }
            else
                if (CNetworkController.IsNetworkEnable == false || CNetworkController.IsConnected == false)
                {
                    _bPressSlotItem = true;
                    SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorInsingle);
                }
                else
                {
                    _bPressSlotItem = false;
                    SetState(State.SendSlotItemInven);
                }
        }
	}

    /// <summary>
    /// Called when a popup scene closes; it refreshes money (online only) and the friend list view,
    /// then continues according to which popup scene was open.
    /// </summary>
    public void ReturnPopupScene()
    {
        if (Document.bOfflinePlay == false)
        {
            _netMoney.UpdateMyMoney(SaveData.myInfo.nNetworkMoney);
        }
        _friendListView.SetActive(true);

        if (PopupSceneManager.currentPSC == PopupSceneType.GameItemShop)
        {
            SetState(State.None);
            _slotItemButtonUI.UpdateSlotItem();
        }
        else if (PopupSceneManager.currentPSC == PopupSceneType.AddFriend)
        {
            SetState(State.None);

            _uiBackButton.SetActive(false);

            Document.hubFriendList.SetGameFriend(Document.friendList);

            _friendListView.UpdateFriendList();
            _friendListView.InitScrollBar();
        }
        else if (PopupSceneManager.currentPSC == PopupSceneType.Ad || PopupSceneManager.currentPSC == PopupSceneType.RewardAd)
        {
            // Closing the ad is the step that actually starts the game, through SendStartGame.
            SetState(State.SendStartGame);
        }
        else if (PopupSceneManager.currentPSC == PopupSceneType.MissionPopup)
        {
            // When the mission tutorial is at step 1, the new-mission mark, the cursor and its
            // animation root are hidden, the step moves to 2 and the save file is written, so
            // CreateUI no longer builds them on later visits.
            if (Document.missionTutorial == 1)
            {
                UISpriteController.HideSprite(_sUI[(int)UIIndex.NewMission]);
                UISpriteController.HideSprite(_sUI[(int)UIIndex.Cursor]);
                _uiCursorRoot.SetActiveRecursively(false);
                Document.missionTutorial = 2;
	            FileManager.Save(FileManagerType.SAVE);
            }
            
            SetState(State.None);
        }
        else
        {
            SetState(State.None);
        }
    }
    
    /// <summary>
    /// Called when the start effect popup finishes; GoGame sets up an Arrange3 single game and
    /// loads the game scene.
    /// </summary>
    public void RecvSingleGameEffect()
    {
        SetState(State.GoGame);
    }
    
    /// <summary>
    /// Guest accounts get a popup offering hub login instead of friend adding. Full accounts
    /// request the hub user list, and RecvHubFriendList later opens the AddFriend popup scene.
    /// </summary>
    public void ProcessAddFriend()
    {
        if (Document.bOfflinePlay)
        {
            SetState(State.OffLineConstraintPopup);
        }
        else
        {
            if (GalrarexHub.IsLoginTempUser()) // 임시 계정(guest)일 때
            {//팝업 띄우기
                CPopupController.PushPopup(CPopupInfo.Index.GuestAddFriend_List);
            }
            else
            {
                // 정식 계정일 때, 허브 친구리스트를 갱신
                int ret = GalrarexHub.GetCreateUserList(1); //무조건 번들 1
                
                // On success the room waits in WaitHubFriendList with the loading screen on; a
                // failed request shows the failure popup and leaves the state unchanged.
                if (ret == WrpError.M_E_SUCCESS)
                {
                    SetState(State.WaitHubFriendList);

                }
                else
				{
						CPopupController.PushPopup(CPopupInfo.Index.FailedUpdateFriendFromHub);
				}
            }


        }
    }

    /// <summary>
    /// Continues ProcessAddFriend once the hub list is in: it hides loading and the back button and
    /// opens the AddFriend popup scene.
    /// </summary>
    public void RecvHubFriendList()
    {
        _loadingController.SetActive(false);
        _uiBackButton.SetActive(false);
        PopupSceneManager.OnPopupScene(PopupSceneType.AddFriend);
    }

    /// <summary>
    /// Called after a reconnect and replays the action that triggered it, checking the slot item
    /// button first and then the reserved Play or AddFriend press.
    /// </summary>
    public void RecvRetryConnection()
    {
        if (_bPressSlotItem == true)
        {
            _bPressSlotItem = false;
            SetState(State.SendSlotItemInven);
        }
        else
        {
            bool bCheck = false;

            // The reservation is cleared before replaying so that a second reconnect does not
            // repeat the action.
            switch (_reservePressedUI)
            {
            case UIIndex.Play:
                bCheck = true;
                _reservePressedUI = UIIndex.Max;

                if (Document.appType == eApplicationType.RealServer_iPhone_Free
                    || Document.appType == eApplicationType.TestServer_iPhone_Free)
                    SetState(State.PopupAd);
                else
                    SetState(State.SendStartGame);
                break;

            case UIIndex.AddFriend:
                bCheck = true;
                _reservePressedUI = UIIndex.Max;
                ProcessAddFriend();
                break;
            }

            // Nothing was pending, so the room simply returns to None.
            if(bCheck == false)
                SetState(State.None);
        }
    }
	
    /// <summary>
    /// Creates one child GameObject per UIIndex, on this object's layer, and attaches sprites to
    /// the ones used. Positions are computed from columns of UI_room_single.info and scaled by
    /// MyUIScreen.scale.
    /// </summary>
    void CreateUI()
    {
        _objUI = new GameObject[(int)UIIndex.Max];
        _sUI = new Sprite[(int)UIIndex.Max];

        int i;
        // Every slot gets a GameObject, but NewMission and Cursor get sprites only during the
        // tutorial, so those _sUI entries can stay null.
        for (i = 0; i < (int)UIIndex.Max; i++)
        {
            _objUI[i] = new GameObject(_strUIName[i]);
            _objUI[i].layer = gameObject.layer;
            _objUI[i].transform.parent = gameObject.transform;
        }

        _objUI[(int)UIIndex.ListBG].transform.localPosition = new Vector3((UI_room_single.info[(int)UIIndex.ListBG, 2] / 2 - 10) * MyUIScreen.scale, -10.0f * MyUIScreen.scale, 0.0f);
        _sUI[(int)UIIndex.ListBG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.ListBG], _smUI, UI_room_single.info, (int)UIIndex.ListBG, false);

        _objUI[(int)UIIndex.Play].transform.localPosition = new Vector3((UI_room_single.info[2, 2] / 2 + 42) * MyUIScreen.scale, 118.0f * MyUIScreen.scale, 0.0f);
        _sUI[(int)UIIndex.Play] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Play], _smUI, UI_room_single.info, 2, true);


        // AddFriend starts at the ListBG position, then moves 128 scaled units right and down by
        // an amount taken from column 3 of the ListBG and entry 73 rows.
        _objUI[(int)UIIndex.AddFriend].transform.localPosition = _objUI[(int)UIIndex.ListBG].transform.localPosition; 
        Vector3 vPos = _objUI[(int)UIIndex.AddFriend].transform.localPosition;
        vPos.x += 128.0f * MyUIScreen.scale;
        vPos.y += -(UI_room_single.info[(int)UIIndex.ListBG, 3] / 2 - UI_room_single.info[73, 3] - 4) * MyUIScreen.scale;
        _objUI[(int)UIIndex.AddFriend].transform.localPosition = vPos;
        _sUI[(int)UIIndex.AddFriend] = UISpriteController.AddSprite(_objUI[(int)UIIndex.AddFriend], _smUI, UI_room_single.info, 73, true);

        vPos = _objUI[(int)UIIndex.ListBG].transform.localPosition;
        vPos.x += -152.0f * MyUIScreen.scale;
        vPos.y += -(UI_room_single.info[(int)UIIndex.ListBG, 3] / 2 - UI_room_single.info[76, 3] / 2 - 16.5f) * MyUIScreen.scale;
        _objUI[(int)UIIndex.FriendListSort].transform.localPosition = vPos;
        _sUI[(int)UIIndex.FriendListSort] = UISpriteController.AddSprite(_objUI[(int)UIIndex.FriendListSort], _smUI, UI_room_single.info, 76, true);

        // The weekly tab is the score tab moved 136 scaled units to the right.
        vPos = _objUI[(int)UIIndex.FriendListSort].transform.localPosition;
        vPos.x += 136.0f * MyUIScreen.scale;
        _objUI[(int)UIIndex.FriendListSortWeekly].transform.localPosition = vPos;
        _sUI[(int)UIIndex.FriendListSortWeekly] = UISpriteController.AddSprite(_objUI[(int)UIIndex.FriendListSortWeekly], _smUI, UI_room_single.info, 78, true);

        if (Document.missionTutorial == 1)
        {
            // Screens 1024 pixels wide or wider use the larger offsets for the new-mission mark
            // and the cursor.
            if (Screen.width >= 1024)
            {
                _objUI[(int)UIIndex.NewMission].transform.localPosition = new Vector3(-416.0f * MyUIScreen.scale, -244.0f * MyUIScreen.scale, 0.0f);
            }
            else
            {
                _objUI[(int)UIIndex.NewMission].transform.localPosition = new Vector3(-376.0f * MyUIScreen.scale, -180.0f * MyUIScreen.scale, 0.0f);
            }

            _sUI[(int)UIIndex.NewMission] = UISpriteController.AddSprite(_objUI[(int)UIIndex.NewMission], _smUI, UI_room_single.info, 72, false);

            if (Screen.width >= 1024)
            {
                _uiCursorObject.transform.localPosition = new Vector3(-116.0f * MyUIScreen.scale, -244.0f * MyUIScreen.scale, 0.0f);
            }
            else
            {
                _uiCursorObject.transform.localPosition = new Vector3(-72.0f * MyUIScreen.scale, -180.0f * MyUIScreen.scale, 0.0f);
            }
            // The cursor sprite comes from its own sprite manager and the tutorial table, and is
            // attached to _uiCursorObject rather than to _objUI[Cursor].
            _sUI[(int)UIIndex.Cursor] = UISpriteController.AddSprite(_uiCursorObject, _smCursor, UI_tutorial_0.info, 12, false);

            _uiCursorRoot.animation.Play("font_couser_guide");

        }
    }

	/// <summary>
	/// Offline play only shows the constraint popup. Online, it sets the comparer, swaps the two
	/// tab sprites, sorts the list and redraws the view.
	/// </summary>
	void ChangeFriendListSort(CFriendList.eComparerType type)
	{
        if (Document.bOfflinePlay)
        {
            SetState(State.OffLineConstraintPopup);
        }
        else
        {
            Document.friendList.SetComparer(type);

            // The tabs are chosen from the comparer that is actually set afterwards, so the score
            // choice shows sprites 76/79 and any other comparer shows 77/78.
            if (Document.friendList.currentComparer == CFriendList.eComparerType.SingleScore)
            {
                UISpriteController.ChangeSprite(_sUI[(int)UIIndex.FriendListSort], _smUI, UI_room_single.info, 76);
                UISpriteController.ChangeSprite(_sUI[(int)UIIndex.FriendListSortWeekly], _smUI, UI_room_single.info, 79);
            }
            else
            {
                UISpriteController.ChangeSprite(_sUI[(int)UIIndex.FriendListSort], _smUI, UI_room_single.info, 77);
                UISpriteController.ChangeSprite(_sUI[(int)UIIndex.FriendListSortWeekly], _smUI, UI_room_single.info, 78);

            }

            // Sorting happens after the comparer change so that the view is redrawn in the new
            // order.
            Document.friendList.Sort();
            _friendListView.UpdateFriendList();
        }
	}

}
