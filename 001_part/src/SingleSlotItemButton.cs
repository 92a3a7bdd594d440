/*
 * Drives a slot-item button in the screen's top-left corner, made of three child sprites: a
 * background that also takes touches, the item icon, and a blinking no-item effect. Awake builds
 * and places them and widens the background's collider, and SetActive shows or hides them and
 * refreshes them from the saved slot item. Update blinks the effect. Then, unless a popup, friend
 * battle or loading animation is active, it routes the first touch's phase to handlers that swap
 * the background image. A release still over the button sends RecvPressedSlotItemButton up the
 * hierarchy.
 */
using UnityEngine;

public class SingleSlotItemButton : MonoBehaviour {

	public	SpriteManager		_smUI;
	public	LayerMask			_layer;

	private	enum	UIIndex {
		BG,
		Item,
		NoItem,
		Max
	}

	public	GameObject[]	_obj;
	public	Sprite[]		_sprite;

	public	Camera			_camera;
	private	bool			_bPress;
	
	public	Loading			_loadingController;

	private	bool			_bAni;
	private	float			_fAniStartTime;
	
	// Use this for initialization
	void Start () {
	}

	void Awake() {
		
		// The camera is looked up by object name, replacing any value set in the inspector.
		_camera = GameObject.Find("SpriteManager").camera;
		_obj = new GameObject[(int)UIIndex.Max];
		_sprite = new Sprite[(int)UIIndex.Max];

		_obj[(int)UIIndex.BG] = new GameObject("Slot item BG");
		_obj[(int)UIIndex.BG].transform.parent = this.gameObject.transform;
		_obj[(int)UIIndex.BG].transform.localPosition = new Vector3(
			-MyUIScreen.halfWidth	+ (UI_menu.info[52, 2] / 2 - 1) * MyUIScreen.scale,
			MyUIScreen.halfHeight	- (UI_menu.info[52, 3] / 2 - 1) * MyUIScreen.scale, 
			0
			);
		_sprite[(int)UIIndex.BG] = UISpriteController.AddSprite(_obj[(int)UIIndex.BG], _smUI, UI_menu.info, 52, true);
		
		// Grows the collider by 210 by 12 scaled units, symmetrically about its center, so touches
		// just around the sprite also count.
		Vector3 v = ((BoxCollider)_obj[(int)UIIndex.BG].GetComponent("BoxCollider")).size;
		v.x += 210 * MyUIScreen.scale;
		v.y += 12 * MyUIScreen.scale;
		((BoxCollider)_obj[(int)UIIndex.BG].GetComponent("BoxCollider")).size = v;
		
		float x = - MyUIScreen.halfWidth 	+ (UI_menu.info[29, 2] / 2 + 10) * MyUIScreen.scale;
		
		_obj[(int)UIIndex.Item] = new GameObject("Slot item");
		_obj[(int)UIIndex.Item].transform.parent = this.gameObject.transform;
		_obj[(int)UIIndex.Item].transform.localPosition = new Vector3(
			x,
			MyUIScreen.halfHeight	- (UI_menu.info[29, 3] / 2 + 7) * MyUIScreen.scale, 
			0
			);
		_sprite[(int)UIIndex.Item] = UISpriteController.AddSprite(_obj[(int)UIIndex.Item], _smUI, UI_menu.info, 29, true);

		_obj[(int)UIIndex.NoItem] = new GameObject("No item effect");
		_obj[(int)UIIndex.NoItem].transform.parent = this.gameObject.transform;
		_obj[(int)UIIndex.NoItem].transform.localPosition = new Vector3(
			-MyUIScreen.halfWidth	+ UI_menu.info[86, 2] / 2 * MyUIScreen.scale,
			MyUIScreen.halfHeight	- (UI_menu.info[86, 3] / 2 - 1) * MyUIScreen.scale, 
			0
			);
		_sprite[(int)UIIndex.NoItem] = UISpriteController.AddSprite(_obj[(int)UIIndex.NoItem], _smUI, UI_menu.info, 86, false);

		// Update reads this Loading's bAni to block input during its animation.
		_loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;
		
		SetActive(false);
	}

	void OnApplicationQuit() {
	}
	
	// Update is called once per frame
	void Update () {
		
		if (_bAni) {
			// Gives the milliseconds into the current second since the blink began: the effect
			// shows for the first 650 and hides for the last 350. For example, 2.7 s elapsed gives
			// 700, so it is hidden.
			float fGapTime = (Time.time - _fAniStartTime) * 1000 % 1000;
			if (fGapTime < 650) {
				UISpriteController.ShowSprite(_sprite[(int)UIIndex.NoItem]);
			}
			else {
				UISpriteController.HideSprite(_sprite[(int)UIIndex.NoItem]);
			}
		}
		
		// Blinking runs before this check, so it continues while input is blocked.
		if (PopupSceneManager.bPopupSceneOn
		|| CPopupController.popupOn
		|| SceneManager.script._friendBattle.bProcessingBattle
		|| _loadingController.bAni)
			return;

		// Touch
		if (Input.touchCount > 0) {
			// Only the first touch is handled.
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				InputPressResult((Vector3)Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				InputMovedResult((Vector3)Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				InputEndedResult((Vector3)Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Canceled) {
				InputCanceledResult();
			}
			
		}
	}

	void InputPressResult(Vector3 input) {
		Ray ray				= _camera.ScreenPointToRay(input);
		RaycastHit hit;
		
		if (_obj[(int)UIIndex.BG].GetComponent<BoxCollider>().Raycast(ray, out hit, 160))
		{
			SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
			
			_bPress = true;
			// Switches the background to row 53's image while held; moving off, release and cancel
			// all put row 52 back.
			_sprite[(int)UIIndex.BG].lowerLeftUV = _smUI.PixelCoordToUVCoord(UI_menu.info[53, 0], UI_menu.info[53, 1]);
		}
	}
	
	void InputMovedResult(Vector3 input) {
		Ray ray				= _camera.ScreenPointToRay(input);
		RaycastHit hit;
		
		// Pressed UI
		if (_obj[(int)UIIndex.BG].GetComponent<BoxCollider>().Raycast(ray, out hit, 160) && _bPress) {
			return;
		}
		// Not pressed UI
		else {
			_bPress = false;
			_sprite[(int)UIIndex.BG].lowerLeftUV = _smUI.PixelCoordToUVCoord(UI_menu.info[52, 0], UI_menu.info[52, 1]);
		}
	}
	
	void InputEndedResult(Vector3 input) {
		Ray ray				= _camera.ScreenPointToRay(input);
		RaycastHit hit;
		
		// release UI
		if (_obj[(int)UIIndex.BG].GetComponent<BoxCollider>().Raycast(ray, out hit, 160)) {
			if (_bPress)	{
				_bPress = true;
			}
			else	{
				_bPress = false;
			}
		}
		else {
			_bPress = false;
		}
		// The normal image is restored whatever the outcome, and the press counts only if it began
		// on the button and ended on it.
		_sprite[(int)UIIndex.BG].lowerLeftUV = _smUI.PixelCoordToUVCoord(UI_menu.info[52, 0], UI_menu.info[52, 1]);

		if (_bPress)	{
			SendMessageUpwards("RecvPressedSlotItemButton");
		}
		_bPress = false;
	}
	void InputCanceledResult() {
		_bPress = false;
		_sprite[(int)UIIndex.BG].lowerLeftUV = _smUI.PixelCoordToUVCoord(UI_menu.info[52, 0], UI_menu.info[52, 1]);
	}
	

	public void SetActive(bool bActive) {
		for (int i = 0; i < (int)UIIndex.Max; ++i) {
			if (_sprite[i] != null) {
				if (bActive)	_sprite[i].hidden = false;
				else			_sprite[i].hidden = true;
			}

			
			if (_obj[i] != null) {
				_obj[i].active = bActive;
			}
		}
		
		// The effect is forced off after the loop; UpdateSlotItem, which runs only when
		// activating, may turn it back on.
		UISpriteController.HideSprite(_sprite[(int)UIIndex.NoItem]);
		_bAni = false;

		if (bActive)
			UpdateSlotItem();

	}
	
	public void Destroy() {
		for (int i = 0; i < (int)UIIndex.Max; ++i) {
			
			// Sprite
			if (_sprite[i] != null) {
				_smUI.RemoveSprite(_sprite[i]);
				_sprite[i] = null;
			}
			
			// GameObject
			if (_obj[i] != null) {
				// The one-argument call resolves to UnityEngine.Object.Destroy, not to this
				// method.
				Destroy(_obj[i]);
			}
		}
	}

	public void UpdateSlotItem()
	{
		// 지금슬롯아이템이 없다면
		if (Document.myGameSlotItem.list[CGameSlotItemList._SingleStartIndex].id == -1) {
			_sprite[(int)UIIndex.Item].hidden = true;
			
			UISpriteController.ShowSprite(_sprite[(int)UIIndex.NoItem]);
			_bAni = true;
			_fAniStartTime = Time.time;
		}
		else {
			UISpriteController.HideSprite(_sprite[(int)UIIndex.NoItem]);
			_bAni = false;
		
			// 사용 가능 갯수가 0이면서, 영구지속아이템이 아니면
			if (Document.myGameSlotItem.list[CGameSlotItemList._SingleStartIndex].remainCount <= 0 && CSlotItemInfo.info[Document.myGameSlotItem.list[CGameSlotItemList._SingleStartIndex].id, 9] == 0) {
				_sprite[(int)UIIndex.Item].hidden = true;
			}
			else {
				_sprite[(int)UIIndex.Item].hidden = false;
				// The icon image is sprite 29 plus imgIndex, so imgIndex 3 shows sprite 32.
				UISpriteController.ChangeSprite(_sprite[(int)UIIndex.Item], _smUI, UI_menu.info, 29+Document.myGameSlotItem.list[CGameSlotItemList._SingleStartIndex].imgIndex);
			}
		}
	}
}
