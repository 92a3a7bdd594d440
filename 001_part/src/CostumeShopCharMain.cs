/*
 * Runs the costume shop's character page. CreateUI builds the button row, a paged grid of
 * character slots with lock marks, a selection cursor, an equipped mark and an info panel;
 * InitScene calls CreateUI once, then resets selection state and refreshes everything from the
 * saved costume and the inventory. Update reads the first touch and passes its phases to handlers
 * that test UI colliders before character colliders, which leads to paging, previewing, equipping
 * or ProcessBuy. Purchases go through either a coin packet or the in-app store, and server replies
 * come in through the public Recv and Result methods, which feed SetState. SetState drives popups,
 * the loading indicator and the send-time timeout that Update checks every frame, and popup
 * answers return through PopupResult.
 */
using UnityEngine;
using System.Collections.Generic;

public class CostumeShopCharMain : MonoBehaviour 
{
    /// <summary>
    /// Object names for the UI elements, matched by position: entry i names the GameObject for
    /// UIIndex i. The order must follow the enum, and the array needs at least UIIndex.Max entries.
    /// </summary>
    private string[] _strUI = {"BG", "Buy", "InfoBox", "InfoMoney", "InfoDescription", "Prev", "Next"};
	
	/// <summary>
	/// UpdateCharInfomation and UpdateLockCheck use this count as the step between a character's
	/// sprite variants in the sprite table.
	/// </summary>
	public int _numOfChar;
	public GameObject _objLayer;
	public SpriteManager _smChar;
    private GameObject[] _objChar;
    private Sprite[] _sChar;
    /// <summary>
    /// Background frames, one for every grid slot on every page (_totalPage * _maxViewOfChar), so
    /// slots past the last character still get one.
    /// </summary>
    private GameObject[] _objBG;
    private Sprite[] _sBG;
    /// <summary>
    /// Lock marks, shown over characters the costume inventory doesn't hold; UpdateLockCheck
    /// toggles them.
    /// </summary>
    private GameObject[] _objLock;
    private Sprite[] _sLock;
    /// <summary>
    /// Selection cursor; it stays hidden while nothing is selected and is moved onto the selected
    /// character's slot.
    /// </summary>
    private GameObject _objCharCursor;
    private Sprite _sCharCursor;
    /// <summary>
    /// Equipped mark, kept at a fixed offset from the slot of the saved costume's charID.
    /// </summary>
    private GameObject _objEquipChar;
    private Sprite _sEquipChar;
    public Camera _camera;
    public SpriteManager _smUI;
    private GameObject[] _objUI;
    private Sprite[] _sUI;
    /// <summary>
    /// Info panel art for the selected character, placed on InfoBox's position at z -2.
    /// </summary>
    private GameObject _objInfo;
    private Sprite _spriteInfo;
    /// <summary>
    /// Zero-based page index; SetPage clamps it to 0.._totalPage-1.
    /// </summary>
    private int _currentPage;
    private int _totalPage;
    private GameObject _objPage;
    /// <summary>
    /// Slots per page; equals _maxViewRowCnt * _maxViewColCnt, and the slot index math in CreateUI
    /// depends on that.
    /// </summary>
    private readonly int _maxViewOfChar = 6;
    /// <summary>
    /// Despite the names, CreateUI uses _maxViewRowCnt as the slots per line and _maxViewColCnt as
    /// the number of lines, so a page is two lines of three.
    /// </summary>
    private readonly int _maxViewRowCnt = 3;
    private readonly int _maxViewColCnt = 2;

    /// <summary>
    /// True while a touch that began on a UI button is still held over it; _currentButton names
    /// that button.
    /// </summary>
    private bool _bPress;
    private enum UIIndex
    {
        BG=0,
        Buy,
        InfoBox,
        InfoMoney,
        InfoDescription,
        Prev,
        Next,
        Max
    }
    /// <summary>
    /// Button under the current press; UIIndex.Max means none.
    /// </summary>
    private UIIndex _currentButton;

    /// <summary>
    /// Button to replay after a reconnect. RecvRetryConnection acts only on Buy; UIIndex.Max means
    /// none.
    /// </summary>
    private UIIndex _reserveButton;
    /// <summary>
    /// Set when ProcessBack has to wait for a reconnect, so RecvRetryConnection takes the back path
    /// again.
    /// </summary>
    private bool _bPressBack;

	/// <summary>
	/// True while a touch that began on a character slot stays on it; _currentPressChar holds that
	/// slot.
	/// </summary>
	private bool _bPressChar;
    /// <summary>
    /// Character shown in the info panel and previewed; -1 until the first tap. ProcessBuy and the
    /// purchase replies all act on this index.
    /// </summary>
    private int _currentSelectedChar;
    private int _currentPressChar;
    /// <summary>
    /// Last character the player confirmed as equipped. It is loaded from the save in InitScene and
    /// updated on a confirming second tap, and RecvRetryConnection puts it back on before resending
    /// the equip packet.
    /// </summary>
    private int _reserveEquipChar;
	private float _minCameraX;
	private float _maxCameraX;
    
    /// <summary>
    /// Preview costume. First taps dress the on-screen character in this object, so the saved
    /// costume stays as it is until a confirmed equip.
    /// </summary>
    private CEquipCostume _TempEquipCostume;
    
    
    // -------------------------------- network message -------------------------------
    private enum State
	{
		None,
		ConfirmBuy,
		ConfirmNotEnoughMoney,
		ConfirmAlreadyHaveItem,
		SendBuyItemPacket,
		BuyItemResult,
		SendEquipPacket,
		EquipPacketResult,
		ConfirmTimeOut,
        ConfirmPurchase,
        FailConfirmPurchase,
        SendReqInAppBuy,
        RecvConfirmInAppBuyAtServer,
        SetGoogleInAppType,
		Max
	}
	
	/// <summary>
	/// Current step of the buy and equip flow; write it only through SetState, which also runs that
	/// step's entry actions.
	/// </summary>
	private State _state;
	
	/// <summary>
	/// First byte of the last buy or in-app reply; SetState and RecvInAppPurchaseFinishTransaction
	/// branch on it.
	/// </summary>
	private byte _byServerResult;
	
	public Loading _loadingController;
	/// <summary>
	/// Time.time when the last buy or equip packet went out; while _bCheckTimeout is true, Update
	/// compares the elapsed time against CNetwork.fLimitTime.
	/// </summary>
	private float _fSendPacketTime;
	private bool _bCheckTimeout;
    
    /// <summary>
    /// Store purchase data. RecvCompletePurchaseInStore copies it in, and it is serialized again
    /// when the server asks for a resend.
    /// </summary>
    CProduct _CurrentProduct;
	// ---------------------------------------------------------------------------------
	
    private void Start() 
    {
	}
	
	/// <summary>
	/// Builds every GameObject and sprite for the page; InitScene calls it only while _objUI is
	/// null, so it runs once per component. All positions chain off the BG element: the buttons,
	/// info box, money icon and the grid are placed relative to BG's final position.
	/// CostumeItemData must list at least three characters, because the cursor and the equip mark
	/// start on slots 2 and 1.
	/// </summary>
	private void CreateUI()
	{
		// The input handlers raycast through this camera, so the object found here must carry one.
		_camera = GameObject.Find("SpriteManager").camera;
		
		_loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;
		// The loading indicator starts hidden; Update ignores touches while its bAni flag is set.
		_loadingController.SetActive(false);
        
        _objUI = new GameObject[(int)UIIndex.Max];
        _sUI = new Sprite[(int)UIIndex.Max];
        for (int i = 0; i < (int)UIIndex.Max; ++i)
        {
            // Each element's GameObject takes its name from _strUI at the same index.
            _objUI[i] = new GameObject(_strUI[i]);
            _objUI[i].layer = this.gameObject.layer;
            _objUI[i].transform.parent = this.gameObject.transform;
        }

        Vector3 vNew;
        // Screens at least 1024 pixels wide move the panel anchor 19 scaled units further right
        // (193 against 174).
        if (Screen.width >= 1024)
        {
            vNew = new Vector3(193 * MyUIScreen.scale, 36 * MyUIScreen.scale, 0);
        }
        else
        {
            vNew = new Vector3(174 * MyUIScreen.scale, 36 * MyUIScreen.scale, 0);
        }
        
        //정보창 하단 인벤토리
        vNew.y -= (UI_shop_character_0.info[(int)UIIndex.BG,3]/2 + UI_shop_character_0.info[28,3]/2-1) * MyUIScreen.scale;
        // Every later element is placed from this final BG position.
        _objUI[(int)UIIndex.BG].transform.localPosition = vNew;
        _sUI[(int)UIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG], _smUI, UI_shop_character_0.info, 28, false);

        vNew = _objUI[(int)UIIndex.BG].transform.localPosition;
        // Prev and Next sit 234 scaled units above BG and 280 to either side; each one rereads
        // BG's position, so the edits to vNew don't add up.
        vNew.y += 234 * MyUIScreen.scale;

        vNew.x -= 280 * MyUIScreen.scale;
        _objUI[(int)UIIndex.Prev].transform.localPosition = vNew;
        _sUI[(int)UIIndex.Prev] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Prev], _smUI, UI_shop_character_0.info, 47, true);

        vNew = _objUI[(int)UIIndex.BG].transform.localPosition;
        vNew.y += 234 * MyUIScreen.scale;

        vNew.x += 280 * MyUIScreen.scale;
        _objUI[(int)UIIndex.Next].transform.localPosition = vNew;
        _sUI[(int)UIIndex.Next] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Next], _smUI, UI_shop_character_0.info, 49, true);

        vNew = _objUI[(int)UIIndex.BG].transform.localPosition;
        vNew.x += 210 * MyUIScreen.scale;
        vNew.y += 10 * MyUIScreen.scale;

        _objUI[(int)UIIndex.Buy].transform.localPosition = vNew;
        _sUI[(int)UIIndex.Buy] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Buy], _smUI, UI_shop_character_0.info, 26, true);

        vNew = _objUI[(int)UIIndex.BG].transform.localPosition;
        vNew.x -= 210 * MyUIScreen.scale;
        vNew.y += 10 * MyUIScreen.scale;

        _objUI[(int)UIIndex.InfoBox].transform.localPosition = vNew;
        _sUI[(int)UIIndex.InfoBox] = UISpriteController.AddSprite(_objUI[(int)UIIndex.InfoBox], _smUI, UI_shop_character_0.info, 32, false);

        vNew = _objUI[(int)UIIndex.BG].transform.localPosition;
        vNew.x -= 136 * MyUIScreen.scale;
        vNew.y += 44 * MyUIScreen.scale;
        vNew.z = -1;

        _objUI[(int)UIIndex.InfoMoney].transform.localPosition = vNew;
        _sUI[(int)UIIndex.InfoMoney] = UISpriteController.AddSprite(_objUI[(int)UIIndex.InfoMoney], _smUI, UI_shop_character_0.info, 46, false);

        SceneManager.script.textManager.SetTextConfig(new Color(0, 0, 0), TextAlignment.Left, TextAnchor.UpperLeft, TextManager.FontSize.Small);
        
		// Initial text only; UpdateCharInfomation replaces both content and position on every
		// refresh, starting with InitScene's call with -1.
		SceneManager.script.textManager.AddTextMesh(_objUI[(int)UIIndex.InfoDescription], Document.currentLanguage, "\t  256\n Offensive item\n Speed up", 35, (int)(-198));

        // JP, TW and CN text gets line spacing 1.3, DE 1.0 and all other languages 1.1.
        if (Document.currentLanguage == eLanguageType.JP || Document.currentLanguage == eLanguageType.TW || Document.currentLanguage == eLanguageType.CN)
            (_objUI[(int)UIIndex.InfoDescription].GetComponent("TextMesh") as TextMesh).lineSpacing = 1.3f;
        else if (Document.currentLanguage == eLanguageType.DE)
            (_objUI[(int)UIIndex.InfoDescription].GetComponent("TextMesh") as TextMesh).lineSpacing = 1.0f;
        else
            (_objUI[(int)UIIndex.InfoDescription].GetComponent("TextMesh") as TextMesh).lineSpacing = 1.1f;
        




        // 해상도 변화에 따른 페이지 숫자 위치 보정 스크립트 추가 2014_05_16
        
        _totalPage = CostumeItemData._maxChar / _maxViewOfChar + 1;

        // Page counter text, such as "1/2", which SetPage rewrites. _totalPage is _maxChar / 6 + 1
        // in integer math, so 10 characters give 10/6 + 1 = 2 pages.
        _objPage = new GameObject("PageText");
        SceneManager.script.textManager.SetTextConfig(new Color(183/255.0f, 167/255.0f, 24/255.0f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
        SceneManager.script.textManager.AddText(_objPage, "1/" + _totalPage.ToString(), (330 * MyUIScreen.hScale + MyUIScreen.halfGap + (MyUIScreen.hHalfGap / 2.0f)), (242*MyUIScreen.scale + MyUIScreen.hHalfGap));

        _objPage.transform.parent = this.gameObject.transform;

		// The item table's count replaces the serialized value here; _totalPage above is derived
		// from the same table count, and every per-character array below is sized from this
		// new count.
		_numOfChar = CostumeItemData._maxChar;
        _objChar = new GameObject[_numOfChar];
        _sChar = new Sprite[_numOfChar];
        _objLock = new GameObject[_numOfChar];
        _sLock = new Sprite[_numOfChar];

        // Frames cover whole pages: 2 pages need 12 frames even when only 10 characters exist.
        _objBG = new GameObject[_totalPage * _maxViewOfChar];
        _sBG = new Sprite[_totalPage * _maxViewOfChar];

        for (int i = 0; i < _totalPage * _maxViewOfChar; ++i)
        {
            _objBG[i] = new GameObject("BG " + i);
            _objBG[i].layer = _objLayer.layer;
            _objBG[i].transform.parent = this.gameObject.transform;
            _objBG[i].isStatic = true;
        }

        for (int i = 0; i < _numOfChar; ++i)
        {
            _objChar[i] = new GameObject("Char " + i);
            _objChar[i].layer = _objLayer.layer;
            _objChar[i].transform.parent = this.gameObject.transform;
            _objChar[i].isStatic = true;
	
            _objLock[i] = new GameObject("Lock " + i);
            _objLock[i].layer = _objLayer.layer;
            _objLock[i].transform.parent = this.gameObject.transform;
            _objLock[i].isStatic = true;
        }

        // Lays out each page as two lines of three slots. A slot's index is i*_maxViewRowCnt + j2
        // + j*_maxViewOfChar, so on page 1 the second line's third slot is 1*3 + 2 + 1*6 = 11. fX
        // and fY restart from BG for every page, so every page reuses the same six positions.
        for (int j = 0; j < _totalPage; ++j)
        {
            Vector3 vPos = _objUI[(int)UIIndex.BG].transform.localPosition;
            
            float fInitialX = vPos.x-(UI_shop_character_0.info[8,2]-3) * MyUIScreen.scale;
            float fX = fInitialX;

            Vector3 vPos2 = _objUI[(int)UIIndex.BG].transform.localPosition;
            float fY = vPos2.y + (UI_shop_character_0.info[8,3]+206) * MyUIScreen.scale;
            for (int i = 0; i < _maxViewColCnt; ++i)
            {
                for (int j2 = 0; j2 < _maxViewRowCnt; ++j2)
                {
                    _objBG[i * _maxViewRowCnt + j2 + j * _maxViewOfChar].transform.localPosition = new Vector3(fX, fY, 0);
                    _sBG[i * _maxViewRowCnt + j2 + j * _maxViewOfChar] = UISpriteController.AddSprite(_objBG[i * _maxViewRowCnt + j2 + j * _maxViewOfChar], _smChar, UI_shop_character_0.info, 8, false);

                    // Character sprites and lock marks are made only for indices below _numOfChar,
                    // and charData is read only there; later slots get just a frame.
                    if ( (i * _maxViewRowCnt + j2 + j * _maxViewOfChar) < _numOfChar)
                    {
                        _objChar[i * _maxViewRowCnt + j2 + j * _maxViewOfChar].transform.localPosition = new Vector3(fX, fY, 0);
                        // Character art starts at the sprite index in charData column 0;
                        // UpdateLockCheck may swap it for the locked variant.
                        _sChar[i * _maxViewRowCnt + j2 + j * _maxViewOfChar] = UISpriteController.AddSprite(_objChar[i * _maxViewRowCnt + j2 + j * _maxViewOfChar], _smChar, UI_shop_character_0.info, CostumeItemData.charData[i * _maxViewRowCnt + j2 + j * _maxViewOfChar, 0], true);

                        // The lock mark sits 42 right of and 34 below the slot's position, scaled.
                        _objLock[i * _maxViewRowCnt + j2 + j * _maxViewOfChar].transform.localPosition = new Vector3(fX + 42 * MyUIScreen.scale, fY - 34 * MyUIScreen.scale, 0);
                        _sLock[i * _maxViewRowCnt + j2 + j * _maxViewOfChar] = UISpriteController.AddSprite(_objLock[i * _maxViewRowCnt + j2 + j * _maxViewOfChar], _smChar, UI_shop_character_0.info, 5, false);
                    }
                    // Slots step right by info[8,2] - 2 and lines step down by info[8,3] + 10,
                    // scaled; fX goes back to the line start after each line.
                    fX += (UI_shop_character_0.info[8,2]-2) * MyUIScreen.scale;
                }
                fX = fInitialX;

                fY -= (UI_shop_character_0.info[8,3]+10) * MyUIScreen.scale;
            }
        }

        _objCharCursor = new GameObject("Cursor");
        _objCharCursor.layer = _objLayer.layer;
        _objCharCursor.transform.parent = this.gameObject.transform;
        // The cursor's position on slot 2 is replaced when a character is selected, and
        // UpdateEquipCheck moves the mark in InitScene. Both lines still need at least three
        // character slots to exist.
        _objCharCursor.transform.localPosition = _objChar[2].transform.localPosition;
        _sCharCursor = UISpriteController.AddSprite(_objCharCursor, _smChar, UI_shop_character_0.info, 9, false);

        _objEquipChar = new GameObject("Equip check");
        _objEquipChar.layer = _objLayer.layer;
        _objEquipChar.transform.parent = this.gameObject.transform;
        Vector3 vNewPos = _objChar[1].transform.localPosition;
        float fNewX = vNewPos.x;
        float fNewY = _objChar[1].transform.localPosition.y;
        // Equip mark offset is 50 right and 40 down, scaled, at z -1; UpdateEquipCheck uses the
        // same offset.
        _objEquipChar.transform.localPosition = new Vector3(fNewX + 50 * MyUIScreen.scale, fNewY - 40 * MyUIScreen.scale, -1);
        _sEquipChar = UISpriteController.AddSprite(_objEquipChar, _smChar, UI_shop_character_0.info, 29, false);


        _objInfo = new GameObject("select char");
        _objInfo.layer = this.gameObject.layer;
        _objInfo.transform.parent = this.gameObject.transform;

        vNew = _objUI[(int)UIIndex.InfoBox].transform.localPosition;
        vNew.z = -2;
        _objInfo.transform.localPosition = vNew;
        // Info panel art index is charData column 0 plus twice _numOfChar, the same rule
        // UpdateCharInfomation uses; with 10 characters, base index b maps to b + 20.
        _spriteInfo = UISpriteController.AddSprite(_objInfo, _smUI, UI_shop_character_0.info, CostumeItemData.charData[0,0] + _numOfChar * 2, false);
														
		
		// The preview costume object is created once here; InitScene calls CopyTo on it with the
		// saved costume on every visit.
		_TempEquipCostume = new CEquipCostume();
		
	}
	
	/// <summary>
	/// Shows or hides the whole page. Before CreateUI has run (_objUI is null), only the GameObject
	/// is toggled. When showing, SetPage runs last and sets the Prev/Next arrows for the current
	/// page, because the loop above unhides both.
	/// </summary>
	public void SetActive(bool bActive)
    {
        if (_objUI != null)
        {
            for (int i = 0; i < _objUI.Length; ++i)
            {
                // InfoDescription gets a text mesh rather than a sprite, so its slot stays null
                // and is skipped.
                if (_sUI[i] != null)
                    UISpriteController.SetSpriteHidden(_sUI[i], !bActive);
            }
            UISpriteController.SetSpriteHidden(_spriteInfo, !bActive);

            if (bActive )
                SceneManager.script.textManager.ShowText(_objUI[(int)UIIndex.InfoDescription]);
            else
                SceneManager.script.textManager.HideText(_objUI[(int)UIIndex.InfoDescription]);
        }
        MyUtil.SetGameObjectActive(this.gameObject, bActive);

        if (_objUI != null)
        {
            if (bActive)
                SetPage(_currentPage);
        }
    }
	
	/// <summary>
	/// Runs each time the page opens. It builds the UI once, clears press and selection state,
	/// takes the saved charID as the confirmed equip and resets the flow to State.None. Then it
	/// shows page 1, the equip mark, the locks and the empty info panel; these refresh calls come
	/// last because they read the state set above.
	/// </summary>
	public void InitScene()
	{
		if (_objUI == null)
			CreateUI();
        
        // A fresh product holder for each visit; RecvCompletePurchaseInStore fills it.
        _CurrentProduct = new CProduct();
		
		// public
		
		// private
        _bPress = false;
        
		_bPressChar = false;
        // -1 means nothing is selected, so the first tap on any slot previews it rather than
        // equipping it.
        _currentSelectedChar = -1;
        _currentPressChar = -1;
        _reserveEquipChar = SaveData.myInfo.character.costumeInfo.charID;

        _reserveButton = UIIndex.Max;
        _bPressBack = false;
		
		
		_TempEquipCostume.CopyTo(SaveData.myInfo.character.costumeInfo);
		
		// network stuff
		SetState(State.None);

        SetPage(0);
        UpdateEquipCheck();
        UpdateLockCheck();
        UpdateCharInfomation(-1);
	}
	
	/// <summary>
	/// On leaving, restores the on-screen character to the saved costume and its idle action, so a
	/// preview from _TempEquipCostume doesn't stay visible.
	/// </summary>
	public void OutScene()
    {
        if (_objUI != null)
            SceneManager.script.textManager.HideText(_objUI[(int)UIIndex.InfoDescription]);
        SceneManager.script.character.SetCostume(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo);
        SceneManager.script.character.SetAction(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo, CharacterAction.Idle, true);
	}
    
    /// <summary>
    /// Removes the description text from the text manager; does nothing if CreateUI never ran.
    /// </summary>
    public void Destroy()
    {
        if (_objUI != null)
            SceneManager.script.textManager.RemoveText(_objUI[(int)UIIndex.InfoDescription]);
    }
	
	/// <summary>
	/// Stores the new state and runs its entry actions: popups, the loading indicator and the
	/// timeout flag. States that send a packet arm the timeout by recording Time.time, and states
	/// that show a result clear it. Some cases call SetState again, so the final _state can differ
	/// from newState. States without a case, such as ConfirmBuy or SendReqInAppBuy, are only
	/// recorded.
	/// </summary>
	private void SetState(State newState)
	{
		_state = newState;
        
		switch(_state)
		{
			case State.None:
				// Hides the loading indicator only when it is animating.
				if (_loadingController.bAni == true)
					_loadingController.SetActive(false);
				break;
				
			case State.ConfirmNotEnoughMoney:
				_bCheckTimeout = false;
				// show popup
				CPopupController.PushPopup(CPopupInfo.Index.ConfirmNotEnoughNetMoney);
				break;
				
			case State.ConfirmAlreadyHaveItem:
				_bCheckTimeout = false;
				CPopupController.PushPopup(CPopupInfo.Index.ConfirmAlreadyHaveItem);
				break;
				
			case State.BuyItemResult:
				_bCheckTimeout = false;
				// Maps the coin-buy reply code to a popup: 0 ConfirmBuyItem (or a notice for
				// temporary logins), 1 ConfirmAlreadyHaveItem, 2 ConfirmNotEnoughNetMoney, 3
				// ConfirmUnknownItem, 4 ConfirmDontPurchase; any other code gives UnknownError.
				if (_byServerResult==0)
				{
                    // Accounts where IsLoginTempUser is true get ShopHubLoginNotice instead of the
                    // plain confirmation; PopupResult can then send them to the title scene.
                    if (GalrarexHub.IsLoginTempUser())
                        CPopupController.PushPopup(CPopupInfo.Index.ShopHubLoginNotice);
                    else
					    CPopupController.PushPopup(CPopupInfo.Index.ConfirmBuyItem);
				}
				else if (_byServerResult==1)
				{
					CPopupController.PushPopup(CPopupInfo.Index.ConfirmAlreadyHaveItem);
				}
				else if (_byServerResult==2)
				{
					CPopupController.PushPopup(CPopupInfo.Index.ConfirmNotEnoughNetMoney);
				}
				else if (_byServerResult==3)
				{
					CPopupController.PushPopup(CPopupInfo.Index.ConfirmUnknownItem);
				}
				else if (_byServerResult==4)
				{
					CPopupController.PushPopup(CPopupInfo.Index.ConfirmDontPurchase);
				}
				else
				{
					CPopupController.PushPopup(CPopupInfo.Index.UnknownError);
				}
				break;
				
			case State.SendBuyItemPacket:
				_fSendPacketTime = Time.time;
				_bCheckTimeout = true;
				break;
				
			case State.SendEquipPacket:
				_fSendPacketTime = Time.time;
				_bCheckTimeout = true;
				break;
				
			case State.ConfirmTimeOut:
				_bCheckTimeout = false;
				_loadingController.SetActive(false);
                CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
				break;
                
            case State.FailConfirmPurchase:
                _bCheckTimeout = false;
                CPopupController.PushPopup(CPopupInfo.Index.PaidSystemError);
                break;
                
			case State.ConfirmPurchase:
				_bCheckTimeout = false;
                if( InAppPurchase.CanMakePurchase() )
                {
                    // Looks up the store product ID for the selected character, so
                    // _currentSelectedChar must be a valid index when this state is entered.
                    string sPID = CProductList.getAndroidPID(CostumeItemData.charProductID[_currentSelectedChar]);
                    // When both Document.bGoogleLebi and isGuestPlay are set, the store is not
                    // opened; the OfflineMenutouched popup lets the player log in or choose later.
                    if( Document.bGoogleLebi == true && Document.isGuestPlay == true )
                    {
                        _loadingController.SetActive(false);
                        CPopupController.PushPopup(CPopupInfo.Index.OfflineMenutouched);
                        break;
                    }
                    else
                    {
                        _loadingController.SetActive(true);
                        InAppPurchase.PurchaseItem(sPID);
                    }
                }
                else
                {
                    CPopupController.PushPopup(CPopupInfo.Index.PaidSystemError);
                    break;
                }
				break;
                
            case State.RecvConfirmInAppBuyAtServer:
                // Reply codes from ResultBuyCashItem: 0 finishes the transaction, 2 resends the
                // stored product and waits again, and 1 or any other code fails the purchase.
                switch(_byServerResult)
                {
                case 0: // 성공
                    RecvInAppPurchaseFinishTransaction();
                    break;
                    
                case 2: // 거래 실패 다시 시도해보려면 키페드를 닫아 주세요
                    {
                        CNetworkController.BeginSend(PacketMessageType.COMM_INAPP_APPLE_BUY, _CurrentProduct.ConvertToBuff());
                        SetState(State.SendReqInAppBuy);
                    }
                    break;
                    
                case 1: // 실패
                default:
                    RecvInAppPurchaseFail();
                    break;
                }
                break;
			
            case State.SetGoogleInAppType:
				// Hides the selection cursor, drops the pending timeout and the loading indicator,
				// then falls back to State.None so input works again.
				UISpriteController.HideSprite(_sCharCursor);
				_bCheckTimeout = false;
				
				if (_loadingController.bAni == true)
					_loadingController.SetActive(false);
				
				SetState(State.None);
				break;
				
			default:
				break;
		}
	}
	
	/// <summary>
	/// Order matters here: the timeout check runs first, so it fires even while popups or the
	/// loading indicator block input. For example, a buy sent at Time.time 10 with fLimitTime 5
	/// times out on the first frame after 15. Touches are skipped while a popup scene is on in a
	/// non-None state, while loading animates, or while a popup is shown, and only the first touch
	/// is read.
	/// </summary>
	private void Update() 
	{
		// The state test keeps ConfirmTimeOut from being entered again every frame; entering it
		// also clears _bCheckTimeout.
		if (Time.time - _fSendPacketTime > CNetwork.fLimitTime && _bCheckTimeout == true && _state != State.ConfirmTimeOut)
		{
			SetState(State.ConfirmTimeOut);
			return;
		}
		
		// current update 
		if (PopupSceneManager.bPopupSceneOn == true && _state != State.None)
            return;

        if ( (_loadingController.bAni == true || CPopupController.popupOn == true))
            return;

        if(Input.touchCount > 0)
        {
            switch(Input.GetTouch(0).phase)
            {
                case TouchPhase.Began:
                    InputPressHandler(Input.GetTouch(0).position);
                    break;
                    
                case TouchPhase.Moved:
                    InputMovedHandler(Input.GetTouch(0).position);
                    break;
                    
                case TouchPhase.Canceled:
                    InputCanceldHandler(Input.GetTouch(0).position);
                    break;
                    
                case TouchPhase.Ended:
                    InputEndedHandler(Input.GetTouch(0).position);
                    break;                    
            }
        }
	}

    /// <summary>
    /// On touch start, UI buttons are tested first (ray length 160) and win over characters; the
    /// character slots (length 100) are tested only when no button is hit. A hit button switches to
    /// its pressed sprite, the next table index, which the release paths undo with -1.
    /// </summary>
    private void InputPressHandler(Vector3 input)
    {
        Ray ray = _camera.ScreenPointToRay(input);
        RaycastHit hit;
        int nPickedIndex = -1;
        for (int i = 0; i < (int)UIIndex.Max; ++i)
        {
            // Elements without a BoxCollider are skipped, and the first hit in enum order wins.
            if (_objUI[i].GetComponent<BoxCollider>() != null &&
                _objUI[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 160) == true)
            {
                nPickedIndex = i;
                break;
            }
        }

        if (nPickedIndex != -1)
        {
            _bPress = true;
            _currentButton = (UIIndex)nPickedIndex;
            UISpriteController.ChangeSprite(_sUI[nPickedIndex],
                                            _smUI,
                                            UI_shop_character_0.info,
                                            _sUI[nPickedIndex].uiIndex + 1);
        }
        else
        {
            ray = _camera.ScreenPointToRay(input);
            nPickedIndex = -1;
            for (int i = 0; i < _objChar.Length; ++i)
            {
                if (_objChar[i].GetComponent<BoxCollider>() != null &&
                    _objChar[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 100) == true)
                {
                    nPickedIndex = i;
                    break;
                }
            }

            if(nPickedIndex != -1)
            {
                _bPressChar = true;
                _currentPressChar = nPickedIndex;
            }
        }
    }

    /// <summary>
    /// Drops a press as soon as the finger leaves the pressed button or slot and restores the
    /// button sprite, so a later Ended does nothing for it. Sliding onto a different button does
    /// not move the press to it.
    /// </summary>
    private void InputMovedHandler(Vector3 input)
    {
        if (_bPress == true)
        {
            Ray ray = _camera.ScreenPointToRay(input);
            RaycastHit hit;
            int nPickedIndex = -1;
            for (int i = 0; i < (int)UIIndex.Max; ++i)
            {
                if (_objUI[i].GetComponent<BoxCollider>() != null &&
                    _objUI[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 160) == true)
                {
                    nPickedIndex = i;
                    break;
                }
            }

            if (nPickedIndex == -1 || nPickedIndex != (int)_currentButton)
            {
                UISpriteController.ChangeSprite(_sUI[(int)_currentButton],
                                                _smUI,
                                                UI_shop_character_0.info,
                                                _sUI[(int)_currentButton].uiIndex - 1);
                _bPress = false;
                _currentButton = UIIndex.Max;
            }
        }
        else if (_bPressChar == true)
        {
            Ray ray = _camera.ScreenPointToRay(input);
            RaycastHit hit;
            int nPickedIndex = -1;
            for (int i = 0; i < _objChar.Length; ++i)
            {
                if (_objChar[i].GetComponent<BoxCollider>() != null &&
                    _objChar[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 100) == true)
                {
                    nPickedIndex = i;
                    break;
                }
            }

            if (nPickedIndex == -1 || nPickedIndex != _currentPressChar)
            {
                _bPressChar = false;
                _currentPressChar = -1;
            }
        }
    }

    /// <summary>
    /// Fires a button's action only when the finger is released over the same button it pressed.
    /// Button actions need a live connection; without one the button is reserved and a reconnect
    /// starts, and RecvRetryConnection replays Buy afterwards. The pressed sprite is restored
    /// whether or not the action ran.
    /// </summary>
    private void InputEndedHandler(Vector3 input)
    {
        if (_bPress == true)
        {
            Ray ray = _camera.ScreenPointToRay(input);
            RaycastHit hit;
            int nPickedIndex = -1;
            for (int i = 0; i < (int)UIIndex.Max; ++i)
            {
                if (_objUI[i].GetComponent<BoxCollider>() != null &&
                    _objUI[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 160) == true)
                {
                    nPickedIndex = i;
                    break;
                }
            }


            if (nPickedIndex != -1 && nPickedIndex == (int)_currentButton)
            {
                if (CNetworkController.IsConnected == false || CNetworkController.IsNetworkEnable == false)
                {
                    _reserveButton = _currentButton;
                    SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);
                }
                else
                {
                    // BG, InfoBox and InfoMoney fall to the default case and do nothing.
                    switch (_currentButton)
                    {
                        case UIIndex.Buy:
                            ProcessBuy();
                            break;

                        case UIIndex.Prev:
                            SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
                            // SetPage clamps the page, so Prev on page 0 or Next on the last page
                            // leaves the page where it is.
                            SetPage(_currentPage - 1);
                            break;

                        case UIIndex.Next:
                            SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
                            SetPage(_currentPage + 1);
                            break;

                        default:
                            break;
                    }
                }
            }

            UISpriteController.ChangeSprite(_sUI[(int)_currentButton],
                                            _smUI,
                                            UI_shop_character_0.info,
                                            _sUI[(int)_currentButton].uiIndex - 1);
            _bPress = false;
            _currentButton = UIIndex.Max;
        }
        else if (_bPressChar == true)
        {
            Ray ray = _camera.ScreenPointToRay(input);
            RaycastHit hit;
            int nPickedIndex = -1;
            for (int i = 0; i < _objChar.Length; ++i)
            {
                if (_objChar[i].GetComponent<BoxCollider>() != null &&
                    _objChar[i].GetComponent<BoxCollider>().Raycast(ray, out hit, 100) == true)
                {
                    nPickedIndex = i;
                    break;
                }
            }

            // A character counts as tapped only when the touch is released on the same slot where
            // it was pressed.
            if (nPickedIndex != -1 && nPickedIndex == _currentPressChar)
            {
                ProcessSelectChar();

                _bPressChar = false;
                _currentPressChar = -1;
            }
        }
    }

    /// <summary>
    /// A cancelled touch only undoes a button press; a character press is left as it is.
    /// </summary>
    private void InputCanceldHandler(Vector3 input)
    {
        if (_bPress == true)
        {
            UISpriteController.ChangeSprite(_sUI[(int)_currentButton],
                                                _smUI,
                                                UI_shop_character_0.info,
                                                _sUI[(int)_currentButton].uiIndex - 1);
            _bPress = false;
            _currentButton = UIIndex.Max;
        }
    }
	
	/// <summary>
	/// Refreshes the info area for character idx, or clears it when idx is negative. The negative
	/// path hides the panel art, Buy, the money icon and the cursor and shows a centered default
	/// message. Otherwise it shows the panel art, shows Buy only when the item isn't owned, writes
	/// the price and description, and moves the cursor onto the character's slot.
	/// </summary>
	private void UpdateCharInfomation(int idx)
    {
        if(idx < 0)
        {
            UISpriteController.HideSprite(_spriteInfo);
            UISpriteController.HideSprite(_sUI[(int)UIIndex.Buy]);
            UISpriteController.HideSprite(_sUI[(int)UIIndex.InfoBox]);
            UISpriteController.HideSprite(_sUI[(int)UIIndex.InfoMoney]);
            UISpriteController.HideSprite(_sCharCursor);

            SceneManager.script.textManager.SetTextConfig(new Color(0.43f,0.333333f,0.0549019f,1), TextAlignment.Center, TextAnchor.UpperCenter, TextManager.FontSize.Small);
            SceneManager.script.textManager.ShowText(_objUI[(int)UIIndex.InfoDescription]);
            // Wide screens use different coordinates and character size 32 for the default
            // message.
            if (Screen.width >= 1024)
            {
                SceneManager.script.textManager.ChangeTextMeshPosition(_objUI[(int)UIIndex.InfoDescription], new Vector3(169, -185, -1));
                SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, _objUI[(int)UIIndex.InfoDescription], LoadingOtherText.strMsg[(int)Document.currentLanguage, 1]);
                (_objUI[(int)UIIndex.InfoDescription].GetComponent("TextMesh") as TextMesh).characterSize = 32;
            }
            else
            {
                SceneManager.script.textManager.ChangeTextMeshPosition(_objUI[(int)UIIndex.InfoDescription], new Vector3(200, -230, -1));
                SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, _objUI[(int)UIIndex.InfoDescription], LoadingOtherText.strMsg[(int)Document.currentLanguage, 1]);
            }
        }
        else
        {
            string strText = string.Empty;

            UISpriteController.ShowSprite(_sUI[(int)UIIndex.InfoBox]);
            UISpriteController.ShowSprite(_spriteInfo);
            // Panel art index is charData column 0 plus 2 * _numOfChar; with 10 characters, base
            // 40 maps to 60.
            UISpriteController.ChangeSprite(_spriteInfo, _smUI, UI_shop_character_0.info, CostumeItemData.charData[idx,0] + (_numOfChar * 2));
                
            if (Document.myInvenCostume.IsEnableItem(eCostumeItemType.Char, idx) == true)
            {
                UISpriteController.HideSprite(_sUI[(int)UIIndex.Buy]);
            }
            else
            {
                UISpriteController.ShowSprite(_sUI[(int)UIIndex.Buy]);
            }
            
            // Column 1 selects the price kind: 0 shows the money icon and the coin price from
            // column 2; other values show a store price and hide the icon. The leading whitespace
            // leaves room for the icon, with wider padding for DE.
            if (CostumeItemData.charData[idx,1] == 0)   // 코인 구매
            {
                UISpriteController.ShowSprite(_sUI[(int)UIIndex.InfoMoney]);
				
                if (Document.currentLanguage == eLanguageType.TW || Document.currentLanguage == eLanguageType.CN) // 대만, 중국은 왼쪽으로 붙인다.
                    strText = "    " + CostumeItemData.charData[idx,2] + "\n" + CostumeItemData.charDescription[(int)Document.currentLanguage, idx];
                else if (Document.currentLanguage == eLanguageType.DE)
                    strText = " \t    " + CostumeItemData.charData[idx,2] + "\n" + CostumeItemData.charDescription[(int)Document.currentLanguage, idx];
				else
					strText = " \t  " + CostumeItemData.charData[idx,2]	+ "\n" + CostumeItemData.charDescription[(int)Document.currentLanguage, idx];
            }
            else
            {
                // The store price text comes from the product entry for this character; only the
                // Lebi price type converts it, and Dollar and Won use it as is.
                string strDollar = Document.appProduct.GetLocalPrice(CostumeItemData.charProductID[idx]);
                switch(Document.GetPriceType())
                {
                    case ePriceType.Dollar:
                        break;
                        
                    case ePriceType.Won:
                        break;
                        
                    case ePriceType.Lebi:
                        strDollar = CProductList.fromDollarToLebi(strDollar);
                        break;
                }
                    
                UISpriteController.HideSprite(_sUI[(int)UIIndex.InfoMoney]);
                strText = strDollar + "\n" + CostumeItemData.charDescription[(int)Document.currentLanguage, idx];
            }
            SceneManager.script.textManager.SetTextConfig(new Color(0.43f,0.333333f,0.0549019f,1), TextAlignment.Left, TextAnchor.UpperLeft, TextManager.FontSize.Small);

            if (Screen.width >= 1024)
            {
                // Narrow screens shift the text left by 10 * wScale and right by hHalfGap / 2;
                // both branches move it down by hHalfGap / 2 from -198.
                SceneManager.script.textManager.ChangeTextMeshPosition(_objUI[(int)UIIndex.InfoDescription], new Vector3(35, (-198 + MyUIScreen.hHalfGap/2.0f), -1));
                SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, _objUI[(int)UIIndex.InfoDescription], strText);
            }
            else
            {
                SceneManager.script.textManager.ChangeTextMeshPosition(_objUI[(int)UIIndex.InfoDescription], new Vector3(35 - 10 * MyUIScreen.wScale + MyUIScreen.hHalfGap/2.0f, (-198 + MyUIScreen.hHalfGap/2.0f), -1));
                SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, _objUI[(int)UIIndex.InfoDescription], strText);
            }

            UISpriteController.ShowSprite(_sCharCursor);
            UISpriteController.Transform(_sCharCursor, _objChar[idx].transform.localPosition);
        }
    }
	
	/// <summary>
	/// Clamps the page, rewrites the counter and shows only the arrows that lead somewhere. With 3
	/// pages, SetPage(5) becomes page 2, shows "3/3", shows Prev and hides Next; with a single page
	/// both arrows are hidden.
	/// </summary>
	private void SetPage(int page)
    {
        page = Mathf.Clamp(page, 0, _totalPage - 1);
        _currentPage = page;

        SceneManager.script.textManager.SetTextConfig(new Color(183/255.0f, 167/255.0f, 24/255.0f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSizeNum.Size10);
        SceneManager.script.textManager.ChangeText(_objPage, (_currentPage + 1).ToString() + "/" + _totalPage.ToString());

        if (_totalPage <= 1)
        {
            UISpriteController.HideSprite(_sUI[(int)UIIndex.Prev]);
            UISpriteController.HideSprite(_sUI[(int)UIIndex.Next]);
        }
        else if (_currentPage == 0)
        {
            UISpriteController.HideSprite(_sUI[(int)UIIndex.Prev]);
            UISpriteController.ShowSprite(_sUI[(int)UIIndex.Next]);
        }
        else if (_currentPage == _totalPage - 1)
        {
            UISpriteController.ShowSprite(_sUI[(int)UIIndex.Prev]);
            UISpriteController.HideSprite(_sUI[(int)UIIndex.Next]);
        }
        else
        {
            UISpriteController.ShowSprite(_sUI[(int)UIIndex.Prev]);
            UISpriteController.ShowSprite(_sUI[(int)UIIndex.Next]);
        }
    }
	
	/// <summary>
	/// Moves the equipped mark to the slot of the saved costume's charID, using the same offset as
	/// CreateUI; charID must be below _numOfChar.
	/// </summary>
	private void UpdateEquipCheck()
    {
        float fNewX, fNewY;
        Vector3 v = _objChar[SaveData.myInfo.character.costumeInfo.charID].transform.localPosition;
        fNewX = v.x;
        fNewY = _objChar[SaveData.myInfo.character.costumeInfo.charID].transform.localPosition.y;
        UISpriteController.Transform(_sEquipChar, new Vector3(fNewX + 50 * MyUIScreen.scale, fNewY - 40 * MyUIScreen.scale, -1));
    }
	
	/// <summary>
	/// Switches each character between its owned art (charData column 0, lock hidden) and its
	/// locked art (that index plus _numOfChar, lock shown), depending on the costume inventory.
	/// </summary>
	private void UpdateLockCheck()
    {
        for (int i = 0; i < CostumeItemData._maxChar; ++i)
        {
            if (Document.myInvenCostume.IsEnableItem(eCostumeItemType.Char, i) == true)
            {
                UISpriteController.HideSprite(_sLock[i]);
                UISpriteController.ChangeSprite(_sChar[i], _smChar, UI_shop_character_0.info, CostumeItemData.charData[i,0]);
            }
            else
            {
                UISpriteController.ShowSprite(_sLock[i]);
                UISpriteController.ChangeSprite(_sChar[i], _smChar, UI_shop_character_0.info, CostumeItemData.charData[i,0] + _numOfChar);
            }
        }
    }
	
	/// <summary>
	/// Two-tap flow. Tapping a new slot shows its info and previews it through _TempEquipCostume
	/// without touching the save; tapping the selected slot again equips it into the saved costume,
	/// but only when the inventory holds it. Taps on 3 then 3 preview and then equip; taps on 3
	/// then 5 preview both.
	/// </summary>
	private void ProcessSelectChar()
    {
        if (_currentPressChar == _currentSelectedChar)
        {
            if (Document.myInvenCostume.IsEnableItem(eCostumeItemType.Char, _currentPressChar) == true)
            {
                // Kept so that a reconnect during Back can apply this choice again.
                _reserveEquipChar = _currentPressChar;
                SaveData.myInfo.character.costumeInfo.PutOnChar(_currentPressChar);
                SceneManager.script.character.SetCostume(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo);
                SceneManager.script.character.SetAction(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo, CharacterAction.Idle, true);
                SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
                UpdateEquipCheck();
            }
        }
        else
        {
            UpdateCharInfomation(_currentPressChar);
			
            _TempEquipCostume.PutOnChar(_currentPressChar);

            SceneManager.script.character.SetCostume(SaveData.myInfo.character, _TempEquipCostume);
            SceneManager.script.character.SetAction(SaveData.myInfo.character, _TempEquipCostume, CharacterAction.Idle, true);
            SceneManager.script.audio.PlayUI(SoundUIIndex.CostumePreview);

            _currentSelectedChar = _currentPressChar;
        }
    }
	
	/// <summary>
	/// Buys _currentSelectedChar. Online play needs a live connection first. An owned item gets the
	/// already-have state, store-priced items (charData column 1 == 1) go to ConfirmPurchase, and
	/// coin items are checked against nNetworkMoney before a 3-byte buy packet is sent and the
	/// timeout is armed.
	/// </summary>
	private void ProcessBuy()
    {
		// 0. check connection
		if (Document.bOfflinePlay == false)
			if (CNetworkController.IsNetworkEnable == false || CNetworkController.IsConnected == false)
			{
				SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);
				return;
			}
		
        if (Document.myInvenCostume.IsEnableItem(eCostumeItemType.Char, _currentSelectedChar) == false)
        {
            if (CostumeItemData.charData[_currentSelectedChar,1] == 1)
            {
                SetState(State.ConfirmPurchase);
            }
            else
            {
                // The price in column 2 is checked locally, so a price equal to the balance
                // passes.
                if (CostumeItemData.charData[_currentSelectedChar,2] > SaveData.myInfo.nNetworkMoney)
                {
                    CPopupController.PushPopup(CPopupInfo.Index.ConfirmNotEnoughNetMoney);
                }
                else
                {
                    // send buy message
                    SetState(State.SendBuyItemPacket);
                    
                    // Packet: one type byte, then the character index as a UInt16 from
                    // CNetUtil.UInt16ToBytes; the SetState call above has already recorded the
                    // send time.
                    byte[] buff = new byte[3];
                    
                    int pos = 0;
                    buff[pos] = 1; // costume type == 1 for char
                    pos += 1;
                    
                    CNetUtil.UInt16ToBytes((ushort) _currentSelectedChar).CopyTo(buff, pos);
                    pos += 2;

                    CNetworkController.BeginSend(PacketMessageType.COMM_ITEM_BUY_COSTUME, buff);
                    
                    _loadingController.SetActive(true);
                }
            }
        }
        else
        {
            SetState(State.ConfirmAlreadyHaveItem);
            CPopupController.PushPopup(CPopupInfo.Index.ConfirmAlreadyHaveItem);
        }
    }
    
    /// <summary>
    /// Handles the coin-buy reply, whose byte 0 is the result code. On 0 it equips the character
    /// into the saved costume, adds it to the inventory, refreshes the info, equip mark and locks,
    /// and sends the charStatisticsData entry. SetState(BuyItemResult) then shows the popup for the
    /// code, so the popup comes after the refresh.
    /// </summary>
    public void BuyItemResult(byte[] buff)
	{
		int pos = 0;
		
		_bCheckTimeout = false;
		_loadingController.SetActive(false);
		
		_byServerResult = buff[pos];
		pos += 1;
		
		if (_byServerResult == 0)
		{
            SceneManager.script.audio.PlayUI(SoundUIIndex.Buy);
			SaveData.myInfo.character.costumeInfo.PutOnChar(_currentSelectedChar);	
            Document.myInvenCostume.AddItem(eCostumeItemType.Char, _currentSelectedChar);  // 아이템 추가
            UpdateCharInfomation(_currentSelectedChar);
			UpdateEquipCheck();
            UpdateLockCheck();

            GalrarexStatistic.Send(CostumeItemData.charStatisticsData[_currentSelectedChar,0],
                                    CostumeItemData.charStatisticsData[_currentSelectedChar,1],
                                    CostumeItemData.charStatisticsData[_currentSelectedChar,2]);
		}
		
		SetState(State.BuyItemResult);
	}
	
	/// <summary>
	/// Handles the equip reply to ProcessBack. On 0, SendMessageUpwards calls
	/// RecvCharacterCloseMessage on this object and its parents; 1 shows the unknown-item popup and
	/// any other code an unknown error.
	/// </summary>
	public void EquipItemResult(byte[] buff)
	{
		_loadingController.SetActive(false);
		if (buff[0] == 0)
		{			// normal
            base.SendMessageUpwards("RecvCharacterCloseMessage");
		}
		else if (buff[0] == 1)
		{			// not exist account number
			CPopupController.PushPopup(CPopupInfo.Index.ConfirmUnknownItem);
		}
		else
		{			// unknow reason
			CPopupController.PushPopup(CPopupInfo.Index.UnknownError);
		}
	}
	
	/// <summary>
	/// Reads the server's in-app confirmation: byte 0 is the result; on 0, bytes 1-4 hold the new
	/// money as an Int32, bytes 5-8 are skipped and byte 9 holds a type. Success applies the same
	/// equip, inventory and refresh steps as BuyItemResult, and the state change then chooses
	/// finish, resend or fail.
	/// </summary>
	public void ResultBuyCashItem(byte[] buff)
	{
		int pos = 0;
        int iType=0;
		
		_byServerResult = buff[pos];
		pos += 1;
		
		if (_byServerResult == 0)
		{
            // update money
            SaveData.myInfo.nNetworkMoney = CNetUtil.BytesToInt32(buff, pos);
            pos += 4;
            
            // skip 4byte
            pos += 4;
            
            iType = buff[pos];
            pos += 1;

            SceneManager.script.audio.PlayUI(SoundUIIndex.Buy);
			SaveData.myInfo.character.costumeInfo.PutOnChar(_currentSelectedChar);	
            Document.myInvenCostume.AddItem(eCostumeItemType.Char, _currentSelectedChar);  // 아이템 추가
            UpdateCharInfomation(_currentSelectedChar);
            UpdateEquipCheck();
            UpdateLockCheck();
		}
		
		SetState(State.RecvConfirmInAppBuyAtServer);
    }
	
	/// <summary>
	/// Leaves the page by sending the saved costume as an equip update. Without a connection it
	/// sets _bPressBack and starts a reconnect, and RecvRetryConnection resumes from there. The
	/// on-screen character is reset to the saved costume first, dropping any preview.
	/// </summary>
	public void ProcessBack()
	{
        if (CNetworkController.IsConnected == false || CNetworkController.IsNetworkEnable == false)
        {
            _bPressBack = true;
            _reserveButton = UIIndex.Max;
            SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);
        }
        else
        {
            SceneManager.script.character.SetCostume(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo);
            int pos = 0;

            // create message content
            int putOnCount = SaveData.myInfo.character.costumeInfo.GetPutOnItemCount();
            // Layout: UInt16 charID, one count byte, then a UInt16 for each positive costumeID
            // entry. The buffer fits only if GetPutOnItemCount equals the number of positive
            // entries; two worn items give 3 + 2*2 = 7 bytes.
            byte[] buff = new byte[3 + 2*putOnCount];

            CNetUtil.UInt16ToBytes((ushort) SaveData.myInfo.character.costumeInfo.charID).CopyTo(buff, pos);
            pos += 2;

            // The cast to byte keeps only the low 8 bits of the count.
            buff[pos] = (byte) putOnCount;
            pos += 1;

            for (int i = 0; i < SaveData.myInfo.character.costumeInfo.costumeID.Length; ++i)
            {
                if (SaveData.myInfo.character.costumeInfo.costumeID[i] > 0)
                {
                    CNetUtil.UInt16ToBytes((ushort) SaveData.myInfo.character.costumeInfo.costumeID[i]).CopyTo(buff, pos);
                    pos += 2;
                }
                    
            }

            // begin send
            CNetworkController.BeginSend(PacketMessageType.COMM_UPDATE_ITEM_EQUIP_COSTUME, buff);
            _loadingController.SetActive(true);

            // update state
            SetState(State.SendEquipPacket);
		}
	}
    
    /// <summary>
    /// Routes popup answers. Most confirmations reset to State.None so input resumes;
    /// CommErrorPacket with Ok and the login choices leave for the title scene.
    /// </summary>
    public void PopupResult(CPopup popup)
    {
        switch(popup.index)
        {
            case CPopupInfo.Index.CommErrorPacket:
                if (popup.result == CPopupInfo.Result.Ok)
                {
                    Document.bHubLogin = false;
                    Document.bOfflinePlay = false;
                    CNetworkController.Disconnect();
                    SceneManager.SetScene(SceneType.Title);
                }
                break;
                
            case CPopupInfo.Index.PaidSystemError:
            case CPopupInfo.Index.PaidAlreadyPaid:
            case CPopupInfo.Index.PaidCheckError:
            case CPopupInfo.Index.PaidWrongAppID:
            case CPopupInfo.Index.PaidWrongPID:
            case CPopupInfo.Index.PaidWrongUserInfo:
                    SetState(State.None);    
                break;
                
            case CPopupInfo.Index.ConfirmAlreadyHaveItem:    ////이미 소유하고 있는 아이템입니다.
            case CPopupInfo.Index.ConfirmBuyItem:
            case CPopupInfo.Index.ConfirmUnknownItem:    // 해당 다이아가 인벤토리에 없습니다. 업데이트 버전이 맞는지 확인하시기 바랍니다.
            case CPopupInfo.Index.ConfirmDontPurchase:
            case CPopupInfo.Index.UnknownError:
                SetState(State.None);
                break;
                
            case CPopupInfo.Index.ConfirmNotEnoughNetMoney:
                // Yes shows the loading indicator and requests in-app info from the server; the
                // state stays unchanged.
                if(popup.result == CPopupInfo.Result.Yes)
                {
                    _loadingController.SetActive(true);
                    CNetworkController.BeginSend(PacketMessageType.COMM_INAPP_INFO);
                }
                else
                {
                    SetState(State.None);
                }
                break;

            case CPopupInfo.Index.ShopHubLoginNotice:       // temp 로그인유져의 구매 안내 메시지
                if (popup.result == CPopupInfo.Result.HubLogin)
                {
                    Document.bHubLogin = true;
                    SceneManager.SetScene(SceneType.Title);
                }
                else
                {
                    SetState(State.None);
                }
                break;

            case CPopupInfo.Index.OfflineMenutouched:   // 오프라인모드 / 조건부 접근 안내.
                if (popup.result == CPopupInfo.Result.HubLogin)
                {
                    // Hides the page, disconnects, sets bConnectDuplication, logs out, closes all
                    // popup scenes and returns to the title; answers other than HubLogin and Later
                    // do nothing.
                    SetActive(false);

                    CNetworkController.Disconnect();
                    Document.bConnectDuplication = true;
                    GalrarexHub.Logout();

                    PopupSceneManager.AllPopupSceneOff();
                    SceneManager.SetScene(SceneType.Title);
                }
                else if(popup.result == CPopupInfo.Result.Later)
                {
                    SetState(State.None);
                }
                break;
                
        }
    }
    
    /// <summary>
    /// Called when a popup scene closes; puts the flow back to State.None.
    /// </summary>
    public void ReturnPopupScene()
    {
        SetState(State.None);
    }
	
    /// <summary>
    /// Network error during a request: disarms the timeout, hides loading and shows the timeout
    /// popup without changing _state.
    /// </summary>
    public void RecvNetworkError()
    {
        _bCheckTimeout = false;
        _loadingController.SetActive(false);
        CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
    }

    /// <summary>
    /// Resumes whatever was pending when the reconnect began. A Back re-equips _reserveEquipChar,
    /// refreshes the character and resends the equip packet; a reserved Buy runs ProcessBuy again;
    /// anything else returns to State.None. Both reserve flags are cleared afterwards.
    /// </summary>
    public void RecvRetryConnection()
    {
        if(_bPressBack)
        {
            SaveData.myInfo.character.costumeInfo.PutOnChar(_reserveEquipChar);
            SceneManager.script.character.SetCostume(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo);
            SceneManager.script.character.SetAction(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo, CharacterAction.Idle, true);
            ProcessBack();
        }
        else if (_reserveButton == UIIndex.Buy)
            ProcessBuy();
        else
            SetState(State.None);

        _bPressBack = false;
        _reserveButton = UIIndex.Max;
    }
    
    /// <summary>
    /// The store purchase succeeded: copies the product and, for the two Android app types listed,
    /// sends the buy request; any other app type only logs.
    /// </summary>
    public void RecvCompletePurchaseInStore(CProduct product)
    {
        SetState(State.SendReqInAppBuy);

        _CurrentProduct.Init();
        _CurrentProduct.Copy(product);
                
        if( Document.appType == eApplicationType.RealServer_Android_Free_Google ||
            Document.appType == eApplicationType.TestServer_Android_Free_Google)
        {
            CNetworkController.BeginSend(PacketMessageType.COMM_INAPP_GOOGLE_BUY_REQ, _CurrentProduct.ConvertToBuffGoogleVer());
        }
        else
        {
            MyDebugMsg.Log("[error] RecvCompletePurchaseInStore() >> unknown apptype ");
        }
    }
    
    public void RecvInAppPurchaseFail()
    {
        SetState(State.FailConfirmPurchase);
    }
    
    public void RecvInAppPurchaseCanceled()
    {
        SetState(State.None);
    }
    
    /// <summary>
    /// Finishes an in-app purchase based on the server's verdict in _byServerResult. It shows the
    /// matching popup (code 2 shows none) and sends statistics on 0, then calls iapBuyFinish in
    /// every case.
    /// </summary>
    public void RecvInAppPurchaseFinishTransaction()
    {
        
        _loadingController.SetActive(false);

        switch(_byServerResult)
        {
            case 0:     // 성공
                GalrarexStatistic.Send(CostumeItemData.charStatisticsData[_currentSelectedChar,0],
                                     CostumeItemData.charStatisticsData[_currentSelectedChar,1],
                                     CostumeItemData.charStatisticsData[_currentSelectedChar,2]);
                if (GalrarexHub.IsLoginTempUser())
                    CPopupController.PushPopup(CPopupInfo.Index.ShopHubLoginNotice);
                else
                    CPopupController.PushPopup(CPopupInfo.Index.ConfirmBuyItem);
                break;
                
            case 1:     // 이미 페이스북의 인앱결제를 통해 처리된 결제정보
                CPopupController.PushPopup(CPopupInfo.Index.PaidAlreadyPaid);
                break;
                
            case 2:     // 재시도
                break;
                
            case 3:     // 결제정보 검증 에러.
                CPopupController.PushPopup(CPopupInfo.Index.PaidCheckError);
                break;
                
            case 4:     // 앱아이디 다름
                CPopupController.PushPopup(CPopupInfo.Index.PaidWrongAppID);
                break;
                
            case 5:     // PID 다름
                CPopupController.PushPopup(CPopupInfo.Index.PaidWrongPID);
                break;
                
            case 6:     // 유저 정보 다름
                CPopupController.PushPopup(CPopupInfo.Index.PaidWrongUserInfo);
                break;
                
            default:    // 알수없는 오류.
                CPopupController.PushPopup(CPopupInfo.Index.UnknownError);
                break;
        }

        InAppManager.inAppUnityPlugin.iapBuyFinish();
    }
    
    /// <summary>
    /// Hides the cursor, then SetState clears the timeout and the loading indicator and returns to
    /// State.None.
    /// </summary>
    public void RecvInAppPurchaseGoogleInAppType()
    {
		UISpriteController.HideSprite(_sCharCursor);
        SetState(State.SetGoogleInAppType);
    }
}
