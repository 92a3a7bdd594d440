/*
 * Drives the on-screen characters: the local player's, another user's (shown in network rooms and
 * friend views) and a base mesh under the local one. It binds the two character objects to the
 * player data in Start, then SetCharforCurrentSC shows, hides and places them and their cameras
 * for each scene. Update restarts an idle or walking loop whenever the local character's animation
 * stops. In network mode it also runs the attack effects queued by the SetNetGame methods.
 * SetAction decides by priority whether a new animation may replace the current one, and
 * SetCostume builds a character's parts from costume IDs using the mesh arrays and the name
 * lookups at the end.
 */
using System;
using System.Collections;
using UnityEngine;

public class Character : MonoBehaviour
{
	/// <summary>
	/// Costume meshes searched by name in GetCostumeMesh; an entry whose name matches no costume
	/// leaves the part's mesh null.
	/// </summary>
	public Mesh[] _CostumeItemMesh;

	public Material[] _CostumeItemMaterial;

	/// <summary>
	/// Index 0 is the default body mesh that SetCostume puts on part slot 5 before any costume is
	/// applied.
	/// </summary>
	public Mesh[] _CostumeItemBodyMesh;

	public Material[] _CostumeItemBodyMaterial;

	/// <summary>
	/// Character meshes searched by GetCharMesh; index 0 is both the reset mesh for part slot 6 and
	/// the fallback when a name is not found.
	/// </summary>
	public Mesh[] _CostumeCharMesh;

	public Material[] _CostumeCharMaterial;

	public GameObject _objMyCharRoot;

	public GameObject _objMyChar;

	public GameObject _objMyCharEvent;

	public GameObject _objMyCharWorld;

	public GameObject _objOtherCharRoot;

	public GameObject _objOtherChar;

	public GameObject _objOtherCharEvent;

	public GameObject _objOtherCharMask;

	public Camera myCharCamera;

	public Camera otherCharCamera;

	public GameObject _objMyCharNetEffect;

	/// <summary>
	/// The effect-object lists and the matching time lists are filled in step by
	/// SetNetGameAttackedByOtherUser and SetNetGameMyAttack but pruned separately: time entries
	/// drive the delayed callbacks, object entries only track the live effect instances.
	/// </summary>
	public ArrayList _NetGameAttackedEffectArray;

	public ArrayList _NetGameAttackedEffectTimeArray;

	public ArrayList _NetGameMyAttackEffectArray;

	public ArrayList _NetGameMyAttackEffectTimeArray;

	public string strCharEffectGoodItem;

	public string strCharEffectBadItem;

	public string strCharEffectAttack;

	public string strCharEffectGetCoin;

	/// <summary>
	/// charBaseMat and charBaseMesh are indexed by CharBaseIndex and charBaseAni by
	/// CharBaseAniIndex, so each array needs an entry for every enum value used.
	/// </summary>
	public Material[] charBaseMat;

	public Mesh[] charBaseMesh;

	public string[] charBaseAni;

	public Character()
	{
	}

	private void Start()
	{
		// Binds the saved player and the room's other user to the two character objects, so later
		// SetAction calls on these infos animate them.
		SaveData.myInfo.character.SetGameObejct(_objMyChar);
		CNetwork.roomInfo.otherUserInfo.character.SetGameObejct(_objOtherChar);
		MyUtil.SetGameObjectActive(_objMyChar, false);
		MyUtil.SetGameObjectActive(_objOtherChar, false);
		// The lists are created only here, so Update and the Game case of SetCharforCurrentSC
		// depend on Start having run first.
		this._NetGameAttackedEffectArray = new ArrayList();
		this._NetGameAttackedEffectTimeArray = new ArrayList();
		this._NetGameMyAttackEffectArray = new ArrayList();
		this._NetGameMyAttackEffectTimeArray = new ArrayList();
	}

	private void Update()
	{
		if (CGame.gameMode == CGame.GameMode.Network)
		{
			this.DisappearNetGameEffect();
		}
		// Runs only once the current clip has ended, so a clip started elsewhere finishes before
		// the scene's loop replaces it.
		if (!this._objMyChar.animation.isPlaying)
		{
			switch (SceneManager.currentSC)
			{
			case SceneType.GameNetReadyRoom:
			{
				this.SetAction(SaveData.myInfo.character, CharacterAction.NetReadyRoomIdle, true);
				break;
			}
			// In the single result and game scenes a finished clip is left stopped; other code
			// chooses what plays next.
			case SceneType.GameSingleResult:
			{
				break;
			}
			case SceneType.Game:
			{
				break;
			}
			case SceneType.Costume:
			{
				this.SetAction(SaveData.myInfo.character, CharacterAction.Idle, true);
				break;
			}
			case SceneType.GameNetWaitRoom:
			{
				this.SetAction(SaveData.myInfo.character, CharacterAction.Walking, true);
				break;
			}
			default:
			{
				// Not forced, so this Walking request goes through SetAction's priority check.
				this.SetAction(SaveData.myInfo.character, CharacterAction.Walking, false);
				break;
			}
			}
		}
	}

	/// <summary>
	/// Each case shows the local character and its camera if hidden, hides or shows the other
	/// character, picks the base mesh and its clip, and sets positions; screens narrower than 1024
	/// pixels get a field of view of 9.5 instead of 10. Scenes with no case are left unchanged.
	/// </summary>
	public void SetCharforCurrentSC()
	{
		switch (SceneManager.currentSC)
		{
		case SceneType.Title:
		{
			if (this._objMyChar.active)
			{
				this.myCharCamera.transform.gameObject.active = false;
				MyUtil.SetGameObjectActive(this._objMyChar, false);
			}
			if (this._objOtherChar.active)
			{
				MyUtil.SetGameObjectActive(this._objOtherChar, false);
			}
			break;
		}
		case SceneType.MainMenu:
		case SceneType.InfoMenu:
		{
			if (!this._objMyChar.active)
			{
				this.myCharCamera.transform.gameObject.active = true;
				MyUtil.SetGameObjectActive(this._objMyChar, true);
			}
			if (this._objOtherChar.active)
			{
				MyUtil.SetGameObjectActive(this._objOtherChar, false);
			}
			this.SetCharBase(CharBaseIndex.Menu, CharBaseAniIndex.Move, true);
			this.myCharCamera.isOrthoGraphic = false;
			if (Screen.width < 1024)
			{
				this.myCharCamera.fieldOfView = 9.5f;
			}
			else
			{
				this.myCharCamera.fieldOfView = 10f;
			}
			this._objMyChar.transform.localPosition = new Vector3(0f, 0f, 0f);
			break;
		}
		case SceneType.Game:
		{
			// Entering a game clears the effect and time lists, so callbacks queued in an earlier
			// round do not fire in the new one.
			this._NetGameAttackedEffectArray.Clear();
			this._NetGameAttackedEffectTimeArray.Clear();
			this._NetGameMyAttackEffectArray.Clear();
			this._NetGameMyAttackEffectTimeArray.Clear();
			if (!this._objMyChar.active)
			{
				this.myCharCamera.transform.gameObject.active = true;
				MyUtil.SetGameObjectActive(this._objMyChar, true);
			}
			if (this._objOtherChar.active)
			{
				MyUtil.SetGameObjectActive(this._objOtherChar, false);
			}
			// Narrower screens place the character at x -0.88, y -0.7; wider ones at -0.75, -0.85;
			// both at z 5.
			if (Screen.width < 1024)
			{
				this._objMyChar.transform.localPosition = new Vector3(-0.88f, -0.7f, 5f);
			}
			else
			{
				this._objMyChar.transform.localPosition = new Vector3(-0.75f, -0.85f, 5f);
			}
			this.SetCharBase(CharBaseIndex.Game, CharBaseAniIndex.Move, true);
			break;
		}
		case SceneType.GameNetWaitRoom:
		case SceneType.GameSingleWaitRoom:
		case SceneType.GameSingleResult:
		{
			if (!this._objMyChar.active)
			{
				this.myCharCamera.transform.gameObject.active = true;
				MyUtil.SetGameObjectActive(this._objMyChar, true);
			}
			if (this._objOtherChar.active)
			{
				MyUtil.SetGameObjectActive(this._objOtherChar, false);
			}
			this.SetCharBase(CharBaseIndex.Menu, CharBaseAniIndex.Move, true);
			this.myCharCamera.isOrthoGraphic = false;
			if (Screen.width < 1024)
			{
				this.myCharCamera.fieldOfView = 9.5f;
			}
			else
			{
				this.myCharCamera.fieldOfView = 10f;
			}
			this._objMyChar.transform.localPosition = new Vector3(0f, 0f, 0f);
			// Event objects sit mirrored at x -1.05 for the local player and +1.05 for the other
			// user.
			this._objMyCharEvent.transform.localPosition = new Vector3(-1.05f, -0.7f, 15f);
			this._objMyCharEvent.transform.Rotate(new Vector3(0f, 0f, 0f));
			this._objOtherChar.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._objOtherCharEvent.transform.localPosition = new Vector3(1.05f, -0.7f, 15f);
			this._objOtherCharEvent.transform.Rotate(new Vector3(0f, 0f, 0f));
			break;
		}
		case SceneType.GameNetReadyRoom:
		{
			if (!this._objMyChar.active)
			{
				this.myCharCamera.transform.gameObject.active = true;
				MyUtil.SetGameObjectActive(this._objMyChar, true);
			}
			// The ready room uses the Stop clip of the base instead of Move.
			this.SetCharBase(CharBaseIndex.Menu, CharBaseAniIndex.Stop, true);
			this.otherCharCamera.isOrthoGraphic = false;
			if (Screen.width < 1024)
			{
				this.myCharCamera.fieldOfView = 9.5f;
				this.otherCharCamera.fieldOfView = 9.5f;
			}
			else
			{
				this.myCharCamera.fieldOfView = 10f;
				this.otherCharCamera.fieldOfView = 10f;
			}
			this._objMyChar.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._objMyCharEvent.transform.localPosition = new Vector3(-1.05f, -0.7f, 15f);
			this._objMyCharEvent.transform.Rotate(new Vector3(0f, 0f, 0f));
			this._objOtherChar.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._objOtherCharEvent.transform.localPosition = new Vector3(1.05f, -0.7f, 15f);
			this._objOtherCharEvent.transform.Rotate(new Vector3(0f, 0f, 0f));
			break;
		}
		case SceneType.GameNetResult:
		{
			if (!this._objMyChar.active)
			{
				this.myCharCamera.transform.gameObject.active = true;
				MyUtil.SetGameObjectActive(this._objMyChar, true);
			}
			this.SetCharBase(CharBaseIndex.Menu, CharBaseAniIndex.Move, true);
			MyUtil.SetGameObjectActive(this._objOtherChar, true);
			this.otherCharCamera.transform.gameObject.active = true;
			if (!this._objOtherChar.active)
			{
				this.otherCharCamera.transform.gameObject.active = true;
				MyUtil.SetGameObjectActive(this._objOtherChar, true);
			}
			if (Screen.width < 1024)
			{
				this.myCharCamera.fieldOfView = 9.5f;
				this.otherCharCamera.fieldOfView = 9.5f;
			}
			else
			{
				this.myCharCamera.fieldOfView = 10f;
				this.otherCharCamera.fieldOfView = 10f;
			}
			this._objMyChar.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._objOtherChar.transform.localPosition = new Vector3(0f, 0f, 0f);
			break;
		}
		case SceneType.Costume:
		{
			if (!this._objMyChar.active)
			{
				this.myCharCamera.transform.gameObject.active = true;
				MyUtil.SetGameObjectActive(this._objMyChar, true);
			}
			if (this._objOtherChar.active)
			{
				MyUtil.SetGameObjectActive(this._objOtherChar, false);
			}
			this.SetCharBase(CharBaseIndex.Menu, CharBaseAniIndex.Stop, true);
			this.myCharCamera.isOrthoGraphic = false;
			if (Screen.width < 1024)
			{
				this.myCharCamera.fieldOfView = 9.5f;
			}
			else
			{
				this.myCharCamera.fieldOfView = 10f;
			}
			this._objMyChar.transform.localPosition = new Vector3(0f, 0f, 0f);
			break;
		}
		default:
		{
			return;
		}
		}
	}

	/// <summary>
	/// With on, the given info is bound to the other-character object, dressed, brought forward
	/// with camera depth 23 and a 15 field of view, and set to Idle. With off, the camera returns
	/// to depth 5, the info's root is moved back to the origin, and the saved player is rebound to
	/// its own object.
	/// </summary>
	public void SetFriendView(CCharacterInfo info, bool on)
	{
		MyUtil.SetGameObjectActive(this._objOtherChar, on);
		MyUtil.SetGameObjectActive(this._objOtherCharMask, on);
		if (!on)
		{
			this.otherCharCamera.depth = 5f;
			this.otherCharCamera.isOrthoGraphic = false;
			if (Screen.width < 1024)
			{
				this.otherCharCamera.fieldOfView = 9.5f;
			}
			else
			{
				this.otherCharCamera.fieldOfView = 10f;
			}
			// This uses info.objRoot as it is before any rebinding, so the object last shown in
			// the friend view is the one reset.
			info.objRoot.transform.localPosition = new Vector3(0f, 0f, 0f);
			SaveData.myInfo.character.SetGameObejct(this._objMyChar);
			this._objOtherChar.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
		else
		{
			info.SetGameObejct(this._objOtherChar);
			this.SetCostume(info, info.costumeInfo);
			this.otherCharCamera.transform.gameObject.active = true;
			this.otherCharCamera.depth = 23f;
			this.otherCharCamera.fieldOfView = 15f;
			info.objRoot.transform.localPosition = new Vector3(-0.82f, -0.2f, 0f);
			this.SetAction(info, CharacterAction.Idle, true);
		}
	}

	/// <summary>
	/// Swaps in the base mesh and material first, then plays the clip named by charBaseAni at
	/// aniIndex on the base object.
	/// </summary>
	public void SetCharBase(CharBaseIndex index, CharBaseAniIndex aniIndex, bool on)
	{
		this.SetCharBase(index, on);
		this._objMyCharWorld.animation.Play(this.charBaseAni[(int)aniIndex]);
	}

	public void SetCharBase(CharBaseIndex index, bool on)
	{
		if (!on)
		{
			MyUtil.SetGameObjectActive(this._objMyCharWorld, false);
		}
		else
		{
			// The base object is shown before the mesh and material are swapped.
			MyUtil.SetGameObjectActive(this._objMyCharWorld, true);
			(this._objMyCharWorld.GetComponent("MeshRenderer") as MeshRenderer).material = this.charBaseMat[(int)index];
			(this._objMyCharWorld.GetComponent("MeshFilter") as MeshFilter).mesh = this.charBaseMesh[(int)index];
		}
	}

	public void SetOtherCharacter(bool on)
	{
		if (!on)
		{
			MyUtil.SetGameObjectActive(this._objOtherChar, false);
		}
		else
		{
			MyUtil.SetGameObjectActive(this._objOtherChar, true);
			this._objOtherChar.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._objOtherCharEvent.transform.localPosition = new Vector3(1.05f, -0.7f, 15f);
			this._objOtherCharEvent.transform.Rotate(new Vector3(0f, 0f, 0f));
		}
	}

	/// <summary>
	/// Inside the Game scene this runs only while the game state is Play; in any other scene it
	/// always runs.
	/// </summary>
	public void SetNetGameAttackedByOtherUser()
	{
		if (SceneManager.currentSC == SceneType.Game && CGame.gameState != CGame.GameState.Play)
		{
			return;
		}
		if (this._objMyCharNetEffect == null)
		{
			// The effect parent is looked up once, under the UI child of the cloned object named
			// by strGameArrange3Path, and kept in the field for later calls.
			this._objMyCharNetEffect = GameObject.Find(string.Concat(SceneManager.strGameArrange3Path, "(Clone)/UI"));
		}
		this._objMyCharNetEffect.active = true;
		GameObject myClone;
		// Screens 1024 pixels wide or more load the prefab variant whose name ends in _iPad.
		if (Screen.width < 1024)
		{
			myClone = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("ItemAttack_state/ItemAttacked_State_accept"));
		}
		else
		{
			myClone = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("ItemAttack_state/ItemAttacked_State_accept_iPad"));
		}
		MyUtil.DestroyEffectObj(myClone, this._objMyCharNetEffect, this._objMyCharNetEffect);
		SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.Attacked);
		// Effects are scaled uniformly by MyUIScreen.scale.
		myClone.transform.localScale = new Vector3(MyUIScreen.scale, MyUIScreen.scale, MyUIScreen.scale);
		this._NetGameAttackedEffectArray.Add(myClone);
		// The timestamp lets DisappearNetGameEffect apply the hit 0.5 seconds later.
		this._NetGameAttackedEffectTimeArray.Add(Time.time);
	}

	public void SetNetGameMyAttack()
	{
		if (SceneManager.currentSC == SceneType.Game && CGame.gameState != CGame.GameState.Play)
		{
			return;
		}
		if (this._objMyCharNetEffect == null)
		{
			this._objMyCharNetEffect = GameObject.Find(string.Concat(SceneManager.strGameArrange3Path, "(Clone)/UI"));
		}
		this._objMyCharNetEffect.active = true;
		GameObject myClone;
		if (Screen.width < 1024)
		{
			myClone = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("ItemAttack_state/ItemAttack_State_accept"));
		}
		else
		{
			myClone = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("ItemAttack_state/ItemAttack_State_accept_iPad"));
		}
		MyUtil.DestroyEffectObj(myClone, this._objMyCharNetEffect, this._objMyCharNetEffect);
		SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.AttackFly);
		myClone.transform.localScale = new Vector3(MyUIScreen.scale, MyUIScreen.scale, MyUIScreen.scale);
		this._NetGameMyAttackEffectArray.Add(myClone);
		this._NetGameMyAttackEffectTimeArray.Add(Time.time);
		// Stops the current clip, then asks for ItemAttack without forcing, and plays the attack
		// effect only when SetAction reports that the clip started.
		this.StopAction(SaveData.myInfo.character);
		if (this.SetAction(SaveData.myInfo.character, CharacterAction.ItemAttack, false))
		{
			this.MyCharEffect(CharacterAction.ItemAttack);
		}
	}

	public bool OtherCharacterActive()
	{
		return this._objOtherCharRoot.active;
	}

	public bool IsActionPlaying(CCharacterInfo info, CharacterAction action)
	{
		// The clip name comes from CharacterRes.AniName by the costume's charID and the action; an
		// info with no root object counts as not playing.
		return (info.objRoot == null ? false : info.objRoot.animation.IsPlaying(CharacterRes.AniName[info.costumeInfo.charID, (int)action]));
	}

	public bool IsActionPlaying(CCharacterInfo info)
	{
		return (info.objRoot == null ? false : info.objRoot.animation.isPlaying);
	}

	public void StopAction(CCharacterInfo info)
	{
		if (info.objRoot == null)
		{
			return;
		}
		info.objRoot.animation.Stop();
	}

	/// <summary>
	/// Uses the info's own equipped costume to choose the clip name.
	/// </summary>
	public bool SetAction(CCharacterInfo info, CharacterAction action, bool bForce)
	{
		return this.SetAction(info, info.costumeInfo, action, bForce);
	}

	/// <summary>
	/// Returns true only when the new clip was started. A lower AniOrderOfPriority value wins: if
	/// the current action's value is 4 and the new one's is 2, the new clip replaces it at once; if
	/// the current is 2 and the new is 4, it starts only after the current clip has ended. With
	/// equal values the clip restarts only when it is not already playing.
	/// </summary>
	public bool SetAction(CCharacterInfo info, CEquipCostume equipInfo, CharacterAction action, bool bForce)
	{
		bool flag = false;
		if (info.objRoot == null)
		{
			return flag;
		}
		if (bForce)
		{
			flag = true;
		}
		else if (CharacterRes.AniOrderOfPriority[(int)info.action] > CharacterRes.AniOrderOfPriority[(int)action])
		{
			flag = true;
		}
		else if (CharacterRes.AniOrderOfPriority[(int)info.action] != CharacterRes.AniOrderOfPriority[(int)action])
		{
			if (CharacterRes.AniOrderOfPriority[(int)info.action] < CharacterRes.AniOrderOfPriority[(int)action])
			{
				if (!this.IsActionPlaying(info, info.action))
				{
					flag = true;
				}
				else
				{
					flag = false;
				}
			}
		}
		else if (!this.IsActionPlaying(info, action))
		{
			flag = true;
		}
		else
		{
			// When the same action is already playing, only the face texture offset is reapplied
			// and the clip keeps running.
			info.objRoot.transform.FindChild("Face").gameObject.renderer.material.SetTextureOffset("_MainTex", CharacterRes.AniChaFaceTextureOffset[(int)action]);
			flag = false;
		}
		if (flag)
		{
			// Stopping first and storing the action keeps info.action in step with the clip that
			// plays, which the next priority check relies on.
			info.objRoot.animation.Stop();
			info.action = action;
			info.objRoot.transform.FindChild("Face").gameObject.renderer.material.SetTextureOffset("_MainTex", CharacterRes.AniChaFaceTextureOffset[(int)action]);
			info.objRoot.animation.Play(CharacterRes.AniName[equipInfo.charID, (int)action]);
			flag = true;
		}
		return flag;
	}

	public void SetActionQueue(CCharacterInfo info, CharacterAction action)
	{
		if (info.objRoot == null)
		{
			return;
		}
		// CompleteOthers starts the clip after every clip now playing on the root has finished.
		info.objRoot.animation.PlayQueued(CharacterRes.AniName[info.costumeInfo.charID, (int)action], QueueMode.CompleteOthers);
	}

	/// <summary>
	/// Effects and sounds play only in the Game scene. The character sound index is the charData
	/// column 3 value times 8 plus an offset: a value of 2 gives 23 for Lose, and 19 or 20 for
	/// ItemAttack, since Random.Range over integers leaves out its upper bound.
	/// </summary>
	public void MyCharEffect(CharacterAction action)
	{
		if (SceneManager.currentSC != SceneType.Game)
		{
			return;
		}
		switch (action)
		{
		case CharacterAction.Lose:
		{
			SceneManager.script.audio.PlayCharacterEffect(CostumeItemData.charData[(int)SaveData.myInfo.character.costumeInfo.charID, 3] * 8 + 7);
			break;
		}
		case CharacterAction.RunGoodBlock:
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(this.strCharEffectGoodItem));
			MyUtil.DestroyEffectObj(gameObject, this._objMyChar, this._objMyChar);
			// The good-item effect sits 0.8 units above and 1 unit in front of the character's
			// origin.
			gameObject.transform.localPosition = new Vector3(0f, 0.8f, -1f);
			break;
		}
		case CharacterAction.ItemAttack:
		{
			GameObject gameObjectIns = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(this.strCharEffectAttack));
			MyUtil.DestroyEffectObj(gameObjectIns, this._objMyChar, this._objMyChar);
			gameObjectIns.transform.localPosition = new Vector3(0f, 0f, 0f);
			SceneManager.script.audio.PlayCharacterEffect(CostumeItemData.charData[(int)SaveData.myInfo.character.costumeInfo.charID, 3] * 8 + UnityEngine.Random.Range(3, 5));
			break;
		}
		case CharacterAction.Combo:
		{
			break;
		}
		case CharacterAction.Combo2:
		{
			break;
		}
		case CharacterAction.Fever:
		{
			GameObject gameObject1 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(this.strCharEffectGetCoin));
			MyUtil.DestroyEffectObj(gameObject1, this._objMyChar, this._objMyChar);
			gameObject1.transform.localPosition = new Vector3(0f, 0f, 0f);
			break;
		}
		default:
		{
			return;
		}
		}
	}

	/// <summary>
	/// Each frame in Play, time entries 0.5 seconds or older fire their callback once and are
	/// removed: the local player's attacks send RunAttack to the current game object, and hits from
	/// the other user vibrate when the setting is 1, switch to ItemAttacked and send
	/// RunAttackedByOther.
	/// </summary>
	private void DisappearNetGameEffect()
	{
		int i;
		if (CGame.gameState == CGame.GameState.Play)
		{
			i = 0;
			while (i < this._NetGameMyAttackEffectTimeArray.Count)
			{
				if (Time.time - (float)this._NetGameMyAttackEffectTimeArray[i] >= 0.5f)
				{
					this._NetGameMyAttackEffectTimeArray.RemoveAt(i);
					SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.Attack);
					SceneManager.script.GetCurrentGameGameObject().SendMessage("RunAttack", SendMessageOptions.DontRequireReceiver);
				}
				i++;
			}
			i = 0;
			while (i < this._NetGameMyAttackEffectArray.Count)
			{
				// Unity's equality check treats destroyed objects as null, so this drops entries
				// whose effect object has already been destroyed.
				if (this._NetGameMyAttackEffectArray[i] as GameObject == null)
				{
					this._NetGameMyAttackEffectArray.RemoveAt(i);
				}
				i++;
			}
			i = 0;
			while (i < this._NetGameAttackedEffectTimeArray.Count)
			{
				if (Time.time - (float)this._NetGameAttackedEffectTimeArray[i] >= 0.5f)
				{
					if (Document.nVibrateOnOff == 1)
					{
						Handheld.Vibrate();
					}
					this.StopAction(SaveData.myInfo.character);
					// The call is not forced, so ItemAttacked replaces the current clip only under
					// SetAction's priority rules.
					this.SetAction(SaveData.myInfo.character, CharacterAction.ItemAttacked, false);
					SceneManager.script.GetCurrentGameGameObject().SendMessage("RunAttackedByOther", SendMessageOptions.DontRequireReceiver);
					this._NetGameAttackedEffectTimeArray.RemoveAt(i);
				}
				i++;
			}
			i = 0;
			while (i < this._NetGameAttackedEffectArray.Count)
			{
				if (this._NetGameAttackedEffectArray[i] as GameObject == null)
				{
					this._NetGameAttackedEffectArray.RemoveAt(i);
				}
				i++;
			}
		}
		else if (CGame.gameState == CGame.GameState.GameOverWait || CGame.gameState == CGame.GameState.GameOverWaitNetwork)
		{
			this.ResetNetGameEffect();
		}
	}

	private void ResetNetGameEffect()
	{
		for (int i = 0; i < this._NetGameMyAttackEffectArray.Count; i++)
		{
			if (this._NetGameMyAttackEffectArray[i] as GameObject != null)
			{
				MyUtil.DestroyGameObjectActive(this._NetGameMyAttackEffectArray[i] as GameObject);
				this._NetGameMyAttackEffectArray.RemoveAt(i);
			}
		}
		for (int i = 0; i < this._NetGameMyAttackEffectTimeArray.Count; i++)
		{
			this._NetGameMyAttackEffectTimeArray.RemoveAt(i);
		}
		for (int i = 0; i < this._NetGameAttackedEffectArray.Count; i++)
		{
			if (this._NetGameAttackedEffectArray[i] as GameObject != null)
			{
				MyUtil.DestroyGameObjectActive(this._NetGameAttackedEffectArray[i] as GameObject);
				this._NetGameAttackedEffectArray.RemoveAt(i);
			}
		}
		for (int i = 0; i < this._NetGameAttackedEffectTimeArray.Count; i++)
		{
			this._NetGameAttackedEffectTimeArray.RemoveAt(i);
		}
	}

	/// <summary>
	/// First resets every part: slot 5 gets the default body, slot 6 the default character, and
	/// every other slot is cleared. Then each equipped costume is put on its slot, and finally slot
	/// 6 gets the character's own material.
	/// </summary>
	public void SetCostume(CCharacterInfo info, CEquipCostume equipInfo)
	{
		for (int i = 0; i < info.objPart.Length; i++)
		{
			// Slots 5 and 6 use skinned renderers; the other slots use a plain MeshRenderer and
			// MeshFilter.
			if (i == 5)
			{
				(info.objPart[i].GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer).material = this._CostumeItemBodyMaterial[0];
				(info.objPart[i].GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer).sharedMesh = this._CostumeItemBodyMesh[0];
			}
			else if (i != 6)
			{
				(info.objPart[i].GetComponent("MeshRenderer") as MeshRenderer).material = null;
				(info.objPart[i].GetComponent("MeshFilter") as MeshFilter).mesh = null;
			}
			else
			{
				(info.objPart[i].GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer).material = this._CostumeCharMaterial[0];
				(info.objPart[i].GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer).sharedMesh = this._CostumeCharMesh[0];
			}
		}
		// Costume index 0 is skipped; an ID of 0 means nothing is equipped there.
		for (int i = 1; i < equipInfo.costumeID.Length; i++)
		{
			if (equipInfo.costumeID[i] != 0)
			{
				// Column 3 of costumeData is a 1-based part slot: a value of 6 targets objPart[5],
				// the skinned body slot, and a value of 3 targets objPart[2].
				if (CostumeItemData.costumeData[(int)equipInfo.costumeID[i], 3] - 1 == 5)
				{
					(info.objPart[CostumeItemData.costumeData[(int)equipInfo.costumeID[i], 3] - 1].GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer).sharedMesh = this.GetCostumeBodyMeshl(CostumeItemData.costumeDataName[(int)equipInfo.costumeID[i], 0]);
					(info.objPart[CostumeItemData.costumeData[(int)equipInfo.costumeID[i], 3] - 1].GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer).material = this.GetCostumeBodyMaterial(CostumeItemData.costumeDataName[(int)equipInfo.costumeID[i], 1]);
				}
				else
				{
					(info.objPart[CostumeItemData.costumeData[(int)equipInfo.costumeID[i], 3] - 1].GetComponent("MeshFilter") as MeshFilter).mesh = this.GetCostumeMesh(CostumeItemData.costumeDataName[(int)equipInfo.costumeID[i], 0]);
					(info.objPart[CostumeItemData.costumeData[(int)equipInfo.costumeID[i], 3] - 1].GetComponent("MeshRenderer") as MeshRenderer).material = this.GetCostumeMaterial(CostumeItemData.costumeDataName[(int)equipInfo.costumeID[i], 1]);
				}
			}
		}
		(info.objPart[6].GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer).material = this.GetCharMaterial(CostumeItemData.charDataName[(int)equipInfo.charID, 1]);
		// When costume slot 1 holds an item, the character's own mesh is replaced by the default
		// mesh at index 0; otherwise the mesh named for the character is used.
		if (equipInfo.costumeID[1] != 0)
		{
			(info.objPart[6].GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer).sharedMesh = this._CostumeCharMesh[0];
		}
		else
		{
			(info.objPart[6].GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer).sharedMesh = this.GetCharMesh(CostumeItemData.charDataName[(int)equipInfo.charID, 0]);
		}
	}

	/// <summary>
	/// Linear search by mesh name; returns null when no entry matches.
	/// </summary>
	private Mesh GetCostumeMesh(string name)
	{
		int i = 0;
		Mesh mesh = null;
		while (i < this._CostumeItemMesh.Length)
		{
			if (this._CostumeItemMesh[i].name.Equals(name))
			{
				mesh = this._CostumeItemMesh[i];
				break;
			}
			i++;
		}
		return mesh;
	}

	private Material GetCostumeMaterial(string name)
	{
		// Loaded from Resources on each call rather than kept in an inspector array; the result is
		// null when nothing of type Material is found at that path.
		return Resources.Load(string.Concat("Character/Character_Item/Materials/", name)) as Material;
	}

	private Material GetCostumeBodyMaterial(string name)
	{
		return Resources.Load(string.Concat("Character/Character_Item/Materials/", name)) as Material;
	}

	private Mesh GetCostumeBodyMeshl(string name)
	{
		int i = 0;
		Mesh mesh = null;
		while (i < this._CostumeItemBodyMesh.Length)
		{
			if (this._CostumeItemBodyMesh[i].name.Equals(name))
			{
				mesh = this._CostumeItemBodyMesh[i];
				break;
			}
			i++;
		}
		return mesh;
	}

	/// <summary>
	/// Unlike the costume lookups, a name that is not found falls back to the first mesh instead of
	/// null.
	/// </summary>
	private Mesh GetCharMesh(string name)
	{
		int i = 0;
		Mesh item = null;
		while (i < this._CostumeCharMesh.Length)
		{
			if (this._CostumeCharMesh[i].name.Equals(name))
			{
				item = this._CostumeCharMesh[i];
				break;
			}
			i++;
		}
		if (item == null)
		{
			item = this._CostumeCharMesh[0];
		}
		return item;
	}

	/// <summary>
	/// Falls back to the first material when no name matches.
	/// </summary>
	private Material GetCharMaterial(string name)
	{
		int i = 0;
		Material item = null;
		while (i < this._CostumeCharMaterial.Length)
		{
			if (this._CostumeCharMaterial[i].name.Equals(name))
			{
				item = this._CostumeCharMaterial[i];
				break;
			}
			i++;
		}
		if (item == null)
		{
			item = this._CostumeCharMaterial[0];
		}
		return item;
	}
}
