/*
 * Drives the game's visual effects: three slot-item sprite animations built in Awake, one-shot 3D
 * vanish effects spawned from Resources prefabs, item overlays switched on and off, two add-line
 * prefabs created by Init, and combo-attack projectiles. Awake runs before OnEnable, which clears
 * the ArrayLists Awake creates, and Init must run before Update reaches the Play branch, which
 * reads the add-line objects' active flag without a null check. Each combo attack lives in three
 * parallel ArrayLists (object, slope, intercept) that are added to and removed from at the same
 * index. Update moves each projectile along its precomputed line toward one fixed target, then
 * spawns the end effect. ComboAttackedEffect stores a timestamp per hit, and Update turns each
 * timestamp into a make-blocks message after half a second.
 */
using UnityEngine;
using System.Collections;

public class GameEffect : MonoBehaviour
{
	/// <summary>
	/// One entry per slot-item effect; Max sizes the sprite, object and animation arrays, so adding
	/// an entry adds one more slot effect.
	/// </summary>
	private enum eGameEffect
	{
		netItemSlotEffect1,
		netItemSlotEffect2,
		netItemSlotEffect3,
		Max
	}

	/// <summary>
	/// Index i here holds the sprite attached to _objEffect[i].
	/// </summary>
	private Sprite[] _sEffect;
	private GameObject[] _objEffect;
	public SpriteManager _smEffect;
	//
	private UVAnimation[] _aniSlotItemEffect;

	// 3D Effect 
	public Camera _camera3DEffect;
	public GameObject _objRoot;
	public GameObject _obj3DEffectRoot;
	public string strBlockVanishEffect;
	public string strComboAttackBlockEffect;
	public string strGoodBlockEffect;
	public string strNormalBlockEffect;
	public string strBombBlockEffect;
	public string strRowVanishEffect;
	public string strColVanishEffect;
	public string strConvertXBlockEffect;
	
	/// <summary>
	/// Hit-effect objects added by ComboAttackedEffect; UdateComboAttacked drops entries once Unity
	/// reports them destroyed.
	/// </summary>
	private ArrayList arComboAttacked;
	/// <summary>
	/// Time.time of each ComboAttackedEffect call, boxed as float; each entry yields one
	/// make-blocks message.
	/// </summary>
	private ArrayList arComboAttackedTime;
	public string strComboAttackedEffect;
	public string strComboAttackedEffect_iPad;	
	public GameObject _objEffectPrefabRoot;
	
	//Item Clock Effect
	public GameObject objClockEffect;
	public string[] strClockAni;
	
	//Item Cloud Effect
	public GameObject objCloudEffect;
	public GameObject objCloudEffect2;
	
	//Item Speed Up Effect
	public GameObject objSpeedUpEffect;
	
	/// <summary>
	/// Flying combo-attack objects; the slope and intercept lists hold the line y = slope * x +
	/// intercept for the same index.
	/// </summary>
	private ArrayList arComboAttack;
	private ArrayList arComboAttackSlope;
	private ArrayList arComboAttackYintercept;
	public string strComboAttackEffect1;
	public string strComboAttackEffect2;
	public string strComboAttackEffect2_iPad;
	/// <summary>
	/// Shared end point for every combo-attack projectile, set in Awake from the size of UI_game
	/// entry 31, offset in from the top-right corner.
	/// </summary>
	private Vector3 vComboAttackTargetPos = new Vector3();
	/// <summary>
	/// Base horizontal speed in local units per second; UpdateComboAttack multiplies it by a
	/// screen-width factor.
	/// </summary>
	private readonly float fComboAttackSpeed = 600.0f;
	
	//Item Fever
	public GameObject objFeverEffectRoot;
	public GameObject objFeverUI;
	public GameObject objFeverUI2;
	public string strFeverParticleEffect;
	public string[] strFeverAni;
	
	//Effect2
	public string _strPrefabAddLine;
	private GameObject _objAddLine;
	public string _strPrefabAddLine2;
	private GameObject _objAddLine2;
	
	/// <summary>
	/// Longest animation length of each add-line prefab, filled in Init; Update hides the object
	/// once this much time has passed since _fEffectStartTime.
	/// </summary>
	private float _fAddLineAniTime = 0.0f;
	private float _fAddLine2AniTime = 0.0f;
	/// <summary>
	/// Time.time when SlotItemAttack last showed an add-line object; one stamp serves both, since
	/// SlotItemAttack shows at most one.
	/// </summary>
	private float _fEffectStartTime = 0.0f;
	
	//Init Function
	void Start ()
	{
	}
	
	void Awake()
	{
		// Scales both effect roots by the UI scale so prefab children match the UI size.
		_objEffectPrefabRoot.transform.localScale = new Vector3( MyUIScreen.scale, MyUIScreen.scale, MyUIScreen.scale );
		objFeverEffectRoot.transform.localScale = new Vector3( MyUIScreen.scale, MyUIScreen.scale, MyUIScreen.scale );
		// In network mode the fever root is destroyed rather than only hidden.
		if(CGame.gameMode == CGame.GameMode.Network)
		{
			MyUtil.DestroyGameObjectActive(objFeverEffectRoot);
		}
		
		_objEffect = new GameObject[(int)eGameEffect.Max];
		_sEffect = new Sprite[(int)eGameEffect.Max];
		
		int i;
		
		// Start y for the first slot effect: the bottom edge, 15 scaled units lower, then three
		// ITEM_CLEAN_E heights up. With half height 160, height 40 and scale 1 this gives -55, and
		// the loop then places the others at -100 and -145.
		float fDeltaPosY = -MyUIScreen.halfHeight - 15 * MyUIScreen.scale + UI_game.info[(int)UI_game.Index.ITEM_CLEAN_E, 3] * 3 * MyUIScreen.scale;
		
		for (i = 0; i < (int)eGameEffect.Max; ++i)
		{
			 _objEffect[(int)eGameEffect.netItemSlotEffect1 + i]= new GameObject("slot item effect" + i);
			_objEffect[(int)eGameEffect.netItemSlotEffect1 + i].transform.parent = _objRoot.transform;
			_objEffect[(int)eGameEffect.netItemSlotEffect1 + i].layer = _objRoot.layer;
			// All slot effects share this x, inset from the right edge by half the effect sprite
			// width minus 48 scaled units.
			_objEffect[(int)eGameEffect.netItemSlotEffect1 + i].transform.localPosition = new Vector3( MyUIScreen.halfWidth - ( (UI_game_effect.info[0,2] / 2) - 48 ) *MyUIScreen.scale, fDeltaPosY, 0);
			
			// Each sprite uses row 0 of UI_game_effect.info and reports animation end to
			// SlotItemEffectDelegate.
			_sEffect[(int)eGameEffect.netItemSlotEffect1 + i]= UISpriteController.AddSprite( _objEffect[(int)eGameEffect.netItemSlotEffect1 + i], _smEffect, UI_game_effect.info, 0, false );
			_sEffect[(int)eGameEffect.netItemSlotEffect1 + i].SetAnimCompleteDelegate( SlotItemEffectDelegate );
			
			fDeltaPosY -= (UI_game.info[(int)UI_game.Index.ITEM_CLEAN_E, 3] + 5) * MyUIScreen.scale;
		}		
		
		// Rows 0 to 4 of UI_game_effect.info give five UV frames, and all slot animations share
		// them.
		Vector2[] uva = new Vector2[5];
		for (i = 0; i < 5; ++i)
		{
			uva[i] = _smEffect.PixelCoordToUVCoord(new Vector2(UI_game_effect.info[0+i,0], UI_game_effect.info[0+i,1]));
		}
		
		_aniSlotItemEffect = new UVAnimation[(int)eGameEffect.Max];
		for (i = 0; i < (int)eGameEffect.Max; ++i)
		{
			_aniSlotItemEffect[i] = new UVAnimation();
			_aniSlotItemEffect[i].SetAnim(uva);
			// At 20 frames per second the five frames take a quarter second.
			_aniSlotItemEffect[i].framerate = 20;
			_aniSlotItemEffect[i].loopCycles = 0;	// 1Cycles=5Frames
			
			_sEffect[(int)eGameEffect.netItemSlotEffect1 + i].AddAnimation( _aniSlotItemEffect[i] );
		}
		
		for (i = 0; i < (int)eGameEffect.Max; ++i)
		{
			// The sprites stay hidden until SlotItemEffect shows one.
			_sEffect[(int)eGameEffect.netItemSlotEffect1 + i].hidden = true;
		}
		
		MyUtil.SetGameObjectActive(objClockEffect, false);
		MyUtil.SetGameObjectActive(objCloudEffect, false);
		MyUtil.SetGameObjectActive(objCloudEffect2, false);
		MyUtil.SetGameObjectActive(objSpeedUpEffect, false);
		
		arComboAttacked = new ArrayList();
		arComboAttackedTime = new ArrayList();
		
		arComboAttack = new ArrayList();
		arComboAttackSlope = new ArrayList();	
		arComboAttackYintercept = new ArrayList();
		
		vComboAttackTargetPos = new Vector3(MyUIScreen.halfWidth - ((UI_game.info[31, 2] / 2) + 8) * MyUIScreen.scale, 
										MyUIScreen.halfHeight - ((UI_game.info[31, 3] / 2) - 4) * MyUIScreen.scale, 
										0.0f);
		
	}
	
	/// <summary>
	/// Runs on every enable: it hides the overlays and empties all combo lists. Clearing the time
	/// list also drops any make-blocks messages still waiting.
	/// </summary>
	void OnEnable()
	{
		MyUtil.SetGameObjectActive(objClockEffect, false);
		MyUtil.SetGameObjectActive(objCloudEffect, false);
		MyUtil.SetGameObjectActive(objCloudEffect2, false);
		MyUtil.SetGameObjectActive(objSpeedUpEffect, false);
		MyUtil.SetGameObjectActive(objFeverEffectRoot, false);
		
		arComboAttacked.Clear();
		arComboAttackSlope.Clear();
		arComboAttackYintercept.Clear();
		arComboAttackedTime.Clear();
		arComboAttack.Clear();	
	}
	
	void OnDisable()
	{
		for (int i = 0; i < (int)eGameEffect.Max; ++i)
		{
			if(_sEffect[(int)eGameEffect.netItemSlotEffect1 + i] != null)
				_sEffect[(int)eGameEffect.netItemSlotEffect1 + i].hidden = true;
		}
		
		MyUtil.SetGameObjectActive(objClockEffect, false);
		MyUtil.SetGameObjectActive(objFeverEffectRoot, false);	
		
		// Walks backward so that RemoveAt does not shift entries not yet visited.
		for(int i = arComboAttacked.Count - 1 ; i >= 0 ; i --)
		{
			if(arComboAttacked[i] != null)
			{
				MyUtil.DestroyGameObjectActive(arComboAttacked[i] as GameObject);
				arComboAttacked.RemoveAt(i);
			}
		}
		
		// Removes the same index from all three lists so slope and intercept stay paired with
		// their object.
		for(int i = arComboAttack.Count - 1 ; i >= 0 ; i --)
		{
			if(arComboAttack[i] != null)
			{
				MyUtil.DestroyGameObjectActive(arComboAttack[i] as GameObject);
				arComboAttack.RemoveAt(i);
				arComboAttackSlope.RemoveAt(i);
				arComboAttackYintercept.RemoveAt(i);
			}
		}
	}
	
	/// <summary>
	/// Loads both add-line prefabs, parents them under this object, records their longest animation
	/// length and scales them for the screen.
	/// </summary>
	public void Init()
	{
		_fAddLineAniTime = 0.0f;
		_objAddLine = Instantiate(Resources.Load(_strPrefabAddLine)) as GameObject;
		MyUtil.SetGameObject(_objAddLine, this.gameObject, this.gameObject);
		
		MyUtil.GetMaxAnimationLength(_objAddLine, ref _fAddLineAniTime);
		
		// Width tiers: 2048 and above gets 4x, 960 and above 2x, anything else 1x. The two larger
		// tiers also multiply the local x and y by MyUIScreen.scale and keep z.
		if(Screen.width >= 2048)
		{
			_objAddLine.transform.localScale = new Vector3(4.0f, 4.0f, 4.0f);

			Vector3 temp = _objAddLine.transform.localPosition;
			_objAddLine.transform.localPosition = new Vector3(temp.x * MyUIScreen.scale,
																temp.y * MyUIScreen.scale,
																temp.z);
		}
		else if(Screen.width >= 960)
		{
			_objAddLine.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
			
			Vector3 temp = _objAddLine.transform.localPosition;
			_objAddLine.transform.localPosition = new Vector3(temp.x * MyUIScreen.scale,
																temp.y * MyUIScreen.scale,
																temp.z);
		}
		else
		{
			_objAddLine.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);	
		}
		
		// The overlay starts hidden; SlotItemAttack shows it.
		MyUtil.SetGameObjectActive(_objAddLine, false);
		
		
		// Same steps for the second add-line prefab.
		_fAddLine2AniTime = 0.0f;
		_objAddLine2 = Instantiate(Resources.Load(_strPrefabAddLine2)) as GameObject;
		MyUtil.SetGameObject(_objAddLine2, this.gameObject, this.gameObject);
		
		MyUtil.GetMaxAnimationLength(_objAddLine2, ref _fAddLine2AniTime);
		
		if(Screen.width >= 2048)
		{
			_objAddLine2.transform.localScale = new Vector3(4.0f, 4.0f, 4.0f);

			Vector3 temp = _objAddLine2.transform.localPosition;
			_objAddLine2.transform.localPosition = new Vector3(temp.x * MyUIScreen.scale,
																temp.y * MyUIScreen.scale,
																temp.z);
		}
		else if(Screen.width >= 960)
		{
			_objAddLine2.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
			
			Vector3 temp = _objAddLine2.transform.localPosition;
			_objAddLine2.transform.localPosition = new Vector3(temp.x * MyUIScreen.scale,
																temp.y * MyUIScreen.scale,
																temp.z);
		}
		else
		{
			_objAddLine2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);	
		}
		
		MyUtil.SetGameObjectActive(_objAddLine2, false);
	}
	
	/// <summary>
	/// Destroys the add-line overlays and the slot effect objects. The nulled add-line fields make
	/// Update's game-over branch skip them.
	/// </summary>
	public void OutScene()
	{
		MyUtil.DestroyGameObjectActive(_objAddLine);
		MyUtil.DestroyGameObjectActive(_objAddLine2);
		
		_objAddLine = null;
		_objAddLine2 = null;
		
		for(int i=0;i < _objEffect.Length;i++){
			if(_objEffect[i]!= null){
				// Each sprite is removed from its SpriteManager before its object is destroyed.
				_smEffect.RemoveSprite( _sEffect[i] );
				DestroyImmediate(_objEffect[i]);
			}
		}
	}
	
	void Update()
	{
		// The Count checks skip the update loops when nothing is pending.
		if ( arComboAttack.Count > 0 )
			UpdateComboAttack();
				
		if( arComboAttacked.Count > 0 )
			UdateComboAttacked();
		
		// On game over the clouds are hidden and any visible add-line overlay is switched off.
		if( CGame.gameState == CGame.GameState.GameOver )
		{
			ItemCloudEffect(false);

			if( _objAddLine != null && _objAddLine.active )
				MyUtil.SetGameObjectActive(_objAddLine, false);
			
			if( _objAddLine2 != null && _objAddLine2.active )
				MyUtil.SetGameObjectActive(_objAddLine2, false);
		}
		
		if( CGame.gameState == CGame.GameState.Play )
		{
			// An overlay turns off on the first Play frame after its longest animation ends.
			// Example: shown at 10.0 with a 1.5 s clip, it hides on the first frame past 11.5.
			if( _objAddLine.active && Time.time - _fEffectStartTime > _fAddLineAniTime )
				MyUtil.SetGameObjectActive(_objAddLine, false);
			
			if( _objAddLine2.active && Time.time - _fEffectStartTime > _fAddLine2AniTime )
				MyUtil.SetGameObjectActive(_objAddLine2, false);
		}
	}
	
	/// <summary>
	/// Removes each slot sprite from the manager and nulls it, so the null check in OnDisable skips
	/// it.
	/// </summary>
	void OnApplicationQuit()
	{
		int i;
		for (i = 0; i < (int)eGameEffect.Max; ++i)
		{
			if(_sEffect[i] != null)
			{
				_smEffect.RemoveSprite( _sEffect[i] );
				_sEffect[i] = null;
			}
			
			MyUtil.DestroyGameObjectActive(_objEffect[i]);
		}
	}
	
	//ItemSlotUI--
	public void SlotItemEffect(int i)
	{
		// i picks slot 0 to 2; any other value is outside the arrays and throws.
		_sEffect[(int)eGameEffect.netItemSlotEffect1 + i].hidden = false;
		_sEffect[(int)eGameEffect.netItemSlotEffect1 + i].PlayAnim( _aniSlotItemEffect[i] );
	}
	
	/// <summary>
	/// Awake registers this as the completion callback. It does nothing, so no code here hides the
	/// sprite after playback.
	/// </summary>
	public void SlotItemEffectDelegate()
	{
	}
	
	//3DEffect
	public void BlockVanishEffect(Vector3 worldPoint, int comboCnt)
	{
		GameObject objBlockVanish;
		// A combo count of 3 or more uses the combo prefab; lower counts use the plain vanish
		// prefab.
		if(comboCnt > 2)
			objBlockVanish = (GameObject)Instantiate(Resources.Load(strComboAttackBlockEffect));
		else
			objBlockVanish = (GameObject)Instantiate(Resources.Load(strBlockVanishEffect));

		// DestroyEffectObj reparents the effect first. The world position and camera facing are
		// set afterwards, so the reparenting does not move the effect off worldPoint.
		DestroyEffectObj( objBlockVanish );

		objBlockVanish.transform.position = worldPoint;
		// Turns the effect toward the 3D effect camera.
		objBlockVanish.transform.LookAt( _camera3DEffect.transform );		
	}
	
	/// <summary>
	/// Same steps as BlockVanishEffect, with a fixed prefab; the next two methods repeat the
	/// pattern.
	/// </summary>
	public void NormalBlockVanishEffect(Vector3 worldPoint)
	{
		GameObject objBlockVanish = (GameObject)Instantiate(Resources.Load(strNormalBlockEffect));
		
		DestroyEffectObj( objBlockVanish );
		
		objBlockVanish.transform.position = worldPoint;
		objBlockVanish.transform.LookAt( _camera3DEffect.transform );
	}
	
	public void GoodBlockVanishEffect(Vector3 worldPoint)
	{
		GameObject objBlockVanish = (GameObject)Instantiate(Resources.Load(strGoodBlockEffect));
		
		DestroyEffectObj( objBlockVanish );
		
		objBlockVanish.transform.position = worldPoint;
		objBlockVanish.transform.LookAt( _camera3DEffect.transform );
	}
	
	public void BombBlockVanishEffect(Vector3 worldPoint)
	{
		GameObject objBlockVanish = (GameObject)Instantiate(Resources.Load(strBombBlockEffect));
		
		DestroyEffectObj( objBlockVanish );
		
		objBlockVanish.transform.position = worldPoint;
		objBlockVanish.transform.LookAt( _camera3DEffect.transform );
	}
	
	/// <summary>
	/// Unlike ColVanishEffect, this moves the effect one unit toward negative z before placing it.
	/// </summary>
	public void RowVanishEffect(Vector3 worldPos)
	{
		GameObject objBlockVanished = (GameObject)Instantiate(Resources.Load(strRowVanishEffect));

		MyUtil.DestroyEffectObj(objBlockVanished, this.gameObject, _obj3DEffectRoot);

		worldPos.z = worldPos.z - 1.0f;
		objBlockVanished.transform.position = worldPos;
	}
	
	public void ColVanishEffect(Vector3 worldPos)
	{
		GameObject objBlockVanished = (GameObject)Instantiate(Resources.Load(strColVanishEffect));

		MyUtil.DestroyEffectObj(objBlockVanished, this.gameObject, _obj3DEffectRoot);

		objBlockVanished.transform.position = worldPos;
	}
	
	/// <summary>
	/// Spawns the row and column effects at one point; the row effect gets no z offset here.
	/// </summary>
	public void CrossVanishEffect(Vector3 worldPos)
	{
		GameObject objBlockVanishedRow = (GameObject)Instantiate(Resources.Load(strRowVanishEffect));
		GameObject objBlockVanishedCol = (GameObject)Instantiate(Resources.Load(strColVanishEffect));

		MyUtil.DestroyEffectObj(objBlockVanishedRow, this.gameObject, _obj3DEffectRoot);
		MyUtil.DestroyEffectObj(objBlockVanishedCol, this.gameObject, _obj3DEffectRoot);

		objBlockVanishedRow.transform.position = worldPos;
		objBlockVanishedCol.transform.position = worldPos;
	}	
	
	public void ConvertXBlockEffect(Vector3 worldPos)
	{
		GameObject objBlockConverted = (GameObject)Instantiate(Resources.Load(strConvertXBlockEffect));

		MyUtil.DestroyEffectObj(objBlockConverted, this.gameObject, _obj3DEffectRoot);

		objBlockConverted.transform.position = worldPos;
	}	
	
	//Item Clock Effect
	public void ItemClockEffect(bool bAppear)
	{
		// Plays the first clip and queues the second to start once the first finishes; strClockAni
		// needs at least two names.
		if (bAppear == true)
		{
			MyUtil.SetGameObjectActive(objClockEffect, true);
			
			objClockEffect.animation.Play(strClockAni[0]);
			objClockEffect.animation.PlayQueued(strClockAni[1], QueueMode.CompleteOthers);
		}
		else
		{
			// Stops the animation before deactivating so a later appear starts from the first
			// clip.
			objClockEffect.animation.Stop();			
			MyUtil.SetGameObjectActive(objClockEffect, false);
		}
	}
	
	//Item Cloud Effect
	public void ItemCloudEffect(bool bAppear)
	{
		// Both cloud objects always switch together.
		if (bAppear == true)
		{
			MyUtil.SetGameObjectActive(objCloudEffect, true);
			MyUtil.SetGameObjectActive(objCloudEffect2, true);
		}
		else
		{
			MyUtil.SetGameObjectActive(objCloudEffect, false);
			MyUtil.SetGameObjectActive(objCloudEffect2, false);
		}
	}	
	
	//Item Speed Up Effect
	public void ItemSpeedUpEffect(bool bAppear)
	{
		if (bAppear == true)
		{
			MyUtil.SetGameObjectActive(objSpeedUpEffect, true);
			
			// Plays the object's default clip.
			objSpeedUpEffect.animation.Play();
		}
		else
		{
			objSpeedUpEffect.animation.Stop();			
			MyUtil.SetGameObjectActive(objSpeedUpEffect, false);
		}
	}
		
	//Item Add Line Effect
	public void ItemAddLineEffect(bool bAppear, eGameItemEventType type)
	{
		// Only the appear case does anything; Update and SlotItemAttack hide the overlays.
		if (bAppear == true)
		{
			SlotItemAttack(type);
		}
	}
	
	
	/// <summary>
	/// Spawns the hit effect under _objRoot and records it with a timestamp for UdateComboAttacked.
	/// A width of 1024 or more uses the iPad prefab.
	/// </summary>
	public void ComboAttackedEffect()
	{
		GameObject objTemp;
		if(Screen.width >= 1024)
			objTemp = (GameObject)Instantiate(Resources.Load(strComboAttackedEffect_iPad));
		else
			objTemp = (GameObject)Instantiate(Resources.Load(strComboAttackedEffect));
		
		objTemp.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
		objTemp.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
		
		// Same scale tiers as Init. At 2048 and above the first child's x and y are also scaled
		// and its z set to -2.
		if(Screen.width >= 2048)
		{
			objTemp.transform.localScale = new Vector3(4.0f, 4.0f, 4.0f);
			
			Vector3 temp = objTemp.transform.GetChild(0).transform.localPosition;
			objTemp.transform.GetChild(0).transform.localPosition = new Vector3(temp.x * MyUIScreen.scale,
																				temp.y * MyUIScreen.scale,
																				-2);
		}
		else if(Screen.width >= 960)
		{
			objTemp.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
		}
		else
			objTemp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		MyUtil.DestroyEffectObj(objTemp, this.gameObject, _objRoot);
		// The object and its time are pruned separately in UdateComboAttacked: the object once
		// destroyed, the time after 0.5 s.
		arComboAttacked.Add(objTemp);
		arComboAttackedTime.Add(Time.time);
	}
	
	private void UdateComboAttacked()
	{
		for ( int i = 0 ; i < arComboAttacked.Count ; ++i )
		{
			// The cast gives a GameObject, so == uses Unity's comparison, which treats a destroyed
			// object as null.
			if( ( arComboAttacked[i] as GameObject ) == null )
				arComboAttacked.RemoveAt(i);
		}
		
		for ( int i = 0 ; i < arComboAttackedTime.Count ; ++i )
		{
			// Each timestamp at least 0.5 s old sends one RecvMessageMakeBlocksAsBeAttacked and is
			// removed. A hit at 3.0 fires on the first frame at or after 3.5. DontRequireReceiver
			// means no receiver is needed.
			if( Time.time - ( float )arComboAttackedTime[i] >= 0.5f )
			{
				SceneManager.script.GetCurrentGameGameObject().SendMessage("RecvMessageMakeBlocksAsBeAttacked", SendMessageOptions.DontRequireReceiver);
				arComboAttackedTime.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Spawns a projectile at pos, scales it like ComboAttackedEffect and stores the line from pos
	/// to the target for UpdateComboAttack.
	/// </summary>
	public void ComboAttackEffectStart(Vector3 pos)
	{
		float fDslope = 0.0f;
		float fDyintercept = 0.0f;
		
		GameObject objComboAttack = (GameObject)Instantiate(Resources.Load(strComboAttackEffect1));
		
		// z is forced to -1, the same depth UpdateComboAttack keeps while moving.
		pos.z = -1.0f;
		objComboAttack.transform.localPosition = pos;
		
		if(Screen.width >= 2048)
		{
			objComboAttack.transform.localScale = new Vector3(4.0f, 4.0f, 4.0f);
			
			Vector3 temp = objComboAttack.transform.GetChild(0).transform.localPosition;
			objComboAttack.transform.GetChild(0).transform.localPosition = new Vector3(temp.x * MyUIScreen.scale,
																						temp.y * MyUIScreen.scale,
																						-2);
		}
		else if(Screen.width >= 960)
		{
			objComboAttack.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
		}
		else
			objComboAttack.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		MyUtil.SetGameObject(objComboAttack, this.gameObject, _objRoot);
		
		arComboAttack.Add(objComboAttack);
		
		// Slope and intercept of the line through pos and the target. From (0,0) toward (100,50)
		// the slope is 0.5 and the intercept 0. If pos.x equals the target x, both divisions are
		// by zero and give infinity or NaN.
		fDslope = (vComboAttackTargetPos.y - pos.y) / (vComboAttackTargetPos.x - pos.x);
		arComboAttackSlope.Add(fDslope);
		fDyintercept = (vComboAttackTargetPos.x * pos.y - pos.x * vComboAttackTargetPos.y) / (vComboAttackTargetPos.x - pos.x);
		arComboAttackYintercept.Add(fDyintercept);
	}

	/// <summary>
	/// Spawns the arrival effect at local (0,0,-1) under _objRoot; MyUtil.DestroyEffectObj is given
	/// it and _objRoot.
	/// </summary>
	public void ComboAttackEffectEnd()
	{
		GameObject objComboAttack;
		if(Screen.width >= 1024)
			objComboAttack = (GameObject)Instantiate(Resources.Load(strComboAttackEffect2_iPad));
		else
			objComboAttack = (GameObject)Instantiate(Resources.Load(strComboAttackEffect2));
		
		objComboAttack.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
		
		if(Screen.width >= 2048)
			objComboAttack.transform.localScale = new Vector3(4.0f, 4.0f, 4.0f);
		else if(Screen.width >= 960)
			objComboAttack.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
		else
			objComboAttack.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		MyUtil.DestroyEffectObj(objComboAttack, this.gameObject, _objRoot);
	}

	void UpdateComboAttack()
	{
		for ( int i = 0 ; i < arComboAttack.Count ; ++i )
		{
			if( ( arComboAttack[i] as GameObject ) != null )
			{
				Vector3 p = ( arComboAttack[i] as GameObject ).transform.localPosition;
				
				// The screen factor uses integer division with a floor of 1. A 1136-wide screen
				// gives 2, so the speed is 1200 per second. MoveTowards never overshoots, so x
				// ends exactly on the target.
				float fX = Mathf.MoveTowards(p.x, vComboAttackTargetPos.x, fComboAttackSpeed * Mathf.Max(1, Screen.width / 480) * Time.deltaTime);
				// y follows the stored line, and Min keeps it from passing the target y.
				float fY = Mathf.Min(vComboAttackTargetPos.y, fX * (float)arComboAttackSlope[i] + (float)arComboAttackYintercept[i]);

				( arComboAttack[i] as GameObject ).transform.localPosition = new Vector3(fX, fY, -1.0f);
			}
			
			if( ( arComboAttack[i] as GameObject ) != null )
			{
				Vector3 v = ( arComboAttack[i] as GameObject ).transform.localPosition;
				
				// Exact float equality works here because MoveTowards returns the target value
				// itself once within one step.
				if ( v.x == vComboAttackTargetPos.x )
				{
					// On arrival the end effect spawns and all three lists drop this index
					// together.
					ComboAttackEffectEnd();
					MyUtil.DestroyGameObjectActive( arComboAttack[i] as GameObject );
					arComboAttack.RemoveAt(i);
					arComboAttackSlope.RemoveAt(i);
					arComboAttackYintercept.RemoveAt(i);
				}
			}
		}		
	}

	//Fever
	public void FeverEffect(bool bAppear)
	{
		// Spawns a particle burst under the fever root and restarts both UI animations. Stop comes
		// before Play so a repeat call starts over; UI2 queues its second clip after the first.
		if ( bAppear == true )
		{
			GameObject objFeverParticle = (GameObject)Instantiate( Resources.Load(strFeverParticleEffect) );
			MyUtil.SetGameObjectActive(objFeverEffectRoot, true);
			
			objFeverParticle.transform.localPosition = new Vector3(0,0,-1);
			
     		MyUtil.DestroyEffectObj(objFeverParticle, objFeverEffectRoot, objFeverEffectRoot);
			
			objFeverUI.animation.Stop();
			objFeverUI2.animation.Stop();
			
			objFeverUI.animation.Play();
			objFeverUI2.animation.Play(strFeverAni[0]);
			objFeverUI2.animation.PlayQueued(strFeverAni[1], QueueMode.CompleteOthers);
		}
		else
		{
			objFeverUI.animation.Stop();
			objFeverUI2.animation.Stop();
			
			// On disappear, animation on the fever root is turned off through MyUtil before the
			// root is hidden.
			MyUtil.SetGameObjectAnimation(objFeverEffectRoot, false);
			MyUtil.SetGameObjectActive(objFeverEffectRoot, false);
		}
	}
	
	//Common
	private void DestroyEffectObj(GameObject obj)
	{
		// Reparents obj under this object and moves it and its direct children to the 3D effect
		// layer. A child with a particle emitter is destroyed after maxEnergy; otherwise a child
		// with animation is destroyed after its clip length. The parent is destroyed after the
		// longest of these times and its own clip. Example: own clip 1.0 and an emitter child at
		// 2.5 mean the parent goes after 2.5 s.
		int i;
		float longAni = 0.0f;
		obj.transform.parent = this.gameObject.transform;
		obj.layer = _obj3DEffectRoot.layer;
		if (obj.animation != null)
		{
			longAni = obj.animation.clip.length;
		}
		for (i = 0; i < obj.transform.childCount; ++i)
		{
			GameObject objChild = obj.transform.GetChild(i).gameObject;
			objChild.layer = _obj3DEffectRoot.layer;
			if (objChild.particleEmitter != null)
			{
				Destroy(objChild, objChild.particleEmitter.maxEnergy);
				if (longAni < objChild.particleEmitter.maxEnergy)
				{
					longAni = objChild.particleEmitter.maxEnergy;
				}
			}
			else if (objChild.animation != null)
			{
				Destroy(objChild, objChild.animation.clip.length);
				if (longAni < objChild.animation.clip.length)
				{
					longAni = objChild.animation.clip.length;
				}
			}
		}
		Destroy(obj, longAni);
	}
	
	public void SlotItemAttack(eGameItemEventType type)
	{
		// Both overlays are hidden first, so at most one shows. Types other than AddLine and
		// AddLine2 leave both hidden.
		MyUtil.SetGameObjectActive(_objAddLine, false);
		MyUtil.SetGameObjectActive(_objAddLine2, false);
		
		switch(type)
		{
		case eGameItemEventType.AddLine:
			MyUtil.SetGameObjectActive(_objAddLine, true);
			// Starts the timer that Update compares against this overlay's animation length.
			_fEffectStartTime = Time.time;
			break;
		case eGameItemEventType.AddLine2:
			MyUtil.SetGameObjectActive(_objAddLine2, true);
			_fEffectStartTime = Time.time;
			break;
		}
	}
}
