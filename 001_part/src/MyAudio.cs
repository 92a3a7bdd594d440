/*
 * Plays the game's sounds. Background music goes through the single _audioBGM source, and each
 * effect gets a new GameObject with its own AudioSource, destroyed once the clip has had time to
 * finish. Every effect source is kept in _arEffectSoundObject so Update can apply
 * Document.nSoundOnOff to it each frame, and entries whose object is gone are dropped. _currentBGM
 * records the track last started, with SoundBGMIndex.Max meaning none, and PlayBGM and StopBGM
 * keep it in step with the source.
 */
using UnityEngine;
using System.Collections;

public class MyAudio : MonoBehaviour
{
	public AudioClip[]	_clipBGM;
	public AudioSource	_audioBGM;
	SoundBGMIndex	_currentBGM;	//최신에 연주한 BGM.
	
	public AudioSource	_audioGameWarning;
	public AudioClip[]	_clipGameEventEffect;
	public AudioClip[]	_clipGameInputEffect;
	public AudioClip[]	_clipGameComboEffect;
	public AudioClip[]	_clipGameResultEffect;
	public AudioClip[]	_clipCharacterEffect;
	public AudioClip[]	_clipUI;
	public AudioClip[]	_clipGesture;
	
	/// <summary>
	/// Effect sources created by the Play methods; Update removes those whose GameObject has been
	/// destroyed.
	/// </summary>
	ArrayList	_arEffectSoundObject;
	
	/// <summary>
	/// Indexed by SoundBGMIndex, so its order must follow that enum; PlayBGM reads it each time it
	/// starts a track.
	/// </summary>
	public static float[]	_BGMVolume = {
		1.0f,	//Title
		1.0f,	//Lobby
		1.0f,	//GameStart
		1.0f,	//Game
		1.0f,	//GameDanger
		1.0f,	//GameWin
		1.0f,	//GameLose
		1.0f,	//GameOverSingle
		1.0f,	//GameResultCardDraw
		1.0f,	//GameShiningResult
		1.0f};	//GameResultSinglePlay
	
	public SoundBGMIndex currentBGM
	{
		get{return _currentBGM;}
	}
	
	// Use this for initialization
	void Start ()
	{

	}
	
	void Awake()
	{
		_arEffectSoundObject = new ArrayList();
		
		// The Title clip is only assigned here, not played; because _currentBGM is Max, the first
		// PlayBGM call for any track starts it.
		_audioBGM.clip = _clipBGM[(int)SoundBGMIndex.Title];
		
		_currentBGM = SoundBGMIndex.Max;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// Mute flags are written only when they differ from the setting.
		if(Document.nSoundOnOff == (int)SoundOn.Yes)
		{
			if(_audioBGM.mute)
				_audioBGM.mute = false;
			
			if(_audioGameWarning.mute)
				_audioGameWarning.mute = false;
		}
		else
		{
			if(!_audioBGM.mute)
				_audioBGM.mute = true;
			
			if(!_audioGameWarning.mute)
				_audioGameWarning.mute = true;
		}
		
		for(int i=0; i<_arEffectSoundObject.Count; i++)
		{
			// A destroyed AudioSource compares equal to null under Unity's equality, so this drops
			// effects whose GameObject has timed out.
			if((_arEffectSoundObject[i] as AudioSource) == null)
			{
				_arEffectSoundObject.RemoveAt(i);
				continue;
			}
			
			if(Document.nSoundOnOff == (int)SoundOn.Yes)
				(_arEffectSoundObject[i] as AudioSource).mute = false;
			else
				(_arEffectSoundObject[i] as AudioSource).mute = true;
		}
	}
	
	public void SetSoundVolume()
	{
	}
	
	public void PlayBGM(SoundBGMIndex index)
	{
		// Asking for the track already playing, or for Max, does nothing.
		if(_currentBGM == index || index == SoundBGMIndex.Max)
			return;
		
		// Switching between Game and GameDanger keeps the current clip running without a restart
		// and only updates _currentBGM: PlayBGM(Game) then PlayBGM(GameDanger) leaves the Game
		// clip playing.
		if(index == SoundBGMIndex.GameDanger)
		{
			_audioBGM.pitch = 1.0f;
			
			if(_currentBGM != SoundBGMIndex.Game)	//Game BGM 도중이 아니면 정지하고 플레이..
			{
				_audioBGM.Stop();
				
				_audioBGM.loop = true;
				_audioBGM.volume = _BGMVolume[(int)index];
				_audioBGM.clip = _clipBGM[(int)index];
				
				_audioBGM.Play();
			}
			//Game BGM 도중이면 이어서 플레이
		}
		else if(index == SoundBGMIndex.Game)
		{
			_audioBGM.pitch = 1.0f;
			
			if(_currentBGM != SoundBGMIndex.GameDanger)	//Game danger BGM 도중이 아니면 정지하고 플레이..
			{
				_audioBGM.Stop();
				
				_audioBGM.loop = true;
				_audioBGM.volume = _BGMVolume[(int)index];
				_audioBGM.clip = _clipBGM[(int)index];
				
				_audioBGM.Play();
			}
			//Game Danger BGM 도중이면 이어서 플레이
		}
		else
		{
			_audioBGM.Stop();
		
			// Win, lose and single game-over tracks play once; every other track loops.
			if(index == SoundBGMIndex.GameWin || index == SoundBGMIndex.GameLose || index == SoundBGMIndex.GameOverSingle)
				_audioBGM.loop = false;
			else
				_audioBGM.loop = true;
			
			_audioBGM.volume = _BGMVolume[(int)index];
			_audioBGM.pitch = 1.0f;
			_audioBGM.clip = _clipBGM[(int)index];
			
			_audioBGM.Play();
		}
		
		_currentBGM = index;
	}
	
	public void StopBGM()
	{
		// Once StopBGM sets _currentBGM to Max, the next PlayBGM call starts a track even if it is
		// the same one.
		if(_currentBGM != SoundBGMIndex.Max)
		{
			if(_audioBGM.isPlaying)
				_audioBGM.Stop();
			
			_currentBGM = SoundBGMIndex.Max;
		}
	}
	
	public void PlayGameStatusWarning(bool bPlay)
	{
		if(!bPlay)
		{
			_audioGameWarning.Stop();
		}
		else
		{
			// Nothing happens while the warning is already playing, so repeated calls do not
			// restart it.
			if(!_audioGameWarning.isPlaying)
				_audioGameWarning.Play();
		}
	}
	
	public void PlayGameEventEffect(SoundGameEventIndex index)
	{
		// Indexes at or past Num are ignored.
		if((int)index >= (int)SoundGameEventIndex.Num)
			return;
		
		AudioSource audioToPlay;
		
		GameObject soundObject;
		soundObject = new GameObject(_clipGameEventEffect[(int)index].name);
		audioToPlay = soundObject.AddComponent("AudioSource") as AudioSource;
		
		audioToPlay.pitch = 1.0f;
		audioToPlay.volume = 1.0f;
		
		// The clock sound's object is destroyed after a fixed 5 seconds instead of after the
		// clip's length.
		if(index == SoundGameEventIndex.Clock)
		{
			audioToPlay.PlayOneShot(_clipGameEventEffect[(int)index]);
			GameObject.DestroyObject(soundObject, 5.0f);
		}
		else
		{
			audioToPlay.PlayOneShot(_clipGameEventEffect[(int)index]);
			GameObject.DestroyObject(soundObject, _clipGameEventEffect[(int)index].length);
		}
		
		// Mute is set as the source is created, so a sound started while sound is off is silent
		// before the next Update pass.
		if(Document.nSoundOnOff == (int)SoundOn.Yes)
			audioToPlay.mute = false;
		else
			audioToPlay.mute = true;
		
		_arEffectSoundObject.Add(audioToPlay);
	}
	
	public void PlayGameInputEffect(SoundGameInputIndex index)
	{
		if((int)index >= (int)SoundGameInputIndex.Num)
			return;
		
		AudioSource audioToPlay;
		
		GameObject soundObject;
		soundObject = new GameObject(_clipGameInputEffect[(int)index].name);
		audioToPlay = soundObject.AddComponent("AudioSource") as AudioSource;
		
		audioToPlay.pitch = 1.0f;
		audioToPlay.volume = 1.0f;
		
		audioToPlay.PlayOneShot(_clipGameInputEffect[(int)index]);
		GameObject.DestroyObject(soundObject, _clipGameInputEffect[(int)index].length);
		
		if(Document.nSoundOnOff == (int)SoundOn.Yes)
			audioToPlay.mute = false;
		else
			audioToPlay.mute = true;
		
		_arEffectSoundObject.Add(audioToPlay);
	}
	
	//conboCnt : offset 1
	public void PlayGameComboEffect(int comboCnt)
	{	
		AudioSource audioToPlay;
		
		GameObject soundObject;
		
		int	idx = 0;
		// A count below 1 plays clip 0 or 1 at random, because Random.Range on ints excludes its
		// upper bound. From 1 up the clip is min(comboCnt-1, 4)+2: a count of 1 plays clip 2, a
		// count of 3 plays clip 4, and 5 or more all play clip 6.
		if(comboCnt < 1)
		{
			idx = UnityEngine.Random.Range(0, 2);	//hit101, kill101
			soundObject = new GameObject(_clipGameComboEffect[idx].name);
			audioToPlay = soundObject.AddComponent("AudioSource") as AudioSource;
			
			audioToPlay.pitch = 1.0f;
			audioToPlay.volume = 1.0f;
			
			audioToPlay.PlayOneShot(_clipGameComboEffect[idx]);
			GameObject.DestroyObject(soundObject, _clipGameComboEffect[idx].length);
			
			if(Document.nSoundOnOff == (int)SoundOn.Yes)
				audioToPlay.mute = false;
			else
				audioToPlay.mute = true;
			
			_arEffectSoundObject.Add(audioToPlay);
		}
		else
		{
			comboCnt--;
			idx = Mathf.Min(comboCnt, 4);	//0 ~ 4
			idx += 2;	//2 ~ 6
			soundObject = new GameObject(_clipGameComboEffect[idx].name);
			audioToPlay = soundObject.AddComponent("AudioSource") as AudioSource;
			
			audioToPlay.pitch = 1.0f;
			audioToPlay.volume = 1.0f;
			
			audioToPlay.PlayOneShot(_clipGameComboEffect[idx]);
			GameObject.DestroyObject(soundObject, _clipGameComboEffect[idx].length);
			
			if(Document.nSoundOnOff == (int)SoundOn.Yes)
				audioToPlay.mute = false;
			else
				audioToPlay.mute = true;
			
			_arEffectSoundObject.Add(audioToPlay);
		}
	}
	
	public void PlayGameResultEffect(SoundGameResultIndex index)
	{
		if((int)index >= (int)SoundGameResultIndex.Num)
			return;
		
		AudioSource audioToPlay;
		
		GameObject soundObject;
		soundObject = new GameObject(_clipGameResultEffect[(int)index].name);
		audioToPlay = soundObject.AddComponent("AudioSource") as AudioSource;
		
		audioToPlay.pitch = 1.0f;
		audioToPlay.volume = 1.0f;
		
		audioToPlay.PlayOneShot(_clipGameResultEffect[(int)index]);
		GameObject.DestroyObject(soundObject, _clipGameResultEffect[(int)index].length);
		
		if(Document.nSoundOnOff == (int)SoundOn.Yes)
			audioToPlay.mute = false;
		else
			audioToPlay.mute = true;
		
		_arEffectSoundObject.Add(audioToPlay);
	}
	
	public void PlayCharacterEffect(int index)
	{
		// Bounded by the clip array's length, where the other effect methods check their enum's
		// Num.
		if(index >= _clipCharacterEffect.Length)
			return;
		
		AudioSource audioToPlay;
		
		GameObject soundObject;
		soundObject = new GameObject(_clipCharacterEffect[index].name);
		audioToPlay = soundObject.AddComponent("AudioSource") as AudioSource;
		
		audioToPlay.pitch = 1.0f;
		audioToPlay.volume = 1.0f;
		
		audioToPlay.PlayOneShot(_clipCharacterEffect[index]);
		GameObject.DestroyObject(soundObject, _clipCharacterEffect[index].length);
		
		if(Document.nSoundOnOff == (int)SoundOn.Yes)
			audioToPlay.mute = false;
		else
			audioToPlay.mute = true;
		
		_arEffectSoundObject.Add(audioToPlay);
	}
	
	public void PlayUI(SoundUIIndex index)
	{
		if((int)index >= (int)SoundUIIndex.Num)
			return;
		
		AudioSource audioToPlay;
		
		GameObject soundObject;
		soundObject = new GameObject(_clipUI[(int)index].name);
		audioToPlay = soundObject.AddComponent("AudioSource") as AudioSource;
		
		// Pitch and volume stay at the new AudioSource's defaults, here and in PlayGesture.
		audioToPlay.PlayOneShot(_clipUI[(int)index]);
		GameObject.DestroyObject(soundObject, _clipUI[(int)index].length);
		
		if(Document.nSoundOnOff == (int)SoundOn.Yes)
			audioToPlay.mute = false;
		else
			audioToPlay.mute = true;
		
		_arEffectSoundObject.Add(audioToPlay);
	}
	
	public void PlayGesture(SoundGestureIndex index)
	{
		if((int)index >= (int)SoundGestureIndex.Num)
			return;
		
		AudioSource audioToPlay;
		
		GameObject soundObject;
		soundObject = new GameObject(_clipGesture[(int)index].name);
		audioToPlay = soundObject.AddComponent("AudioSource") as AudioSource;
		
		audioToPlay.PlayOneShot(_clipGesture[(int)index]);
		GameObject.DestroyObject(soundObject, _clipGesture[(int)index].length);
		
		if(Document.nSoundOnOff == (int)SoundOn.Yes)
			audioToPlay.mute = false;
		else
			audioToPlay.mute = true;
		
		_arEffectSoundObject.Add(audioToPlay);
	}
}
