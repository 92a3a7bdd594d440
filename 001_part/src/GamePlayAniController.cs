/*
 * Drives the in-game background from a base status plus a one-shot effect. SetAnimationBG changes
 * the base status: it undoes the current status's textures and sound, then applies the new
 * status's clip, textures and indicator objects. Calls that are not forced must pass a priority
 * table. SetAnimationEffect plays a level-up or attacked clip once over the background. Update
 * waits for that clip to end, then clears the effect and forces the base status back on.
 * ClockAnimation enters or leaves Clock through the same path.
 */
using UnityEngine;

public class GamePlayAniController : MonoBehaviour 
{
	public GameObject			_objRoot;

	public GameObject			_objBackground;
	public string[]				_strBackgroundAni;
	public string[]				_strBackgroundEffectAni;

	public GameObject			_objNormalStatus;
	public GameObject			_objDangerStatus;
	public GameObject			_objFeverOnStatus;
	public GameObject			_objFeverOffStatus;
	
	/// <summary>
	/// Current base status. Start sets it to Normal directly, without playing a clip.
	/// </summary>
	public eGamePlayAniStatus	_eStatus;
	/// <summary>
	/// Active one-shot effect, or Max when none is running. Update acts only on LevelUp and
	/// Attacked.
	/// </summary>
	public eGamePlayEffectAniStatus	_eEffectStatus;

	public GameObject[]			_objClockAni;
	/// <summary>
	/// Each texture array is indexed in parallel with its object array, so it needs at least as
	/// many entries as that object array.
	/// </summary>
	public Texture[]			_texNormal;
	public Texture[]			_texClock;

	public GameObject[]			_objFeverAni;
	public Texture[]			_texFeverOn;
	public Texture[]			_texFeverOff;

	public GameObject[]			_objDanger;
	public Texture[]			_texDangerOn;
	public Texture[]			_texDangerOff;
	
	/// <summary>
	/// Priority for each status, indexed by the status's integer value, where a lower number wins.
	/// A request is rejected when its number is larger than the current status's number, so
	/// statuses with equal numbers can replace each other. Example: with the current priority at 2,
	/// a priority-3 request returns early and a priority-1 request goes through.
	/// </summary>
	public int[]				_nAniPriority = {3, 3, 2, 1};

	// Use this for initialization
	void Start () 
	{
		_eStatus = eGamePlayAniStatus.Normal;
		_eEffectStatus = eGamePlayEffectAniStatus.Max;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// effect ani 처리
		if ((_eEffectStatus == eGamePlayEffectAniStatus.LevelUp || _eEffectStatus == eGamePlayEffectAniStatus.Attacked))
		{
			// When the effect clip stops, the effect is cleared and the base status is forced
			// back. This is needed because SetAnimationEffect stopped the base clip, and an
			// unforced call for the same status would be ignored.
			if (_objBackground.animation.IsPlaying(_strBackgroundEffectAni[(int)_eEffectStatus]) == false)
			{
				_eEffectStatus = eGamePlayEffectAniStatus.Max;

				SetAnimationBG(_eStatus, true);
			}
		}
	}

	public void ClockAnimation(bool bEnable)
	{
		if (bEnable == true)
		{
			// Entering Clock obeys priority, and leaving it forces Normal only while Clock is still current.
			SetAnimationBG(eGamePlayAniStatus.Clock, false);
		}
		else
		{
			if (_eStatus == eGamePlayAniStatus.Clock)
				SetAnimationBG(eGamePlayAniStatus.Normal, true);
		}
	}

	public void SetAnimationEffect(eGamePlayEffectAniStatus status)
	{
		// Every status is recorded here, but only the two cases below play anything. Any other
		// value stays in _eEffectStatus until it is changed.
		_eEffectStatus = status;

		switch (status)
		{
			case eGamePlayEffectAniStatus.LevelUp:
				{
					// WrapMode.Once lets the effect clip end so Update can detect it; Stop halts
					// the base clip before the effect starts.
					_objBackground.animation.wrapMode = WrapMode.Once;
					_objBackground.animation.Stop();
					_objBackground.animation.Play(_strBackgroundEffectAni[(int)status]);
				}break;
			case eGamePlayEffectAniStatus.Attacked:
				{
					_objBackground.animation.wrapMode = WrapMode.Once;
					_objBackground.animation.Stop();
					_objBackground.animation.Play(_strBackgroundEffectAni[(int)status]);
				}break;
		}
	}

	public void SetAnimationBG(eGamePlayAniStatus status, bool bForce = false)
	{
		// bForce skips both the priority check and the same-status check, so a forced call
		// re-applies the current status.
		if (bForce == false)
		{
			if (_nAniPriority[(int)status] > _nAniPriority[(int)_eStatus])
				return ;

			if (status == _eStatus)
				return ;
		}

		// 기존 처리
		if	(_eStatus == eGamePlayAniStatus.Clock)
		{
			for	(int i = 0; i < _objClockAni.Length; i++)
			{
				if	(_objClockAni[i] != null)
					(_objClockAni[i].GetComponent("MeshRenderer") as MeshRenderer).material.mainTexture = _texNormal[i];
			}
		}
		else if (_eStatus == eGamePlayAniStatus.Fever)
		{
			for (int i = 0; i < _objFeverAni.Length; i ++)
			{
				(_objFeverAni[i].GetComponent("MeshRenderer") as MeshRenderer).material.mainTexture = _texFeverOff[i];
			}
		}
		else if (_eStatus == eGamePlayAniStatus.Danger)
		{
			// Leaving Danger stops the warning sound. Entering Danger below does not start it
			// here.
			SceneManager.script.audio.PlayGameStatusWarning(false);

			for (int i = 0; i < _objDanger.Length; i ++)
			{
				(_objDanger[i].GetComponent("MeshRenderer") as MeshRenderer).material.mainTexture = _texDangerOff[i];
			}
		}

		// 변경 처리
		_eStatus = status;

		switch (status)
		{
			case eGamePlayAniStatus.Normal:
				{
					_objBackground.animation.wrapMode = WrapMode.Loop;
					_objBackground.animation.Play(_strBackgroundAni[(int)status]);
					MyUtil.SetGameObjectAnimation(_objRoot, true);
					if (_objNormalStatus.active == false)
					{
						MyUtil.SetGameObjectActive(_objNormalStatus, true);
					}
					MyUtil.SetGameObjectActive(_objDangerStatus, false);
					MyUtil.SetGameObjectActive(_objFeverOffStatus, true);
					MyUtil.SetGameObjectActive(_objFeverOnStatus, false);
				}break;
			case eGamePlayAniStatus.Danger:
				{
					for (int i = 0; i < _objDanger.Length; i ++)
					{
						(_objDanger[i].GetComponent("MeshRenderer") as MeshRenderer).material.mainTexture = _texDangerOn[i];
					}

					_objBackground.animation.wrapMode = WrapMode.Loop;
					_objBackground.animation.Play(_strBackgroundAni[(int)status]);

					MyUtil.SetGameObjectActive(_objNormalStatus, false);
					if (_objDangerStatus.active == false)
					{
						MyUtil.SetGameObjectActive(_objDangerStatus, true);
					}
					MyUtil.SetGameObjectActive(_objFeverOffStatus, true);
					MyUtil.SetGameObjectActive(_objFeverOnStatus, false);
				}break;
			case eGamePlayAniStatus.Clock:
				{
					for	(int i = 0; i < _objClockAni.Length; i++)
					{
						if	(_objClockAni[i] != null)
							(_objClockAni[i].GetComponent("MeshRenderer") as MeshRenderer).material.mainTexture = _texClock[i];
					}

					// Clock pauses the root's animations and plays its background clip once;
					// switching to Normal turns the root's animations back on.
					MyUtil.SetGameObjectAnimation(_objRoot, false);
					_objBackground.animation.wrapMode = WrapMode.Once;
					_objBackground.animation.Play(_strBackgroundAni[(int)status]);

					MyUtil.SetGameObjectActive(_objFeverOffStatus, true);
					MyUtil.SetGameObjectActive(_objNormalStatus, true);
					MyUtil.SetGameObjectActive(_objFeverOnStatus, false);
				}break;
			case eGamePlayAniStatus.Fever:
				{
					MyUtil.SetGameObjectActive(_objFeverOffStatus, false);
					MyUtil.SetGameObjectActive(_objNormalStatus, false);
					MyUtil.SetGameObjectActive(_objFeverOnStatus, true);

					for (int i = 0; i < _objFeverAni.Length; i ++)
					{
						(_objFeverAni[i].GetComponent("MeshRenderer") as MeshRenderer).material.mainTexture = _texFeverOn[i];
					}

					_objBackground.animation.wrapMode = WrapMode.Loop;
					_objBackground.animation.Play(_strBackgroundAni[(int)status]);
				}break;
		}
	}

	/// <summary>
	/// Puts the clock and fever renderers back to their normal and off textures when the
	/// application quits.
	/// </summary>
	void OnApplicationQuit()
	{
		for	(int i = 0; i < _objClockAni.Length; i++)
		{
			if (_objClockAni[i] != null)
				(_objClockAni[i].GetComponent("MeshRenderer") as MeshRenderer).material.mainTexture = _texNormal[i];
		}
		
		for (int i = 0; i < _objFeverAni.Length; i ++)
		{
			if (_objFeverAni[i] != null)
				(_objFeverAni[i].GetComponent("MeshRenderer") as MeshRenderer).material.mainTexture = _texFeverOff[i];
		}
	}
}
