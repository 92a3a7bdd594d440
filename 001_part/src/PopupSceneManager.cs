/*
 * Tracks the popup scenes open over the game and over the scene or game object beneath them.
 * OnPopupScene loads a prefab from strPopupScenePath by the enum's integer value and parents it
 * under the "PopupScene" object. It then appends the type and the instance to two parallel
 * ArrayLists. The OffPopupScene overloads, EndOffPopupScene and AllPopupSceneOff send
 * OutPopupScene to the object they close and destroy it. They then make a remaining popup current,
 * or, when none are left, send ReturnPopupScene to the active game object or the current scene
 * object. All state is static, so every caller shares one set of lists and flags.
 */
using UnityEngine;
using System.Collections;

public sealed class PopupSceneManager : MonoBehaviour
{
	/// <summary>
	/// PopupScene 情报 (여러장 팝업심 뒤로가기)
	/// </summary>
	private static Stack _sceneStack = null;
	private static Stack _popupSceneObjStack = null;
	
	/// <summary>
	/// Popup types in opening order. Index i here and index i in _arPopupSceneObj describe the same
	/// popup, so every removal must hit both lists at the same index.
	/// </summary>
	private static ArrayList _arPopupScene = null;
	private static ArrayList _arPopupSceneObj = null;
	
    /// <summary>
    /// Type of the newest popup that is still open. No close path changes it when the last popup
    /// closes, so afterwards it still names that popup.
    /// </summary>
    private static PopupSceneType _currentPopupScene;
    /// <summary>
    /// Starts at Max. Each open, and each close that leaves popups behind, first copies the old
    /// current type here.
    /// </summary>
    private static PopupSceneType _prevPopupScene;
    /// <summary>
    /// Listed in the same order as strPopupScenePath, one entry per index.
    /// </summary>
    static public string[] strPopupSceneName =
    {
        "FriendInfo",  // 0
        "GameItemShop",
        "GameMenu",
        "ChannelSelect",
        "AddFriend",   // 4
        "Tutorial",
        "TitlePopup",
        "CoinShop",
        "Rank",
        "MissionPopup",
        "MissionCompletePopup",
        "Reward",
        "Notice",
        "BattleGameEffect",
        "SingleGameEffect",
        "Ad",
        "RewardAd",
        "DailyReward",
        "BattleMission",
        "BattleMissionComplete",
    };

    /// <summary>
    /// OnPopupScene indexes this array with (int)PopupSceneType, so the enum values must line up
    /// with this order. A value at or past the array length throws IndexOutOfRangeException.
    /// </summary>
    static public string[] strPopupScenePath =
    {
        "PopupScenePrefab/FriendInfo",
        "PopupScenePrefab/GameItemShop",
        "PopupScenePrefab/GameMenu",
        "PopupScenePrefab/ChannelSelect",
        "PopupScenePrefab/AddFriend",
        "PopupScenePrefab/Tutorial",
        "PopupScenePrefab/TitlePopup",
        "PopupScenePrefab/CoinShop",
        "PopupScenePrefab/Rank",
        "PopupScenePrefab/MissionPopup",
        "PopupScenePrefab/MissionCompletePopup",
        "PopupScenePrefab/Reward",
        "PopupScenePrefab/Notice",
        "PopupScenePrefab/BattleGameEffect",
        "PopupScenePrefab/SingleGameEffect",
        "PopupScenePrefab/Ad",
        "PopupScenePrefab/RewardAd",
        "PopupScenePrefab/DailyReward",
        "PopupScenePrefab/BattleMission",
        "PopupScenePrefab/BattleMissionComplete",
    };
	
    public static PopupSceneManager _instance = new PopupSceneManager();
    /// <summary>
    /// Set on every open and recomputed after each close, from whether any popup remains.
    /// </summary>
    public static bool bPopupSceneOn = false;
    public static bool bIsChange = false;
    /// <summary>
    /// The no-argument, name and type overloads of OffPopupScene hold this true only while they
    /// run. EndOffPopupScene only clears it.
    /// </summary>
    public static bool bOffChange = false;

    /// <summary>
    /// Runs when the static _instance initializer creates the object, which resets all static
    /// state.
    /// </summary>
    private PopupSceneManager()
    {
        _prevPopupScene = PopupSceneType.Max;
        bPopupSceneOn = false;
        bIsChange = false;
        bOffChange = false;
        _currentPopupSceneObj = null;
		_sceneStack = new Stack();
		_sceneStack.Clear();
		_popupSceneObjStack = new Stack();
		_popupSceneObjStack.Clear();
		
		_arPopupScene = new ArrayList();
		_arPopupSceneObj = new ArrayList();
    }

    public static PopupSceneType currentPSC
    {
        get { return _currentPopupScene; }
    }
    public static PopupSceneType prevPSC
    {
        get { return _prevPopupScene; }
    }
	
	public static ArrayList sceneArray
	{
		get {return _arPopupScene;}
	}
	
	private static GameObject _currentPopupSceneObj = null;
	public static GameObject currentPopupSceneObj
	{
		get { return _currentPopupSceneObj; }
	}

    /// <summary>
    /// Opens psc on top of the others; the old current type moves to prevPSC. The object is
    /// parented before InitPopupScene is sent, so the popup's init code already sees its final
    /// parent. Opening a type that is already open adds a second entry.
    /// </summary>
    public static void OnPopupScene(PopupSceneType psc)
    {
        _prevPopupScene = _currentPopupScene;
        _currentPopupScene = psc;
        bPopupSceneOn = true;

        GameObject obj = Instantiate(Resources.Load(strPopupScenePath[(int)psc])) as GameObject;
        obj.transform.parent = GameObject.Find("PopupScene").transform;
        // DontRequireReceiver lets popups without an InitPopupScene method open without an error.
        obj.SendMessage("InitPopupScene", SendMessageOptions.DontRequireReceiver);

        _currentPopupSceneObj = obj;
		
		// Inserting at Count appends, so the newest popup is always the last element of both
		// lists.
		_arPopupScene.Insert(_arPopupScene.Count, psc);
		_arPopupSceneObj.Insert(_arPopupSceneObj.Count, obj);
    }

    /// <summary>
    /// Closes the newest popup, the last list element. With nothing open, it only sets and then
    /// clears bOffChange.
    /// </summary>
    public static void OffPopupScene()
    {
        int i = _arPopupScene.Count - 1;
        bOffChange = true;
        if (_arPopupScene.Count > 0)
        {
            GameObject obj = _arPopupSceneObj[i] as GameObject;
            obj.SendMessage("OutPopupScene", SendMessageOptions.DontRequireReceiver);
            MyUtil.DestroyGameObjectActive(obj);
			
			_arPopupSceneObj.RemoveAt(i);
			_arPopupScene.RemoveAt(i);

            // After a close, the last entry (the most recent popup still open) becomes current
            // and gets ReturnPopupScene. For example, with A, B, C open, closing C makes B current.
            if (_arPopupScene.Count > 0)
            {
                bPopupSceneOn = true;
                _currentPopupSceneObj = _arPopupSceneObj[_arPopupSceneObj.Count - 1] as GameObject;

                _prevPopupScene = _currentPopupScene;
                _currentPopupScene = (PopupSceneType)_arPopupScene[_arPopupScene.Count - 1];

                _currentPopupSceneObj.SendMessage("ReturnPopupScene", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                bPopupSceneOn = false;
                _currentPopupSceneObj = null;

                // With no popups left, control returns to the base layer. During a game that is
                // the object for the current CGame.gameType; otherwise it is the current scene
                // object, if one exists.
                if (SceneManager.currentSC == SceneType.Game)
                {
                    SceneManager.script.objGame[(int)CGame.gameType].SendMessage("ReturnPopupScene", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (SceneManager.script.objCurrentSC != null)
                        SceneManager.script.objCurrentSC.SendMessage("ReturnPopupScene", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        bOffChange = false;
    }
	
    /// <summary>
    /// Searches from oldest to newest for an object whose name compares equal to sceneName. It then
    /// closes that popup and restores the newest remaining one, as the no-argument overload does. i
    /// starts at the last index and keeps it when no name matches. obj is then the last object
    /// checked, so the newest popup is the one closed.
    /// </summary>
    public static void OffPopupScene(string sceneName)
    {
		MyDebugMsg.Log("OffPopupScene(string sceneName) call");
        int i = _arPopupScene.Count - 1;
        bOffChange = true;
		
        if (_arPopupScene.Count > 0)
        {
			GameObject obj = null;
			
			for( int j= 0 ; j < _arPopupScene.Count ; j++)
			{
				obj = _arPopupSceneObj[j] as GameObject;
				
				if(obj.name.CompareTo(sceneName) == 0)
				{
					i = j;
					break;
				}
			}
			
			if(obj == null)
			{
				MyDebugMsg.Log("[error] OffPopupScene(string sceneName) >> popupObj == null");
				return;
			}
			
            obj.SendMessage("OutPopupScene", SendMessageOptions.DontRequireReceiver);
            MyUtil.DestroyGameObjectActive(obj);
			
			_arPopupSceneObj.RemoveAt(i);
			_arPopupScene.RemoveAt(i);
			
            if (_arPopupScene.Count > 0)
            {
                bPopupSceneOn = true;
                _currentPopupSceneObj = _arPopupSceneObj[_arPopupSceneObj.Count - 1] as GameObject;

                _prevPopupScene = _currentPopupScene;
                _currentPopupScene = (PopupSceneType)_arPopupScene[_arPopupScene.Count - 1];

                _currentPopupSceneObj.SendMessage("ReturnPopupScene", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                bPopupSceneOn = false;
                _currentPopupSceneObj = null;
				
                if (SceneManager.currentSC == SceneType.Game)
                {
                    SceneManager.script.objGame[(int)CGame.gameType].SendMessage("ReturnPopupScene", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (SceneManager.script.objCurrentSC != null)
                        SceneManager.script.objCurrentSC.SendMessage("ReturnPopupScene", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        bOffChange = false;
    }
	
	/// <summary>
	/// Closes the oldest entry of the given type; a type that is not open leaves everything as it
	/// is. Unlike the no-argument and name overloads, it also frees unused assets. When popups
	/// remain, it makes the newest one current without sending it ReturnPopupScene.
	/// </summary>
	public static void OffPopupScene(PopupSceneType type)
    {
        // -1 means no entry of this type was found.
        int i = -1;
		for( int j = 0; j < _arPopupScene.Count; j++ )
		{
			PopupSceneType curPopup = (PopupSceneType)_arPopupScene[j];
			
			if(curPopup == type)
			{
				i = j;
				break;
			}
		}
		
        bOffChange = true;
		
        if (i > -1)
        {
            GameObject obj = _arPopupSceneObj[i] as GameObject;
            obj.SendMessage("OutPopupScene", SendMessageOptions.DontRequireReceiver);
            MyUtil.DestroyGameObjectActive(obj);
			
			_arPopupSceneObj.RemoveAt(i);
			_arPopupScene.RemoveAt(i);

            Resources.UnloadUnusedAssets();

            if (_arPopupScene.Count > 0)
            {
                bPopupSceneOn = true;
                _currentPopupSceneObj = _arPopupSceneObj[_arPopupSceneObj.Count - 1] as GameObject;

                _prevPopupScene = _currentPopupScene;
                _currentPopupScene = (PopupSceneType)_arPopupScene[_arPopupScene.Count - 1];
            }
            else
            {
                // Here the base layer is told before bPopupSceneOn and the current object are
                // cleared, the reverse of the order in the other overloads.
                if (SceneManager.currentSC == SceneType.Game)
                {
                    SceneManager.script.objGame[(int)CGame.gameType].SendMessage("ReturnPopupScene", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (SceneManager.script.objCurrentSC != null)
                        SceneManager.script.objCurrentSC.SendMessage("ReturnPopupScene", SendMessageOptions.DontRequireReceiver);
                }
                bPopupSceneOn = false;
                _currentPopupSceneObj = null;
            }
        }
        bOffChange = false;
    }


    /// <summary>
    /// Works on the stack pair instead of the lists. It pops and closes the top object, then makes
    /// the new top current and sends it ReturnPopupScene. When the stacks are empty, it hands
    /// control back to the base layer. It clears bOffChange but never sets it.
    /// </summary>
    public static void EndOffPopupScene()
    {
        if (_popupSceneObjStack.Count > 0)
        {
            GameObject obj = _popupSceneObjStack.Pop() as GameObject;
            obj.SendMessage("OutPopupScene", SendMessageOptions.DontRequireReceiver);

            _sceneStack.Pop();
            _arPopupSceneObj.RemoveAt(0);

            MyUtil.DestroyGameObjectActive(obj);

            Resources.UnloadUnusedAssets();

            if (_popupSceneObjStack.Count > 0)
            {
                bPopupSceneOn = true;
                _currentPopupSceneObj = _popupSceneObjStack.Peek() as GameObject;

                _prevPopupScene = _currentPopupScene;
                _currentPopupScene = (PopupSceneType)_sceneStack.Peek();

                _currentPopupSceneObj.SendMessage("ReturnPopupScene", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                if (SceneManager.currentSC == SceneType.Game)
                {
                    SceneManager.script.objGame[(int)CGame.gameType].SendMessage("ReturnPopupScene", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (SceneManager.script.objCurrentSC != null)
                        SceneManager.script.objCurrentSC.SendMessage("ReturnPopupScene", SendMessageOptions.DontRequireReceiver);
                }

                bPopupSceneOn = false;
                _currentPopupSceneObj = null;
            }
        }
        bOffChange = false;
    }
	
	/// <summary>
	/// Closes every popup from oldest to newest. j stays 0 because each RemoveAt(0) shifts the rest
	/// down. For example, with A, B and C open, A closes and B becomes current and gets
	/// ReturnPopupScene. Then B closes and C gets it, and finally C closes and the base layer gets
	/// it. bOffChange is not touched here.
	/// </summary>
	public static void AllPopupSceneOff()
    {
		if(_arPopupScene.Count>0)
		{
			for(int j= 0; j < _arPopupScene.Count; )
			{
				GameObject obj = _arPopupSceneObj[j] as GameObject;
	            obj.SendMessage("OutPopupScene", SendMessageOptions.DontRequireReceiver);
	            MyUtil.DestroyGameObjectActive(obj);
				
				_arPopupSceneObj.RemoveAt(j);
				_arPopupScene.RemoveAt(j);
			
	            // Unused assets are released after every single removal, not once at the end.
	            Resources.UnloadUnusedAssets();

	            if (_arPopupScene.Count > 0)
	            {
	                bPopupSceneOn = true;
	                _currentPopupSceneObj = _arPopupSceneObj[0] as GameObject;

	                _prevPopupScene = _currentPopupScene;
	                _currentPopupScene = (PopupSceneType)_arPopupScene[0];

	                _currentPopupSceneObj.SendMessage("ReturnPopupScene", SendMessageOptions.DontRequireReceiver);
	            }
	            else
	            {
	                if (SceneManager.currentSC == SceneType.Game)
	                {
	                    SceneManager.script.objGame[(int)CGame.gameType].SendMessage("ReturnPopupScene", SendMessageOptions.DontRequireReceiver);
	                }
	                else
	                {
	                    if (SceneManager.script.objCurrentSC != null)
	                        SceneManager.script.objCurrentSC.SendMessage("ReturnPopupScene", SendMessageOptions.DontRequireReceiver);
	                }

	                bPopupSceneOn = false;
	                _currentPopupSceneObj = null;
	            }
			}
		}
    }
	
	public static PopupSceneType GetPopupScene(int index)
	{
		return PopupSceneType.Max;
	}
	
	/// <summary>
	/// Returns the object at a list position, where 0 is the oldest popup. Positions at or past
	/// Count return null.
	/// </summary>
	public static GameObject GetPopupObject(int index)
	{
		if(index >= _arPopupSceneObj.Count)
		{
			return null;
		}
		
		return _arPopupSceneObj[index] as GameObject;
	}
}
