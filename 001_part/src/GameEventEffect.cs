/*
 * Plays one text sprite through short event sequences (ready/go, game over, level up) using the
 * GameObject's legacy Animation. SetAnimation starts a sequence and sets _currentIndex. Update
 * polls the clip each frame, calling _sprite.Transform() while it plays. When a clip ends,
 * SetNextAnimation advances Ready to Go to hidden, GameOver_ONCE to GameOver_LOOP, and LevelUp to
 * hidden. _currentIndex is the only sequence state, and Max means idle with the sprite hidden.
 * When Go finishes, CGame.gameState is switched to Play.
 */
using UnityEngine;

public class GameEventEffect : MonoBehaviour {

    /// <summary>
    /// Clip names indexed by eEventIndex, so the array needs at least five entries in the order
    /// Ready, Go, GameOver_ONCE, GameOver_LOOP, LevelUp.
    /// </summary>
    public string[] _strAni;

    enum eEventIndex
    {
        Ready = 0,
        Go,
        GameOver_ONCE,
        GameOver_LOOP,
        LevelUp,

        Max,
    }
    /// <summary>
    /// Max doubles as the idle value; Update ignores it, and SetNextAnimation(Max) stops the clip
    /// and hides the sprite.
    /// </summary>
    private eEventIndex _currentIndex;

    public SpriteManager _sm;
    private Sprite _sprite;

	// Use this for initialization
	void Start () {
	}

    void Awake()
    {
		// Created in Awake rather than Start because Unity runs Awake before OnEnable, which
		// already dereferences _sprite; its image is chosen later through ChangeSprite.
		_sprite = _sm.AddSprite(gameObject, 0, 0, 0, 0, 0, 0, true);
		_sprite.hidden = true;
        _currentIndex = eEventIndex.Max;
    }

    void OnEnable()
    {
        // Resetting on enable and disable means a re-enabled object never resumes a half-finished
        // sequence.
        _sprite.hidden = true;
        _currentIndex = eEventIndex.Max;
    }

	void OnDisable()
	{
        _sprite.hidden = true;
        _currentIndex = eEventIndex.Max;
	}
	
	// Update is called once per frame
	void Update () {
        if (_currentIndex == eEventIndex.Ready)
        {
            // Legacy Animation has no end callback, so the end of each clip is detected by polling
            // isPlaying here.
            if (gameObject.animation.isPlaying == false)
            {
                SetNextAnimation(eEventIndex.Go);
            }
            else
            {
                // Transform() is called on every frame the clip plays, as after each manual
                // position and scale reset, so the sprite keeps up with the animated GameObject.
                _sprite.Transform();
            }
        }
        else if (_currentIndex == eEventIndex.Go)
        {
            if (gameObject.animation.isPlaying == false)
            {
                SetNextAnimation(eEventIndex.Max);
                // A network game-over result that arrived during Go must not be overwritten by
                // Play.
                if (CGame.gameState != CGame.GameState.GameOverRecvNetworkResult)
                {
                    CGame.gameState = CGame.GameState.Play;
                }
            }
            else
            {
                _sprite.Transform();
            }
        }
        else if (_currentIndex == eEventIndex.GameOver_ONCE)
        {
            if (gameObject.animation.isPlaying == false)
            {
                SetNextAnimation(eEventIndex.GameOver_LOOP);
            }
            else
            {
                _sprite.Transform();
            }
        }
        else if (_currentIndex == eEventIndex.GameOver_LOOP)
        {
            // The loop state has no transition when it stops; it stays in GameOver_LOOP until
            // SetAnimation is called with ReadyGo or LevelUp.
            if (gameObject.animation.isPlaying == true)
            {
                _sprite.Transform();
            }
        }
        else if (_currentIndex == eEventIndex.LevelUp)
        {
            if (gameObject.animation.isPlaying == true)
            {
                {
                    // While LevelUp plays, x and y are multiplied by MyUIScreen.scale each frame
                    // and z is kept; with scale 2, (10, 5, 0) becomes (20, 10, 0). Unlike the
                    // other cases, SetAnimation does not reset position or scale for LevelUp.
                    Vector3 pos = gameObject.transform.localPosition;
                    gameObject.transform.localPosition = new Vector3(pos.x * MyUIScreen.scale, pos.y * MyUIScreen.scale, pos.z);
                }
                _sprite.Transform();
            }
            else
            {
                SetNextAnimation(eEventIndex.Max);
            }
        }
	}

    public void SetAnimation(eGameEventEffect index)
    {
        // A repeated GameOver request while either game-over state is active is ignored, so the
        // one-shot clip is not restarted; ReadyGo and LevelUp always restart.
        if (index == eGameEventEffect.GameOver)
        {
            if (_currentIndex == eEventIndex.GameOver_LOOP || _currentIndex == eEventIndex.GameOver_ONCE)
            {
                return;
            }
        }

        switch(index)
        {
            case eGameEventEffect.ReadyGo:
                {
                    _sprite.hidden = false;
                    UISpriteController.ShowSprite(_sprite);
                    // Frame 1 of UI_game_text.info; game over uses frame 0, Go frame 3 and LevelUp
                    // frame 7.
                    UISpriteController.ChangeSprite(_sprite, _sm, UI_game_text.info, 1);
                    gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                    gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    _sprite.Transform();
                    _currentIndex = eEventIndex.Ready;
                    // Stopping first makes the new clip replace whatever is playing, so isPlaying
                    // in Update reflects only this clip.
                    gameObject.animation.Stop();
                    gameObject.animation.Play(_strAni[(int)eEventIndex.Ready]);
                    SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.Ready);
                }
                break;
            case eGameEventEffect.GameOver:
                {
                    UISpriteController.ShowSprite(_sprite);
                    UISpriteController.ChangeSprite(_sprite, _sm, UI_game_text.info, 0);
                    gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                    gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    _sprite.Transform();
                    _currentIndex = eEventIndex.GameOver_ONCE;
                    gameObject.animation.Stop();
                    gameObject.animation.Play(_strAni[(int)eEventIndex.GameOver_ONCE]);
                    // Game over replaces the background music instead of adding an effect sound.
                    SceneManager.script.audio.StopBGM();
                    SceneManager.script.audio.PlayBGM(SoundBGMIndex.GameOverSingle);
                }
                break;
            case eGameEventEffect.LevelUp:
                {
                    UISpriteController.ShowSprite(_sprite);
                    UISpriteController.ChangeSprite(_sprite, _sm, UI_game_text.info, 7);
                    _currentIndex = eEventIndex.LevelUp;
                    gameObject.animation.Stop();
                    gameObject.animation.Play(_strAni[(int)eEventIndex.LevelUp]);
                }
                break;
        }
    }

    /// <summary>
    /// Internal transitions driven from Update. Only Go, GameOver_LOOP and Max are handled; any
    /// other value leaves everything unchanged.
    /// </summary>
    private void SetNextAnimation(eEventIndex index)
    {
        switch (index)
        {
            case eEventIndex.Go:
                {
                    UISpriteController.ShowSprite(_sprite);
                    UISpriteController.ChangeSprite(_sprite, _sm, UI_game_text.info, 3);
                    gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                    gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    _sprite.Transform();
                    _currentIndex = eEventIndex.Go;
                    gameObject.animation.Stop();
                    gameObject.animation.Play(_strAni[(int)eEventIndex.Go]);
                    // The game BGM starts with Go, together with the Go effect sound.
                    SceneManager.script.audio.PlayBGM(SoundBGMIndex.Game);
                    SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.Go);
                }
                break;
            case eEventIndex.GameOver_LOOP:
                {
                    // The loop keeps the image set for GameOver_ONCE, as no ChangeSprite is done
                    // here.
                    gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                    gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    _sprite.Transform();
                    _currentIndex = eEventIndex.GameOver_LOOP;
                    gameObject.animation.Stop();
                    gameObject.animation.Play(_strAni[(int)eEventIndex.GameOver_LOOP]);
                }
                break;
            case eEventIndex.Max:
                _currentIndex = eEventIndex.Max;
                gameObject.animation.Stop();
                UISpriteController.HideSprite(_sprite);
                break;
        }
    }

    void OnApplicationQuit()
    {
        // Releases the sprite from its SpriteManager.
        _sm.RemoveSprite(_sprite);
    }
}
