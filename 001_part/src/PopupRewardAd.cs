/*
 * CRewardAd holds one item reward decoded from a byte buffer, and PopupRewardAd shows the one in
 * Document.myRewardAd as an item icon with a slash and itemDiff's number sprite under it. Awake
 * builds eight child objects with their sprites and widens the button's collider; InitPopupScene
 * must run next to find both cameras, swap the icon and number sprites from itemID and itemDiff,
 * add a localized description and queue the loop animation. A release on the button plays the
 * close animation, and OutPopupScene resets myRewardAd and does the same. Update turns the popup
 * scene off once no animation is playing.
 */
using UnityEngine;

public class CRewardAd {
	public byte result;
	
	public byte itemID;
	public byte itemDiff;
	public byte itemCount;
	public byte itemDailyCount;

	public CRewardAd() {
		// Starts non-zero, the value for which Decode skips the item fields.
		result = 1;
		
		itemID = 0;
		itemDiff = 0;	
		itemCount = 0;
		itemDailyCount = 0;
	}

	public CRewardAd(byte _result, byte _itemID, byte _itemDiff, byte _itemCount) {
		result = _result;
		
		itemID = _itemID;
		itemDiff = _itemDiff;	
		itemCount = _itemCount;
		// itemDailyCount is always 0 from this constructor.
		itemDailyCount = 0;
	}

	/// <summary>
	/// Resets to the same values as the default constructor; OutPopupScene calls it.
	/// </summary>
	public void Init() {
		result = 1;
		
		itemID = 0;
		itemDiff = 0;	
		itemCount = 0;
		itemDailyCount = 0;
	}
	
	/// <summary>
	/// Byte 0 is result; only when it is 0 do bytes 1 to 4 fill itemID, itemDiff, itemCount and
	/// itemDailyCount. {0,3,2,1,5} gives item 3, diff 2, count 1, daily 5; for a non-zero result
	/// the item fields keep their earlier values.
	/// </summary>
	public void Decode(byte[] buff) {
		int idx = 0;

		result = buff[idx];
		++idx;
		if(result == 0) {
			itemID = buff[idx];
			++idx;
			itemDiff = buff[idx];
			++idx;
			itemCount = buff[idx];
			++idx;
			itemDailyCount = buff[idx];
			++idx;
			}
		}
}

public class PopupRewardAd : MonoBehaviour {
	public GameObject _objAniRoot;
	public SpriteManager _smBG;
	public SpriteManager _smBOX;
	public SpriteManager _smUI;
	public SpriteManager _smItem;
	
	public GameObject[] _objSM;
	
	GameObject[] _objUI;
	Sprite[] _spriteUI;
	
	/// <summary>
	/// True only while the first touch began on the button and has not left it.
	/// </summary>
	bool _bPress;
	
	public Camera _camera;
	public Camera _textCamera;
	/// <summary>
	/// A new description object is created on each InitPopupScene call.
	/// </summary>
	GameObject _discription;
	
	string[] _strUIName;
	
	enum UIIndex {
		BG,
		Box,
		Subject,
		Button,
		ItemBox,
		Item,
		ItemCount,
		ItemCount1,
		Max,
	}

	void Start()
	{
	}
	
	void Awake()
	{
		// Names follow UIIndex order; Max sizes this table and both arrays.
		_strUIName = new string[(int)UIIndex.Max]{"BG", "BOX", "Subject", "Button", "ItemBox", "Item", "ItemCount", "ItemCount1"};
		
		_objUI = new GameObject[(int)UIIndex.Max];
		_spriteUI = new Sprite[(int)UIIndex.Max];

		for(int i=0; i<(int)UIIndex.Max; i++) {
			_objUI[i] = new GameObject(_strUIName[i]);
			_objUI[i].layer = gameObject.layer;
			// The backdrop stays on this object while the rest hang under _objAniRoot, so popup
			// animations move them and not the backdrop.
			if(i == (int)UIIndex.BG) {
				_objUI[i].transform.parent = gameObject.transform;
			}
			else {
				_objUI[i].transform.parent = _objAniRoot.transform;
			}
		}
		
		// 밝게.
		_spriteUI[(int)UIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG], _smBG, UI_tutorial_0.info, (int)UI_tutorial_0.name.phase0_UI, false);
		_spriteUI[(int)UIIndex.BG].SetSizeXY(MyUIScreen.width + 10f * MyUIScreen.scale , MyUIScreen.height+ 20f * MyUIScreen.scale);
		
		// 박스.
		_objUI[(int)UIIndex.Box].transform.localPosition = new Vector3(0f, 0f, -1f);
		_spriteUI[(int)UIIndex.Box] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Box], _smBOX, UI_tutorial_1.info, (int)UI_tutorial_1.name.BOX, false);
		
		// 박스 타이틀.
		Vector3 v = _objUI[(int)UIIndex.Box].transform.localPosition;
		v.y = v.y + (UI_tutorial_1.info[(int)UI_tutorial_1.name.BOX, 3] / 2 - 16) * MyUIScreen.scale;
		v.z = -2f;
		_objUI[(int)UIIndex.Subject].transform.localPosition = v;
		_spriteUI[(int)UIIndex.Subject] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Subject], _smUI, UI_tutorial_0.info, (int)UI_tutorial_0.name.boxTitle4WordPopup, false);
		
		// 버튼.
		v = _objUI[(int)UIIndex.Box].transform.localPosition;
		// Column 2 of the info rows is used on x and column 3 on y. A box 300 by 200 and a button
		// 80 by 60 put the button (150 - 80 + 4) = 74 units right and (100 - 60) = 40 units down
		// from the box centre, times scale.
		v.x = v.x + (UI_tutorial_1.info[(int)UI_tutorial_1.name.BOX, 2] / 2 - UI_tutorial_0.info[(int)UI_tutorial_0.name.button4EffectDial, 2] + 4) * MyUIScreen.scale;
		v.y = v.y - (UI_tutorial_1.info[(int)UI_tutorial_1.name.BOX, 3] / 2 - UI_tutorial_0.info[(int)UI_tutorial_0.name.button4EffectDial, 3]) * MyUIScreen.scale;
		v.z = 0f;		
		_objUI[(int)UIIndex.Button].transform.localPosition = v;
		_spriteUI[(int)UIIndex.Button] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Button], _smUI, UI_tutorial_0.info, (int)UI_tutorial_0.name.button4EffectDial, true);
		
		// 버튼 터치 영역.
		v = ((_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).size);
		// The collider grows 20 scaled units on each axis past its sprite, so touches just outside
		// the button still count.
		v.x = v.x + 20f * MyUIScreen.scale;
		v.y = v.y + 20f * MyUIScreen.scale;
		(_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).size = v;
				
		// 아이템
		v = _objUI[(int)UIIndex.Box].transform.localPosition;
		// The item slot sits 60 scaled units above the box centre, and the item icon is placed at
		// the same spot on top of it.
		v.y= v.y + 60f * MyUIScreen.scale;
		v.z = 0f;
		_objUI[(int)UIIndex.ItemBox].transform.localPosition = v;
		_spriteUI[(int)UIIndex.ItemBox] = UISpriteController.AddSprite(_objUI[(int)UIIndex.ItemBox], _smItem, UI_itemslot2.info, (int)UI_itemslot2.name.itemBlank, false);

		_objUI[(int)UIIndex.Item].transform.localPosition = _objUI[(int)UIIndex.ItemBox].transform.localPosition;
		_spriteUI[(int)UIIndex.Item] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Item], _smItem, UI_itemslot2.info, (int)UI_itemslot2.name.swordItem1, false);

		_spriteUI[(int)UIIndex.ItemCount] = UISpriteController.AddSprite(_objUI[(int)UIIndex.ItemCount], _smItem, UI_itemslot2.info, (int)UI_itemslot2.name.slashNumber, false);
		_spriteUI[(int)UIIndex.ItemCount1] = UISpriteController.AddSprite(_objUI[(int)UIIndex.ItemCount1], _smItem, UI_itemslot2.info, (int)UI_itemslot2.name.number0, false);
		// Hidden until InitPopupScene sets their sprite and position.
		UISpriteController.HideSprite(_spriteUI[(int)UIIndex.ItemCount]);
		UISpriteController.HideSprite(_spriteUI[(int)UIIndex.ItemCount1]);
	}
	
	public void InitPopupScene()
	{
		_camera = GameObject.Find("PopupScene").camera;
		_textCamera = GameObject.Find("PopupScene/TextCamera").camera;
		
		SceneManager.script.audio.PlayUI(SoundUIIndex.Popup01);
		
		_objSM[(int)BGManager.Type.WhiteBright].transform.localPosition = new Vector3(0f, 0f, 1f);
		_objSM[(int)BGManager.Type.Black80].transform.localPosition = new Vector3(0f, 0f, 0f);
		_objSM[(int)BGManager.Type.White80].transform.localPosition = new Vector3(0f, 0f, -1f);
		_objSM[(int)BGManager.Type.TransPos0].transform.localPosition = new Vector3(0f, 0f, -1f);
		
		
		// The icon index is swordItem1 plus the SPRITE column of the item table row for itemID.
		UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Item], _smItem, UI_itemslot2.info, (int)UI_itemslot2.name.swordItem1 + CSlotItemInfo.info[Document.myRewardAd.itemID,(int)CSlotItemInfo.Name.SPRITE]);
		
		// 난이도 설정.
		float totalWidth = UISpriteController.GetNumberWidth(Document.myRewardAd.itemDiff, UI_itemslot2.info, (int)UI_itemslot2.name.number0);
		totalWidth += UI_itemslot2.info[(int)UI_itemslot2.name.slashNumber, 2] * MyUIScreen.scale;
		
		Vector3 v = _objUI[(int)UIIndex.ItemBox].transform.localPosition;
		// The slash and number sit 104 scaled units below the item slot.
		v.y = v.y - 104f * MyUIScreen.scale;

		UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.ItemCount]);
		UISpriteController.Transform(_spriteUI[(int)UIIndex.ItemCount], new Vector3(v.x - totalWidth / 2f + UI_itemslot2.info[(int)UI_itemslot2.name.slashNumber, 2] / 2 * MyUIScreen.scale, v.y, v.z));
		
		UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.ItemCount1]);
		// The number sprite is number0 offset by itemDiff.
		UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.ItemCount1], _smItem, UI_itemslot2.info, (int)UI_itemslot2.name.number0 + Document.myRewardAd.itemDiff);
		UISpriteController.Transform(_spriteUI[(int)UIIndex.ItemCount1], new Vector3(v.x + totalWidth / 2f - UISpriteController.GetNumberWidth(Document.myRewardAd.itemDiff, UI_itemslot2.info, (int)UI_itemslot2.name.number0) / 2f, v.y, v.z));

		// 추가 메시지 셋팅.
		_discription = new GameObject("Discription");
		SceneManager.script.textManager.SetTextConfig(new Color(0f, 0f, 0f), TextAlignment.Center, TextAnchor.UpperCenter,  TextManager.FontSizeNum.Size10);
		// Screens 1024 pixels wide or more place the text at -70, narrower ones at -86.
		if(Screen.width >= 1024) {
			SceneManager.script.textManager.AddTextMesh(_discription, Document.currentLanguage, LoadingOtherText.strMsg[(int)Document.currentLanguage, (int)LoadingOtherText.MsgIndex.PopupRewardAd1], 0f, -70f);
		}
		else {
			SceneManager.script.textManager.AddTextMesh(_discription, Document.currentLanguage, LoadingOtherText.strMsg[(int)Document.currentLanguage, (int)LoadingOtherText.MsgIndex.PopupRewardAd1], 0f, -86f);
		}
		_discription.transform.parent = _objAniRoot.transform;
		// Put on the text camera's layer so that camera draws it.
		_discription.layer = _textCamera.gameObject.layer;
		
		_objAniRoot.animation.PlayQueued(Document.strPopupLoopAni, QueueMode.CompleteOthers);
	}
	
	public void OutPopupScene()
	{
		// Clears the reward before the close animation starts.
		Document.myRewardAd.Init();
		_objAniRoot.animation.Play(Document.strPopupCloseAni);
	}

	void Update()
	{
		if(_objAniRoot.animation.IsPlaying(Document.strPopupCloseAni)) {
			return;
		}
		
		// No close flag is used here; the scene turns off whenever no animation is playing and the
		// close animation is not running.
		if(_objAniRoot.animation.isPlaying == false) {
			PopupSceneManager.OffPopupScene();
			return;
		}
		
		// 모바일버전.
		if(Input.touchCount > 0) {
			// Only the first touch is read.
			if(Input.GetTouch(0).phase == TouchPhase.Began) {
				InputPressResult(Input.GetTouch(0).position);
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Moved) {
				InputMovedResult(Input.GetTouch(0).position);
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Ended) {
				InputEndedResult(Input.GetTouch(0).position);
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Canceled) {
				InputCanceledResult();
			}
		}
	}
	
	void InputPressResult(Vector3 input)
	{
		Ray r = _camera.ScreenPointToRay(input);
		RaycastHit hitInfo;
		if((_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).Raycast(r, out hitInfo, 100f)) {
			_bPress = true;
			UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button], _smUI, UI_tutorial_0.info, (int)UI_tutorial_0.name.button4EffectDialAfter);
		}
		else {
			_bPress = false;
		}
	}
	void InputMovedResult(Vector3 input)
	{
		if(_bPress){
			Ray r = _camera.ScreenPointToRay(input);
			RaycastHit hitInfo;
			if((_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).Raycast(r, out hitInfo, 100f)) {
				_bPress = true;
			}
			else {
				_bPress = false;
				UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button], _smUI, UI_tutorial_0.info, (int)UI_tutorial_0.name.button4EffectDial);
			}
		}
	}
	void InputEndedResult(Vector3 input)
	{
		if(_bPress){
			Ray r = _camera.ScreenPointToRay(input);
			RaycastHit hitInfo;
			if((_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).Raycast(r, out hitInfo, 100f)) {
				_bPress = true;
			}
			else {
				_bPress = false;
			}
			
			// Every release that began on the button restores the sprite and plays the select
			// sound; only a release still over it closes the popup.
			UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button], _smUI, UI_tutorial_0.info, (int)UI_tutorial_0.name.button4EffectDial);
			SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
			if(_bPress) {
				// 터치하기. 이펙트 나타나도록.
				_objAniRoot.animation.Play(Document.strPopupCloseAni);
			}
		}
	}
	
	void InputCanceledResult()
	{
		// Restores the normal sprite only if the touch was still pressing the button.
		if(_bPress) {
			UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button], _smUI, UI_tutorial_0.info, (int)UI_tutorial_0.name.button4EffectDial);
		}
	}
}
