/*
 * Shows a two-button choice screen. One button opens an external page and then loads the title
 * scene; the other loads the title scene directly. Awake builds the sprites and text labels.
 * InitScene must run before touches arrive because it finds the camera. The touch handlers track
 * one pressed button in _bPress and _nPressUI until a release over it calls SetState(NextScene).
 */
using UnityEngine;

public class FreeVersionInfo : MonoBehaviour {
	
	enum UIIndex
	{
		/// <summary>
		/// Slot order must match _strUIName. Objects that have a BoxCollider are hit-tested in this
		/// order.
		/// </summary>
		BG, Buy, Free, BuyInfoBG, FreeInfoBG, Max
	}
	
	enum eState
	{
		Page1, NextScene, Max 
	}
	/// <summary>
	/// Page1 accepts input. NextScene is passed through only once, since entering it loads another
	/// scene.
	/// </summary>
	private eState _state;
	
	Camera 			_camera;
	
	
	bool _bPress; 
	/// <summary>
	/// UIIndex slot of the current press, or -1. SetState reads it to decide whether to open the
	/// page.
	/// </summary>
	int	 _nPressUI;
	
	public	SpriteManager	_smUI;
	public	SpriteManager	_smBG1024;
	
	private GameObject[]	_objUI;
	private Sprite[]		_spriteUI;
	
	private GameObject    _objBG1024 = null;
	private Sprite		  _spriteBG1024 = null;
	
	private	string[]	  _strUIName= { "BG", "Buy", "Free", "BuyInfoBG", "FreeInfoBG"};
	
	private GameObject _objText01;
	private GameObject _objTextBuy;
	private GameObject _objTextFree;
	
	void Start () {
	
	}
	
	void Awake()
	{
		// On screens 1024 or more wide, an extra background is placed behind the UI at z 1, sized
		// to the screen plus 10 units of height.
		if(Screen.width >= 1024 )
		{
			_objBG1024 = new GameObject("BG1024");
			_objBG1024.transform.parent = this.gameObject.transform;
			_objBG1024.layer = this.gameObject.layer;
			_objBG1024.transform.localPosition = new Vector3(0,0,1);
			_spriteBG1024 = UISpriteController.AddSprite(_objBG1024, _smBG1024, UI_shop_bg_1024.info, 0);
			_spriteBG1024.SetSizeXY(MyUIScreen.width, MyUIScreen.height + 10 );
		}
		
		
		_objUI	= new GameObject[(int)UIIndex.Max];
		_spriteUI = new Sprite[(int)UIIndex.Max];
		for( int i = 0; i < (int)UIIndex.Max; ++i)
		{
			_objUI[i] = new GameObject(_strUIName[i]);
			_objUI[i].transform.parent = this.gameObject.transform;
			_objUI[i].layer = this.gameObject.layer;
		}
		
		//BG
		_spriteUI[(int)UIIndex.BG]		= UISpriteController.AddSprite( _objUI[(int)UIIndex.BG], _smUI, UI_ad_01.info, (int)UI_ad_01.Sprite.BG);
		
		//Buy
		Vector3 vPos = _objUI[(int)UIIndex.BG].transform.localPosition;
		// The buttons sit 310 scaled units left and right of the BG centre and 190 below it. Each
		// info background sits a further 90 below its button.
		vPos.x -= 310.0f * MyUIScreen.scale;
		vPos.y -= 190.0f * MyUIScreen.scale;
		_objUI[(int)UIIndex.Buy].transform.localPosition = vPos;
		
		_spriteUI[(int)UIIndex.Buy]	= UISpriteController.AddSprite( _objUI[(int)UIIndex.Buy],	_smUI, UI_ad_01.info, (int)UI_ad_01.Sprite.BtnBuy, true );
		 
		//BuyInfoBG
		vPos.y -= 90.0f * MyUIScreen.scale;
		_objUI[(int)UIIndex.BuyInfoBG].transform.localPosition = vPos;
		_spriteUI[(int)UIIndex.BuyInfoBG] = UISpriteController.AddSprite( _objUI[(int)UIIndex.BuyInfoBG], _smUI, UI_ad_01.info, (int)UI_ad_01.Sprite.BtnInfoBG, false );
		
		
		//Free
		vPos = _objUI[(int)UIIndex.BG].transform.localPosition;
		vPos.x += 310.0f * MyUIScreen.scale;
		vPos.y -= 190.0f * MyUIScreen.scale;
		_objUI[(int)UIIndex.Free].transform.localPosition = vPos;
		
		_spriteUI[(int)UIIndex.Free]	= UISpriteController.AddSprite( _objUI[(int)UIIndex.Free],	_smUI, UI_ad_01.info, (int)UI_ad_01.Sprite.BtnFree, true );
		 
		//FreeInfoBG
		vPos.y -= 90.0f * MyUIScreen.scale;
		_objUI[(int)UIIndex.FreeInfoBG].transform.localPosition = vPos;
		_spriteUI[(int)UIIndex.FreeInfoBG] = UISpriteController.AddSprite( _objUI[(int)UIIndex.FreeInfoBG], _smUI, UI_ad_01.info, (int)UI_ad_01.Sprite.BtnInfoBG, false );
		
	
		_objText01 = new GameObject("Text01");
		// Each label sets its colour, alignment, anchor and size just before its AddTextMesh call.
		// The offsets differ for screens 1024 or more wide.
		SceneManager.script.textManager.SetTextConfig( new Color(0f, 0f, 0f), TextAlignment.Center, TextAnchor.UpperCenter, TextManager.FontSize.Medium );
		if(Screen.width >= 1024)
		{
			SceneManager.script.textManager.AddTextMesh( _objText01, Document.currentDeviceLanguage, LoadingOtherText.strMsg[(int)Document.currentDeviceLanguage, 5], 0, 230 );
		}
		else
		{
			SceneManager.script.textManager.AddTextMesh( _objText01, Document.currentDeviceLanguage, LoadingOtherText.strMsg[(int)Document.currentDeviceLanguage, 5], 0, 276 );
		}
		_objText01.transform.parent = this.gameObject.transform;
		
		
		
		_objTextBuy = new GameObject("TextBuy");
		SceneManager.script.textManager.SetTextConfig( new Color(255f, 255f, 255f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Medium );
		if(Screen.width >= 1024)
		{
			SceneManager.script.textManager.AddTextMesh( _objTextBuy, Document.currentDeviceLanguage, LoadingOtherText.strMsg[(int)Document.currentDeviceLanguage, 6], -262 , -240 );
		}
		else
		{
			SceneManager.script.textManager.AddTextMesh( _objTextBuy, Document.currentDeviceLanguage, LoadingOtherText.strMsg[(int)Document.currentDeviceLanguage, 6], -316 , -288 );
		}
		_objTextBuy.transform.parent = this.gameObject.transform;
		
		_objTextFree = new GameObject("TextFree");
		SceneManager.script.textManager.SetTextConfig( new Color(255f, 255f, 255f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Medium );
		if(Screen.width >= 1024)
		{
			SceneManager.script.textManager.AddTextMesh( _objTextFree, Document.currentDeviceLanguage, LoadingOtherText.strMsg[(int)Document.currentDeviceLanguage, 7], 262 , -240 );
		}
		else
		{
			SceneManager.script.textManager.AddTextMesh( _objTextFree, Document.currentDeviceLanguage, LoadingOtherText.strMsg[(int)Document.currentDeviceLanguage, 7], 316 , -288 );
		}
		_objTextFree.transform.parent = this.gameObject.transform;
	}

	/// <summary>
	/// Finds the camera, clears the press flag, sets the menu background and loading music, then
	/// accepts input in Page1.
	/// </summary>
	public void InitScene()
	{
		_camera 		= GameObject.Find("SpriteManager").camera;
		
		_bPress		= false;

		SceneManager.script.bgAniController.SetBG(eBGType.Menu, eBGSubType.Default);

		SceneManager.script.audio.PlayBGM(SoundBGMIndex.Loading);
		
		SetState( eState.Page1 );
	}
	
	public void OutScene()
	{
	
	}
	
	void SetState( eState newState )
	{
		_state = newState;
		switch( _state )
		{
			case eState.Page1:
				break;
			case eState.NextScene:
			{
				// Only Buy opens the external page. Both buttons then clear the press index and
				// load the title scene.
				if(_nPressUI == (int)UIIndex.Buy)
				{
					Application.OpenURL("http://m.publisher.example/r?c=1508");
				}
				_nPressUI = -1;
				
				SceneManager.SetScene( SceneType.Title );

				break;
			}
		}
	}
	 
	void Update () 
	{
		// Reads only the first touch. This screen has no popup or loading guard.
		if( Input.touchCount > 0 )
		{
			if( Input.GetTouch(0).phase == TouchPhase.Began )
			{
				InputPressResult(Input.GetTouch(0).position);
			}
			else if( Input.GetTouch(0).phase == TouchPhase.Moved )
			{
				InputMovedResult(Input.GetTouch(0).position);
			}
			else if( Input.GetTouch(0).phase == TouchPhase.Ended )
			{
				InputEndedResult(Input.GetTouch(0).position);
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Canceled)
			{
				InputCancelResult();
			}
		}

	}
	
	void InputPressResult( Vector3 input )
	{
		if( _state == eState.Page1 )
		{
			Ray				ray	= _camera.ScreenPointToRay( input );
			
			// The first UI object whose BoxCollider the ray hits becomes the pressed one. Its
			// pressed frame is uiIndex+1, undone by -1 on release, cancel or drag-off.
			_nPressUI = -1;
			RaycastHit		hit;
			for( int i=0; i<(int)UIIndex.Max; ++i )
			{
				// 레이캐스팅을 이용하여 충돌체크
				if( _objUI[i].GetComponent("BoxCollider") != null &&
					(_objUI[i].GetComponent("BoxCollider") as BoxCollider).Raycast( ray, out hit, 100.0f ) )
				{
					_nPressUI = i;
					break;
				}
			}

			if( _nPressUI != -1 )
			{
				UISpriteController.ChangeSprite( _spriteUI[_nPressUI], _smUI, UI_ad_01.info, _spriteUI[_nPressUI].uiIndex + 1);
				_bPress = true;
			}
		}
	}
	
	void InputMovedResult( Vector3 input )
	{
		// Dragging off the button cancels the press and clears the index. A normal release does
		// not clear the index.
		if( _state == eState.Page1 && _bPress )
		{
			Ray				ray	= _camera.ScreenPointToRay( input );
			RaycastHit		hit;
			if( _objUI[_nPressUI].GetComponent("BoxCollider") != null &&
				!(_objUI[_nPressUI].GetComponent("BoxCollider") as BoxCollider).Raycast( ray, out hit, 100.0f ) )
			{
				UISpriteController.ChangeSprite( _spriteUI[_nPressUI], _smUI, UI_ad_01.info, _spriteUI[_nPressUI].uiIndex - 1);
				_bPress = false;
				_nPressUI = -1;
			}
		}
	}
	
	void InputEndedResult( Vector3 input )
	{
		// The sprite is restored before the hit test. A release over the same button plays the
		// select sound and enters NextScene, which reads _nPressUI, so the index is cleared there
		// rather than here.
		if( _state == eState.Page1  && _bPress )
		{
			Ray				ray	= _camera.ScreenPointToRay( input );
			
			UISpriteController.ChangeSprite( _spriteUI[_nPressUI], _smUI, UI_ad_01.info, _spriteUI[_nPressUI].uiIndex - 1);
			
			RaycastHit		hit;
			if( _objUI[_nPressUI].GetComponent("BoxCollider") != null &&
				(_objUI[_nPressUI].GetComponent("BoxCollider") as BoxCollider).Raycast( ray, out hit, 100.0f ) )
			{
				SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
				SetState( eState.NextScene );
			}
			
			_bPress = false;
		}
	}
	
	void InputCancelResult()
	{
		// A cancelled touch restores the pressed sprite and clears both the press flag and the
		// index without changing state.
		if( _state == eState.Page1  && _bPress )
		{
			UISpriteController.ChangeSprite( _spriteUI[_nPressUI], _smUI, UI_ad_01.info, _spriteUI[_nPressUI].uiIndex - 1);
			
			
			_bPress = false;
			_nPressUI = -1;
		}
		
	}
}
