/*
 * Shows a top-left button with three slot-item icons and a blinking "no item" effect, and sends
 * "RecvPressedSlotItemButton" up the hierarchy when the button is tapped. Awake builds the
 * background with an enlarged collider, the icons and the effect, looks up the Loading component,
 * and hides all of them. UpdateSlotItem reads the three network entries of Document.myGameSlotItem
 * to show each icon. When all three are empty, it starts the blink that Update drives. A press
 * counts only while SaveData.myInfo.netGame.byState is 1. Input is ignored during popups, friend
 * battles or while Loading is animating.
 */
using UnityEngine;

public class NetworkSlotItemButton : MonoBehaviour
{
	public SpriteManager _smUI;
	public LayerMask _layer;
	
	enum UIIndex
	{
		BG,
		Item1,
		Item2,
		Item3,
		NoItem,
		
		Max
	}
	public GameObject _objRoot;
	public GameObject[] _obj;
	public Sprite[] _sprite;
	
	public Camera _camera;
	
	bool _bPress;
	
	bool _bAni;
	float _fAniStartTime;
	
	public Loading _loadingController;
	
	void Start()
	{
	}
	
	void Awake()
	{
		_camera = GameObject.Find("SpriteManager").camera;
		
		// Top left button
		_obj = new GameObject[(int)UIIndex.Max];
		_sprite = new Sprite[(int)UIIndex.Max];
		
		_obj[(int)UIIndex.BG]		= new GameObject("Slot item BG");
		_obj[(int)UIIndex.BG].transform.parent = _objRoot.transform;
		_obj[(int)UIIndex.BG].transform.localPosition = new Vector3(-MyUIScreen.halfWidth + UI_menu.info[27, 2]/2 * MyUIScreen.scale, MyUIScreen.halfHeight - (UI_menu.info[27, 3]/2-1) * MyUIScreen.scale, 0);
		_sprite[(int)UIIndex.BG] = UISpriteController.AddSprite(_obj[(int)UIIndex.BG], _smUI, UI_menu.info, 27, true);
		
		// Collider size expand
		Vector3 size = (_obj[(int)UIIndex.BG].GetComponent("BoxCollider") as BoxCollider).size;
		// Widens the hit area by 40 and heightens it by 12 scaled units.
		size.x += 40 * MyUIScreen.scale;
		size.y += 12 * MyUIScreen.scale;
		(_obj[(int)UIIndex.BG].GetComponent("BoxCollider") as BoxCollider).size = size;
		
		int i;
		float posX = -MyUIScreen.halfWidth + (UI_menu.info[29, 2]/2 + 5) * MyUIScreen.scale;
		// The first icon is inset half an icon width plus 5 from the left edge, and the next ones
		// follow at icon width plus 3: with width 30 at scale 1, x = -halfWidth+20, +53, +86.
		for (i = (int)UIIndex.Item1; i <= (int)UIIndex.Item3; ++i, posX += (UI_menu.info[29, 2]+3) * MyUIScreen.scale)
		{
			_obj[i] = new GameObject("Slot item");
			_obj[i].transform.parent = _objRoot.transform;
			_obj[i].transform.localPosition = new Vector3(posX, MyUIScreen.halfHeight - (UI_menu.info[29, 3]/2 + 7) * MyUIScreen.scale, 0);
			_sprite[i] = UISpriteController.AddSprite(_obj[i], _smUI, UI_menu.info, 29, false);
		}
		
		_obj[(int)UIIndex.NoItem]		= new GameObject("No item effect");
		// Parented to this object rather than _objRoot, unlike the other parts.
		_obj[(int)UIIndex.NoItem].transform.parent = gameObject.transform;
		_obj[(int)UIIndex.NoItem].transform.localPosition = new Vector3(-MyUIScreen.halfWidth + UI_menu.info[86, 2]/2 * MyUIScreen.scale, MyUIScreen.halfHeight - (UI_menu.info[86, 3]/2-1) * MyUIScreen.scale, 0);
		_sprite[(int)UIIndex.NoItem] = UISpriteController.AddSprite(_obj[(int)UIIndex.NoItem], _smUI, UI_menu.info, 86, false);
		
		// Update reads bAni every frame, so "UI/Loading" must exist with a Loading component.
		_loadingController = GameObject.Find("UI/Loading").GetComponent(typeof(Loading)) as Loading;
		
		SetActive(false);
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	void OnApplicationQuit()
	{
		for (int i = 0; i < (int)UIIndex.Max; i++)
		{
			if (_sprite[i] != null)
			{
				_smUI.RemoveSprite(_sprite[i]);
				_sprite[i] = null;
			}
			
			if (_obj[i] != null)
			{
				Destroy(_obj[i]);
			}
		}
	}
	
	void Update()
	{
		if (_bAni == true)
		{
			// Visible for 650 ms of each second since the blink started: at 2.3 s elapsed the
			// phase is 300 and it shows; at 2.8 s it is 800 and it hides. This runs before the
			// input guard, so blinking continues during popups.
			if (((Time.time - _fAniStartTime)*1000 % 1000) < 650)
			{
				UISpriteController.ShowSprite(_sprite[(int)UIIndex.NoItem]);
			}
			else
			{
				UISpriteController.HideSprite(_sprite[(int)UIIndex.NoItem]);
			}
		}
	
		if (PopupSceneManager.bPopupSceneOn || CPopupController.popupOn || SceneManager.script._friendBattle.bProcessingBattle || _loadingController.bAni)
			return;
	
		// Touch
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
	}
	
	void InputPressResult(Vector3 input)
	{
		// Only a press can be refused by state; the move, end and cancel handlers still run but
		// fire nothing without _bPress.
		if (SaveData.myInfo.netGame.byState == 1)
		{
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hitInfo;
			if ((_obj[(int)UIIndex.BG].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hitInfo, 160.0f))
			{
				SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
				
				_bPress = true;
				// The pressed image is row 28; release and cancel restore row 27 by resetting the
				// UVs.
				UISpriteController.ChangeSprite(_sprite[(int)UIIndex.BG],
													_smUI,
													UI_menu.info,
													28);
			}
		}
	}
	
	void InputMovedResult(Vector3 input)
	{
		Ray ray = _camera.ScreenPointToRay(input);
		RaycastHit hitInfo;
		// The empty branch keeps the pressed state while the finger stays on the background.
		if ((_obj[(int)UIIndex.BG].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hitInfo, 160.0f) == true && _bPress == true)
		{
		}
		else
		{
			_bPress = false;
			_sprite[(int)UIIndex.BG].lowerLeftUV = _smUI.PixelCoordToUVCoord(UI_menu.info[27, 0], UI_menu.info[27, 1]);
		}
	}
	
	void InputEndedResult(Vector3 input)
	{
		Ray ray = _camera.ScreenPointToRay(input);
		RaycastHit hitInfo;
		if ((_obj[(int)UIIndex.BG].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hitInfo, 160.0f) == true && _bPress == true)
		{
			_bPress = true;
		}
		else
		{
			_bPress = false;
		}
		
		_sprite[(int)UIIndex.BG].lowerLeftUV = _smUI.PixelCoordToUVCoord(UI_menu.info[27, 0], UI_menu.info[27, 1]);
		if (_bPress == true)
		{
			// Fires only when the touch both began and ended on the background.
			SendMessageUpwards("RecvPressedSlotItemButton");
		}
		
		_bPress = false;
	}
	
	void InputCanceledResult()
	{
		_bPress = false;
		_sprite[(int)UIIndex.BG].lowerLeftUV = _smUI.PixelCoordToUVCoord(UI_menu.info[27, 0], UI_menu.info[27, 1]);
	}
	
	public void SetActive(bool bActive)
	{		
		for (int i = 0; i < (int)UIIndex.Max; ++i)
		{
			if (_sprite[i] != null)
			{
				if (bActive == true)
					_sprite[i].hidden = false;
				else
					_sprite[i].hidden = true;
			}
			
			if (_obj[i] != null)
			{
				// Shows or hides the game objects as well as the sprites, using the legacy active
				// property.
				_obj[i].active = bActive;
			}
		}
		
		// The effect always ends hidden with the blink stopped; UpdateSlotItem may restart it when
		// showing.
		UISpriteController.HideSprite(_sprite[(int)UIIndex.NoItem]);
		_bAni = false;
		
		if (bActive == true)
			UpdateSlotItem();
	}

	/// <summary>
	/// Unlike OnApplicationQuit, this leaves the array entries set after removal; Destroy(_obj[i])
	/// resolves to UnityEngine.Object.Destroy.
	/// </summary>
	public void Destroy()
	{
		for (int i = 0; i < (int)UIIndex.Max; i++)
		{
			if (_sprite[i] != null)
			{
				_smUI.RemoveSprite(_sprite[i]);
			}
			
			if (_obj[i] != null)
			{
				Destroy(_obj[i]);
			}
		}
	}
	
	public void UpdateSlotItem()
	{
		int i;
		int count = 0;
		for (i = (int)UIIndex.Item1; i <= (int)UIIndex.Item3; ++i)
		{
			// Item1 is 1, so icons 1 to 3 read list entries _NetStartIndex to _NetStartIndex+2; an
			// id of -1 means an empty slot.
			if (Document.myGameSlotItem.list[CGameSlotItemList._NetStartIndex + i-1].id == -1)
			{
				_sprite[i].hidden = true;
			}
			else if (Document.myGameSlotItem.list[CGameSlotItemList._NetStartIndex + i-1].remainCount > 0)
			{
				// Shown only with uses left; the image is row 29 offset by the item's imgIndex,
				// and an item with zero remaining is hidden.
				_sprite[i].hidden = false;
				
				UISpriteController.ChangeSprite(_sprite[i],
												_smUI,
												UI_menu.info,
												29 + Document.myGameSlotItem.list[CGameSlotItemList._NetStartIndex + i-1].imgIndex);
			}
			else
			{
				_sprite[i].hidden = true;
			}
		}
		
		for (i = (int)UIIndex.Item1; i <= (int)UIIndex.Item3; ++i)
		{
			if (Document.myGameSlotItem.list[CGameSlotItemList._NetStartIndex + i-1].id == -1)
			{
				count++;
			}
		}
		
		// Only ids of -1 are counted, so items with zero remaining do not trigger the effect; it
		// blinks only when all three slots are empty.
		if (count == 3)
		{
			UISpriteController.ShowSprite(_sprite[(int)UIIndex.NoItem]);
			_bAni = true;
			_fAniStartTime = Time.time;
		}
		else
		{
			UISpriteController.HideSprite(_sprite[(int)UIIndex.NoItem]);
			_bAni = false;
		}
	}
}
