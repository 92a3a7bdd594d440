/*
 * Builds and drives a popup that reports battle mission results, laid out in Awake from three
 * sprite sheets plus a text mesh, all parented under this object. Awake creates every sprite once.
 * InitPopupScene resets the press state, sizes the text camera and calls SetCurrentMission, which
 * chooses what to show from the state in Document.battleMission. Update feeds the first touch
 * through the press, move, end and cancel handlers. A full tap on the button calls
 * SetCurrentMission again, which either shows the next screen or closes the popup through
 * PopupSceneManager.OffPopupScene. NetworkEventHandler handles network results separately while
 * the popup is up.
 */
using UnityEngine;

public class PopupBattleMissionComplete : MonoBehaviour
{
	public SpriteManager _smBox;
	public SpriteManager _smBoxUI;
	public SpriteManager _smMissionInfo;
	public SpriteManager _smMission;

	private GameObject[] _objBox;
	/// <summary>
	/// Indexed by eUIBoxIndex; Awake sizes these to 2, which matches _strUIBoxName.
	/// </summary>
	private Sprite[] _spriteBox;

	/// <summary>
	/// Indexed by eUIBoxUIIndex. The button entry is the only one the touch handlers test against.
	/// </summary>
	private GameObject[] _objBoxUI;
	private Sprite[] _spriteBoxUI;

	private GameObject _objMissionInfo;
	private Sprite _spriteMissionInfo;

	private GameObject[] _objMission;
	private Sprite[] _spriteMission;

	private GameObject _objText;

	/// <summary>
	/// True from a touch that begins on the button until it leaves, ends or is cancelled. It guards
	/// the +1/-1 frame swaps on the button sprite so that the frame index returns to its base
	/// value.
	/// </summary>
	private bool _bPress;

	private Camera _camera;
	private Camera _textCamera;

	/// <summary>
	/// Object names are taken from these arrays by position, so each array's order must match its
	/// index enum.
	/// </summary>
	private string[] _strUIBoxName = 
	{
		"BG", "Box", 
	};

	private string[] _strUIBoxUIName = 
	{
		"CongFlag", "Button", "CostumeBG",
	};
	
	private string[] _strUIMissionName = 
	{
		"ClearFlag", "BG", "Clear", 
	};

	void Start()
	{

	}

	private void Awake()
	{
		// Both cameras are found by scene path. _camera turns touches into rays and _textCamera
		// supplies the text object's layer.
		_camera = GameObject.Find("PopupScene").camera;
		_textCamera = GameObject.Find("PopupScene/TextCamera").camera;


		// Each sprite is created once here. Later code only shows, hides, moves or changes frames
		// on these objects.
		_objBox = new GameObject[2];
		_spriteBox = new Sprite[2];
		
		for (int i = 0; i < _objBox.Length; i++)
		{
			_objBox[i] = new GameObject(_strUIBoxName[i]);
			_objBox[i].layer = gameObject.layer;
			_objBox[i].transform.parent = gameObject.transform;	
		}
		
		_objBox[(int)eUIBoxIndex.BG].transform.localPosition = new Vector3(0f, 0f, 0f);
		_spriteBox[(int)eUIBoxIndex.BG] = UISpriteController.AddSprite(_objBox[(int)eUIBoxIndex.BG],  _smBox, 
		                                                               UI_tutorial_1.info,  (int)eUIBox.BG,  false);
		// The background is MyUIScreen.width plus 10 scaled units by MyUIScreen.height plus 40
		// scaled units. At scale 2, for example, it is 20 and 80 pixels larger than those sizes.
		_spriteBox[(int)eUIBoxIndex.BG].SetSizeXY((MyUIScreen.width + 0x0a * MyUIScreen.scale), (MyUIScreen.height + 0x28 * MyUIScreen.scale));

		_objBox[(int)eUIBoxIndex.Box].transform.localPosition = new Vector3(0f, 0f, 0f);
		_spriteBox[(int)eUIBoxIndex.Box] = UISpriteController.AddSprite(_objBox[(int)eUIBoxIndex.Box],  _smBox, 
		                                                               UI_tutorial_1.info,  (int)eUIBox.Box,  false);

		
		_objBoxUI = new GameObject[(int)eUIBoxUIIndex.Max];
		_spriteBoxUI = new Sprite[3];
		
		for (int i = 0; i < _objBoxUI.Length; i++)
		{
			_objBoxUI[i] = new GameObject(_strUIBoxUIName[i]);
			_objBoxUI[i].layer = gameObject.layer;
			_objBoxUI[i].transform.parent = gameObject.transform;	
		}
		
		// Every later element is placed relative to the Box's local position, which is (0,0,0).
		// Each one gets z -1 against the Box's 0.
		Vector3 v = _objBox[(int)eUIBoxIndex.Box].transform.localPosition;
		// This puts the flag 6 units above half the Box's column-3 value. With a value of 200 at
		// scale 1, y is 106.
		v.y += (UI_tutorial_1.info[(int)eUIBox.Box, 3] / 2 + 6) * MyUIScreen.scale;
		v.z = -1f;
		_objBoxUI[(int)eUIBoxUIIndex.CongFlag].transform.localPosition = v;
		_spriteBoxUI[(int)eUIBoxUIIndex.CongFlag] = UISpriteController.AddSprite(_objBoxUI[(int)eUIBoxUIIndex.CongFlag],  _smBoxUI, 
		                                                               UI_tutorial_0.info,  (int)eUIBoxUI.CongFlag,  false);

		
		v = _objBox[(int)eUIBoxIndex.Box].transform.localPosition;
		// This moves the button toward the Box's corner using half the Box's column-2 and column-3
		// values minus the button's own. With a Box of 300 by 200, a button of 60 by 40 and scale
		// 1, the result is x = 150-60+4 = 94 and y = -(100-40) = -60.
		v.x += (UI_tutorial_1.info[(int)eUIBox.Box, 2] / 2 - UI_tutorial_0.info[(int)eUIBoxUI.Button, 2] + 4) * MyUIScreen.scale;
		v.y -= (UI_tutorial_1.info[(int)eUIBox.Box, 3] / 2 - UI_tutorial_0.info[(int)eUIBoxUI.Button, 3]) * MyUIScreen.scale;
		v.z = -1f;
		_objBoxUI[(int)eUIBoxUIIndex.Button].transform.localPosition = v;
		// The press handlers raycast against a BoxCollider on this object, so it must carry one.
		_spriteBoxUI[(int)eUIBoxUIIndex.Button] = UISpriteController.AddSprite(_objBoxUI[(int)eUIBoxUIIndex.Button],  _smBoxUI, 
		                                                               UI_tutorial_0.info,  (int)eUIBoxUI.Button,  true);
		
		
		v = _objBox[(int)eUIBoxIndex.Box].transform.localPosition;
		v.y += (0x28) * MyUIScreen.scale;
		v.z = -1f;
		_objBoxUI[(int)eUIBoxUIIndex.CostumeBG].transform.localPosition = v;
		_spriteBoxUI[(int)eUIBoxUIIndex.CostumeBG] = UISpriteController.AddSprite(_objBoxUI[(int)eUIBoxUIIndex.CostumeBG],  _smBoxUI, 
		                                                               UI_tutorial_0.info,  (int)eUIBoxUI.CostumeBG,  true);
		

		_objMission = new GameObject[(int)eUIMissionIndex.Max];
		_spriteMission = new Sprite[3];
		
		for (int i = 0; i < (int)eUIMissionIndex.Max; i++)
		{
			_objMission[i] = new GameObject(_strUIMissionName[i]);
			_objMission[i].layer = gameObject.layer;
			_objMission[i].transform.parent = gameObject.transform;	
		}
		
		v = _objBox[(int)eUIBoxIndex.Box].transform.localPosition;
		// The clear flag sits 36 units below the Box's half height from column 3.
		v.y += (UI_tutorial_1.info[(int)eUIBox.Box, 3] / 2 - 0x24) * MyUIScreen.scale;
		v.z = -1f;
		_objMission[(int)eUIMissionIndex.ClearFlag].transform.localPosition = v;
		_spriteMission[(int)eUIMissionIndex.ClearFlag] = UISpriteController.AddSprite(_objMission[(int)eUIMissionIndex.ClearFlag],  _smMission, 
		                                                               UI_single_mission.info,  (int)eUIMission.ClearFlag,  false);
		
		
		v = _objBox[(int)eUIBoxIndex.Box].transform.localPosition;
		v.y += (0x2a) * MyUIScreen.scale;
		v.z = -1f;
		_objMission[(int)eUIMissionIndex.BG].transform.localPosition = v;
		_spriteMission[(int)eUIMissionIndex.BG] = UISpriteController.AddSprite(_objMission[(int)eUIMissionIndex.BG],  _smMission, 
		                                                               UI_single_mission.info,  (int)eUIMission.BG,  false);
	
		
		v = _objBox[(int)eUIBoxIndex.Box].transform.localPosition;
		v.y -= (0x22) * MyUIScreen.scale;
		v.z = -1f;
		_objMission[(int)eUIMissionIndex.Clear].transform.localPosition = v;
		_spriteMission[(int)eUIMissionIndex.Clear] = UISpriteController.AddSprite(_objMission[(int)eUIMissionIndex.Clear],  _smMission, 
		                                                               UI_single_mission.info,  (int)eUIMission.Clear,  false);
		
	
		// _spriteMissionInfo shows either the gem reward frame or a per-mission-type frame;
		// SetCurrentMission moves it and swaps its frame.
		_objMissionInfo = new GameObject("MissionInfo");
		_objMissionInfo.layer = gameObject.layer;
		_objMissionInfo.transform.parent = gameObject.transform;	
		
		v = _objBox[(int)eUIBoxIndex.Box].transform.localPosition;
		v.y += (0x3c) * MyUIScreen.scale;
		v.z = -1f;
		_objMissionInfo.transform.localPosition = v;
		_spriteMissionInfo = UISpriteController.AddSprite(_objMissionInfo,  _smMissionInfo, 
		                                                               UI_battle_mission_01.info,  0,  false);


		_objText = new GameObject("Description");
		
		// SetTextConfig is called before AddTextMesh, so the style it sets is presumably what the
		// new mesh gets; the mesh starts with empty text.
		SceneManager.script.textManager.SetTextConfig(new Color(0f, 0f, 0f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
		SceneManager.script.textManager.AddTextMesh(_objText, Document.currentLanguage, "", 0f, 0f);
		_objText.transform.parent = gameObject.transform;

		
		// The text takes the text camera's layer instead of this object's. Its position is divided
		// by the scale and offset by a raw 150, which gives (0,-150,0) from the Box origin.
		_objText.layer = _textCamera.gameObject.layer;
		v = _objBox[(int)eUIBoxIndex.Box].transform.localPosition;
		v.x /= MyUIScreen.scale; v.y /= MyUIScreen.scale;	
		v.y -= 150f;
		_objText.transform.localPosition = v;		
	}
	
	/// <summary>
	/// Call this each time the popup opens. The orthographic size uses integer division: a
	/// 2048x1536 screen gives 1536/4 = 384 and a 1024x768 screen gives 768/2 = 384. Screens
	/// narrower than 1024 keep the current size.
	/// </summary>
	public void InitPopupScene()
	{
		_bPress = false;
		
		if(Screen.width >= 2048)
			_textCamera.orthographicSize = Screen.height / 4;
		else if(Screen.width >= 1024)
			_textCamera.orthographicSize = Screen.height / 2;
		
		SetCurrentMission();
	}
	
	public void OutPopupScene()
	{
		// This sets the text camera back to a fixed size of 320 when the popup closes.
		_textCamera.orthographicSize = (5 * 0x40);
	}
	
	private void Update()
	{
		// Touch handling stops while CPopupController reports an open popup, so taps on another
		// popup never reach this button.
		if(CPopupController.popupOn)
			return;
		
		// Only the first touch is read. Each phase goes to its own handler.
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
			else if(Input.GetTouch(0).phase == TouchPhase.Canceled)
			{
				InputCanceledResult();
			}
		}
	}
	
	/// <summary>
	/// This clears any earlier press first. A hit within 100 units sets the press and moves the
	/// button one frame forward, which is the frame the other handlers step back from.
	/// </summary>
	private void InputPressResult(Vector3 input)
	{
		_bPress = false;
		
		Ray ray = _camera.ScreenPointToRay(input);
		RaycastHit rayHit;
		if (_objBoxUI[(int)eUIBoxUIIndex.Button].GetComponent<BoxCollider>().Raycast(ray, out rayHit, 100f))
		{
			_bPress = true;
			
			UISpriteController.ChangeSprite(_spriteBoxUI[(int)eUIBoxUIIndex.Button], _smBoxUI, UI_tutorial_0.info, (int)_spriteBoxUI[(int)eUIBoxUIIndex.Button].uiIndex + 1);

		}
	}
	
	/// <summary>
	/// A touch that slides off the button drops the press and restores the base frame. Sliding back
	/// on does not restore the press.
	/// </summary>
	private void InputMovedResult(Vector3 input)
	{
		if(_bPress)
		{
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit rayHit;
			if (!_objBoxUI[(int)eUIBoxUIIndex.Button].GetComponent<BoxCollider>().Raycast(ray, out rayHit, 100f))
			{
				_bPress = false;

				UISpriteController.ChangeSprite(_spriteBoxUI[(int)eUIBoxUIIndex.Button], _smBoxUI, UI_tutorial_0.info, (int)_spriteBoxUI[(int)eUIBoxUIIndex.Button].uiIndex - 1);

			}
		}		
	}
	
	/// <summary>
	/// The frame is restored before the hit test, so it returns to base whether or not the release
	/// lands on the button. Only a release on the button plays the OK sound and moves to the next
	/// state.
	/// </summary>
	private void InputEndedResult(Vector3 input)
	{
		if(_bPress)
		{
			Ray ray = _camera.ScreenPointToRay(input);
			
			_bPress = false;
			
			UISpriteController.ChangeSprite(_spriteBoxUI[(int)eUIBoxUIIndex.Button], _smBoxUI, UI_tutorial_0.info, (int)_spriteBoxUI[(int)eUIBoxUIIndex.Button].uiIndex - 1);

			RaycastHit rayHit;
			if (_objBoxUI[(int)eUIBoxUIIndex.Button].GetComponent<BoxCollider>().Raycast(ray, out rayHit, 100f))
			{
				SceneManager.script.audio.PlayUI(SoundUIIndex.OK);

				SetCurrentMission();

			}
		}
	}
	
	/// <summary>
	/// A cancelled touch restores the frame but triggers nothing.
	/// </summary>
	private void InputCanceledResult()
	{
		if(_bPress)
		{
			_bPress = false;
			
			UISpriteController.ChangeSprite(_spriteBoxUI[(int)eUIBoxUIIndex.Button], _smBoxUI, UI_tutorial_0.info, (int)_spriteBoxUI[(int)eUIBoxUIIndex.Button].uiIndex - 1);

		}
	}	
	
	/// <summary>
	/// This works as a small state machine over Document.battleMission. A completed reward that has
	/// not been shown yet is displayed and marked shown. A completed reward that has already been
	/// shown closes the popup. Otherwise, a new cleared mission is displayed, and if none applies
	/// the popup closes. Each button tap runs these checks again.
	/// </summary>
	private void SetCurrentMission()
	{
		if(!Document.battleMission.bShowComplete &&
		   Document.battleMission.isComplete)
		{
			// The reward screen hides the mission sprites and shows the congratulation flag and
			// costume background; the mission branch does the reverse.
			for(int i = 0; i < _spriteMission.Length; i++)
				UISpriteController.HideSprite(_spriteMission[i]);
			
			UISpriteController.ShowSprite(_spriteBoxUI[(int)eUIBoxUIIndex.CongFlag]);
			UISpriteController.ShowSprite(_spriteBoxUI[(int)eUIBoxUIIndex.CostumeBG]);
			
			if(Document.battleMission.reward.type == eBattleMissionRewardType.GEM)
			{
				// A gem reward reuses the mission-info sprite. It moves onto the costume
				// background position and switches to the ReceiveGem frame.
				_objMissionInfo.transform.localPosition = _objBoxUI[(int)eUIBoxUIIndex.CostumeBG].transform.localPosition;
				_spriteMissionInfo.Transform();
				UISpriteController.ChangeSprite(_spriteMissionInfo, _smMissionInfo, UI_battle_mission_01.info, (int)eUIBattleMissionInfo.ReceiveGem);
			}
			else
			{				
				UISpriteController.HideSprite(_spriteMissionInfo);

				// missionReward is used as a row in CostumeItemData.costumeData. All rows sharing
				// that row's originalIndex are counted, and row 0 is skipped in the scan.
				int themaChange = (int)Document.battleMission.reward.missionReward;

				int originalIndex = CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.originalIndex];
				int themaCount = 0;

				for (int i = 1; i < CostumeItemData.costumeData.GetLength(0); i++)
				{
					if (CostumeItemData.costumeData[i, (int)eCostumeItemInfo.originalIndex] == originalIndex)
						themaCount++;
				}

				// The matching row numbers are collected here, but only the count is used below,
				// as an offset into the sprite table.
				int[] themaInfo = new int[themaCount];

				int k = 0;
				for (int i = 1; i < CostumeItemData.costumeData.GetLength(0); i++)
				{					
					if (CostumeItemData.costumeData[i, (int)eCostumeItemInfo.originalIndex] == originalIndex)
					{
						themaInfo[k] = i;
						k++;
					}
				}

				GameObject go = new GameObject("Costume Reward");
				// The sprite sheet comes from a prefab whose resource path ends in originalIndex.
				// The instance is parented here at local (0,0,-1), and its SpriteManager supplies
				// the frames for go.
				GameObject obj = Instantiate(Resources.Load("CostumeThemaPrefab/ThemaBattleMission" + originalIndex)) as GameObject;
				SpriteManager sm = obj.GetComponent<SpriteManager>() as SpriteManager;

				obj.transform.parent = gameObject.transform;
				obj.transform.localPosition = new Vector3(0f, 0f, -1f);

				go.transform.parent = gameObject.transform;
				go.layer = gameObject.layer;
				// The reward sprite sits on the costume background's position.
				go.transform.localPosition = _objBoxUI[(int)eUIBoxUIIndex.CostumeBG].transform.localPosition;
				
				
				// The info table is chosen by the costume's originalIndex. The frame is the row's
				// portraitIndex plus the theme count; for example, a portraitIndex of 5 with 3
				// matching rows gives frame 8. Any originalIndex not listed adds no sprite.
				switch((eCostumeOriginalScript)originalIndex)
				{
				case eCostumeOriginalScript.Weapon_Normal:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_00.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				case eCostumeOriginalScript.Weapon_Companion:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_00.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				case eCostumeOriginalScript.Weapon_Skill:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_00.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				case eCostumeOriginalScript.Helmet_Normal:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_01.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				case eCostumeOriginalScript.Helmet_HP:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_01.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				case eCostumeOriginalScript.Stick_Normal:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_03.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				case eCostumeOriginalScript.Stick_CP:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_01.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				case eCostumeOriginalScript.Stick_CC:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_03.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				case eCostumeOriginalScript.Stick_SB:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_03.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				case eCostumeOriginalScript.Wear_Normal:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_00.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				case eCostumeOriginalScript.Wear_Jump:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_02.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				case eCostumeOriginalScript.Wear_Wind:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_02.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				case eCostumeOriginalScript.Wear_Batman:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_04.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				case eCostumeOriginalScript.Trail_Normal:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_02.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				case eCostumeOriginalScript.Trail_Star:
					UISpriteController.AddSprite(go,  sm, 
					                             UI_item_04.info,  CostumeItemData.costumeData[themaChange, (int)eCostumeItemInfo.portraitIndex] + themaInfo.Length,  false);
					break;
				default:
					break;
				}
			}
			
			SceneManager.script.textManager.SetTextConfig(new Color(0f, 0f, 0f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
			// The description takes message 11 of the current language from
			// LoadingOtherText.strMsg.
			SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, _objText, LoadingOtherText.strMsg[(int)Document.currentLanguage, 11]);
			
			// Setting this flag makes the next tap take the close branch instead of showing the
			// reward again.
			Document.battleMission.bShowComplete = true;

		}
		else if(Document.battleMission.bShowComplete &&
		        Document.battleMission.isComplete)
		{
			PopupSceneManager.OffPopupScene();
		}
		else if(Document.battleMission.isNewClearMission)
		{
			UISpriteController.HideSprite(_spriteBoxUI[(int)eUIBoxUIIndex.CongFlag]);
			UISpriteController.HideSprite(_spriteBoxUI[(int)eUIBoxUIIndex.CostumeBG]);
			
			for(int i = 0; i < _spriteMission.Length; i++)
				UISpriteController.ShowSprite(_spriteMission[i]);
			
			// j is the first of today's missions with byComplete equal to 1. If none match it
			// stays 0, so the first mission is shown.
			int j = 0;
			for(int i = 0; i < Document.battleMission.todayList.Count; i++)
			{
				if((Document.battleMission.todayList[i]as CBattleMission).byComplete == 1)
				{
					j = i;
					break;
				}
			}
			
			// The mission-info sprite goes back to 60 units above the Box, because the gem branch
			// may have moved it.
			Vector3 v = _objBox[(int)eUIBoxIndex.Box].transform.localPosition;
			v.y += (0x3c) * MyUIScreen.scale;
			v.z = -1f;
			_objMissionInfo.transform.localPosition = v;
			_spriteMissionInfo.Transform();	
			// The frame is MinMission offset by the mission's eMissionType, so the enum order must
			// match the sprite table order.
			UISpriteController.ChangeSprite(_spriteMissionInfo, _smMissionInfo, 
			                                UI_battle_mission_01.info, 
			                                (int)eUIBattleMissionInfo.MinMission + (int)(Document.battleMission.todayList[j]as CBattleMission).eMissionType);
			

			SceneManager.script.textManager.SetTextConfig(new Color(0f, 0f, 0f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
			// Message 10 of the current language labels the mission screen. That mission's
			// ShowComplete is then called.
			SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, _objText, LoadingOtherText.strMsg[(int)Document.currentLanguage, 10]);
		
			(Document.battleMission.todayList[j] as CBattleMission).ShowComplete();
		}
		else
		{
			PopupSceneManager.OffPopupScene();
		}
	}
	
	/// <summary>
	/// Only Receive, SendError and ReceiveError do anything. Room join, leave, ready, regame and
	/// shop messages are passed to CNetwork.roomInfo decoders, and shop in and shop out share one
	/// decoder. CheckAlliance and both error states each push a popup.
	/// </summary>
	public void NetworkEventHandler()
	{
		NetState state = CNetwork.state;
		switch(state)
		{
		case NetState.Connected:
			break;
		case NetState.Receive:
			byte type = CNetwork.recvPacket.msgType;
			switch ((NetResponse)type)
			{
			case NetResponse.RoomAccessInOther:
				CNetwork.roomInfo.DecodeRoomJoinOther(CNetwork.recvPacket.msg);
				break;
			case NetResponse.RoomAccessOutOther:
				CNetwork.roomInfo.DecodeRoomLeaveOther(CNetwork.recvPacket.msg);
				break;
			case NetResponse.RoomAccessReadyOther:
				CNetwork.roomInfo.DecodeRoomReadyOther(CNetwork.recvPacket.msg);
				break;
			case NetResponse.RoomAccessRegameOther:
				CNetwork.roomInfo.DecodeRoomRegameOther(CNetwork.recvPacket.msg);
				break;
			case NetResponse.RoomAccessShopIn:
			case NetResponse.RoomAccessShopOut:
				CNetwork.roomInfo.DecodeRoomInOutShop(CNetwork.recvPacket.msg);
				break;
				
			case NetResponse.CheckAlliance:
				CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);	
				break;
			default:
				break;
			}
			break;
		case NetState.FailConnect:
			break;
		case NetState.Ready:
			break;
		case NetState.SendError:
		case NetState.ReceiveError:
			CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);	
			break;
		}		
	}

	/// <summary>
	/// The Max members mark each enum's count. eUIBoxUIIndex.Max and eUIMissionIndex.Max size their
	/// object arrays.
	/// </summary>
	private enum eUIBoxIndex
	{
		BG = 0,
		Box,

		Max,
	}

	private enum eUIBoxUIIndex
	{
		CongFlag = 0, 
		Button,
		CostumeBG,
		
		Max, 
	}
	
	private enum eUIMissionIndex
	{
		ClearFlag = 0,
		BG,
		Clear,

		Max,
	}
}
