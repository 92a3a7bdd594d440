/*
 * Runs a coin shop popup. It builds sprites and text meshes for a header, a money counter and a
 * horizontally scrolling list of coin products. It turns touches into button presses, product
 * selection and list scrolling with inertia, and it drives the purchase through a state machine.
 * InitPopupScene must run first: it fills product data, builds the UI once and sets the list
 * camera bounds. A second tap on an already selected product calls SetState(ConfirmPurchase),
 * which calls the store. Store callbacks and server packets (NetworkEventHandler) store a result
 * code in _byServerResult and call SetState again. PopupResult returns the shop to the idle state
 * after each dialog closes.
 */
using UnityEngine;
using System.Collections.Generic;

#region [실제 로직 구현부분]
/// <summary>
/// Touch handling in Update only runs in eState.None, so the purchase states block list input until
/// a dialog result or callback returns the state to None.
/// </summary>
public class PopupCoinShop : MonoBehaviour {
	/// <summary>
	/// Divisor in the inertia formula in Update: the fling speed falls linearly from the release
	/// velocity to zero over this many seconds.
	/// </summary>
	private const float _inertiaDuration = 2f;
	public Camera _uiCamera;
	public Camera _listCamera;
	public SpriteManager _sm;
	GameObject[] _objUI;
	Sprite[] _spriteUI;
	/// <summary>
	/// Indexes into _objUI, _spriteUI and the _strUI names. Money1..MoneyMax reserves nine digit
	/// slots (3..11) for the owned-money counter, FreeCoin is 12 and Max is 13, which must equal
	/// the length of _strUI.
	/// </summary>
	private enum UIIndex : int
	{
		BG = 0,
		Back,
		MoneySymbol,
		Money1,
		MoneyMax = Money1 + 8,
		FreeCoin,
		Max,

	}
	/// <summary>
	/// Sizes every per-product array in CreateUI, while CreateUI's loop runs over
	/// Document.infoCoinShopProduct.Length. InitPopupScene also reads exactly this many products,
	/// so the product table must hold six entries.
	/// </summary>
	static public int _nTotalCoinType = 6;

	//UI 돈 변수
	float posMyMoneyX;
	float posMyMoneyY;
	enum CoinDataIndex : int
	{
		NetMoney = 0,
		Cash,
		Max,
	}
	/// <summary>
	/// Digit slots per product price: Max - Money1 = 7, so product i owns _objListMoney entries i*7
	/// through i*7+6.
	/// </summary>
	private enum UIMoneyIndex : int
	{
		Money1 = 0,
		MoneyMax = Money1 + 6,
		Max,
	}
	//UI 돈 변수 end

	public GameObject _objListRoot;				//리스트
	public SpriteManager _smList;
	GameObject[] _objListBG;
	Sprite[] _spriteListBG;
	GameObject[] _objListImg;
	Sprite[] _spriteListImg;
	GameObject[] _objListDescription;
	GameObject[] _objListName;
	GameObject[] _objListMoney;
	Sprite[] _spriteListMoney;

	public SpriteManager _sm1024bg;		// 1024 /2048 용 BG 텍스쳐
	GameObject _obj1024BG;
	Sprite _s1024BG;

	GameObject _objCursor;
	Sprite _sCursor;

	public Font _fontSmall;
	public Font _fontLarge;

	public SpriteManager _smProductStatus;	//Coin 할인 표시
	GameObject[] _objProductStatus;
	Sprite[] _sProductStatus;
	/// <summary>
	/// Per-product sprite slots for the Bonus/Sale badge. StatusStamp 0, the three stamp digits
	/// 1..3, StatusArrow 4, and Money1 5 through MoneyMax 5+7-0-1 = 11 for the original coin count.
	/// Max = 12 is the stride, so product i slot j lives at i*12+j.
	/// </summary>
	private enum UIProductStatus : int
	{
		StatusStamp = 0,
		StampNum1,
		StampNum2,
		StampNum3,
		StatusArrow,
		Money1,
		MoneyMax = Money1 + (int)UIMoneyIndex.Max - (int)UIMoneyIndex.Money1-1,
		Max,

	}

	/// <summary>
	/// True while a finger that began on a header button is still down. _nCurrentPressedUI holds
	/// that button's UIIndex, or -1 after release or slide-off.
	/// </summary>
	private bool _bUIPress;
	private int _nCurrentPressedUI;
	private bool _bPressList;
	/// <summary>
	/// Index of the list card currently under the finger, or -1. It drives ChangeCursor.
	/// </summary>
	private int _nCurrentPressList;
	/// <summary>
	/// Selected product awaiting confirmation, or -1. The first tap on a card stores its index and
	/// a second tap on the same card starts the purchase. ProcessPurchase reads it, so it must be a
	/// valid index by then.
	/// </summary>
	private int _nPurchaseIndex;

	//리스트 스크롤
	bool _bScrollMoved = false;
	/// <summary>
	/// Fling speed in screen pixels per second, computed at release and consumed frame by frame in
	/// Update.
	/// </summary>
	float _scrollVelocity;
	/// <summary>
	/// Time.time of the release that started the inertia phase; Update measures the decay from
	/// here.
	/// </summary>
	float _timeTouchPhaseEnded;
	/// <summary>
	/// Time.time of the last Moved event. It is used with _scrollInputPreviousDelta to turn the
	/// final finger step into a velocity.
	/// </summary>
	float _timeTouchDelta;
	/// <summary>
	/// Screen x of the previous touch sample. Each Moved event scrolls by the difference from it
	/// and then overwrites it.
	/// </summary>
	float _scrollInputPreviousDelta;

	Vector3 _inputPressedPos;
	/// <summary>
	/// Screen x at press and at release. EndedMovePageCamera compares them to get the drag
	/// direction.
	/// </summary>
	float _inputPressedX;
	float _inputEndedX;

	/// <summary>
	/// Clamp range for the list camera x. InitPopupScene sets the minimum to the zeroed start
	/// position and the maximum to 561 UI-scaled units.
	/// </summary>
	float _minCameraX;
	float _maxCameraX;
	float _ListCameraWidth;

	//추가 상태
	enum eState
	{
		None = 0,					//시작 or 취소
		ConfirmPurchase,			//구매 확인 팝업
		ProcessPurchase,			//인앱 결제 처리 : ios 의 경우 추가 상태 없이 완료
		FailConfirmPurchase,		//구매 실패 창
		SendReqInAppBuy,			//서버에게 인앱 상태 체크 요구
		RecvConfirmInAppBuyFromServer,//인앱 버퍼 정리
		ConfirmTimeOut,				//네트워크 타임 아웃 창
		SetGoogleInAppType,			
		Max,
	};
	
	/// <summary>
	/// Current purchase-flow state. It is only changed through SetState, because several
	/// transitions also toggle the timeout, the loading indicator and the cursor.
	/// </summary>
	eState _state;
	Loading _loadingController;
	CProduct _CurrentProduct;
	byte _byServerResult;	//>> 아래 서버로부터 받는 코드와 동일한 룰을 가집니다.
							/* 서버로부터 받는 결과 코드
							 * 0 	: 결과 확인 완료
							 * 1 	: 이미 한번 요청이 완료되었음 
							 * 2	: 아직 확인이 안됨 ( 재 요청 )
							 * 3	: PAID 자체의 확인 실패.
							 * 4	: appID가 mismatch 된경우. 가능성이 매우 낮음.
							 * 5	: pID가 mismatch 된경우. 버그 가능성 있음.
							 * 6	: userinfo가 맞지 않은 경우. 해킹 시도
							 */

	InAppPurchaseReceiver _inappReceiver;
	/// <summary>
	/// Time.time when the server request was sent. Update fires ConfirmTimeOut once 60 seconds have
	/// passed while _bCheckTimeout is set.
	/// </summary>
	float _fSendPacketTime;
	/// <summary>
	/// Armed only by SendReqInAppBuy. Every other SetState branch that resolves the request clears
	/// it so the timeout cannot fire twice.
	/// </summary>
	bool _bCheckTimeout;
	//추가 상태 end

	string[] _strUI = {	"BG",							//0
						"Back",							//1
						"MoneySymbol",					//2
						"Money1","Money2","Money3",		//3,4,5
						"Money4","Money5","Money6",		//6,7,8
						"Money7","Money8","Money9",		//9,10,11
						"FreeCoin"};					//12
	#region [public 함수]
	void Start() {
	}

	/// <summary>
	/// Escape closes the popup regardless of state. Scroll inertia then takes priority and, while
	/// active, skips the timeout check and touch dispatch for that frame.
	/// </summary>
	void Update() {

		if (Input.GetKeyUp(KeyCode.Escape)) {
			MyDebugMsg.Log("press Escape key");
			SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
			PopupSceneManager.OffPopupScene();
		}

		// Inertia runs only once the finger is lifted (touch count not 1). While a single finger
		// is down, the drag path in InputMovedHandler moves the camera instead.
		if( _bScrollMoved == true && Input.touchCount != 1 ){
			if( _scrollVelocity != 0f ){
				// Mathf.Lerp clamps t to [0,1]. With a 600 px/s fling, t is 0.5 one second after
				// release, giving 300 px/s, which is about 5 units per frame at 60 fps. The speed
				// reaches zero once t hits 1.
				float t = (Time.time - _timeTouchPhaseEnded) / _inertiaDuration;
				float frameVelocity = Mathf.Lerp(_scrollVelocity, 0f, t);
				MovePageCamera( frameVelocity * Time.deltaTime );
				// Clears the scroll flags once t reaches _inertiaDuration, which is four seconds
				// after release with the 2-second constant. EndedMovePageCamera then applies its
				// final clamp.
				if( t >= _inertiaDuration ){
					_scrollVelocity = 0f;
					_bScrollMoved = false;
					EndedMovePageCamera();
				}
			}
			// Returning here keeps a fling from being mixed with new touch handling in the same
			// frame.
			return;
		}

		// The timeout is tested before input so a stalled server request ends in the timeout popup
		// even when the user does nothing.
		if( _bCheckTimeout && Time.time - _fSendPacketTime >= 60f ) {
			SetState( eState.ConfirmTimeOut );
			return;
		}

		//State 별 이벤트
		switch( _state )
		{
		// Only the first touch is read. Each phase goes to its own handler, and the handlers share
		// the press and scroll fields between frames.
		case eState.None :
			if( Input.touchCount > 0 ){
				Touch touch = Input.GetTouch(0);

				if( touch.phase == TouchPhase.Began ){
					InputPressHandler( Input.GetTouch(0).position );
				}
				else if( touch.phase == TouchPhase.Moved ){
					InputMovedHandler( Input.GetTouch(0).position );
				}
				else if( touch.phase == TouchPhase.Canceled ){
					InputCanceldHandler( Input.GetTouch(0).position );
				}
				else if( touch.phase == TouchPhase.Ended ){
					InputEndedHandler( Input.GetTouch(0).position );
				}
			}
			break;
		}
	}

	/// <summary>
	/// Builds every popup object once: the header buttons, the money counter, one card per product
	/// with its image, price digits, badge and text, and the selection cursor. Positions are
	/// offsets from the BG sprite scaled by MyUIScreen.scale. Text is parented under _objListRoot
	/// so the list camera renders and scrolls it.
	/// </summary>
	private void CreateUI() {
		//BG
		if( Screen.width >= 1024 ) {
			// Extra full-screen backdrop for wide screens, placed at z = 1 behind the popup and
			// sized 10 units taller than the UI screen.
			_obj1024BG = new GameObject("BG1024");
			_obj1024BG.transform.parent = gameObject.transform;
			_obj1024BG.layer = gameObject.layer;
			_obj1024BG.transform.localPosition = new Vector3(0, 0, 1);
			_s1024BG = UISpriteController.AddSprite(_obj1024BG, _sm1024bg, UI_shop_bg_1024.info, 0, false);
			_s1024BG.SetSizeXY( MyUIScreen.width , MyUIScreen.height+10);
		}

		// One GameObject per UIIndex, named from _strUI in the same order, on the popup's layer.
		_objUI = new GameObject[(int)UIIndex.Max];
		_spriteUI = new Sprite[(int)UIIndex.Max];

		for (int i = 0; i < (int)UIIndex.Max; ++i) {
			_objUI[i] = new GameObject(_strUI[i]);
			_objUI[i].layer = gameObject.layer;
			_objUI[i].transform.parent = gameObject.transform;
		}

		//BG
		_spriteUI[(int)UIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG], _sm, UI_coinshop.info, 0, false);

		//Back
		Vector3 target;
		target = _objUI[(int)UIIndex.BG].transform.localPosition;
		// Places Back in the top-right corner: half the BG extent minus half the button extent
		// minus a 10-unit margin. For example, a 480-wide BG and a 60-wide button give 240 - 30 -
		// 10 = 200, times scale. The values are integers, so odd sizes round down.
		target.x += (UI_coinshop.info[(int)UIIndex.BG, 2]/2 - UI_coinshop.info[2, 2]/2 - 10) * MyUIScreen.scale;
		target.y += (UI_coinshop.info[(int)UIIndex.BG, 3]/2 - UI_coinshop.info[2, 3]/2 - 4) * MyUIScreen.scale;
		_objUI[(int)UIIndex.Back].transform.localPosition = target;
		// The sprite is added with collider enabled, and the collider is then grown by 10 scaled
		// units on x and y so the small corner button is easier to hit.
		_spriteUI[(int)UIIndex.Back] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Back], _sm, UI_coinshop.info, 2, true);
		(_objUI[(int)UIIndex.Back].GetComponent("BoxCollider") as BoxCollider).size = (_objUI[(int)UIIndex.Back].GetComponent("BoxCollider") as BoxCollider).size + new Vector3(10 * MyUIScreen.scale, 10 * MyUIScreen.scale, 0);

		//MONEY
		target = _objUI[(int)UIIndex.BG].transform.localPosition;
		// Mirrors the Back placement to the top-left corner for the money symbol, using a 10-unit
		// margin on both axes.
		target.x-= (UI_coinshop.info[(int)UIIndex.BG, 2]/2 - UI_coinshop.info[14, 2]/2 - 10) * MyUIScreen.scale;
		target.y+= (UI_coinshop.info[(int)UIIndex.BG, 3]/2 - UI_coinshop.info[14, 3]/2 - 10) * MyUIScreen.scale;
		_objUI[(int)UIIndex.MoneySymbol].transform.localPosition = target;
		_spriteUI[(int)UIIndex.MoneySymbol] = UISpriteController.AddSprite(_objUI[(int)UIIndex.MoneySymbol], _sm, UI_coinshop.info, 14, false);

		// The counter digits start at the symbol's right edge: its centre x plus half its width.
		// UpdateMyMoney draws left-aligned from here.
		posMyMoneyX = _objUI[(int)UIIndex.MoneySymbol].transform.localPosition.x + UI_coinshop.info[14, 2] / 2 * MyUIScreen.scale;
		posMyMoneyY = _objUI[(int)UIIndex.MoneySymbol].transform.localPosition.y;

		// Every counter digit slot starts with the yellow number sprite, and DrawNumber later sets
		// each digit.
		for (int i = (int)UIIndex.Money1; i <= (int)UIIndex.MoneyMax; ++i) {
			_spriteUI[i] = UISpriteController.AddSprite(_objUI[i], _sm, UI_coinshop.info, (int)eNumberUIIndex.YellowNormal, false);
		}

		//FreeCoin
		target = _objUI[(int)UIIndex.BG].transform.localPosition;			
		// Bottom-centred: half the BG height minus half the button height minus 4, measured
		// downward.
		target.y-= (UI_coinshop.info[(int)UIIndex.BG, 3]/2 - UI_coinshop.info[21, 3]/2 - 4) * MyUIScreen.scale;
		_objUI[(int)UIIndex.FreeCoin].transform.localPosition = target;
		_spriteUI[(int)UIIndex.FreeCoin] = UISpriteController.AddSprite(_objUI[(int)UIIndex.FreeCoin], _sm, UI_coinshop.info, 21, true);

		//List    BG
		_objListBG = new GameObject[_nTotalCoinType];
		_spriteListBG = new Sprite[_nTotalCoinType];
		_objListImg = new GameObject[_nTotalCoinType];
		_spriteListImg = new Sprite[_nTotalCoinType];
		// Seven digit slots per product, so 6 products need 42 entries.
		_objListMoney = new GameObject[_nTotalCoinType * ((int)UIMoneyIndex.Max - (int)UIMoneyIndex.Money1)];	// money BG 피규어 
		_spriteListMoney = new Sprite[_nTotalCoinType * ((int)UIMoneyIndex.Max - (int)UIMoneyIndex.Money1)];
		_objListDescription = new GameObject[_nTotalCoinType];
		_objListName = new GameObject[_nTotalCoinType];
		_objListOriginalCostDescription = new GameObject[_nTotalCoinType];

		// Twelve badge slots per product, so 72 entries. Products that are neither Bonus nor Sale
		// leave their twelve entries null.
		_objProductStatus = new GameObject[_nTotalCoinType * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp)];		// money BG 피규어 
		_sProductStatus = new Sprite[_nTotalCoinType * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp)];
		// Pulls the badge sprite manager one unit toward the camera so badges draw over the cards.
		_smProductStatus.gameObject.transform.localPosition = new Vector3( 0.0f , 0.0f , -1.0f );

		int width = UI_coinshop.info[(int)UIIndex.BG,2];
		int width0 = UI_coinshop.info[1,2];
		// First card centre: left edge of the BG plus half a card plus 12, moved down 14. For
		// example, with BG 480 and card 150 this gives -240 + 75 + 12 = -153.
		target = new Vector3((-1 * width / 2 + width0 / 2 + 12) * MyUIScreen.scale, -14 * MyUIScreen.scale, -1);
		// Each pass builds one card at target, and the last line of the loop moves target right by
		// one card width plus 6. With a 150-wide card, the second card sits at -153 + 156 = 3.
		for (int i = 0; i < Document.infoCoinShopProduct.Length; ++i) {
			_objListBG[i] = new GameObject("List" + i);
			_objListBG[i].layer = _objListRoot.layer;
			_objListBG[i].transform.parent = _objListRoot.transform;
			_objListBG[i].transform.localPosition = target;
			// Card background with collider: InputPressHandler, InputMovedHandler and
			// InputEndedHandler raycast against it to find the touched product.
			_spriteListBG[i] = UISpriteController.AddSprite(_objListBG[i], _smList, UI_coinshop.info, 1, true);

			//Img
			_objListImg[i] = new GameObject("Img" + i);
			_objListImg[i].layer = _objListRoot.layer;
			_objListImg[i].transform.parent = _objListRoot.transform;
			// The product image sits 26 scaled units above the card centre and uses the atlas
			// index InitPopupScene stored as 15 + i.
			_objListImg[i].transform.localPosition = new Vector3(target.x, target.y + 26 * MyUIScreen.scale, -1);
			_spriteListImg[i] = UISpriteController.AddSprite(_objListImg[i], _smList, UI_coinshop.info, Document.infoCoinShopProduct[i].imgIndex, false);

			int j;
			// Creates this product's seven digit objects at i*7 + j. For i = 2 these are entries
			// 14 through 20.
			for (j = 0; j < ((int)UIMoneyIndex.Max - (int)UIMoneyIndex.Money1); ++j) {
				_objListMoney[i * ((int)UIMoneyIndex.Max - (int)UIMoneyIndex.Money1) + j] = new GameObject(i + " Money" + j);
				_objListMoney[i * ((int)UIMoneyIndex.Max - (int)UIMoneyIndex.Money1) + j].layer = _objListRoot.layer;
				_objListMoney[i * ((int)UIMoneyIndex.Max - (int)UIMoneyIndex.Money1) + j].transform.parent = _objListRoot.transform;
				_spriteListMoney[i * ((int)UIMoneyIndex.Max - (int)UIMoneyIndex.Money1) + j] = UISpriteController.AddSprite(_objListMoney[i * ((int)UIMoneyIndex.Max - (int)UIMoneyIndex.Money1) + j], _smList, UI_coinshop.info, (int)eNumberUIIndex.YellowNormal, false);
			}
			// Draws the final coin amount into this product's slot range, centred 68 scaled units
			// below the card centre. The -4 is the value passed in the argument that follows the y
			// position.
			UISpriteController.DrawNumber(Document.infoCoinShopProduct[i].nFinalCoin, _smList, _spriteListMoney, i * ((int)UIMoneyIndex.Max - (int)UIMoneyIndex.Money1), ((i + 1) * ((int)UIMoneyIndex.Max - (int)UIMoneyIndex.Money1) - 1), UI_coinshop.info, (int)eNumberUIIndex.YellowNormal, target.x, target.y - 68 * MyUIScreen.scale, -4, eNumberAlign.Center);

			// Only discounted or bonus products get badge objects. Every slot from 0 to 11 gets a
			// GameObject, but only the slots matched below get a sprite.
			if (Document.infoCoinShopProduct[i].eStatus == eCoinShopStatus.Bonus || Document.infoCoinShopProduct[i].eStatus == eCoinShopStatus.Sale) {
				for (j = (int)UIProductStatus.StatusStamp; j < (int)UIProductStatus.Max; ++j) {
					// Flattened index i*12 + j. For i = 1 and j = 4 (the arrow) this is entry 16.
					_objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j] = new GameObject();
					_objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j].layer = _objListRoot.layer;
					_objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j].transform.parent = _objListRoot.transform;

					// The stamp position and sprite differ by status: Bonus uses sprite 1 offset
					// (48, 68), Sale uses sprite 0 offset (68, 64).
					if (j == (int)UIProductStatus.StatusStamp) {
						if (Document.infoCoinShopProduct[i].eStatus == eCoinShopStatus.Bonus) {
							_objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j].transform.localPosition = new Vector3(target.x + 48 * MyUIScreen.scale, target.y + 68 * MyUIScreen.scale, -1);
							_sProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j] = UISpriteController.AddSprite(_objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j], _smProductStatus, UI_coinshop1.info, 1, false);	// bonus
						}
						else {
							_objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j].transform.localPosition = new Vector3(target.x + 68 * MyUIScreen.scale, target.y + 64 * MyUIScreen.scale, -1);
							_sProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j] = UISpriteController.AddSprite(_objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j], _smProductStatus, UI_coinshop1.info, 0, false);	// sale
						}
					}
					else if (j == (int)UIProductStatus.StampNum1 || j == (int)UIProductStatus.StampNum2 || j == (int)UIProductStatus.StampNum3) {
						// Stamp digit objects get no position here. The DrawNumber call after this
						// loop places them relative to the stamp.
						_sProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j] = UISpriteController.AddSprite(_objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j], _smProductStatus, UI_coinshop1.info, (int)eProductStatusNumUIIndex.Normal, false);
					}
					else if (j == (int)UIProductStatus.StatusArrow) {
						// The arrow sits lower for Sale (136) than for Bonus (94) below the card
						// centre, using different sprites.
						if (Document.infoCoinShopProduct[i].eStatus == eCoinShopStatus.Bonus) {
							_objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j].transform.localPosition = new Vector3(target.x, target.y - 94 * MyUIScreen.scale, -1);
							_sProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j] = UISpriteController.AddSprite(_objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j], _smProductStatus, UI_coinshop1.info, 5, false);
						}
						else {
							_objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j].transform.localPosition = new Vector3(target.x, target.y - 136* MyUIScreen.scale, -1);
							_sProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j] = UISpriteController.AddSprite(_objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j], _smProductStatus, UI_coinshop1.info, 4, false);
						}
					}
					else if (j >= (int)UIProductStatus.Money1 && j <= (int)UIProductStatus.MoneyMax && Document.infoCoinShopProduct[i].eStatus == eCoinShopStatus.Bonus) {
						// The original-amount digits get sprites only for Bonus products. For Sale
						// products these slots hold an object without a sprite.
						_objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j].transform.localPosition = new Vector3(target.x + 10 * MyUIScreen.scale, target.y, -1);
						_sProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j] = UISpriteController.AddSprite(_objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + j], _smProductStatus, UI_coinshop1.info, (int)eTotalProductStatusNumUIIndex.Normal, false);
					}
				}

				// Draws nRate into stamp digits 1..3, right-aligned from an anchor offset from the
				// stamp: (8, 16) for Sale and (16, 18) for Bonus.
				if (Document.infoCoinShopProduct[i].eStatus == eCoinShopStatus.Sale) {
					UISpriteController.DrawNumber(Document.infoCoinShopProduct[i].nRate, _smProductStatus, _sProductStatus, i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + (int)UIProductStatus.StampNum1, i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + (int)UIProductStatus.StampNum3, UI_coinshop1.info, (int)eProductStatusNumUIIndex.Normal, _objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + (int)UIProductStatus.StatusStamp].transform.localPosition.x + 8 * MyUIScreen.scale, _objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + (int)UIProductStatus.StatusStamp].transform.localPosition.y + 16 * MyUIScreen.scale, 0.0f, eNumberAlign.Right);
				}
				else {
					UISpriteController.DrawNumber(Document.infoCoinShopProduct[i].nRate, _smProductStatus, _sProductStatus, i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + (int)UIProductStatus.StampNum1, i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + (int)UIProductStatus.StampNum3, UI_coinshop1.info, (int)eProductStatusNumUIIndex.Normal, _objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + (int)UIProductStatus.StatusStamp].transform.localPosition.x + 16 * MyUIScreen.scale, _objProductStatus[i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + (int)UIProductStatus.StatusStamp].transform.localPosition.y + 18 * MyUIScreen.scale, 0.0f, eNumberAlign.Right);
				}

				// Bonus products also show nOriginalCoin, centred 118 scaled units below the card.
				if (Document.infoCoinShopProduct[i].eStatus == eCoinShopStatus.Bonus) {
					UISpriteController.DrawNumber(Document.infoCoinShopProduct[i].nOriginalCoin, _smProductStatus, _sProductStatus, i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + (int)UIProductStatus.Money1, i * ((int)UIProductStatus.Max - (int)UIProductStatus.StatusStamp) + (int)UIProductStatus.MoneyMax, UI_coinshop1.info, (int)eTotalProductStatusNumUIIndex.Normal, target.x, target.y - 118 * MyUIScreen.scale, 0.0f, eNumberAlign.Center);
				}
			}

			//가격 == 원화 표기 TextMesh 생성
			_objListOriginalCostDescription[i] = new GameObject("original cash" + i);
			// SetTextConfig sets the text manager's style for the AddTextMesh call that follows,
			// so it is repeated before each text block.
			SceneManager.script.textManager.SetTextConfig( new Color(0.0f,0.0f,0.0f)	, TextAlignment.Center , TextAnchor.MiddleCenter , TextManager.FontSize.Small);
			// Picks the price list that matches the active store by product index i. An unknown
			// type gets an empty string.
			switch ((int)Document.GetPriceType())
			{
			case (int)AppProduct.PriceType.AppStore : SceneManager.script.textManager.AddTextMesh(_objListOriginalCostDescription[i], eLanguageType.KR, CProductList.Price[i], target.x, target.y - 160 * MyUIScreen.scale); break;
			case (int)AppProduct.PriceType.Tstore : SceneManager.script.textManager.AddTextMesh(_objListOriginalCostDescription[i], eLanguageType.KR, CProductList.TstorePrice[i], target.x, target.y - 160 * MyUIScreen.scale); break;
			case (int)AppProduct.PriceType.googleLebi : SceneManager.script.textManager.AddTextMesh(_objListOriginalCostDescription[i], eLanguageType.KR, CProductList.GoogleLebiPrice[i], target.x, target.y - 160 * MyUIScreen.scale); break;
			default : SceneManager.script.textManager.AddTextMesh(_objListOriginalCostDescription[i], eLanguageType.KR, string.Empty, target.x, target.y - 160 * MyUIScreen.scale); break;
			}
			
			(_objListOriginalCostDescription[i].GetComponent("TextMesh") as TextMesh).characterSize *= MyUIScreen.hScale;
			// Layer and parent are set after AddTextMesh, so the mesh joins the list camera's
			// layer and scrolls with the cards.
			_objListOriginalCostDescription[i].layer = _objListRoot.layer;
			_objListOriginalCostDescription[i].transform.parent = _objListRoot.transform;

			//지역 가격
			_objListDescription[i] = new GameObject("cash" + i);
			SceneManager.script.textManager.SetTextConfig( new Color(0.0f,0.0f,0.0f)	, TextAlignment.Center , TextAnchor.MiddleCenter , TextManager.FontSize.Small);
			// Shows the store-reported local price that InitPopupScene filled, at the same spot as
			// the original-cost text.
			SceneManager.script.textManager.AddTextMesh(   _objListDescription[i], eLanguageType.KR  , Document.infoCoinShopProduct[ i ].strLocalPrice , target.x, target.y - 160 * MyUIScreen.scale);
			_objListDescription[i].layer = _objListRoot.layer;
			_objListDescription[i].transform.parent = _objListRoot.transform;

			//코인 종류
			_objListName[i] = new GameObject("Name" + i);
			SceneManager.script.textManager.SetTextConfig( new Color(0.0f,0.0f,0.0f)	, TextAlignment.Center , TextAnchor.UpperCenter , TextManager.FontSize.Small);
			// The name table is indexed by language and by imgIndex - 15. Because imgIndex was set
			// to 15 + i, this resolves to column i.
			SceneManager.script.textManager.AddTextMesh(   _objListName[i], Document.currentLanguage , LoadingOtherText.strCoinName[(int)Document.currentLanguage , (Document.infoCoinShopProduct[i].imgIndex-15)] , target.x, target.y + 186 * MyUIScreen.scale);
			_objListName[i].layer = _objListRoot.layer;
			_objListName[i].transform.parent = _objListRoot.transform;

			//HD 해상도에서 폰트 크기 재조정
			if( Screen.width >= 2048 ) {	//2048
				(_objListDescription[i].GetComponent("TextMesh") as TextMesh).characterSize = 120;
				(_objListName[i].GetComponent("TextMesh") as TextMesh).characterSize = 156;
			}
			else if( Screen.width >= 960 ) {	//960
				(_objListDescription[i].GetComponent("TextMesh") as TextMesh).characterSize = 60;
				(_objListName[i].GetComponent("TextMesh") as TextMesh).characterSize = 78;
			}

			// Forces the text material black. This applies to all three text meshes, including the
			// original-cost text, whose size is not overridden by the resolution branch above.
			_objListDescription[i].renderer.material.color = new Color(0.0f, 0.0f, 0.0f);
			_objListName[i].renderer.material.color = new Color(0.0f, 0.0f, 0.0f);
			_objListOriginalCostDescription[i].renderer.material.color = new Color(0.0f, 0.0f, 0.0f);

			// Advances target to the next card. The cursor below reuses the first card's position.
			target.x += (UI_coinshop.info[1, 2] +6) * MyUIScreen.scale;
		}
		
		// Selection highlight shared by all cards. ChangeCursor moves it onto the pressed card,
		// and it starts hidden.
		_objCursor = new GameObject("Cursor");
		_objCursor.layer = _objListRoot.layer;
		_objCursor.transform.parent = _objListRoot.transform;
		_objCursor.transform.localPosition = _objListBG[0].transform.localPosition;
		_sCursor = UISpriteController.AddSprite(_objCursor, _smProductStatus, UI_coinshop1.info, 26, false);
	}


	/// <summary>
	/// Entry point when the popup opens. Product prices and image indexes are refreshed before
	/// CreateUI because CreateUI reads both. The method then resets camera bounds, touch state and
	/// the state machine.
	/// </summary>
	public void InitPopupScene() {

		//마켓 가격 표시용 ; 가격스트링 정보를 얻어옴
		for( int i=0; i<_nTotalCoinType; ++i)
		{
			// Looks up the store's localized price string for each product ID. The loop assumes
			// the product table has _nTotalCoinType entries.
			Document.infoCoinShopProduct[i].strLocalPrice = Document.appProduct.GetLocalPrice(Document.infoCoinShopProduct[i].strPID);					//정보 업데이트
			Document.infoCoinShopProduct[i].imgIndex = (15 + i);
		}

		// Looks up the popup's UI camera, the loading overlay and the purchase receiver by scene
		// object name, so those objects must exist when the popup opens.
		_uiCamera = GameObject.Find("PopupScene").camera;
		_loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;
		_loadingController.SetActive(false);
		
		_inappReceiver = GameObject.Find("InAppPurchaseReceiver").GetComponent("InAppPurchaseReceiver") as InAppPurchaseReceiver;

		MyUtil.SetUICameraOrthographicSize( _listCamera ,true);
		SceneManager.script.audio.PlayBGM(SoundBGMIndex.Shop);
		
		// On narrow screens the character and sprite cameras are switched off while the shop is
		// open, and OutPopupScene switches them back on under the same condition.
		if( Screen.width < 1024 ) {
			SceneManager.script.character.myCharCamera.enabled = false;
			GameObject.Find("SpriteManager").camera.enabled = false;
		}

		_bCheckTimeout = false;

		// The UI is only built while _objUI is still null, so opening the popup again reuses the
		// arrays already created.
		if (_objUI == null) {
			CreateUI();
		}

		//구버전 Amazon에서 2048 해상도로 봤을때 세로 화면에 쌈싸만이 보이는 이슈가 있어 사용하지 않는 회색 bg 를 숨김처리
		if( Screen.width >= 1024 && PopupSceneManager.sceneArray.Count > 1 ) {
			UISpriteController.HideSprite(_s1024BG);
		}

		_listCamera.transform.localPosition = new Vector3(  0 , 0 , 0 );
		// Centres a list viewport 1.5 × screen height wide. On 1280×720 this is x = 640 - 540 =
		// 100 and width 1080. It starts 42 scaled units plus the half gap above the bottom and is
		// 220 scaled units high.
		_listCamera.pixelRect = new Rect( Screen.width/2 - 0.75f * Screen.height , 42 * MyUIScreen.scale + MyUIScreen.hHalfGap  , 1.5f * Screen.height , 220 * MyUIScreen.scale );
		_listCamera.orthographicSize = _listCamera.pixelRect.height;

		// The camera was just zeroed, so the left scroll limit is 0.
		_minCameraX = _listCamera.transform.localPosition.x;
		_maxCameraX = 561 * MyUIScreen.scale;

		// Shows the money value currently stored locally. Server results later overwrite it and
		// call UpdateMyMoney again.
		UpdateMyMoney(SaveData.myInfo.nNetworkMoney);


		// Clears any press or selection left from a previous opening, so the first tap only
		// selects and never buys.
		_bUIPress = false;
		_nCurrentPressedUI = 0;
		_bPressList = false;
		_nCurrentPressList = -1;
		_nPurchaseIndex = -1;
		_CurrentProduct = new CProduct();

		UISpriteController.HideSprite(_sCursor);

		// The free-coin button opens the Tapjoy offer wall, so it is hidden where Tapjoy is not used.
		if( !Document.UsingTapjoy() ) {
			UISpriteController.HideSprite(_spriteUI[(int)UIIndex.FreeCoin]);
		}

		// Entering None also clears the timeout flag and hides a running loading animation.
		SetState(eState.None);
		UISpriteController.HideSprite(_spriteUI[(int)UIIndex.Back]);
	}

	/// <summary>
	/// Tears the popup down: restores the cameras disabled for narrow screens, picks background
	/// music by the scene underneath, then removes sprites from their managers and destroys the
	/// objects.
	/// </summary>
	public void OutPopupScene() {
		if( Screen.width < 1024 ) {
			SceneManager.script.character.myCharCamera.enabled = true;
			GameObject.Find("SpriteManager").camera.enabled = true;
		}

		// Wait rooms and the main menu share the menu track. Other scenes keep whatever music is
		// playing.
		if( SceneManager.currentSC == SceneType.MainMenu ||
			SceneManager.currentSC == SceneType.GameSingleWaitRoom ||
			SceneManager.currentSC == SceneType.GameNetWaitRoom ) {
			SceneManager.script.audio.PlayBGM(SoundBGMIndex.Menu);
		}
		else if( SceneManager.currentSC == SceneType.GameNetReadyRoom  ) {
			SceneManager.script.audio.PlayBGM(SoundBGMIndex.ReadyRoom);
		}

		// Sprites are removed from their SpriteManager before each GameObject is destroyed, so the
		// manager stops drawing them first.
		for (int i = 0; i < _objUI.Length; ++i) {
			_sm.RemoveSprite(_spriteUI[i]);
			Object.DestroyImmediate(_objUI[i]);
		}

		// Loops over the card arrays (six entries). Index i here is a card index, also used
		// directly on the flat _objListMoney array.
		for (int i = 0; i < _objListBG.Length; ++i) {
					_smList.RemoveSprite(_spriteListBG[i]);
					_smList.RemoveSprite(_spriteListImg[i]);
					Object.DestroyImmediate(_objListBG[i]);
					Object.DestroyImmediate(_objListMoney[i]);

		}
		for (int i = 0; i < _objListDescription.Length; ++i) {
					Object.DestroyImmediate(_objListDescription[i]);
		}
		for (int i = 0; i < _objListName.Length; ++i) {
			Object.DestroyImmediate(_objListName[i]);
		}
	}

	/// <summary>
	/// Central transition function. Several branches call SetState again within the same call
	/// (ConfirmPurchase to ProcessPurchase, result code 2 to SendReqInAppBuy, SetGoogleInAppType to
	/// None), so _state holds the last state entered.
	/// </summary>
	void SetState(eState s) {
		// The previous state is kept so ConfirmTimeOut can tell whether a server confirmation was
		// outstanding.
		eState old = _state;

		_state = s;

		switch (_state) {
		case eState.None: //대기
			_bCheckTimeout = false;
			if( _loadingController.bAni )
				_loadingController.SetActive( false );
			break;
		case eState.ConfirmPurchase:	//구매 가능 확인, 시스템 에러 팝업
			_bCheckTimeout = false;
			// Asks the store whether purchases are allowed. If not, the selection is dropped and a
			// system-error popup is shown, which PopupResult turns back into None.
			if( InAppPurchase.CanMakePurchase() )
			{
				// The state moves straight on: ProcessPurchase shows the loading overlay and
				// starts the store purchase within this same call.
				SetState( eState.ProcessPurchase );
			}
			else
			{
				_nPurchaseIndex = -1;
				UISpriteController.HideSprite(_sCursor);

				//시스템 에러 팝업 호출
				CPopupController.PushPopup(CPopupInfo.Index.PaidSystemError);
			}
			break;

		case eState.ProcessPurchase:	//구매가 완료되면 Receive
			//로딩 표시
			_loadingController.SetActive( true );
			ProcessPurchase();
			break;

		case eState.FailConfirmPurchase: //plist 구매시스템 자체가 실패
				UISpriteController.HideSprite(_sCursor);
			_bCheckTimeout = false;
			if( _loadingController.bAni )
				_loadingController.SetActive( false );
				CPopupController.PushPopup(CPopupInfo.Index.PaidSystemError);
			break;
		case eState.RecvConfirmInAppBuyFromServer :	//서버의 답신을 받은 후 
			// _byServerResult was filled by the packet handler before this state was entered. It
			// follows the code table at its declaration.
			switch( _byServerResult  )
			{
			case 0 : //= 최초 요첨한 정상 구매 확인용 code success!
				// The new total was already written to SaveData by NetworkEventHandler, so this
				// redraws the counter and then shows the result popup.
				UpdateMyMoney(SaveData.myInfo.nNetworkMoney);
				RecvInAppPurchaseFinishTransaction();
				break;
			case 2 : //= 미확인 코드 fail
				// Code 2 resends the stored product buffer and restarts the 60-second timeout
				// through SendReqInAppBuy.
				CNetworkController.BeginSend(PacketMessageType.COMM_INAPP_APPLE_BUY , _CurrentProduct.ConvertToBuff());
				SetState(eState.SendReqInAppBuy);
				break;
			case 1 : //= 이전에 구매 확인을 한번 받았음 fail
			default: //= 그 외 에러 fail
				// Codes 1 and 3 or above go through the fail callback, which ends in
				// FailConfirmPurchase and its error popup.
				RecvInAppPurchaseFail();
				break;
			}
			break;
		case eState.SendReqInAppBuy :	//서버 응답 대기 ( 타임아웃 체크 시작 )
			// Arms the timeout check in Update and records the send time.
			_bCheckTimeout = true;
			_fSendPacketTime = Time.time;
			break;
		case eState.ConfirmTimeOut:		//구매 후 시간이 초과 ( 60초 )
			_nPurchaseIndex = -1;
			_bCheckTimeout = false;
			_loadingController.SetActive(false);
				UISpriteController.HideSprite(_sCursor);
			// Tells the purchase plugin the server confirmation failed only when a request was
			// actually pending.
			if (old == eState.SendReqInAppBuy) {
				InAppPurchase.FinishServerConfirm(false);
			}
			CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
			break;

		case eState.SetGoogleInAppType:
			UISpriteController.HideSprite(_sCursor);
			_bCheckTimeout = false;
			if( _loadingController.bAni )
				_loadingController.SetActive( false );
			// Immediately falls back to idle after clearing the cursor and loading overlay.
			SetState(eState.None);
			break;
		}
	}

	/// <summary>
	/// Draws the value into header slots Money1..MoneyMax (nine digits), left-aligned from the
	/// money symbol's right edge.
	/// </summary>
	void UpdateMyMoney(int money) {
		//money보유량 update
		UISpriteController.DrawNumber(money , _sm , _spriteUI , (int)UIIndex.Money1, (int)UIIndex.MoneyMax, UI_coinshop.info, (int)eNumberUIIndex.YellowNormal, posMyMoneyX, posMyMoneyY, -4.0f , eNumberAlign.Left );
	}

	/// <summary>
	/// Called when a popup closes. Every purchase result and error dialog returns the shop to None
	/// so touch input resumes.
	/// </summary>
	public void PopupResult( CPopup popup ) {
		CPopupInfo.Index popupIndex = popup.index;
		switch(popupIndex) {
		case CPopupInfo.Index.PaidSystemError:
		case CPopupInfo.Index.ConfirmBuyCoin:
		case CPopupInfo.Index.PaidAlreadyPaid:
		case CPopupInfo.Index.PaidCheckError:
		case CPopupInfo.Index.PaidWrongAppID:
		case CPopupInfo.Index.PaidWrongPID:
		case CPopupInfo.Index.PaidWrongUserInfo:
		case CPopupInfo.Index.UnknownError:
			SetState(eState.None);
			break;
		case CPopupInfo.Index.OfflineMenutouched:
			// For the offline dialog, choosing login disconnects, logs out of the hub, closes
			// every popup scene and returns to the title. Choosing Later only resumes the shop.
			if( popup.result == CPopupInfo.Result.HubLogin ) {
				SetState(eState.None);
				MyDebugMsg.Log("popupcoin #1");
				CNetworkController.Disconnect();
				MyDebugMsg.Log("popupcoin #2");
				Document.bConnectDuplication = true;
				MyDebugMsg.Log("popupcoin #3");
				GalrarexHub.Logout();
				MyDebugMsg.Log("popupcoin #4");
				PopupSceneManager.AllPopupSceneOff();	//플러그인이 Loading popup하기전에 disconnect하기 때문에 모든 팝업 닫는 명령 필요
				MyDebugMsg.Log("popupcoin #5");
				SceneManager.SetScene(SceneType.Title);
				MyDebugMsg.Log("popupcoin #6");
			}else if( popup.result == CPopupInfo.Result.Later ) {
				SetState(eState.None);
			}
			break;
		}
	}
	#endregion

	#region NetworkStateEvent
	/// <summary>
	/// Only NetState.Receive is acted on. Room broadcast packets are still decoded here so room
	/// state stays current while the shop covers the room.
	/// </summary>
	public void NetworkEventHandler() {
		NetState state = CNetwork.state;

		switch (state) {
		case NetState.Connected:
			break;
		case NetState.FailConnect:
			break;
		case NetState.Ready:
			break;
		case NetState.SendError:
			break;
		case NetState.ReceiveError:
			break;

		case NetState.Receive:
				byte msgType = CNetwork.recvPacket.msgType;
				switch (msgType) {
				case (byte)PacketMessageType.COMM_STORE_ROOM_JOIN_OTHER:				//광역 전송
					CNetwork.roomInfo.DecodeRoomJoinOther(CNetwork.recvPacket.msg);
					break;
				case (byte)PacketMessageType.COMM_STORE_ROOM_LEAVE_OTHER:				//광역 전송
					CNetwork.roomInfo.DecodeRoomLeaveOther(CNetwork.recvPacket.msg);
					break;
				case (byte)PacketMessageType.COMM_STORE_ROOM_READY_OTHER:				//광역 전송
					CNetwork.roomInfo.DecodeRoomReadyOther(CNetwork.recvPacket.msg);
					break;
				case (byte)PacketMessageType.COMM_ROOM_REGAME_OTHER:					//광역전송
					CNetwork.roomInfo.DecodeRoomRegameOther(CNetwork.recvPacket.msg);
					break;
				case (byte)PacketMessageType.COMM_ROOM_IN_OUT_SHOP:
				case (byte)PacketMessageType.COMM_ROOM_IN_OUT_SHOP_OTHER:
					CNetwork.roomInfo.DecodeRoomInOutShop(CNetwork.recvPacket.msg);
					break;
				case (byte)PacketMessageType.COMM_INAPP_STORE_TID_RES:
					MyDebugMsg.Log("network packet type : COMM_INAPP_STORE_TID_RES");
					recvTID();
					break;

				case (byte)PacketMessageType.COMM_INAPP_STORE_BUY_RES:
					MyDebugMsg.Log("network packet type : COMM_INAPP_STORE_BUY_RES");
					recvBuyRes();
					break;

				case (byte)PacketMessageType.COMM_INAPP_APPLE_BUY:	//인앱 구매 서버 결과 패킷 
					// Byte 0 is the result code. Only on 0 does it carry a new coin total as a
					// 32-bit int at offset 1.
					_byServerResult = CNetwork.recvPacket.msg[0];
					
					if( _byServerResult == 0 ) {
						SaveData.myInfo.nNetworkMoney = CNetUtil.BytesToInt32(CNetwork.recvPacket.msg, 1);
					}
					
					_inappReceiver.RecvInAppPurchaseLog("PopupCoinShop :: Recv COMM_INAPP_APPLE_BUY");
					_inappReceiver.RecvInAppPurchaseLog("PopupCoinShop :: Recv COMM_INAPP_APPLE_BUY reuslt >> " + _byServerResult.ToString());

					// Both store paths converge on RecvConfirmInAppBuyFromServer, which branches
					// on the code stored here.
					SetState( eState.RecvConfirmInAppBuyFromServer );
					break;
				case (byte)PacketMessageType.COMM_INAPP_GOOGLE_BUY_RES:	// 구글 버전 결과 확인
					_byServerResult = CNetwork.recvPacket.msg[0];
					
					if( _byServerResult == 0 ){
						SaveData.myInfo.nNetworkMoney = CNetUtil.BytesToInt32(CNetwork.recvPacket.msg, 1);
					}

					_inappReceiver.RecvInAppPurchaseLog("PopupCoinShop :: Recv COMM_INAPP_GOOGLE_BUY_RES");
					_inappReceiver.RecvInAppPurchaseLog("PopupCoinShop :: Recv COMM_INAPP_GOOGLE_BUY_RES reuslt >> " + _byServerResult.ToString());

					
					SetState( eState.RecvConfirmInAppBuyFromServer );
					break;
				case (byte)PacketMessageType.COMM_POPUP_BOX:			//동일한 허브아이디로 로긴 한경우
					// Another login with the same hub ID shows a popup. This handler does not
					// change the shop state.
					CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
					break;
				default:
					break;
				}
			break;
		}
	}

	/// <summary>
	/// Reads a transaction ID reply (byte 0 result, then a uint32 at offset 1) and forwards the ID
	/// to the purchase receiver by SendMessage. The result byte is only logged.
	/// </summary>
	public void recvTID() {
		MyDebugMsg.Log("call sendmessage -> RecvInAppTransactionID");
		
		int i = 0;
		byte result = CNetwork.recvPacket.msg[i] ;i++;
		MyDebugMsg.Log("result : " + result );

		uint tID = CNetUtil.BytesToUInt32(CNetwork.recvPacket.msg, i); i += 4;
		MyDebugMsg.Log("tID : " + tID );
		
		GameObject receiver = GameObject.Find("InAppPurchaseReceiver");
		if( receiver == null )
			MyDebugMsg.Log("recvTID gameObject Find result : null");
		// SendMessage calls a method named RecvInAppTransactionID on any component of the receiver
		// object.
		receiver.SendMessage("RecvInAppTransactionID", tID);
	}

	/// <summary>
	/// Reads a store-buy reply: byte 0 result, and on success a total at offset 1 and a difference
	/// at offset 5, both int32.
	/// </summary>
	public void recvBuyRes() {
		MyDebugMsg.Log("call sendmessage -> RecvInAppResult");
		
		int i = 0;
		// i advances past each field so the next read starts at the right offset: 1 byte, then 4
		// bytes per int.
		byte result = CNetwork.recvPacket.msg[i] ; i++ ; 
		
		if( result == 0 )
		{
			int coin_total = CNetUtil.BytesToInt32(CNetwork.recvPacket.msg, i);	i += 4;
			int coin_diff = CNetUtil.BytesToInt32(CNetwork.recvPacket.msg, i);	i += 4;
			
			// Only the total is stored; the difference is only logged.
			SaveData.myInfo.nNetworkMoney = coin_total;
			
			MyDebugMsg.Log("coin_total : " + coin_total);
			MyDebugMsg.Log("coin_diff : " + coin_diff);
			
		}
		
		_inappReceiver.RecvInAppPurchaseLog("PopupCoinShop :: Recv COMM_INAPP_APPLE_BUY");
		_inappReceiver.RecvInAppPurchaseLog("PopupCoinShop :: Recv COMM_INAPP_APPLE_BUY reuslt >> " + result);

		// SetState branches on _byServerResult, which is written by the packet handlers in
		// NetworkEventHandler, not by this method.
		SetState( eState.RecvConfirmInAppBuyFromServer );
	}
	#endregion

	// 인풋 기본 처리 함수들
	private void InputPressHandler(Vector3 input) {
				// Touch-down handling. Header buttons are tested first and win over the list.
				// Inside the list viewport it starts scroll tracking and finds the touched card.
				int i;
				int inputPressed = -1;
				_bUIPress = false;

				//하단 UI에 대한 처리
				Ray ray = _uiCamera.ScreenPointToRay(input);
				// Tests header objects in UIIndex order and stops at the first collider hit, so an
				// earlier index wins on overlap. Objects without a BoxCollider are skipped.
				for (i = 0; i < (int)UIIndex.Max; ++i) {
					RaycastHit hit;
					if ( (_objUI[i].GetComponent("BoxCollider") as BoxCollider) != null && (_objUI[i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f)) {
						inputPressed = i;
						break;
					}
				}

				//하단 UI 처리
				if (inputPressed != -1) {
					_bUIPress = true;
					_nCurrentPressedUI = inputPressed;
					// Swaps in the atlas entry one after the current one as the pressed look. The
					// move, end and cancel handlers undo it with -1.
					UISpriteController.ChangeSprite(_spriteUI[_nCurrentPressedUI], _sm, UI_coinshop.info, _spriteUI[_nCurrentPressedUI].uiIndex + 1);
					return;
				}

				//리스트 범위 내에서만 입력 받음
				if (input.x > _listCamera.pixelRect.xMax || input.x < _listCamera.pixelRect.xMin ||
					input.y > _listCamera.pixelRect.yMax || input.y < _listCamera.pixelRect.yMin) return;

			//★★★★핵심 코드 입니다.★★★★
			_bScrollMoved = true;
			// Press x is kept for the direction test at release, and also seeds the previous
			// sample for the first Moved delta.
			_inputPressedX = input.x;
			_scrollInputPreviousDelta = input.x;
			// Zeroing the velocity stops any fling still running from the last release.
			_scrollVelocity = 0.0f;

				//리스트 처리
				inputPressed = -1;
				// Cards are hit-tested through the list camera, because they live on the list
				// layer and move with it.
				ray = _listCamera.ScreenPointToRay(input);
				for (i = 0; i < _objListBG.Length; ++i) {
					RaycastHit hit;
					if ((_objListBG[i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f)) {
						inputPressed = i;
						break;
					}
				}

				//리스트 처리
				if (inputPressed != -1) {
					// Records the card under the finger and shows the cursor on it. A purchase
					// still needs a release on the same card.
					_bPressList = true;
					_nCurrentPressList = inputPressed;
					ChangeCursor();
				}
	}

	/// <summary>
	/// Drag handling. A header press is cancelled when the finger slides off its button. Otherwise,
	/// leaving the list viewport ends scrolling and selection, and moving inside it scrolls the
	/// camera.
	/// </summary>
	private void InputMovedHandler( Vector3 input )
	{
				if(_bUIPress == true){
					Ray ray = _uiCamera.ScreenPointToRay(input);
					RaycastHit hit;
					// The empty branch means the finger is still on the pressed button and nothing
					// changes.
					if ( (_objUI[_nCurrentPressedUI].GetComponent("BoxCollider") as BoxCollider) != null && (_objUI[_nCurrentPressedUI].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f)) {
					}
					else{
						_bUIPress = false;
						UISpriteController.ChangeSprite(_spriteUI[_nCurrentPressedUI], _sm, UI_coinshop.info, _spriteUI[_nCurrentPressedUI].uiIndex - 1);
						_nCurrentPressedUI = -1;
					}
				}
				else{
					// Leaving the viewport rectangle ends the whole list gesture: scroll, press
					// and cursor.
					if (input.x > _listCamera.pixelRect.xMax || input.x < _listCamera.pixelRect.xMin ||
						input.y > _listCamera.pixelRect.yMax || input.y < _listCamera.pixelRect.yMin) {
						if( _bScrollMoved == true ){
							EndedMovePageCamera();
						}
						_bScrollMoved = false;
						_bPressList = false;
						_nCurrentPressList = -1;
						ChangeCursor();
						return;
					}	//Bug Fix : Input주면 계속 쭉 수평 이동만 가능한 문제는 여기서 발생한다.

					Ray ray = _listCamera.ScreenPointToRay(input);
					RaycastHit hit;
					// Sliding off the pressed card drops the press and hides the cursor but leaves
					// scrolling active.
					if( _nCurrentPressList >= 0 && (_objListBG[_nCurrentPressList].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f) == false ) {
						_bPressList = false;
						_nCurrentPressList = -1;
						ChangeCursor();
					}

					//핵심 코드
					if(_bScrollMoved == true){		
						// The camera moves opposite to the finger. A 30-pixel drag to the right
						// lowers camera x by 30, so the cards follow the finger. The current x and
						// time become the reference for the next sample.
						MovePageCamera( input.x , _scrollInputPreviousDelta );
						_scrollInputPreviousDelta = input.x;
						_timeTouchDelta = Time.time;
					}
				}
	}

	/// <summary>
	/// Touch-up handling. Buttons fire only when released over themselves. A scroll either turns
	/// into a fling or ends. A card release either selects the product or, on a second release on
	/// the same card, starts the purchase.
	/// </summary>
	private void InputEndedHandler( Vector3 input )
	{
				if (_bUIPress) {
					_bUIPress = false;
					// The pressed look is restored before the action so the button never stays
					// highlighted after the popup closes.
					UISpriteController.ChangeSprite(_spriteUI[_nCurrentPressedUI], _sm,  UI_coinshop.info, _spriteUI[_nCurrentPressedUI].uiIndex - 1);

					Ray ray = _uiCamera.ScreenPointToRay(input);
					RaycastHit hit;
					if ( (_objUI[_nCurrentPressedUI].GetComponent("BoxCollider") as BoxCollider) != null && (_objUI[_nCurrentPressedUI].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f)) {
						// Back closes the popup. FreeCoin sets the offer-wall user ID, sends a
						// click statistic and opens the offers.
						if (_nCurrentPressedUI == (int)UIIndex.Back) {
							SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
							PopupSceneManager.OffPopupScene();
						} else if (_nCurrentPressedUI == (int)UIIndex.FreeCoin) {
							SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
						    TapjoyManager.TapjoySetUserID( GalrarexHub.GetUniqueUserId().ToString() );
							GalrarexStatistic.Send("AddClick", "CPI", "Click");
							TapjoyManager.TapjoyShowOffers();
						}
					}
					_nCurrentPressedUI = -1;
					return;
				}

				//리스트 범위 내에서만 입력 받음
				if (input.x > _listCamera.pixelRect.xMax || input.x < _listCamera.pixelRect.xMin ||
					input.y > _listCamera.pixelRect.yMax || input.y < _listCamera.pixelRect.yMin) {
					// Releasing outside the viewport ends the gesture without selecting anything.
					if( _bScrollMoved == true ){
						EndedMovePageCamera();
					}
					_bScrollMoved = false;
					_bPressList = false;
					_nCurrentPressList = -1;
					ChangeCursor();
					return;
				}

				if( _bScrollMoved == true){
					_inputEndedX = input.x;

					// Measured from the last Moved sample, not from the press point. A final step
					// of 90 px over 0.05 s gives a velocity of 1800, truncated to int. Steps under
					// 60 px end the scroll with no fling.
					if( Mathf.Abs( input.x - _scrollInputPreviousDelta ) >= 60f )
					{
						_scrollVelocity = (int)( ( input.x - _scrollInputPreviousDelta ) / ( Time.time - _timeTouchDelta ) );
					}
					else	//60 픽셀 미만 입력
					{
						EndedMovePageCamera();
						_bScrollMoved = false;
					}

					// Start time for the inertia decay in Update.
					_timeTouchPhaseEnded = Time.time;
				}

				if (_bPressList) {
					Ray ray = _listCamera.ScreenPointToRay(input);
					RaycastHit hit;
					// A second release on the card already stored in _nPurchaseIndex enters
					// ConfirmPurchase. A release on a different card only changes the selection,
					// and the cursor stays on it.
					if( _nCurrentPressList >= 0 && (_objListBG[_nCurrentPressList].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f)) {
						SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
						if (_nPurchaseIndex == _nCurrentPressList) {
							_nCurrentPressList = -1;
							SetState(eState.ConfirmPurchase);
						} else {
							_nPurchaseIndex = _nCurrentPressList;
						}
					} else {
						_nCurrentPressList = -1;
						ChangeCursor();
					}
				}
	}

	/// <summary>
	/// Cancelled touches undo button and card presses without firing any action.
	/// </summary>
	private void InputCanceldHandler( Vector3 input )
	{
				if (_bUIPress) {
					_bUIPress = false;
					UISpriteController.ChangeSprite(_spriteUI[_nCurrentPressedUI], _sm,  UI_coinshop.info, _spriteUI[_nCurrentPressedUI].uiIndex - 1);
					_nCurrentPressedUI = -1;
				}

				if (_bPressList) {
					_bPressList = false;
					_nCurrentPressList = -1;
					ChangeCursor();
				}
	}

	//스크롤
	void MovePageCamera( float input , float delta )
	{
		// Drag overload: shifts the camera by the finger movement since the last sample and clamps
		// it to the scroll range.
		Vector3 pos = _listCamera.transform.position;
		pos.x = Mathf.Clamp( pos.x - (input-delta) , _minCameraX ,_maxCameraX );
		_listCamera.transform.position = pos;
	}

	/// <summary>
	/// Inertia overload: takes a per-frame distance already scaled by Time.deltaTime and applies
	/// the same clamp.
	/// </summary>
	void MovePageCamera( float delta  )
	{
		Vector3 pos = _listCamera.transform.position;
		pos.x = Mathf.Clamp( pos.x - delta , _minCameraX ,_maxCameraX );
		_listCamera.transform.position = pos;
	}

	/// <summary>
	/// Final clamp after a scroll. A rightward drag keeps local x at or above the minimum, and a
	/// leftward drag keeps it at or below the maximum. Equal press and release x leave the camera
	/// unchanged.
	/// </summary>
	void EndedMovePageCamera()
	{
		Vector3 pos = _listCamera.transform.localPosition;

		if( _inputPressedX - _inputEndedX < 0f ){	//우 방향
			pos.x = Mathf.Max( _minCameraX , pos.x );
			_listCamera.transform.localPosition = pos ;
		}else if( _inputPressedX - _inputEndedX > 0f ){	//좌 방향
			pos.x = Mathf.Min( _maxCameraX , pos.x );
			_listCamera.transform.localPosition = pos ;
		}
	}


	/// <summary>
	/// -1 hides the cursor. Any other index moves it onto that card, 2 scaled units left and at z =
	/// -1, then shows it and refreshes its transform.
	/// </summary>
	private void ChangeCursor() {
		if (_nCurrentPressList == -1) {
			UISpriteController.HideSprite(_sCursor);
		} else {
			Vector3 pos = _objListBG[_nCurrentPressList].transform.localPosition;
			_objCursor.transform.localPosition = new Vector3(pos.x - 2 *MyUIScreen.scale, pos.y  , -1);
			UISpriteController.ShowSprite(_sCursor);
			UISpriteController.Transform(_sCursor);
		}
	}

	/// <summary>
	/// Starts the store purchase for the selected product. For guest play on the store flagged by
	/// Document.bGoogleLebi, it hides the loading overlay and shows the offline dialog instead, and
	/// PopupResult handles the answer. Results come back through the public Recv callbacks below.
	/// </summary>
	private void ProcessPurchase() {
		//puchase call
		string pID = Document.infoCoinShopProduct[_nPurchaseIndex].strPID;
		
		if( Document.bGoogleLebi && Document.isGuestPlay == true )
		{
			_loadingController.SetActive( false );
			CPopupController.PushPopup(CPopupInfo.Index.OfflineMenutouched);
		}
		else
		{
			InAppPurchase.PurchaseItem(pID);
		}
	}

	/// <summary>
	/// Called when the store reports a completed purchase. The state is set first so the 60-second
	/// timeout starts before sending.
	/// </summary>
	public void RecvCompletePurchaseInStore(CProduct product)
	{
		SetState( eState.SendReqInAppBuy );
		// The product is kept in _CurrentProduct because result code 2 resends it from
		// RecvConfirmInAppBuyFromServer.
		_CurrentProduct.Init();
		_CurrentProduct.Copy(product);

		// Only the two listed Google app types send a server request here. Any other type only
		// logs, and the armed timeout later ends the flow.
		if(Document.appType == eApplicationType.RealServer_Android_Free_Google || 
			Document.appType == eApplicationType.TestServer_Android_Free_Google)		//구글 버전인 경우 
		{
			CNetworkController.BeginSend(PacketMessageType.COMM_INAPP_GOOGLE_BUY_REQ , _CurrentProduct.ConvertToBuffGoogleVer() );
		}
		else
		{
			MyDebugMsg.Log( "[error] RecvCompletePurchaseInStore() >> unknown apptype " );
		}

	}
	//구매 중 에러가 발생하면 콜백됨
	public void RecvInAppPurchaseFail()
	{
		// Store-side failure: drops the selection and cursor, then shows the system-error popup
		// via FailConfirmPurchase.
		_nPurchaseIndex = -1;
				UISpriteController.HideSprite(_sCursor);
		SetState(eState.FailConfirmPurchase);
	}

	//구매를 취소하면 콜백됨
	public void RecvInAppPurchaseCanceled()
	{
		// User cancelled in the store: clears the selection and returns straight to idle without a
		// popup.
		_nPurchaseIndex = -1;
				UISpriteController.HideSprite(_sCursor);
		SetState(eState.None);
	}

	//인앱 버퍼 종료 이후에 콜백됨
	public void RecvInAppPurchaseFinishTransaction()
	{
		
		// Ends a transaction. It clears the selection, loading overlay and cursor, shows the popup
		// for the server code, then tells the plugin the purchase is finished.
		_nPurchaseIndex = -1;
		_loadingController.SetActive(false);
			UISpriteController.HideSprite(_sCursor);

		//서버 인증 결과에 따른 팝업 표기
		switch( (int)_byServerResult )
		{
		// Codes follow the table at _byServerResult. Code 2 shows nothing, because that code is
		// retried rather than reported.
		case 0 : CPopupController.PushPopup(CPopupInfo.Index.ConfirmBuyCoin);break;
		case 1 : CPopupController.PushPopup(CPopupInfo.Index.PaidAlreadyPaid);break;
		case 2 :break;
		case 3 : CPopupController.PushPopup(CPopupInfo.Index.PaidCheckError);break;
		case 4 : CPopupController.PushPopup(CPopupInfo.Index.PaidWrongAppID);break;
		case 5 : CPopupController.PushPopup(CPopupInfo.Index.PaidWrongPID);break;
		case 6 : CPopupController.PushPopup(CPopupInfo.Index.PaidWrongUserInfo);break;
		default : CPopupController.PushPopup(CPopupInfo.Index.UnknownError);break;

		}
		// iapBuyFinish is called after the popup is queued, whatever the code.
		InAppManager.inAppUnityPlugin.iapBuyFinish();
	}

	//구글 버전일 경우 허브 처리 형태가 인앱일 경우 팝업메시지 호출 이후 콜백됨
	public void RecvInAppPurchaseGoogleInAppType()
	{
		// Clears the selection and cursor, then the SetGoogleInAppType branch hides the loading
		// overlay and returns to None.
		_nPurchaseIndex = -1;
				UISpriteController.HideSprite(_sCursor);
		SetState( eState.SetGoogleInAppType );

	}

	//가격 정보 갱신
	GameObject[] _objListOriginalCostDescription;
	/// <summary>
	/// Rewrites each card's store-price text (_objListOriginalCostDescription, one per product,
	/// allocated in CreateUI) from the price list of the current store type. CreateUI must have run
	/// before this is called.
	/// </summary>
	public void ChangePrice()
	{
		MyDebugMsg.Log( "ChangePrice()" );

		// Only the anchor is set here. ChangeTextMesh keeps the other text settings already on the
		// mesh.
		SceneManager.script.textManager.SetTextAnchor( TextAnchor.MiddleCenter );
		for (int i = 0; i < _nTotalCoinType; ++i) 
		{
			switch ((int)Document.GetPriceType())
			{
			// Same store-to-price-list mapping as in CreateUI, indexed by product, with an empty
			// string for unknown store types.
			case (int)AppProduct.PriceType.AppStore : SceneManager.script.textManager.ChangeTextMesh( eLanguageType.KR , _objListOriginalCostDescription[i], CProductList.Price[i]); break;
			case (int)AppProduct.PriceType.Tstore : SceneManager.script.textManager.ChangeTextMesh( eLanguageType.KR , _objListOriginalCostDescription[i], CProductList.TstorePrice[i]); break;
			case (int)AppProduct.PriceType.googleLebi : SceneManager.script.textManager.ChangeTextMesh( eLanguageType.KR , _objListOriginalCostDescription[i], CProductList.GoogleLebiPrice[i]); break;
			default : SceneManager.script.textManager.ChangeTextMesh( eLanguageType.KR , _objListOriginalCostDescription[i], string.Empty); break;
			}
			(_objListOriginalCostDescription[i].GetComponent("TextMesh") as TextMesh).characterSize *= MyUIScreen.hScale;
		}
	}

}
#endregion
