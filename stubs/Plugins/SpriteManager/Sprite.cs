// Stand-in for the Sprite class of the SpriteManager script package, with the project's own uiIndex:
// one quad in its SpriteManager's arrays (size, UVs, colour, hidden) and its UV animations.
using System.Collections;
using UnityEngine;

public class Sprite
{
	public delegate void AnimCompleteDelegate();

	// The project's own: the row of the UI table the sprite shows (UISpriteController).
	public int uiIndex;
	public int drawLayer;

	public GameObject client;
	public Transform clientTransform;
	public UVAnimation curAnim;

	// Corner offsets from the client's position: upper-left, lower-left, lower-right, upper-right.
	public Vector3 v1;
	public Vector3 v2;
	public Vector3 v3;
	public Vector3 v4;

	// Indices of those corners in the manager's vertex, UV and colour arrays.
	public readonly int mv1;
	public readonly int mv2;
	public readonly int mv3;
	public readonly int mv4;

	internal bool billboarded;

	SpriteManager m_manager;
	float m_height;
	bool m_hidden;
	Color m_color;
	Vector2 m_lowerLeftUV;
	Vector2 m_uvDimensions;
	ArrayList m_animations = new ArrayList();
	float m_timeSinceLastFrame;
	AnimCompleteDelegate m_animCompleteDelegate;

	internal Sprite(SpriteManager manager, int index)
	{
		m_manager = manager;
		mv1 = index * 4;
		mv2 = index * 4 + 1;
		mv3 = index * 4 + 2;
		mv4 = index * 4 + 3;
	}

	public float height { get { return m_height; } }
	public Color color { get { return m_color; } }

	public bool hidden
	{
		get { return m_hidden; }
		set
		{
			// A removed sprite stays hidden until it is added again.
			if (value == m_hidden || client == null)
				return;
			m_hidden = value;
			if (value)
				m_manager.HideSprite(this);
			else
				m_manager.ShowSprite(this);
		}
	}

	public Vector2 lowerLeftUV
	{
		get { return m_lowerLeftUV; }
		set
		{
			m_lowerLeftUV = value;
			m_manager.SetUVs(this, m_lowerLeftUV, m_uvDimensions);
		}
	}

	public Vector2 uvDimensions
	{
		get { return m_uvDimensions; }
		set
		{
			m_uvDimensions = value;
			m_manager.SetUVs(this, m_lowerLeftUV, m_uvDimensions);
		}
	}

	public void SetSizeXY(float width, float height)
	{
		m_height = height;
		v1 = new Vector3(-width / 2, height / 2, 0);
		v2 = new Vector3(-width / 2, -height / 2, 0);
		v3 = new Vector3(width / 2, -height / 2, 0);
		v4 = new Vector3(width / 2, height / 2, 0);
		Transform();
	}

	public void SetColor(Color c)
	{
		m_color = c;
		m_manager.SetColors(this, c);
	}

	/// <summary>
	/// Writes the corners at the client's current position and rotation; a hidden sprite keeps its
	/// collapsed quad.
	/// </summary>
	public void Transform()
	{
		if (m_hidden)
			return;
		Vector3 pos = clientTransform.position;
		m_manager.SetVertices(this,
			pos + clientTransform.TransformDirection(v1),
			pos + clientTransform.TransformDirection(v2),
			pos + clientTransform.TransformDirection(v3),
			pos + clientTransform.TransformDirection(v4));
	}

	public void AddAnimation(UVAnimation anim)
	{
		m_animations.Add(anim);
	}

	/// <summary>
	/// Starts anim from its first frame; the manager steps it each frame at its frame rate.
	/// </summary>
	public void PlayAnim(UVAnimation anim)
	{
		curAnim = anim;
		curAnim.Reset();
		m_timeSinceLastFrame = 0;
		lowerLeftUV = curAnim.frame;
		m_manager.AnimateSprite(this);
	}

	public void PauseAnim()
	{
		m_manager.StopAnimation(this);
	}

	public void SetAnimCompleteDelegate(AnimCompleteDelegate del)
	{
		m_animCompleteDelegate = del;
	}

	/// <summary>
	/// Advances the current animation by the frames that fit in time. Returns false once it has
	/// played its last frame and loop, after calling the completion delegate.
	/// </summary>
	public bool StepAnim(float time)
	{
		if (curAnim == null)
			return false;

		float frameTime = 1f / curAnim.framerate;
		m_timeSinceLastFrame += time;
		while (m_timeSinceLastFrame >= frameTime)
		{
			m_timeSinceLastFrame -= frameTime;
			if (!curAnim.NextFrame())
			{
				if (m_animCompleteDelegate != null)
					m_animCompleteDelegate();
				return false;
			}
			lowerLeftUV = curAnim.frame;
		}
		return true;
	}

	internal void Attach(GameObject client, bool billboarded)
	{
		this.client = client;
		clientTransform = client.transform;
		this.billboarded = billboarded;
		m_hidden = false;
	}

	// Back to a free slot: RemoveSprite has hidden it, and it stays hidden until Attach.
	internal void Clear()
	{
		client = null;
		clientTransform = null;
		curAnim = null;
		uiIndex = 0;
		m_animations.Clear();
		m_animCompleteDelegate = null;
	}
}
