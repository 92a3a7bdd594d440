/*
 * Hosts the active screen prefab and routes network events to it. Awake schedules local
 * notifications, locks keyboard autorotation and initializes the file, network and data tables.
 * Each frame Update checks SceneManager._isChange. If it is set, CurrentSceneActive tears down the
 * previous screen and instantiates the new one from Resources as a child of this object. Otherwise
 * Update sends periodic pings and friend-list updates, drains CNetwork.eventQueue through
 * NetworkEventHandler, and alternates garbage collection with unloading unused assets. Pause and
 * resume send suspend and resume packets and forward OnPause to the game object.
 */
using UnityEngine;
using System;

public class Scene : MonoBehaviour
{
	/// <summary>
	/// Instance of the current non-game screen; it is replaced each time a non-game scene is
	/// entered.
	/// </summary>
	public GameObject objCurrentSC;
	/// <summary>
	/// Whatever object was created last, either objCurrentSC or a game slot; it receives OutScene
	/// and is destroyed at the next scene change.
	/// </summary>
	public GameObject objPrevSC;
	/// <summary>
	/// Indexed by (int)CGame.gameType; only the slot for the current type is filled when the Game
	/// scene is entered.
	/// </summary>
	public GameObject[] objGame;
	public GameObject objPopup;
	
	public GameObject[] objPSC;		// Popup Scene
	
	public Camera cameraPSC;
	
	public Character character;
	
	int numOfobjSC;
	int numOfobjGame;
	
	public TextManager		textManager;
	public Galrarex			galrarex;
	public CommonUI		uiSprite;
	public CommonUI		uiCommon;
	public MyAudio			audio;
	public FriendBattle	_friendBattle;
	
	public RetryConnection	_retryConnection;
	public bool bRecvNetworkEvent;
	
	public BGAniController	bgAniController;
	
	public MyDebug			myDebug;
	
	/// <summary>
	/// Unity runs Awake before Start, so the count and camera setup here run a second time before
	/// InitSceneActive hides the popup and clears objPrevSC.
	/// </summary>
	void Start()
	{
		numOfobjGame = objGame.Length;		
		bRecvNetworkEvent = false;
		
		MyUtil.SetUICameraOrthographicSize( cameraPSC, false );
		
		InitSceneActive();
	}

	void Awake()
	{
		// Delays are in seconds, so 60*60*24 is 86400 (one day) and the 14-day entry is 1209600;
		// the message text is chosen by device language from CPopupInfo.strMsg.
		GalrarexHelp.AddLocalNotification(10000, "Puzzle Family VS", CPopupInfo.strMsg[(int)Document.currentDeviceLanguage, 95], "Puzzle Family VS!!!", 60*60*24); // 1 day
		GalrarexHelp.AddLocalNotification(10001, "Puzzle Family VS", CPopupInfo.strMsg[(int)Document.currentDeviceLanguage, 97], "Puzzle Family VS!!!", 60*60*24*3); // 3 day
		GalrarexHelp.AddLocalNotification(10002, "Puzzle Family VS", CPopupInfo.strMsg[(int)Document.currentDeviceLanguage, 99], "Puzzle Family VS!!!", 60*60*24*5); // 5 day
		GalrarexHelp.AddLocalNotification(10003, "Puzzle Family VS", CPopupInfo.strMsg[(int)Document.currentDeviceLanguage, 100], "Puzzle Family VS!!!", 60*60*24*14); // 14 day 
	
		// iPad is not landscape
		TouchScreenKeyboard.autorotateToLandscapeLeft = false;
		TouchScreenKeyboard.autorotateToLandscapeRight = false;
		TouchScreenKeyboard.autorotateToPortrait = false;
		TouchScreenKeyboard.autorotateToPortraitUpsideDown = false;
		
		FileManager.Init();
		
		// Document에 FirstCall()을 부르기 전에 첫번째로 호출해야 함
		SceneManager.FirstCall();

		CNetwork.Init();
		CostumeItemData.FirstCall();
		CBlockInfo.FirstCall();
		CItemInfo.FirstCall();
		
		numOfobjGame = objGame.Length;		
		bRecvNetworkEvent = false;
		MyUtil.SetUICameraOrthographicSize( cameraPSC, false );
		
		myDebug.bShow = true;
	}

	void OnEnable()
	{
		// Refreshes SceneManager's cached reference, which it finds through the GameObject named
		// "Scene".
		SceneManager.SetScript();

	}

	void Update()
	{
		// The SceneManager constructor starts with this flag raised, so the first Update builds
		// the opening screen; clearing it afterwards keeps the screen from being rebuilt every
		// frame.
		if( SceneManager._isChange ) {
			CurrentSceneActive();
			SceneManager._isChange = false;
		}
		else {
			// Every 100 frames a ping is sent, but only while connected, not resuming and in a
			// live net state; inside the Game scene it is skipped for the network game mode.
			if(Time.frameCount%100 == 0 && (CNetworkController.IsNetworkEnable == true) 
				&& (CNetworkController.IsConnected == true) && (Document.bResume == false) ) {
				if(CNetwork.state == NetState.Connected || CNetwork.state == NetState.IsConnected ||
					CNetwork.state == NetState.SendSuccess || CNetwork.state == NetState.Receive ) {
					if(SceneManager.currentSC == SceneType.Game) {
						if( CGame.gameMode != CGame.GameMode.Network ) {
							CNetworkController.BeginSend(PacketMessageType.COMM_PING);
						}
					}
					else {
						CNetworkController.BeginSend(PacketMessageType.COMM_PING);
					}
				}
			}
			// Every 700 frames the friend list is refreshed, and only while one of the two wait
			// rooms is showing.
			if( Time.frameCount%700 == 0 &&CNetworkController.IsNetworkEnable == true &&
				CNetworkController.IsConnected == true && CNetwork.state != NetState.FailConnect
					){
				if(SceneManager.currentSC == SceneType.GameNetWaitRoom
					|| SceneManager.currentSC == SceneType.GameSingleWaitRoom){
					
					CNetworkController.BeginSend( PacketMessageType.COMM_FRIEND_LIST_UPDATE );
				}
			}
			// Events are only drained on frames without a scene change, so anything queued during
			// a change waits one frame for the new screen.
			NetworkEventHandler();
			// With 3000, frames 3000, 6000 and so on force a collection, while frames 1500, 4500
			// and so on unload assets, so the two costly steps never share a frame.
			int gc_frameCount = 3000;
			if(Time.frameCount%gc_frameCount == 0) {
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			else if((Time.frameCount + (gc_frameCount/2)) % gc_frameCount == 0) {
				// 메모리 점유를 줄이기 위해 더이상 필요없는 assets 비워줌
				Resources.UnloadUnusedAssets();
			}
		}
	}
	
	void InitSceneActive()
	{
		MyUtil.SetGameObjectActive(objPopup, false);
		objPrevSC = null;
		CGame.FirstInit();
	}
	
	/// <summary>
	/// Order matters: the old screen gets OutScene and is destroyed, assets are unloaded, character
	/// and hub are set for the new scene, and only then is the new prefab instantiated and sent
	/// InitScene.
	/// </summary>
	public void CurrentSceneActive()
	{
		if( SceneManager.prevSC == SceneType.Game ) {
			if(objGame[(int)CGame.gameType] != null) {
				objGame[(int)CGame.gameType].SendMessage("OutScene", SendMessageOptions.DontRequireReceiver);
				MyUtil.DestroyGameObjectActive(objPrevSC);
			}
		}
		else {
			if(objPrevSC != null) {
				objPrevSC.SendMessage("OutScene", SendMessageOptions.DontRequireReceiver);
				MyUtil.DestroyGameObjectActive(objPrevSC);
			}
		}
		
		// 메모리 점유를 줄이기 위해 더이상 필요없는 assets 비워줌
		Resources.UnloadUnusedAssets();

		character.SetCharforCurrentSC();
		galrarex.HubSetForCurrentSC();
		
		if(SceneManager.currentSC == SceneType.Game) {
			// Every game type loads the same GameArrange3 prefab, and it is stored in the slot for
			// the current gameType.
			objGame[(int)CGame.gameType] = Instantiate(Resources.Load("ScenePrefab/GameArrange3"))
													as GameObject;
			objGame[(int)CGame.gameType].transform.parent = gameObject.transform;						
			objGame[(int)CGame.gameType].SendMessage("InitScene", SendMessageOptions.DontRequireReceiver);
			objPrevSC = objGame[(int)CGame.gameType];
			
		}
		else {
			// The prefab path is taken from _strSCName by the SceneType value, so the array order
			// must follow the enum.
			objCurrentSC = Instantiate(Resources.Load(SceneManager._strSCName[ (int)SceneManager.currentSC ]))
												as GameObject;
			
			objCurrentSC.SendMessage("InitScene", SendMessageOptions.DontRequireReceiver);
			objCurrentSC.transform.parent = gameObject.transform;
			objPrevSC = objCurrentSC;
		
		}
	}
	
	/// <summary>
	/// Each queued item is a boxed NetState int, and null maps to NetState.Max, which is skipped.
	/// Only a Receive state dequeues a packet into CNetwork.recvPacket, so other states are routed
	/// with the last received packet still in place.
	/// </summary>
	public void NetworkEventHandler()
	{
		try {
			while(CNetwork.eventQueue.Count > 0) {
				object buff = CNetwork.eventQueue.Dequeue();
				if(buff == null) {
					CNetwork.state = NetState.Max;
				} else {
					CNetwork.state = (NetState)((int)buff);
				}
				
				if(CNetwork.state == NetState.Receive ) {
					if(CNetwork.msgQueue.Count > 0) {
						CNetwork.recvPacket = CNetwork.msgQueue.Dequeue() as PacketInfo;
					
						MyDebugMsg.Log("msgQueue.DeQueue - packet type : " + (PacketMessageType)CNetwork.recvPacket.msgType + 
							", len : " + CNetwork.recvPacket.msgLen);
					}
				}
				
				if(CNetwork.state != NetState.Max) {
					
					// 재접속 중이면 재접속 하는 곳으로 보내버리자.
					if(_retryConnection.bConnect == true && SceneManager.currentSC != SceneType.Title ) {
						_retryConnection.NetworkEventHandler();
					}
					else {
						// battle mission list
						if(CNetwork.recvPacket.msgType == 12) {
							Document.battleMission.DecodeData(CNetwork.recvPacket.msg);
						}
		
						// 싱글모드에서는 클라이언트 측의 패킷만 사용하지만 허브 관련 패킷은 호스트 유저의 것이므로
						// 이에 대한 패킷 처리만 아래에서 걸러준다.
						if(PopupSceneManager.bPopupSceneOn == true && PopupSceneManager.currentPSC == PopupSceneType.HubPopup) {
							MyDebugMsg.Log("OnFriend info");
						}
						else {
							// 게임중 친구대전 신청오면 띄우기.
							_friendBattle.NetworkHandler();
						}

						// Routing priority: an open popup, except BattleGameEffect, comes first,
						// then the game object in the Game scene, then the current screen.
						// MissionCompletePopup during Game is the only popup whose events go to
						// the game object.
						if(PopupSceneManager.bPopupSceneOn == true && PopupSceneManager.currentPSC != PopupSceneType.BattleGameEffect) {
							// 싱글미션완료에서 뜨는 게임시작 팝업의 경우
							// 네트워크의 결과에 상관없이 게임팝업을 열어줘야 하므로 따로 처리하자.
							if(SceneManager.currentSC == SceneType.Game && 
								PopupSceneManager.currentPSC == PopupSceneType.MissionCompletePopup ) {
									objGame[(int)CGame.gameType].SendMessage("NetworkEventHandler", SendMessageOptions.DontRequireReceiver);
							}
							else if(PopupSceneManager.currentPopupSceneObj != null && 
									PopupSceneManager.bPopupSceneOn == true && PopupSceneManager.bOffChange == false) {
								PopupSceneManager.currentPopupSceneObj.SendMessage("NetworkEventHandler", SendMessageOptions.DontRequireReceiver);
							}
						}
						else if(SceneManager.currentSC == SceneType.Game) {
							if(objGame[(int)CGame.gameType] != null) {
								objGame[(int)CGame.gameType].SendMessage("NetworkEventHandler", SendMessageOptions.DontRequireReceiver);
							}
						}
						else if(objCurrentSC != null) {
							objCurrentSC.SendMessage("NetworkEventHandler", SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
		}catch(Exception e) {
			MyDebugMsg.Log("Scene::NetworkEventHandler() exception : " + e.Message);
		}
				
	}
	
	public GameObject GetCurrentSCGameObject()
	{
		return objCurrentSC;
	}
	
	/// <summary>
	/// Returns the slot for the current gameType, which is filled only after a Game scene has been
	/// entered.
	/// </summary>
	public GameObject GetCurrentGameGameObject()
	{
		return objGame[(int)CGame.gameType];
	}
	
	void OnApplicationQuit()
	{
		CNetworkController.ShutDown();
		
		GameCenter.AppleDestroy();
			
		GalrarexStatistic.End();
		
		// 메모리 점유를 줄이기 위해 더이상 필요없는 assets 비워줌
		Resources.UnloadUnusedAssets();
	}
		 
	void OnApplicationFocus()
	{
		
	}
	
	/// <summary>
	/// While paused, bResume is true, which stops the periodic ping in Update.
	/// </summary>
	void OnApplicationPause( bool pause )
	{
		if( pause )
		{
			Document.bResume = true;
			
			if(CNetworkController.IsConnected == true && CNetworkController.IsNetworkEnable == true 
				&& SceneManager.currentSC != SceneType.Title) {
				CNetworkController.BeginSend( PacketMessageType.COMM_SUSPEND );
			}
			
			if(SceneManager.currentSC == SceneType.Game) {
				objGame[(int)CGame.gameType].SendMessage("OnPause", pause);
			}
			
		}
		else
		{
			// On return, the resume packet is sent only when connected, the network is enabled and
			// play is not offline.
			Document.bResume = false;
			if(CNetworkController.IsConnected == false || CNetworkController.IsNetworkEnable == false) {
			}
			else if(Document.bOfflinePlay == false) {
				// 백그라운드에 들어갔다가 오면 넷웤이 끊겨있으므로 처리해줌.
				// Receive는 받고 SendSuccess 아직안된상태이므로 Send까지는 문제없음
				CNetworkController.BeginSend( PacketMessageType.COMM_RESUME );
			}
			
			if(SceneManager.currentSC == SceneType.Game) {
				objGame[(int)CGame.gameType].SendMessage("OnPause", pause);

				// A single-mode game in Play or ReadyGo comes back paused, unless a popup is
				// already open.
				if(CGame.gameMode == CGame.GameMode.Single) {
					if( CGame.gameState == CGame.GameState.Play ||
						CGame.gameState == CGame.GameState.ReadyGo ) {
						if(CPopupController.popupOn == false) {
							CGame.gameState = CGame.GameState.Pause;
						}
					}
				}
			}
		}
	}
	
	public void MessageFromExternal( string msg )
	{
		Debug.Log( msg );
	}
	
	// iphone
	public void RecvMemoryWarning()
	{
	// 메모리 점유를 줄이기 위해 더이상 필요없는 assets 비워줌
		Resources.UnloadUnusedAssets();
	}
}
