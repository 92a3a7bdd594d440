using UnityEngine;

public class GameOtherBoardEffect : MonoBehaviour
{
    public GameObject _objRoot;

    private enum eEffect
    {
        StartEffect,
        Packman,
        Cloud,
        AllSameBlock,
        SpeedUp,
        AddLine1,
        AddLine2,
        Max,
    }

    eEffect _currentEffect;

    void Start()
    {

    }

    void Awake()
    {        
        _fCloudAniTime = new float[_strPrefabCloud.Length];
        _fBoxAniTime = new float[_strPrefabBox.Length];
        _fSpeedUpAniTime = new float[_strPrefabSpeedUp.Length];
        _fPackmanAniTime = new float[_strPrefabPackman.Length];

        MyUtil.SetUICameraOrthographicSize(this.gameObject.camera, false);
    }

    bool _bAppearOtherBoardDanger = false;    
    public string _strPrefabDanger;
    private GameObject _objDanger;

    bool _bAppearGameOver = false;
    public string _strPrefabGameOver;
    private GameObject _objGameOver;
    public string[] _strAniGameOver;

    public string[] _strPrefabCloud;
    public string[] _strPrefabCloud_iPad;
    GameObject[] _objCloud;
    float[] _fCloudAniTime;

    public string[] _strPrefabBox;
    public string[] _strPrefabBox_iPad;
    GameObject[] _objBox;
    float[] _fBoxAniTime;

    public string[] _strPrefabSpeedUp;
    public string[] _strPrefabSpeedUp_iPad;
    GameObject[] _objSpeedUp;
    float[] _fSpeedUpAniTime;

    public string[] _strPrefabPackman;
    public string[] _strPrefabPackman_iPad;
    GameObject[] _objPackman;
    float[] _fPackmanAniTime;

    public string _strPrefabAddLine;
    public string _strPrefabAddLine_iPad;
    GameObject _objAddLine;
    float _fAddLineAniTime;

    public string _strPrefabAddLine2;
    public string _strPrefabAddLine2_iPad;
    GameObject _objAddLine2;
    float _fAddLine2AniTime;

    float _fEffectStartTime;

    public void Init()
    {
        _currentEffect = eEffect.Max;        

        _bAppearOtherBoardDanger = false;
        _objDanger = (GameObject)Instantiate(Resources.Load(_strPrefabDanger));
        MyUtil.SetGameObject(_objDanger, this.gameObject, this.gameObject);
        MyUtil.SetGameObjectActive(_objDanger, false);

        _bAppearGameOver = false;  
        _objGameOver = (GameObject)Instantiate(Resources.Load(_strPrefabGameOver));
        MyUtil.SetGameObject(_objGameOver, this.gameObject, this.gameObject);
        MyUtil.SetGameObjectActive(_objGameOver, false);

#if FIRSTBOARD_DEFAULT
        _objDanger.transform.localScale = new Vector3(MyUIScreen.scale * 1.25f, MyUIScreen.scale * 1.25f, MyUIScreen.scale*1.25f);
        _objGameOver.transform.localScale = new Vector3(MyUIScreen.scale * 1.25f, MyUIScreen.scale * 1.25f, MyUIScreen.scale*1.25f);
#else
        _objDanger.transform.localScale = new Vector3(MyUIScreen.scale, MyUIScreen.scale, MyUIScreen.scale);
        _objGameOver.transform.localScale = new Vector3(MyUIScreen.scale, MyUIScreen.scale, MyUIScreen.scale);
#endif

        _objSpeedUp = new GameObject[_strPrefabSpeedUp.Length];
        for (int i = 0; i < _strPrefabSpeedUp.Length; ++i) {
            _objSpeedUp[i] = (GameObject)Instantiate(Resources.Load(_strPrefabSpeedUp[i]));
            MyUtil.SetGameObject(_objSpeedUp[i], this.gameObject, this.gameObject);
            MyUtil.GetMaxAnimationLength(_objSpeedUp[i], ref _fSpeedUpAniTime[i]);

#if FIRSTBOARD_DEFAULT
            _objSpeedUp[i].transform.localScale = new Vector3(MyUIScreen.scale * 1.25f, MyUIScreen.scale * 1.25f, MyUIScreen.scale*1.25f);
#else
            _objSpeedUp[i].transform.localScale = new Vector3(MyUIScreen.scale, MyUIScreen.scale, 1);
#endif

            _objSpeedUp[i].transform.localPosition = new Vector3(
                    MyUIScreen.halfWidth - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.WIDTH] / 2 + 33) * MyUIScreen.scale,
                    MyUIScreen.halfHeight - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.HEIGHT] / 2 - 14) * MyUIScreen.scale,
                    0);

            MyUtil.SetGameObjectActive(_objSpeedUp[i], false);
        }

        
        _objCloud = new GameObject[_strPrefabCloud.Length];
        for (int i = 0; i < _strPrefabCloud.Length; ++i) {
            _objCloud[i] = (GameObject)Instantiate(Resources.Load(_strPrefabCloud[i]));            
            MyUtil.SetGameObject(_objCloud[i], this.gameObject, this.gameObject);
            MyUtil.GetMaxAnimationLength(_objCloud[i], ref _fCloudAniTime[i]);

#if FIRSTBOARD_DEFAULT
            _objCloud[i].transform.localScale = new Vector3(MyUIScreen.scale * 1.25f, MyUIScreen.scale * 1.25f, MyUIScreen.scale*1.25f);
#else
            _objCloud[i].transform.localScale = new Vector3(MyUIScreen.scale, MyUIScreen.scale, MyUIScreen.scale);
#endif

            _objCloud[i].transform.localPosition = new Vector3(
                    MyUIScreen.halfWidth - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.WIDTH] / 2 + 33) * MyUIScreen.scale,
                    MyUIScreen.halfHeight - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.HEIGHT] / 2 - 14) * MyUIScreen.scale,
                    0);

            MyUtil.SetGameObjectActive(_objCloud[i], false);
        }

        _objBox = new GameObject[_strPrefabBox.Length];
        for (int i = 0; i < _strPrefabBox.Length; ++i) {
            _objBox[i] = (GameObject)Instantiate(Resources.Load(_strPrefabBox[i]));            
            MyUtil.SetGameObject(_objBox[i], this.gameObject, this.gameObject);
            MyUtil.GetMaxAnimationLength(_objBox[i], ref _fBoxAniTime[i]);

#if FIRSTBOARD_DEFAULT
            _objBox[i].transform.localScale = new Vector3(MyUIScreen.scale * 1.25f, MyUIScreen.scale * 1.25f, MyUIScreen.scale*1.25f);
#else
            _objBox[i].transform.localScale = new Vector3(MyUIScreen.scale, MyUIScreen.scale, 1);
#endif

            _objBox[i].transform.localPosition = new Vector3(
                    MyUIScreen.halfWidth - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.WIDTH] / 2 + 33) * MyUIScreen.scale,
                    MyUIScreen.halfHeight- (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.HEIGHT] / 2 - 14) * MyUIScreen.scale,
                    0);

            MyUtil.SetGameObjectActive(_objBox[i], false);
        }

        _objPackman = new GameObject[_strPrefabPackman.Length];
        for (int i = 0; i < _strPrefabPackman.Length; ++i) {
            _objPackman[i] = (GameObject)Instantiate(Resources.Load(_strPrefabPackman[i]));            
            MyUtil.SetGameObject(_objPackman[i], this.gameObject, this.gameObject);
            MyUtil.GetMaxAnimationLength(_objPackman[i], ref _fPackmanAniTime[i]);

#if FIRSTBOARD_DEFAULT
            _objPackman[i].transform.localScale = new Vector3(MyUIScreen.scale * 2.5f, MyUIScreen.scale * 2.5f, MyUIScreen.scale*2.5f);
#else
            _objPackman[i].transform.localScale = new Vector3(2, 2, 2);
#endif

            _objPackman[i].transform.localPosition = new Vector3(
                    MyUIScreen.halfWidth - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.WIDTH] / 2 + 33) * MyUIScreen.scale,
                    MyUIScreen.halfHeight - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.HEIGHT] / 2 - 14) * MyUIScreen.scale,
                    0);

            MyUtil.SetGameObjectActive(_objPackman[i], false);
        }

        _fAddLineAniTime = 0;
        _objAddLine = (GameObject)Instantiate(Resources.Load(_strPrefabAddLine));
        MyUtil.SetGameObject(_objAddLine, this.gameObject, this.gameObject);
        MyUtil.GetMaxAnimationLength(_objAddLine, ref _fAddLineAniTime);

#if FIRSTBOARD_DEFAULT
        _objAddLine.transform.localScale = new Vector3(MyUIScreen.scale * 1.25f, MyUIScreen.scale * 1.25f, MyUIScreen.scale*1.25f);
#else
        _objAddLine.transform.localScale = new Vector3(MyUIScreen.scale, MyUIScreen.scale, MyUIScreen.scale);
#endif
        _objAddLine.transform.localPosition = new Vector3(
            MyUIScreen.halfWidth - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.WIDTH] / 2 + 33) * MyUIScreen.scale,
            MyUIScreen.halfHeight - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.HEIGHT] / 2 - 14) * MyUIScreen.scale,
            0);
        MyUtil.SetGameObjectActive(_objAddLine, false);

        _fAddLine2AniTime = 0;
        _objAddLine2 = (GameObject)Instantiate(Resources.Load(_strPrefabAddLine2));
        MyUtil.SetGameObject(_objAddLine2, this.gameObject, this.gameObject);
        MyUtil.GetMaxAnimationLength(_objAddLine2, ref _fAddLine2AniTime);
        MyUtil.SetGameObjectActive(_objAddLine2, false);

#if FIRSTBOARD_DEFAULT
        _objAddLine2.transform.localScale = new Vector3(MyUIScreen.scale * 1.25f, MyUIScreen.scale * 1.25f, MyUIScreen.scale*1.25f);
#else
        _objAddLine2.transform.localScale = new Vector3(MyUIScreen.scale, MyUIScreen.scale, MyUIScreen.scale);
#endif
        _objAddLine2.transform.localPosition = new Vector3(
            MyUIScreen.halfWidth - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.WIDTH] / 2 + 33) * MyUIScreen.scale,
            MyUIScreen.halfHeight - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.HEIGHT] / 2 - 14) * MyUIScreen.scale,
            0);
    }
    
    public void OutScene()
    {
        MyUtil.DestroyGameObjectActive(_objDanger);

        MyUtil.DestroyGameObjectActive(_objGameOver); 

        for (int i = 0; i < _strPrefabSpeedUp.Length; ++i) {
            MyUtil.DestroyGameObjectActive(_objSpeedUp[i]);
        }
        _objSpeedUp = null;

        for (int i = 0; i < _strPrefabCloud.Length; ++i) {
            MyUtil.DestroyGameObjectActive(_objCloud[i]);
        }
        _objCloud = null;

        for (int i = 0; i < _strPrefabBox.Length; ++i) {
            MyUtil.DestroyGameObjectActive(_objBox[i]);
        }
        _objBox = null;

        for (int i = 0; i < _strPrefabPackman.Length; ++i) {
            MyUtil.DestroyGameObjectActive(_objPackman[i]);
        }
        _objPackman = null;

        MyUtil.DestroyGameObjectActive(_objAddLine); 
        MyUtil.DestroyGameObjectActive(_objAddLine2); 
    }

    void Update()
    {
        if (_currentEffect == eEffect.Max) {
            // do notting
        }
        else {
            if (true == _bAppearGameOver) {
                // do notting
            }
            else {
                if (CGame.gameState == CGame.GameState.Play) {
                    switch (_currentEffect) {
                    case eEffect.SpeedUp:
                        if (Time.time - _fEffectStartTime >= _fSpeedUpAniTime[0]) {
                            if (_objSpeedUp[1].active == false) {
                                MyUtil.SetGameObjectActive(_objSpeedUp[0], false);
                                MyUtil.SetGameObjectActive(_objSpeedUp[1], true);
                            }
                            else {
                                // do notting
                            }
                        }
                        else {
                            // do notting
                        }
                        break;

                    case eEffect.Cloud:
                        if (Time.time - _fEffectStartTime >= _fCloudAniTime[0]) {
                            if (_objCloud[1].active == false) {
                                MyUtil.SetGameObjectActive(_objCloud[0], false);
                                MyUtil.SetGameObjectActive(_objCloud[1], true);
                            }
                            else {
                                // do notting
                            }
                        }
                        else {
                            // do notting
                        }
                        break;

                    case eEffect.AllSameBlock:
                        if (Time.time - _fEffectStartTime >= _fBoxAniTime[0]) {
                            if (_objBox[1].active == false) {
                                MyUtil.SetGameObjectActive(_objBox[0], false);
                                MyUtil.SetGameObjectActive(_objBox[1], true);
                            }
                            else {
                                // do notting
                            }
                        }
                        else {
                            // do notting
                        }
                        break;

                    case eEffect.Packman:
                        if (Time.time - _fEffectStartTime >= _fPackmanAniTime[0]) {
                            if (_objPackman[1].active == false) {
                                MyUtil.SetGameObjectActive(_objPackman[0], false);
                                MyUtil.SetGameObjectActive(_objPackman[1], true);
                            }
                            else {
                                // do notting
                            }
                        }
                        else {
                            // do notting
                        }
                        break;

                    case eEffect.AddLine1:
                        if (Time.time - _fEffectStartTime >= _fAddLineAniTime) {
                            if (true == _objAddLine.active) {
                                MyUtil.SetGameObjectActive(_objAddLine, false);
                                _currentEffect = eEffect.Max;
                            }
                            else {
                                // do notting
                            }                            
                        }
                        else {
                            // do notting
                        }
                        break;
                    case eEffect.AddLine2:
                        if (Time.time - _fEffectStartTime >= _fAddLine2AniTime) {
                            if (true == _objAddLine2.active) {
                                MyUtil.SetGameObjectActive(_objAddLine2, false);
                                _currentEffect = eEffect.Max;
                            }
                            else {
                                // do notting
                            }                            
                        }
                        else {
                            // do notting
                        }
                        break;
                    default:break;
                    }                                            
                }
                else {
                    //. do notting
                }
            }
        }
    }

    public void OtherBoardAttack()
    {
        _objDanger.transform.localPosition = new Vector3(
            MyUIScreen.halfWidth - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.WIDTH] / 2 + 30) * MyUIScreen.scale,
            MyUIScreen.halfHeight - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.HEIGHT] / 2 - 14) * MyUIScreen.scale,
            0);
        MyUtil.SetGameObjectActive(_objDanger, true);
    }

    public void OtherBoardAttack(bool bAppear)
    {
        if (true == bAppear) {
            _bAppearOtherBoardDanger = true;            
            _objDanger.transform.localPosition = new Vector3(
                MyUIScreen.halfWidth - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.WIDTH] / 2 + 30) * MyUIScreen.scale,
                MyUIScreen.halfHeight - (UI_game.info[(int)UI_game.eOBJ.OBJ_G_OTHERBOARD, MyUIScreen.HEIGHT] / 2 - 14) * MyUIScreen.scale,
                0);
            MyUtil.SetGameObjectActive(_objDanger, true);
        }
        else {
            _bAppearOtherBoardDanger = false;
            MyUtil.SetGameObjectActive(_objDanger, false);
        }
    }

    public void OtherBoardEffect(bool bAppear, eGameItemEventType type)
    {
        if (bAppear) {
            for (int i = 0; i < _objSpeedUp.Length; ++i) {
                MyUtil.SetGameObjectActive(_objSpeedUp[i], false);
            }
            for (int i = 0; i < _objCloud.Length; ++i) {
                MyUtil.SetGameObjectActive(_objCloud[i], false);
            }
            for (int i = 0; i < _objBox.Length; ++i) {
                MyUtil.SetGameObjectActive(_objBox[i], false);
            }
            for (int i = 0; i < _objPackman.Length; ++i) {
                MyUtil.SetGameObjectActive(_objPackman[i], false);
            }                    
        }

        switch (type) {
        case eGameItemEventType.Cloud:
            if (bAppear) {
                MyUtil.SetGameObjectActive(_objCloud[0], true);
                _fEffectStartTime = Time.time;
                _currentEffect = eEffect.Cloud;
            }
            else {
                for (int i = 0; i < _objCloud.Length; ++i) {
                    MyUtil.SetGameObjectActive(_objCloud[i], false);
                }
                _currentEffect = eEffect.Max;
            }
            break;
        case eGameItemEventType.Packman:
            if (bAppear) {
                MyUtil.SetGameObjectActive(_objPackman[0], true);
                _fEffectStartTime = Time.time;
                _currentEffect = eEffect.Packman;
            }
            else {
                for (int i = 0; i < _objPackman.Length; ++i) {
                    MyUtil.SetGameObjectActive(_objPackman[i], false);
                }
                _currentEffect = eEffect.Max;
            }
            break;
        case eGameItemEventType.AllSameBlock:
            if (bAppear) {
                MyUtil.SetGameObjectActive(_objBox[0], true);
                _fEffectStartTime = Time.time;
                _currentEffect = eEffect.AllSameBlock;
            }
            else {
                for (int i = 0; i < _objBox.Length; ++i) {
                    MyUtil.SetGameObjectActive(_objBox[i], false);
                }
                _currentEffect = eEffect.Max;
            }
            break;
        case eGameItemEventType.SpeedUp:
            if (bAppear) {
                MyUtil.SetGameObjectActive(_objSpeedUp[0], true);
                _fEffectStartTime = Time.time;
                _currentEffect = eEffect.SpeedUp;
            }
            else {
                for (int i = 0; i < _objSpeedUp.Length; ++i) {
                    MyUtil.SetGameObjectActive(_objSpeedUp[i], false);
                }
                _currentEffect = eEffect.Max;
            }                            
            break;
        case eGameItemEventType.AddLine:
            if (bAppear) {
                MyUtil.SetGameObjectActive(_objAddLine, true);
                _fEffectStartTime = Time.time;
                _currentEffect = eEffect.AddLine1;                
            }
            else {
                MyUtil.SetGameObjectActive(_objAddLine, false);
                _currentEffect = eEffect.Max;
            }
            break;
        case eGameItemEventType.AddLine2:
            if (bAppear) {
                MyUtil.SetGameObjectActive(_objAddLine2, true);
                _fEffectStartTime = Time.time;
                _currentEffect = eEffect.AddLine2;
            }
            else {
                MyUtil.SetGameObjectActive(_objAddLine2, false);
                _currentEffect = eEffect.Max;
            }
            break;
        }        
    }

    public void OtherBoardGameOver(bool bAppear)
    {
        if (true == bAppear) {
            OtherBoardEffect(true, eGameItemEventType.Max);
            MyUtil.SetGameObjectActive(_objDanger, false);

            _bAppearGameOver = true;       
            MyUtil.SetGameObjectActive(_objGameOver, true);            
            _objGameOver.transform.localPosition = new Vector3(
            MyUIScreen.halfWidth - (UI_game_effect.info[(int) UI_game_effect.eOBJ.OBJ_G_GAMEOVER, MyUIScreen.WIDTH]/2+24) * MyUIScreen.scale,
            MyUIScreen.halfHeight - (UI_game_effect.info[(int) UI_game_effect.eOBJ.OBJ_G_GAMEOVER, MyUIScreen.HEIGHT]) * MyUIScreen.scale, // game over text에는 center가 없다.
            -1);

            _objGameOver.transform.GetChild(0).animation.Play(_strAniGameOver[0]);
            _objGameOver.transform.GetChild(0).animation.PlayQueued(_strAniGameOver[1]);  
        }
        else {
            _bAppearGameOver = false;
            _objGameOver.transform.GetChild(0).animation.Stop();
            MyUtil.SetGameObjectActive(_objGameOver, false);
        }
    }
}
