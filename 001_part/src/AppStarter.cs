/*
 * Boots the app and hands off to the next scene. Awake sets up document state, statistics, ad and
 * in-app purchase modules and the active-user plugin, then reads the device language, which raises
 * the flags that Update waits on. Once agreement, module-check and language flags are all set and
 * _interval seconds have passed since Awake, Update loads "RunScene" additively and destroys this
 * object when that load finishes. While agreement is unset, touches drive an agreement screen: a
 * button that records and saves agreement, and a text list seen through a second camera that
 * follows the finger, coasts with inertia and moves a scroll marker in step.
 */
using System;
using System.Xml;
using System.IO;
using UnityEngine;

public class AppStarter : MonoBehaviour
{
	/// <summary>
	/// Divisor for elapsed time since release in the inertia step, and also the threshold that ends
	/// coasting.
	/// </summary>
	private const float _inertiaDuration = 0.5f;			// 관성 이동 시간
	
	//
	public AppLoading	_uiLoading;
	public AudioSource	_audio;
	
	//
	private bool		bAppStart;
	/// <summary>
	/// Additive load of "RunScene"; only assigned once bAppStart turns true, and only read after
	/// that.
	/// </summary>
	private AsyncOperation		ao;

	private float		_startTime;
	/// <summary>
	/// Minimum seconds the loading UI stays up, counted from _startTime, before the scene load may
	/// begin.
	/// </summary>
	private float		_interval		= 2;
	
	//	scroll _view	
	//	root
	public GameObject	_listRoot;
	public SpriteManager	_sm;	
	private GameObject	_objBG;
	private Sprite		_spriteBG;
	private GameObject	_objLogo;
	private Sprite		_spriteLogo;
	private GameObject	_objAgreeButton;
	private Sprite		_spriteAgreeButton;
	private GameObject	_objScroll;
	private Sprite		_spriteScroll;
	// view
	public TextMesh		_text;
	// 	camera
	public Camera		_listCamera;
	public Camera		_camera;
	/// <summary>
	/// Agreement lines indexed [language row, line index], with 7 rows and 14 lines, filled by
	/// SetAgreement.
	/// </summary>
	private string[,]	_strAgreeMessage;

	//	unicode font
	public Font			_textMeshUnicodeFont;
	public Font			_textMeshUnicodeFont_ch;
	public Font			_textMeshUnicodeFont_jp;
	public Font			_textMeshUnicodeFont_de;
	
	//	touch flag
	private bool		_bPressUI;
	private int			_nPressUI;
	private bool 		_bScrollMoved;
	/// <summary>
	/// Release speed in pixels per second, truncated to a whole number, which Update eases toward
	/// zero.
	/// </summary>
	private float		_scrollVelocity;
	private float 		_timeTouchPhaseEnded;
	private float		_timeTouchDelta;
	/// <summary>
	/// Y of the last touch sample; each move scrolls by the difference from it.
	/// </summary>
	private float 		_scrollInputPreviousDelta;
	private Vector3 	_inputPressedPos;
	private float 		_inputPressedY;
	private float		_inputEndedY;
	//	camera
	private float		_minCameraY;
	private float		_maxCameraY;
	private float 		_ListCameraHeight;
	//	scroll
	private Vector3		_scrollInitPos;
	/// <summary>
	/// Scroll marker's upper limit, its starting y; _scrollMaxY is the lower limit.
	/// </summary>
	private float		_scrollMinY;
	private float		_scrollMaxY;
	/// <summary>
	/// Marker travel per unit of camera travel, so the marker stays proportional to the list
	/// position.
	/// </summary>
	private float 		_scrollMovePixel;

	private bool		_bCheckInitModule;
	private bool		_bRecvDevieceLang;
	//	Language
	private bool		_bWaitDeviceLang;
	
	//	activeUser
	private DRATADEXActiveUserPlugin activeUser;
	
	
	/// <summary>
	/// Runs after Awake, repeating the sound mute sync and forcing agreement on.
	/// </summary>
	void Start() 
	{
		bAppStart = false;
		
		// Mute unless the saved sound setting is exactly 1.
		if ( Document.nSoundOnOff == 1 )
		{
			if ( _audio.mute )
				_audio.mute = false;
		}
		else
		{
			if ( !_audio.mute )	
				_audio.mute = true;
		}
		
		_bWaitDeviceLang = false;

		Document.bAgreement = true; // activeUser test
	}
	
	/// <summary>
	/// Order matters: the plugin callback target is registered before RecvDeviceLanguage may start
	/// the plugin, and InitDocument runs before the sound setting is read.
	/// </summary>
	void Awake()
	{
		MyDebugMsg.Log("Active user start");
		activeUser = new DRATADEXActiveUserPlugin();
		MyDebugMsg.Log("[version] activeUser : " + activeUser.getVersion());
		activeUser.setEnableUserAgreeUI();
		activeUser.setAppVersionCheckCallback("AppStarter", "ActiveUserCallback");
		
		Document.InitDocument();
		if ( Document.nSoundOnOff == 1 )
		{
			if ( _audio.mute )
				_audio.mute = false;
		}
		else
		{
			if ( !_audio.mute )	
				_audio.mute = true;
		}
		_bWaitDeviceLang = false;
		
		//
		GalrarexStatistic.Start();
		GalrarexHelp.DownloadCheck();

		TapjoyManager.TapjoyCreate();
		TapjoyManager.TapjoyConnect();

		MyDebugMsg.Log("InAppPurchase.Init() #1");
		InAppManager.InAppModuleCreate();
		MyDebugMsg.Log("InAppPurchase.Init() #2");
		InAppPurchase.Init();
		
		MyDebugMsg.Log("InAppPurchase.Start() #1");
		InAppPurchase.Start();
		MyDebugMsg.Log("InAppPurchase.Start() #2");

		// Called synchronously here, so the language, agreement and module flags are already set
		// when Awake returns.
		RecvDeviceLanguage(GetAndroidDeviceLanguage());

		_nPressUI = 0;

		_uiLoading.SetActive(true);
		// Start of the _interval wait measured in Update.
		_startTime = Time.time;
	}
	
	void Update()
	{
		{
			// After release with a coasting drag, this branch returns every frame until
			// _bScrollMoved clears, so the scene-load checks below are skipped meanwhile.
			if ( _bScrollMoved && Input.touchCount != 1 )
			{
				if ( _scrollVelocity != 0 )
				{
					// Example: released at t=10.0, so at t=10.1 inertia is 0.2 and Lerp gives 80%
					// of the release speed.
					float inertia = (Time.time - _timeTouchPhaseEnded) / _inertiaDuration;
					
					float velocity = Mathf.Lerp (_scrollVelocity, 0, inertia);
					MovePageCamera(velocity * Time.deltaTime);
					
					// Coasting stops when inertia reaches 0.5, which is 0.25 s after release, at
					// half the release speed.
					if ( inertia >= _inertiaDuration )
					{
						_scrollVelocity = 0;
						_bScrollMoved = false;
						EndedMovePageCamera();
					}
				
				}
				return;
			}
				
			if( Input.touchCount > 0 )
			{
				// Only the first touch is read, dispatched by its phase.
				if( Input.GetTouch( 0 ).phase == TouchPhase.Began )
				{
					InputPressHandler( Input.GetTouch( 0 ).position );
				}
				else if( Input.GetTouch( 0 ).phase == TouchPhase.Moved )
				{
					InputMovedHandler( Input.GetTouch( 0 ).position );
				}
				else if( Input.GetTouch( 0 ).phase == TouchPhase.Ended )
				{
					InputEndedHandler( Input.GetTouch( 0 ).position );
				}
				else if( Input.GetTouch( 0 ).phase == TouchPhase.Canceled )
				{
					InputCanceldHandler( Input.GetTouch( 0 ).position );
				}
			}
		}

		if ( Document.bAgreement )
		{
			// Each condition must hold at once; bAppStart keeps the load from being started twice.
			if ( _bCheckInitModule && bAppStart == false && Time.time - _startTime >= _interval && _bRecvDevieceLang )
			{	
				bAppStart = true;
				ao = Application.LoadLevelAdditiveAsync("RunScene");
			}
		
			// The object is destroyed only after the additive load completes, so the loading UI
			// covers the switch.
			if ( bAppStart && ao.isDone )
			{
				if ( _bCheckInitModule && _bRecvDevieceLang )
				{
					_uiLoading.SetActive(false);
					MyUtil.DestroyGameObjectActive(gameObject);
				}
			}
		}
	}
	/// <summary>
	/// Plugin callback found by name from Awake's registration; msg must contain a '|' or reading
	/// index 1 throws.
	/// </summary>
	void ActiveUserCallback(string msg)
	{
		MyDebugMsg.Log("ActiveUserCallback!!");
		MyDebugMsg.Log("ActiveUser callback text : " + msg.Split(new char[]{'|'})[0]);
		MyDebugMsg.Log("ActiveUser callback url : " + msg.Split(new char[]{'|'})[1]);

		// Agree가 되었음억 설정함
		Document.bAgreement = true;
		Document.bActiveUserEnd = true;
		// Saves the agreement and active-user flags before showing the version dialog.
		FileManager.Save(FileManagerType.SAVE);
		
		activeUser.showAppVersionCheckDialog();
	}
	
	public void RecvDownloadCheck()
	{
		GalrarexHelp.PushStart();
	}
	
	public void RecvNoticeModule()
	{
		_bCheckInitModule = true;
	}

	/// <summary>
	/// A press first tests the agree button, then, if it missed, whether it falls inside the list
	/// camera's pixel rectangle, which starts a drag.
	/// </summary>
	void InputPressHandler( Vector3 input )
	{
		Ray ray = _camera.ScreenPointToRay(input);
		
		_bPressUI = false;
		_bScrollMoved = false;

		if ( !Document.bAgreement )
		{
			RaycastHit hit;
			if ( _objAgreeButton.GetComponent<BoxCollider>().Raycast(ray, out hit, 100.0F) )
			{
				_bScrollMoved = false;
				_bPressUI = true;
				
				// Next sprite index gives the pressed look; later handlers step back by one.
				UISpriteController.ChangeSprite(_spriteAgreeButton, _sm, UI_intro.info, _spriteAgreeButton.uiIndex+1);
			}
				
			if ( _bPressUI == false )
			{
				if ( input.x <= _listCamera.pixelRect.xMax )
				{
					if ( input.x >= _listCamera.pixelRect.xMin )
					{
						if ( input.y <= _listCamera.pixelRect.yMax )
						{
							if (input.y >= _listCamera.pixelRect.yMin )
							{
								_bScrollMoved = true;
								_inputPressedY = input.y;
								_scrollInputPreviousDelta = input.y;
								_scrollVelocity = 0;
								_inputPressedPos = input;
								return;
							}
						}
						
					}
				}
			}
		}	
	}
	
	/// <summary>
	/// Dragging off the button cancels the press and restores its sprite; a drag in progress
	/// scrolls by the change since the last sample.
	/// </summary>
	void InputMovedHandler( Vector3 input )
	{
		if ( _bPressUI )
		{
			Ray ray = _camera.ScreenPointToRay(input);
		
			if ( !Document.bAgreement )
			{
				RaycastHit hit;
				if ( _objAgreeButton.GetComponent<BoxCollider>().Raycast(ray, out hit, 100.0F) )
				{
				}	
				else
				{
					_bPressUI = false;
					UISpriteController.ChangeSprite(_spriteAgreeButton, _sm, UI_intro.info, _spriteAgreeButton.uiIndex-1);							
				}
			}
		}

		if ( _bScrollMoved && !Document.bAgreement )
		{
			MovePageCamera(input.y, _scrollInputPreviousDelta);
			_scrollInputPreviousDelta = input.y;
			// Time of the last move, used to derive release speed.
			_timeTouchDelta = Time.time;
		}
	}
		
	/// <summary>
	/// Releasing on the button hides the agreement screen, saves agreement and brings back the
	/// loading UI, which lets Update begin loading.
	/// </summary>
	void InputEndedHandler( Vector3 input )
	{
		if ( _bPressUI )
		{
			Ray ray = _camera.ScreenPointToRay(input);

			_bPressUI = false;			
			if ( !Document.bAgreement )
			{
				UISpriteController.ChangeSprite(_spriteAgreeButton, _sm, UI_intro.info, _spriteAgreeButton.uiIndex-1);			
				RaycastHit hit;
				if ( _objAgreeButton.GetComponent<BoxCollider>().Raycast(ray, out hit, 100.0F) )
				{
					UISpriteController.HideSprite(_spriteBG);
					UISpriteController.HideSprite(_spriteLogo);
					UISpriteController.HideSprite(_spriteAgreeButton);
					UISpriteController.HideSprite(_spriteScroll);
					_text.gameObject.active = false;
					
					Document.bAgreement = true;
					FileManager.Save(FileManagerType.SAVE);
					
					_uiLoading.SetActive(true);
				}
			}
		}
		
		if ( _bScrollMoved && !Document.bAgreement )
		{
			_inputEndedY = input.y;
			// Example: last sample at y=100, released at y=130, 0.05 s after the last move gives
			// speed 600; a change under 12 pixels snaps the list instead of coasting.
			if ( Mathf.Abs(input.y - _scrollInputPreviousDelta) >= 12.0F )
			{
				_scrollVelocity = (int)((input.y - _scrollInputPreviousDelta) / (Time.time - _timeTouchDelta));
			}
			else
				EndedMovePageCamera();
			_timeTouchPhaseEnded = Time.time;
		}
	}
	
	/// <summary>
	/// A cancelled touch ends any drag at once, with no coasting.
	/// </summary>
	void InputCanceldHandler( Vector3 input )
	{
		if ( _bScrollMoved )
		{
			EndedMovePageCamera();
			_bScrollMoved = false;
		}
	}
	
	void MovePageCamera(float input, float delta)
	{
		Vector3 temp = _listCamera.transform.position;
		// Camera y falls as the finger moves up; Clamp uses _maxCameraY as the lower bound and
		// _minCameraY as the upper.
		temp.y = Mathf.Clamp(temp.y - (input - delta), _maxCameraY, _minCameraY);
		_listCamera.transform.position = temp;

		MoveScroll(input - delta);
	}

	/// <summary>
	/// Per-frame step used by inertia, taking a distance already scaled by deltaTime.
	/// </summary>
	void MovePageCamera(float delta)
	{
		Vector3 temp = _listCamera.transform.position;
		temp.y = Mathf.Clamp(temp.y - delta, _maxCameraY, _minCameraY);
		_listCamera.transform.position = temp;

		MoveScroll(delta);
	}
	
	/// <summary>
	/// Chooses a limit by drag direction: upward drags keep y at or above _maxCameraY, downward
	/// drags at or below _minCameraY.
	/// </summary>
	void EndedMovePageCamera()
	{
		Vector3 temp = _listCamera.transform.localPosition;

		if ( _inputPressedY - _inputEndedY < 0 )
		{		
			temp.y = Mathf.Max(_maxCameraY, temp.y);
			_listCamera.transform.localPosition = temp;
		}
		else if ( _inputPressedY - _inputEndedY > 0 )
		{
			temp.y = Mathf.Min(_minCameraY, temp.y);
			_listCamera.transform.localPosition = temp;
		}
	}
		
	/// <summary>
	/// The marker moves the opposite way from the camera, scaled by _scrollMovePixel and clamped
	/// between its two limits.
	/// </summary>
	void MoveScroll(float delta)
	{
		Vector3 temp = _objScroll.transform.localPosition;
		temp.y = Mathf.Clamp(temp.y + delta * _scrollMovePixel, _scrollMaxY, _scrollMinY);
		UISpriteController.Transform(_spriteScroll, temp);
	}
	
	/// <summary>
	/// Stores the language and raises the language, agreement and module flags that Update checks
	/// before loading.
	/// </summary>
	public void RecvDeviceLanguage(string msg )
	{
		MyDebugMsg.Log("RecvDeviceLanguage");
		Document.SetDeviceLanguage(msg);
		MyDebugMsg.Log("[les] RecvDeviceLanguage >> Document.currentLanguage : " + Document.currentLanguage);

		_bRecvDevieceLang = true;
		Document.bAgreement = true;
		_bCheckInitModule = true;
		
		MyDebugMsg.Log("RecvDeviceLanguage >> activeUser.start()");
		
		// Only a Korean device starts the active-user plugin; otherwise completion is recorded and
		// saved here and the version dialog shown directly.
		if ( Document.currentDeviceLanguage == Document.GetLanguageAsEnum("KR") )
		{
			activeUser.start();
		}
		else
		{
			Document.bAgreement = true;
			Document.bActiveUserEnd = true;
			FileManager.Save(FileManagerType.SAVE);
			
			activeUser.showAppVersionCheckDialog();				
		}

		if ( !Document.bAgreement )
		{
			_startTime = Time.time; // 동의화면을 보여주면 잠시 기다림
		}

		// 핸드폰 폰트 세팅
		_uiLoading.SetFreeText();
	}
	
	/// <summary>
	/// Builds the agreement screen: loads text from the "XML/UserAgreement" resource, places
	/// background, logo, scroll marker and button under _camera, then fixes the list camera's
	/// viewport and scroll limits.
	/// </summary>
	void SetAgreement()
	{
#region agreement
		int i,j;
		
		int nIndex		= 0;
		_strAgreeMessage		= new string[7, 14];
		for (i=0; i<7; i++)
		{
			for (j=0; j<14; j++)
			{
				// Blank entries stay empty strings, so missing lines add only a newline.
				_strAgreeMessage[i, j] = string.Empty;
			}
		}
		
		XmlTextReader reader;
		TextAsset fileData = (TextAsset) Resources.Load("XML/UserAgreement");

		reader = new XmlTextReader(new StringReader(fileData.text));
		// Stops the reader from resolving external resources.
		reader.XmlResolver = null;
		// Consumes the root start tag; AgreeInfo elements are read beneath it.
		reader.ReadStartElement();
		while(reader.Read())
		{
			if (reader.NodeType == XmlNodeType.Element)
			{
				if (reader.Name == "AgreeInfo")
				{
					// INDEX must lie in 0..13 or the array write throws.
					nIndex						= int.Parse(reader.GetAttribute("INDEX"));  			//1
					_strAgreeMessage[ 1, nIndex]	= reader.GetAttribute("TEXT_EN");
					_strAgreeMessage[ 0, nIndex]	= reader.GetAttribute("TEXT_KR");
					_strAgreeMessage[ 2, nIndex]	= reader.GetAttribute("TEXT_FR");
					_strAgreeMessage[ 3, nIndex]	= reader.GetAttribute("TEXT_DE");
					_strAgreeMessage[ 4, nIndex]	= reader.GetAttribute("TEXT_JP");
					_strAgreeMessage[ 5, nIndex]	= reader.GetAttribute("TEXT_CN");
					_strAgreeMessage[ 6, nIndex]	= reader.GetAttribute("TEXT_TW");
				}
			}
		}
		reader.Close();
		
		_sm.gameObject.transform.localPosition = new Vector3(0, 0, -1);
		
		//
		_objBG = new GameObject("BG");
		_objBG.layer = gameObject.layer;
		_objBG.transform.parent = _camera.gameObject.transform;
		_objBG.transform.localPosition = new Vector3(0, 0, -1);
		
		_spriteBG = UISpriteController.AddSprite(_objBG, _sm, UI_intro.info, 5, false);
		_spriteBG.SetSizeXY(MyUIScreen.width+10*MyUIScreen.scale, MyUIScreen.height+60*MyUIScreen.scale);

		//
		_objLogo = new GameObject("Logo");
		_objLogo.transform.parent = _camera.gameObject.transform;
		_objLogo.layer = gameObject.layer;
		_objLogo.transform.localPosition = new Vector3(0, MyUIScreen.halfHeight - (UI_intro.info[1, 3]/2+6)*MyUIScreen.scale, -1 );
		_spriteLogo = UISpriteController.AddSprite(_objLogo, _sm, UI_intro.info, 1, false);
		
		//
		_objScroll = new GameObject("Scroll");
		_objScroll.layer = gameObject.layer;
		_objScroll.transform.parent = _camera.gameObject.transform;
		
		//
		_objScroll.transform.localPosition = new Vector3(MyUIScreen.halfWidth - ( UI_intro.info[4, 2]/2+6)*MyUIScreen.scale, _objLogo.transform.localPosition.y - 118*MyUIScreen.scale,-1);
		_spriteScroll = UISpriteController.AddSprite(_objScroll, _sm, UI_intro.info, 4, false);
		
		_scrollInitPos = _objScroll.transform.localPosition;
		_scrollMinY = _scrollInitPos.y;
		_scrollMaxY = _objLogo.transform.localPosition.y - 426*MyUIScreen.scale;

		//
		_objAgreeButton = new GameObject("Button");
		_objAgreeButton.layer = gameObject.layer;
		_objAgreeButton.transform.parent = _camera.gameObject.transform;
		_objAgreeButton.transform.localPosition = new Vector3(0, -MyUIScreen.halfHeight + (UI_intro.info[2, 3]/2+8)*MyUIScreen.scale, -1);		
		_spriteAgreeButton = UISpriteController.AddSprite(_objAgreeButton, _sm, UI_intro.info, 2, true);

		//
		_listCamera.transform.localPosition = new Vector3(0, 0, 0);
		// Larger viewport for screens at least 1024 pixels wide.
		if (Screen.width >= 1024 )
		{
			_listCamera.pixelRect = new Rect(10*MyUIScreen.scale, 86*MyUIScreen.scale, 490*MyUIScreen.scale, 208*MyUIScreen.scale);
		}
		else
		{
			_listCamera.pixelRect = new Rect(10*MyUIScreen.scale, 56*MyUIScreen.scale, 460*MyUIScreen.scale, 168*MyUIScreen.scale);
		}
		
		switch (Document.currentDeviceLanguage)
		{
			case eLanguageType.CN:
			case eLanguageType.TW:
				_text.font = _textMeshUnicodeFont_ch;
				((Component)_text).renderer.material = _textMeshUnicodeFont_ch.material;
				break;
			case eLanguageType.DE:
				_text.font = _textMeshUnicodeFont_de;
				((Component)_text).renderer.material = _textMeshUnicodeFont_de.material;
				break;
			case eLanguageType.JP:
				_text.font = _textMeshUnicodeFont_jp;
				((Component)_text).renderer.material = _textMeshUnicodeFont_jp.material;
				break;
			default:
				_text.font = _textMeshUnicodeFont;
				((Component)_text).renderer.material = _textMeshUnicodeFont.material;
				break;
		}
		
		for (i=0; i<14; i++)
			_text.text = _text.text + _strAgreeMessage[(int)Document.currentDeviceLanguage, i] + "\n";
		// Example: a 1080-pixel-wide screen gets size 40.
		if ( Screen.width >= 2048 )
			_text.characterSize = 60;
		else if ( Screen.width >= 960 )
			_text.characterSize = 40;
		else
			_text.characterSize = 20;
		TextManager.ParsingText(_text);
		
		
		//
		if ( Screen.width >= 1024 )
		{
			_text.transform.localPosition = new Vector3(-MyUIScreen.halfWidth + 20*MyUIScreen.scale, MyUIScreen.halfHeight -  176*MyUIScreen.scale, 0);
		}
		else
		{
			_text.transform.localPosition = new Vector3(-MyUIScreen.halfWidth + 20*MyUIScreen.scale, MyUIScreen.halfHeight -  150*MyUIScreen.scale, 0);
		}

		_listCamera.orthographicSize = _listCamera.pixelRect.height;
		

		_minCameraY = _listCamera.transform.localPosition.y;
		// Lower camera limit, taken from the text's rendered bounds after layout.
		_maxCameraY = _text.renderer.bounds.max.y + _text.renderer.bounds.min.y;

		// Ratio of marker travel to camera travel; both differences are negative when the limits
		// are ordered as above.
		_scrollMovePixel = (_scrollMaxY - _scrollMinY) / (_minCameraY - _maxCameraY);
		
		_bPressUI = false;
		_bScrollMoved = false;
		_scrollVelocity = 0;
		_timeTouchPhaseEnded = 0;
		_scrollInputPreviousDelta = 0;
#endregion
	}

   /// <summary>
   /// Maps the system language to a code for RecvDeviceLanguage; any language not listed falls back
   /// to "en".
   /// </summary>
   string GetAndroidDeviceLanguage()
   {
		SystemLanguage deviceLang = Application.systemLanguage;
		
		if (deviceLang == SystemLanguage.Korean) return "ko";
		if (deviceLang == SystemLanguage.English) return "en";
		if (deviceLang == SystemLanguage.French) return "fr";
		if (deviceLang == SystemLanguage.German) return "de";
		if (deviceLang == SystemLanguage.Japanese) return "ja";
		if (deviceLang == SystemLanguage.Chinese) return "zh-Hans";
		
		return "en";
   }
}
