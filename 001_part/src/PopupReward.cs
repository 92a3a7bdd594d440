/*
 * Shows the player's queued rewards one at a time in a popup, each confirmed with a single button.
 * Awake builds the backdrop, box, title and button sprites, and InitPopupScene must run before
 * Update relies on them, since it finds the camera and Loading controller, picks the text font by
 * language and shows the front reward. Releasing a touch on the button dequeues that reward and
 * either shows the next one or, when the reward sets bNextReward, sends COMM_MY_REWARD and waits
 * for NetworkEventHandler or the timeout in Update. An empty queue plays the close animation and
 * then turns the popup scene off.
 */
using UnityEngine;

public class PopupReward : MonoBehaviour {
	public TextMesh _text;
	public GameObject _objAniRoot;
	public SpriteManager _smBG;
	public SpriteManager _smBOX;
	public SpriteManager _smUI;
	public SpriteManager _smUI2;
	
	public GameObject[] _objSM;
	
	/// <summary>
	/// Both arrays are indexed by UIIndex, and Max also sizes the name table, so a new entry needs
	/// a name in _strUIName.
	/// </summary>
	GameObject[] _objUI;
	Sprite[] _spriteUI;
	
	/// <summary>
	/// Set once the reward queue is empty; Update then waits for every animation to stop before
	/// closing the scene.
	/// </summary>
	bool _bPopupOff;
	/// <summary>
	/// True only while the first touch began on the button and has not left it.
	/// </summary>
	bool _bPress;
	public Camera _camera;
	
	Loading _loadingController;
	/// <summary>
	/// Set when a reward request is sent, with the send time; cleared by the reply, a send or
	/// receive error, or the timeout.
	/// </summary>
	bool _bCheckTimeout;
	float _fSendPacketTime;
	
	string[] _strUIName;
	
	enum UIIndex {
		BG,
		Box,
		Subject,
		Button,
		Max,
	}
	
	void Awake()
	{
		_strUIName = new string[(int)UIIndex.Max]{"BG", "BOX", "Subject", "Button"};
		
		_objUI = new GameObject[(int)UIIndex.Max];
		_spriteUI = new Sprite[(int)UIIndex.Max];

		for(int i=0; i<(int)UIIndex.Max; i++) {
			_objUI[i] = new GameObject(_strUIName[i]);
			_objUI[i].layer = gameObject.layer;
			// The backdrop stays on this object while the rest hang under _objAniRoot, so popup
			// animations move them and not the backdrop.
			if(i == (int)UIIndex.BG) {
				_objUI[i].transform.parent = gameObject.transform;
			}
			else {
				_objUI[i].transform.parent = _objAniRoot.transform;
			}
		}
		
		// 밝게.
		_spriteUI[(int)UIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG], _smBG, UI_tutorial_0.info, (int)UI_tutorial_0.name.phase0_UI, false);
		// Stretched past the screen by 10 scaled units in width and 20 in height.
		_spriteUI[(int)UIIndex.BG].SetSizeXY(MyUIScreen.width + 10f * MyUIScreen.scale , MyUIScreen.height+ 20f * MyUIScreen.scale);
		
		// 박스.
		_objUI[(int)UIIndex.Box].transform.localPosition = new Vector3(0f, 0f, -1f);
		_spriteUI[(int)UIIndex.Box] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Box], _smBOX, UI_tutorial_1.info, (int)UI_tutorial_1.name.BOX, false);
		
		// 박스 타이틀.
		Vector3 v = _objUI[(int)UIIndex.Box].transform.localPosition;
		// Title sits half the box height (column 3) minus 16 units above the box centre: a box 200
		// high gives (100 - 16) = 84 units times scale.
		v.y = v.y + (UI_tutorial_1.info[(int)UI_tutorial_1.name.BOX, 3] / 2 - 16) * MyUIScreen.scale;
		v.z = -2f;
		_objUI[(int)UIIndex.Subject].transform.localPosition = v;
		_spriteUI[(int)UIIndex.Subject] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Subject], _smUI, UI_tutorial_0.info, (int)UI_tutorial_0.name.boxTitle4WordPopup, false);
		
		// 버튼.
		v = _objUI[(int)UIIndex.Box].transform.localPosition;
		v.y = v.y - 160f * MyUIScreen.scale;
		v.z = -3f;
		_objUI[(int)UIIndex.Button].transform.localPosition = v;
		// Only the button passes true; the input handlers later read a BoxCollider from this
		// object.
		_spriteUI[(int)UIIndex.Button] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Button], _smUI2, UI_tutorial_1.info, (int)UI_tutorial_1.name.box4WordPopupButton, true);
	}
	
	public void InitPopupScene()
	{
		_bPopupOff = false;
		_bCheckTimeout = false;
		
		// The camera is used to turn touch positions into rays for the button test.
		_camera = GameObject.Find("PopupScene").camera;
		// 메시지 매니저.
		_loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;
		
		_objSM[(int)BGManager.Type.WhiteBright].transform.localPosition = new Vector3(0f, 0f, 1f);
		_objSM[(int)BGManager.Type.Black80].transform.localPosition = new Vector3(0f, 0f, 0f);
		_objSM[(int)BGManager.Type.White80].transform.localPosition = new Vector3(0f, 0f, -1f);
		_objSM[(int)BGManager.Type.TransPos0].transform.localPosition = new Vector3(0f, 0f, -1f);

		// Font and material change together so the TextMesh draws with that font; languages not
		// listed use the default font.
		switch(Document.currentLanguage) {
		case eLanguageType.CN:
		case eLanguageType.TW:
			_text.font = SceneManager.script.textManager._textMeshUnicodeFont_ch;
			_text.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_ch.material;
			break;
		case eLanguageType.DE:
			_text.font = SceneManager.script.textManager._textMeshUnicodeFont_de;
			_text.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_de.material;
			break;
		case eLanguageType.JP:
			_text.font = SceneManager.script.textManager._textMeshUnicodeFont_jp;
			_text.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_jp.material;
			break;
		default:
			_text.font = SceneManager.script.textManager._textMeshUnicodeFont;
			_text.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont.material;
			break;
		}

		SceneManager.script.audio.PlayUI(SoundUIIndex.Popup01);
		_objAniRoot.animation.PlayQueued(Document.strPopupLoopAni, QueueMode.CompleteOthers);
		// May start closing at once if no reward is queued.
		SetCurrentReward();
	}
	
	/// <summary>
	/// GetReward reads the front reward without removing it; only the button release dequeues.
	/// </summary>
	void SetCurrentReward()
	{
		if(Document.myReward.list.Count > 0) {
			_text.text = Document.myReward.GetReward().msg;
			_text.transform.localPosition = new Vector3(0f, 0f, -1f);
			_text.gameObject.renderer.material.color = new Color(0f, 0f, 0f);
			TextManager.ParsingText(_text);
			
			// Network money is replaced by the reward's total, not added to.
			SaveData.myInfo.nNetworkMoney = Document.myReward.GetReward().nTotalMoney;
		}
		else {
			_bPopupOff = true;
			_objAniRoot.animation.Play(Document.strPopupCloseAni);
		}
	}
	
	public void OutPopupScene()
	{
	}

	void Update()
	{
		// While closing, input and timeout checks are skipped.
		if(_objAniRoot.animation.IsPlaying(Document.strPopupCloseAni)) {
			return;
		}
		
		if(_bPopupOff) {
			if(_objAniRoot.animation.isPlaying == false) {
				PopupSceneManager.OffPopupScene();
				return;
			}
		}
		
		// 타임아웃 기다리기.
		if(_bCheckTimeout) {
			// With fLimitTime 10 and a send at 5.0, this fires on the first frame after 15.0.
			if(Time.time - _fSendPacketTime > CNetwork.fLimitTime) {
				
				// If another popup is open, returns each frame, blocking input, until that popup
				// closes and the timeout popup can be pushed.
				if(CPopupController.popupOn == false) {
					// 네트웍 오류.
					_bCheckTimeout = false;
					_loadingController.SetActive(false);
					CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
				}
				return;
			}
		}
		
		// Input is ignored while another popup is open or the loading animation runs.
		if (CPopupController.popupOn == false
			&& _loadingController.bAni == false) {
			// 모바일버전.
			if(Input.touchCount > 0) {
				// Only the first touch is read.
				if(Input.GetTouch(0).phase == TouchPhase.Began) {
					InputPressResult(Input.GetTouch(0).position);
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Moved) {
					InputMovedResult(Input.GetTouch(0).position);
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Ended) {
					InputEndedResult(Input.GetTouch(0).position);
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Canceled) {
					InputCanceledResult();
				}
			}
		}
	}
	
	void InputPressResult(Vector3 input)
	{
		Ray r = _camera.ScreenPointToRay(input);
		RaycastHit hitInfo;
		// The ray is tested only against the button collider, up to 100 units.
		if((_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).Raycast(r, out hitInfo, 100f)) {
			_bPress = true;
			UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button], _smUI, UI_tutorial_1.info, (int)UI_tutorial_1.name.box4WordPopupButtonAfter);
		}
		else {
			_bPress = false;
		}
	}
	/// <summary>
	/// Dragging off the button restores its normal sprite; dragging back does not re-press, since
	/// _bPress is already false.
	/// </summary>
	void InputMovedResult(Vector3 input)
	{
		if(_bPress){
			Ray r = _camera.ScreenPointToRay(input);
			RaycastHit hitInfo;
			if((_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).Raycast(r, out hitInfo, 100f)) {
				_bPress = true;
			}
			else {
				_bPress = false;
				UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button], _smUI, UI_tutorial_1.info, (int)UI_tutorial_1.name.box4WordPopupButton);
			}
		}
	}
	void InputEndedResult(Vector3 input)
	{
		if(_bPress){
			Ray r = _camera.ScreenPointToRay(input);
			RaycastHit hitInfo;
			if((_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).Raycast(r, out hitInfo, 100f)) {
				_bPress = true;
			}
			else {
				_bPress = false;
			}
			
			// The normal sprite returns whether or not the release was on the button.
			UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button], _smUI, UI_tutorial_1.info, (int)UI_tutorial_1.name.box4WordPopupButton);
			if(_bPress) {
				// 터치하기. 보상 요청.
				SceneManager.script.audio.PlayUI(SoundUIIndex.OK);
				// bNextReward is read from the reward being dismissed, before Dequeue removes it.
				if(Document.myReward.GetReward().bNextReward) {
					_loadingController.SetActive(true);
					_bCheckTimeout = true;
					_fSendPacketTime = Time.time;
					
					// Dequeued before sending, so the reward decoded from the reply becomes the
					// front of the queue.
					Document.myReward.Dequeue();
					CNetworkController.BeginSend(PacketMessageType.COMM_MY_REWARD);
				}
				else {
					Document.myReward.Dequeue();
					SetCurrentReward();
				}
			}
		}
	}
	
	void InputCanceledResult()
	{
		if(_bPress) {
			UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button], _smUI, UI_tutorial_1.info, (int)UI_tutorial_1.name.box4WordPopupButton);
		}
	}
	
	public void NetworkEventHandler()
	{
		switch(CNetwork.state) {
		case NetState.Connected:
			break;
		case NetState.FailConnect:
			break;
		case NetState.Ready:
			break;
		case NetState.SendError:
		case NetState.ReceiveError:
			// 네트웍 오류.
			_bCheckTimeout = false;
			_loadingController.SetActive(false);
			CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
			break;
		case NetState.Receive:
			switch(CNetwork.recvPacket.msgType) {
			case (int)PacketMessageType.COMM_MY_REWARD:
				// A first byte of 0 means a reward follows; otherwise nothing is enqueued and
				// SetCurrentReward shows what remains or closes.
				if(CNetwork.recvPacket.msg[0] == 0) {
					CReward reward = new CReward();
					reward.DecodeData(CNetwork.recvPacket.msg);
					Document.myReward.Enqueue(reward);
				}
				_loadingController.SetActive(false);
				_bCheckTimeout = false;
				SetCurrentReward();
				break;
			case (int)PacketMessageType.COMM_ERROR_CHECK:
				CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
				break;
			}
			break;
		}		
	}
}
