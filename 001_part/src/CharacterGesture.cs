/*
 * Turns taps and drags on the player's character into gesture animations and sounds, but only
 * outside the game, result and costume scenes and while no popup is open. Presses are raycast
 * against a head collider and a body collider. A first tap is held for 300 ms so that a second tap
 * on the same area can make it a double tap, and a move of more than 30 units turns it into a drag
 * gesture. Update both routes the input and resolves a held tap after the wait, and the tap state
 * is reset after each gesture.
 */
using UnityEngine;

public class CharacterGesture : MonoBehaviour {
	
	public enum GestureType {
		Null = 0,
		Head0,
		Head1,
		Head2,
		Body0,
		Body1,
		Body2,
	}
	public enum TapArea {
		Null = 0,
		Head,
		Body,
	}
	
	public Camera _camera; // 카메라

	public Collider _colliderCharHead;
	public Collider _colliderCharBody;	
	
	/// <summary>
	/// Area of the current press, and the area of the first tap, kept for comparison with a second
	/// press.
	/// </summary>
	private TapArea _eTapArea;
	private TapArea _eBeforeTapArea;
	private GestureType _eGestureType;
	
	private int _nLastGestureTime = 0; // 마지막 제스쳐 시간
	/// <summary>
	/// 0 when no tap is pending, 1 while a first tap waits for a second press or for the timeout.
	/// </summary>
	private int _nTapCount = 0; // 탭 카운트
	
	/// <summary>
	/// Set once a held press moves more than 30 units from where it started; after that, further
	/// moves are ignored and the held tap resolves as a drag.
	/// </summary>
	private bool _bMove;
	
	private readonly int _nWaitingTime = 300; // 300ms
	
	// 탭 했을 때 보내주는 값
	private Vector3 _fPressInputPosition;
	
	private MyTimer _timer;

	
	
	// Use this for initialization
	void Start () {
		_timer = new MyTimer();
		_timer.Start();
		
		_eTapArea = TapArea.Null;
		_eBeforeTapArea = TapArea.Null;
		_eGestureType = GestureType.Null;
		
		_nLastGestureTime = 0;
		_nTapCount = 0;
		
		_bMove = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(PopupSceneManager.bPopupSceneOn) return;
		
		if( SceneManager.currentSC != SceneType.Game 
			&& SceneManager.currentSC != SceneType.GameNetResult
			&& SceneManager.currentSC != SceneType.GameSingleResult
			&& SceneManager.currentSC != SceneType.Costume )
		{
			// Advanced every frame before its millisecond reading is compared with
			// _nLastGestureTime.
			_timer.doUpdate();

			if(Application.isEditor) {
				if(Input.GetMouseButtonDown(0)) {
					InputPressResult(Input.mousePosition);
				} else if(Input.GetMouseButton(0)) {
					if(!_bMove){
						InputMovedResult(Input.mousePosition);
					}
				} else if(Input.GetMouseButtonUp(0)) {
					// A release does nothing further; a drag is resolved by the timeout below.
					if(_bMove) {
						InputEndedResult(Input.mousePosition);
					}
				}
			} else {
				if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began){
					InputPressResult(Input.mousePosition);
				}else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) {
					if(!_bMove){
						InputMovedResult(Input.mousePosition);
					}
				} else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) {
					if(_bMove) {
						InputEndedResult(Input.mousePosition);
					}
				}
			}
			
			// 1번 탭하고 나서 일정 시간 흐른 뒤, 입력 예약했던거 실행
			if(_nTapCount == 1 && !_bMove && _timer.getMillisecond() - _nLastGestureTime >= _nWaitingTime)
			{
				// E.g. a tap at 1000 ms with no second press resolves at 1300 ms or later as Head1
				// or Body1.
				_eGestureType = GetGestureType(_eTapArea, _nTapCount);
				GestureAniPlay(_eGestureType);
				
				_bMove = false;
				_nTapCount = 0;
				_eBeforeTapArea = TapArea.Null;
				_eTapArea = TapArea.Null;
			}
			
			// 1번 탭 하고 나서 일정 시간 흐른 뒤, 입력 예약 했던거 실행
			else if(_nTapCount == 1 && _bMove && _timer.getMillisecond() - _nLastGestureTime >= _nWaitingTime)
			{
				// A drag passes -1, which gives Head0 or Body0.
				_eGestureType = GetGestureType(_eTapArea, -1);
				GestureAniPlay(_eGestureType);
				
				_bMove = false;
				_nTapCount = 0;
				_eBeforeTapArea = TapArea.Null;
				_eTapArea = TapArea.Null;
			}
		} // if(SceneManager.currentSC != SceneType.Game)
	}	
	
	void InputPressResult(Vector3 input)
	{
		if(_nTapCount == 0) {
			// A press off the character still counts as a pending tap with area Null, which later
			// plays nothing.
			_eTapArea = CheckCharacterGesture(input);
			_eBeforeTapArea = _eTapArea;// 이전 영역을 저장해줌
			
			_nTapCount++;
			_nLastGestureTime = _timer.getMillisecond();
			_fPressInputPosition = input;
			
			_bMove = false;
		} else if(_nTapCount == 1) {			
			// A second press can only arrive inside the wait, because Update resets the count at
			// the timeout. If its area differs from the first, the count stays 1 and the second
			// area plays its single-tap gesture, e.g. head then body gives Body1.
			_eTapArea = CheckCharacterGesture(input);

			if(_eBeforeTapArea == _eTapArea)// 모양이 같을 경우에만 2번탭으로 처리
			{
				_nTapCount++;
			}
			
			_eGestureType = GetGestureType(_eTapArea, _nTapCount);
			GestureAniPlay(_eGestureType);
			
			_bMove = false;
			_nTapCount = 0;
			_eBeforeTapArea = TapArea.Null;
			_eTapArea = TapArea.Null;
		}	
	}
	
	void InputMovedResult(Vector3 input)
	{
		if(_nTapCount == 1 && _eTapArea != TapArea.Null) {
			// A move past 30 units on either axis marks a drag, and it is only checked after a
			// first tap that hit the character.
			if(Mathf.Abs(input.x - _fPressInputPosition.x) > 30 || Mathf.Abs(input.y - _fPressInputPosition.y) > 30){
				_bMove = true;
			}
		}
	}
	
	
	void InputEndedResult(Vector3 input)
	{
		
	}
	
	/********************************************
	// 제스쳐 체크
	********************************************/	
	TapArea CheckCharacterGesture(Vector3 input)
	{
		Ray ray = _camera.ScreenPointToRay(input);
		RaycastHit hit;
		
		// Head is tested first, so a ray that hits both colliders counts as a head tap; each cast
		// reaches 500 units.
		if(_colliderCharHead.Raycast(ray, out hit, 500.0f)){
			return TapArea.Head;
		}
		else if(_colliderCharBody.Raycast(ray, out hit, 500.0f)){
			return TapArea.Body;
		}
		
		return TapArea.Null;
	}
	
	GestureType GetGestureType(TapArea area, int tapCount)
	{
		// Counts 1, 2 and -1 pick the 1, 2 and 0 variants; any other count or a Null area returns
		// Null.
		GestureType type = GestureType.Null;
		switch(area) {
			// 머리
		case TapArea.Head:
			if(tapCount == 1) type = GestureType.Head1;
			else if(tapCount == 2)type = GestureType.Head2;
			else if(tapCount == -1)type = GestureType.Head0;
			
			break;
			
			// 등짝
		case TapArea.Body:
			if(tapCount == 1)type = GestureType.Body1;
			else if(tapCount == 2)type = GestureType.Body2;
			else if(tapCount == -1)type = GestureType.Body0;
			break;
			
			
		}
		
		return type;
	}
	
	void GestureAniPlay(GestureType type)
	{
		// No gesture plays while the player's character is in either ready-room ready action.
		if(SceneManager.script.character.IsActionPlaying(SaveData.myInfo.character, CharacterAction.NetReadyRoomReady) 
			|| SceneManager.script.character.IsActionPlaying(SaveData.myInfo.character, CharacterAction.NetReadyRoomReadyLoop)
			) {
			return;
		}
		
		
		// GestureType.Null matches no case, so nothing plays.
		switch(type) {
		case GestureType.Head0:
			SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.RunBadBlock, true);
			SceneManager.script.audio.PlayGesture(SoundGestureIndex.HeadDrag01);
			break;
			
		case GestureType.Head1:
			SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.GestureHead1, true);
			SceneManager.script.audio.PlayGesture(SoundGestureIndex.HeadTouch01);
			break;
			
		case GestureType.Head2:
			SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.ItemAttacked, true);
			SceneManager.script.audio.PlayGesture(SoundGestureIndex.HeadTouch02);
			break;

		case GestureType.Body0:
			SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.GestureBody1, true);
			SceneManager.script.audio.PlayGesture(SoundGestureIndex.BodyDrag01);
		
			break;
		case GestureType.Body1:
			SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Lose, true);
			SceneManager.script.audio.PlayGesture(SoundGestureIndex.BodyTouch01);
			break;

		case GestureType.Body2:
			SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.LevelUp, true);
			SceneManager.script.audio.PlayGesture(SoundGestureIndex.BodyTouch02);
			break;
		}
	}
}
