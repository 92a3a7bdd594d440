/*
 * A Unity popup for adding friends. It shows a scrollable list of hub users, each row with an add
 * button, plus a name text box that opens the on-screen keyboard and the current and maximum
 * friend counts. Awake builds every sprite once, and InitPopupScene resets the input state and
 * fills the list each time the popup opens. Update sends each phase of a single touch to the
 * press, move, end or cancel handler; a touch hits a top button, the text box, a row's add button,
 * or starts a drag of the list camera. SetState runs the request flow: it sends a length-prefixed
 * name, arms a timeout, and once NetworkEventHandler has the reply it shows a result popup, whose
 * dismissal in PopupResult returns to State.None.
 */
using UnityEngine;
using System.Collections;

public class PopupAddFriend : MonoBehaviour
{
    /// <summary>
    /// The order matches _strUI for object names and matches the UI_friend_list.info rows used
    /// directly for BG, Back and Scroll. Max sizes the arrays and also marks "no top button
    /// pressed" in _nPressUI.
    /// </summary>
    private enum UIIndex
    {
        BG = 0,
        Back,
        Add,
        Scroll,
        CurrentFriendNum1,
        CurrentFriendNum2,
        TotalFriendNum1,
        TotalFriendNum2,
        Max
    }

    /// <summary>
    /// Chooses whether a row index refers to Document.hubFriendList.hubList (All) or searchList
    /// (Search) in every hit test and send.
    /// </summary>
    private enum eListType
    {
        All = 0,
        Search,

        Max
    }

    /// <summary>
    /// Button looks applied by UserUI.ChangeStatus: NoneAdd shows the add sprite, Added the
    /// confirmed sprite, and Adding hides the button.
    /// </summary>
    private enum eSearchUserStatus
    {
        NoneAdd = 0,
        Added,
        Adding,

        Max
    }

    /// <summary>
    /// Update handles touches only in NoFriend, None and SearchResult; the send and complete states
    /// are reached only through SetState.
    /// </summary>
    private enum State
    {
        None = 0,
        InputName,              // 새친구 찾기 이름을 입력중
        SendAddFriendSearch,    // 새친구 찾기 이름을 입력하여 서버에 보냄.
        CompleteAddFriendSearch,// 서버의 응답을 받음.
        WaitSearch,             // 새친구 찾기의 경우 대면 서버에 응답을 기다림.
        SearchResult,           // 새친구 찾기의 응답을 성공적으로 받음.
        SendAddFriend,
        CompleteAddFriend,
        NoFriend,               // 친구가 없음을 보여줌
        ConfirmTimeOut,
        Max
    }

    // 친구추가 버튼 이미지의 UI_friend_list.info 인덱스
    private const int AddButtonInfoIndex = 7;

    // 친구추가 서버 응답 코드
    private const byte AddFriendOk = 0;
    /// <summary>
    /// The first byte of a MsgFriendAdd reply. SetState maps each of these to its own popup, and
    /// any other value falls to UnknownError.
    /// </summary>
    private const byte AddFriendErrNotExistUser = 1;
    private const byte AddFriendErrAlreadyExist = 2;
    private const byte AddFriendErrFriendListFull = 3;
    private const byte AddFriendErrMyId = 4;
    private const byte AddFriendErrGuestUser = 6;

    // 수신 패킷 타입
    private const byte MsgSameHubIdLogin = 2;
    /// <summary>
    /// Compared against CNetwork.recvPacket.msgType in NetworkEventHandler; other types are ignored
    /// there.
    /// </summary>
    private const byte MsgCommError = 3;
    private const byte MsgFriendList = 50;
    private const byte MsgFriendAdd = 52;

    public SpriteManager _smUI;
    /// <summary>
    /// Both arrays are indexed by UIIndex. The four digit slots get their sprites in Awake and are
    /// later repositioned by UISpriteController.DrawNumber.
    /// </summary>
    private GameObject[] _objUI;
    private Sprite[] _sUI;
    /// <summary>
    /// One name per UIIndex below Max (8 entries); Awake reads this up to Max - 1, so a new UIIndex
    /// value needs a name here.
    /// </summary>
    private string[] _strUI =
    {
        "BG",
        "Back",
        "Add",
        "Scroll",
        "CurrentFriendNum1",
        "CurrentFriendNum2",
        "TotalFriendNum1",
        "TotalFriendNum2",
    };

    /// <summary>
    /// Has a BoxCollider but no sprite; it only detects presses that open the keyboard.
    /// </summary>
    private GameObject _objTextBox;
    public Font _font;
    public Font _font2;
    public Font _font3;

    public SpriteManager _smSearchUser;
    public GameObject _objListRoot;
    private eListType _currentListType;
    /// <summary>
    /// A pool of UserUI rows that SetList grows to the list length; when the list is shorter, the
    /// surplus rows are hidden, not removed.
    /// </summary>
    private ArrayList _arUserUI;
    /// <summary>
    /// The number of rows visible without scrolling. The scrollbar and a scroll range appear only
    /// when the list is longer than this.
    /// </summary>
    private int _nMaxViewListCount = 6;
    /// <summary>
    /// A single TextMesh holding every visible name joined by newlines, not one text per row.
    /// </summary>
    public TextMesh _textUserName;
    private GameObject _objProgress;
    private Sprite _spriteProgress;
    private UVAnimation _aniProgress;

    public Camera _uiCamera;
    public Camera _listCamera;
    /// <summary>
    /// The row count of the current list type; it bounds the list hit tests and decides whether
    /// scrolling is possible.
    /// </summary>
    private int _currentListCount;
    /// <summary>
    /// Release inertia is lerped over this many seconds of normalised time.
    /// </summary>
    private const float _inertiaDuration = 0.5f;

    private bool _bPress;
    /// <summary>
    /// UIIndex.Max means no top button is held.
    /// </summary>
    private UIIndex _nPressUI;

    private bool _bListPress;
    /// <summary>
    /// -1 means no row button is held. Otherwise it indexes both _arUserUI and the list chosen by
    /// _currentListType, and SetState reuses it when sending.
    /// </summary>
    private int _nPressListIndex;
    private bool _bScrollMoved;
    /// <summary>
    /// Pixels per second measured from the last move event to the release, truncated to an integer
    /// in InputEndedResult.
    /// </summary>
    private float _scrollVelocity;
    private float _timeTouchPhaseEnded;
    private float _timeTouchDelta;
    /// <summary>
    /// The finger's y at the previous move event; each drag step moves the camera by the difference
    /// from it.
    /// </summary>
    private float _scrollInputPreviousDelta;

    private Vector3 _inputPressedPos;
    private float _inputPressedY;
    private float _inputEndedY;
    /// <summary>
    /// _minCameraY is the top (starting) camera y and _maxCameraY the lowest allowed. With 10 rows,
    /// 6 visible and rows 64 units tall at scale 1, _maxCameraY is 0 - 4 * 64 = -256.
    /// </summary>
    private float _minCameraY;
    private float _maxCameraY;
    private float _ListCameraHeight;

    /// <summary>
    /// _scrollMinY is the thumb's top y and _scrollMaxY its lower limit, so _scrollMaxY is the
    /// smaller value in MoveScroll's clamp.
    /// </summary>
    private Vector3 _scrollInitPos;
    private float _scrollMinY;
    private float _scrollMaxY;
    private float _scrollMovePixel;

    public GUISkin _guiSkin;
    private int _characterSize = 16;
    private string _inputFriendName = string.Empty;             // 입력한 친구이름.
    private GameObject _objInputFriendName;
    private TouchScreenKeyboard _keyboard;
    public TextMesh _textErrorMsg;
    private State _state;
    /// <summary>
    /// Written by NetworkEventHandler before it calls SetState, which reads it in the complete
    /// states.
    /// </summary>
    private byte _byServerResult;

    // 터치패드 타임 체크
    private float _fSendPacketTime;
    /// <summary>
    /// While set, Update raises ConfirmTimeOut once more than CNetwork.fLimitTime seconds have
    /// passed since _fSendPacketTime; SetState clears it on every transition.
    /// </summary>
    private bool _bCheckTimeout;

    // loading
    public Loading _loading;

    private void Start()
    {

    }

    private void Awake()
    {
        // Runs once per instance. The objects and sprites made here are reused on every open, and
        // InitPopupScene only refreshes their data.
        _objUI = new GameObject[(int)UIIndex.Max];
        _sUI = new Sprite[(int)UIIndex.Max];
        int i;

        // Creates one child object for every UIIndex, including the digit slots, all on this
        // object's layer.
        for (i = 0; i < (int)UIIndex.Max; i++)
        {
            _objUI[i] = new GameObject(_strUI[i]);
            _objUI[i].layer = gameObject.layer;
            _objUI[i].transform.parent = gameObject.transform;
        }

        // BG is offset left by half its scaled width, so its right edge sits at
        // MyUIScreen.halfWidth; every other element is placed relative to BG.
        _objUI[(int)UIIndex.BG].transform.localPosition = new Vector3(MyUIScreen.halfWidth - (UI_friend_list.info[(int)UIIndex.BG, UI_friend_list.WIDTH] / 2 * MyUIScreen.scale), 0.0f, 0.0f);
        _sUI[(int)UIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG], _smUI, UI_friend_list.info, (int)UIIndex.BG);

        Vector3 pos = _objUI[(int)UIIndex.BG].transform.localPosition;
        // Puts Back in BG's top-right corner, inset 20 units horizontally and 10 vertically before
        // scaling.
        pos.x += ((UI_friend_list.info[(int)UIIndex.BG, UI_friend_list.WIDTH] / 2) - (UI_friend_list.info[(int)UIIndex.Back, UI_friend_list.WIDTH] / 2) - 20) * MyUIScreen.scale;
        pos.y += ((UI_friend_list.info[(int)UIIndex.BG, UI_friend_list.HEIGHT] / 2) - (UI_friend_list.info[(int)UIIndex.Back, UI_friend_list.HEIGHT] / 2) - 10) * MyUIScreen.scale;
        _objUI[(int)UIIndex.Back].transform.localPosition = pos;
        _sUI[(int)UIIndex.Back] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Back], _smUI, UI_friend_list.info, (int)UIIndex.Back, true);

        pos = _objUI[(int)UIIndex.BG].transform.localPosition;
        // The Add button takes its size and sprite from AddButtonInfoIndex instead of its UIIndex
        // value.
        pos.x += ((UI_friend_list.info[(int)UIIndex.BG, UI_friend_list.WIDTH] / 2) - (UI_friend_list.info[AddButtonInfoIndex, UI_friend_list.WIDTH] / 2) - 32) * MyUIScreen.scale;
        pos.y += ((UI_friend_list.info[(int)UIIndex.BG, UI_friend_list.HEIGHT] / 2) - (UI_friend_list.info[AddButtonInfoIndex, UI_friend_list.HEIGHT])- 52) * MyUIScreen.scale;
        _objUI[(int)UIIndex.Add].transform.localPosition = pos;
        _sUI[(int)UIIndex.Add] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Add], _smUI, UI_friend_list.info, AddButtonInfoIndex, true);

        pos = _objUI[(int)UIIndex.BG].transform.localPosition;
        pos.x += ((UI_friend_list.info[(int)UIIndex.BG, UI_friend_list.WIDTH] / 2) - (UI_friend_list.info[(int)UIIndex.Scroll, UI_friend_list.WIDTH] / 2) - 38) * MyUIScreen.scale;
        // The thumb starts 114 scaled units above BG's centre, and its travel runs from there down
        // to 204 scaled units below BG's centre.
        pos.y += 114.0f * MyUIScreen.scale;
        _scrollInitPos = pos;
        _scrollMinY = pos.y;
        _scrollMaxY = _objUI[(int)UIIndex.BG].transform.localPosition.y - (51 * 4) * MyUIScreen.scale;
        _objUI[(int)UIIndex.Scroll].transform.localPosition = pos;
        _sUI[(int)UIIndex.Scroll] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Scroll], _smUI, UI_friend_list.info, (int)UIIndex.Scroll, true);

        _objTextBox = new GameObject("TextBox");
        _objTextBox.layer = gameObject.layer;
        _objTextBox.transform.parent = gameObject.transform;

        // The text box collider is 364 by 60 scaled units and has zero depth; only its rectangle
        // matters for raycasts.
        pos = _objUI[(int)UIIndex.BG].transform.localPosition;
        pos.x -= (32 * 2) * MyUIScreen.scale;
        pos.y += ((UI_friend_list.info[(int)UIIndex.BG, UI_friend_list.HEIGHT] / 2) - 120) * MyUIScreen.scale - MyUIScreen.hHalfGap;
        _objTextBox.transform.localPosition = pos;
        _objTextBox.AddComponent("BoxCollider");
        (_objTextBox.GetComponent("BoxCollider") as BoxCollider).size = new Vector3(182.0f * 2.0f * MyUIScreen.scale, 60.0f * MyUIScreen.scale, 0.0f);

        // The digit slots start as the Num0 sprite; UpdateFriendsCount sets their actual digits
        // and positions.
        for (i = (int)UIIndex.CurrentFriendNum1; i <= (int)UIIndex.TotalFriendNum2; i++)
        {
            _sUI[i] = UISpriteController.AddSprite(_objUI[i], _smUI, UI_friend_list.info, (int)UI_friend_list.Index.Num0);
        }

        _objProgress = new GameObject("progress");
        _objProgress.transform.parent = _objListRoot.transform;
        _objProgress.layer = _objListRoot.layer;
        _spriteProgress = UISpriteController.AddSprite(_objProgress, _smSearchUser, UI_friend_list.info, (int)UI_friend_list.Index.Progress1);
        // Builds one UV frame per info row from Progress1 to Progress8 inclusive by converting
        // each row's pixel X and Y to UV coordinates.
        Vector2[] uv = new Vector2[(int)UI_friend_list.Index.Progress8 - (int)UI_friend_list.Index.Progress1 + 1];
        for (i = 0; i <= (int)UI_friend_list.Index.Progress8 - (int)UI_friend_list.Index.Progress1; i++)
        {
            uv[i] = _smSearchUser.PixelCoordToUVCoord(new Vector2(UI_friend_list.info[(int)UI_friend_list.Index.Progress1 + i, UI_friend_list.X], UI_friend_list.info[(int)UI_friend_list.Index.Progress1 + i, UI_friend_list.Y]));
        }
        _aniProgress = new UVAnimation();
        _aniProgress.SetAnim(uv);
        // Frames advance at 10 per second. SendAddFriend starts the animation, and
        // CompleteAddFriend pauses and hides it.
        _aniProgress.framerate = 10.0f;
        _aniProgress.loopCycles = -1;
        _spriteProgress.AddAnimation(_aniProgress);

        _arUserUI = new ArrayList();

        // Shows the typed name. Update rewrites its text while the keyboard is active.
        _objInputFriendName = new GameObject("InputFriendName");
        SceneManager.script.textManager.SetTextConfig(new Color(0.0f, 0.0f, 0.0f), TextAlignment.Left, TextAnchor.UpperLeft, TextManager.FontSize.Small);
        SceneManager.script.textManager.AddText(_objInputFriendName, string.Empty, 220.0f * MyUIScreen.hScale + MyUIScreen.halfGap * 2.0f + MyUIScreen.hHalfGap * 2.0f, 56.0f * MyUIScreen.hScale + MyUIScreen.hHalfGap / 2.0f);
        _objInputFriendName.layer = gameObject.layer;
        _objInputFriendName.transform.parent = gameObject.transform;
    }
    
    /* 팝업씬이 시작되면 데이터를 갱신한다. */ 
    public void InitPopupScene()
    {
        // The UI camera and loading overlay are looked up on every open, so both objects must
        // exist by then.
        _uiCamera = GameObject.Find("PopupScene").camera;
        _loading = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;

        UpdateFriendsCount();

        _listCamera.transform.localPosition = new Vector3(0.0f * MyUIScreen.scale, 0.0f * MyUIScreen.scale, 0.0f);
        // The list camera renders only this pixel rectangle, which InputPressResult also uses to
        // decide whether a touch falls on the list. Min and max Y start equal, so no scrolling is
        // possible until SetList computes the range.
        _listCamera.pixelRect = new Rect(220.0f * MyUIScreen.scale + MyUIScreen.halfGap * 2.0f + MyUIScreen.hHalfGap * 3.0f, 42.0f * MyUIScreen.scale + MyUIScreen.hHalfGap, 234.0f * MyUIScreen.scale, (10 * 19) * MyUIScreen.scale);
        _listCamera.orthographicSize = _listCamera.pixelRect.height;
        _minCameraY = _listCamera.transform.localPosition.y;
        _maxCameraY = _minCameraY;

        _bPress = false;
        _nPressUI = UIIndex.Max;

        _bListPress = false;
        _bScrollMoved = false;
        _nPressListIndex = -1;

        _inputFriendName = string.Empty;
        _keyboard = null;
        UISpriteController.HideSprite(_spriteProgress);

        // With an empty hub list only the message is shown and SetList is not run, so no rows are
        // built on this open.
        if (Document.hubFriendList.hubList.Count == 0)
        {
            SetState(State.NoFriend);
        }
        else
        {
            _textErrorMsg.gameObject.active = false;
            _currentListType = eListType.All;
            SetList();
            SetState(State.None);
        }

        // Resets the camera to the top and shows or hides the thumb for the new row count.
        InitScroll();
    }

    public void OutPopupScene()
    {
        // Rows stay in the pool hidden and are shown again by SetList or UpdateList on the next
        // open.
        _textErrorMsg.gameObject.active = false;

        for (int i = 0; i < _arUserUI.Count; i++)
        {
            (_arUserUI[i] as UserUI).Hide();
        }
    }

    private void SetState(State state)
    {
        _state = state;

        // Every transition disarms the timeout first; only the two send states arm it again.
        _bCheckTimeout = false;

        switch (_state)
        {
            case State.NoFriend:
                _textErrorMsg.gameObject.active = true;

                if (Screen.width >= 1024)
                {
                    Vector3 pos = _textErrorMsg.gameObject.transform.localPosition;
                    pos.y += 140.0f;
                    _textErrorMsg.gameObject.transform.localPosition = pos;
                }
               
                _textErrorMsg.text = LoadingOtherText.strMsg[(int)(Document.currentLanguage), 3];
                _textErrorMsg.gameObject.renderer.material.color = new Color(0.0f, 0.0f, 0.0f);
                // Integer division: a screen 1024 wide gives 1024 / 460 = 2, so the size becomes
                // 32; any width below 460 gives 0.
                _textErrorMsg.characterSize = _characterSize * (Screen.width / 460);
                break;

            case State.None:
                _currentListType = eListType.All;
                UpdateList();
                break;

            case State.WaitSearch:
                break;

            case State.SendAddFriendSearch:
                // Closes the on-screen keyboard before sending so Update stops copying its text.
                if (_keyboard != null)
                {
                    if (_keyboard.active == true)
                    {
                        _keyboard.active = false;
                        _keyboard = null;
                    }
                }

                // An empty name sends nothing and leaves the state at SendAddFriendSearch.
                // Otherwise the packet is one length byte followed by the name bytes, with one
                // byte per character allowed for; "abc" gives [3, a, b, c], four bytes.
                if (_inputFriendName != string.Empty)
                {
                    byte[] msg;
                    int nIndex = 0;

                    _bCheckTimeout = true;
                    _fSendPacketTime = Time.time;
                    msg = new byte[_inputFriendName.Length + 1];
                    msg[nIndex] = (byte)(_inputFriendName.Length);
                    nIndex++;
                    CNetUtil.StringToBytes(_inputFriendName).CopyTo(msg, nIndex);
                    CNetworkController.BeginSend(PacketMessageType.COMM_FRIEND_ADD, msg);

                    // The loading overlay stays up until CompleteAddFriendSearch hides it, and
                    // Update ignores touches while it animates.
                    _loading.SetActive(true);
                }
                break;

            case State.SearchResult:
                // Fills searchList from the hub list using the typed name, then redraws the rows
                // from it.
                _currentListType = eListType.Search;
                Document.hubFriendList.GetSearchList(_inputFriendName);
                UdateSearchList();
                break;

            case State.SendAddFriend:
                {
                    // Sends the pressed row's name in the same length-prefixed COMM_FRIEND_ADD
                    // format as a search. The name comes from hubList or searchList according to
                    // the current list type.
                    byte[] msg;
                    int nIndex = 0;

                    _bCheckTimeout = true;
                    _fSendPacketTime = Time.time;

                    if (_currentListType == eListType.All)
                    {
                        msg = new byte[Document.hubFriendList.GetHubFriend(_nPressListIndex).name.Length + 1];
                        msg[nIndex] = (byte)(Document.hubFriendList.GetHubFriend(_nPressListIndex).name.Length);
                        nIndex++;
                        CNetUtil.StringToBytes(Document.hubFriendList.GetHubFriend(_nPressListIndex).name).CopyTo(msg, nIndex);
                    }
                    else
                    {
                        msg = new byte[Document.hubFriendList.GetSearchFriend(_nPressListIndex).name.Length + 1];
                        msg[nIndex] = (byte)(Document.hubFriendList.GetSearchFriend(_nPressListIndex).name.Length);
                        nIndex++;
                        CNetUtil.StringToBytes(Document.hubFriendList.GetSearchFriend(_nPressListIndex).name).CopyTo(msg, nIndex);
                    }

                    CNetworkController.BeginSend(PacketMessageType.COMM_FRIEND_ADD, msg);

                    // 버튼위에 프로그래스바가 돌아감.
                    UISpriteController.ShowSprite(_spriteProgress);
                    // Puts the progress animation over the pressed row's button and hides the
                    // button until the reply arrives.
                    UISpriteController.Transform(_spriteProgress, (_arUserUI[_nPressListIndex] as UserUI).objButton.transform.localPosition);
                    _spriteProgress.PlayAnim(_aniProgress);

                    UISpriteController.HideSprite((_arUserUI[_nPressListIndex] as UserUI).spriteButton);
                }
                break;

            case State.CompleteAddFriendSearch:
            case State.CompleteAddFriend:
                // Both reply states share the result handling below. Only the search flow had the
                // loading overlay, and only the row flow had the progress animation, so each state
                // undoes just its own.
                int nIndex2;

                // 텍스트를 업데이트
                if (_state == State.CompleteAddFriendSearch)
                {
                    _loading.SetActive(false);
                }
                else
                {
                    UpdateFriendsCount();

                    // 버튼을 불로 둘러싼 애니키니를 숨김.
                    _spriteProgress.PauseAnim();
                    UISpriteController.HideSprite(_spriteProgress);

                    UISpriteController.ShowSprite((_arUserUI[_nPressListIndex] as UserUI).spriteButton);
                }

                switch (_byServerResult)
                {
                    case AddFriendOk:
                        // On success, the hub list's game-friend flags are refreshed from
                        // Document.friendList.
                        Document.hubFriendList.UpdateGameFriend(Document.friendList);

                        if (_state == State.CompleteAddFriendSearch)
                        {
                            // The search flow has no pressed row, so it looks up the typed name's
                            // index in the hub list and marks that row only if the pool has one.
                            nIndex2 = Document.hubFriendList.GetIndex(_inputFriendName);
                            if (nIndex2 >= 0 && nIndex2 < _arUserUI.Count)
                            {
                                (_arUserUI[nIndex2] as UserUI).ChangeStatus(eSearchUserStatus.Added);
                            }
                        }
                        else
                        {
                            (_arUserUI[_nPressListIndex] as UserUI).ChangeStatus(eSearchUserStatus.Added);
                        }

                        CPopupController.PushPopup(CPopupInfo.Index.SuccessAddFriend);
                        break;

                    case AddFriendErrNotExistUser:
                        CPopupController.PushPopup(CPopupInfo.Index.CannotFindFriend);
                        break;

                    case AddFriendErrAlreadyExist:
                        CPopupController.PushPopup(CPopupInfo.Index.AlreadyFriend);
                        break;

                    case AddFriendErrFriendListFull:
                        CPopupController.PushPopup(CPopupInfo.Index.MaxFriendReach);
                        break;

                    case AddFriendErrMyId:
                        CPopupController.PushPopup(CPopupInfo.Index.CannotAddYourself);
                        break;
                        
					case AddFriendErrGuestUser:
                        CPopupController.PushPopup(CPopupInfo.Index.CannotAddGuestFriend);
                        break;

                    default:
                        CPopupController.PushPopup(CPopupInfo.Index.UnknownError);
                        break;
                }

                // The typed name is cleared after any reply, so another search needs new input.
                _inputFriendName = string.Empty;
                break;

            case State.ConfirmTimeOut:
                // A popup is shown and the state remains ConfirmTimeOut, which keeps the timeout
                // check in Update from firing again.
                _bCheckTimeout = false;
                CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);

                break;
        }
    }

    private void Update()
    {
        // While a released drag is in progress and there is not exactly one touch, this block
        // eases the list and returns, so nothing later in Update runs that frame.
        if (_bScrollMoved == true && Input.touchCount != 1)
        {
            if (_scrollVelocity != 0)
            {
                // t is elapsed time over 0.5 s, and Lerp clamps it to 1. For example, a velocity
                // of 600 with t = 0.5 gives 300 px/s, multiplied by deltaTime for this frame. The
                // block ends when t reaches _inertiaDuration and then clamps the camera.
                float t = (Time.time - _timeTouchPhaseEnded) / _inertiaDuration;
                float frameVelocity = Mathf.Lerp(_scrollVelocity, 0, t);
                MovePageCamera(frameVelocity * Time.deltaTime);

                if (t >= _inertiaDuration)
                {
                    _scrollVelocity = 0;
                    _bScrollMoved = false;
                    EndedMovePageCamera();
                }
            }
            return;
        }

        // Fires only while a request is armed and only once, because entering ConfirmTimeOut
        // clears the flag.
        if (Time.time - _fSendPacketTime > CNetwork.fLimitTime && _bCheckTimeout == true && _state != State.ConfirmTimeOut)
        {
            SetState(State.ConfirmTimeOut);
            return;
        }
        
        // Leaving the search view: once the typed name is empty, the full list is rebuilt.
        if (_state == State.SearchResult && _inputFriendName == string.Empty)
        {
            SetState(State.None);
            return;
        }

        // 키보드가 열린 상태
        if (_keyboard != null)
        {
            if (_keyboard.active == true)
            {
                _inputFriendName = _keyboard.text;
                SceneManager.script.textManager.SetTextConfig(new Color(0.0f, 0.0f, 0.0f), TextAlignment.Left, TextAnchor.UpperLeft, TextManager.FontSize.Small);
                SceneManager.script.textManager.ChangeText(_objInputFriendName, _inputFriendName);
                SceneManager.script.textManager.ChangeText(_objInputFriendName, TextManager.FormatGUIText(_objInputFriendName.guiText, 160.0f * MyUIScreen.scale));

                if (_keyboard.done == true && _inputFriendName != string.Empty)
                {
                    SetState(State.SendAddFriendSearch);
                }
            }
        }

        // Touch input is blocked while any popup is open or the loading overlay animates; the
        // keyboard polling above still runs.
        if (CPopupController.popupOn == true)
        {
            return;
        }

        if (_loading.bAni == true) return;

        if (_state == State.NoFriend || _state == State.None || _state == State.SearchResult)
        {
            if (Input.touchCount > 0)
            {
                // Only the first touch is read. Each phase goes to one handler, and the handlers
                // share the press flags set on Began.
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
        }

        // Escape closes the popup without checking the state, even while a request is pending.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
            PopupSceneManager.OffPopupScene();
        }
    }

    private void InputPressResult(Vector3 input)
    {
        // Hit test priority: top buttons first, then the text box, then the list area. The first
        // match wins.
        Ray ray = _uiCamera.ScreenPointToRay(input);
        RaycastHit hit;
        int nPress = -1;
        int i;

        for (i = 0; i < (int)UIIndex.Max; i++)
        {
            // Only objects carrying a BoxCollider can be hit; the others are skipped.
            if(_objUI[i].GetComponent("BoxCollider") != null && (_objUI[i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f))
            {
                nPress = i;
                break;
            }
        }

        // 버튼이 눌림.
        if (nPress != -1)
        {
            _bPress = true;
            _nPressUI = (UIIndex)nPress;
            // The pressed look is the next info row (uiIndex + 1). Move, end and cancel restore it
            // with uiIndex - 1, so each press must be undone exactly once.
            UISpriteController.ChangeSprite(_sUI[(int)_nPressUI], _smUI, UI_friend_list.info, _sUI[(int)_nPressUI].uiIndex + 1);
        }
        // 텍스트박스가 눌림
        else if ((_objTextBox.GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f))
        {
            // Opens the keyboard with the current name so editing continues from it.
            _keyboard = TouchScreenKeyboard.Open(_inputFriendName, TouchScreenKeyboardType.Default, true, false, false, false);

            _bScrollMoved = false;
            _bPress = false;
        }
        // 버튼 리스트가 눌림
        else if (input.x <= _listCamera.pixelRect.xMax && input.x >= _listCamera.pixelRect.xMin &&
                     input.y <= _listCamera.pixelRect.yMax && input.y >= _listCamera.pixelRect.yMin && _currentListCount > 0)
        {
            nPress = -1;
            ray = _listCamera.ScreenPointToRay(input);
            _nPressListIndex = -1;
            _bListPress = false;
            _bScrollMoved = false;

            // 친구가 있으면
            if (_currentListType == eListType.All)
            {
                for (i = 0; i < _currentListCount; i++)
                {
                    // Rows that are already game friends have no clickable add button, so they are
                    // skipped here.
                    if(Document.hubFriendList.GetHubFriend(i).bGameFriend == false &&
                       (_arUserUI[i] as UserUI).objButton.GetComponent<BoxCollider>().Raycast(ray, out hit, 100.0f))
                    {
                        nPress = i;
                        break;
                    }
                }

                if (nPress != -1)
                {
                    _bListPress = true;
                    _nPressListIndex = (int)nPress;
                    UISpriteController.ChangeSprite((_arUserUI[_nPressListIndex] as UserUI).spriteButton, _smSearchUser, UI_friend_list.info, ((UserUI)_arUserUI[_nPressListIndex]).spriteButton.uiIndex + 1);
                }
            }
            else if(_currentListType == eListType.Search)
            {
                for (i = 0; i < _currentListCount; i++)
                {
                    if (Document.hubFriendList.GetSearchFriend(i).bGameFriend == false &&
                        (_arUserUI[i] as UserUI).objButton.GetComponent<BoxCollider>().Raycast(ray, out hit, 100.0f))
                    {
                        nPress = i;
                        break;
                    }
                }

                if (nPress != -1)
                {
                    _bListPress = true;
                    _nPressListIndex = (int)nPress;
                    UISpriteController.ChangeSprite((_arUserUI[_nPressListIndex] as UserUI).spriteButton, _smSearchUser, UI_friend_list.info, ((UserUI)_arUserUI[_nPressListIndex]).spriteButton.uiIndex + 1);
                }
            }

            // 다른 컨포넌트가 눌리지 않았으면
            if (_bListPress == false)
            {
                _bScrollMoved = true;
                _inputPressedY = input.y;
                _scrollInputPreviousDelta = input.y;
                _scrollVelocity = 0;
                _inputPressedPos = input;

                _bPress = false;                                         // 위에 생성된 버튼에 효과 제거
                _nPressUI = UIIndex.Max;
            }
        }
    }

    private void InputMovedResult(Vector3 input)
    {
        // BG가 눌려있으면
        if (_bPress == true)
        {
            Ray ray = _uiCamera.ScreenPointToRay(input);
            RaycastHit hit;

            if (_nPressUI != UIIndex.Max && _objUI[(int)_nPressUI].GetComponent("BoxCollider") != null && (_objUI[(int)_nPressUI].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f) == true)
            {
                /*
                 * 별다른 것을 하지 않음.
                 */
            }
            else
            {
                UISpriteController.ChangeSprite(_sUI[(int)_nPressUI], _smUI, UI_friend_list.info, _sUI[(int)_nPressUI].uiIndex - 1);

                _bPress = false;
                _nPressUI = UIIndex.Max;
            }
        }
        else
        {
            Ray ray;
            RaycastHit hit;
            // 친구목록에서 해당 버튼이 눌려있으면.
            if (_bListPress == true)
            {
                ray = _listCamera.ScreenPointToRay(input);

                // 친구가 있으면
                if (_currentListType == eListType.All)
                {
                    // Dragging off a pressed row button cancels the press and restores its sprite,
                    // but a drag already started still scrolls.
                    if (Document.hubFriendList.GetHubFriend(_nPressListIndex).bGameFriend == false &&
                        (_arUserUI[_nPressListIndex] as UserUI).objButton.GetComponent<BoxCollider>().Raycast(ray, out hit, 100.0f) == true)
                    {
                        /*
                         * 별다른 것을 하지 않음.
                         */
                    }
                    else
                    {
                        _bListPress = false;
                        UISpriteController.ChangeSprite((_arUserUI[_nPressListIndex] as UserUI).spriteButton, _smSearchUser, UI_friend_list.info, ((UserUI)_arUserUI[_nPressListIndex]).spriteButton.uiIndex - 1);
                        _nPressListIndex = -1;
                    }
                }
                else if(_currentListType == eListType.Search)
                {
                    if (Document.hubFriendList.GetSearchFriend(_nPressListIndex).bGameFriend == false &&
                        (_arUserUI[_nPressListIndex] as UserUI).objButton.GetComponent<BoxCollider>().Raycast(ray, out hit, 100.0f) == true)
                    {
                        /*
                         * 별다른 것을 하지 않음.
                         */
                    }
                    else
                    {
                        _bListPress = false;
                        UISpriteController.ChangeSprite((_arUserUI[_nPressListIndex] as UserUI).spriteButton, _smSearchUser, UI_friend_list.info, ((UserUI)_arUserUI[_nPressListIndex]).spriteButton.uiIndex - 1);
                        _nPressListIndex = -1;
                    }
                }
            }

            // 리스트 스크롤 처리
            if (_bScrollMoved == true)
            {
                // Moves the camera by the finger's y change since the last move event and records
                // the time for the velocity calculation at release.
                MovePageCamera(input.y, _scrollInputPreviousDelta);
                _scrollInputPreviousDelta = input.y;
                _timeTouchDelta = Time.time;
            }
        }
    }

    private void InputEndedResult(Vector3 input)
    {
        Ray ray;
        RaycastHit hit;

        // 상단 UI에서 버튼을 클릭한 경우.
        if (_bPress == true)
        {
            ray = _uiCamera.ScreenPointToRay(input);

            // The look is restored before the hit check, so releasing anywhere ends the press; the
            // action runs only if the release is still over the same button.
            UISpriteController.ChangeSprite(_sUI[(int)_nPressUI], _smUI, UI_friend_list.info, _sUI[(int)_nPressUI].uiIndex - 1);

            if (_nPressUI != UIIndex.Max && _objUI[(int)_nPressUI].GetComponent("BoxCollider") != null &&  (_objUI[(int)_nPressUI].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f) == true)
            {
                switch (_nPressUI)
                {
                    case UIIndex.Back:
                        // The keyboard is closed before the popup closes so it does not stay on
                        // screen.
                        if (_keyboard != null && _keyboard.active == true)
                        {
                            _keyboard.active = false;
                            _keyboard = null;
                        }
                        SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
                        PopupSceneManager.OffPopupScene();
                        break;

                    case UIIndex.Add:
                        SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
                        // Add uses only the typed name; with an empty name it plays the sound and
                        // does nothing else.
                        if (_inputFriendName != string.Empty)
                        {
                            SetState(State.SendAddFriendSearch);
                        }
                        break;
                }
            }

            _bPress = false;
            _nPressUI = UIIndex.Max;
        }
        // 유저리스트 남이 친구추가버튼을 클릭한 경우.
        else
        {
            if (_bListPress == true)
            {
                ray = _listCamera.ScreenPointToRay(input);

                // 친구가 있으면
                if (_currentListType == eListType.All)
                {
                    // The row's sprite is restored first, and the add request is sent only if the
                    // release lands on the same row's button.
                    UISpriteController.ChangeSprite((_arUserUI[_nPressListIndex] as UserUI).spriteButton, _smSearchUser, UI_friend_list.info, ((UserUI)_arUserUI[_nPressListIndex]).spriteButton.uiIndex - 1);

                    if (Document.hubFriendList.GetHubFriend(_nPressListIndex).bGameFriend == false &&
                        (_arUserUI[_nPressListIndex] as UserUI).objButton.GetComponent<BoxCollider>().Raycast(ray, out hit, 100.0f))
                    {
                        SceneManager.script.audio.PlayUI(SoundUIIndex.Select);

						// Online play without a usable connection starts the reconnect flow
						// instead of sending; offline play or a live connection sends the request.
						if( !Document.bOfflinePlay && ( !CNetworkController.IsNetworkEnable || !CNetworkController.IsConnected) )
						{
                        	SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);
						}
						else{
                        	SetState(State.SendAddFriend);						
						}
                    }
                    _bListPress = false;
                }
                else if (_currentListType == eListType.Search)
                {
                    UISpriteController.ChangeSprite((_arUserUI[_nPressListIndex] as UserUI).spriteButton, _smSearchUser, UI_friend_list.info, ((UserUI)_arUserUI[_nPressListIndex]).spriteButton.uiIndex - 1);

                    if (Document.hubFriendList.GetSearchFriend(_nPressListIndex).bGameFriend == false &&
                        (_arUserUI[_nPressListIndex] as UserUI).objButton.GetComponent<BoxCollider>().Raycast(ray, out hit, 100.0f))
                    {
                        SceneManager.script.audio.PlayUI(SoundUIIndex.Select);

						if( !Document.bOfflinePlay && ( !CNetworkController.IsNetworkEnable || !CNetworkController.IsConnected) )
						{
                        	SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);
						}
						else{						
                        	SetState(State.SendAddFriend);
						}
                    }
                    _bListPress = false;
                }
            }

            // 리스트 스크롤 처리.
            if (_bScrollMoved == true)
            {
                _inputEndedY = input.y;

                // A move of at least 12 pixels since the last move event counts as a flick.
                // Velocity is that distance over the time since the event; for example, 30 px in
                // 0.05 s gives 600. Anything smaller clamps the camera at once.
                if (Mathf.Abs(input.y - _scrollInputPreviousDelta) >= 12.0f)
                {
                    _scrollVelocity = (int)((input.y - _scrollInputPreviousDelta) / (Time.time - _timeTouchDelta));
                }
                else
                {
                    EndedMovePageCamera();
                }

                // Marks the start of inertia, which Update measures from.
                _timeTouchPhaseEnded = Time.time;
            }
        }
    }

    private void InputCanceledResult()
    {
        // 상단 UI에서 버튼이 눌렸을 경우.
        if (_bPress == true)
        {
            // Restores the sprite and clears the press without taking any action.
            UISpriteController.ChangeSprite(_sUI[(int)_nPressUI], _smUI, UI_friend_list.info, _sUI[(int)_nPressUI].uiIndex - 1);
            _bPress = false;
            _nPressUI = UIIndex.Max;
        }
        else
        {
            // 리스트 UI에서 버튼이 눌렸을 경우.
            if (_bListPress == true)
            {
                _bListPress = false;
                UISpriteController.ChangeSprite((_arUserUI[_nPressListIndex] as UserUI).spriteButton, _smSearchUser, UI_friend_list.info, ((UserUI)_arUserUI[_nPressListIndex]).spriteButton.uiIndex - 1);
            }

            // 리스트 스크롤 처리
            if (_bScrollMoved == true)
            {
                // Clamps the camera immediately and ends the drag, so no inertia follows a cancel.
                EndedMovePageCamera();
                _bScrollMoved = false;
            }
        }
    }

    // 친구수를 갱신(최대친구수를 갱신).
    private void UpdateFriendsCount()
    {
        // Both numbers share one row. The current count is right-aligned at 84 scaled units in
        // from BG's right edge, and the maximum is left-aligned at 74, with the two digit slots
        // each leaves the gap between.
        float basePosX;
        float basePosY;

        basePosX = _objUI[(int)UIIndex.BG].transform.localPosition.x + (UI_friend_list.info[(int)UIIndex.BG, UI_friend_list.WIDTH] / 2 - 84) * MyUIScreen.scale;
        basePosY = _objUI[(int)UIIndex.BG].transform.localPosition.y - (UI_friend_list.info[(int)UIIndex.BG, UI_friend_list.HEIGHT] / 2 - 46) * MyUIScreen.scale;
        UISpriteController.DrawNumber(Document.friendList.count, _smUI, _sUI, (int)(UIIndex.CurrentFriendNum1), (int)(UIIndex.CurrentFriendNum2), UI_friend_list.info,
            (int)UI_friend_list.Index.Num0, basePosX, basePosY, 0.0f, eNumberAlign.Right);

        basePosX = _objUI[(int)UIIndex.BG].transform.localPosition.x + (UI_friend_list.info[(int)UIIndex.BG, UI_friend_list.WIDTH] / 2 - 74) * MyUIScreen.scale;
        UISpriteController.DrawNumber(CFriendList.maxCount, _smUI, _sUI, (int)(UIIndex.TotalFriendNum1), (int)(UIIndex.TotalFriendNum2), UI_friend_list.info,
            (int)UI_friend_list.Index.Num0, basePosX, basePosY, 0.0f, eNumberAlign.Left);
    }

    private void SetList()
    {
        // The row height in scaled pixels. MovePageCamera steps and the scroll range are measured
        // in it.
        _ListCameraHeight = 64.0f * MyUIScreen.scale; // 한칸 이동하는 픽셀 크기.
        _currentListCount = Document.hubFriendList.hubList.Count;
        // Clamped to _minCameraY so short lists cannot scroll. With 4 rows and 6 visible, min(0, 0
        // + 2 * 64) keeps 0.
        _maxCameraY = Mathf.Min(_minCameraY, (_minCameraY - (_currentListCount - _nMaxViewListCount) * _ListCameraHeight));

        // Shows every pooled row first; the loop below hides the ones past the list length.
        for (int i = 0; i < _arUserUI.Count; i++)
        {
            (_arUserUI[i] as UserUI).Show();
        }

        // 리스트 UI가 부족하면.
        if (_arUserUI.Count < _currentListCount)
        {
            Vector3 startPos; // 리스트 UI 생성 시작점.
            // New rows continue below the last pooled row, or start just under the top of the
            // screen when the pool is empty.
            if (_arUserUI.Count > 0)
            {
                startPos = (_arUserUI[_arUserUI.Count - 1] as UserUI).objLine.transform.localPosition;
            }
            else
            {
                startPos = new Vector3(0.0f, MyUIScreen.halfHeight - 118.0f * MyUIScreen.scale, 0.0f);
            }
            // The gap is applied once before the first new row, and each row then steps down one
            // row height.
            startPos.y -= MyUIScreen.hHalfGap * 2.0f;

            for (int i = _arUserUI.Count; i < _currentListCount; i++)
            {
                startPos.y -= _ListCameraHeight;
                UserUI userUI = new UserUI(_objListRoot, _objListRoot, _smSearchUser, startPos);
                _arUserUI.Add(userUI);
            }
        }

        _textUserName.transform.localPosition = new Vector3(-220.0f * MyUIScreen.scale, 180.0f * MyUIScreen.scale, 0.0f);
        _textUserName.text = string.Empty;
        _textUserName.font = _font;
        _textUserName.renderer.material = _font.material;
        _textUserName.characterSize = _characterSize * MyUIScreen.hScale;
        _textUserName.renderer.material.color = new Color(0f, 0f, 0f);

        for (int i = 0; i < _arUserUI.Count; i++ )
        {
            if (i >= _currentListCount)
            {
                (_arUserUI[i] as UserUI).Hide();
            }
            else
            {
                (_arUserUI[i] as UserUI).Show();

                (_arUserUI[i] as UserUI).ChangeStatus(eSearchUserStatus.NoneAdd); // 리스트의 단순 표현에는 +에서 V를의 상태가 변하지 않으므로.
                // Row i of the name text corresponds to pooled row i, because both are filled in
                // hubList order.
                _textUserName.text += TextManager.FormatNickNameText((Document.hubFriendList.hubList[i] as CHubFriend).name,  14) + "\n";
            }
        }
    }

    // 유저리스트 갱신.
    private void UpdateList()
    {
        // Unlike SetList, this creates no rows and does not reset button looks, so it relies on
        // SetList having built enough rows.
        _currentListCount = Document.hubFriendList.hubList.Count;                                         // 리스트 제일 하단의 좌표를 갱신
        _maxCameraY = Mathf.Min(_minCameraY, (_minCameraY - (_currentListCount - _nMaxViewListCount) * _ListCameraHeight));

        _textUserName.transform.localPosition = new Vector3(-220.0f * MyUIScreen.scale, 180.0f * MyUIScreen.scale, 0.0f);
        _textUserName.text = string.Empty;
        _textUserName.font = _font;
        _textUserName.renderer.material = _font.material;
        _textUserName.characterSize = _characterSize* MyUIScreen.scale;
        _textUserName.renderer.material.color = new Color(0f, 0f, 0f);

        // 데이터를 갱신
        for (int i = 0; i < _arUserUI.Count; i++ )
        {
            if (i >= _currentListCount)
            {
                (_arUserUI[i] as UserUI).Hide();
            }
            else
            {
                (_arUserUI[i] as UserUI).Show();
				_textUserName.text += TextManager.FormatNickNameText((Document.hubFriendList.hubList[i] as CHubFriend).name, 14) + "\n";
            }
        }

        InitScroll();
    }

    // 유저리스트 검색
    private void UdateSearchList()
    {
        // Relies on GetSearchList having filled searchList first, and reuses the pooled rows
        // without creating new ones.
        _currentListCount = Document.hubFriendList.searchList.Count;
        _maxCameraY = Mathf.Min(_minCameraY, (_minCameraY - (_currentListCount - _nMaxViewListCount) * _ListCameraHeight));

        _textUserName.transform.localPosition = new Vector3(-220.0f * MyUIScreen.scale, 180.0f * MyUIScreen.scale, 0.0f);
        _textUserName.text = string.Empty;
        _textUserName.font = _font;
        _textUserName.renderer.material = _font.material;
        _textUserName.characterSize = _characterSize * MyUIScreen.hScale;
        _textUserName.renderer.material.color = new Color(0f, 0f, 0f);

        // 데이터를 갱신
        for (int i = 0; i < _arUserUI.Count; i++ )
        {
            if (i >= Document.hubFriendList.searchList.Count)
            {
                (_arUserUI[i] as UserUI).Hide();
            }
            else
            {
                (_arUserUI[i] as UserUI).Show();
                _textUserName.text += TextManager.FormatNickNameText((Document.hubFriendList.searchList[i] as CHubFriend).name, 14) + "\n";
            }
        }

        InitScroll();
    }

	/// <summary>
	/// A finger moving up by (input - delta) lowers the camera by the same amount, showing rows
	/// further down; the thumb moves by the same delta scaled by _scrollMovePixel. This moves the
	/// world position, while the bounds are checked on localPosition.
	/// </summary>
	private void MovePageCamera(float input, float delta){

        Vector3 pos = _listCamera.transform.position;
        pos.y -= (input - delta);
		_listCamera.transform.position = pos;
		
        MoveScroll(input - delta);
	}
	
    /// <summary>
    /// Used by inertia, where delta is already the distance for this frame.
    /// </summary>
    private void MovePageCamera(float delta)
    {
        Vector3 pos = _listCamera.transform.position;
        pos.y -= delta;
        _listCamera.transform.position = pos;

        MoveScroll(delta);
    }

    private void EndedMovePageCamera()
    {
        // Clamps only in the drag direction: a net upward drag is held at _maxCameraY and a net
        // downward drag at _minCameraY. Equal press and release heights leave the camera as it is.
        Vector3 pos = _listCamera.transform.localPosition;

        if (_inputPressedY - _inputEndedY < 0)     // 위로 이동
        {
            pos.y = Mathf.Max(_maxCameraY, pos.y);
            _listCamera.transform.localPosition = pos;
        }
        else if(_inputPressedY - _inputEndedY > 0) // 아래로 이동
        {
            pos.y = Mathf.Min(_minCameraY, pos.y);
            _listCamera.transform.localPosition = pos;
        }
    }
    #region 스크롤바 관련 함수

        private void InitScroll()
        {
            // Thumb travel per camera unit. The thumb range is negative (_scrollMaxY below
            // _scrollMinY) and the camera range positive, so the ratio is negative; for example, a
            // 200-unit thumb range over a 256-unit camera range gives about -0.78.
            _scrollMovePixel = (_scrollMaxY - _scrollMinY) / (_minCameraY - _maxCameraY);

            // The thumb is shown, at its top position, only when there are more rows than fit in
            // the view.
            if (_currentListCount <= _nMaxViewListCount)
            {
                UISpriteController.HideSprite(_sUI[(int)UIIndex.Scroll]);
            }
            else
            {
                UISpriteController.ShowSprite(_sUI[(int)UIIndex.Scroll]);
                UISpriteController.Transform(_sUI[(int)UIIndex.Scroll], _scrollInitPos);
            }

            // Every list rebuild also sends the camera back to the top.
            _listCamera.transform.localPosition = new Vector3(0.0f * MyUIScreen.scale, 0.0f * MyUIScreen.scale, 0.0f);
        }

        private void MoveScroll(float delta)
        {
            // With a short list the thumb is hidden and never moved.
            if (_currentListCount > _nMaxViewListCount)
            {
                Vector3 pos = _objUI[(int)UIIndex.Scroll].transform.localPosition;
                // The thumb is clamped between its lower limit and its top, so overscrolling the
                // camera does not push it past either end.
                pos.y = Mathf.Clamp(pos.y + delta * _scrollMovePixel, _scrollMaxY, _scrollMinY);
                UISpriteController.Transform(_sUI[(int)UIIndex.Scroll], pos);
            }
        }
    #endregion

    public void PopupResult(CPopup popup)
    {
        switch (popup.index)
        {
            // Dismissing any add-result popup returns to State.None, which rebuilds the full list
            // and resets the scroll.
            case CPopupInfo.Index.SuccessAddFriend:
            case CPopupInfo.Index.CannotAddGuestFriend:
            case CPopupInfo.Index.CannotFindFriend:
            case CPopupInfo.Index.AlreadyFriend:
            case CPopupInfo.Index.MaxFriendReach:
            case CPopupInfo.Index.CannotAddYourself:
            case CPopupInfo.Index.UnknownError:
                SetState(State.None);
                break;

            case CPopupInfo.Index.CommErrorPacket:
                // Confirming a communication error logs out, disconnects, closes all popup scenes
                // and returns to the title scene.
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

    public void NetworkEventHandler()
    {
        int nErrorCode;
        string strErrorMsg;

        // Send and receive errors disarm the timeout and show the timeout popup directly.
        switch (CNetwork.state)
        {
            case NetState.Connected:
                break;
            case NetState.FailConnect:
                break;
            case NetState.Ready:
                break;
            case NetState.SendError:
                _bCheckTimeout = false;
                CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
                break;
            case NetState.ReceiveError:
                _bCheckTimeout = false;
                CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
                break;
            case NetState.Receive:
                switch (CNetwork.recvPacket.msgType)
                {
                    case MsgCommError:
                        // Error packet layout: byte 0 is the code, byte 1 the message length, and
                        // the message starts at byte 2.
                        nErrorCode = CNetwork.recvPacket.msg[0];
                        strErrorMsg = CNetUtil.BytesToString(CNetwork.recvPacket.msg, 2, CNetwork.recvPacket.msg[1]);
                        CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket, "Error code[" + nErrorCode + "]\n" + strErrorMsg);
                        break;

                    case MsgSameHubIdLogin:
                        CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
                        break;

                    case MsgFriendList:
                        Document.friendList.DecodeFriendList(CNetwork.recvPacket.msg);
                        break;

                    case MsgFriendAdd:
                        // Byte 0 is the add result. On success, the added friend is decoded, a
                        // fresh friend list is requested (handled later by the MsgFriendList
                        // case), and the AddFriend mission advances by one.
                        _byServerResult = CNetwork.recvPacket.msg[0];

                        if (_byServerResult == AddFriendOk)
                        {
                            Document.friendList.DecodeAddFriend(CNetwork.recvPacket.msg);
                            CNetworkController.BeginSend(PacketMessageType.COMM_FRIEND_LIST);
                            Document.battleMission.AddProgress(eBattleMissionType.AddFriend, 1);
                        }

                        // The current state tells the two flows apart: a reply during
                        // SendAddFriendSearch is a search result, and a reply in any other state
                        // is handled as a row-button add.
                        if (_state == State.SendAddFriendSearch)
                        {
                            SetState(State.CompleteAddFriendSearch);
                        }
                        else
                        {
                            SetState(State.CompleteAddFriend);
                        }
                        break;

                    default:
                        break;
                }
                break;
        }
    }

    /*
	 * 친구추가 목록의 유저정보를 표시하는 UI
	 * 라인이미지, 친구추가 버튼(친구추가/추가처리 중인 애니메이션/친구로 등록됨)*/
    private class UserUI
    {
		private float offsetX;
		
        private SpriteManager sm;

        public GameObject objLine;
        public Sprite spriteLine;
        public GameObject objButton;
        public Sprite spriteButton;

        /// <summary>
        /// The line sprite sits at pos, and the button 164 scaled units to its right and 30 above;
        /// this position is also the button's hit area for the list camera raycasts.
        /// </summary>
        public UserUI(GameObject objRoot, GameObject objLayer, SpriteManager _sm, Vector3 pos)
        {
            pos.x += offsetX;
            sm = _sm;

            objLine = new GameObject("Line");
            objLine.layer = objLayer.layer;
            objLine.transform.parent = objRoot.transform;
            objLine.transform.localPosition = pos;
            spriteLine = UISpriteController.AddSprite(objLine, sm, UI_friend_list.info, (int)UI_friend_list.Index.Line, false);
            objButton = new GameObject("Button");
            objButton.layer = objLayer.layer;
            objButton.transform.parent = objRoot.transform;

			objButton.transform.localPosition = new Vector3(pos.x + 164 * MyUIScreen.scale, pos.y + 30 * MyUIScreen.scale);
            spriteButton = UISpriteController.AddSprite(objButton, sm, UI_friend_list.info, (int)UI_friend_list.Index.SearchAdd_Add, true);
        }

        public void Hide()
        {
            UISpriteController.HideSprite(spriteLine);
            UISpriteController.HideSprite(spriteButton);
        }

        public void Show()
        {
            UISpriteController.ShowSprite(spriteLine);
            UISpriteController.ShowSprite(spriteButton);
        }

        /// <summary>
        /// Adding only hides the button, while NoneAdd and Added swap its sprite row. Show makes a
        /// hidden button visible again.
        /// </summary>
        public void ChangeStatus(eSearchUserStatus status)
        {
            switch (status)
            {
                case eSearchUserStatus.NoneAdd:
                    UISpriteController.ChangeSprite(spriteButton, sm, UI_friend_list.info, (int)UI_friend_list.Index.SearchAdd_Add);
                    break;

                case eSearchUserStatus.Adding:
                    UISpriteController.HideSprite(spriteButton);
                    break;

                case eSearchUserStatus.Added:
                    UISpriteController.ChangeSprite(spriteButton, sm, UI_friend_list.info, (int)UI_friend_list.Index.SearchAdd_Add_Ok);
                    break;
            }
        }
    }
}
