/*
 * Builds and drives a five-day daily reward popup. Awake creates the background, top, day-label,
 * item and count sprites from Document.dailyReward, and gives earlier days and the current day
 * (Document.recvDailyReward - 1) their own sprite variants. InitPopupScene must run before input
 * is handled, because it looks up the camera and the Loading component that Update and the touch
 * handlers use. Pressing and releasing on the Okay button sends the reward request and starts a
 * timeout that Update checks. NetworkEventHandler ends the wait on a reply or an error, and
 * PopupResult returns to the title scene after a server error popup.
 */
using System.Xml.Serialization;
using System;
using UnityEngine;

public class PopupDailyReward : MonoBehaviour
{
	public SpriteManager _smUI;
	public SpriteManager _smUI2;
	public SpriteManager _smItem;

	/// <summary>
	/// Number of day columns. It is also the stride between the BG, BGTop and Day blocks in
	/// UIIndex, so changing it needs matching enum entries and names.
	/// </summary>
	private readonly int nDayCount = 5;

	private GameObject[] _objUI;
	private Sprite[] _sUI;

	/// <summary>
	/// Names for the GameObjects in _objUI. The order must match UIIndex because Awake indexes both
	/// arrays with the same value.
	/// </summary>
	private string[] _strUI =
	{
		"BG", 
		"BG1", "BG2", "BG3", "BG4", "BG5",
		"BGTop1", "BGTop2", "BGTop3", "BGTop4", "BGTop5",
		"Day1", "Day2", "Day3", "Day4", "Day5"
	};

	private enum UIIndex
	{
		BG = 0,
		BG1, BG2, BG3, BG4, BG5,
		BGTop1, BGTop2, BGTop3, BGTop4, BGTop5,
		Day1, Day2, Day3, Day4, Day5,
		Max,
	}

	/// <summary>
	/// Flattened per-day slots: day i uses entries InfoIndex.Max * i through InfoIndex.Max * i + 5.
	/// For example, day 2's ItemCnt1 is 6 * 2 + 4 = 16.
	/// </summary>
	private GameObject[] _objInfo;
	private string[] _strInfo =
	{
		"Item0", "Item1", "ItemCntX1", "ItemCntX2", "ItemCnt1", "ItemCnt2"
	};

	private enum InfoIndex
	{
		/// <summary>
		/// Reward slot j uses Item0 + j, ItemCntX1 + j and ItemCnt1 + j, which gives two reward
		/// slots per day.
		/// </summary>
		Item0 = 0, Item1, ItemCntX1, ItemCntX2, ItemCnt1, ItemCnt2,
		Max,
	}

	private GameObject _objGet;
	private GameObject _objOkay;
	private Sprite _sOkay;

	private Camera _camera;
	/// <summary>
	/// Set when a touch begins on Okay. Moved and Ended act only while it is set, so a release
	/// counts only if the press started on the button.
	/// </summary>
	private bool _bPress;

	public Loading _loadingController;
	/// <summary>
	/// Time.time when the reward request was sent. While _bCheckTimeout is set, Update compares the
	/// elapsed time with CNetwork.fLimitTime.
	/// </summary>
	private float _fSendPacketTime;
	private bool _bCheckTimeout;

	private eState _state;

	enum eState
	{
		Menu,
		SendReward,
		ConfirmTimeout,
	}

	void Start()
	{
		
	}

	void Awake()
	{
		// All UI objects are created first so the later loops can position them and add sprites by
		// UIIndex.
		_objUI = new GameObject[(int)UIIndex.Max];
		_sUI = new Sprite[(int)UIIndex.Max];
		for (int i = 0; i < (int)UIIndex.Max; i++)
		{
			_objUI[i] = new GameObject(_strUI[i]);
			_objUI[i].transform.parent = gameObject.transform;
			_objUI[i].layer = gameObject.layer;
		}

		_objUI[(int)UIIndex.BG].transform.localPosition = new Vector3(0f, 0f, 0f);
		_sUI[(int)UIIndex.BG] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG], _smUI, UI_daily_00.info, 0);

		_objInfo = new GameObject[nDayCount * (int)InfoIndex.Max];
		for (int i = 0; i < nDayCount; i++)
		{
			for (int j = 0; j < (int)InfoIndex.Max; j++)
			{
				_objInfo[(int)InfoIndex.Max * i + j] = new GameObject(i + "_" + _strInfo[j]);
				_objInfo[(int)InfoIndex.Max * i + j].transform.parent = gameObject.transform;
				_objInfo[(int)InfoIndex.Max * i + j].layer = gameObject.layer;
			}
		}

		// Columns start left of and below the background centre, scaled by MyUIScreen.scale. pos.x
		// moves 178 scaled units per day at the end of the loop.
		Vector3 pos = _objUI[(int)UIIndex.BG].transform.localPosition;
		pos.x -= (356f * MyUIScreen.scale);
		pos.y -= (64f  * MyUIScreen.scale);
		for (int i = 0; i < nDayCount; i++)
		{
			_objUI[(int)UIIndex.BG1 + i].transform.localPosition = pos;
			_objUI[(int)UIIndex.BG1 + nDayCount + i].transform.localPosition = new Vector3(pos.x, pos.y + (217f * MyUIScreen.scale), 0f);
			// The last day uses the big background and big top sprites, and the other days use the
			// small ones.
			if (i == (nDayCount - 1))
			{
				_sUI[(int)UIIndex.BG1 + i] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG1 + i], _smUI, UI_daily_00.info, (int)UI_daily_00.Index.BG_BIG);
				_sUI[(int)UIIndex.BG1 + nDayCount + i] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG1 + nDayCount + i], _smUI2, UI_daily_01.info, (int)UI_daily_01.Index.BGTop_BIG);
			}
			else
			{
				_sUI[(int)UIIndex.BG1 + i] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG1 + i], _smUI, UI_daily_00.info, (int)UI_daily_00.Index.BG3);
				_sUI[(int)UIIndex.BG1 + nDayCount + i] = UISpriteController.AddSprite(_objUI[(int)UIIndex.BG1 + nDayCount + i], _smUI2, UI_daily_01.info, (int)UI_daily_01.Index.BGTop_SMALL);
			}

			_objUI[(int)UIIndex.Day1 + i].transform.localPosition = new Vector3(pos.x - (24f * MyUIScreen.scale), pos.y + (222f * MyUIScreen.scale), 0f);
			_sUI[(int)UIIndex.Day1 + i] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Day1 + i], _smUI2, UI_daily_01.info, (int)UI_daily_01.Index.Day1 + i);
			
			// Rewards are drawn only when recvDailyReward is positive. Day column i reads list[i +
			// 1], so the decoded list must have at least nDayCount + 1 entries, and entry 0 is not
			// used here.
			if (Document.recvDailyReward > 0)
			{
				for (int j = 0; j < Document.dailyReward.list[i + 1].count; j++)
				{
					// Item slots stack downward, 150 scaled units apart, starting 80 scaled units
					// above pos.
					_objInfo[(int)InfoIndex.Max * i + j].transform.localPosition = new Vector3(pos.x, pos.y + (80f * MyUIScreen.scale) - (j * 150 * MyUIScreen.scale), -2f);
					Vector3 objInfoPos = _objInfo[(int)InfoIndex.Max * i + j].transform.localPosition;
					// Days before recvDailyReward - 1 use the ITEM_0 sprite family and the rest
					// use ITEM_FIAL_0. The offset comes from column 0 of CSlotItemInfo.info for
					// the reward id.
					if (i < (Document.recvDailyReward - 1))
					{
						UISpriteController.AddSprite(_objInfo[(int)InfoIndex.Max * i + j], _smItem, UI_game.info, (int)UI_game.Index.ITEM_0 + CSlotItemInfo.info[Document.dailyReward.list[i + 1].reward[j].id, 0]);
					}
					else
					{
						UISpriteController.AddSprite(_objInfo[(int)InfoIndex.Max * i + j], _smItem, UI_game.info, (int)UI_game.Index.ITEM_FIAL_0 + CSlotItemInfo.info[Document.dailyReward.list[i + 1].reward[j].id, 0]);
					}

					_objInfo[(int)InfoIndex.Max * i + (int)InfoIndex.ItemCntX1 + j].transform.localPosition = new Vector3(objInfoPos.x + (14f * MyUIScreen.scale), objInfoPos.y - (36f * MyUIScreen.scale), -2f);
					UISpriteController.AddSprite(_objInfo[(int)InfoIndex.Max * i + (int)InfoIndex.ItemCntX1 + j], _smUI2, UI_daily_01.info, (int)UI_daily_01.Index.NumX);
					_objInfo[(int)InfoIndex.Max * i + (int)InfoIndex.ItemCnt1 + j].transform.localPosition = new Vector3(objInfoPos.x + (44f * MyUIScreen.scale), objInfoPos.y - (36f * MyUIScreen.scale), -2f);
					// The count is drawn as a single sprite at Num0 + count. For example, count 3
					// picks Num0 + 3.
					UISpriteController.AddSprite(_objInfo[(int)InfoIndex.Max * i + (int)InfoIndex.ItemCnt1 + j], _smUI2, UI_daily_01.info, (int)UI_daily_01.Index.Num0 + Document.dailyReward.list[i + 1].reward[j].count);
				}

				// recvDailyReward is 1-based. With value 3, column 2 gets the GET sprites and a
				// Get badge, columns 0 and 1 take the _A variants, and columns 3 and 4 keep their
				// defaults.
				if (i == Document.recvDailyReward - 1)
				{
					UISpriteController.ChangeSprite(_sUI[(int)UIIndex.BG1 + i], _smUI, UI_daily_00.info, (int)UI_daily_00.Index.BG3_GET);
					UISpriteController.ChangeSprite(_sUI[(int)UIIndex.BG1 + nDayCount + i], _smUI2, UI_daily_01.info, (int)UI_daily_01.Index.BGTop_SMALL_GET);
					// BG1 + 2 * nDayCount + i is the same slot as Day1 + i.
					UISpriteController.ChangeSprite(_sUI[(int)UIIndex.BG1 + 2 * nDayCount + i], _smUI2, UI_daily_01.info, (int)UI_daily_01.Index.Day1_GET + i);

					_objGet = new GameObject("Get");
					_objGet.transform.parent = gameObject.transform;
					_objGet.layer = gameObject.layer;
					_objGet.transform.localPosition = new Vector3(pos.x + (48f * MyUIScreen.scale), pos.y + (252f * MyUIScreen.scale), -1f);
					UISpriteController.AddSprite(_objGet, _smUI2, UI_daily_01.info, (int)UI_daily_01.Index.GetR);
				}
				else if (i < Document.recvDailyReward - 1)
				{
					UISpriteController.ChangeSprite(_sUI[(int)UIIndex.BG1 + i], _smUI, UI_daily_00.info, (int)UI_daily_00.Index.BG3_A);
					UISpriteController.ChangeSprite(_sUI[(int)UIIndex.BG1 + nDayCount + i], _smUI2, UI_daily_01.info, (int)UI_daily_01.Index.BGTop_BIG_A);
					UISpriteController.ChangeSprite(_sUI[(int)UIIndex.BG1 + 2 * nDayCount + i], _smUI2, UI_daily_01.info, 2 + i);
				}
			}

			pos.x = pos.x + 178f * MyUIScreen.scale;
		}

		_objOkay = new GameObject("Okay");
		_objOkay.transform.parent = gameObject.transform;
		_objOkay.layer = gameObject.layer;
		_objOkay.transform.localPosition = new Vector3(0f, -260f * MyUIScreen.scale, -2f);
		// The input handlers raycast against a BoxCollider on this object and do nothing if it has
		// none.
		_sOkay = UISpriteController.AddSprite(_objOkay, _smUI2, UI_daily_01.info, (int)UI_daily_01.Index.OkayR, true);
	}

	public void InitPopupScene()
	{
		// Must be called before Update handles input or timeouts, because _camera and
		// _loadingController are used there.
		_camera = GameObject.Find("PopupScene").camera;

		_smUI2.gameObject.transform.localPosition = new Vector3(0f, 0f, -2f);
		_smItem.gameObject.transform.localPosition = new Vector3(0f, 0f, -1f);

		_loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;

		_state = eState.Menu;
		_bCheckTimeout = false;
	}

	/// <summary>
	/// Stops the timeout check, so Update no longer raises the timeout popup.
	/// </summary>
	public void OutPopupScene()
	{
		_bCheckTimeout = false;
	}

	void Update()
	{
		// The timeout check runs before the loading and popup guards, so it still fires while
		// those would block input. Switching to ConfirmTimeout keeps the popup from being pushed
		// again on later frames.
		if (_bCheckTimeout && _state != eState.ConfirmTimeout)
		{
			if (Time.time - _fSendPacketTime > CNetwork.fLimitTime)
			{
				_state = eState.ConfirmTimeout;
				CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
				return;
			}
		}

		if (_loadingController.bAni)
		{
			return;
		}

		if (CPopupController.popupOn)
		{
			return;
		}

		// Only the first touch is examined.
		if (Input.touchCount > 0)
		{
			switch (Input.GetTouch(0).phase)
			{
				case TouchPhase.Began:
					{
						InputPressResult(Input.GetTouch(0).position);
					}
					break;

				case TouchPhase.Moved:
					{
						InputMovedResult(Input.GetTouch(0).position);
					}
					break;

				case TouchPhase.Ended:
					{
						InputEndedResult(Input.GetTouch(0).position);
					}
					break;

				case TouchPhase.Canceled:
					{
						InputCanceledResult();
					}
					break;
			}
		}
	}

	private void InputPressResult(Vector3 input)
	{
		// Reset first so that a touch outside the button clears any stale press.
		_bPress = false;

		Ray ray = _camera.ScreenPointToRay(input); // 터치한 손가락의 위치를 3D 레이로 바꿔준다.
		RaycastHit hit;

		// Raycast against the Okay collider only, limited to 300 units.
		if (_objOkay.GetComponent("BoxCollider") as BoxCollider != null && (_objOkay.GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 300f))
		{
			_bPress = true;
			SceneManager.script.audio.PlayUI(SoundUIIndex.OK);
			UISpriteController.ChangeSprite(_sOkay, _smUI2, UI_daily_01.info, (int)UI_daily_01.Index.OkayP);
		}
	}

	private void InputMovedResult(Vector3 input)
	{
		if (_bPress)
		{
			Ray ray = _camera.ScreenPointToRay(input);
			RaycastHit hit;

			// Dragging off the button cancels the press and restores the released sprite.
			if (_objOkay.GetComponent("BoxCollider") as BoxCollider != null && !(_objOkay.GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 300f))
			{
				_bPress = false;
				UISpriteController.ChangeSprite(_sOkay, _smUI2, UI_daily_01.info, (int)UI_daily_01.Index.OkayR);
			}
		}
	}

	private void InputEndedResult(Vector3 input)
	{
		if (_bPress)
		{
			Ray ray = _camera.ScreenPointToRay(input);

			// The press is cleared and the sprite restored before the hit test, so releasing off
			// the button just cancels.
			_bPress = false;
			UISpriteController.ChangeSprite(_sOkay, _smUI2, UI_daily_01.info, (int)UI_daily_01.Index.OkayR);

			RaycastHit hit;

			if (_objOkay.GetComponent("BoxCollider") as BoxCollider != null && (_objOkay.GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hit, 300f))
			{
				// 지급요청 패킷 전송
				CNetworkController.BeginSend(PacketMessageType.COMM_DAILY_REWARD);
				// Update ignores touches while _loadingController.bAni is set. From here the
				// timeout clock runs against _fSendPacketTime.
				_loadingController.SetActive(true);
				_bCheckTimeout = true;
				_fSendPacketTime = Time.time;
				_state = eState.SendReward;
            }
		}
	}

	private void InputCanceledResult()
	{
		if (_bPress)
		{
			_bPress = false;
			UISpriteController.ChangeSprite(_sOkay, _smUI2, UI_daily_01.info, (int)UI_daily_01.Index.OkayR);
		}
	}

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

			// Send and receive errors reuse the timeout popup after stopping the timeout check and
			// hiding the loading overlay.
			case NetState.SendError:
			case NetState.ReceiveError:
				{
					_bCheckTimeout = false;
					_loadingController.SetActive(false);
					CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
				}
				break;

			case NetState.Receive:
				{
					switch (CNetwork.recvPacket.msgType)
					{
						case (int)PacketMessageType.COMM_DAILY_REWARD:
							{
								_bCheckTimeout = false;
								_loadingController.SetActive(false);
								// Clearing recvDailyReward means a later Awake draws no reward
								// items and no current-day highlight.
								Document.recvDailyReward = 0;
								PopupSceneManager.OffPopupScene();
                            }
							break;

						case (int)PacketMessageType.COMM_ERROR_PACKET:
							{
								// Error payload: byte 0 is the code, byte 1 is the message length,
								// and the message bytes start at offset 2.
								int error_code = CNetwork.recvPacket.msg[0];
								string msg = CNetUtil.BytesToString(CNetwork.recvPacket.msg, 2, CNetwork.recvPacket.msg[1]);
								_bCheckTimeout = false;
								_loadingController.SetActive(false);
								CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket, "Error code[" + error_code + "]\n" + msg);
							}
							break;

						case (int)PacketMessageType.COMM_SAMEHUBID_LOGIN:
							{
								// Hides the loading overlay only if it is animating.
								if (_loadingController.bAni)
								{
									_loadingController.SetActive(false);
								}
								_bCheckTimeout = false;
								CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
							}
							break;
					}
				}
				break;
		}
	}

	public void PopupResult(CPopup popup)
	{
		switch (popup.index)
		{
			case CPopupInfo.Index.CommErrorPacket:
				// OK on the server error popup clears the login flags, disconnects and returns to
				// the title scene.
				if (popup.result == CPopupInfo.Result.Ok)
				{
					Document.bHubLogin = false;
					Document.bOfflinePlay = false;
					CNetworkController.Disconnect();
					SceneManager.SetScene(SceneType.Title);
				}
				break;
		}
	}
}
