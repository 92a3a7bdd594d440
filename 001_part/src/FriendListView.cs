/*
 * Builds and drives a vertically scrolling friend list drawn as sprites through its own camera.
 * CreateUI makes one row of background, two-digit index, grade, status and country sprites for
 * each slot up to CFriendList.maxCount. InitScene then sizes the camera viewport, sorts the shared
 * Document.friendList, fills the rows through UpdateFriendList and places the scroll bar. Each
 * frame Update reads the first touch and hands it to handlers that highlight a pressed row, drag
 * the camera and leave a velocity that Update then decays as inertia. A tap that is released on
 * the pressed row stores its index in Document.currentFriendIdx and enters SendFriendInfo, whose
 * server reply comes back through RecvCommFriendInfo; OutScene removes the row sprites and
 * destroys their objects.
 */
using UnityEngine;

public class FriendListView : MonoBehaviour {
	/// <summary>
	/// Only SendFriendInfo triggers work in SetState. Normal is an alias with the same value 0 as
	/// None, and Max evaluates to 2.
	/// </summary>
	public enum State {
		None = 0,
		SendFriendInfo = 1, 
		Max,
		Normal = None,
	};
	
	/// <summary>
	/// Update divides the seconds since release by this value to get the Lerp ratio, and it also
	/// uses this value as the ratio at which inertia is cut off.
	/// </summary>
	private const float		_inertiaDuration	= 0.5f; // 스크롤에 관성 주는 시간
	
	public Camera			_listCamera = null;
	public SpriteManager	_smList = null;
	
	/// <summary>
	/// Holds one object per slot, and slot i matches friend list index i. The press and release
	/// handlers raycast against each object's BoxCollider.
	/// </summary>
	private GameObject[]	_objBG;
	private Sprite[]		_sBG;
	
	/// <summary>
	/// Holds two objects per row: element 2i shows the tens digit of i+1 and element 2i+1 shows the
	/// ones digit.
	/// </summary>
	private GameObject[]    _objIndexNum;
	private Sprite[]        _sIndexNum;
	
	private GameObject[]	_objGrade;
	private Sprite[]		_sGrade;
	
	private GameObject[]	_objStatus;		// 접속 상태
	private Sprite[]		_sStatus;
	
	/// <summary>
	/// Sets how many rows fit in the viewport. It decides when the scroll bar is shown and how far
	/// the camera may travel.
	/// </summary>
	public int				_nViewFriendCnt  = 4;		// 목록창을 뷰를 몇개 목록까지 볼 수 있는지.. ( 4개 )
	
	public SpriteManager	_smCountry = null;
	private GameObject[]    _objCountry;
	private Sprite[]        _sCountry;
	
	private TextMesh		_meshFriendName;
	public	TextMesh		_meshFriendNameLarge;
	public	TextMesh		_meshFriendNameLarge2048;
	public	TextMesh		_meshFriendNameSmall;
	
	/// <summary>
	/// Set by a press inside the viewport. While it is true and there is not exactly one touch,
	/// Update runs inertia instead of reading input.
	/// </summary>
	private bool			_bScrollMoved = false;
	/// <summary>
	/// Screen pixels per second, truncated to an integer by the release handlers. Its sign follows
	/// the finger's last movement.
	/// </summary>
	private float			_scrollVelocity = 0;
	private float			_timeTouchPhaseEnded = 0;
	/// <summary>
	/// Time of the last Moved event. Release velocity is the last segment's distance divided by the
	/// time since this moment.
	/// </summary>
	private float			_timeTouchDelta = 0;
	/// <summary>
	/// Holds the touch y seen at the previous input event, in screen pixels.
	/// </summary>
	private float			_scrollInputPreviousDelta = 0;
	private Vector3			_inputPressedPos;
	/// <summary>
	/// EndedMovePageCamera compares the press y with _inputEndedY to choose which camera bound to
	/// clamp to.
	/// </summary>
	private float			_inputPressedY;
	private float			_inputEndedY;
	/// <summary>
	/// _minCameraY is the camera's starting local y and the top of the list. _maxCameraY is the
	/// lower, more negative bound.
	/// </summary>
	private float			_minCameraY;
	private float			_maxCameraY;
	private float			_ListCameraHeight;
	private bool			_bPress = false;
	/// <summary>
	/// -1 means no row is currently pressed.
	/// </summary>
	private int				_currentPressIndex = -1;
	
	public	GameObject		_objScrollBarLayer;
	public SpriteManager	_smScrollBar = null;	
	private GameObject		_objScrollBar;
	private Sprite			_sScrollBar;
	private Vector3			_scrollInitPos;
	private float			_scrollMinY;
	private float			_scrollMaxY;
	/// <summary>
	/// Scroll-bar units per camera unit, computed in InitScrollBar.
	/// </summary>
	private float			_scrollMovePixel;

	private State			_state	= State.None;
	
	public State state	{ get { return _state; } }
	
	public Loading			_loadingController = null;
	
	// ==================================================================================
	// Unity Funtions
	// ==================================================================================
	void Start() {
	}
	
	void Awake() {
	}
	
	// ==================================================================================
	// User Funtions
	// ==================================================================================
	public void CreateUI() {
		// Rows are built only once; any later call returns here as long as _objBG holds an array.
		if (_objBG != null)
			return;
		
		_objScrollBarLayer = GameObject.Find("SpriteManager");
		_loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;
		
		// Horizontal offset, scaled with the screen, that is added to every column's x.
		float BgScale = 55;
		
		_objBG = new GameObject[CFriendList.maxCount];
		_sBG = new Sprite[CFriendList.maxCount];
		
		float x = 0 + BgScale*MyUIScreen.scale;
		float y = 0;
		
		for (int i = 0; i < CFriendList.maxCount; i++) {
			_objBG[i] = new GameObject("BG" + i);
			_objBG[i].layer 						= this.gameObject.layer;
			_objBG[i].transform.parent				= this.gameObject.transform;
			_objBG[i].transform.localPosition		= new Vector3(x, y, 0);
			_sBG[i] = UISpriteController.AddSprite(_objBG[i], _smList, UI_room.info, 27, true);
			
			// Rows stack downward by the scaled height of sprite 27, so row i sits at y = -i ×
			// height × scale.
			y -= UI_room.info[27,3] * MyUIScreen.scale;
		}
		
		_objIndexNum = new GameObject[CFriendList.maxCount*2];
        _sIndexNum = new Sprite[CFriendList.maxCount*2];
		
		y = 0;
		for (int i = 0; i < CFriendList.maxCount; i++) {
			x = -210*MyUIScreen.scale + BgScale * MyUIScreen.scale;
			
			_objIndexNum[i*2] = new GameObject("Num" + i);
			_objIndexNum[i*2+1] = new GameObject("Num" + i);
			_objIndexNum[i*2].layer = this.gameObject.layer;
			_objIndexNum[i*2].transform.parent = this.gameObject.transform;
			_objIndexNum[i*2+1].layer = this.gameObject.layer;
			_objIndexNum[i*2+1].transform.parent = this.gameObject.transform;
			// Sprite 17 plus a digit draws that digit. For i = 11 the row shows 12: the tens
			// sprite is 18 and the ones sprite is 19. x first moves by half the tens width to
			// centre that glyph, then by half of each width to centre the ones glyph, so narrow
			// digits sit closer together.
			x += UI_room.info[17 + (i + 1)/10, 2]/2*MyUIScreen.scale; 
			_objIndexNum[i*2].transform.localPosition = new Vector3(x, y, 0);
			_sIndexNum[i*2] = UISpriteController.AddSprite(_objIndexNum[i*2], _smList, UI_room.info, 17 + (i + 1)/10, false);
			x += (UI_room.info[17 + (i + 1)/10, 2]/2 + UI_room.info[17 + (i + 1)%10, 2]/2)*MyUIScreen.scale;
			_objIndexNum[i*2+1].transform.localPosition = new Vector3(x, y, 0);
			_sIndexNum[i*2+1] = UISpriteController.AddSprite(_objIndexNum[i*2+1], _smList, UI_room.info, 17 + (i + 1)%10, false);
			
			y -= UI_room.info[27,3] * MyUIScreen.scale;
		}
		
		_objGrade = new GameObject[CFriendList.maxCount];
		_sGrade = new Sprite[CFriendList.maxCount];
		
		x = -130*MyUIScreen.scale + BgScale*MyUIScreen.scale;
		y = 0;
		
		for (int i = 0; i < CFriendList.maxCount; i++) {
			_objGrade[i] = new GameObject("Grade" + i);
			_objGrade[i].layer 						= this.gameObject.layer;
			_objGrade[i].transform.parent			= this.gameObject.transform;
			_objGrade[i].transform.localPosition	= new Vector3(x, y, 0);
			_sGrade[i] = UISpriteController.AddSprite(_objGrade[i], _smList, UI_room.info, 39, false);
			
			y -= UI_room.info[27,3]*MyUIScreen.scale;
		}
		
		_objStatus = new GameObject[CFriendList.maxCount];
		_sStatus = new Sprite[CFriendList.maxCount];
		
		x = 180*MyUIScreen.scale + BgScale*MyUIScreen.scale;
		y = 0;
		
		for ( int i = 0; i < CFriendList.maxCount; i++ ) {
			_objStatus[i] = new GameObject("Country" + i);
			_objStatus[i].layer 					= this.gameObject.layer;
			_objStatus[i].transform.parent			= this.gameObject.transform;
			_objStatus[ i].transform.localPosition	= new Vector3(x, y, 0);
			_sStatus[i] = UISpriteController.AddSprite(_objStatus[i], _smList, UI_room.info, 5, false);
			
			y -= UI_room.info[27,3]*MyUIScreen.scale;
		}
		
		_objCountry = new GameObject[CFriendList.maxCount];
		_sCountry = new Sprite[CFriendList.maxCount];
		
		x = 110*MyUIScreen.scale + BgScale*MyUIScreen.scale;
		y = 0;
		
		for (int i = 0; i < CFriendList.maxCount; i++) {
			_objCountry[i] = new GameObject("Country " + i);
			_objCountry[i].layer 					= this.gameObject.layer;
			_objCountry[i].transform.parent			= this.gameObject.transform;
			// The country icon uses its own sprite manager and atlas (UI_country) and sits at z
			// -1, unlike the other row sprites.
			_objCountry[i].transform.localPosition	= new Vector3(x, y, -1.0f);
			_sCountry[i] = UISpriteController.AddSprite(_objCountry[i], _smCountry,  UI_country.info, 0, false);
			
			y -= UI_room.info[27,3]*MyUIScreen.scale;
		}
		
		// 스크롤 바
		_objScrollBar = new GameObject("scroll");
		// The bar takes the layer of the object found as "SpriteManager" rather than this object's
		// layer. Its position is set later by InitScrollBar.
		_objScrollBar.layer = _objScrollBarLayer.layer;
		_objScrollBar.transform.parent = this.gameObject.transform;
		_sScrollBar = UISpriteController.AddSprite(_objScrollBar, _smScrollBar, UI_room.info, 15, false);
	}
	
	/// <summary>
	/// Showing or hiding the list camera shows or hides the whole list. Enabling it also refreshes
	/// every row from Document.friendList.
	/// </summary>
	public void SetActive(bool bActive) {
		_listCamera.gameObject.active = bActive;
		if (bActive)
			UpdateFriendList();
	}
	
	public void InitScene() {
		// 카메라 화면 영역 초기화
		_listCamera.transform.localPosition = new Vector3(5*MyUIScreen.scale, -92*MyUIScreen.scale, 0);
		// The viewport is 600×120 scaled pixels, shifted up by hHalfGap. The orthographic size is
		// set to that pixel height.
		_listCamera.pixelRect = new Rect(170*MyUIScreen.scale, 44*MyUIScreen.scale + MyUIScreen.hHalfGap, 600*MyUIScreen.scale, 120*MyUIScreen.scale);
		_listCamera.orthographicSize = _listCamera.pixelRect.height;
		// _minCameraY must be read after the position is set above, because InitScrollBar divides
		// by the camera span built from it.
		_minCameraY = _listCamera.transform.localPosition.y;
		_ListCameraHeight = 62*MyUIScreen.scale;
		// With 10 friends and 4 visible rows, the bound is -92s - 6×62s = -464s, where s is the
		// scale. With 4 or fewer friends, Min keeps -92s and both bounds are equal.
		_maxCameraY = Mathf.Min(-92*MyUIScreen.scale, -92*MyUIScreen.scale - (Document.friendList.count-_nViewFriendCnt) * _ListCameraHeight);
		
		// 큰 폰트 Size를 쓰다가 이정도 Size를 쓸 경우는 줄바꿈 문제가 생겨 다른 폰트로 체인지
		_meshFriendName = this._meshFriendNameSmall;
		MyUtil.SetGameObjectActive(_meshFriendNameLarge2048.gameObject, false);
		MyUtil.SetGameObjectActive(_meshFriendNameLarge.gameObject, false);
		_meshFriendName.characterSize = 14*MyUIScreen.scale;
		_meshFriendName.lineSpacing = 0.89f;
		
		Vector3 pos = _meshFriendName.transform.localPosition;
		pos.x = -40*MyUIScreen.scale;
		pos.y = 13*MyUIScreen.scale;
		_meshFriendName.transform.localPosition = pos;
		
		_bScrollMoved = false;
		_scrollVelocity = 0;
		_timeTouchPhaseEnded = 0;
		_scrollInputPreviousDelta = 0;
		_bPress = false;
		_currentPressIndex = -1;
		
		Document.friendList.UpdateMyData();
		Document.friendList.SetComparer(CFriendList.eComparerType.State);
		// The sort must happen before UpdateFriendList, so that row i, the tap index and
		// GetByIndex(i) all refer to the same sorted order.
		Document.friendList.Sort();
		
		UpdateFriendList();
		InitScrollBar();
		SetState(State.None);
	}
	
	public void OutScene() {
		_loadingController.SetActive(false);
		
		for (int i = 0; i < _objBG.Length; ++i) {
			_smList.RemoveSprite(_sBG[i]);
			Object.Destroy(_objBG[i]);
		}
		for (int i = 0; i < _objIndexNum.Length; ++i) {
			_smList.RemoveSprite(_sIndexNum[i]);
			Object.Destroy(_objIndexNum[i]);
		}
		for (int i = 0; i < _objGrade.Length; ++i) {
			_smList.RemoveSprite(_sGrade[i]);
			Object.Destroy(_objGrade[i]);
		}
		for (int i  = 0; i < _objStatus.Length; ++i) {
			_smList.RemoveSprite(_sStatus[i]);
			Object.Destroy(_objStatus[i]);
		}
		for (int i = 0; i < _objCountry.Length; ++i) {
			_smCountry.RemoveSprite(_sCountry[i]);
			Object.Destroy(_objCountry[i]);
		}
	}

	// ==================================================================================
	// 공통 함수
	// ==================================================================================
	void SetState(State newState) {
		// After storing the new state, only SendFriendInfo does anything; None just records the
		// state.
		_state = newState;
		switch (_state) {
			case State.SendFriendInfo:	// 상세 정보 가져오기 요청
				// 기본 정보를 가져오는 건 조금 있다 가져와도 되지만.. 상세정보는 바로 들어가야 하기 때문에 UI에서 직접 패킷 보내도록 함.
				if (SaveData.myInfo.netGame.nSEQ == Document.friendList.GetByIndex(Document.currentFriendIdx).Seq) { // 내 정보를 상세정보를 보여줄 수는 없지.. 바로 상태 처리.
					_loadingController.SetActive(false);
					SetState(State.None);
					SetActive(false);
					PopupSceneManager.OnPopupScene(PopupSceneType.FriendInfo);
				}
				else {
					_loadingController.SetActive(true);
					// The loading indicator stays on and the state stays SendFriendInfo until
					// RecvCommFriendInfo or RecvRetryConnection runs.
					CNetworkController.BeginSend(PacketMessageType.COMM_FRIEND_INFO, Document.friendList.GetByIndex(Document.currentFriendIdx).ConvertToBufFriendInfo());
				}
				break;
		}
	}
	
	/// <summary>
	/// Every result resets the state to None. Only result 0 hides the list and opens the FriendInfo
	/// popup; any other result leaves the list showing.
	/// </summary>
	public void RecvCommFriendInfo(byte result) {
		SetState(State.None);
		switch(result) {
		    case 0:
			{
				SetActive(false);
				PopupSceneManager.OnPopupScene(PopupSceneType.FriendInfo);
				break;
			}
		}			
	}
	
	/// <summary>
	/// Resends the request for the same Document.currentFriendIdx by entering SendFriendInfo again.
	/// </summary>
	public void RecvRetryConnection() {
		SetState(State.SendFriendInfo);
	}
	
	// ==================================================================================
	// 관성 & 입력 관련
	// ==================================================================================
	void Update() {
		// This branch also returns when velocity is zero. While a drag flag is set, two or more
		// touches are ignored.
		if(_bScrollMoved && Input.touchCount != 1) { // TouchPhaseEnded 가 Update 보다. 고속이기 때문에 OnTouchPhaseMove 로 이동이동중 입력이 끝이 나 버림.
			if(_scrollVelocity !=0) {
				float ratio = (Time.time - _timeTouchPhaseEnded)/_inertiaDuration; // 관성 이동 비율
				
				// Lerp clamps the ratio to 0..1. With velocity 800 and 0.1 s since release, the
				// ratio is 0.2 and the camera moves 640 × deltaTime this frame.
				float easing = Mathf.Lerp(_scrollVelocity, 0, ratio);
				MovePageCamera(easing*Time.deltaTime);
				
				// inertiaDuration 이상 지나면 강제 종료
				if(ratio >= _inertiaDuration) {
					_scrollVelocity = 0;
					_bScrollMoved = false;
					EndedMovePageCamera();
				}
			}
			return;
		}
		
		// Input is ignored while a popup, the loading animation or a friend battle is active.
		// Inertia above still runs.
		if (PopupSceneManager.bPopupSceneOn || _loadingController.bAni || CPopupController.popupOn || SceneManager.script._friendBattle.bProcessingBattle) { // PopupScene이 켜져있거나 Loading 중이면 이 루틴을 Skip
			return;
		}
		
		// Only the first touch is read.
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began)
				InputPressHandler(Input.GetTouch(0).position);
			else if (Input.GetTouch(0).phase == TouchPhase.Moved) 
				InputMovedHandler(Input.GetTouch(0).position);
			else if (Input.GetTouch(0).phase == TouchPhase.Canceled) 
				InputCanceldHandler(Input.GetTouch(0).position);
			else if (Input.GetTouch(0).phase == TouchPhase.Ended)
				InputEndedHandler(Input.GetTouch(0).position);
		}
	}
	
	void InputPressHandler(Vector3	input) {
		Ray ray = _listCamera.ScreenPointToRay(input);
		// A press outside the camera's pixel rect clears all press and drag state, so later Moved
		// and Ended events do nothing.
		if(input.x > _listCamera.pixelRect.xMax || input.x < _listCamera.pixelRect.xMin || input.y > _listCamera.pixelRect.yMax || input.y < _listCamera.pixelRect.yMin) {
			_bPress = false;
			_bScrollMoved = false;
			_currentPressIndex = -1;
			return;
		}
		
		RaycastHit hit;
		int select = -1;
		// Only rows with a friend are tested, over a ray length of 160, and the first hit wins.
		for(int i = 0; i < Document.friendList.count; i++) {
			if(_objBG[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 160)) {
				select = i;
				break;
			}
		}
		
		if(select != -1) {
			_bPress = true;
			_currentPressIndex = select;
			// Sprite 28 is the pressed-row background.
			UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room.info, 28);	// 백그라운드 선택 이미지 변경.
		}
		// A drag starts even when no row was hit, as long as the press is inside the viewport.
		_bScrollMoved = true;
		_inputPressedY = input.y;
		_scrollInputPreviousDelta = input.y;
		_scrollVelocity = 0;
		_inputPressedPos = input;
	}
	
	void InputMovedHandler(Vector3 input) {
		// Leaving the viewport drops the highlight, restoring sprite 58 for the player's own row
		// or 27 for others. The drag itself continues.
		if(input.x > _listCamera.pixelRect.xMax || input.x < _listCamera.pixelRect.xMin || input.y > _listCamera.pixelRect.yMax || input.y < _listCamera.pixelRect.yMin) {
			if(_bPress && (_currentPressIndex != -1)) {
				if(Document.friendList.GetByIndex(_currentPressIndex).Seq == SaveData.myInfo.netGame.nSEQ) {
					UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room.info, 58);
				}
				else {
					UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room.info, 27);
				}
				_bPress = false;
				_currentPressIndex = -1;
			}
			if(_bScrollMoved) {
				MovePageCamera(input.y, _scrollInputPreviousDelta);
				_scrollInputPreviousDelta = input.y; 
				_timeTouchDelta = Time.time;
			}
			return;
		}
		
		if(_bPress && (_currentPressIndex != -1)) {
			// Moving more than 60 pixels on either axis from the press point turns the tap into a
			// pure scroll, so the release will not select a row.
			if((Mathf.Abs(input.x - _inputPressedPos.x) > 60) || (Mathf.Abs(_inputPressedPos.y - input.y) > 60)) {
				if(Document.friendList.GetByIndex(_currentPressIndex).Seq == SaveData.myInfo.netGame.nSEQ) {
					UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room.info, 58);
				}
				else {
				UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room.info, 27);
				}
				_bPress = false;
				_currentPressIndex = -1;
			}
		}
		
		if(_bScrollMoved) {
				MovePageCamera(input.y, _scrollInputPreviousDelta);
				_scrollInputPreviousDelta = input.y; 
				_timeTouchDelta = Time.time;
		}
	}
	
	void InputEndedHandler(Vector3 input) {
		if(input.x > _listCamera.pixelRect.xMax || input.x < _listCamera.pixelRect.xMin || input.y > _listCamera.pixelRect.yMax || input.y < _listCamera.pixelRect.yMin) {
			if(_bPress && (_currentPressIndex != -1)) {
				if(Document.friendList.GetByIndex(_currentPressIndex).Seq == SaveData.myInfo.netGame.nSEQ) {
					UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room.info, 58);
				}
				else {
				UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room.info, 27);
				}
			}
			if(_bScrollMoved) {
				_inputEndedY = input.y;
				// A last segment of at least 10 pixels starts inertia. For example, moving from
				// y=300 to y=340 in 0.05 s gives (int)(40/0.05) = 800. A shorter segment clamps
				// the camera at once.
				if(Mathf.Abs(input.y - _scrollInputPreviousDelta) >= 10) {
						_scrollVelocity = (int)((input.y - _scrollInputPreviousDelta)/(Time.time - _timeTouchDelta));
				}
				else {
					EndedMovePageCamera();
				}
				_timeTouchPhaseEnded = Time.time;
			}
			_bPress = false;
			_currentPressIndex = -1;
			return;
		}
		
		if(_bScrollMoved) {
			_inputEndedY = input.y;
			if(Mathf.Abs(input.y - _scrollInputPreviousDelta) >= 10) {
				_scrollVelocity = (int)((input.y - _scrollInputPreviousDelta)/(Time.time - _timeTouchDelta));
			}
			else {
				EndedMovePageCamera();
			}
			_timeTouchPhaseEnded = Time.time;
		}
		
		// A tap restores the row's normal sprite, then raycasts again at the release point against
		// the pressed row only; a hit selects that row.
		if(_bPress == true) {
			Ray ray = _listCamera.ScreenPointToRay(input);
			if(Document.friendList.GetByIndex(_currentPressIndex).Seq == SaveData.myInfo.netGame.nSEQ) {
					UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room.info, 58);
			}
			else {
				UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room.info, 27);
			}
			
			
			RaycastHit hit;
			if(_objBG[_currentPressIndex].GetComponent<BoxCollider>().Raycast(ray, out hit, 160)) {
				SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
				Document.currentFriendIdx = _currentPressIndex;
				
				// Online play with no network or no connection goes to the reconnect flow instead
				// of sending the request.
				if(!Document.bOfflinePlay && (!CNetworkController.IsNetworkEnable || !CNetworkController.IsConnected)) {
					SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);
				}
				else {
					SetState(State.SendFriendInfo);
				}
			}
			_bPress = false;
			_currentPressIndex = -1;
			// Clearing the drag flag here keeps Update from running inertia after a tap, even if a
			// velocity was just set.
			_bScrollMoved = false;
		}
	}
	
	/// <summary>
	/// Works like the release-outside branch of InputEndedHandler, so a cancelled touch never
	/// selects a row.
	/// </summary>
	void InputCanceldHandler(Vector3 input) {
		if(_bPress && (_currentPressIndex != -1)) {
			if(Document.friendList.GetByIndex(_currentPressIndex).Seq == SaveData.myInfo.netGame.nSEQ) {
				UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room.info, 58);
			}
			else {
				UISpriteController.ChangeSprite(_sBG[_currentPressIndex], _smList, UI_room.info, 27);
			}
		}
			
			if(_bScrollMoved) {
				_inputEndedY = input.y;
				if(Mathf.Abs(input.y - _scrollInputPreviousDelta) >= 10) {
					_scrollVelocity = (int)((input.y - _scrollInputPreviousDelta)/(Time.time - _timeTouchDelta));
				}
				else {
					EndedMovePageCamera();	
				}
				_timeTouchPhaseEnded = Time.time;
			}
			_bPress = false;
			_currentPressIndex = -1;
	}
	
	void MovePageCamera(float input, float delta) {
		Vector3 pos = _listCamera.transform.position;
		// A finger moving up 40 pixels lowers the camera y by 40, so the content follows the
		// finger. Nothing is clamped while dragging; bounds apply only on release.
		pos.y = pos.y - (input - delta);
		_listCamera.transform.position = pos;
		
		UpdateScrollBar(input-delta);
	}
	
	/// <summary>
	/// Used by inertia with a per-frame distance that is already scaled by deltaTime.
	/// </summary>
	void MovePageCamera(float delta) {
		Vector3 pos = _listCamera.transform.position;
		pos.y = pos.y - delta;
		_listCamera.transform.position = pos;
			
		UpdateScrollBar(delta);
	}
	
	void EndedMovePageCamera() {
		Vector3 pos	= _listCamera.transform.localPosition;
		// Released higher than pressed means the finger moved up and the camera went down, so only
		// the lower bound is enforced. The reverse enforces only the top bound, and equal y leaves
		// the camera where it is.
		if(_inputPressedY - _inputEndedY < 0) { // 밑으로 끝까지 내려간다.
			pos.y = Mathf.Max(_maxCameraY, pos.y);
			_listCamera.transform.localPosition = pos;
		}
		else if(_inputPressedY - _inputEndedY > 0) { //위로 끝까지 올려간다.
			pos.y = Mathf.Min(_minCameraY, pos.y);
			_listCamera.transform.localPosition = pos;
		}
	}
	
	// ==================================================================================
	// 나머지 UI 갱신
	// ==================================================================================
	public void UpdateFriendList() {
		string profileName = string.Empty;
		
		for (int i = 0; i < CFriendList.maxCount; ++i) {
			if (i < Document.friendList.count) {
				UISpriteController.ShowSprite(_sBG[i]);
				
				CFriend info = Document.friendList.GetByIndex(i);
	
				UISpriteController.ShowSprite(_sGrade[i]);
				// Sprite 39 plus the grade index picks the grade icon, and status sprites start at
				// 5 plus the state value.
				UISpriteController.ChangeSprite(_sGrade[i], _smList, UI_room.info, 39 + (int)Document.GetGrade(info.grade));
				
				// 접속 상태
				UISpriteController.ShowSprite(_sStatus[ i ] );

				UISpriteController.ChangeSprite( _sStatus[i], _smList, UI_room.info, 5 + (int)info.state );
				
				UISpriteController.ShowSprite(_sCountry[i]);
				UISpriteController.ChangeSprite(_sCountry[i], _smCountry, UI_country.info, CCountryInfo.GetCountryImgIndex(info.country));

				UISpriteController.ShowSprite(_sIndexNum[i*2]);
				UISpriteController.ShowSprite(_sIndexNum[i*2+1]);
				// The player's own row uses the digit set that starts at sprite 44 and background
				// 58. Other rows use digits from 17 and background 27.
				if(info.Seq == SaveData.myInfo.netGame.nSEQ)
				{
					UISpriteController.ChangeSprite(_sIndexNum[i*2], _smList, UI_room.info, 44 + (i+1)/10);
				    UISpriteController.ChangeSprite(_sIndexNum[i*2+1], _smList, UI_room.info, 44 + (i+1)%10);
					UISpriteController.ChangeSprite(_sBG[i], _smList, UI_room.info, 58);
				}
				else
				{
					UISpriteController.ChangeSprite(_sIndexNum[i*2], _smList, UI_room.info, 17 + (i+1)/10);
				    UISpriteController.ChangeSprite(_sIndexNum[i*2+1], _smList, UI_room.info, 17 + (i+1)%10);
					UISpriteController.ChangeSprite(_sBG[i], _smList, UI_room.info, 27);
				}
			}
			else {
				UISpriteController.HideSprite(_sBG[i]);
				UISpriteController.HideSprite(_sGrade[i]);
				UISpriteController.HideSprite(_sStatus[i]);
				UISpriteController.HideSprite(_sCountry[i]);
				UISpriteController.HideSprite(_sIndexNum[i*2]);
				UISpriteController.HideSprite(_sIndexNum[i*2+1]);
			}
		}
				
				
		profileName = string.Empty;	
		// All names go into one text mesh, separated by blank lines. The row alignment depends on
		// the character size and line spacing set in InitScene.
		for (int i = 0; i < Document.friendList.count; ++i) {
			profileName += TextManager.FormatNickNameText(Document.friendList.GetByIndex(i).nickName);
			profileName += "\n\n";
			
		}
				
		_meshFriendName.text = profileName;
		_meshFriendName.renderer.material.SetColor("_Color", new Color(0.43f, 0.33333334f, 0.05490196f));
	}

	public void InitScrollBar() {
		// Must run after InitScene has set _minCameraY and _ListCameraHeight. _maxCameraY is
		// recomputed here so that a changed list count is picked up.
		_scrollInitPos		= new Vector3(436*MyUIScreen.scale, -6*MyUIScreen.scale, -2);
		_scrollMinY			= _scrollInitPos.y;
		_scrollMaxY			= _scrollMinY - 208*MyUIScreen.scale;
		_maxCameraY			= Mathf.Min(-92*MyUIScreen.scale, -92*MyUIScreen.scale - (Document.friendList.count-_nViewFriendCnt) * _ListCameraHeight);
		// With 10 friends the bar range is -208s and the camera span is 372s, giving about -0.559.
		// A 40-unit camera drop therefore moves the bar down about 22.4. With 4 or fewer friends
		// the span is zero, but the bar is then hidden and UpdateScrollBar does nothing.
		_scrollMovePixel	= (_scrollMaxY - _scrollMinY)/(_minCameraY - _maxCameraY);
		
		if(Document.friendList.count <= _nViewFriendCnt) {
			UISpriteController.HideSprite(_sScrollBar);
		}
		else {
			UISpriteController.ShowSprite(_sScrollBar);
			UISpriteController.Transform(_sScrollBar, _scrollInitPos);
		}
	}
	
	private void UpdateScrollBar(float delta) {
		if(Document.friendList.count > _nViewFriendCnt) {
			Vector3 pos = _objScrollBar.transform.localPosition;
			// The bar's y stays between the lower limit _scrollMaxY and its starting y
			// _scrollMinY. The value starts from the bar's current local position, not from the
			// camera's.
			pos.y = Mathf.Clamp(pos.y + delta*_scrollMovePixel, _scrollMaxY, _scrollMinY);
			UISpriteController.Transform(_sScrollBar, pos);
		}
	}
	
	
}
