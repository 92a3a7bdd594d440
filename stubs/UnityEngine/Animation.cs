// Stand-in for Unity's legacy Animation and AnimationClip: nothing moves, but clips play over time by
// their length (Play, PlayQueued, isPlaying, IsPlaying), which the game waits on.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public class AnimationClip : Object
	{
		public float length = 0.5f;
	}

	public sealed class AnimationState
	{
		public string name;
	}

	public sealed class Animation : Behaviour
	{
		// Parallel lists: clip names and clips; the playing sequence with each entry's start time.
		List<string> names = new List<string>();
		List<AnimationClip> clips = new List<AnimationClip>();
		List<string> playing = new List<string>();
		List<float> starts = new List<float>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		internal override void OnActivate()
		{
			if (playAutomatically && clip != null)
				Play();
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			int i = names.IndexOf(newName);
			if (i >= 0)
				clips[i] = clip;
			else
			{
				names.Add(newName);
				clips.Add(clip);
			}
		}

		public int GetClipCount()
		{
			return clips.Count;
		}

		public bool Play()
		{
			if (clip == null)
				return false;
			if (!names.Contains(clip.name ?? ""))
				AddClip(clip, clip.name ?? "");
			return Play(clip.name ?? "");
		}

		public bool Play(string animation)
		{
			if (!names.Contains(animation))
			{
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			Stop();
			playing.Add(animation);
			starts.Add(Time.time);
			return true;
		}

		public AnimationState PlayQueued(string animation)
		{
			return PlayQueued(animation, QueueMode.CompleteOthers);
		}

		// CompleteOthers starts it when the sequence ends, PlayNow at once.
		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			if (!names.Contains(animation))
				return null;
			if (queue == QueueMode.PlayNow || !isPlaying)
				Play(animation);
			else
			{
				starts.Add(End(playing.Count - 1));
				playing.Add(animation);
			}
			return new AnimationState { name = animation };
		}

		public void Stop()
		{
			playing.Clear();
			starts.Clear();
		}

		public bool isPlaying
		{
			get { return playing.Count > 0 && Time.time < End(playing.Count - 1); }
		}

		public bool IsPlaying(string name)
		{
			for (int i = 0; i < playing.Count; i++)
				if (playing[i] == name && starts[i] <= Time.time && Time.time < End(i))
					return true;
			return false;
		}

		// A looping clip never ends.
		float End(int i)
		{
			AnimationClip c = clips[names.IndexOf(playing[i])];
			if (wrapMode == WrapMode.Loop)
				return float.MaxValue;
			return starts[i] + (c == null ? 0f : c.length);
		}
	}
}
