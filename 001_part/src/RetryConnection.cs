using UnityEngine;

public class RetryConnection : MonoBehaviour {
	
	public bool bConnect = false;
	public Loading _loadingController = null;
	
	private float _fSendPacketTime = 0.0f;
	private bool _bCheckTimeout = false;
	
	private CPopupInfo.Index _popupIndex = CPopupInfo.Index.Max;
	
	private void Start()
	{
		bConnect = false;
		_bCheckTimeout = false;
		_loadingController.SetActive(false);
	}
	
	private void Update()
	{
		if (false == bConnect)
		{
			return;
		}
	
		if (_bCheckTimeout)
		{
			if (CNetwork.fLimitTime < Time.time - _fSendPacketTime)
			{
				_bCheckTimeout = false;

				_loadingController.SetActive(false);
				bConnect = false;

				CPopupController.PushPopup(CPopupInfo.Index.NetworkTimeout);
				return;
			}
		}
	}
	
	public void StartReConnect(CPopupInfo.Index index)
	{
		MyDebugMsg.Log("StartReConnect()");
		
		MyDebugMsg.Log("StartReConnect() #1");
		
		if (CPopupController.popupOn)
		{
			return;
		}
		
		MyDebugMsg.Log("StartReConnect() #2");
		
		if (bConnect)
		{
			return;
		}		
		MyDebugMsg.Log("StartReConnect() #3");
		
		GalrarexStatistic.SendNetworkConnection(SceneManager.currentSC, GalrarexStatistic.eNetworkStatus.BadNetwork);
		
		MyDebugMsg.Log("StartReConnect() #4");
		
		_popupIndex = index;
		
		_fSendPacketTime = Time.time;
		_bCheckTimeout = true;
		
		MyDebugMsg.Log("StartReConnect() #5");
		
		bConnect = true;
		
		_loadingController.SetActive(true);
		
		MyDebugMsg.Log("StartReConnect() #6");
		
		if (CNetworkController.IsConnected)
		{
			CNetworkController.Disconnect();
			MyDebugMsg.Log("StartReConnect() #7");
		}
		
		MyDebugMsg.Log("StartReConnect() #8");
		
		CNetwork.connectInfo.Set();
		
		MyDebugMsg.Log("StartReConnect() #9");
		
		MyDebugMsg.Log("CNetworkController.Connect()!! #2");
		CNetworkController.Connect();
		
		MyDebugMsg.Log("StartReConnect() #10");
	}
	
	private void EndReConnect()
	{
		_bCheckTimeout = false;
		
		_loadingController.SetActive(false);
		bConnect = false;
		
		MyDebugMsg.Log("EndReConnect()");
		
		if (SceneType.Game == SceneManager.currentSC)
		{
			if (CGame.GameMode.Single == CGame.gameMode)
			{
				CGame.gameState = CGame.GameState.GameOverWait;
			}
		}

		if (PopupSceneManager.bPopupSceneOn)
		{
			PopupSceneManager.currentPopupSceneObj.SendMessage("RecvRetryConnection", SendMessageOptions.DontRequireReceiver);
		}
		else if (SceneType.Game == SceneManager.currentSC)
		{
			SceneManager.script.objGame[(int)CGame.gameType].SendMessage("RecvRetryConnection", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			SceneManager.script.objCurrentSC.SendMessage("RecvRetryConnection", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void PopupResult(CPopup popup)
	{
		switch(popup.index)
		{
		case CPopupInfo.Index.FailGalrarexHub :
		case CPopupInfo.Index.HubAlreadyConnected :
		case CPopupInfo.Index.HubBlacklistUser :
		case CPopupInfo.Index.UnknownError :
			if (CPopupInfo.Result.Ok == popup.result)
			{
				CNetworkController.Disconnect();
				
				Document.bConnectDuplication = true;
				GalrarexHub.Logout();
				PopupSceneManager.AllPopupSceneOff();
				
				SceneManager.SetScene(SceneType.Title);
			}
			
			break;
			
		case CPopupInfo.Index.FailServerCertificationAppVersion :
			if (CPopupInfo.Result.Ok == popup.result)
			{
				CNetworkController.Disconnect();
				
				GalrarexHub.Logout();
				PopupSceneManager.AllPopupSceneOff();
				
				SceneManager.SetScene(SceneType.Title);
				
				#if UNITY_WINPHONE
				Application.OpenURL("http://www.windowsphone.com/en-us/store/app/tile-tile/821cc85c-0244-4575-b52d-a4f234f7699e");
				#else
				Application.OpenURL ("http://m.example/r?c=1668");
				#endif
			}
			
			break;
		}	
	}
	
	public void NetworkEventHandler()
	{
		switch (CNetwork.state)
		{
		case NetState.Connected :			
			_fSendPacketTime = Time.time;
			CNetworkController.BeginSend(PacketMessageType.COMM_CONNECT_GLOBAL, CNetwork.connectInfo.ConvertToBuf());
			
			break;
			
		case NetState.IsConnected :		
			_fSendPacketTime = Time.time;	
			CNetworkController.BeginSend(PacketMessageType.COMM_MY_INFO);
			
			break;
		
		case NetState.FailConnect :
			_loadingController.SetActive(false);
			_bCheckTimeout = false;
			
			CNetworkController.Disconnect();
			
			CPopupController.PushPopup(_popupIndex);
			
			bConnect = false;
			
			GalrarexStatistic.SendNetworkConnection(SceneManager.currentSC, GalrarexStatistic.eNetworkStatus.ConnectionError);
			
			CNetwork.state = NetState.Max;
			
			break;
			
		case NetState.SendError :
			_loadingController.SetActive(false);
			_bCheckTimeout = false;
			
			CNetworkController.Disconnect();
			
			CPopupController.PushPopup(_popupIndex);
			
			GalrarexStatistic.SendNetworkConnection(SceneManager.currentSC, GalrarexStatistic.eNetworkStatus.ConnectionError);
			
			bConnect = false;
			
			CNetwork.state = NetState.Max;
			
			break;
			
		case NetState.ReceiveError :
			_loadingController.SetActive(false);
			_bCheckTimeout = false;
			
			CNetworkController.Disconnect();
			
			CPopupController.PushPopup(_popupIndex);
			
			GalrarexStatistic.SendNetworkConnection(SceneManager.currentSC, GalrarexStatistic.eNetworkStatus.ConnectionError);
			
			bConnect = false;
		
			CNetwork.state = NetState.Max;
			
			break;			
		
		case NetState.Ready :	
			break;
			
		case NetState.Receive : 		
			switch (CNetwork.recvPacket.msgType)
			{
			case (byte)PacketMessageType.COMM_CONNECT_GLOBAL :
				if (bConnect)
				{
					int nLen = 0;
					
					_fSendPacketTime = Time.time;
					
					//Approval Process Progress Flag
					Document.byCPIDisplay = CNetwork.recvPacket.msg[1];

					//Ad Display OX
					Document.byAdDisplay = CNetwork.recvPacket.msg[2+1+1];
					Document.recvDailyReward = CNetwork.recvPacket.msg[5];
					//하루에 처음으로 광고가 뜰 수 있는 권한을 부여하는 변수
					//Document.byAdDisplay값이 1이 들어오는 날이면 광고를 하루에 처음 띄우는 날이므로
					//Document.byAdDisplayDayPermission을 1로 세팅.
					if(Document.byAdDisplay == 1){
						Document.byAdDisplayDayPermission = 1;
					}else{
						Document.byAdDisplayDayPermission = 0;
					}				
					
					//Connected Time
					nLen = CNetwork.recvPacket.msg[6];
					Document.strConnectTime = CNetUtil.BytesToString(CNetwork.recvPacket.msg, 7, nLen);
					
					CNetworkController.BeginSend(PacketMessageType.COMM_MY_INFO);
				}
				break;
				case (byte) PacketMessageType.COMM_MY_INFO :
					if (this.bConnect)
					{
						this._fSendPacketTime = Time.time;
						MyDebugMsg.Log("SaveData.DecodeMyInfo #1");
						SaveData.DecodeMyInfo(CNetwork.recvPacket.msg);

						if (SceneType.Costume != SceneManager.currentSC)
						{
							SceneManager.script.character.SetCostume(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo);
						}
						CNetworkController.BeginSend(PacketMessageType.COMM_FRIEND_LIST);
					}
					break;
					
				  case (byte) PacketMessageType.COMM_FRIEND_LIST :
					if (this.bConnect)
					{
						this._fSendPacketTime = Time.time;
						Document.friendList.DecodeFriendList(CNetwork.recvPacket.msg);
						CNetworkController.BeginSend(PacketMessageType.COMM_FRIEND_LIST_UPDATE);
					}
					break;
					
				  case (byte) PacketMessageType.COMM_FRIEND_LIST_UPDATE :
					if (this.bConnect)
					{
						this._fSendPacketTime = Time.time;
						Document.friendList.DecodeUpdateFriendList(CNetwork.recvPacket.msg);
						CNetworkController.BeginSend(PacketMessageType.COMM_MY_INFO_INVEN_SLOT);
					}
					break;
				
				  case (byte) PacketMessageType.COMM_MY_INFO_INVEN_SLOT :
					if (this.bConnect)
					{
						this._fSendPacketTime = Time.time;
						Document.myInvenSlotItem.DecodeData(CNetwork.recvPacket.msg);
						Document.myGameSlotItem.SetCount(Document.myInvenSlotItem);
						CNetworkController.BeginSend(PacketMessageType.COMM_MISSION_INFO);
					}
					break;
		      
				  case (byte) PacketMessageType.COMM_MISSION_INFO :
					if (this.bConnect)
					{
						this._fSendPacketTime = Time.time;
						Document.battleMission.DecodeData(CNetwork.recvPacket.msg);
						this.EndReConnect();
					}
					break;
				  case (byte) PacketMessageType.COMM_ERROR_PACKET :
					if (this.bConnect)
					{
						int errorCode = (int) CNetwork.recvPacket.msg[0];
						string szError = CNetUtil.BytesToString(CNetwork.recvPacket.msg, 2, (int) CNetwork.recvPacket.msg[1]);
						this._bCheckTimeout = false;
						this._loadingController.SetActive(false);
						this.bConnect = false;
						CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket, "Error code[" + errorCode + "]\n" + szError);
					}
					break;
				  case (byte) PacketMessageType.COMM_LOGIN_REMOTE :
					if (this.bConnect)
					{
						if (this._loadingController.bAni)
						{
							this._loadingController.SetActive(false);
					}
						CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
					}
					break;
			}
			break;
		}
	}
}
