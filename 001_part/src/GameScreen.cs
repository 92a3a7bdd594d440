using UnityEngine;

/// <summary>
/// In-game HUD on the "UI" child of the game prefab. CGame reports the score, level, combo, the HP
/// and fever gauges, the slot items and the item events here, and in a network game the opponent's
/// board and score. The HUD is drawn from the UI_game atlas; the effect objects beside it play the
/// animated parts. The values last drawn are kept in score, level, comboCnt and the others.
/// </summary>
public class GameScreen : MonoBehaviour
{
	public enum eHPAnimation
	{
		Normal = 0,
		Danger,
		LevelUp,
	}

	public GamePlayAniController	_gameBGAni;
	public GameEffect				_gameEffect;
	public GameItemInfo				_gameItemInfo;
	public GameEventEffect			_gameEventEffect;
	public AttackCombo				_attackCombo;
	public GameOtherBoardEffect		_otherBoardEffect;

	public SpriteManager			_sm;
	public Camera					_camera;

	/// <summary>
	/// Sprite slots. Each slot item has an item sprite (the gray picture, or the empty slot) and a
	/// gauge sprite (the colored picture cut to the gauge). Digit runs are consecutive.
	/// </summary>
	private enum UIIndex
	{
		HPBar = 0,
		HPGauge,
		FeverGauge,
		Level,
		Pause,
		CoolItem,
		CoolItemGauge,
		SlotItem1,
		SlotItem2,
		SlotItem3,
		SlotGauge1,
		SlotGauge2,
		SlotGauge3,
		OtherBoard,
		Score1,
		Score8 = Score1 + 7,
		LevelNum1,
		LevelNum3 = LevelNum1 + 2,
		OtherScore1,
		OtherScore8 = OtherScore1 + 7,
		Max
	}

	/// <summary>
	/// Mini board strip by normal block color, in the order of Arrange3.BlockPrefab.
	/// </summary>
	private static readonly int[] _blockColor = {
		(int)UI_game.Index.BLOCK_BLUE, (int)UI_game.Index.BLOCK_RED, (int)UI_game.Index.BLOCK_YELLOW,
		(int)UI_game.Index.BLOCK_GREEN, (int)UI_game.Index.BLOCK_WHITE, (int)UI_game.Index.BLOCK_PURPLE,
		(int)UI_game.Index.BLOCK_BROWN
	};

	private GameObject[]	_obj;
	private Sprite[]		_s;
	private Vector3[]		_pos;

	private GameObject[]	_objBoard;
	private Sprite[]		_sBoard;

	private CGame.GameMode	_mode;
	private eHPAnimation	_hpAnimation;
	private eSlotItemStatus[] _slotStatus;
	private bool			_bOtherDanger;

	private int				_score;
	private int				_level;
	private int				_comboCnt;
	private int				_comboScore;
	private int				_otherScore;

	public int score { get { return _score; } }
	public int level { get { return _level; } }
	public int comboCnt { get { return _comboCnt; } }
	public int comboScore { get { return _comboScore; } }
	public int otherScore { get { return _otherScore; } }
	public eHPAnimation hpAnimation { get { return _hpAnimation; } }

	void Awake()
	{
		_obj = new GameObject[(int)UIIndex.Max];
		_s = new Sprite[(int)UIIndex.Max];
		_pos = new Vector3[(int)UIIndex.Max];
		_slotStatus = new eSlotItemStatus[3];

		AddUISprite(UIIndex.HPBar, (int)UI_game.Index.HPBAR, false);
		AddUISprite(UIIndex.HPGauge, (int)UI_game.Index.PINK_HP, false);
		AddUISprite(UIIndex.FeverGauge, (int)UI_game.Index.BLUE_FEVER, false);
		AddUISprite(UIIndex.Level, (int)UI_game.Index.LVUP, false);
		AddUISprite(UIIndex.Pause, (int)UI_game.Index.PAUSE, true);
		AddUISprite(UIIndex.CoolItem, (int)UI_game.Index.ITEM_BG_GRAY, true);
		AddUISprite(UIIndex.CoolItemGauge, (int)UI_game.Index.ITEM_CLEAN_UP, false);
		for (int i = 0; i < 3; i++)
		{
			AddUISprite(UIIndex.SlotItem1 + i, (int)UI_game.Index.ITEM_BG_GRAY, true);
			AddUISprite(UIIndex.SlotGauge1 + i, (int)UI_game.Index.ITEM_CLEAN_UP, false);
		}
		AddUISprite(UIIndex.OtherBoard, (int)UI_game.Index.NETWORK_BOARD, false);
		for (int i = (int)UIIndex.Score1; i < (int)UIIndex.Max; i++)
		{
			AddUISprite((UIIndex)i, (int)UI_game.Index.SMALL_0, false);
		}
	}

	private void AddUISprite(UIIndex index, int infoIndex, bool bCollider)
	{
		int i = (int)index;
		_obj[i] = new GameObject(index.ToString());
		_obj[i].layer = gameObject.layer;
		_obj[i].transform.parent = gameObject.transform;
		_obj[i].transform.localPosition = Vector3.zero;
		_s[i] = UISpriteController.AddSprite(_obj[i], _sm, UI_game.info, infoIndex, bCollider);
		UISpriteController.HideSprite(_s[i]);
	}

	/// <summary>
	/// Centre of an info row placed with its top-left corner at (x, y) from the screen's top-left,
	/// in atlas pixels.
	/// </summary>
	private static Vector3 TopLeft(UI_game.Index index, float x, float y)
	{
		return MyUtil.ConvertCoordinate(new Vector3(x + UI_game.info[(int)index, 2] / 2f, y + UI_game.info[(int)index, 3] / 2f, 0f));
	}

	/// <summary>
	/// Screen pixels to this object's local space: the UI camera shows two units per pixel around
	/// the screen centre.
	/// </summary>
	private static Vector3 ToUIPosition(Vector3 screenPos)
	{
		return new Vector3(screenPos.x * 2f - MyUIScreen.halfWidth, screenPos.y * 2f - MyUIScreen.halfHeight, 0f);
	}

	private void Place(UIIndex index, Vector3 pos, bool bShow)
	{
		_pos[(int)index] = pos;
		UISpriteController.Transform(_s[(int)index], pos);
		UISpriteController.SetSpriteHidden(_s[(int)index], !bShow);
	}

	/// <summary>
	/// Lays the HUD out for the mode: HP and fever gauges, pause and the cool item in single play
	/// and the tutorial; the three slot items and the opponent's board in a network game.
	/// </summary>
	public void Init(CGame.GameMode mode)
	{
		_mode = mode;
		bool bNetwork = (mode == CGame.GameMode.Network);

		Place(UIIndex.Pause, TopLeft(UI_game.Index.PAUSE, UI_game.info[(int)UI_game.Index.PAUSE, 4], UI_game.info[(int)UI_game.Index.PAUSE, 5]), mode == CGame.GameMode.Single);
		// The HP frame's offset columns place it; the gauges sit inside it, the HP gauge at its own
		// offset and the fever gauge under it.
		float x = UI_game.info[(int)UI_game.Index.HPBAR, 4];
		float y = UI_game.info[(int)UI_game.Index.HPBAR, 5];
		Place(UIIndex.HPBar, TopLeft(UI_game.Index.HPBAR, x, y), !bNetwork);
		x += UI_game.info[(int)UI_game.Index.PINK_HP, 4];
		y += UI_game.info[(int)UI_game.Index.PINK_HP, 5];
		Place(UIIndex.HPGauge, TopLeft(UI_game.Index.PINK_HP, x, y), !bNetwork);
		Place(UIIndex.FeverGauge, TopLeft(UI_game.Index.BLUE_FEVER, x, y + UI_game.info[(int)UI_game.Index.PINK_HP, 3] + 2), !bNetwork);

		if (bNetwork)
		{
			// Level at the top-left corner with the score beside it.
			Place(UIIndex.Level, TopLeft(UI_game.Index.LVUP, 15, 16), true);
			_pos[(int)UIIndex.Score1] = new Vector3(_pos[(int)UIIndex.Level].x + (UI_game.info[(int)UI_game.Index.LVUP, 2] / 2 + 10) * MyUIScreen.scale, _pos[(int)UIIndex.Level].y, 0f);
		}
		else
		{
			// Level at the right end of the HP frame, the score right-aligned at the screen edge.
			Place(UIIndex.Level, new Vector3(_pos[(int)UIIndex.HPBar].x + UI_game.info[(int)UI_game.Index.HPBAR, 2] / 2 * MyUIScreen.scale, _pos[(int)UIIndex.HPBar].y, 0f), true);
			_pos[(int)UIIndex.Score1] = new Vector3(MyUIScreen.halfWidth - 20 * MyUIScreen.scale, _pos[(int)UIIndex.HPBar].y, 0f);
		}

		Vector3 pos = new Vector3(-MyUIScreen.halfWidth + (UI_game.info[(int)UI_game.Index.ITEM_BG_GRAY, 2] / 2 + 10) * MyUIScreen.scale,
									-MyUIScreen.halfHeight + (UI_game.info[(int)UI_game.Index.ITEM_BG_GRAY, 3] / 2 + 10) * MyUIScreen.scale, 0f);
		Place(UIIndex.CoolItem, pos, !bNetwork);
		Place(UIIndex.CoolItemGauge, pos, !bNetwork);

		// The slot items stand at the right edge, where GameEffect plays their ready effects.
		pos = new Vector3(MyUIScreen.halfWidth - ((UI_game_effect.info[0, 2] / 2) - 48) * MyUIScreen.scale,
							-MyUIScreen.halfHeight - 15 * MyUIScreen.scale + UI_game.info[(int)UI_game.Index.ITEM_CLEAN_E, 3] * 3 * MyUIScreen.scale, 0f);
		for (int i = 0; i < 3; i++)
		{
			Place(UIIndex.SlotItem1 + i, pos, bNetwork);
			Place(UIIndex.SlotGauge1 + i, pos, bNetwork);
			pos.y -= (UI_game.info[(int)UI_game.Index.ITEM_CLEAN_E, 3] + 5) * MyUIScreen.scale;
			_slotStatus[i] = eSlotItemStatus.Max;
		}

		// The opponent's board at the top-right corner, where GameEffect aims the combo attacks.
		pos = new Vector3(MyUIScreen.halfWidth - ((UI_game.info[(int)UI_game.Index.NETWORK_BOARD, 2] / 2) + 8) * MyUIScreen.scale,
							MyUIScreen.halfHeight - ((UI_game.info[(int)UI_game.Index.NETWORK_BOARD, 3] / 2) - 4) * MyUIScreen.scale, 0f);
		Place(UIIndex.OtherBoard, pos, bNetwork);
		_pos[(int)UIIndex.OtherScore1] = new Vector3(MyUIScreen.halfWidth - 20 * MyUIScreen.scale, pos.y - (UI_game.info[(int)UI_game.Index.NETWORK_BOARD, 3] / 2 + 20) * MyUIScreen.scale, 0f);

		_hpAnimation = eHPAnimation.Normal;
		_bOtherDanger = false;
		_gameEffect.Init();
		MyUtil.SetGameObjectActive(_otherBoardEffect.gameObject, bNetwork);
		if (bNetwork)
		{
			_otherBoardEffect.Init();
			CreateOtherBoard(pos);
			UpdateOtherScore(0);
		}
	}

	/// <summary>
	/// One strip per cell of the opponent's board: lanes side by side, the columns stacked from the
	/// front at the bottom to the far end at the top.
	/// </summary>
	private void CreateOtherBoard(Vector3 boardPos)
	{
		_objBoard = new GameObject[CGame.boardCol * CGame.boardRow];
		_sBoard = new Sprite[_objBoard.Length];
		for (int col = 0; col < CGame.boardCol; col++)
		{
			for (int row = 0; row < CGame.boardRow; row++)
			{
				int k = col * CGame.boardRow + row;
				_objBoard[k] = new GameObject("OtherBlock" + k);
				_objBoard[k].layer = gameObject.layer;
				_objBoard[k].transform.parent = gameObject.transform;
				_objBoard[k].transform.localPosition = new Vector3(boardPos.x + (row - (CGame.boardRow - 1) / 2f) * UI_game.info[(int)UI_game.Index.BLOCK_BLUE, 2] * MyUIScreen.scale,
																	boardPos.y + (col - (CGame.boardCol - 1) / 2f) * UI_game.info[(int)UI_game.Index.BLOCK_BLUE, 3] * MyUIScreen.scale, -1f);
				_sBoard[k] = UISpriteController.AddSprite(_objBoard[k], _sm, UI_game.info, (int)UI_game.Index.BLOCK_BLUE);
				_sBoard[k].hidden = true;
			}
		}
	}

	public void Run()
	{
		// A pressed slot item has been used by the time the next frame runs; its slot then goes
		// back to filling.
		if (_mode == CGame.GameMode.Network)
		{
			for (int i = 0; i < 3; i++)
			{
				if (Document.myGameSlotItem.list[CGameSlotItemList._NetStartIndex + i]._status == eSlotItemStatus.Press)
					CGame.PressEndSlotItem(i);
			}
		}
		else if (Document.myGameSlotItem.list[CGameSlotItemList._SingleStartIndex]._status == eSlotItemStatus.Press)
		{
			CGame.PressEndCoolItem();
		}
	}

	public void OutScene()
	{
		_gameEffect.OutScene();
		if (_mode == CGame.GameMode.Network)
		{
			_otherBoardEffect.OutScene();
			for (int i = 0; i < _sBoard.Length; i++)
			{
				_sm.RemoveSprite(_sBoard[i]);
				Destroy(_objBoard[i]);
			}
		}
		for (int i = 0; i < (int)UIIndex.Max; i++)
		{
			_sm.RemoveSprite(_s[i]);
			Destroy(_obj[i]);
		}
	}

	public void UpdateScore(int score)
	{
		_score = score;
		eNumberAlign align = (_mode == CGame.GameMode.Network) ? eNumberAlign.Left : eNumberAlign.Right;
		UISpriteController.DrawNumber(score, _sm, _s, (int)UIIndex.Score1, (int)UIIndex.Score8, UI_game.info, (int)UI_game.Index.SMALL_0,
										_pos[(int)UIIndex.Score1].x, _pos[(int)UIIndex.Score1].y, 0f, align);
	}

	public void UpdateLevel(int level)
	{
		_level = level;
		UISpriteController.DrawNumber(level, _sm, _s, (int)UIIndex.LevelNum1, (int)UIIndex.LevelNum3, UI_game.info, (int)UI_game.Index.SMALL_0,
										_pos[(int)UIIndex.Level].x, _pos[(int)UIIndex.Level].y, 0f, eNumberAlign.Center);
	}

	/// <summary>
	/// screenPos is the popped block on the screen. An attack also flies to the opponent's board.
	/// </summary>
	public void UpdateCombo(int comboCnt, int comboScore, Vector3 screenPos, bool bAttack)
	{
		_comboCnt = comboCnt;
		_comboScore = comboScore;
		Vector3 pos = ToUIPosition(screenPos);
		_attackCombo.PlayEffect(comboCnt, comboScore, pos, bAttack);
		if (bAttack)
			_gameEffect.ComboAttackEffectStart(pos);
	}

	/// <summary>
	/// Draws the first ratio (0 to 1) of an info row, cut from its left edge or, bVertical, from
	/// its bottom edge, with that edge kept where the whole row would stand around centre.
	/// </summary>
	private void DrawGauge(Sprite s, int infoIndex, Vector3 centre, float ratio, bool bVertical)
	{
		float w = UI_game.info[infoIndex, 2];
		float h = UI_game.info[infoIndex, 3];
		ratio = Mathf.Clamp(ratio, 0f, 1f);
		if (bVertical)
		{
			centre.y -= h * (1f - ratio) / 2f * MyUIScreen.scale;
			h *= ratio;
		}
		else
		{
			centre.x -= w * (1f - ratio) / 2f * MyUIScreen.scale;
			w *= ratio;
		}
		UISpriteController.ChangeSprite(s, _sm, UI_game.info, infoIndex);
		s.SetSizeXY(w * MyUIScreen.scale, h * MyUIScreen.scale);
		s.uvDimensions = _sm.PixelSpaceToUVSpace(new Vector2(w, h));
		UISpriteController.Transform(s, centre);
	}

	public void UpdateHPGauge(float gauge, int maxGauge, bool bIncrease)
	{
		DrawGauge(_s[(int)UIIndex.HPGauge], (int)UI_game.Index.PINK_HP, _pos[(int)UIIndex.HPGauge], gauge / maxGauge, false);
	}

	public void UpdateFeverGauge(float gauge, float maxGauge)
	{
		DrawGauge(_s[(int)UIIndex.FeverGauge], (int)UI_game.Index.BLUE_FEVER, _pos[(int)UIIndex.FeverGauge], gauge / maxGauge, false);
	}

	/// <summary>
	/// The HP frame and the level mark in their normal, danger or level-up picture.
	/// </summary>
	public void SetHPAnimation(eHPAnimation ani)
	{
		if (ani == _hpAnimation)
			return;

		_hpAnimation = ani;
		switch (ani)
		{
		case eHPAnimation.Normal:
			UISpriteController.ChangeSprite(_s[(int)UIIndex.HPBar], _sm, UI_game.info, (int)UI_game.Index.HPBAR);
			UISpriteController.ChangeSprite(_s[(int)UIIndex.Level], _sm, UI_game.info, (int)UI_game.Index.LVUP);
			break;
		case eHPAnimation.Danger:
			UISpriteController.ChangeSprite(_s[(int)UIIndex.HPBar], _sm, UI_game.info, (int)UI_game.Index.HPBAR_DANGER);
			UISpriteController.ChangeSprite(_s[(int)UIIndex.Level], _sm, UI_game.info, (int)UI_game.Index.LVUP_DANGER);
			break;
		case eHPAnimation.LevelUp:
			UISpriteController.ChangeSprite(_s[(int)UIIndex.HPBar], _sm, UI_game.info, (int)UI_game.Index.HPBAR_LVUP);
			UISpriteController.ChangeSprite(_s[(int)UIIndex.Level], _sm, UI_game.info, (int)UI_game.Index.LVUP_LVUP);
			break;
		}
	}

	public void SetGameEventEffect(eGameEventEffect effect)
	{
		_gameEventEffect.SetAnimation(effect);
	}

	/// <summary>
	/// Shows the slot items of the mode: the three battle slots, or the cool item.
	/// </summary>
	public void SetMySlotItem(CGame.GameMode mode, CGameSlotItemList list)
	{
		if (mode == CGame.GameMode.Network)
		{
			for (int i = 0; i < 3; i++)
				DrawSlot(list, CGameSlotItemList._NetStartIndex + i, (int)UIIndex.SlotItem1 + i, (int)UIIndex.SlotGauge1 + i);
		}
		else
		{
			DrawSlot(list, CGameSlotItemList._SingleStartIndex, (int)UIIndex.CoolItem, (int)UIIndex.CoolItemGauge);
		}
	}

	/// <summary>
	/// Redraws screen slot index (0 to 2; the cool item is 0) after its item changed.
	/// </summary>
	public void SetMySlotItem(CGame.GameMode mode, CGameSlotItemList list, int index, bool bChangeItem)
	{
		if (bChangeItem == false)
			return;

		if (mode == CGame.GameMode.Network)
			DrawSlot(list, CGameSlotItemList._NetStartIndex + index, (int)UIIndex.SlotItem1 + index, (int)UIIndex.SlotGauge1 + index);
		else
			DrawSlot(list, CGameSlotItemList._SingleStartIndex, (int)UIIndex.CoolItem, (int)UIIndex.CoolItemGauge);
	}

	/// <summary>
	/// Redraws the gauges, and plays the ready effect on a battle slot that has just filled.
	/// </summary>
	public void UpdateMyItemSlot(CGameSlotItemList list)
	{
		SetMySlotItem(_mode, list);

		if (_mode == CGame.GameMode.Network)
		{
			for (int i = 0; i < 3; i++)
			{
				eSlotItemStatus status = list.list[CGameSlotItemList._NetStartIndex + i]._status;
				if (status == eSlotItemStatus.FullGauge && _slotStatus[i] != eSlotItemStatus.FullGauge)
					_gameEffect.SlotItemEffect(i);
				_slotStatus[i] = status;
			}
		}
	}

	/// <summary>
	/// An empty slot shows the empty frame. Otherwise the gray picture shows under the colored one,
	/// which rises with the gauge while the slot fills and is whole once it is full.
	/// </summary>
	private void DrawSlot(CGameSlotItemList list, int listIndex, int uiItem, int uiGauge)
	{
		if (list.list[listIndex].id == -1)
		{
			UISpriteController.ChangeSprite(_s[uiItem], _sm, UI_game.info, (int)UI_game.Index.ITEM_BG_GRAY);
			UISpriteController.HideSprite(_s[uiGauge]);
			return;
		}

		float ratio = 1f;
		switch (list.list[listIndex]._status)
		{
		case eSlotItemStatus.InitGauge:
			ratio = 0f;
			break;
		case eSlotItemStatus.Unusable:
		case eSlotItemStatus.Unusable1:
		case eSlotItemStatus.Unusable2:
			ratio = (float)list.list[listIndex]._currentGauge / Mathf.Max(1, list.list[listIndex].gaugeTerms);
			break;
		}

		UISpriteController.ChangeSprite(_s[uiItem], _sm, UI_game.info, (int)UI_game.Index.ITEM_GRAY_UP + list.list[listIndex].imgIndex);
		UISpriteController.ShowSprite(_s[uiGauge]);
		DrawGauge(_s[uiGauge], (int)UI_game.Index.ITEM_CLEAN_UP + list.list[listIndex].imgIndex, _pos[uiGauge], ratio, true);
	}

	private bool IsPressed(UIIndex index, Vector3 input)
	{
		RaycastHit hit;
		return (_obj[(int)index].GetComponent("BoxCollider") as BoxCollider).Raycast(_camera.ScreenPointToRay(input), out hit, 300f);
	}

	/// <summary>
	/// The battle slot (0 to 2) pressed at input, or -1. Only a slot that holds a usable item counts.
	/// </summary>
	public int CheckPressedMySlotItem(CGameSlotItemList list, Vector3 input)
	{
		if (_mode != CGame.GameMode.Network)
			return -1;

		for (int i = 0; i < 3; i++)
		{
			if (list.list[CGameSlotItemList._NetStartIndex + i].id != -1
				&& list.list[CGameSlotItemList._NetStartIndex + i]._status == eSlotItemStatus.Usable
				&& IsPressed(UIIndex.SlotItem1 + i, input))
				return i;
		}
		return -1;
	}

	public bool CheckPressedCoolItem(CGame.GameMode mode, Vector3 input)
	{
		return mode != CGame.GameMode.Network && IsPressed(UIIndex.CoolItem, input);
	}

	public bool CheckPressedGameMenu(Vector3 input)
	{
		return _mode == CGame.GameMode.Single && IsPressed(UIIndex.Pause, input);
	}

	/// <summary>
	/// screenPos is the popped block on the screen; high combos take the combo vanish effect.
	/// </summary>
	public void BlockVanishEffect(Vector3 screenPos, int comboCnt)
	{
		_gameEffect.BlockVanishEffect(ToUIPosition(screenPos), comboCnt);
	}

	public void NormalBlockVanishEffect(Vector3 worldPos)
	{
		_gameEffect.NormalBlockVanishEffect(worldPos);
	}

	public void GoodBlockVanishEffect(Vector3 worldPos)
	{
		_gameEffect.GoodBlockVanishEffect(worldPos);
	}

	/// <summary>
	/// The effect of an item event on my board; worldPos is the block the item was used on.
	/// </summary>
	public void ItemEffect(eGameItemEventType type, eGameItemType itemType, Vector3 worldPos)
	{
		switch (type)
		{
		case eGameItemEventType.Clock:
			_gameEffect.ItemClockEffect(true);
			_gameBGAni.ClockAnimation(true);
			break;
		case eGameItemEventType.Cloud:
			_gameEffect.ItemCloudEffect(true);
			break;
		case eGameItemEventType.SpeedUp:
			_gameEffect.ItemSpeedUpEffect(true);
			break;
		case eGameItemEventType.RemoveRow:
			_gameEffect.RowVanishEffect(worldPos);
			break;
		case eGameItemEventType.RemoveCol:
			_gameEffect.ColVanishEffect(worldPos);
			break;
		case eGameItemEventType.RemoveCross:
			_gameEffect.CrossVanishEffect(worldPos);
			break;
		case eGameItemEventType.Bomb:
			_gameEffect.BombBlockVanishEffect(worldPos);
			break;
		case eGameItemEventType.ConvertXBlock:
			_gameEffect.ConvertXBlockEffect(worldPos);
			break;
		case eGameItemEventType.AddLine:
		case eGameItemEventType.AddLine2:
			_gameEffect.ItemAddLineEffect(true, type);
			break;
		}
	}

	/// <summary>
	/// Ends the lasting effects when their item event runs out.
	/// </summary>
	public void DisappearItemEffect(eGameItemEventType type)
	{
		switch (type)
		{
		case eGameItemEventType.Clock:
			_gameEffect.ItemClockEffect(false);
			_gameBGAni.ClockAnimation(false);
			break;
		case eGameItemEventType.Cloud:
			_gameEffect.ItemCloudEffect(false);
			break;
		case eGameItemEventType.SpeedUp:
			_gameEffect.ItemSpeedUpEffect(false);
			break;
		}
	}

	public void ItemEffectOtherUser(eGameItemEventType type)
	{
		_otherBoardEffect.OtherBoardEffect(true, type);
	}

	public void DisappearItemEffectOtherUser(eGameItemEventType type)
	{
		_otherBoardEffect.OtherBoardEffect(false, type);
	}

	public void OtherNetBoardGameOver(bool bGameOver)
	{
		_otherBoardEffect.OtherBoardGameOver(bGameOver);
	}

	/// <summary>
	/// Draws the opponent's board from its last game data: normal blocks in their color, good and
	/// bad items dotted, X blocks dark; every block gray while the box item runs on it, or when the
	/// board is over. A block in the last three columns shows the danger effect.
	/// </summary>
	public void UpdateOtherUserNetBoard(CNetGamePacketInfo info, bool bAllSameBlock, bool bGameOver)
	{
		bool bDanger = false;
		for (int col = 0; col < info.byCol; col++)
		{
			for (int row = 0; row < info.byRow; row++)
			{
				int k = col * info.byRow + row;
				int type = info._byBoardType[k];
				if (type < 0)
				{
					_sBoard[k].hidden = true;
					continue;
				}

				int infoIndex;
				if (bGameOver)
					infoIndex = (int)UI_game.Index.BLOCK_GRAY2;
				else if (bAllSameBlock)
					infoIndex = (int)UI_game.Index.BLOCK_GRAY1;
				else if (type == (int)CBlock.BlockType.Normal)
					infoIndex = _blockColor[info._byBoardIndex[k]];
				else if (type == (int)CBlock.BlockType.ItemGood)
					infoIndex = (int)UI_game.Index.BLOCK_WHITEDOT;
				else if (type == (int)CBlock.BlockType.ItemBad)
					infoIndex = (int)UI_game.Index.BLOCK_BLACKDOT;
				else
					infoIndex = (int)UI_game.Index.BLOCK_DARKGRAY;
				UISpriteController.ChangeSprite(_sBoard[k], _sm, UI_game.info, infoIndex);
				_sBoard[k].Transform();

				if (col >= info.byCol - 3)
					bDanger = true;
			}
		}

		if (bDanger != _bOtherDanger)
		{
			_bOtherDanger = bDanger;
			_otherBoardEffect.OtherBoardAttack(bDanger);
		}
		UpdateOtherScore(info.nGameScore);
	}

	private void UpdateOtherScore(int score)
	{
		_otherScore = score;
		UISpriteController.DrawNumber(score, _sm, _s, (int)UIIndex.OtherScore1, (int)UIIndex.OtherScore8, UI_game.info, (int)UI_game.Index.SMALL_0,
										_pos[(int)UIIndex.OtherScore1].x, _pos[(int)UIIndex.OtherScore1].y, 0f, eNumberAlign.Right);
	}
}
