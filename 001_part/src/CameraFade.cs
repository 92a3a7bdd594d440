/*
 * Fades the alpha of m_objFade's material from opaque to transparent over a given time, measured
 * in milliseconds by a MyTimer. ActiveFade starts a run, StartFade records the start time and
 * duration, and Update writes the alpha each frame until the time runs out. If a reply was
 * requested, the current game object then gets an EndGameOverEffect message. Only alpha is
 * written; the material's RGB is kept.
 */
using UnityEngine;

/// A script to fade the overlay object's alpha out over time.
public class CameraFade : MonoBehaviour
{
	Rect m_ScreenRect;
    public  bool m_bStart;
    public  bool m_bReply;

	Color m_CurrentScreenOverlayColor = new Color( 0, 0, 0, 0 ); // default starting color: black and fully transparent
	Color m_TargetScreenOverlayColor = new Color( 0, 0, 0, 0 ); // default target color: black and fully transparent
	Color m_DeltaColor = new Color( 0, 0, 0, 0 );
	int m_FadeGUIDepth = -1000;

    public GameObject m_objFade;
    
    private MyTimer m_Timer;
    private float   m_fStartTime;
    private float   m_fFadeDuration;

	void Awake()
	{
        m_Timer = new MyTimer();
        m_Timer.Start();

        m_fStartTime = 0.0f;
        m_fFadeDuration = 0.0f;
        
		m_ScreenRect = new Rect( 0, 0, 0, 0 );
		// This reads m_objFade, so that object must be assigned before Awake runs; the overlay
		// starts out transparent.
		SetScreenOverlayColor ( new Color ( 1, 1, 1, 0 ) );
		m_bStart = false;
        m_bReply = false;
        
	}

    void Update()
    {
        m_Timer.doUpdate();
        if (m_bStart)
        {
            Color c = m_objFade.renderer.material.color;
            if (m_Timer.getMillisecond() - m_fStartTime < m_fFadeDuration)
            {
                // Alpha is one minus MyUtil.GetSlerp of the elapsed and total milliseconds.
                c.a = 1.0f - MyUtil.GetSlerp(m_Timer.getMillisecond() - m_fStartTime, m_fFadeDuration);
                m_objFade.renderer.material.color = c;
            }
            else
            {
                c.a = 0.0f;
                m_objFade.renderer.material.color = c;
                m_bStart = false;
            }
            

            if (c.a == 0)
            {
                m_bStart = false;
            }
        }

        // The reply fires only after the fade has stopped, and the flag is cleared first, so the
        // message is sent once per fade.
        if (m_bStart == false && m_bReply)
        {
            m_bReply = false;
            SceneManager.script.GetCurrentGameGameObject().SendMessage("EndGameOverEffect", SendMessageOptions.DontRequireReceiver);
        }
    }

    //! Start fading the overlay out; returns false while a fade is already running
    public bool ActiveFade( Rect  rc, float fadeDuration, bool  bReply)
	{
        // A running fade is never restarted; the caller gets false instead.
        if (m_bStart)
            return false;

        m_ScreenRect = rc;
        m_bStart = true;
        m_bReply = bReply;

        SetScreenOverlayColor(new Color(1, 1, 1, 1));

        StartFade(new Color(1, 1, 1, 0), fadeDuration);

        return true;
	}

    //! Set the color of the screen overlay instantaneously
	public void SetScreenOverlayColor( Color newScreenOverlayColor )
	{
		m_CurrentScreenOverlayColor = newScreenOverlayColor;


        Color c = m_objFade.renderer.material.color;
        c.a = newScreenOverlayColor.a;
        m_objFade.renderer.material.color = c;
	}

	//! Cross fade from current color to another color (use alpha for lerping only )
	public void StartFade( Color newScreenOverlayColor, float fadeDuration )
	{
		// With a zero or negative duration m_fFadeDuration becomes 0, so the next Update goes
		// straight to alpha 0.
		if( fadeDuration <= 0.0f )
			SetScreenOverlayColor( newScreenOverlayColor );
		else
		{
			m_TargetScreenOverlayColor = newScreenOverlayColor;
            m_DeltaColor = (m_TargetScreenOverlayColor - m_CurrentScreenOverlayColor) / fadeDuration;
		}

        m_fStartTime = m_Timer.getMillisecond();
        // Converts seconds to timer milliseconds: 0.5 becomes 500.
        m_fFadeDuration = fadeDuration * 1000.0f;
	}

    public bool IsFade()
    {
        return m_bStart;
    }

    /// <summary>
    /// Pausing drops any running fade and its pending reply, leaving the overlay transparent.
    /// </summary>
    void OnApplicationPause()
    {
        SetScreenOverlayColor(new Color(1, 1, 1, 0));
        m_bReply = false;
        m_bStart = false;
    }
}
