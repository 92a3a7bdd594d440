/*
 * Holds static lookup tables for the names of character part objects and for animation data. It
 * also holds CCharacterInfo, which keeps a character's current action, its root object, the seven
 * part objects found under that root by name, and its equipped costume. The animation name table
 * and the two per-animation tables share one column order of 27 animations.
 */
using UnityEngine;

public class CharacterRes
{
	/// <summary>
	/// CCharacterInfo reads only the first seven names, indexes 0 to 6.
	/// </summary>
	public static string[] PartName = {
		"Equip_Hair",
		"Equip_HairAcc",
		"Equip_FaceAcc",
		"Equip_HandR",
		"Equip_HandL",
		"Body",
		"Face",
		string.Empty,
		};

		/// <summary>
		/// Five rows of 27 clip names; several columns, such as run and the key animations, hold
		/// the same name in every row.
		/// </summary>
		public static string[,] AniName = {
		{"walk",
		"run",
		"right_key",
		"left_key",
		"center_key",
		"block_ex",
		"combo_ex1",
		"combo_ex2",
		"level_up",
		"bad_state",
		"fever_mode",
		"good_item",
		"bad_item",
		"attack_combo",
		"attack_item",
		"attacked",
		"win_once",
		"win_loop",
		"lose_once",
		"lose_loop",
		"fight_idle",
		"fight_ready",
		"fight_ready_loop",
		"fight_go",
		"gesture_head1",
		"gesture_body1",
		"idle"},
		{"walk_J",
		"run",
		"right_key",
		"left_key",
		"center_key",
		"block_ex",
		"combo_ex1_J",
		"combo_ex2",
		"level_up",
		"bad_state",
		"fever_mode",
		"good_item_J",
		"bad_item",
		"attack_combo_J",
		"attack_item_J",
		"attacked_J",
		"win_once_J",
		"win_loop_J",
		"lose_once_J",
		"lose_loop_J",
		"fight_idle_J",
		"fight_ready_J",
		"fight_ready_loop_J",
		"fight_go",
		"gesture_head1_J",
		"gesture_body1_J",
		"idle_J"},
		{"walk_LB",
		"run",
		"right_key",
		"left_key",
		"center_key",
		"block_ex",
		"combo_ex1_LB",
		"combo_ex2",
		"level_up",
		"bad_state",
		"fever_mode",
		"good_item_LB",
		"bad_item",
		"attack_combo_LB",
		"attack_item_LB",
		"attacked_LB",
		"win_once_LB",
		"win_loop_LB",
		"lose_once_LB",
		"lose_loop_LB",
		"fight_idle_LB",
		"fight_ready_LB",
		"fight_ready_loop_LB",
		"fight_go",
		"gesture_head1_LB",
		"gesture_body1_LB",
		"idle_LB"},
		{"walk_S",
		"run",
		"right_key",
		"left_key",
		"center_key",
		"block_ex",
		"combo_ex1_S",
		"combo_ex2",
		"level_up",
		"bad_state",
		"fever_mode",
		"good_item_S",
		"bad_item",
		"attack_combo_S",
		"attack_item_S",
		"attacked_S",
		"win_once_S",
		"win_loop_S",
		"lose_once_S",
		"lose_loop_S",
		"fight_idle_S",
		"fight_ready_S",
		"fight_ready_loop_S",
		"fight_go",
		"gesture_head1_S",
		"gesture_body1_S",
		"idle_S"},
		{"walk_U",
		"run",
		"right_key",
		"left_key",
		"center_key",
		"block_ex",
		"combo_ex1_U",
		"combo_ex2",
		"level_up",
		"bad_state",
		"fever_mode",
		"good_item_U",
		"bad_item",
		"attack_combo_U",
		"attack_item_U",
		"attacked_U",
		"win_once_U",
		"win_loop_U",
		"lose_once_U",
		"lose_loop_U",
		"fight_idle_U",
		"fight_ready_U",
		"fight_ready_loop_U",
		"fight_go",
		"gesture_head1_U",
		"gesture_body1_U",
		"idle_U"}
		};
	
		/// <summary>
		/// One texture offset per animation column; x values fall on quarter steps and y is either
		/// 0 or -0.5.
		/// </summary>
		public static Vector2[] AniChaFaceTextureOffset = {
		new Vector2(0.0f, 0.0f),	// walk
		new Vector2(0.5f, -0.5f),	// run
		new Vector2(0.25f, 0.0f),	// right key
		new Vector2(0.25f, 0.0f),	// left key
		new Vector2(0.25f, 0.0f),	// center key
		new Vector2(0.5f, 0.0f),	// block ex
		new Vector2(0.75f, 0.0f),	// combo ex1,2
		new Vector2(0.75f, 0.0f),	//
		new Vector2(0.75f, 0.0f),	// level up
		new Vector2(0.25f, -0.5f),	// bad state
		new Vector2(0.75f, 0.0f),	// fever mode
		new Vector2(0.75f, 0.0f),	// good item
		new Vector2(0.5f, -0.5f),	// bad item
		new Vector2(0.0f, -0.5f),	// attack combo
		new Vector2(0.0f, -0.5f),	// attack item
		new Vector2(0.5f, -0.5f),	// attacked
		new Vector2(0.75f, 0.0f),	// win
		new Vector2(0.5f, 0.0f),	
		new Vector2(0.75f, -0.5f),	// lose
		new Vector2(0.75f, -0.5f),	
		new Vector2(0.0f, -0.5f),	// fight
		new Vector2(0.0f, -0.5f),	
		new Vector2(0.0f, -0.5f),	
		new Vector2(0.0f, -0.5f),	
		new Vector2(0.75f, 0.0f),	// gesture
		new Vector2(0.75f, 0.0f),	
		new Vector2(0.0f, 0.0f)	// idle
	};

		/// <summary>
		/// One priority from 1 to 5 per animation column, in the same column order.
		/// </summary>
		public static int[] AniOrderOfPriority = {
		5,	// walk
		3,	// run
		5,	// right key
		5,	// left key
		5,	// center key
		4,	// block ex
		4,  // combo ex1
		4,	// combo ex2
		1,	// level up
		5,	// bad state
		5,	// fever mode
		2,	// good item
		2,  // bad item
		2,  // attack combo
		2,  // attack item
		3,	// attacked
		1,	// win
		1,	// win
		1,	// lose
		1,	// lose
		5,	// fight
		5,  // 
		5,
		5,
		5,	// gesture
		5,	// gesture
		5	// idle
		};
		
}

public class CCharacterInfo
{
	protected CharacterAction	_action;
	protected GameObject		_charObjRoot;
	protected GameObject[]		_charObjPart;
	protected CEquipCostume		_costumeInfo;

	public CCharacterInfo(GameObject charObj)
	{
		// New characters start in the Walking action.
		_action = CharacterAction.Walking;
		_costumeInfo = new CEquipCostume();
		_charObjRoot = charObj;
		_charObjPart = new GameObject[7];
		// With a null root, the part array stays all null.
		if(_charObjRoot != null) {
			for(int i = 0; i < 7; i++) {
				_charObjPart[i] = MyUtil.FindChildObject(_charObjRoot, CharacterRes.PartName[i]);
			}
		}
	}

	public CharacterAction action{
		get{ return _action; }
		set{ _action = value; }
	}
	public GameObject objRoot{
		get{ return _charObjRoot; }
	}
	public GameObject[] objPart{
		get{ return _charObjPart; }
	}
	public CEquipCostume costumeInfo{
		get{ return _costumeInfo; }
	}
	
	/// <summary>
	/// Unlike the constructor, a null obj sets the root to null but keeps the previous part
	/// objects.
	/// </summary>
	public void SetGameObejct(GameObject obj) {
		_charObjRoot = obj;
		if(_charObjRoot != null) {
			for(int i = 0; i < 7; i++) {
				_charObjPart[i] = MyUtil.FindChildObject(_charObjRoot, CharacterRes.PartName[i]);
			}
		}
	}

	/// <summary>
	/// Resets the action and the costume but keeps the root and part objects.
	/// </summary>
	public void Init()
	{
		_action = CharacterAction.Walking;
		_costumeInfo.Init();
	}

	/***
	 데이터를 디코딩 한다.
	 ***/	
	public void DecodeItemInfo(byte[] buff) {
		// Replaces the equipped character and slots from a byte buffer; DecodeEquipCostume gives
		// the layout.
		_costumeInfo.DecodeEquipCostume(buff);
	}

	public void CopyTo(CCharacterInfo dest)
	{
		dest._action = _action;
		dest._charObjRoot = _charObjRoot;
		// The root and the part array are shared with dest, not copied.
		dest._charObjPart = _charObjPart;
		// CEquipCostume.CopyTo copies from its argument into the receiver, so dest's costume takes
		// this character's id and slots.
		dest._costumeInfo.CopyTo(_costumeInfo);
	}
	
	
}
