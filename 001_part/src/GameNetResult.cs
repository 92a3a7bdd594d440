/*
 * Drives the post-match result screen of a two-player network game. Awake builds a mirrored set of
 * result sprites, all hidden: the local player's on the left and the opponent's on the right, plus
 * the win/lose banners and their UV animations. InitScene runs after Awake: it records mission
 * progress, computes coin gains, sends a mission-clear packet when one is due and enters the
 * Result state. Update plays the banner animations and switches to the ResultUI state when the
 * Result object's Animation stops. It then leaves for the ready room once six seconds have passed
 * since Result began and _byRecvMissionClear has reached 2. NetworkEventHandler, PopupResult and
 * ReturnPopupScene react to packets and popups by updating that flag or changing scene, and
 * OutScene removes the sprites and texts this component added.
 */
using UnityEngine;
using System;

/// <summary>
/// _smResult, _smWinLose, _objResult and _objResultTextSprite must be set in the inspector before
/// Awake runs, because Awake adds sprites to them. _objResult needs at least four entries indexed
/// by ResultWinLoseUIIndex, and its Win and Result objects need Animation components, which
/// SetState and Update play and poll.
/// </summary>
public class GameNetResult : MonoBehaviour {
	/// <summary>
	/// Result shows the banners and character poses, and ResultUI shows the score panels. NextState
	/// and GoWaitRoom only request a scene change.
	/// </summary>
	private enum State{
		Result, ResultUI, NextState, GoWaitRoom, Max
	}
	/// <summary>
	/// Indexes _uvResultAni. Max also serves in _currentResultAniIndex as the mark that the Win
	/// clips have not been started yet.
	/// </summary>
	private enum ResultAniIndex{
		Win01, Win02, Lose, LoseText, Max
	}
	/// <summary>
	/// Slot layout shared by both sides' object and sprite arrays. The values resolve to BG 0,
	/// Grade 1, SubGrade 2 to SubGradeMax 6, Point 7 to PointMax 15, RankInfo 16, Rank 17 to 25,
	/// CoinInfo 26, Coin 27 to 35, PlusInfo 36, PlusPlus 37, PlusCoin 38 to 46, ResultPoint 47,
	/// ResultPointInfo 48, ResultPointNum1 to 4 as 49 to 52, and Max 53.
	/// </summary>
	private enum ResultUIIndex{
		/// <summary>
		/// SubGradeMax is an alias for the last of five SubGrade slots, so Point continues at 7.
		/// PointMax, RankMax, CoinMax and PlusCoinMax likewise name the last slot of a nine-slot
		/// digit run rather than adding a slot.
		/// </summary>
		BG, Grade, SubGrade, SubGradeMax = Grade + 5,
		Point, PointMax = Point + 8,
		RankInfo, Rank, RankMax = Rank + 8,
		CoinInfo, Coin, CoinMax = Coin + 8,
		PlusInfo, PlusPlus, PlusCoin, PlusCoinMax = PlusCoin + 8,
		ResultPoint, ResultPointInfo, ResultPointNum1, ResultPointNum2, ResultPointNum3, ResultPointNum4,
		Max
	}
	/// <summary>
	/// Indexes _objResult and _sResult. The Win, Lose and LoseText sprites sit on their own
	/// _objResult objects. The Result sprite is attached to _objResultTextSprite, while
	/// _objResult[Result] carries the Animation that times the intro.
	/// </summary>
	private enum ResultWinLoseUIIndex{
		Win, Lose, LoseText, Result,
		Max
	}

	/// <summary>
	/// Owns the panel sprites built from UI_menu.info; OutScene removes slots below ResultPoint
	/// from this manager.
	/// </summary>
	public SpriteManager 		_smResult;
	/// <summary>
	/// One GameObject per ResultUIIndex slot (53 in all), parented to this object and put on its
	/// layer; the Sprite array beside it holds the sprite for each slot.
	/// </summary>
	GameObject[] 				_objMyResult;
	Sprite[]					_sMyResult;
	GameObject[] 				_objOtherResult;
	Sprite[]					_sOtherResult;
	GameObject 					_objMyName;
	GameObject                  _objOtherName;

	/// <summary>
	/// Owns the banner sprites and the point-change slots from ResultPoint upward, all built from
	/// UI_result_effect.info.
	/// </summary>
	public SpriteManager		_smWinLose;
	public GameObject[]			_objResult;
	Sprite[]					_sResult;
	/// <summary>
	/// Four clips indexed by ResultAniIndex. Win01 and Win02 are both added to the Win sprite, and
	/// Update switches between them.
	/// </summary>
	UVAnimation[]				_uvResultAni;
	ResultAniIndex				_currentResultAniIndex;
	public GameObject			_objResultTextSprite;
	/// <summary>
	/// Seconds counted from entering the Result state before Update may leave for the ready room.
	/// </summary>
	readonly float				_ResultShowTimeInterval = 6f;

	/// <summary>
	/// Written only by SetState; Update reads it each frame to pick which animations to drive.
	/// </summary>
	State						_currentState;

	/// <summary>
	/// Set on entering Result and not reset by ResultUI, so the six-second wait includes the banner
	/// intro.
	/// </summary>
	float						_ResultShowStartTime;

	/// <summary>
	/// True from ShowPointUI until HidePointUI; while true, Update advances the point-change float.
	/// </summary>
	bool						_bPointAni;
	float						_fPointAniStartTime;
	/// <summary>
	/// Length in seconds of the point-change float and fade; UpdatePointUIAni also derives its
	/// per-frame step sizes from it.
	/// </summary>
	float						_fPointAniShowTime = 1.6f;
	/// <summary>
	/// Distance the point labels rise or fall, set to 39 scaled units in ShowPointUI.
	/// </summary>
	float						_fWinPointAniMaxY;
	float						_fLosePointAniMaxY;

	/// <summary>
	/// Found by hierarchy path in InitScene; SetState(Result) plays the join direction on each.
	/// </summary>
	CharacterDirection 			_myCharDirection, _otherCharDirection;

	/// <summary>
	/// When my grade went up, the first SubGrade slot still on the unfilled entry; otherwise -1.
	/// InitScene resets it and ResultUI sets it.
	/// </summary>
	int 						_myGradeAniIndex;
	bool 						_bMyGrade;
	float 						_myGradeAniStartTime;
	int 						_otherGradeAniIndex;

	/// <summary>
	/// Looked up in InitScene and only switched off there.
	/// </summary>
	public Loading				_loadingController;

	/// <summary>
	/// Gate for leaving the screen. It is 0 while a mission-clear reply is pending, 1 while the
	/// mission popup scene is open, and 2 once Update may move on after the wait. InitScene, the
	/// COMM_MISSION_CLEAR and COMM_ERROR_PACKET handlers and ReturnPopupScene write it.
	/// </summary>
	private byte				_byRecvMissionClear;

	/// <summary>
	/// Coins the local player gained this match; InitScene computes it from the totals before and
	/// after.
	/// </summary>
	private int					_nMyGetCoinCount;
	private int					_nOtherGetCoinCount;		// 상대방 획득코인

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Builds all result UI once, hidden, so that InitScene and SetState only reposition, restyle
	/// and show it. The 53 slot objects per side are created first, because every AddSprite call
	/// below needs its object to exist.
	/// </summary>
	void Awake(){
		// UI 생성
		_objMyResult 			= new GameObject[(int)ResultUIIndex.Max];
		_sMyResult 				= new Sprite[(int)ResultUIIndex.Max];
		_objOtherResult 		= new GameObject[(int)ResultUIIndex.Max];
		_sOtherResult 			= new Sprite[(int)ResultUIIndex.Max];

		for(int i = 0; i < (int)ResultUIIndex.Max; i++){
			_objMyResult[i]		= new GameObject("myResult" + i);
			_objMyResult[i].layer	= this.gameObject.layer;
			_objMyResult[i].transform.parent = this.gameObject.transform;
			_objOtherResult[i]	= new GameObject("otherResult" + i);
			_objOtherResult[i].layer	= this.gameObject.layer;
			_objOtherResult[i].transform.parent = this.gameObject.transform;
		}

		// 왼쪽 UI
		_objMyResult[(int)ResultUIIndex.BG].transform.localPosition = new Vector3(-MyUIScreen.halfWidth + (UI_menu.info[56, 2] / 2 + 30) * MyUIScreen.scale,
		                                                                          -MyUIScreen.halfHeight + (UI_menu.info[56, 3] / 2 + 10) * MyUIScreen.scale,
		                                                                          0);
		// The position set just above puts the left background's left edge 30 and its bottom edge
		// 10 scaled units inside the screen's bottom-left corner. Column 2 of an info entry is
		// used throughout as a horizontal size and column 3 as a vertical one.
		_sMyResult[(int)ResultUIIndex.BG]
			= UISpriteController.AddSprite(_objMyResult[(int)ResultUIIndex.BG], _smResult, UI_menu.info, 56,false);
		Vector3 pos = _objMyResult[(int)ResultUIIndex.BG].transform.localPosition;
		// The grade icon goes to the background's top-left corner, inset 20 to the right and 30
		// down: x is the centre minus (w/2 - 20), and y is the centre plus (h/2 - 30).
		pos.x -= (UI_menu.info[56,2] / 2 - 20) * MyUIScreen.scale;
		pos.y += (UI_menu.info[56,3] / 2 - 30) * MyUIScreen.scale;
		_objMyResult[(int)ResultUIIndex.Grade].transform.localPosition = pos;
		_sMyResult[(int)ResultUIIndex.Grade]
			= UISpriteController.AddSprite(_objMyResult[(int)ResultUIIndex.Grade], _smResult, UI_menu.info, 81, false);
		pos = _objMyResult[(int)ResultUIIndex.Grade].transform.localPosition;
		// The five SubGrade slots start just right of the grade icon, 4 units higher, and step
		// right by one entry-54 width each, so slot 2 is nearest the icon.
		pos.x += (UI_menu.info[81, 2] / 2 + 10) * MyUIScreen.scale;
		pos.y += 4f * MyUIScreen.scale;
		for(int i = 0; i < 5; i++){
			_objMyResult[(int)ResultUIIndex.SubGrade + i].transform.localPosition = pos;
			_sMyResult[(int)ResultUIIndex.SubGrade + i]
				= UISpriteController.AddSprite(_objMyResult[(int)ResultUIIndex.SubGrade + i], _smResult, UI_menu.info, 54, false);
			pos.x += UI_menu.info[54, 2] * MyUIScreen.scale;
		}
		// The digit runs get sprites but no positions here; DrawNumber places them in the ResultUI
		// state.
		for(int i = 0; i < 9; i++){
			_sMyResult[(int)ResultUIIndex.Point + i]
				= UISpriteController.AddSprite(_objMyResult[(int)ResultUIIndex.Point + i], _smResult, UI_menu.info, 71, false);
		}
		_sMyResult[(int)ResultUIIndex.RankInfo]
			= UISpriteController.AddSprite(_objMyResult[(int)ResultUIIndex.RankInfo], _smResult, UI_menu.info, 58, false);
		for(int i = 0; i < 9; i++){
			_sMyResult[(int)ResultUIIndex.Rank + i]
				= UISpriteController.AddSprite(_objMyResult[(int)ResultUIIndex.Rank + i], _smResult, UI_menu.info, 71, false);
		}
		_sMyResult[(int)ResultUIIndex.CoinInfo]
			= UISpriteController.AddSprite(_objMyResult[(int)ResultUIIndex.CoinInfo], _smResult, UI_menu.info, 26, false);
		for(int i = 0; i < 9; i++){
			_sMyResult[(int)ResultUIIndex.Coin + i]
				= UISpriteController.AddSprite(_objMyResult[(int)ResultUIIndex.Coin + i], _smResult, UI_menu.info, 61, false);
		}
		_sMyResult[(int)ResultUIIndex.PlusInfo] 
			= UISpriteController.AddSprite(_objMyResult[(int)ResultUIIndex.PlusInfo], _smResult, UI_menu.info, 116, false);
		_sMyResult[(int)ResultUIIndex.PlusPlus]
			= UISpriteController.AddSprite(_objMyResult[(int)ResultUIIndex.PlusPlus], _smResult, UI_menu.info, 60, false);
		for(int i = 0; i < 9; i++){
			_sMyResult[(int)ResultUIIndex.PlusCoin + i]
				= UISpriteController.AddSprite(_objMyResult[(int)ResultUIIndex.PlusCoin + i], _smResult, UI_menu.info, 61, false);
		}
		// 오른쪽 UI
		_objOtherResult[(int)ResultUIIndex.BG].transform.localPosition = new Vector3(MyUIScreen.halfWidth - (UI_menu.info[57, 2] / 2 + 30) * MyUIScreen.scale,
		                                                                             -MyUIScreen.halfHeight + (UI_menu.info[57, 3] / 2 + 10) * MyUIScreen.scale,
		                                                                             0);
		// The right panel mirrors the left: its background is 30 scaled units in from the right
		// edge, and the grade icon sits at its top-right corner.
		_sOtherResult[(int)ResultUIIndex.BG]
			= UISpriteController.AddSprite(_objOtherResult[(int)ResultUIIndex.BG], _smResult, UI_menu.info, 57, false);
		pos = _objOtherResult[(int)ResultUIIndex.BG].transform.localPosition;
		pos.x += (UI_menu.info[57,2] / 2 - 20) * MyUIScreen.scale;
		pos.y += (UI_menu.info[57,3] / 2 - 30) * MyUIScreen.scale;
		_objOtherResult[(int)ResultUIIndex.Grade].transform.localPosition = pos;
		_sOtherResult[(int)ResultUIIndex.Grade]
			= UISpriteController.AddSprite(_objOtherResult[(int)ResultUIIndex.Grade], _smResult, UI_menu.info, 81, false);
		pos = _objOtherResult[(int)ResultUIIndex.Grade].transform.localPosition;
		pos.x -= (UI_menu.info[81, 2] / 2 + 10) * MyUIScreen.scale;
		pos.y += 4f * MyUIScreen.scale;
		// Slots are filled from SubGradeMax downward while stepping left, so on this side slot 6
		// is nearest the grade icon and slot 2 is farthest from it.
		for(int i = 0; i < 5; i++){
			_objOtherResult[(int)ResultUIIndex.SubGradeMax - i].transform.localPosition = pos;
			_sOtherResult[(int)ResultUIIndex.SubGradeMax - i]
				= UISpriteController.AddSprite(_objOtherResult[(int)ResultUIIndex.SubGradeMax - i], _smResult, UI_menu.info, 55, false);
			pos.x -= UI_menu.info[55, 2] * MyUIScreen.scale;
		}
		for(int i = 0; i < 9; i++){
			_sOtherResult[(int)ResultUIIndex.Point + i]
				= UISpriteController.AddSprite(_objOtherResult[(int)ResultUIIndex.Point + i], _smResult, UI_menu.info, 71, false);
		}
		_sOtherResult[(int)ResultUIIndex.RankInfo]
			= UISpriteController.AddSprite(_objOtherResult[(int)ResultUIIndex.RankInfo], _smResult, UI_menu.info, 58, false);
		for(int i = 0; i < 9; i++){
			_sOtherResult[(int)ResultUIIndex.Rank + i]
				= UISpriteController.AddSprite(_objOtherResult[(int)ResultUIIndex.Rank + i], _smResult, UI_menu.info, 71, false);
		}
		_sOtherResult[(int)ResultUIIndex.CoinInfo]
			= UISpriteController.AddSprite(_objOtherResult[(int)ResultUIIndex.CoinInfo], _smResult, UI_menu.info, 26, false);
		for(int i = 0; i < 9; i++){
			_sOtherResult[(int)ResultUIIndex.Coin + i]
				= UISpriteController.AddSprite(_objOtherResult[(int)ResultUIIndex.Coin + i], _smResult, UI_menu.info, 61, false);
		}
		_sOtherResult[(int)ResultUIIndex.PlusInfo] 
			= UISpriteController.AddSprite(_objOtherResult[(int)ResultUIIndex.PlusInfo], _smResult, UI_menu.info, 116, false);
		_sOtherResult[(int)ResultUIIndex.PlusPlus]
			= UISpriteController.AddSprite(_objOtherResult[(int)ResultUIIndex.PlusPlus], _smResult, UI_menu.info, 60, false);
		for(int i = 0; i < 9; i++){
			_sOtherResult[(int)ResultUIIndex.PlusCoin + i]
				= UISpriteController.AddSprite(_objOtherResult[(int)ResultUIIndex.PlusCoin + i], _smResult, UI_menu.info, 61, false);
		}

		// 포인트 관련
		_sMyResult[(int)ResultUIIndex.ResultPoint]
			= UISpriteController.AddSprite(_objMyResult[(int)ResultUIIndex.ResultPoint], _smWinLose, UI_result_effect.info, 37, false);
		// Slots from ResultPoint upward are built on _smWinLose; OutScene uses the same split to
		// choose which manager removes them.
		_sMyResult[(int)ResultUIIndex.ResultPointInfo]
			= UISpriteController.AddSprite(_objMyResult[(int)ResultUIIndex.ResultPointInfo], _smWinLose, UI_result_effect.info, 15, false);
		// The four point-change digits start on entry 16; ShowPointUI draws them with entry 27 for
		// the side that lost.
		for(int i = (int)ResultUIIndex.ResultPointNum1; i <= (int)ResultUIIndex.ResultPointNum4; i++){
			_sMyResult[i]
				= UISpriteController.AddSprite(_objMyResult[i], _smWinLose, UI_result_effect.info, 16, false);
		}
		_sOtherResult[(int)ResultUIIndex.ResultPoint]
			= UISpriteController.AddSprite(_objOtherResult[(int)ResultUIIndex.ResultPoint], _smWinLose, UI_result_effect.info, 37, false);
		_sOtherResult[(int)ResultUIIndex.ResultPointInfo]
			= UISpriteController.AddSprite(_objOtherResult[(int)ResultUIIndex.ResultPointInfo], _smWinLose, UI_result_effect.info, 15, false);
		for(int i = (int)ResultUIIndex.ResultPointNum1; i <= (int)ResultUIIndex.ResultPointNum4; i++){
			_sOtherResult[i]
				= UISpriteController.AddSprite(_objOtherResult[i], _smWinLose, UI_result_effect.info, 16, false);
		}

		// Everything starts hidden. ResultUI shows the slots below ResultPoint, and ShowPointUI
		// unhides the point-change group.
		for(int i = 0; i <(int)ResultUIIndex.Max; i++){
			UISpriteController.HideSprite(_sMyResult[i]);
			UISpriteController.HideSprite(_sOtherResult[i]);
		}

		// Both sides are pulled toward the centre by twice MyUIScreen.halfGap after all positions
		// are set. Anything later placed relative to a background's position therefore carries the
		// same shift.
		for(int i = 0; i <(int)ResultUIIndex.Max; i++){
			Vector3 p = _objMyResult[i].transform.localPosition;
			p.x += MyUIScreen.halfGap * 2;
			_objMyResult[i].transform.localPosition = p;
			p = _objOtherResult[i].transform.localPosition;
			p.x -= MyUIScreen.halfGap * 2;
			_objOtherResult[i].transform.localPosition = p;
		}

		// Builds the banner sprites and clips on the inspector-provided _objResult and _smWinLose.
		CreateResultUI();

		// 유저 이름
		_objMyName = new GameObject("my name");
		// Both name texts are created with fixed text and hidden; ResultUI swaps in the real
		// nicknames when it shows them.
		SceneManager.script.textManager.AddText(_objMyName, 
		                                        TextManager.FormatNickNameText("aaaa"),
		                                        176 * MyUIScreen.wScale, 224f * MyUIScreen.hScale + MyUIScreen.hHalfGap/2);
		_objOtherName = new GameObject("other name");
		SceneManager.script.textManager.AddText(_objOtherName,
		                                        TextManager.FormatNickNameText("bbbb"),
		                                        304 * MyUIScreen.wScale, 224f * MyUIScreen.hScale + MyUIScreen.hHalfGap/2);

		SceneManager.script.textManager.HideText(_objMyName);
		SceneManager.script.textManager.HideText(_objOtherName);

		MyDebugMsg.Log("SaveData.myInfo.netGame.byCurrentGameResult : " + SaveData.myInfo.netGame.byCurrentGameResult);
		MyDebugMsg.Log("SaveData.myInfo.netGame.nMatchWinCnt : " + SaveData.myInfo.netGame.nMatchWinCnt);
		// Win-count popups for a win that happens while Document.bReviewCheck is unset. The first
		// chain covers 5 and 20 wins, the second 50, 100 and 200. The counts are all different, so
		// at most one popup is pushed. A Yes answer in PopupResult sets the flag and stops later
		// prompts.
		if(SaveData.myInfo.netGame.byCurrentGameResult == 1 && Document.bReviewCheck == false){
			if(SaveData.myInfo.netGame.nMatchWinCnt == 5){
				CPopupController.PushPopup(CPopupInfo.Index.ReviewOnline5Win);
			}
			else if(SaveData.myInfo.netGame.nMatchWinCnt == 20){
				CPopupController.PushPopup(CPopupInfo.Index.ReviewOnline20Win);
			}

			if(SaveData.myInfo.netGame.nMatchWinCnt == 50){
				CPopupController.PushPopup(CPopupInfo.Index.ReviewOnline50Win);
			}
			else if(SaveData.myInfo.netGame.nMatchWinCnt == 100){
				CPopupController.PushPopup(CPopupInfo.Index.ReviewOnline100Win);
			}
			else if(SaveData.myInfo.netGame.nMatchWinCnt == 200){
				CPopupController.PushPopup(CPopupInfo.Index.ReviewOnline200Win);
			}
		}
	}

	/// <summary>
	/// Creates the Win, Lose, LoseText and Result sprites and the four UV clips. Every clip frame
	/// is the pixel origin from columns 0 and 1 of a UI_result_effect.info entry, converted to UV
	/// by _smWinLose.
	/// </summary>
	void CreateResultUI(){
		_sResult = new Sprite[(int)ResultUIIndex.Max];
		// Each banner sprite starts on the first entry of its clip's range (3 for Win, 0 for Lose,
		// 38 for LoseText), matching the first frame of the clip added to it below.
		_sResult[(int)ResultWinLoseUIIndex.Win] 
			= UISpriteController.AddSprite(_objResult[(int)ResultWinLoseUIIndex.Win], _smWinLose, UI_result_effect.info, 3, false);
		_sResult[(int)ResultWinLoseUIIndex.Win].SetAnimCompleteDelegate(ResultAnimationDelegate);
		_sResult[(int)ResultWinLoseUIIndex.Lose]
			= UISpriteController.AddSprite(_objResult[(int)ResultWinLoseUIIndex.Lose], _smWinLose, UI_result_effect.info, 0, false);
		_sResult[(int)ResultWinLoseUIIndex.Lose].SetAnimCompleteDelegate(ResultAnimationDelegate);
		_sResult[(int)ResultWinLoseUIIndex.LoseText]
			= UISpriteController.AddSprite(_objResult[(int)ResultWinLoseUIIndex.LoseText], _smWinLose, UI_result_effect.info, 38, false);
		_sResult[(int)ResultWinLoseUIIndex.LoseText].SetAnimCompleteDelegate(ResultAnimationDelegate);

		_objResult[(int)ResultWinLoseUIIndex.Result].transform.localPosition = new Vector3(0, 0, 0);
		// The Result sprite sits on _objResultTextSprite, placed below the bottom of the screen by
		// half the entry's height plus 20 scaled units. It stays hidden, with its _objResult
		// object inactive, until SetState(Result).
		_objResultTextSprite.transform.localPosition = new Vector3(0, -MyUIScreen.halfHeight 
		                                                           - (UI_result_effect.info[42, 3] / 2 + 20) * MyUIScreen.scale, 
		                                                           0);
		_sResult[(int)ResultWinLoseUIIndex.Result]
		= UISpriteController.AddSprite(_objResultTextSprite, _smWinLose, UI_result_effect.info, 42, false);
		_objResult[(int)ResultWinLoseUIIndex.Result].active = false;
		UISpriteController.HideSprite(_sResult[(int)ResultWinLoseUIIndex.Result]);

		// 애니메이션 만들기
		_uvResultAni = new UVAnimation[4];
		// Win01 has eight frames, entries 3 to 9 and then entry 3 again, so it ends on its opening
		// image; at 10 fps that takes 0.8 s. Update switches to Win02 when curFrame reaches 7, the
		// last index.
		Vector2[] winAniFrame = new Vector2[8];
		for(int i = 0; i < 7; i++){
			winAniFrame[i] = _smWinLose.PixelCoordToUVCoord(new Vector2(UI_result_effect.info[3 + i, 0],
			                                                            UI_result_effect.info[3 + i, 1]));
		}
		winAniFrame[7] = _smWinLose.PixelCoordToUVCoord(new Vector2(UI_result_effect.info[3, 0],
		                                                            UI_result_effect.info[3, 1]));
		_uvResultAni[(int)ResultAniIndex.Win01] = new UVAnimation();
		_uvResultAni[(int)ResultAniIndex.Win01].SetAnim(winAniFrame);
		_uvResultAni[(int)ResultAniIndex.Win01].framerate = 10.0f;
		_uvResultAni[(int)ResultAniIndex.Win01].loopCycles = 0;
		// Win02 cycles entries 10 to 12 at 20 fps with loopCycles -1, where Win01 uses 0.
		Vector2[] winAniFrame2 = new Vector2[3];
		for(int i = 0; i < 3; i++){
			winAniFrame2[i] = _smWinLose.PixelCoordToUVCoord(new Vector2(UI_result_effect.info[10 + i, 0],
			                                                             UI_result_effect.info[10 + i, 1]));
		}
		_uvResultAni[(int)ResultAniIndex.Win02] = new UVAnimation();
		_uvResultAni[(int)ResultAniIndex.Win02].SetAnim(winAniFrame2);
		_uvResultAni[(int)ResultAniIndex.Win02].framerate = 20.0f;
		_uvResultAni[(int)ResultAniIndex.Win02].loopCycles = -1;
		_sResult[(int)ResultWinLoseUIIndex.Win].AddAnimation(_uvResultAni[(int)ResultAniIndex.Win01]);
		_sResult[(int)ResultWinLoseUIIndex.Win].AddAnimation(_uvResultAni[(int)ResultAniIndex.Win02]);

		// Lose uses entries 0 to 2 and LoseText uses 38 to 41, both at 20 fps with loopCycles -1;
		// SetState(Result) starts both immediately.
		Vector2[] loseAniFrame = new Vector2[3];
		for(int i = 0; i < 3; i++){
			loseAniFrame[i] = _smWinLose.PixelCoordToUVCoord(new Vector2(UI_result_effect.info[0 + i, 0],
			                                                             UI_result_effect.info[0 + i, 1]));
		}
		_uvResultAni[(int)ResultAniIndex.Lose] = new UVAnimation();
		_uvResultAni[(int)ResultAniIndex.Lose].SetAnim(loseAniFrame);
		_uvResultAni[(int)ResultAniIndex.Lose].framerate = 20.0f;
		_uvResultAni[(int)ResultAniIndex.Lose].loopCycles = -1;
		_sResult[(int)ResultWinLoseUIIndex.Lose].AddAnimation(_uvResultAni[(int)ResultAniIndex.Lose]);

		Vector2[] loseTextAniFrame = new Vector2[4];
		for(int i = 0; i < 4; i++){
			loseTextAniFrame[i] = _smWinLose.PixelCoordToUVCoord(new Vector2(UI_result_effect.info[38 + i, 0],
			                                                                 UI_result_effect.info[38 + i, 1]));
		}
		_uvResultAni[(int)ResultAniIndex.LoseText] = new UVAnimation();
		_uvResultAni[(int)ResultAniIndex.LoseText].SetAnim(loseTextAniFrame);
		_uvResultAni[(int)ResultAniIndex.LoseText].framerate = 20.0f;
		_uvResultAni[(int)ResultAniIndex.LoseText].loopCycles = -1;
		_sResult[(int)ResultWinLoseUIIndex.LoseText].AddAnimation(_uvResultAni[(int)ResultAniIndex.LoseText]);
	}

	public void ResultAnimationDelegate(){

	}

	/// <summary>
	/// Must run after Awake and before Update, because Update and SetState use the character
	/// direction components found here by hierarchy path. It resets the per-match state and ends by
	/// entering Result.
	/// </summary>
	public void InitScene(){
		_loadingController	= GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;
		
		_myCharDirection 	= GameObject.Find("Character/MyCharacter/GameObject").GetComponent("CharacterDirection") as CharacterDirection;
		_otherCharDirection	= GameObject.Find("Character/OtherCharacter/GameObject").GetComponent("CharacterDirection") as CharacterDirection;

		_byRecvMissionClear = 0;
		_loadingController.SetActive(false);

		// Marks both players' state as 1; a COMM_SCORE_NOTI packet later moves the opponent's
		// state to 2.
		SaveData.myInfo.netGame.byState = 1;
		CNetwork.roomInfo.otherUserInfo.byState = 1;

		// 배틀 미션
		Document.battleMission.SetProgress(eBattleMissionType.ReachScore, CGame.gameScore);

		MyDebugMsg.Log("gameScore : " + CGame.gameScore);

		// The outcome of IsAllItemSetEqual is passed as the progress value for the costume-set
		// mission.
		Document.battleMission.SetProgress(eBattleMissionType.EquipCostumeItemSet, SaveData.myInfo.character.costumeInfo.IsAllItemSetEqual());
		
		// 슬롯에 아이템이 없는 상태로 이기면
		if(SaveData.myInfo.netGame.byCurrentGameResult == 1 
		   && Document.battleMission.GetParam2(eBattleMissionType.NotEquipSlotItemWin) == 0)
		{
			Document.battleMission.AddProgress(eBattleMissionType.NotEquipSlotItemWin, 1);
		}
		
		// Coin gains are differences of stored totals: a total of 1500 before and 1620 after shows
		// 120.
		_nMyGetCoinCount = SaveData.myInfo.nNetworkMoney - SaveData.myInfo.netGame.nNetworkMoneyOld;	// 획득 코인
		_nOtherGetCoinCount = CNetwork.roomInfo.otherUserInfo.nNetMoney - CNetwork.roomInfo.otherUserInfo.nNetMoneyOld;	// 상대방 획득코인
		// CheckProgress runs after every SetProgress and AddProgress call above, so it sees this
		// match's values. With a newly cleared mission, the clear is sent and the flag stays 0
		// until the server's COMM_MISSION_CLEAR reply arrives. Otherwise nothing is awaited and
		// the flag goes straight to 2.
		Document.battleMission.CheckProgress();
		if(Document.battleMission.isNewClearMission){
			CNetworkController.BeginSend(PacketMessageType.COMM_MISSION_CLEAR, Document.battleMission.ConvertToBufSendMissionClear());
			MyDebugMsg.Log("COMM_MISSION_CLEAR send");
		}else{
			_byRecvMissionClear = 2;
		}
		
		// Max means the Win clips have not started; Update starts Win01 only after the Win
		// object's Animation has stopped.
		_currentResultAniIndex = ResultAniIndex.Max;

		_bPointAni = false;

		_myGradeAniIndex = -1;
		_bMyGrade = false;
		
		_otherGradeAniIndex = -1;

		SetState(State.Result);
	}

	/// <summary>
	/// Removes each slot sprite from the manager that created it: slots from ResultPoint upward
	/// came from _smWinLose, the rest from _smResult. A slot object is destroyed only when its
	/// sprite is non-null.
	/// </summary>
	public void OutScene(){
		// 네트워크 씬 UI
		for(int i = 0; i < (int)ResultUIIndex.Max; i++){
			if(_sMyResult[i] != null){
				(i >= (int)ResultUIIndex.ResultPoint ? _smWinLose : _smResult).RemoveSprite(_sMyResult[i]);
				GameObject.DestroyImmediate(_objMyResult[i]);
			}
			if(_sOtherResult[i] != null){
				(i >= (int)ResultUIIndex.ResultPoint ? _smWinLose : _smResult).RemoveSprite(_sOtherResult[i]);
				GameObject.DestroyImmediate(_objOtherResult[i]);
			}
		}
		// 유저 이름 삭제
		SceneManager.script.textManager.RemoveText(_objMyName);
		SceneManager.script.textManager.RemoveText(_objOtherName);
		// 리져트 UI 삭제
		for(int i = 0; i < _objResult.Length; i++){
			_smWinLose.RemoveSprite(_sResult[i]);
			GameObject.DestroyImmediate(_objResult[i]);
		}
	}

	/// <summary>
	/// Stores the new state and runs its entry actions once; Update drives everything that happens
	/// between entries.
	/// </summary>
	void SetState(State newState){
		_currentState = newState;
		switch(_currentState){
		case State.Result:
			// The point-change group is hidden and its flag cleared, so a float still running from
			// an earlier pass does not carry into the intro.
			HidePointUI();

			SceneManager.script.character.SetCharBase(CharBaseIndex.Menu, CharBaseAniIndex.Stop, true);
			_myCharDirection.Play(eCharacterDirectionType.Left_Join);
			_otherCharDirection.Play(eCharacterDirectionType.Right_Join);
			
			if(SaveData.myInfo.netGame.byCurrentGameResult == 1){				//win
				SceneManager.script.bgAniController.SetBG(eBGType.GameResult, eBGSubType.GameResultWin);
				SceneManager.script.audio.PlayBGM(SoundBGMIndex.GameWin);
				SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Win, true);
				SceneManager.script.character.SetActionQueue(SaveData.myInfo.character, CharacterAction.WinLoop);
				SceneManager.script.character.SetAction(CNetwork.roomInfo.otherUserInfo.character, CharacterAction.Lose, true);
				SceneManager.script.character.SetActionQueue(CNetwork.roomInfo.otherUserInfo.character, CharacterAction.LoseLoop);
				
				// ui win lose 모음.
				_objResult[(int)ResultWinLoseUIIndex.Win].transform.localPosition = new Vector3(-MyUIScreen.halfWidth / 2 - 36 * MyUIScreen.scale,
				                                                                                MyUIScreen.halfHeight - (UI_result_effect.info[3, 3] / 2 + 12) * MyUIScreen.scale,
				                                                                                0);
				_objResult[(int)ResultWinLoseUIIndex.Lose].transform.localPosition = new Vector3(MyUIScreen.halfWidth / 2 + 26 * MyUIScreen.scale,
				                                                                                 MyUIScreen.halfHeight - (UI_result_effect.info[0, 3] / 2 - 46) * MyUIScreen.scale,
				                                                                                 0);
				_objResult[(int)ResultWinLoseUIIndex.LoseText].transform.localPosition = new Vector3(MyUIScreen.halfWidth / 2 + 46 * MyUIScreen.scale,
				                                                                                     MyUIScreen.halfHeight - (UI_result_effect.info[0, 3] / 2 + 10) * MyUIScreen.scale,
				                                                                                     0);
			}else{														//lose
				SceneManager.script.bgAniController.SetBG(eBGType.GameResult, eBGSubType.GameResultLose);
				SceneManager.script.audio.PlayBGM(SoundBGMIndex.GameLose);
				SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Lose, true);
				SceneManager.script.character.SetActionQueue(SaveData.myInfo.character, CharacterAction.LoseLoop);
				SceneManager.script.character.SetAction(CNetwork.roomInfo.otherUserInfo.character, CharacterAction.Win, true);
				SceneManager.script.character.SetActionQueue(CNetwork.roomInfo.otherUserInfo.character, CharacterAction.WinLoop);
				// ui win lose 모음.
				_objResult[(int)ResultWinLoseUIIndex.Win].transform.localPosition = new Vector3(MyUIScreen.halfWidth / 2 + 36 * MyUIScreen.scale,
				                                                                                MyUIScreen.halfHeight - (UI_result_effect.info[3, 3] / 2 + 12) * MyUIScreen.scale,
				                                                                                0);
				_objResult[(int)ResultWinLoseUIIndex.Lose].transform.localPosition = new Vector3(-MyUIScreen.halfWidth / 2 - 56 * MyUIScreen.scale,
				                                                                                 MyUIScreen.halfHeight - (UI_result_effect.info[0, 3] / 2 - 46) * MyUIScreen.scale,
				                                                                                 0);
				_objResult[(int)ResultWinLoseUIIndex.LoseText].transform.localPosition = new Vector3(-MyUIScreen.halfWidth / 2 - 36 * MyUIScreen.scale,
				                                                                                     MyUIScreen.halfHeight - (UI_result_effect.info[0, 3] / 2 + 10) * MyUIScreen.scale,
				                                                                                     0);
			}
			// Starts the clock for Update's six-second wait. Transform pushes the new positions
			// into the three banner sprites.
			_ResultShowStartTime = Time.time;
			_sResult[(int)ResultWinLoseUIIndex.Win].Transform();
			_sResult[(int)ResultWinLoseUIIndex.Lose].Transform();
			_sResult[(int)ResultWinLoseUIIndex.LoseText].Transform();
			UISpriteController.ShowSprite(_sResult[(int)ResultWinLoseUIIndex.Result]);
			_objResult[(int)ResultWinLoseUIIndex.Result].active = true;
			// Screens 2048 pixels wide or wider play the named clip; narrower ones play the
			// object's default clip.
			if(Screen.width >= 2048){
				_objResult[(int)ResultWinLoseUIIndex.Result].animation.Play("Result_UI_iPad3");
			}else{
				_objResult[(int)ResultWinLoseUIIndex.Result].animation.Play();
			}
			
			// The Win object's own Animation plays first; Update starts its UV clips once it
			// stops.
			_objResult[(int)ResultWinLoseUIIndex.Win].animation.Play();
			
			// Reset so that Update starts Win01 after the Win object's Animation; the Lose and
			// LoseText clips play from now on.
			_currentResultAniIndex = ResultAniIndex.Max;
			_sResult[(int)ResultWinLoseUIIndex.Lose].PlayAnim(_uvResultAni[(int)ResultAniIndex.Lose]);
			_sResult[(int)ResultWinLoseUIIndex.LoseText].PlayAnim(_uvResultAni[(int)ResultAniIndex.LoseText]);

			// 게임센터 리더보드
			if(SaveData.myInfo.netGame.byCurrentGameResult == 1){
				GameCenter.ReportLeaderboard(GameCenter.GAMECENTER_LEADERBOARD_POINTS, SaveData.myInfo.netGame.nPoint);
			}
			
			break;
		case State.ResultUI:
			// Starts the point-change float first. The loop then shows only slots below
			// ResultPoint, leaving the point-change slots under ShowPointUI's control.
			ShowPointUI();
			
			for(int i = 0; i < (int)ResultUIIndex.ResultPoint; i++){
				if(_sMyResult[i] != null){
					UISpriteController.ShowSprite(_sMyResult[i]);
				}
				if(_sOtherResult[i] != null){
					UISpriteController.ShowSprite(_sOtherResult[i]);
				}
			}
			
			// The text style is set just before each name is shown and changed: right-aligned for
			// mine, left-aligned for the opponent's.
			SceneManager.script.textManager.SetTextConfig(new Color(255, 255, 255),
			                                              TextAlignment.Right, TextAnchor.MiddleRight,
			                                              TextManager.FontSizeNum.Size14);
			SceneManager.script.textManager.ShowText(_objMyName);
			SceneManager.script.textManager.ChangeText(_objMyName, TextManager.FormatNickNameText(Document.myNickName));
			SceneManager.script.textManager.SetTextConfig(new Color(255, 255, 255),
			                                              TextAlignment.Left, TextAnchor.MiddleLeft,
			                                              TextManager.FontSizeNum.Size14);
			SceneManager.script.textManager.ShowText(_objOtherName);
			SceneManager.script.textManager.ChangeText(_objOtherName, TextManager.FormatNickNameText(CNetwork.roomInfo.otherUserInfo.szNickName));
			
			// My total points are right-aligned at the background's right side, 26 units in and 80
			// below its top, and the rank digits go 50 scaled units lower. DrawNumber returns the
			// drawn width, which places the rank icon just left of the rank digits.
			Vector3 pos = _objMyResult[(int)ResultUIIndex.BG].transform.localPosition;
			pos.x += (UI_menu.info[56, 2] / 2 - 26) * MyUIScreen.scale;
			pos.y += (UI_menu.info[56, 3] / 2 - 80) * MyUIScreen.scale;
			UISpriteController.DrawNumber(SaveData.myInfo.netGame.nPoint, _smResult, _sMyResult,
			                              (int)ResultUIIndex.Point, (int)ResultUIIndex.PointMax, UI_menu.info, 71,
			                              pos.x, pos.y, 0, eNumberAlign.Right);
			pos.y -= 50 * MyUIScreen.scale;
			float width = UISpriteController.DrawNumber(SaveData.myInfo.netGame.nRanking, _smResult, _sMyResult,
			                                            (int)ResultUIIndex.Rank, (int)ResultUIIndex.RankMax, UI_menu.info, 71,
			                                            pos.x, pos.y, 0, eNumberAlign.Right);
			pos.x -= width + (UI_menu.info[58, 2] / 2 + 4) * MyUIScreen.scale;
			UISpriteController.ShowSprite(_sMyResult[(int)ResultUIIndex.RankInfo]);
			UISpriteController.Transform(_sMyResult[(int)ResultUIIndex.RankInfo], pos);
			// The rank change picks the icon. A lower rank number than before uses entry 58, a
			// higher one uses 59, and no change hides it; going from 120 to 100 gives -20 and
			// entry 58.
			if(SaveData.myInfo.netGame.nRanking - SaveData.myInfo.netGame.nRankingOld < 0){
				UISpriteController.ChangeSprite(_sMyResult[(int)ResultUIIndex.RankInfo], _smResult, UI_menu.info, 58);
			}else if(SaveData.myInfo.netGame.nRanking - SaveData.myInfo.netGame.nRankingOld > 0){
				UISpriteController.ChangeSprite(_sMyResult[(int)ResultUIIndex.RankInfo], _smResult, UI_menu.info, 59);
			}else{
				UISpriteController.HideSprite(_sMyResult[(int)ResultUIIndex.RankInfo]);
			}
			
			// The coin icon and digits form one group that ends 20 units inside the background's
			// right edge. From that edge the code subtracts the digits' width plus the icon's
			// width and adds half the icon's width to get the icon centre; the digits then start
			// at the icon's right edge. With an icon 30 wide, digits 60 wide and scale 1, the icon
			// centre is 75 left of the edge and the digits start 60 left of it.
			width = UISpriteController.GetNumberWidth(_nMyGetCoinCount, UI_menu.info, 61);			// 숫자 너비
			width += UI_menu.info[26, 2] * MyUIScreen.scale;
			pos = _objMyResult[(int)ResultUIIndex.BG].transform.localPosition;
			pos.y -= (UI_menu.info[56, 3] / 2 - 42) * MyUIScreen.scale;
			pos.x += (UI_menu.info[56, 2] / 2 - 20) * MyUIScreen.scale;
			pos.x -= width;
			pos.x += UI_menu.info[26, 2] / 2 * MyUIScreen.scale;
			UISpriteController.Transform(_sMyResult[(int)ResultUIIndex.CoinInfo], pos);
			pos = _objMyResult[(int)ResultUIIndex.CoinInfo].transform.localPosition;
			pos.x += UI_menu.info[26,2] / 2 * MyUIScreen.scale;
			UISpriteController.DrawNumber(_nMyGetCoinCount, _smResult, _sMyResult,
			                              (int)ResultUIIndex.Coin, (int)ResultUIIndex.CoinMax, UI_menu.info, 61,
			                              pos.x, pos.y, 0, eNumberAlign.Left);
			
			// Bonus coins show only when nPlusCoin is positive; otherwise the icon, the plus sign
			// and all nine digit slots are hidden.
			if(SaveData.myInfo.netGame.nPlusCoin <= 0){
				UISpriteController.HideSprite(_sMyResult[(int)ResultUIIndex.PlusInfo]);
				UISpriteController.HideSprite(_sMyResult[(int)ResultUIIndex.PlusPlus]);
				for(int i = 0; i < 9; i++){
					UISpriteController.HideSprite(_sMyResult[(int)ResultUIIndex.PlusCoin + i]);
				}
			}else{
				width = UISpriteController.GetNumberWidth(SaveData.myInfo.netGame.nPlusCoin, UI_menu.info, 61);			// 숫자 너비
				width += (UI_menu.info[116, 2] + UI_menu.info[60, 2]) * MyUIScreen.scale;
				// The bonus group starts 20 units inside the background's left edge: the icon,
				// then the plus sign, then left-aligned digits. Each step moves by half of one
				// sprite's width plus half of the next sprite's width.
				pos = _objMyResult[(int)ResultUIIndex.BG].transform.localPosition;
				pos.y -= (UI_menu.info[56, 3] / 2 - 42) * MyUIScreen.scale;
				pos.x -= (UI_menu.info[56, 2] / 2 - 20) * MyUIScreen.scale;
				pos.x += UI_menu.info[116, 2] / 2 * MyUIScreen.scale;
				UISpriteController.Transform(_sMyResult[(int)ResultUIIndex.PlusInfo], pos);
				pos = _objMyResult[(int)ResultUIIndex.PlusInfo].transform.localPosition;
				pos.x += (UI_menu.info[116, 2] / 2 + UI_menu.info[60, 2] / 2) * MyUIScreen.scale;
				UISpriteController.Transform(_sMyResult[(int)ResultUIIndex.PlusPlus], pos);
				pos = _objMyResult[(int)ResultUIIndex.PlusPlus].transform.localPosition;
				pos.x += UI_menu.info[60, 2] / 2 * MyUIScreen.scale;
				UISpriteController.DrawNumber(SaveData.myInfo.netGame.nPlusCoin, _smResult, _sMyResult,
				                              (int)ResultUIIndex.PlusCoin, (int)ResultUIIndex.PlusCoinMax, UI_menu.info, 61,
				                              pos.x, pos.y, 0, eNumberAlign.Left);
			}
			
			// The grade icon is entry 81 plus GetGrade. All five SubGrade slots are first reset to
			// entry 49, then the first GetSubGrade of them become 48; a result of 3 fills slots 2,
			// 3 and 4.
			UISpriteController.ChangeSprite(_sMyResult[(int)ResultUIIndex.Grade], _smResult, UI_menu.info, (int)(81 + Document.GetGrade(SaveData.myInfo.netGame.byGrade)));
			int grade = Document.GetSubGrade(SaveData.myInfo.netGame.byGrade);
			for(int i = (int)ResultUIIndex.SubGrade; i <= (int)ResultUIIndex.SubGradeMax; i++){
				UISpriteController.ChangeSprite(_sMyResult[i], _smResult, UI_menu.info, 49);
			}
			for(int i = (int)ResultUIIndex.SubGrade; i < (((int)ResultUIIndex.SubGrade) + grade); i++){
				UISpriteController.ChangeSprite(_sMyResult[i], _smResult, UI_menu.info, 48);
			}
			// When byGrade rose, _myGradeAniIndex points at SubGrade plus grade, the first slot
			// left on entry 49.
			if(SaveData.myInfo.netGame.byGrade > SaveData.myInfo.netGame.byGradeOld){
				_bMyGrade = true;
				_myGradeAniIndex = (int)ResultUIIndex.SubGrade + grade;
			}else if(SaveData.myInfo.netGame.byGrade > SaveData.myInfo.netGame.byGradeOld){
				_bMyGrade = false;
				_myGradeAniIndex = (int)ResultUIIndex.SubGrade + grade;
			}else{
				_myGradeAniIndex = -1;
			}
			
			// The opponent panel mirrors mine: numbers are left-aligned from the background's left
			// side, the rank icon goes right of the rank digits, and the coin and bonus groups are
			// built from the opponent's values.
			pos = _objOtherResult[(int)ResultUIIndex.BG].transform.localPosition;
			pos.x -= (UI_menu.info[56, 2] / 2 - 26) * MyUIScreen.scale;
			pos.y += (UI_menu.info[56, 3] / 2 - 80) * MyUIScreen.scale;
			UISpriteController.DrawNumber(CNetwork.roomInfo.otherUserInfo.nPoint, _smResult, _sOtherResult,
			                              (int)ResultUIIndex.Point, (int)ResultUIIndex.PointMax, UI_menu.info, 71,
			                              pos.x, pos.y, 0, eNumberAlign.Left);
			pos.y -= 50 * MyUIScreen.scale;
			width = UISpriteController.DrawNumber(CNetwork.roomInfo.otherUserInfo.nRanking, _smResult, _sOtherResult,
			                                      (int)ResultUIIndex.Rank, (int)ResultUIIndex.RankMax, UI_menu.info, 71,
			                                      pos.x, pos.y, 0, eNumberAlign.Left);
			pos.x += width + (UI_menu.info[58, 2] / 2 + 4) * MyUIScreen.scale;
			UISpriteController.ShowSprite(_sOtherResult[(int)ResultUIIndex.RankInfo]);
			UISpriteController.Transform(_sOtherResult[(int)ResultUIIndex.RankInfo], pos);
			// Same rank rule as mine: a drop in rank number uses entry 58, a rise uses 59, and no
			// change hides the icon.
			if(CNetwork.roomInfo.otherUserInfo.nRanking - CNetwork.roomInfo.otherUserInfo.nRankingOld < 0){
				UISpriteController.ChangeSprite(_sOtherResult[(int)ResultUIIndex.RankInfo], _smResult, UI_menu.info, 58);
			}else if(CNetwork.roomInfo.otherUserInfo.nRanking - CNetwork.roomInfo.otherUserInfo.nRankingOld > 0){
				UISpriteController.ChangeSprite(_sOtherResult[(int)ResultUIIndex.RankInfo], _smResult, UI_menu.info, 59);
			}else{
				UISpriteController.HideSprite(_sOtherResult[(int)ResultUIIndex.RankInfo]);
			}
			
			width = UISpriteController.GetNumberWidth(_nOtherGetCoinCount, UI_menu.info, 61);			// 숫자 너비
			width += UI_menu.info[26, 2] * MyUIScreen.scale;
			pos = _objOtherResult[(int)ResultUIIndex.BG].transform.localPosition;
			pos.y -= (UI_menu.info[56, 3] / 2 - 42) * MyUIScreen.scale;
			pos.x -= (UI_menu.info[57, 2] / 2 - 20) * MyUIScreen.scale;
			pos.x += UI_menu.info[26, 2] / 2 * MyUIScreen.scale;
			UISpriteController.Transform(_sOtherResult[(int)ResultUIIndex.CoinInfo], pos);
			pos = _objOtherResult[(int)ResultUIIndex.CoinInfo].transform.localPosition;
			pos.x += UI_menu.info[26,2] / 2 * MyUIScreen.scale;
			UISpriteController.DrawNumber(_nOtherGetCoinCount, _smResult, _sOtherResult,
			                              (int)ResultUIIndex.Coin, (int)ResultUIIndex.CoinMax, UI_menu.info, 61,
			                              pos.x, pos.y, 0, eNumberAlign.Left);
			
			if(CNetwork.roomInfo.otherUserInfo.nPlusCoin <= 0){
				UISpriteController.HideSprite(_sOtherResult[(int)ResultUIIndex.PlusInfo]);
				UISpriteController.HideSprite(_sOtherResult[(int)ResultUIIndex.PlusPlus]);
				for(int i = 0; i < 9; i++){
					UISpriteController.HideSprite(_sOtherResult[(int)ResultUIIndex.PlusCoin + i]);
				}
			}else{
				width = UISpriteController.GetNumberWidth(CNetwork.roomInfo.otherUserInfo.nPlusCoin, UI_menu.info, 61);			// 숫자 너비
				width += (UI_menu.info[116, 2] + UI_menu.info[60, 2]) * MyUIScreen.scale;
				pos = _objOtherResult[(int)ResultUIIndex.BG].transform.localPosition;
				pos.y -= (UI_menu.info[57, 3] / 2 - 42) * MyUIScreen.scale;
				pos.x += (UI_menu.info[57, 2] / 2 - 16) * MyUIScreen.scale;
				pos.x -= width;
				pos.x += UI_menu.info[116, 2] / 2 * MyUIScreen.scale;
				UISpriteController.Transform(_sOtherResult[(int)ResultUIIndex.PlusInfo], pos);
				pos = _objOtherResult[(int)ResultUIIndex.PlusInfo].transform.localPosition;
				pos.x += (UI_menu.info[116, 2] / 2 + UI_menu.info[60, 2] / 2) * MyUIScreen.scale;
				UISpriteController.Transform(_sOtherResult[(int)ResultUIIndex.PlusPlus], pos);
				pos = _objOtherResult[(int)ResultUIIndex.PlusPlus].transform.localPosition;
				pos.x += UI_menu.info[60, 2] / 2 * MyUIScreen.scale;
				UISpriteController.DrawNumber(CNetwork.roomInfo.otherUserInfo.nPlusCoin, _smResult, _sOtherResult,
				                              (int)ResultUIIndex.PlusCoin, (int)ResultUIIndex.PlusCoinMax, UI_menu.info, 61,
				                              pos.x, pos.y, 0, eNumberAlign.Left);
			}
			
			// Same grade rule for the opponent. Awake placed this side's slots from SubGradeMax
			// leftward, so filling from SubGrade fills the slots farthest from the grade icon
			// first.
			UISpriteController.ChangeSprite(_sOtherResult[(int)ResultUIIndex.Grade], _smResult, UI_menu.info, (int)(81 + Document.GetGrade(CNetwork.roomInfo.otherUserInfo.byGrade)));
			grade = Document.GetSubGrade(CNetwork.roomInfo.otherUserInfo.byGrade);
			for(int i = (int)ResultUIIndex.SubGrade; i <= (int)ResultUIIndex.SubGradeMax; i++){
				UISpriteController.ChangeSprite(_sOtherResult[i], _smResult, UI_menu.info, 49);
			}
			for(int i = (int)ResultUIIndex.SubGrade; i < (((int)ResultUIIndex.SubGrade) + grade); i++){
				UISpriteController.ChangeSprite(_sOtherResult[i], _smResult, UI_menu.info, 48);
			}
			break;
		// NextState is reached from Update after the wait; GoWaitRoom is reached from a
		// COMM_ROOM_LEAVE packet. Both only request a scene change.
		case State.NextState:
			SceneManager.SetScene(SceneType.GameNetReadyRoom);
			break;
			
		case State.GoWaitRoom:
			SceneManager.SetScene(SceneType.GameNetWaitRoom);
			break;
		default:
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// 팝업씬 체크
		if(CPopupController.popupOn){
			// Returning here freezes the banners, the point float and the exit check. Time.time
			// keeps advancing, so the six seconds can pass while a popup is open.
			return;
		}
				
		// Leaving needs both at least six seconds since entering Result and _byRecvMissionClear
		// equal to 2. With the flag at 0 or 1, the screen stays in ResultUI for as long as it
		// takes.
		if(_currentState == State.ResultUI && Time.time - _ResultShowStartTime >= _ResultShowTimeInterval){
			if(_byRecvMissionClear == 2){
				SetState(State.NextState);
				return;
			}			
		}
		if(_currentState == State.Result || _currentState == State.ResultUI){
			// While the Win object's Animation moves it, the sprite follows via Transform. After
			// that, Win01 is started once while the index is Max, and when it reaches frame 7, its
			// last, Win02 takes over.
			if(_objResult[(int)ResultWinLoseUIIndex.Win].animation.isPlaying){
				_sResult[(int)ResultWinLoseUIIndex.Win].Transform();
			}else if(_currentResultAniIndex == ResultAniIndex.Max){
				_sResult[(int)ResultWinLoseUIIndex.Win].PlayAnim(_uvResultAni[(int)ResultAniIndex.Win01]);
				_currentResultAniIndex = ResultAniIndex.Win01;
			}else{
				if(_currentResultAniIndex == ResultAniIndex.Win01){
					if(_sResult[(int)ResultWinLoseUIIndex.Win].curAnim.curFrame == 7){
						_sResult[(int)ResultWinLoseUIIndex.Win].PlayAnim(_uvResultAni[(int)ResultAniIndex.Win02]);
						_currentResultAniIndex = ResultAniIndex.Win02;
					}
				}
			}			
			// The Result object's Animation times the intro. While it plays, screens 960 pixels
			// wide or wider double the animated y before the sprite is moved. When it stops, the
			// sprite is hidden, the object deactivated and ResultUI entered, so this branch runs
			// once per Result entry.
			if(_objResult[(int)ResultWinLoseUIIndex.Result].active == true){
				if(_objResult[(int)ResultWinLoseUIIndex.Result].animation.isPlaying){
					Vector3 newPos = _objResult[(int)ResultWinLoseUIIndex.Result].transform.localPosition;
					if(Screen.width >= 960){
						newPos.y *= 2;
					}
					_objResult[(int)ResultWinLoseUIIndex.Result].transform.localPosition = newPos;
					_sResult[(int)ResultWinLoseUIIndex.Result].Transform();
				}else if(_objResult[(int)ResultWinLoseUIIndex.Result].animation.isPlaying == false){
					UISpriteController.HideSprite(_sResult[(int)ResultWinLoseUIIndex.Result]);
					_objResult[(int)ResultWinLoseUIIndex.Result].active = false;
					SetState(State.ResultUI);
				}
			}			
			// The point group animates for _fPointAniShowTime seconds after ShowPointUI; then
			// HidePointUI hides it and clears the flag.
			if(_bPointAni){
				if(Time.time - _fPointAniStartTime < _fPointAniShowTime){
					UpdatePointUIAni();
				}else{
					HidePointUI();
				}
			}			
		}
	}
	
	/// <summary>
	/// Acts only on NetState.Receive, dispatching on the received message type; other states and
	/// unlisted types do nothing.
	/// </summary>
	public void NetworkEventHandler(){
		switch(CNetwork.state){
		case NetState.Connected:					// 연결됨
			break;
		case NetState.FailConnect:					// 연결 실패
			break;
		case NetState.Ready:
			break;
		case NetState.SendError:
			break;
		case NetState.ReceiveError:
			break;
		case NetState.Receive:
			switch(CNetwork.recvPacket.msgType){
			case (byte)PacketMessageType.COMM_ROOM_READY:
				// Updates the stored opponent room info without changing this screen's state.
				CNetwork.roomInfo.DecodeRoomReadyOther(CNetwork.recvPacket.msg);
				break;
			case (byte)PacketMessageType.COMM_ROOM_LEAVE:
				// The room was left, so the scene moves to the wait room at once, bypassing the
				// result wait and the mission flag.
				SetState(State.GoWaitRoom);
				break;
			case (byte)PacketMessageType.COMM_ROOM_PLAY:				// 서버 메세지이지만 두유저의 방 이동이 겹칠때 클라이언트로 온다..
				// Decodes this payload with the room-leave decoder for the opponent and leaves the
				// state unchanged.
				CNetwork.roomInfo.DecodeRoomLeaveOther(CNetwork.recvPacket.msg);
				break;
            case (byte)PacketMessageType.COMM_SCORE_NOTI:				// 상대방 점수 결과 완료
                // Moves the opponent's state from the 1 set in InitScene to 2.
                CNetwork.roomInfo.otherUserInfo.byState = 2;
                break;
            case (byte)PacketMessageType.COMM_MISSION_CLEAR:            // 미션 클리어 조건 체크
				// Server reply to the clear sent in InitScene. A newly cleared mission sets the
				// flag to 1 and opens the mission popup scene, and ReturnPopupScene later sets 2;
				// otherwise 2 is set here.
				Document.battleMission.DecodeMissionClear(CNetwork.recvPacket.msg);
				if(Document.battleMission.isNewClearMission){				// 새로 깬 미션이 있다면 팝업 호출
					_byRecvMissionClear = 1;
					PopupSceneManager.OnPopupScene(PopupSceneType.BattleMissionComplete);
				}else{
					_byRecvMissionClear = 2;
				}
				break;
            case (byte)PacketMessageType.COMM_MISSION_GIVE_REWARD:
				break;
			case (byte)PacketMessageType.COMM_ERROR_PACKET:
				// Byte 0 is the error code, and byte 1 is the length of the message text that
				// starts at byte 2. Setting the flag to 2 stops a pending mission reply from
				// blocking the exit; pressing Ok on the popup in PopupResult returns to the title.
				int errCode = CNetwork.recvPacket.msg[0];
				string str = CNetUtil.BytesToString((CNetwork.recvPacket.msg), 2, CNetwork.recvPacket.msg[1]);

				_byRecvMissionClear = 2;
				
				CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket, "Error code["+errCode+"]\n" + str);
				break;
            case (byte)PacketMessageType.COMM_USER_CONNECTLOST_NOTI:
				// 상대방 접속을 끊겠다는 패킷을 보냈으므로 이 메시지는 처리 필요없다.
				break;
			case (byte)PacketMessageType.UP_MESSAGE_MANAGER:
				// Pushes a popup and changes nothing else here.
				CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
				break;
			}
			break;
		}
	}
	
	/// <summary>
	/// Handles the answers to the win-count popups and the error popup pushed by this component.
	/// </summary>
	public void PopupResult(CPopup popup){
		switch(popup.index){
		case CPopupInfo.Index.ReviewOnline50Win:
		case CPopupInfo.Index.ReviewOnline100Win:
		case CPopupInfo.Index.ReviewOnline200Win:
		case CPopupInfo.Index.ReviewOnline5Win:
		case CPopupInfo.Index.ReviewOnline20Win:
			// Yes sends COMM_ROOM_LEAVE, logs which prompt was answered and sets
			// Document.bReviewCheck so no further win-count prompt appears. It then opens a page
			// chosen by Document.appType; an unlisted app type only writes a debug log. No only
			// logs the answer.
			if(popup.result == CPopupInfo.Result.Yes){
				CNetworkController.BeginSend(PacketMessageType.COMM_ROOM_LEAVE);
				if(popup.index == CPopupInfo.Index.ReviewOnline50Win){
					GalrarexStatistic.Send("Review", "YES", "Online1");
				}else if(popup.index == CPopupInfo.Index.ReviewOnline100Win){
					GalrarexStatistic.Send("Review", "YES", "Online2");
                }else if(popup.index == CPopupInfo.Index.ReviewOnline200Win){
					GalrarexStatistic.Send("Review", "YES", "Online3");
				}else if(popup.index == CPopupInfo.Index.ReviewOnline5Win){
					GalrarexStatistic.Send("Review", "YES", "Online4");
				}else if(popup.index == CPopupInfo.Index.ReviewOnline20Win){
					GalrarexStatistic.Send("Review", "YES", "Online5");
				}
				
				Document.bReviewCheck = true;
				
				if(Document.appType == eApplicationType.RealServer_iPhone_Paid || Document.appType == eApplicationType.RealServer_iPhone_Free){
					Application.OpenURL("http://m.review.example/r?c=1234");
				}else if(Document.appType == eApplicationType.RealServer_Android_Free_Google || Document.appType == eApplicationType.TestServer_Android_Free_Google){
					Application.OpenURL("http://m.review.example/r?c=3924");
				}else if(Document.appType == eApplicationType.RealServer_Android_Free_Google_China || Document.appType == eApplicationType.TestServer_Android_Free_Google_China){
					Application.OpenURL("http://m.review.example/r?c=3926");
				}else if(Document.appType == eApplicationType.RealServer_Android_Free_Tstore || Document.appType == eApplicationType.TestServer_Android_Free_Tstore){
					Application.OpenURL("http://m.review.example/r?c=3737");
				}else{
					MyDebugMsg.Log("ReviewSingleMission >> undefined Document.appType");
				}
			}else if(popup.result == CPopupInfo.Result.No){
				if(popup.index == CPopupInfo.Index.ReviewOnline50Win){
					GalrarexStatistic.Send("Review", "NO", "Online1");
				}else if(popup.index == CPopupInfo.Index.ReviewOnline100Win){
					GalrarexStatistic.Send("Review", "NO", "Online2");
                }else if(popup.index == CPopupInfo.Index.ReviewOnline200Win){
					GalrarexStatistic.Send("Review", "NO", "Online3");
				}else if(popup.index == CPopupInfo.Index.ReviewOnline5Win){
					GalrarexStatistic.Send("Review", "NO", "Online4");
				}else if(popup.index == CPopupInfo.Index.ReviewOnline20Win){
					GalrarexStatistic.Send("Review", "NO", "Online5");
				}
			}
			break;
			
		case CPopupInfo.Index.CommErrorPacket:
			// Ok on the error popup clears the hub-login and offline flags, disconnects, resets
			// PlayCountinue mission progress and returns to the title scene; other results do
			// nothing.
			if(popup.result == CPopupInfo.Result.Ok){
				Document.bHubLogin = false;
				Document.bOfflinePlay = false;
				CNetworkController.Disconnect();
				Document.battleMission.InitProgress(eBattleMissionType.PlayCountinue);
				SceneManager.SetScene(SceneType.Title);
			}
			break;
		}
	}
	
	/// <summary>
	/// Setting 2 here releases the exit that a newly cleared mission held at 1. The same win-count
	/// prompts as in Awake then run again.
	/// </summary>
	public void ReturnPopupScene(){
		_byRecvMissionClear = 2;
		
		if(SaveData.myInfo.netGame.byCurrentGameResult == 1 && Document.bReviewCheck == false){
			if(SaveData.myInfo.netGame.nMatchWinCnt == 5){
				CPopupController.PushPopup(CPopupInfo.Index.ReviewOnline5Win);
			}
			else if(SaveData.myInfo.netGame.nMatchWinCnt == 20){
				CPopupController.PushPopup(CPopupInfo.Index.ReviewOnline20Win);
			}

			if(SaveData.myInfo.netGame.nMatchWinCnt == 50){
				CPopupController.PushPopup(CPopupInfo.Index.ReviewOnline50Win);
			}
			else if(SaveData.myInfo.netGame.nMatchWinCnt == 100){
				CPopupController.PushPopup(CPopupInfo.Index.ReviewOnline100Win);
			}
			else if(SaveData.myInfo.netGame.nMatchWinCnt == 200){
				CPopupController.PushPopup(CPopupInfo.Index.ReviewOnline200Win);
			}
		}
	}
	
	// 포인트 애니 관련
	public void ShowPointUI(){
		// Starts the 1.6-second float and fade of the point-change group and lays it out; the rise
		// and fall distances are both 39 scaled units.
		_bPointAni = true;
		_fPointAniStartTime = Time.time;
		_fWinPointAniMaxY = 39 * MyUIScreen.scale;
		_fLosePointAniMaxY = 39 * MyUIScreen.scale;
		_sMyResult[(int)ResultUIIndex.ResultPoint].hidden = false;
		_sMyResult[(int)ResultUIIndex.ResultPointInfo].hidden = false;
		_sOtherResult[(int)ResultUIIndex.ResultPoint].hidden = false;
		_sOtherResult[(int)ResultUIIndex.ResultPointInfo].hidden = false;
		
		float fWidth = 0;
		// My label sits 240 units right of and 70 above my background centre, moved left by half
		// its width so that its right edge lands on that point.
		Vector3 pos = _objMyResult[(int)ResultUIIndex.BG].transform.localPosition;
		pos.x += 240 * MyUIScreen.scale;
		pos.y += 70 * MyUIScreen.scale;
		UISpriteController.Transform(_sMyResult[(int)ResultUIIndex.ResultPoint], 
		                             new Vector3(pos.x - UI_result_effect.info[37, 2] / 2 * MyUIScreen.scale,
		                                         pos.y,
		                                         0));
		// On a win, my gain nPoint - nPointOld is drawn right-aligned with entry 16 digits and
		// entry 15 beside it; on a loss, nPointOld - nPoint uses entries 27 and 26. Going from
		// 1200 to 1230 draws 30. The info sprite goes just left of the digits, found by
		// subtracting their width.
		if(SaveData.myInfo.netGame.byCurrentGameResult == 1){
			pos.y -= (UI_result_effect.info[37, 3] / 2 + UI_result_effect.info[16, 3] / 2) * MyUIScreen.scale;
			pos.x += 4 * MyUIScreen.scale;

			UISpriteController.DrawNumber((SaveData.myInfo.netGame.nPoint - SaveData.myInfo.netGame.nPointOld), _smWinLose, _sMyResult,
			                              (int)ResultUIIndex.ResultPointNum1, (int)ResultUIIndex.ResultPointNum4, UI_result_effect.info, 16,
			                              pos.x, pos.y,
			                              0, eNumberAlign.Right);
			fWidth = UISpriteController.GetNumberWidth(SaveData.myInfo.netGame.nPoint - SaveData.myInfo.netGame.nPointOld, UI_result_effect.info, 16);
			pos.x -= fWidth;
			UISpriteController.ChangeSprite(_sMyResult[(int)ResultUIIndex.ResultPointInfo], _smWinLose, UI_result_effect.info, 15);
			UISpriteController.Transform(_sMyResult[(int)ResultUIIndex.ResultPointInfo], 
			                             new Vector3(pos.x - UI_result_effect.info[15, 2] / 2 * MyUIScreen.scale,
			                                         pos.y,
			                                         0));
		}else{
			pos.y -= (UI_result_effect.info[37, 3] / 2 + UI_result_effect.info[27, 3] / 2) * MyUIScreen.scale;
			pos.x += 4 * MyUIScreen.scale;
			UISpriteController.DrawNumber((SaveData.myInfo.netGame.nPointOld - SaveData.myInfo.netGame.nPoint), _smWinLose, _sMyResult,
			                              (int)ResultUIIndex.ResultPointNum1, (int)ResultUIIndex.ResultPointNum4, UI_result_effect.info, 27,
			                              pos.x, pos.y,
			                              0, eNumberAlign.Right);
			fWidth = UISpriteController.GetNumberWidth(SaveData.myInfo.netGame.nPointOld - SaveData.myInfo.netGame.nPoint, UI_result_effect.info, 27);
			pos.x -= fWidth;
			UISpriteController.ChangeSprite(_sMyResult[(int)ResultUIIndex.ResultPointInfo], _smWinLose, UI_result_effect.info, 26);
			UISpriteController.Transform(_sMyResult[(int)ResultUIIndex.ResultPointInfo], 
			                             new Vector3(pos.x - UI_result_effect.info[26, 2] / 2 * MyUIScreen.scale,
			                                         pos.y,
			                                         0));
		}
		
		// The opponent side mirrors mine: the label is 242 units left of and 70 above their
		// background, the digits are left-aligned, and the info sprite sits right of them. The
		// entries follow the opponent's outcome, so my win gives them 27 and 26.
		pos = _objOtherResult[(int)ResultUIIndex.BG].transform.localPosition;
		pos.x -= 242 * MyUIScreen.scale;
		pos.y += 70 * MyUIScreen.scale;
		UISpriteController.Transform(_sOtherResult[(int)ResultUIIndex.ResultPoint], 
		                             new Vector3(pos.x + UI_result_effect.info[37, 2] / 2 * MyUIScreen.scale,
		                                         pos.y,
		                                         0));
		if(SaveData.myInfo.netGame.byCurrentGameResult == 1){
			pos.y -= (UI_result_effect.info[37, 3] / 2 + UI_result_effect.info[27, 3] / 2) * MyUIScreen.scale;
			pos.x -= 4 * MyUIScreen.scale;
			fWidth = UISpriteController.GetNumberWidth(CNetwork.roomInfo.otherUserInfo.nPointOld - CNetwork.roomInfo.otherUserInfo.nPoint, UI_result_effect.info, 27);
			UISpriteController.DrawNumber((CNetwork.roomInfo.otherUserInfo.nPointOld - CNetwork.roomInfo.otherUserInfo.nPoint), _smWinLose, _sOtherResult,
			                              (int)ResultUIIndex.ResultPointNum1, (int)ResultUIIndex.ResultPointNum4, UI_result_effect.info, 27,
			                              pos.x, pos.y,
			                              0, eNumberAlign.Left);
			pos.x += fWidth;
			UISpriteController.ChangeSprite(_sOtherResult[(int)ResultUIIndex.ResultPointInfo], _smWinLose, UI_result_effect.info, 26);
			UISpriteController.Transform(_sOtherResult[(int)ResultUIIndex.ResultPointInfo], 
			                             new Vector3(pos.x + UI_result_effect.info[26, 2] / 2 * MyUIScreen.scale,
			                                         pos.y,
			                                         0));
		}else{
			pos.y -= (UI_result_effect.info[37, 3] / 2 + UI_result_effect.info[16, 3] / 2) * MyUIScreen.scale;
			pos.x -= 4 * MyUIScreen.scale;
			fWidth = UISpriteController.GetNumberWidth(CNetwork.roomInfo.otherUserInfo.nPointOld - CNetwork.roomInfo.otherUserInfo.nPoint, UI_result_effect.info, 16);
			UISpriteController.DrawNumber((CNetwork.roomInfo.otherUserInfo.nPoint - CNetwork.roomInfo.otherUserInfo.nPointOld), _smWinLose, _sOtherResult,
			                              (int)ResultUIIndex.ResultPointNum1, (int)ResultUIIndex.ResultPointNum4, UI_result_effect.info, 16,
			                              pos.x, pos.y,
			                              0, eNumberAlign.Left);
			pos.x += fWidth;
			UISpriteController.ChangeSprite(_sOtherResult[(int)ResultUIIndex.ResultPointInfo], _smWinLose, UI_result_effect.info, 15);
			UISpriteController.Transform(_sOtherResult[(int)ResultUIIndex.ResultPointInfo], 
			                             new Vector3(pos.x + UI_result_effect.info[15, 2] / 2 * MyUIScreen.scale,
			                                         pos.y,
			                                         0));
		}
		
		// Alpha is reset to 1 on each visible point sprite, because an earlier UpdatePointUIAni
		// run may have faded it.
		for(int i = (int)ResultUIIndex.ResultPoint; i < (int)ResultUIIndex.Max; i++){
			if(_sMyResult[i].hidden == false){
				Color newColor = _sMyResult[i].color;
				newColor.a = 1f;
				_sMyResult[i].SetColor(newColor);
			}
			if(_sOtherResult[i].hidden == false){
				Color newColor = _sOtherResult[i].color;
				newColor.a = 1f;
				_sOtherResult[i].SetColor(newColor);
			}
		}

		SceneManager.script.audio.PlayGameResultEffect(SoundGameResultIndex.Point);
	}
	
	/// <summary>
	/// Called once per frame from Update. Each call moves the winner's point sprites up and the
	/// loser's down by MaxY / (showTime * 100), which is 39/160 scaled units, so the distance
	/// covered depends on the frame count. About 96 frames at 60 fps move them roughly 23 units.
	/// </summary>
	public void UpdatePointUIAni(){
		Vector3 pos;
		Color newColor;
		for(int i = (int)ResultUIIndex.ResultPoint; i < (int)ResultUIIndex.Max; i++){
			if(SaveData.myInfo.netGame.byCurrentGameResult == 1){
				pos = _objMyResult[i].transform.localPosition;
				pos.y += _fWinPointAniMaxY / (_fPointAniShowTime * 100);
				_objMyResult[i].transform.localPosition = pos;
				pos = _objOtherResult[i].transform.localPosition;
				pos.y -= _fLosePointAniMaxY / (_fPointAniShowTime * 100);
				_objOtherResult[i].transform.localPosition = pos;
			}else{
				pos = _objMyResult[i].transform.localPosition;
				pos.y -= _fLosePointAniMaxY / (_fPointAniShowTime * 100);
				_objMyResult[i].transform.localPosition = pos;
				pos = _objOtherResult[i].transform.localPosition;
				pos.y += _fWinPointAniMaxY / (_fPointAniShowTime * 100);
				_objOtherResult[i].transform.localPosition = pos;
			}
			
			// After half the show time, each visible sprite loses 1/80 of alpha per frame. At 60
			// fps, the 48 frames of the second half bring alpha to about 0.4 before HidePointUI
			// hides it.
			if(Time.time - _fPointAniStartTime > _fPointAniShowTime / 2){
				if(_sMyResult[i].hidden == false){
					newColor = _sMyResult[i].color;
					newColor.a -= 1f / (_fPointAniShowTime * 100 / 2);
					_sMyResult[i].SetColor(newColor);
				}
				if(_sOtherResult[i].hidden == false){
					newColor = _sOtherResult[i].color;
					newColor.a -= 1f / (_fPointAniShowTime * 100 / 2);
					_sOtherResult[i].SetColor(newColor);
				}
			}
			
			// Only visible sprites get Transform, which applies the new position and colour.
			if(_sMyResult[i].hidden == false){
				_sMyResult[i].Transform();
			}
			if(_sOtherResult[i].hidden == false){
				_sOtherResult[i].Transform();
			}
		}
	}
	
	/// <summary>
	/// Hides slots ResultPoint through 52 on both sides and stops the float. Positions and alpha
	/// are left as they are, and ShowPointUI sets them again before the next run.
	/// </summary>
	public void HidePointUI(){		
		_bPointAni = false;
		for(int i = (int)ResultUIIndex.ResultPoint; i < (int)ResultUIIndex.Max; i++){
			_sMyResult[i].hidden = true;
			_sOtherResult[i].hidden = true;
		}
	}
}
