using UnityEngine;

public class PopupGameItemShop : MonoBehaviour {

    public Camera _camera;  // 몬스터 캐릭터 iTween 기능에 사용중이라 public
    public Camera _textCamera;
    public SpriteManager _sm2;
    public SpriteManager _sm1;

#if UNITY_IPHONE || UNITY_ANDROID
    public SpriteManager _sm1024bg;
#endif 

// 작성 편리를 위해 참고만 할 목록.
    private enum eButtonIdx
    {
        Back,
        Exchange,
        Buy,
        Slot1,
        Slot2,
        Slot3,
        Max
    }

    private enum eCommonIdx
    {
        BG,
        NetItemBG,
        MoneySymbol,
        PriceMoneySymbol,                           
        ItemInfo,    
        ItemCount0,
        ItemCount1,
        SelectCursor,
        BuyCursor,
        ItemInfoFree,
        ItemHideCount,
        Max
    }

    private enum eMoneyIdx
    {
        Money1,
        MoneyMax = Money1 + 8,
        Max
    }

    private enum eItemListStatus
    {
        EquipError,
        WithoutBuying,
        Max
    }

    // 변하지 않는다는 가정 하에 생성시키기만 하면 된다. 그러므로 페이지 개념은 필요하지 않다.
    private GameObject[] _objCostUI;
    private Sprite[] _sCostUI;
    private readonly int _nItemListMax = 12;


    private GameObject[] _objMyMoneyUI;
    private Sprite[] _sMyMoneyUI;

    private int _nCurrentItemListMax;
    private GameObject[] _objItemListUI;
    private Sprite[] _sItemListUI;
    private GameObject[] _objItemListStatusUI;
    private Sprite[] _sItemLisStatusUI;
    private GameObject[] _objItemCountUI;
    private Sprite[] _sItemCountUI;
    private GameObject _objInformationText;

    private GameObject[] _objCommonUI;
    private Sprite[] _sCommonUI;
    private string[] _strCommonUI = { "BG", "NetItemBG", "MoneySymbol", "PriceMoneySymbol", "ItemInfo", "ItemCount0", " ItemCount1", "SelectCursor", "BuyCursor", "ItemInfoFree", "ItemHideCount" };

#if UNITY_IPHONE || UNITY_ANDROID
    // 1024 대응 BG image
    private GameObject _obj1024BG;
    private Sprite _s1024BG;
#endif

    private GameObject[] _objButton;
    private Sprite[] _sButton;

    private eGameItemShopType _eShopType;
    private int _numItemPerLine = 6;

    // shop type에 따라 index 전환용
    private int[] _nMySlotItemList = { -1, -1, -1 };

	private int _currentPressItem;
	private int _currentSelectItem;
	private bool _bPressItemList;

    private PopupGameItemShop.eButtonIdx _reserveButton;    //retry connection 때 돌아가기용
    private PopupGameItemShop.eButtonIdx _currentButton;    // 내가 선택한 버튼. Back, Buy, Exchange, slot idx?
    private bool _bPressButton;
    private int _ListOffset;                                // network, single
    private uint _uItemPrice;
    
    private PopupGameItemShop.State _state;
    private byte _byServerResult;
    private byte _byRecvID;
    private byte _byItemCount;

    private bool _bWarningAni;
    private readonly float _fWarningAniDuration = 0.15f;
    private float _fWarningAniStart;

    private bool _bBuyingAni;
    private readonly float _fBuyingAniDuration = 0.2f;
    private float _fBuyingAniStart;

    public Loading _loadingController;
    private float _fSendPacketTime;
    private bool _bCheckTimeout;
    private bool _bClosePopup;



    public GameObject _objOtherUserEnter;

#region state
    private enum State
    {
        Menu,
        SendBuy,
        RecvBuy,
        SendEquip,
        RecvEquip,
        GoCoinShop,
        ConfirmTimeOut,
        Max
    }
#endregion

    // Use this for initialization
    private void Start () {
        
    }

    private void Awake()
    {
        _camera = GameObject.Find("PopupScene").camera;
        _textCamera = GameObject.Find("PopupScene/TextCamera").camera;
        _loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;

#if UNITY_IPHONE || UNITY_ANDROID
        if (Screen.width >= 1024)
        {
            _obj1024BG = new GameObject("BG1024");
            _obj1024BG.transform.parent = this.gameObject.transform;
            _obj1024BG.layer = this.gameObject.layer;
            _obj1024BG.transform.localPosition = new Vector3(0, 1, 1);
            _s1024BG = UISpriteController.AddSprite(_obj1024BG, _sm1024bg, UI_shop_bg_1024.info, 0, false);
            _s1024BG.SetSizeXY(MyUIScreen.width, MyUIScreen.height + 10);
        }
#endif

        #region Common
        _objCommonUI = new GameObject[(int)eCommonIdx.Max];
        _sCommonUI = new Sprite[(int)eCommonIdx.Max];

        for (int i = 0; i < (int)eCommonIdx.Max; ++i)
        {
            _objCommonUI[i] = new GameObject(_strCommonUI[i]);
            _objCommonUI[i].layer = this.gameObject.layer;          // popup 으로 묶기 위해 layer 를 작성하고 parent 와 같도록 해준다.
            _objCommonUI[i].transform.parent = this.gameObject.transform;
        }

        _objCommonUI[(int)eCommonIdx.BG].transform.localPosition = new Vector3(0, 1, 0);
        _sCommonUI[(int)eCommonIdx.BG] = UISpriteController.AddSprite(_objCommonUI[(int)eCommonIdx.BG], _sm1, UI_itemslot.info, 1, false);

        // item list 박스.
        _objCommonUI[(int)eCommonIdx.NetItemBG].transform.localPosition = new Vector3(-1, UI_itemslot.info[1, 3] / 2 * MyUIScreen.scale - (UI_itemslot.info[0, 3] / 2 + 1) * MyUIScreen.scale, 0);
        _sCommonUI[(int)eCommonIdx.NetItemBG] = UISpriteController.AddSprite(_objCommonUI[(int)eCommonIdx.NetItemBG], _sm1, UI_itemslot.info, 0, false);

        // price row
        Vector3 vPos;
        vPos = _objCommonUI[(int)eCommonIdx.BG].transform.localPosition;
        vPos.x -= 258 * MyUIScreen.scale;
        vPos.y -= (UI_itemslot.info[1, 3] / 2 - 92) * MyUIScreen.scale;

        _objCommonUI[(int)eCommonIdx.PriceMoneySymbol].transform.localPosition = vPos;
        _sCommonUI[(int)eCommonIdx.PriceMoneySymbol] = UISpriteController.AddSprite(_objCommonUI[(int)eCommonIdx.PriceMoneySymbol], _sm1, UI_itemslot.info, 10, false);
        
        // item info
        vPos = _objCommonUI[(int)eCommonIdx.BG].transform.localPosition;
        vPos.x -= 412 * MyUIScreen.scale;
        vPos.y -= 260 * MyUIScreen.scale;
        _objCommonUI[(int)eCommonIdx.ItemInfo].transform.localPosition = vPos;
        _sCommonUI[(int)eCommonIdx.ItemInfo] = UISpriteController.AddSprite(_objCommonUI[(int)eCommonIdx.ItemInfo], _sm2, UI_itemslot2.info, 15, false);

        _sCommonUI[(int)eCommonIdx.ItemCount0] = UISpriteController.AddSprite(_objCommonUI[(int)eCommonIdx.ItemCount0], _sm1, UI_itemslot.info, 21, false);
        _sCommonUI[(int)eCommonIdx.ItemCount1] = UISpriteController.AddSprite(_objCommonUI[(int)eCommonIdx.ItemCount1], _sm1, UI_itemslot.info, 21, false);
        
        // item select cursor
        _objCommonUI[(int)eCommonIdx.SelectCursor].transform.localPosition = new Vector3(0, 0, 0);
        _sCommonUI[(int)eCommonIdx.SelectCursor] = UISpriteController.AddSprite(_objCommonUI[(int)eCommonIdx.SelectCursor], _sm2, UI_itemslot2.info, 0, false);
        // item buy yellow cursor
        _objCommonUI[(int)eCommonIdx.BuyCursor].transform.localPosition = new Vector3(0, 0, 0);
        _sCommonUI[(int)eCommonIdx.BuyCursor] = UISpriteController.AddSprite(_objCommonUI[(int)eCommonIdx.BuyCursor], _sm2, UI_itemslot2.info, 0, false);
        // item free image
        vPos = _objCommonUI[(int)eCommonIdx.PriceMoneySymbol].transform.localPosition;
        vPos.x += (UI_itemslot.info[10, 2] / 2 + UI_itemslot.info[9, 2] / 2 + 4) * MyUIScreen.scale;
        _objCommonUI[(int)eCommonIdx.ItemInfoFree].transform.localPosition = vPos;
        _sCommonUI[(int)eCommonIdx.ItemInfoFree] = UISpriteController.AddSprite(_objCommonUI[(int)eCommonIdx.ItemInfoFree], _sm1, UI_itemslot.info, 9, false);
        // item hide label
        vPos = _objCommonUI[(int)eCommonIdx.BG].transform.localPosition;
        vPos.x -= 350 * MyUIScreen.scale;
        vPos.y -= 294 * MyUIScreen.scale;
        _objCommonUI[(int)eCommonIdx.ItemHideCount].transform.localPosition = vPos;
        _sCommonUI[(int)eCommonIdx.ItemHideCount] = UISpriteController.AddSprite(_objCommonUI[(int)eCommonIdx.ItemHideCount], _sm1, UI_itemslot.info, 34, false);
        #endregion Common

        #region Button
        _objButton = new GameObject[(int)eButtonIdx.Max];
        _sButton = new Sprite[(int)eButtonIdx.Max];

        // back button
        _objButton[(int)eButtonIdx.Back] = new GameObject("Back");
        _objButton[(int)eButtonIdx.Back].layer = this.gameObject.layer;
        _objButton[(int)eButtonIdx.Back].transform.parent = this.gameObject.transform;
        _objButton[(int)eButtonIdx.Back].transform.localPosition = new Vector3((UI_itemslot.info[1, 2] / 2 - UI_itemslot.info[2, 2] / 2 - 6) * MyUIScreen.scale, (UI_itemslot.info[1, 3] / 2 - UI_itemslot.info[2, 3] / 2 - 2) * MyUIScreen.scale, 0);
        _sButton[(int)eButtonIdx.Back] = UISpriteController.AddSprite(_objButton[(int)eButtonIdx.Back], _sm1, UI_itemslot.info, 2, true);

        (_objButton[(int)eButtonIdx.Back].GetComponent("BoxCollider") as BoxCollider).size += new Vector3(60 * MyUIScreen.scale, 60 * MyUIScreen.scale, 0);


        // buy button
        _objButton[(int)eButtonIdx.Buy] = new GameObject("Buy");
        _objButton[(int)eButtonIdx.Buy].layer = this.gameObject.layer;
        _objButton[(int)eButtonIdx.Buy].transform.parent = this.gameObject.transform;
        _objButton[(int)eButtonIdx.Buy].transform.localPosition = new Vector3((UI_itemslot.info[1, 2] / 2 - UI_itemslot.info[7, 2] / 2 - 8) * MyUIScreen.scale, (-UI_itemslot.info[1, 3] / 2 + UI_itemslot.info[7, 3] / 2 + 8) * MyUIScreen.scale, 0);
        _sButton[(int)eButtonIdx.Buy] = UISpriteController.AddSprite(_objButton[(int)eButtonIdx.Buy], _sm1, UI_itemslot.info, 7, true);


        // item equip slot1,2,3 
        vPos = _objCommonUI[(int)eCommonIdx.BG].transform.localPosition;
        vPos.x -= (UI_itemslot2.info[3, 2] + 16) * MyUIScreen.scale;
        vPos.y += 234 * MyUIScreen.scale;
        
        for (int i = 0; i < 3; ++i)
        {
            _objButton[(int)eButtonIdx.Slot1 + i] = new GameObject("Slot " + (i + 1));
            _objButton[(int)eButtonIdx.Slot1 + i].layer = this.gameObject.layer;
            _objButton[(int)eButtonIdx.Slot1 + i].transform.parent = this.gameObject.transform;
            _objButton[(int)eButtonIdx.Slot1 + i].transform.localPosition = new Vector3(vPos.x, vPos.y, 0);
            _sButton[(int)eButtonIdx.Slot1 + i] = UISpriteController.AddSprite(_objButton[(int)eButtonIdx.Slot1 + i], _sm2, UI_itemslot2.info, 3, true);

            vPos.x += (UI_itemslot2.info[3, 2] + 16) * MyUIScreen.scale;
        }

        // exchange button
        _objButton[(int)eButtonIdx.Exchange] = new GameObject("Exchange");
        _objButton[(int)eButtonIdx.Exchange].layer = this.gameObject.layer;
        _objButton[(int)eButtonIdx.Exchange].transform.parent = this.gameObject.transform;
        _objButton[(int)eButtonIdx.Exchange].transform.localPosition = new Vector3((-UI_itemslot.info[1, 2] / 2 + UI_itemslot.info[5, 2] / 2 + 6) * MyUIScreen.scale, (UI_itemslot.info[1, 3] / 2 - UI_itemslot.info[5, 3] / 2 - 6) * MyUIScreen.scale, 0);
        _sButton[(int)eButtonIdx.Exchange] = UISpriteController.AddSprite(_objButton[(int)eButtonIdx.Exchange], _sm1, UI_itemslot.info, 5, true);

        (_objButton[(int)eButtonIdx.Exchange].GetComponent("BoxCollider") as BoxCollider).size += new Vector3(160 * MyUIScreen.scale, 60 * MyUIScreen.scale, 0);
        #endregion Button
        #region Item price cost

        _objCostUI = new GameObject[(int)eMoneyIdx.Max];
        _sCostUI = new Sprite[(int)eMoneyIdx.Max];

        for (int i = 0; i < (int)eMoneyIdx.Max; ++i)
        {
            _objCostUI[i] = new GameObject("Item cost" + i.ToString());
            _objCostUI[i].layer = this.gameObject.layer;
            _objCostUI[i].transform.parent = this.gameObject.transform;
            _objCostUI[i].transform.localPosition = new Vector3(0, 0, 0);
            _sCostUI[i] = UISpriteController.AddSprite(_objCostUI[i], _sm1, UI_itemslot.info, 11, false);
        }
        #endregion Item price cost

        #region My money ui
        // money symbol
        vPos = _objButton[(int)eButtonIdx.Exchange].transform.localPosition;
        vPos.x += (UI_itemslot.info[5, 2] / 2 + UI_itemslot.info[10, 2] / 2) * MyUIScreen.scale;
        _objCommonUI[(int)eCommonIdx.MoneySymbol].transform.localPosition = vPos;
        _sCommonUI[(int)eCommonIdx.MoneySymbol] = UISpriteController.AddSprite(_objCommonUI[(int)eCommonIdx.MoneySymbol], _sm1, UI_itemslot.info, 10, false);


        _objMyMoneyUI = new GameObject[(int)eMoneyIdx.Max];
        _sMyMoneyUI = new Sprite[(int)eMoneyIdx.Max];

        for (int i = 0; i < (int)eMoneyIdx.Max; ++i)
        {
            _objMyMoneyUI[i] = new GameObject("my money" + i.ToString());
            _objMyMoneyUI[i].layer = this.gameObject.layer;
            _objMyMoneyUI[i].transform.parent = this.gameObject.transform;
            _objMyMoneyUI[i].transform.localPosition = new Vector3(0, 0, 0);
            _sMyMoneyUI[i] = UISpriteController.AddSprite(_objMyMoneyUI[i], _sm1, UI_itemslot.info, 11, false);
        }
        #endregion My money ui

        #region Item list
        // page == 0
        _objItemListUI = new GameObject[_nItemListMax];
        _sItemListUI = new Sprite[_nItemListMax];

        float i_y, i_x;
        Vector3 vInit;

        vInit = _objCommonUI[(int)eCommonIdx.BG].transform.localPosition;
        i_x = vInit.x - (UI_itemslot.info[1, 2] / 2 - 96) * MyUIScreen.scale;
        i_y = vInit.y + (UI_itemslot.info[1, 3] / 2 - 235) * MyUIScreen.scale;

        // 두줄 만들기
        for (int page = 0; page < 2; ++page)
        {
            // 각 줄당 최대 아이템 갯수만큼
            for (int idx=0; idx < _numItemPerLine; ++idx)
            {
                i_x += UI_itemslot2.info[15, 2] / 2 * MyUIScreen.scale;
                _objItemListUI[page * _numItemPerLine + idx] = new GameObject("slot item " + (page * _numItemPerLine + idx).ToString());
                _objItemListUI[page * _numItemPerLine + idx].layer = this.gameObject.layer;

                _objItemListUI[page * _numItemPerLine + idx].transform.parent = this.gameObject.transform;
                _objItemListUI[page * _numItemPerLine + idx].transform.localPosition = new Vector3(i_x, i_y, 0);
                _sItemListUI[page * _numItemPerLine + idx] = UISpriteController.AddSprite(_objItemListUI[page * _numItemPerLine + idx], _sm2, UI_itemslot2.info, 15 + page * _numItemPerLine + idx, true);

                i_x += (UI_itemslot2.info[15, 2] / 2 + 52) * MyUIScreen.scale;
            }
            
            i_x = vInit.x - (UI_itemslot.info[1, 2] / 2 - 96) * MyUIScreen.scale;
            i_y -= (UI_itemslot2.info[15, 3] + 74) * MyUIScreen.scale;
        }

        _objItemListStatusUI = new GameObject[_nItemListMax * 2];
        _sItemLisStatusUI = new Sprite[_nItemListMax * 2];

        for (int j = 0; j < _nItemListMax; ++j)
        {
            for (int idx = 0; idx < 2; ++idx)
            {
                _objItemListStatusUI[j * 2 + idx] = new GameObject("slot item list item status " + (j * 2 + idx).ToString());
                _objItemListStatusUI[j * 2 + idx].layer = this.gameObject.layer;
                _objItemListStatusUI[j * 2 + idx].transform.parent = this.gameObject.transform;
                _objItemListStatusUI[j * 2 + idx].transform.localPosition = _objItemListUI[j].transform.localPosition;
                _sItemLisStatusUI[j * 2 + idx] = UISpriteController.AddSprite(_objItemListStatusUI[j * 2 + idx], _sm2, UI_itemslot2.info, 1 + idx, false);
            }
        }
        #endregion Item list

        #region Item count ui
        _objItemCountUI = new GameObject[_nItemListMax *3];
        _sItemCountUI = new Sprite[_nItemListMax * 3];

        for (int i = 0; i < _nItemListMax; ++i)
        {
            _objItemCountUI[i * 3] = new GameObject("item count" + i.ToString());
            _objItemCountUI[i * 3].layer = this.gameObject.layer;
            _objItemCountUI[i * 3].transform.parent = this.gameObject.transform;
            _objItemCountUI[i * 3].transform.localPosition = new Vector3(0, 0, 0);
            _sItemCountUI[i * 3] = UISpriteController.AddSprite(_objItemCountUI[i * 3], _sm1, UI_itemslot.info, 4, false);
            _objItemCountUI[i * 3 + 1] = new GameObject("item count" + i.ToString());
            _objItemCountUI[i * 3 + 1].layer = this.gameObject.layer;
            _objItemCountUI[i * 3 + 1].transform.parent = this.gameObject.transform;
            _objItemCountUI[i * 3 + 1].transform.localPosition = new Vector3(0, 0, 0);
            _sItemCountUI[i * 3 + 1] = UISpriteController.AddSprite(_objItemCountUI[i * 3 + 1], _sm1, UI_itemslot.info, 21, false);
            _objItemCountUI[i * 3 + 2] = new GameObject("item count" + i.ToString());
            _objItemCountUI[i * 3 + 2].layer = this.gameObject.layer;
            _objItemCountUI[i * 3 + 2].transform.parent = this.gameObject.transform;
            _objItemCountUI[i * 3 + 2].transform.localPosition = new Vector3(0, 0, 0);
            _sItemCountUI[i * 3 + 2] = UISpriteController.AddSprite(_objItemCountUI[i * 3 + 2], _sm1, UI_itemslot.info, 21, false);
        }
        #endregion Item count ui
        #region Information text
        _objInformationText = new GameObject("item information");
        SceneManager.script.textManager.SetTextConfig(new Color(0f, 0f, 0f), TextAlignment.Left, TextAnchor.MiddleLeft, TextManager.FontSize.Small);
        SceneManager.script.textManager.AddTextMesh(_objInformationText, Document.currentLanguage, string.Empty, -272 + MyUIScreen.hHalfGap / 2, -280 + MyUIScreen.hHalfGap / 2);
        _objInformationText.layer = _textCamera.gameObject.layer;
        _objInformationText.transform.parent = this.gameObject.transform;
        #endregion Information text

        #region Other user enter
        vPos = _objCommonUI[(int)eCommonIdx.BG].transform.localPosition;
        vPos.x += 336 * MyUIScreen.scale;      //p_itemshop_text.png 참조
        vPos.y += 286 * MyUIScreen.scale;

        _objOtherUserEnter.transform.localPosition = vPos;
        _objOtherUserEnter.transform.localScale = new Vector3(MyUIScreen.scale, MyUIScreen.scale, 1);
        _objOtherUserEnter.SetActiveRecursively(false);
        #endregion Other user enter
    }

    private void OnApplicationQuit()
    {
    }

    private void SetState(PopupGameItemShop.State newState)
    {
        int i;
        if (_eShopType == eGameItemShopType.Network)
            i = CInvenSlotItemList._NetStartIndex;
        else
            i = CInvenSlotItemList._SingleStartIndex;

        _state = newState;
        _bCheckTimeout = false;

        switch (_state)
        {
            case PopupGameItemShop.State.SendBuy:
                // 구매 = send COMM_ITEM_BUY_SLOT
                byte[] netBuffer = new byte[1];

                _bCheckTimeout = true;
                _fSendPacketTime = Time.time;

                netBuffer[0] = (byte)(_currentSelectItem + i);
                _loadingController.SetActive(true);
                CNetworkController.BeginSend(PacketMessageType.COMM_ITEM_BUY_SLOT, netBuffer);
                break;

            case PopupGameItemShop.State.RecvBuy:
                // recv COMM_ITEM_BUY_SLOT
                _loadingController.SetActive(false);
                UpdateMyMoney(SaveData.myInfo.nNetworkMoney);
                if (_byServerResult == 0)                   // success.
                {
                    if (_currentSelectItem + i == _byRecvID)
                    {
                        Document.myInvenSlotItem.list[_currentSelectItem + i].remainCount = _byItemCount;
                        UpdateItemCount(_currentSelectItem, _currentSelectItem + i);
                    }

                    // 구매 가능/ 구매 불가는 그대로 되돌린다.!! 즁츱!
                    UpdateItemListStatus(PopupGameItemShop.eItemListStatus.WithoutBuying);
                    SceneManager.script.audio.PlayUI(SoundUIIndex.Buy);
                    StartBuyingAni();

                    //구매시 통계
                    GalrarexStatistic.Send(
                         CSlotItemInfo.statisticData[_currentSelectItem + i, (int)CSlotItemInfo.Para.number],
                         CSlotItemInfo.statisticData[_currentSelectItem + i, (int)CSlotItemInfo.Para.name],
                         CSlotItemInfo.statisticData[_currentSelectItem + i, (int)CSlotItemInfo.Para.kind]
                        );
                }
                else
                {
                    switch (_byServerResult)
                    {
                        case (byte)CNetwork.NetResult.Success:
                        case (byte)CNetwork.NetResult.FailEquip:
                            break;
                        case (byte)CNetwork.NetResult.NotEnoughMoney:
                            CPopupController.PushPopup(CPopupInfo.Index.ConfirmNotEnoughNetMoney);
                            break;
                        case (byte)CNetwork.NetResult.FailUnknownItem:
                            CPopupController.PushPopup(CPopupInfo.Index.ConfirmUnknownItem);
                            break;
                        case (byte)CNetwork.NetResult.FailInteraction:
                            CPopupController.PushPopup(CPopupInfo.Index.ConfirmDontPurchase);
                            break; 
                        case (byte)CNetwork.NetResult.FailMaxQuantity:
                            CPopupController.PushPopup(CPopupInfo.Index.ConfirmOverMaxQuantity);
                            break;
                        default:
                            CPopupController.PushPopup(CPopupInfo.Index.UnknownError);
                            break;
                    }
                }
                
                break;

            case PopupGameItemShop.State.SendEquip:
                _bCheckTimeout = true;
                _fSendPacketTime = Time.time;
                // 장착 = COMM_UPDATE_ITEM_EQUIP_SLOT : 게임 나갈때 자동으로 하기 때문에 수정만 해준다.
                break;

            case PopupGameItemShop.State.RecvEquip:
                _loadingController.SetActive(false);
                if (_byServerResult != 0)
                {
                    if (_byServerResult == (byte)CNetwork.NetResult.FailEquip)
                    {
                        CPopupController.PushPopup(CPopupInfo.Index.FailEquipItem);
                    }
                    else
                    {
                        CPopupController.PushPopup(CPopupInfo.Index.UnknownError);
                    }
                }
                else
                {
                    // 장착 완료. 게임아이템 리스트에 장착 결과를 반영시킨다.
                    Document.myGameSlotItem.SetCount(Document.myInvenSlotItem);
                    _bClosePopup = true;
                }
                break;

            case PopupGameItemShop.State.GoCoinShop:
                // COMM_INAPP_INFO, 코인 상점 이동
                _bCheckTimeout = true;
                _fSendPacketTime = Time.time;
                _loadingController.SetActive(true);

                CNetworkController.BeginSend(PacketMessageType.COMM_INAPP_INFO);
                break;

            case PopupGameItemShop.State.ConfirmTimeOut:
                _bCheckTimeout = false;
                _loadingController.SetActive(false);
                if (SceneManager.currentSC == SceneType.GameNetReadyRoom)
                    CPopupController.PushPopup(CPopupInfo.Index.NetworkErrorNotinsingle);
                else
                    CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
                break;
        }
    }

    private void InitPopupScene()
    {
        _bClosePopup = false;

        _camera = GameObject.Find("PopupScene").camera;
        _textCamera = GameObject.Find("PopupScene/TextCamera").camera;
        _loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;

        // shop type 에 따라 list start index 를 변경시켜준다.
        _eShopType = Document.eGameItemShopType;
        
        if (_eShopType == eGameItemShopType.Network)
            _ListOffset = CInvenSlotItemList._NetStartIndex;
        else
            _ListOffset = CInvenSlotItemList._SingleStartIndex;
        
        _loadingController.SetActive(false);
        UpdateMyMoney(SaveData.myInfo.nNetworkMoney);

        _sm2.gameObject.transform.localPosition = new Vector3(0, 0, -1);       // 일단 그려지기만 하면 알아서 해주므로.

        SetItemList(_eShopType);
        // 최대치 동일하므로 현재의 화면 반영 및 출력한다. 

        _currentPressItem = -1;
        _currentSelectItem = 0;
        UpdateCurrentSelectItem();

		_bPressItemList = false;
		_currentButton = PopupGameItemShop.eButtonIdx.Max;
		_reserveButton = PopupGameItemShop.eButtonIdx.Max;
		_bPressButton = false;
		_byServerResult = 0;
		_bWarningAni = false;

		if (Screen.width < 1024) {
			SceneManager.script.character.myCharCamera.enabled = false;
			GameObject.Find ("SpriteManager").camera.enabled = false;
		}
    
        SetState(PopupGameItemShop.State.Menu);
    }

    private void OutPopupScene()
    {
    	if (Screen.width < 1024) {
			SceneManager.script.character.myCharCamera.enabled = true;
			GameObject.Find ("SpriteManager").camera.enabled = true;
    	}

        _objInformationText.active = false;
    }

    private void Update()
    {
        if (_bClosePopup)
        {
            PopupSceneManager.OffPopupScene();
            return;
        }

        if (PopupSceneManager.currentPSC == PopupSceneType.CoinShop)
        {
            if(this.gameObject.active)
            {           //MyUtil.SetGameObjectActive 일반적 상황에선 common에서 이렇게 끄고 이 경우는 coin에서 이쪽의 함수를 콜하여 업데이트 함수는 돌게 된다. 그러므로 node꺼주고 다시 자신을 켜준다.
                MyUtil.SetGameObjectActive(this.gameObject, false);
                this.gameObject.active = true;
                _objInformationText.active = false;
            }
            return;
        }

        if (Time.time - _fSendPacketTime > CNetwork.fLimitTime && _bCheckTimeout && _state != State.ConfirmTimeOut)
        {
            SetState(State.ConfirmTimeOut);
            return;
        }

    	if (CPopupController.popupOn || _loadingController.bAni || PopupSceneManager.currentPSC != PopupSceneType.GameItemShop)
    		return;


        if (_bWarningAni && Time.time - _fWarningAniStart >= _fWarningAniDuration)
        {
            _bWarningAni = false;
            UpdateItemListStatus(eItemListStatus.WithoutBuying);
        }
        if (_bBuyingAni && Time.time - _fBuyingAniStart >= _fBuyingAniDuration)
        {
            StopBuyingAni();
            UpdateItemListStatus(eItemListStatus.WithoutBuying);
        }

        if (!Document.myTutorial.Status[0] && PopupSceneManager.currentPSC == PopupSceneType.GameItemShop)
        {
            Document.currentPopupTutorialID = 0;
            PopupSceneManager.OnPopupScene(PopupSceneType.Tutorial);
            return;
        }

        if(_loadingController.bAni)
            return;

        if (Input.touchCount > 0 && _state == State.Menu && !_bWarningAni)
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

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
            PopupSceneManager.OffPopupScene();
        }
    }

    private void InputPressResult(Vector3 input)
    {
        int i;
        Ray rayTouch;
        rayTouch = _camera.ScreenPointToRay(input);
        RaycastHit hitInfo;
       
        int idx = -1;
        for (i = (int)eButtonIdx.Back; i < (int)eButtonIdx.Max; ++i)
        {
            if ((_objButton[i].GetComponent("BoxCollider") as BoxCollider).Raycast(rayTouch, out hitInfo, 160))
            {
                idx = i;
                break;
            }
        }
        if (idx != -1)
        {
            _currentButton = (eButtonIdx)idx;
            if (_currentButton == PopupGameItemShop.eButtonIdx.Back || _currentButton == PopupGameItemShop.eButtonIdx.Buy || _currentButton == PopupGameItemShop.eButtonIdx.Exchange)
            {
                // 눌림 효과
                _bPressButton = true;
                _bPressItemList = false;
                UISpriteController.ChangeSprite(_sButton[idx], _sm1, UI_itemslot.info, _sButton[idx].uiIndex + 1);
            }
            else if (_currentButton >= PopupGameItemShop.eButtonIdx.Slot1 && _currentButton <= PopupGameItemShop.eButtonIdx.Slot3)
            {
                // 게임 슬롯 아이템 제거.
                _bPressButton = false;
                _bPressItemList = false;
                ProcessPressedGameSlotButton();
            }
            return;
        }
        else // 버튼에 해당하지 않았다면..
        {
            // button variable initiate
            _bPressButton = false;
            _currentButton = PopupGameItemShop.eButtonIdx.Max;

            // item list index 초기 값.
            _bPressItemList = false;
            _currentPressItem = -1;
            idx = -1;

            for (i = 0; i < _nCurrentItemListMax; ++i)
            {
                if ((_objItemListUI[i].GetComponent("BoxCollider") as BoxCollider).Raycast(rayTouch, out hitInfo, 160))
                {
                    idx = i;
                    break;
                }
            }

            if (idx != -1)
            {
                _currentPressItem = idx;

                _currentSelectItem = _currentPressItem;
                UpdateCurrentSelectItem();

                ProcessEquipSlotItem();

            }

            return;
        }
    }

    private void InputMovedResult(Vector3 input)
    {
        if (_bPressButton)
        {
            int i;
            Ray rayTouch;
            rayTouch = _camera.ScreenPointToRay(input);
            RaycastHit hitInfo;
            int idx = -1;
            for (i = (int)eButtonIdx.Back; i < (int)eButtonIdx.Max; ++i)
            {
                if ((_objButton[i].GetComponent("BoxCollider") as BoxCollider).Raycast(rayTouch, out hitInfo, 160))
                {
                    idx = i;
                    break;
                }
            }
            if (idx != -1 && idx == (int)_currentButton) return; //누르고 있는 중 누른 버튼 위에서만 살아난다.
            UISpriteController.ChangeSprite(_sButton[(int)_currentButton], _sm1, UI_itemslot.info, (_sButton[(int)_currentButton].uiIndex - 1));
            _bPressButton = false;
            _currentButton = eButtonIdx.Max;
        }
    }

    private void InputEndedResult(Vector3 input)
    {
        // button release effect
        if (_bPressButton)
        {
            int i;
            Ray rayTouch;
            rayTouch = _camera.ScreenPointToRay(input);
            RaycastHit hitInfo;
            int idx = -1;
            for (i = (int)eButtonIdx.Back; i < (int)eButtonIdx.Max; ++i)
            {
                if ((_objButton[i].GetComponent("BoxCollider") as BoxCollider).Raycast(rayTouch, out hitInfo, 160))
                {
                    idx = i;
                    break;
                }
            }
            if (idx != -1 && idx == (int)_currentButton)
            {
                UISpriteController.ChangeSprite(_sButton[(int)_currentButton], _sm1, UI_itemslot.info, (_sButton[(int)_currentButton].uiIndex - 1));
                _reserveButton = _currentButton;
                if (!CNetworkController.IsConnected || !CNetworkController.IsNetworkEnable)
                {
                    if (SceneManager.currentSC == SceneType.GameNetReadyRoom)
                        CPopupController.PushPopup(CPopupInfo.Index.NetworkErrorInBattle);
                    else
                        SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);
                    _bPressButton = false;
                    _currentButton = eButtonIdx.Max;
                    return;
                }
                if (_currentButton == PopupGameItemShop.eButtonIdx.Buy)
                {
                    SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
                    ProcessBuySlotItem();
                }
                else if (_currentButton == PopupGameItemShop.eButtonIdx.Exchange)
                {
                    SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
                    SetState(PopupGameItemShop.State.GoCoinShop);
                }
                else if (_currentButton == PopupGameItemShop.eButtonIdx.Back)
                {
                    SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
                    ProcessPressedBackButton();
                }
            }
            _bPressButton = false;
            _currentButton = eButtonIdx.Max;
        }
    }

    private void InputCanceledResult ()
    {
        if (_bPressButton)
        {
            UISpriteController.ChangeSprite(_sButton[(int)_currentButton], _sm1, UI_itemslot.info, (_sButton[(int)_currentButton].uiIndex - 1));
            _bPressButton = false;
            _currentButton = eButtonIdx.Max;
        }
    }

    private void UpdateSlotItemCost(int cost)
    {
        if(cost == 0)       // 무료 아이템.
        {
            for (int i=0; i<(int)eMoneyIdx.Max;++i)
            {
                UISpriteController.HideSprite(_sCostUI[i]);
            }
            UISpriteController.ShowSprite(_sCommonUI[(int)eCommonIdx.ItemInfoFree]);
        }
        else if(cost > 0)   // 유료 아이템.
        {
            for (int i = 0; i < (int)eMoneyIdx.Max; ++i)
            {
                UISpriteController.ShowSprite(_sCostUI[i]);
            }
            UISpriteController.HideSprite(_sCommonUI[(int)eCommonIdx.ItemInfoFree]);
            UISpriteController.DrawNumber(cost, _sm1, _sCostUI, (int)eMoneyIdx.Money1, (int)eMoneyIdx.MoneyMax, UI_itemslot.info, 11, _objCommonUI[(int)eCommonIdx.PriceMoneySymbol].transform.localPosition.x + UI_itemslot.info[10, 2] / 2 * MyUIScreen.scale, _objCommonUI[(int)eCommonIdx.PriceMoneySymbol].transform.localPosition.y, -4, eNumberAlign.Left);
        }
    }

    private void UpdateSlotItemBuyQuantity (int count, bool bInfinity)
    {
        if (bInfinity)
            for (int i = (int)eCommonIdx.ItemCount0; i <= (int)eCommonIdx.ItemCount1; ++i)
            {
                UISpriteController.HideSprite(_sCommonUI[i]);
            }
        else
        {
            Vector3 vPos;
            vPos = _objCommonUI[(int)eCommonIdx.ItemInfo].transform.localPosition;
            vPos.x += (UI_itemslot2.info[15, 2] / 2 + 30)*MyUIScreen.scale;      //p_itemshop_text.png 참조
            vPos.y -= (30)*MyUIScreen.scale;
            UISpriteController.DrawNumber(count, _sm1, _sCommonUI, (int)eCommonIdx.ItemCount0, (int)eCommonIdx.ItemCount1, UI_itemslot.info, 21, vPos.x, vPos.y, 0, eNumberAlign.Left);
        }
    }

    private void UpdateMyMoney(int money)
    {
        UISpriteController.DrawNumber(money, _sm1, _sMyMoneyUI, (int)eMoneyIdx.Money1, (int)eMoneyIdx.MoneyMax, UI_itemslot.info, 11, _objCommonUI[(int)eCommonIdx.MoneySymbol].transform.localPosition.x + UI_itemslot.info[10, 2] / 2 * MyUIScreen.scale, _objCommonUI[(int)eCommonIdx.MoneySymbol].transform.localPosition.y, -4, eNumberAlign.Left);
    }

    private void SetItemList(eGameItemShopType type)
    {
        int i, j;

        #region Reset
        for (i = 0; i < _nItemListMax; ++i)
        {
            UISpriteController.HideSprite(_sItemListUI[i]);
            UISpriteController.HideSprite(_sItemCountUI[i * 3]);
            UISpriteController.HideSprite(_sItemCountUI[i * 3 + 1]);
            UISpriteController.HideSprite(_sItemCountUI[i * 3 + 2]);
        }
        for (i = 0; i < _nItemListMax; ++i)
        {
            for (j = 0; j < 2; ++j)
            {
                UISpriteController.HideSprite(_sItemLisStatusUI[i * 2 + j]);
            }
        }
        for (i = (int)eButtonIdx.Slot1; i <= (int)eButtonIdx.Slot3; ++i)
        {
            UISpriteController.HideSprite(_sButton[i]);
        }

        _objInformationText.active = true;

        UISpriteController.HideSprite(_sCommonUI[(int)eCommonIdx.BuyCursor]);
        UISpriteController.HideSprite(_sCommonUI[(int)eCommonIdx.SelectCursor]);

        #endregion Reset
        #region Set List
        if (type == eGameItemShopType.Network)
        {
            _nCurrentItemListMax = _nItemListMax;
            // Item list
            for (i = 0; i < _nItemListMax; ++i)
            {
                UISpriteController.ShowSprite(_sItemListUI[i]);
                UISpriteController.ChangeSprite(_sItemListUI[i], _sm2, UI_itemslot2.info, 15 + CSlotItemInfo.info[i + _ListOffset, (int)CSlotItemInfo.Para.Image]);
                UpdateItemCount(i, CInvenSlotItemList._NetStartIndex + i);
            }

            // common network ui
            UISpriteController.ShowSprite(_sCommonUI[(int)eCommonIdx.NetItemBG]);
            // equipping slot
            for (i = 0; i < 3; ++i)
            {
                UISpriteController.ShowSprite(_sButton[(int)eButtonIdx.Slot1 + i]);
            }

            // get my equip slot item for shop
            for (i = 0; i < 3; ++i)
            {
                _nMySlotItemList[i] = Document.myGameSlotItem.list[CGameSlotItemList._NetStartIndex + i].id;
            }
        }
        else // private
        {
            _nCurrentItemListMax = 7;
            // Item list
            for (i = 0; i < _nCurrentItemListMax; ++i)
            {
                UISpriteController.ShowSprite(_sItemListUI[i]);
                UISpriteController.ChangeSprite(_sItemListUI[i], _sm2, UI_itemslot2.info, 15 + CSlotItemInfo.info[i + _ListOffset, (int)CSlotItemInfo.Para.Image]);
                UpdateItemCount(i, CInvenSlotItemList._SingleStartIndex + i);
            }

            // common private ui
            UISpriteController.HideSprite(_sCommonUI[(int)eCommonIdx.NetItemBG]);

            // equipping slot
            for (i = 0; i < 3; ++i)
            {
                UISpriteController.HideSprite(_sButton[(int)eButtonIdx.Slot1 + i]);
            }
            UISpriteController.ShowSprite(_sButton[(int)eButtonIdx.Slot2]);

            for (i = 0; i < 3; ++i)
            {
                _nMySlotItemList[i] = -1;
            }
            _nMySlotItemList[0] = Document.myGameSlotItem.list[CGameSlotItemList._SingleStartIndex].id;
        }
        // 해당 아이템 리스트 표시
        UpdateGameItemList(type);
        // 등록된 아이템 중 해당 리스트의 아이템 표시.
        UpdateItemList();
        // 구매 가능/ 구매 불가는 그대로 되돌린다.!! 즁츱!
        UpdateItemListStatus(eItemListStatus.WithoutBuying);

        #endregion Set List
    }

    private void UpdateItemCount(int listIndex, int infoIndex)
    {
        UISpriteController.ShowSprite(_sItemCountUI[listIndex * 3]);
        UISpriteController.ShowSprite(_sItemCountUI[listIndex * 3 + 1]);
        UISpriteController.ShowSprite(_sItemCountUI[listIndex * 3 + 2]);
        // sprite split index 에서 minus count sprite index 출력 추가.
        float width;
        Vector3 vPos;
        if (CSlotItemInfo.info[infoIndex, (int)CSlotItemInfo.Para.HideCount] == 1)
        {
            UISpriteController.ChangeSprite(_sItemCountUI[listIndex * 3], _sm1, UI_itemslot.info, 31);
            UISpriteController.Transform(_sItemCountUI[listIndex * 3], new Vector3(_objItemListUI[listIndex].transform.localPosition.x, _objItemListUI[listIndex].transform.localPosition.y - 66 * MyUIScreen.scale, 0));
            UISpriteController.HideSprite(_sItemCountUI[listIndex * 3 + 1]);
            UISpriteController.HideSprite(_sItemCountUI[listIndex * 3 + 2]);
        }
        else
        {
            width = UISpriteController.GetNumberWidth(Document.myInvenSlotItem.list[infoIndex].remainCount, UI_itemslot.info, 21);
            width += UI_itemslot.info[4, 2] * MyUIScreen.scale;

            vPos = _objItemListUI[listIndex].transform.localPosition;
            vPos.x -= width / 2 - UI_itemslot.info[4, 2] / 2 * MyUIScreen.scale;       //p_itemshop_text.png 참조
            vPos.y = _objItemListUI[listIndex].transform.localPosition.y - 66 * MyUIScreen.scale;

            UISpriteController.ChangeSprite(_sItemCountUI[listIndex * 3], _sm1, UI_itemslot.info, 4);
            UISpriteController.Transform(_sItemCountUI[listIndex * 3], vPos);
            UISpriteController.DrawNumber(Document.myInvenSlotItem.list[infoIndex].remainCount, _sm1, _sItemCountUI, listIndex * 3 + 1, listIndex * 3 + 2, UI_itemslot.info, 21, vPos.x + UI_itemslot.info[4, 2] / 2 * MyUIScreen.scale, vPos.y, 0, eNumberAlign.Left);
        }
    }

    private void UpdateItemListStatus(eItemListStatus status)
    {
        int i;

        if (status == eItemListStatus.EquipError)
        {
            _bWarningAni = true;
            _fWarningAniStart = Time.time;

            for (i = 0;i < _nCurrentItemListMax;++i)
            {
                if ((Document.myInvenSlotItem.list[_ListOffset + i].remainCount == 0) && (CSlotItemInfo.info[_ListOffset + i, (int)CSlotItemInfo.Para.HideCount] == 0))
                {   // 0개 이거나 아이템 정보가 존재하지 않음
                    UISpriteController.HideSprite(_sItemLisStatusUI[i * 2]);
                }
                else
                {   // 1개 이상 , 가질 수 있는 아이템 존재
                    int j;
                    bool bFind = false;
                    for (j = 0; j < 3; ++j)
                    {
                        if (_nMySlotItemList[j] == _ListOffset + i)
                        {
                            bFind = true;
                            break;
                        }
                    }
                    
                    if (bFind)  // 가지고 있으면 구매 불가
                        UISpriteController.HideSprite(_sItemLisStatusUI[i * 2]);
                    else        // 보유중이지 않은 아이템 구매 가능
                        UISpriteController.ShowSprite(_sItemLisStatusUI[i * 2]);
                }
            }
        }
        else if(status == eItemListStatus.WithoutBuying)
        {   
            // 아이템은 하나씩만 가질 수 있으므로 이전 정보에서 그대로 표시만 바꿔준다.
            for (i=0;i<_nCurrentItemListMax;++i)
            {
                UISpriteController.HideSprite(_sItemLisStatusUI[i * 2]);

                if ((Document.myInvenSlotItem.list[_ListOffset + i].remainCount == 0) && (CSlotItemInfo.info[_ListOffset + i, (int)CSlotItemInfo.Para.HideCount] == 0))
                {   // 0개 이거나 아이템 정보가 존재하지 않음
                    UISpriteController.ShowSprite(_sItemLisStatusUI[i * 2 + 1]);
                }
                else
                {   // 1개 이상
                    UISpriteController.HideSprite(_sItemLisStatusUI[i * 2 + 1]);
                }
            }
        }
    }

    private void StartBuyingAni()
    {
        _bBuyingAni = true;
        _fBuyingAniStart = Time.time;

        UISpriteController.ShowSprite(_sCommonUI[(int)eCommonIdx.BuyCursor]);
        UISpriteController.HideSprite(_sCommonUI[(int)eCommonIdx.SelectCursor]);
        Vector3 pos = _objItemListUI[_currentSelectItem].transform.localPosition;
        pos.z = 1;
        UISpriteController.Transform(_sCommonUI[(int)eCommonIdx.BuyCursor], pos);
    }

    private void StopBuyingAni()
    {
        _bBuyingAni = false;
        UISpriteController.HideSprite(_sCommonUI[(int)eCommonIdx.BuyCursor]);
        UISpriteController.ShowSprite(_sCommonUI[(int)eCommonIdx.SelectCursor]);
        SetState(PopupGameItemShop.State.Menu);
    }

    /// <summary>
    ///    adjust item list and  check has same sloat item
    ///    if have overlap sloat item then change sprite
    /// </summary>
    private void UpdateItemList()
    {
        int i, j;
        bool bFind = false;
        for (i = 0; i < _nCurrentItemListMax; ++i)
        {
            bFind = false;
            for (j = 0; j < 3; ++j)
            {
                if (_nMySlotItemList[j] == _ListOffset+i)
                {
                    bFind = true;
                    break;
                }
            }

            if (bFind)         // 보유중.
            {
                UISpriteController.ChangeSprite(_sItemListUI[i], _sm2, UI_itemslot2.info, CSlotItemInfo.info[i + _ListOffset, (int)CSlotItemInfo.Para.Image] + 27);
            }
            else
            {                  // 미보유 아이템.
                UISpriteController.ChangeSprite(_sItemListUI[i], _sm2, UI_itemslot2.info, CSlotItemInfo.info[i + _ListOffset, (int)CSlotItemInfo.Para.Image] + 15);
            }
        }
    }

    private void UpdateInformation(int index)
    {
        int startOffset;
        if (_eShopType == eGameItemShopType.Network)
            startOffset = CInvenSlotItemList._NetStartIndex;
        else
            startOffset = CInvenSlotItemList._SingleStartIndex;

        // buy button active check
        if (CSlotItemInfo.info[index + startOffset, (int)CSlotItemInfo.Para.HideCount] == 0)
        {
            UISpriteController.ShowSprite(_sButton[(int)eButtonIdx.Buy]);
            UISpriteController.HideSprite(_sCommonUI[(int)eCommonIdx.ItemHideCount]);
        }
        else
        {
            UISpriteController.HideSprite(_sButton[(int)eButtonIdx.Buy]);
            UISpriteController.ShowSprite(_sCommonUI[(int)eCommonIdx.ItemHideCount]);
        }
        // static ui
        UpdateSlotItemCost(CSlotItemInfo.info[index + startOffset,(int)CSlotItemInfo.Para.Cost]);

        if (CSlotItemInfo.info[index + startOffset, (int)CSlotItemInfo.Para.HideCount] == 0)
        {
            UpdateSlotItemBuyQuantity(CSlotItemInfo.info[index + startOffset, (int)CSlotItemInfo.Para.BuyQuantity], false);
        }else
            UpdateSlotItemBuyQuantity(CSlotItemInfo.info[index + startOffset, (int)CSlotItemInfo.Para.BuyQuantity], true);

        // item info
        UISpriteController.ChangeSprite(_sCommonUI[(int)eCommonIdx.ItemInfo], _sm2, UI_itemslot2.info, 15 + CSlotItemInfo.info[index + startOffset,(int)CSlotItemInfo.Para.Image]);
        SceneManager.script.textManager.SetTextConfig(new Color(0f, 0f, 0f), TextAlignment.Left, TextAnchor.MiddleLeft, TextManager.FontSize.Small);
        SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, _objInformationText,
            CSlotItemInfo.description1[(int)Document.currentLanguage, index + startOffset]+ "\n" +
            CSlotItemInfo.description2[(int)Document.currentLanguage, index + startOffset]
            );
    }
    
    private void UpdateCurrentSelectItem()
    {
        UISpriteController.ShowSprite(_sCommonUI[(int)eCommonIdx.SelectCursor]);
        UISpriteController.Transform(_sCommonUI[(int)eCommonIdx.SelectCursor], _objItemListUI[_currentSelectItem].transform.localPosition);
        UpdateInformation(_currentSelectItem);
    }

    private void UpdateGameItemList(eGameItemShopType type)
    {
        int i;
        
        if (type == eGameItemShopType.Network)
        {
            for (i = 0; i < 3; ++i)
            {
                if (_nMySlotItemList[i] != -1 && _nMySlotItemList[i] >= CSlotItemInfo.nStartNetItemID )
                {
                    UISpriteController.ShowSprite(_sButton[(int)eButtonIdx.Slot1 + i]);
                    UISpriteController.ChangeSprite(_sButton[(int)eButtonIdx.Slot1 + i], _sm2, UI_itemslot2.info, 3 + CSlotItemInfo.info[_nMySlotItemList[i], (int)CSlotItemInfo.Para.Image]);
                }
                else
                    UISpriteController.HideSprite(_sButton[(int)eButtonIdx.Slot1 + i]);
            }
        }
        else if (type == eGameItemShopType.Single)
        {
            if (_nMySlotItemList[0] != -1 && _nMySlotItemList[0]>=CSlotItemInfo.nStartSingleItemID)
            {
                UISpriteController.ShowSprite(_sButton[(int)eButtonIdx.Slot2]);
                UISpriteController.ChangeSprite(_sButton[(int)eButtonIdx.Slot2], _sm2, UI_itemslot2.info, 3 + CSlotItemInfo.info[_nMySlotItemList[0], (int)CSlotItemInfo.Para.Image]);
            }
            else
                UISpriteController.HideSprite(_sButton[(int)eButtonIdx.Slot2]);
        }
    }

    private void ProcessEquipSlotItem()
    {
        int i = 0;
        int k;
        bool bFind = false;

        if (_eShopType == eGameItemShopType.Network)
            i = CInvenSlotItemList._NetStartIndex;
        else
            i = CInvenSlotItemList._SingleStartIndex;

        if (Document.myInvenSlotItem.list[_currentSelectItem + i].remainCount > 0 || CSlotItemInfo.info[Document.myInvenSlotItem.list[_currentSelectItem + i].id, (int)CSlotItemInfo.Para.HideCount] == 1)
        {
            int nMinus = 0;
            if (_eShopType == eGameItemShopType.Network)
                nMinus = 3;
            else
                nMinus = 1;

            for (k = 0; k < nMinus; ++k)
            {
                if (_nMySlotItemList[k] != -1)
                {
                    if (_nMySlotItemList[k] == Document.myInvenSlotItem.list[_currentSelectItem + i].id)
                    {
                        // 슬롯 장착 해제 가능
                        SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
                        bFind = true;
                        _nMySlotItemList[k] = -1;
                        UpdateGameItemList(_eShopType);
                        UpdateItemList();
                        UpdateItemListStatus(eItemListStatus.WithoutBuying);
                        break;
                    }
                }
            }
            if (!bFind)     //이미 있지 않았으니, 해당 슬롯의 장착.
            {
                for (k = 0; k < nMinus; ++k)
                {
                    if (_nMySlotItemList[k] == -1)
                        break;
                }

                if (k == nMinus)    //비어있는곳 없으니 빠꾸
                {
                    // 슬롯 장착 불가능 시점.
                    SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
                    UpdateItemListStatus(eItemListStatus.EquipError);
                }
                else
                {
                    SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
                     //비어있는곳 찾았다. 거기 박음
                    _nMySlotItemList[k] = Document.myInvenSlotItem.list[_currentSelectItem + i].id;
                    UpdateGameItemList(_eShopType);
                    UpdateItemList();
                }
            }
        }
        else
        {
            // 구매 불가, 장착 불가능 시점.
            SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
        }
    }

    private void ProcessBuySlotItem()
    {
        int idx = 0; 
        if (_eShopType == eGameItemShopType.Network)
            idx = CInvenSlotItemList._NetStartIndex;
        else
            idx = CInvenSlotItemList._SingleStartIndex;

        if ((Document.myInvenSlotItem.list[_currentSelectItem + idx].remainCount + CSlotItemInfo.info[_currentSelectItem + idx, (int)CSlotItemInfo.Para.BuyQuantity]) > CInvenSlotItemList._nMaxCount)
        {
            CPopupController.PushPopup(CPopupInfo.Index.ConfirmOverMaxQuantity);
        }
        else if (SaveData.myInfo.nNetworkMoney < CSlotItemInfo.info[_currentSelectItem + idx, (int)CSlotItemInfo.Para.Cost])
        {
            CPopupController.PushPopup(CPopupInfo.Index.ConfirmNotEnoughNetMoney);
        }
        else
        {
            SetState(PopupGameItemShop.State.SendBuy);
        }
    }

    private void ProcessPressedBackButton()
    {
        byte[] byArray;


        int i,Limit = 0;

        int count =0;
        if (_eShopType == eGameItemShopType.Network)
            Limit = 3;
        else
            Limit = 1;

        byArray = new byte[3 * 3]; // 책임지는 slot 슬롯 포함 3 * 사실상 3줄임

        byArray[count] = (byte)CNetwork.NetLogidx.Shop;        count++;

        if (_eShopType == eGameItemShopType.Network)
        {
            byArray[count] = (byte)CGameSlotItemList._SingleStartIndex;  count++;
            byArray[count] = (byte)Document.myGameSlotItem.list[CGameSlotItemList._SingleStartIndex].id;   count++;
            
            for (i = 0; i < Limit; ++i)
            {
                byArray[count] = (byte)(CGameSlotItemList._NetStartIndex + i);  count++;
                byArray[count] = (byte)_nMySlotItemList[i];                     count++;
            }
        }
        else
        {
            for (i = 0; i < Limit; ++i)
            {
                byArray[count] = (byte)(i + CGameSlotItemList._SingleStartIndex);   count++;
                byArray[count] = (byte)_nMySlotItemList[i];    count++;
            }

            for (i = CGameSlotItemList._NetStartIndex; i < CGameSlotItemList._NetStartIndex + 3; ++i)
            {
                byArray[count] = (byte)i;      count++;
                byArray[count] = (byte)Document.myGameSlotItem.list[i].id; count++;
            }
        }

        // 실제 서버에 반영시킨다.
        _loadingController.SetActive(true);
        CNetworkController.BeginSend(PacketMessageType.COMM_UPDATE_ITEM_EQUIP_SLOT, byArray);
        SetState(PopupGameItemShop.State.SendEquip);
    }
        
    private void ProcessPressedGameSlotButton()
    {
        if (_eShopType == eGameItemShopType.Network)
        {
            if(_nMySlotItemList[(int)_currentButton - (int)eButtonIdx.Slot1] != -1)
            {
                SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
                _nMySlotItemList[(int)_currentButton - (int)eButtonIdx.Slot1] = -1;
                UpdateGameItemList(_eShopType);
                UpdateItemList();
                UpdateItemListStatus(eItemListStatus.WithoutBuying);
            }
        }
        else if (_eShopType == eGameItemShopType.Single)
        {
            if (_nMySlotItemList[0] != -1)
            {
                SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
                _nMySlotItemList[0] = -1;
                UpdateGameItemList(_eShopType);
                UpdateItemList();
                UpdateItemListStatus(eItemListStatus.WithoutBuying);
            }
        }
    }

    public void PopupResult(CPopup popup)
    {
        switch (popup.index)
        {
            case CPopupInfo.Index.ConfirmNotEnoughNetMoney:
                {
                    if (popup.result == CPopupInfo.Result.Yes)
                    {
                        SetState(PopupGameItemShop.State.GoCoinShop);
                    }
                    else
                    {
                        SetState(PopupGameItemShop.State.Menu);
                    }
                }
                break;
			case CPopupInfo.Index.ConfirmUnknownItem:
			case CPopupInfo.Index.ConfirmDontPurchase:
            case CPopupInfo.Index.UnknownError:
                {
                    if (popup.result == CPopupInfo.Result.Ok)
                    {
                        SetState(PopupGameItemShop.State.Menu);
                    }
                }
                break;
            case CPopupInfo.Index.ConfirmNotEnoughItem:
                {
                    if (popup.result == CPopupInfo.Result.Ok)
                    {
                        SetState(PopupGameItemShop.State.Menu);
                    }
                }
                break;
            case CPopupInfo.Index.FailEquipItem:
                {
                    if (popup.result == CPopupInfo.Result.Ok)
                    {
                        SetState(PopupGameItemShop.State.Menu);
                    }
                }
                break;
            case CPopupInfo.Index.ConfirmOverMaxQuantity:
                {
                    if (popup.result == CPopupInfo.Result.Ok)
                    {
                        SetState(PopupGameItemShop.State.Menu);
                    }
                }
                break;
            case CPopupInfo.Index.CommErrorPacket:
                {
                    if (popup.result == CPopupInfo.Result.Ok)
                    {
                        Document.bHubLogin = false;
                        Document.bOfflinePlay = false;
                        CNetworkController.Disconnect();
                        PopupSceneManager.AllPopupSceneOff();
                        SceneManager.SetScene(SceneType.Title);
                    }
                }
                break;
            case CPopupInfo.Index.NetworkErrorInBattle:
                {
                    if (popup.result == CPopupInfo.Result.Ok)
                    {
                        PopupSceneManager.OffPopupScene();
                        SceneManager.SetScene(SceneType.GameNetWaitRoom);//retry connection 동작으로 결정
                    }
                }
                break;
            default:
                break;
        }
    }

    public void NetworkEventHandler()
    {
		int i, j, k;
		byte[] byArray;

        switch (CNetwork.state)
        {
            case NetState.Connected: break;
            case NetState.FailConnect: break;
            case NetState.Ready: break;
            case NetState.SendError:
            case NetState.ReceiveError:
                _bCheckTimeout = false;
                _loadingController.SetActive(false);
                CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
                break;
            case NetState.Receive:
                switch (CNetwork.recvPacket.msgType)
                {
                    case (byte)PacketMessageType.LOGIN_CLIENT_INFO:
                        {
                            CNetwork.roomInfo.DecodeRoomJoinOther(CNetwork.recvPacket.msg);
                            _objOtherUserEnter.SetActiveRecursively(true);
                            SceneManager.script.audio.PlayUI(SoundUIIndex.SoundOn);
                        }
                        break;
                    case (byte)PacketMessageType.LOGOUT_CLIENT_INFO:
                        {
                            CNetwork.roomInfo.DecodeRoomLeaveOther(CNetwork.recvPacket.msg);
                        }
                        break;
                    case (byte)PacketMessageType.ROOM_UPDATE_READY:
                        {
                            CNetwork.roomInfo.DecodeRoomReadyOther(CNetwork.recvPacket.msg);
                        }
                        break;
                    case (byte)PacketMessageType.ROOM_UPDATE_REGAME:
                        {
                            CNetwork.roomInfo.DecodeRoomRegameOther(CNetwork.recvPacket.msg);
                        }
                        break;
                    case (byte)PacketMessageType.ROOM_UPDATE_SHOP_IN:
                    case (byte)PacketMessageType.ROOM_UPDATE_SHOP_OUT:
                        {
                            CNetwork.roomInfo.DecodeRoomInOutShop(CNetwork.recvPacket.msg);
                        }
                        break;
                    case (byte)PacketMessageType.COMM_UPDATE_ITEM_EQUIP_SLOT:       //update as server data
                        {
                            i = 0;
                            _byServerResult = CNetwork.recvPacket.msg[i];                       i++;
                            if (_byServerResult == (byte)CNetwork.NetResult.Success)
                            {
                                if(CNetwork.recvPacket.msg[i] > 0)  // player's equipping item slot size성공시오는데착용아이템있으면Size읽고
                                {
                                    byArray = new byte[CNetwork.recvPacket.msg[i] * 2 + 1];
                                    byArray.SetValue((byte)CNetwork.recvPacket.msg[i], 0);              // 0번은 SIZE 이므로 바꾸지 않고 아래 1번부터
                                    i++;
                                    for(j=1; j<byArray.Length;++j)
                                    {
                                        byArray.SetValue((byte)CNetwork.recvPacket.msg[i + j - 1], j);
                                    }
                                    Document.myGameSlotItem.DecodeData(byArray);
                                }
                            }
                            SetState(PopupGameItemShop.State.RecvEquip);
                        }
                        break;
                    case (byte)PacketMessageType.COMM_ITEM_BUY_SLOT:        //item buy
                        {
                            i = 0;
                            _byServerResult = CNetwork.recvPacket.msg[i];			            i++;
                            _byRecvID = CNetwork.recvPacket.msg[i];							    i++;
                            _byItemCount = CNetwork.recvPacket.msg[i];						    i++;
                            SaveData.myInfo.nNetworkMoney = CNetUtil.BytesToInt32(CNetwork.recvPacket.msg, i);
                            SetState(PopupGameItemShop.State.RecvBuy);
						}
                        break;
                    case (byte)PacketMessageType.COMM_INAPP_INFO:
                        {
                            _bCheckTimeout = false;
                            if (_loadingController.bAni)
                                _loadingController.SetActive(false);
                            if (CNetwork.recvPacket.msg[0] == (byte)CNetwork.NetResult.Success && HasPacketBytes(1, 1))
                            {
                                int countProduct = 0;
                                int iOperatingAmount = 0;
                                bool bValidPacket = true;
                                CCoinShopProduct tmpCoin;

                                i = 1;
                                countProduct = CNetwork.recvPacket.msg[i];  i++;
                                if (countProduct > Document.infoCoinShopProduct.Length)
                                    countProduct = Document.infoCoinShopProduct.Length;
                                for (k=0;k<countProduct;++k)
                                {
                                    if (!HasPacketBytes(i, 1))
                                    {
                                        bValidPacket = false;
                                        break;
                                    }
                                    tmpCoin = new CCoinShopProduct();
                                    //pid
                                    iOperatingAmount = CNetwork.recvPacket.msg[i];         i++;
                                    // pid + 1 + 3 * int + 1 + int + name length byte
                                    if (!HasPacketBytes(i, iOperatingAmount + 1 + 12 + 1 + 4 + 1))
                                    {
                                        bValidPacket = false;
                                        break;
                                    }
                                    tmpCoin.strPID = CNetUtil.BytesToString(CNetwork.recvPacket.msg, i, iOperatingAmount);
                                    i += iOperatingAmount;
                                    i++;

                                    // product count
                                    tmpCoin.nOriginalCoin = CNetUtil.BytesToInt32(CNetwork.recvPacket.msg, i);             i += 4;
                                    // product increate count
                                    tmpCoin.nFinalCoin = CNetUtil.BytesToInt32(CNetwork.recvPacket.msg, i);                i += 4;
                                    // product increase rate
                                    tmpCoin.nRate = Mathf.Max(0, CNetUtil.BytesToInt32(CNetwork.recvPacket.msg, i));       i += 4;
                                    if (tmpCoin.nRate == 0)
                                    {
                                        tmpCoin.eStatus = eCoinShopStatus.None;
                                        tmpCoin.nFinalCoin = tmpCoin.nOriginalCoin;
                                    }
                                    else
                                    {
                                        tmpCoin.eStatus = eCoinShopStatus.Bonus;
                                        Document.eCurrentCoinShopStatus = eCoinShopStatus.Bonus;
                                    }
                                    i++;

                                    // operating amount
                                    i += 4;                                                
                                    iOperatingAmount = CNetwork.recvPacket.msg[i];         i++;
                                    if (!HasPacketBytes(i, iOperatingAmount))
                                    {
                                        bValidPacket = false;
                                        break;
                                    }
                                    tmpCoin.strName = CNetUtil.BytesToString(CNetwork.recvPacket.msg, i, iOperatingAmount);
                                    i += iOperatingAmount;

                                    Document.infoCoinShopProduct[k] = tmpCoin;
                                }

                                if (bValidPacket)
                                    PopupSceneManager.OnPopupScene(PopupSceneType.CoinShop);
                                else
                                    CPopupController.PushPopup(CPopupInfo.Index.UnknownError);
                            }
                            else
                            {
                                CPopupController.PushPopup(CPopupInfo.Index.UnknownError);
                            }
                        }
                        break;
                    case (byte)PacketMessageType.COMM_SAMEHUBID_CONNECT_ERROR://중복접속오류
                        {
                            if (_loadingController.bAni)
                                _loadingController.SetActive(false);
                            CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
                        }
                        break;
                    case (byte)PacketMessageType.COMM_ERROR_MSG://common error
                        {
                            int nErrorCode = CNetwork.recvPacket.msg[0];
                            string strMsg = CNetUtil.BytesToString(CNetwork.recvPacket.msg, 2, (int)CNetwork.recvPacket.msg[1]);
                            _bCheckTimeout = false;
                            _loadingController.SetActive(false);
                            CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket, "Error code[" + nErrorCode + "]\n" + strMsg);
                        }
                        break;
                    default: break;
                }
                break;
        }
    }

    private bool HasPacketBytes(int offset, int size)
    {
        return offset >= 0 && size >= 0 && offset + size <= CNetwork.recvPacket.msg.Length;
    }

    public void ReturnPopupScene()
    {
        if (PopupSceneManager.prevPSC == PopupSceneType.CoinShop)
        {
            _objInformationText.active = true;
            MyUtil.SetGameObjectActive(this.gameObject, true);
            _objOtherUserEnter.SetActiveRecursively(false);
            SetState(PopupGameItemShop.State.Menu);
        }
    }

    public void RecvRetryConnection()
    {
        if (SceneManager.currentSC == SceneType.GameNetReadyRoom)
        {
            SceneManager.SetScene(SceneType.GameNetWaitRoom);//구조 바뀌면서 더 이상 진행하지 못함.
            MyDebugMsg.Log("current scene : " + SceneManager.currentSC);
            PopupSceneManager.OffPopupScene();
        }
        else if (_reserveButton == PopupGameItemShop.eButtonIdx.Buy)
            ProcessBuySlotItem();
        else if (_reserveButton == PopupGameItemShop.eButtonIdx.Exchange)
            SetState(PopupGameItemShop.State.GoCoinShop);
        else if (_reserveButton == PopupGameItemShop.eButtonIdx.Back)
            ProcessPressedBackButton();

    }
}
