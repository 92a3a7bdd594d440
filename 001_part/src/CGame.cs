/*
 * Runs one match of a falling-block puzzle through static state: the game mode and state machine,
 * score and combo arithmetic, the single-player time gauge and fever mode, block spawn timing,
 * item effects, slot-item gauges and the network battle exchange. The static _instance field runs
 * the private constructor once, which builds the queues, balancing tables and item-event arrays.
 * Each match then needs GameSetting, then Init (which runs Config and finds the GameScreen), then
 * Start, with Run called every frame and Destroy at the end. ComputeScore and ComputeItemScore
 * feed combos, gauges, level-ups and outgoing packets, while the Receive methods apply incoming
 * packets. Assigning gameState fires screen, sound, save and network side effects.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Derives from UnityEngine.Object, which supplies the DestroyImmediate used in Destroy; every
/// member other than the constructor is static, so callers use the class name directly.
/// </summary>
public sealed class CGame : Object {
	/// <summary>
	/// GameSingle is an alias carrying the same value as Single, so the two compare equal.
	/// </summary>
	public enum GameMode { Single=0, Network, Tutorial, Max, GameSingle=Single }
	/// <summary>
	/// Init, GameOverWaitNetwork and Max do nothing extra in the gameState setter; assigning them
	/// only records the value.
	/// </summary>
	public enum GameState { Init=0, ReadyGo, Play, Pause, Resume, Tutorial, GameMenu, GameOverWait, GameOverWaitNetwork, GameOverRecvNetworkResult, GameOver, TimeOutWait, Max }
	public enum GameType  { Arrange3=0, Max }
	public enum GameEvent { Normal=0, LevelUp, UpdateScore, Max }
	
	static private GameType		_gameType;
	static private GameMode		_gameMode;
	static private GameState	_gameState;
	static private GameEvent    _gameEvent;        
    /// <summary>
    /// Synchronized wrapper over __gameEventQueue, made in the constructor; every enqueue, read and
    /// clear goes through it. It holds GameEvent values that Run drains during Play.
    /// </summary>
    static private Queue        _gameEventQueue;
	static private Queue        __gameEventQueue;	
        
	/// <summary>
	/// Set only by GameSetting (13 columns by 3 rows for Arrange3) and used to size the network
	/// board packets.
	/// </summary>
	static private int			_boardCol, _boardRow;
	
	public static MyTimer		_Timer;
	
    static private int          _gameScore;
	static private int			_netGameScoreMax;
	/// <summary>
	/// Score set aside while the Packman item event runs: each scoring pop adds a tenth of its
	/// normal value here, and in Network mode RunItemEvent sends the total when the event ends.
	/// </summary>
	static private int			_packmanScore;		
	
	static private int			_level;		
	/// <summary>
	/// Network count of popped blocks toward the next level; IncPopBlock levels up and resets it to
	/// 0 once it reaches _totalPopBlock.
	/// </summary>
	static private int			_numOfPopBlock;
	static private int			_totalPopBlock;	
	
	/// <summary>
	/// -1 means no active combo, so the first pop after a reset brings the count to 0 and the
	/// second to 1.
	/// </summary>
	static private int			_comboCnt; //콤보 카운트
	static private int			_comboScore;
	static private int			_bestComboCnt; // 최고 콤보 카운트	
	static private int			_addComboBlock;

	/// <summary>
	/// Single and Tutorial time gauge, ranging 0 to _MaxTimeGauge; it starts and resets at half
	/// (5000). Reaching 0 ends the game and reaching the maximum levels up.
	/// </summary>
	static private float		_timeGauge;			
	/// <summary>
	/// Gauge added per scoring pop; already includes the costume ability percentage, which Config
	/// applies and level-ups apply again.
	/// </summary>
	static private int   		_incTimeGaugeAmount;
	static private int			_decTimeGaugeSpeed;		
	static private int			_abillityIncTimeGauge;
	static private readonly int	_MaxTimeGauge = 10000; // 최대 시간 게이지
		
	//fever mode	
	static private  float		_feverGauge = 0; // 피버 모드 게이지
    static private float _MaxFeverGauge = 90.0f; // 피버 모드 최대 게이지
	static private  float		_feverDuration = 8000.0f; // 피버 모드 지속 시간, 기획적으로 이 값을 조절해서 지속 시간 조절
	static private  float		_feverLastTime; // 피버 모드가 ON이 되었을 때의 시점
	static private  bool		_bFever; // 피버 모드 Flag
	/// <summary>
	/// Fever points per game type for combo counts 0 to 8; IncFeverGauge uses column 8 for every
	/// higher combo. Filled only by Config in Single mode.
	/// </summary>
	static private  int[,]		_feverIncAmount;
		
	//Block Making
	static private int			_currentNumOfBlocks;
	static private int			_minNumOfBlocks;
	static private int			_maxNumOfBlocks;
	/// <summary>
	/// Interval in timer milliseconds between new block lines; level-ups shorten it, but never
	/// below the MaxBlockSpeed balancing value.
	/// </summary>
	static private int			_blockMakingTime;
	/// <summary>
	/// Timer reading at the last block line; GetBlockMakingLine and IsBlockMakingTime measure from
	/// it and move it forward.
	/// </summary>
	static private int			_lastBlockMakingTime;
	static private int			_blockMakingTimeIncAmount;
	static private int			_maxBlockMakingTime;
	static private int			_probOfMakingItemBlock;
	static private int			_probOfMakingBadItemBlock;
	static private int			_levelMakingBadItemBlock;
			
	static private readonly int _gameMaxScore = 99999999; // 게임 내 최대 점수
	static private readonly int _MaxLevel = 999; // 게임 내 최대 레벨
	
	//Slot Item Gauge Fill Amount
	static private int			_slotGauge0 = 0;
	static private int			_slotGauge1 = 0;
	static private int			_slotGauge2 = 0;
	
    public	static GameScreen	_Screen; // 게임 스크린
	public static CGameItemEvent[] _myItemEvent;
	public static CGameItemEvent[] _otherItemEvent;
	
	/// <summary>
	/// Id of the last board item the opponent reported, kept for readers of
	/// currentOtherNetItemEvent.
	/// </summary>
	static private int          _currentOtherNetItemEvent;
	/// <summary>
	/// Packet buffers for both players, created by Init in Network mode and destroyed by Destroy.
	/// </summary>
	static private CNetGamePacketInfo _myNetGameInfo;
	static private CNetGamePacketInfo _otherNetGameInfo;
	/// <summary>
	/// Opponent score as last seen by the 20-frame refresh in Run.
	/// </summary>
	static private int			_otherScoreOld;
	
	//Mission Variable
	static private int			_missionUsingItemType;
	static private int			_missionUsingItemCount;
	static private bool			_missionCombo;
	static private eGameItemEventType	_missionItemEventType;
	/// <summary>
	/// Works like _comboCnt (-1 after a reset) but counts only combos made while the mission's item
	/// event (Cloud or AllSameBlock) is running.
	/// </summary>
	static private int			_missionComboCnt;
	/// <summary>
	/// Becomes true once AllSameBlock, Cloud or SpeedUp starts during a Single match; it blocks the
	/// WithoutBadItemLevel mission.
	/// </summary>
	static private bool			_missionBadItemRun;
	static private int			_missionFeverModeCnt;
	static private int			_missionComboTypeParam1;
	static private int			_missionComboTypeCnt;
	
	/// <summary>
	/// Attack amount indexed by [channel 0..3, attack-line index 0..2, combo 0..8], loaded one
	/// channel at a time in the constructor.
	/// </summary>
	static private int[,,]		_channelBalancing;
	/// <summary>
	/// Time.time values (seconds) for game-data and attack packets still waiting for a reply. Run
	/// moves to TimeOutWait when the oldest is older than CNetwork.fLimitTime. Any opponent or
	/// server packet clears the queue, and each echo of our own data removes one entry.
	/// </summary>
	static private Queue        _qSendPacketTime;
	static private Queue        __qSendPacketTime;
	
    /// <summary>
    /// Initializing this field runs the private constructor once, when the type's statics are set
    /// up, so the queues, tables and item-event arrays exist before other members use them.
    /// </summary>
    static private CGame _instance = new CGame();

	public static bool bFever {
    	get {  return _bFever; }    
    }           
    	
	/// <summary>
	/// One-time setup shared by every match: timer, event and send-time queues, the random seed,
	/// balancing tables and the item-event objects. Per-match values are set later by Init and
	/// Config.
	/// </summary>
	private CGame () {
		_Timer = new MyTimer();
		__gameEventQueue = new Queue();
		__qSendPacketTime = new Queue();
		
        // Queue.Synchronized returns a thread-safe wrapper; the rest of the class uses only these
        // wrappers, and the raw queues serve as their backing store.
        _gameEventQueue = System.Collections.Queue.Synchronized(__gameEventQueue);
        _qSendPacketTime = System.Collections.Queue.Synchronized(__qSendPacketTime);
		
		//Random Random Seed
		System.DateTime now = System.DateTime.Now;
		// Seed is milliseconds since midnight: at 01:02:03.004 it is 4 + 3*1000 + 2*60000 +
		// 1*3600000 = 3723004.
		UnityEngine.Random.seed = now.Millisecond + (System.DateTime.Now.Second) * 1000 + (System.DateTime.Now.Minute) * 60 * 1000 + (System.DateTime.Now.Hour) * 60 * 60 * 1000;
		
		//Balancing Table
		CGameBalancing.InitData();
		
		// Fills the 4 x 3 x 9 table one channel index (0 to 3) at a time.
		_channelBalancing = new int[4, 3, 9];
		CGameBalancing.LoadBattleAttackComboData(ref _channelBalancing, 0);
		CGameBalancing.LoadBattleAttackComboData(ref _channelBalancing, 1);
		CGameBalancing.LoadBattleAttackComboData(ref _channelBalancing, 2);
		CGameBalancing.LoadBattleAttackComboData(ref _channelBalancing, 3);
				
		_feverIncAmount = new int[(int)GameType.Max, 9];		
		
        //Item Event		
		_myItemEvent = new CGameItemEvent[(int)eGameItemEventType.Max];
		_otherItemEvent = new CGameItemEvent[(int)eGameItemEventType.Max];		
		// One event object per item-event type for each side, indexed by the enum value, so other
		// methods look them up with (int)eGameItemEventType.
		for(int i = 0; i < (int)eGameItemEventType.Max; i++) {
			_myItemEvent[i] = new CGameItemEvent((eGameItemEventType)i);
			_otherItemEvent[i] = new CGameItemEvent((eGameItemEventType)i);
		}
	}
	
	public static void FirstInit() {}
		
	
	public static GameType gameType {
		get { return _gameType;	}
	}
	public static GameMode gameMode {
		get { return _gameMode;	}
	}
		
	public static GameState gameState {
		get { return _gameState; }
		// Stores the new state first, then runs that state's side effects; oldState lets Play and
		// GameOverRecvNetworkResult act only on one transition. Several cases assign gameState
		// again, which re-enters this setter and finishes the nested state before the outer case
		// continues.
		set {
			GameState oldState = _gameState;
			_gameState = value;
			switch(_gameState) {				
				case GameState.ReadyGo:
					// Tutorial skips the ReadyGo effect and goes straight to Play; Play's mission
					// check then sees oldState ReadyGo, but it only runs in Single mode.
					if(CGame.gameMode == GameMode.Tutorial)
						gameState = GameState.Play;
					else {
						_Screen.SetGameEventEffect(eGameEventEffect.ReadyGo);
						GalrarexStatistic.StartGameTime();
						// Shows both players' slot items, taking the opponent's from
						// CNetwork.roomInfo.
						_Screen._gameItemInfo.Init(Document.myGameSlotItem, CNetwork.roomInfo.otherUserInfo.slotItem);						
					}					
					break;
				case GameState.Pause:
					// The timer is paused in every mode. In Network mode a lost connection
					// disconnects and shows an error; otherwise a Network pause shows no menu.
					// Single goes on to GameMenu, and Tutorial only pauses.
					_Timer.pauseTime(); 
					if(gameMode == GameMode.Network) {						
						if(CNetworkController.IsNetworkEnable == false || CNetworkController.IsConnected == false) {
							CNetworkController.Disconnect();
							CPopupController.PushPopup(CPopupInfo.Index.NetworkErrorInBattle);							
						}
					} else if(gameMode == GameMode.Single)
						gameState = GameState.GameMenu;
					break;
				case GameState.GameMenu:					
					PopupSceneManager.OnPopupScene(PopupSceneType.GameMenu);
					break;
				case GameState.Resume:						
					// Resume restarts the timer and moves straight to Play, so Resume is never
					// left as the current state.
					_Timer.resumeTime();
					gameState = GameState.Play;					
					break;
				case GameState.Tutorial:
					_Timer.pauseTime(); 
					break;
				case GameState.Play: 					
					// Costume missions are checked only on the ReadyGo-to-Play transition in
					// Single. Returning through Resume sets oldState to Resume, so the check does
					// not repeat.
					if(oldState == GameState.ReadyGo && gameMode == GameMode.Single) {
                        if(SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.EquipCostumeItemSet, SaveData.myInfo.character.costumeInfo.IsAllItemSetEqual()))                        
							PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
                        else if(SaveData.myInfo.singleMission.CompareMissionType(eSingleMissionType.EquipCostumeItem) == true) {
			                // GetMissionParam2 supplies the costume slot to test.
			                int slotType = SaveData.myInfo.singleMission.GetMissionParam2();
			                if(SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.EquipCostumeItem, SaveData.myInfo.character.costumeInfo.GetEquippedItemPart((eCostumeIndex)slotType), slotType)) {
				                //success mission
				                PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
			                }
		                }                        
                    }
					break;
				// Only Network mode acts on GameOver here; Single reaches GameOver through the
				// offline branch of GameOverWait, and nothing more happens in this case.
				case GameState.GameOver:
					if(gameMode == GameMode.Network) {
						_Screen.OtherNetBoardGameOver(false);
						
						SceneManager.script.bgAniController.SetActive(true);
						GalrarexStatistic.EndGameTime(gameMode, SaveData.myInfo.netGame.byChannel);
						SceneManager.SetScene(SceneType.GameNetResult);
					}					
					break;
				case GameState.GameOverWait:
					SceneManager.script.audio.PlayGameStatusWarning(false);
                    _Screen.SetGameEventEffect(eGameEventEffect.GameOver);

					if(gameMode == GameMode.Single) {
						// An online Single game that has lost its connection starts a reconnect
						// and returns before the result is recorded or the character reacts.
						if(Document.bOfflinePlay == false) {
							if(CNetworkController.IsNetworkEnable == false || CNetworkController.IsConnected == false) {
								SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorInsingle);
								return;
							}
						}
                        
                        
                        _Screen._gameBGAni.SetAnimationBG(eGamePlayAniStatus.Danger, true);
                        SceneManager.script.character.SetCharBase(CharBaseIndex.Game, true);
					    SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Lose, false);						
                        SceneManager.script.character.MyCharEffect(CharacterAction.Lose);		            
					    SceneManager.script.character.SetActionQueue(SaveData.myInfo.character, CharacterAction.LoseLoop);
                        
                        _Screen._gameEffect.FeverEffect(false);
                        
                        // The local record is saved before the mode-specific result handling
                        // below.
                        SaveData.myInfo.singleGame.InsertLocalData(_gameScore, _level);
                        SaveData.SaveFile(Document.currentHubUID.ToString());
						
						//Network Code
						SaveData.myInfo.singleGame.nCurrentGameScore = _gameScore;
						SaveData.myInfo.singleGame.nCurrentGameLevel = _level;
						SaveData.myInfo.singleGame.nCurrentGameComboCnt = _bestComboCnt;                       
												               
						// Offline play enters GameOver at once, then updates the best-of values
						// locally. The previous bests are copied to the *Old fields first, so the
						// result screen can compare them.
						if(Document.bOfflinePlay) {
							gameState = GameState.GameOver;
                            
                            SaveData.myInfo.singleGame.nServerBestGameScoreOld = SaveData.myInfo.singleGame.nServerBestGameScore;                            
                            SaveData.myInfo.singleGame.nServerBestLevelOld = SaveData.myInfo.singleGame.nServerBestLevel;
                            SaveData.myInfo.singleGame.nServerBestComboCntOld = SaveData.myInfo.singleGame.nServerBestComboCnt;
                            
                            if(SaveData.myInfo.singleGame.nCurrentGameScore > SaveData.myInfo.singleGame.nServerBestGameScore)
                                SaveData.myInfo.singleGame.nServerBestGameScore = SaveData.myInfo.singleGame.nCurrentGameScore;                            
                            if(SaveData.myInfo.singleGame.nCurrentGameLevel > SaveData.myInfo.singleGame.nServerBestLevel)
                                SaveData.myInfo.singleGame.nServerBestLevel = SaveData.myInfo.singleGame.nCurrentGameLevel;
                            if(SaveData.myInfo.singleGame.nCurrentGameComboCnt > SaveData.myInfo.singleGame.nServerBestComboCnt)
                                SaveData.myInfo.singleGame.nServerBestComboCnt = SaveData.myInfo.singleGame.nCurrentGameComboCnt;                                                        

							FileManager.Save(FileManagerType.SAVE);
							SaveData.SaveFile(Document.currentHubUID.ToString());			
						}
						else {
							if(SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.GameOverScore, _gameScore))
								PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
							
							// Online play reports the result: the record, the next mission, the
							// fever count and the play time in whole seconds since
							// GalrarexStatistic.fGameStartTime.
							CNetworkController.BeginSend(PacketMessageType.COMM_SINGLE_FINISH, SaveData.myInfo.singleGame.ConvertToBuffSingleRecord(SaveData.myInfo.singleMission.GetNextMission(), _missionFeverModeCnt, (int)(Time.time - GalrarexStatistic.fGameStartTime)));
						}
					}					
					break;
				case GameState.GameOverWaitNetwork:
					break;
				case GameState.GameOverRecvNetworkResult:
					// The opponent board's game-over effect shows only when the result arrives
					// during Play.
					if(oldState == GameState.Play) {						
						_Screen.OtherNetBoardGameOver(true);
					}					
					break;
				case GameState.TimeOutWait:
					// Entered from Run when a sent packet goes unanswered too long; the match is
					// abandoned with a disconnect and an error popup.
					_Timer.pauseTime();
					CNetworkController.Disconnect();
					CPopupController.PushPopup(CPopupInfo.Index.NetworkErrorInBattle);
					break;
			}
		}
    }
	   
    public static GameEvent gameEvent {
		get { return _gameEvent; }
    }    
    
    public static int gameScore {
		get { return _gameScore; }
        set {
			// Writes are ignored outside Network mode; values are capped, so 100000000 becomes
			// 99999999.
			if(gameMode == GameMode.Network)
				_gameScore = Mathf.Min(value, _gameMaxScore);
        }
    }
	
	public static int netGameScoreMax {
		get { return _netGameScoreMax; }
		set {
			// Negative targets become 1; 0 and positive values are kept as given.
			if(value < 0)
				_netGameScoreMax = 1;
			else
				_netGameScoreMax = value;
		}
	}
        
    public static float timeGauge {
		get { return _timeGauge; }
    }
    
	public static int currentNumOfBlocks {
		get { return _currentNumOfBlocks; }
	}
	
	public static int comboCnt {
		get { return _comboCnt; }
	}	

    public static int level {
		get { return _level; }
    }        
	
	public static MyTimer timer {
		get { return _Timer; }		
	}

	public static int boardCol {
		get { return _boardCol; }
	}
	
	public static int boardRow {
		get { return _boardRow; }
	}
	
	public static int currentOtherNetItemEvent {
		get { return _currentOtherNetItemEvent; }
	}
	
	/// <summary>
	/// Must run before Init and Config, which read _gameType and _gameMode. In Network mode it also
	/// takes the target score from the room info.
	/// </summary>
	public static void GameSetting(GameType type, GameMode mode) {
        _gameType = type;
		_gameMode = mode;

        switch(_gameType) {
            case GameType.Arrange3 :
                _boardCol = 13;
                _boardRow = 3;
                break;
        }
		
		if(_gameMode == GameMode.Network)
			netGameScoreMax = CNetwork.roomInfo.nGameTargetScore;
    }

	/// <summary>
	/// Per-match setup: records Init, resets item events and balancing values through Config, binds
	/// the GameScreen and prepares slot items per mode. GameSetting must already have run, and
	/// Start follows.
	/// </summary>
	public static void Init() {	
		// Init has no case in the setter, so this only records the state; _Screen may still be
		// from an earlier match.
		gameState = GameState.Init;
		
		_currentOtherNetItemEvent = 0;
		_packmanScore = 0;
				
		CItemInfo.SetTotalProb(gameType, gameMode, SaveData.myInfo.character.costumeInfo);
		Config();
		
		for(int i = 0; i < (int)eGameItemEventType.Max; i++) {
			_myItemEvent[i].Init();
			_otherItemEvent[i].Init();
		}
		
		// Config has just cleared the queue, so this leaves one Normal event, which Run later
		// removes without effect.
		SetGameEvent(GameEvent.Normal);
		
		// The screen is looked up again for each match under the cloned Arrange3 object.
		_Screen = GameObject.Find(SceneManager.strGameArrange3Path + "(Clone)/UI").GetComponent("GameScreen") as GameScreen;
		_Screen.Init(gameMode);
		
		_Screen.UpdateScore(_gameScore);
		_Screen.UpdateLevel(_level);	
		
		if(gameMode == GameMode.Network) {	
			// Board size is cast to byte for the packet layout; 13 and 3 fit.
			_myNetGameInfo = new CNetGamePacketInfo((byte)_boardCol, (byte)_boardRow);
			_otherNetGameInfo = new CNetGamePacketInfo((byte)_boardCol, (byte)_boardRow);
			
			_otherScoreOld = 0;
			
			// Every network slot restarts its gauge before the slots are drawn.
			for(int i = 0; i < CGameSlotItemList._NetMaxIndex; i++)
				Document.myGameSlotItem.SetItemStatus(CGameSlotItemList._NetStartIndex + i, eSlotItemStatus.InitGauge);
			_Screen.SetMySlotItem(gameMode, Document.myGameSlotItem);
		    _Screen.UpdateMyItemSlot(Document.myGameSlotItem);
			
			//battle mission	
            Document.battleMission.InitProgress(eBattleMissionType.EquipSlotItem);
			// The same equipped-slot count seeds two battle missions before DecItemCount consumes
			// the items.
			Document.battleMission.SetProgress(eBattleMissionType.EquipSlotItem, Document.myGameSlotItem.GetNetworkSlotItemCount());
			Document.battleMission.SetParam2(eBattleMissionType.NotEquipSlotItemWin, Document.myGameSlotItem.GetNetworkSlotItemCount());
			Document.myGameSlotItem.DecItemCount(gameMode);

			Document.battleMission.InitProgress(eBattleMissionType.UsingSlotItemCnt);
			Document.battleMission.InitProgress(eBattleMissionType.SendAttackComboCnt);
			Document.battleMission.InitProgress(eBattleMissionType.ReachScore);
			
			//abillity
			int itemGaugeTerms = 0;
			// A slot-gauge costume ability pre-fills each slot: skipGauge = gaugeTerms * percent /
			// 100, so gaugeTerms 1000 with 20 gives 200, and the slot is set Unusable so
			// RunSlotItem keeps filling it.
			if(SaveData.myInfo.character.costumeInfo.IsSlotItemGaugeAbillityType(ref itemGaugeTerms)) {							
				int skipGauge = 0;
				
				for(int i = 0; i < CGameSlotItemList._NetMaxIndex; i++) {					
					skipGauge = (Document.myGameSlotItem.list[CGameSlotItemList._NetStartIndex + i].gaugeTerms * itemGaugeTerms) / 100;
					Document.myGameSlotItem.SetItemStatus(CGameSlotItemList._NetStartIndex + i, eSlotItemStatus.Unusable);					
					Document.myGameSlotItem.AddGauge(CGameSlotItemList._NetStartIndex + i, skipGauge);
				}
				_Screen.UpdateMyItemSlot(Document.myGameSlotItem);
			}
			
			GalrarexStatistic.SendBattlePaidSlotItemCount(Document.myGameSlotItem.GetBattlePaidItemCount());
		} else if(gameMode == GameMode.Single) {
			_Screen.UpdateHPGauge(_timeGauge, _MaxTimeGauge, false);
			InitFeverGauge();						
			Document.myGameSlotItem.SetItemStatus(CGameSlotItemList._SingleStartIndex, eSlotItemStatus.InitGauge);
			_Screen.SetMySlotItem(gameMode, Document.myGameSlotItem);
		    _Screen.UpdateMyItemSlot(Document.myGameSlotItem);
			Document.myGameSlotItem.DecItemCount(gameMode);

			//abillity
			int itemGaugeTerms = 0;
			if(SaveData.myInfo.character.costumeInfo.IsSlotItemGaugeAbillityType(ref itemGaugeTerms)) {											
                int skipGauge = 0;
				// Same pre-fill as the Network branch, applied to the single slot.
				skipGauge = (Document.myGameSlotItem.list[CGameSlotItemList._SingleStartIndex].gaugeTerms * itemGaugeTerms) / 100;
				Document.myGameSlotItem.SetItemStatus(CGameSlotItemList._SingleStartIndex, eSlotItemStatus.Unusable);					
				Document.myGameSlotItem.AddGauge(CGameSlotItemList._SingleStartIndex, skipGauge);
				_Screen.UpdateMyItemSlot(Document.myGameSlotItem);
			}
		} else if(gameMode == GameMode.Tutorial) {
			_Screen.UpdateHPGauge(_timeGauge, _MaxTimeGauge, false);
			InitFeverGauge();						
			// The Tutorial slot starts at FullGauge, which RunSlotItem turns into Usable on the
			// next frame.
			Document.myGameSlotItem.SetItemStatus(CGameSlotItemList._SingleStartIndex, eSlotItemStatus.FullGauge);
			_Screen.SetMySlotItem(gameMode, Document.myGameSlotItem);
		    _Screen.UpdateMyItemSlot(Document.myGameSlotItem);
		}
		
		SceneManager.script.uiCommon.SetUI(SceneType.Game);			
		SceneManager.script.uiCommon.UpdateMyMoney(0, true, false);		
			
		// Clears pending send times left over from an earlier match, so Run does not time out at
		// once.
		_qSendPacketTime.Clear();
      }
	
	/// <summary>
	/// Resets per-match numbers from the balancing tables for the current mode. Init calls it, and
	/// it reads _gameType and _gameMode, so GameSetting must come first.
	/// </summary>
	public static void Config() {
		//초기화
		_timeGauge = _MaxTimeGauge / 2; // 최초 
		
		if(gameMode == GameMode.Tutorial) {
			// Tutorial borrows the Single beginner block counts and reads no time-gauge or fever
			// values.
			_currentNumOfBlocks = CGameBalancing.GetData(gameType, GameMode.Single, eChannelType.Begginer, eBalancingDataIndex.InitBlockNum);
			_maxNumOfBlocks = CGameBalancing.GetData(gameType, GameMode.Single, eChannelType.Begginer, eBalancingDataIndex.MaxBlockNum);
		} else if(gameMode == GameMode.Single) {
			//battle mission
			_missionUsingItemCount = 0;
			_missionUsingItemType = Document.myGameSlotItem.list[CGameSlotItemList._SingleStartIndex].id;
			_missionCombo = false;
			_missionComboCnt = -1;
			_missionBadItemRun = false;
			_missionFeverModeCnt = 0;
			_missionComboTypeCnt = 0;                        
			// Records which item event the CloudCombo or BoxCombo mission watches, or the target
			// combo for the ComboCnt mission.
			if(SaveData.myInfo.singleMission.GetCurrentMission().eMissionType == eSingleMissionType.CloudCombo) _missionItemEventType = eGameItemEventType.Cloud;
			else if(SaveData.myInfo.singleMission.GetCurrentMission().eMissionType == eSingleMissionType.BoxCombo) _missionItemEventType = eGameItemEventType.AllSameBlock;
			else if(SaveData.myInfo.singleMission.GetCurrentMission().eMissionType == eSingleMissionType.ComboCnt)	_missionComboTypeParam1 = SaveData.myInfo.singleMission.GetMissionParam1();			
			
			//initialize Time Gauge Decrease Speed
			_incTimeGaugeAmount = CGameBalancing.GetData(gameType, gameMode, eChannelType.Begginer, eBalancingDataIndex.IncTimeChangeAmount);
			_decTimeGaugeSpeed = CGameBalancing.GetData(gameType, gameMode, eChannelType.Begginer, eBalancingDataIndex.DecTime);
			
			int itemGaugeTerms = 0;
			if(SaveData.myInfo.character.costumeInfo.IsHPGaugeAbillityType(ref itemGaugeTerms)) {							
				_abillityIncTimeGauge = itemGaugeTerms;
			} else {
				_abillityIncTimeGauge = 0;
			}
			
			// Ability as a percentage: base 200 with ability 10 gives 200 + 2000/100 = 220.
			_incTimeGaugeAmount += (_incTimeGaugeAmount * _abillityIncTimeGauge) / 100;
			
			_currentNumOfBlocks = CGameBalancing.GetData(gameType, gameMode, eChannelType.Begginer, eBalancingDataIndex.InitBlockNum);
			_maxNumOfBlocks = CGameBalancing.GetData(gameType, gameMode, eChannelType.Begginer, eBalancingDataIndex.MaxBlockNum);
			
			// Fever maximum and duration come from the same beginner Single row; the costume bonus
			// adds directly to the duration in timer milliseconds.
			_MaxFeverGauge = CGameBalancing.GetData(gameType, gameMode, eChannelType.Begginer, eBalancingDataIndex.MaxFever);
			_feverDuration = CGameBalancing.GetData(gameType, gameMode, eChannelType.Begginer, eBalancingDataIndex.FeverDuration);
			itemGaugeTerms = 0;
			if(SaveData.myInfo.character.costumeInfo.IsFeverGaugeAbillityType(ref itemGaugeTerms)) {							
				_feverDuration += itemGaugeTerms;				
			}
			
			CGameBalancing.CopyFeverAmountData(ref _feverIncAmount, gameType);
		} else {
			// Network values come from the player's channel row; min and current block counts
			// start equal.
			_minNumOfBlocks = CGameBalancing.GetData(gameType, gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.InitBlockNum);
			_currentNumOfBlocks = CGameBalancing.GetData(gameType, gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.InitBlockNum);
			_maxNumOfBlocks = CGameBalancing.GetData(gameType, gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.MaxBlockNum);
			_totalPopBlock = CGameBalancing.GetData(gameType, gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.LevelClearType);
			_slotGauge0 = CGameBalancing.GetData(gameType, gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.FillGauge0);
			_slotGauge1 = CGameBalancing.GetData(gameType, gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.FillGauge1);
			_slotGauge2 = CGameBalancing.GetData(gameType, gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.FillGauge2);
		}
		
		// These four values use the player's saved channel in every mode, Single and Tutorial
		// included.
		_blockMakingTime = CGameBalancing.GetData(gameType, gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.MakingBlockTime);
		_probOfMakingItemBlock = CGameBalancing.GetData(gameType, gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.ProbOfMakingItemBlock);
		_probOfMakingBadItemBlock = CGameBalancing.GetData(gameType, gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.ProbOfMakingBadItemBlock);
		_levelMakingBadItemBlock = CGameBalancing.GetData(gameType, gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.LevelMakingBadItemBlock);
		
		_blockMakingTimeIncAmount = 0;
		
		_level = 1;									
		_numOfPopBlock = 0;		
				
		// Combo -1, best combo 0 and score 0 begin every match.
		SetComboZero();
		_comboScore = 0;
		_bestComboCnt = 0;
		_addComboBlock = 0;
		
		_gameScore = 0;
		_gameEventQueue.Clear();
	}

	/// <summary>
	/// Starts the clock from zero and makes it the base for block spawning before ReadyGo, so the
	/// first block line is timed from the start of the match.
	/// </summary>
	public static void Start() { 
		_Timer.resetTime();
		_Timer.startTime(); 
		_lastBlockMakingTime = _Timer.getMillisecond();
		
		gameState = GameState.ReadyGo;
	}

	/// <summary>
	/// Resets slot items for the mode, leaves the screen and, in Network mode, destroys both packet
	/// buffers and drops the references.
	/// </summary>
	public static void Destroy() {
		Document.myGameSlotItem.ResetList(gameMode);				
		_Screen.OutScene();
		_gameEventQueue.Clear();
		if(gameMode == GameMode.Network) {
			DestroyImmediate(_myNetGameInfo);
			DestroyImmediate(_otherNetGameInfo);
			_myNetGameInfo = null;
			_otherNetGameInfo = null;
		}		
	}
		
	/// <summary>
	/// Per-frame step. The timer advances only in Play; the mode branches handle gauges, slot
	/// items, fever, queued events and network timeouts. Item-event expiry and the screen update
	/// run in every state except Pause.
	/// </summary>
	public static void Run() {		
		if(_gameState == GameState.Play) {
			_Timer.doUpdate();
		}
		
		if(gameMode == GameMode.Single) {
			if(_gameState == GameState.Play) {				
				// A running Clock item freezes the time gauge, and GetBlockMakingLine freezes
				// block spawning too.
				if(_myItemEvent[(int)eGameItemEventType.Clock].isRunning == false)
					DecTimeGauge();
				
				_Screen.UpdateHPGauge(_timeGauge, _MaxTimeGauge, false);
				// The first call fills gauges from the current time; the second advances slot
				// statuses from those gauges.
				RunSlotItem(_Timer.getMillisecond());
				RunSlotItem();
				RunFever();
				
				// Each pass handles the event at the front and removes it; only LevelUp has an
				// effect here, and any other event is just removed.
				for(int i = 0; i < _gameEventQueue.Count; i++) {
					int evt = (int)_gameEventQueue.Peek();
					
					switch(evt) {
						case (int)CGame.GameEvent.LevelUp :
							_Screen.UpdateLevel(_level);
							_Screen._gameBGAni.SetAnimationEffect(eGamePlayEffectAniStatus.LevelUp);
							break;
					}
					_gameEventQueue.Dequeue();
				}
			}
		} else if((gameMode == GameMode.Tutorial)) {
			RunSlotItem(_Timer.getMillisecond());
			RunSlotItem();
		} else if((gameMode == GameMode.Network)) {
			if(gameState == GameState.Play) {
				if(_qSendPacketTime.Count > 0) {
					// The oldest unanswered packet is compared with the network limit in seconds;
					// past it the game moves to TimeOutWait and skips the rest of the frame.
					if((Time.time - (float)_qSendPacketTime.Peek()) > CNetwork.fLimitTime) {
						gameState = GameState.TimeOutWait;
						return;
					}
				}
				
				RunSlotItem();
				
				for(int i = 0; i < _gameEventQueue.Count; i++) {
					int evt = (int)_gameEventQueue.Peek();

					switch(evt) {
						case (int)CGame.GameEvent.LevelUp :
							_Screen.UpdateLevel(_level);
							break;
					}
					_gameEventQueue.Dequeue();
				}
				
				// The opponent board is redrawn every 20th frame, not every frame.
				if(_Timer.getFrameCnt() % 20 == 0) {
					_Screen.UpdateOtherUserNetBoard(_otherNetGameInfo, _otherItemEvent[(int)eGameItemEventType.AllSameBlock].isRunning, false);
					if(_otherScoreOld != _otherNetGameInfo.nGameScore) {
						_otherScoreOld = _otherNetGameInfo.nGameScore;
					}
				}
			}
		}
		
		// Runs in every state except Pause (GameOverWait included), so item effects can expire and
		// the screen keeps animating.
		if(_gameState != GameState.Pause) {
			RunItemEvent();
			_Screen.Run();
		}
	}
	
	/// <summary>
	/// Drains speed times timer elapse each frame. Below 20% (2000 of 10000) the danger animation
	/// plays, and at 0 or less the game moves to GameOverWait, which stops Run from calling this
	/// again.
	/// </summary>
	public static void DecTimeGauge() {
		float decAmount = _decTimeGaugeSpeed * _Timer.getTimeElapsed();
		
		_timeGauge -= decAmount;
		if(_timeGauge < (_MaxTimeGauge * 0.2f))
			_Screen.SetHPAnimation(GameScreen.eHPAnimation.Danger);
		else
			_Screen.SetHPAnimation(GameScreen.eHPAnimation.Normal);					
			
		if(_timeGauge <= 0.0f) {
			gameState = GameState.GameOverWait;
		}
	}

	/// <summary>
	/// A Packman item adds a fixed 100 instead of the balancing amount; the gauge is capped at the
	/// maximum.
	/// </summary>
	public static void IncTimeGauge(ItemIndex index) {
		if(index == ItemIndex.Packman)
			_timeGauge = Mathf.Min( _MaxTimeGauge, _timeGauge + 100);
		else
			_timeGauge = Mathf.Min( _MaxTimeGauge, _timeGauge + _incTimeGaugeAmount);
		
		_Screen.UpdateHPGauge(_timeGauge, _MaxTimeGauge, true);

		// A full gauge in Single levels up, and SetGameEvent then resets the gauge to half.
		if(_timeGauge >= _MaxTimeGauge && gameMode == GameMode.Single) {			
			_Screen.SetHPAnimation(GameScreen.eHPAnimation.LevelUp);
			SetGameEvent(GameEvent.LevelUp);
		}
	}
	
	/// <summary>
	/// Adds the gauge for a normal pop; while Packman runs it adds a quarter, so 220 becomes 55
	/// with integer division.
	/// </summary>
	public static void IncTimeGauge() {
		int incGauge = 0;
		
		if(_myItemEvent[(int)eGameItemEventType.Packman].isRunning)
			incGauge = _incTimeGaugeAmount / 4;
		else
			incGauge = _incTimeGaugeAmount;
				
		_timeGauge = Mathf.Min( _MaxTimeGauge, _timeGauge + incGauge);
		
		_Screen.UpdateHPGauge(_timeGauge, _MaxTimeGauge, true);

		if(_timeGauge >= _MaxTimeGauge && gameMode == GameMode.Single) {			
			_Screen.SetHPAnimation(GameScreen.eHPAnimation.LevelUp);
			SetGameEvent(GameEvent.LevelUp);
		}
	}

	public static void InitTimeGauge() {	
		_timeGauge = _MaxTimeGauge / 2;
	}

	public static void SetComboZero() {
		// -1 marks no combo, so the next IncCombo yields 0; the mission counter resets with it.
		_comboCnt = -1;
		_missionComboCnt = -1;
	}

	/// <summary>
	/// Advances the combo, tracks the best one (also mission progress in Network) and in Single
	/// checks the combo missions and feeds the fever gauge.
	/// </summary>
	public static void IncCombo() {		
		_comboCnt++;
		
		if(_comboCnt > _bestComboCnt)
		{
			_bestComboCnt = _comboCnt;

			if(gameMode == GameMode.Network)
				Document.battleMission.SetProgress(eBattleMissionType.SendAttackComboCnt, _bestComboCnt);
		}
		
		if(gameMode == GameMode.Single) {
			//Battle Mission
			if(_comboCnt >= 1)
				_missionCombo = true;
			
            if(SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.ReachCombo, _comboCnt))
				PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);			
						
			if(_missionItemEventType == eGameItemEventType.Cloud || _missionItemEventType == eGameItemEventType.AllSameBlock) {									
				if(_myItemEvent[(int)_missionItemEventType].isRunning)
					_missionComboCnt++;
			}
							
			if(SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.CloudCombo, _missionComboCnt) || SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.BoxCombo, _missionComboCnt)) {
				PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);				
			}
			
			if(SaveData.myInfo.singleMission.GetCurrentMission().eMissionType == eSingleMissionType.ComboCnt) {
				// Counts how many times the combo lands exactly on the mission's target value.
				if(_comboCnt == _missionComboTypeParam1)
					_missionComboTypeCnt++;
					
				if(SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.ComboCnt, _missionComboTypeParam1, _missionComboTypeCnt)) {
					PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);					
				}
			}
			
			// Fever only builds in Single, scaled by the current combo count.
			IncFeverGauge(_comboCnt);
		} 
	}

	public static void SetAddComboBlock(int num) {
		_addComboBlock = num;
	}
		
	/// <summary>
	/// Scores a pop caused by an item. Tutorial always gives the combo -1 score; other modes
	/// consult the per-item tables for whether the pop extends the combo and whether it scores.
	/// Network also sends data, checks an attack and counts popped blocks.
	/// </summary>
	public static void ComputeItemScore(int popBlockCnt, ItemIndex index, Vector3 screenBlockPos) {
		int incScore = 0;
		
		if(gameMode == GameMode.Tutorial) {
			SetComboZero();				
			// Evaluated as ((base + combo*weight) * level * level) / 10 + 1 with integers; base
			// 10, weight 5, combo -1 and level 1 give 5/10 + 1 = 1.
			incScore = (CGameScore.GetData(_gameType, CGameScore.DataIndex.BaseScore) 
			 		+ (_comboCnt * CGameScore.GetData(_gameType, CGameScore.DataIndex.ComboWeighted))) * _level * _level/10 + 1;
			_gameScore = Mathf.Min(_gameScore + incScore, _gameMaxScore);

			_comboScore = incScore;		
			_Screen.UpdateScore(_gameScore);
			_Screen.BlockVanishEffect(screenBlockPos, _comboCnt);

			//아이템이 무조건 리셋됨.
			IncTimeGauge(index); 													
            _Screen.UpdateCombo(_comboCnt, _comboScore, screenBlockPos, false);
		} else { 
			// Table value 1 means the item keeps the combo going; any other value resets it to -1.
			if(CItemInfo.ItemPropertyIncCombo[(int)gameType, (int)gameMode, (int)index] == 1)
				IncCombo();
			else
				SetComboZero();
	
			if(CItemInfo.ItemPropertyIncScore[(int)gameType, (int)gameMode, (int)index] == 1) {			
				incScore = (CGameScore.GetData(_gameType, CGameScore.DataIndex.BaseScore) 
				 		+ (_comboCnt * CGameScore.GetData(_gameType, CGameScore.DataIndex.ComboWeighted))) * _level * _level/10 + 1;				
			
				// Fever doubles the score unless Packman runs, which always cuts it to a tenth and
				// banks that tenth in _packmanScore. Outside fever, ScoreX2 takes precedence over
				// Packman.
				if(_bFever) { 			
					if(_myItemEvent[(int)eGameItemEventType.Packman].isRunning) {
						incScore /= 10;
						_packmanScore += incScore;
					}
					else 
						incScore *= 2;
				} else {
					if(_myItemEvent[(int)eGameItemEventType.ScoreX2].isRunning)
						incScore *= 2;
					else if(_myItemEvent[(int)eGameItemEventType.Packman].isRunning)
					{
						incScore /= 10;
						_packmanScore += incScore;
					}
				}
				
				// Single applies the mission's score multiplier after the item modifiers.
				if(gameMode == GameMode.Single)
					incScore *= SaveData.myInfo.singleMission.nScoreMultiple;
				
				if(gameMode == GameMode.Network)
					_gameScore = Mathf.Min(_gameScore + incScore, _gameMaxScore);
				else
					_gameScore = Mathf.Min(_gameScore + incScore, _gameMaxScore);				
			
				//Battle Mission
				if(gameMode == GameMode.Single && SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.ReachScore, _gameScore))					
					PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
				
				_comboScore = incScore;		
			}		
		
			_Screen.UpdateScore(_gameScore);
			_Screen.BlockVanishEffect(screenBlockPos, _comboCnt);
		
			if(CItemInfo.ItemPropertyIncScore[(int)gameType, (int)gameMode, (int)index] == 1) {
				if(gameMode == GameMode.Network) {
                    //Network code
					SetNetworkGameMyData(incScore, (byte)index);
					
					if(ComboAttackToOtherPlayer()) {
						_Screen.UpdateCombo(_comboCnt, _comboScore, screenBlockPos, true);
						
						// Voice clips: charData * 8 + 0..3 on every even combo in Network, and +
						// 0..2 on every third combo in Single.
						if(_comboCnt > 0 && (_comboCnt % 2) == 0)
							SceneManager.script.audio.PlayCharacterEffect(CostumeItemData.charData[SaveData.myInfo.character.costumeInfo.charID, (int)eCostumeIndex.White] * 8 + Random.Range(0, 4));						
					} else
						_Screen.UpdateCombo(_comboCnt, _comboScore, screenBlockPos, false);					
				} else if(gameMode == GameMode.Single) {			
					IncTimeGauge(index);								
					_Screen.UpdateCombo(_comboCnt, _comboScore, screenBlockPos, false);
					
					if(_comboCnt > 0 && (_comboCnt % 3) == 0)
						SceneManager.script.audio.PlayCharacterEffect(CostumeItemData.charData[SaveData.myInfo.character.costumeInfo.charID, (int)eCostumeIndex.White] * 8 + Random.Range(0, 3));
				}
			}
			//Network code
			if(gameMode == GameMode.Network)
				IncPopBlock(popBlockCnt);
		}		
	}	

	/// <summary>
	/// Scores a normal match: the combo always advances and extra blocks add weight. Example: base
	/// 100, 2 extra blocks at 30, combo 1 at 50, level 2: (210*2*2)/10 + 1 = 85, doubled to 170 in
	/// fever.
	/// </summary>
	public static void ComputeScore(int popBlockCnt, int addBlockNum, Vector3 screenBlockPos) {
		int incScore = 0;
		
		IncCombo();				
		SetAddComboBlock(addBlockNum);
		incScore = (CGameScore.GetData(_gameType, CGameScore.DataIndex.BaseScore) 
		 		+ (_addComboBlock * CGameScore.GetData(_gameType, CGameScore.DataIndex.AddBlockWeighted)) 
		 		+ (_comboCnt * CGameScore.GetData(_gameType, CGameScore.DataIndex.ComboWeighted))) * _level * _level/10 + 1;
	
		if(_bFever) { 			
			if(_myItemEvent[(int)eGameItemEventType.Packman].isRunning) {
				incScore /= 10;
				_packmanScore += incScore;
			}
			else 
				incScore *= 2;			
		} else {
			if(_myItemEvent[(int)eGameItemEventType.ScoreX2].isRunning) {
				incScore *= 2;
			}else if(_myItemEvent[(int)eGameItemEventType.Packman].isRunning) {				
				incScore /= 10;
				_packmanScore += incScore;
			}
		}
		
		if(gameMode == GameMode.Single)
			incScore *= SaveData.myInfo.singleMission.nScoreMultiple;
		
		if(gameMode == GameMode.Network)
			_gameScore = Mathf.Min(_gameScore + incScore, _gameMaxScore);
		else
			_gameScore = Mathf.Min(_gameScore + incScore, _gameMaxScore);				
		
		//Battle Mission
		if(gameMode == GameMode.Single && SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.ReachScore, _gameScore))					
			PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
		
		_comboScore = incScore;
		_Screen.UpdateScore(_gameScore);
		_Screen.BlockVanishEffect(screenBlockPos, _comboCnt);
		
		if(gameMode == GameMode.Network) {			            
			IncPopBlock(popBlockCnt);
			// Item byte 255 means no item; the receiver's SetGameItemEventOtherUser ignores 255.
			SetNetworkGameMyData(incScore, 255);
			
			if(ComboAttackToOtherPlayer()) {
				_Screen.UpdateCombo(_comboCnt, _comboScore, screenBlockPos, true);
				
				if(_comboCnt > 0 && (_comboCnt % 2) == 0)
					SceneManager.script.audio.PlayCharacterEffect(CostumeItemData.charData[SaveData.myInfo.character.costumeInfo.charID, (int)eCostumeIndex.White] * 8 + Random.Range(0, 4));
				
			} else
				_Screen.UpdateCombo(_comboCnt, _comboScore, screenBlockPos, false);
		} else if(gameMode == GameMode.Single || gameMode == GameMode.Tutorial) {
			// Tutorial also goes through this Single branch and refills the time gauge.
			IncTimeGauge();						
			_Screen.UpdateCombo(_comboCnt, _comboScore, screenBlockPos, false);
			
			if(_comboCnt > 0 && (_comboCnt % 3) == 0)
				SceneManager.script.audio.PlayCharacterEffect(CostumeItemData.charData[SaveData.myInfo.character.costumeInfo.charID, (int)eCostumeIndex.White] * 8 + Random.Range(0, 3));
		}
	}
	
	/// <summary>
	/// Good item blocks get the special effect only for the five listed items, other good items get
	/// none; every other block type gets the normal effect.
	/// </summary>
	public static void BlockVanishEffect(CBlock.BlockType type, ItemIndex index, Vector3 position) {
		if(type == CBlock.BlockType.ItemGood) {
			if(index == ItemIndex.DoubleScore || index == ItemIndex.Clock || index == ItemIndex.Packman || index == ItemIndex.Eraser || index == ItemIndex.RemoveSame)
			{
				_Screen.GoodBlockVanishEffect(position);
			}
		}
		else {
			_Screen.NormalBlockVanishEffect(position);
		}
	}

	/// <summary>
	/// Example: threshold 30, with 28 popped and then 5 more, 33 reaches 30, the level rises, and
	/// the counter restarts at 0, so the extra 3 are not carried over.
	/// </summary>
	public static void IncPopBlock(int num) {
		Document.battleMission.AddProgress(eBattleMissionType.PopBlockCnt, num);
		_numOfPopBlock += num;
		if(_numOfPopBlock >= _totalPopBlock) {
			SetGameEvent(CGame.GameEvent.LevelUp);
			_Screen.UpdateLevel(_level);
			_numOfPopBlock = 0;				
		}	
	}

	/// <summary>
	/// Fills network slot gauges by combo tier (skipped while Packman runs), then looks up the
	/// attack for this channel, block count and combo, and sends it when positive. Returns whether
	/// an attack was sent.
	/// </summary>
	private static bool ComboAttackToOtherPlayer() {
		int attack=0;
		int channelBalancingIndex = 0;

		if(_myItemEvent[(int)eGameItemEventType.Packman].isRunning == false) {
			if(_comboCnt <= 0)
				RunSlotItem(_slotGauge0);
			else if(_comboCnt == 1)
				RunSlotItem(_slotGauge1);
			else
				RunSlotItem(_slotGauge2);
		}
        // The row comes from the balancing entry AttackLine + (current - min blocks), minus 1, so
        // values 1..3 select rows 0..2; with 5 blocks and a minimum of 4 it reads the entry after
        // AttackLine.
        channelBalancingIndex = CGameBalancing.GetData(gameType, gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.AttackLine + (_currentNumOfBlocks - _minNumOfBlocks)) - 1;
		
		// Combos of 9 or more use the combo-8 column; a combo of -1 never attacks.
		if(_comboCnt < 0)
			attack = 0;
		else if(_comboCnt >= 0 && _comboCnt <= 8)
			attack = _channelBalancing[(int)SaveData.myInfo.netGame.byChannel, channelBalancingIndex, _comboCnt];
		else
			attack=_channelBalancing[(int)SaveData.myInfo.netGame.byChannel, channelBalancingIndex, 8];
		
		if(attack > 0) {
			// The line-attack flag is always 1; the table value rides in the attack byte.
			SendNetworkGameAttack(1, (byte)attack);
			return true;			
		}
		
		return false;
	}	

	/// <summary>
	/// True only when the menu button is pressed during Play.
	/// </summary>
	public static bool CheckCallGameMenu(Vector3 input) {
		bool result = false;
		
		if(_Screen.CheckPressedGameMenu(input)) {
			if(_gameState == CGame.GameState.Play) {
				result = true;								
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Records and queues the event; LevelUp also applies all level-based difficulty changes at
	/// once. Every balancing divisor used with % here must be nonzero, or the modulo throws.
	/// </summary>
	public static void SetGameEvent(GameEvent eventType) {
		_gameEvent = eventType;
		_gameEventQueue.Enqueue(eventType);
		
		switch(gameEvent) {
			case GameEvent.LevelUp :
				if(gameMode == GameMode.Single) {
					SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.LevelUp);					
					_Screen.SetGameEventEffect(eGameEventEffect.LevelUp);
				}
				
				// The level is capped at 999, but the rules below still run at the cap.
				_level = Mathf.Min(_level+1, _MaxLevel);
				
				//addBlockLevel 값 만큼 레벨이 오르면 _currentNumOfBlocks 값을 addBlockNum 만큼 더해 줌.
				if(_level % CGameBalancing.GetData(_gameType, _gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.AddBlockLevel) == 0)
					_currentNumOfBlocks = Mathf.Min(CGameBalancing.GetData(_gameType, _gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.MaxBlockNum), _currentNumOfBlocks + CGameBalancing.GetData(_gameType, _gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.AddBlockNum));
				
				if(_level % CGameBalancing.GetData(_gameType, _gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.BlockLevelInc) == 0) {
					_blockMakingTimeIncAmount = CGameBalancing.GetData(_gameType, _gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.IncBlockTime);
					// Every BlockLevelInc levels, spawning speeds up, but the interval never drops
					// below MaxBlockSpeed.
					_blockMakingTime = Mathf.Max(CGameBalancing.GetData(_gameType, _gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.MaxBlockSpeed), _blockMakingTime - _blockMakingTimeIncAmount);
				}
				
				if(gameMode == GameMode.Single) {
					if(_level % CGameBalancing.GetData(_gameType, _gameMode, eChannelType.Begginer, eBalancingDataIndex.TimeInc) == 0) { 
						// The cap is applied before the ability bonus, so the result can exceed
						// the maximum: 220 + 20 capped at 300 is 240, plus 10% gives 264.
						_incTimeGaugeAmount = Mathf.Min(CGameBalancing.GetData(_gameType, _gameMode, eChannelType.Begginer, eBalancingDataIndex.MaxTimeIncAmount), _incTimeGaugeAmount + CGameBalancing.GetData(_gameType, _gameMode, eChannelType.Begginer, eBalancingDataIndex.AddIncTimeAmount));
						
						_incTimeGaugeAmount += (_incTimeGaugeAmount * _abillityIncTimeGauge) / 100;
					}
					if(_level % CGameBalancing.GetData(_gameType, _gameMode, eChannelType.Begginer, eBalancingDataIndex.TimeDec) == 0)
						_decTimeGaugeSpeed = Mathf.Min(CGameBalancing.GetData(_gameType, _gameMode, eChannelType.Begginer, eBalancingDataIndex.MaxTimeDecSpeed), _decTimeGaugeSpeed + CGameBalancing.GetData(_gameType, _gameMode, eChannelType.Begginer, eBalancingDataIndex.AddDecTimeSpeed));
				
					// Each Single level-up restarts the time gauge at half, right after a full
					// gauge triggered it.
					InitTimeGauge();			
					
					//battle mission
					if(SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.ReachLevel, _level))
						PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
					else if(_missionCombo == false && SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.ReachLevelWithoutCombo, _level))
						PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
					else if(_missionBadItemRun == false && SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.WithoutBadItemLevel, _level))
						PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
				}
				
				if(gameMode == GameMode.Network) {
                    // Every NumOfLevelUp levels, more blocks are needed per level, clamped to the
                    // Min and Max balancing values.
                    if(_level % CGameBalancing.GetData(_gameType, _gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.NumOfLevelUp) == 0)
					    _totalPopBlock = Mathf.Clamp((_totalPopBlock + CGameBalancing.GetData(_gameType, _gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.AddLevelClearBlock))
					 						, CGameBalancing.GetData(_gameType, _gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.MinLevelClearBlock)
					 						, CGameBalancing.GetData(_gameType, _gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eBalancingDataIndex.MaxLevelClearBlock));
					// Reports the new level; SendNetworkGameData only sends during Play.
					SendNetworkGameData();
				}
				break;
		}
	}
	
	//Time(millisecond) 
	public static int GetBlockMakingLine(int currentTime, int lastTime) {
		int returnVal = 0;
		 
 		if(_myItemEvent[(int)eGameItemEventType.Clock].isRunning == false) {
			int blockMakingTime = 0;
			if(_myItemEvent[(int)eGameItemEventType.DecBlockTime].isRunning)
				blockMakingTime = 800;
			else
				blockMakingTime = _blockMakingTime;
				
			if(currentTime - lastTime >= blockMakingTime) {
				// _blockMakingTime 값 만큼 지연되는 횟수
				returnVal = (currentTime - lastTime) / blockMakingTime;
				_lastBlockMakingTime = _Timer.getMillisecond();
			}
		}
		
		return returnVal;
	}
	
	/// <summary>
	/// Same timing rule as GetBlockMakingLine, but it reports only whether at least one interval
	/// passed, measured from _lastBlockMakingTime, and moves that base when true.
	/// </summary>
	public static bool IsBlockMakingTime() {
		if(_myItemEvent[(int)eGameItemEventType.Clock].isRunning == false) {
			int blockMakingTime = 0;
			if(_myItemEvent[(int)eGameItemEventType.DecBlockTime].isRunning)
				blockMakingTime = 800;
			else
				blockMakingTime = _blockMakingTime;
				
			if(_Timer.getMillisecond() - _lastBlockMakingTime >= blockMakingTime) {
				_lastBlockMakingTime = _Timer.getMillisecond();
				return true;
			} else
				return false;
		}
		else
			return false;
	}
	
	/// <summary>
	/// Network only; when the target is reached during Packman, the unsent Packman bonus is
	/// discarded.
	/// </summary>
	public static bool IsReachedTargetScore() {
		if(gameMode == GameMode.Network) {
			if(gameScore >= netGameScoreMax) {				
				if(_myItemEvent[(int)eGameItemEventType.Packman].isRunning)
					_packmanScore = 0;
				
				return true;
			} else
				return false;
		} else
			return false;
	}

	/// <summary>
	/// Two rolls through MyUtil.InProb1000: the first decides normal or item block, the second
	/// picks bad over good, but only from level _levelMakingBadItemBlock on. The bad roll happens
	/// even below that level.
	/// </summary>
	public static CBlock.BlockType MakingBlockType() {
		if(MyUtil.InProb1000(_probOfMakingItemBlock) == false)
			return CBlock.BlockType.Noraml;
		else {					
			if(MyUtil.InProb1000(_probOfMakingBadItemBlock) && _level >= _levelMakingBadItemBlock)//나쁜 아이템 블럭 생성 확률
				return CBlock.BlockType.ItemBad;
			else
				return CBlock.BlockType.ItemGood;
		}	
	}

	/// <summary>
	/// Tutorial accepts a press whatever the slot status; Single requires Usable; Network always
	/// returns false.
	/// </summary>
	public static bool CheckPressedCoolItem(Vector3 input) {
		if(_gameMode == GameMode.Tutorial) {
			if(_Screen.CheckPressedCoolItem(_gameMode, input) == true) {
				Document.myGameSlotItem.SetItemStatus(CGameSlotItemList._SingleStartIndex, eSlotItemStatus.Press);				
				return true;
			} else
				return false;
		}	
		else if(_gameMode == GameMode.Single) {		
			if(Document.myGameSlotItem.list[CGameSlotItemList._SingleStartIndex]._status == eSlotItemStatus.Usable) {												
				if(_Screen.CheckPressedCoolItem(_gameMode, input) == true) {
					Document.myGameSlotItem.SetItemStatus(CGameSlotItemList._SingleStartIndex, eSlotItemStatus.Press);				
					return true;
				} else
					return false;
			} else
				return false;
		} else
			return false;
	}
	
	/// <summary>
	/// After a Single slot item is used, a random-item slot returns to the random id and its gauge
	/// restarts from the current time; in Single the use counts toward missions.
	/// </summary>
	public static void PressEndCoolItem() {
		if(Document.myGameSlotItem.list[CGameSlotItemList._SingleStartIndex]._isRandomItem) {
			Document.myGameSlotItem.list[CGameSlotItemList._SingleStartIndex].SetInfo(CSlotItemInfo.nSingleRandomItemID);				
		}
		
		Document.myGameSlotItem.SetItemStatus(CGameSlotItemList._SingleStartIndex, eSlotItemStatus.InitGauge);
		Document.myGameSlotItem.InitGauge(CGameSlotItemList._SingleStartIndex, _Timer.getMillisecond());
		
		_Screen.SetMySlotItem(gameMode, Document.myGameSlotItem, 0, true);
		_Screen.UpdateMyItemSlot(Document.myGameSlotItem);
		
		if(gameMode == GameMode.Single) {
			//battle mission
			_missionUsingItemCount++;
            if(SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.UsingSlotItemCnt, _missionUsingItemCount))
				PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
			else if(SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.EquipSlotItem, _missionUsingItemType))
				PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
		}
	}

	/// <summary>
	/// Starts one of our item events. Tutorial only plays the sound and effect. Sounds and mission
	/// updates happen only during Play. In Network, board items are sent to the opponent.
	/// </summary>
	public static void SetGameItemEvent(eGameItemEventType eventType, eGameItemType itemType, int id, Vector3 worldPos) {	
		if(_gameMode == GameMode.Tutorial) {
			SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.RemoveBlock);
			_Screen.ItemEffect(eventType, itemType, worldPos);	
			return ;
		}
		else if(eventType == eGameItemEventType.Packman) {
			// The Packman bank is cleared only when a new run starts, so restarting it mid-run
			// keeps the banked score.
			if(_myItemEvent[(int)eventType].isRunning == false)
				_packmanScore = 0;
		}

		// Starting an already running event restarts it from the current time.
		_myItemEvent[(int)eventType].Start(itemType, id, _Timer.getMillisecond(), worldPos, gameType, gameMode);		
		
		if(gameState == GameState.Play) {
			switch(eventType) {
				case eGameItemEventType.AllSameBlock :
					SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.Box);
					SceneManager.script.GetCurrentGameGameObject().SendMessage("ChangeBlockImage", SendMessageOptions.DontRequireReceiver);
					break;
				case eGameItemEventType.Cloud :
					SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.Cloud);
					break;
				case eGameItemEventType.SpeedUp :
					SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.SpeedUp);
					break;
				case eGameItemEventType.Bomb :
					SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.Bomb);
					break;
				case eGameItemEventType.Eraser :
					SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.Eraser);
					break;
				case eGameItemEventType.RemoveRow :
				case eGameItemEventType.RemoveCol :
				case eGameItemEventType.RemoveSame :
				case eGameItemEventType.RemoveCross :
					SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.RemoveBlock);
					break;
				case eGameItemEventType.Clock :
					SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.Clock);
					break;
				case eGameItemEventType.Packman :
					SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.Packman);
					break;
			}
			
			// Using the mission's own item restarts its combo count at -1.
			if(eventType == _missionItemEventType)
				_missionComboCnt = -1;
			
			//battle mission
			if(gameMode == GameMode.Single) {
				if(eventType == eGameItemEventType.AllSameBlock || eventType == eGameItemEventType.Cloud || eventType == eGameItemEventType.SpeedUp)
					_missionBadItemRun = true;
			}
		}
	
		_Screen.ItemEffect(eventType, itemType, worldPos);
		
		//network code
		if(gameMode == GameMode.Network && itemType == eGameItemType.Board) {				
			_myNetGameInfo.byCurrentUseItem = (byte)eventType;
			SendNetworkGameData();
		}				
	}
	
	/// <summary>
	/// Starts an opponent item event. Ids below 0 and 255 (no item) are ignored. The lookup runs
	/// inside try, so an id outside the table ends the call quietly; the finally block starts the
	/// event only when the lookup succeeded.
	/// </summary>
	public static void SetGameItemEventOtherUser(eGameItemType itemType, int id) {
		if(id < 0 || id == 255)
			return;
		
		bool exceptionFlag = true;
		eGameItemEventType evType;		
		
		if(itemType == eGameItemType.Slot) {
			try {
				evType = (eGameItemEventType)CSlotItemInfo.info[id, (int)eSlotItemData.SlotEvent];
			} catch (System.Exception) { 
				exceptionFlag = false;
				return;
			}
			finally { 
				if(exceptionFlag) {
					evType = (eGameItemEventType)CSlotItemInfo.info[id, (int)eSlotItemData.SlotEvent];
					_otherItemEvent[(int)evType].Start(itemType, id, _Timer.getMillisecond(), new Vector3(0.0f, 0.0f, 0.0f), gameType, gameMode);
					_Screen.ItemEffectOtherUser(evType);
				}
			}
		} else {
			try {
				evType = (eGameItemEventType)CItemInfo.GameItemEventTypeSet[id];
			} catch (System.Exception) { 
				exceptionFlag = false;
				return;
			}
			finally { 
				if(exceptionFlag) {
					evType = (eGameItemEventType)CItemInfo.GameItemEventTypeSet[id];
					_otherItemEvent[(int)evType].Start(itemType, id, _Timer.getMillisecond(), new Vector3(0.0f, 0.0f, 0.0f), gameType, gameMode);
					_Screen.ItemEffectOtherUser(evType);
				}
			}
		}
		
		
	}
	
	/// <summary>
	/// Ends expired item events on both sides. The stored isRunning flag is checked against the
	/// time-based IsRunning so each expiry is handled once, after which Init clears the event.
	/// </summary>
	private static void RunItemEvent() {
		float currentTime = _Timer.getMillisecond();
		
		//우리 편 Board에게 적용하는 아이템 설명 부분
		for(int id = 0; id < (int)eGameItemEventType.Max; id++) {
			if(_myItemEvent[id].isRunning && _myItemEvent[id].IsRunning(currentTime) == false) {
				_myItemEvent[id].Init();
				_Screen.DisappearItemEffect( (eGameItemEventType)id );
				
				//Packman Score Inc
				if(gameMode == GameMode.Network && id == (int)eGameItemEventType.Packman) {
					if(gameState == GameState.Play) {
	                    //Network code
						SetNetworkGameMyData(_packmanScore, 255);
						SendNetworkGameData();							    
						_packmanScore = 0;
					}
				}
				
				// AllSameBlock swapped the block images when it started; its end swaps them back.
				if(id == (int)eGameItemEventType.AllSameBlock) {
					if(gameState == GameState.Play)
						SceneManager.script.GetCurrentGameGameObject().SendMessage("ChangeBlockImage", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		if(gameMode == GameMode.Network) {
			for(int id = 0; id < (int)eGameItemEventType.Max; id++) {
				if(_otherItemEvent[id].isRunning && _otherItemEvent[id].IsRunning(currentTime) == false) {
					_otherItemEvent[id].Init();
					_Screen.DisappearItemEffectOtherUser((eGameItemEventType)id);
				}
			}
		}		
	}
	
	/// <summary>
	/// Rebuilds our packet snapshot from the board and slot items, with score and item cleared;
	/// Network Play only.
	/// </summary>
	public static void SetNetworkGameMyData(CBlock[,] boardInfo) {
		if(gameMode == GameMode.Network && gameState == GameState.Play) {
			_myNetGameInfo.Init();						
			_myNetGameInfo.nCurrentGameScore = 0;
			_myNetGameInfo.wLevel = (ushort)_level;						
			_myNetGameInfo.SetBoardInfo(boardInfo);
			_myNetGameInfo.SetItemSlotInfo(Document.myGameSlotItem);
			_myNetGameInfo.byCurrentUseItem = 0;
		}
    }
	
	/// <summary>
	/// Stages a score increment and the item used; 255 for the item means none.
	/// </summary>
	public static void SetNetworkGameMyData(int currentScore, byte useItem) {
		if(gameMode == GameMode.Network && gameState == GameState.Play) {
			_myNetGameInfo.nCurrentGameScore = currentScore;
			_myNetGameInfo.byCurrentUseItem = useItem;			
		}
    }
	
	/// <summary>
	/// Records the send time for timeout tracking, then zeroes the staged score so the next packet
	/// carries only new points.
	/// </summary>
	public static void SendNetworkGameData() {		
		if(gameMode == GameMode.Network && gameState == GameState.Play) {
			_qSendPacketTime.Enqueue(Time.time);
			CNetworkController.BeginSend(PacketMessageType.COMM_ROOM_GAME_DATA, _myNetGameInfo.ConvertToBufGameData());
			_myNetGameInfo.nCurrentGameScore = 0;
		}
	}
	
	/// <summary>
	/// An opponent packet proves the link is alive and clears all pending sends. If the opponent
	/// reports a higher level, we level up once per packet, so a large gap closes over several
	/// packets.
	/// </summary>
	public static void ReceiveNetworkGameDataOther(byte[] buff) {
		if(gameMode == GameMode.Network && gameState == GameState.Play) {
			_qSendPacketTime.Clear();
			_otherNetGameInfo.DecodeGameData(buff);
			
			if(_level < _otherNetGameInfo.wLevel) {
				SetGameEvent(GameEvent.LevelUp);
			}
				
			if(_otherNetGameInfo.byCurrentUseItem > 0) {
				_currentOtherNetItemEvent = _otherNetGameInfo.byCurrentUseItem;
				SetGameItemEventOtherUser(eGameItemType.Board, _currentOtherNetItemEvent);
			}
		}
	}
	
	/// <summary>
	/// The echo of our own item packet answers the oldest pending send.
	/// </summary>
	public static void ReceiveNetworkGameItemDataMy() {
		if(_qSendPacketTime.Count > 0)
			_qSendPacketTime.Dequeue();
	}

	/// <summary>
	/// Our own data echo answers the oldest pending send; the buffer is not read.
	/// </summary>
	public static void ReceiveNetworkGameDataMy(byte[] buff) {
		if(_qSendPacketTime.Count > 0)
			_qSendPacketTime.Dequeue();
	}
	
	/// <summary>
	/// Marks our side as game over with no score and sends it, but only while connected and,
	/// through SendNetworkGameData, only in Network Play.
	/// </summary>
	public static void SetGameOverByDoesntMakeBlock() {
		_myNetGameInfo.byGameOver = 1;				
		_myNetGameInfo.nCurrentGameScore = 0;
			
		if(CNetworkController.IsConnected && CNetworkController.IsNetworkEnable) {
			SendNetworkGameData();
		}
	}
	
	/// <summary>
	/// The server's final result clears pending sends and decodes the room outcome.
	/// </summary>
	public static void ReceiveNetworkGameResult(byte[] buff) {
		if(gameMode == GameMode.Network) {
			_qSendPacketTime.Clear();
			CNetwork.roomInfo.DecodeRoomFinish(buff);
		}	
	}
	
	/// <summary>
	/// Mission results mark the end of the exchange; the state change shows the opponent's game
	/// over if play was still running.
	/// </summary>
	public static void ReceiveNetworkGameMission(byte[] buff) {
		if(gameMode == GameMode.Network) {
			Document.battleMission.DecodeMissionClearFromServer(buff);
			gameState = GameState.GameOverRecvNetworkResult;
		}	
	}	

	/// <summary>
	/// Sends an attack and records its time for timeout tracking; Network Play only.
	/// </summary>
	public static void SendNetworkGameAttack(byte byLineAttack, byte byAttackInfo) {		
		if(gameMode == GameMode.Network && gameState == GameState.Play) {
			_myNetGameInfo.byLineAttack = byLineAttack;
			_myNetGameInfo.byAttackInfo = byAttackInfo;
			
			_qSendPacketTime.Enqueue(Time.time);			
			CNetworkController.BeginSend(PacketMessageType.COMM_ROOM_GAME_ITEM, _myNetGameInfo.ConvertToBufAttack());
		}
	}
	
	/// <summary>
	/// Decodes an incoming attack into the ref outputs. Outside Network Play they keep the caller's
	/// values.
	/// </summary>
	public static void ReceiveNetworkGameAttack(byte[] buff, ref byte byRecvLineAttack, ref byte byRecvAttackInfo) {
		if(gameMode == GameMode.Network && gameState == GameState.Play) {
			_qSendPacketTime.Clear();			
			_myNetGameInfo.DecodeRecvAttack(buff);
			byRecvLineAttack = _myNetGameInfo.byRecvLineAttack;
			byRecvAttackInfo = _myNetGameInfo.byRecvAttackInfo;
		}
	}
	
	
	/// <summary>
	/// Fills slot gauges. In Network, val is a gauge amount added directly. In Single and Tutorial,
	/// val is the current timer time, and the fill is the time since the slot's _fillGaugeLastTime.
	/// Slots with id -1 are empty and skipped.
	/// </summary>
	private static void RunSlotItem(int val) {
		int max, startIndex;
		
		if(gameMode == GameMode.Network) {
			max = Document.myGameSlotItem._nMaxNetIndex;
			startIndex = CGameSlotItemList._NetStartIndex;
		}else {
			max = Document.myGameSlotItem._nMaxSingleIndex;			
			startIndex = CGameSlotItemList._SingleStartIndex;
		}
		
		for(int i = 0; i < max; i++) {
			if(Document.myGameSlotItem.list[startIndex + i].id != -1) {
				// InitGauge takes the start time only in time-based modes.
				if(Document.myGameSlotItem.list[startIndex + i]._status == eSlotItemStatus.InitGauge) {
                    if(gameMode == GameMode.Network)
						Document.myGameSlotItem.InitGauge(startIndex + i);
					else
						Document.myGameSlotItem.InitGauge(startIndex + i, val);
				} else if(Document.myGameSlotItem.list[startIndex + i]._status == eSlotItemStatus.Unusable) {
					if(gameMode == GameMode.Network)
						Document.myGameSlotItem.AddGauge(startIndex + i, val);
					else
						Document.myGameSlotItem.AddGauge(startIndex + i, val - Document.myGameSlotItem.list[startIndex + i]._fillGaugeLastTime, val);
				} else if(Document.myGameSlotItem.list[startIndex + i]._status == eSlotItemStatus.Unusable1
				|| Document.myGameSlotItem.list[startIndex + i]._status == eSlotItemStatus.Unusable2) {
                    if(gameMode == GameMode.Network)
						Document.myGameSlotItem.AddGauge(startIndex + i, val);
					else
						Document.myGameSlotItem.AddGauge(startIndex + i, val - Document.myGameSlotItem.list[startIndex + i]._fillGaugeLastTime, val);
				}
			}
		}
		_Screen.UpdateMyItemSlot(Document.myGameSlotItem);
	}
	
	/// <summary>
	/// Moves each slot through its statuses: Unusable becomes Unusable1 at 80% of gaugeTerms (800
	/// of 1000), then FullGauge at 100%, where a random-item slot receives its actual item. The
	/// next call makes it Usable with a ready sound.
	/// </summary>
	private static void RunSlotItem() {
		int max, startIndex;
		 
		if(gameMode == GameMode.Network) {
			max = Document.myGameSlotItem._nMaxNetIndex;
			startIndex = CGameSlotItemList._NetStartIndex;
		}else {
			max = Document.myGameSlotItem._nMaxSingleIndex;			
			startIndex = CGameSlotItemList._SingleStartIndex;
		}
		
		for(int i = 0; i < max; i++) {
			if(Document.myGameSlotItem.list[startIndex + i].id != -1) {
				if(Document.myGameSlotItem.list[startIndex + i]._status == eSlotItemStatus.Unusable) {					
					// The time of the 80% mark is stored for the slot's animation.
					if(Document.myGameSlotItem.list[startIndex + i]._currentGauge >= Document.myGameSlotItem.list[startIndex + i].gaugeTerms * 0.8f) {
						Document.myGameSlotItem.list[startIndex + i]._aniStartTime = _Timer.getMillisecond();
						Document.myGameSlotItem.SetItemStatus(startIndex + i, eSlotItemStatus.Unusable1);
						_Screen.UpdateMyItemSlot(Document.myGameSlotItem);
					}
				} else if(Document.myGameSlotItem.list[startIndex + i]._status == eSlotItemStatus.Unusable1) {
					if(Document.myGameSlotItem.list[startIndex + i]._currentGauge >= Document.myGameSlotItem.list[startIndex + i].gaugeTerms) {
						Document.myGameSlotItem.SetItemStatus(startIndex + i, eSlotItemStatus.FullGauge);
						if(gameMode == GameMode.Network) {
							if(Document.myGameSlotItem.list[startIndex + i].id == CSlotItemInfo.nNetRandomItemID) {
								Document.myGameSlotItem.ChangeRandomItem(gameMode, startIndex + i);
							}
						} else {
							if(Document.myGameSlotItem.list[startIndex + i].id == CSlotItemInfo.nSingleRandomItemID) {
								Document.myGameSlotItem.ChangeRandomItem(gameMode, startIndex + i);
							}
						}
						
						_Screen.UpdateMyItemSlot(Document.myGameSlotItem);
					}
				} else if(Document.myGameSlotItem.list[startIndex + i]._status == eSlotItemStatus.FullGauge) {
                    _Screen.UpdateMyItemSlot(Document.myGameSlotItem);
                    SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.ReadySlotItem);
					Document.myGameSlotItem.SetItemStatus(startIndex + i, eSlotItemStatus.Usable);
				}
			}
		}		
	}	
	
	/// <summary>
	/// Returns the pressed slot index, or -1, with no side effects.
	/// </summary>
	public static int GetPressedSlotItem(Vector3 input) {
		int index = -1;
		
		index = _Screen.CheckPressedMySlotItem(Document.myGameSlotItem, input);
				
		return index;
	}
	
	/// <summary>
	/// Like GetPressedSlotItem, but in Network mode it also marks the slot pressed and counts the
	/// use toward the mission.
	/// </summary>
	public static int CheckPressedSlotItem(Vector3 input) {
        int index = -1;
				
		index = _Screen.CheckPressedMySlotItem(Document.myGameSlotItem, input);		
		
		if(index != -1) {
			if(gameMode == GameMode.Network) {
				Document.myGameSlotItem.SetItemStatus(CGameSlotItemList._NetStartIndex + index, eSlotItemStatus.Press);
				Document.battleMission.AddProgress(eBattleMissionType.UsingSlotItemCnt, 1);
			}
		}
		
		return index;
	}

	/// <summary>
	/// Network slot release: a random slot returns to the random id and is redrawn, then its gauge
	/// restarts.
	/// </summary>
	public static void PressEndSlotItem(int index) {
		if(Document.myGameSlotItem.list[CGameSlotItemList._NetStartIndex + index]._isRandomItem) {
			Document.myGameSlotItem.list[CGameSlotItemList._NetStartIndex + index].SetInfo(CSlotItemInfo.nNetRandomItemID);
			_Screen.SetMySlotItem(gameMode, Document.myGameSlotItem, index, true);
		}
		
		Document.myGameSlotItem.SetItemStatus(CGameSlotItemList._NetStartIndex + index, eSlotItemStatus.InitGauge);
		_Screen.UpdateMyItemSlot(Document.myGameSlotItem);
		Document.myGameSlotItem.InitGauge(CGameSlotItemList._NetStartIndex + index);
	}

	/// <summary>
	/// Restores the random id after a use; Single always redraws slot 0.
	/// </summary>
	public static void ResultPressedSlotItem(int index) {
		int startIndex;		
		if(gameMode == GameMode.Network) 
			startIndex = CGameSlotItemList._NetStartIndex;
		else
			startIndex = CGameSlotItemList._SingleStartIndex;
		
		if(Document.myGameSlotItem.list[startIndex + index]._isRandomItem) {
			if(gameMode == GameMode.Network) {
				Document.myGameSlotItem.list[startIndex + index].SetInfo(CSlotItemInfo.nNetRandomItemID);
				_Screen.SetMySlotItem(gameMode, Document.myGameSlotItem, index, true);
			} else {
				Document.myGameSlotItem.list[startIndex + index].SetInfo(CSlotItemInfo.nSingleRandomItemID);
				_Screen.SetMySlotItem(gameMode, Document.myGameSlotItem, 0, true);
			}
		} 
	}
	
	/// <summary>
	/// Empties the gauge and leaves fever mode.
	/// </summary>
	private static void InitFeverGauge() {
		_feverGauge = 0.0f;
		_bFever = false;
		_Screen.UpdateFeverGauge(_feverGauge, _MaxFeverGauge);
	}

	/// <summary>
	/// Adds fever points for the combo (none when the combo is -1) while fever is off. At the cap,
	/// fever starts: mission counters, effects, music and the character's fever action follow, and
	/// the drain clock starts.
	/// </summary>
	private static void IncFeverGauge(int cnt) {		
		if(_bFever == false) {
			int incFeverVal = 0;
			if(cnt >= 0 && cnt <= 8)
				incFeverVal = _feverIncAmount[(int)gameType, cnt];
			else if(cnt > 8)
				incFeverVal = _feverIncAmount[(int)gameType, 8];
								
			_feverGauge = Mathf.Min(_feverGauge + incFeverVal, _MaxFeverGauge);
			// The second _bFever test always holds inside this branch.
			if((_feverGauge >= _MaxFeverGauge) && (_bFever == false)) {
				_bFever = true;
				
				//battle mission
				_missionFeverModeCnt++;
				if(SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.FeverModeCnt, _missionFeverModeCnt))
					PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
				if(_myItemEvent[(int)eGameItemEventType.Clock].isRunning && SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.FeverClockItem))
					PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
				
				_feverLastTime = _Timer.getMillisecond();				
				_Screen._gameEffect.FeverEffect(true);
                _Screen._gameBGAni.SetAnimationBG(eGamePlayAniStatus.Fever, true);
                
				SceneManager.script.audio.PlayBGM(SoundBGMIndex.GameFever);
				SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.Fever);
				
                SceneManager.script.character.SetCharBase(CharBaseIndex.GameFever, true);
				SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Fever, true);
				SceneManager.script.character.MyCharEffect(CharacterAction.Fever);
			}

			_Screen.UpdateFeverGauge(_feverGauge, _MaxFeverGauge);
		}
	}

	private static void DecFeverGauge() {
		// Linear drain over _feverDuration ms: with max 90 and duration 8000, 100 ms removes
		// 1.125, floored at 0.
		_feverGauge = Mathf.Max(_feverGauge - ((_MaxFeverGauge/_feverDuration) * (_Timer.getMillisecond() - _feverLastTime)), 0.0f);
		_feverLastTime = _Timer.getMillisecond();
	}
	
    /// <summary>
    /// Each Single Play frame drains the gauge while fever is on; at 0 it restores normal visuals,
    /// character action and music.
    /// </summary>
    private static void RunFever() {
        if(_bFever) {
			DecFeverGauge();
			_Screen.UpdateFeverGauge(_feverGauge, _MaxFeverGauge);
			if(_feverGauge <= 0.0f) {
				_bFever = false;
                				
                SceneManager.script.character.SetCharBase(CharBaseIndex.Game, true);
				SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Walking, false);
				
				_Screen._gameEffect.FeverEffect(false);
				
				_Screen._gameBGAni.SetAnimationBG(eGamePlayAniStatus.Normal, true);			
				
				SceneManager.script.audio.PlayBGM(SoundBGMIndex.Game);
			}
		}
    }	
}
