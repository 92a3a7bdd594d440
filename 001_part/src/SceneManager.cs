/*
 * Keeps the current and previous SceneType and a change flag that Scene.Update polls. SetScene
 * shifts current into previous, stores the new scene and raises the flag. The private constructor
 * runs from the _instance initializer. It chooses the starting scene, FreeVersionInfo for free
 * iPhone app types and Title otherwise, and raises the flag so the first Update builds that
 * screen. It also caches the Scene component that the rest of the program reaches through script.
 */
using UnityEngine;

public sealed class SceneManager
{
	public static SceneManager _instance = new SceneManager();
	
	private static SceneType _currentScene;
	private static SceneType _prevScene;
	
	public static bool _isChange;
	
	private static Scene _SceneScript;
	
	/// <summary>
	/// Indexed by (int)SceneType in Scene.CurrentSceneActive, so entries must stay in the enum's
	/// order.
	/// </summary>
	public readonly static string[] _strSCName = {
		"ScenePrefab/Title", 
		"ScenePrefab/MainMenu",
		"ScenePrefab/GameNetWaitRoom",
		"ScenePrefab/GameNetReadyRoom",
		"ScenePrefab/Game",
		"ScenePrefab/GameNetResult",
		"ScenePrefab/CostumeItemShop",
		"ScenePrefab/GameSingleWaitRoom",
		"ScenePrefab/GameSingleResultRoom",
		"ScenePrefab/InfoMenu",
		"ScenePrefab/SingleMission",
		"ScenePrefab/FreeVersionInfo"
	};
		
	public static string strGameArrange3Path
	{
		get {
			return "Scene/GameArrange3";
		}
	}
	/// <summary>
	/// Looks the component up again whenever the cached reference is null.
	/// </summary>
	public static Scene script
	{
		get {
			if(_SceneScript == null)
				SetScript();
			
			return _SceneScript;
		}
	}
		
	private SceneManager()
	{
		if( Document.appType == eApplicationType.RealServer_iPhone_Free || Document.appType == eApplicationType.TestServer_iPhone_Free ) {
			_currentScene = SceneType.FreeVersionInfo;
			_prevScene = SceneType.FreeVersionInfo;
		}
		else {
			_currentScene = SceneType.Title;
			_prevScene = SceneType.Title;
		}
		
		CPopupController.popupOn = false;
		
		_isChange = true;
		
		if(GameObject.Find("Scene") != null) {
			_SceneScript = GameObject.Find("Scene").GetComponent("Scene") as Scene;
		}
	}
	
	public static SceneType currentSC
	{
		get {
			return _currentScene;
		}
	}
	
	public static SceneType prevSC
	{
		get {
			return _prevScene;
		}
	}
	
	public static void FirstCall()
	{
		
	}
	
	/// <summary>
	/// Needs an active GameObject named "Scene" that carries the Scene component.
	/// </summary>
	public static void SetScript()
	{
		_SceneScript = GameObject.Find("Scene").GetComponent( "Scene" ) as Scene;
	}
	
	/// <summary>
	/// Takes effect on the next Scene.Update, not immediately.
	/// </summary>
	public static void SetScene(SceneType sc)
	{
		_prevScene = _currentScene;
		_currentScene = sc;
		
		_isChange = true;
		
		// 타이틀을 그냥 넘어가는 경우는 서버에 접속하기전에 넘어가는 것이므로 retryConnect에서 연결을 시도하지 않음.
		if(_currentScene == SceneType.Title) {
			script._retryConnection.bConnect = false;
		}
		
		
	}
	
}
