/*
 * MyDebug samples the frame rate every updateInterval seconds of real time and keeps an on-screen
 * log with a Clear button, drawn while bShow is set. MyDebugMsg forwards messages to Debug.Log
 * only when its own private bShow flag is true.
 */
using UnityEngine;

public class MyDebug : MonoBehaviour
{
	public	float		updateInterval = 0.5f;		// How often should the number be updated

	public	bool		bShow;
	public	string		_log = "<<<<<<<<<START>>>>>>>>>\n";
	
	public	Vector2				scrollPosition = Vector2.zero;
	
	private	double 				lastInterval;
	private	int    				frames;
	private	float  				fps;

	private	double				timeNow;
	
	public MyDebug()
	{
	}
	
	public void Start()
	{	
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}
	
	void Update()
	{		
		++frames;
		timeNow = Time.realtimeSinceStartup;
		
		if( timeNow > lastInterval + updateInterval )
		{
		  // Frames divided by elapsed real seconds: 30 frames in 0.5 s gives 60.
		  fps = (float) ( frames / (timeNow - lastInterval) );
		  frames = 0;
		  lastInterval = timeNow;
		}
	}
	
	public void AddLog(string msg)
	{
		_log += msg + '\n';
	}
	

	public void OnGUI()
	{
        if (bShow)
        {
            // Screens at least 960 pixels wide use _font26; narrower ones use _font13.
            if (Screen.width >= 960)
                GUI.skin.font = SceneManager.script.textManager._font26;
            else
                GUI.skin.font = SceneManager.script.textManager._font13;
            

            // The scroll view is half of MyUIScreen.width wide and MyUIScreen.halfHeight tall.
            scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(MyUIScreen.width / 2.0f), GUILayout.Height(MyUIScreen.halfHeight));

            GUILayout.Label(_log);
            #region Clear If Press Button
            if (GUILayout.Button("Clear"))
            {
                _log = string.Empty;
            }
            #endregion

            GUILayout.EndScrollView();
        }
	}
}

public sealed class MyDebugMsg
{
	private MyDebugMsg()
	{
	}
	
	private static bool bShow = false;
	private static MyDebugMsg _instance = new MyDebugMsg();
	
	public static void Log(string msg)
	{
        if (bShow)
        {
            Debug.Log(msg);
        }
	}
	
}
