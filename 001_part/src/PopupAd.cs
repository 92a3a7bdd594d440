/*
 * Runs an ad popup scene. It builds four child sprites once: background, frame, skip button and
 * text box. A description text is shown only when ads are enabled, play is online and the daily
 * permission flag is clear. The first touch is tracked so that lifting it on the skip button
 * resets the reward ad and closes the scene. A click request sent by RecvAdClick is answered in
 * NetworkEventHandler, which decodes the reward and closes the scene too. InitPopupScene must run
 * before Update, because it sets the camera and loading controller that Update and the hit tests
 * read.
 */
using UnityEngine;

public class PopupAd : MonoBehaviour 
{
	private Camera _camera;
	public Camera _textCamera;
	
	GameObject _discription;
	
	public SpriteManager _sm;
	private GameObject[] _objUI;
	private Sprite[] _spriteUI;	
	
	/// <summary>
	/// True only while a touch that began on Skip has not left it; it keeps each +1 sprite swap
	/// paired with exactly one -1 swap.
	/// </summary>
	private bool _bPress;
	/// <summary>
	/// Child object names, in the same order as UIIndex; CreateUI reads both with the same index,
	/// so an entry added to one must be added to the other.
	/// </summary>
	private string[] _strUIName = {"BG", "Edge", "Skip", "TextBox"};
		
	/// <summary>
	/// Max is not a sprite but the count, 4, used to size the arrays and bound the creation loop.
	/// </summary>
	private enum UIIndex
	{
		BG,
		Edge,
		Skip,
		TextBox,
		Max
	}
	
	public Loading _loadingController;
	
	
	private void Start()
	{
	}
	
	private void CreateUI()
	{
		_objUI = new GameObject[(int)UIIndex.Max];
		_spriteUI = new Sprite[(int)UIIndex.Max];
		for(int i=0; i<(int)UIIndex.Max; i++)
		{
			_objUI[i] = new GameObject(_strUIName[i]);
			_objUI[i].transform.parent = gameObject.transform;
			_objUI[i].layer = gameObject.layer;			
			_objUI[i].transform.localPosition = new Vector3(0f,0f,0f);
		}
		
		
		// BG sits at local z 1 while the others stay at 0, and is sized to the scaled screen plus
		// 10 units, e.g. width 800 at scale 1.5 gives 1210.
		_objUI[(int)UIIndex.BG].transform.localPosition = new Vector3(0f,0f,1f);
		_spriteUI[(int)UIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG], _sm, UI_ingame_ad.info, (int)UI_ingame_ad.UIIndex.BG, false);
		_spriteUI[(int)UIIndex.BG].SetSizeXY(MyUIScreen.width*MyUIScreen.scale+10f, MyUIScreen.height*MyUIScreen.scale+10f);


		_objUI[(int)UIIndex.Edge].transform.localPosition = new Vector3(0f,0f*MyUIScreen.scale,0f);
		_spriteUI[(int)UIIndex.Edge] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Edge], _sm, UI_ingame_ad.info, (int)UI_ingame_ad.UIIndex.Edge, false);

		Vector3 vtTemp = _objUI[(int)UIIndex.Edge].transform.localPosition;
		// Skip is offset from Edge by half of column 2 of Edge's info entry plus half of Skip's,
		// times scale; with 400 and 80 at scale 1 that is 240. The y offset does the same with
		// column 3, as a difference, less 10.
		vtTemp.x = vtTemp.x + ((UI_ingame_ad.info[(int)UI_ingame_ad.UIIndex.Edge,2]/2) + (UI_ingame_ad.info[(int)UI_ingame_ad.UIIndex.Skip,2]/2))*MyUIScreen.scale;
		vtTemp.y = vtTemp.y - ((UI_ingame_ad.info[(int)UI_ingame_ad.UIIndex.Edge,3]/2) - (UI_ingame_ad.info[(int)UI_ingame_ad.UIIndex.Skip,3]/2)-10)*MyUIScreen.scale;
		_objUI[(int)UIIndex.Skip].transform.localPosition = vtTemp;
		// Skip is the only sprite added with true, and its object is the only one the touch
		// handlers hit-test through a BoxCollider.
		_spriteUI[(int)UIIndex.Skip] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Skip], _sm, UI_ingame_ad.info, (int)UI_ingame_ad.UIIndex.Skip, true);		

		vtTemp = _objUI[(int)UIIndex.Edge].transform.localPosition;
		// TextBox goes below Edge by half of column 3 of both entries, less 22, scaled.
		vtTemp.y = vtTemp.y - ((UI_ingame_ad.info[(int)UI_ingame_ad.UIIndex.Edge,3]/2) + (UI_ingame_ad.info[(int)UI_ingame_ad.UIIndex.TextBox,3]/2)-22)*MyUIScreen.scale;
		_objUI[(int)UIIndex.TextBox].transform.localPosition = vtTemp;
		_spriteUI[(int)UIIndex.TextBox] = UISpriteController.AddSprite(_objUI[(int)UIIndex.TextBox], _sm, UI_ingame_ad.info, (int)UI_ingame_ad.UIIndex.TextBox, false);	

	}
	
	public void InitPopupScene()
	{
		_camera = GameObject.Find("PopupScene").camera;
		_loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;
		
		// The guard lets repeated calls reuse the existing children instead of building a second
		// set.
		if(_objUI == null)
			CreateUI();
		
		CPopupController._popupView.ForcedAllPopupPop();
		
		_textCamera = GameObject.Find("PopupScene/TextCamera").camera;

		// Same three-part condition as RecvAdClick; when it fails, the text box sprite is hidden
		// instead of getting a description.
		if(Document.byAdDisplay == 0 && !Document.bOfflinePlay && Document.byAdDisplayDayPermission == 0)
		{
			_discription = new GameObject("Discription");
			SceneManager.script.textManager.SetTextConfig(new Color(255, 255, 255), TextAlignment.Center, TextAnchor.LowerCenter, TextManager.FontSizeNum.Size10);
		
			// Wide screens place the text at y -256 and, for KR, EN and FR only, set character
			// size 35; narrower screens place it at -306 with the default size.
			if(Screen.width >= 1024)
			{
				SceneManager.script.textManager.AddTextMesh(_discription, Document.currentLanguage, LoadingOtherText.strMsg[(int)Document.currentLanguage, 8], 0, -256);

				switch(Document.currentLanguage)
				{
				case eLanguageType.KR:
				case eLanguageType.EN:
				case eLanguageType.FR:
					TextMesh text = _discription.GetComponent("TextMesh") as TextMesh;
					text.characterSize = 35;
					break;
				}
			}
			else
				SceneManager.script.textManager.AddTextMesh(_discription, Document.currentLanguage, LoadingOtherText.strMsg[(int)Document.currentLanguage, 8], 0, -306);
			_discription.transform.parent = this.gameObject.transform;
			_discription.layer = _textCamera.gameObject.layer;
		}
		else
		{
			UISpriteController.HideSprite(_spriteUI[(int)UIIndex.TextBox]);
		}
		
		// Clears any press left over from an earlier showing, so the first touch starts unpressed.
		_bPress = false;
	}
	
	public void OutPopupScene()
	{
		// A reward ad result of 0 reopens the RewardAd popup scene when this scene is left.
		if(Document.myRewardAd.result == 0)
			PopupSceneManager.OnPopupScene(PopupSceneType.RewardAd);
	}
	
	private void Update() 
	{
		// Input is ignored while the loading animation runs, a popup is open, or another popup
		// scene is current; only the first touch is read.
		if(_loadingController.bAni || CPopupController.popupOn || PopupSceneManager.currentPSC != PopupSceneType.Ad)
			return;

		if(Input.touchCount > 0) 
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{			
				InputPressResult(Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Moved) 
			{
				InputMovedResult(Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Ended) 
			{
				InputEndedResult(Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Canceled) 
			{
				InputCanceledResult(Input.GetTouch(0).position);
			}
		}

	}

	private void InputPressResult(Vector3 input)
	{
		Ray ray = _camera.ScreenPointToRay(input);
		RaycastHit hit;	
				
		if((_objUI[(int)UIIndex.Skip].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100f))
		{
			_bPress = true;
			// The pressed look is the info entry one past the current index; the moved, ended and
			// canceled handlers step back by one.
			UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Skip], _sm, UI_ingame_ad.info, _spriteUI[(int)UIIndex.Skip].uiIndex+1);
		}
	}

	private void InputMovedResult(Vector3 input)
	{		
		if(_bPress)
		{
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hit;	

			// Sliding off the button cancels the press, so a later release there does not count as
			// a skip.
			if(!(_objUI[(int)UIIndex.Skip].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100f))
			{
				_bPress = false;
				UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Skip], _sm, UI_ingame_ad.info, _spriteUI[(int)UIIndex.Skip].uiIndex-1);
			}
		}
	}

	private void InputEndedResult(Vector3 input)
	{
		if(_bPress)
		{		
			Ray ray = _camera.ScreenPointToRay(input);
			
			// The press is cleared and the sprite restored before the hit test, so this happens
			// whether or not the release lands on Skip.
			_bPress = false;
			UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Skip], _sm, UI_ingame_ad.info, _spriteUI[(int)UIIndex.Skip].uiIndex-1);

			RaycastHit hit;			

			if((_objUI[(int)UIIndex.Skip].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 100f))
			{
				SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
	
				// The reward ad is reset before closing, so the close logic sees an initialized
				// record.
				Document.myRewardAd.Init();
				PopupSceneManager.OffPopupScene();
			}
		}
	}

	private void InputCanceledResult(Vector3 input)
	{
		if(_bPress)
		{
			_bPress = false;
			UISpriteController.ChangeSprite(_spriteUI[(int)UIIndex.Skip], _sm, UI_ingame_ad.info, _spriteUI[(int)UIIndex.Skip].uiIndex-1);
		}
	}	 
	
	
	
	public void NetworkEventHandler()
	{
		MyDebugMsg.Log("PopupAd >> NetworkEventHandler() CNetwork.state : " + CNetwork.state);
		MyDebugMsg.Log("CNetwork.recvPacket.msgType : " + CNetwork.recvPacket.msgType);
		
		switch( CNetwork.state )
		{
			case NetState.Connected:
			{
				// 게임서버에 접속완료
			}
			break;
			
			case NetState.FailConnect:
			{
				// 게임서버에 접속실패
			}
			break;
			
			case NetState.Ready:
			{
				// 게임서버에 메세지 전송완료
				
			}
			break;
			
			case NetState.Receive:
			{
				switch( CNetwork.recvPacket.msgType )
				{
					// 이넘값은 NetworkProtocol.cs 파일을 참조
					
					
					//=========================================
					// 공통응답 
					//=========================================
				
					case (byte)PacketMessageType.ROOM_LEAVE_OTHER:
					{
						CNetwork.roomInfo.DecodeRoomLeaveOther(CNetwork.recvPacket.msg);
					}
					break;
					
					case (byte)PacketMessageType.ROOM_REREADY_OTHER:
					{
						CNetwork.roomInfo.DecodeRoomReadyOther(CNetwork.recvPacket.msg);
					}
					break;
					
					// 방의 정보 - 게임 다시 시작할때
					case (byte)PacketMessageType.ROOM_REGAME_OTHER:
					{
						CNetwork.roomInfo.DecodeRoomRegameOther(CNetwork.recvPacket.msg);
					}
					break;
										
					// 다른 사용자와 같은 ID 로 로그인시 
					case (byte)PacketMessageType.COMM_KICKED_OUT:
					{
						if(_loadingController.bAni)
							_loadingController.SetActive(false);
						CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn, null);
					}
					break;
					
					case (byte)PacketMessageType.COMM_ERR_PACKET:
					{
						// Byte 0 is the error code, byte 1 the string length, and the text starts
						// at byte 2; bytes 5, 3, ... give code 5 and a 3-byte string.
						int errCode = (int)CNetwork.recvPacket.msg[0];
						string value = CNetUtil.BytesToString(CNetwork.recvPacket.msg, 2, CNetwork.recvPacket.msg[1]);
						_loadingController.SetActive(false);
						CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket,"Error code["+errCode+"]\n"+ value);
					}
					break;		
					
					case (byte)PacketMessageType.COMM_ADVERTISEMENT_CLICK:
					{
						_loadingController.SetActive(false);
						Document.myRewardAd.Decode(CNetwork.recvPacket.msg);
						Debug.Log("Document.myRewardAd id : " + Document.myRewardAd.itemID);
						Debug.Log("Document.myRewardAd diff : " + Document.myRewardAd.itemDiff);
						Debug.Log("Document.myRewardAd count : " + Document.myRewardAd.itemDailyCount);

						// Once the decoded daily count reaches 10, the permission flag turns 1,
						// which stops both the description text and further click requests.
						if(Document.myRewardAd.itemDailyCount >= 10)
							Document.byAdDisplayDayPermission = 1;
						
						PopupSceneManager.OffPopupScene();
					}
					break;
					
				}
		 	}
			break;
				
		}
	}
		
	public void RecvAdClick()
	{
		MyDebugMsg.Log("popupad >> RecvAdClick()");
		
		// Reset happens even when no request is sent, so the result is cleared either way; a sent
		// request is answered in the COMM_ADVERTISEMENT_CLICK case.
		Document.myRewardAd.Init();
		
		if(Document.byAdDisplay == 0 && !Document.bOfflinePlay && Document.byAdDisplayDayPermission == 0)
		{
			_loadingController.SetActive(true);
			CNetworkController.BeginSend(PacketMessageType.COMM_ADVERTISEMENT_CLICK);	
			MyDebugMsg.Log("popupad >> RecvAdClick()");
		}
	}	
	
	public void PopupResult(CPopup popup)
	{
		switch( popup.index )
		{			
			case CPopupInfo.Index.CommErrorPacket:
			{
				if(popup.result == CPopupInfo.Result.Ok)
				{
					// Flags are cleared and the connection closed before all popup scenes are shut
					// and the title scene is set.
					Document.bHubLogin = false;
					Document.bOfflinePlay = false;

					CNetworkController.Disconnect();
					
					PopupSceneManager.AllPopupSceneOff();
					
					SceneManager.SetScene(SceneType.Title);
				}
			}
			break;
		}
	}

}
