/*
 * Shows the floating combo and score numbers for an attack. PlayEffect lays out sprites on two
 * child effect objects around an input position and starts their animations, and Update hides each
 * effect once its animation has finished. Awake sizes the parallel _obj and _s arrays by eIndex
 * and calls SetEffect, which finds the named children, creates one sprite per slot in _sm, and
 * leaves everything hidden and inactive. Slots 0 to 3 belong to _objComboEffect and slots 4 to 10
 * to _objScoreEffect, and StopEffect, Update and PlayEffect all rely on that split. OnEnable and
 * OnDisable hide the sprites again, and OnApplicationQuit removes them from _sm and destroys the
 * children.
 */
using UnityEngine;
using System;

public class AttackCombo : MonoBehaviour
{
    
    /// <summary>
    /// Slot numbers shared by _obj and _s: Combo is 0, ComboNum1 to ComboNum3 are 1 to 3,
    /// ComboScorePlus is 4, ComboScoreNum1 to ComboScoreNum6 are 5 to 10, and Max (11) is the array
    /// length. Loops in this class derive their ranges from these values, so reordering them
    /// changes which sprites each effect hides or draws.
    /// </summary>
    public enum eIndex
    {
        Combo = 0,
        ComboNum1,
        ComboNum2,
        ComboNum3,

        ComboScorePlus,
        ComboScoreNum1,
        ComboScoreNum2,        
        ComboScoreNum3,
        ComboScoreNum4,
        ComboScoreNum5,
        ComboScoreNum6,
        Max,
    };

    public GameObject _objComboEffect;
    public GameObject _objScoreEffect;
    private bool  _bAni;
    private float _fAniStartTime;

    /// <summary>
    /// Clip names on _objComboEffect. PlayEffect plays index 0 for a normal combo and index 1 when
    /// bAttack is set, so at least two entries are needed.
    /// </summary>
    public string[] _strComboAni;

    /// <summary>
    /// Sprite manager that creates the sprites in SetEffect, and from which OnApplicationQuit
    /// removes them.
    /// </summary>
    public SpriteManager _sm;
    /// <summary>
    /// Child objects found by name in SetEffect, indexed by eIndex; _s holds the sprite made for
    /// each one at the same index.
    /// </summary>
    public GameObject[]  _obj;
    public Sprite[]      _s;

    int testCnt;

    void Start()
    {
        testCnt = 0;
    }
    void Awake()
    {
        // Both arrays need all 11 slots before SetEffect fills them.
        _obj = new GameObject[(int)eIndex.Max];
        _s   = new Sprite[(int)eIndex.Max];

        _fAniStartTime = 0;
        _bAni = false;       

        SetEffect();
        
        testCnt = 0;
    }

    void OnEnable()
    {
        // Unity runs this after Awake as well, so every activation begins with both effects hidden
        // and their objects inactive.
        StopEffect(_objComboEffect);        
        StopEffect(_objScoreEffect);
        
        _bAni = false;
    }

    void OnDisable()
    {
        // Hides every sprite but neither deactivates the effect objects nor removes the sprites
        // from _sm.
        for (int i=0; i<_s.Length; ++i)
        {
            if ( _s[i] != null )
            {
               _s[i].hidden = true;                
            }
        }
        _bAni = false;     
    }

    void OnApplicationQuit()
    {
        // Each slot's sprite is removed from _sm before its child object is destroyed; a slot with
        // no sprite still has its object destroyed.
        for ( int i=0; i<_obj.Length; ++i)
        {
            if ( _s[i] != null )
            {
                _sm.RemoveSprite(_s[i]);
            }

            DestroyImmediate(_obj[i]);
        }
    }

	void Update () 
    {
	    // While the score clip plays, Transform is called each frame on the seven score sprites,
	    // indices 4 (ComboScorePlus) to 10. When the clip stops, StopEffect hides them and
	    // deactivates the object.
	    if ( _objScoreEffect.active )
        {
            if(_objScoreEffect.animation.isPlaying == true)
            {
                for(int i = 0; i < 7; ++i)
                {
                    _s[i+(int)eIndex.ComboScorePlus].Transform();
                }
            }
            else
            {
                StopEffect(_objScoreEffect);
            }
        }
        // Same for the combo effect, using indices 0 to 3.
        if ( _objComboEffect.active )
        {
            if(_objComboEffect.animation.isPlaying == true)
            {
                for(int i = 0; i < 4; ++i)
                {
                    _s[i].Transform();
                }
            }
            else
            {
                StopEffect(_objComboEffect);
            }
        }
	}

    /// <summary>
    /// If comboCnt is above zero, the combo line is shown above the score; if it is zero or less,
    /// only the score is shown, at inputPos.y. A comboScore of zero or less returns before anything
    /// changes, so an effect that is already running keeps playing. inputPos is used as a local
    /// position, and every info width is multiplied by MyUIScreen.scale.
    /// </summary>
    public void PlayEffect(int comboCnt, int comboScore, Vector3 inputPos, bool bAttack)
    {
        int i;
        float width   = 0;
        float posX    = 0;
        float posY    = 0;

        // 점수 연출 시작!
        if ( comboScore <= 0 )
        {
            return;
        }

        if(comboCnt > 0)
        {
            MyUtil.SetGameObjectActive(_objComboEffect, true);
        }
        else
        {
            MyUtil.SetGameObjectActive(_objComboEffect, false);
        }
        
        MyUtil.SetGameObjectActive(_objScoreEffect, true);

        // The combo line's width is the drawn count plus the label. Centring it on inputPos.x puts
        // its left edge at inputPos.x minus half that width, 20 scaled units above the input.
        if ( comboCnt > 0 )
        {
            // 'Combo' 또는 '필살!'
            width = UISpriteController.GetNumberWidth(comboCnt, UI_game.info, (int)UI_game.InfoIndex.CBALL_COMBO_INPUT_NUM);
            if(bAttack)
            {
                width += UI_game.info[(int)UI_game.InfoIndex.ATTACK_COMBO_EFFECT_ATTACKCOMBO_TEXT, 2] * MyUIScreen.scale;
            }
            else
            {
                width += UI_game.info[(int)UI_game.InfoIndex.ATTACK_COMBO_EFFECT_COMBO_TEXT, 2] * MyUIScreen.scale;
            }

            posX  = inputPos.x - width/2;
            posY  = inputPos.y + 20 * MyUIScreen.scale;

            // DrawNumber writes the count into up to three sprites starting at ComboNum1, and the
            // label below is positioned from the posX this leaves.
            posX += UISpriteController.DrawNumber(comboCnt, _sm, _s, (int)eIndex.ComboNum1, 3, UI_game.info, (int)UI_game.InfoIndex.CBALL_COMBO_INPUT_NUM, posX, posY, 0, eNumberAlign.Left);

            if ( bAttack == false )
            {
                // The label object is placed by its centre: posX moves on by half the label width,
                // and the label sits 10 scaled units lower than the digits.
                posX += UI_game.info[(int)UI_game.InfoIndex.ATTACK_COMBO_EFFECT_COMBO_TEXT, 2]/2 * MyUIScreen.scale;

                _obj[(int)eIndex.Combo].transform.localPosition = new Vector3(posX, posY-10 * MyUIScreen.scale, -1);
                UISpriteController.ChangeSprite(_s[(int)eIndex.Combo], _sm, UI_game.info, (int)UI_game.InfoIndex.ATTACK_COMBO_EFFECT_COMBO_TEXT);
                _s[(int)eIndex.Combo].hidden = false;
                _s[(int)eIndex.Combo].Transform();
            } else
            {   // '필살!'
                // Both branches end with the slot 0 sprite shown at the same kind of position;
                // only the info row given to ChangeSprite differs, the attack label or the combo
                // label.
                _s[(int)eIndex.Combo].hidden = true;

                posX += UI_game.info[(int)UI_game.InfoIndex.ATTACK_COMBO_EFFECT_ATTACKCOMBO_TEXT, 2]/2 * MyUIScreen.scale;
                UISpriteController.ChangeSprite(_s[(int)eIndex.Combo], _sm, UI_game.info, (int)UI_game.InfoIndex.ATTACK_COMBO_EFFECT_ATTACKCOMBO_TEXT);
                _obj[(int)eIndex.Combo].transform.localPosition = new Vector3(posX, posY-10 * MyUIScreen.scale, -1);
                _s[(int)eIndex.Combo].hidden = false;
                _s[(int)eIndex.Combo].Transform();
            }
        }
        else
        {
            // With no combo, the loop runs ComboScorePlus - 1 = 3 times and hides count slots 1 to
            // 3; the label is hidden after it.
            for(i = 0; i < (int)eIndex.ComboScorePlus - 1; ++i)
            {
                _s[i+1].hidden = true;
            }
            _s[(int)eIndex.Combo].hidden = true;
        }

        // Runs six times (ComboScoreNum6 - ComboScoreNum1 + 1). Each pass resets a score digit
        // sprite's lower-left UV to pixel (0, 0) and shows it before this score's digits are
        // written.
        for(i = 0; i < (int)eIndex.ComboScoreNum6 - (int)eIndex.ComboScoreNum1 + 1; ++i)
        {
            _s[i+(int)eIndex.ComboScoreNum1].lowerLeftUV = _sm.PixelCoordToUVCoord(0, 0);
            _s[i+(int)eIndex.ComboScoreNum1].hidden = false;
        }

        string temp = comboScore.ToString();
        // maxDigits is Max - ComboScoreNum1 = 11 - 5 = 6, the number of score digit slots.
        int maxDigits = (int)eIndex.Max - (int)eIndex.ComboScoreNum1;
        if ( temp.Length > maxDigits ) temp = new string('9', maxDigits);
        int len = temp.Length;
        width = 0;
        
        // Sums each digit's own width from its info row, so narrow digits pack closer. With six
        // score slots, a score of seven or more digits is shown as the six-digit maximum.
        for ( i = 0; i < len; ++i )
        {
            int j = Convert.ToInt32(temp.Substring(i, 1));
            int num = (int)UI_game.InfoIndex.ATTACK_COMBO_EFFECT_BASE_SCORE + j;
            width += UI_game.info[num, 2];
        }               
        
        // When a combo line is shown, the score drops 50 scaled units below the input, under that
        // line.
        if ( comboCnt > 0 )
        {
            posY = inputPos.y - 50 * MyUIScreen.scale;
        }
        else
        {
            posY = inputPos.y;
        }
        
        // 'Combo 점수' 기본 연출
        posX = inputPos.x - (width + UI_game.info[(int)UI_game.InfoIndex.ATTACK_COMBO_EFFECT_ADDITIONAL_SCORE, 2])/2 * MyUIScreen.scale;
        // The plus sign's centre was set half its own width left of the digits' left edge. With
        // digit width W and plus width P, the digits start at inputPos.x - W/2 and the plus centre
        // is at inputPos.x - (W + P)/2, so the plus sits right against the number.
        _obj[(int)eIndex.ComboScorePlus].transform.localPosition = new Vector3(posX, posY-10 * MyUIScreen.scale);
        _s[(int)eIndex.ComboScorePlus].hidden = false;
        _s[(int)eIndex.ComboScorePlus].Transform();

        // The digit run is centred on inputPos.x. Each digit moves posX by half its width, is
        // placed at that centre, then moves the other half. With widths 20 and 30, scale 1 and
        // inputPos.x 100, the run starts at 75, the centres are 85 and 110, and it ends at 125.
        posX = inputPos.x - width/2 * MyUIScreen.scale;

        for(i = 0; i < len; ++i)
        {
            int j = Convert.ToInt32(temp.Substring(i, 1)); // 문자를 정수로 바꿈
            int num =  (int)UI_game.InfoIndex.ATTACK_COMBO_EFFECT_BASE_SCORE + j;
            posX += UI_game.info[num, 2]/2 * MyUIScreen.scale;

            _obj[(int)eIndex.ComboScoreNum1+i].transform.localPosition = new Vector3(posX, posY);
            // Size and UV come from the digit's info row. Columns 2 and 3 give the scaled size,
            // and the InfoPos X, Y, Width and Height columns give a pixel rectangle that _sm
            // converts to UV space.
            _s[(int)eIndex.ComboScoreNum1+i].SetSizeXY(UI_game.info[num, 2]* MyUIScreen.scale, UI_game.info[num, 3]* MyUIScreen.scale);
            _s[(int)eIndex.ComboScoreNum1+i].lowerLeftUV =  _sm.PixelCoordToUVCoord(new Vector2(UI_game.info[(int)num, (int)UI_game.InfoPos.X], UI_game.info[(int)num, (int)UI_game.InfoPos.Y]));
            _s[(int)eIndex.ComboScoreNum1+i].uvDimensions = _sm.PixelSpaceToUVSpace(new Vector2(UI_game.info[(int)num, (int)UI_game.InfoPos.Width], UI_game.info[(int)num, (int)UI_game.InfoPos.Height]));
            _s[(int)eIndex.ComboScoreNum1+i].Transform();
            
            posX += UI_game.info[num, 2]/2 * MyUIScreen.scale;
        }

		// Stopping also rewinds each clip, so a new call restarts both from the beginning.
		_objComboEffect.animation.Stop();
		_objScoreEffect.animation.Stop();
		
        if(comboCnt > 0)
        {
            // With WrapMode.Once the clip ends, isPlaying turns false, and Update then calls
            // StopEffect to hide the combo sprites.
            _objComboEffect.animation.wrapMode = WrapMode.Once;
            if ( bAttack )
            {
                _objComboEffect.animation.Play(_strComboAni[1]);
            }
            else
            {
                _objComboEffect.animation.Play(_strComboAni[0]);
            }
        }

		// The score effect plays its default clip on every call that gets this far, with or
		// without a combo.
		_objScoreEffect.animation.Play();
    }

    /// <summary>
    /// Hides the sprites that belong to the given effect, slots 0 to 3 for _objComboEffect or 4 to
    /// 10 for _objScoreEffect, then deactivates it. Any other object is only deactivated.
    /// </summary>
    void StopEffect(GameObject obj)
    {
        int i;

        if ( obj == _objComboEffect )
        {
            _s[(int)eIndex.Combo].hidden = true;
            for ( i = 0; i < (int)eIndex.ComboScorePlus-1; ++i )
            {
                _s[1 + i].hidden = true;
            }
        }
        else if ( obj == _objScoreEffect )
        {
            _s[(int)eIndex.ComboScorePlus].hidden = true;
            for ( i = 0; i < (int)eIndex.Max-(int)eIndex.ComboScoreNum1; ++i )
            {
                _s[(int)eIndex.ComboScoreNum1 + i].hidden = true;
            }
        }
		
        MyUtil.SetGameObjectActive(obj, false);
    }

    /// <summary>
    /// Called once, from Awake. Children are matched by exact name, and a slot whose name is not
    /// found stays null in _obj.
    /// </summary>
    void SetEffect()
    {
        MyUtil.SetGameObjectActive(_objComboEffect, true);
        MyUtil.SetGameObjectActive(_objScoreEffect, true);

        for ( int i = 0; i < _objComboEffect.transform.GetChildCount() ; ++i)
        {
            if ( _objComboEffect.transform.GetChild(i).gameObject.name.Equals("Text_Combo") == true )
            {
                _obj[(int)eIndex.Combo] = _objComboEffect.transform.GetChild(i).gameObject;
            } else if (_objComboEffect.transform.GetChild(i).gameObject.name.Equals("ComboNum1") == true)
            {
                _obj[(int)eIndex.ComboNum1] = _objComboEffect.transform.GetChild(i).gameObject;
            } else if (_objComboEffect.transform.GetChild(i).gameObject.name.Equals("ComboNum2") == true)
            {
                _obj[(int)eIndex.ComboNum2] = _objComboEffect.transform.GetChild(i).gameObject;
            } else if (_objComboEffect.transform.GetChild(i).gameObject.name.Equals("ComboNum3") == true)
            {
                _obj[(int)eIndex.ComboNum3] = _objComboEffect.transform.GetChild(i).gameObject;
            }
        }

        for ( int i = 0; i < _objScoreEffect.transform.GetChildCount() ; ++i)
        {
            if ( _objScoreEffect.transform.GetChild(i).gameObject.name.Equals("ComboScoreNum1") == true )
            {
                _obj[(int)eIndex.ComboScoreNum1] = _objScoreEffect.transform.GetChild(i).gameObject;
            } else if (_objScoreEffect.transform.GetChild(i).gameObject.name.Equals("ComboScoreNum2") == true)
            {
                _obj[(int)eIndex.ComboScoreNum2] = _objScoreEffect.transform.GetChild(i).gameObject;
            } else if (_objScoreEffect.transform.GetChild(i).gameObject.name.Equals("ComboScoreNum3") == true)
            {
                _obj[(int)eIndex.ComboScoreNum3] = _objScoreEffect.transform.GetChild(i).gameObject;
            } else if (_objScoreEffect.transform.GetChild(i).gameObject.name.Equals("ComboScoreNum4") == true)
            {
                _obj[(int)eIndex.ComboScoreNum4] = _objScoreEffect.transform.GetChild(i).gameObject;
            } else if (_objScoreEffect.transform.GetChild(i).gameObject.name.Equals("ComboScoreNum5") == true)
            {
                _obj[(int)eIndex.ComboScoreNum5] = _objScoreEffect.transform.GetChild(i).gameObject;
            } else if (_objScoreEffect.transform.GetChild(i).gameObject.name.Equals("ComboScoreNum6") == true)
            {
                _obj[(int)eIndex.ComboScoreNum6] = _objScoreEffect.transform.GetChild(i).gameObject;
            } else if (_objScoreEffect.transform.GetChild(i).gameObject.name.Equals("ComboScorePlus") == true)
            {
                _obj[(int)eIndex.ComboScorePlus] = _objScoreEffect.transform.GetChild(i).gameObject;
            }
        }

        // Only the label sprite is guarded; the loops below call AddSprite for every other slot,
        // whether or not its child was found.
        if ( _obj[(int)eIndex.Combo] != null )
        {
            _s[(int)eIndex.Combo] = UISpriteController.AddSprite(_obj[(int)eIndex.Combo], _sm, UI_game.info, (int)UI_game.InfoIndex.ATTACK_COMBO_EFFECT_COMBO_TEXT);
        }
        
        // ComboScorePlus - ComboNum1 = 3 iterations create the count sprites for slots 1 to 3 from
        // the CBALL_COMBO_INPUT_NUM row; PlayEffect's DrawNumber later fills them.
        for ( int i = 0; i < (int)eIndex.ComboScorePlus-(int)eIndex.ComboNum1; ++i )
        {
            _s[1+i] = UISpriteController.AddSprite(_obj[1+i], _sm, UI_game.info, (int)UI_game.InfoIndex.CBALL_COMBO_INPUT_NUM);
        }

        // Six iterations create the score digit sprites for slots 5 to 10; PlayEffect later
        // resizes and re-maps each one for its digit.
        for ( int i = 0; i < (int)eIndex.Max-(int)eIndex.ComboScoreNum1; ++i )
        {
            _s[(int)eIndex.ComboScoreNum1 + i] = UISpriteController.AddSprite(_obj[(int)eIndex.ComboScoreNum1 + i], _sm, UI_game.info, (int)UI_game.InfoIndex.ATTACK_COMBO_EFFECT_BASE_SCORE);
        }

        _s[(int)eIndex.ComboScorePlus] = UISpriteController.AddSprite(_obj[(int)eIndex.ComboScorePlus], _sm, UI_game.info, (int)UI_game.InfoIndex.ATTACK_COMBO_EFFECT_ADDITIONAL_SCORE);

        // Hiding all 11 sprites needs every slot to have one, so a missing Text_Combo child makes
        // this loop throw on slot 0.
        for(int i = 0; i < (int)eIndex.Max; ++i)
        {
            _s[i].hidden = true;
        }

        // Both effects end inactive, so nothing shows until PlayEffect activates them.
        MyUtil.SetGameObjectActive(_objComboEffect, false);
        MyUtil.SetGameObjectActive(_objScoreEffect, false);
    }
}
