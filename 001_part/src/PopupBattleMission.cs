/*
 * Builds and runs the battle mission popup. Awake creates one child GameObject per eUIIndex slot
 * and places the fixed sprites relative to the background. InitPopupScene fills those slots from
 * Document.battleMission: the coin or costume reward, the mission status, three mission rows,
 * completion marks, and description and progress text. Update routes touch and Escape input, and
 * the touch handlers share a press flag for the Back button. InitPopupScene reads the slots and
 * sprites that Awake stores, so Awake must run first.
 */
using UnityEngine;

public class PopupBattleMission : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}

    // UI
    public SpriteManager    _smUI;
    /// <summary>
    /// One child object and one sprite per eUIIndex value, indexed by (int)eUIIndex; each array has
    /// eUIIndex.Max entries.
    /// </summary>
    GameObject[]            _objUI;
    Sprite[]                _spriteUI;	
    /// <summary>
    /// Text objects created in InitPopupScene, one per todayList entry; index i belongs to
    /// todayList[i] and is placed against slot Mission0 + i or MissionComplete0 + i.
    /// </summary>
    GameObject[]			_textDesc;
    GameObject[]			_textDescProgress;
    GameObject              _textCoin;
    /// <summary>
    /// The order must match _strUIName, because Awake names slot i with _strUIName[i], and Max is
    /// the slot count rather than a slot. The Mission0..Mission2 and
    /// MissionComplete0..MissionComplete2 runs must stay contiguous, because loops walk them by
    /// integer range.
    /// </summary>
    enum eUIIndex
    {
        BG,
        Back,
        MissionStatus,
        Mission0,
        Mission1,
        Mission2,
        MissionComplete0,
        MissionComplete1,
        MissionComplete2,
        RewardItem,
        RewardCoin,
        Max,
    };
    string[] _strUIName =
    {
        "BG",
        "Back",
        "MissionStatus",
        "Mission0",
        "Mission1",
        "Mission2",
        "MissionComplete0",
        "MissionComplete1",
        "MissionComplete2",
        "RewardItem",
		"RewardCoin",
    };

	//추가
	Camera                  _camera;
	/// <summary>
	/// Text objects take this camera's layer so that they render through it and not through the UI
	/// camera.
	/// </summary>
	Camera					_textCamera;
	/// <summary>
	/// True while a touch that began on the Back button is still held over it; InputPressResult
	/// sets it, and moving off, ending or cancelling clears it.
	/// </summary>
	bool					_bPress;

	// 추가 - 배경화면
	public SpriteManager	_smBG1024;
	GameObject              _objBG1024;
	Sprite					_sBG1024;

	
    /// <summary>
    /// Creates every slot as a child on this object's layer and places the sprites that do not
    /// depend on data; the reward sprites wait for InitPopupScene, because their kind depends on
    /// the reward type.
    /// </summary>
    void Awake()
    {
       //UI
        _objUI = new GameObject[(int)eUIIndex.Max];
        _spriteUI = new Sprite[(int)eUIIndex.Max];
        for (int i = 0; i < (int)eUIIndex.Max; ++i)
        {
            _objUI[i] = new GameObject(_strUIName[i]);
			_objUI[i].layer = gameObject.layer;
			_objUI[i].transform.parent = gameObject.transform;
        }

        _objUI[(int)eUIIndex.BG].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);   // 배경
        _spriteUI[(int)eUIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.BG], _smUI, UI_battle_mission_00.info, UI_battle_mission_00.BG, false);
        Vector3 v = _objUI[(int)eUIIndex.BG].transform.localPosition;
        // Back sits at the background centre plus half the background width and height, less a
        // 40-unit margin, all scaled. With a background 600 wide at scale 1, v.x = 0 + (300 - 40)
        // = 260, which puts Back 40 units inside the right edge.
        v.x += (UI_battle_mission_00.info[(int)UI_battle_mission_00.BG, UI_battle_mission_00.W] / 2 * MyUIScreen.scale - 40.0f * MyUIScreen.scale);
        v.y += (UI_battle_mission_00.info[(int)UI_battle_mission_00.BG, UI_battle_mission_00.H] / 2 * MyUIScreen.scale - 40.0f * MyUIScreen.scale);
        _objUI[(int)eUIIndex.Back].transform.localPosition = v;                             // 뒤로
        _spriteUI[(int)eUIIndex.Back] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.Back], _smUI, UI_battle_mission_00.info, UI_battle_mission_00.Back, true);
		
		v = _objUI[(int)eUIIndex.BG].transform.localPosition;
		// The first mission row starts 94 units in from the left edge and 310 units down from the
		// top, and the loop then steps each later row 122 scaled units down.
		v.x -= (UI_battle_mission_00.info[(int)UI_battle_mission_00.BG, UI_battle_mission_00.W] / 2 * MyUIScreen.scale - 94.0f * MyUIScreen.scale);
		v.y += (UI_battle_mission_00.info[(int)UI_battle_mission_00.BG, UI_battle_mission_00.H] / 2 * MyUIScreen.scale - 310.0f * MyUIScreen.scale);
		for (int i = (int)eUIIndex.Mission0; i <= (int)eUIIndex.Mission2; ++i)
		{
			_objUI[i].transform.localPosition = v;																						// 미션 배경
			// The starting sprite is MissionList + i; InitPopupScene later changes it to
			// MissionList plus that mission's type.
			_spriteUI[i] = UISpriteController.AddSprite(_objUI[i], _smUI, UI_battle_mission_00.info, UI_battle_mission_00.MissionList + i, false);
			v.y -= 122.0f * MyUIScreen.scale;
		}

		v = _objUI[(int)eUIIndex.BG].transform.localPosition;
		v.x += (UI_battle_mission_00.info[(int)UI_battle_mission_00.BG, UI_battle_mission_00.W] / 2 * MyUIScreen.scale - 40.0f * MyUIScreen.scale);
		v.y += (UI_battle_mission_00.info[(int)UI_battle_mission_00.BG, UI_battle_mission_00.H] / 2 * MyUIScreen.scale - 310.0f * MyUIScreen.scale);
		// The completion marks use the same 310 start and 122 step as the mission rows but sit at
		// the right margin, so mark k lines up with row k.
		for (int i = (int)eUIIndex.MissionComplete0; i <= (int)eUIIndex.MissionComplete2; ++i)
		{
			_objUI[i].transform.localPosition = v;																						// 미션 완료 배경
			_spriteUI[i] = UISpriteController.AddSprite(_objUI[i], _smUI, UI_battle_mission_00.info, UI_battle_mission_00.MissionComplete, false);
			v.y -= 122.0f * MyUIScreen.scale;
		}

		v = _objUI[(int)eUIIndex.BG].transform.localPosition;
		v.x -= (UI_battle_mission_00.info[(int)UI_battle_mission_00.BG, UI_battle_mission_00.W] / 2 * MyUIScreen.scale - 330.0f * MyUIScreen.scale);
		v.y += (UI_battle_mission_00.info[(int)UI_battle_mission_00.BG, UI_battle_mission_00.H] / 2 * MyUIScreen.scale - 70.0f * MyUIScreen.scale);
		_objUI[(int)eUIIndex.MissionStatus].transform.localPosition = v;																// 미션 현황
		_spriteUI[(int)eUIIndex.MissionStatus] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.MissionStatus], _smUI, UI_battle_mission_00.info, UI_battle_mission_00.MissionStatus, false);
    }


	/// <summary>
	/// Rebuilds the data-driven content each time the popup opens. The objects PopupScene and
	/// PopupScene/TextCamera must exist, because both cameras are looked up by name here.
	/// </summary>
	public void InitPopupScene()
	{
		_camera = GameObject.Find("PopupScene").camera;
		_textCamera = GameObject.Find("PopupScene/TextCamera").camera;
		
		// A coin reward shows a fixed coin sprite with the amount as text; any other reward type
		// is read as a row index into costumeData.
		if(Document.battleMission.reward.type == CostumeItemData.eType.coin)
		{
			Vector3 v = _objUI[(int)eUIIndex.BG].transform.localPosition;
			v.x -= (UI_battle_mission_00.info[(int)UI_battle_mission_00.BG, UI_battle_mission_00.W] / 2 * MyUIScreen.scale - (120.0f + 20.0f + 6.0f) * MyUIScreen.scale);
			v.y += (UI_battle_mission_00.info[(int)UI_battle_mission_00.BG, UI_battle_mission_00.H] / 2 * MyUIScreen.scale - 130.0f * MyUIScreen.scale);
			_objUI[(int)eUIIndex.RewardCoin].transform.localPosition = v;																	// 보상(코인)
			_spriteUI[(int)eUIIndex.RewardCoin] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardCoin], _smUI, UI_battle_mission_00.info, UI_battle_mission_00.RewardCoin, false);

			_textCoin = new GameObject("coin");
			// The text style is set before each group of AddTextMesh calls, and the later groups
			// set left and right alignment the same way.
			SceneManager.script.textManager.SetTextConfig(new Color(0.0f, 0.0f, 0.0f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
			SceneManager.script.textManager.AddTextMesh(_textCoin, Document.currentLanguage, Document.battleMission.reward.missionReward.ToString(), 0.0f, 0.0f);
			_textCoin.transform.parent = gameObject.transform;
			_textCoin.layer = _textCamera.gameObject.layer;
			
			v =  _objUI[(int)eUIIndex.RewardCoin].transform.localPosition;
			// The text position is divided back by MyUIScreen.scale into unscaled units, unlike
			// the sprite positions. It is then moved right by hHalfGap and down by 76 plus half of
			// hHalfGap, so it sits below the coin sprite.
			v.x = v.x / MyUIScreen.scale;
			v.y = v.y / MyUIScreen.scale;
			v.x -= (0.0f - MyUIScreen.hHalfGap);
			v.y -= (76.0f + MyUIScreen.hHalfGap / 2.0f);
			_textCoin.transform.localPosition = v;
		}
		else
		{
			// missionReward is the item's row in costumeData. The two passes below first count,
			// then collect, every row from 1 upward whose kind equals this item's kind.
			int itemIndex = Document.battleMission.reward.missionReward;
			int itemThemaIndex = CostumeItemData.costumeData[itemIndex, CostumeItemData.kind];
			int count = 0;
			for(int i = 1; i < CostumeItemData.costumeData.GetLength(0); ++i)
			{
				if(CostumeItemData.costumeData[i, CostumeItemData.kind] == itemThemaIndex)
				{
					++count;
				}
			}
			// Only this array's length is used below, as an offset added to the item's
			// spriteIndex. If three rows share the kind and spriteIndex is 2, the sprite drawn is
			// 5.
			int[] itemWithSameThema = new int[count];
			count = 0;
			for(int i = 1; i < CostumeItemData.costumeData.GetLength(0); ++i)
			{
				if(CostumeItemData.costumeData[i, CostumeItemData.kind] == itemThemaIndex)
				{
					itemWithSameThema[count] = i;
					++count;
				}
			}
			
			
			// Loads the prefab for this kind by adding the kind number to the path; its
			// SpriteManager supplies the atlas for the reward sprite, and it is parented here at z
			// = -1.
			GameObject goThema = GameObject.Instantiate(Resources.Load("CostumeThemaPrefab/ThemaBattleMission" + itemThemaIndex)) as GameObject;
			SpriteManager smThema = goThema.GetComponent("SpriteManager") as SpriteManager;
			goThema.transform.parent = gameObject.transform;
			goThema.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
			
			Vector3 v = _objUI[(int)eUIIndex.BG].transform.localPosition;
			v.x -= (UI_battle_mission_00.info[(int)UI_battle_mission_00.BG, UI_battle_mission_00.W] / 2 * MyUIScreen.scale - 142.0f * MyUIScreen.scale);
			v.y += (UI_battle_mission_00.info[(int)UI_battle_mission_00.BG, UI_battle_mission_00.H] / 2 * MyUIScreen.scale - 128.0f * MyUIScreen.scale);
			_objUI[(int)eUIIndex.RewardItem].transform.localPosition = v;																	// 보상(아이템)
			
			// Each kind picks the info table, UI_item_00 to UI_item_04, used with the prefab's
			// atlas; a kind that is not listed leaves the RewardItem sprite unset.
			switch(itemThemaIndex)
			{
			case (int)CostumeItemData.eKind.LabHat:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_00.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            case (int)CostumeItemData.eKind.BattleHat:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_00.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            case (int)CostumeItemData.eKind.Afro:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_00.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            case (int)CostumeItemData.eKind.Glasses:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_01.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            case (int)CostumeItemData.eKind.Mask:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_01.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            case (int)CostumeItemData.eKind.Tie:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_03.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            case (int)CostumeItemData.eKind.Shoes:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_01.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            case (int)CostumeItemData.eKind.Watch:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_03.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            case (int)CostumeItemData.eKind.Cap:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_03.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            case (int)CostumeItemData.eKind.Clip:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_00.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            case (int)CostumeItemData.eKind.Haircolor:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_02.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            case (int)CostumeItemData.eKind.HaircolorTip:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_02.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            case (int)CostumeItemData.eKind.Bracelet:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_04.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            case (int)CostumeItemData.eKind.Badge:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_02.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            case (int)CostumeItemData.eKind.Wing:
				_spriteUI[(int)eUIIndex.RewardItem] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RewardItem], smThema, UI_item_04.info, CostumeItemData.costumeData[itemIndex, CostumeItemData.spriteIndex] + itemWithSameThema.Length, false);
                break;
            default:
                break;
            }
		}
		
		// 미션 현황 체크
		if(Document.battleMission.isComplete == true)
		{
			// Only switches to the complete sprite; nothing here switches back, so an incomplete
			// mission keeps whatever sprite the slot already holds.
			UISpriteController.ChangeSprite(_spriteUI[(int)eUIIndex.MissionStatus], _smUI, UI_battle_mission_00.info, UI_battle_mission_00.MissionStatusComplete);
		}
		
		// 미션 내용 변경
		for(int i = (int)eUIIndex.Mission0; i <= (int)eUIIndex.Mission2; ++i)
		{
			// The sprite index is MissionList plus the mission type's integer value, so the
			// MissionList block in UI_battle_mission_00 must follow eBattleMissionType order.
			// Entries 0 to 2 of todayList are read as CBattleMission.
			UISpriteController.ChangeSprite(_spriteUI[i], _smUI, UI_battle_mission_00.info, (int)(Document.battleMission.todayList[i - (int)eUIIndex.Mission0] as CBattleMission).eMissionType + UI_battle_mission_00.MissionList);
		}
		
		// 미션 완료 체크
		for(int i = (int)eUIIndex.MissionComplete0; i <= (int)eUIIndex.MissionComplete2; ++i)
		{
			// A byComplete value of 0 hides the mark; any other value shows it.
			if((Document.battleMission.todayList[i - (int)eUIIndex.MissionComplete0] as CBattleMission).byComplete == 0)
			{
				UISpriteController.HideSprite(_spriteUI[i]);
			}
			else
			{
				UISpriteController.ShowSprite(_spriteUI[i]);
			}
		}
		
		// Both arrays are sized by todayList.Count, and entry i is positioned from slot Mission0 +
		// i or MissionComplete0 + i.
		_textDesc = new GameObject[Document.battleMission.todayList.Count];
		_textDescProgress = new GameObject[Document.battleMission.todayList.Count];
		SceneManager.script.textManager.SetTextConfig(new Color(0.0f, 0.0f, 0.0f), TextAlignment.Left, TextAnchor.MiddleLeft, TextManager.FontSize.Small);
		for(int i = 0; i < _textDesc.Length; ++i)
		{
			_textDesc[i] = new GameObject("Description" + i);																														
			string strDesc = string.Empty;
			// For the costume-set mission, nParam1 indexes costumeThemaSubject, and that subject
			// text fills the format. For every other type, nParam1 itself is formatted in. The
			// format string is column 0 of strDescription for the current language.
			if((Document.battleMission.todayList[i] as CBattleMission).eMissionType == eBattleMissionType.EquipCostumeItemSet)
			{
				strDesc = string.Format((Document.battleMission.todayList[i] as CBattleMission).strDescription[(int)Document.currentLanguage, 0], CostumeItemData.costumeThemaSubject[(Document.battleMission.todayList[i] as CBattleMission).nParam1]);
			}
			else
			{
				strDesc = string.Format((Document.battleMission.todayList[i] as CBattleMission).strDescription[(int)Document.currentLanguage, 0], (Document.battleMission.todayList[i] as CBattleMission).nParam1);
			}
			SceneManager.script.textManager.AddTextMesh(_textDesc[i], Document.currentLanguage, strDesc, 0.0f, 0.0f);
			_textDesc[i].transform.parent = gameObject.transform;
			_textDesc[i].layer = _textCamera.gameObject.layer;
			
			Vector3 t = _objUI[(int)eUIIndex.Mission0 + i].transform.localPosition;
			// Unlike the coin text, description text divides x and y by wScale and hScale
			// separately. It then shifts 80 units right, less halfGap in unscaled units, to start
			// inside the row.
			t.x = t.x / MyUIScreen.wScale;
			t.y = t.y / MyUIScreen.hScale;
			t.x += (80.0f - MyUIScreen.halfGap / MyUIScreen.scale);
			_textDesc[i].transform.localPosition = t;		
		}
		
		SceneManager.script.textManager.SetTextConfig(new Color(0.0f, 0.0f, 0.0f), TextAlignment.Right, TextAnchor.MiddleRight, TextManager.FontSize.Small);
		for(int i = 0; i < _textDescProgress.Length; ++i)
		{
			_textDescProgress[i] = new GameObject("Description Progress" + i);
			// Progress text "(progress/nParam1)" appears only for missions that check progress and
			// are not yet complete; other missions get an empty text mesh, so every index still
			// has an object. GetProgress 2 with nParam1 5 gives "(2/5)".
			if((Document.battleMission.todayList[i] as CBattleMission).byCheckProgress == 1 && (Document.battleMission.todayList[i] as CBattleMission).byComplete == 0)
			{
				SceneManager.script.textManager.AddTextMesh(_textDescProgress[i], Document.currentLanguage, "(" + (Document.battleMission.todayList[i] as CBattleMission).GetProgress() + "/" + (Document.battleMission.todayList[i] as CBattleMission).nParam1 + ")", 0.0f, 0.0f);
			}
			else
			{
				SceneManager.script.textManager.AddTextMesh(_textDescProgress[i], Document.currentLanguage, string.Empty, 0.0f, 0.0f);
			}
			_textDescProgress[i].transform.parent = gameObject.transform;
			_textDescProgress[i].layer = _textCamera.gameObject.layer;

			// Placed at the completion mark's position, which is free because progress shows only
			// while that mark is hidden; z is -1.
			_textDescProgress[i].transform.localPosition = new Vector3(_objUI[(int)eUIIndex.MissionComplete0 + i].transform.localPosition.x / MyUIScreen.scale - MyUIScreen.hHalfGap,
			                                                           _objUI[(int)eUIIndex.MissionComplete0 + i].transform.localPosition.y / MyUIScreen.hScale,
			                                                           -1.0f);
		}
		
		// Clearing the press flag here stops a press left over from an earlier opening from
		// triggering Back.
		_bPress = false;   
		UISpriteController.HideSprite(_spriteUI[(int)eUIIndex.Back]);
	}
	
	public void OutPopupScene()
	{
		_textCamera.orthographicSize = 320.0f;
	}

	// Update is called once per frame
    void Update()
    {
	   // While another CPopupController popup is open, all input is ignored, Escape included.
	   if(CPopupController.popupOn == true)
			return;

        // Only the first touch is read, and its phase picks the handler; a Stationary touch does
        // nothing.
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

		// 예외처리
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// Escape closes the popup with the same sound as the Back button, without any press
			// check.
			SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
			PopupSceneManager.OffPopupScene();
		}
    }
	
	/// <summary>
	/// Starts a press only if the touch ray hits the Back button's BoxCollider within 100 units.
	/// The pressed look is the sprite one index after the current one, so the atlas must hold the
	/// pressed frame right after the normal one.
	/// </summary>
	private void InputPressResult(Vector3 input)
	{
		_bPress = false;
		
		Ray ray = _camera.ScreenPointToRay(input);
		RaycastHit hit;
		
		if(((BoxCollider)_objUI[(int)eUIIndex.Back].GetComponent("BoxCollider")).Raycast(ray, out hit, 100.0f))
		{
			_bPress = true;
			UISpriteController.ChangeSprite(_spriteUI[(int)eUIIndex.Back], _smUI, UI_battle_mission_00.info, _spriteUI[(int)eUIIndex.Back].uiIndex + 1);
		}
	}
	
	/// <summary>
	/// Dragging off the button ends the press and restores the normal sprite at uiIndex - 1;
	/// dragging back onto it does not press it again.
	/// </summary>
	private void InputMovedResult(Vector3 input)
	{
		if(_bPress == true)
		{		
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hit;
	
			if(((BoxCollider)_objUI[(int)eUIIndex.Back].GetComponent("BoxCollider")).Raycast(ray, out hit, 100.0f) == false)
			{
				_bPress = false;
				UISpriteController.ChangeSprite(_spriteUI[(int)eUIIndex.Back], _smUI, UI_battle_mission_00.info, _spriteUI[(int)eUIIndex.Back].uiIndex - 1);
			}
		}
	}
	
	/// <summary>
	/// Restores the normal sprite first, then closes the popup only if the release point is still
	/// over the button, so both press and release must land on it.
	/// </summary>
	private void InputEndedResult(Vector3 input)
	{
		if(_bPress == true)
		{
			Ray ray = _camera.ScreenPointToRay(input);
			UISpriteController.ChangeSprite(_spriteUI[(int)eUIIndex.Back], _smUI, UI_battle_mission_00.info, _spriteUI[(int)eUIIndex.Back].uiIndex - 1);
			
			RaycastHit hit;
			if(((BoxCollider)_objUI[(int)eUIIndex.Back].GetComponent("BoxCollider")).Raycast(ray, out hit, 100.0f))
			{
				SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
				PopupSceneManager.OffPopupScene();
			}
			_bPress = false;
		}
	}

	/// <summary>
	/// A cancelled touch only undoes the pressed look and never closes the popup.
	/// </summary>
	private void InputCanceledResult()
	{
		if(_bPress == true)
		{
			_bPress = false;
			UISpriteController.ChangeSprite(_spriteUI[(int)eUIIndex.Back], _smUI, UI_battle_mission_00.info, _spriteUI[(int)eUIIndex.Back].uiIndex - 1);
		}
	}

	/// <summary>
	/// Handles network state while this popup is shown. Received room messages are decoded into
	/// CNetwork.roomInfo, message 2 pushes the SameHubIdLogIn popup, and send or receive errors
	/// push NetworkTimeout. Ready, Connected and FailConnect do nothing.
	/// </summary>
	public void NetworkEventHandler()
	{
		switch(CNetwork.state)
		{
		case NetState.Ready:
			break;
		case NetState.Connected:
			break;
		case NetState.FailConnect:
			break;
			
		case NetState.Receive:
			switch(CNetwork.recvPacket.msgType)
			{
				// 방
			case 67:
				CNetwork.roomInfo.DecodeRoomJoinOther(CNetwork.recvPacket.msg);
				break;
			case 69:
				CNetwork.roomInfo.DecodeRoomLeaveOther(CNetwork.recvPacket.msg);
				break;
			case 72:
				CNetwork.roomInfo.DecodeRoomReadyOther(CNetwork.recvPacket.msg);
				break;
			case 80:
				CNetwork.roomInfo.DecodeRoomRegameOther(CNetwork.recvPacket.msg);
				break;
			case 82:
			// Both of these message types go to the same decoder.
			case 84:
				CNetwork.roomInfo.DecodeRoomInOutShop(CNetwork.recvPacket.msg);
				break;
				
			case 2:
				CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
				break;
			}
			break;
			
			// 네트워크 에러
		case NetState.SendError:
		case NetState.ReceiveError:
			CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
			break;
		}
	}

	/// <summary>
	/// Acts only when the current scene is GameNetReadyRoom, where it closes this popup and
	/// switches to GameNetWaitRoom; in any other scene the call does nothing.
	/// </summary>
	public void RecvRetryConnection()
	{
		if(SceneManager.currentSC == SceneType.GameNetReadyRoom)
		{
			PopupSceneManager.OffPopupScene();
			SceneManager.SetScene(SceneType.GameNetWaitRoom);
		}
	}
}
