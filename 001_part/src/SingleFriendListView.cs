/*
 * Shows a scrollable, touch-driven friend ranking through a dedicated list camera, whose vertical
 * position is the scroll offset. CreateUI builds, once, a background, two rank-digit sprites and a
 * country sprite for each of CFriendList.maxCount slots, plus a scroll bar sprite. InitScene must
 * follow it: it sorts Document.friendList, fills rows and text, and sizes the camera and scroll
 * bar ranges. Update feeds the first touch to the press, move, end and cancel handlers, which
 * track a pressed row and drag the camera; after release a decaying velocity glides it until the
 * bounds clamp. Tapping a row shows an offline popup, starts reconnection, or sends a friend-info
 * request answered through RecvCommFriendInfo.
 */
using UnityEngine;
using Data;
using System.Collections.Generic;

#region [SingleFriendListView]
/// <summary>
/// SingleFriendListView
/// </summary>
public class SingleFriendListView : MonoBehaviour {

	/// <summary>
	/// Rows visible at once. A friend count above this extends the camera range and shows the
	/// scroll bar.
	/// </summary>
	public int _nViewFriendCnt = 4;
	/// <summary>
	/// The glide's lerp parameter is elapsed time divided by this, and the glide stops once that
	/// parameter reaches this same value. That happens after 0.25 s, at half the release speed.
	/// </summary>
	const float _inertiaDuration = 0.5f;
	/// <summary>
	/// Only SendFriendInfo and OffLineConstraintPopup run actions when entered in SetState.
	/// </summary>
	public enum State
	{
		None,
		SendFriendInfo,
		OffLineConstraintPopup,
		Max
	}
	/// <summary>
	/// Unscaled x offset added to every row column, so all columns shift together.
	/// </summary>
	float offsetX = 55;
    
    public Camera _listCamera;

    public SpriteManager _smList;
    /// <summary>
    /// Indexed by list slot and sized by CreateUI. A null value means the UI is not built yet.
    /// </summary>
    GameObject[]_objBG = null;
    Sprite[] _sBG = null;

    /// <summary>
    /// Two sprites per slot: element i*2 is the tens digit and i*2+1 the ones digit of rank i+1.
    /// </summary>
    GameObject[] _objIndexNum = null;
    Sprite[] _sIndexNum = null;

    public SpriteManager _smCountry;
    GameObject[] _objCountry = null;
    Sprite[] _sCountry = null;

    /// <summary>
    /// Set to the small meshes in InitScene. Each holds the text of every row as one multi-line
    /// string.
    /// </summary>
    TextMesh _meshFriendName;
    TextMesh _meshFriendScore;

    public TextMesh _meshFriendNameLarge2048;
    public TextMesh _meshFriendScoreLarge2048;
    public TextMesh _meshFriendNameLarge;
    public TextMesh _meshFriendScoreLarge;
    public TextMesh _meshFriendNameSmall;
    public TextMesh _meshFriendScoreSmall;

    /// <summary>
    /// Set while a touch that began inside the list is dragging or gliding. While it is set and the
    /// touch count is not exactly one, Update only runs the glide and skips input.
    /// </summary>
    bool _bScrollMoved = false;

    /// <summary>
    /// Release speed in screen pixels per second, truncated to an int. Its sign follows the
    /// finger's last vertical movement.
    /// </summary>
    float _scrollVelocity = 0;
    /// <summary>
    /// Glide start time (finger lifted); _timeTouchDelta below is the time of the last move sample.
    /// </summary>
    float _timeTouchPhaseEnded = 0;
    float _timeTouchDelta = 0;

    /// <summary>
    /// Holds the previous touch y, not a difference. Each move scrolls by the distance from it.
    /// </summary>
    float _scrollInputPreviousDelta = 0;

    Vector3 _inputPressedPos;
    /// <summary>
    /// Press and release y. EndedMovePageCamera compares them to pick the bound to clamp against.
    /// </summary>
    float _inputPressedY = 0;
    float _inputEndedY = 0;
    /// <summary>
    /// Camera y bounds. _minCameraY is the starting (top) position and _maxCameraY the lowest, so
    /// _maxCameraY &lt;= _minCameraY.
    /// </summary>
    float _minCameraY;
    float _maxCameraY;
    float _ListCameraHeight;

    bool _bPress = false;
    /// <summary>
    /// Slot of the pressed row, or -1 when no row is pressed.
    /// </summary>
    int _currentPressIndex = -1;

    public GameObject _objScrollBarLayer;
    public SpriteManager _smScrollBar;
    GameObject _objScrollBar;
    Sprite _sScrollBar;
    /// <summary>
    /// The bar moves down from _scrollMinY to _scrollMaxY. _scrollMovePixel converts camera
    /// movement into bar movement.
    /// </summary>
    Vector3 _scrollInitPos;
    float _scrollMinY;
    float _scrollMaxY;
    float _scrollMovePixel;

    State _state = State.None;
    public State state { get { return _state; } }

    public Loading _loadingController = null;

    void Start()
    {
    }

    void Awake()
    {
    }

    /// <summary>
    /// Returns early on a second call because _objBG is already set. Rows are laid downward from y
    /// = 0, one scaled row height (info[4,3]) apart.
    /// </summary>
    public void CreateUI()
    {
        if (_objBG != null)
            return;

        _objBG = new GameObject[CFriendList.maxCount];
        _sBG = new Sprite[CFriendList.maxCount];
        float posX = 0 + offsetX * MyUIScreen.scale;
        float posY = 0;
        for (int i = 0; i < CFriendList.maxCount; ++i)
		{
			_objBG[i] = new GameObject ("BG" + i);
			_objBG[i].layer = gameObject.layer;
			_objBG[i].transform.parent = gameObject.transform;
			_objBG[i].transform.localPosition = new Vector3 (posX, posY, 0);
			// Background sprite 4 is the normal row. Later code swaps in 5 while pressed and 82
			// for the row whose Seq matches SaveData.myInfo.netGame.nSEQ.
			_sBG[i] = UISpriteController.AddSprite(_objBG[i], _smList, UI_room_single.info, 4, true);
			posY -= UI_room_single.info[4, 3] * MyUIScreen.scale;
		}

        _objIndexNum = new GameObject[CFriendList.maxCount * 2];
        _sIndexNum = new Sprite[CFriendList.maxCount * 2];
        posY = 0;
        for (int i = 0; i < CFriendList.maxCount; ++i)
        {
            // Each digit pair starts at x = -210, advances half a tens-digit width, then one full
            // digit width. So the ones digit sits right of the tens digit.
            posX = -210 * MyUIScreen.scale + offsetX * MyUIScreen.scale;
            _objIndexNum[i * 2] = new GameObject("Num" + i);
            _objIndexNum[i * 2 + 1] = new GameObject("Num" + i);
			_objIndexNum[i * 2].layer = gameObject.layer;
			_objIndexNum[i * 2].transform.parent = gameObject.transform;
			_objIndexNum[i * 2 + 1].layer = gameObject.layer;
			_objIndexNum[i * 2 + 1].transform.parent = gameObject.transform;
			posX += UI_room.info[17 + (i + 1) / 10, 2] / 2 * MyUIScreen.scale;
			_objIndexNum[i * 2].transform.localPosition = new Vector3(posX, posY, 0);
			// Example: i = 11 gives rank 12, so the tens sprite is 21 + 1 = 22 and the ones sprite
			// is 21 + 2 = 23.
			_sIndexNum[i * 2] = UISpriteController.AddSprite(_objIndexNum[i * 2], _smList, UI_room_single.info, 21 + (i + 1) / 10, false);
			posX += (UI_room_single.info[21, 2] / 2 + UI_room_single.info[21, 2] / 2) * MyUIScreen.scale;
			_objIndexNum[i * 2 + 1].transform.localPosition = new Vector3(posX, posY, 0);
			_sIndexNum[i * 2 + 1] = UISpriteController.AddSprite(_objIndexNum[i * 2 + 1], _smList, UI_room_single.info, 21 + (i + 1) % 10, false);

			posY -= UI_room_single.info[4, 3] * MyUIScreen.scale;

        }

        _objCountry = new GameObject[CFriendList.maxCount];
        _sCountry = new Sprite[CFriendList.maxCount];

        posX = 180 * MyUIScreen.scale + offsetX * MyUIScreen.scale;
        posY = 0;
        for (int i = 0; i < CFriendList.maxCount; ++i)
        {
            _objCountry[i] = new GameObject("Country " + i);
			_objCountry[i].layer = gameObject.layer;
			_objCountry[i].transform.parent = gameObject.transform;
			_objCountry[i].transform.localPosition = new Vector3(posX, posY, -1);
			// Index 0 is only a placeholder. UpdateFriendList swaps in each friend's country
			// image.
			_sCountry[i] = UISpriteController.AddSprite(_objCountry[i], _smCountry, UI_country.info, 0, false);
			posY -= UI_room_single.info[4, 3] * MyUIScreen.scale;
        }

        _objScrollBar = new GameObject("scroll");
		// The bar takes its layer from _objScrollBarLayer instead of this object. InitScrollBar
		// positions it.
		_objScrollBar.layer = _objScrollBarLayer.layer;
		_objScrollBar.transform.parent = gameObject.transform;
        _sScrollBar = UISpriteController.AddSprite(_objScrollBar, _smScrollBar, UI_room_single.info, 75, false);
    }

    /// <summary>
    /// Requires CreateUI to have run, since UpdateFriendList and the input handlers index the row
    /// arrays.
    /// </summary>
    public void InitScene()
    {
		_loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;
        
        _listCamera.transform.localPosition = new Vector3(5 * MyUIScreen.scale, -92 * MyUIScreen.scale, 0);
        _listCamera.pixelRect = new Rect(170 * MyUIScreen.scale, 44 * MyUIScreen.scale + MyUIScreen.hHalfGap, 600 * MyUIScreen.scale, 120 * MyUIScreen.scale);
        // orthographicSize is half the visible world height. Setting it to the pixel height makes
        // the view span twice that height in world units.
        _listCamera.orthographicSize = _listCamera.pixelRect.height;

        _minCameraY = _listCamera.transform.localPosition.y;
        _ListCameraHeight = 62 * MyUIScreen.scale;
        // Example at scale 1 with 10 friends: min(-92, -92 - 6 * 62) = -464. With 4 friends or
        // fewer the second term is at least -92, so both bounds equal -92 and nothing scrolls.
        _maxCameraY = Mathf.Min(-92 * MyUIScreen.scale, -92 * MyUIScreen.scale - ((Document.friendList.count - _nViewFriendCnt) * _ListCameraHeight));

        _meshFriendName = _meshFriendNameSmall;
        _meshFriendScore = _meshFriendScoreSmall;

        MyUtil.SetGameObjectActive(_meshFriendNameLarge2048.gameObject, false);
        MyUtil.SetGameObjectActive(_meshFriendScoreLarge2048.gameObject, false);

        MyUtil.SetGameObjectActive(_meshFriendNameLarge.gameObject, false);
        MyUtil.SetGameObjectActive(_meshFriendScoreLarge.gameObject, false);

        // The name size uses scale while the score size uses hScale.
        _meshFriendName.characterSize = 14 * MyUIScreen.scale;
        _meshFriendName.lineSpacing = 0.89f;
        Vector3 pos = _meshFriendName.transform.localPosition;
        pos.x = -100 * MyUIScreen.scale;
        pos.y = 13 * MyUIScreen.scale;
        _meshFriendName.transform.localPosition = pos;

        _meshFriendScore.characterSize = 14 * MyUIScreen.hScale;
        _meshFriendScore.lineSpacing = 0.89f;
        pos = _meshFriendScore.transform.localPosition;
        pos.x = 210 * MyUIScreen.scale;
        pos.y = 13 * MyUIScreen.scale;
        _meshFriendScore.transform.localPosition = pos;

        // Clears input and glide state so a touch left over from a previous visit cannot scroll or
        // select.
        _bScrollMoved = false;

        _scrollVelocity = 0;
        _timeTouchPhaseEnded = 0;
        _scrollInputPreviousDelta = 0;

        _bPress = false;
        _currentPressIndex = -1;

        // Sorting must come before UpdateFriendList and InitScrollBar, because they read entries
        // by index and count.
        Document.friendList.UpdateMyData();
        Document.friendList.SetComparer(CFriendList.eComparerType.SingleScore);
        Document.friendList.Sort();
        UpdateFriendList();
        InitScrollBar();
        SetState(State.None);
    }

    /// <summary>
    /// Removes each row sprite from its manager before destroying its object. The arrays stay
    /// non-null afterwards.
    /// </summary>
    public void OutScene()
    {
        // Remove Sprite & Destory GameObject
        _loadingController.SetActive(false);

        // List
        for (int i = 0; i < _objBG.Length; ++i)
        {
            _smList.RemoveSprite(_sBG[i]);
            Destroy(_objBG[i]);
        }

        for (int i = 0; i < _objIndexNum.Length; ++i)
        {
            _smList.RemoveSprite(_sIndexNum[i]);
            Destroy(_objIndexNum[i]);
        }

        for (int i = 0; i < _objCountry.Length; ++i)
        {
            _smCountry.RemoveSprite(_sCountry[i]);
            Destroy(_objCountry[i]);
        }
    }
	

    /// <summary>
    /// On entering SendFriendInfo for the row matching the player's own Seq, the info is opened
    /// locally and no packet is sent. Otherwise loading is shown and COMM_FRIEND_INFO is sent for
    /// Document.currentFriendIdx.
    /// </summary>
    void SetState(State newState)
    {
        _state = newState;

        switch (_state)
        {

            case State.SendFriendInfo:
					if(SaveData.myInfo.netGame.nSEQ == Document.friendList.GetByIndex(Document.currentFriendIdx).Seq)
					{
						// Resets the state first, so the loading display and popup opening run
						// with the view idle.
						SetState(State.None);
						_loadingController.SetActive(false);
						SetActive(false);
						PopupSceneManager.OnPopupScene(PopupSceneType.FriendInfo);
					}
					else
					{
	                    _loadingController.SetActive(true);
	                    CNetworkController.BeginSend(PacketMessageType.COMM_FRIEND_INFO, Document.friendList.GetByIndex(Document.currentFriendIdx).ConvertToBufFriendInfo());
					}
                break;
            case State.OffLineConstraintPopup:
                CPopupController.PushPopup(CPopupInfo.Index.OfflineMenutouched);
                break;
        }
    }

    /// <summary>
    /// Any result resets the state. Only a result of 0 hides the list and opens the FriendInfo
    /// popup.
    /// </summary>
    public void RecvCommFriendInfo(byte result)
    {
        SetState(State.None);

        if (result == 0)
        {
            SetActive(false);
            PopupSceneManager.OnPopupScene(PopupSceneType.FriendInfo);
        }
    }

    public void RecvPopupResult(CPopup popup)
    {
        SetState(State.None);
    }

    /// <summary>
    /// Re-enters SendFriendInfo, which resends the request for the friend stored in
    /// Document.currentFriendIdx.
    /// </summary>
    public void RecvRetryConnection()
    {
        SetState(State.SendFriendInfo);
    }

	void Update()
	{		
		if (_bScrollMoved && Input.touchCount != 1)
		{
			if (_scrollVelocity != 0)
	        {
				// Example: 0.1 s after release, delta = 0.2 and scroll = 0.8 × velocity. At 0.25
				// s, delta reaches 0.5 and the glide ends.
				float delta = (Time.time - _timeTouchPhaseEnded) / _inertiaDuration;
				float scroll = Mathf.Lerp(_scrollVelocity, 0, delta);

				// Velocity times frame time gives this frame's movement. A velocity of 0 leaves
				// the camera still until the next touch.
				MovePageCamera(scroll * Time.deltaTime); 
	 
	            if (delta >= _inertiaDuration)
	            {
	                _scrollVelocity = 0;
	                _bScrollMoved = false;

					// Clamps the camera back inside its range after the glide overshoots.
					EndedMovePageCamera();
	            }
			}
		}    
        else
        {
            // Input is ignored while any popup, loading animation or friend battle is active.
            if (PopupSceneManager.bPopupSceneOn || _loadingController.bAni || CPopupController.popupOn || SceneManager.script._friendBattle.bProcessingBattle)
                return;

            if (Input.touchCount > 0)
            {
                // Only the first touch is read. The Stationary phase has no handler.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
                    InputPressHandler(Input.GetTouch(0).position);
				}
                else if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
                    InputMovedHandler(Input.GetTouch(0).position);
				}
                else if (Input.GetTouch(0).phase == TouchPhase.Canceled)
				{
                    InputCanceldHandler(Input.GetTouch(0).position);
				}
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
                    InputEndedHandler(Input.GetTouch(0).position);
				}
			}
		}
	}

    /// <summary>
    /// A press outside the camera rect cancels everything. Inside it, a drag always starts, and the
    /// first row collider hit, if any, becomes pressed and shows sprite 5.
    /// </summary>
    void InputPressHandler(Vector3 input)
	{
        Ray ray = _listCamera.ScreenPointToRay(input);
        
        if (input.x > _listCamera.pixelRect.xMax ||
            input.x < _listCamera.pixelRect.xMin ||
            input.y > _listCamera.pixelRect.yMax ||
            input.y < _listCamera.pixelRect.yMin)
        {
            _bPress = false;
            _bScrollMoved = false;
            _currentPressIndex = -1;
        }
        else
        {
            int hitIndex = -1;
            RaycastHit hit = new RaycastHit();

            for (int i = 0; i < Document.friendList.count; ++i)
            {
                // Each slot below the friend count must have a BoxCollider. The ray length of 160
                // limits how deep the hit is searched.
                if (_objBG[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 160))
                {
                    hitIndex = i;
                    break;
                }
            }
            if (hitIndex != -1)
            {
                _bPress = true;
                _currentPressIndex = hitIndex;
				                
                UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room_single.info, 5);
			}
			
			_bScrollMoved = true;
			_inputPressedY = input.y;
			_scrollInputPreviousDelta = input.y;

			_scrollVelocity = 0;
			_inputPressedPos = input;
		}
	}

    /// <summary>
    /// Leaving the rect drops the press but keeps scrolling. Inside the rect, moving more than 60
    /// px on either axis from the press point drops the press, so a drag is not taken as a tap.
    /// </summary>
    void InputMovedHandler(Vector3 input)
    {
        if (input.x > _listCamera.pixelRect.xMax ||
            input.x < _listCamera.pixelRect.xMin ||
            input.y > _listCamera.pixelRect.yMax ||
            input.y < _listCamera.pixelRect.yMin)
        {
            // 영역 밖으로 나감
            if (_bPress && _currentPressIndex != -1)
            {
                if (Document.friendList.GetByIndex(_currentPressIndex).Seq == SaveData.myInfo.netGame.nSEQ)
                {
                    UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room_single.info, 82);
                }
                else
                {
                    UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room_single.info, 4);
                }
                _bPress = false;
                _currentPressIndex = -1;
            }

            if (_bScrollMoved)
            {
                // The camera y drops by the finger's upward movement. A finger moving up 20 px
                // lowers the camera 20 units and brings later rows into view.
                MovePageCamera(input.y, _scrollInputPreviousDelta);

                _scrollInputPreviousDelta = input.y;
                _timeTouchDelta = Time.time;
            }
        }
        else
        {
            if (_bPress && _currentPressIndex != -1)
            {
                if (Mathf.Abs(input.x - _inputPressedPos.x) > 60 || Mathf.Abs(_inputPressedPos.y - input.y) > 60)
                {
                    if (Document.friendList.GetByIndex(_currentPressIndex).Seq == SaveData.myInfo.netGame.nSEQ)
                    {
                        UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room_single.info, 82);
                    }
                    else
                    {
                        UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room_single.info, 4);
                    }
                    _bPress = false;
                    _currentPressIndex = -1;
                }
            }

            if (_bScrollMoved)
            {
                MovePageCamera(input.y, _scrollInputPreviousDelta);

                _scrollInputPreviousDelta = input.y;
                _timeTouchDelta = Time.time;
            }
        }
    }
    /// <summary>
    /// When the finger moved at least 10 px since the last sample, velocity is distance over time
    /// since that sample. Otherwise the camera is clamped now. Example: 30 px in 0.05 s gives 600.
    /// </summary>
    void InputEndedHandler(Vector3 input)
    {
        if (input.x > _listCamera.pixelRect.xMax ||
            input.x < _listCamera.pixelRect.xMin ||
            input.y > _listCamera.pixelRect.yMax ||
            input.y < _listCamera.pixelRect.yMin)
        {
            // 영역 밖으로 나감
            if (_bPress && _currentPressIndex != -1)
            {
                if (Document.friendList.GetByIndex(_currentPressIndex).Seq == SaveData.myInfo.netGame.nSEQ)
                {
                    UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room_single.info, 82);
                }
                else
                {
                    UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room_single.info, 4);
                }
            }

            if (_bScrollMoved)
            {
                _inputEndedY = input.y;

                if (Mathf.Abs(input.y - _scrollInputPreviousDelta) >= 10)
                {
                    _scrollVelocity = ((int)(((input.y - _scrollInputPreviousDelta) / (Time.time - _timeTouchDelta))));
                }
                else
                {
                    EndedMovePageCamera();
                }
                _timeTouchPhaseEnded = Time.time;
            }

            _bPress = false;
            _currentPressIndex = -1;
        }
        else
        {
			if (_bScrollMoved)
            {
                _inputEndedY = input.y;

                if (Mathf.Abs(input.y - _scrollInputPreviousDelta) >= 10)
				{
					_scrollVelocity = ((int)(((input.y - _scrollInputPreviousDelta) / (Time.time - _timeTouchDelta))));
				}
				else
				{
                    EndedMovePageCamera();
                }
				
				_timeTouchPhaseEnded = Time.time;
			}

            // The background is restored first. A tap counts only if the ray at release hits the
            // same row that was pressed.
            if (_bPress)
            {
                Ray ray = _listCamera.ScreenPointToRay(input);

                int hitIndex = -1;
                RaycastHit hit = new RaycastHit();

                for (int i = 0; i < Document.friendList.count; ++i)
                {
                    if (_objBG[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 160))
                    {
                        hitIndex = i;
                        break;
                    }
                }

                if (Document.friendList.GetByIndex(_currentPressIndex).Seq == SaveData.myInfo.netGame.nSEQ)
                {
                    UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room_single.info, 82);
                }
                else
                {
                    UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room_single.info, 4);
                }

                if (hitIndex != -1)
                {
                    if (hitIndex == _currentPressIndex)
                    {
						SceneManager.script.audio.PlayUI(SoundUIIndex.Select);

                        if (Document.bOfflinePlay == true)
                        {
                            SetState(State.OffLineConstraintPopup);
                        }
                        else
                        {
                            // Must be stored before SetState or reconnecting, because
                            // SendFriendInfo and RecvRetryConnection both read it.
                            Document.currentFriendIdx = _currentPressIndex;

                            if (!CNetworkController.IsConnected || !CNetworkController.IsNetworkEnable)
                            {
                                // The reconnection flow calls back through RecvRetryConnection,
                                // which resends the request.
                                SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorInsingle);
                            }
                            else
                            {
                                SetState(State.SendFriendInfo);
                            }
                            

                        }
                            

                        
                    }
                }

                _bPress = false;
                _currentPressIndex = -1;
                // Clearing this after a press means no glide follows, even if a velocity was set
                // above.
                _bScrollMoved = false;
            }
        }
    }

    /// <summary>
    /// Computes release velocity like InputEndedHandler. The pressed row is restored to sprite 4
    /// even when it is the player's own row.
    /// </summary>
    void InputCanceldHandler(Vector3 input)
    {
        if (_bPress && _currentPressIndex != -1)
        {
                UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room_single.info, 4);
        }


        if (_bScrollMoved)
        {
            _inputEndedY = input.y;

            if (Mathf.Abs(input.y - _scrollInputPreviousDelta) >= 10)
            {
                _scrollVelocity = ((int)(((input.y - _scrollInputPreviousDelta) / (Time.time - _timeTouchDelta))));
            }
            else
            {
                EndedMovePageCamera();
            }
            _timeTouchPhaseEnded = Time.time;
        }

        _bPress = false;
        _currentPressIndex = -1;
    }


    /// <summary>
    /// Toggles the whole list camera object. Reactivating refills rows and text from
    /// Document.friendList.
    /// </summary>
    public void SetActive(bool bActive)
    {
        _listCamera.gameObject.active = bActive;

        if (bActive == true)
            UpdateFriendList();
    }
	/// <summary>
	/// Drag form: moves by current minus previous y. Both forms move the world position and shift
	/// the bar by the same amount.
	/// </summary>
	void MovePageCamera(float input, float delta)
	{
		Vector3 pos = _listCamera.transform.position;
		pos.y = pos.y - (input - delta);
		
		_listCamera.transform.position = pos;
		
		UpdateScrollBar(input - delta);
	}
	void MovePageCamera(float delta)
	{
		Vector3 pos = _listCamera.transform.position;
		pos.y = pos.y - delta;
		
		_listCamera.transform.position = pos;

		UpdateScrollBar(delta);
	}
	
	/// <summary>
	/// Clamps only the bound the overall drag moved toward. An upward drag (end above press) can
	/// only pass _maxCameraY; a downward drag can only pass _minCameraY. With equal y, no clamp is
	/// applied.
	/// </summary>
	void EndedMovePageCamera()
	{
		Vector3 pos = _listCamera.transform.localPosition;
        
		if (_inputPressedY - _inputEndedY < 0)
		{
			pos.y = Mathf.Max(_maxCameraY, pos.y);
			_listCamera.transform.localPosition = pos;
		}
		else if (_inputPressedY - _inputEndedY > 0)
		{
			pos.y = Mathf.Min(_minCameraY, pos.y);
			_listCamera.transform.localPosition = pos;
		}
	}

	/// <summary>
	/// Slots beyond the friend count hide all their sprites. The own row uses digit sprites from 11
	/// and background 82; the others use 21 and 4. Flags are hidden in offline play.
	/// </summary>
	public void UpdateFriendList()
    {
		for (int i = 0; i < CFriendList.maxCount; ++i)
		{
			if (i < Document.friendList.count)
			{
				UISpriteController.ShowSprite(_sBG[i]);

				CFriend myfriend = Document.friendList.GetByIndex(i);
				if (Document.bOfflinePlay == false)
				{

					UISpriteController.ShowSprite(_sCountry[i]);
					UISpriteController.ChangeSprite(_sCountry[i], _smCountry, UI_country.info, CCountryInfo.GetCountryImgIndex(myfriend.country));
				}
				else
				{
					UISpriteController.HideSprite(_sCountry[i]);
				}
				UISpriteController.ShowSprite(_sIndexNum[i * 2]);
				UISpriteController.ShowSprite(_sIndexNum[i * 2 + 1]);
				if (myfriend.Seq == SaveData.myInfo.netGame.nSEQ)
				{
					UISpriteController.ChangeSprite(_sIndexNum[i * 2], _smList, UI_room_single.info, 11 + (i + 1) / 10);
					UISpriteController.ChangeSprite(_sIndexNum[i * 2 + 1], _smList, UI_room_single.info, 11 + (i + 1) % 10);
					UISpriteController.ChangeSprite(_sBG[i], _smList, UI_room_single.info, 82);
				}
				else
				{
					UISpriteController.ChangeSprite(_sIndexNum[i * 2], _smList, UI_room_single.info, 21 + (i + 1) / 10);
					UISpriteController.ChangeSprite(_sIndexNum[i * 2 + 1], _smList, UI_room_single.info, 21 + (i + 1) % 10);
					UISpriteController.ChangeSprite(_sBG[i], _smList, UI_room_single.info, 4);
				}

			}
			else
			{
				UISpriteController.HideSprite(_sBG[i]);

				UISpriteController.HideSprite(_sCountry[i]);
				UISpriteController.HideSprite(_sIndexNum[i * 2]);
				UISpriteController.HideSprite(_sIndexNum[i * 2 + 1]);
			}
		}
		
		// Each entry is followed by a blank line, so one entry takes two text lines.
		string name = string.Empty;
			
		for (int j = 0; j < Document.friendList.count; ++j)
		{
			name = name + TextManager.FormatNickNameText(Document.friendList.GetByIndex(j).nickName) + "\n\n";
		}
				
		_meshFriendName.text = name;
        _meshFriendName.renderer.material.SetColor("_Color", new Color(0.43f,0.33333334f,0.05490196f, 1));

		string score = string.Empty;
		// Scores follow the current comparer. Comparers other than the two single-score types add
		// no text.
		for (int j = 0; j < Document.friendList.count; ++j)
		{
			if (Document.friendList.currentComparer == CFriendList.eComparerType.SingleScore)
			{
				score = score + Document.friendList.GetByIndex(j).singleScore.ToString() + "\n\n";
			}
			else if (Document.friendList.currentComparer == CFriendList.eComparerType.SingleWeeklyScore)
			{
				score = score + Document.friendList.GetByIndex(j).singleWeeklyScore.ToString() + "\n\n";
			}
		}
		
		_meshFriendScore.text = score;
        _meshFriendScore.renderer.material.SetColor("_Color", new Color(0.43f, 0.33333334f, 0.05490196f, 1));
    }

    /// <summary>
    /// The track is 208 scaled units long. Example with 10 friends at scale 1: -208 / (-92 - -464)
    /// ≈ -0.559 bar units per camera unit, so a full camera descent takes the bar to its bottom.
    /// </summary>
    public void InitScrollBar()
    {
        _scrollInitPos = new Vector3(436 * MyUIScreen.scale, -6 * MyUIScreen.scale, -2);
        _scrollMinY = _scrollInitPos.y;
        _scrollMaxY = _scrollMinY - 208 * MyUIScreen.scale;

        // Recomputed with the same formula as InitScene, which relies on _ListCameraHeight already
        // being set.
        _maxCameraY = Mathf.Min(-92 * MyUIScreen.scale, -92 * MyUIScreen.scale - ((Document.friendList.count - _nViewFriendCnt) * _ListCameraHeight));
        _scrollMovePixel = (_scrollMaxY - _scrollMinY) / (_minCameraY - _maxCameraY);

        // With this few friends the ratio's denominator is 0, but UpdateScrollBar skips movement
        // in that case.
        if (Document.friendList.count <= _nViewFriendCnt)
        {
            UISpriteController.HideSprite(_sScrollBar);
        }
        else
        {
            UISpriteController.ShowSprite(_sScrollBar);
            UISpriteController.Transform(_sScrollBar, _scrollInitPos);
        }
    }
    void UpdateScrollBar(float delta)
    {
        if (Document.friendList.count > _nViewFriendCnt)
        {
            Vector3 pos = _objScrollBar.transform.localPosition;
            // Clamping keeps the bar on its track while the camera overshoots before
            // EndedMovePageCamera pulls it back.
            pos.y = Mathf.Clamp(pos.y + (delta * _scrollMovePixel), _scrollMaxY, _scrollMinY);
            UISpriteController.Transform(_sScrollBar, pos);
        }
    }
}
#endregion // SingleFriendListView
