/*
 * Shows a mission-complete banner by sliding the camera over it, holding it, then sliding it away,
 * and finally asks PopupSceneManager to close it. InitPopupScene builds the sprites once through
 * CreateUI and fills in the current mission's score multiplier and localized description. It then
 * moves the camera one background height down and starts the timer. Update drives the camera
 * through the Appear, Stop and Disappear states. Every state time is measured from the same start
 * time.
 */
using UnityEngine;

public class PopupMissionComplete : MonoBehaviour{

    public Camera _camera;
    public GameObject _objRoot;
    public SpriteManager _sm;
    
    private GameObject[] _objUI;
    private Sprite[] _spriteUI;
	
	public TextMesh _description;
	public TextMesh _description_ch;
	public TextMesh _description_de;
	public TextMesh _description_jp;
	public Color _textColor;

    private string[] _strUIName = new string[] { "BG", "ScoreX", "Score1", "Score2" };
    /// <summary>
    /// These are cumulative end times in seconds from _fStartAniTime, indexed by AniStatus: appear
    /// ends at 0.5, the hold ends at 4.5 and disappear ends at 5.0, so disappearing takes 0.5
    /// seconds.
    /// </summary>
    private float[] _fAniTime = new float[] { 0.5f, 4.5f, 5.0f };

    private AniStatus _currentAniStatus = AniStatus.Appear;
    private float _bgHeight = 0.0f;
    private float _fStartAniTime = 0.0f;
    
    private int _nTextCount = 15;
    /// <summary>
    /// Guards the single OffPopupScene call: InitPopupScene sets it, and it is cleared on the first
    /// frame past the disappear time, because Update keeps running the Disappear branch after that.
    /// </summary>
    private bool _isOpen = false;

    /// <summary>
    /// Indexes _objUI, _spriteUI and _strUIName. Max is the array length, so a new entry needs a
    /// matching name in _strUIName.
    /// </summary>
    enum UIIndex
    {
        BG,
        ScoreX,
        Score1,
        Score2,
        Max,
    }

    /// <summary>
    /// Update handles only the first three values. Max, set by OutPopupScene, leaves Update doing
    /// nothing.
    /// </summary>
    enum AniStatus
    {
        Appear,
        Stop,
        Disappear,
        Max,
    }

    // Use this for initialization
    void Start () {

    }

    /// <summary>
    /// Creates the four children under _objRoot on its layer and attaches their sprites. ScoreX and
    /// both digit slots start at the background position raised by 4 scaled units; InitPopupScene
    /// later sets their x.
    /// </summary>
    void CreateUI()
    {
        _objUI = new GameObject[(int)UIIndex.Max];
        _spriteUI = new Sprite[(int)UIIndex.Max];

        for (int i = 0; i < (int)UIIndex.Max; i++)
        {
            _objUI[i] = new GameObject(_strUIName[i]);
            _objUI[i].layer = _objRoot.layer;
            _objUI[i].transform.parent = _objRoot.transform;
        }

		// Offsets the background down from halfHeight by half of info[117, 3], the same value
		// InitPopupScene later uses as the slide distance.
		_objUI[(int)UIIndex.BG].transform.localPosition = new Vector3(0.0f, MyUIScreen.halfHeight - (UI_game.info[117, 3] / 2 * MyUIScreen.scale), 0.0f);
		_spriteUI[(int)UIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG], _sm, UI_game.info, 117, false);

		Vector3 pos = _objUI[(int)UIIndex.BG].transform.localPosition;
		pos.y += 4 * MyUIScreen.scale;
		_objUI[(int)UIIndex.ScoreX].transform.localPosition = pos;
		_spriteUI[(int)UIIndex.ScoreX] = UISpriteController.AddSprite(_objUI[(int)UIIndex.ScoreX], _sm, UI_game.info, 118, false);

		_objUI[(int)UIIndex.Score1].transform.localPosition = pos;
		_spriteUI[(int)UIIndex.Score1] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Score1], _sm, UI_game.info, 119, false);

		_objUI[(int)UIIndex.Score2].transform.localPosition = pos;
		_spriteUI[(int)UIIndex.Score2] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Score2], _sm, UI_game.info, 119, false);
      
    }

    /// <summary>
    /// Builds the UI only on the first call, then refreshes the per-mission content, so it can run
    /// again for each completion.
    /// </summary>
    void InitPopupScene()
    {
        float tempWidth = 0.0f;

        if (_objUI == null)
        {
            CreateUI();
        }



        // Width of the label plus the multiplier digits, used to centre the pair on x = -156
        // scaled. Example at scale 1 with a label width of 40 and digits 30 wide: tempWidth is 70
        // and pos.x = -156 - 35 + 20 = -171, so the pair spans -191 to -121.
        tempWidth = UI_game.info[118, 2] * MyUIScreen.scale + UISpriteController.GetNumberWidth(SaveData.myInfo.singleMission.GetCurrentMission().nScoreMultiple, UI_game.info, 119);
        Vector3 pos = _objUI[(int)UIIndex.ScoreX].transform.localPosition;
        pos.x = ((-156 * MyUIScreen.scale) - (tempWidth / 2)) + (UI_game.info[118, 2] / 2 * MyUIScreen.scale);
        UISpriteController.Transform(_spriteUI[(int)UIIndex.ScoreX], pos);
        // Draws the multiplier into the Score1..Score2 sprite slots, left-aligned from the label's
        // right edge.
        UISpriteController.DrawNumber(SaveData.myInfo.singleMission.GetCurrentMission().nScoreMultiple, _sm, _spriteUI, (int)UIIndex.Score1, (int)UIIndex.Score2, UI_game.info, 119, pos.x + UI_game.info[118, 2] / 2 * MyUIScreen.scale, pos.y, -4, eNumberAlign.Left);


		// CN and TW share the Chinese TextMesh, DE has its own, and JP and every other language
		// use _description. Each branch fills in text from strDescription, indexed by language and
		// mission id, with the same position, scale and colour before ParsingText.
		switch (Document.currentLanguage)
        {
		case (eLanguageType.CN):
		case (eLanguageType.TW):
			_description_ch.text = SaveData.myInfo.singleMission.strDescription[(int)Document.currentLanguage, SaveData.myInfo.singleMission.GetCurrentMission().id];
			_description_ch.transform.localPosition = new Vector3(-100 * MyUIScreen.scale, MyUIScreen.halfHeight - (6 * MyUIScreen.scale), -1);
			_description_ch.transform.localScale = new Vector3(0.1f * MyUIScreen.scale, 0.1f * MyUIScreen.scale, 0.1f * MyUIScreen.scale);
			_description_ch.gameObject.renderer.material.color = _textColor;
			TextManager.ParsingText(_description_ch);
			break;
		case (eLanguageType.DE):
			_description_de.text = SaveData.myInfo.singleMission.strDescription[(int)Document.currentLanguage, SaveData.myInfo.singleMission.GetCurrentMission().id];
			_description_de.transform.localPosition = new Vector3(-100 * MyUIScreen.scale, MyUIScreen.halfHeight - (6 * MyUIScreen.scale), -1);
			_description_de.transform.localScale = new Vector3(0.1f * MyUIScreen.scale, 0.1f * MyUIScreen.scale, 0.1f * MyUIScreen.scale);
			_description_de.gameObject.renderer.material.color = _textColor;
			TextManager.ParsingText(_description_de);
			break;
		case (eLanguageType.JP):
		default:
			_description.text = SaveData.myInfo.singleMission.strDescription[(int)Document.currentLanguage, SaveData.myInfo.singleMission.GetCurrentMission().id];
			_description.transform.localPosition = new Vector3(-100 * MyUIScreen.scale, MyUIScreen.halfHeight - (6 * MyUIScreen.scale), -1);
			_description.transform.localScale = new Vector3(0.1f * MyUIScreen.scale, 0.1f * MyUIScreen.scale, 0.1f * MyUIScreen.scale);
			_description.gameObject.renderer.material.color = _textColor;
			TextManager.ParsingText(_description);
			break;
		}

        // Slide distance for both animations. The camera starts this far down, so Appear raises it
        // by _bgHeight over 0.5 seconds.
        _bgHeight = UI_game.info[117, 3] * MyUIScreen.scale;

        MyUtil.SetUICameraOrthographicSize(_camera, false);
        _camera.transform.localPosition = new Vector3(0.0f, -_bgHeight, 0.0f);
        _currentAniStatus = AniStatus.Appear;
        _fStartAniTime = Time.time;
        SceneManager.script.audio.PlayUI(SoundUIIndex.MissionComplete);
        
        // The achievement id is the prefix plus the mission id counted from 1, so mission 0
        // reports the suffix "1".
        GameCenter.ReportAchievement(GameCenter.GAMECENTER_ACHIEVEMENT + (SaveData.myInfo.singleMission.GetCurrentMission().id + 1).ToString());

        _isOpen = true;



    }

    /// <summary>
    /// Switching to Max stops Update from moving the camera or closing the popup.
    /// </summary>
    void OutPopupScene()
    {
        MyDebugMsg.Log("popupMissionComplete >> OutPopupScene() call ");
        _currentAniStatus = AniStatus.Max;
    }

    // Update is called once per frame
    void Update ()
    {

        if (_currentAniStatus == AniStatus.Appear) //등장
        {
            // When 0.5 seconds have passed, the camera is set straight to y = -1 instead of
            // relying on the accumulated frame steps.
            if (Time.time - _fStartAniTime >= _fAniTime[(int)AniStatus.Appear])
            {
                _currentAniStatus = AniStatus.Stop;
                Vector3 v = _camera.transform.localPosition;
                v.y = -1;
                _camera.transform.localPosition = v;
            }
            else
            {
                Vector3 v = _camera.transform.localPosition;
                // Speed is distance over duration; for example, _bgHeight 200 gives 400 units per
                // second.
                v.y += Time.deltaTime * (_bgHeight / _fAniTime[(int)AniStatus.Appear]);
                _camera.transform.localPosition = v;
            }
        }
        else if (_currentAniStatus == AniStatus.Stop) //멈춰
        {


            // The time is compared with 4.5 from the same start, so the hold lasts 4.0 seconds
            // after the 0.5-second appear.
            if (Time.time - _fStartAniTime >= _fAniTime[(int)AniStatus.Stop])
                _currentAniStatus = AniStatus.Disappear;
        }
        else if (_currentAniStatus == AniStatus.Disappear) //퇴장
        {
            Vector3 v = _camera.transform.localPosition;
            // Dividing by 5.0 - 4.5 moves the camera _bgHeight down over the last 0.5 seconds. The
            // move runs every frame in this state, including frames after the end time.
            v.y -= Time.deltaTime * (_bgHeight / (_fAniTime[(int)AniStatus.Disappear] - _fAniTime[(int)AniStatus.Stop]));
            _camera.transform.localPosition = v;

            if (Time.time - _fStartAniTime >= _fAniTime[(int)AniStatus.Disappear])
            {

                if (_isOpen)
                {
                    _isOpen = false;
                    MyDebugMsg.Log("=========================================================");
                    MyDebugMsg.Log("popupMissionComplete >> call OffPopupScene()");
                    MyDebugMsg.Log("popupMissionComplete >> cname : " + name);
                    MyDebugMsg.Log("=========================================================");
                    PopupSceneManager.OffPopupScene(name);
                }
            }
            
        }

    }
}
