/*
 * Switches the scene background between menu, waiting-room, ready-room and result looks by turning
 * one root object on and playing named clips on the menu layers. SetBG is the entry point. It
 * turns on the root that matches the background type, hides the title character and frees unused
 * assets. It then picks clips for each subtype from the parallel name arrays and records the
 * subtype. Update reads the recorded subtype to start the regular main-menu ground clip after the
 * intro, and IsAnimationPlaying lets a caller wait until the ready-room leave clouds finish.
 */
using UnityEngine;

public class BGAniController : MonoBehaviour
{
	/// <summary>
	/// Indexes into _strMenuBGAni. Max is a count, not a clip, so the inspector array needs names
	/// for Menu, WaitRoom and ReadyRoom in this order.
	/// </summary>
	private enum eMenuBGIndex
	{ 
		Menu = 0,
		WaitRoom,
		ReadyRoom,

		Max,
	};

	/// <summary>
	/// Indexes into both cloud name arrays, which share these positions. Only the cloud layers have
	/// a separate ReadyRoomLeave clip.
	/// </summary>
	private enum eMenuCloudIndex
	{
		Menu = 0,
		WaitRoom,
		ReadyRoom,
		ReadyRoomLeave,

		Max,
	}

	/// <summary>
	/// Indexes into _strMenuGroundAni. MenuStart is the intro played when the main menu opens, and
	/// Update switches the ground to Menu after it.
	/// </summary>
	private enum eMenuGroundIndex
	{
		Menu = 0,
		WaitRoom,
		ReadyRoom,
		MenuStart,

		Max,
	}
	
	/// <summary>
	/// Positions of the animated layers inside _objBGMenu, so that array must be ordered BG,
	/// Ground, Cloud, Cloud2.
	/// </summary>
	private enum eMenuObjIndex
	{ 
		BG = 0,
		Ground,
		Cloud,
		Cloud2,

		Max,
	};

    /// <summary>
    /// Positions inside _objBGResult. GameResultWin and GameResultLose each turn on one of these
    /// and turn the other off.
    /// </summary>
    public enum eResultObjIndex
    {
        Win = 0,
        Lose,

        Max,
    }
	// 게임 전체
	public GameObject[] _objBGRoot; // 오브젝트 BG루트

	// 메뉴 배경
	public string[] _strMenuBGAni;
	public string[] _strMenuGroundAni;
	public string[] _strMenuCloudAni;
	public string[] _strMenuCloud2Ani;

	// 메뉴 방
	public GameObject _objMenuRoom;
	public GameObject _objTitleChar;
	
	public GameObject[] _objBGMenu;
	public GameObject[] _objBGResult;

	/// <summary>
	/// Last subtype passed to SetBG. It starts as Max, so Update does nothing until SetBG has run
	/// once.
	/// </summary>
	private eBGSubType			_currentSubType;

	public Camera _camera;

	// Use this for initialization
	void Start ()
	{
		_currentSubType = eBGSubType.Max;
	}
		
	// Update is called once per frame
	void Update ()
	{
		if (_currentSubType == eBGSubType.MainMenu)
		{
			// Once neither the MenuStart intro nor any other ground clip is playing, the regular
			// Menu ground clip starts. It starts again each time the ground goes idle while the
			// subtype stays MainMenu.
			if (_objBGMenu[(int)eMenuObjIndex.Ground].animation.IsPlaying(_strMenuGroundAni[(int)eMenuGroundIndex.MenuStart]) == false &&
			    _objBGMenu[(int)eMenuObjIndex.Ground].animation.isPlaying == false)
			{
				_objBGMenu[(int)eMenuObjIndex.Ground].animation.Play(_strMenuGroundAni[(int)eMenuGroundIndex.Menu]);
			}
		}
	}

	// 설정
	public void SetBG(eBGType type, eBGSubType subType)
	{
		// Only the first two roots are managed. The root whose index equals the type's integer
		// value is turned on and the other is turned off; the active checks skip objects already
		// in the wanted state. Example: type value 1 enables _objBGRoot[1] and disables
		// _objBGRoot[0].
		for (int i = 0; i < 2; i ++)
		{
			if ((int)type == i)
			{
				if (_objBGRoot[i].active == false)
					MyUtil.SetGameObjectActive(_objBGRoot[i], true);
			}
			else
			{
				if (_objBGRoot[i].active == true)
					MyUtil.SetGameObjectActive(_objBGRoot[i], false);
			}
		}

		MyUtil.SetGameObjectActive(_objTitleChar, false);

		// Runs on every switch, after the title character is hidden, so assets used only by the
		// previous look can be released.
		Resources.UnloadUnusedAssets();

		// The ground is switched on for every subtype first. Title and Default turn it off again
		// below, and the result subtypes leave it on.
		MyUtil.SetGameObjectActive(_objBGMenu[(int)eMenuObjIndex.Ground], true);

		switch (subType)
		{
			case eBGSubType.Title:
				{
					_objBGMenu[(int)eMenuObjIndex.BG].animation.Play(_strMenuBGAni[(int)eMenuBGIndex.Menu]);
					MyUtil.SetGameObjectActive(_objBGMenu[(int)eMenuObjIndex.Ground], false);
					_objBGMenu[(int)eMenuObjIndex.Cloud].animation.Play(_strMenuCloudAni[(int)eMenuCloudIndex.Menu]);
					_objBGMenu[(int)eMenuObjIndex.Cloud2].animation.Play(_strMenuCloud2Ani[(int)eMenuCloudIndex.Menu]);
					
					MyUtil.SetGameObjectActive(_objMenuRoom, true);
					MyUtil.SetGameObjectActive(_objTitleChar, true);
				}break;
			case eBGSubType.MainMenu:
				{
					_objBGMenu[(int)eMenuObjIndex.BG].animation.Play(_strMenuBGAni[(int)eMenuBGIndex.Menu]);
					_objBGMenu[(int)eMenuObjIndex.Ground].animation.Play(_strMenuGroundAni[(int)eMenuGroundIndex.MenuStart]);
					_objBGMenu[(int)eMenuObjIndex.Cloud].animation.Play(_strMenuCloudAni[(int)eMenuCloudIndex.Menu]);
					_objBGMenu[(int)eMenuObjIndex.Cloud2].animation.Play(_strMenuCloud2Ani[(int)eMenuCloudIndex.Menu]);
					
					MyUtil.SetGameObjectActive(_objMenuRoom, true);
					
				}break;
			case eBGSubType.Default:
				{
					_objBGMenu[(int)eMenuObjIndex.BG].animation.Play(_strMenuBGAni[(int)eMenuBGIndex.Menu]);
					_objBGMenu[(int)eMenuObjIndex.Cloud].animation.Play(_strMenuCloudAni[(int)eMenuCloudIndex.Menu]);
					_objBGMenu[(int)eMenuObjIndex.Cloud2].animation.Play(_strMenuCloud2Ani[(int)eMenuCloudIndex.Menu]);
					
					
					MyUtil.SetGameObjectActive(_objBGMenu[(int)eMenuObjIndex.Ground], false);
					MyUtil.SetGameObjectActive(_objMenuRoom, true);
				}break;
			case eBGSubType.WaitRoom:
				{
					_objBGMenu[(int)eMenuObjIndex.BG].animation.Play(_strMenuBGAni[(int)eMenuBGIndex.WaitRoom]);
					_objBGMenu[(int)eMenuObjIndex.Ground].animation.Play(_strMenuGroundAni[(int)eMenuGroundIndex.WaitRoom]);
					_objBGMenu[(int)eMenuObjIndex.Cloud].animation.Play(_strMenuCloudAni[(int)eMenuCloudIndex.WaitRoom]);
					_objBGMenu[(int)eMenuObjIndex.Cloud2].animation.Play(_strMenuCloud2Ani[(int)eMenuCloudIndex.WaitRoom]);
					
					MyUtil.SetGameObjectActive(_objMenuRoom, true);
				}break;
			case eBGSubType.ReadyRoom:
				{
					_objBGMenu[(int)eMenuObjIndex.BG].animation.Play(_strMenuBGAni[(int)eMenuBGIndex.ReadyRoom]);
					_objBGMenu[(int)eMenuObjIndex.Ground].animation.Play(_strMenuGroundAni[(int)eMenuGroundIndex.ReadyRoom]);
					_objBGMenu[(int)eMenuObjIndex.Cloud].animation.Play(_strMenuCloudAni[(int)eMenuCloudIndex.ReadyRoom]);
					_objBGMenu[(int)eMenuObjIndex.Cloud2].animation.Play(_strMenuCloud2Ani[(int)eMenuCloudIndex.ReadyRoom]);
					
					MyUtil.SetGameObjectActive(_objMenuRoom, false);
				}break;
			// Uses the same BG and ground clips as ReadyRoom, but the clouds play their leave
			// clips, which IsAnimationPlaying reports on.
			case eBGSubType.ReadyRoomLeave:
				{
					_objBGMenu[(int)eMenuObjIndex.BG].animation.Play(_strMenuBGAni[(int)eMenuBGIndex.ReadyRoom]);
					_objBGMenu[(int)eMenuObjIndex.Ground].animation.Play(_strMenuGroundAni[(int)eMenuGroundIndex.ReadyRoom]);
					_objBGMenu[(int)eMenuObjIndex.Cloud].animation.Play(_strMenuCloudAni[(int)eMenuCloudIndex.ReadyRoomLeave]);
					_objBGMenu[(int)eMenuObjIndex.Cloud2].animation.Play(_strMenuCloud2Ani[(int)eMenuCloudIndex.ReadyRoomLeave]);
		
					
					MyUtil.SetGameObjectActive(_objMenuRoom, false);
				}break;
			// The result subtypes only toggle the win/lose objects and start no menu clip.
			case eBGSubType.GameResultWin:
				{
					for (int i = 0; i < (int)eResultObjIndex.Max; i ++)
					{
						if (i == (int)eResultObjIndex.Win)
						{
							MyUtil.SetGameObjectActive(_objBGResult[i], true);
						}
						else
						{
							MyUtil.SetGameObjectActive(_objBGResult[i], false);
						}
					}
				}break;
			case eBGSubType.GameResultLose:
				{
					for (int i = 0; i < (int)eResultObjIndex.Max; i ++)
					{
						if (i == (int)eResultObjIndex.Lose)
						{
							MyUtil.SetGameObjectActive(_objBGResult[i], true);
						}
						else
						{
							MyUtil.SetGameObjectActive(_objBGResult[i], false);
						}
					}
				}break;
		}

		// Recorded even for subtypes without a case, so the MainMenu test in Update follows the
		// latest call.
		_currentSubType = subType;
	}

	/// <summary>
	/// Tracks only ReadyRoomLeave, by asking whether the first cloud layer is still on its leave
	/// clip. Any other subtype returns false.
	/// </summary>
	public bool IsAnimationPlaying(eBGSubType type)
	{
		bool bRet = false;

		switch (type)
		{
			case eBGSubType.ReadyRoomLeave:
				{
					bRet = _objBGMenu[(int)eMenuObjIndex.Cloud].animation.IsPlaying(_strMenuCloudAni[(int)eMenuCloudIndex.ReadyRoomLeave]);
				}break;
		}

		return bRet;
	}

	/// <summary>
	/// Only enables or disables the camera; the background objects and their animations keep their
	/// state.
	/// </summary>
	public void SetActive(bool bActive)
	{
		_camera.enabled = bActive;
	}
}
