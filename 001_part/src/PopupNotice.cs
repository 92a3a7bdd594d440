/*
 * Shows the notices held in Document.notice as a paged popup. It has a close button and, when
 * there are two or more notices, previous and next arrows; each notice gets a page indicator.
 * Awake builds every sprite once, from the notice count at that moment. InitPopupScene selects the
 * language font, queues the loop animation and draws the current page through SetNotice. Update
 * routes the first touch's phases to press, move, end and cancel handlers that share _bPress and
 * _nCurrentPressButton. The popup closes only after the close animation has finished.
 */
using UnityEngine;

public class PopupNotice : MonoBehaviour {

	public TextMesh _text;

	public GameObject _objAniRoot;

	public SpriteManager _smBG;
	public SpriteManager _smBox;
	public SpriteManager _smSubject;
	public SpriteManager _smUI;
	/// <summary>
	/// InitPopupScene sets the first three entries to z 1, 0 and -1, so the array needs at least
	/// three elements.
	/// </summary>
	public GameObject[] _objSM;

	/// <summary>
	/// Order matters: BG is parented to this object while the rest move with _objAniRoot, and
	/// InputPressResult tests the objects in this order.
	/// </summary>
	private enum UIIndex
	{
		BG,
		Box,
		Subject,
		Button,
		Prev,
		Next,
		Max,
	}
	private string[] _strUIName = new string[] { "BG", "BOX", "Subject", "Button", "Prev", "Next" };


	private GameObject[] _objUI;
	private Sprite[] _spriteUI;
	
	private GameObject[] _objPage;
	private Sprite[] _spritePage;

	private bool _bPopupOff = false;
	private bool _bPress = false;
	/// <summary>
	/// -1 means no button is held. The handlers index _objUI with it only while _bPress is true.
	/// </summary>
	private int _nCurrentPressButton = -1;

	public Camera _camera;

	private int _currentPage;

	// Use this for initialization
	void Awake () {
		
		_objUI = new GameObject[(int)UIIndex.Max];
		_spriteUI = new Sprite[(int)UIIndex.Max];

		for (int i = 0; i < (int)UIIndex.Max; i++)
		{
			_objUI[i] = new GameObject(_strUIName[i]);
			_objUI[i].layer = this.gameObject.layer;
            
			
			// Only the background stays outside the animated root, so the root's animations move
			// the box, buttons and page indicators but not the backdrop.
			if (i == 0)
				_objUI[i].transform.parent = this.gameObject.transform;
			else
				_objUI[i].transform.parent = _objAniRoot.transform;
		}



        _spriteUI[(int)UIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG], _smBG, UI_tutorial_1.info, 7, false);
		// Sizes the background 10 scaled units wider and 20 taller than the screen.
		_spriteUI[(int)UIIndex.BG].SetSizeXY(MyUIScreen.width + 10f * MyUIScreen.scale, MyUIScreen.height + 20f * MyUIScreen.scale);

		_objUI[(int)UIIndex.Box].transform.localPosition = new Vector3(0.0f, 0.0f, -1f);
        _spriteUI[(int)UIIndex.Box] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Box], _smBox, UI_tutorial_1.info, 6, false);

		Vector3 boxPos = _objUI[(int)UIIndex.Box].transform.localPosition;
		// The subject sits 16 scaled units below half of info[6, 3] above the box centre. The z
		// values -1, -2 and -3 order the box, subject and button in depth.
		boxPos.y += ( (UI_tutorial_1.info[6, 3] / 2) - 16) * MyUIScreen.scale;
		boxPos.z = -2f;
		_objUI[(int)UIIndex.Subject].transform.localPosition = boxPos;
        _spriteUI[(int)UIIndex.Subject] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Subject], _smSubject, UI_tutorial_0.info, 18, false);

		boxPos = _objUI[(int)UIIndex.Box].transform.localPosition;
		boxPos.y -= 160f * MyUIScreen.scale;
		boxPos.z = -3f;
		_objUI[(int)UIIndex.Button].transform.localPosition = boxPos;
		_spriteUI[(int)UIIndex.Button] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Button], _smUI, UI_tutorial_1.info, 17, true);

		_currentPage = 0;


		// Prev and Next get positions and sprites only for two or more notices; SetNotice touches
		// them only in that case.
		if (Document.notice.count > 1) //페이지가 2페이지 이상이면
		{
			boxPos = _objUI[(int)UIIndex.Box].transform.localPosition;
			boxPos.y -= 162f * MyUIScreen.scale;
			boxPos.x -= 286f * MyUIScreen.scale;
			_objUI[(int)UIIndex.Prev].transform.localPosition = boxPos;






			_spriteUI[(int)UIIndex.Prev] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Prev], _smUI, UI_tutorial_1.info, 19, true);
			boxPos = _objUI[(int)UIIndex.Box].transform.localPosition;
			boxPos.y -= 162f * MyUIScreen.scale;
			boxPos.x += 286f * MyUIScreen.scale;
			_objUI[(int)UIIndex.Next].transform.localPosition = boxPos;
			
			_spriteUI[(int)UIIndex.Next] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Next], _smUI, UI_tutorial_1.info, 8, true);
		}
		if (Document.notice.count > 0)
		{
			//Page Count
			_objPage = new GameObject[Document.notice.count];
			_spritePage = new Sprite[Document.notice.count];
			boxPos = _objUI[(int)UIIndex.Button].transform.localPosition;
			boxPos.y += 66f * MyUIScreen.scale;
			// Shifts the first indicator left so the row is placed around the button's x. Example
			// with info[21, 2] = 10 and two notices: the shift is -10 + 20 * 2 / 2 = 10, so the
			// indicators sit at -10 and +10. Odd counts use the second formula.
			if (Document.notice.count % 2 == 0)
			{
				boxPos.x -= (-10 + (UI_tutorial_1.info[21, 2] + 10) * Document.notice.count / 2) * MyUIScreen.scale;
			}
			else
			{
				boxPos.x -= (-20 + UI_tutorial_1.info[21, 2] / 2 + (UI_tutorial_1.info[21, 2] + 10) * Document.notice.count / 2) * MyUIScreen.scale;
			}

			for (int i = 0; i < Document.notice.count; i++)
			{
				_objPage[i] = new GameObject("Page" + i);
				_objPage[i].layer = this.gameObject.layer;
				_objPage[i].transform.parent = _objAniRoot.transform;
				_objPage[i].transform.localPosition = boxPos;
				// Each following indicator steps right by the indicator width plus 10, scaled.
				boxPos.x += (UI_tutorial_1.info[21, 2] + 10) * MyUIScreen.scale;

				_spritePage[i] = UISpriteController.AddSprite(_objPage[i], _smUI, UI_tutorial_1.info, 21, false);
				
			}
		}
	}

	/// <summary>
	/// Resets the input state on each opening but keeps _currentPage, so reopening shows the page
	/// last viewed.
	/// </summary>
	public void InitPopupScene()
	{

		_bPopupOff = false;
		_bPress = false;
		_nCurrentPressButton = -1;


		// The camera is looked up by object name on each opening, and the touch handlers raycast
		// through it.
		_camera = GameObject.Find("PopupScene").camera;
		_objSM[0].transform.localPosition = new Vector3(0, 0, 1);
		_objSM[1].transform.localPosition = new Vector3(0, 0, 0);
		_objSM[2].transform.localPosition = new Vector3(0, 0, -1);

		
		switch (Document.currentLanguage)
		{
		case (eLanguageType.CN):
		case (eLanguageType.TW):
			_text.font = SceneManager.script.textManager._textMeshUnicodeFont_ch;
			_text.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_ch.material;
			break;
		case (eLanguageType.DE):
			_text.font = SceneManager.script.textManager._textMeshUnicodeFont_de;
			_text.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_de.material;
			break;
		case (eLanguageType.JP):
			_text.font = SceneManager.script.textManager._textMeshUnicodeFont_jp;
			_text.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_jp.material;
			break;
		default:
			_text.font = SceneManager.script.textManager._textMeshUnicodeFont;
			_text.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont.material;
			break;
		}

		SceneManager.script.audio.PlayUI(SoundUIIndex.Popup01);
		// PlayQueued with CompleteOthers starts the loop animation once the animations already
		// playing on the root have finished.
		_objAniRoot.animation.PlayQueued(Document.strPopupLoopAni, QueueMode.CompleteOthers);

		SetNotice(_currentPage);
	}


	/// <summary>
	/// Marks the indicator for index with sprite 22 and every other indicator with 21. It hides
	/// Prev on the first page and Next on the last, then shows the message at index. Example: with
	/// three notices and index 2, Prev shows and Next is hidden.
	/// </summary>
	private void SetNotice(int index)
	{
		_currentPage = index;

		for (int i = 0; i < _spritePage.Length; i++)
		{
			if (i == _currentPage)
			{
				UISpriteController.ChangeSprite(_spritePage[i], _smUI, UI_tutorial_1.info, 22);
			}
			else
			{
				UISpriteController.ChangeSprite(_spritePage[i], _smUI, UI_tutorial_1.info, 21);
			}
		}
		if (Document.notice.count > 1)
		{

			if (_currentPage == 0)
				UISpriteController.HideSprite(_spriteUI[(int)UIIndex.Prev]);
			else
				UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Prev]);

			if (_currentPage == Document.notice.count - 1)
				UISpriteController.HideSprite(_spriteUI[(int)UIIndex.Next]);
			else
				UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Next]);
		}
		
		// The list holds objects, so as string yields the message text.
		_text.text = Document.notice.msg[_currentPage] as string;
        

        // Screens 1024 pixels or wider get character size 15 and a 10-unit upward offset; narrower
        // screens get 19 and 20.
        if (Screen.width >= 1024)
        {
            _text.transform.localPosition = new Vector3(0f, 10 * MyScreen.scale, -1);
            _text.characterSize = 15f;
        }
        else
        {
            _text.transform.localPosition = new Vector3(0f, 20 * MyScreen.scale, -1);
            _text.characterSize = 19f;
        }

        _text.gameObject.renderer.material.color = new Color(0, 0, 0);
        TextManager.ParsingText(_text);
	}

	public void OutPopupScene()
	{

	}
	
	
	// Update is called once per frame
	void Update () {
		// All input is ignored while the close animation plays. Once it stops with _bPopupOff set,
		// that frame closes the popup.
		if (_objAniRoot.animation.IsPlaying(Document.strPopupCloseAni))
			return;
		
		if (_bPopupOff && !_objAniRoot.animation.isPlaying)
		{
			PopupSceneManager.OffPopupScene();
			return;
		}
		
		// Touch input is skipped while CPopupController reports a popup on, so that popup gets
		// input first.
		if (true == CPopupController.popupOn)
			return;
		
		// Only the first touch is read.
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == (TouchPhase.Began))
			{
				InputPressResult(Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == (TouchPhase.Moved))
			{
				InputMovedResult(Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == (TouchPhase.Ended))
			{
				InputEndedResult(Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == (TouchPhase.Canceled))
			{
				InputCanceledResult();
			}
		}
		
		// Escape starts the same close sequence as the close button.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			_bPopupOff = true;
			_objAniRoot.animation.Play(Document.strPopupCloseAni);
		}
	}
	
	private void InputPressResult(Vector3 input)
	{
		Ray ray = _camera.ScreenPointToRay(input);
		RaycastHit hit;
		
		_bPress = false;
		
		// Tests the objects in UIIndex order and takes the first whose BoxCollider the ray hits
		// within 100 units; objects without a collider are skipped. The pressed look is the next
		// sprite index, uiIndex + 1, which the other handlers undo with uiIndex - 1.
		for (int i = 0; i < _objUI.Length; i++)
		{
			if ((_objUI[i].GetComponent("BoxCollider") as BoxCollider) != null)
			{
				if (((_objUI[i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f)))
				{
					_bPress = true;
                    _nCurrentPressButton = i;
                    UISpriteController.ChangeSprite(_spriteUI[i], _smUI, UI_tutorial_1.info, _spriteUI[i].uiIndex + 1);
					break;
				}
			}
		}
	}
	
	private void InputMovedResult(Vector3 input)
	{
		if (_bPress)
		{
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hit;
			// Dragging off the held button releases it with no action. Dragging back on does not
			// press it again, because _bPress is then false.
			if (((_objUI[_nCurrentPressButton].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f)))
			{
				_bPress = true;
			}
			else
			{
				_bPress = false;
                UISpriteController.ChangeSprite(_spriteUI[_nCurrentPressButton], _smUI, UI_tutorial_1.info, _spriteUI[_nCurrentPressButton].uiIndex - 1);
				_nCurrentPressButton = -1;
			}
		}
	}
	
	private void InputEndedResult(Vector3 input)
	{
		if (_bPress)
		{
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hit;
			// The pressed look is restored and the select sound plays either way. The button's
			// action runs only when the touch ends over the same button it started on.
			if (((_objUI[_nCurrentPressButton].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f)))
			{
				_bPress = true;
			}
			else
			{
				_bPress = false;
			}
            UISpriteController.ChangeSprite(_spriteUI[_nCurrentPressButton], _smUI, UI_tutorial_1.info, _spriteUI[_nCurrentPressButton].uiIndex - 1);
			SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
			if (_bPress)
			{
				if (_nCurrentPressButton == (int)UIIndex.Button)
				{
					_bPopupOff = true;
					_objAniRoot.animation.Play(Document.strPopupCloseAni);
				}
				else if (_nCurrentPressButton == (int)UIIndex.Prev)
				{
					// Clamping keeps the page within 0 to count - 1.
					SetNotice(Mathf.Max(0, _currentPage - 1));
				}
				else if (_nCurrentPressButton == (int)UIIndex.Next)
				{
					SetNotice(Mathf.Min(Document.notice.count - 1, _currentPage + 1));
				}
			}
			_nCurrentPressButton = -1;
		}
	}

	private void InputCanceledResult()
	{
		if (_bPress)
		{
            UISpriteController.ChangeSprite(_spriteUI[_nCurrentPressButton], _smUI, UI_tutorial_1.info, _spriteUI[_nCurrentPressButton].uiIndex - 1);
			_bPress = false;
			_nCurrentPressButton = -1;
		}
	}
	
	/// <summary>
	/// Reads CNetwork.state. A send or receive error pushes the timeout popup, and a received
	/// message of type 2 pushes the same-id login popup; the other states do nothing here.
	/// </summary>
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
		case NetState.SendError:
		case NetState.ReceiveError:
			CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
			break;
		case NetState.Receive:
			byte msgType = CNetwork.recvPacket.msgType;
			if (msgType == 2)
			{
				CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
			}
			break;
		}
	}
}
