/*
 * Shows one friend's profile in a popup with two tabs, single-play records and battle records, and
 * lets the player delete the friend or run a friend-battle handshake over the network. Awake
 * builds a fixed set of sprite objects indexed by eUIIndex once. InitPopupScene binds them to the
 * friend at Document.currentFriendIdx, and OutPopupScene hides them again, so the two are called
 * in pairs. Update feeds the first touch to the press, move and end handlers, which turn taps into
 * SetState calls. SetState sends most packets and pushes most popups, while NetworkEventHandler
 * and PopupResult feed server replies and popup answers back into it. Update also watches the send
 * time and the battle wait time to force timeout states, and it performs any close request on the
 * following frame.
 */
using UnityEngine;

public class PopupFriendInfo : MonoBehaviour {
    /// <summary>
    /// Seconds the friend has to answer a battle request. The clock starts when the request is
    /// sent, not when the server confirms it: a request sent at 100.0 and confirmed at 101.0 is
    /// turned into SendTimeoutBattleCancel by Update once Time.time passes 120.0.
    /// </summary>
    const float WAIT_REQ_TIME = 20.0f;

    /// <summary>
    /// Used to turn touch positions into rays. InitPopupScene replaces whatever was assigned with
    /// the camera on the "PopupScene" object.
    /// </summary>
    public Camera _camera;
    /// <summary>
    /// _smCountry is used only for the country sprite; _smUI is used for every other sprite in this
    /// popup.
    /// </summary>
    public SpriteManager _smCountry;
    public SpriteManager _smUI;

    /// <summary>
    /// Object names, one per eUIIndex entry and in the same order, because Awake names each object
    /// by index. A new UI element needs an entry here and in eUIIndex at the same position. The 29
    /// names match eUIIndex.Max.
    /// </summary>
    string[] _strObjUIName = new string[(int)eUIIndex.Max]
    {
        "BG",
        "Back",
        "Country",
        "TapSingle",
        "TapBattle",
        "Delete",
        "NetButton",
        "Grade",
        "SubGrade1",
        "SubGrade2",
        "SubGrade3",
        "SubGrade4",
        "SubGrade5",
        "GradeLine",
        "Point",
        "PointLine",
        "Win",
        "WinLine",
        "Lose",
        "LoseLine",
        "TotalRanking",
        "Ranking",
        "RankingLine",
        "Score",
        "ScoreLine",
        "Combo",
        "ComboLine",
        "Level",
        "LevelLine"
    };

    /// <summary>
    /// Both arrays are indexed by eUIIndex and filled for every slot in Awake; all later code
    /// reaches UI elements only through these indexes.
    /// </summary>
    GameObject[] _objUI;
    Sprite[] _spriteUI;

    /// <summary>
    /// Selects which stat set is visible: Single shows the ranking, score, combo and level column,
    /// and Battle shows grade, points, wins, losses, total ranking and the network button.
    /// </summary>
    enum eTapIndex
    {
        Single,
        Battle,
    }

    eTapIndex   _currentTap = eTapIndex.Single;

    /// <summary>
    /// _bPress and _currentPressUI track the one button under the current touch; eUIIndex.Max means
    /// none. They are set on touch begin and cleared when the finger slides off or lifts.
    /// </summary>
    bool _bPress = false;
    /// <summary>
    /// SubGradeMax = 12 pins the last sub-grade slot. SubGrade1 is 8, so slots 8 to 12 hold five
    /// sub-grade sprites, matching the five SubGrade names, and GradeLine continues at 13. The
    /// slots between have no member names and are reached by loops. Max (29) sizes every array.
    /// </summary>
    enum eUIIndex
    {
        BG,
        Back,
        Country,
        TapSingle,
        TapBattle,
        Delete,
        NetButton,
        Grade,
        SubGrade1,
        SubGradeMax = 12,
        GradeLine,
        Point,
        PointLine,
        Win,
        WinLine,
        Lose,
        LoseLine,
        TotalRanking,
        Ranking,
        RankingLine,
        Score,
        ScoreLine,
        Combo,
        ComboLine,
        Level,
        LevelLine,
        Max,
    }

    eUIIndex _currentPressUI = eUIIndex.Max;

    /// <summary>
    /// Four text objects for the stat values. They are rebuilt by InitPopupScene and removed by
    /// OutPopupScene, and UpdateTap sets their text and position for each tab.
    /// </summary>
    GameObject[] friendInfo;
    public Color _textColor;

    CFriend     _friend;

    /// <summary>
    /// Steps of the delete and battle handshakes. Each Send state transmits a packet and arms the
    /// response timeout. Most Confirm states show a result popup, and the Wait and Recv states wait
    /// for the peer or the server.
    /// </summary>
    enum State
    {
        Menu,
        ConfirmDelete,
        SendDeleteFriend,
        ConfirmDeleteResult,

        ConfirmSendBattleReq,
        SendBattleReq,
        ConfirmBattleReqResult,
        WaitBattleReq,

        WaitBattleStart,
        GoReadyRoom,

        SendTimeoutBattleCancel,
        SendBattleCancel,
        ConfirmTimeoutBattleCancel,
        ConfirmBattleCancel,
        RecvBattleCancelOther,

        RecvBattleAnsOther,
        ConfirmBattleCancelOther,

        RecvBattleReq,
        SendBattleAns,
        ConfirmBattleAnsResult,

        ConfirmTimeOut,
        Max
    }

    State   _state      = State.Menu;

    /// <summary>
    /// Byte 0 of the latest reply that carries a result code. In both the delete branch and the
    /// battle-request branch of SetState, 0 means success.
    /// </summary>
    byte    _byServerResult;

    /// <summary>
    /// Battle request data. When an incoming match request arrives in Menu, it is decoded here and
    /// later used to build the answer. For the player's own cancel, its Seq is overwritten with the
    /// viewed friend's Seq before sending.
    /// </summary>
    CFriendBattle   _friendBattleReq;
    /// <summary>
    /// Time the outgoing battle request was sent; compared with WAIT_REQ_TIME only while in
    /// WaitBattleReq.
    /// </summary>
    float           _fStartReqTime;
    /// <summary>
    /// 0 marks a cancel sent for this popup's own request. 1 marks an automatic reject of an
    /// incoming request that arrived while busy. A COMM_BATTLE_CANCEL_ANS shows a result popup only
    /// when this is 0.
    /// </summary>
    byte            _byCancel   = 0;
    /// <summary>
    /// 1 accepts and 0 declines. It is set from the RecvBattleReq popup before SendBattleAns, or
    /// read from the peer's answer in COMM_BATTLE_MATCH_RES_ALL.
    /// </summary>
    byte            _byBattleAns;

    /// <summary>
    /// Created once in Awake and never parented to this popup; later calls only show, hide and
    /// retext it.
    /// </summary>
    GameObject _objNickName;

    /// <summary>
    /// Reassigned in InitPopupScene. While its bAni flag is set, Update ignores input but still
    /// runs the timeout checks.
    /// </summary>
    public Loading      _loadingController;

    /// <summary>
    /// Time of the last send that expects a reply. It only counts while _bCheckTimeout is true, and
    /// SetState clears that flag on every state change, so any reply that moves the state stops the
    /// timer.
    /// </summary>
    float   _fSendPacketTime;

    bool    _bCheckTimeout = false;

    /// <summary>
    /// Close request acted on at the start of the next Update, which hides the loading indicator
    /// and, in GoReadyRoom, also switches scene. InitPopupScene clears it.
    /// </summary>
    bool    _bOffPopupScene = false;

    void Start () {

    }

    /// <summary>
    /// Creates every UI object once as a child of this object on its layer, then positions each
    /// sprite. Positions are derived from BG, at (170, -10) scaled, or from the element placed just
    /// before, so the blocks must keep this order.
    /// </summary>
    void Awake()
    {
        _objUI      = new GameObject[(int)eUIIndex.Max];
        _spriteUI   = new Sprite[(int)eUIIndex.Max];

        for (int i = 0; i < (int)eUIIndex.Max; i++)
        {
            _objUI[i]   = new GameObject(_strObjUIName[i]);
            _objUI[i].transform.parent = this.gameObject.transform;
            _objUI[i].layer = gameObject.layer;
        }

        _objUI[(int)eUIIndex.BG].transform.localPosition = new Vector3(170.0f * MyUIScreen.scale, -10 * MyUIScreen.scale, 0);
        _spriteUI[(int)eUIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.BG], _smUI, UI_Friend.info, 0, false);

        Vector3 v = _objUI[(int)eUIIndex.BG].transform.localPosition;
        // Puts Back in BG's top-right corner: it moves by half BG's size minus half Back's size,
        // inset 14 on x and 10 on y. Columns 2 and 3 of UI_Friend.info are used as the x and y
        // extents. For example, with BG 400 wide and Back 40 wide at scale 1, x moves by 200 - 20
        // - 14 = 166.
        v.x += ((UI_Friend.info[0, 2] / 2) - (UI_Friend.info[1, 2] / 2) - 14) * MyUIScreen.scale;
        v.y += ((UI_Friend.info[0, 3] / 2) - (UI_Friend.info[1, 3] / 2) - 10) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.Back].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.Back] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.Back], _smUI, UI_Friend.info, 1, true);
        // The collider is widened by 40 and 30 scaled units, so touches slightly outside the Back
        // image still hit it in InputPressResult.
        Vector3 size = ((BoxCollider)_objUI[(int)eUIIndex.Back].GetComponent("BoxCollider")).size;
        size.x = size.x + 40 * MyUIScreen.scale;
        size.y = size.y + 30 * MyUIScreen.scale;
        ((BoxCollider)_objUI[(int)eUIIndex.Back].GetComponent("BoxCollider")).size = size;

        v = _objUI[(int)eUIIndex.BG].transform.localPosition;
        v.x -= 40 * MyUIScreen.scale;
        v.y -= 128 * MyUIScreen.scale;
        // Gives the country sprite z -1, one unit off BG's plane at z 0.
        v.z = -1;
        _objUI[(int)eUIIndex.Country].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.Country] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.Country], _smCountry, UI_country.info, 0, false);

        v = _objUI[(int)eUIIndex.BG].transform.localPosition;
        // Mirrors Back into BG's top-left corner, inset 14 on x and 20 on y, using sprite row 14
        // for the tab's size.
        v.x -= (((UI_Friend.info[0, 2] / 2) - (UI_Friend.info[14, 2] / 2)) - 14) * MyUIScreen.scale;
        v.y += (((UI_Friend.info[0, 3] / 2) - (UI_Friend.info[14, 3] / 2)) - 20) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.TapSingle].transform.localPosition = v;
        // Rows 12, 13 and 14 are the unselected, pressed and selected images of this tab;
        // UpdateTap and the touch handlers switch between them.
        _spriteUI[(int)eUIIndex.TapSingle] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.TapSingle], _smUI, UI_Friend.info, 14, true);
        size = ((BoxCollider)_objUI[(int)eUIIndex.TapSingle].GetComponent("BoxCollider")).size;
        size.x = size.x + 14 * MyUIScreen.scale;
        size.y = size.y + 30 * MyUIScreen.scale;
        ((BoxCollider)_objUI[(int)eUIIndex.TapSingle].GetComponent("BoxCollider")).size = size;

        v = _objUI[(int)eUIIndex.TapSingle].transform.localPosition;
        // The Battle tab sits one tab width plus 14 to the right of the Single tab. It uses rows
        // 9, 10 and 11 for unselected, pressed and selected.
        v.x += (UI_Friend.info[14, 2] + 14) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.TapBattle].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.TapBattle] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.TapBattle], _smUI, UI_Friend.info, 11, true);
        size = ((BoxCollider)_objUI[(int)eUIIndex.TapBattle].GetComponent("BoxCollider")).size;
        // Both tab colliders are widened by 14 and 30 scaled units, the same as the Single tab.
        size.x = size.x + 14 * MyUIScreen.scale;
        size.y = size.y + 30 * MyUIScreen.scale;
        ((BoxCollider)_objUI[(int)eUIIndex.TapBattle].GetComponent("BoxCollider")).size = size;

        v = _objUI[(int)eUIIndex.BG].transform.localPosition;
        v.x += 36 * MyUIScreen.scale;
        // Grade sits 36 right of BG's centre and 114 below BG's top edge.
        v.y += ((UI_Friend.info[0, 3] / 2) - 114) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.Grade].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.Grade] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.Grade], _smUI, UI_Friend.info, 15, true);

        v = _objUI[(int)eUIIndex.Grade].transform.localPosition;        
        // Sub-grade slots start just right of Grade, at its width less 6, and each slot steps
        // right by the width of sprite 20. The fifth slot is therefore four sprite widths past the
        // first.
        v.x += (UI_Friend.info[15, 2] - 6) * MyUIScreen.scale;

        // Runs over indexes 8 to 12 inclusive, the five sub-grade slots.
        for (int i = (int)eUIIndex.SubGrade1; i <= (int)eUIIndex.SubGradeMax; i++)
        {
            _objUI[i].transform.localPosition = v;
            _spriteUI[i] = UISpriteController.AddSprite(_objUI[i], _smUI, UI_Friend.info, 20, false);
            v.x += UI_Friend.info[20, 2] * MyUIScreen.scale;
        }

        // gradeLine
        v = _objUI[(int)eUIIndex.Grade].transform.localPosition;
        // Every divider uses sprite 30 at one shared x, BG.x + 142. Each label and its divider
        // step down by half the label's height plus 10, except under Grade, which uses plus 6.
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 142 * MyUIScreen.scale;
        v.y -= ((UI_Friend.info[15, 3] / 2) + 6) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.GradeLine].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.GradeLine] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.GradeLine], _smUI, UI_Friend.info, 30, false);

        // point
        v = _objUI[(int)eUIIndex.GradeLine].transform.localPosition;
        // Label x offsets (60, 38, 44, 66) differ per label, while the dividers keep one x.
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 60 * MyUIScreen.scale;
        v.y -= ((UI_Friend.info[22, 3] / 2) + 10) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.Point].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.Point] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.Point], _smUI, UI_Friend.info, 22, false);

        // pointLine
        v = _objUI[(int)eUIIndex.Point].transform.localPosition;
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 142 * MyUIScreen.scale;
        v.y -= ((UI_Friend.info[22, 3] / 2) + 10) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.PointLine].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.PointLine] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.PointLine], _smUI, UI_Friend.info, 30, false);

        // win
        v = _objUI[(int)eUIIndex.PointLine].transform.localPosition;
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 38 * MyUIScreen.scale;
        v.y -= ((UI_Friend.info[23, 3] / 2) + 10) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.Win].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.Win] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.Win], _smUI, UI_Friend.info, 23, false);

        // winLine
        v = _objUI[(int)eUIIndex.Win].transform.localPosition;
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 142 * MyUIScreen.scale;
        v.y -= ((UI_Friend.info[23, 3] / 2) + 10) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.WinLine].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.WinLine] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.WinLine], _smUI, UI_Friend.info, 30, false);

        // lose
        v = _objUI[(int)eUIIndex.WinLine].transform.localPosition;
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 44 * MyUIScreen.scale;
        v.y -= ((UI_Friend.info[24, 3] / 2) + 10) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.Lose].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.Lose] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.Lose], _smUI, UI_Friend.info, 24, false);

        // loseLine
        v = _objUI[(int)eUIIndex.Lose].transform.localPosition;
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 142 * MyUIScreen.scale;
        v.y -= ((UI_Friend.info[24, 3] / 2) + 10) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.LoseLine].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.LoseLine] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.LoseLine], _smUI, UI_Friend.info, 30, false);

        // ranking
        v = _objUI[(int)eUIIndex.LoseLine].transform.localPosition;
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 66 * MyUIScreen.scale;
        v.y -= ((UI_Friend.info[25, 3] / 2) + 10) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.TotalRanking].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.TotalRanking] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.TotalRanking], _smUI, UI_Friend.info, 25, false);

        v = _objUI[(int)eUIIndex.BG].transform.localPosition;
        // Delete sits in BG's bottom-right corner, inset 28 on x, and moved down by half the size
        // difference less 30.
        v.x += (((UI_Friend.info[0, 2] / 2) - (UI_Friend.info[5, 2] / 2)) - 28) * MyUIScreen.scale;
        v.y -= (((UI_Friend.info[0, 3] / 2) - (UI_Friend.info[5, 3] / 2)) - 30) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.Delete].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.Delete] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.Delete], _smUI, UI_Friend.info, 5, true);

        v = _objUI[(int)eUIIndex.BG].transform.localPosition;
        // NetButton sits left of Delete. With BG 400, Delete 60 and NetButton 80 wide, its offset
        // is 200 - 60 - 40 - 28 = 72, against Delete's 200 - 30 - 28 = 142. The centre gap of 70
        // equals half of each width added.
        v.x += (((UI_Friend.info[0, 2] / 2) - UI_Friend.info[5, 2]) - (UI_Friend.info[3, 2] / 2) - 28) * MyUIScreen.scale;
        v.y -= (((UI_Friend.info[0, 3] / 2) - (UI_Friend.info[3, 3] / 2)) - 30) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.NetButton].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.NetButton] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.NetButton], _smUI, UI_Friend.info, 3, true);

        v = _objUI[(int)eUIIndex.BG].transform.localPosition;
        v.x += 104 * MyUIScreen.scale;
        // Single-tab column: Ranking is placed 96 below BG's top, measured from half its own
        // height.
        v.y += (((UI_Friend.info[0, 3] / 2) - (UI_Friend.info[26, 3] / 2)) - 96) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.Ranking].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.Ranking] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.Ranking], _smUI, UI_Friend.info, 26, false);

        v = _objUI[(int)eUIIndex.Ranking].transform.localPosition;
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 142 * MyUIScreen.scale;
        // Each divider in this column sits one label height under its label.
        v.y -= (UI_Friend.info[26, 3]) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.RankingLine].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.RankingLine] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.RankingLine], _smUI, UI_Friend.info, 30, false);

        v = _objUI[(int)eUIIndex.RankingLine].transform.localPosition;
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 120 * MyUIScreen.scale;
        // Score, Combo and Level each drop three of their own heights below the previous divider.
        v.y -= (UI_Friend.info[27, 3] * 3) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.Score].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.Score] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.Score], _smUI, UI_Friend.info, 27, false);

        v = _objUI[(int)eUIIndex.Score].transform.localPosition;
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 142 * MyUIScreen.scale;
        v.y -= (UI_Friend.info[27, 3]) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.ScoreLine].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.ScoreLine] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.ScoreLine], _smUI, UI_Friend.info, 30, false);

        v = _objUI[(int)eUIIndex.ScoreLine].transform.localPosition;
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 86 * MyUIScreen.scale;
        v.y -= (UI_Friend.info[28, 3] * 3) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.Combo].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.Combo] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.Combo], _smUI, UI_Friend.info, 28, false);

        v = _objUI[(int)eUIIndex.Combo].transform.localPosition;
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 142 * MyUIScreen.scale;
        v.y -= (UI_Friend.info[28, 3]) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.ComboLine].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.ComboLine] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.ComboLine], _smUI, UI_Friend.info, 30, false);

        v = _objUI[(int)eUIIndex.ComboLine].transform.localPosition;
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 80 * MyUIScreen.scale;
        v.y -= (UI_Friend.info[29, 3] * 3) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.Level].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.Level] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.Level], _smUI, UI_Friend.info, 29, false);

        v = _objUI[(int)eUIIndex.Level].transform.localPosition;
        v.x = _objUI[(int)eUIIndex.BG].transform.localPosition.x + 142 * MyUIScreen.scale;
        v.y -= (UI_Friend.info[29, 3]) * MyUIScreen.scale;
        _objUI[(int)eUIIndex.LevelLine].transform.localPosition = v;
        _spriteUI[(int)eUIIndex.LevelLine] = UISpriteController.AddSprite(_objUI[(int)eUIIndex.LevelLine], _smUI, UI_Friend.info, 30, false);

        // The nickname text starts empty and sits at a fixed screen position; InitPopupScene shows
        // it and sets the name.
        _objNickName = new GameObject("Friend nickname");
        SceneManager.script.textManager.AddText(_objNickName, "", 258 * MyScreen.scale, 253 * MyUIScreen.hScale + MyUIScreen.hHalfGap);
        _objNickName.layer = gameObject.layer;

    }

    /// <summary>
    /// The checks run in a fixed order. The response timeout and the battle-wait timeout come
    /// first, so they fire even while loading blocks input. A pending close comes next and ends the
    /// frame, and only then is input read.
    /// </summary>
    void Update () {
        //  특별 처리
        if (Time.time - _fSendPacketTime > CNetwork.fLimitTime && _bCheckTimeout == true && _state != State.ConfirmTimeOut)
        {
            SetState(State.ConfirmTimeOut);
            return ;
        }
        // Cancels on the player's behalf. Because the state is then SendTimeoutBattleCancel, the
        // cancel reply shows the timeout popup rather than the player-cancel popup.
        if (_state == State.WaitBattleReq && (Time.time - _fStartReqTime) > WAIT_REQ_TIME)
        {
            SetState(State.SendTimeoutBattleCancel);
            return ;
        }
        if (_bOffPopupScene == true)
        {
            _loadingController.SetActive(false);
            // GoReadyRoom switches to the network ready room after the popup scene is turned off;
            // any other state only turns the popup scene off.
            if (_state == State.GoReadyRoom)
            {
                PopupSceneManager.OffPopupScene();
                SceneManager.SetScene(SceneType.GameNetReadyRoom);
            }
            else
            {
                PopupSceneManager.OffPopupScene();
            }
            return ;
        }

        if (_loadingController.bAni)
            return;

        // Only the first touch is read, and only while no message popup is open and the popup
        // scene is on.
        if (!CPopupController.popupOn && PopupSceneManager.bPopupSceneOn)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch (0).phase == TouchPhase.Began)
                    InputPressResult(Input.GetTouch (0).position);
                else if (Input.GetTouch (0).phase == TouchPhase.Moved)
                    InputMovedResult(Input.GetTouch (0).position);
                else if (Input.GetTouch (0).phase == TouchPhase.Ended)
                    InputEndedResult(Input.GetTouch (0).position);
                else if (Input.GetTouch (0).phase == TouchPhase.Canceled)
                    InputCanceledResult(Input.GetTouch (0).position);
            }
        }

        // Escape closes through PopupSceneManager directly rather than through _bOffPopupScene, so
        // no ready-room switch happens here. Unlike touches, it is read even while a message popup
        // is open.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
            PopupSceneManager.OffPopupScene();
        }
    }

    /// <summary>
    /// Every call clears _bCheckTimeout first. States that send a packet set it again with a fresh
    /// _fSendPacketTime, so the timeout only covers the latest send. Some cases call SetState
    /// again, for ConfirmBattleReqResult with 0 and RecvBattleAnsOther with 1, so the inner state
    /// is the one left. Menu has no case and only stores the state.
    /// </summary>
    void SetState(State st)
    {
        _state = st;

        _bCheckTimeout = false;

        string  strTemp;
        switch (_state)
        {
            case State.ConfirmDelete:
                // The localized template is picked by current language and popup index, then
                // formatted with the friend's nickname.
                strTemp = string.Format(CPopupInfo.strMsg[(int)Document.currentLanguage, (int)CPopupInfo.Index.ConfirmDeleteFriend], _friend.nickName);
                CPopupController.PushPopup(CPopupInfo.Index.ConfirmDeleteFriend, strTemp);
                break;
            case State.SendDeleteFriend:
                {
                    // The body is the friend's Seq as four bytes. The loading indicator shown here
                    // stays up until ConfirmDeleteResult, an error packet or ConfirmTimeOut hides
                    // it.
                    byte[]  temp = new byte[4];
                    CNetUtil.Int32ToBytes(_friend.Seq).CopyTo(temp, 0);

                    _bCheckTimeout = true;
                    _fSendPacketTime = Time.time;

                    _loadingController.SetActive(true);
                    CNetworkController.BeginSend(PacketMessageType.COMM_FRIEND_DEL, temp);
                }
                break;
            case State.ConfirmDeleteResult:
                _loadingController.SetActive(false);
                // On success, the friend is removed from the local list at its index, the list is
                // re-sorted and handed to the hub list, and the popup scene closes on the next
                // Update without waiting for the success popup.
                if (_byServerResult == 0)
                {
                    Document.friendList.RemoveAt(Document.currentFriendIdx);
                    Document.friendList.Sort();
                    Document.hubFriendList.SetGameFriend(Document.friendList);

                    _bOffPopupScene = true;
                    CPopupController.PushPopup(CPopupInfo.Index.ConfirmDeleteFriendSuccess);
                }
                else
                {
                    CPopupController.PushPopup(CPopupInfo.Index.ConfirmDeleteFriendFail);
                }
                break;
            case State.ConfirmSendBattleReq:
                CPopupController.PushPopup(CPopupInfo.Index.ConfirmSendBattleReq);
                break;
            case State.SendBattleReq:
                _bCheckTimeout = true;
                _fSendPacketTime = Time.time;

                // _fStartReqTime also starts here, so the WAIT_REQ_TIME window includes the wait
                // for COMM_BATTLE_REQ_ANS.
                _fStartReqTime = Time.time;
                CNetworkController.BeginSend(PacketMessageType.COMM_BATTLE_REQ, _friend.ConvertToBufBattleReq());
                break;
            case State.ConfirmBattleReqResult:
                // Result 0 moves on to WaitBattleReq and its waiting popup. Results 1 to 4 choose
                // specific failure popups, and 1 and 3 include the nickname. Any other value gets
                // the generic failure popup, and PopupResult returns every failure popup to Menu.
                switch (_byServerResult)
                {
                    case 0:
                        SetState(State.WaitBattleReq);
                        break;
                    case 1:
                        strTemp = string.Format(CPopupInfo.strMsg[(int)Document.currentLanguage, (int)CPopupInfo.Index.FailBattleReq1], _friend.nickName);
                        CPopupController.PushPopup(CPopupInfo.Index.FailBattleReq1, strTemp);
                        break;
                    case 2:
                        CPopupController.PushPopup(CPopupInfo.Index.FailBattleReq2);
                        break;
                    case 3:
                        strTemp = string.Format(CPopupInfo.strMsg[(int)Document.currentLanguage, (int)CPopupInfo.Index.FailBattleReq3], _friend.nickName);
                        CPopupController.PushPopup(CPopupInfo.Index.FailBattleReq3, strTemp);
                        break;
                    case 4:
                        CPopupController.PushPopup(CPopupInfo.Index.BetaTimeError);
                        break;
                    default:
                        CPopupController.PushPopup(CPopupInfo.Index.FailBattleReq);
                        break;
                }
                break;
            case State.WaitBattleReq:
                CPopupController.PushPopup(CPopupInfo.Index.WaitBattleReq);
                break;
            case State.SendTimeoutBattleCancel:
            case State.SendBattleCancel:
                _bCheckTimeout = true;
                _fSendPacketTime = Time.time;

                _byCancel   = 0;                // 내 취소요청
                // The timeout cancel and the player's cancel both reuse _friendBattleReq as the
                // packet body, with Seq set to the viewed friend.
                _friendBattleReq.Seq = _friend.Seq;
                CNetworkController.BeginSend(PacketMessageType.COMM_BATTLE_CANCEL, _friendBattleReq.ConvertToBufBattleCancel());
                break;
            case State.ConfirmBattleCancel:
                CPopupController.PushPopup(CPopupInfo.Index.ConfirmBattleCaenceledbyYou);
                break;
            case State.ConfirmTimeoutBattleCancel:
                CPopupController.PushPopup(CPopupInfo.Index.ConfirmBattleCaenceledbyTimeout);
                break;
            case State.RecvBattleAnsOther:
                // Open popups are cleared through objPopup before the peer's answer is handled.
                // Answer 0 shows the cancel popup and 1 moves to WaitBattleStart; any other value
                // changes only the stored state.
                if (SceneManager.script.objPopup.active == true)
                    SceneManager.script.objPopup.SendMessage("ForcedAllPopupPop");

                if (_byBattleAns == 0)
                {
                    CPopupController.PushPopup(CPopupInfo.Index.ConfirmBattleCancel);
                }
                else if (_byBattleAns == 1)
                {
                    SetState(State.WaitBattleStart);
                }
                break;
            case State.ConfirmBattleCancelOther:
                CPopupController.PushPopup(CPopupInfo.Index.ConfirmBattleCancel);
                break;
            case State.RecvBattleReq:
                // The prompt uses the requester's nickname from the decoded request, not _friend.
                strTemp = string.Format(CPopupInfo.strMsg[(int)Document.currentLanguage, (int)CPopupInfo.Index.RecvBattleReq], _friendBattleReq.nickName);
                CPopupController.PushPopup(CPopupInfo.Index.RecvBattleReq, strTemp);
                break;
            case State.SendBattleAns:
                _bCheckTimeout = true;
                _fSendPacketTime = Time.time;

                // The answer is built from the stored incoming request plus _byBattleAns.
                CNetworkController.BeginSend(PacketMessageType.COMM_BATTLE_ANS, _friendBattleReq.ConvertToBufBattleAns(_byBattleAns));
                break;
            case State.WaitBattleStart:
                // WaitBattleStart does nothing on its own; ROOM_INFO with users or ROOM_JOIN_OTHER
                // moves on to GoReadyRoom.
                break;
            case State.GoReadyRoom:
                _bOffPopupScene = true;
                break;
            case State.ConfirmTimeOut:
                _bCheckTimeout = false;
                // The loading indicator is hidden only if it is animating.
                if (_loadingController.bAni)
                    _loadingController.SetActive(false);

                CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
                break;
        }
    }

    /// <summary>
    /// Prepares the popup each time it opens. It finds the camera and loading controller, picks the
    /// opening tab, binds the friend, builds the four stat texts, and sets the nickname, country
    /// sprite and character view. It then shows the right tab and resets input and state. UpdateTap
    /// must run after _friend and friendInfo are set, since it reads both.
    /// </summary>
    public void InitPopupScene()
    {
        _bOffPopupScene = false;

        _camera = GameObject.Find("PopupScene").camera;
        _loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;

        // Opening from the network wait room starts on the Battle tab; every other scene starts on
        // Single.
        if (SceneManager.currentSC == SceneType.GameNetWaitRoom)
            _currentTap       = eTapIndex.Battle;
        else
            _currentTap       = eTapIndex.Single;

        _friend         = Document.friendList.GetByIndex(Document.currentFriendIdx);
        string  myNickName;

        friendInfo      = new GameObject[4];
        // SetTextConfig sets the style for the AddText calls that follow. UpdateTap, later in this
        // method, overwrites the values and positions given here.
        SceneManager.script.textManager.SetTextConfig(_textColor, TextAlignment.Left, TextAnchor.UpperRight, TextManager.FontSizeNum.Size10);

        for (int i = 0; i < 4; i++)
        {
            friendInfo[i] = new GameObject();
            switch (i)
            {
                case 0:
                    SceneManager.script.textManager.AddText(friendInfo[i], _friend.point.ToString(), MyScreen.width - 30 * MyUIScreen.scale, 120 * MyScreen.scale);
                    break;
                case 1:
                    SceneManager.script.textManager.AddText(friendInfo[i], _friend.battleWin.ToString(), MyScreen.width - 30 * MyUIScreen.scale, 144 * MyScreen.scale);
                    break;
                case 2:
                    SceneManager.script.textManager.AddText(friendInfo[i], _friend.battleLose.ToString(), MyScreen.width - 30 * MyUIScreen.scale, 164 * MyScreen.scale);
                    break;
                case 3:
                    SceneManager.script.textManager.AddText(friendInfo[i], _friend.battleRank.ToString(), MyScreen.width - 30 * MyUIScreen.scale, 190 * MyScreen.scale);
                    break;
            }
            friendInfo[i].transform.parent = this.gameObject.transform;
            friendInfo[i].layer = gameObject.layer;
        }
        // Switches to black, centred text before the nickname is shown.
        SceneManager.script.textManager.SetTextConfig(new Color(0, 0, 0), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSizeNum.Size10);
        SceneManager.script.textManager.ShowText(_objNickName);
        // Names of 14 or more characters are split over two lines: characters 0 to 12, then
        // nickNameLen - 14 characters from index 14. For a 20-character name with nickNameLen 20,
        // the lines hold indexes 0 to 12 and 14 to 19.
        if (_friend.nickName.Length >= 14)
            myNickName  = _friend.nickName.Substring(0, 13) + "\n" + _friend.nickName.Substring(14, _friend.nickNameLen - 14);
        else
            myNickName  = _friend.nickName;
        SceneManager.script.textManager.ChangeText(_objNickName, TextManager.FormatNickNameText(myNickName, 25));

        // CCountryInfo maps the friend's country to a row of UI_country.info.
        UISpriteController.ChangeSprite(_spriteUI[(int)eUIIndex.Country], _smCountry, UI_country.info, CCountryInfo.GetCountryImgIndex( _friend.country ));

        // A fresh request object and a reset _byCancel keep data from an earlier opening out of
        // this one.
        _friendBattleReq = new CFriendBattle();
        _byCancel   = 0;

        UpdateTap();

        _bPress                 = false;
        _currentPressUI         = eUIIndex.Max;

        // Shows the friend's character; OutPopupScene passes false to hide it.
        SceneManager.script.character.SetFriendView(_friend.charInfo, true);

        // Menu has no case in SetState, so this only stores the state and disarms the timeout.
        SetState(State.Menu);
    }

    /// <summary>
    /// Undoes the visible parts of InitPopupScene. The stat texts are removed, the nickname and
    /// character hidden, and every sprite hidden. The sprite objects stay for the next opening,
    /// where UpdateTap shows them again.
    /// </summary>
    public void OutPopupScene()
    {
        SceneManager.script.textManager.RemoveText(friendInfo);
        SceneManager.script.textManager.HideText(_objNickName);
        SceneManager.script.character.SetFriendView(_friend.charInfo, false);

        for (int i = 0; i < (int)eUIIndex.Max; i++)
        {
            UISpriteController.HideSprite(_spriteUI[i]);
        }
    }

    /// <summary>
    /// Tests the touch ray, up to 300 units, against every UI object that has a BoxCollider. A hit
    /// makes that object the pressed one and shows its pressed image: 13 for the Single tab, 10 for
    /// Battle, and the next table row (uiIndex + 1) for other buttons. The move and end handlers
    /// take 1 off again.
    /// </summary>
    void InputPressResult(Vector3 input)
    {
        Ray ray                     = _camera.ScreenPointToRay(input);

        for (int i = 0; i < (int)eUIIndex.Max; i++)
        {
            RaycastHit hit;
            if (_objUI[i].GetComponent("BoxCollider") != null && ((BoxCollider)_objUI[i].GetComponent("BoxCollider")).Raycast(ray, out hit, 300.0f))
            {
                _bPress = true;
                _currentPressUI = (eUIIndex)i;
                if (_currentPressUI == eUIIndex.TapSingle)
                    UISpriteController.ChangeSprite(_spriteUI[i], _smUI, UI_Friend.info, 13);
                else if (_currentPressUI == eUIIndex.TapBattle)
                    UISpriteController.ChangeSprite(_spriteUI[i], _smUI, UI_Friend.info, 10);
                else
                    UISpriteController.ChangeSprite(_spriteUI[i], _smUI, UI_Friend.info, _spriteUI[i].uiIndex + 1);
            }
        }
    }

    /// <summary>
    /// Cancels a press when the finger slides off the pressed collider. A tab returns to its
    /// selected or unselected image (14 or 12 for Single, 11 or 9 for Battle), and any other button
    /// drops back one row. Staying on the collider changes nothing.
    /// </summary>
    void InputMovedResult(Vector3 input)
    {
        if (_bPress)
        {
            Ray ray                     = _camera.ScreenPointToRay(input);
            RaycastHit hit;
            if (((BoxCollider)_objUI[(int)_currentPressUI].GetComponent("BoxCollider")).Raycast(ray, out hit, 300.0f))
            {
            }
            else
            {
                if (_currentPressUI == eUIIndex.TapSingle)
                {
                    if (_currentTap == eTapIndex.Single)
                        UISpriteController.ChangeSprite(_spriteUI[(int)_currentPressUI], _smUI, UI_Friend.info, 14);
                    else
                        UISpriteController.ChangeSprite(_spriteUI[(int)_currentPressUI], _smUI, UI_Friend.info, 12);

                }
                else if (_currentPressUI == eUIIndex.TapBattle)
                {
                    if (_currentTap == eTapIndex.Battle)
                        UISpriteController.ChangeSprite(_spriteUI[(int)_currentPressUI], _smUI, UI_Friend.info, 11);
                    else
                        UISpriteController.ChangeSprite(_spriteUI[(int)_currentPressUI], _smUI, UI_Friend.info, 9);
                }
                else
                    UISpriteController.ChangeSprite(_spriteUI[(int)_currentPressUI], _smUI, UI_Friend.info, _spriteUI[(int)_currentPressUI].uiIndex - 1);
                _bPress = false;
                _currentPressUI = eUIIndex.Max;
            }
        }
    }

    /// <summary>
    /// On release the normal image is always restored, and the action runs only if the finger is
    /// still over the pressed collider. Lifting inside Delete pushes ConfirmDelete. Sliding off
    /// first lets InputMovedResult clear the press, so the release does nothing.
    /// </summary>
    void InputEndedResult(Vector3 input)
    {
        if (_bPress)
        {
            Ray ray                     = _camera.ScreenPointToRay(input);
            RaycastHit hit;
            if (((BoxCollider)_objUI[(int)_currentPressUI].GetComponent("BoxCollider")).Raycast(ray, out hit, 300.0f))
            {
                _bPress = true;
            }
            else
            {
                _bPress = false;
            }
            if (_currentPressUI == eUIIndex.TapSingle)
            {
                if (_currentTap == eTapIndex.Single)
                    UISpriteController.ChangeSprite(_spriteUI[(int)_currentPressUI], _smUI, UI_Friend.info, 14);
                else
                    UISpriteController.ChangeSprite(_spriteUI[(int)_currentPressUI], _smUI, UI_Friend.info, 12);

            }
            else if (_currentPressUI == eUIIndex.TapBattle)
            {
                if (_currentTap == eTapIndex.Battle)
                    UISpriteController.ChangeSprite(_spriteUI[(int)_currentPressUI], _smUI, UI_Friend.info, 11);
                else
                    UISpriteController.ChangeSprite(_spriteUI[(int)_currentPressUI], _smUI, UI_Friend.info, 9);
            }
            else
                UISpriteController.ChangeSprite(_spriteUI[(int)_currentPressUI], _smUI, UI_Friend.info, _spriteUI[(int)_currentPressUI].uiIndex - 1);
            // Tabs play the select sound and redraw only when the tab actually changes. Back
            // requests a close for the next Update, Delete asks for confirmation, and NetButton
            // goes to ProcessNetButton. Other objects with colliders do nothing.
            if (_bPress)
            {
                switch (_currentPressUI)
                {
                    case eUIIndex.TapSingle:
                        SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
                        if (_currentTap != eTapIndex.Single)
                        {
                            _currentTap = eTapIndex.Single;
                            UpdateTap();
                        }
                        break;
                    case eUIIndex.TapBattle:
                        SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
                        if (_currentTap != eTapIndex.Battle)
                        {
                            _currentTap = eTapIndex.Battle;
                            UpdateTap();
                        }
                        break;
                    case eUIIndex.Back:
                        SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
                        _bOffPopupScene = true;
                        break;
                    case eUIIndex.Delete:
                        SetState(State.ConfirmDelete);
                        break;
                    case eUIIndex.NetButton:
                        ProcessNetButton();
                        break;
                }
            }
            _bPress = false;
            _currentPressUI = eUIIndex.Max;
        }
    }

    void InputCanceledResult(Vector3 input)
    {
    }

    /// <summary>
    /// Reads CNetwork.state; only NetState.Receive does work, dispatching on the message type. Most
    /// replies store a result byte and move SetState on without checking the current state.
    /// COMM_BATTLE_MATCH_REQ and COMM_BATTLE_CANCEL_ANS do look at it.
    /// </summary>
    public void NetworkEventHandler()
    {
        int     nResultCode;
        string  strDesc;
        switch (CNetwork.state)
        {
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
                switch (CNetwork.recvPacket.msgType)
                {
                    case (byte)PacketMessageType.COMM_FRIEND_DEL:
                        _byServerResult = CNetwork.recvPacket.msg[0];
                        SetState(State.ConfirmDeleteResult);
                        break;

                    case (byte)PacketMessageType.COMM_BATTLE_REQ_ANS:
                        _byServerResult = CNetwork.recvPacket.msg[0];
                        SetState(State.ConfirmBattleReqResult);
                        break;

                    case (byte)PacketMessageType.COMM_BATTLE_MATCH_REQ:
                        // An incoming request is offered to the player only in Menu, where it is
                        // decoded into _friendBattleReq for the later answer. In any other state
                        // it is decoded into a temporary object and rejected at once with a
                        // cancel. _byCancel = 1 stops that cancel's reply from showing a popup.
                        CFriendBattle recvReq = (_state == State.Menu) ? _friendBattleReq : new CFriendBattle();
                        recvReq.DecodeData(CNetwork.recvPacket.msg);
                        if (_state == State.Menu)
                        {
                            SetState(State.RecvBattleReq);
                        }
                        else
                        {
                            _byCancel       = 1;
                            CNetworkController.BeginSend(PacketMessageType.COMM_BATTLE_CANCEL, recvReq.ConvertToBufBattleCancel());
                        }
                        break;

                    case (byte)PacketMessageType.COMM_BATTLE_MATCH_RES:
                        // Any match result moves to WaitBattleStart, whatever the byte holds.
                        _byServerResult = CNetwork.recvPacket.msg[0];
                        SetState(State.WaitBattleStart);
                        break;

                    case (byte)PacketMessageType.COMM_BATTLE_MATCH_RES_ALL:
                        // The peer's answer is read from byte 4 of the message.
                        _byBattleAns = CNetwork.recvPacket.msg[4];
                        SetState(State.RecvBattleAnsOther);
                        break;

                    case (byte)PacketMessageType.COMM_BATTLE_CANCEL_ANS:
                        // All popups are closed before deciding, only for our own cancel. When
                        // _byCancel is not 0 the popups on screen are left as they are.
                        if (_byCancel == 0)
                            CPopupController._popupView.ForcedAllPopupPop();
                        // A timeout cancel shows its own popup, and any other state shows the
                        // player-cancel popup; both return to Menu on Ok.
                        if (_state == State.SendTimeoutBattleCancel)
                        {
                            if (_byCancel == 0)
                                SetState(State.ConfirmTimeoutBattleCancel);
                        }
                        else
                        {
                            if (_byCancel == 0)
                                SetState(State.ConfirmBattleCancel);
                        }
                        break;

                    case (byte)PacketMessageType.COMM_BATTLE_CANCEL:
                        // The peer cancelled; the popup returns to Menu on Ok.
                        SetState(State.ConfirmBattleCancelOther);
                        break;

                    case (byte)PacketMessageType.ROOM_COUNT_CHECK:
                        SetState(State.WaitBattleStart);
                        break;

                    case (byte)PacketMessageType.ROOM_INFO:
                        CNetwork.roomInfo.DecodeRoomInfo(CNetwork.recvPacket.msg);

                        // A room with no users only resets the other-user data and keeps waiting;
                        // otherwise the ready room opens on the next Update.
                        if (CNetwork.roomInfo.byUserCount == 0)
                        {
                            CNetwork.roomInfo.InitOtherUserInfo();
                        }
                        else
                            SetState(State.GoReadyRoom);
                        break;

                    case (byte)PacketMessageType.ROOM_JOIN_OTHER:
                        CNetwork.roomInfo.DecodeRoomJoinOther(CNetwork.recvPacket.msg);
                        SetState(State.GoReadyRoom);
                        break;

                    case (byte)PacketMessageType.ERROR_PACKET:
                        // Byte 0 is the result code, byte 1 the text length, and the text starts
                        // at byte 2: bytes 5, 3 and three text bytes give code 5 with a three-byte
                        // description. Ok on the resulting popup logs out in PopupResult.
                        nResultCode = (int)CNetwork.recvPacket.msg[0];
                        strDesc     = CNetUtil.BytesToString(CNetwork.recvPacket.msg, 2, CNetwork.recvPacket.msg[1]);

                        _bCheckTimeout = false;
                        _loadingController.SetActive(false);
                        CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket, "Error code[" + nResultCode + "]\n" + strDesc);
                        break;
                        
                    case (byte)PacketMessageType.ERROR_HUBLOGIN:
                        if (_loadingController.bAni)
                            _loadingController.SetActive(false);

                        // The loading indicator is hidden first, so the duplicate-login popup is
                        // not left behind an animation.
                        CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Maps popup answers back to states. Confirmation popups go to the matching Send state on Yes
    /// and to Menu otherwise, and failure and result popups return to Menu.
    /// ConfirmDeleteFriendSuccess does nothing, because the close was already requested.
    /// </summary>
    public void PopupResult(CPopup popup)
    {
        switch (popup.index)
        {
            case CPopupInfo.Index.ConfirmDeleteFriend:
                if (popup.result == CPopupInfo.Result.Yes)
                    SetState(State.SendDeleteFriend);
                else
                    SetState(State.Menu);
                break;
            case CPopupInfo.Index.ConfirmDeleteFriendSuccess:
                break;
            case CPopupInfo.Index.ConfirmDeleteFriendFail:
                SetState(State.Menu);
                break;
            case CPopupInfo.Index.ConfirmSendBattleReq:
                if (popup.result == CPopupInfo.Result.Yes)
                    SetState(State.SendBattleReq);
                else
                    SetState(State.Menu);
                break;
            case CPopupInfo.Index.FailBattleReq1:
            case CPopupInfo.Index.FailBattleReq2:
            case CPopupInfo.Index.FailBattleReq3:
            case CPopupInfo.Index.FailBattleReq:
            case CPopupInfo.Index.BetaTimeError:
                SetState(State.Menu);
                break;
            case CPopupInfo.Index.WaitBattleReq:
                // Only Cancel on the waiting popup sends a cancel; the timeout path is started by
                // Update instead.
                if (popup.result == CPopupInfo.Result.Cancel)
                    SetState(State.SendBattleCancel);
                break;
            case CPopupInfo.Index.ConfirmBattleCancel:
                if (popup.result == CPopupInfo.Result.Ok)
                    SetState(State.Menu);
                break;
            case CPopupInfo.Index.RecvBattleReq:
                // Yes and No both send an answer; any other result leaves the request unanswered.
                if (popup.result == CPopupInfo.Result.Yes)
                {
                    _byBattleAns    = 1;
                    SetState(State.SendBattleAns);
                }
                else if (popup.result == CPopupInfo.Result.No)
                {
                    _byBattleAns    = 0;
                    SetState(State.SendBattleAns);
                }
                break;
            case CPopupInfo.Index.ConfirmBattleCaenceledbyYou:
            case CPopupInfo.Index.ConfirmBattleCaenceledbyTimeout:
                if (popup.result == CPopupInfo.Result.Ok)
                    SetState(State.Menu);
                break;
            case CPopupInfo.Index.CommErrorPacket:
                // Ok clears the hub-login and offline flags, disconnects, closes all popup scenes
                // and returns to the title scene.
                if (popup.result == CPopupInfo.Result.Ok)
                {
                    Document.bHubLogin      = false;
                    Document.bOfflinePlay   = false;

                    CNetworkController.Disconnect();

                    PopupSceneManager.AllPopupSceneOff();
                    SceneManager.SetScene(SceneType.Title);
                }
                break;
        }
    }

    /// <summary>
    /// Battle-tab extras. NetButton is shown only for ONLINE friends and hidden for PLAYING or
    /// OFFLINE. The grade sprite is row 15 plus Document.GetGrade. All five sub-grade slots are
    /// reset to 21, then the first subGrade slots set to 20: with 3, slots 1 to 3 show 20 and 4 to
    /// 5 show 21. Values 0 to 5 keep the second loop inside the five slots.
    /// </summary>
    void UpdateFriendInfo()
    {
        if (_currentTap == eTapIndex.Battle)
        {
            if (_friend.state == FriendState.PLAYING)
            {
                UISpriteController.HideSprite(_spriteUI[(int)eUIIndex.NetButton]);
            }
            else if (_friend.state == FriendState.ONLINE)
            {
                UISpriteController.ChangeSprite(_spriteUI[(int)eUIIndex.NetButton], _smUI, UI_Friend.info, 3, true);
            }
            else if (_friend.state == FriendState.OFFLINE)
            {
                UISpriteController.HideSprite(_spriteUI[(int)eUIIndex.NetButton]);
            }

            UISpriteController.ChangeSprite(_spriteUI[(int)eUIIndex.Grade], _smUI, UI_Friend.info, 15 + (int)Document.GetGrade(_friend.grade));
            int subGrade    = Document.GetSubGrade(_friend.grade);
            for (int i = (int)eUIIndex.SubGrade1; i <= (int)eUIIndex.SubGradeMax; i++)
                UISpriteController.ChangeSprite(_spriteUI[i], _smUI, UI_Friend.info, 21);
            for (int i = (int)eUIIndex.SubGrade1; i < (int)eUIIndex.SubGrade1 + subGrade; i++)
                UISpriteController.ChangeSprite(_spriteUI[i], _smUI, UI_Friend.info, 20);
        }
        // The player's own entry never shows NetButton, whatever its online state.
        if (_friend.Seq == SaveData.myInfo.netGame.nSEQ)
            UISpriteController.HideSprite(_spriteUI[(int)eUIIndex.NetButton]);
    }

    /// <summary>
    /// Shows the current tab's sprites and hides the other tab's. Single hides NetButton through
    /// TotalRanking (6 to 20), and Battle hides Ranking through LevelLine (21 to 28). The four stat
    /// texts are then restyled, moved and refilled, and Delete is hidden for the player's own
    /// entry.
    /// </summary>
    void UpdateTap()
    {
        float   xTick, yTick;
        if (_currentTap == eTapIndex.Single)
        {
            for (int i = 0; i < (int)eUIIndex.Max; i++)
            {
                if (i >= (int)eUIIndex.NetButton && i <= (int)eUIIndex.TotalRanking)
                    UISpriteController.HideSprite(_spriteUI[i]);
                else
                    UISpriteController.ShowSprite(_spriteUI[i]);
            }
                UISpriteController.ChangeSprite(_spriteUI[(int)eUIIndex.TapSingle], _smUI, UI_Friend.info, 14);
                UISpriteController.ChangeSprite(_spriteUI[(int)eUIIndex.TapBattle], _smUI, UI_Friend.info, 9);
            SceneManager.script.textManager.SetTextConfig(_textColor, TextAlignment.Left, TextAnchor.UpperLeft, TextManager.FontSizeNum.Size10);
            // Single texts are left-aligned in a column right of centre, with rows at 0, 36, 70
            // and 106 scaled units below yTick.
            xTick   = Screen.width / 2 + 100.0f * MyScreen.scale - MyUIScreen.halfGap / 2 - MyUIScreen.hHalfGap;
            yTick   = Screen.height / 2 - 56.0f * MyUIScreen.scale;

            for (int i = 0; i < 4; i++)
            {
                switch (i)
                {
                    case 0:
                        SceneManager.script.textManager.ChangePosition(friendInfo[i], new Vector3(xTick, yTick, 0), false);
                        SceneManager.script.textManager.ChangeText(friendInfo[i], _friend.singleRank.ToString());
                        break;
                    case 1:
                        SceneManager.script.textManager.ChangePosition(friendInfo[i], new Vector3(xTick, yTick + 36.0f * MyUIScreen.hScale, 0), false);
                        SceneManager.script.textManager.ChangeText(friendInfo[i], _friend.singleScore.ToString());
                        break;
                    case 2:
                        SceneManager.script.textManager.ChangePosition(friendInfo[i], new Vector3(xTick, yTick + 70.0f * MyUIScreen.hScale, 0), false);
                        SceneManager.script.textManager.ChangeText(friendInfo[i], _friend.singleCombo.ToString());
                        break;
                    case 3:
                        SceneManager.script.textManager.ChangePosition(friendInfo[i], new Vector3(xTick, yTick + 106.0f * MyUIScreen.hScale, 0), false);
                        SceneManager.script.textManager.ChangeText(friendInfo[i], _friend.singleLevel.ToString());
                        break;
                }
            }
            if (_friend.Seq == SaveData.myInfo.netGame.nSEQ)
                UISpriteController.HideSprite(_spriteUI[(int)eUIIndex.Delete]);
        }
        else
        {
            for (int i = 0; i < (int)eUIIndex.Max; i++)
            {
                if (i >= (int)eUIIndex.Ranking && i <= (int)eUIIndex.LevelLine)
                    UISpriteController.HideSprite(_spriteUI[i]);
                else
                    UISpriteController.ShowSprite(_spriteUI[i]);
            }
            UISpriteController.ChangeSprite(_spriteUI[(int)eUIIndex.TapSingle], _smUI, UI_Friend.info, 12);
            UISpriteController.ChangeSprite(_spriteUI[(int)eUIIndex.TapBattle], _smUI, UI_Friend.info, 11);
            SceneManager.script.textManager.SetTextConfig(_textColor, TextAlignment.Right, TextAnchor.UpperRight, TextManager.FontSizeNum.Size10);
            for (int i = 0; i < 4; i++)
            {
                // Battle texts are right-aligned further right, with rows at 0, 28, 47 and 70
                // scaled units below yTick.
                xTick   = Screen.width / 2 + 210.0f * MyScreen.scale - MyUIScreen.halfGap - MyUIScreen.hHalfGap;
                yTick   = Screen.height / 2 - 42.0f * MyUIScreen.scale;
                switch (i)
                {
                    case 0:
                        SceneManager.script.textManager.ChangePosition(friendInfo[i], new Vector3(xTick, yTick, 0), false);
                        // Points show with the next grade's points in brackets: point 1200 and
                        // nextGradePoint 1500 give "1200(1500)".
                        SceneManager.script.textManager.ChangeText(friendInfo[i], _friend.point.ToString() + "(" + _friend.nextGradePoint.ToString() + ")");
                        break;
                    case 1:
                        SceneManager.script.textManager.ChangePosition(friendInfo[i], new Vector3(xTick, yTick + 28.0f * MyUIScreen.hScale, 0), false);
                        SceneManager.script.textManager.ChangeText(friendInfo[i], _friend.battleWin.ToString());
                        break;
                    case 2:
                        SceneManager.script.textManager.ChangePosition(friendInfo[i], new Vector3(xTick, yTick + 47.0f * MyUIScreen.hScale, 0), false);
                        SceneManager.script.textManager.ChangeText(friendInfo[i], _friend.battleLose.ToString());
                        break;
                    case 3:
                        SceneManager.script.textManager.ChangePosition(friendInfo[i], new Vector3(xTick, yTick + 70.0f * MyUIScreen.hScale, 0), false);
                        SceneManager.script.textManager.ChangeText(friendInfo[i], _friend.battleRank.ToString());
                        break;
                }
            }

            // Runs after the show loop, so its HideSprite on NetButton overrides the show for
            // non-online friends and the player's own entry.
            UpdateFriendInfo();
            if (_friend.Seq == SaveData.myInfo.netGame.nSEQ)
                UISpriteController.HideSprite(_spriteUI[(int)eUIIndex.Delete]);
        }
    }

    /// <summary>
    /// An ONLINE friend sends a statistics event and opens the send-request confirmation. An
    /// OFFLINE friend only sends a statistics event, and any other state does nothing.
    /// </summary>
    void ProcessNetButton()
    {
        if (_friend.state == FriendState.ONLINE)
        {
            GalrarexStatistic.Send("FriendMenu", "SendRequest", "Count");
            SetState(State.ConfirmSendBattleReq);
        }
        else if (_friend.state == FriendState.OFFLINE)
        {
            GalrarexStatistic.Send("FriendMenu", "SendPush", "Count");
        }
    }
}
