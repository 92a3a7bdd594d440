/*
 * Runs the title-screen account popup. Each InitPopupScene builds the sprites once if needed, then
 * shows a subject and one or two buttons chosen by CTitlePopupData.type for
 * Document.titlePopupIndex. It also sets the message text and the font for the device language,
 * and queues the loop animation. Update reads only the first touch: a press over an item swaps its
 * sprite, sliding off or a cancel restores it, and a release over it records a ResultType and
 * plays the close clip. Once no animation is playing, the popup is closed through
 * PopupSceneManager and the result goes to the current scene object as RecvTitlePopupResult.
 */
using UnityEngine;

public class PopupTitlePopup : MonoBehaviour
{
	public Camera _camera;
	public GameObject _objAniRoot;

    public SpriteManager _smBG;
    public SpriteManager _smBOX;
    public SpriteManager _smUI;
    public SpriteManager _smUI2;

    public GameObject[] _objSM;

    /// <summary>
    /// Indexed by UIIndex. _objUI and _spriteUI stay null until the first InitPopupScene calls
    /// CreateUI.
    /// </summary>
    GameObject[] _objUI;
    Sprite[] _spriteUI;

    bool _bPress = false;
    /// <summary>
    /// UIIndex.Max here means no item is pressed.
    /// </summary>
    int _currentPressIndex;

    /// <summary>
    /// Max means no button was chosen. Update sends whatever value is here when the popup closes.
    /// </summary>
    ResultType _currentResult;
	
	public TextMesh _text;
	
	/// <summary>
	/// The order sets the array positions and the raycast priority in InputPressResult. BG must
	/// stay first, because CreateUI parents index 0 differently and InitPopupScene hides only from
	/// Subject onward.
	/// </summary>
	private enum UIIndex
	{
        BG,
        Box,
        Subject,
        Subject2,
		Button1,
		Button2,
		Button3,
		Button4,
		
		Max,
	}
    
    /// <summary>
    /// One GameObject name per UIIndex value, in the same order; CreateUI reads an entry for every
    /// index below Max.
    /// </summary>
    private string[] _strUIName =
    {
        "BG",
        "BOX",
        "Subject",
        "Subject2",
		"Button1",
		"Button2",
		"Button3",
		"Button4",
    };

    // ポップアップシーン結果
    public enum ResultType
    {
        TryAgain = 0,
        Offline,
        HubLogin,
        GuestPlay,
		OK,
        Max,
    }
    // Use this for initialization
    void Start()
    {
		
    }

    /// <summary>
    /// Creates one child object per UIIndex. BG goes under this object; the rest go under
    /// _objAniRoot, so they move with its animations while the background stays put. Every sprite
    /// except BG and Box starts hidden, and InitPopupScene decides which to show.
    /// </summary>
    void CreateUI()
    {
        _objUI = new GameObject[(int)UIIndex.Max];
        _spriteUI = new Sprite[(int)UIIndex.Max];

		for(int i = 0; i < (int)UIIndex.Max; i++)
		{
			_objUI[i] = new GameObject(_strUIName[i]);
	        _objUI[i].layer = gameObject.layer;
			if(i==0)
			{
		        _objUI[i].transform.parent = gameObject.transform;
			}
			else
			{
				_objUI[i].transform.parent = _objAniRoot.transform;
			}
		}
		
        _spriteUI[(int)UIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG], _smBG, UI_tutorial_0.info, 0, false);
        // The background covers the screen plus a scaled margin of 10 in width and 20 in height.
        // With width 960, height 640 and scale 2, it becomes 980 by 680.
        _spriteUI[(int)UIIndex.BG].SetSizeXY(MyUIScreen.width + 10f * MyUIScreen.scale, MyUIScreen.height + 20f * MyUIScreen.scale);
		
		_spriteUI[(int)UIIndex.Box] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Box], _smBOX, UI_tutorial_1.info, 6, false);
		Vector3 pos = _objUI[(int)UIIndex.Box].transform.localPosition;
		// Subject sits above the Box by half of info[6,3] minus 16, scaled, with z -2 placing it
		// in front. Row 6 is the index the Box sprite was created with. With info[6,3] of 200 and
		// scale 1, the offset is 84.
		pos.y += (UI_tutorial_1.info[6, 3] / 2-16) * MyUIScreen.scale;
		pos.z = -2;
		_objUI[(int)UIIndex.Subject].transform.localPosition = pos;
		_spriteUI[(int)UIIndex.Subject]  = UISpriteController.AddSprite(_objUI[(int)UIIndex.Subject], _smUI, UI_tutorial_0.info, 13, false);
		UISpriteController.HideSprite(_spriteUI[(int)UIIndex.Subject]);
		
		pos = _objUI[(int)UIIndex.Box].transform.localPosition;
		pos.y += (UI_tutorial_1.info[6, 3] / 2-16) * MyUIScreen.scale;
		pos.z = -2;
		_objUI[(int)UIIndex.Subject2].transform.localPosition = pos;
		_spriteUI[(int)UIIndex.Subject2] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Subject2], _smUI2, UI_tutorial_1.info, 10, false);
		UISpriteController.HideSprite(_spriteUI[(int)UIIndex.Subject2]);
	    // Buttons pass true as the last argument, unlike the subject sprites. Button3 and Button4
	    // both start at index 11, and InitPopupScene later picks their sprites again.
	    _spriteUI[(int)UIIndex.Button1] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Button1], _smUI, UI_tutorial_0.info, 16, true);
		UISpriteController.HideSprite(_spriteUI[(int)UIIndex.Button1]);

		
		_spriteUI[(int)UIIndex.Button2]  = UISpriteController.AddSprite(_objUI[(int)UIIndex.Button2], _smUI, UI_tutorial_0.info, 14, true);
		UISpriteController.HideSprite(_spriteUI[(int)UIIndex.Button2]);
		
		_spriteUI[(int)UIIndex.Button3]  = UISpriteController.AddSprite(_objUI[(int)UIIndex.Button3], _smUI2, UI_tutorial_1.info, 11, true);
		UISpriteController.HideSprite(_spriteUI[(int)UIIndex.Button3]);
		
		_spriteUI[(int)UIIndex.Button4]  = UISpriteController.AddSprite(_objUI[(int)UIIndex.Button4], _smUI2, UI_tutorial_1.info, 11, true);
		UISpriteController.HideSprite(_spriteUI[(int)UIIndex.Button4]);
		
    }

    // Called pop up scene manager
    public void InitPopupScene()
    {
		// Looked up on every opening, replacing any inspector value. All touch handlers build
		// their rays from this camera.
		_camera = GameObject.Find("PopupScene").camera;

        if (_objUI == null)
        {
            CreateUI();
        }
		
        // Clears any press or result left from a previous opening, since CreateUI runs only once.
        _bPress = false;
        _currentPressIndex = (int)UIIndex.Max;
        _currentResult = ResultType.Max;

		for(int i = (int)UIIndex.Subject; i < (int)UIIndex.Max; i++)
		{
			UISpriteController.HideSprite(_spriteUI[i]);
		}
		
		// The first case shows Subject with Button1 and Button2, NoAccount shows Subject2 with
		// Button3 and Button4, and Guest shows Subject2 with Button3 alone. Any other type asks
		// the manager to close the newest popup.
		switch(CTitlePopupData.type[Document.titlePopupIndex])
		{
			case (int)CTitlePopupData.eTitlePopupAccountType.NProtect:
				
				UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Subject]);
				UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Button1]);
				UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Button2]);
				
		        // Two-button layouts place the buttons 94 scaled units left and right of the Box
		        // and 146 below it. At scale 2 that is x minus or plus 188 and y minus 292.
		        Vector3 pos = _objUI[(int)UIIndex.Box].transform.localPosition;
				pos.x -= 94f * MyUIScreen.scale;
		        pos.y -= 146f * MyUIScreen.scale;
				UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button1], _smUI, UI_tutorial_0.info, 16, true);
				UISpriteController.Transform(_spriteUI[(int)UIIndex.Button1], pos);

		        pos = _objUI[(int)UIIndex.Box].transform.localPosition;
				pos.x += 94f * MyUIScreen.scale;
		        pos.y -= 146f * MyUIScreen.scale;
				UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button2], _smUI, UI_tutorial_0.info, 14, true);
				UISpriteController.Transform(_spriteUI[(int)UIIndex.Button2], pos);
	
				break;
			case (int)CTitlePopupData.eTitlePopupAccountType.NoAccount:
				UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Subject2]);
				UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Button3]);
				UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Button4]);
				
			    pos = _objUI[(int)UIIndex.Box].transform.localPosition;
				pos.x -= 94f * MyUIScreen.scale;
		        pos.y -= 146f * MyUIScreen.scale;
				UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button3], _smUI2, UI_tutorial_1.info, 11, true);
				UISpriteController.Transform(_spriteUI[(int)UIIndex.Button3], pos);

		        pos = _objUI[(int)UIIndex.Box].transform.localPosition;
				pos.x += 94f * MyUIScreen.scale;
		        pos.y -= 146f * MyUIScreen.scale;
				UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button4], _smUI2, UI_tutorial_1.info, 13, true);
				UISpriteController.Transform(_spriteUI[(int)UIIndex.Button4], pos);
	
				break;
			case (int)CTitlePopupData.eTitlePopupAccountType.Guest:
				UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Subject2]);
				UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Button3]);
				
			    pos = _objUI[(int)UIIndex.Box].transform.localPosition;
		        pos.y -= 146f * MyUIScreen.scale;
				// In the Guest layout, Button3 uses index 17 and stays horizontally centred on the
				// Box.
				UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button3], _smUI2, UI_tutorial_1.info, 17, true);
				UISpriteController.Transform(_spriteUI[(int)UIIndex.Button3], pos);
				break;
			default:
				PopupSceneManager.OffPopupScene();
				break;			
		}
		
        _objSM[0].transform.localPosition = new Vector3(0, 0, 1);      // _smUIのバックにあたるオブジェクト
		_objSM[1].transform.localPosition = new Vector3(0f, 0f, 0);      // _smBOXのバックにあたるオブジェクト
		_objSM[2].transform.localPosition = new Vector3(0f, 0f, -1); // _smUIとbutton
		_objSM[3].transform.localPosition = new Vector3(0f, 0f, -1); // _smUI2とbutton

		// TW and CN share one font, DE and JP each have their own, and every other language uses
		// the default. The renderer's material is switched together with the font.
		switch ((eLanguageType)Document.currentDeviceLanguage)
		{
			case eLanguageType.TW:
			case eLanguageType.CN:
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
		
		// This test compares Document.titlePopupIndex itself with the first case's enum value.
		// When they are equal, the text is a format string filled with the last login username and
		// email.
		if (Document.titlePopupIndex == (int)CTitlePopupData.eTitlePopupAccountType.NProtect) 
		{
			_text.text = string.Format(CTitlePopupData.text[(int)Document.currentDeviceLanguage, Document.titlePopupIndex], GalrarexHub._lastLoginUsername, GalrarexHub._lastLoginEmail);
		}
		else
		{  
			_text.text = CTitlePopupData.text[(int)Document.currentDeviceLanguage, Document.titlePopupIndex];
		}
		
		_text.transform.localPosition = new Vector3(0,0,-1);
		_text.gameObject.renderer.material.color = new Color(0f,0f,0f);
		TextManager.ParsingText(_text);
		
		// Screens 1024 pixels wide or more get character size 15; narrower ones get 19.
		if(Screen.width >= 1024)
		{
			_text.characterSize = 15f;
		}
		else
		{
			_text.characterSize = 19f;
			
		}
		
        // PlayQueued starts the loop clip once whatever _objAniRoot is playing now has finished.
        _objAniRoot.animation.PlayQueued(Document.strPopupLoopAni);
    }

    public void OutPopupScene()
    {

    }

    // Update is called once per frame
    void Update()
    {
 		// Touches are ignored while the close clip plays.
 		if(_objAniRoot.animation.IsPlaying(Document.strPopupCloseAni))
		{
			return;
		}
		
        // The popup is removed from the manager before the result is sent, so the receiver no
        // longer finds it in the manager's lists.
        if (_objAniRoot.animation.isPlaying == false)
        {
            PopupSceneManager.OffPopupScene();
            SceneManager.script.GetCurrentSCGameObject().SendMessage("RecvTitlePopupResult", _currentResult);
            _currentResult = ResultType.Max;
            return;
        }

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
                InputCanceledResult();
            }
        }
    }

    /// <summary>
    /// Casts a ray from the touch and takes the first item in UIIndex order whose BoxCollider it
    /// hits within 100 units. On a hit it records the press and swaps that item to the sprite one
    /// index after its uiIndex, in the table for the current layout. The move, release and cancel
    /// paths step back by one.
    /// </summary>
    private void InputPressResult(Vector3 input)
    {
        Ray ray;
        ray = _camera.ScreenPointToRay(input);
        int resultIndex = -1;

        RaycastHit hit;

        for (int i = 0; i < (int)UIIndex.Max; i++)
        {
            if (_objUI[i].GetComponent("BoxCollider") as BoxCollider != null)
            {
                if ((_objUI[i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100))
                {
                    resultIndex = i;
                    break;
                }
            }
        }

        if (resultIndex != -1)
        {
            _bPress = true;
            _currentPressIndex = resultIndex;

            if (_bPress)
            {
                switch(CTitlePopupData.type[Document.titlePopupIndex])
                {
					case (int)CTitlePopupData.eTitlePopupAccountType.NProtect:
                    	UISpriteController.ChangeSprite(_spriteUI[_currentPressIndex], _smUI, UI_tutorial_0.info, _spriteUI[_currentPressIndex].uiIndex+1);
						break;
					case (int)CTitlePopupData.eTitlePopupAccountType.Guest:
					case (int)CTitlePopupData.eTitlePopupAccountType.NoAccount:
                    	UISpriteController.ChangeSprite(_spriteUI[_currentPressIndex], _smUI2, UI_tutorial_1.info, _spriteUI[_currentPressIndex].uiIndex+1);
						break;
					default:				
						break;
				}
            }
        }
    }

    /// <summary>
    /// The press holds while the finger stays over the pressed item. Once the finger leaves, the
    /// sprite steps back and the press is dropped, so sliding back over the button does not restore
    /// it.
    /// </summary>
    private void InputMovedResult(Vector3 input)
    {
        if (_bPress)
        {
            Ray ray = _camera.ScreenPointToRay(input);

            RaycastHit hit;

            if (_objUI[_currentPressIndex].GetComponent("BoxCollider") as BoxCollider != null)
            {
                if ((_objUI[_currentPressIndex].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100))
                {
                    return;
                }
            }
			
			switch(CTitlePopupData.type[Document.titlePopupIndex])
			{
				case (int)CTitlePopupData.eTitlePopupAccountType.NProtect:
                    UISpriteController.ChangeSprite(_spriteUI[_currentPressIndex], _smUI, UI_tutorial_0.info, _spriteUI[_currentPressIndex].uiIndex - 1);
                    break;
				case (int)CTitlePopupData.eTitlePopupAccountType.Guest:
				case (int)CTitlePopupData.eTitlePopupAccountType.NoAccount:
                    UISpriteController.ChangeSprite(_spriteUI[_currentPressIndex], _smUI2, UI_tutorial_1.info, _spriteUI[_currentPressIndex].uiIndex - 1);
                    break;
			}
            _bPress = false;
            _currentPressIndex = (int)UIIndex.Max;
            _currentResult = ResultType.Max;
        }
    }

    /// <summary>
    /// For any active press, the OK sound plays and the sprite steps back first. Only a release
    /// still over the pressed item chooses a result and starts the close clip.
    /// </summary>
    private void InputEndedResult(Vector3 input)
    {
        if (_bPress)
        {
            Ray ray = _camera.ScreenPointToRay(input);
            _bPress = false;
			
			switch(CTitlePopupData.type[Document.titlePopupIndex])
			{
				case (int)CTitlePopupData.eTitlePopupAccountType.NProtect:
	                SceneManager.script.audio.PlayUI(SoundUIIndex.OK);
                    UISpriteController.ChangeSprite(_spriteUI[_currentPressIndex], _smUI, UI_tutorial_0.info, _spriteUI[_currentPressIndex].uiIndex - 1);
					break;
				case (int)CTitlePopupData.eTitlePopupAccountType.Guest:
				case (int)CTitlePopupData.eTitlePopupAccountType.NoAccount:
	                SceneManager.script.audio.PlayUI(SoundUIIndex.OK);
                    UISpriteController.ChangeSprite(_spriteUI[_currentPressIndex], _smUI2, UI_tutorial_1.info, _spriteUI[_currentPressIndex].uiIndex - 1);
					break;
				default:
					break;
			}
			
            RaycastHit hit;

            if (_objUI[_currentPressIndex].GetComponent("BoxCollider") as BoxCollider != null)
            {
                if ((_objUI[_currentPressIndex].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100))
                {
					// In the first case, Button1 gives TryAgain and Button2 gives Offline. In
					// NoAccount, Button3 gives HubLogin and Button4 gives GuestPlay; in Guest,
					// Button3 gives OK. Any other hit item leaves the result at Max but still
					// starts the close clip.
					switch(CTitlePopupData.type[Document.titlePopupIndex])
					{
						case (int)CTitlePopupData.eTitlePopupAccountType.NProtect:
							if(_currentPressIndex==(int)UIIndex.Button1)
							{
		                        _currentResult = ResultType.TryAgain;
							}
							else if(_currentPressIndex==(int)UIIndex.Button2)
							{
		                        _currentResult = ResultType.Offline;
							}
							break;
						case (int)CTitlePopupData.eTitlePopupAccountType.NoAccount:
							if(_currentPressIndex==(int)UIIndex.Button3)
							{
		                        _currentResult = ResultType.HubLogin;
							}
							else if(_currentPressIndex==(int)UIIndex.Button4)
							{
		                        _currentResult = ResultType.GuestPlay;
							}
							break;
						case (int)CTitlePopupData.eTitlePopupAccountType.Guest:
							if(_currentPressIndex==(int)UIIndex.Button3)
							{
		                        _currentResult = ResultType.OK;
							}
						break;
					}
					
                    _objAniRoot.animation.Play(Document.strPopupCloseAni);
                }
            }

            // Clears the pressed item whether or not the release landed on it.
            _currentPressIndex = (int)UIIndex.Max;
        }
    }

    /// <summary>
    /// Does the same restore as sliding off, for a touch the system cancels. The Max check keeps it
    /// from touching a sprite when no item is pressed.
    /// </summary>
    private void InputCanceledResult()
    {
        if (_bPress && _currentPressIndex != (int)UIIndex.Max)
        {
			switch(CTitlePopupData.type[Document.titlePopupIndex])
			{
				case (int)CTitlePopupData.eTitlePopupAccountType.NProtect:
					UISpriteController.ChangeSprite(_spriteUI[_currentPressIndex], _smUI, UI_tutorial_0.info, _spriteUI[_currentPressIndex].uiIndex - 1);
            		break;
				case (int)CTitlePopupData.eTitlePopupAccountType.Guest:
				case (int)CTitlePopupData.eTitlePopupAccountType.NoAccount:
					UISpriteController.ChangeSprite(_spriteUI[_currentPressIndex], _smUI2, UI_tutorial_1.info, _spriteUI[_currentPressIndex].uiIndex - 1);
					break;
            }
            _bPress = false;
            _currentPressIndex = (int)UIIndex.Max;
            _currentResult = ResultType.Max;
        }
    }
}
