/*
 * Builds the costume shop's top bar in Awake, made of a backdrop and two tabs, and keeps one tab
 * highlighted. A touch that begins on a tab plays the select sound and calls SetCurrentTapActive.
 * That method lowers the previous tab to uiIndex - 1, raises the new one to uiIndex + 1, stores it
 * in currentTap and sends RecvShopMainMessage upward. InitScene selects Costume, and OutScene
 * passes Max, which only lowers the current tab.
 */
#region

using UnityEngine;

#endregion

public class CostumeShopMain : MonoBehaviour {
  /// <summary>
  /// Slot order of _objMain and _sMain. Costume and Character are cast directly to eCostumeTap, so
  /// both enums must give those two the same numbers; BG is only a backdrop.
  /// </summary>
  public enum MainUIIndex {
    Costume = 0,
    Character = 1,
    BG = 2,
    Max = 3
  }

  public Camera _mainCamera;

  // UI
  public SpriteManager _smMain;
  public GameObject[] _objMain;


  private Sprite[] _sMain;
  private readonly string[] _strMain = {
                                         "Costume",
                                         "Character",
                                         "BG"
                                       };
  private eCostumeTap _currentTap;

  private bool _bPress;

  public eCostumeTap currentTap {
    get {
      return _currentTap;
    }
  }

  // Use this for initialization
  private void Start() {}

  private void Awake() {
    _mainCamera = GameObject.Find("SpriteManager").camera;

    // UI
    _objMain = new GameObject[3];
    _sMain = new Sprite[3];
    for (int a = 0; a < 3; ++a) {
      _objMain[a] = new GameObject(_strMain[a]);
      _objMain[a].layer = gameObject.layer;
      _objMain[a].transform.parent = gameObject.transform;
    }

    // create ui script에서 글자처럼 홀수픽셀일 경우 0.5보정을 걸어주니가 x값 홀수픽셀에 붙음.
    if (Screen.width >= 1024) {
      // The backdrop's X follows the same 1024-pixel screen-width rule as the costume page's shop
      // background.
      _objMain[2].transform.localPosition = new Vector3(193 * MyUIScreen.scale, 36 * MyUIScreen.scale, 0);
    }
    else {
      _objMain[2].transform.localPosition = new Vector3(174 * MyUIScreen.scale, 36 * MyUIScreen.scale, 0);
    }
    _sMain[2] = UISpriteController.AddSprite(_objMain[2], _smMain, UI_shop_character_0.info, 0, false);

    // 코스츔
    Vector3 pos = _objMain[2].transform.localPosition;
    // Both tabs sit above the backdrop by half its height plus 12, scaled. Costume is 160 to the
    // left of the backdrop's centre and Character 50 to the right.
    pos.y = pos.y + (UI_shop_character_0.info[ 0, 3 ] / 2 + 12) * MyUIScreen.scale;
    pos.x = pos.x - 160 * MyUIScreen.scale;
    _objMain[0].transform.localPosition = pos;
    _sMain[0] = UISpriteController.AddSprite(_objMain[0], _smMain, UI_shop_character_0.info, 3, true);

    // 캐릭터
    pos = _objMain[2].transform.localPosition;
    pos.y = pos.y + (UI_shop_character_0.info[ 0, 3 ] / 2 + 12) * MyUIScreen.scale;
    pos.x = pos.x + 50 * MyUIScreen.scale;
    _objMain[1].transform.localPosition = pos;
    _sMain[1] = UISpriteController.AddSprite(_objMain[1], _smMain, UI_shop_character_0.info, 1, true);
  }

  private void OnEnable() {}

  private void OnDisable() {}

  public void InitScene() {
    // Resetting to Max first stops SetCurrentTapActive from lowering the tab that OutScene already
    // lowered, which would leave it one frame below its normal sprite.
    _currentTap = eCostumeTap.Max;
    SetCurrentTapActive(CostumeShopMain.MainUIIndex.Costume);
  }

  public void OutScene() {
    SetCurrentTapActive(CostumeShopMain.MainUIIndex.Max);
  }

  public void SetActive(bool bActive) {
    for (int a = 0; a < 3; ++a) {
      if (_sMain[a] != null) {
        UISpriteController.SetSpriteHidden(_sMain[a], !bActive);
      }
    }
    MyUtil.SetGameObjectActive(gameObject, bActive);
  }

  private void SetCurrentTapActive(CostumeShopMain.MainUIIndex index) {
    // First, the highlighted tab returns to its normal frame; then, only for Costume or Character,
    // the new tab is raised and recorded. Passing BG or Max leaves _currentTap unchanged even
    // though its tab was lowered.
    if (_currentTap != eCostumeTap.Max) {
      CostumeShopMain.MainUIIndex changeMainUIIndex;

      switch (_currentTap) {
        case eCostumeTap.Character:
          changeMainUIIndex = CostumeShopMain.MainUIIndex.Character;
          UISpriteController.ChangeSprite(_sMain[ (int)changeMainUIIndex ], _smMain, UI_shop_character_0.info,
                                          _sMain[ (int)changeMainUIIndex ].uiIndex - 1);
          break;
        case eCostumeTap.Costume:
          changeMainUIIndex = CostumeShopMain.MainUIIndex.Costume;
          UISpriteController.ChangeSprite(_sMain[ (int)changeMainUIIndex ], _smMain, UI_shop_character_0.info,
                                          _sMain[ (int)changeMainUIIndex ].uiIndex - 1);
          break;
      }
    }
    if (index < CostumeShopMain.MainUIIndex.BG) {
      _currentTap = (eCostumeTap)index;
      UISpriteController.ChangeSprite(_sMain[ (int)index ], _smMain, UI_shop_character_0.info,
                                      _sMain[ (int)index ].uiIndex + 1);
      // The message is sent after _currentTap is updated, so receivers that read currentTap see
      // the new tab. Tapping the tab that is already selected lowers and raises it again and
      // resends the message.
      SendMessageUpwards("RecvShopMainMessage");
    }
  }

  private void Update() {
    // Unlike the costume page, only CPopupController.popupOn blocks input here, and only the Began
    // phase of the first touch is handled.
    if (CPopupController.popupOn || Input.touchCount <= 0) {
      return;
    }

    var touch0 = Input.GetTouch( 0 ); // 손가락 인덱스 번호
    if (touch0.phase == TouchPhase.Began) {
      InputPressResult( Input.GetTouch( 0 ).position );
    }
  }

  private void InputPressResult(Vector3 input) {
    int i;
    Ray ray = _mainCamera.ScreenPointToRay(input);
    // Tests all three slots, including the backdrop, with rays up to 160 units, and uses the first
    // hit in index order.
    for (i = 0; i < (int)CostumeShopMain.MainUIIndex.Max; ++i) {
      RaycastHit hit;
      if ((_objMain[i].GetComponent("BoxCollider") as BoxCollider) == null) {
        continue;
      }
      if (((_objMain[i].GetComponent("BoxCollider") as BoxCollider)).Raycast(ray, out hit, 160)) {
        SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
        SetCurrentTapActive((CostumeShopMain.MainUIIndex)i);
        break;
      }
    }
  }
}
