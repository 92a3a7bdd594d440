using UnityEngine;


public class PopupTutorial : MonoBehaviour
{
    public Camera _camera;
    public Camera _textCamera;
    public GameObject _objAniRoot;
    public SpriteManager[] _smUI;
    public GameObject[] _objsm;
    public SpriteManager _smBG;
    public SpriteManager _smBOX;

    private GameObject[] _objUI;

    private Sprite[] _spriteUI;

    private bool _bPress;

    private enum UIIndex
    {
        BG, 
        Box, 
        Subject, 
        Img, 
        Subject2, 
        Img2, 
        Text, 
        Reward, 
        Button, 
        Max
    }

    private string[] _strUIName = new string[]
    {
        "BG",
        "Box",
        "Subject",
        "Img",
        "Subject2",
        "Img2",
        "Text",
        "Reward",
        "Button"
    };

    void Start()
    {
    }

	void Awake () 
	{
        _camera = GameObject.Find("PopupScene").camera;
        _textCamera = GameObject.Find("PopupScene/TextCamera").camera;

        _objUI = new GameObject[(int)UIIndex.Max];
        _spriteUI = new Sprite[(int)UIIndex.Max];

        int i;

        for (i = 0; i < (int)UIIndex.Max; i++)
        {
            // One child object is made per UIIndex entry, named from _strUIName, so that array
            // must stay in the same order as the enum and keep the same length, excluding Max. BG
            // is attached to this object and all the others to _objAniRoot, so the background
            // stays still while the open animation moves the content.
            _objUI[i] = new GameObject(_strUIName[i]);
            _objUI[i].layer = gameObject.layer;

            if (i == (int)UIIndex.BG)
            {
                _objUI[i].transform.parent = gameObject.transform;
            }
            else
            {
                _objUI[i].transform.parent = _objAniRoot.transform;
            }
        }

        //----------

        _objUI[(int)UIIndex.BG].transform.localPosition = new Vector3(0, 0, 0);
        _spriteUI[(int)UIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG], _smBG, UI_tutorial_0.info, 
            (int)UI_tutorial_0.SPRITE.TUTORIAL_BUTTON_BG, false);
        // The background is made slightly larger than the screen, by 10 and 20 scaled units, so
        // that no edge shows.
        _spriteUI[(int)UIIndex.BG].SetSizeXY(
            MyUIScreen.width  + 10 * MyUIScreen.scale,
            MyUIScreen.height + 20 * MyUIScreen.scale);

        _objUI[(int)UIIndex.Box].transform.localPosition = new Vector3(0, 0, -1);
        _spriteUI[(int)UIIndex.Box] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Box], _smBOX, UI_tutorial_1.info,
            (int)UI_tutorial_1.SPRITE.TUTORIAL_BOX, false);

        _objUI[(int)UIIndex.Subject].transform.localPosition = new Vector3(0, 0, -2);
        _spriteUI[(int)UIIndex.Subject] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Subject], _smUI[0], UI_tutorial_0.info, 
            (int)UI_tutorial_0.SPRITE.TUTORIAL_BUTTON_CONTENTS_0, false);
        _objUI[(int)UIIndex.Img].transform.localPosition = new Vector3(0, 0, -2);
        _spriteUI[(int)UIIndex.Img] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Img], _smUI[0], UI_tutorial_0.info,
            (int)UI_tutorial_0.SPRITE.TUTORIAL_BUTTON_CONTENTS_1, false);
        _objUI[(int)UIIndex.Subject2].transform.localPosition = new Vector3(0, 0, -2);
        _spriteUI[(int)UIIndex.Subject2] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Subject2], _smUI[1], UI_tutorial_1.info,
            (int)UI_tutorial_1.SPRITE.TUTORIAL_CONTENTS_0, false);
        _objUI[(int)UIIndex.Img2].transform.localPosition = new Vector3(0, 0, -2);
        _spriteUI[(int)UIIndex.Img2] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Img2], _smUI[1], UI_tutorial_1.info,
            (int)UI_tutorial_1.SPRITE.TUTORIAL_CONTENTS_1, false);
        _objUI[(int)UIIndex.Reward].transform.localPosition = new Vector3(0, 0, -2);
        _spriteUI[(int)UIIndex.Reward] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Reward], _smUI[0], UI_tutorial_0.info,
            (int)UI_tutorial_0.SPRITE.TUTORIAL_REWARD, false);

        Vector3 vec = _objUI[(int)UIIndex.Box].transform.localPosition;
        // The OK button is pinned to the box's lower-right corner: half the box width and height
        // from the box centre, pulled back by the button's own width and height so it sits inside;
        // the x offset then shifts 4 units further right. Sizes come from the info tables and are
        // scaled by MyUIScreen.scale.
        vec.x += (UI_tutorial_1.info[(int)UI_tutorial_1.SPRITE.TUTORIAL_BOX, 2] / 2 - UI_tutorial_0.info[(int)UI_tutorial_0.SPRITE.TUTORIAL_BUTTON_OK, 2] + 4) * MyUIScreen.scale;
        vec.y -= (UI_tutorial_1.info[(int)UI_tutorial_1.SPRITE.TUTORIAL_BOX, 3] / 2 - UI_tutorial_0.info[(int)UI_tutorial_0.SPRITE.TUTORIAL_BUTTON_OK, 3]) * MyUIScreen.scale;
        vec.z = -2;
        _objUI[(int)UIIndex.Button].transform.localPosition = vec;
        _spriteUI[(int)UIIndex.Button] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Button], _smUI[0], UI_tutorial_0.info,
            (int)UI_tutorial_0.SPRITE.TUTORIAL_BUTTON_OK, true);
        vec = (_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).size;
        // The collider grows by 10 scaled units on every side, so 20 in total on each axis, which
        // widens the hit area past the visible button. With scale 2 a 100x40 collider becomes
        // 140x80.
        vec.x += 10 * 2 * MyUIScreen.scale;
        vec.y += 10 * 2 * MyUIScreen.scale;
        (_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).size = vec;

        SceneManager.script.textManager.SetTextConfig(new Color(0.0f, 0.0f, 0.0f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
        SceneManager.script.textManager.AddTextMesh(_objUI[(int)UIIndex.Text], Document.currentLanguage, string.Empty, Screen.width / 2, Screen.height / 2);
        // The text goes on the text camera's layer so it is drawn by that camera.
        _objUI[(int)UIIndex.Text].layer = _textCamera.gameObject.layer;
        _objUI[(int)UIIndex.Text].transform.parent = _objAniRoot.transform;
	}

    //=========================================================================================================
    // 시작시 함수. (매번 부르면 안됨!!)
    public void InitPopupScene()
    {        
        gameObject.transform.localPosition = new Vector3(0, 0, -1);

        _objAniRoot.animation.Play(Document.strPopupOpenAni);
        // The loop clip starts only after the open clip has finished.
        _objAniRoot.animation.PlayQueued(Document.strPopupLoopAni, QueueMode.CompleteOthers);
        SetCurrentTutorial(Document.currentPopupTutorialID);

        SceneManager.script.audio.PlayUI(SoundUIIndex.Popup01);
    }

    public void OutPopupScene()
    {
        SceneManager.script.textManager.HideText(_objUI[(int)UIIndex.Text]);
		
		// During a replay, progress is not written to the save.
		if (Document.gameTutorialReplay == false)
		{
			FileManager.Save(FileManagerType.SAVE);
		}
    }

    private void SetCurrentTutorial(int id)
    {
        // A negative id closes the popup without drawing anything.
        if (id < 0)
        {
            PopupSceneManager.OffPopupScene();
            return;
        }

        int i;
        
        // Every element is hidden first so nothing from the previous step stays on screen. Only
        // the background, box and button are shown again by default.
        for (i = 0; i < (int)UIIndex.Max; i++)
        {
            UISpriteController.HideSprite(_spriteUI[i]);     
        }

        UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.BG]);
        UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Box]);   

        _objsm[0].transform.localPosition = new Vector3(0, 0, -2);
        UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Button]);
        Vector3 vec;
        // Column 0 of the data row picks the layout. 0 means text only, 1 means a title and text,
        // and 2 means a title, a picture and text. Any other value falls through with only the
        // background, box and button showing.
        switch (CPopupTutorialData.data[id, 0])
        {
            case 0:
                {
                    SceneManager.script.textManager.ShowText(_objUI[(int)UIIndex.Text]);
                    SceneManager.script.textManager.SetTextConfig(new Color(0.0f, 0.0f, 0.0f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
                    SceneManager.script.textManager.ChangeTextMeshPosition(_objUI[(int)UIIndex.Text], new Vector3(0, 0, 0));
                    SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, _objUI[(int)UIIndex.Text],
                        CPopupTutorialData.description[(int)Document.currentLanguage, Document.currentPopupTutorialID]);
                }
                break;
            case 1:
                {
                    // Column 1 picks the sprite sheet: 0 uses _smUI[0] with the UI_tutorial_0
                    // table, anything else uses _smUI[1] with UI_tutorial_1. Column 2 gives the
                    // title sprite index, and the picture uses the next index.
                    if (CPopupTutorialData.data[Document.currentPopupTutorialID, 1] == 0)
                    {
                        _objsm[0].transform.localPosition = new Vector3(0, 0, -2);
                        UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Subject]);                        
                        UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Subject], _smUI[0], UI_tutorial_0.info,
                                                               CPopupTutorialData.data[Document.currentPopupTutorialID, 2]);
						
						vec = _objUI[(int)UIIndex.Box].transform.localPosition;
						
                        // The title sits above the box: half the box height plus 6 units, scaled.
                        vec.y += (UI_tutorial_1.info[(int)UI_tutorial_1.SPRITE.TUTORIAL_BOX, 3] / 2 + 6) * MyUIScreen.scale;
						
						vec.z = -2;
						
						UISpriteController.Transform(_spriteUI[(int)UIIndex.Subject], vec);
                    }
                    else
                    {
                        _objsm[1].transform.localPosition = new Vector3(0, 0, -2);
                        UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Subject2]);
                        UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Subject2], _smUI[1], UI_tutorial_1.info,
                                                                      CPopupTutorialData.data[Document.currentPopupTutorialID, 2]);
                        vec = _objUI[(int)UIIndex.Box].transform.localPosition;
                        vec.y += (UI_tutorial_1.info[(int)UI_tutorial_1.SPRITE.TUTORIAL_BOX, 3] / 2 + 6) * MyUIScreen.scale;
                        vec.z = -2;
                        UISpriteController.Transform(_spriteUI[(int)UIIndex.Subject2], vec);
                    }

                    SceneManager.script.textManager.ShowText(_objUI[(int)UIIndex.Text]);
                    SceneManager.script.textManager.SetTextConfig(new Color(0.0f, 0.0f, 0.0f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
                    SceneManager.script.textManager.ChangeTextMeshPosition(_objUI[(int)UIIndex.Text], new Vector3(0, 0, 0));
                    SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, _objUI[(int)UIIndex.Text],
                        CPopupTutorialData.description[(int)Document.currentLanguage, Document.currentPopupTutorialID]);
                }
                break;
            case 2:
                {
                    if (CPopupTutorialData.data[Document.currentPopupTutorialID, 1] == 0)
                    {
                        _objsm[0].transform.localPosition = new Vector3(0, 0, -2);
                        UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Subject]);
                        UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Img]);
                        UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Subject], _smUI[0], UI_tutorial_0.info,
                                                               CPopupTutorialData.data[Document.currentPopupTutorialID, 2]);
                        vec = _objUI[(int)UIIndex.Box].transform.localPosition;
                        vec.y += (UI_tutorial_1.info[(int)UI_tutorial_1.SPRITE.TUTORIAL_BOX, 3] / 2 + 6) * MyUIScreen.scale;
                        vec.z = -2;
                        UISpriteController.Transform(_spriteUI[(int)UIIndex.Subject], vec);

                        // The picture sprite index is always the title index plus one, so the two
                        // frames have to stay next to each other in the sheet.
                        UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Img], _smUI[0], UI_tutorial_0.info,
                                                        CPopupTutorialData.data[Document.currentPopupTutorialID, 2] + 1);
                        // VACF의 경우 이미지 16높여줌.
                        vec = _objUI[(int)UIIndex.Box].transform.localPosition;
                        // The picture goes below the title: it starts from the same line as the
                        // title, rises 16 units, then drops by half the title height and half its
                        // own height so the two edges meet. Both heights are read after
                        // ChangeSprite, so the sprites must be swapped before this line.
                        vec.y += ((UI_tutorial_1.info[(int)UI_tutorial_1.SPRITE.TUTORIAL_BOX, 3] / 2 + 6 - 16) * MyUIScreen.scale - _spriteUI[(int)UIIndex.Subject].height/2 - _spriteUI[(int)UIIndex.Img].height/2);
                        vec.z = -2;
                        UISpriteController.Transform(_spriteUI[(int)UIIndex.Img], vec);
                        // free인 경우 보상 아이템 갯수 그림 띄워줌.
                        if(id == 11)
                        {
                            vec = _objUI[(int)UIIndex.Img].transform.localPosition;                        
                            UISpriteController.Transform(_spriteUI[(int)UIIndex.Reward], vec);
                            UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Reward]);
                        }

                        vec = _objUI[(int)UIIndex.Img].transform.localPosition;
                        // vec ends up 12 scaled units below the picture's bottom edge. Case 2 uses
                        // this later as the top anchor for the text, which is why the text anchor
                        // switches to UpperCenter there.
                        vec.y -= (UI_tutorial_0.info[CPopupTutorialData.data[Document.currentPopupTutorialID, 2] + 1, 3] / 2 + 12) * MyUIScreen.scale;
                    }
                    else
                    {
                        _objsm[1].transform.localPosition = new Vector3(0, 0, -2);
                        UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Subject2]);
                        UISpriteController.ShowSprite(_spriteUI[(int)UIIndex.Img2]);
                        UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Subject2], _smUI[1], UI_tutorial_1.info,
                                                               CPopupTutorialData.data[Document.currentPopupTutorialID, 2]);
                        vec = _objUI[(int)UIIndex.Box].transform.localPosition;
                        vec.y += (UI_tutorial_1.info[(int)UI_tutorial_1.SPRITE.TUTORIAL_BOX, 3] / 2 + 6) * MyUIScreen.scale;
                        vec.z = -2;
                        UISpriteController.Transform(_spriteUI[(int)UIIndex.Subject2], vec);

                        UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Img2], _smUI[1], UI_tutorial_1.info,
                                                        CPopupTutorialData.data[Document.currentPopupTutorialID, 2] + 1);
                        vec = _objUI[(int)UIIndex.Box].transform.localPosition;
                        // Same layout as the first picture branch, but the picture rises 34 units
                        // instead of 16 for the sprites taken from _smUI[1].
                        vec.y += ((UI_tutorial_1.info[(int)UI_tutorial_1.SPRITE.TUTORIAL_BOX, 3] / 2 + 6 - 34) * MyUIScreen.scale - _spriteUI[(int)UIIndex.Subject2].height / 2 - _spriteUI[(int)UIIndex.Img2].height / 2);
                        vec.z = -2;
                        UISpriteController.Transform(_spriteUI[(int)UIIndex.Img2], vec);

                        vec = _objUI[(int)UIIndex.Img2].transform.localPosition;
                        vec.y -= (UI_tutorial_1.info[CPopupTutorialData.data[Document.currentPopupTutorialID, 2] + 1, 3] / 2 + 12) * MyUIScreen.scale;
                    }

                    SceneManager.script.textManager.ShowText(_objUI[(int)UIIndex.Text]);
                    SceneManager.script.textManager.SetTextConfig(new Color(0.0f, 0.0f, 0.0f), TextAlignment.Center, TextAnchor.UpperCenter, TextManager.FontSize.Small);

                    // vec is in scaled units, but ChangeTextMeshPosition is given an unscaled
                    // value here, so it is divided by MyUIScreen.scale first. With scale 2 and
                    // vec.y of -80 the text is placed at -40.
                    vec.y = vec.y / MyUIScreen.scale;

                    SceneManager.script.textManager.ChangeTextMeshPosition(_objUI[(int)UIIndex.Text], new Vector3(0, vec.y, 0));
                    SceneManager.script.textManager.ChangeTextMesh(Document.currentLanguage, _objUI[(int)UIIndex.Text],
                        CPopupTutorialData.description[(int)Document.currentLanguage, Document.currentPopupTutorialID]);
                }
                break;
        }
    }

    // 업데이트
    void Update()
    {
        // While the close animation runs, touches are ignored. Once no clip is playing at all,
        // which means the close animation has finished, the popup is removed.
        if (_objAniRoot.animation.IsPlaying(Document.strPopupCloseAni))
            return;

        if (_objAniRoot.animation.isPlaying == false)
        {
            PopupSceneManager.OffPopupScene();
            return;
        }

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                InputPressResult(Input.GetTouch(0).position);
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                InputMovedResult(Input.GetTouch(0).position);
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                InputEndedResult(Input.GetTouch(0).position);
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                InputCanceledResult();
            }
        }
    }

    //=========================================================================================================
    // 터치 인식시 함수.
    //=========================================================================================================
    // 터치 시작 인식시 함수.
    private void InputPressResult(Vector3 input)
    {
        Ray ray = _camera.ScreenPointToRay(input);
        RaycastHit hit = new RaycastHit();
        // 원샷 팝업.
        if ((_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f))
        {
            _bPress = true;
            UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button], _smUI[0], UI_tutorial_0.info, (int)UI_tutorial_0.SPRITE.TUTORIAL_BUTTON_PRESS);
        }
        // 배경 체크.
        else
        {
            _bPress = false;
        }
    }

    // 터치 포인터 움직임 인식 함수.
    private void InputMovedResult(Vector3 input)
    {
        if (_bPress == true)
        {
            Ray ray = _camera.ScreenPointToRay(input);
            RaycastHit hit = new RaycastHit();
            // 원샷 팝업.
            if ((_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f))
            {
                _bPress = true;
            }
            else
            {
                // When the finger slides off the button, the press is dropped and the normal
                // sprite comes back. Sliding back onto the button does not press it again.
                _bPress = false;
                UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button], _smUI[0], UI_tutorial_0.info, (int)UI_tutorial_0.SPRITE.TUTORIAL_BUTTON_OK);
            }
        }
    }

    // 터치 종료 인식 시 함수.
    private void InputEndedResult(Vector3 input)
    {
        if (_bPress == true)
        {
            Ray ray = _camera.ScreenPointToRay(input);
            RaycastHit hit = new RaycastHit();
            // 원샷 팝업.
            if ((_objUI[(int)UIIndex.Button].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100.0f))
            {
                _bPress = true;
            }
            else
            {
                _bPress = false;
            }

            // The select sound and the sprite reset happen on every release that began on the
            // button, even when the finger ends outside it. The step only moves forward if the
            // release is still over the button.
            UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button], _smUI[0], UI_tutorial_0.info, (int)UI_tutorial_0.SPRITE.TUTORIAL_BUTTON_OK);
            SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
            if (_bPress == true)
            {
                // Column 3 holds the next step id. A value of 0 or more chains straight into that
                // step inside the same popup, and a negative value ends the chain with the close
                // animation. The step is marked complete in both cases.
                if (CPopupTutorialData.data[Document.currentPopupTutorialID, 3] >= 0)
                {
                    Document.myTutorial.CompleteTutorial(Document.currentPopupTutorialID);
                    Document.currentPopupTutorialID = CPopupTutorialData.data[Document.currentPopupTutorialID, 3];
                    SetCurrentTutorial(Document.currentPopupTutorialID);
                }
                else
                {
                    Document.myTutorial.CompleteTutorial(Document.currentPopupTutorialID);
                    _objAniRoot.animation.Play(Document.strPopupCloseAni);
                }
            }
        }
    }

    // 터치 취소 인식시 함수.
    private void InputCanceledResult()
    {
        if (_bPress == true)
        {
            UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Button], _smUI[0], UI_tutorial_0.info, (int)UI_tutorial_0.SPRITE.TUTORIAL_BUTTON_OK);
        }
    }

    //---------------------------------------------------------------------------------------------------------
    public void NetworkEventHandler()
    {
        NetState state = CNetwork.state;

        switch (state)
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
                {
                    byte msgType = CNetwork.recvPacket.msgType;

                    switch (msgType)
                    {
                        case (byte)MsgType.SC_CONNECTED_USER_INFO:
                            CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
                            break;
                    }

                    break;
                }
            default:
                break;
        }
    }
}
