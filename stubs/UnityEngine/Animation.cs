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
		public WrapMode wrapMode;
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
		public AnimationClip[] animations;
		bool registered;

		void Register()
		{
			if (registered)
				return;
			registered = true;
			if (animations != null)
				foreach (AnimationClip c in animations)
					if (c != null)
						AddClip(c, c.name ?? "");
		}
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		internal override void OnActivate()
		{
			Register();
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

		// The default clip plays under its name (blank placeholders count no clip).
		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation)
		{
			Register();
			if (Clip(animation) == null)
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
			Register();
			if (Clip(animation) == null)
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

		AnimationClip Clip(string name)
		{
			int i = names.IndexOf(name);
			return i >= 0 ? clips[i] : clip != null && clip.name == name ? clip : null;
		}

		// A looping clip never ends.
		float End(int i)
		{
			AnimationClip c = Clip(playing[i]);
			return wrapMode == WrapMode.Loop || c.wrapMode == WrapMode.Loop ? float.MaxValue : starts[i] + c.length;
		}
	}
}
