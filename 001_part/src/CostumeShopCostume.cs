/*
 * Shows one costume category in the costume shop as a row of icons, each with a lock overlay and
 * an equip overlay. SetImgInfo must run first: it copies the image table and gathers the
 * costumeData rows of this category. InitScene then builds the sprites on its first call and
 * refreshes them from saved state. The press, move and end handlers turn touches into a selected
 * costume ID, and the parent hears of cursor changes through SendMessageUpwards. SetActive and
 * OutScene show, hide or tear down what was built.
 */
using UnityEngine;

public class CostumeShopCostume : MonoBehaviour {

    public Camera _camera;
    public SpriteManager _smGoods;
	public int _CategoryNum;
	
	private int[] _costumeID;
	private int[,] _imgInfo;
	private GameObject[] _objCostume;
	private Sprite[] _spriteCostume;
	private GameObject [] _objCostumeCollider;
    private GameObject[] _objLock;
    private Sprite[] _spriteLock;
    private GameObject[] _objEquip;
    private Sprite[] _spriteEquip;
	
	private int _nPressCostume;
	private int _nSelectCostume;
	private bool _bPress;

	void Start() {
	}
	
	void Awake() {
        // Looks up the shop camera by its scene path; every input handler casts rays from it, so
        // this object must exist when Awake runs.
        _camera = GameObject.Find("Scene/CostumeItemShop(Clone)/CostumeThema/Camera").camera;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public int[,] GetImgInfo() {
		return _imgInfo;
	}
	public void SetImgInfo(int[,] data) {
		// Deep-copies the table so later changes to the caller's array do not move or resize these
		// sprites.
		this._imgInfo = new int[data.GetLength(0), data.GetLength(1)];
		for (int ii = 0; ii < data.GetLength(0); ii++) {
			for (int jj = 0; jj < data.GetLength(1); jj++) {
				this._imgInfo[ii, jj] = data[ii, jj];
			}
		}
		
		int num = 0;
		// Row 0 of costumeData is skipped by both passes. The first pass counts this category's
		// rows to size the array, and the second fills it in table order.
		for (int ii = 1; ii < CostumeItemData.costumeData.GetLength(0); ii++) {
			if (CostumeItemData.costumeData[ii, 0] == _CategoryNum) {
				num++;
			}
		}
		_costumeID = new int[num];
		
		num = 0;
		for (int ii = 1; ii < CostumeItemData.costumeData.GetLength(0); ii++) {
			if (CostumeItemData.costumeData[ii, 0] == _CategoryNum) {
				// Stores the costumeData row index, which doubles as the costume ID that the rest
				// of the class returns.
				_costumeID[num] = ii;
				num++;
			}
		}
	}

	private void CreateCostume() {
		_objCostume = new GameObject[_costumeID.Length];
		_spriteCostume = new Sprite[_costumeID.Length];
		_objLock = new GameObject[_costumeID.Length];
        _spriteLock = new Sprite[_costumeID.Length];
        _objEquip = new GameObject[_costumeID.Length];
        _spriteEquip = new Sprite[_costumeID.Length];

        // Anchors the layout on the first item's _imgInfo position (columns 4 and 5), mapped by
        // hand from top-left to centred units. This throws if the category has no rows.
        Vector3 start = new Vector3(_imgInfo[CostumeItemData.costumeData[_costumeID[0], 1], 4], _imgInfo[CostumeItemData.costumeData[_costumeID[0], 1], 5], -1.0f);
        start.x = -MyUIScreen.halfWidth + start.x * MyUIScreen.wScale;
        start.y = MyUIScreen.halfHeight - start.y * MyUIScreen.hScale;
        Vector3 startConv = MyUtil.ConvertCoordinate(new Vector3(_imgInfo[CostumeItemData.costumeData[_costumeID[0], 1], 4], _imgInfo[CostumeItemData.costumeData[_costumeID[0], 1], 5], -1.0f));
		
		for (int ii = 0; ii < _objCostume.Length; ii++) {
			_objCostume[ii] = new GameObject("costume "+ii);
			_objCostume[ii].layer = this.gameObject.layer;
			_objCostume[ii].transform.parent = this.gameObject.transform;
			Vector3 pos = MyUtil.ConvertCoordinate(new Vector3(_imgInfo[CostumeItemData.costumeData[_costumeID[ii], 1], 4], _imgInfo[CostumeItemData.costumeData[_costumeID[ii], 1], 5], -1.0f));
			// Keeps each item's x offset from the first item but re-bases it on start.x. For
			// example, if the first item converts to 100, this item to 150, and start.x is -200,
			// then x becomes -150. The y value is only lowered by two half gaps.
			pos.x = start.x + (pos.x - startConv.x);
			pos.y = pos.y - MyUIScreen.hHalfGap*2;
			_objCostume[ii].transform.localPosition = pos;
			// Column 1 of costumeData is the item's image index into _imgInfo. At this point it is
			// the locked-look image; UpdateLockCheck may swap it later.
			_spriteCostume[ii] = UISpriteController.AddSprite(_objCostume[ii], _smGoods, _imgInfo, CostumeItemData.costumeData[_costumeID[ii], 1], true);
		}

		_objCostumeCollider = new GameObject[_costumeID.Length];
		for (int ii = 0; ii < _costumeID.Length; ii++) {
			_objCostumeCollider[ii] = new GameObject("collider "+ii);
			_objCostumeCollider[ii].layer = this.gameObject.layer;
			_objCostumeCollider[ii].transform.parent = this.gameObject.transform;
			_objCostumeCollider[ii].transform.localPosition = _objCostume[ii].transform.localPosition;
            Vector3 pos = _objCostumeCollider[ii].transform.localPosition;
            // Collider copies sit at the icon position, shifted right by 264 scaled units per
            // category number.
            pos.x = pos.x + 264 * _CategoryNum * MyUIScreen.scale;
            _objCostumeCollider[ii].transform.localPosition = pos;
			_objCostumeCollider[ii].AddComponent(typeof(BoxCollider));
            (_objCostumeCollider[ii].GetComponent(typeof(BoxCollider)) as BoxCollider).size = new Vector3(_imgInfo[CostumeItemData.costumeData[_costumeID[ii], 1], 2] * MyUIScreen.scale, _imgInfo[CostumeItemData.costumeData[_costumeID[ii], 1], 3] * MyUIScreen.scale, 0.0f);
		}
        // Lock overlays are anchored the same way as the icons, but on costumeData columns 6 and
        // 7. Equip overlays use columns 8 and 9, yet they share this lock anchor's x.
        Vector3 vv = new Vector3(CostumeItemData.costumeData[_costumeID[0], 6], CostumeItemData.costumeData[_costumeID[0], 7], -1.0f);
        vv.x = -MyUIScreen.halfWidth + vv.x * MyUIScreen.wScale;
        vv.y = MyUIScreen.halfHeight - vv.y * MyUIScreen.hScale;
        Vector3 tmp = MyUtil.ConvertCoordinate(new Vector3(CostumeItemData.costumeData[_costumeID[0], 6], CostumeItemData.costumeData[_costumeID[0], 7], -1.0f));
        for (int ii = 0; ii < _costumeID.Length; ii++)
        {
            _objLock[ii] = new GameObject("costume Lock" + ii);
            _objLock[ii].layer = this.gameObject.layer;
            _objLock[ii].transform.parent = this.gameObject.transform;
            Vector3 pos = MyUtil.ConvertCoordinate(new Vector3(CostumeItemData.costumeData[_costumeID[ii], 6], CostumeItemData.costumeData[_costumeID[ii], 7], -1.0f));
            pos.x = vv.x + (pos.x - tmp.x);
            _objLock[ii].transform.localPosition = pos;
            // Every lock overlay uses image 0 of _imgInfo, and every equip overlay uses image 1.
            _spriteLock[ii] = UISpriteController.AddSprite(_objLock[ii], _smGoods, _imgInfo, 0, false);

            _objEquip[ii] = new GameObject("costume equip" + ii);
            _objEquip[ii].layer = this.gameObject.layer;
            _objEquip[ii].transform.parent = this.gameObject.transform;
            pos = MyUtil.ConvertCoordinate(new Vector3(CostumeItemData.costumeData[_costumeID[ii], 8], CostumeItemData.costumeData[_costumeID[ii], 9], -1.0f));
            pos.x = vv.x + (pos.x - tmp.x);
            _objEquip[ii].transform.localPosition = pos;
            _spriteEquip[ii] = UISpriteController.AddSprite(_objEquip[ii], _smGoods, _imgInfo, 1, false);
        }
	}
	
	public int GetTitleImgInfo() {
		// Returns one less than the first item's base image index. For example, a base of 10 gives
		// 9.
		return CostumeItemData.costumeData[_costumeID[0], 1] - 1;
	}
	
	public int GetItemID(int index) {
		// An out-of-range index yields 0 rather than throwing.
		if (index >= _costumeID.Length || index < 0)
			return 0;
		return _costumeID[index];
	}
	
	public int GetInfoImgInfoByIndex() {
		// Each item has three images in a row: base (locked), base plus count (unlocked), and base
		// plus twice the count (info). With 3 items and a base of 10, this returns 16.
		return CostumeItemData.costumeData[_costumeID[0], 1] + _costumeID.Length * 2;
	}

	public int GetInfoImgInfo(int id) {
		int num = -1;
		// A linear search for the ID. If it is not found, num ends equal to the length and 0 is
		// returned.
		for (num = 0; num < _costumeID.Length; num++) {
			if (_costumeID[num] == id)
				break;
		}
		if (num == _costumeID.Length)
			return 0;
		return CostumeItemData.costumeData[_costumeID[num], 1] + _costumeID.Length * 2;
	}
	
	public void SetActive(bool bActive) {
		// 아이템 스프라이트 활성화 / 비활성화
		if (_spriteCostume != null) {
			for (int ii = 0; ii < _spriteCostume.Length; ii++) {
				if (bActive)
                    UISpriteController.ShowSprite(_spriteCostume[ii]);
				else
                    UISpriteController.HideSprite(_spriteCostume[ii]);
			}

            for (int ii = 0; ii < _spriteLock.Length; ii++)
            {
                if (bActive)
                    UISpriteController.ShowSprite(_spriteLock[ii]);
                else
                    UISpriteController.HideSprite(_spriteLock[ii]);
            }

            for (int ii = 0; ii < _spriteEquip.Length; ii++)
            {
                if (bActive)
                    UISpriteController.ShowSprite(_spriteEquip[ii]);
                else
                    UISpriteController.HideSprite(_spriteEquip[ii]);
            }
		}
		// 오브젝트 활성화 / 비활성화
		MyUtil.SetGameObjectActive(this.gameObject, bActive);
		
		// Showing makes every lock and equip overlay visible, so the two checks run again to hide
		// those that do not apply.
		if (bActive && _spriteCostume != null) {
            UpdateLockCheck();
            UpdateEquipCheck();
		}
	}
	
	public void InitScene() {
		// Sprites are built only once; after that, InitScene only resets state.
		if (_objCostume == null) {
			CreateCostume();
		}
		
		_nPressCostume = -1;
		_nSelectCostume = -1;
		_bPress = false;
		
		// With index -1, this asks the parent to hide the cursor.
		UpdateCursor(_nPressCostume);
		
        UpdateLockCheck();

        UpdateEquipCheck();
	}
	
	public void OutScene() {
		if (_objCostume != null) {
			// Each sprite is removed from the SpriteManager before its GameObject is destroyed.
			for (int ii = 0; ii < _objCostume.Length; ii++) {
				_smGoods.RemoveSprite(_spriteCostume[ii]);
				DestroyImmediate(_objCostume[ii]);
			}
            for (int ii = 0; ii < _objLock.Length; ii++)
            {
                _smGoods.RemoveSprite(_spriteLock[ii]);
                DestroyImmediate(_objLock[ii]);
            }
            for (int ii = 0; ii < _objEquip.Length; ii++)
            {
                _smGoods.RemoveSprite(_spriteEquip[ii]);
                DestroyImmediate(_objEquip[ii]);
            }
		}
	}
	
	public bool InputPressHandler(Vector3 input) {
		// Tests the ray against a BoxCollider on each costume object and takes the first hit. Only
		// a hit starts a press and moves the cursor to that item.
		int num = -1;
		Ray ray = _camera.ScreenPointToRay(input);
		for (int ii = 0; ii < _objCostume.Length; ii++) {
			RaycastHit raycastHit;
			if ((_objCostume[ii].GetComponent(typeof(BoxCollider)) as BoxCollider) != null &&
				(_objCostume[ii].GetComponent(typeof(BoxCollider)) as BoxCollider).Raycast(ray, out raycastHit, 300.0F)) {
				num = ii;
				break;
			}
		}
		
		if (num != -1) {
			_nPressCostume = num;
			_bPress = true;
			UpdateCursor(_nPressCostume);
			return true;
		}
		_nPressCostume = -1;
		_bPress = false;
		UpdateCursor(_nPressCostume);

		return false;
	}

	public bool InputMovedHandler(Vector3 input) {
		// Dragging off the pressed item cancels the press and hides the cursor. The return value
		// says whether the press is still held, and it is false when no press was active.
		if (_bPress) {
			int num = -1;
			Ray ray = _camera.ScreenPointToRay(input);
			for (int ii = 0; ii < _objCostume.Length; ii++) {
				RaycastHit raycastHit;
				if ((_objCostume[ii].GetComponent(typeof(BoxCollider)) as BoxCollider) != null &&
					(_objCostume[ii].GetComponent(typeof(BoxCollider)) as BoxCollider).Raycast(ray, out raycastHit, 300.0F)) {
					num = ii;
					break;
				}
			}
			
			if (num == _nPressCostume) {
				return true;
			}
			_nPressCostume = -1;
			UpdateCursor(_nPressCostume);
			_bPress = false;
		}
		return _bPress;
	}

	/// <summary>
	/// Returns the chosen costume ID, or -1 when there was no press or the release missed every
	/// costume.
	/// </summary>
	public int InputEndedHandler(Vector3 input) {
		int id = -1;
		if (_bPress) {
			int num = -1;
			Ray ray = _camera.ScreenPointToRay(input);
			for (int ii = 0; ii < _objCostume.Length; ii++) {
				RaycastHit raycastHit;
				if ((_objCostume[ii].GetComponent(typeof(BoxCollider)) as BoxCollider) != null &&
					(_objCostume[ii].GetComponent(typeof(BoxCollider)) as BoxCollider).Raycast(ray, out raycastHit, 300.0F)) {
					num = ii;
					break;
				}
			}
			
			if (num != -1) {
				// Releasing on the item that is already selected returns its ID again without
				// moving the cursor.
				if (_nSelectCostume == _nPressCostume) {
					id = _costumeID[_nSelectCostume];
				}
				else {
					UpdateCursor(_nPressCostume);
					// The pressed index, not the index hit on release, becomes the selection. The
					// move handler has already cancelled presses that strayed off their item.
					_nSelectCostume = _nPressCostume;
					id = _costumeID[_nSelectCostume];
				}
			}
			else {
				// A release off every item puts the cursor back on the previous selection, or
				// hides it if nothing was selected.
				UpdateCursor(_nSelectCostume);
			}
			
			_nPressCostume = -1;
			_bPress = false;
		}
		return id;
	}

	private void UpdateCursor(int index) {
		if (index >= 0) {
			// Sends the costume ID (its costumeData row), not the local index, up the hierarchy.
			SendMessageUpwards("RecvUpdateCursor", _costumeID[index]);
		}
		else {
			SendMessageUpwards("HideCursor");
		}
	}

    private void UpdateEquipCheck(int index)
    {
        if (SaveData.myInfo.character.costumeInfo.IsEquippedItem(_costumeID[index]))
            UISpriteController.HideSprite(_spriteEquip[index]);
        else
            UISpriteController.ShowSprite(_spriteEquip[index]);
    }
    /// <summary>
    /// Shows the equip mark for each item the saved character info reports as equipped, and hides
    /// the rest.
    /// </summary>
    public void UpdateEquipCheck()
    {
        for (int ii = 0; ii < _costumeID.Length; ii++)
        {
            if (SaveData.myInfo.character.costumeInfo.IsEquippedItem(_costumeID[ii]))
                UISpriteController.ShowSprite(_spriteEquip[ii]);
            else
                UISpriteController.HideSprite(_spriteEquip[ii]);
        }
    }

    /// <summary>
    /// Does the same check against a given CEquipCostume instead of the saved info.
    /// </summary>
    public void UpdateEquipCheck(CEquipCostume info)
    {
        for (int ii = 0; ii < _costumeID.Length; ii++)
        {
            if (info.IsEquippedItem(_costumeID[ii]))
                UISpriteController.ShowSprite(_spriteEquip[ii]);
            else
                UISpriteController.HideSprite(_spriteEquip[ii]);
        }
    }


    public void UpdateLockCheck() {
        for (int ii = 0; ii < _costumeID.Length; ii++) {
            // For an owned item, the icon switches to its unlocked image (base plus item count)
            // and the lock is hidden. Otherwise the icon gets the base image and the lock is
            // shown.
            if (Document.myInvenCostume.IsEnableItem(eCostumeItemType.Costume, _costumeID[ii])) {
                UISpriteController.ChangeSprite(_spriteCostume[ii], _smGoods, _imgInfo, CostumeItemData.costumeData[_costumeID[ii], 1] + _costumeID.Length);
                UISpriteController.HideSprite(_spriteLock[ii]);
            }
            else {
                UISpriteController.ChangeSprite(_spriteCostume[ii], _smGoods, _imgInfo, CostumeItemData.costumeData[_costumeID[ii], 1]);
                UISpriteController.ShowSprite(_spriteLock[ii]);
            }
        }
    }
}
