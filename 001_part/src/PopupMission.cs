/*
 * Shows the single-mode mission popup, either a cleared mission followed by the next one or just
 * the new mission. InitPopupScene builds the UI on first use through CreateUI, picks Clear when
 * opened from the single result scene and New otherwise, and fills the contents with
 * UpdateMission. Update drives one button with the first touch: releasing on it in Clear mode
 * swaps to the current mission, and in New mode plays the close animation. The popup scene is
 * turned off once no animation on _objAniRoot is playing, and input is ignored while the close
 * animation runs.
 */
using UnityEngine;

public class PopupMission : MonoBehaviour {
	/// <summary>
	/// Indexes _objUI, _spriteUI and _strUIName, which must stay in the same order; ScoreNum1 and
	/// ScoreNum2 are the two digit slots DrawNumber writes into.
	/// </summary>
	public enum UIIndex {
		BG,
		Box,
		Button,
		Subject,
		Img,
		Info,
		ScoreX,
		ScoreNum1,
		ScoreNum2,
		Text,
		Max,
	}
	
	/// <summary>
	/// Used as an index into the two frame tables below, so Clear must stay 0 and New 1.
	/// </summary>
	private enum eMissionPopupType {
		Clear,
		New,
		Max,
	}
	
	public Camera			_camera;
	public Camera			_textCamera;
	public GameObject		_objAniRoot;
	public GameObject		_objMissionCompleteBG;
	
	public SpriteManager	_smBG;
	public SpriteManager	_smBox;
	public SpriteManager	_smContents;
	
	string[]				_strUIName = new string[] {
															"BG",
															"Box",
															"Button",
															"Subject",
															"Img",
															"Info",
															"ScoreX",
															"ScoreNum1",
															"ScoreNum2",
															"Text",
														};
	
	GameObject[]			_objUI;
	Sprite[]				_spriteUI;
	
	/// <summary>
	/// Subject and Info frames per popup type: Clear uses 0 and 3, New uses 1 and 4.
	/// </summary>
	int[]					_nMissionSubImgIndex = new int[] {
																0,//clear
																1//new
															};
	int[]					_nMissionInfoImgIndex = new int[] {
																3,//clear
																4//new
															};
	
	eMissionPopupType		_currentMissionType;
	
	/// <summary>
	/// Set when a touch begins on the button and dropped when it slides off.
	/// </summary>
	bool					_bPress;
	
	// Use this for initialization
	void Start () {}
	
	/// <summary>
	/// Called from InitPopupScene only while _objUI is null. BG hangs off this object so it stays
	/// put, while the rest hang off _objAniRoot and move with its animations.
	/// </summary>
	void CreateUI()
	{
		_objUI = new GameObject[(int)UIIndex.Max];
		_spriteUI = new Sprite[(int)UIIndex.Max];
	
		for(int i = 0 ; i < (int)UIIndex.Max ; i++)
		{
			_objUI[i] = new GameObject(_strUIName[i]);
			_objUI[i].layer = gameObject.layer;
			if(i == (int)UIIndex.BG)
				_objUI[i].transform.parent = gameObject.transform;
			else
				_objUI[i].transform.parent = _objAniRoot.transform;
		}
		
		_objUI[(int)UIIndex.BG].transform.localPosition = new Vector3(0,
																		   0,
																		   0);
		_spriteUI[(int)UIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG], _smBG, UI_tutorial_1.info, 7, false);
		// 10 scaled units wider and 40 taller than the screen.
		_spriteUI[(int)UIIndex.BG].SetSizeXY(MyUIScreen.width + 10 * MyUIScreen.scale, 
											MyUIScreen.height + 40 * MyUIScreen.scale);
		
		_objUI[(int)UIIndex.Box].transform.localPosition = new Vector3(0,
																		   0,
																		   0);
		_spriteUI[(int)UIIndex.Box] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Box], _smBox, UI_tutorial_1.info, 6, false);
		
		{
			Vector3 pos = _objUI[(int)UIIndex.Box].transform.localPosition;
			// Offsets the button from the box center by half the box's info[6,2] minus the
			// button's info[8,2] plus 4 across, and down by half info[6,3] minus info[8,3], all
			// scaled; with 300 by 200, 60 by 40 and scale 1 that is (94, -60).
			pos.x += (UI_tutorial_1.info[6,2]/2 -
						UI_tutorial_1.info[8,2] + 4) * MyUIScreen.scale;
			pos.y -= (UI_tutorial_1.info[6,3]/2 -
						UI_tutorial_1.info[8,3]) * MyUIScreen.scale;
			pos.z = 0;
			
			_objUI[(int)UIIndex.Button].transform.localPosition = pos;
		}
		
		_spriteUI[(int)UIIndex.Button] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Button], _smBox, UI_tutorial_1.info, 8, true);
		{
			Vector3 btnSize;
		
			// Enlarges the button's collider by 20 scaled units on each axis so taps slightly
			// outside the art still count.
			btnSize = (_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).size;
			
			btnSize.x += 20 * MyUIScreen.scale;
			btnSize.y += 20 * MyUIScreen.scale;
			
			(_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).size = btnSize;
		}
		
		{
			Vector3 pos = _objUI[(int)UIIndex.Box].transform.localPosition;
			// Raises Subject from the box center by half of info[6,3] minus half of info[0,3] plus
			// 48, scaled, at z -1.
			pos.y += (UI_tutorial_1.info[6,3]/2 -
						UI_single_mission.info[0,3]/2 + 48) * MyUIScreen.scale;
			pos.z = -1;
			
			_objUI[(int)UIIndex.Subject].transform.localPosition = pos;
		}
		
		_spriteUI[(int)UIIndex.Subject] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Subject], _smContents, UI_single_mission.info, 1, false);
		
		
		_objUI[(int)UIIndex.Img].transform.localPosition = new Vector3(0,
																		42 * MyUIScreen.scale,
																		-1);
		_spriteUI[(int)UIIndex.Img] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Img], _smContents, UI_single_mission.info, 2, false);
		
		
		_objUI[(int)UIIndex.Info].transform.localPosition = new Vector3(0,
																		-38 * MyUIScreen.scale,
																		-1);
		_spriteUI[(int)UIIndex.Info] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Info], _smContents, UI_single_mission.info, 4, false);
		
		
		
		// The x mark and both digit sprites get no position here; UpdateMission places them for
		// each mission.
		_spriteUI[(int)UIIndex.ScoreX] = UISpriteController.AddSprite(_objUI[(int)UIIndex.ScoreX], _smContents, UI_single_mission.info, 5, false);
		_spriteUI[(int)UIIndex.ScoreNum1] = UISpriteController.AddSprite(_objUI[(int)UIIndex.ScoreNum1], _smContents, UI_single_mission.info, 6, false);
		_spriteUI[(int)UIIndex.ScoreNum2] = UISpriteController.AddSprite(_objUI[(int)UIIndex.ScoreNum2], _smContents, UI_single_mission.info, 6, false);

		SceneManager.script.textManager.SetTextConfig(Color.black,
														TextAlignment.Center,
														TextAnchor.UpperCenter,
														TextManager.FontSize.Small);
		{
			Vector3 pos = _objUI[(int)UIIndex.Img].transform.localPosition;
			
			// The text's top goes below Img by half of info[2,3] plus 6 units on screens at least
			// 1024 pixels wide, or plus 16 otherwise; AddTextMesh is given the y divided by scale.
			if(Screen.width >= 1024)
				pos.y -= (UI_single_mission.info[2,3]/2 + 6) * MyUIScreen.scale;
			else
				pos.y -= (UI_single_mission.info[2,3]/2 + 16) * MyUIScreen.scale;	
			
			SceneManager.script.textManager.AddTextMesh(_objUI[(int)UIIndex.Text],
													Document.currentLanguage,
													string.Empty,
													0,
													pos.y / MyUIScreen.scale);
		}
		// The text uses the text camera's layer rather than this popup's, and moves with the
		// animated root.
		_objUI[(int)UIIndex.Text].layer = _textCamera.gameObject.layer;
		_objUI[(int)UIIndex.Text].transform.parent = _objAniRoot.transform;
	}

	/// <summary>
	/// Runs on each opening: re-finds both cameras, hides the complete background until Clear mode
	/// turns it on, and resets the press.
	/// </summary>
	void InitPopupScene()
	{
		_camera = GameObject.Find("PopupScene").camera;
		_textCamera = GameObject.Find("PopupScene/TextCamera").camera;
		
		MyUtil.SetGameObjectActive(_objMissionCompleteBG, false);
	
		if(_objUI == null)
			CreateUI();
		
		_bPress = false;
		
		int targetMissionIndex;
		
		// Opening from the single result scene means a mission was just cleared: it plays the
		// complete sound, shows nPrevMission first, and moves missionTutorial from 0 to 1, leaving
		// other values alone.
		if(SceneManager.currentSC == SceneType.GameSingleResult)
		{
			SceneManager.script.audio.PlayUI(SoundUIIndex.MissionComplete);
		
			_currentMissionType = eMissionPopupType.Clear;
			targetMissionIndex = SaveData.myInfo.singleMission.nPrevMission;
			
			MyUtil.SetGameObjectActive(_objMissionCompleteBG, true);
			
			if(Document.missionTutorial == 0)
				Document.missionTutorial = 1;
		}
		else
		{
			SceneManager.script.audio.PlayUI(SoundUIIndex.Popup01);
		
			_currentMissionType = eMissionPopupType.New;
			targetMissionIndex = SaveData.myInfo.singleMission.nCurrentMission;
		}
		
		UpdateMission(_currentMissionType, targetMissionIndex);
		
   		// PlayNow starts the loop animation at once rather than after the current one.
   		_objAniRoot.animation.PlayQueued(Document.strPopupLoopAni, QueueMode.PlayNow);
	}
	
	void OutPopupScene()
	{
	}
	
	/// <summary>
	/// Fills the popup for one mission: z -1 for the box and content managers, Subject and Info
	/// frames by type, the score multiplier or a coming-soon mark, and the title and description
	/// text, then replays the animations.
	/// </summary>
	void UpdateMission(eMissionPopupType type, int index)
	{
		_smBox.gameObject.transform.localPosition = new Vector3(0,
																	0,
																	-1);
		
		_smContents.gameObject.transform.localPosition = new Vector3(0,
																	0,
																	-1);
		
		Vector3 pos;
		float spriteWidth;
		
		CMission mission = SaveData.myInfo.singleMission.GetMission(index);
		
		UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Subject],  _smContents, UI_single_mission.info,  _nMissionSubImgIndex[(int)type]);
		UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Info],  _smContents, UI_single_mission.info,  _nMissionInfoImgIndex[(int)type]);
		
		pos = _objUI[(int)UIIndex.Img].transform.localPosition;
		pos.y += 16 * MyUIScreen.scale;
		
		// Coming-soon missions have no multiplier: the x mark and first digit are hidden and
		// ScoreNum2 shows frame 16 at the number's position.
		if(mission.eMissionType == eSingleMissionType.CommingSoon)
		{
			UISpriteController.HideSprite(_spriteUI[(int)UIIndex.ScoreX]);
			UISpriteController.HideSprite(_spriteUI[(int)UIIndex.ScoreNum1]);
			
			UISpriteController.Transform(_spriteUI[(int)UIIndex.ScoreNum2], pos);
			UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.ScoreNum2],  _smContents, UI_single_mission.info,  16);
		}
		else
		{
			UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.ScoreX]);
	
			// Centers the x mark and digits as one group: with an x width of 20, a number width of
			// 30 and scale 1 the group is 50 wide, pos.x 0 moves to -25 and then to -15 for the x
			// center, and the digits start at -5, the x mark's right edge.
			spriteWidth = UI_single_mission.info[5,2]*MyUIScreen.scale 
						+ UISpriteController.GetNumberWidth(mission.nScoreMultiple, 
															UI_single_mission.info, 
															6);
		
			pos.x -= spriteWidth/2;
			pos.x += UI_single_mission.info[5,2]/2*MyUIScreen.scale;
		
			UISpriteController.Transform(_spriteUI[(int)UIIndex.ScoreX], pos);
			
			// Writes nScoreMultiple into the ScoreNum1 and ScoreNum2 slots, left-aligned from the
			// x mark's right edge.
			UISpriteController.DrawNumber(	mission.nScoreMultiple, 
											_smContents, 
											_spriteUI,
											(int)UIIndex.ScoreNum1, 
											(int)UIIndex.ScoreNum2, 
											UI_single_mission.info, 
											6, 
											pos.x + UI_single_mission.info[5,2]/2*MyUIScreen.scale,
											pos.y, 
											-4,
											eNumberAlign.Left
											);
		}
		
		SceneManager.script.textManager.SetTextConfig(Color.black,
														TextAlignment.Center,
														TextAnchor.UpperCenter,
														TextManager.FontSize.Small);
		
		// Title and description are looked up by current language and mission id and joined with a
		// newline in the one text mesh.
		SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, 
				_objUI[(int)UIIndex.Text],
				SaveData.myInfo.singleMission.strTitle[(int)Document.currentLanguage, mission.id] + 
					"\n" + 
				SaveData.myInfo.singleMission.strDescription[(int)Document.currentLanguage, mission.id]);
		
		// Replaying the animation lets the Clear-to-New swap animate again before the loop takes
		// over.
		_objAniRoot.animation.Play();
		_objAniRoot.animation.PlayQueued(Document.strPopupLoopAni, QueueMode.PlayNow);
	}
	
	/// <summary>
	/// While the close animation plays, input is ignored; once nothing on the root is playing, the
	/// popup scene is turned off.
	/// </summary>
	void Update()
	{
		// play 중인 에니메이션이 나가는 에니인 경우
		if(_objAniRoot.animation.IsPlaying(Document.strPopupCloseAni))
		{
			return;
		}
		else if(!_objAniRoot.animation.isPlaying)
		{
			PopupSceneManager.OffPopupScene();
			return;
		}
			
		// Only the first touch is read.
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				InputPressResult(Input.GetTouch(0).position);
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				InputMovedResult(Input.GetTouch(0).position);
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				InputEndedResult(Input.GetTouch(0).position);
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Canceled)
			{
				InputCanceledResult();
			}
		}
	}
	
	/// <summary>
	/// A press counts only on the button's collider within 100 units of the ray, and shows the
	/// pressed frame 9.
	/// </summary>
	void InputPressResult(Vector3 input)
	{
		Ray ray = _camera.ScreenPointToRay(input);
		RaycastHit hit;
		
		if((_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100))
		{
			_bPress = true;
			
			UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button],  _smBox, UI_tutorial_1.info, 9);
		}
		else
		{
			_bPress = false;
		}
	}
	
	void InputMovedResult(Vector3 input)
	{
		if(_bPress)
		{
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hit;
			
			if((_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100))
			{
				_bPress = true;
			}
			else
			{
				// Sliding off drops the press and restores frame 8; sliding back on does not
				// re-arm it.
				_bPress = false;
			
				UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button],  _smBox, UI_tutorial_1.info, 8);
			}
		}
	}
	
	void InputEndedResult(Vector3 input)
	{
		if(_bPress)
		{
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hit;
			
			// Releasing off the button still restores frame 8 and plays the select sound, but
			// takes no action.
			if((_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100))
			{
				_bPress = true;
			}
			else
			{
				_bPress = false;
			}
			
			UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button],  _smBox, UI_tutorial_1.info, 8);
		
			SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
			
			if(_bPress)
			{
				// Clear mode takes two taps: the first shows the current mission, the second plays
				// the close animation, after which Update turns the popup off.
				if(_currentMissionType == eMissionPopupType.Clear)
				{
					_currentMissionType = eMissionPopupType.New;
					
					UpdateMission(_currentMissionType, SaveData.myInfo.singleMission.nCurrentMission);
				}
				else
				{
					_objAniRoot.animation.Play(Document.strPopupCloseAni);
				}
			}
		}
	}
	
	void InputCanceledResult()
	{
		if(_bPress)
		{
			// Restores the normal frame for a cancelled touch.
			UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button],  _smBox, UI_tutorial_1.info, 8);
		}
	}
}
