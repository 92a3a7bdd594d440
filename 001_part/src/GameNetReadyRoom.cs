/*
 * Runs the two-player network ready room. Awake builds nine sprite buttons through CreateUI, and
 * InitScene then finds the scene objects and picks a starting state from the room's user count and
 * the previous scene. SetState is where each state sets up the sprites and characters and sends
 * its server request, arming a send timeout that Update polls. NetworkEventHandler decodes server
 * packets into CNetwork.roomInfo and moves the state on. PopupResult and ReturnPopupScene rebuild
 * a waiting or ready state after popups close. The four Input methods share _bPress and
 * _currentPressedUI to track one pressed button from touch-down to release.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;

public class GameNetReadyRoom : MonoBehaviour
{
    /// <summary>
    /// Idle states (WaitingAlone, WaitingFull, WaitingRegameFull, RoomReady) accept button presses
    /// and Escape. The *Send states show the loading overlay and wait for a server reply.
    /// GoWaitRoom, GoGamePlayEffect and GoGamePlay lead out of the scene, and ConfirmTimeOut is
    /// entered when a reply takes too long.
    /// </summary>
    private enum State
    {
        WaitingAlone,
        WaitingFull,
        WaitingRegameAloneSend,
        WaitingRegameFull,
        RoomLeaveSend,
        RoomRegameSend,
        RoomReadySend,
        RoomReady,
        AddFriendSend,
        GoWaitRoom,
        GoGamePlayEffect,
        GoGamePlay,
        ConfirmTimeOut,
        Max,
    }

    /// <summary>
    /// Each value is both the slot in _objUI and _sUI and the button a touch resolves to; Max sizes
    /// those arrays and also marks "no button pressed".
    /// </summary>
    private enum UIIndex
    {
        Start = 0,
        VS = 1,
        Exit = 2,
        AddFriend = 3,
        myReady = 4,
        otherReady = 5,
        otherShop = 6,
        BattleMission = 7,
        BattleMissionCount = 8,
        Max = 9,
    }

    /// <summary>
    /// _prevState is overwritten on every SetState call, and several branches (ReturnPopupScene,
    /// PopupResult, the RoomReady Start press, COMM_ROOM_LEAVE_OTHER) read it to tell a
    /// rematch-after-result flow from a fresh room.
    /// </summary>
    State _currentState;
    State _prevState;
    State _beforeSceneSlotItem;
    
    public Camera _camera;
    public NetworkPlayerInfo _myInfoUI;					
    public NetworkPlayerInfo _otherInfo;				
    public NetworkSlotItemButton _slotItemButtonUI;
    
    public SpriteManager _smUI;
    /// <summary>
    /// Parallel arrays indexed by UIIndex; CreateUI fills every slot, and OutScene removes each
    /// sprite and destroys its object.
    /// </summary>
    GameObject[] _objUI;
    Sprite[] _sUI;
    
    public SpriteManager _smMission;
    
    bool _bPress;
    UIIndex _currentPressedUI;
    UIIndex _idxPressedUI;
    
    /// <summary>
    /// Set when entering GoWaitRoom or on RecvRetryConnection; Update then switches to the
    /// wait-room scene once the leave background animation has finished.
    /// </summary>
    bool _bRecvLeavePacket;
    /// <summary>
    /// Raised when this client sends its own leave, so a COMM_ROOM_LEAVE_OTHER arriving afterwards
    /// no longer changes the state.
    /// </summary>
    bool _bLeaveLock;
        
    public Loading _loadingController;
    	
    byte _byServerResult;
    
    /// <summary>
    /// A send stamps _fSendPacketTime and raises _bCheckTimeout; SetState clears the flag on every
    /// transition, so any state change disarms a pending timeout unless the new state sends again.
    /// </summary>
    float _fSendPacketTime;
    bool _bCheckTimeout;
    
    CharacterDirection _myCharDirection;
    CharacterDirection _otherCharDirection;
    
    /// <summary>
    /// Set by COMM_ROOM_FINISH; RecvBattleGameEffect reads it to go straight to the result scene
    /// instead of starting play.
    /// </summary>
    bool _bRecvGameFinish;
    
    void Start()
    {
    }
    
    /// <summary>
    /// Builds the sprites in Awake so that _sUI already exists when Unity calls OnEnable, which
    /// runs after Awake and loops over it.
    /// </summary>
    void Awake()
    {
        CreateUI();
    }

    void Update()
    {
        // Debug ########################################
        if( Application.isEditor )
        {
            if( Input.GetKeyDown(KeyCode.A) )
            {
                _loadingController.SetActive(true);
                _bCheckTimeout = true;
                _fSendPacketTime = Time.time;
                CNetworkController.BeginSend(PacketMessageType.COMM_ROOM_JOIN);
            }
            if( Input.GetKeyDown(KeyCode.B) )
            {
                SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);
            }
            if( Input.GetKeyDown(KeyCode.C) )
            {
                CPopupController.PushPopup(CPopupInfo.Index.NetworkErrorNotinsingle);
            }
         }

        // Leaving waits for two things: the leave flag and the end of the ReadyRoomLeave
        // background animation started in RoomLeaveSend or RecvRetryConnection. This lets the
        // animation finish before the scene changes.
        if( _currentState == State.GoWaitRoom && _bRecvLeavePacket && SceneManager.script.bgAniController.IsAnimationPlaying(eBGSubType.ReadyRoomLeave) == false )
        {
            Document.battleMission.InitProgress( eBattleMissionType.PlayCountinue );
            SceneManager.SetScene(SceneType.GameNetWaitRoom);
            return;
        }
        
        // Example: a request sent at Time.time 10.0 with fLimitTime 5 triggers ConfirmTimeOut on
        // the first frame after 15.0. This check runs before the popup guard below, so it fires
        // even while a popup is open.
        if( Time.time - _fSendPacketTime > CNetwork.fLimitTime && _bCheckTimeout && _currentState != State.ConfirmTimeOut )
        { // ConfirmTimeOut
            SetState(State.ConfirmTimeOut);
            return; 
        }
                
        // While a popup scene, the loading animation or a popup is showing, touch and Escape are
        // ignored; the exit and timeout checks above still run.
        if( PopupSceneManager.bPopupSceneOn || _loadingController.bAni || CPopupController.popupOn )
        { // 코드대기
            return;
        }

        // Only the first touch is read, and each phase goes to its own handler, so one finger
        // drives the whole press, drag and release cycle.
        if( Input.touchCount > 0 )
        {
            if( Input.GetTouch(0).phase == TouchPhase.Began )
            {
                InputPressResult( Input.GetTouch(0).position );
            }
            else if( Input.GetTouch(0).phase == TouchPhase.Moved )
            {
                InputMovedResult( Input.GetTouch(0).position );
            }
            else if( Input.GetTouch(0).phase == TouchPhase.Ended )
            {
                InputEndedResult( Input.GetTouch(0).position );
            }
            else if( Input.GetTouch(0).phase == TouchPhase.Canceled )
            {
                InputCancelResult();
            }
        }

        if( Input.GetKeyUp(KeyCode.Escape)  )
        {
            // Escape acts like the Exit button, but only in the four idle states; in send states
            // or during the game-start effect it is ignored.
            switch( _currentState )
            {
                case State.WaitingAlone:
                case State.WaitingFull:
                case State.WaitingRegameFull:
                case State.RoomReady:
                    SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
                    SetState(State.RoomLeaveSend);
                break;
            }
        }
    }
    
    /// <summary>
    /// Must run after Awake has created the sprites. It finds the camera, info panel, loading
    /// overlay and both character direction controllers by hierarchy path, resets the per-visit
    /// flags, and then enters a waiting state.
    /// </summary>
    public void InitScene()
    {
        _camera = GameObject.Find("SpriteManager").camera;
        
		_myInfoUI = GameObject.Find("UI/MyInfo").GetComponent("NetworkPlayerInfo") as NetworkPlayerInfo;
        
        _loadingController = GameObject.Find("UI/Loading").GetComponent("Loading") as Loading;

        _myCharDirection = GameObject.Find("Character/MyCharacter/GameObject").GetComponent("CharacterDirection") as CharacterDirection;
        _otherCharDirection = GameObject.Find("Character/OtherCharacter/GameObject").GetComponent("CharacterDirection") as CharacterDirection;
        
        MyUtil.SetUICameraOrthographicSize(_camera, true);
        SceneManager.script.uiCommon.SetUI(SceneType.GameNetReadyRoom);
        _otherCharDirection.Stop();
        _loadingController.SetActive(false);
        
        _myInfoUI.SetActive(true);
        _myInfoUI.UpdateInformation( Document.myNickName, SaveData.myInfo.netGame.nPoint, SaveData.myInfo.netGame.byGrade, SaveData.myInfo.shCountry );
        
		_otherInfo.SetActive(false);								

        _slotItemButtonUI.SetActive(true);
        _slotItemButtonUI.UpdateSlotItem();
        
        _bPress = false;
        _currentPressedUI = UIIndex.Max;
        _idxPressedUI = UIIndex.Max;
        
        SceneManager.script.bgAniController.SetBG( eBGType.Menu, eBGSubType.ReadyRoom );
        SceneManager.script.audio.PlayBGM(SoundBGMIndex.ReadyRoom);
        SceneManager.script.character.SetAction( SaveData.myInfo.character, CharacterAction.NetReadyRoomIdle, true );
        
        _bRecvLeavePacket = false;
        _bLeaveLock = false;
        _bRecvGameFinish = false;
        
        // On free iPhone builds, coming back from the network result screen first opens the ad
        // popup scene.
        if(    Document.appType == eApplicationType.RealServer_iPhone_Free
            || Document.appType == eApplicationType.TestServer_iPhone_Free )
        {
            if(SceneManager.prevSC == SceneType.GameNetResult)
            {   // 네트워크 결과창 -> 다음 게임
                PopupSceneManager.OnPopupScene(PopupSceneType.Ad);
            }
        }
       
        UpdateMissionInfo();
        // UpdateMissionInfo runs before the state is set, so the mission badge reflects the
        // current remaining count on entry.
        UISpriteController.HideSprite(_sUI[(int)UIIndex.otherShop]);
        // byUserCount 0 is treated as having no opponent; anything above 0 means an opponent is
        // present. Each side then splits on whether the player came from the result screen (a
        // rematch) or not.
        if( CNetwork.roomInfo.byUserCount == 0 )
        {
            if( SceneManager.prevSC == SceneType.GameNetResult )
            {
                // _currentState is assigned before SetState so that SetState copies this same
                // value into _prevState, replacing whatever was left from the last visit. Later
                // checks such as "_prevState == WaitingRegameFull" therefore see the entry state.
                _currentState = State.WaitingRegameAloneSend;
                SetState(State.WaitingRegameAloneSend);
            }
            else
            {
                _currentState = State.WaitingAlone;
                SetState(State.WaitingAlone);
            }
        }
        else if( CNetwork.roomInfo.byUserCount > 0 )
        {
            if( SceneManager.prevSC == SceneType.GameNetResult )
            {
                _currentState = State.WaitingRegameFull;
                SetState(State.WaitingRegameFull);
            }
            else
            {
                _currentState = State.WaitingFull;
                SetState(State.WaitingFull);
            }
        }
    }
    
    /// <summary>
    /// Removes each created sprite from its manager and destroys its GameObject. It then hides both
    /// info panels, drops the opponent's text and destroys the slot item button.
    /// </summary>
    public void OutScene()
    {		
        for( int i = (int)UIIndex.Start ; i < (int)UIIndex.Max ; ++i )
        {
            if( _sUI[i] != null )
            {
                _smUI.RemoveSprite( _sUI[i] );
                DestroyImmediate( _objUI[(int)i] );
            }
        }
        _bPress = false;
        
		_myInfoUI.SetActive(false);									
		_otherInfo.SetActive(false);								
		_otherInfo.DestroyText();									
        
        _slotItemButtonUI.Destroy();
    }
    
    void OnEnable()
    {
        // Clears the hidden flag on every sprite, including ones a state had hidden; the next
        // SetState call hides them again as needed.
        for( int i = (int)UIIndex.Start ; i < (int)UIIndex.Max ; ++i )
        {
            if( _sUI[i] != null )
            {
                _sUI[i].hidden = false;
            }
        }
    }
    
    void OnDisable()
    {
        for( int i = (int)UIIndex.Start ; i < (int)UIIndex.Max ; ++i )
        {
            if( _sUI[i] != null )
            {
                _sUI[i].hidden = true;
            }
        }
    }
    
    /// <summary>
    /// The single entry point for state changes. It cancels any press, records the previous state,
    /// disarms the timeout and hides the opponent-shop icon, then runs the setup for the new state.
    /// States that show an opponent re-show the shop icon when the opponent's byState is Shop.
    /// </summary>
    void SetState(State newState)
    {
        // Runs before _currentState changes, because InputCancelResult restores button frames
        // based on the current state's button layout.
        InputCancelResult();
        
        _prevState = _currentState;
        _currentState = newState;
        _bCheckTimeout = false;
        
        UISpriteController.HideSprite(_sUI[(int)UIIndex.otherShop]);
                
        switch( _currentState )
        {
            case State.WaitingAlone:
                SaveData.myInfo.netGame.byState = 1;
                SceneManager.script.character.SetOtherCharacter(false);
                SceneManager.script.character.SetAction( SaveData.myInfo.character, CharacterAction.NetReadyRoomIdle, false );
                
                UISpriteController.HideSprite(_sUI[(int)UIIndex.otherReady]);
                UISpriteController.HideSprite(_sUI[(int)UIIndex.myReady]);
                UISpriteController.HideSprite(_sUI[(int)UIIndex.AddFriend]);
                UISpriteController.ShowSprite(_sUI[(int)UIIndex.VS]);
                UISpriteController.ShowSprite(_sUI[(int)UIIndex.Exit]);
                
                UISpriteController.ShowSprite(_sUI[(int)UIIndex.Start]);
                UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Start] , _smUI, UI_room.info, 1 );
                UISpriteController.HideSprite(_sUI[(int)UIIndex.Start]);
                _otherInfo.SetActive(false);

                break;
            case State.WaitingFull:
                SaveData.myInfo.netGame.byState = 1;
                SceneManager.script.character.SetOtherCharacter(true);
                SceneManager.script.character.SetCostume( CNetwork.roomInfo.otherUserInfo.character, CNetwork.roomInfo.otherUserInfo.character.costumeInfo );
                SceneManager.script.character.SetAction( CNetwork.roomInfo.otherUserInfo.character, CharacterAction.NetReadyRoomIdle, false );

                SceneManager.script.character.SetAction( SaveData.myInfo.character, CharacterAction.NetReadyRoomIdle, false );
                UISpriteController.HideSprite(_sUI[(int)UIIndex.myReady]);

                UISpriteController.HideSprite(_sUI[(int)UIIndex.otherReady]);
                // The add-friend button is shown only when the opponent's nSEQ is not already in
                // the friend list.
                if( Document.friendList.IsMyFriend( CNetwork.roomInfo.otherUserInfo.nSEQ ) )
                {
                    UISpriteController.HideSprite(_sUI[(int)UIIndex.AddFriend]);
                }
                else
                {
                    UISpriteController.ShowSprite(_sUI[(int)UIIndex.AddFriend]);
                }
                
                if( CNetwork.roomInfo.otherUserInfo.byState == (byte)eNetState.Shop )
                {
                    UISpriteController.ShowSprite(_sUI[(int)UIIndex.otherShop]);
                }
                else
                {
                    UISpriteController.HideSprite(_sUI[(int)UIIndex.otherShop]);
                }
                                
                UISpriteController.ShowSprite(_sUI[(int)UIIndex.VS]);
                UISpriteController.ShowSprite(_sUI[(int)UIIndex.Exit]);
                // In a fresh room the Start button uses frame 1 of UI_room.info; the rematch state
                // below uses frame 3. InputCancelResult restores these same two base frames.
                UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Start] , _smUI, UI_room.info, 1 );
                UISpriteController.ShowSprite(_sUI[(int)UIIndex.Start]);

                _otherInfo.SetActive(true);
                _otherInfo.UpdateInformation( CNetwork.roomInfo.otherUserInfo );
                break;
            case State.WaitingRegameAloneSend:
                SaveData.myInfo.netGame.byState = 1;
                SceneManager.script.character.SetOtherCharacter(false);
                SceneManager.script.character.SetAction( SaveData.myInfo.character, CharacterAction.NetReadyRoomIdle, false );
                
                UISpriteController.HideSprite(_sUI[(int)UIIndex.otherReady]);
                UISpriteController.HideSprite(_sUI[(int)UIIndex.myReady]);
                UISpriteController.HideSprite(_sUI[(int)UIIndex.AddFriend]);
                UISpriteController.ShowSprite(_sUI[(int)UIIndex.VS]);
                UISpriteController.ShowSprite(_sUI[(int)UIIndex.Exit]);

                _otherInfo.SetActive(false);
                
                // With a popup scene open, the regame request is sent without the loading overlay
                // or the timeout.
                if( PopupSceneManager.bPopupSceneOn )
				{ // 배틀미션	
					CNetworkController.BeginSend(PacketMessageType.COMM_ROOM_REGAME);
				}
                else
                {
                    // Online play with the network disabled or disconnected only shows the error
                    // popup and sends nothing. Offline play skips this check.
                    if( Document.bOfflinePlay == false && ( CNetworkController.IsNetworkEnable == false || CNetworkController.IsConnected == false ) )
                    {
                        CPopupController.PushPopup(CPopupInfo.Index.NetworkErrorNotinsingle);
                    }
                    else
                    {
                        _loadingController.SetActive(true);
                        _bCheckTimeout = true;
                        _fSendPacketTime = Time.time;
                        CNetworkController.BeginSend(PacketMessageType.COMM_ROOM_REGAME);
                    }
			    }
                break;

            case State.WaitingRegameFull:
                SaveData.myInfo.netGame.byState = 1;
                SceneManager.script.character.SetOtherCharacter(true);
                // After a rematch the opponent may already be ready, so their ready marker and
                // ready animation are restored here, with the loop animation queued after the
                // one-shot ready action.
                if( CNetwork.roomInfo.otherUserInfo.byState == (byte)eNetState.Ready )
                {
                    UISpriteController.ShowSprite(_sUI[(int)UIIndex.otherReady]);
                    SceneManager.script.character.SetAction( CNetwork.roomInfo.otherUserInfo.character, CharacterAction.NetReadyRoomReady, false );
                    SceneManager.script.character.SetActionQueue( CNetwork.roomInfo.otherUserInfo.character, CharacterAction.NetReadyRoomReadyLoop );
                }
                else
                {
                    UISpriteController.HideSprite(_sUI[(int)UIIndex.otherReady]);
                    SceneManager.script.character.SetAction( CNetwork.roomInfo.otherUserInfo.character, CharacterAction.NetReadyRoomIdle, false );
                }
                SceneManager.script.character.SetAction( SaveData.myInfo.character, CharacterAction.NetReadyRoomIdle, false );
                UISpriteController.HideSprite(_sUI[(int)UIIndex.myReady]);

                if( Document.friendList.IsMyFriend( CNetwork.roomInfo.otherUserInfo.nSEQ ) )
                {
                    UISpriteController.HideSprite(_sUI[(int)UIIndex.AddFriend]);
                }
                else
                {
                    UISpriteController.ShowSprite(_sUI[(int)UIIndex.AddFriend]);
                }
                if( CNetwork.roomInfo.otherUserInfo.byState == (byte)eNetState.Shop )
                {
                    UISpriteController.ShowSprite(_sUI[(int)UIIndex.otherShop]);
                }
                else
                {
                    UISpriteController.HideSprite(_sUI[(int)UIIndex.otherShop]);
                }
                                
                UISpriteController.ShowSprite(_sUI[(int)UIIndex.VS]);
                UISpriteController.ShowSprite(_sUI[(int)UIIndex.Exit]);
                UISpriteController.ShowSprite(_sUI[(int)UIIndex.Start]);
                UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Start] , _smUI, UI_room.info, 3 );
                _otherInfo.SetActive(true);
                _otherInfo.UpdateInformation( CNetwork.roomInfo.otherUserInfo );
                break;
            // The layout is rebuilt from both players' byState. When the local player is Ready,
            // the ready marker replaces the Start button. When the local player is Wait, Start is
            // shown again. Any other local value leaves those two sprites unchanged.
            case State.RoomReady:
                UISpriteController.HideSprite(_sUI[(int)UIIndex.AddFriend]);
                if( SaveData.myInfo.netGame.byState == (byte)eNetState.Ready )
                {
                    UISpriteController.ShowSprite(_sUI[(int)UIIndex.myReady]);
                    UISpriteController.HideSprite(_sUI[(int)UIIndex.Start]);
                    SceneManager.script.character.SetAction( SaveData.myInfo.character, CharacterAction.NetReadyRoomReady, false );
                    SceneManager.script.character.SetActionQueue( SaveData.myInfo.character, CharacterAction.NetReadyRoomReadyLoop );
                }
                else if( SaveData.myInfo.netGame.byState == (byte)eNetState.Wait )
                {
                    UISpriteController.HideSprite(_sUI[(int)UIIndex.myReady]);
                    UISpriteController.ShowSprite(_sUI[(int)UIIndex.Start]);
                    SceneManager.script.character.SetAction( SaveData.myInfo.character, CharacterAction.NetReadyRoomIdle, false );
                }
                
                if( CNetwork.roomInfo.otherUserInfo.byState == (byte)eNetState.Ready )
                {
                    UISpriteController.ShowSprite(_sUI[(int)UIIndex.otherReady]);
                    SceneManager.script.character.SetAction( CNetwork.roomInfo.otherUserInfo.character, CharacterAction.NetReadyRoomReady, false );
                    SceneManager.script.character.SetActionQueue( CNetwork.roomInfo.otherUserInfo.character, CharacterAction.NetReadyRoomReadyLoop );
                }
                else
                {
                    // The shop icon is checked only when the opponent is not ready; SetState
                    // already hid it for the ready case.
                    if( CNetwork.roomInfo.otherUserInfo.byState == (byte)eNetState.Shop )
                    {
                        UISpriteController.ShowSprite(_sUI[(int)UIIndex.otherShop]);
                    }
                    else
                    {
                        UISpriteController.HideSprite(_sUI[(int)UIIndex.otherShop]);
                    }
                    UISpriteController.HideSprite(_sUI[(int)UIIndex.otherReady]);
                    SceneManager.script.character.SetAction( CNetwork.roomInfo.otherUserInfo.character, CharacterAction.NetReadyRoomIdle, false );
                }

                break;
            case State.RoomLeaveSend:
                // The leave background animation starts at once; Update waits for it to end before
                // changing scene, even after the leave ack arrives.
                SceneManager.script.bgAniController.SetBG( eBGType.Menu, eBGSubType.ReadyRoomLeave );
                _loadingController.SetActive(true);
                _bCheckTimeout = true;
                _fSendPacketTime = Time.time;
                // From here on, an opponent-leave packet is ignored because this client is already
                // leaving.
                _bLeaveLock = true;
                CNetworkController.BeginSend(PacketMessageType.COMM_ROOM_LEAVE);
                break;
            case State.RoomRegameSend:
                _loadingController.SetActive(true);
                _bCheckTimeout = true;
                _fSendPacketTime = Time.time;
                MyDebugMsg.Log( "Send COMM_ROOM_REGAME" );
                CNetworkController.BeginSend(PacketMessageType.COMM_ROOM_REGAME);
                break;
            case State.RoomReadySend:
                _loadingController.SetActive(true);
                _bCheckTimeout = true;
                _fSendPacketTime = Time.time;
                CNetworkController.BeginSend(PacketMessageType.COMM_ROOM_READY);
                break;
            case State.AddFriendSend:
                // Packet body is one length byte followed by the nickname bytes. Example: a 5-byte
                // nickname gives a 6-byte buffer, [5][b0..b4]. The converted bytes must fit in
                // byNickNameLen, or CopyTo throws.
                byte[] buffer = new byte[CNetwork.roomInfo.otherUserInfo.byNickNameLen + 1];
                int packetCurrent = 0;
                
                _loadingController.SetActive(true);
                
                buffer[packetCurrent] = CNetwork.roomInfo.otherUserInfo.byNickNameLen;
                packetCurrent++;
                
                CNetUtil.StringToBytes( CNetwork.roomInfo.otherUserInfo.szNickName).CopyTo( buffer, packetCurrent );
                _bCheckTimeout = true;
                _fSendPacketTime = Time.time;
                CNetworkController.BeginSend(PacketMessageType.COMM_FRIEND_ADD, buffer );
                break;
            case State.GoWaitRoom:
				// Room info is reset here, but the scene does not change until Update sees the
				// leave animation finish.
				CNetwork.roomInfo.Init();
                _bRecvLeavePacket = true;
                break;
            case State.GoGamePlayEffect:
                SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.ReadyRoomStart);
                UISpriteController.HideSprite( _sUI[ (int)UIIndex.Exit ] );
                _myCharDirection.Play(eCharacterDirectionType.Left_GameGo);
                _otherCharDirection.Play(eCharacterDirectionType.Right_GameGo);
                // Plays the start sound and both characters' "game go" direction animations, then
                // opens the battle effect popup scene. RecvBattleGameEffect continues from there.
                PopupSceneManager.OnPopupScene(PopupSceneType.BattleGameEffect);
                break;
            case State.GoGamePlay:
                CGame.GameSetting( CGame.GameType.Arrange3, CGame.GameMode.Network );
                SceneManager.SetScene( SceneType.Game );
                break;
            // _bCheckTimeout is already cleared at the top of SetState; the overlay is hidden only
            // if it is still animating, and the popup then reports the network error.
            case State.ConfirmTimeOut:
                _bCheckTimeout = false;
                if( _loadingController.bAni )
                {
                    _loadingController.SetActive(false);
                }
                CPopupController.PushPopup(CPopupInfo.Index.NetworkErrorNotinsingle);
                break;
        }
    }
    
    private void UpdateMissionInfo()
    {
        // Example: with 3 missions left the badge shows frame 2 + 3 - 1 = 4 of
        // UI_room_mission.info, so counts 1, 2, 3 map to frames 2, 3, 4. At 0 both the mission
        // button and the badge are hidden.
        if( Document.battleMission.remainMissionCount == 0 )
        {
            UISpriteController.HideSprite(_sUI[(int)UIIndex.BattleMission]);
            UISpriteController.HideSprite(_sUI[(int)UIIndex.BattleMissionCount]);
        }
        else
        {
            UISpriteController.ChangeSprite(  _sUI[(int)UIIndex.BattleMissionCount], _smMission, UI_room_mission.info, 2 + Document.battleMission.remainMissionCount-1);
        }
    }
    
    public void RecvCharacterDirection()
    {

    }

    /// <summary>
    /// If COMM_ROOM_FINISH was received while the effect played, the game is skipped and the result
    /// scene opens; otherwise play starts through GoGamePlay.
    /// </summary>
    public void RecvBattleGameEffect()
    {
        if( _bRecvGameFinish )
        {
            SceneManager.SetScene( SceneType.GameNetResult );
        }
        else
        {
            SetState(State.GoGamePlay);
        }
    }

    /// <summary>
    /// Called on network events and dispatches on CNetwork.state. Send and receive errors end any
    /// pending wait with the timeout popup. Received packets are routed by message type; most
    /// decode into CNetwork.roomInfo and then rebuild the screen through SetState.
    /// </summary>
    public void NetworkEventHandler()
    {
        int errorCode;
        string errorMsg;
        
        switch( CNetwork.state )
        {
            case NetState.Connected:
                break;
            case NetState.FailConnect:
                break;
            case NetState.Ready:
                break;
            case NetState.SendError:
            case NetState.ReceiveError:
                // The timeout flag is cleared before the popup so that Update does not also enter
                // ConfirmTimeOut for the same failure.
                _bCheckTimeout = false;

                _loadingController.SetActive(false);
                CPopupController.PushPopup( CPopupInfo.Index.NetworkTimeout );
                break;
            case NetState.Receive:
                switch( CNetwork.recvPacket.msgType )
                {
                    case (byte)PacketMessageType.COMM_ROOM_LEAVE_ACK:
                        // msg[0] carries the result. Only NONE moves on to GoWaitRoom; any other
                        // value leaves the overlay and timeout as they are, so Update's timeout
                        // check later takes over.
                        if( CNetwork.recvPacket.msg[0] == (byte)CommError.NONE )
                        {
                            _loadingController.SetActive(false);
                            SetState(State.GoWaitRoom);
                        }
                        break;
                    case (byte)PacketMessageType.COMM_ROOM_LEAVE_OTHER:
                        if( _bLeaveLock == false )
                        {
                            _loadingController.SetActive(true);
                            CNetwork.roomInfo.DecodeRoomLeaveOther( CNetwork.recvPacket.msg );
                            // If the opponent leaves during a rematch while the local player is
                            // still waiting, the client re-sends the regame request alone.
                            // Otherwise it returns to the plain waiting state.
                            if( _prevState == State.WaitingRegameFull && SaveData.myInfo.netGame.byState == (byte)eNetState.Wait )
                            {
                                // During a pending friend request the room info is still decoded,
                                // but the state is not changed. The friend result popup's OK
                                // handler in PopupResult then chooses the state from the updated
                                // user count.
                                if( _currentState != State.AddFriendSend )
                                {
                                    _otherCharDirection.Play(eCharacterDirectionType.Right_Out);
                                    SetState(State.WaitingRegameAloneSend);
                                }
                            }
                            else
                            {
                                if( _currentState != State.AddFriendSend )
                                {
                                    _otherCharDirection.Play(eCharacterDirectionType.Right_Out);
                                    SetState(State.WaitingAlone);
                                }
                            }
                            _loadingController.SetActive(false);
                        }
                        break;
                    case (byte)PacketMessageType.COMM_ROOM_HOST_CHANGE:
                        CNetwork.roomInfo.DecodeRoomHostChagne( CNetwork.recvPacket.msg );
                        break;
                    // Decodes the joining opponent, plays the join sound and the opponent's entry
                    // animation, then shows the full room.
                    case (byte)PacketMessageType.COMM_ROOM_JOIN_OTHER:
                        _loadingController.SetActive(true);
                        CNetwork.roomInfo.DecodeRoomJoinOther( CNetwork.recvPacket.msg );
                        SceneManager.script.audio.PlayUI(SoundUIIndex.EnterOtherPlayer);
                        _otherCharDirection.Play(eCharacterDirectionType.Right_Join);
                        SetState(State.WaitingFull);
                        _loadingController.SetActive(false);
                        break;
                    case (byte)PacketMessageType.COMM_ROOM_READY_ACK:
                        // If the opponent left before the ack arrived, the screen drops back to
                        // WaitingAlone. Otherwise msg[0] becomes the local net state, which
                        // RoomReady uses to show either the ready marker or the Start button.
                        if( CNetwork.roomInfo.byUserCount == 0 )
                        {
                            SetState(State.WaitingAlone);
                        }
                        else
                        {
                            SaveData.myInfo.netGame.byState = CNetwork.recvPacket.msg[0];
                            SetState(State.RoomReady);
                        }
                        _loadingController.SetActive(false);
                        break;
                    case (byte)PacketMessageType.COMM_ROOM_READY_OTHER:
                        CNetwork.roomInfo.DecodeRoomReadyOther( CNetwork.recvPacket.msg );
                        if( _currentState != State.AddFriendSend )
                        {
                            SetState(State.RoomReady);
                        }
                        _loadingController.SetActive(false);
                        break;
                    case (byte)PacketMessageType.COMM_ROOM_IN_SHOP_ACK:
                        break;
                    case (byte)PacketMessageType.COMM_ROOM_OUT_SHOP_ACK:
                        break;
                    case (byte)PacketMessageType.COMM_ROOM_OUT_SHOP_OTHER:
                    case (byte)PacketMessageType.COMM_ROOM_STATE_OTHER:
                        // Both the shop-out and the general state packets update only the
                        // opponent's state and the shop icon, without a full SetState rebuild.
                        CNetwork.roomInfo.DecodeRoomInOutShop( CNetwork.recvPacket.msg );
                        if( CNetwork.roomInfo.otherUserInfo.byState == (byte)eNetState.Shop )
                        {
                            UISpriteController.ShowSprite(_sUI[(int)UIIndex.otherShop]);
                        }
                        else
                        {
                            UISpriteController.HideSprite(_sUI[(int)UIIndex.otherShop]);
                        }
                        break;  
                    // Start-of-match handling: it sends the battle count statistic, decodes the
                    // match data, adds one to the play-continue mission and then plays the start
                    // effect.
                    case (byte)PacketMessageType.COMM_ROOM_START:
                        _loadingController.SetActive(false);
                        GalrarexStatistic.SendBattleGameCount();
                        CNetwork.roomInfo.DecodeRoomStart( CNetwork.recvPacket.msg );
                        Document.battleMission.AddProgress(eBattleMissionType.PlayCountinue,1);
                        SetState(State.GoGamePlayEffect);
                        break;
                    case (byte)PacketMessageType.COMM_ROOM_FINISH:
                        MyDebugMsg.Log( "CNetwork.recvPacket.size : " + CNetwork.recvPacket.msgLen );
                        CNetwork.roomInfo.DecodeRoomFinish( CNetwork.recvPacket.msg );
                        // Only the flag is set here; RecvBattleGameEffect acts on it once the
                        // start effect ends.
                        _bRecvGameFinish = true;
                        break;
                    case (byte)PacketMessageType.COMM_ROOM_REGAME_ACK:
                        _loadingController.SetActive(false);
                        if( CNetwork.roomInfo.byUserCount == 0 )
                        {
                            SetState(State.WaitingAlone);
                        }
                        else
                        {
                            // A successful regame marks the local player Ready locally, since this
                            // packet's body is not read.
                            SaveData.myInfo.netGame.byState = (byte)eNetState.Ready;
                            SetState(State.RoomReady);
                        }
                        break;
                    case (byte)PacketMessageType.COMM_ROOM_REGAME_OTHER:
                        CNetwork.roomInfo.DecodeRoomRegameOther( CNetwork.recvPacket.msg );
                        if( _currentState != State.AddFriendSend )
                        {
                            SetState(State.RoomReady);
                        }
                        break;
                    case (byte)PacketMessageType.COMM_SAME_HUBID_LOGIN:
                        if( _loadingController.bAni )
                        {
                            _loadingController.SetActive(false);
                        }
                        CPopupController.PushPopup( CPopupInfo.Index.SameHubIdLogIn );
                        break;
                    case (byte)PacketMessageType.COMM_BATTLE_MISSION_COMPLETE:
                        UpdateMissionInfo();
                        break;
                    case (byte)PacketMessageType.COMM_MY_INFO_INVEN_SLOT_ACK:
                        // Reply to the inventory request sent by RecvPressedSlotItemButton. It
                        // loads the slot inventory into the game slot counts, sets the shop type
                        // to Network and opens the item shop popup scene. ReturnPopupScene sends
                        // COMM_ROOM_OUT_SHOP when it closes.
                        _bCheckTimeout = false;
                        _loadingController.SetActive(false);
                        Document.myInvenSlotItem.DecodeData(CNetwork.recvPacket.msg);
                        Document.myGameSlotItem.SetCount( Document.myInvenSlotItem );
                        Document.SetGameItemShopType( eGameItemShopType.Network );
                        PopupSceneManager.OnPopupScene(PopupSceneType.GameItemShop);
                        break;
                    case (byte)PacketMessageType.COMM_BUY_SLOT_ACK:
                        break;
                    case (byte)PacketMessageType.COMM_BUY_SLOT_ITEM:
                        break;
                    case (byte)PacketMessageType.COMM_ADD_FRIEND_ACK:
                        _loadingController.SetActive(false);
                        // The first byte is the server result; each known failure code gets its
                        // own popup, and any unlisted code shows UnknownError.
                        _byServerResult = CNetwork.recvPacket.msg[0];
                        switch( _byServerResult )
                        {
                            case (byte)eSvrRslt.NO_ERROR:
                                Document.friendList.DecodeAddFriend( CNetwork.recvPacket.msg );
                    			CPopupController.PushPopup( CPopupInfo.Index.SuccessAddFriend );
                                // Only a successful add decodes the new friend and counts toward
                                // the AddFriend battle mission.
                                Document.battleMission.AddProgress(eBattleMissionType.AddFriend,1);
                                break;
                            case (byte)eSvrRslt.FRIEND_DENY_REQUEST:
                                CPopupController.PushPopup( CPopupInfo.Index.CannotFindFriend );
                                break;
                            case (byte)eSvrRslt.FRIEND_HAS_ADDED:
                                CPopupController.PushPopup( CPopupInfo.Index.AlreadyFriend );
                                break;
                            case (byte)eSvrRslt.FRIEND_MAX_CNT_ADD_REQUEST:
                                CPopupController.PushPopup( CPopupInfo.Index.MaxFriendReach );
                                break;
                            case (byte)eSvrRslt.FRIEND_DENY_REQUEST_S_SEQ:
                                CPopupController.PushPopup( CPopupInfo.Index.CannotAddYourself );
                            	break;
							case (byte)eSvrRslt.FRIEND_DENY_REQUEST_TEMP_USER:
							    CPopupController.PushPopup( CPopupInfo.Index.CannotAddGuestFriend );
							    break;
							default:
							    CPopupController.PushPopup( CPopupInfo.Index.UnknownError );
							    break;
                        }
                        break;
                    case (byte)PacketMessageType.COMM_ERROR_PACKET:
                        // Layout: msg[0] is the error code, msg[1] the message length, and the
                        // text starts at offset 2. Example: [7][3][x][y][z] gives code 7 and a
                        // 3-byte message.
                        errorCode = CNetwork.recvPacket.msg[0];  
                        errorMsg = CNetUtil.BytesToString(CNetwork.recvPacket.msg, 2, CNetwork.recvPacket.msg[1]);
                        _bCheckTimeout = false;
                        _loadingController.SetActive(false);
                        CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket, "Error code[" + errorCode + "]\n" + errorMsg);
                        break;
                }
                break;
        }
    }
    
    /// <summary>
    /// Casts the touch ray against each button's BoxCollider in UIIndex order, up to 100 units, and
    /// the first hit wins; objects without a BoxCollider cannot be hit. A press is accepted only in
    /// the four idle states and switches the button to its pressed frame, the next index after its
    /// current one.
    /// </summary>
    private void InputPressResult(Vector3 input)
    {
        Ray _ray = _camera.ScreenPointToRay(input);
        RaycastHit _rayCastHit;
        
        int idx = -1;
        for( int i = (int)UIIndex.Start ; i < (int)UIIndex.Max ; ++i )
        {
            if( _objUI[i].GetComponent("BoxCollider") != null 
                && (_objUI[i].GetComponent("BoxCollider") as BoxCollider).Raycast(_ray, out _rayCastHit, 100f ) )
            {
                idx = i;
                break;
            }
        }
        
        if (idx != -1)
        {
            if( _currentState == State.WaitingAlone
                || _currentState == State.WaitingFull
                || _currentState == State.RoomReady
                || _currentState == State.WaitingRegameFull )
            {
                _bPress = true;
                _currentPressedUI = (UIIndex)idx;
                // The mission button can be pressed only while the local player's net state is
                // Wait; otherwise the press is dropped and no frame changes.
                if( _currentPressedUI == UIIndex.BattleMission )
                {
                    if( SaveData.myInfo.netGame.byState == (byte)eNetState.Wait )
                    {
                        UISpriteController.ChangeSprite( _sUI[(int)_currentPressedUI], _smMission, UI_room_mission.info, _sUI[(int)_currentPressedUI].uiIndex + 1 );
                    }
                    else
                    {
                        _bPress = false;
                        _currentPressedUI = UIIndex.Max;
                    }
                }
                else
                {
                    // Example: the Exit button rests on frame 8, so pressing it shows frame 9; the
                    // Moved, Ended and Cancel handlers step back by one.
                    UISpriteController.ChangeSprite( _sUI[(int)_currentPressedUI], _smUI, UI_room.info, _sUI[(int)_currentPressedUI].uiIndex + 1 );
                }
            }
            else
            {
                _bPress = false;
                _currentPressedUI = UIIndex.Max;
            }
        }
        else
        {
            _bPress = false;
            _currentPressedUI = UIIndex.Max;
        }
    }

    /// <summary>
    /// Dragging off the pressed button restores its frame and drops the press for good; sliding
    /// back onto it does not press it again.
    /// </summary>
    private void InputMovedResult(Vector3 input)
    {
        Ray _ray = _camera.ScreenPointToRay(input);
        
        if( _bPress && _currentPressedUI != UIIndex.Max )
        {
            RaycastHit _rayCastHit;
            if( (_objUI[(int)_currentPressedUI].GetComponent("BoxCollider") as BoxCollider).Raycast(_ray, out _rayCastHit, 100f ) == false )
            {
                if( _currentPressedUI == UIIndex.BattleMission )
                {
                    UISpriteController.ChangeSprite( _sUI[(int)_currentPressedUI], _smMission, UI_room_mission.info, _sUI[(int)_currentPressedUI].uiIndex - 1 );
                }
                else
                {
                    UISpriteController.ChangeSprite( _sUI[(int)_currentPressedUI], _smUI, UI_room.info, _sUI[(int)_currentPressedUI].uiIndex - 1 );
                }
                _bPress = false;
                _currentPressedUI = UIIndex.Max;
            }
        }
        else
        {
            _bPress = false;
            _currentPressedUI = UIIndex.Max;
        }
    }

    /// <summary>
    /// On release the pressed frame is restored first, then connectivity is checked, and the action
    /// runs only if the finger is still over the same button. Every path ends with the press
    /// cleared.
    /// </summary>
    private void InputEndedResult(Vector3 input)
    {
        Ray _ray = _camera.ScreenPointToRay(input);
        
        if( _bPress && _currentPressedUI != UIIndex.Max )
        {
            if( _currentPressedUI == UIIndex.BattleMission )
            {
                UISpriteController.ChangeSprite( _sUI[(int)_currentPressedUI], _smMission, UI_room_mission.info, _sUI[(int)_currentPressedUI].uiIndex - 1 );
            }
            else
            {
                UISpriteController.ChangeSprite( _sUI[(int)_currentPressedUI], _smUI, UI_room.info, _sUI[(int)_currentPressedUI].uiIndex - 1 );
            }
            
            // Online play with no network shows the error popup instead of acting, whichever
            // button was released.
            if( Document.bOfflinePlay == false && ( CNetworkController.IsNetworkEnable == false || CNetworkController.IsConnected == false ) )
            {
                _bPress = false;
                _currentPressedUI = UIIndex.Max;
                CPopupController.PushPopup(CPopupInfo.Index.NetworkErrorNotinsingle);
                return;
            }
            

            RaycastHit _rayCastHit;
            if( (_objUI[(int)_currentPressedUI].GetComponent("BoxCollider") as BoxCollider).Raycast(_ray, out _rayCastHit, 100f ) )
            {
                switch( _currentState )
                {
                    case State.WaitingAlone:
                        if( _currentPressedUI == UIIndex.Exit )
                        {
                            SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
                            SetState(State.RoomLeaveSend);
                        }
                        else if( _currentPressedUI == UIIndex.BattleMission )
                        {
							PopupSceneManager.OnPopupScene( PopupSceneType.BattleMission );
						}
                        
                        break;
                    case State.WaitingFull:
                        if( _currentPressedUI == UIIndex.Exit )
                        {
                            SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
                            SetState(State.RoomLeaveSend);
                        }
                        else if( _currentPressedUI == UIIndex.Start )
                        {
                            SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
                            SetState(State.RoomReadySend);
                        }
                        else if( _currentPressedUI == UIIndex.BattleMission )
                        {
							PopupSceneManager.OnPopupScene( PopupSceneType.BattleMission );
						}
						else if( _currentPressedUI == UIIndex.AddFriend )
						{
							SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
							
							// Guest (temporary) accounts cannot add friends and get a popup that
							// offers hub login, which PopupResult handles; other accounts send the
							// friend request.
							if( GalrarexHub.IsLoginTempUser() == true )
							{ // temp 계정: 다시 로그인 하세요.
							    CPopupController.PushPopup( CPopupInfo.Index.GuestAddFriend_Ready );
							}
							else
							{
							    SetState(State.AddFriendSend);
							}
						}
                        break;
                    case State.WaitingRegameFull:
                        if( _currentPressedUI == UIIndex.Exit )
                        {
                            SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
                            SetState(State.RoomLeaveSend);
                        }
                        else if( _currentPressedUI == UIIndex.Start )
                        {
                            SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
                            SetState(State.RoomRegameSend);
                        }
                        else if( _currentPressedUI == UIIndex.BattleMission )
                        {
							PopupSceneManager.OnPopupScene( PopupSceneType.BattleMission );
						}
						else if( _currentPressedUI == UIIndex.AddFriend )
						{
							SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
							
							if( GalrarexHub.IsLoginTempUser() == true )
							{ // temp 계정: 다시 로그인 하세요.
							    CPopupController.PushPopup( CPopupInfo.Index.GuestAddFriend_Ready );
							}
							else
							{
							    SetState(State.AddFriendSend);
							}
						}
                        break;
                    case State.RoomReady:
                        if( _currentPressedUI == UIIndex.Exit )
                        {
                            SetState(State.RoomLeaveSend);
                        }
                        else if( _currentPressedUI == UIIndex.Start )
                        {
							// In a rematch that came through WaitingRegameFull, a player who is
							// not yet Ready sends the regame request. Otherwise Start sends a
							// ready request, and the ack's msg[0] decides the new local state.
							if( SceneManager.prevSC == SceneType.GameNetResult
								&& _prevState == State.WaitingRegameFull )
							{
								if( SaveData.myInfo.netGame.byState != (byte)eNetState.Ready )
								{
									SetState(State.RoomRegameSend);
								}
								else
								{
									SetState(State.RoomReadySend);
								}
							}
							else
							{
								SetState(State.RoomReadySend);
							}
                        }
                        else if( _currentPressedUI == UIIndex.BattleMission
                            && SaveData.myInfo.netGame.byState == (byte)eNetState.Wait )
                        {
                            PopupSceneManager.OnPopupScene( PopupSceneType.BattleMission );
                        }
                        break;
                    default:
                        break;
                }
            }
            
            _bPress = false;
            _currentPressedUI = UIIndex.Max;
        }
    }
    
    /// <summary>
    /// Restores released frames by writing fixed base frames rather than stepping back: Exit 8,
    /// Start 1 or 3, and AddFriend 12, matching CreateUI and SetState. It then clears all press
    /// tracking. SetState calls it on every transition, and the touch Canceled phase calls it too.
    /// </summary>
    private void InputCancelResult()
    {
        
        // The mission button is the only one restored by stepping back one frame, and that happens
        // whenever it is the pressed button, whatever the state.
        if( _currentPressedUI == UIIndex.BattleMission )
        {
            UISpriteController.ChangeSprite( _sUI[(int)_currentPressedUI], _smMission, UI_room_mission.info, _sUI[(int)_currentPressedUI].uiIndex - 1 );
        }
        switch( _currentState )
        {
            case State.WaitingAlone:
                if( _bPress )
                {
                    UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Exit], _smUI, UI_room.info, 8 );
                }
                break;
            case State.WaitingFull:
                if( _bPress )
                {
                    UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Exit], _smUI, UI_room.info, 8 );
                    UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Start], _smUI, UI_room.info, 1 );
                    
                    // Hidden buttons keep their frame so that a hidden sprite is not changed.
                    if( _sUI[(int)UIIndex.AddFriend].hidden == false )
                    {
                        UISpriteController.ChangeSprite( _sUI[(int)UIIndex.AddFriend], _smUI, UI_room.info, 12 );
                    }
                    
                }
                break;
            case State.WaitingRegameFull:
                if( _bPress )
                {
                    UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Exit], _smUI, UI_room.info, 8 );
                    UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Start], _smUI, UI_room.info, 3 );
                    
                    if( _sUI[(int)UIIndex.AddFriend].hidden == false )
                    {
                        UISpriteController.ChangeSprite( _sUI[(int)UIIndex.AddFriend], _smUI, UI_room.info, 12 );
                    }
                    
                }
                break;
            case State.RoomReady:
                if( _bPress )
                {
                    UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Exit], _smUI, UI_room.info, 8 );
                    if( _sUI[(int)UIIndex.Start].hidden == false )
                    {
						// Start uses frame 3 in the rematch flow and frame 1 otherwise; this is
						// the same test that InputEndedResult uses to choose regame or ready.
						if( SceneManager.prevSC == SceneType.GameNetResult
							&& _prevState == State.WaitingRegameFull )
						{
							 UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Start], _smUI, UI_room.info, 3 );
						}
						else
						{
							UISpriteController.ChangeSprite( _sUI[(int)UIIndex.Start], _smUI, UI_room.info, 1 );
						}
                    }
                }
                break;
            default:
                break;
        }
        
        _bPress = false;
        _idxPressedUI = UIIndex.Max;
        _currentPressedUI = UIIndex.Max;
    }

    /// <summary>
    /// Creates one child GameObject per UIIndex slot on this object's layer and adds its sprite.
    /// Positions are in units scaled by MyUIScreen.scale: a centre column of VS, Start and Exit,
    /// the ready markers below the characters, and the add-friend, shop and mission icons above.
    /// </summary>
    private void CreateUI()
    {
        _objUI = new GameObject[(int)UIIndex.Max];
        _sUI = new Sprite[(int)UIIndex.Max];
        
        float currentY;
        
        currentY = MyUIScreen.scale * 40f;
        
        _objUI[(int)UIIndex.VS] = new GameObject("VS");
        _objUI[(int)UIIndex.VS].layer = this.gameObject.layer;
        _objUI[(int)UIIndex.VS].transform.parent = this.gameObject.transform;
        _objUI[(int)UIIndex.VS].transform.localPosition = new Vector3(0, currentY, 0);
        _sUI[(int)UIIndex.VS] = UISpriteController.AddSprite( _objUI[(int)UIIndex.VS], _smUI
                                                            , UI_room.info, 16
                                                            , false );
        
        // Start sits under VS by the value in column 3 of VS's info row plus 50. Example: scale 1
        // and a value of 100 put VS at 40 and Start at 40 - 150 = -110; Exit then drops by Start's
        // own column-3 value.
        currentY -= (UI_room.info[16, 3]+50)  * MyUIScreen.scale;

        _objUI[(int)UIIndex.Start] = new GameObject("Start");
        _objUI[(int)UIIndex.Start].layer = this.gameObject.layer;
        _objUI[(int)UIIndex.Start].transform.parent = this.gameObject.transform;
        _objUI[(int)UIIndex.Start].transform.localPosition = new Vector3(0, currentY, 0);
        _sUI[(int)UIIndex.Start] = UISpriteController.AddSprite( _objUI[(int)UIIndex.Start], _smUI
                                                            , UI_room.info, 1
                                                            , true );
        
        currentY -= UI_room.info[1, 3] * MyUIScreen.scale;
        _objUI[(int)UIIndex.Exit] = new GameObject("Exit");
        _objUI[(int)UIIndex.Exit].layer = this.gameObject.layer;
        _objUI[(int)UIIndex.Exit].transform.parent = this.gameObject.transform;
        _objUI[(int)UIIndex.Exit].transform.localPosition = new Vector3(0, currentY, 0);
        _sUI[(int)UIIndex.Exit] = UISpriteController.AddSprite( _objUI[(int)UIIndex.Exit], _smUI
                                                            , UI_room.info, 8
                                                            , true );

        currentY = MyUIScreen.scale * (-110f);

        _objUI[(int)UIIndex.myReady] = new GameObject("ready");
        _objUI[(int)UIIndex.myReady].layer = this.gameObject.layer;
        _objUI[(int)UIIndex.myReady].transform.parent = this.gameObject.transform;
        _objUI[(int)UIIndex.myReady].transform.localPosition = new Vector3(-280f * MyUIScreen.scale, currentY, 0);
        _sUI[(int)UIIndex.myReady] = UISpriteController.AddSprite( _objUI[(int)UIIndex.myReady], _smUI
                                                            , UI_room.info, 14
                                                            , false );
        
        currentY = MyUIScreen.scale * (-110f);

        _objUI[(int)UIIndex.otherReady] = new GameObject("other ready");
        _objUI[(int)UIIndex.otherReady].layer = this.gameObject.layer;
        _objUI[(int)UIIndex.otherReady].transform.parent = this.gameObject.transform;
        _objUI[(int)UIIndex.otherReady].transform.localPosition = new Vector3(300f * MyUIScreen.scale, currentY, 0);
        _sUI[(int)UIIndex.otherReady] = UISpriteController.AddSprite( _objUI[(int)UIIndex.otherReady], _smUI
                                                            , UI_room.info, 14
                                                            , false );

        currentY = MyUIScreen.scale * 160f;

        _objUI[(int)UIIndex.AddFriend] = new GameObject("Add Friend");
        _objUI[(int)UIIndex.AddFriend].layer = this.gameObject.layer;
        _objUI[(int)UIIndex.AddFriend].transform.parent = this.gameObject.transform;
        _objUI[(int)UIIndex.AddFriend].transform.localPosition = new Vector3(406f * MyUIScreen.scale, currentY, 0);
        _sUI[(int)UIIndex.AddFriend] = UISpriteController.AddSprite( _objUI[(int)UIIndex.AddFriend], _smUI
                                                            , UI_room.info, 12
                                                            , true );

        // The add-friend collider is grown by 50 scaled units on each axis, so touches near the
        // small button still register.
        Vector3 buttonSize = (_objUI[(int)UIIndex.AddFriend].GetComponent("BoxCollider") as BoxCollider).size;
        buttonSize.x += 50f * MyUIScreen.scale;
        buttonSize.y += 50f * MyUIScreen.scale;
        (_objUI[(int)UIIndex.AddFriend].GetComponent("BoxCollider") as BoxCollider).size = buttonSize;
        
        currentY = MyUIScreen.scale * 200f;

        _objUI[(int)UIIndex.otherShop] = new GameObject("otherShop");
        _objUI[(int)UIIndex.otherShop].layer = this.gameObject.layer;
        _objUI[(int)UIIndex.otherShop].transform.parent = this.gameObject.transform;
        _objUI[(int)UIIndex.otherShop].transform.localPosition = new Vector3(126f * MyUIScreen.scale, currentY, 0);
        _sUI[(int)UIIndex.otherShop] = UISpriteController.AddSprite( _objUI[(int)UIIndex.otherShop], _smUI
                                                            , UI_room.info, 59
                                                            , false );
        
        // The mission button and its count badge are placed from the top of the screen
        // (halfHeight); the badge is shifted 33 right and 25 down from the button.
        currentY = MyUIScreen.halfHeight - 54f * MyUIScreen.scale;
        _objUI[(int)UIIndex.BattleMission] = new GameObject("Mission");
        _objUI[(int)UIIndex.BattleMission].layer = this.gameObject.layer;
        _objUI[(int)UIIndex.BattleMission].transform.parent = this.gameObject.transform;
        _objUI[(int)UIIndex.BattleMission].transform.localPosition = new Vector3(0, currentY, 0);
        _sUI[(int)UIIndex.BattleMission] = UISpriteController.AddSprite( _objUI[(int)UIIndex.BattleMission], _smMission
                                                                         , UI_room_mission.info, 0
                                                                         , true );
        
        currentY = MyUIScreen.halfHeight - 54f * MyUIScreen.scale;
        _objUI[(int)UIIndex.BattleMissionCount] = new GameObject("BattleMissionCount");
        _objUI[(int)UIIndex.BattleMissionCount].layer = this.gameObject.layer;
        _objUI[(int)UIIndex.BattleMissionCount].transform.parent = this.gameObject.transform;
        _objUI[(int)UIIndex.BattleMissionCount].transform.localPosition = new Vector3(33f * MyUIScreen.scale, currentY - 25f * MyUIScreen.scale, 0);
        _sUI[(int)UIIndex.BattleMissionCount] = UISpriteController.AddSprite( _objUI[(int)UIIndex.BattleMissionCount], _smMission
                                                            , UI_room_mission.info, 2
                                                            , false );

    }
    
    /// <summary>
    /// Opens the item shop only outside popups, in an idle state, and while the local player is
    /// still Wait, so a ready player cannot enter. It sends the in-shop notice and the inventory
    /// request back to back under one timeout; COMM_MY_INFO_INVEN_SLOT_ACK opens the shop.
    /// </summary>
    public void RecvPressedSlotItemButton()
    {
        if( CPopupController.popupOn == false )
        {
            if( _currentState == State.WaitingAlone
                || _currentState == State.WaitingFull
                || _currentState == State.WaitingRegameFull
                || _currentState == State.RoomReady )
            {
                if( SaveData.myInfo.netGame.byState == (byte)eNetState.Wait )
                {
                    if( Document.bOfflinePlay == false && ( CNetworkController.IsNetworkEnable == false || CNetworkController.IsConnected == false ) )
                    {
                        CPopupController.PushPopup(CPopupInfo.Index.NetworkErrorNotinsingle);
                        return;
                    }
                    
                    _loadingController.SetActive(true);
                    _bCheckTimeout = true;
                    _fSendPacketTime = Time.time;
                    CNetworkController.BeginSend(PacketMessageType.COMM_ROOM_IN_SHOP);
                    CNetworkController.BeginSend(PacketMessageType.COMM_MY_INFO_INVEN_SLOT);
                }
            }
        }
    }

    /// <summary>
    /// Called when a popup scene closes. It refreshes the slot items, tells the server the player
    /// left the shop (only if the shop was open in this scene) or refreshes the mission badge, and
    /// then rebuilds the room state.
    /// </summary>
    public void ReturnPopupScene()
    {
        _slotItemButtonUI.UpdateSlotItem();
        
        if( PopupSceneManager.currentPSC == PopupSceneType.GameItemShop 
            && SceneManager.currentSC == SceneType.GameNetReadyRoom )
        {
            CNetworkController.BeginSend(PacketMessageType.COMM_ROOM_OUT_SHOP);
        }
        else if( PopupSceneManager.currentPSC == PopupSceneType.BattleMission )
        {
            UpdateMissionInfo();
        }

        if( CNetwork.roomInfo.byUserCount >= 1 )
        {
            // Reads the _prevState left before the popup scene opened to decide whether the room
            // is in a rematch.
            if( _prevState == State.WaitingRegameFull )
            {
                SetState(State.WaitingRegameFull);
            }
            else
            {
                SetState(State.WaitingFull);
            }
            
            if( SaveData.myInfo.netGame.byState == (byte)eNetState.Ready || CNetwork.roomInfo.otherUserInfo.byState == (byte)eNetState.Ready )
            {
                // The waiting state is set first on purpose: the second SetState then records it
                // in _prevState, which the RoomReady Start handling checks to choose regame or
                // ready.
                SetState(State.RoomReady);
            }
        }
        else
        {
            if( _prevState == State.WaitingRegameFull )
            {
                SetState(State.WaitingRegameAloneSend);
            }
            else
            {
                SetState(State.WaitingAlone);
            }
        }
    }

    /// <summary>
    /// Handles the buttons of popups opened from this scene. Friend popups restore a room state, a
    /// guest choosing hub login goes to the title, and a protocol error popup disconnects and
    /// returns to the title.
    /// </summary>
    public void PopupResult(CPopup popup)
    {
        switch( popup.index )
        {
            case CPopupInfo.Index.GuestAddFriend_Ready:
                if( popup.result == CPopupInfo.Result.HubLogin )
				{ // temp -> hub
					Document.bHubLogin = true;
					Document.battleMission.InitProgress(eBattleMissionType.PlayCountinue);
					SceneManager.SetScene(SceneType.Title);
				}
				break;
            case CPopupInfo.Index.SuccessAddFriend:
            case CPopupInfo.Index.CannotAddGuestFriend: // temp
            case CPopupInfo.Index.CannotFindFriend:
            case CPopupInfo.Index.AlreadyFriend:
            case CPopupInfo.Index.MaxFriendReach:
            case CPopupInfo.Index.CannotAddYourself:
                // Rebuilds the state after a friend request from the current room info, since
                // opponent packets received during AddFriendSend did not change the state.
                // Readiness of either player takes priority over the waiting layouts.
                if( popup.result == CPopupInfo.Result.Ok )
		        {
			        if( CNetwork.roomInfo.byUserCount == 0 )
			        {
				        if( _prevState == State.WaitingRegameFull )
					        SetState(State.WaitingRegameAloneSend);
				        else
					        SetState(State.WaitingAlone);
			        }
			        else if(CNetwork.roomInfo.byUserCount > 0)
			        {
			            if( SaveData.myInfo.netGame.byState == (byte)eNetState.Ready || CNetwork.roomInfo.otherUserInfo.byState == (byte)eNetState.Ready )
			            {
			                SetState(State.RoomReady);
			            }
			            else if( SceneManager.prevSC == SceneType.GameNetResult )
				        {
					        SetState(State.WaitingRegameFull);
				        }
				        else
				        {
					        SetState(State.WaitingFull);
				        }
			        }
		        }
                break;
            case CPopupInfo.Index.UnknownError:
                if( popup.result == CPopupInfo.Result.Ok && _currentState == State.AddFriendSend )
                { // 친구 등록 실패 -> 이전 온라인 씬으로
                    // _prevState is read before SetState overwrites it, so this returns to the
                    // state before AddFriendSend; afterwards _prevState holds AddFriendSend.
                    SetState(_prevState);
                }
                break;
            case CPopupInfo.Index.CommErrorPacket:
                if( popup.result == CPopupInfo.Result.Ok )
                {
                    // Clears both login flags before disconnecting, so the title scene starts from
                    // a logged-out state.
                    Document.bHubLogin = false;
                    Document.bOfflinePlay = false;
                    CNetworkController.Disconnect( );
                    SceneManager.SetScene( SceneType.Title );
                }
                break;
        }
    }

    /// <summary>
    /// Sets the state directly, skipping SetState, so no press cancel, room reset or timeout change
    /// happens. It starts the leave animation, and Update changes to the wait room once that
    /// animation ends.
    /// </summary>
    public void RecvRetryConnection()
    {
        _currentState = State.GoWaitRoom;
        _bRecvLeavePacket = true;
        SceneManager.script.bgAniController.SetBG( eBGType.Menu, eBGSubType.ReadyRoomLeave );
    }
}
