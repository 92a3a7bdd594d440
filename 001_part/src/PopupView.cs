/*
 * Shows the top CPopup from CPopupController and turns a touch on one of its two buttons into a
 * CPopupInfo.Result. Awake builds the background and button sprites and a text mesh, and Start
 * resets the controller. SetCurrentPopup, called by the controller after each push and here after
 * each pop, loads the text, lays out buttons for the popup's Type and plays the open clip.
 * Releasing a button sets the result and plays the close clip. Once no clip plays, Update routes
 * the result to reconnection, offline play, logout, a friend battle or the current scene via
 * PopupResult, then shows the next popup or deactivates the view.
 */
using UnityEngine;


public class PopupView : MonoBehaviour
{
	private enum	UIIndex
	{
		BG=0,
		Button1,
		Button2,

		Max,
	}

	private enum	eButtonType
	{
		Null = 0,
		Ok,
		Yes,
		No,
		Cancel,
		HubLogin,
		Later,
		Retry,
		OfflinePlay,

		Max,
	}

	public 	SpriteManager			_sm;
	private Sprite[]				_spriteUI;
	private GameObject[]			_objUI;
	/// <summary>
	/// Order must match UIIndex, since Awake names each child by its index.
	/// </summary>
	private string[]				_strUIName = { "BG", "Button1", "Button2" };
	private Vector2					_scrlPos;
	private CPopup					popup;
	private bool					_bPress;
	/// <summary>
	/// UIIndex of the held button, or -1; meaningful only while _bPress is true.
	/// </summary>
	private int						_currentPressedIdx;
	/// <summary>
	/// Layout for Button1 and Button2, rebuilt by each SetCurrentPopup.
	/// </summary>
	private eButtonType[]			_currentButton = new eButtonType[2];
	private GameObject				_popupText;
	public	Camera					_textCamera;

	// Use this for initialization
	void Start ()
	{
	    popup = null;
	    CPopupController.popupOn = false;
		// Clears any queued popups and deactivates the scene object named Popup.
		CPopupController.Init ();

		_bPress = false;

		MyUtil.SetUICameraOrthographicSize( gameObject.camera, true );
		return;
	}

	// Awake is called when the script instance is being loaded
	private void 			   Awake()
	{
		// One child per UIIndex, on this object's layer and parented here, so this object's camera
		// renders them and casts the touch rays against them.
		_objUI = new GameObject[(int)(UIIndex.Max)];
		_spriteUI = new Sprite[(int)(UIIndex.Max)];
		for ( int ii=0 ; ii<(int)(UIIndex.Max) ; ii++ ) {
			_objUI[ii] = new GameObject(_strUIName[ii]);
			_objUI[ii].layer = gameObject.layer;
			_objUI[ii].transform.parent = gameObject.transform;
		}
		_objUI[(int)(UIIndex.BG)].transform.localPosition = new Vector3( 14.0f*MyUIScreen.scale, 0.0f, 0.0f );

		_spriteUI[(int)(UIIndex.BG)] = UISpriteController.AddSprite( _objUI[(int)(UIIndex.BG)], _sm, UI_pop_up.info, (int)(UI_pop_up.index.pop_up), false );
		// Both buttons start on sprite 5, the index SetCurrentPopup uses for Ok; only these two
		// get true as the last argument.
		_spriteUI[(int)(UIIndex.Button1)] = UISpriteController.AddSprite( _objUI[(int)(UIIndex.Button1)], _sm, UI_pop_up.info, 5, true );
		_spriteUI[(int)(UIIndex.Button2)] = UISpriteController.AddSprite( _objUI[(int)(UIIndex.Button2)], _sm, UI_pop_up.info, 5, true );

		// text
		_popupText = new GameObject("popup text");
		SceneManager.script.textManager.SetTextConfig( new Color(0,0,0), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
		// Created once with empty text and parented to the text camera, so the message draws
		// through that camera; SetCurrentPopup swaps in each message.
		SceneManager.script.textManager.AddTextMesh( _popupText, Document.currentLanguage, string.Empty, 0, 74 );
		_popupText.layer = _textCamera.gameObject.layer;
		_popupText.transform.parent = _textCamera.gameObject.transform;
		return;
	}

	private void			Init()
	{
		CPopupController.popupOn = false;
		_bPress = false;
		_currentPressedIdx = -1;
		return;
	}

	// Update is called once per frame
	private void Update ()
	{
		// While the close clip plays nothing else runs; the result branch below runs once no clip
		// is playing at all, and otherwise touches are read.
		if ( gameObject.animation.IsPlaying(Document.strPopupCloseAni) == true ) {
			return;
		}

		if ( gameObject.animation.isPlaying == false ) {
			gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			// Retry on ServerCheck skips this block and reaches the later branches like any other
			// result.
			if ( popup.result == CPopupInfo.Result.Retry && popup.index != CPopupInfo.Index.ServerCheck ) {
				// These two paths restart reconnection and then fall through to the pop step
				// below, while every other retry path returns early.
				if ( popup.index == CPopupInfo.Index.NetworkRetryNoConnection
				  || popup.index == CPopupInfo.Index.NetworkRetryBadConnection ) {
					CPopupController.popupOn = false;
					SceneManager.script._retryConnection.StartReConnect(popup.index);
				}
				else {
					// On the Title scene all queued popups are discarded before the scene object
					// receives PopupResult.
					if ( SceneManager.currentSC == SceneType.Title ) {
						ForcedAllPopupPop();
						SceneManager.script.GetCurrentSCGameObject().SendMessage("PopupResult", popup);
						return;
					}
					else if ( popup.index == CPopupInfo.Index.NetworkTimeout ) {
						ForcedAllPopupPop();
					    CPopupController.popupOn = false;
					    SceneManager.script._retryConnection.StartReConnect(popup.index);
						return;
					}
					else if ( CNetworkController.IsConnected == false || CNetworkController.IsNetworkEnable == false ) {
					    CPopupController.popupOn = false;
						Destroy (CPopupController.PopPopup ());
						if ( CNetworkController.IsConnected == false ) {
							CPopupController.PushPopup(CPopupInfo.Index.NetworkRetryBadConnection);
						}
						else if ( CNetworkController.IsNetworkEnable == false ) {
							CPopupController.PushPopup(CPopupInfo.Index.NetworkRetryNoConnection);
						}
				        return;
					}
					else {
						ForcedAllPopupPop();
						SceneManager.script._retryConnection.StartReConnect(popup.index);
						return;
					}
				}
			}
			else if ( popup.result == CPopupInfo.Result.PlayOffline ) {
				// Outside the Game scene, popup scenes close and the single-player wait room
				// loads; in a Game scene only a single-player game changes state, to GameOverWait.
				Document.bOfflinePlay = true;
				CNetworkController.Disconnect();
				if ( SceneManager.currentSC == SceneType.Game ) {
					if ( CGame.gameMode == CGame.GameMode.Single ) {
						CGame.gameState = CGame.GameState.GameOverWait;
					}
				} else {
					PopupSceneManager.AllPopupSceneOff();
					SceneManager.SetScene(SceneType.GameSingleWaitRoom);
				}
			}
			else if ( popup.index == CPopupInfo.Index.SameHubIdLogIn ) {
				// Resumes the game's background and timer if in game, flags the duplicate login,
				// logs out and returns to Title; the pop step below then clears the whole stack.
				if ( SceneManager.currentSC == SceneType.Game ) {
					SceneManager.script.bgAniController.SetActive(true);
					CGame._Timer.resumeTime();
				}
				Document.bConnectDuplication = true;
				GalrarexHub.Logout();
				PopupSceneManager.AllPopupSceneOff();
				SceneManager.SetScene(SceneType.Title);
			}
			else if ( SceneManager.script._friendBattle.bProcessingBattle == true ) {
				SceneManager.script._friendBattle.PopupResult(popup);
			}
			else {
				// The retry handler and one scene receiver can both get the same result; an open
				// popup scene is preferred over the current game or scene object.
				if ( SceneManager.script._retryConnection.bConnect == true ) {
					SceneManager.script._retryConnection.PopupResult(popup);
				}

				if ( PopupSceneManager.bPopupSceneOn == true ) {
					PopupSceneManager.currentPopupSceneObj.SendMessage("PopupResult", popup);
				} else {
					if ( SceneManager.currentSC == SceneType.Game ) {
						SceneManager.script.GetCurrentGameGameObject().SendMessage("PopupResult", popup);
					} else {
						SceneManager.script.GetCurrentSCGameObject().SendMessage("PopupResult", popup);
					}
				}
			}
			
			// With popups stacked, the answered one is destroyed and the one beneath is shown;
			// with one left, popupOn is cleared and the view deactivates itself.
			if ( CPopupController.GetPopupCnt() > 1 ) {
				if ( popup.index == CPopupInfo.Index.SameHubIdLogIn ) {
					ForcedAllPopupPop();
				}
				else {
					Destroy (CPopupController.PopPopup ());
					SetCurrentPopup();
				}
			}
			else {
				CPopupController.popupOn = false;
				Destroy (CPopupController.PopPopup ());

				MyUtil.SetGameObjectActive(gameObject, false);
			}
			return;
		}

		// Only the first touch is read, and only while popupOn is set.
		if ( CPopupController.popupOn == true ) {
			if ( Input.touchCount > 0 ) {
				if (Input.GetTouch(0).phase == TouchPhase.Began ) {
					InputPressResult( (Vector3)Input.GetTouch(0).position );
				}
				else if (Input.GetTouch(0).phase == TouchPhase.Moved ) {
					InputMovedResult( (Vector3)Input.GetTouch(0).position );
				}
				else if (Input.GetTouch(0).phase == TouchPhase.Ended ) {
					InputEndedResult( (Vector3)Input.GetTouch(0).position );
				}
				else if (Input.GetTouch(0).phase == TouchPhase.Canceled ) {
					InputCanceledResult();
				}
			}
		}

		return;
	}
	
	private void			InputPressResult(Vector3 input)
	{
		Ray			ray;
		RaycastHit	hit;
		int			idx=-1;

		ray = gameObject.camera.ScreenPointToRay( input );

		// The first child whose BoxCollider the ray hits within 100 units wins; pressing switches
		// it to the next sprite index, and release, slide-off or cancel step back by one.
		for ( int ii=0 ; ii<_objUI.Length ; ii++ ) {
			if ( _objUI[ii].GetComponent("BoxCollider") != null ) {
				if( ((_objUI[ii].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f)) == true ) {
					idx = ii;
					break;
				}
			}
		}

		if ( idx != -1 ) {
			_bPress = true;
			_currentPressedIdx = idx;
			UISpriteController.ChangeSprite(_spriteUI[_currentPressedIdx], _sm, UI_pop_up.info, _spriteUI[_currentPressedIdx].uiIndex +1);
		}
		return;
	}

	private void			InputMovedResult(Vector3 input)
	{
		if ( _bPress == false ) {
			return;
		}

		Ray				ray;
		RaycastHit		hit;

		ray = gameObject.camera.ScreenPointToRay( input );
		// Sliding off the held button cancels the press without a result.
		if ( (_objUI[_currentPressedIdx].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f) == false ) {
			_bPress = false;
			UISpriteController.ChangeSprite(_spriteUI[_currentPressedIdx], _sm, UI_pop_up.info, _spriteUI[_currentPressedIdx].uiIndex -1);
			_currentPressedIdx = -1;
		}
		return;
	}

	private void			InputEndedResult(Vector3 input)
	{
		if ( _bPress == false ) {
			return;
		}
		Ray				ray;
		RaycastHit		hit;

		ray = gameObject.camera.ScreenPointToRay( input );
		_bPress = false;
		// The sprite is restored before the hit test, so releasing off the button also clears the
		// pressed look but sets no result.
		UISpriteController.ChangeSprite(_spriteUI[_currentPressedIdx], _sm, UI_pop_up.info, _spriteUI[_currentPressedIdx].uiIndex -1);
		if ( (_objUI[_currentPressedIdx].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f) == true ) {
			popup.result = CPopupInfo.Result.Null;

			// The result follows the type and the held button. Example: RetryPlayoffline with
			// Button2 gives PlayOffline; Ok and Cancel ignore which button was hit.
			switch ( popup.type ) {
				case CPopupInfo.Type.Ok:
					popup.result = CPopupInfo.Result.Ok;
					break;
				case CPopupInfo.Type.YesNo:
					if ( _currentPressedIdx == (int)(UIIndex.Button1) ) {
						popup.result = CPopupInfo.Result.Yes;
					}
					else if ( _currentPressedIdx == (int)(UIIndex.Button2) ) {
						popup.result = CPopupInfo.Result.No;
					}
					break;
				case CPopupInfo.Type.Cancel:
					popup.result = CPopupInfo.Result.Cancel;
					break;
				case CPopupInfo.Type.HubloginLater:
					if ( _currentPressedIdx == (int)(UIIndex.Button1) ) {
						popup.result = CPopupInfo.Result.HubLogin;
					}
					else if ( _currentPressedIdx == (int)(UIIndex.Button2) ) {
						popup.result = CPopupInfo.Result.Later;
					}
					break;
				case CPopupInfo.Type.RetryPlayoffline:
					if ( _currentPressedIdx == (int)(UIIndex.Button1) ) {
						popup.result = CPopupInfo.Result.Retry;
					}
					else if ( _currentPressedIdx == (int)(UIIndex.Button2) ) {
						popup.result = CPopupInfo.Result.PlayOffline;
					}
					break;
			}
			_currentPressedIdx = -1;

			// Affirmative results play the OK sound, declining ones the Back sound.
			if ( popup.result == CPopupInfo.Result.Ok
			  || popup.result == CPopupInfo.Result.Yes
			  || popup.result == CPopupInfo.Result.PlayOffline
			  || popup.result == CPopupInfo.Result.Retry
			  || popup.result == CPopupInfo.Result.HubLogin ) {
				SceneManager.script.audio.PlayUI(SoundUIIndex.OK);
			}
			else if ( popup.result == CPopupInfo.Result.No
				   || popup.result == CPopupInfo.Result.Cancel
				   || popup.result == CPopupInfo.Result.Later ) {
				SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
			}
			
			// Update handles the result once this clip finishes.
			gameObject.animation.Play( Document.strPopupCloseAni );
		}
		return;
	}

	private void			InputCanceledResult()
	{
		if ( _bPress == false ) {
			return;
		}
		_bPress = false;
		UISpriteController.ChangeSprite(_spriteUI[_currentPressedIdx], _sm, UI_pop_up.info, _spriteUI[_currentPressedIdx].uiIndex -1);
		_currentPressedIdx = -1;
		return;
	}

	public void				SetCurrentPopup()
	{
		// An empty stack only clears popupOn and leaves the display as it was.
		if ( CPopupController.GetPopupCnt() == 0 ) {
			CPopupController.popupOn = false;
			return;
		}
		// A running clip, including a close clip, is stopped so the new popup opens from full
		// scale.
		if ( gameObject.animation.isPlaying == true ) {
			gameObject.animation.Stop();
		}

		gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		
		CPopupController.popupOn = true;
		popup = CPopupController.GetCurrentPopup(); 

		// Clearing bConnect keeps Update's last branch from passing this popup's result to the
		// retry handler.
		if ( popup.index == CPopupInfo.Index.CommErrorPacket ) {
			SceneManager.script._retryConnection.bConnect = false;
		}
		
		SceneManager.script.textManager.SetTextConfig( new Color(0,0,0), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
		SceneManager.script.textManager.ChangeTextMesh( Document.currentLanguage, _popupText, popup.msg );
		// Screens 1024 pixels wide or more get character size 30, narrower ones 36.
		if ( Screen.width >= 1024 ) {
			(_popupText.GetComponent("TextMesh") as TextMesh).characterSize = 30;
		} else {
			(_popupText.GetComponent("TextMesh") as TextMesh).characterSize = 36;
		}

		// Reset to Null so one-button layouts hide Button2.
		for ( int ii = 0 ; ii < _currentButton.Length ; ii++ ) {
			_currentButton[ii] = eButtonType.Null;
		}

		if ( (int)(popup.type) == (int)(CPopupInfo.Type.YesNo) ) {
			_currentButton[0] = eButtonType.Yes;
			_currentButton[1] = eButtonType.No;
		}
		else if ( popup.type == CPopupInfo.Type.Ok ) {
			_currentButton[0] = eButtonType.Ok;
		}
		else if ( popup.type == CPopupInfo.Type.Cancel ) {
			_currentButton[0] = eButtonType.Cancel;
		}
		else if ( popup.type == CPopupInfo.Type.HubloginLater ) {
			_currentButton[0] = eButtonType.HubLogin;
			_currentButton[1] = eButtonType.Later;
		}
		else if ( popup.type == CPopupInfo.Type.RetryPlayoffline ) {
			_currentButton[0] = eButtonType.Retry;
			_currentButton[1] = eButtonType.OfflinePlay;
		}

		// Pairs sit at x -110 and 114, single buttons at 0, all at y -158 scaled by
		// MyUIScreen.scale; the sprite index for each button kind is fixed here.
		for ( int ii=0 ; ii < _currentButton.Length ; ii++ ) {
			switch ( _currentButton[ii] ) {
			case eButtonType.Null:
				UISpriteController.HideSprite(_spriteUI[1+ii]);
				break;
			case eButtonType.Ok:
				UISpriteController.ChangeSprite(_spriteUI[1+ii], _sm, UI_pop_up.info, 5, true);
				UISpriteController.Transform( _spriteUI[1+ii], new Vector3( 0.0f*MyUIScreen.scale, -158.0f*MyUIScreen.scale, 0.0f) );
				break;
			case eButtonType.Yes:
				UISpriteController.ChangeSprite(_spriteUI[1+ii], _sm, UI_pop_up.info, 7, true);
				UISpriteController.Transform( _spriteUI[1+ii], new Vector3(-110.0f*MyUIScreen.scale, -158.0f*MyUIScreen.scale, 0.0f) );
				break;
			case eButtonType.No:
				UISpriteController.ChangeSprite(_spriteUI[1+ii], _sm, UI_pop_up.info, 9, true);
				UISpriteController.Transform( _spriteUI[1+ii], new Vector3( 114.0f*MyUIScreen.scale, -158.0f*MyUIScreen.scale, 0.0f) );
				break;
			case eButtonType.Cancel:
				UISpriteController.ChangeSprite(_spriteUI[1+ii], _sm, UI_pop_up.info, 3, true);
				UISpriteController.Transform( _spriteUI[1+ii], new Vector3( 0.0f*MyUIScreen.scale, -158.0f*MyUIScreen.scale, 0.0f) );
				break;
			case eButtonType.HubLogin:
				UISpriteController.ChangeSprite(_spriteUI[1+ii], _sm, UI_pop_up.info, 23, true);
				UISpriteController.Transform( _spriteUI[1+ii], new Vector3(-110.0f*MyUIScreen.scale, -158.0f*MyUIScreen.scale, 0.0f) );
				break;
			case eButtonType.Later:
				UISpriteController.ChangeSprite(_spriteUI[1+ii], _sm, UI_pop_up.info, 20, true);
				UISpriteController.Transform( _spriteUI[1+ii], new Vector3( 114.0f*MyUIScreen.scale, -158.0f*MyUIScreen.scale, 0.0f) );
				break;
			case eButtonType.Retry:
				UISpriteController.ChangeSprite(_spriteUI[1+ii], _sm, UI_pop_up.info, 11, true);
				UISpriteController.Transform( _spriteUI[1+ii], new Vector3(-110.0f*MyUIScreen.scale, -158.0f*MyUIScreen.scale, 0.0f) );
				break;
			case eButtonType.OfflinePlay:
				UISpriteController.ChangeSprite(_spriteUI[1+ii], _sm, UI_pop_up.info, 25, true);
				UISpriteController.Transform( _spriteUI[1+ii], new Vector3( 114.0f*MyUIScreen.scale, -158.0f*MyUIScreen.scale, 0.0f) );
				break;
			default:
				UISpriteController.HideSprite(_spriteUI[1+ii]);
				break;
			}
		}

		gameObject.animation.Play(Document.strPopupOpenAni);
		// The loop clip is queued to start after the open clip completes.
		gameObject.animation.PlayQueued(Document.strPopupLoopAni, QueueMode.CompleteOthers);
		SceneManager.script.audio.PlayUI(SoundUIIndex.Popup01);
	}

	/// <summary>
	/// Empties the stack from the top down, destroying each entry, then hides the view; popupOn is
	/// cleared only when something was queued.
	/// </summary>
	public void ForcedAllPopupPop() {
		// queue 여러개의 popup을 모두 내보냄
		if ( CPopupController.GetPopupCnt() > 0 ) {
			CPopupController.popupOn = false;
			Destroy(CPopupController.PopPopup() );
		}

		while ( CPopupController.GetPopupCnt() > 0 ) {
			Destroy (CPopupController.PopPopup ());
		}

		MyUtil.SetGameObjectActive(gameObject, false);
	}
}
