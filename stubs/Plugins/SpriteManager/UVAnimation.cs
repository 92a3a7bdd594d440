// Stand-in for the UVAnimation class of the SpriteManager script package: a sequence of lower-left UVs
// played at a frame rate, once or looping.
using UnityEngine;

public class UVAnimation
{
	public float framerate;
	// How many times the frames play again after the first pass; -1 loops until paused.
	public int loopCycles;
	public int curFrame;

	Vector2[] m_frames;
	int m_loopsDone;

	public void SetAnim(Vector2[] anim)
	{
		m_frames = anim;
	}

	internal Vector2 frame { get { return m_frames[curFrame]; } }

	internal void Reset()
	{
		curFrame = 0;
		m_loopsDone = 0;
	}

	// At the end of the last pass curFrame stays on the last frame.
	internal bool NextFrame()
	{
		if (curFrame + 1 < m_frames.Length)
		{
			curFrame++;
			return true;
		}
		if (loopCycles != -1 && m_loopsDone >= loopCycles)
			return false;
		m_loopsDone++;
		curFrame = 0;
		return true;
	}
}
