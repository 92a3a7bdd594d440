/*
 * Drives a single-player mission list screen. InitScene builds the sprite and TextMesh rows once
 * through CreateUI, positions the list camera and scroll bar, then has UpdateList fill each row
 * from SaveData according to whether that mission is done, current or still ahead. Scrolling moves
 * a separate list camera rather than the rows. Update routes the first touch to the press, move,
 * cancel and end handlers, which share the drag flag, the last finger y and timestamps; after a
 * fast release, Update keeps coasting the camera until the speed fades. Every camera move shifts
 * the scroll bar by _scrollMovePixel, so InitScene must run before touches reach the handlers.
 * OutScene removes the sprites and destroys the objects holding them.
 */
using UnityEngine;

public class SingleMission : MonoBehaviour {
	private const float		_inertiaDuration = 0.5f;
	
	public SingleMyInfo _myInfoUI;
	public NetMoneyUI _netMoney;
	public BackButton _uiBackButton;
	
	public SpriteManager	_sm;
	public Camera			_camera;
	
	GameObject[]			_objCommon;
	Sprite[]				_spriteCommon;
	/// <summary>
	/// Object names for CreateUI; their order must match UIIndex, whose values index this array,
	/// _objCommon and _spriteCommon.
	/// </summary>
	private string[]		_strCommonName = { "BG", "ScrollBar", "GameCenter" };
	/// <summary>
	/// Max is the entry count and sizes the common arrays.
	/// </summary>
	private enum UIIndex {
		BG,
		ScrollBar,
		GameCenter,
		Max,
	}
	private int[]		_nTextCharCnt = { 15, 26, 20,20,20,20,20,20 };
	
	public SpriteManager	_smList;
	public GameObject		_objListRoot;
	public Camera			_listCamera;
	
	GameObject[]			_objListBG;
	Sprite[]				_spriteListBG;
	Sprite[]				_spriteListBGStatus;
	
	GameObject[]			_objListScore;
	Sprite[]				_spriteListScore;
	/// <summary>
	/// X that each row's score label and digits are centered on; set at the end of CreateUI and
	/// read by UpdateList.
	/// </summary>
	float					_fScoreCenterX;
	
	private bool			_bPress;
	/// <summary>
	/// Set by a press inside the list viewport. Cleared when a coast finishes, when the touch is
	/// cancelled, or when a later press lands outside the list. Gates the move and end handlers and
	/// the inertia branch of Update.
	/// </summary>
	private bool			_bScrollMoved;
	/// <summary>
	/// Finger speed at release in pixels per second, truncated to an integer; zero means there is
	/// nothing to coast.
	/// </summary>
	private float			_scrollVelocity;
	/// <summary>
	/// Release time; the inertia decay in Update is measured from here.
	/// </summary>
	private float			_timeTouchPhaseEnded;
	/// <summary>
	/// Time of the last Moved event, so the release speed covers only the final step of the drag.
	/// </summary>
	private float			_timeTouchDelta;
	/// <summary>
	/// Last finger y seen; each move scrolls by the difference from it.
	/// </summary>
	private float			_scrollInputPreviousDelta;
	/// <summary>
	/// Press and release y; their sign difference picks which limit EndedMovePageCamera enforces.
	/// </summary>
	private float			_inputPressedY;
	private float			_inputEndedY;
	
	/// <summary>
	/// _minCameraY is the starting (top) camera y and _maxCameraY the lowest resting y, so
	/// _maxCameraY is never above _minCameraY.
	/// </summary>
	private float			_minCameraY;
	private float			_maxCameraY;
	/// <summary>
	/// Row pitch used only to size the scroll range in InitScene.
	/// </summary>
	private float			_ListCameraHeight;
	
	private Vector3			_scrollInitPos;
	/// <summary>
	/// Scroll bar track: _scrollMinY is its top, _scrollMaxY lies 442 scaled units lower, and
	/// _scrollMovePixel converts camera units to bar units.
	/// </summary>
	private float			_scrollMinY;
	private float			_scrollMaxY;
	private float			_scrollMovePixel;
	
	public Color		_titleColor;
	public Color		_titleColorComplete;
	public Color		_titleColorNext;
	public Color		_descriptionColor;
	public Color		_descriptionColorComplete;
	public Color		_descriptionColorNext;
	
	public TextMesh		_tmTitle;
	public TextMesh		_tmTitleComplete;
	public TextMesh		_tmTilteNext;
	public TextMesh		_tmDescription;
	public TextMesh		_tmDescriptionComplete;
	public Font			_font;
		

	private float _offsetX = MyUIScreen.halfGap;
	
	/// <summary>
	/// One TextMesh per row for the descriptions of later and completed missions; the current
	/// mission uses _tmDescription instead.
	/// </summary>
	GameObject[]			_objDescriptionNext;
	GameObject[]			_objDescriptionComplete;

	void Start () {
	}

	// Update is called once per frame
	void Update () {		
		// Inertia phase: the drag has ended, so the camera coasts with a linearly fading speed.
		if( _bScrollMoved && Input.touchCount != 1 ) {
			if( _scrollVelocity != 0 ) {
				// Example: velocity 600, 0.1 s after release gives t = 0.2 and v = 480. The branch
				// stops at t >= 0.5, i.e. 0.25 s after release, while v is still 300.
				float t = ( Time.time - _timeTouchPhaseEnded ) / 0.5f;
				float v = Mathf.Lerp (_scrollVelocity,0,t);
				MovePageCamera( v * Time.deltaTime );
				
				if( t >= 0.5f ) {
					_scrollVelocity = 0;
					_bScrollMoved = false;
					
					EndedMovePageCamera();
				}
			}
			// Returns even when the velocity is zero, so while the flag is set and no single touch
			// is down, popups and input are not checked this frame.
			return;
		}
		
		// Touch input is ignored while a popup scene or a friend battle is active.
		if( PopupSceneManager.bPopupSceneOn || SceneManager.script._friendBattle.bProcessingBattle )
			return;

		// Only the first touch is read; further fingers are ignored.
		if( Input.touchCount > 0 ) {
			if( Input.GetTouch(0).phase == TouchPhase.Began ) {
				InputPressHandler( Input.GetTouch(0).position );
			} else if( Input.GetTouch(0).phase == TouchPhase.Moved ) {
				InputMovedHandler( Input.GetTouch(0).position );
			} else if( Input.GetTouch(0).phase == TouchPhase.Canceled ) {
				InputCanceldHandler( Input.GetTouch(0).position );
			}else if( Input.GetTouch(0).phase == TouchPhase.Ended ) {
				InputEndedHandler( Input.GetTouch(0).position );
			}
		}
	}

	private void InputPressHandler( Vector3 input ) {
		// Compares raw screen pixels with the list camera's viewport, so only presses inside the
		// list start a drag.
		if( input.x <= _listCamera.pixelRect.xMax &&
			input.x >= _listCamera.pixelRect.xMin &&
			input.y <= _listCamera.pixelRect.yMax &&
			input.y >= _listCamera.pixelRect.yMin ) {
			
			_bScrollMoved = true;
			_inputPressedY = input.y;
			// Seeds the previous y with the press point so the first move scrolls by its distance
			// from the press.
			_scrollInputPreviousDelta = input.y;
			_scrollVelocity = 0;
		} else {
			_bScrollMoved = false;
		}
	}
	
	private void InputMovedHandler( Vector3 input ) {
		if( _bScrollMoved ) {
			// Moving the finger up by 10 px lowers the camera by 10 units, so the list follows the
			// finger.
			MovePageCamera( input.y , _scrollInputPreviousDelta );
			_scrollInputPreviousDelta = input.y;
			_timeTouchDelta = Time.time;
		} else if( _bPress ) {
		}
	}
	
	private void InputEndedHandler( Vector3 input ) {
		if( _bScrollMoved ) {
			_inputEndedY = input.y;
			
			// If the final step is under 12 px there is no coasting; the camera just snaps back
			// inside its limits.
			if( Mathf.Abs( input.y - _scrollInputPreviousDelta) < 12f ) {
				EndedMovePageCamera();
			} else {
				// Speed is the last step divided by the time since the previous Moved event, e.g.
				// 30 px over 0.05 s gives 600.
				_scrollVelocity = (int)((input.y - _scrollInputPreviousDelta) / (Time.time - _timeTouchDelta) );
			}
			
			// _bScrollMoved stays true so the inertia branch of Update takes over from the next
			// frame.
			_timeTouchPhaseEnded = Time.time;
		}
	}

	private void InputCanceldHandler( Vector3 input ) {
		if( _bScrollMoved ) {
			// Pulls the camera back inside its limits and ends the drag without any coasting.
			EndedMovePageCamera();
			_bScrollMoved = false;
		}
	}

	/// <summary>
	/// Drag step: the camera moves opposite to the finger delta and the bar moves by the same delta
	/// times _scrollMovePixel.
	/// </summary>
	private void MovePageCamera( float input , float delta ) {
		Vector3 p = _listCamera.transform.position;
		p.y -= (input - delta);
		_listCamera.transform.position = p;
		
		p = _objCommon[(int)UIIndex.ScrollBar].transform.localPosition;
		// Clamp takes _scrollMaxY as the minimum because it is the lower end of the track, which
		// keeps the bar within the 442-unit track.
		p.y = Mathf.Clamp ( p.y + (input - delta) * _scrollMovePixel , _scrollMaxY , _scrollMinY );
		UISpriteController.Transform( _spriteCommon[(int)UIIndex.ScrollBar] , p );
	}
	
	/// <summary>
	/// Coasting step: the same as the drag version, but with a precomputed per-frame distance.
	/// </summary>
	private void MovePageCamera( float delta ) {
		Vector3 p = _listCamera.transform.position;
		p.y -= delta;
		_listCamera.transform.position = p;
		
		p = _objCommon[(int)UIIndex.ScrollBar].transform.localPosition;
		p.y = Mathf.Clamp ( p.y + delta * _scrollMovePixel , _scrollMaxY , _scrollMinY );
		UISpriteController.Transform( _spriteCommon[(int)UIIndex.ScrollBar] , p );
	}

	/// <summary>
	/// Screen y grows upward, so a finger ending above its press moved the camera down and only the
	/// lower limit _maxCameraY is applied. A finger ending lower gets only the top limit
	/// _minCameraY. The correction is a single jump, not an animation, and an equal press and
	/// release y leaves the camera as it is.
	/// </summary>
	private void EndedMovePageCamera() {
		Vector3 p = _listCamera.transform.localPosition;
		if( _inputPressedY - _inputEndedY < 0 ) {
			p.y = Mathf.Max ( _maxCameraY , p.y );
			_listCamera.transform.localPosition = p;
		} else if( _inputPressedY - _inputEndedY > 0 ) {
			p.y = Mathf.Min ( _minCameraY , p.y );
			_listCamera.transform.localPosition = p;
		}
	}
	
	//----------------------------------------------------------------------
	private void CreateUI ( int listCount ) {
		// Resets the drag state so a rebuild never inherits a drag in progress.
		_bPress = false;
		_bScrollMoved = false;
		
		
		int i;
		//singlemission resouece@@@@@@@@@@@@@@@@@@@@@@@@@@
		_objCommon = new GameObject[(int)UIIndex.Max];
		_spriteCommon = new Sprite[(int)UIIndex.Max];
		// Common objects are parented to this object and share its layer, so the main camera draws
		// them.
		for( i=0 ; i<(int)UIIndex.Max ; ++i ) {
			_objCommon[i] = new GameObject( _strCommonName[i] );
			_objCommon[i].layer = gameObject.layer;
			_objCommon[i].transform.parent = gameObject.transform;
		}
		
		// The GameCenter object gets no sprite here; this is why OutScene skips that index.
		_objCommon[(int)UIIndex.BG].transform.localPosition = new Vector3( MyUIScreen.halfWidth / 2 - 20 * MyUIScreen.scale , 0 , 0);
		_spriteCommon[(int)UIIndex.BG] = UISpriteController.AddSprite( _objCommon[(int)UIIndex.BG] , _sm , UI_single_mission.info , (int) UI_single_mission.Index.BG );
		
		Vector3 p = _objCommon[(int)UIIndex.BG].transform.localPosition;
		// The scroll bar is placed relative to the BG using half of its info columns 2 and 3 minus
		// fixed offsets.
		p.x += (UI_single_mission.info[(int)UI_single_mission.Index.BG,2] / 2 - 24) * MyUIScreen.scale;
		p.y += (UI_single_mission.info[(int)UI_single_mission.Index.BG,3] / 2 - 86) * MyUIScreen.scale;		
		_objCommon[(int)UIIndex.ScrollBar].transform.localPosition = p;
		// Saved as the top of the bar's track; InitScene derives _scrollMinY and _scrollMaxY from
		// it.
		_scrollInitPos = p;
		_spriteCommon[(int)UIIndex.ScrollBar] = UISpriteController.AddSprite( _objCommon[(int)UIIndex.ScrollBar] , _sm , UI_single_mission.info , (int) UI_single_mission.Index.ScrollBar , true );
		
		//list resouece@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@
		_objListBG = new GameObject[listCount];
		_spriteListBG = new Sprite[listCount];
		_spriteListBGStatus = new Sprite[listCount];
		
		// Three score slots per row at 3*i, 3*i+1 and 3*i+2: one label and two number sprites.
		_objListScore = new GameObject[listCount*3];
		_spriteListScore = new Sprite[listCount*3];
		
		_objDescriptionNext = new GameObject[listCount];
		_objDescriptionComplete = new GameObject[listCount];
		
		// The first row starts 142 scaled units below the top of the screen; each later row steps
		// downward.
		p = new Vector3( _offsetX , MyUIScreen.halfHeight - 142 * MyUIScreen.scale , 0 );
		//list BG , Score Add
		for( i=0 ; i<listCount ; ++i ) {
			int k = 3* i;
			_objListBG[i] = new GameObject( "ListBG" + i );
			// Row objects sit under _objListRoot on its layer, so only the list camera renders
			// them.
			_objListBG[i].layer = _objListRoot.layer;
			_objListBG[i].transform.parent = _objListRoot.transform;
			_objListBG[i].transform.localPosition = p;
			
			_spriteListBG[i] = UISpriteController.AddSprite( _objListBG[i] , _smList , UI_single_mission.info , (int) UI_single_mission.Index.ListBG );
			
			_objListScore[k] = new GameObject( "ListScore" + k );
			_objListScore[k].layer = _objListRoot.layer;
			_objListScore[k].transform.parent = _objListRoot.transform;
			// The label is offset from the row; UpdateList later moves it horizontally and keeps
			// this y.
			_objListScore[k].transform.localPosition = new Vector3( p.x - 174 * MyUIScreen.scale , p.y - 8 * MyUIScreen.scale, p.z );
			_spriteListScore[k] = UISpriteController.AddSprite( _objListScore[k] , _smList , UI_single_mission.info , (int) UI_single_mission.Index.ListScore );

			
			// The number slots get no position here; UpdateList places them through DrawNumber or
			// Transform.
			_objListScore[k+1] = new GameObject( "ListScore" + (k+1) );
			_objListScore[k+1].layer = _objListRoot.layer;
			_objListScore[k+1].transform.parent = _objListRoot.transform;
			_spriteListScore[k+1] = UISpriteController.AddSprite( _objListScore[k+1] , _smList , UI_single_mission.info , (int) UI_single_mission.Index.ListScoreNumber );
			
			_objListScore[k+2] = new GameObject( "ListScore" + (k+2) );
			_objListScore[k+2].layer = _objListRoot.layer;
			_objListScore[k+2].transform.parent = _objListRoot.transform;
			_spriteListScore[k+2] = UISpriteController.AddSprite( _objListScore[k+2] , _smList , UI_single_mission.info , (int) UI_single_mission.Index.ListScoreNumber );
			
			// The status sprite is attached to the same object as the row background, so they move
			// together.
			_spriteListBGStatus[i] = UISpriteController.AddSprite( _objListBG[i] , _smList , UI_single_mission.info , (int) UI_single_mission.Index.ListStatus );


			_objDescriptionNext[i] = new GameObject( "DescriptionNext" + i);
			_objDescriptionNext[i].layer = _objListRoot.layer;
			_objDescriptionNext[i].transform.parent = _objListRoot.transform;
			_objDescriptionNext[i].AddComponent("TextMesh");
			_objDescriptionNext[i].AddComponent("MeshRenderer");
			
			// Sits at z -1, in front of the row sprites at z 0.
			_objDescriptionNext[i].transform.localPosition = new Vector3( p.x - 96 * MyUIScreen.scale , p.y+9 * MyUIScreen.scale, -1);
			
			TextMesh tm = _objDescriptionNext[i].GetComponent("TextMesh") as TextMesh;
			tm.text = string.Empty;
			
			// Picks the TextMesh font and its material for the current language; CN and TW share
			// one font.
			switch( Document.currentLanguage ) {
			case eLanguageType.CN:
			case eLanguageType.TW:
				tm.font = SceneManager.script.textManager._textMeshUnicodeFont_ch;
				tm.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_ch.material;
				break;
			case eLanguageType.DE:
				tm.font = SceneManager.script.textManager._textMeshUnicodeFont_de;
				tm.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_de.material;
				break;
			case eLanguageType.JP:
				tm.font = SceneManager.script.textManager._textMeshUnicodeFont_jp;
				tm.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_jp.material;
				break;
			default:
				tm.font = _font;
				tm.renderer.material = _font.material;
				break;
			}
			
			tm.characterSize = 175;
			
			
			
			// Built the same way as the Next text at the same spot; UpdateList fills at most one
			// of the two for a given row.
			_objDescriptionComplete[i] = new GameObject( "DescriptionComplete" + i);
			_objDescriptionComplete[i].layer = _objListRoot.layer;
			_objDescriptionComplete[i].transform.parent = _objListRoot.transform;
			_objDescriptionComplete[i].AddComponent("TextMesh");
			_objDescriptionComplete[i].AddComponent("MeshRenderer");
			
			_objDescriptionComplete[i].transform.localPosition = new Vector3( p.x - 96 * MyUIScreen.scale , p.y+9 * MyUIScreen.scale, -1);
			
			tm = _objDescriptionComplete[i].GetComponent("TextMesh") as TextMesh;
			tm.text = string.Empty;
			
			switch( Document.currentLanguage ) {
			case eLanguageType.CN:
			case eLanguageType.TW:
				tm.font = SceneManager.script.textManager._textMeshUnicodeFont_ch;
				tm.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_ch.material;
				break;
			case eLanguageType.DE:
				tm.font = SceneManager.script.textManager._textMeshUnicodeFont_de;
				tm.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_de.material;
				break;
			case eLanguageType.JP:
				tm.font = SceneManager.script.textManager._textMeshUnicodeFont_jp;
				tm.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_jp.material;
				break;
			default:
				tm.font = _font;
				tm.renderer.material = _font.material;
				break;
			}
			
			tm.characterSize = 175;
			
			// The row step is the ListBG info column 3 minus 6, scaled, so neighbouring rows
			// overlap slightly.
			p.y -= (UI_single_mission.info[(int) UI_single_mission.Index.ListBG,3] - 6) * MyUIScreen.scale;
		}
		_fScoreCenterX = -146 * MyUIScreen.scale + _offsetX;
	}
	
	
	public void InitScene() {
		// References are looked up by scene path each time the screen is entered.
		_camera = (GameObject.Find( "SpriteManager")).camera;
		_myInfoUI = (GameObject.Find("UI/MyInfo").GetComponent("SingleMyInfo")) as SingleMyInfo;
		_netMoney = (GameObject.Find("UI/MyMoney").GetComponent("NetMoneyUI")) as NetMoneyUI;
		// The rows are built only on the first entry, sized by the mission count at that moment.
		if( _objCommon == null ) {
			CreateUI( SaveData.myInfo.singleMission.maxCount );
		}
		
		_listCamera.transform.localPosition = new Vector3( 0 , MyUIScreen.hHalfGap * 2 , 0);
		// The viewport is in screen pixels; InputPressHandler tests touches against this same
		// rect.
		_listCamera.pixelRect = new Rect(214 * MyUIScreen.scale + MyUIScreen.hHalfGap , 32 * MyUIScreen.scale + MyUIScreen.hHalfGap , 600 * MyUIScreen.scale , 240 * MyUIScreen.scale);
		// The visible world height is twice the viewport's pixel height, since orthographicSize is
		// half the view.
		_listCamera.orthographicSize = _listCamera.pixelRect.height;
		_minCameraY = _listCamera.transform.localPosition.y;
		_ListCameraHeight = 108 * MyUIScreen.scale;
		// Example: 10 missions at scale 1 give _minCameraY - 5.5 * 108 = _minCameraY - 594. With 4
		// or fewer missions the offset is negative, so Mathf.Min keeps _minCameraY and there is no
		// scroll room.
		_maxCameraY = Mathf.Min ( _minCameraY , _minCameraY - ( (SaveData.myInfo.singleMission.maxCount-4.5f) * _ListCameraHeight ) );
		
		Vector3 completePos = _objListBG[SaveData.myInfo.singleMission.nCurrentMission].transform.localPosition;
		// When the current mission's row lies below that height and is past the third row, the
		// camera jumps straight to it.
		if( completePos.y < _ListCameraHeight && SaveData.myInfo.singleMission.nCurrentMission > 2 ) {
			//한번에 맞추기
			_listCamera.transform.localPosition = _objListBG[SaveData.myInfo.singleMission.nCurrentMission].transform.localPosition;
		}
		

		// Row positions include _offsetX, so x is reset to keep the camera centred horizontally.
		Vector3 p = _listCamera.transform.localPosition;
		p.x = 0;
		_listCamera.transform.localPosition = p;
		
		_scrollMinY = _scrollInitPos.y;
		_scrollMaxY = _scrollMinY - 442 * MyUIScreen.scale;
		
		// A negative ratio: 10 missions at scale 1 give -442 / 594 ≈ -0.744, so 10 units of camera
		// travel move the bar about 7.44 units the same way.
		_scrollMovePixel = (_scrollMaxY - _scrollMinY) / (_minCameraY - _maxCameraY);
		
		Vector3 q = _scrollInitPos;
		// Puts the bar where the current camera y implies. Example: with ratio -0.744 and camera y
		// -300, the bar sits about 223 units below its start, then it is clamped to the track.
		q.y = Mathf.Clamp ( q.y - _listCamera.transform.localPosition.y * _scrollMovePixel , _scrollMaxY , _scrollMinY );
		UISpriteController.Transform( _spriteCommon[(int)UIIndex.ScrollBar] , q );
		
		_myInfoUI.SetActive( true );
		_netMoney.SetActive(true, new Vector3(-MyUIScreen.halfWidth + 6 * MyUIScreen.scale, MyUIScreen.halfHeight - 6 * MyUIScreen.scale , 0));
				
		// Runs last because it reads the row positions and the current mission set up above.
		UpdateList();
	}
	
	public void OutScene() {
		// GameCenter was never given a sprite in CreateUI, so there is nothing to remove for it.
		for( int i=0 ; i<_objCommon.Length ; ++i ) {
			if( i == (int)UIIndex.GameCenter ) {
				continue;
			}
			_sm.RemoveSprite(_spriteCommon[i]);
			DestroyImmediate(_objCommon[i]);
		}
		
		// Each row background object carries two sprites, and both must leave the manager before
		// the object is destroyed.
		for( int i=0 ; i<_objListBG.Length ; ++i ) {
			_smList.RemoveSprite(_spriteListBG[i]);
			_smList.RemoveSprite(_spriteListBGStatus[i]);
			DestroyImmediate(_objListBG[i]);
		}
		
		for( int i=0 ; i<_objListScore.Length ; ++i ) {
			_smList.RemoveSprite(_spriteListScore[i]);
			DestroyImmediate(_objListScore[i]);
		}
		
		_myInfoUI.SetActive(false);
		_netMoney.SetActive (false);
		// Also hides the shared money and profile panels that InitScene switched on.
		_uiBackButton.Destroy ();
	}

	
	public void RecvPressedBackMessage() {
		SceneManager.SetScene( SceneType.MainMenu );
	}
	
	public void RecvPressedSlotItemButton() {
		// The item shop opens only when no other popup is up.
		if( CPopupController.popupOn == false ) {
			PopupSceneManager.OnPopupScene( PopupSceneType.GameItemShop );
		}
	}
	
	public void ReturnPopupScene() {
	}
	
	/// <summary>
	/// Sorts every mission into current, completed or later by comparing it with nCurrentMission.
	/// The current mission's title and description go to dedicated meshes; completed and later
	/// titles are joined with line breaks into one mesh each.
	/// </summary>
	private void UpdateList() {
		int i;
		CMission m;
		string strCompl = string.Empty;
		string strTitle = string.Empty;
		string strNext = string.Empty;
		string strDeac = string.Empty;
		
		// Clears every per-row description so rows whose state changed don't keep old text.
		for( i=0 ; i<_objDescriptionNext.Length ; ++i ) {
			TextMesh tm = _objDescriptionNext[i].GetComponent("TextMesh") as TextMesh;
			tm.text = string.Empty;
			tm = _objDescriptionComplete[i].GetComponent("TextMesh") as TextMesh;
			tm.text = string.Empty;
		}
		
		for( i=0 ; i<SaveData.myInfo.singleMission.maxCount ; ++i ) {
			if( i == SaveData.myInfo.singleMission.nCurrentMission ) {
				//current
				UISpriteController.ChangeSprite( _spriteListBGStatus[i] , _smList , UI_single_mission.info , (int)UI_single_mission.Index.ListStatusCurrent );
				strTitle = SaveData.myInfo.singleMission.strTitle[(int)Document.currentLanguage,i];
				strDeac = SaveData.myInfo.singleMission.strDescription[(int)Document.currentLanguage,i];
				
			} else if( i < SaveData.myInfo.singleMission.nCurrentMission ) {
				UISpriteController.ChangeSprite( _spriteListBGStatus[i] , _smList , UI_single_mission.info , (int)UI_single_mission.Index.ListStatusComplete );
				// Completed rows are always 0..current-1, so one text block starting at row 0,
				// with a line spacing matched to the row pitch, puts each title on its own row.
				strCompl += SaveData.myInfo.singleMission.strTitle[(int)Document.currentLanguage,i] + "\n";
				
				TextMesh tm = _objDescriptionComplete[i].GetComponent("TextMesh") as TextMesh;
				tm.text = SaveData.myInfo.singleMission.strDescription[(int)Document.currentLanguage,i];
				TextManager.ParsingText(tm);
				_objDescriptionComplete[i].transform.localScale = new Vector3(0.1f * MyUIScreen.scale,0.1f * MyUIScreen.scale,0.1f * MyUIScreen.scale);
				_objDescriptionComplete[i].renderer.material.color = _descriptionColorComplete;
				
			} else if( i > SaveData.myInfo.singleMission.nCurrentMission ) {
				//deactive 
				UISpriteController.ChangeSprite( _spriteListBGStatus[i] , _smList , UI_single_mission.info , (int)UI_single_mission.Index.ListStatusDeactivate );
				// Later rows run from current+1 to the end, so their titles form one block
				// starting at row next.
				strNext += SaveData.myInfo.singleMission.strTitle[(int)Document.currentLanguage,i] + "\n";
				
				TextMesh tm = _objDescriptionNext[i].GetComponent("TextMesh") as TextMesh;
				tm.text = SaveData.myInfo.singleMission.strDescription[(int)Document.currentLanguage,i];
				TextManager.ParsingText(tm);
				_objDescriptionNext[i].transform.localScale = new Vector3(0.1f * MyUIScreen.scale,0.1f * MyUIScreen.scale,0.1f * MyUIScreen.scale);
				_objDescriptionNext[i].renderer.material.color = _descriptionColorNext;
			}
			// The score display depends only on the mission type, not on whether the mission is
			// done.
			m = SaveData.myInfo.singleMission.GetMission(i);
			
			// A coming-soon mission shows a single centred ListScoreCount sprite in the third slot
			// instead of a label and digits.
			if( m.eMissionType == eSingleMissionType.CommingSoon ) {
				UISpriteController.HideSprite( _spriteListScore[ i * 3 ] );
				UISpriteController.HideSprite( _spriteListScore[ i * 3 + 1 ] );
				// The +8 cancels the -8 the label got in CreateUI, centring the sprite on the row.
				UISpriteController.Transform( _spriteListScore[i*3+2] , new Vector3( _fScoreCenterX , _objListScore[i*3].transform.localPosition.y + 8 * MyUIScreen.scale , 0 ) );
				UISpriteController.ChangeSprite( _spriteListScore[i*3+2] , _smList , UI_single_mission.info , (int)UI_single_mission.Index.ListScoreCount );
			} else {
				// The total width of label plus digits is used to centre the pair as a group.
				float width = UISpriteController.GetNumberWidth( m.nScoreMultiple , UI_single_mission.info , (int)UI_single_mission.Index.ListScoreNumber );
				width += UI_single_mission.info[(int)UI_single_mission.Index.ListScore,2] * MyUIScreen.scale;
				Vector3 pos = _objListScore[ i * 3 ].transform.localPosition;
				// Example at scale 1 with a label value of 40 and digits 30 wide: the width is 70,
				// the label centre is -146 - 35 + 20 = -161, and the digits start at -141, so the
				// group spans -181 to -111 around -146.
				pos.x = _fScoreCenterX - width/2.0f + UI_single_mission.info[(int)UI_single_mission.Index.ListScore,2]/2 * MyUIScreen.scale;
				UISpriteController.Transform( _spriteListScore[i*3] , pos );
				// The digits begin at the label's right edge and are drawn into slots 3*i+1 and
				// 3*i+2.
				UISpriteController.DrawNumber( m.nScoreMultiple , _smList , _spriteListScore ,
					i * 3+1 ,
					i * 3+2 ,
					UI_single_mission.info , (int)UI_single_mission.Index.ListScoreNumber ,
					pos.x + UI_single_mission.info[(int)UI_single_mission.Index.ListScore,2]/2 * MyUIScreen.scale ,
					pos.y + 6 * MyUIScreen.scale , -4 , eNumberAlign.Left );
			}
		}
		
		// The line spacing is set per language so each newline in the joined title blocks falls on
		// the next row.
		switch( Document.currentLanguage ) {
		case eLanguageType.CN:
		case eLanguageType.TW:
			_tmTitle.font = SceneManager.script.textManager._textMeshUnicodeFont_ch;
			_tmTitle.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_ch.material;
			_tmDescription.font = SceneManager.script.textManager._textMeshUnicodeFont_ch;
			_tmDescription.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_ch.material;
			_tmTitleComplete.font = SceneManager.script.textManager._textMeshUnicodeFont_ch;
			_tmTitleComplete.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_ch.material;
			_tmTilteNext.font = SceneManager.script.textManager._textMeshUnicodeFont_ch;
			_tmTilteNext.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_ch.material;
				
			_tmTitleComplete.lineSpacing = 4.10f;
			_tmTilteNext.lineSpacing = 4.12f;
			break;
		case eLanguageType.DE:
			_tmTitle.font = SceneManager.script.textManager._textMeshUnicodeFont_de;
			_tmTitle.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_de.material;
			_tmDescription.font = SceneManager.script.textManager._textMeshUnicodeFont_de;
			_tmDescription.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_de.material;
			_tmTitleComplete.font = SceneManager.script.textManager._textMeshUnicodeFont_de;
			_tmTitleComplete.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_de.material;
			_tmTilteNext.font = SceneManager.script.textManager._textMeshUnicodeFont_de;
			_tmTilteNext.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_de.material;
			
			_tmTitleComplete.lineSpacing = 3.10f;
			_tmTilteNext.lineSpacing = 3.12f;
			break;
		case eLanguageType.JP:
			_tmTitle.font = SceneManager.script.textManager._textMeshUnicodeFont_jp;
			_tmTitle.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_jp.material;
			_tmDescription.font = SceneManager.script.textManager._textMeshUnicodeFont_jp;
			_tmDescription.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_jp.material;
			_tmTitleComplete.font = SceneManager.script.textManager._textMeshUnicodeFont_jp;
			_tmTitleComplete.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_jp.material;
			_tmTilteNext.font = SceneManager.script.textManager._textMeshUnicodeFont_jp;
			_tmTilteNext.renderer.material = SceneManager.script.textManager._textMeshUnicodeFont_jp.material;
			
			_tmTitleComplete.lineSpacing = 4.00f;
			_tmTilteNext.lineSpacing = 4.02f;
			break;
		// The default font leaves lineSpacing at whatever value the meshes already have.
		default:
			_tmTitle.font = _font;
			_tmTitle.renderer.material = _font.material;
			_tmDescription.font = _font;
			_tmDescription.renderer.material = _font.material;
			_tmTitleComplete.font = _font;
			_tmTitleComplete.renderer.material = _font.material;
			_tmTilteNext.font = _font;
			_tmTilteNext.renderer.material = _font.material;
			break;
		}
		
		
		_tmTitle.text = strTitle;
		_tmTitle.gameObject.renderer.material.color = _titleColor;
		// The title sits 42 scaled units above the current row's centre and the description sits
		// 14 above it.
		_tmTitle.transform.localPosition = new Vector3( -96 * MyUIScreen.scale + _offsetX , _objListBG[SaveData.myInfo.singleMission.nCurrentMission].transform.localPosition.y + 42 * MyUIScreen.scale , -1 );
		_tmTitle.transform.localScale = new Vector3(0.1f * MyUIScreen.scale,0.1f * MyUIScreen.scale,0.1f * MyUIScreen.scale);
		
		
		_tmDescription.text = strDeac;
		TextManager.ParsingText(_tmDescription);
		_tmDescription.gameObject.renderer.material.color = _descriptionColor;
		_tmDescription.transform.localPosition = new Vector3( -96 * MyUIScreen.scale + _offsetX , _objListBG[SaveData.myInfo.singleMission.nCurrentMission].transform.localPosition.y + 14 * MyUIScreen.scale , -1 );
		_tmDescription.transform.localScale = new Vector3(0.1f * MyUIScreen.scale,0.1f * MyUIScreen.scale,0.1f * MyUIScreen.scale);
		
		_tmTitleComplete.text = strCompl;
		_tmTitleComplete.gameObject.renderer.material.color = _titleColorComplete;
		// Anchored to row 0, because the completed titles always begin at the first mission.
		_tmTitleComplete.transform.localPosition = new Vector3( -96 * MyUIScreen.scale + _offsetX , _objListBG[0].transform.localPosition.y + 42 * MyUIScreen.scale , -1 );
		_tmTitleComplete.transform.localScale = new Vector3(0.1f * MyUIScreen.scale,0.1f * MyUIScreen.scale,0.1f * MyUIScreen.scale);
		
		
		// Capped at the last index so the row lookup stays valid when the current mission is the
		// final one; strNext is then empty.
		int next = Mathf.Min( SaveData.myInfo.singleMission.nCurrentMission + 1 , SaveData.myInfo.singleMission.maxCount - 1 );
		_tmTilteNext.text = strNext;
		_tmTilteNext.gameObject.renderer.material.color = _titleColorNext;
		_tmTilteNext.transform.localPosition = new Vector3( -96 * MyUIScreen.scale + _offsetX , _objListBG[next].transform.localPosition.y + 42 * MyUIScreen.scale , -1 );
		_tmTilteNext.transform.localScale = new Vector3(0.1f * MyUIScreen.scale,0.1f * MyUIScreen.scale,0.1f * MyUIScreen.scale);
		
	}
	
	/// <summary>
	/// Polls CNetwork.state; only a received packet triggers anything.
	/// </summary>
	public void NetworkEventHandler() {
		NetState n;
		byte       b;
		
		n = CNetwork.state;
		switch (n) {
		case NetState.Connected :
			break;
		case NetState.FailConnect :
			break;
		case NetState.Ready :
			break;
		case NetState.SendError :
			break;
		case NetState.ReceiveError :
			break;
		case NetState.Receive :
			// A message of type 2 pushes the SameHubIdLogIn popup; other types are ignored here.
			b = CNetwork.recvPacket.msgType;
			
			switch (b) {
			case 2 :
				CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn );
				break;
			}
			break;
		}
	}
}
