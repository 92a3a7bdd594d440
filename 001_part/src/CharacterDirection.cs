/*
 * Plays one of eight clips on this object's Animation component and, once each play's clip length
 * has passed, sends RecvCharacterDirection to the current game or scene object. Awake registers
 * the clips and records the starting local position. Play resets that position and queues a timed
 * record, and Update checks the queue every frame.
 */
using UnityEngine;
using System.Collections;

public class CharacterDirection : MonoBehaviour
{
	
	class DirectionData
	{
		public eCharacterDirectionType type;
		public float length;
		public float startTime;
	}
	
	/// <summary>
	/// Pending plays as DirectionData records; each one is dropped and announced once its clip
	/// length has elapsed.
	/// </summary>
	ArrayList arDirection; 
	public AnimationClip[] clip = new AnimationClip[8];
	private Vector3 initPosition;
	
	
	void Start(){
		
	}
	
	void Awake()
	{
		SetAnimation();
		arDirection = new ArrayList();
		initPosition = gameObject.transform.localPosition;
	}
	
	void Update()
	{
		
		
		if(arDirection.Count > 0) {
			 for(int i = 0; i < arDirection.Count; i ++)
		     {
				 DirectionData dd = arDirection[i] as DirectionData;
				 // E.g. a play started at 10.0 s with a 1.5 s clip is removed on the first frame
				 // at or after 11.5 s.
				 if(Time.time - dd.startTime >= dd.length) {
					 arDirection.RemoveAt(i);
					 if(SceneManager.currentSC == SceneType.Game) {
							SceneManager.script.GetCurrentGameGameObject().SendMessage("RecvCharacterDirection", SendMessageOptions.DontRequireReceiver);
						} else {	
							SceneManager.script.GetCurrentSCGameObject().SendMessage("RecvCharacterDirection", SendMessageOptions.DontRequireReceiver);
					 }
				 }
			}
		}
	}
	
	void SetAnimation()
	{
		if(gameObject.animation == null) gameObject.AddComponent("Animation");
		if(gameObject.animation.GetClipCount() != 7) {
			for(int i = 0; i < 8; i++) {
				gameObject.animation.AddClip(clip[i], clip[i].name);	
			}
		} //if
	}
	
	public void Play(eCharacterDirectionType type)
	{
		DirectionData data = new DirectionData();
		
		if(!gameObject.active) gameObject.active =true;
		// Each play starts from the local position captured in Awake.
		gameObject.transform.localPosition = initPosition;
		gameObject.animation.Play(clip[(int)type].name);
		data.type = type;
		data.length = clip[(int)type].length;
		data.startTime = Time.time;
		
		arDirection.Add(data);
	}
	
	public void Stop()
	{
		gameObject.animation.Stop();
	}
}
