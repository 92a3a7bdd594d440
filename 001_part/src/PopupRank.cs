/*
 * Shows a ranking popup with three tabs. The local tab is built from records in SaveData. The
 * single and battle tabs are filled from server ranking replies for a chosen rank type. Awake
 * builds every sprite once, including a fixed pool of sixty list rows, and InitPopupScene must
 * then run on each entry to bind cameras, fonts and the loading controller before it opens the
 * local tab. Tab and rank-type taps go through SetTap and SetRankType, which either redraw from
 * cached decoded data or send a request. In that case NetworkEventHandler decodes the reply and
 * calls UpdateList. Update turns drags inside the list camera into vertical camera motion with
 * release inertia.
 */
using UnityEngine;

public class PopupRank : MonoBehaviour {

    // 카메라
	public  Camera _camera;	// 내부 UI카메라
	/// <summary>
	/// Only this camera moves when the list scrolls. Its pixelRect is also the screen area in which
	/// a press starts a drag.
	/// </summary>
	public  Camera _listCamera; // 리스트 카메라
    public  Camera _textCamera; // 텍스트용 카메라
    public  SpriteManager _sm;

    // 공통
    string[] _strCommonUIName      = { "BG", "BACK", "LocalTap", "SingleTap", "BattleTap", "Scroll" };
    /// <summary>
    /// Indexed by CommonUIIndex, so the common-UI hit test in InputPressResult can turn a hit
    /// straight into an enum value.
    /// </summary>
    GameObject[] _objCommonUI;
    Sprite[] _spriteCommonUI;
    /// <summary>
    /// Row indices into UI_rank.info for each tab's selected look, indexed by Tap. The parallel
    /// array below holds the unselected rows. SetTap picks one of the two for each tab.
    /// </summary>
    int[] _TapSelectUIIndex    = { 4, 6, 8 };
    int[] _TapUnselectUIIndex  = { 5, 7, 9 };
    enum CommonUIIndex
    {
        BG = 0,
        BACK,
        LocalTap,
        SingleTap,
        BattleTap,
        Scroll,
        Max
    }

    /// <summary>
    /// Decides which header group SetTap shows, which request SetRankType sends and which branch
    /// UpdateList draws.
    /// </summary>
    Tap _currentTap;
    /// <summary>
    /// The values equal the CommonUIIndex tab entries minus 2 (LocalTap 2, SingleTap 3, BattleTap
    /// 4). InputPressResult and SetTap both rely on this offset, so the two enums must stay in
    /// step.
    /// </summary>
    enum Tap
    {
        Local,
        Single,
        Battle,
        Max
    }

    
    // 로컬
    string[] _strLocalInfoName          = { "LocalRank", "LocalScore", "LocalLevel", "LocalData" };
    GameObject[] _objLocalInfo;
    Sprite[] _spriteLocalInfo;


    // 싱글
    string[] _strSingleInfoName = { "SingleRank", "SingleNickname", "SingleScore", "SingleLv" };
    GameObject[] _objSingleInfo;
    Sprite[] _spriteSingleInfo;

    
	// 배틀
	string[] _strBattleInfoName = { "BattleRank", "BattleNickname", "BattlePoint"};
    GameObject[] _objBattleInfo;
    Sprite[] _spriteBattleInfo;

    // 랭킹 종류
    int[] _RankTypeSelectUIIndex = { 13, 36, 11, 49 };
    int[] _RankTypeUnselectUIIndex = { 12, 35, 10, 48 };
    string[] _strRankTypeName = { "Friends", "Country", "Global", "GameCenter" };
    /// <summary>
    /// Also indexes the _recv flag arrays, so while a single or battle tab is shown it must stay in
    /// the range 0 to 2.
    /// </summary>
    RankType _currentRankType;
    /// <summary>
    /// Holds the rank type whose request could not be sent while disconnected. RecvRetryConnection
    /// sends that type once the reconnect completes, even if _currentRankType has since changed.
    /// </summary>
    RankType _reserveRankType;
    GameObject[] _objRankType;
    Sprite[] _spriteRankType;
    enum RankType
    {
        Friends = 0,
        Country,
        Global,
        GameCenter,
        Max
    }




    // 터치
    bool    _bPressUI;			// UI 눌렀는지
    int     _nPressUIButton;	// 눌린 UI 번호

    /// <summary>
    /// Set by a press inside the list area and cleared when the drag or its inertia ends. While it
    /// is true and the screen does not hold exactly one touch, Update runs only the inertia step.
    /// </summary>
    bool    _bScrollMoved;
    /// <summary>
    /// Release speed in screen pixels per second, truncated to an int in InputEndedResult. Zero
    /// means the release produced no inertia.
    /// </summary>
    float   _scrollVelocity;
    /// <summary>
    /// Start time of the inertia decay. Update divides the time elapsed since this moment by
    /// _inertiaDuration to get the lerp factor.
    /// </summary>
    float   _timeTouchPhaseEnded;
    /// <summary>
    /// Time of the last Moved sample. It forms the start of the interval that InputEndedResult
    /// divides by to get the release velocity.
    /// </summary>
    float   _timeTouchDelta;
    /// <summary>
    /// Holds the touch y from the previous sample, a position rather than a difference. Each move
    /// subtracts it from the new y to get the step.
    /// </summary>
    float   _scrollInputPreviousDelta;
    Vector3 _inputPressedPos;
    /// <summary>
    /// Compared with _inputEndedY in EndedMovePageCamera to choose which camera limit to clamp
    /// against.
    /// </summary>
    float   _inputPressedY;
    float   _inputEndedY;
    /// <summary>
    /// _minCameraY is the upper limit of the list camera's local y, which is its reset position 0.
    /// _maxCameraY is the lower limit and never lies above it, because both list builders compute
    /// it with Mathf.Min against _minCameraY.
    /// </summary>
    float   _minCameraY = 0.0f;
    float   _maxCameraY = 0.0f;
    /// <summary>
    /// Seconds over which Update lerps the release velocity toward zero.
    /// </summary>
    const float _inertiaDuration  = 0.5f;
    /// <summary>
    /// Camera travel allotted to each list entry beyond _nViewListCnt when _maxCameraY is computed.
    /// InitPopupScene sets it to 56 * MyUIScreen.scale.
    /// </summary>
    float   _ListCameraHeight = 0.0f;       // view 포트 height


    // 리스트 부분
    public GameObject _objRankList;
    /// <summary>
    /// The order must match UIMyRank: nine digit slots for the player's own rank, then the country
    /// flag and the grade.
    /// </summary>
    string[] _strMyRankName = { "Rank1", "Rank2", "Rank3", "Rank4", "Rank5", "Rank6", "Rank7", "Rank8", "Rank9", "Country", "Grade" };
    public SpriteManager _smList;
    public SpriteManager _smCountry;
    public SpriteManager _smMyCountry;
    /// <summary>
    /// Size of the row pool that Awake creates. UpdateRankTypeList shows sprite rows only for the
    /// first this-many entries of a list.
    /// </summary>
    int     _nMaxList = 60;     // 최대 표시개수
    /// <summary>
    /// Number of entries in the list last drawn. InitScroll and MoveScroll compare it with
    /// _nViewListCnt to decide whether the scroll bar is shown and moved.
    /// </summary>
    int     _nCurrentListSize;  // 현재 리스트 개수
    /// <summary>
    /// Holds two digit objects per row: index 2*i is the tens digit of row i and 2*i+1 its ones
    /// digit, which is why the arrays are twice _nMaxList long.
    /// </summary>
    GameObject[] _objRankNum;
    Sprite[] _spriteRankNum;
    GameObject[] _objRankLine;
    Sprite[] _spriteRankLine;
    GameObject[] _objRankCountry;
    Sprite[] _spriteRankCountry;
    GameObject[] _objRankGrade;
    Sprite[] _spriteRankGrade;

    // 이름, 점수, 레벨
    public TextMesh _textScore;
    public TextMesh _textLevel;
    public TextMesh _textNickname;
    public TextMesh _textPoint;
    public TextMesh _textDate;

    // 스크롤 바
    int _nViewListCnt = 5;
    /// <summary>
    /// Position of the scroll bar at the top of its track. It is saved in Awake and restored by
    /// InitScroll every time a list is redrawn.
    /// </summary>
    Vector3 _scrollInitPos;
    float   _scrollMinY;
    float   _scrollMaxY;
    /// <summary>
    /// Scroll-bar units moved per unit of camera movement. InitScroll sets it from the bar's
    /// 240-unit track and the camera's travel range.
    /// </summary>
    float   _scrollMovePixel;


    // 자기점수
    public TextMesh _textMyScore;
    public TextMesh _textMyLevel;
    public TextMesh _textMyNickname;
    public TextMesh _textMyPoint;
    public TextMesh _textMyDate;
    enum UIMyRank
    {
        Rank1 = 0,
        Rank2,
        Rank3,
        Rank4,
        Rank5,
        Rank6,
        Rank7,
        Rank8,
        Rank9,
        Country,
        Grade,
        Max
    }
    GameObject[] _objMyRank;
    Sprite[] _spriteMyRank;


    //프린트 폰트
    public Font _fontSmall;
    public Font _fontLarge;
    public Font _fontLarge2048;
    public Color _textColor;

    // 패킷 관련

    // 싱글 랭킹
    public class SingleRankData
    {
        public SingleRankData()
        { }
        /// <summary>
        /// Reads one record starting at startIndex and leaves startIndex on the first byte after
        /// it. The layout is int32 rank, int16 country, a one-byte name length, the name bytes,
        /// int32 score and int32 level, so a record is 15 bytes plus the name. A 5-byte nickname
        /// moves the cursor by 20.
        /// </summary>
        public void Set(byte[] buff, ref int startIndex)
        {
            byte nameSize = 0;
            rank = CNetUtil.BytesToInt32(buff, startIndex);
            startIndex += 4;

            country = CNetUtil.BytesToInt16(buff, startIndex);
            startIndex += 2;

            nameSize = buff[startIndex];
            startIndex++;

            // The length is a single byte, so a nickname spans at most 255 bytes. The cursor skips
            // exactly that many bytes before it reads the score.
            nickname = CNetUtil.BytesToString(buff, startIndex, nameSize);
            startIndex += nameSize;

            score = CNetUtil.BytesToInt32(buff, startIndex);
            startIndex += 4;

            level = CNetUtil.BytesToInt32(buff, startIndex);
            startIndex += 4;
        }
        public int rank;
        public short country;
        public string nickname;
        public int score;
        public int level;
    }
    /// <summary>
    /// One own record and one list per rank type. A reply of a given type replaces both of its
    /// fields as new objects, and the other types keep whatever they last received.
    /// </summary>
    SingleRankData  _SingleFriendMyData = null;
    SingleRankData[]    _SingleFriendRankData = null;
    SingleRankData  _SingleCountryMyData = null;
    SingleRankData[]    _SingleCountryRankData = null;
    SingleRankData  _SingleGlobalMyData = null;
    SingleRankData[]    _SingleGlobalRankData = null;

    // 배틀 랭킹
    public class BattleRankData
    {
        public BattleRankData()
        { }
        /// <summary>
        /// The layout is int32 rank, int16 country, a one-byte name length, the name bytes, one
        /// grade byte and int32 points. That is 12 bytes plus the name, so a 7-byte nickname moves
        /// the cursor by 19.
        /// </summary>
        public void Set(byte[] buff, ref int startIndex)
        {
            byte nameSize = 0;
            rank = CNetUtil.BytesToInt32(buff, startIndex);
            startIndex += 4;

            country = CNetUtil.BytesToInt16(buff, startIndex);
            startIndex += 2;

            nameSize = buff[startIndex];
            startIndex++;

            nickname = CNetUtil.BytesToString(buff, startIndex, nameSize);
            startIndex += nameSize;

            // The grade is stored raw. UpdateList and UpdateRankTypeList pass it through
            // Document.GetGrade and add 30 to pick the sprite row.
            grade = buff[startIndex];
            startIndex++;

            point = CNetUtil.BytesToInt32(buff, startIndex);
            startIndex += 4;
        }
        public int rank;
        public short country;
        public string nickname;
        public byte grade;
        public int point;
    }
    BattleRankData  _BattleFriendMyData = null;
    BattleRankData[]    _BattleFriendRankData = null;
    BattleRankData  _BattleCountryMyData = null;
    BattleRankData[]    _BattleCountryRankData = null;
    BattleRankData  _BattleGlobalMyData = null;
    BattleRankData[]    _BattleGlobalRankData = null;

    /// <summary>
    /// Indexed by RankType: Friends 0, Country 1, Global 2. A true entry lets SetRankType redraw
    /// from cache instead of sending a request. The decoders set the entries and OutPopupScene
    /// clears them all.
    /// </summary>
    bool[]  _recvSingleRankData = new bool[3];
    bool[]  _recvBattleRankData = new bool[3];

	public Loading _loadingController;

    /// <summary>
    /// Turned on when a ranking request goes out. A reply, an error or the timeout itself turns it
    /// off. While it is on, Update compares the time since _fSendPacketTime with
    /// CNetwork.fLimitTime.
    /// </summary>
    bool _bCheckTimeout;
    float   _fSendPacketTime;

    // Script
	void Start ()
    {
		
	}

    /// <summary>
    /// Builds every sprite object the popup will ever use and places each relative to the
    /// background's local position. InitPopupScene and the list builders later only show, hide,
    /// swap or move these objects. All offsets are multiplied by MyUIScreen.scale.
    /// </summary>
    void Awake()
    {
        // Each object is parented to this popup and takes its layer, so the positions set below
        // are local to the popup.
        _objCommonUI = new GameObject[(int)CommonUIIndex.Max];
        _spriteCommonUI = new Sprite[(int)CommonUIIndex.Max];

        for (int i = 0; i < (int)CommonUIIndex.Max; i++)
        {
            _objCommonUI[i] = new GameObject(_strCommonUIName[i]);
            _objCommonUI[i].layer = gameObject.layer;
            _objCommonUI[i].transform.parent = gameObject.transform;
        }


        // 배경
        _spriteCommonUI[(int)CommonUIIndex.BG] = UISpriteController.AddSprite(_objCommonUI[(int)CommonUIIndex.BG],                // 배경
            _sm, UI_rank.info, 0, false);

        // 뒤로 가기 버튼
        Vector3 trans = _objCommonUI[(int)CommonUIIndex.BG].transform.localPosition;
        trans.x += ((UI_rank.info[0, 2] / 2) - (UI_rank.info[1, 2] / 2) - 16) * MyUIScreen.scale;
        trans.y += ((UI_rank.info[0, 3] / 2) - (UI_rank.info[1, 3] / 2) - 14) * MyUIScreen.scale;
        _objCommonUI[(int)CommonUIIndex.BACK].transform.localPosition = trans;
        _spriteCommonUI[(int)CommonUIIndex.BACK] = UISpriteController.AddSprite(_objCommonUI[(int)CommonUIIndex.BACK],
            _sm, UI_rank.info, 1, true);


        // 탭
        trans = _objCommonUI[(int)CommonUIIndex.BG].transform.localPosition;
        trans.x -= ((UI_rank.info[0, 2] / 2) - 158) * MyUIScreen.scale;
		trans.y += ((UI_rank.info[0, 3] / 2) - 68) * MyUIScreen.scale;
        _objCommonUI[(int)CommonUIIndex.LocalTap].transform.localPosition = trans;
        _spriteCommonUI[(int)CommonUIIndex.LocalTap] = UISpriteController.AddSprite(_objCommonUI[(int)CommonUIIndex.LocalTap],	    // 로컬 탭
            _sm, UI_rank.info, 4, true);

        // Each following tab moves right by row 4's column-2 value plus 10, scaled. This keeps the
        // three tabs evenly spaced from the first tab's position.
        trans.x += (UI_rank.info[4, 2] + 10) * MyUIScreen.scale;
        _objCommonUI[(int)CommonUIIndex.SingleTap].transform.localPosition = trans;
        _spriteCommonUI[(int)CommonUIIndex.SingleTap] = UISpriteController.AddSprite(_objCommonUI[(int)CommonUIIndex.SingleTap],  // 싱글 탭
            _sm, UI_rank.info, 6, true);

        trans.x += (UI_rank.info[4, 2] + 10)  * MyUIScreen.scale;
        _objCommonUI[(int)CommonUIIndex.BattleTap].transform.localPosition = trans;
        _spriteCommonUI[(int)CommonUIIndex.BattleTap] = UISpriteController.AddSprite(_objCommonUI[(int)CommonUIIndex.BattleTap],  // 배틀 탭
            _sm, UI_rank.info, 8, true);


        // 스크롤
        trans = _objCommonUI[(int)CommonUIIndex.BG].transform.localPosition;
        trans.x += (410) * MyUIScreen.scale;
        trans.y += (50) * MyUIScreen.scale;
        _objCommonUI[(int)CommonUIIndex.Scroll].transform.localPosition = trans;
        _scrollInitPos = trans;
        _spriteCommonUI[(int)CommonUIIndex.Scroll] = UISpriteController.AddSprite(_objCommonUI[(int)CommonUIIndex.Scroll],
            _sm, UI_rank.info, 3, false);


        // 로컬
        _objLocalInfo = new GameObject[_strLocalInfoName.Length];
        _spriteLocalInfo = new Sprite[_strLocalInfoName.Length];
        for (int n = 0; n < _strLocalInfoName.Length; n++)
        {
            _objLocalInfo[n] = new GameObject(_strLocalInfoName[n]);
            _objLocalInfo[n].layer = gameObject.layer;
            _objLocalInfo[n].transform.parent = gameObject.transform;
        }

        // 로컬
        trans = _objCommonUI[(int)CommonUIIndex.LocalTap].transform.localPosition;
        trans.y -= (76) * MyUIScreen.scale;
        trans.x -= (10) * MyUIScreen.scale;
        _objLocalInfo[0].transform.localPosition = trans;
        _spriteLocalInfo[0] = UISpriteController.AddSprite(_objLocalInfo[0], _sm, UI_rank.info, 14, false);

        // 로컬 스코어
        trans = _objLocalInfo[0].transform.localPosition;
        trans.x += (220) * MyUIScreen.scale;
        _objLocalInfo[1].transform.localPosition = trans;
        _spriteLocalInfo[1] = UISpriteController.AddSprite(_objLocalInfo[1], _sm, UI_rank.info, 17, false);

        // 로컬 레벨
        trans = _objLocalInfo[1].transform.localPosition;
        trans.x += (206) * MyUIScreen.scale;
        _objLocalInfo[2].transform.localPosition = trans;
        _spriteLocalInfo[2] = UISpriteController.AddSprite(_objLocalInfo[2], _sm, UI_rank.info, 18, false);

        // 로컬 날짜
        trans = _objLocalInfo[2].transform.localPosition;
        trans.x += (200) * MyUIScreen.scale;
        _objLocalInfo[3].transform.localPosition = trans;
        _spriteLocalInfo[3] = UISpriteController.AddSprite(_objLocalInfo[3], _sm, UI_rank.info, 19, false);
        


        // 싱글
        _objSingleInfo = new GameObject[_strSingleInfoName.Length];
        _spriteSingleInfo = new Sprite[_strSingleInfoName.Length];
        for (int n = 0; n < _strSingleInfoName.Length; n++)
        {
            _objSingleInfo[n] = new GameObject(_strSingleInfoName[n]);
            _objSingleInfo[n].layer = gameObject.layer;
            _objSingleInfo[n].transform.parent = gameObject.transform;
        }

        // 싱글 랭크
        trans = _objCommonUI[(int)CommonUIIndex.LocalTap].transform.localPosition;
        trans.y -= (76) * MyUIScreen.scale;
        trans.x -= (10) * MyUIScreen.scale;
        _objSingleInfo[0].transform.localPosition = trans;
        _spriteSingleInfo[0] = UISpriteController.AddSprite(_objSingleInfo[0], _sm, UI_rank.info, 14, false);

        // 싱글 닉네임
        trans.x += (220) * MyUIScreen.scale;
        _objSingleInfo[1].transform.localPosition = trans;
        _spriteSingleInfo[1] = UISpriteController.AddSprite(_objSingleInfo[1], _sm, UI_rank.info, 15, false);

        // 싱글 스코어
        trans.x += (230) * MyUIScreen.scale;
        _objSingleInfo[2].transform.localPosition = trans;
        _spriteSingleInfo[2] = UISpriteController.AddSprite(_objSingleInfo[2], _sm, UI_rank.info, 17, false);

        // 싱글 레벨
        trans.x += (210) * MyUIScreen.scale;
        _objSingleInfo[3].transform.localPosition = trans;
        _spriteSingleInfo[3] = UISpriteController.AddSprite(_objSingleInfo[3], _sm, UI_rank.info, 18, false);
        

        
        // 배틀
        _objBattleInfo = new GameObject[_strBattleInfoName.Length];
        _spriteBattleInfo = new Sprite[_strBattleInfoName.Length];
        for (int n = 0; n < _strBattleInfoName.Length; n++)
        {
            _objBattleInfo[n] = new GameObject(_strBattleInfoName[n]);
            _objBattleInfo[n].layer = gameObject.layer;
            _objBattleInfo[n].transform.parent = gameObject.transform;
        }
        // 배틀 랭크
        trans = _objCommonUI[(int)CommonUIIndex.LocalTap].transform.localPosition;
        trans.y -= (76) * MyUIScreen.scale;
        trans.x -= (10) * MyUIScreen.scale;
        _objBattleInfo[0].transform.localPosition = trans;
        _spriteBattleInfo[0] = UISpriteController.AddSprite(_objBattleInfo[0], _sm, UI_rank.info, 14, false);

        // 배틀 닉네임
        trans.x += (260) * MyUIScreen.scale;
        _objBattleInfo[1].transform.localPosition = trans;
        _spriteBattleInfo[1] = UISpriteController.AddSprite(_objBattleInfo[1], _sm, UI_rank.info, 15, false);

        // 배틀 포인트
        trans.x += (300) * MyUIScreen.scale;
        _objBattleInfo[2].transform.localPosition = trans;
        _spriteBattleInfo[2] = UISpriteController.AddSprite(_objBattleInfo[2], _sm, UI_rank.info, 16, false);


        // 랭킹 종류
        trans = _objCommonUI[(int)CommonUIIndex.BG].transform.localPosition;
        trans.y -= (UI_rank.info[0, 3] / 2 - 66) * MyUIScreen.scale; 
        trans.x -= (200) * MyUIScreen.scale;

        // Sized by RankType.GameCenter, which is 3, so the loop builds buttons for Friends,
        // Country and Global only.
        _objRankType = new GameObject[(int)RankType.GameCenter];
        _spriteRankType = new Sprite[(int)RankType.GameCenter];

        for (int i = 0; i < (int)RankType.GameCenter; i++)
        {
            _objRankType[i] = new GameObject(_strRankTypeName[i]);
            _objRankType[i].layer = gameObject.layer;
            _objRankType[i].transform.parent = gameObject.transform;
            _objRankType[i].transform.localPosition = trans;
            _spriteRankType[i] = UISpriteController.AddSprite(_objRankType[i], _sm, UI_rank.info, _RankTypeSelectUIIndex[i], true);
            trans.x += (220) * MyUIScreen.scale;
        }

        
        // 랭킹 리스트 부분
        _objRankNum     = new GameObject[_nMaxList * 2];
        _spriteRankNum  = new Sprite[_nMaxList * 2];
        _objRankLine    = new GameObject[_nMaxList];
        _spriteRankLine = new Sprite[_nMaxList];
        _objRankCountry = new GameObject[_nMaxList];
        _spriteRankCountry = new Sprite[_nMaxList];
        _objRankGrade   = new GameObject[_nMaxList];
        _spriteRankGrade= new Sprite[_nMaxList];

		// The first row sits 112 scaled units above the list origin, and each later row steps
		// downward from there.
		float fListY = (112) * MyUIScreen.scale;

		for(int i = 0; i < _nMaxList; i++)
		{
            // Recomputed for every row, so every row's tens digit starts at the same x, 134 units
            // in from the background's left edge.
            float fListX = _objCommonUI[(int)CommonUIIndex.BG].transform.localPosition.x - ((UI_rank.info[0, 2] / 2) - 134) * MyUIScreen.scale;
            _objRankNum[i * 2]  = new GameObject("Num" + i);
            _objRankNum[(i * 2) + 1] = new GameObject("Num" + i);
            _objRankNum[i * 2].layer = _objRankList.layer;
            _objRankNum[i * 2].transform.parent = _objRankList.transform;
            _objRankNum[(i * 2) + 1].layer = _objRankList.layer;
            _objRankNum[(i * 2) + 1].transform.parent = _objRankList.transform;

			_objRankNum[i * 2].transform.localPosition	    = new Vector3(fListX, fListY, 0.0f);
			// Each row is first labelled with its one-based position. Row 11 shows 12, from sprite
			// rows 20 + 12 / 10 = 21 and 20 + 12 % 10 = 22. UpdateList and UpdateRankTypeList
			// relabel the rows later.
			_spriteRankNum[i * 2]			                = UISpriteController.AddSprite(_objRankNum[i * 2], _smList, UI_rank.info,
                (20 + (i+1) / 10), false);

			// Moves one full column-2 value of row 20, added as two halves, to the right so the
			// ones digit sits beside the tens digit.
			fListX += (UI_rank.info[20, 2] / 2 + UI_rank.info[20, 2] / 2) * MyUIScreen.scale;
            _objRankNum[(i * 2) + 1].transform.localPosition    = new Vector3(fListX, fListY, 0.0f);
            _spriteRankNum[(i * 2) + 1]                         = UISpriteController.AddSprite(_objRankNum[(i * 2) + 1], _smList, UI_rank.info,
                (20 + (i + 1) % 10), false);

            _objRankLine[i] = new GameObject("Line" + i);
            _objRankLine[i].layer = _objRankList.layer;
            _objRankLine[i].transform.parent = _objRankList.transform;
			// The separator line is centred horizontally and sits half of row 20's column-3 value
			// plus 8 below the row's digits.
			_objRankLine[i].transform.localPosition	        = new Vector3(0.0f, fListY - (UI_rank.info[20, 3] / 2 + 8) * MyUIScreen.scale, 0.0f);
			_spriteRankLine[i]						        = UISpriteController.AddSprite(_objRankLine[i], _smList, UI_rank.info,
                47, false);

            _objRankCountry[i] = new GameObject("Country" + i);
            _objRankCountry[i].layer = _objRankList.layer;
            _objRankCountry[i].transform.parent = _objRankList.transform;
            // The flag starts on top of the ones digit. UpdateRankTypeList later moves it 110 or
            // 130 units to the right, depending on the mode.
            _objRankCountry[i].transform.localPosition      = _objRankNum[(i * 2) + 1].transform.localPosition;
            _spriteRankCountry[i]                           = UISpriteController.AddSprite(_objRankCountry[i], _smCountry, UI_country.info, 0, false);
            

            _objRankGrade[i] = new GameObject("Grade" + i);
            _objRankGrade[i].layer = _objRankList.layer;
            _objRankGrade[i].transform.parent = _objRankList.transform;
            // The grade icon sits 470 scaled units to the right of the ones digit, on the same y.
            _objRankGrade[i].transform.localPosition        = new Vector3(fListX + 470 * MyUIScreen.scale, fListY, 0.0f);
            _spriteRankGrade[i]                             = UISpriteController.AddSprite(_objRankGrade[i], _smList, UI_rank.info,
                30, false);
            
			// Steps down by row 20's column-3 value plus 28, scaled, for the next row.
			fListY -= (UI_rank.info[20, 3] + 28) * MyUIScreen.scale;
		}


        // 내 정보
        _objMyRank = new GameObject[(int)UIMyRank.Max];
        _spriteMyRank = new Sprite[(int)UIMyRank.Max];
        for (int n = 0; n < _strMyRankName.Length; n++)
        {
            _objMyRank[n] = new GameObject(_strMyRankName[n]);
            _objMyRank[n].layer = gameObject.layer;
            _objMyRank[n].transform.parent = gameObject.transform;
        }
        // 등수
        for (int n = 0; n <= (int)UIMyRank.Rank9; n++)
        {
            _spriteMyRank[n] = UISpriteController.AddSprite(_objMyRank[n], _sm, UI_rank.info, 37, false);
        }
        _spriteMyRank[(int)UIMyRank.Country] = UISpriteController.AddSprite(_objMyRank[(int)UIMyRank.Country], _smMyCountry, UI_country.info, 0, false);
        // The player's grade icon sits 10 units below the first list row's grade icon, at z -1.
        trans = _objRankGrade[0].transform.localPosition;
        trans.y -= 10 * MyUIScreen.scale;
        trans.z = -1.0f;
        _objMyRank[(int)UIMyRank.Grade].transform.localPosition = trans;
        _spriteMyRank[(int)UIMyRank.Grade] = UISpriteController.AddSprite(_objMyRank[(int)UIMyRank.Grade], _sm, UI_rank.info, 30, false);
	}


    /*
     * 팝업 씬 시작했을 시 세팅
     */
    public void InitPopupScene()
	{
		// Runs each time the popup opens, after Awake. It looks up cameras and the loading
		// controller by scene path, so those objects must exist by then.
		_camera 		= GameObject.Find("PopupScene").camera;
        _textCamera     = GameObject.Find("PopupScene/TextCamera").camera;
        _loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;

        _bCheckTimeout = false;


		// 카메라 시작 위치
		_listCamera.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // The list viewport spans the full screen width. Its bottom edge is 56 * hScale plus
        // hHalfGap and its height is 136 * scale, in pixels. This same rectangle is the area in
        // which a press starts scrolling.
        _listCamera.pixelRect = new Rect(0f, 56 * MyUIScreen.hScale + MyUIScreen.hHalfGap, MyUIScreen.width, 136 * MyUIScreen.scale);
        // orthographicSize is half the visible height in world units. Setting it to the pixel
        // height maps each viewport pixel to two world units vertically.
        _listCamera.orthographicSize = _listCamera.pixelRect.height;
		// 카메라 최저점
		_minCameraY				= _listCamera.transform.localPosition.y;        
        // 카메라 영역 크기
        _ListCameraHeight = 56 * MyUIScreen.scale;


        // Clears any drag or inertia left from the previous visit, so Update does not resume
        // scrolling on entry.
        _bScrollMoved = false;
        _scrollVelocity = 0.0f;
        _timeTouchPhaseEnded = 0.0f;
        _scrollInputPreviousDelta = 0.0f;


        // UI 선택
        _bPressUI = false;
		_nPressUIButton = -1;

        // Hides every pooled list sprite and the nine own-rank digits. UpdateList, reached through
        // SetTap below, shows only what the current list needs.
        for (int i = 0; i < _nMaxList; i++)
        {
            UISpriteController.HideSprite(_spriteRankCountry[i]);
            UISpriteController.HideSprite(_spriteRankGrade[i]);
            UISpriteController.HideSprite(_spriteRankLine[i]);
            UISpriteController.HideSprite(_spriteRankNum[i * 2]);
            UISpriteController.HideSprite(_spriteRankNum[(i * 2) + 1]);
        }

        for (int i = 0; i <= (int)UIMyRank.Rank9; i++)
        {
            UISpriteController.HideSprite(_spriteMyRank[i]);
        }

        // 폰트 설정
        _textScore.font = _fontSmall;
        _textScore.gameObject.renderer.material = _fontSmall.material;
        _textScore.characterSize *= MyUIScreen.scale;
        
        _textLevel.font = _fontSmall;
        _textLevel.gameObject.renderer.material = _fontSmall.material;
        _textLevel.characterSize *= MyUIScreen.scale;
        
        _textNickname.font = _fontSmall;
        _textNickname.gameObject.renderer.material = _fontSmall.material;
        _textNickname.characterSize *= MyUIScreen.scale;
        
        _textPoint.font = _fontSmall;
        _textPoint.gameObject.renderer.material = _fontSmall.material;
        _textPoint.characterSize *= MyUIScreen.scale;

        _textDate.font = _fontSmall;
        _textDate.gameObject.renderer.material = _fontSmall.material;
        _textDate.characterSize *= MyUIScreen.scale;


        _textMyScore.font = _fontSmall;
        _textMyScore.gameObject.renderer.material = _fontSmall.material;
        _textMyScore.characterSize *= MyUIScreen.scale;
        
        _textMyLevel.font = _fontSmall;
        _textMyLevel.gameObject.renderer.material = _fontSmall.material;
        _textMyLevel.characterSize *= MyUIScreen.scale;

        _textMyNickname.font = _fontSmall;
        _textMyNickname.gameObject.renderer.material = _fontSmall.material;
        _textMyNickname.characterSize *= MyUIScreen.scale;

        _textMyPoint.font = _fontSmall;
        _textMyPoint.gameObject.renderer.material = _fontSmall.material;
        _textMyPoint.characterSize *= MyUIScreen.scale;

        _textMyDate.font = _fontSmall;
        _textMyDate.gameObject.renderer.material = _fontSmall.material;
        _textMyDate.characterSize *= MyUIScreen.scale;

	    // The popup always opens on the local tab with Friends preselected. The local tab reads
	    // only SaveData, so no request is sent on entry.
	    _loadingController.SetActive(false);
        _currentRankType = RankType.Friends;

        // 진입 시, 로컬 탭
        SetTap(Tap.Local);
    }



    // 팝업 씬 나갈 때 세팅
	public void OutPopupScene()
	{
        // Clearing the flags forces fresh single and battle requests on the next visit instead of
        // drawing the cached arrays.
        _loadingController.SetActive(false);
        for (int i = 0; i < _recvSingleRankData.Length; i++)
            _recvSingleRankData[i] = false;
        for (int i = 0; i < _recvBattleRankData.Length; i++)
            _recvBattleRankData[i] = false;
	}
    

    /*
     * 1. 팝업 중일때는 작동 하지 않음
     * 2. 움직일 때
     *      - 움직이는 중이고, 터치 인풋이 없을때(손을 땜), 감속 계산
     */
    void Update()
    {
        // 터치 끝나고 난 후
        if (_bScrollMoved == true && Input.touchCount != 1)
        {
            // Inertia runs after release: the per-frame speed is lerped from the release velocity
            // toward zero by the fraction of _inertiaDuration elapsed. A 600 px/s release gives
            // 480 px/s after 0.1 s, because 0.1 / 0.5 = 0.2.
            if (_scrollVelocity != 0.0f)
            {
                // 계산 끝날 때까지의 픽셀이 0이 되면 0이 돼야함
                float t = (Time.time - _timeTouchPhaseEnded) / _inertiaDuration;
                float frameVelocity = Mathf.Lerp(_scrollVelocity, 0.0f, t);
                // Scaling by deltaTime turns speed into this frame's distance, so the glide covers
                // the same distance regardless of frame rate.
                MovePageCamera(frameVelocity * Time.deltaTime);

                if (t >= _inertiaDuration)
                {
                    _scrollVelocity = 0.0f;
                    _bScrollMoved = false;
                    EndedMovePageCamera();
                }
            }

            // Returning here skips the popup check, the timeout check and new touch handling
            // whenever a drag is flagged and the screen does not hold exactly one touch.
            return;
        }

        // 팝업 중이면
        if (CPopupController.popupOn ||                 // 팝업 중이거나
            (_loadingController.bAni == true))          // 로딩 중이거나
		{
			// While another popup or the loading animation is active, no touches, no Escape key
			// and no timeout are handled.
			return;
        }


        // 타임 아웃
        if (Time.time - _fSendPacketTime > CNetwork.fLimitTime &&
            _bCheckTimeout == true)
        {
            // Once the limit passes with no reply, the loading screen is hidden and a timeout
            // popup is pushed. Turning the flag off first stops the popup from being pushed again
            // on the next frame.
            _bCheckTimeout = false;
            _loadingController.SetActive(false);
            CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
            return;
        }




		// 입력 - 터치
  		if (Input.touchCount > 0)
		{
			// 터치 한번 했을 때
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{				
				// Only the first touch drives the popup. Its screen position is widened to a
				// Vector3 with z 0 for ray casting.
				InputPressResult((Vector3)Input.GetTouch(0).position);
			}
			// 터치 드래그 할때
			else if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
                InputMovedResult((Vector3)Input.GetTouch(0).position);
			}
			// 터치 끝났을 때
			else if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
                InputEndedResult((Vector3)Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Canceled)
			{
                InputCancelResult((Vector3)Input.GetTouch(0).position);

			}
		}

		// The Escape key, which is the back key on Android, closes the popup the same way as the
		// on-screen back button.
		if (Input.GetKeyUp (KeyCode.Escape)) {
            
			// 안드로이드나 유니티 상에서 취소 누를 시
            SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
            PopupSceneManager.OffPopupScene();
        }
    }
	

	/*
	 * 터치 했을 때 실제로 눌러진 UI 종류 체크
	 * 
	 */
    void InputPressResult(Vector3 input)
	{
		// 특정 UI를 터치했는지 확인
		Ray ray;
		RaycastHit hit;
        
        // Tests three things in order: the common UI buttons, then the rank-type buttons, then the
        // list camera rectangle. The first match wins, and the later tests are skipped.
        int objIndex = -1;
		_bScrollMoved = false;

        // 공통
		ray = _camera.ScreenPointToRay(input);
		for (int i = 0; i < (int)CommonUIIndex.Max; i++)
		{
			// Only objects that carry a BoxCollider are tested. The ray is limited to 100 units
			// from _camera.
			if (_objCommonUI[i].GetComponent("BoxCollider") as BoxCollider != null &&
				(_objCommonUI[i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f) == true)
			{
				objIndex = i;
				break;
			}
		}

		if (objIndex != -1)
		{
            // The back button plays the back sound and closes the popup. It does not change the
            // tab or the drag state.
            if (objIndex == (int)CommonUIIndex.BACK)
            {
                // 뒤로가기
                SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
                PopupSceneManager.OffPopupScene();
            }
            else
            {
                SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
                // Turns the hit index into a tab by subtracting 2: SingleTap at index 3 gives
                // Tap.Single. This relies on the tabs being the only common objects other than
                // BACK that can be hit.
                SetTap((Tap)objIndex - 2);
                
                _bPressUI = false;
                _nPressUIButton = -1;
            }
			return;
		}



        objIndex = -1;
        ray = _camera.ScreenPointToRay(input);
        // The rank-type buttons use the same ray from _camera. On the local tab their sprites are
        // hidden by SetRankType.
        for (int i = 0; i < _objRankType.Length; i++)
        {
            if (_objRankType[i].GetComponent("BoxCollider") as BoxCollider != null &&
                (_objRankType[i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f) == true)
            {
                objIndex = i;
                break;
            }
        }

        if (objIndex != -1)
        {
            _bPressUI = false;
            _nPressUIButton = -1;
            SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
            // Selecting a rank type redraws from cache or sends a request, depending on whether
            // that type was already received for the current tab.
            SetRankType((RankType)objIndex);
		}

		else if (input.x <= _listCamera.pixelRect.xMax && input.x >= _listCamera.pixelRect.xMin &&						// 팝업 영역
			input.y <= _listCamera.pixelRect.yMax && input.y >= _listCamera.pixelRect.yMin)
		{
			// A press inside the list viewport starts a drag. Both positions are in screen pixels,
			// the same space as Touch.position. Zeroing the velocity also stops any glide still in
			// progress.
			_bScrollMoved				= true;
            _inputPressedY				= input.y;
            _scrollInputPreviousDelta   = input.y;
            _scrollVelocity				= 0.0f;

            _inputPressedPos            = input;
            _bPressUI				    = false;
            _nPressUIButton			    = -1;

			return;
		}
	}

    /*
     * 스크롤 영역에서 스크롤 중일 때
     */
    void InputMovedResult(Vector3 input)
	{
        // Moves are ignored unless the press began inside the list area. Each sample moves the
        // camera by the change since the previous sample and records the time of that sample.
        if (_bScrollMoved == true)
        {
            MovePageCamera(input.y, _scrollInputPreviousDelta);
            _scrollInputPreviousDelta = input.y;
			_timeTouchDelta			  = Time.time;
        }
	}
            
    void InputEndedResult(Vector3 input)
	{
		// 손을 들었을 때 관성 찾아냄
        if (_bScrollMoved)
        {
            // The release y is kept so EndedMovePageCamera can tell an upward drag from a downward
            // one.
            _inputEndedY = input.y;

            // Inertia starts only if the final step since the last Moved sample is at least 12
            // pixels. Otherwise the camera is clamped and the drag ends at once.
            if (Mathf.Abs(input.y - _scrollInputPreviousDelta) >= 12.0f)
            {
                // Velocity is the last step divided by the time since that sample, truncated to an
                // int. A 30 px step over 0.05 s gives 600 px/s.
                _scrollVelocity = (int)((input.y - _scrollInputPreviousDelta) / (Time.time - _timeTouchDelta));
            }
            else
            {
                EndedMovePageCamera();
                _bScrollMoved = false;
            }
            
			// Marks the start of the decay that Update measures against _inertiaDuration.
			_timeTouchPhaseEnded = Time.time;
        }
	}

    /// <summary>
    /// A cancelled touch ends the drag without inertia. The camera is still clamped to its limits
    /// first.
    /// </summary>
    void InputCancelResult(Vector3 input)
	{
		// 터치 중간에 취소가 됐을 때
        if (_bScrollMoved)
        {
            EndedMovePageCamera();
            _bScrollMoved = false;
        }
	}

    // 카메라 이동
	void MovePageCamera(float input, float delta)
	{
		// 카메라 이동
		Vector3 trans 	    = _listCamera.transform.position;
		// A finger moving up the screen, so y grows, lowers the camera by the same amount. A 20 px
		// upward step moves the camera down 20 units, and the scroll bar follows the same step.
		trans.y				-= (input - delta);
		_listCamera.transform.position = trans;

        MoveScroll(input - delta);
	}

    void MovePageCamera(float delta)
    {
        // 카메라 이동
        Vector3 trans = _listCamera.transform.position;
        // Used by the inertia step, which already has a per-frame distance instead of two
        // positions.
        trans.y -= delta;
        _listCamera.transform.position = trans;

        MoveScroll(delta);
    }

    void EndedMovePageCamera()
    {
        // 카메라 limit
        Vector3 trans = _listCamera.transform.localPosition;
        // Clamps only against the limit in the direction of the drag. An upward drag (pressed y
        // below released y) keeps the camera at or above _maxCameraY. A downward drag keeps it at
        // or below _minCameraY. An equal press and release y clamps nothing.
        if (_inputPressedY - _inputEndedY < 0.0f)
        {
            trans.y = Mathf.Max(_maxCameraY, trans.y);
            _listCamera.transform.localPosition = trans;
        }
        // up
        else if (_inputPressedY - _inputEndedY > 0.0f)
        {
            trans.y = Mathf.Min(_minCameraY, trans.y);    
            _listCamera.transform.localPosition = trans;
        }
    }

    /// <summary>
    /// Resets the scroll bar to the top of its track after each list redraw and works out how far
    /// it moves per camera unit.
    /// </summary>
    void InitScroll()
    {
        
        _scrollMinY = _scrollInitPos.y;

        // 리스트(카메라 이동크기에 따라서 각각 달라짐)
        _scrollMaxY = _scrollMinY - 240 * MyUIScreen.scale;      // 이동시킬 높이
        // With scale 1 and 8 entries, the camera range is 0 - (-168) = 168 and the track is -240,
        // so the bar moves about -1.43 units per camera unit. MoveScroll uses this ratio only for
        // lists longer than _nViewListCnt, and only then does the camera range exceed zero.
        _scrollMovePixel = (_scrollMaxY - _scrollMinY) / (_minCameraY - _maxCameraY);

        // Short lists hide the bar entirely. Longer lists show it again at the top of its track,
        // matching the camera's reset position.
        if (_nCurrentListSize <= _nViewListCnt)
            UISpriteController.HideSprite(_spriteCommonUI[(int)CommonUIIndex.Scroll]);
        else
        {
            UISpriteController.ShowSprite(_spriteCommonUI[(int)CommonUIIndex.Scroll]);
            UISpriteController.Transform(_spriteCommonUI[(int)CommonUIIndex.Scroll], _scrollInitPos);
        }
    }

    void MoveScroll(float delta)
    {
        if (_nCurrentListSize > _nViewListCnt)
        {
            Vector3 pos = _objCommonUI[(int)CommonUIIndex.Scroll].transform.localPosition;
            // The sign of the ratio moves the bar down as the camera moves down. The clamp keeps
            // it between the top of the track and 240 scaled units below it.
            pos.y = Mathf.Clamp(pos.y + (delta * _scrollMovePixel), _scrollMaxY, _scrollMinY);

            UISpriteController.Transform(_spriteCommonUI[(int)CommonUIIndex.Scroll], pos);
        }
    }



    void SetTap(Tap tap)
    {
        _currentTap = tap;
        // Switching tabs always returns the list to its top.
        _listCamera.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        // 텝 이미지 변경
        for (int i = (int)CommonUIIndex.LocalTap; i <= (int)CommonUIIndex.BattleTap; i++)
        {
            // The loop walks the three tab entries of CommonUIIndex. Subtracting 2 gives each
            // entry's Tap value, which both picks the selected tab and indexes the unselected-look
            // array.
            if (i - 2 == (int)_currentTap)
            {
                UISpriteController.ChangeSprite(_spriteCommonUI[i], _sm, UI_rank.info, _TapSelectUIIndex[(int)_currentTap]);
            }
            else
                UISpriteController.ChangeSprite(_spriteCommonUI[i], _sm, UI_rank.info, _TapUnselectUIIndex[i - 2]);
        }

        // Only the header labels of the current tab stay visible. The list rows themselves are
        // refreshed by the SetRankType call below.
        switch (_currentTap)
        {
            case Tap.Local:
                {
                    // 로컬
                    for (int i = 0; i < _objLocalInfo.Length; i++)
                        UISpriteController.ShowSprite(_spriteLocalInfo[i]);
                    // 싱글
                    for (int i = 0; i < _objSingleInfo.Length; i++)
                        UISpriteController.HideSprite(_spriteSingleInfo[i]);
                    // 배틀
                    for (int i = 0; i < _objBattleInfo.Length; i++)
                        UISpriteController.HideSprite(_spriteBattleInfo[i]);
                }
                break;
            case Tap.Single:
                {
                    // 로컬
                    for (int i = 0; i < _objLocalInfo.Length; i++)
                        UISpriteController.HideSprite(_spriteLocalInfo[i]);
                    // 싱글
                    for (int i = 0; i < _objSingleInfo.Length; i++)
                        UISpriteController.ShowSprite(_spriteSingleInfo[i]);
                    // 배틀
                    for (int i = 0; i < _objBattleInfo.Length; i++)
                        UISpriteController.HideSprite(_spriteBattleInfo[i]);
                }
                break;
            case Tap.Battle:
                {
                    // 로컬
                    for (int i = 0; i < _objLocalInfo.Length; i++)
                        UISpriteController.HideSprite(_spriteLocalInfo[i]);
                    // 싱글
                    for (int i = 0; i < _objSingleInfo.Length; i++)
                        UISpriteController.HideSprite(_spriteSingleInfo[i]);
                    // 배틀
                    for (int i = 0; i < _objBattleInfo.Length; i++)
                        UISpriteController.ShowSprite(_spriteBattleInfo[i]);
                }
                break;
            default:
                break;
        }

        // Reapplies the current rank type so the new tab either redraws its cached list or
        // requests it.
        SetRankType(_currentRankType);
    }

    void SetRankType(RankType type)
    {
        RankType beforeType = _currentRankType;
        _currentRankType = type;
        // The local tab has no rank types, so its buttons are hidden and the list is rebuilt
        // straight from SaveData.
        if (_currentTap == Tap.Local)
        {
            for (int i = 0; i < _spriteRankType.Length; i++)
                UISpriteController.HideSprite(_spriteRankType[i]);
            UpdateList();
        }
        else
        {
            for (int i = 0; i < _spriteRankType.Length; i++)
                UISpriteController.ShowSprite(_spriteRankType[i]);

            // The current type gets its selected sprite row and the others their unselected rows,
            // both looked up by RankType index.
            for (int i = 0; i < _spriteRankType.Length; i++)
            {
                if (i == (int)_currentRankType)
                {
                    UISpriteController.ChangeSprite(_spriteRankType[i], _sm, UI_rank.info, _RankTypeSelectUIIndex[i]);
                }
                else
                    UISpriteController.ChangeSprite(_spriteRankType[i], _sm, UI_rank.info, _RankTypeUnselectUIIndex[i]);
            }


            if (_currentTap == Tap.Single)
            {
                // A request is needed only when no reply of this type has been decoded since the
                // popup was opened or last closed.
                if (!_recvSingleRankData[(int)_currentRankType])
                {
                    // When offline, the type is stored and a reconnect is started.
                    // RecvRetryConnection sends the request once the reconnect succeeds.
                    if (!CNetworkController.IsConnected ||
                        !CNetworkController.IsNetworkEnable)
                    {
                        // 재접속 준비
                        _reserveRankType = _currentRankType;
                        HideList();

                        SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);
                    }
                    else
                    {
                        // The one-byte request body is the rank type plus one: Friends 1, Country
                        // 2, Global 3. The decoders subtract one from the reply's first byte to
                        // undo this.
                        byte[] data = new byte[1];
                        data[0] = (byte)((int)_currentRankType + 1);
                        
                        // Showing the loading screen and arming the timeout before sending lets
                        // Update report a missing reply once CNetwork.fLimitTime passes.
                        _loadingController.SetActive(true);
                        _bCheckTimeout = true;
                        _fSendPacketTime = Time.time;
                        
                        CNetworkController.BeginSend(PacketMessageType.COMM_RANKING_SINGLE, data);
                        HideList();
                    }
                }
                else
                    UpdateList();

            }
            else if (_currentTap == Tap.Battle)
            {
                if (!_recvBattleRankData[(int)_currentRankType])
                {
                    if (!CNetworkController.IsConnected ||
                        !CNetworkController.IsNetworkEnable)
                    {
                        // 재접속 준비
                        _reserveRankType = _currentRankType;
                        HideList();

                        SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);
                    }
                    else
                    {
                        byte[] data = new byte[1];
                        data[0] = (byte)((int)_currentRankType + 1);

                        _loadingController.SetActive(true);
                        _bCheckTimeout = true;
                        _fSendPacketTime = Time.time;

                        CNetworkController.BeginSend(PacketMessageType.COMM_RANKING_BATTLE, data);
                        HideList();
                    }
                }
                else
                    UpdateList();
            }
        }
    }


    /// <summary>
    /// Handles network state changes. Only send or receive errors and received packets do anything
    /// here. A ranking reply is decoded into the cache and the list is redrawn, while the other
    /// message types only dismiss loading and push a popup.
    /// </summary>
    public void NetworkEventHandler()
    {
        
        switch (CNetwork.state)
        {
            case NetState.Connected:
                {
                    
                }
                break;

            case NetState.FailConnect:
                {
                }
                break;

            case NetState.Ready:
                {
                    
                }
                break;

            // Both errors stop the loading screen and the timeout, so only the timeout popup is
            // shown and Update does not push a second one.
            case NetState.SendError:
            case NetState.ReceiveError:
                {
                    
                    _loadingController.SetActive(false);
                    _bCheckTimeout = false;

                    CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
                }
                break;

            case NetState.Receive:
                switch (CNetwork.recvPacket.msgType)
                {
                    // Message type 64 carries a single-mode ranking reply. Decoding sets its
                    // received flag, and UpdateList redraws with the current tab and rank type.
                    case 64:
                        {
                            DecodeRankingSingle(CNetwork.recvPacket.msg);
                            UpdateList();
                            _bCheckTimeout = false;
                        }
                        break;
                    // Message type 63 carries a battle-mode ranking reply and is handled the same
                    // way as the single reply.
                    case 63:
                        {
                            
                            DecodeRankingBattle(CNetwork.recvPacket.msg);
                            _bCheckTimeout = false;
                            UpdateList();
                        }
                        break;
                    case 3:
                        {
                            // The error body is a code byte, a length byte and then that many
                            // message bytes from index 2. A body with code 5 and a 3-byte message
                            // shows "Error code[5]", a newline and the message.
                            int errorCode = CNetwork.recvPacket.msg[0];
                            string errorMessage = CNetUtil.BytesToString(CNetwork.recvPacket.msg, 2, CNetwork.recvPacket.msg[1]);

                            _loadingController.SetActive(false);
                            _bCheckTimeout = false;
                            CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket, "Error code[" + errorCode + "]\n" + errorMessage);
                        }
                        break;

                    // 동일한 고유ID로 로그인했습니다.
                    case 2:
                    {
                        // Whatever is pending, the loading screen and the timeout are stopped
                        // before the duplicate-login popup is pushed.
                        if(_loadingController.bAni == true)
                        {
                            _loadingController.SetActive(false);
                        }
                        _bCheckTimeout = false;
                        CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
                        break;
                    }
				}
				break;
		}
	}


    /// <summary>
    /// Decodes a single-mode ranking reply. Its layout is a rank-type byte, the player's own
    /// record, a count byte, and then that many records.
    /// </summary>
    void DecodeRankingSingle(byte[] buff)
    {
        int startIndex = 0;
        // The first byte is the rank type plus one, so 1 maps to Friends, 2 to Country and 3 to
        // Global.
        RankType type = (RankType)(buff[startIndex] - 1);
        startIndex++;

        switch (type)
        {
            case RankType.Friends:
                {
                    _SingleFriendMyData = new SingleRankData();
                    _SingleFriendMyData.Set(buff, ref startIndex);
                }
                break;
            case RankType.Country:
                {
                    _SingleCountryMyData = new SingleRankData();
                    _SingleCountryMyData.Set(buff, ref startIndex);
                }
                break;
            case RankType.Global:
                {
                    _SingleGlobalMyData = new SingleRankData();
                    _SingleGlobalMyData.Set(buff, ref startIndex);
                }
                break;
        }

        // The count is one byte, so a reply holds at most 255 list entries. A count of 0 leaves an
        // empty array, which UpdateRankTypeList draws as an empty list.
        byte getListCount = buff[startIndex];
        startIndex++;

        switch (type)
        {
            case RankType.Friends:
                {
                    // A new array replaces the old one, so earlier entries of this rank type never
                    // mix with the new reply.
                    _SingleFriendRankData = new SingleRankData[getListCount];
                    for (int i = 0; i < getListCount; i++)
                    {
                        _SingleFriendRankData[i] = new SingleRankData();
                        _SingleFriendRankData[i].Set(buff, ref startIndex);
                    }
                }
                break;
            case RankType.Country:
                {
                    _SingleCountryRankData = new SingleRankData[getListCount];
                    for (int i = 0; i < getListCount; i++)
                    {
                        _SingleCountryRankData[i] = new SingleRankData();
                        _SingleCountryRankData[i].Set(buff, ref startIndex);
                    }
                }
                break;
            case RankType.Global:
                {
                    _SingleGlobalRankData = new SingleRankData[getListCount];
                    for (int i = 0; i < getListCount; i++)
                    {
                        _SingleGlobalRankData[i] = new SingleRankData();
                        _SingleGlobalRankData[i].Set(buff, ref startIndex);
                    }
                }
                break;
        }

        // Marks this rank type as cached for the single tab, so SetRankType will redraw it without
        // another request.
        _recvSingleRankData[(int)type] = true;
    }

    /// <summary>
    /// Decodes a battle-mode reply with the same layout as the single reply, using BattleRankData
    /// records.
    /// </summary>
    void DecodeRankingBattle(byte[] buff)
    {
        int startIndex = 0;
        RankType type = (RankType)(buff[startIndex] - 1);
        startIndex++;

        switch (type)
        {
            case RankType.Friends:
                {
                    _BattleFriendMyData = new BattleRankData();
                    _BattleFriendMyData.Set(buff, ref startIndex);
                }
                break;
            case RankType.Country:
                {
                    _BattleCountryMyData = new BattleRankData();
                    _BattleCountryMyData.Set(buff, ref startIndex);
                }
                break;
            case RankType.Global:
                {
                    _BattleGlobalMyData = new BattleRankData();
                    _BattleGlobalMyData.Set(buff, ref startIndex);
                }
                break;
        }

        byte getListCount = buff[startIndex];
        startIndex++;

        switch (type)
        {
            case RankType.Friends:
                {
                    _BattleFriendRankData = new BattleRankData[getListCount];
                    for (int i = 0; i < getListCount; i++)
                    {
                        _BattleFriendRankData[i] = new BattleRankData();
                        _BattleFriendRankData[i].Set(buff, ref startIndex);
                    }
                }
                break;
            case RankType.Country:
                {
                    _BattleCountryRankData = new BattleRankData[getListCount];
                    for (int i = 0; i < getListCount; i++)
                    {
                        _BattleCountryRankData[i] = new BattleRankData();
                        _BattleCountryRankData[i].Set(buff, ref startIndex);
                    }
                }
                break;
            case RankType.Global:
                {
                    _BattleGlobalRankData = new BattleRankData[getListCount];
                    for (int i = 0; i < getListCount; i++)
                    {
                        _BattleGlobalRankData[i] = new BattleRankData();
                        _BattleGlobalRankData[i].Set(buff, ref startIndex);
                    }
                }
                break;
        }

        _recvBattleRankData[(int)type] = true;
    }

    void HideList()
    {
    }


    /// <summary>
    /// Rebuilds the visible list for the current tab and rank type. It clears the loading screen,
    /// resets the camera to the top, fills the own-rank row and the text columns, then calls
    /// InitScroll. For single and battle it expects the matching cached data to be decoded already.
    /// </summary>
    void UpdateList()
    {
        Vector3 trans;
        if (_loadingController.bAni == true)
        {
            _loadingController.SetActive(false);
        }
        // Every redraw starts at the top, and _minCameraY, which is also 0, stays the upper limit.
        _listCamera.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        _listCamera.enabled = true;
        switch (_currentTap)
        {
            case Tap.Local:
                {
                    // The local tab uses the score, level and date columns. The nickname and point
                    // columns are turned off. Each used column is cleared so the loop below can
                    // append to it.
                    _textScore.gameObject.active = true;
                    _textScore.text = string.Empty;
                    _textScore.gameObject.renderer.material.color = _textColor;
                    _textScore.gameObject.transform.localPosition = new Vector3(-100 * MyUIScreen.scale, 112 * MyUIScreen.scale + 10 * MyUIScreen.scale, 0);

                    _textLevel.gameObject.active = true;
                    _textLevel.text = string.Empty;
                    _textLevel.gameObject.renderer.material.color = _textColor;
                    _textLevel.gameObject.transform.localPosition = new Vector3(108 * MyUIScreen.scale, 112 * MyUIScreen.scale + 10 * MyUIScreen.scale, 0);

                    _textNickname.gameObject.active = false;
                    _textPoint.gameObject.active = false;

                    _textDate.gameObject.active = true;
                    _textDate.text = string.Empty;
                    _textDate.gameObject.renderer.material.color = _textColor;
                    _textDate.gameObject.transform.localPosition = new Vector3(310 * MyUIScreen.scale, 112 * MyUIScreen.scale + 10 * MyUIScreen.scale, 0);


                    // The own-record texts sit on the first row's line at z -1, in front of the
                    // list texts.
                    _textMyNickname.gameObject.active = false;

                    _textMyScore.gameObject.active = true;
                    _textMyScore.text = string.Empty;
                    _textMyScore.gameObject.renderer.material.color = _textColor;
                    _textMyScore.gameObject.transform.localPosition = new Vector3(-100 * MyUIScreen.scale, 112 * MyUIScreen.scale, -1);

                    _textMyLevel.gameObject.active = true;
                    _textMyLevel.text = string.Empty;
                    _textMyLevel.gameObject.renderer.material.color = _textColor;
                    _textMyLevel.gameObject.transform.localPosition = new Vector3(108 * MyUIScreen.scale, 112 * MyUIScreen.scale, -1);

                    _textMyDate.gameObject.active = true;
                    _textMyDate.text = string.Empty;
                    _textMyDate.gameObject.renderer.material.color = _textColor;
                    _textMyDate.gameObject.transform.localPosition = new Vector3(310 * MyUIScreen.scale, 112 * MyUIScreen.scale, -1);

                    _textMyPoint.gameObject.active = false;

                    for (int i = 0; i < _nMaxList; i++)
                    {
                        // Entry 0 of LocalSaveData fills the own-record row, so the list shows
                        // entries 1 onward. With 4 saved records, rows 0 to 2 are used and
                        // labelled 2, 3 and 4.
                        if (i < SaveData.myInfo.singleGame.LocalSaveData.Count - 1 &&
                            SaveData.myInfo.singleGame.LocalSaveData.Count != 0)
                        {
                            // Row i is labelled i + 2 because it holds entry i + 1. Row 0 gets
                            // sprite rows 20 + 0 and 20 + 2.
                            UISpriteController.ChangeSprite(_spriteRankNum[i * 2], _smList, UI_rank.info, 20 + (i + 2) / 10);
                            UISpriteController.ChangeSprite(_spriteRankNum[(i * 2) + 1], _smList, UI_rank.info, 20 + (i + 2) % 10);
                            UISpriteController.ShowSprite(_spriteRankLine[i]);

                        }
                        else
                        {
                            UISpriteController.HideSprite(_spriteRankNum[i * 2]);
                            UISpriteController.HideSprite(_spriteRankNum[(i * 2) + 1]);
                            UISpriteController.HideSprite(_spriteRankLine[i]);
                        }

                        UISpriteController.HideSprite(_spriteRankCountry[i]);
                        UISpriteController.HideSprite(_spriteRankGrade[i]);


                    }

                    // The list size excludes the own record. With no records it is -1, and the Min
                    // on the next line then keeps _maxCameraY at _minCameraY.
                    _nCurrentListSize = SaveData.myInfo.singleGame.LocalSaveData.Count - 1;

                    // Each entry beyond _nViewListCnt adds one _ListCameraHeight of downward
                    // travel. At scale 1, 8 entries give 0 - 3 * 56 = -168, and 3 entries leave
                    // the limit at 0.
                    _maxCameraY = Mathf.Min(_minCameraY, _minCameraY - ((_nCurrentListSize - _nViewListCnt) * _ListCameraHeight));


                    // 자기점수, 레벨
                    UISpriteController.DrawNumber(1, _sm, _spriteMyRank, 0, (int)UIMyRank.Rank9,
                        UI_rank.info, 37,
                        _objRankNum[0].transform.localPosition.x + 10 * MyUIScreen.scale,
                        _objRankNum[0].transform.localPosition.y - 10 * MyUIScreen.scale, 0, true, eNumberAlign.Center);
                    // With no saved records, the own row shows dashes and the list columns stay
                    // empty.
                    if (SaveData.myInfo.singleGame.LocalSaveData.Count == 0)
                    {
                        _textMyScore.text = "-";
                        _textMyLevel.text = "-";
                        _textMyDate.text = "--.--.--";

                        _textScore.text = string.Empty;
                        _textLevel.text = string.Empty;
                        _textDate.text = string.Empty;
                    }
                    else
                    {
                        // The first record fills the own row. Its date is joined as year.month.day
                        // with no zero padding.
                        CSingleGameRecordData data = SaveData.myInfo.singleGame.LocalSaveData[0] as CSingleGameRecordData;
                        _textMyScore.text = data.score.ToString();
                        _textMyLevel.text = data.level.ToString();
                        _textMyDate.text = data.year + "." + data.month + "." + data.day;

                        // 리스트
                        for (int i = 1; i < SaveData.myInfo.singleGame.LocalSaveData.Count; i++)
                        {
                            // Each later record adds one newline-terminated line to each column,
                            // so the text lines follow the same order as the sprite rows.
                            data = SaveData.myInfo.singleGame.LocalSaveData[i] as CSingleGameRecordData;
                            _textScore.text += data.score.ToString() + "\n";
                            _textLevel.text += data.level.ToString() + "\n";
                            _textDate.text += data.year + "." + data.month + "." + data.day + "\n";
                        }
                    }

                    // The local tab has no country or grade, so both own-row icons are hidden.
                    UISpriteController.HideSprite(_spriteMyRank[(int)UIMyRank.Country]);
                    UISpriteController.HideSprite(_spriteMyRank[(int)UIMyRank.Grade]);
                }
                break;
            case Tap.Single:
                {
                    // The single tab shows nickname, score and level columns. The date and point
                    // columns are turned off.
                    _textScore.gameObject.active = true;
                    _textScore.text = string.Empty;
                    _textScore.gameObject.renderer.material.color = _textColor;
                    _textScore.gameObject.transform.localPosition = new Vector3(132 * MyUIScreen.scale, 112 * MyUIScreen.scale + 10 * MyUIScreen.scale, 0);

                    _textLevel.gameObject.active = true;
                    _textLevel.text = string.Empty;
                    _textLevel.gameObject.renderer.material.color = _textColor;
                    _textLevel.gameObject.transform.localPosition = new Vector3(340 * MyUIScreen.scale, 112 * MyUIScreen.scale + 10 * MyUIScreen.scale, 0);

                    _textNickname.gameObject.active = true;
                    _textNickname.text = string.Empty;
                    _textNickname.gameObject.renderer.material.color = _textColor;
                    _textNickname.gameObject.transform.localPosition = new Vector3(-90 * MyUIScreen.scale, 112 * MyUIScreen.scale + 10 * MyUIScreen.scale, 0);

                    _textPoint.gameObject.active = false;
                    _textDate.gameObject.active = false;



                    _textMyNickname.gameObject.active = true;
                    // The own row uses the local player's nickname passed through
                    // TextManager.FormatNickNameText, not the nickname from the reply.
                    _textMyNickname.text = TextManager.FormatNickNameText(Document.myNickName);
                    _textMyNickname.gameObject.renderer.material.color = _textColor;
                    _textMyNickname.gameObject.transform.localPosition = new Vector3(-90 * MyUIScreen.scale, 112 * MyUIScreen.scale, -1);

                    _textMyScore.gameObject.active = true;
                    _textMyScore.gameObject.renderer.material.color = _textColor;
                    _textMyScore.gameObject.transform.localPosition = new Vector3(132 * MyUIScreen.scale, 112 * MyUIScreen.scale, -1);

                    _textMyLevel.gameObject.active = true;
                    _textMyLevel.gameObject.renderer.material.color = _textColor;
                    _textMyLevel.gameObject.transform.localPosition = new Vector3(340 * MyUIScreen.scale, 112 * MyUIScreen.scale, -1);


                    _textMyDate.gameObject.active = false;
                    _textMyPoint.gameObject.active = false;

                    switch (_currentRankType)
                    {
                        case RankType.Friends:
                            {
                                bool bDraw;
                                // The flag passed to DrawNumber is true only for ranks of 9 or
                                // below. The same test is repeated in every rank-type and tab
                                // branch.
                                if (_SingleFriendMyData.rank > 9)
                                {
                                    bDraw = false;
                                }
                                else
                                    bDraw = true;

                                UISpriteController.DrawNumber(_SingleFriendMyData.rank, _sm, _spriteMyRank, 0, (int)UIMyRank.Rank9,
                                    UI_rank.info, 37,
                                    _objRankNum[0].transform.localPosition.x + 10 * MyUIScreen.scale,
                                    _objRankNum[0].transform.localPosition.y - 10 * MyUIScreen.scale, 0, bDraw, eNumberAlign.Center);

                                _textMyLevel.text = _SingleFriendMyData.level.ToString();
                                _textMyScore.text = _SingleFriendMyData.score.ToString();


                                UISpriteController.ShowSprite(_spriteMyRank[(int)UIMyRank.Country]);
                                // The own country flag comes from CCountryInfo.GetCountryImgIndex
                                // and is placed 132 units right of the first row's tens digit, 10
                                // units lower, at z -1.
                                UISpriteController.ChangeSprite(_spriteMyRank[(int)UIMyRank.Country], _smMyCountry, UI_country.info, CCountryInfo.GetCountryImgIndex(_SingleFriendMyData.country));
                                trans = _objRankNum[0].transform.localPosition;
                                UISpriteController.Transform(_spriteMyRank[(int)UIMyRank.Country], new Vector3(trans.x + 132 * MyUIScreen.scale, trans.y - 10 * MyUIScreen.scale, -1));

                                UISpriteController.HideSprite(_spriteMyRank[(int)UIMyRank.Grade]);

                                // Fills the sprite rows, appends the text columns and recomputes
                                // _maxCameraY and _nCurrentListSize for this rank type's list.
                                UpdateRankTypeList(_SingleFriendRankData);
                            }
                            break;
                        case RankType.Country:
                            {
                                bool bDraw;
                                if (_SingleCountryMyData.rank > 9)
                                {
                                    bDraw = false;
                                }
                                else
                                    bDraw = true;

                                UISpriteController.DrawNumber(_SingleCountryMyData.rank, _sm, _spriteMyRank, 0, (int)UIMyRank.Rank9,
                                    UI_rank.info, 37,
                                    _objRankNum[0].transform.localPosition.x + 10 * MyUIScreen.scale,
                                    _objRankNum[0].transform.localPosition.y - 10 * MyUIScreen.scale, 0, bDraw, eNumberAlign.Center);

                                _textMyLevel.text = _SingleCountryMyData.level.ToString();
                                _textMyScore.text = _SingleCountryMyData.score.ToString();


                                UISpriteController.ShowSprite(_spriteMyRank[(int)UIMyRank.Country]);
                                UISpriteController.ChangeSprite(_spriteMyRank[(int)UIMyRank.Country], _smMyCountry, UI_country.info, CCountryInfo.GetCountryImgIndex(_SingleCountryMyData.country));
                                trans = _objRankNum[0].transform.localPosition;
                                UISpriteController.Transform(_spriteMyRank[(int)UIMyRank.Country], new Vector3(trans.x + 132 * MyUIScreen.scale, trans.y - 10 * MyUIScreen.scale, -1));

                                UISpriteController.HideSprite(_spriteMyRank[(int)UIMyRank.Grade]);

                                UpdateRankTypeList(_SingleCountryRankData);
                            }
                            break;
                        case RankType.Global:
                            {
                                bool bDraw;
                                if (_SingleGlobalMyData.rank > 9)
                                {
                                    bDraw = false;
                                }
                                else
                                    bDraw = true;

                                UISpriteController.DrawNumber(_SingleGlobalMyData.rank, _sm, _spriteMyRank, 0, (int)UIMyRank.Rank9,
                                    UI_rank.info, 37,
                                    _objRankNum[0].transform.localPosition.x + 10 * MyUIScreen.scale,
                                    _objRankNum[0].transform.localPosition.y - 10 * MyUIScreen.scale, 0, bDraw, eNumberAlign.Center);

                                _textMyLevel.text = _SingleGlobalMyData.level.ToString();
                                _textMyScore.text = _SingleGlobalMyData.score.ToString();


                                UISpriteController.ShowSprite(_spriteMyRank[(int)UIMyRank.Country]);
                                UISpriteController.ChangeSprite(_spriteMyRank[(int)UIMyRank.Country], _smMyCountry, UI_country.info, CCountryInfo.GetCountryImgIndex(_SingleGlobalMyData.country));
                                trans = _objRankNum[0].transform.localPosition;
                                UISpriteController.Transform(_spriteMyRank[(int)UIMyRank.Country], new Vector3(trans.x + 132 * MyUIScreen.scale, trans.y - 10 * MyUIScreen.scale, -1));

                                UISpriteController.HideSprite(_spriteMyRank[(int)UIMyRank.Grade]);

                                UpdateRankTypeList(_SingleGlobalRankData);
                            }
                            break;
                    }
                }
                break;
            case Tap.Battle:
                {
                    // The battle tab keeps only the nickname and point columns. Score, level and
                    // date are turned off in both the list and the own row.
                    _textScore.gameObject.active = false;
                    _textLevel.gameObject.active = false;
                    _textDate.gameObject.active = false;

                    _textMyScore.gameObject.active = false;
                    _textMyLevel.gameObject.active = false;
                    _textMyDate.gameObject.active = false;

                    _textNickname.gameObject.active = true;
                    _textNickname.text = string.Empty;
                    _textNickname.gameObject.renderer.material.color = _textColor;
                    _textNickname.gameObject.transform.localPosition = new Vector3(-48 * MyUIScreen.scale, 112 * MyUIScreen.scale + 10 * MyUIScreen.scale, 0);

                    _textPoint.gameObject.active = true;
                    _textPoint.text = string.Empty;
                    _textPoint.gameObject.renderer.material.color = _textColor;
                    _textPoint.gameObject.transform.localPosition = new Vector3(260 * MyUIScreen.scale, 112 * MyUIScreen.scale + 10 * MyUIScreen.scale, 0);

                    _textMyNickname.gameObject.active = true;
                    _textMyNickname.text = TextManager.FormatNickNameText(Document.myNickName);
                    _textMyNickname.gameObject.renderer.material.color = _textColor;
                    _textMyNickname.gameObject.transform.localPosition = new Vector3(-48 * MyUIScreen.scale, 112 * MyUIScreen.scale, -1);

                    _textMyPoint.gameObject.active = true;
                    _textMyPoint.gameObject.renderer.material.color = _textColor;
                    _textMyPoint.gameObject.transform.localPosition = new Vector3(260 * MyUIScreen.scale, 112 * MyUIScreen.scale, -1);

                    switch (_currentRankType)
                    {
                        case RankType.Friends:
                            {
                                bool bDraw;
                                if (_BattleFriendMyData.rank > 9)
                                {
                                    bDraw = false;
                                }
                                else
                                    bDraw = true;


                                UISpriteController.DrawNumber(_BattleFriendMyData.rank, _sm, _spriteMyRank, 0, (int)UIMyRank.Rank9,
                                    UI_rank.info, 37,
                                    _objRankNum[0].transform.localPosition.x + 10 * MyUIScreen.scale,
                                    _objRankNum[0].transform.localPosition.y - 10 * MyUIScreen.scale, 0, bDraw, eNumberAlign.Center);

                                _textMyPoint.text = _BattleFriendMyData.point.ToString();

                                UISpriteController.ShowSprite(_spriteMyRank[(int)UIMyRank.Country]);
                                UISpriteController.ChangeSprite(_spriteMyRank[(int)UIMyRank.Country], _smMyCountry, UI_country.info, CCountryInfo.GetCountryImgIndex(_BattleFriendMyData.country));
                                trans = _objRankNum[0].transform.localPosition;
                                // In battle mode the own flag sits 150 units to the right, instead
                                // of 132, and at z -2.
                                UISpriteController.Transform(_spriteMyRank[(int)UIMyRank.Country], new Vector3(trans.x + 150 * MyUIScreen.scale, trans.y - 10 * MyUIScreen.scale, -2));

                                UISpriteController.ShowSprite(_spriteMyRank[(int)UIMyRank.Grade]);
                                // The own grade icon is row 30 plus the value Document.GetGrade
                                // returns for the player's grade byte.
                                UISpriteController.ChangeSprite(_spriteMyRank[(int)UIMyRank.Grade], _sm, UI_rank.info,
                                    30 + (int)Document.GetGrade(_BattleFriendMyData.grade));

                                UpdateRankTypeList(_BattleFriendRankData);
                            }
                            break;
                        case RankType.Country:
                            {
                                bool bDraw;
                                if (_BattleCountryMyData.rank > 9)
                                {
                                    bDraw = false;
                                }
                                else
                                    bDraw = true;

                                UISpriteController.DrawNumber(_BattleCountryMyData.rank, _sm, _spriteMyRank, 0, (int)UIMyRank.Rank9,
                                    UI_rank.info, 37,
                                    _objRankNum[0].transform.localPosition.x + 10 * MyUIScreen.scale,
                                    _objRankNum[0].transform.localPosition.y - 10 * MyUIScreen.scale, 0, bDraw, eNumberAlign.Center);

                                _textMyPoint.text = _BattleCountryMyData.point.ToString();

                                UISpriteController.ShowSprite(_spriteMyRank[(int)UIMyRank.Country]);
                                UISpriteController.ChangeSprite(_spriteMyRank[(int)UIMyRank.Country], _smMyCountry, UI_country.info, CCountryInfo.GetCountryImgIndex(_BattleCountryMyData.country));
                                trans = _objRankNum[0].transform.localPosition;
                                UISpriteController.Transform(_spriteMyRank[(int)UIMyRank.Country], new Vector3(trans.x + 150 * MyUIScreen.scale, trans.y - 10 * MyUIScreen.scale, -2));

                                UISpriteController.ShowSprite(_spriteMyRank[(int)UIMyRank.Grade]);
                                UISpriteController.ChangeSprite(_spriteMyRank[(int)UIMyRank.Grade], _sm, UI_rank.info,
                                    30 + (int)Document.GetGrade(_BattleCountryMyData.grade));

                                UpdateRankTypeList(_BattleCountryRankData);
                            }
                            break;
                        case RankType.Global:
                            {
                                bool bDraw;
                                if (_BattleGlobalMyData.rank > 9)
                                {
                                    bDraw = false;
                                }
                                else
                                    bDraw = true;

                                UISpriteController.DrawNumber(_BattleGlobalMyData.rank, _sm, _spriteMyRank, 0, (int)UIMyRank.Rank9,
                                    UI_rank.info, 37,
                                    _objRankNum[0].transform.localPosition.x + 10 * MyUIScreen.scale,
                                    _objRankNum[0].transform.localPosition.y - 10 * MyUIScreen.scale, 0, bDraw, eNumberAlign.Center);

                                _textMyPoint.text = _BattleGlobalMyData.point.ToString();

                                UISpriteController.ShowSprite(_spriteMyRank[(int)UIMyRank.Country]);
                                UISpriteController.ChangeSprite(_spriteMyRank[(int)UIMyRank.Country], _smMyCountry, UI_country.info, CCountryInfo.GetCountryImgIndex(_BattleGlobalMyData.country));
                                trans = _objRankNum[0].transform.localPosition;
                                UISpriteController.Transform(_spriteMyRank[(int)UIMyRank.Country], new Vector3(trans.x + 150 * MyUIScreen.scale, trans.y - 10 * MyUIScreen.scale, -2));

                                UISpriteController.ShowSprite(_spriteMyRank[(int)UIMyRank.Grade]);
                                UISpriteController.ChangeSprite(_spriteMyRank[(int)UIMyRank.Grade], _sm, UI_rank.info,
                                    30 + (int)Document.GetGrade(_BattleGlobalMyData.grade));

                                UpdateRankTypeList(_BattleGlobalRankData);
                            }
                            break;
                    }
                }
                break;
        }

        // InitScroll runs after the list size is known, so the scroll bar's visibility and ratio
        // match the list just drawn.
        InitScroll();
        _listCamera.enabled = true;
    }

    /// <summary>
    /// Shows one sprite row for each entry up to _nMaxList and hides the rest. It appends nickname,
    /// score and level lines to the text columns UpdateList has just cleared, then sets the camera
    /// range and list size from the entry count.
    /// </summary>
    void UpdateRankTypeList(SingleRankData[] data)
    {
        for (int i = 0; i < _nMaxList; i++)
        {
            if (i < data.Length)
            {
                UISpriteController.ShowSprite(_spriteRankNum[i * 2]);
                // Labels the row with the server-sent rank, not its position. Rank 37 uses sprite
                // rows 20 + 3 = 23 and 20 + 7 = 27.
                UISpriteController.ChangeSprite(_spriteRankNum[i * 2], _smList, UI_rank.info, 20 + (data[i].rank / 10));
                UISpriteController.ShowSprite(_spriteRankNum[(i * 2) + 1]);
                UISpriteController.ChangeSprite(_spriteRankNum[(i * 2) + 1], _smList, UI_rank.info, 20 + (data[i].rank % 10));
                UISpriteController.ShowSprite(_spriteRankLine[i]);

                UISpriteController.ShowSprite(_spriteRankCountry[i]);
                UISpriteController.ChangeSprite(_spriteRankCountry[i], _smCountry, UI_country.info, CCountryInfo.GetCountryImgIndex(data[i].country));
                Vector3 trans = _objRankNum[(i * 2) + 1].transform.localPosition;
                // The flag is moved 110 scaled units right of the ones digit, at z -1 so it is
                // drawn in front.
                UISpriteController.Transform(_spriteRankCountry[i], new Vector3(trans.x + (110) * MyUIScreen.scale, trans.y, -1));
            }
            else
            {
                UISpriteController.HideSprite(_spriteRankNum[i * 2]);
                UISpriteController.HideSprite(_spriteRankNum[(i * 2) + 1]);
                UISpriteController.HideSprite(_spriteRankLine[i]);
                UISpriteController.HideSprite(_spriteRankCountry[i]);
            }

            // Single mode has no grades, so every row's grade icon is hidden whether or not the
            // row is used.
            UISpriteController.HideSprite(_spriteRankGrade[i]);
        }

        // Each entry adds one newline-terminated line to each column, so the text columns line up
        // with the sprite rows by order.
        for (int i = 0; i < data.Length; i++)
        {
            _textNickname.text += TextManager.FormatNickNameText(data[i].nickname) + "\n";
            _textScore.text += data[i].score.ToString() + "\n";
            _textLevel.text += data[i].level.ToString() + "\n";
        }

        // Uses the same formula as the local list, with the entry count in place of the record
        // count. An empty array leaves _maxCameraY at _minCameraY.
        _maxCameraY = Mathf.Min(_minCameraY, _minCameraY - ((data.Length - _nViewListCnt) * _ListCameraHeight));
        _nCurrentListSize = data.Length;
    }

    /// <summary>
    /// Battle counterpart of the list builder: it fills the nickname and point columns instead of
    /// score and level, and it also shows a grade icon on each used row.
    /// </summary>
    void UpdateRankTypeList(BattleRankData[] data)
    {
        for (int i = 0; i < _nMaxList; i++)
        {
            if (i < data.Length)
            {
                UISpriteController.ShowSprite(_spriteRankNum[i * 2]);
                UISpriteController.ChangeSprite(_spriteRankNum[i * 2], _smList, UI_rank.info, 20 + (data[i].rank / 10));
                UISpriteController.ShowSprite(_spriteRankNum[(i * 2) + 1]);
                UISpriteController.ChangeSprite(_spriteRankNum[(i * 2) + 1], _smList, UI_rank.info, 20 + (data[i].rank % 10));
                UISpriteController.ShowSprite(_spriteRankLine[i]);

                UISpriteController.ShowSprite(_spriteRankCountry[i]);
                UISpriteController.ChangeSprite(_spriteRankCountry[i], _smCountry, UI_country.info, CCountryInfo.GetCountryImgIndex(data[i].country));
                Vector3 trans = _objRankNum[(i * 2) + 1].transform.localPosition;
                // Battle rows place the flag 130 units right of the ones digit, 20 more than
                // single rows.
                UISpriteController.Transform(_spriteRankCountry[i], new Vector3(trans.x + (130) * MyUIScreen.scale, trans.y, -1));

                UISpriteController.ShowSprite(_spriteRankGrade[i]);
                // The grade icon is row 30 plus the value of Document.GetGrade for the entry's
                // grade byte.
                UISpriteController.ChangeSprite(_spriteRankGrade[i], _smList, UI_rank.info, 30 + (int)Document.GetGrade(data[i].grade));
            }
            else
            {
                UISpriteController.HideSprite(_spriteRankNum[i * 2]);
                UISpriteController.HideSprite(_spriteRankNum[(i * 2) + 1]);
                UISpriteController.HideSprite(_spriteRankLine[i]);
                UISpriteController.HideSprite(_spriteRankCountry[i]);
                UISpriteController.HideSprite(_spriteRankGrade[i]);
            }
        }

        for (int i = 0; i < data.Length; i++)
        {
            _textNickname.text += TextManager.FormatNickNameText(data[i].nickname) + "\n";
            _textPoint.text += data[i].point.ToString() + "\n";
        }

        _maxCameraY = Mathf.Min(_minCameraY, _minCameraY - ((data.Length - _nViewListCnt) * _ListCameraHeight));
        _nCurrentListSize = data.Length;
    }

    /// <summary>
    /// Runs after a reconnect and resends the request for the rank type reserved while offline. It
    /// arms the timeout and shows loading just as SetRankType does. On the local tab nothing is
    /// sent.
    /// </summary>
    public void RecvRetryConnection()
    {
        if (_currentTap == Tap.Single)
        {
            byte[] data = new byte[1];
            // Uses the same plus-one encoding as SetRankType, so the decoder maps the reply back
            // to the reserved type.
            data[0] = (byte)((int)_reserveRankType + 1);

            _bCheckTimeout = true;
            _fSendPacketTime = Time.time;

            _loadingController.SetActive(true);
            HideList();
            CNetworkController.BeginSend(PacketMessageType.COMM_RANKING_SINGLE, data);
        }
        else if (_currentTap == Tap.Battle)
        {
            byte[] data = new byte[1];
            data[0] = (byte)((int)_reserveRankType + 1);

            _bCheckTimeout = true;
            _fSendPacketTime = Time.time;

            _loadingController.SetActive(true);
            HideList();
            CNetworkController.BeginSend(PacketMessageType.COMM_RANKING_BATTLE, data);
        }
    }
}
