/*
 * Runs the single-player result screen as a small state machine driven by Update and SetState. On
 * entry, InitScene compares this game's level, combo and score with the stored best values, weekly
 * ones when online. It picks win or lose music and animation, then enters Result00. Result00
 * counts the three numbers up; Result01 plays the ribbon stamp for each new record; Result shows
 * earned coins online. None enables touch, where a tap outside any collider leaves for the wait
 * room. Network and popup callbacks handle errors, the mission popup and the review prompt.
 * CreateUI must run before any state code, since every state indexes the sprite arrays it fills.
 */
using UnityEngine;

public class GameSingleResult : MonoBehaviour
{
	/// <summary>
	/// Screen phases in the order Update moves through them: Result00, then Result01 only when a
	/// record was beaten, then Result, then None, which waits for a touch. GoWaitRoom only triggers
	/// the scene change.
	/// </summary>
	enum State
	{
		None = 0,
		Result00,
		Result01,
		Result,
		GoWaitRoom,
		
		Max
	}
	
	/// <summary>
	/// Slots in _objUI and _sUI. Loops rely on New1..New3 and GetCoin..GetCoinNum3 being
	/// contiguous. The ribbon start call in SetState indexes 3+i, so New1 must stay at value 3. Max
	/// is both the array length and the "nothing pressed" marker.
	/// </summary>
	enum UIIndex
	{
		ListBG = 0,
		FaceBook,
		Twiter,
		New1,
		New2,
		New3,
		TotalBest,
		GetCoin,
		GetCoinPlus,
		GetCoinNum1,
		GetCoinNum2,
		GetCoinNum3,
		
		Max
	}
	
	/// <summary>
	/// Digit slots in _objNum and _sNum. Each number is drawn into the inclusive range from its
	/// first to its last member. Scores get eight digits; level and combo get three each.
	/// </summary>
	enum NumIndex
	{
		score1,
		score2,
		score3,
		score4,
		score5,
		score6,
		score7,
		score8,
		level1,
		level2,
		level3,
		combo1,
		combo2,
		combo3,
		bestLevel1,
		bestLevel2,
		bestLevel3,
		bestCombo1,
		bestCombo2,
		bestCombo3,
		bestScore1,
		bestScore2,
		bestScore3,
		bestScore4,
		bestScore5,
		bestScore6,
		bestScore7,
		bestScore8,
		Max
	}
	
	/// <summary>
	/// Current phase; only SetState writes it, so each phase's setup runs exactly when it changes.
	/// </summary>
	private State _state;
	
	// Base
	public Camera _camera;
	public SpriteManager _smUI;
	private GameObject[] _objUI;
	private Sprite[] _sUI;	
	/// <summary>
	/// Button held down since the touch began; UIIndex.Max while nothing is pressed.
	/// </summary>
	private UIIndex _currentPressedUI;
	/// <summary>
	/// True between a touch that began on a collider and its release or slide-off; the Moved and
	/// Ended handlers ignore touches while it is false.
	/// </summary>
	private bool _bPress;
	private GameObject[] _objNum;
	private Sprite[] _sNum;
	private NumberCountAnimation _ScoreAni;
	private NumberCountAnimation _LevelAni;
	private NumberCountAnimation _ComboAni;
	/// <summary>
	/// Speed value passed to all three count-up animations; Awake sets it to 0.1 before any state
	/// starts them.
	/// </summary>
	private float _numberAniCPS;
	
	// Local
	private SpriteLinealAnimation[] _newAni;
	/// <summary>
	/// Off-screen start positions of the three ribbons, set in CreateUI.
	/// </summary>
	private Vector3[] _posNewImg;
	/// <summary>
	/// Resting positions, 126 scaled units right of each start.
	/// </summary>
	private Vector3[] _posDestNewImg;
	/// <summary>
	/// Which records were beaten: index 0 level, 1 combo, 2 score; matches New1..New3.
	/// </summary>
	private bool[] _bNewAni;
	/// <summary>
	/// Phase counter of the stamp effect in Result01: 0 slide in, 1 bounce back, 2 settle, 3 done.
	/// </summary>
	private int _newAniCount;
	private float _newAniVelocity = 500.0f;
	/// <summary>
	/// True when any _bNewAni flag is set; decides between Result01 and Result after the counters
	/// finish.
	/// </summary>
	private bool _bNewRecord;
	private float _ResultShowStartTime;
	/// <summary>
	/// Seconds the Result phase waits before accepting input in None.
	/// </summary>
	private readonly float _ResultShowTimeInterval = 0.5f;
	
	private void Start ()
	{
	}

	/// <summary>
	/// CreateUI runs first so the sprite arrays exist before any animation or state code uses them.
	/// The three ribbon animations are created here once and restarted from SetState and Update
	/// each time.
	/// </summary>
	private void Awake()
	{
		// Create 
		CreateUI();
		
		// Local
		_numberAniCPS = 0.1f;
		
		_ScoreAni = new NumberCountAnimation();
		_ComboAni = new NumberCountAnimation();
		_LevelAni = new NumberCountAnimation();
		_newAni = new SpriteLinealAnimation[3];
		_bNewAni = new bool[3];
		for(int i = 0; i < 3; i++) {
			_newAni[i] = new SpriteLinealAnimation();
			_bNewAni[i] = false;
		}		
	}
	
	private void OnEnable()
	{
		
	}
	

	private void OnDisable()
	{
		
	}
	
	/// <summary>
	/// The phase logic runs every frame, even while a popup is up. Only the touch handling below is
	/// blocked by popups and by any phase other than None.
	/// </summary>
	private void Update ()
	{
		switch (_state) {
		case State.Result00:
			{
				_ScoreAni.Run();
				_LevelAni.Run();
				_ComboAni.Run();
				// Result00 ends only when all three count-ups have finished, so the slowest number
				// sets its length.
				if (_ScoreAni.bComplete && _LevelAni.bComplete && _ComboAni.bComplete) {
					if (_bNewRecord) SetState(State.Result01);
					else SetState(State.Result);
				}
			}
			break;
			
		case State.Result01:
			{
				// 도장 찍기 애니메이션
				bool bAniComplete = true;
				// Only ribbons whose record was beaten are run. If none are active, bAniComplete
				// stays true and the phase moves forward at once.
				for (int i=0; i<_newAni.Length; ++i) 
				{
					if (_bNewAni[i])
					{
						_newAni[i].Run();
						if (!_newAni[i].bComplete)
							bAniComplete = false;
					}
				}
				
				// 도장 찍기 애니메이션이 완료되면?
				if (bAniComplete)
				{
					// Each pass where all active ribbons have stopped moves one phase forward.
					// Example at scale 1 with rest x = X: the ribbon slides from its start to X,
					// then to X-16, then to X-10, and the third completion enters Result.
					++_newAniCount;
					if (_newAniCount == 1) {
						for (int i=0; i<_newAni.Length; ++i) 
						{
							if (_bNewAni[i])
								_newAni[i].Start( 
									_sUI[(int)UIIndex.New1 + i], 
									_posDestNewImg[i], 
									new Vector3(_posDestNewImg[i].x - 16*MyUIScreen.scale, _posDestNewImg[i].y, _posDestNewImg[i].z), 
									_newAniVelocity);
						}
						
					} else if (_newAniCount == 2) {
						for (int i=0; i<_newAni.Length; ++i) 
						{
							if (_bNewAni[i])
								_newAni[i].Start( 
									_sUI[(int)UIIndex.New1 + i], 
									new Vector3(_posDestNewImg[i].x - 16*MyUIScreen.scale, _posDestNewImg[i].y, _posDestNewImg[i].z), 
									new Vector3(_posDestNewImg[i].x - 10*MyUIScreen.scale, _posDestNewImg[i].y, _posDestNewImg[i].z), 
									_newAniVelocity);
						}
					} else {
						SetState(State.Result);
					}										
				}
			}
			break;
		
		case State.Result:
			{
				// 일정 시간이 지난 후 애니메이션
				if (Time.time - _ResultShowStartTime > _ResultShowTimeInterval) {
					SetState(State.None);
					
				}
			}
			break;
		}
		
		// Input is handled only after all states are processed and no popup scene or popup is
		// open.
		if (PopupSceneManager.bPopupSceneOn)
			return;
		
		// popup 관련 처리
		if (CPopupController.popupOn) {
			return;
		}		
		if (_state == State.None)
		{
			// Only the first touch is read, and each phase goes to its own handler.
			if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Began)
					InputPressResult(Input.GetTouch(0).position);
				else if (touch.phase == TouchPhase.Moved)
					InputMovedResult(Input.GetTouch(0).position);
				else if (touch.phase == TouchPhase.Ended)
					InputEndedResult(Input.GetTouch(0).position);
				else if (touch.phase == TouchPhase.Canceled)
					InputCanceledResult(Input.GetTouch(0).position);	
			}		
		}
		
	}
	
	/// <summary>
	/// Prepares the screen for one visit and ends by entering Result00. The record flags and
	/// _bNewRecord must be set before that call, since Result00 reads _bNewRecord when its counters
	/// finish. Offline, the game is compared with the "Old" overall best values; online, with the
	/// "Old" weekly values. Only a strictly greater value counts as a new record.
	/// </summary>
	private void InitScene()
	{
		// Base
		_camera = GameObject.Find("SpriteManager").camera;
		SceneManager.script.uiCommon.SetUI(SceneType.GameSingleResult);	
		
		// Local
		_bNewRecord = false;
		for (int i=0; i<_bNewAni.Length; ++i)
			_bNewAni[i] = false;
		
		if (Document.bOfflinePlay)
		{
			if (SaveData.myInfo.singleGame.nCurrentGameLevel > SaveData.myInfo.singleGame.nServerBestLevelOld)
				_bNewAni[0] = true;
			if (SaveData.myInfo.singleGame.nCurrentGameComboCnt > SaveData.myInfo.singleGame.nServerBestComboCntOld)
				_bNewAni[1] = true;
			if (SaveData.myInfo.singleGame.nCurrentGameScore > SaveData.myInfo.singleGame.nServerBestGameScoreOld)
				_bNewAni[2] = true;
		} else {	
			if (SaveData.myInfo.singleGame.nCurrentGameLevel > SaveData.myInfo.singleGame.nServerWeeklyLevelOld)
				_bNewAni[0] = true;
			if (SaveData.myInfo.singleGame.nCurrentGameComboCnt > SaveData.myInfo.singleGame.nServerWeeklyComboCntOld)
				_bNewAni[1] = true;
			if (SaveData.myInfo.singleGame.nCurrentGameScore > SaveData.myInfo.singleGame.nServerWeeklyGameScoreOld)
				_bNewAni[2] = true;
		}
		// Any single beaten record makes the whole screen a win.
		for(int i=0; i<_bNewAni.Length; ++i)
		{
			if (_bNewAni[i])
				_bNewRecord = true;
		}
		
		// On a win, the character plays Win once, then WinLoop from the queue. All three current
		// values go to the leaderboards, not only the beaten ones.
		if (_bNewRecord) {
			SceneManager.script.bgAniController.SetBG(eBGType.GameResult, eBGSubType.GameResultWin);
			SceneManager.script.audio.PlayBGM(SoundBGMIndex.GameWin);
			SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Win, true);
			SceneManager.script.character.SetActionQueue(SaveData.myInfo.character, CharacterAction.WinLoop);
			GameCenter.ReportLeaderboard(GameCenter.GAMECENTER_LEADERBOARD_SCORE, SaveData.myInfo.singleGame.nCurrentGameScore);
			GameCenter.ReportLeaderboard(GameCenter.GAMECENTER_LEADERBOARD_LEVEL, SaveData.myInfo.singleGame.nCurrentGameLevel);
			GameCenter.ReportLeaderboard(GameCenter.GAMECENTER_LEADERBOARD_COMBO, SaveData.myInfo.singleGame.nCurrentGameComboCnt);
		}
		else
		{
			SceneManager.script.bgAniController.SetBG(eBGType.GameResult, eBGSubType.GameResultLose);			
			SceneManager.script.audio.PlayBGM(SoundBGMIndex.GameLose);
			SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Lose, true);
			SceneManager.script.character.SetActionQueue(SaveData.myInfo.character, CharacterAction.LoseLoop);
		}
		
		SceneManager.script.character.SetCharBase( CharBaseIndex.Menu, CharBaseAniIndex.Stop, true );
			
		// Clears any press left from a previous visit and resets the stamp phase counter.
		_currentPressedUI = UIIndex.Max;
		_bPress = false;		
		_newAniCount = 0;
		
		if (PopupSceneManager.bPopupSceneOn)
			PopupSceneManager.OffPopupScene();
		
		SetState(State.Result00);
	} 
	
	/// <summary>
	/// Every UIIndex and NumIndex slot is filled by CreateUI, so each loop removes the sprite from
	/// the manager, then destroys the object.
	/// </summary>
	private void OutScene()
	{
		// Base
		for (int i = 0; i < (int)UIIndex.Max; i++) {
			_smUI.RemoveSprite(_sUI[i]);
			DestroyImmediate(_objUI[i]);
		}
		for (int i = 0; i < (int)NumIndex.Max; i++) {
			_smUI.RemoveSprite(_sNum[i]);
			DestroyImmediate(_objNum[i]);
		}		
	}
	
	/// <summary>
	/// Sets _state first, then runs the entry work for that phase. Update only does per-frame
	/// polling, so a phase's setup happens only through this method.
	/// </summary>
	private void SetState (State newState)
	{
		// Base
		_state = newState;
		
		switch (_state) {
		case State.Result00:
			{
				// Ribbons, coin display and the FaceBook and Twiter buttons start hidden. They are
				// shown later by Result01, Result and None.
				for (int i = (int)UIIndex.New1; i <= (int)UIIndex.New3; i++) {
					UISpriteController.HideSprite(_sUI[i]);
				}
				for (int i = (int)UIIndex.GetCoin; i <= (int)UIIndex.GetCoinNum3; i++) {
					UISpriteController.HideSprite(_sUI[i]);
				}
				UISpriteController.HideSprite(_sUI[(int)UIIndex.Twiter]);
				UISpriteController.HideSprite(_sUI[(int)UIIndex.FaceBook]);				
				UISpriteController.ShowSprite(_sUI[(int)UIIndex.ListBG]);
				if (Document.bOfflinePlay) {
					UISpriteController.ShowSprite(_sUI[(int)UIIndex.TotalBest]);
				} else {
					UISpriteController.HideSprite(_sUI[(int)UIIndex.TotalBest]);
				}
				
				// x2 is a right edge derived from the list background: its x plus half of the
				// width read from info[1, 2], minus 40 scaled units. All numbers are right-aligned
				// to it, so digits grow leftward.
				float x2 = _objUI[(int)UIIndex.ListBG].transform.localPosition.x + (UI_room_single.info[1, 2] / 2 - 40) * MyUIScreen.scale;
				float y2 = _objUI[(int)UIIndex.ListBG].transform.localPosition.y;
				// The three current values count up from zero into their own digit ranges. Score
				// sits 32 scaled units below the background center, level 96 above and combo 38
				// above.
				_ScoreAni.Start(	SaveData.myInfo.singleGame.nCurrentGameScore,
					                _smUI,
					                _sNum,
					                (int)NumIndex.score1,
					                (int)NumIndex.score8,
					                UI_room_single.info,
					                (int)ImageIndex.Number052,
					                new Vector3(x2, y2 - 32*MyUIScreen.scale, -1),
					                0,
					                eNumberAlign.Right,
					                _numberAniCPS);
				_LevelAni.Start( SaveData.myInfo.singleGame.nCurrentGameLevel,
					                _smUI,
					                _sNum,
					                (int)NumIndex.level1,
					                (int)NumIndex.level3,
					                UI_room_single.info,
					                (int)ImageIndex.Number031,
					                new Vector3(x2, y2 + 96*MyUIScreen.scale, 0),
					                0,
					                eNumberAlign.Right,
					                _numberAniCPS);
				_ComboAni.Start( 	SaveData.myInfo.singleGame.nCurrentGameComboCnt,
					                _smUI,
					                _sNum,
					                (int)NumIndex.combo1,
					                (int)NumIndex.combo3,
					                UI_room_single.info,
					                (int)ImageIndex.Number031,
					                new Vector3(x2, y2 + 38*MyUIScreen.scale, 0),
					                0,
					                eNumberAlign.Right,
					                _numberAniCPS);
				// The comparison values are drawn at once without animation, 158, 190 and 224
				// scaled units below center. Offline shows the current overall best and online the
				// current weekly best; these fields differ from the "Old" ones compared in
				// InitScene.
				if (Document.bOfflinePlay) {
					UISpriteController.DrawNumber(	SaveData.myInfo.singleGame.nServerBestLevel,
						                                _smUI,
						                                _sNum,
						                                (int)NumIndex.bestLevel1,
						                                (int)NumIndex.bestLevel3,
						                                UI_room_single.info,
						                                (int)ImageIndex.Number012,
						                                x2, y2-158*MyUIScreen.scale, 0, eNumberAlign.Right);
					UISpriteController.DrawNumber(	SaveData.myInfo.singleGame.nServerBestComboCnt,
						                                _smUI,
						                                _sNum,
						                                (int)NumIndex.bestCombo1,
						                                (int)NumIndex.bestCombo3,
						                                UI_room_single.info,
						                                (int)ImageIndex.Number012,
						                                x2, y2-190*MyUIScreen.scale, 0, eNumberAlign.Right);
					UISpriteController.DrawNumber(	SaveData.myInfo.singleGame.nServerBestGameScore,
						                                _smUI,
						                                _sNum,
						                                (int)NumIndex.bestScore1,
						                                (int)NumIndex.bestScore8,
						                                UI_room_single.info,
						                                (int)ImageIndex.Number012,
						                                x2, y2-224*MyUIScreen.scale, 0, eNumberAlign.Right);
				} else {
					UISpriteController.DrawNumber(	SaveData.myInfo.singleGame.nServerWeeklyLevel,
						                                _smUI,
						                                _sNum,
						                                (int)NumIndex.bestLevel1,
						                                (int)NumIndex.bestLevel3,
						                                UI_room_single.info,
						                                (int)ImageIndex.Number012,
						                                x2, y2-158*MyUIScreen.scale, 0, eNumberAlign.Right);
					UISpriteController.DrawNumber(	SaveData.myInfo.singleGame.nServerWeeklyComboCnt,
						                                _smUI,
						                                _sNum,
						                                (int)NumIndex.bestCombo1,
						                                (int)NumIndex.bestCombo3,
						                                UI_room_single.info,
						                                (int)ImageIndex.Number012,
						                                x2, y2-190*MyUIScreen.scale, 0, eNumberAlign.Right);
					UISpriteController.DrawNumber(	SaveData.myInfo.singleGame.nServerWeeklyGameScore, 
						                                _smUI,
						                                _sNum,
						                                (int)NumIndex.bestScore1,
						                                (int)NumIndex.bestScore8,
						                                UI_room_single.info,
						                                (int)ImageIndex.Number012,
						                                x2, y2-224*MyUIScreen.scale, 0, eNumberAlign.Right);
				}				
								
			}
			break;
			
		case State.Result01:
			{
				// Resetting the counter here lets Update's phase sequence start from the slide-in.
				_newAniCount = 0;
				// Shows the ribbon for each beaten record and starts its slide from its start to
				// its resting position; unbeaten ribbons stay hidden.
				for (int i = (int)UIIndex.New1; i <= (int)UIIndex.New3; i++) {
					if (_bNewAni[i - (int)UIIndex.New1])
						UISpriteController.ShowSprite(_sUI[i]);
				}
				for (int i=0; i<_newAni.Length; ++i) 
				{
					if (_bNewAni[i])
						_newAni[i].Start(_sUI[3+i], _posNewImg[i], _posDestNewImg[i], _newAniVelocity);
				}
			}
			break;
			
		case State.Result:
			{
				// Start time of the Result wait checked in Update.
				_ResultShowStartTime = Time.time;
				if (!Document.bOfflinePlay)
				{
					// Online only, lays out "coin text, plus text, number" so the whole group ends
					// 200 scaled units right of the background center. Example at scale 1 with
					// background x L, coin width 60, plus width 20, number width 40: width = 120.
					// The coin center is L+200-120+30 = L+110. The plus center is L+110+30+10 =
					// L+150. The number starts at L+160 and ends at L+200.
					float width = UISpriteController.GetNumberWidth(SaveData.myInfo.nCurrentGetNetworkMoney, UI_room_single.info, (int)ImageIndex.Number042);
					width += (UI_room_single.info[(int)ImageIndex.TextGetCoinPlus, 2] + UI_room_single.info[(int)ImageIndex.TextGetCoin, 2]) * MyUIScreen.scale;
					Vector3 pos = _objUI[(int)UIIndex.ListBG].transform.localPosition;
					pos.x += 200*MyUIScreen.scale;
					pos.x -= width;
					pos.x += UI_room_single.info[(int)ImageIndex.TextGetCoin, 2] / 2 * MyUIScreen.scale;				
					UISpriteController.ShowSprite(_sUI[(int)UIIndex.GetCoin]);
					UISpriteController.Transform(_sUI[(int)UIIndex.GetCoin], new Vector3(pos.x, _objUI[(int)UIIndex.GetCoin].transform.localPosition.y, 0));
					pos.x += (UI_room_single.info[(int)ImageIndex.TextGetCoin, 2] / 2 + UI_room_single.info[(int)ImageIndex.TextGetCoinPlus, 2] / 2) * MyUIScreen.scale;
					UISpriteController.ShowSprite(_sUI[(int)UIIndex.GetCoinPlus]);
					UISpriteController.Transform(_sUI[(int)UIIndex.GetCoinPlus], new Vector3(pos.x, _objUI[(int)UIIndex.GetCoin].transform.localPosition.y, 0));
					pos.x += UI_room_single.info[(int)ImageIndex.TextGetCoinPlus, 2] / 2 * MyUIScreen.scale;
					// The coin amount is drawn into the GetCoinNum1..GetCoinNum3 slots of _sUI,
					// not into _sNum, so it has three digit sprites.
					UISpriteController.DrawNumber(SaveData.myInfo.nCurrentGetNetworkMoney,
												_smUI,
												_sUI,
												(int)UIIndex.GetCoinNum1,
												(int)UIIndex.GetCoinNum3,
												UI_room_single.info,
												(int)ImageIndex.Number042,
												pos.x, _objUI[(int)UIIndex.GetCoin].transform.localPosition.y, -2, eNumberAlign.Left);
				}
			}
			break;
			
		case State.None:
			{
				// Final visible state: TotalBest only offline, social buttons hidden, and ribbons
				// shown exactly for beaten records.
				if (Document.bOfflinePlay)
					UISpriteController.ShowSprite(_sUI[(int)UIIndex.TotalBest]);
				else
					UISpriteController.HideSprite(_sUI[(int)UIIndex.TotalBest]);
					
				UISpriteController.HideSprite(_sUI[(int)UIIndex.Twiter]);
				UISpriteController.HideSprite(_sUI[(int)UIIndex.FaceBook]);
				for (int i = (int)UIIndex.New1; i <= (int)UIIndex.New3; i++) {
					if (!_bNewAni[i - (int)UIIndex.New1])
						UISpriteController.HideSprite(_sUI[i]);
					else
						UISpriteController.ShowSprite(_sUI[i]);
				}
				// When SetNextMission returns true, the mission popup scene opens. When it closes,
				// ReturnPopupScene may queue the review prompt.
				if (SaveData.myInfo.singleMission.SetNextMission()) {
					PopupSceneManager.OnPopupScene(PopupSceneType.MissionPopup);
				}	
				
			}
			break;
			
		case State.GoWaitRoom:
			{
				SceneManager.SetScene(SceneType.GameSingleWaitRoom);
			}
			break;
		}
		
		
	}
	
	/// <summary>
	/// Casts a ray from the touch point against each UI object that has a BoxCollider; the first
	/// hit in UIIndex order wins. A hit marks the button pressed and swaps it to the next image
	/// index in the atlas table. Moved and Ended subtract one to undo this. A touch that hits no
	/// collider leaves for the wait room at once.
	/// </summary>
	private void InputPressResult (Vector3 input)
	{
		int i;
		Ray ray = _camera.ScreenPointToRay(input);
		RaycastHit hit;
		int touchIndex = -1;
		// Base

		for (i = 0; i < (int)UIIndex.Max; i++) {
			// Objects without a BoxCollider are skipped, so only collider-bearing sprites act as
			// buttons; 160 is the ray length.
			if (((_objUI [i].GetComponent("BoxCollider") as BoxCollider) != null) && (_objUI [i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 160.0f)) {
				touchIndex = i;
				break;
			}
		}
		
		if (touchIndex != -1) {
			_bPress = true;
			_currentPressedUI = (UIIndex)touchIndex;
			UISpriteController.ChangeSprite(_sUI[touchIndex], _smUI, UI_room_single.info, _sUI[touchIndex].uiIndex + 1);
			
		}
		else {
			SetState(State.GoWaitRoom);
		}
	}
	
	/// <summary>
	/// While a press is active, re-tests the ray. If the finger is now off every collider or over a
	/// different one, the pressed button gets its normal image back and the press is cleared. Ended
	/// then does nothing for that touch.
	/// </summary>
	private void InputMovedResult (Vector3 input)
	{
		if (_bPress) {
			int i;
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hit;
			int touchIndex = -1;
			
			for (i = 0; i < (int)UIIndex.Max; i++) {
				if (((_objUI [i].GetComponent("BoxCollider") as BoxCollider) != null) && (_objUI [i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 160.0f)) {
					touchIndex = i;
					break;
				}
			}
			
			// touchIndex of -1 already differs from any pressed slot; the explicit -1 test only
			// spells out the slide-off case.
			if (touchIndex == -1 || touchIndex != (int)_currentPressedUI) {
				UISpriteController.ChangeSprite(_sUI[(int) _currentPressedUI], 
				                                _smUI, 
				                                UI_room_single.info,
				                                _sUI[(int) _currentPressedUI].uiIndex - 1);
				_bPress = false;
				_currentPressedUI = UIIndex.Max;
			}
		}
	}
	
	/// <summary>
	/// Ends an active press. The button's image is restored and the press state is cleared wherever
	/// the finger lifts.
	/// </summary>
	private void InputEndedResult (Vector3 input)
	{
		if (_bPress) {
			int i;
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hit;
			int touchIndex = -1;
			
			
			for (i = 0; i < (int)UIIndex.Max; i++) {
				if (((_objUI [i].GetComponent("BoxCollider") as BoxCollider) != null) && (_objUI [i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 160.0f)) {
					touchIndex = i;
					break;
				}
			}
			
			if (touchIndex != -1 && touchIndex == (int)_currentPressedUI) {
				
			}
			
			// Runs after the hit test whether or not the release was on the pressed button, so the
			// image is never left in its pressed form.
			UISpriteController.ChangeSprite(_sUI[(int) _currentPressedUI],
			                                _smUI,
			                                UI_room_single.info,
			                                _sUI[(int) _currentPressedUI].uiIndex - 1);
			_bPress = false;
			_currentPressedUI = UIIndex.Max;
		}
	}
	
	private void InputCanceledResult (Vector3 input)
	{
		
	}
	
	// Event Function
	public void NetworkEventHandler()
	{
		switch(CNetwork.state)
		{
			case NetState.Connected:
			break;
					
			case NetState.FailConnect:
			break;
			
			case NetState.Ready:
			break;
			
			case NetState.SendError:
			break;
			
			case NetState.ReceiveError:
			break;
			
			case NetState.Receive:
			
				switch(CNetwork.recvPacket.msgType)
				{
					// Comm Error Packet
					case 3:
					{
						// Error packet layout: byte 0 is the error code, byte 1 the length of the
						// message text that starts at offset 2.
						byte error = CNetwork.recvPacket.msg[0];
						string msg = CNetUtil.BytesToString( CNetwork.recvPacket.msg, 2, CNetwork.recvPacket.msg[1] );
						CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket, "Error code[" + error + "]\n" + msg);
					}
					break;
					
					// Same HubId Log In
					case 2:
					{
						// Message type 2 only queues the popup; the popup result handler has no
						// branch for it.
						CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
					}
					break;
				}
			
			break;
		}
	}
	
	/// <summary>
	/// Handles answers to popups queued by this screen. Confirming a comm error drops both login
	/// flags, disconnects and returns to the title scene.
	/// </summary>
	public void PopupResult(CPopup popup)
	{
		switch(popup.index)
		{
			case CPopupInfo.Index.FailRoomJoin:
			{
			}
			break;
			
			case CPopupInfo.Index.CommErrorPacket:
			{
				if(popup.result == CPopupInfo.Result.Ok)
				{
					// Same Hub Id Log In
					Document.bHubLogin = false;
					Document.bOfflinePlay = false;
					CNetworkController.Disconnect();
					SceneManager.SetScene(SceneType.Title);
				}
			}
			break;
			
			case CPopupInfo.Index.ReviewSingleMission:
			{
				// A Yes answer first sends a statistics event tagged by the mission reached (13,
				// 23 or 30). It then opens the review page chosen by Document.appType; an unlisted
				// type only logs a message.
				if (popup.result == CPopupInfo.Result.Yes) {
					if (SaveData.myInfo.singleMission.nCurrentMission == 13) {
						GalrarexStatistic.Send("Review", "Yes", "Single1");
					} else if (SaveData.myInfo.singleMission.nCurrentMission == 23) {
						GalrarexStatistic.Send("Review", "Yes", "Single2");
					} else if (SaveData.myInfo.singleMission.nCurrentMission == 30) {
						GalrarexStatistic.Send("Review", "Yes", "Single3");
					}				
					if (Document.appType == eApplicationType.RealServer_iPhone_Paid ||
						Document.appType == eApplicationType.RealServer_iPhone_Free) {
						Application.OpenURL("http://m.game-review.example/r?c=1234");		
					} else if (Document.appType == eApplicationType.RealServer_Android_Free_Google ||
							   Document.appType == eApplicationType.TestServer_Android_Free_Google) {
						Application.OpenURL("http://m.game-review.example/r?c=3924");		
					} else if (Document.appType == eApplicationType.RealServer_Android_Free_Google_China ||
							   Document.appType == eApplicationType.TestServer_Android_Free_Google_China) {
						Application.OpenURL("http://m.game-review.example/r?c=3926");		
					} else if (Document.appType == eApplicationType.RealServer_Android_Free_Tstore ||
							   Document.appType == eApplicationType.TestServer_Android_Free_Tstore) {
						Application.OpenURL("http://m.game-review.example/r?c=3737");
					} else {
						MyDebugMsg.Log("ReviewSingleMission >> undefined Document.appType");
					}
				} else if (popup.result == CPopupInfo.Result.No) {
					if (SaveData.myInfo.singleMission.nCurrentMission == 13) {
						GalrarexStatistic.Send("Review", "No", "Single1");
					} else if (SaveData.myInfo.singleMission.nCurrentMission == 23) {
						GalrarexStatistic.Send("Review", "No", "Single2");
					} else if (SaveData.myInfo.singleMission.nCurrentMission == 30) {
						GalrarexStatistic.Send("Review", "No", "Single3");
					}
				}
			}
			break;
			
		}
	}
	/// <summary>
	/// Called when a popup scene closes. After the mission popup, reaching mission 13, 23 or 30
	/// queues the review prompt that PopupResult answers.
	/// </summary>
	public void ReturnPopupScene()
	{
		if(PopupSceneManager.currentPSC == PopupSceneType.MissionPopup)
		{
			if (SaveData.myInfo.singleMission.nCurrentMission == 13 ||
					SaveData.myInfo.singleMission.nCurrentMission == 23 ||
					SaveData.myInfo.singleMission.nCurrentMission == 30) {
					CPopupController.PushPopup(CPopupInfo.Index.ReviewSingleMission);			
			}
		}
	}
	
	/// <summary>
	/// Builds every UI and digit object once, parented to this object and on its layer. Positions
	/// come from the list background, info[1, 2] and info[1, 3] read as width and height, all times
	/// MyUIScreen.scale. Sprites created with a final false argument, and the ribbons, start hidden
	/// or are hidden by SetState before use.
	/// </summary>
	private void CreateUI() {
		_objUI = new GameObject[(int)UIIndex.Max];
		_sUI = new Sprite[(int)UIIndex.Max];
		
		_objUI[(int)UIIndex.ListBG] = new GameObject("List BG");
		_objUI[(int)UIIndex.ListBG].layer = gameObject.layer;
		_objUI[(int)UIIndex.ListBG].transform.parent = gameObject.transform;
		_objUI[(int)UIIndex.ListBG].transform.localPosition = new Vector3((UI_room_single.info[1, 2] / 2 - 24) * MyUIScreen.scale,
					                                                      0 * MyUIScreen.scale,
					                                                      0);
		_sUI[(int)UIIndex.ListBG] = UISpriteController.AddSprite( _objUI[(int)UIIndex.ListBG], _smUI, UI_room_single.info, (int)ImageIndex.ResultPopupScoreBG, false);
		
		// Get Coin123
		for (int i = (int)UIIndex.GetCoin; i <= (int)UIIndex.GetCoinNum3; ++i) 
		{
			// All six coin objects are created here, but only GetCoin gets a position now. The
			// plus and digit sprites are placed by the Result phase.
			_objUI[i] = new GameObject("GetCoin");
			_objUI[i].layer = gameObject.layer;
			_objUI[i].transform.parent = gameObject.transform;
		}
		Vector3 tmpObjPos = _objUI[(int)UIIndex.ListBG].transform.localPosition;
		tmpObjPos.y -= 100*MyUIScreen.scale;		
		tmpObjPos.z = -1;		
		_objUI[(int)UIIndex.GetCoin].transform.localPosition = tmpObjPos;
		_sUI[(int)UIIndex.GetCoin] = UISpriteController.AddSprite(_objUI[(int)UIIndex.GetCoin], 
					                                              _smUI, 
					                                              UI_room_single.info, 
					                                              (int)ImageIndex.TextGetCoin, 
					                                              false);
		_sUI[(int)UIIndex.GetCoinPlus] = UISpriteController.AddSprite(_objUI[(int)UIIndex.GetCoinPlus],
					                                                  _smUI,
					                                                  UI_room_single.info,
					                                                  (int)ImageIndex.TextGetCoinPlus,
					                                                  false);
		_sUI[(int)UIIndex.GetCoinNum1] = UISpriteController.AddSprite(_objUI[(int)UIIndex.GetCoinNum1],
					                                                  _smUI,
					                                                  UI_room_single.info,
					                                                  (int)ImageIndex.Number042,
					                                                  false);
		_sUI[(int)UIIndex.GetCoinNum2] = UISpriteController.AddSprite(_objUI[(int)UIIndex.GetCoinNum2],
					                                                  _smUI,
					                                                  UI_room_single.info,
					                                                  (int)ImageIndex.Number042,
					                                                  false);
		_sUI[(int)UIIndex.GetCoinNum3] = UISpriteController.AddSprite(_objUI[(int)UIIndex.GetCoinNum3],
					                                                  _smUI,
					                                                  UI_room_single.info,
					                                                  (int)ImageIndex.Number042,
					                                                  false);
		
		
		// FaceBook
		_objUI[(int)UIIndex.FaceBook] = new GameObject("FaceBook");
		_objUI[(int)UIIndex.FaceBook].layer = gameObject.layer;
		_objUI[(int)UIIndex.FaceBook].transform.parent = gameObject.transform;
		_objUI[(int)UIIndex.FaceBook].transform.localPosition = new Vector3((UI_room_single.info[1, 2] / 2 - 74) * MyUIScreen.scale,
					                                                        -UI_room_single.info[1, 3] / 2 * MyUIScreen.scale,
					                                                        0);		
		_sUI[(int)UIIndex.FaceBook] = UISpriteController.AddSprite(_objUI[(int)UIIndex.FaceBook], 
					                                               _smUI, 
					                                               UI_room_single.info,
					                                               (int)ImageIndex.BtnFaceBook, 
					                                               true);
		
		// Twiter
		_objUI[(int)UIIndex.Twiter] = new GameObject("Twiter");
		_objUI[(int)UIIndex.Twiter].layer = gameObject.layer;
		_objUI[(int)UIIndex.Twiter].transform.parent = gameObject.transform;
		_objUI[(int)UIIndex.Twiter].transform.localPosition = new Vector3((UI_room_single.info[1, 2] / 2 + 30) * MyUIScreen.scale,
					                                                      -UI_room_single.info[1, 3] / 2 * MyUIScreen.scale,
					                                                      0);
		_sUI[(int)UIIndex.Twiter] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Twiter], 
					                                             _smUI,
					                                             UI_room_single.info, 
					                                             (int)ImageIndex.BtnTwitter, 
					                                             true);
		
		// Total Best
		_objUI[(int)UIIndex.TotalBest] = new GameObject("TotalBest");
		_objUI[(int)UIIndex.TotalBest].layer = gameObject.layer;
		_objUI[(int)UIIndex.TotalBest].transform.parent = gameObject.transform;
		_objUI[(int)UIIndex.TotalBest].transform.localPosition = new Vector3((UI_room_single.info[1, 2] / 2 - 160) * MyUIScreen.scale,
					                                                          (-UI_room_single.info[1, 3] / 2 + 86) * MyUIScreen.scale,
					                                                          0);
		_sUI[(int)UIIndex.TotalBest] = UISpriteController.AddSprite(_objUI[(int)UIIndex.TotalBest], 
					                                             _smUI, 
					                                             UI_room_single.info, 
					                                             (int)ImageIndex.textTotalBestPoint, 
					                                             false);
		
		// Ribbon start positions begin 360 scaled units left of and 104 above the background
		// center. Each ribbon rests 126 units right of its start, and each next ribbon sits 70
		// units lower.
		_posNewImg = new Vector3[3];
		_posDestNewImg = new Vector3[3];
		Vector3 tempVec3 = _objUI[(int)UIIndex.ListBG].transform.localPosition;
		tempVec3.x -= 360*MyUIScreen.scale;
		tempVec3.y += 104*MyUIScreen.scale;
		
		for (int i=(int)UIIndex.New1; i<=(int)UIIndex.New3; ++i)
		{
			// i is the UIIndex value, so these objects are named New3, New4 and New5.
			_objUI[i] = new GameObject("New" + i);
			_objUI[i].layer = gameObject.layer;
			_objUI[i].transform.parent = gameObject.transform;
			_objUI[i].transform.localPosition = tempVec3;
			_sUI[i] = UISpriteController.AddSprite(_objUI[i],
				                                   _smUI, 
				                                   UI_room_single.info, 
				                                   (int)ImageIndex.Ribbon5,
				                                   false);
			_posNewImg[i-(int)UIIndex.New1] = tempVec3;
			_posDestNewImg[i-(int)UIIndex.New1] = _posNewImg[i-(int)UIIndex.New1];
			_posDestNewImg[i-(int)UIIndex.New1].x += 126*MyUIScreen.scale;
			UISpriteController.HideSprite(_sUI[i]);
				
			tempVec3.y -= 70*MyUIScreen.scale;
		}
		
		// All 28 digit sprites are created at the origin with the Number052 image. DrawNumber and
		// the count-up animations later pick their images and positions per slot.
		_objNum = new GameObject[(int)NumIndex.Max];
		_sNum = new Sprite[(int)NumIndex.Max];
		for (int i = 0; i < (int)NumIndex.Max; i++) {
			_objNum[i] = new GameObject("num");
			_objNum[i].layer = gameObject.layer;
			_objNum[i].transform.parent = gameObject.transform;
			_objNum[i].transform.localPosition = new Vector3(0, 0, 0);
			_sNum[i] = UISpriteController.AddSprite(_objNum[i], _smUI, UI_room_single.info, (int)ImageIndex.Number052, false);
		}
	}
	
	public void SMAnimationDelegate()
	{
	}
}
