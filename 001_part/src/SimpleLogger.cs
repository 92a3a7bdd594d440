/*
 * Writes status text to the GUIText of the instance registered in Awake, which clears it. The
 * static Set, Write and WriteLine calls do nothing while no instance exists, including after quit.
 */
using UnityEngine;

public sealed class SimpleLogger : MonoBehaviour
{
    private static SimpleLogger instance;
    public static SimpleLogger Instance
    {
        get
        {
            return instance;
        }
    }

    public void OnApplicationQuit()
    {
        instance = null;
    }

    public static void Set( string text )
	{
		if( Instance != null )
			Instance.guiText.text = text;
	}

	public static void Clear()
	{
		Set( string.Empty );
	}

	public static void Write( string text )
	{
		if( Instance != null )
			Instance.guiText.text += text;
	}

	public static void WriteLine( string text )
	{
		Write( text + "\n" );
	}

	public void Awake()
	{
		instance = this;
		Clear();
	}
}
