/*
 * Builds and drives a paged grid of costume theme tiles (background, theme picture, complete and
 * new markers) with Prev/Next buttons and a page label. InitScene builds everything once through
 * CreateUI, takes the UI camera, resets touch state and shows a page through SetPageThema.
 * SetPageThema shows only that page's sprites and has UpdateThemaStatus show complete markers from
 * Document.myInvenCostume. Update passes the first touch to the Input handlers, which share
 * _currentThema, _bPressButton and _currentButton as press-drag-release state. Releasing on the
 * pressed theme stores it in _selectedThema and sends RecvSelectCostumeThemaMessage upward;
 * releasing on a pressed button turns the page.
 */
#region

using UnityEngine;

#endregion

public class CostumeShopCostumeMain : MonoBehaviour {
  /// <summary>
  /// Number of real themes. Indices 0 to _totalCategoryCnt - 1 get theme, complete and new objects,
  /// while padded slots beyond that get only a background.
  /// </summary>
  public int _totalCategoryCnt = 15;
  /// <summary>
  /// _maxViewRowCnt is how many tiles sit side by side (the inner layout loop moves X), and
  /// _maxViewColCnt is how many such lines stack downward. The tile index b * _maxViewRowCnt + c +
  /// a * _maxViewCategoryCnt covers each slot exactly once only when _maxViewCategoryCnt equals
  /// their product, 3 × 2 = 6 by default.
  /// </summary>
  public int _maxViewRowCnt = 3;
  public int _maxViewColCnt = 2;
  public int _maxViewCategoryCnt = 6;
  /// <summary>
  /// Index of the last theme chosen by a completed tap, or -1 for none; InitScene opens the page
  /// that holds it.
  /// </summary>
  public int _selectedThema = -1;
  public Camera _camera;
  public Camera _uiCamera;
  // 레이어
  public GameObject _objLayer;

  // BG
  public SpriteManager _smBG;

  // Thema
  public SpriteManager _smInfo;

  public SpriteManager _smThema;
  public SpriteManager _smThema01;

 
  public GameObject _objPageLayer;

 
  /// <summary>
  /// Theme count rounded up to a whole number of pages; it sizes the background arrays.
  /// </summary>
  private int _totalViewBG;

  // 페이지
  private int _totalPage;
  /// <summary>
  /// Zero-based page on screen; SetPageThema keeps it between 0 and _totalPage - 1.
  /// </summary>
  private int _currentPage;

  // BG
  private GameObject[] _objBG;
  private Sprite[] _sBG;

  // Info
  private GameObject[] _objComplete; // 테마 보유 정보
  private Sprite[] _sComplete;
  private GameObject[] _objNew; // 테마 보유 정보
  private Sprite[] _sNew;


  private GameObject _objShopBG;

  // Thema
  private GameObject[] _objThema;
  private Sprite[] _sThema;

  /// <summary>
  /// Highlight drawn over the pressed theme. It stays hidden until a press lands on a theme and is
  /// hidden again when that press ends, is dragged away or is cancelled.
  /// </summary>
  private GameObject _objCursor;
  private Sprite _sCursor;

  // Page
  private GameObject _objPage;

  // Button
  private string[] _strButtonName = {
                                      "Prev",
                                      "Next"
                                    };

  private GameObject[] _objButton;
  private Sprite[] _sButton;

  // 응용
  private float _minCameraX;
  private float _maxCameraX;
  /// <summary>
  /// Touch state shared by the Input handlers: _currentThema is the pressed theme or -1, and
  /// _bPressButton with _currentButton marks a pressed Prev (0) or Next (1) button. InitScene
  /// resets them to -1 and false.
  /// </summary>
  private int _currentThema;
  private bool _bPressButton;
  private int _currentButton;

  // Use this for initialization
  private void Start() {}

  /// <summary>
  ///   UI를 생성한다.
  /// </summary>
  private void CreateUI() {
    // 최대 필요 테마 개수 초기화
    if (_totalCategoryCnt % _maxViewCategoryCnt == 0) {
      _totalViewBG = _totalCategoryCnt;
    }
    else {
      _totalViewBG = _totalCategoryCnt + (_maxViewCategoryCnt - _totalCategoryCnt % _maxViewCategoryCnt);
    }
    _totalPage = _totalViewBG / _maxViewCategoryCnt;

    // 배경
    _objBG = new GameObject[_totalViewBG];
    _sBG = new Sprite[_totalViewBG];

    // 테마
    _objThema = new GameObject[_totalCategoryCnt];
    _sThema = new Sprite[_totalCategoryCnt];

    // 테마 보유 정보
    _objComplete = new GameObject[_totalCategoryCnt];
    _sComplete = new Sprite[_totalCategoryCnt];
    _objNew = new GameObject[_totalCategoryCnt];
    _sNew = new Sprite[_totalCategoryCnt];
    // Backgrounds, themes and markers go on _objLayer's layer. The buttons below take this
    // object's own layer, and the shop background takes _objPageLayer's layer.
    for (int a = 0; a < _totalViewBG; ++a) {
      _objBG[a] = new GameObject("BG " + a);
      _objBG[a].layer = _objLayer.layer;
      _objBG[a].transform.parent = gameObject.transform;
      _objBG[a].isStatic = true;
    }
    for (int a = 0; a < _totalCategoryCnt; ++a) {
      // 테마
      _objThema[a] = new GameObject("Thema " + a);
      _objThema[a].layer = _objLayer.layer;
      _objThema[a].transform.parent = gameObject.transform;
      _objThema[a].isStatic = true;

      // 테마 보유 정보
      _objComplete[a] = new GameObject("Complete " + a);
      _objComplete[a].layer = _objLayer.layer;
      _objComplete[a].transform.parent = gameObject.transform;
      _objComplete[a].isStatic = true;
      _objNew[a] = new GameObject("New " + a);
      _objNew[a].layer = _objLayer.layer;
      _objNew[a].transform.parent = gameObject.transform;
      _objNew[a].isStatic = true;
    }

    // 배경
    _objShopBG = new GameObject("Shop BG");
    _objShopBG.layer = _objPageLayer.layer;
    _objShopBG.transform.parent = gameObject.transform;
    _objShopBG.isStatic = true;

    // create ui script에서 글자처럼 홀수픽셀일 경우 0.5보정을 걸어주니가 x값 홀수픽셀에 붙음.
    if (Screen.width >= 1024) {
      _objShopBG.transform.localPosition = new Vector3(193 * MyUIScreen.scale, 36 * MyUIScreen.scale, 0);
    }
    else {
      _objShopBG.transform.localPosition = new Vector3(174 * MyUIScreen.scale, 36 * MyUIScreen.scale, 0);
    }
    // The background is then lowered by half of two entries' heights from
    // UI_shop_character_0.info, minus one, scaled. Throughout this code, column 3 of these info
    // tables serves as a vertical size and column 2 as a horizontal size.
    _objShopBG.transform.localPosition
                = new Vector3(_objShopBG.transform.localPosition.x,
                              _objShopBG.transform.localPosition.y
                              - (UI_shop_character_0.info[ 0, 3 ] / 2 + UI_shop_character_0.info[ 28, 3 ] / 2 - 1) *
                              MyUIScreen.scale, _objShopBG.transform.localPosition.z);
    // Only theme and button sprites are added with true as the last argument, and those are the
    // objects the touch handlers later ray-test through their BoxCollider.
    UISpriteController.AddSprite(_objShopBG, _smBG, UI_shop.info, 0, false);

    // 버튼
    _objButton = new GameObject[2];
    _sButton = new Sprite[2];
    for (int a = 0; a < 2; ++a) {
      _objButton[a] = new GameObject(_strButtonName[a]);
      _objButton[a].layer = gameObject.layer;
      _objButton[a].transform.parent = gameObject.transform;
      _objButton[a].isStatic = true;
    }

    // Prev 버튼
    Vector3 pos = _objShopBG.transform.localPosition;
    pos.y = pos.y + 234 * MyUIScreen.scale;
    pos.x = pos.x - 280 * MyUIScreen.scale;
    pos.z = -1;
    _objButton[0].transform.localPosition = pos;
    // Prev uses frame 19 and Next uses frame 21. While a button is held, the handlers switch it to
    // uiIndex + 1 (20 or 22) and back again with uiIndex - 1.
    _sButton[0] = UISpriteController.AddSprite(_objButton[0], _smBG, UI_shop.info, 19, true);

    // Next 버튼
    pos = _objShopBG.transform.localPosition;
    pos.y = pos.y + 234 * MyUIScreen.scale;
    pos.x = pos.x + 280 * MyUIScreen.scale;
    pos.z = -1;
    _objButton[1].transform.localPosition = pos;
    _sButton[1] = UISpriteController.AddSprite(_objButton[1], _smBG, UI_shop.info, 21, true);

    // 테마
    for (int a = 0; a < _totalPage; ++a) {
      // Starting one tile step (width + 4, scaled) left of the shop background's centre lines
      // three tiles up at -step, 0 and +step. The first line starts the tile height plus 136,
      // scaled, above that centre.
      float pivotPosX = _objShopBG.transform.localPosition.x
                        - (UI_shop.info[ 8, 2 ] + 4) * MyUIScreen.scale;
      float posX = pivotPosX;
      float posY = _objShopBG.transform.localPosition.y
                   + (UI_shop.info[ 8, 3 ] + 136) * MyUIScreen.scale;
      for (int b = 0; b < _maxViewColCnt; ++b) {
        for (int c = 0; c < _maxViewRowCnt; ++c) {
          // Tile index example: page a = 1, line b = 1, slot c = 2 gives 1 × 3 + 2 + 1 × 6 = 11.
          _objBG[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt].transform.localPosition = new Vector3(posX, posY, 0);
          _sBG[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt]
            = UISpriteController.AddSprite(_objBG[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt], _smBG, UI_shop.info,
                                           8, false);
          // Only real themes get theme, complete and new sprites; padded background slots stop
          // here.
          if (b * _maxViewRowCnt + c + a * _maxViewCategoryCnt < _totalCategoryCnt) {
            _objThema[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt].transform.localPosition
              = new Vector3(posX, posY, -1.0f);
            // Themes 0 to 8 use frames 10 to 18 of UI_shop.info on _smThema. From theme 9 onward,
            // tiles use _smThema01 and UI_shop_01.info starting at frame 1; for example, theme 14
            // uses frame 1 + 14 - 9 = 6.
            if (b * _maxViewRowCnt + c + a * _maxViewCategoryCnt < 9) {
              _sThema[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt]
                = UISpriteController.AddSprite(_objThema[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt], _smThema,
                                               UI_shop.info,
                                               10 + b * _maxViewRowCnt + c +
                                               a * _maxViewCategoryCnt, true);
            }
            else {
              _sThema[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt]
                = UISpriteController.AddSprite(_objThema[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt], _smThema01,
                                               UI_shop_01.info,
                                               1 + b * _maxViewRowCnt + c +
                                               a * _maxViewCategoryCnt - 9, true);
            }

            // 테마 완료 정보
            _objComplete[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt].transform.localPosition
              = new Vector3(posX, posY, -2.0f);
            // The complete marker uses frame 3 of UI_shop.info and is centred on the tile at z =
            // -2; UpdateThemaStatus moves it to z = -3 when it shows it.
            _sComplete[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt]
              = UISpriteController.AddSprite(_objComplete[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt], _smInfo,
                                             UI_shop.info, 3, false);
            // The new marker uses frame 6 and is offset 43 scaled units left and 70 up from the
            // tile centre.
            _objNew[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt].transform.localPosition
              = new Vector3(posX - 43 * MyUIScreen.scale, posY + 70 * MyUIScreen.scale, -2.0f);
            _sNew[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt]
              = UISpriteController.AddSprite(_objNew[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt], _smInfo,
                                             UI_shop.info, 6, false);
          }
          // The next tile in the line is one width + 4 step to the right.
          posX = posX + (UI_shop.info[ 8, 2 ] + 4) * MyUIScreen.scale;
        }
        // After each line, X returns to the pivot and Y drops by the tile height + 10, scaled.
        posX = pivotPosX;
        posY = posY - (UI_shop.info[ 8, 3 ] + 10) * MyUIScreen.scale;
      }
    }

    // Cursor
    _objCursor = new GameObject("Cursor");
    _objCursor.layer = _objLayer.layer;
    _objCursor.transform.parent = gameObject.transform;
    // The cursor uses frame 9 from _smThema and starts hidden; InputPressResult moves it onto the
    // pressed theme.
    _sCursor = UISpriteController.AddSprite(_objCursor, _smThema, UI_shop.info, 9, false);
    UISpriteController.HideSprite(_sCursor);

    // Page
    _objPage = new GameObject("PageText");
    SceneManager.script.textManager.SetTextConfig(new Color(183f / 255f, 167f / 255f, 24f / 255f), TextAlignment.Center,
                                                  TextAnchor.MiddleCenter, TextManager.FontSize.Small);
    // The label starts as "1/<pages>"; SetPageThema rewrites it with the real page on every page
    // change.
    SceneManager.script.textManager.AddText(_objPage, "1/" + _totalPage, 330 * MyUIScreen.scale + MyUIScreen.halfGap,
                                            298 * MyUIScreen.scale);
    _objPage.transform.parent = gameObject.transform;
  }

  private void Update() {
    // Input is ignored while a popup or popup scene is open, or when nothing touches the screen.
    // Only the first touch is read, and the Stationary phase calls no handler.
    if (CPopupController.popupOn || PopupSceneManager.bPopupSceneOn || Input.touchCount <= 0) {
      return;
    }

    var touch0 = Input.GetTouch( 0 ); // 손가락 인덱스 번호
    if (touch0.phase == TouchPhase.Began) {
      InputPressResult( Input.GetTouch( 0 ).position );
    }
    else if (Input.GetTouch( 0 ).phase == TouchPhase.Moved) {
      InputMovedResult( Input.GetTouch( 0 ).position );
    }
    else if (Input.GetTouch( 0 ).phase == TouchPhase.Ended) {
      InputEndedResult( Input.GetTouch( 0 ).position );
    }
    else if (Input.GetTouch( 0 ).phase == TouchPhase.Canceled) {
      InputCanceledResult( Input.GetTouch( 0 ).position );
    }
  }

  private void InputPressResult(Vector3 input) {
    int i;
    var selectThema = -1;
    // Themes are ray-tested first, up to 300 units from the UI camera, and the first collider hit
    // in index order wins. Buttons are tested only when no theme was hit.
    var ray = _uiCamera.ScreenPointToRay(input);
    for (i = 0; i < _totalCategoryCnt; ++i) {
      RaycastHit hit;
      if (_objThema[i].GetComponent("BoxCollider") == null) {
        continue;
      }
      if (((_objThema[i].GetComponent("BoxCollider") as BoxCollider)).Raycast(ray, out hit, 300)) {
        selectThema = i;
        break;
      }
    }
    if (selectThema != -1) {
      _currentThema = selectThema;

      // 테마 커서 표시
      UISpriteController.ShowSprite(_sCursor);
      UISpriteController.Transform(_sCursor, _objThema[_currentThema].transform.localPosition);
    }
    else {
      selectThema = -1;
      ray = _uiCamera.ScreenPointToRay(input);
      for (i = 0; i < _objButton.Length; ++i) {
        RaycastHit hit;
        if (_objButton[i].GetComponent("BoxCollider") == null) {
          continue;
        }
        if (((_objButton[i].GetComponent("BoxCollider") as BoxCollider)).Raycast(ray, out hit, 300)) {
          selectThema = i;
          break;
        }
      }
      if (selectThema != -1) {
        // A hit button becomes the pressed one and shows its pressed frame, uiIndex + 1; any theme
        // press is cleared.
        _bPressButton = true;
        _currentButton = selectThema;
        UISpriteController.ChangeSprite(_sButton[_currentButton], _smBG, UI_shop.info, _sButton[_currentButton].uiIndex + 1);
        _currentThema = -1;
      }
    }
  }

  private void InputMovedResult(Vector3 input) {
    int i;
    var selectThema = -1;
    var ray = _uiCamera.ScreenPointToRay(input);

    // 테마 예약
    if (_currentThema != -1) {
      // A pressed theme survives a drag only while the ray stays on that same theme. Sliding onto
      // another theme, or off all themes, drops the press and hides the cursor. Sliding back does
      // not restore it, because _currentThema is then -1.
      for (i = 0; i < _totalCategoryCnt; ++i) {
        RaycastHit hit;
        if (_objThema[i].GetComponent("BoxCollider") == null) {
          continue;
        }
        if (((_objThema[i].GetComponent("BoxCollider") as BoxCollider)).Raycast(ray, out hit, 300)) {
          selectThema = i;
          break;
        }
      }
      if (selectThema != _currentThema) {
        UISpriteController.HideSprite(_sCursor);
        _currentThema = -1;
      }
    }
    else if (_bPressButton) {
      // A pressed button stays pressed while the finger is over either button; only leaving both
      // restores its normal frame and clears the state. Sliding from Prev onto Next keeps Prev as
      // _currentButton, so the release then turns no page.
      selectThema = -1;
      ray = _uiCamera.ScreenPointToRay(input);
      for (i = 0; i < _objButton.Length; ++i) {
        RaycastHit hit;
        if (_objButton[i].GetComponent("BoxCollider") == null) {
          continue;
        }
        if (((_objButton[i].GetComponent("BoxCollider") as BoxCollider)).Raycast(ray, out hit, 300)) {
          selectThema = i;
          break;
        }
      }

      // 예약 버튼이 없음.
      if (selectThema == -1) {
        UISpriteController.ChangeSprite(_sButton[_currentButton], _smBG, UI_shop.info, _sButton[_currentButton].uiIndex - 1);
        _bPressButton = false;
        _currentButton = -1;
        _currentThema = -1;
      }
    }
  }

  private void InputEndedResult(Vector3 input) {
    int i;
    var selectThema = -1;
    Ray ray;

    // 테마 선택
    if (_currentThema != -1) {
      // The tap counts only when the release ray hits the same theme that was pressed; either way,
      // the cursor is hidden and the press is cleared.
      ray = _uiCamera.ScreenPointToRay(input);
      for (i = 0; i < _totalCategoryCnt; ++i) {
        RaycastHit hit;
        if (_objThema[i].GetComponent("BoxCollider") == null) {
          continue;
        }
        if (((_objThema[i].GetComponent("BoxCollider") as BoxCollider)).Raycast(ray, out hit, 300)) {
          selectThema = i;
          break;
        }
      }

      // 예약한 테마에서 손가락을 떼었음.
      if (selectThema == _currentThema) {
        // 테마 선택
        _selectedThema = _currentThema;
        SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
        // _selectedThema is set before the message is sent upward, so receivers already see the
        // new value.
        SendMessageUpwards("RecvSelectCostumeThemaMessage");
      }
      UISpriteController.HideSprite(_sCursor);
      _currentThema = -1;
    }
    else if (_bPressButton) {
      selectThema = -1;
      ray = _uiCamera.ScreenPointToRay(input);
      for (i = 0; i < _objButton.Length; ++i) {
        RaycastHit hit;
        if (_objButton[i].GetComponent("BoxCollider") == null) {
          continue;
        }
        if (((_objButton[i].GetComponent("BoxCollider") as BoxCollider)).Raycast(ray, out hit, 300)) {
          selectThema = i;
          break;
        }
      }
      // The normal frame is restored before the page check, so it comes back whether or not the
      // release lands on the pressed button.
      UISpriteController.ChangeSprite(_sButton[_currentButton], _smBG, UI_shop.info, _sButton[_currentButton].uiIndex - 1);

      // 예약한 버튼에서 손가락을 떼었음.
      if (selectThema == _currentButton) {
        // 예약한 버튼을 선택
        SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
        // Prev asks for the page before and Next for the page after. SetPageThema clamps the
        // result, so with 3 pages, Next on page index 2 stays on 2.
        if (_currentButton == 0) {
          SetPageThema(_currentPage - 1);
        }
        else if (_currentButton == 1) {
          SetPageThema(_currentPage + 1);
        }
      }
      _bPressButton = false;
      _currentButton = -1;
      _currentThema = -1;
    }
  }

  private void InputCanceledResult(Vector3 input) {
    // 테마 선택
    if (_currentThema != -1) {
      // Cancel only undoes the visible press, hiding the cursor or restoring the button frame;
      // nothing is selected and no page changes.
      UISpriteController.HideSprite(_sCursor);
      _currentThema = -1;
    }
    // 버튼 선택
    else if (_currentButton != -1) {
      if (_bPressButton) {
        UISpriteController.ChangeSprite(_sButton[_currentButton], _smBG, UI_shop.info, _sButton[_currentButton].uiIndex - 1);
        _currentButton = -1;
        _bPressButton = false;
      }
    }
  }

  /// <summary>
  ///   Init Scene
  /// </summary>
  public void InitScene() {
    // CreateUI sets _objBG, so the objects are built only on the first call and reused afterwards.
    if (_objBG == null) {
      CreateUI();
    }
    // The UI camera used for ray tests is taken from the GameObject named SpriteManager on every
    // call, replacing any value set in the Inspector.
    _uiCamera = GameObject.Find("SpriteManager").camera;

    // 초기화
    _currentThema = -1;
    _bPressButton = false;
    _currentButton = -1;

    // A previous selection decides the page; for example, theme 13 / 6 gives page 2. With no
    // selection, _currentPage keeps its last value, which is 0 on first entry.
    if (_selectedThema != -1) {
      _currentPage = _selectedThema / _maxViewCategoryCnt;
    }
    SetPageThema(_currentPage);
  }

  /// <summary>
  ///   Out Scene
  /// </summary>
  public void OutScene() {}

  public void SetActive(bool bActive) {
    // Does nothing until CreateUI has run. Otherwise it shows or hides every background and theme
    // sprite, sets the buttons' hidden flag, and then sets the GameObject's active state.
    if (_sBG == null) {
      return;
    }
    int i;
    for (i = 0; i < _sBG.Length; ++i) {
      if (bActive) {
        UISpriteController.ShowSprite(_sBG[i]);
      }
      else {
        UISpriteController.HideSprite(_sBG[i]);
      }
    }
    for (i = 0; i < _sThema.Length; ++i) {
      if (bActive) {
        UISpriteController.ShowSprite(_sThema[i]);
      }
      else {
        UISpriteController.HideSprite(_sThema[i]);
      }
    }
    for (i = 0; i < _objButton.Length; ++i) {
      if (_sButton[i] != null) {
        UISpriteController.SetSpriteHidden(_sButton[i], !bActive);
      }
    }
    MyUtil.SetGameObjectActive(gameObject, bActive);

    // 테마 보유 정보
    if (bActive) {
      SetPageThema(_currentThema);
    }
  }

  private void SetPageThema(int page) {
    // The upper bound is _totalPage - 1, the last valid page index.
    page = Mathf.Clamp(page, 0, _totalPage - 1);
    _currentPage = page;

    // Page 설정
    SceneManager.script.textManager.SetTextConfig(new Color(183f / 255f, 167f / 255f, 24f / 255f), TextAlignment.Center,
                                                  TextAnchor.MiddleCenter, TextManager.FontSizeNum.Size10);
    // The label is one-based; for example, page index 1 of 3 shows "2/3".
    SceneManager.script.textManager.ChangeText(_objPage, _currentPage + 1 + "/" + _totalPage);

    // 이전/다음 button 설정
    if (_totalPage <= 1) {
      UISpriteController.HideSprite(_sButton[0]);
      UISpriteController.HideSprite(_sButton[1]);
    }
    else if (_currentPage == 0) {
      UISpriteController.HideSprite(_sButton[0]);
      UISpriteController.ShowSprite(_sButton[1]);
    }
    else if (_currentPage == _totalPage - 1) {
      UISpriteController.ShowSprite(_sButton[0]);
      UISpriteController.HideSprite(_sButton[1]);
    }
    else {
      UISpriteController.ShowSprite(_sButton[0]);
      UISpriteController.ShowSprite(_sButton[1]);
    }

    // BG / Thema / 테마 보유정보
    for (int a = 0; a < _totalPage; ++a) {
      for (int b = 0; b < _maxViewColCnt; ++b) {
        for (int c = 0; c < _maxViewRowCnt; ++c) {
          if (a == _currentPage) {
            UISpriteController.ShowSprite(_sBG[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt]);
            if (b * _maxViewRowCnt + c + a * _maxViewCategoryCnt < _totalCategoryCnt) {
              UISpriteController.ShowSprite(_sThema[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt]);
              UISpriteController.ShowSprite(_sComplete[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt]);
            }
          }
          else {
            UISpriteController.HideSprite(_sBG[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt]);
            if (b * _maxViewRowCnt + c + a * _maxViewCategoryCnt < _totalCategoryCnt) {
              UISpriteController.HideSprite(_sThema[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt]);
              UISpriteController.HideSprite(_sComplete[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt]);
            }
          }
        }
      }
    }
    _smThema.gameObject.transform.localPosition = new Vector3(0, 0, -1); // info에서 쓰고 있었음.
    _smThema01.gameObject.transform.localPosition = new Vector3(0, 0, -1); // info에서 쓰고 있었음.

    // 테마 보유 정보 갱신
    UpdateThemaStatus();
  }

  private void UpdateThemaStatus() {
    int i;
    // All complete markers are hidden first. The loop below shows them again only on the current
    // page, and only where Document.myInvenCostume.IsComplete returns true for that theme index.
    for (i = 0; i < _totalCategoryCnt; ++i) {
      UISpriteController.HideSprite(_sComplete[i]);
    }
    for (int a = 0; a < _totalPage; ++a) {
      for (int b = 0; b < _maxViewColCnt; ++b) {
        for (int c = 0; c < _maxViewRowCnt; ++c) {
          if (a == _currentPage) {
            if (b * _maxViewRowCnt + c + a * _maxViewCategoryCnt < _totalCategoryCnt) {
              if (Document.myInvenCostume.IsComplete(b * _maxViewRowCnt + c + a * _maxViewCategoryCnt)) {
                // Before a marker is shown, _smInfo is moved to z = -1 and the marker itself to z
                // = -3, keeping its X and Y.
                _smInfo.gameObject.transform.localPosition = new Vector3(0, 0, -1);

                Vector3 pos
                  = _sComplete[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt].clientTransform.localPosition;
                pos.z = -3f;
                UISpriteController.Transform(_sComplete[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt], pos);
                UISpriteController.ShowSprite(_sComplete[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt]);
              }
              else {
                UISpriteController.HideSprite(_sComplete[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt]);
              }
            }
          }
          else {
            if (b * _maxViewRowCnt + c + a * _maxViewCategoryCnt < _totalCategoryCnt) {
              UISpriteController.HideSprite(_sComplete[b * _maxViewRowCnt + c + a * _maxViewCategoryCnt]);
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Names the button slots in the order of _strButtonName, _objButton and _sButton: Prev is 0 and
  /// Next is 1. The handlers write these as the literals 0 and 1.
  /// </summary>
  private enum eButtonIndex {
    Prev = 0,
    Next = 1,
    Max = 2
  }
}
