/*
 * Applies the GUI skin in OnGUI, choosing the larger font on screens wider than 480, and InitScene
 * clears the typed input.
 */
using UnityEngine;

public class Password : MonoBehaviour
{
	public GUISkin	m_guiSkin;
	
	string	m_strPassword	= "65789";
	string	m_strInput		= string.Empty;
	
	void Start()
	{
		
	}
	
	void InitScene()
	{
		m_strInput		= string.Empty;
	}
	
	void Update()
	{
	}

	void OnGUI()
	{
		GUI.skin = m_guiSkin;
		if( MyScreen.width > 480.0f ) GUI.skin.font = SceneManager.script.textManager._font40;
		else							GUI.skin.font = SceneManager.script.textManager._font26;
	}
}
