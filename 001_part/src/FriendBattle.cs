/*
 * Handles friend battle invitations: NetworkHandler reacts to the packet CNetwork has just
 * received, and PopupResult reacts to the popups it opens. An incoming request is refused
 * automatically during a game or an ad popup. It is shown in a popup when no request is pending,
 * and cancelled back to the sender when one already is. The user's answer goes out as
 * COMM_BATTLE_ANS with the loading view shown, and room entry or join packets then move the game
 * to the ready room scene. bProcessingBattle marks an exchange in progress and gates the room
 * packets, while _reqCount and _friendBattleReqList hold the one pending request.
 */
using System;
using UnityEngine;
using System.Collections;

public class FriendBattle : MonoBehaviour
{
	/// <summary>
	/// Only toggled by Active and Deactive; this class never branches on it.
	/// </summary>
	bool _bActive = false;
	public bool bActive
	{
		get{return _bActive;}
	}
	
	public bool		bProcessingBattle;
	/// <summary>
	/// Last answer the user gave, 1 to accept and 0 to refuse; it decides how the server's
	/// COMM_BATTLE_ANS is handled.
	/// </summary>
	byte			_requestAnswer = 0;
	/// <summary>
	/// Request shown in the RecvBattleReq popup; PopupResult answers it and COMM_BATTLE_CANCEL_S
	/// compares its Seq.
	/// </summary>
	public CFriendBattle	friendBattleReq;
	int	_reqCount = 0;	//대결요청 패킷 카운터.
	ArrayList	_friendBattleReqList;	//대결요청 패킷 리스트.
	
	public Loading		_loadingController;
	
	// Use this for initialization
	void Start ()
	{
		_bActive = false;
		_reqCount = 0;
		_friendBattleReqList = new ArrayList();
		
		bProcessingBattle = false;

		// The loading view starts hidden; PopupResult shows it while an answer is in flight.
		_loadingController.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void Active(GameObject obj)
	{
		_bActive = true;
	}
	
	public void Deactive()
	{
		_bActive	= false;
	}

	public void NetworkHandler()
	{	
		if(Document.bOfflinePlay)	//오프라인 플레이에서는 네트워크에서 조작되면 안된다.
			return;
		
		switch(CNetwork.state)
		{
		case NetState.SendError:	break;
			
		case NetState.ReceiveError:	break;
				
		case NetState.Receive:
			switch(CNetwork.recvPacket.msgType)
			{
				case (byte)PacketMessageType.COMM_BATTLE_REQ:
				{
					CFriendBattle recvBattleReq = new CFriendBattle();
					recvBattleReq.DecodeData(CNetwork.recvPacket.msg);
					
					// In a game, or with the ad popup scene open, the request is answered with 0
					// at once, so no prompt interrupts play.
					if(SceneManager.currentSC == SceneType.Game ||
						(PopupSceneManager.bPopupSceneOn && PopupSceneManager.currentPSC == PopupSceneType.Ad) )
					{
						bProcessingBattle = true;
						CNetworkController.BeginSend(PacketMessageType.COMM_BATTLE_ANS, recvBattleReq.ConvertToBufBattleAns(0));	//거절한다.
					}
					else 
					{
						// With no request pending, this one is stored and becomes friendBattleReq,
						// and its prompt opens after every other popup is closed.
						if(_reqCount == 0)
						{
							_friendBattleReqList.Insert(_reqCount, recvBattleReq);
							_reqCount++;
							friendBattleReq = _friendBattleReqList[_reqCount-1] as CFriendBattle;
							bProcessingBattle = true;
							
							string msg = string.Format(CPopupInfo.strMsg[(int)Document.currentLanguage, 35], friendBattleReq.nickName);
							CPopupController._popupView.ForcedAllPopupPop();
							CPopupController.PushPopup(CPopupInfo.Index.RecvBattleReq, msg);	
						}
						else
						{
							// A request arriving while another is pending goes into the list just
							// long enough to build its cancel buffer and is then removed, so the
							// list and _reqCount stay as they were.
							_friendBattleReqList.Insert(_reqCount, recvBattleReq);
							CNetworkController.BeginSend(PacketMessageType.COMM_BATTLE_CANCEL,
								(_friendBattleReqList[_reqCount] as CFriendBattle).ConvertToBufBattleCancel());	//거절한다.
							_friendBattleReqList.RemoveAt(_reqCount);
						}
					}
				}
				break;
				
				case (byte)PacketMessageType.COMM_BATTLE_ANS:
				{
					// An answer of 0 ends the exchange and hides the loading view; after an accept
					// the loading view stays up and the other player's info is reset until a room
					// packet arrives.
					if(_requestAnswer == 0)
					{
						_loadingController.SetActive(false);
						bProcessingBattle = false;
					}
					else
					{
						MyDebugMsg.Log("FriendBattle >> PacketMessageType : PacketMessageType.COMM_BATTLE_ANS");
						CNetwork.roomInfo.InitOtherUserInfo();
					}
				}
				break;
				
				case (byte)PacketMessageType.COMM_BATTLE_CANCEL:
				{
					CFriendBattle recvBattleCancel = new CFriendBattle();
					recvBattleCancel.DecodeData(CNetwork.recvPacket.msg);
					
					// Each stored request with the cancelled Seq is dropped, and _reqCount is
					// lowered with it.
					for(int i=0; i<_friendBattleReqList.Count; i++)
					{
						if((_friendBattleReqList[i] as CFriendBattle).Seq == recvBattleCancel.Seq)
						{
							_friendBattleReqList.RemoveAt(i);
							_reqCount--;
						}
					}
				}
				break;
				
				case (byte)PacketMessageType.COMM_BATTLE_CANCEL_S:
				{
					CFriendBattle recvBattleCancel = new CFriendBattle();
					recvBattleCancel.DecodeData(CNetwork.recvPacket.msg);
					// _reqCount is tested first, so friendBattleReq is only read once a request
					// has been stored.
					if(_reqCount != 0 && recvBattleCancel.Seq != friendBattleReq.Seq)
						break;	// the answer to our own refusal of a second request
					_friendBattleReqList.Clear();
					_reqCount = 0;
					// The cancelled notice replaces the popup only when the request prompt or an
					// earlier cancelled notice is on top; any other popup is left alone.
					if(CPopupController.popupOn)
					{
						if(CPopupController.GetCurrentPopup().index == CPopupInfo.Index.RecvBattleReq ||
						   CPopupController.GetCurrentPopup().index == CPopupInfo.Index.ConfirmBattleCaenceledbyFriend)
						{
							CPopupController._popupView.ForcedAllPopupPop();
							CPopupController.PushPopup(CPopupInfo.Index.ConfirmBattleCaenceledbyFriend);
						}
					}
				}
				break;
				
				case (byte)PacketMessageType.COMM_ROOM_INFO_API:
				break;
				
				case (byte)PacketMessageType.COMM_ROOM_ENTRY_API:
				{
					// Room packets are ignored unless a battle exchange is in progress.
					if(bProcessingBattle)
					{
						CNetwork.roomInfo.DecodeRoomInfo(CNetwork.recvPacket.msg);
						
						// A user count of 0 leaves bProcessingBattle set, so the game waits for
						// COMM_ROOM_JOIN_API; otherwise the friend is already in the room and the
						// ready room opens at once.
						if(CNetwork.roomInfo.byUserCount == 0)
						{
							CNetwork.roomInfo.InitOtherUserInfo();
						}
						else
						{
							_loadingController.SetActive(false);
							PopupSceneManager.AllPopupSceneOff();
					        SceneManager.SetScene(SceneType.GameNetReadyRoom);
							bProcessingBattle = false;
						}
					}
				}
				break;
				
				case (byte)PacketMessageType.COMM_ROOM_JOIN_API:
				if(bProcessingBattle)
				{
					CNetwork.roomInfo.DecodeRoomJoinOther(CNetwork.recvPacket.msg);
					_loadingController.SetActive(false);
					PopupSceneManager.AllPopupSceneOff();
			        SceneManager.SetScene(SceneType.GameNetReadyRoom);
					bProcessingBattle = false;
				}
				break;
				default:	break;
			}
		break;
		}
	}
	
	public void PopupResult(CPopup popup)
	{
		switch(popup.index)
		{
		case CPopupInfo.Index.RecvBattleReq:
			// The pending request is dropped before answering, so the next incoming request can
			// open a new prompt.
			_friendBattleReqList.Clear();
			_reqCount = 0;
			if(popup.result == CPopupInfo.Result.Yes)
			{
				_requestAnswer = 1;
				_loadingController.SetActive(true);
				CNetworkController.BeginSend(PacketMessageType.COMM_BATTLE_ANS, friendBattleReq.ConvertToBufBattleAns(1));
			}
			else if(popup.result == CPopupInfo.Result.No)
			{
				_requestAnswer = 0;
				_loadingController.SetActive(true);
				CNetworkController.BeginSend(PacketMessageType.COMM_BATTLE_ANS, friendBattleReq.ConvertToBufBattleAns(0));
			}
			break;
						
			case CPopupInfo.Index.ConfirmBattleCancel:
				if(popup.result == CPopupInfo.Result.Ok)
				{

				}
				break;
			
			case CPopupInfo.Index.ConfirmBattleCaenceledbyFriend:
				if(popup.result == CPopupInfo.Result.Ok)
				{
					// Dismissing the cancelled notice ends the exchange, so later room packets are
					// ignored.
					bProcessingBattle = false;
				}
				break;
				
			case CPopupInfo.Index.CommErrorPacket:
				if(popup.result == CPopupInfo.Result.Ok)
				{
					// A packet error logs out, leaves offline mode, disconnects and returns to the
					// title scene.
					Document.bHubLogin = false;
					Document.bOfflinePlay = false;
					CNetworkController.Disconnect();
					PopupSceneManager.AllPopupSceneOff();
					SceneManager.SetScene(SceneType.Title);
				}
				break;
			
			default: break;
		}
	}
}
