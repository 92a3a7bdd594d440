/*
 * Builds outgoing byte buffers and decodes incoming ones for a networked game: a connect packet,
 * notice, error, nickname, room events and game-board state. Every encoder and decoder moves a
 * running offset through a flat byte array in a fixed field order, and uses CNetUtil for
 * multi-byte numbers and strings, so each offset must match the other side's layout exactly.
 * NetRoomPacket keeps one NetUserInfo for the other user in the room and updates it as room
 * packets arrive, while the room-finish decoder writes the local player's results into SaveData
 * instead. CNetGamePacketInfo holds one board snapshot: SetBoardInfo and SetItemSlotInfo fill it
 * before ConvertToBufGameData serialises it, and DecodeGameData overwrites it from received data.
 */
using UnityEngine;
using System.Runtime.InteropServices;

//================================================================================
//================================================================================
public class NetConnectPacket
{	
	public byte 	byAppIdLen;		// AppId 길이
	public string 	szAppId;		// AppId
	public string 	szAppVersion;	// Application 버전
	public string 	szDeviceID;		// DeviceID
	public string 	szDeviceName;	// Device 이름 // iPhone하드웨어 버전 
	public string 	szDeviceMDN;	// 전화번호
	public string 	szOSVersion;	// OS 버전
	public byte 	byNetworkType;	// 접속하는 네트워크의 상태
	public string 	szMackID;		// 맥주소
	public long 	dUID;			// Unique User ID
	public long 	dDID;			// Unique Device ID
	public string 	szSessiontKey;	// 세션키
	/// <summary>
	/// Set always zeroes this, and ConvertToBuf writes it as the final 8 bytes.
	/// </summary>
	public long 	tmpUID;
	
	//--------------------------------------------------------------------------------
	public NetConnectPacket()
	{		
	}
		
	//--------------------------------------------------------------------------------
	public void Set()
	{
		// initialize
		szAppId = new string('0', CNetInfo.GetAppId().Length);
		
		// GameManager
		szAppId 			= CNetInfo.GetAppId();
		// The length byte comes from the actual AppId, so ConvertToBuf sizes the AppId slot to fit
		// it exactly; an AppId over 255 characters would wrap this byte.
		byAppIdLen 			= (byte)szAppId.Length;
		szAppVersion		= new string('0', 6);
		szAppVersion		= CNetInfo.GetAppVersion();
		szDeviceID			= new string('0', 64);
		szDeviceID 			= CNetInfo.GetDeviceId();
		szDeviceName		= new string('0', 20);
		szDeviceName 		= CNetInfo.GetDeviceName();
		szDeviceMDN 		= new string('0', 32);
		szDeviceMDN 		= CNetInfo.GetDeviceMDN();
		szOSVersion 		= "android";
		szOSVersion			= new string('0', 20);

			// The OS version is filtered down to ASCII letters, digits, dots and spaces before it
			// goes into its 20-byte slot.
			szOSVersion		= CorrectDeviceOSVersion(CNetInfo.GetDeviceOSVersion());

		byNetworkType 		= CNetInfo.GetNetworkType();			
		szMackID			= new string('0', 20);
		szMackID			= Document.MACAddress;
		// These values are read when Set is called, so later changes in GalrarexHub are not picked
		// up until Set runs again.
		dUID				= GalrarexHub.GetUniqueUserId();
		dDID				= GalrarexHub.GetUniqueDeviceId();
		szSessiontKey		= new string('0', 32);
		szSessiontKey 		= GalrarexHub._hubSessionKey;
		tmpUID				= 0;

		MyDebugMsg.Log("_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+");
		MyDebugMsg.Log("Network packet info");
		MyDebugMsg.Log("byAppIdLen : " + byAppIdLen);
		MyDebugMsg.Log("szAppId : " + szAppId);
		MyDebugMsg.Log("szAppVersion : " + szAppVersion);
		MyDebugMsg.Log("szDeviceID : " + szDeviceID);
		MyDebugMsg.Log("szDeviceName : " + szDeviceName);
		MyDebugMsg.Log("szDeviceMDN : " + szDeviceMDN);
		MyDebugMsg.Log("szOSVersion : " + szOSVersion);
		MyDebugMsg.Log("byNetworkType : " + byNetworkType);
		MyDebugMsg.Log("szMackID : " + szMackID);
		MyDebugMsg.Log("dUID : " + dUID);
		MyDebugMsg.Log("dDID : " + dDID);
		// The session key is masked in the log, unlike the other fields.
		MyDebugMsg.Log("szSessiontKey : ****");
		MyDebugMsg.Log("tmpUID : " + tmpUID);
		MyDebugMsg.Log("GalrarexHub._hubSessionKey : ****");
		MyDebugMsg.Log("_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+_+");
	}
	
	/// <summary>
	/// Serialises the fields filled by Set into one fixed-layout buffer; if Set has not run, the
	/// string fields are still null when they reach StringToBytes.
	/// </summary>
	public byte[] ConvertToBuf()
	{
		int 	nLen 	= 0;
		int 	i 		= 0;

		// The total size is 222 + byAppIdLen bytes: 3 header bytes, the AppId, then fixed slots of
		// 6, 64, 20, 32, 20, 1, 20, 8, 8, 32 and 8. For a 10-character AppId the buffer is 232
		// bytes, and szAppVersion starts at offset 13.
		nLen = (3 +						// wGameCode, byAppIdLen
				byAppIdLen +			// szAppId			
				6 +						// szAppVersion		
				64 +					// szDeviceID	
				20 +					// szDeviceName	
				32 +					// szDeviceMDN	
				20 +					// szOSVersion	
				1 +						// byNetworkType	
				20 +					// szMackID	
				8 +						// dUID	
				8 +						// dDID	
				32 +					// szSessiontKey
				8);						// tmpUID			
		
		// The new array starts all zero, so a string that encodes to fewer bytes than its slot
		// leaves zero padding after it; one longer than its slot would run into the next slot.
		byte[] 	buf 	= new byte[nLen];
		
		//unsigned __int16 - 게임코드
		CNetUtil.UInt16ToBytes(CNetInfo.wGameCode).CopyTo(buf, i);
		// The game code takes 2 bytes, so the AppId length byte goes at offset 2.
		i+=sizeof(ushort);

		//unsigned __int8  - byAppIdLen			
		buf[i] = byAppIdLen;
		i += 1;

		//char             - szAppId				
		CNetUtil.StringToBytes(szAppId).CopyTo(buf, i);
		// The AppId slot is exactly byAppIdLen wide, so the offset of every later field shifts
		// with the AppId length.
		i += byAppIdLen;

		//char             - szAppVersion			
		CNetUtil.StringToBytes(szAppVersion).CopyTo(buf, i);
		// Each string slot advances the offset by its fixed width, not by the number of bytes
		// actually copied.
		i += 6;

		//char             - szDeviceID			
		CNetUtil.StringToBytes(szDeviceID).CopyTo(buf, i);
		i += 64;
				
		//char             - szDeviceName			
		CNetUtil.StringToBytes(szDeviceName).CopyTo(buf, i);
		i += 20;
				
		//char             - szDeviceMDN			
		CNetUtil.StringToBytes(szDeviceMDN).CopyTo(buf, i);
		i += 32;

		//char             - szOSVersion			
		CNetUtil.StringToBytes(szOSVersion).CopyTo(buf, i);
		// After the OS version slot the offset is 145 + byAppIdLen, which is where the network
		// type byte goes.
		i += 20;

		//unsigned __int8  - byNetworkType		
		buf[i] = byNetworkType;
		i += 1;

		//char             - szMackID				
		CNetUtil.StringToBytes(szMackID).CopyTo(buf, i);
		i += 20;
				
		//__int64          - dUID					
		CNetUtil.Int64ToBytes(dUID).CopyTo(buf, i);
		i += 8;
				
		//__int64          - dDID					
		CNetUtil.Int64ToBytes(dDID).CopyTo(buf, i);
		i += 8;

		//char             - szSessiontKey			
		CNetUtil.StringToBytes(szSessiontKey).CopyTo(buf, i);
		i += 32;

		//__int64          - tmpUID				
		CNetUtil.Int64ToBytes(tmpUID).CopyTo(buf, i);
		i += 8;
		
		// At this point i equals nLen, so every byte up to the last one has been assigned a field.
		return buf;
	}
	
	/// <summary>
	/// 영,숫자 만 추출한다
	/// </summary>
	/// <returns></returns>
	public static string CorrectDeviceOSVersion(string str)
	{
		// Keeps only ASCII digits, letters, '.' and ' ', in their original order, and drops every
		// other character, including non-ASCII letters. For example "Android OS 4.4.2 / API-19"
		// becomes "Android OS 4.4.2  API19", with two spaces where the slash was removed. An empty
		// input returns an empty string, and a null input fails at str.Length.
		string returnValue = string.Empty;
		for (int i = 0; i < str.Length;i++ )
		{
			if (('0' <= str[i] && str[i] <= '9') ||
				('a' <= str[i] && str[i] <= 'z') ||
				('A' <= str[i] && str[i] <= 'Z') ||
				str[i] == '.' || str[i] == ' ')
			{
				returnValue = returnValue + str[i];
			}
		}

		// The log shows the raw value next to the filtered one, which makes it easy to see which
		// characters were removed.
		MyDebugMsg.Log("================================================================================");
		MyDebugMsg.Log("DeviceOSVersion : " + str + " => " + returnValue);
		MyDebugMsg.Log("================================================================================");

		return returnValue;		
	}
}

//================================================================================
//================================================================================
public class NetNocitePacket
{
	/// <summary>
	/// _wLen holds the length field taken from the first two bytes of the notice packet.
	/// </summary>
	ushort 	_wLen;
	string 	_szNotice;
	
	//--------------------------------------------------------------------------------
	public NetNocitePacket()
	{
		_wLen = 0;
		_szNotice = string.Empty;
	}

	public ushort 	wLen
	{get{return _wLen;}}
	public string 	szNotice
	{
		get{return _szNotice;}
		set{_szNotice = value;}
	}

	//--------------------------------------------------------------------------------
	public void Decode(byte[] buff)
	{
		// The layout is a 2-byte length at offset 0, then the notice text at offset 2. The length
		// goes straight to BytesToString, so the buffer must hold at least 2 + _wLen bytes.
		_wLen 		= CNetUtil.BytesToUInt16(buff, 0);
		_szNotice 	= CNetUtil.BytesToString(buff, 2, _wLen);
	}
}

//================================================================================
//================================================================================
public class NetErrorPacket	// SERVERPACKET_ERROR
{
	/// <summary>
	/// _cCode is one byte of the packet read as a char, and stays '0' until Decode runs.
	/// </summary>
	char 	_cCode;
	string 	_szMsg;

	//--------------------------------------------------------------------------------
	public NetErrorPacket()
	{
		_cCode = '0';
		_szMsg = string.Empty;
	}
	public char 	cCode
	{get{return _cCode;}}
	public string 	szMsg
	{get{return _szMsg;}}
	
	//--------------------------------------------------------------------------------
	public void Decode(byte[] buff)
	{
		int		nLen	= 0;
		// The message is everything after the 1-byte code: a 10-byte buffer gives a 9-byte message
		// starting at offset 1. The buffer needs at least one byte for the code.
		nLen = buff.Length-1;
		                             
		int		nIndex	= 0;

		_cCode = CNetUtil.BytesToChar(buff, nIndex);
		nIndex += 1;
		_szMsg = CNetUtil.BytesToString(buff, nIndex, nLen);
	}
}
	
//================================================================================
//================================================================================
public class NetNickNamePacket	// CLIENTPACKET_NICKNAME_SETTING
{
	byte 	_byLen;
	string 	_szNickName;
	/// <summary>
	/// The constructor does not set _byResult, so it reads 0 until Decode fills it.
	/// </summary>
	byte	_byResult;

	//--------------------------------------------------------------------------------
	public NetNickNamePacket()
	{
		_byLen 		= 0;
		_szNickName = string.Empty;
	}

	public byte 	byResult
	{get{return _byResult;}}
	public string 	szNickName
	{
		get{return _szNickName;}
		set{_szNickName = value;}
	}

	//--------------------------------------------------------------------------------
	public byte[] ConvertToBuf(string szInput)
	{
		int 	nLenTot 	= 0;
		byte[]	buf;
		int		nOffset = 0;

		// Input is cut to at most 15 characters: a 17-character name keeps its first 15 and yields
		// a 16-byte buffer. A null input throws at szInput.Length.
		if (szInput.Length > 15)
		{
			nLenTot = 15;
		}
		else
		{
			nLenTot = szInput.Length;
		}

		// The size is one length byte plus one byte per character. If StringToBytes returned more
		// bytes than characters, CopyTo would throw because they would not fit.
		buf = new byte[(1 + nLenTot)];

		// The shortened name is also stored, so szNickName matches what was actually encoded.
		_szNickName = szInput.Substring(0, nLenTot);
		_byLen = (byte)nLenTot;

		buf.SetValue(_byLen, nOffset); nOffset++;
		CNetUtil.StringToBytes(_szNickName).CopyTo(buf, nOffset);
		nOffset += (_szNickName.Length);
		return buf;

	}

	//--------------------------------------------------------------------------------
	public void Decode(byte[] buff)
	{
	// The reply is read as a single result byte at offset 0.
	int 	nIndex = 0;	
		_byResult = buff[nIndex];	
	}
}

//================================================================================
//================================================================================
public class NetUserInfo
{
	/// <summary>
	/// Ready gets the value 2 because it follows Waiting. byState is filled with raw bytes straight
	/// from packets, so it can hold values outside this enum.
	/// </summary>
	public enum 	RoomState
	{
		Waiting	= 1,	// 대기 중
		Ready,			// 레디 중
		Shop	= 6,	// 상점 구매 중
		Max		= 7,	// 참조 변수로 사용되는 상태
	};
	public int 		nSEQ;			// 유저 넘버	// 통신에서 사용하는 유저 시퀀스, 방에 있는 유저 식별자
	public byte 	byNickNameLen;	// 유저의 닉네임의 길이		
	public static readonly int NICKNAME_LEN_MAX = 16;

	public string 	szNickName;		// 유저 닉네임	
	public short 	shCountry;		// 유저 국가 코드	
	public int 		nPoint;			// 유저 포인트
	/// <summary>
	/// The fields ending in Old are written by NetRoomPacket: nPointOld, nNetMoneyOld and
	/// byGradeOld by DecodeRoomFinish, and nRankingOld as a copy of nRanking when the user's record
	/// is decoded.
	/// </summary>
	public int		nPointOld;	
	public int		nNextGradePoint;
	public int 		nMatchWinCnt;	// 유저 승리 횟수	
	public int 		nMatchLoseCnt;	// 유저 패배 횟수	
	public int 		nRanking;		// 유저 랭킹	
	public int		nRankingOld;	
	public int		nPlusCoin;	
	
	public byte		byGameResult;	
	public int		nNetMoney;	
	public int		nNetMoneyOld;
	public byte		byGrade;	
	public byte		byGradeOld;		
			
	public byte 	byState;		// 상태

	public CCharacterInfo 		character;	// 상점 아이템 정보
	public CGameSlotItemList 	slotItem;	// 슬롯 아이템 정보

	//--------------------------------------------------------------------------------
	public NetUserInfo()
	{
		nSEQ 			= 0;
		byNickNameLen 	= 0;
		szNickName 		= string.Empty;
		shCountry 		= 0;
		nPoint 			= 0;
		nPointOld		= 0;
		nNextGradePoint	= 0;
		nMatchWinCnt 	= 0;
		nMatchLoseCnt 	= 0;
		nRanking 		= 0;		
		byGameResult	= 0;
		
		nNetMoney		= 0;
		nNetMoneyOld	= 0;
		
		byGrade			= 0;
		byState 		= 0;
		
		// CCharacterInfo is built with a null argument here. Init later resets these same two
		// objects instead of creating new ones.
		character 	= new CCharacterInfo(null);
		slotItem	= new CGameSlotItemList();
	}

	//--------------------------------------------------------------------------------
	public void Init()
	{		
		// Init does the same resets as the constructor and also clears nPlusCoin; nRankingOld and
		// byGradeOld keep their previous values.
		nSEQ 			= 0;
		byNickNameLen 	= 0;
		szNickName 		= string.Empty;
		shCountry 		= 0;
		nPoint 			= 0;
		nPointOld		= 0;
		nNextGradePoint	= 0;
		nMatchWinCnt 	= 0;
		nMatchLoseCnt 	= 0;
		nRanking 		= 0;
		nPlusCoin		= 0;
		
		byGameResult	= 0;
		nNetMoney		= 0;
		nNetMoneyOld	= 0;
		byGrade			= 0;
		
		byState 		= 0;
		
		character.Init();
		slotItem.Init();
	}
}

//================================================================================
//================================================================================
public class NetRoomPacket	// 방 정보
{
	/// <summary>
	/// -1 means no owner seq is known. Init sets it back to -1, but InitOtherUserInfo leaves it as
	/// it is.
	/// </summary>
	int 	_nOwnerSEQ;
	byte 	_byUserCount;			// 유저 수	(방제 받는 사람이 본인 타입 => 보유 유저 0명 또는 1명)
				
	/// <summary>
	/// A single NetUserInfo object is reset and refilled in place, so anyone holding otherUserInfo
	/// sees every later update.
	/// </summary>
	NetUserInfo 	_otherUserInfo;
	
	int 			_nGameTargetScore;
	
	//--------------------------------------------------------------------------------
	public NetRoomPacket()
	{
		_nOwnerSEQ 		= -1;
		_byUserCount 		= 0;
		_nGameTargetScore 	= 0;
		
		_otherUserInfo 	= new NetUserInfo();
	}

	public int 	nOwnerSEQ
	{get{return _nOwnerSEQ;}}
	
	public int 	nGameTargetScore
	{
		get{return _nGameTargetScore;}
	}
	
	public byte 	byUserCount
	{
		get{return _byUserCount;}
		set{_byUserCount = value;}
	}
	
	public NetUserInfo otherUserInfo
	{get{return _otherUserInfo;}}

	//--------------------------------------------------------------------------------
	public void Init()
	{
		_nOwnerSEQ 	= -1;
		_byUserCount 	= 0;
		_nGameTargetScore = 0;
		
		MyDebugMsg.Log("Init() : _otherUserInfo.Init");
		_otherUserInfo.Init();		
	}

	public void InitOtherUserInfo()
	{
		// Clears the other user and the target score but keeps _nOwnerSEQ.
		_byUserCount 		= 0;
		_nGameTargetScore 	= 0;
		
		MyDebugMsg.Log("InitOtherUserInfo() : _otherUserInfo.Init");
		_otherUserInfo.Init();
	}

	//--------------------------------------------------------------------------------
	public void ScoreInit()
	{
		_nGameTargetScore= 0;
	}

	//--------------------------------------------------------------------------------
	public void DecodeRoomInfo(byte[] buff)
	{
		// Layout: owner seq (4 bytes), user count (1), then one user record if the count is
		// non-zero. With a 6-character nickname, the nickname sits at offsets 10 to 15, country at
		// 16, points at 18, wins at 22, losses at 26, ranking at 30, grade at 34, state at 35, and
		// the character block starts at 36.
		int 	i = 0;
		
		//-------------------------------
		_nOwnerSEQ = CNetUtil.BytesToInt32(buff, i);
		i += 4;

		_byUserCount = buff[i];
		i++;

		// A count of 0 skips the user record and leaves otherUserInfo holding whatever it had
		// before. Any non-zero count decodes exactly one record.
		if (_byUserCount > 0)
		{
			otherUserInfo.Init();

			_otherUserInfo.nSEQ 		= CNetUtil.BytesToInt32(buff, i);		i += 4;
			_otherUserInfo.byNickNameLen= buff[i];								i += 1;
			_otherUserInfo.szNickName 	= CNetUtil.BytesToString(buff, i, _otherUserInfo.byNickNameLen);	i += _otherUserInfo.byNickNameLen;			
			_otherUserInfo.shCountry 	= CNetUtil.BytesToInt16(buff, i);		i += 2;
			_otherUserInfo.nPoint 		= CNetUtil.BytesToInt32(buff, i);		i += 4;
			_otherUserInfo.nMatchWinCnt = CNetUtil.BytesToInt32(buff, i);		i += 4;
			_otherUserInfo.nMatchLoseCnt= CNetUtil.BytesToInt32(buff, i);		i += 4;
			_otherUserInfo.nRanking 	= CNetUtil.BytesToInt32(buff, i);		
			
			// nRankingOld is set equal to nRanking, so the two match right after decoding. The
			// 4-byte advance for the ranking happens here, after that copy.
			_otherUserInfo.nRankingOld 	= _otherUserInfo.nRanking;	i += 4;

			_otherUserInfo.byGrade		= buff[i];								i += 1;
			_otherUserInfo.byState 		= buff[i];								i += 1;
			
			//---------------------------------------
			// 캐릭터 정보
			//---------------------------------------
		{
			// The character block is two bytes, a count byte n, then n two-byte entries. A copy of
			// 3 + 2n bytes is made so that DecodeItemInfo receives only this block. For n = 2 the
			// copy is 7 bytes, taken from buff[i..i+6] as i was before the advance below.
			byte[] 	bytes	= new byte[(3 + (buff[i+2]*2))];
			int 	j		= 0;
			for (; j < 2; j++)
			{
				bytes.SetValue(buff[i+j], j);
			}
			i += 2;
			bytes.SetValue(buff[i], j);
			
			// When n is 0 the copy is just the three header bytes. Otherwise the loop writes
			// bytes[2] again with the same count, then copies the entries.
			if (buff[i] > 0)
			{
				for (j = 2; j < bytes.Length; j++)
				{
					bytes.SetValue(buff[i+j-2], j);
				}
			}
			
			// Nothing more is read after the character block, so i is not moved past its entries.
			_otherUserInfo.character.DecodeItemInfo(bytes);
		}
		}
	}
	
	//--------------------------------------------------------------------------------
	public void DecodeRoomJoinOther(byte[] buff)
	{
		// This is the same user record as in DecodeRoomInfo but without the owner and count
		// header, so the nickname starts at offset 5. The user count is forced to 1.
		int 	i = 0;
		
		otherUserInfo.Init();		
		_byUserCount = 1;		
			
		_otherUserInfo.nSEQ 		= CNetUtil.BytesToInt32(buff, i);		i += 4;
		_otherUserInfo.byNickNameLen= buff[i];								i += 1;
		_otherUserInfo.szNickName 	= CNetUtil.BytesToString(buff, i, _otherUserInfo.byNickNameLen);	i += _otherUserInfo.byNickNameLen;			
		_otherUserInfo.shCountry 	= CNetUtil.BytesToInt16(buff, i);		i += 2;
		_otherUserInfo.nPoint 		= CNetUtil.BytesToInt32(buff, i);		i += 4;
		_otherUserInfo.nMatchWinCnt = CNetUtil.BytesToInt32(buff, i);		i += 4;
		_otherUserInfo.nMatchLoseCnt= CNetUtil.BytesToInt32(buff, i);		i += 4;
		_otherUserInfo.nRanking 	= CNetUtil.BytesToInt32(buff, i);		
		
		_otherUserInfo.nRankingOld 	= _otherUserInfo.nRanking;				i += 4;
		
		_otherUserInfo.byGrade		= buff[i];								i += 1;
		_otherUserInfo.byState 		= buff[i];								i += 1;
		
		//---------------------------------------
		// 캐릭터 정보
		//---------------------------------------
		{
			byte[] 	bytes	= new byte[(3 + (buff[i+2]*2))];
			int 	j		= 0;
			for (; j < 2; j++)
			{
				bytes.SetValue(buff[i+j], j);
			}
			i += 2;
			bytes.SetValue(buff[i], j);
			
			if (buff[i] > 0)
			{
				for (j = 2; j < bytes.Length; j++)
				{
					bytes.SetValue(buff[i+j-2], j);
				}
			}
			
			_otherUserInfo.character.DecodeItemInfo(bytes);
		}

	}

	//--------------------------------------------------------------------------------
	public void DecodeRoomHostChagne(byte[] buff)
	{
		// The packet carries only the new owner seq, in its first 4 bytes.
		int 	i = 0;
		
		//-------------------------------
		_nOwnerSEQ = CNetUtil.BytesToInt32(buff, i);
		i += 4;

	}

	//--------------------------------------------------------------------------------
	public void DecodeRoomTargetScore(byte[] buff)
	{
		// The target score is the first 4 bytes of the packet.
		int 	i = 0;
		
		//-------------------------------
		_nGameTargetScore = CNetUtil.BytesToInt32(buff, i);
		i += 4;
	}

	//--------------------------------------------------------------------------------
	public void DecodeRoomLeaveOther(byte[] buff)
	{
		int 	i = 0;
		// Only a leave by the current other user clears the count and target score. That user's
		// fields stay as they were, and any other seq is ignored.
		int		roomUserSEQ = CNetUtil.BytesToInt32(buff, i);
		i += 4;
		//-------------------------------
		if (roomUserSEQ == otherUserInfo.nSEQ)
		{
			_nGameTargetScore= 0;
			_byUserCount = 0;
		}
	}

	//--------------------------------------------------------------------------------
	public void DecodeRoomReadyOther(byte[] buff)
	{
		int 	i = 0;

		// The packet is a user seq followed by one state byte. The state byte is read only when
		// the seq matches the other user.
		int		roomUserSEQ = CNetUtil.BytesToInt32(buff, i);
		i += 4;
		
		if (roomUserSEQ == otherUserInfo.nSEQ)
		{
			otherUserInfo.byState = buff[i];
			i += 1;
		}
	}
	
	//--------------------------------------------------------------------------------
	public void DecodeRoomInOutShop(byte[] buff)
	{
		int 	i = 0;

		// Same layout and effect as DecodeRoomReadyOther.
		int		roomUserSEQ = CNetUtil.BytesToInt32(buff, i);
		i += 4;

		if (roomUserSEQ == otherUserInfo.nSEQ)
		{
			otherUserInfo.byState = buff[i];
			i += 1;
		}
	}
	
	//--------------------------------------------------------------------------------
	public void DecodeRoomRegameOther(byte[] buff)
	{
		int 	i = 0;

		int		roomUserSEQ = CNetUtil.BytesToInt32(buff, i);
		i += 4;
		//-------------------------------
		if (roomUserSEQ == otherUserInfo.nSEQ)
		{
			// No state byte is read: a re-game from the other user always sets its state to Ready
			// (2).
			otherUserInfo.byState = (byte)NetUserInfo.RoomState.Ready;
		}
	}

	//--------------------------------------------------------------------------------
	public void DecodeRoomStart(byte[] buff)
	{
		int		i = 0;
		int		roomUserSEQ;
		int		nTot;
		int 	nLenItemSlot	= 0;

		// The first byte is skipped, and the player count is a 4-byte value at offset 1. Each
		// player entry is a seq, a slot count n and n two-byte pairs, 5 + 2n bytes in all; a
		// player with 3 slots takes 11 bytes.
		i++;
		nTot = CNetUtil.BytesToInt32(buff, i);
		i += 4;
		
		for (int j = 0; j < nTot; j++)
		{
			roomUserSEQ = CNetUtil.BytesToInt32(buff, i);
			i += 4;
			//-------------------------------
			if (roomUserSEQ == otherUserInfo.nSEQ)
			{
				// Only the other user's pairs are passed to slotItem.SetInfo, and slotItem is not
				// cleared before them.
				nLenItemSlot = buff[i];
				i += 1;
				for( int k = 0; k < nLenItemSlot; k++ )
				{
					otherUserInfo.slotItem.SetInfo( buff[i], buff[i+1] );
					i += 2;
				}
			}
			else
			{
				// Every player whose seq is not the other user's is skipped by its slot count, so
				// the next entry is read from the right offset.
				nLenItemSlot = buff[i];
				i += 1;
				i += (2*nLenItemSlot);
			}
		}

	}

	//--------------------------------------------------------------------------------
	public void DecodeRoomFinish(byte[] buff)
	{
		int		i = 0;
		// The player count is one byte. Each entry is a 4-byte seq followed by a 27-byte result
		// record (result, points, old points, grade, old grade, next-grade points, money, old
		// money, ranking), 31 bytes per player.
		int		playerCnt 	= buff[i];
		i++;
		
		UnityEngine.Debug.Log ("DecodeRoomFinish time : " + System.DateTime.Now);
		if (playerCnt > 0 )
		{
			int rSeq;
			for (int j = 0; j < playerCnt; j++)
			{
				rSeq = CNetUtil.BytesToInt32(buff, i);
				i += 4;
				
				UnityEngine.Debug.Log("temp seq : " + rSeq + ", my seq : "+ SaveData.myInfo.netGame.nSEQ);

				// An entry whose seq matches the local player updates SaveData. Any other seq is
				// written into the other user without being checked against otherUserInfo.nSEQ.
				if (rSeq == SaveData.myInfo.netGame.nSEQ)
				{
					UnityEngine.Debug.Log("[before] my seq : " + SaveData.myInfo.netGame.nSEQ + 
					                      " result : " + SaveData.myInfo.netGame.byCurrentGameResult + 
					                      " point : " + SaveData.myInfo.netGame.nPoint + 
					                      " point old : " + SaveData.myInfo.netGame.nPointOld +
					                      " ranking : " + SaveData.myInfo.netGame.nRanking + 
					                      " networkmoney : " + SaveData.myInfo.nNetworkMoney + 
					                      " networkmoney old : " + SaveData.myInfo.netGame.nNetworkMoneyOld + 
					                      ", grade : " + SaveData.myInfo.netGame.byGrade +
					                      ", gradeOld : " + SaveData.myInfo.netGame.byGradeOld);

					SaveData.myInfo.netGame.byCurrentGameResult 	= buff[i];										i++;
					SaveData.myInfo.netGame.nPoint					= CNetUtil.BytesToInt32(buff, i);				i += 4;					
					SaveData.myInfo.netGame.nPointOld				= CNetUtil.BytesToInt32(buff, i);				i += 4;
					
					SaveData.myInfo.netGame.byGrade 				= buff[i];										i++;
					SaveData.myInfo.netGame.byGradeOld				= buff[i];										i++;
					SaveData.myInfo.netGame.nextGradePoint			= CNetUtil.BytesToInt32(buff, i);				i += 4;

					SaveData.myInfo.nNetworkMoney 					= CNetUtil.BytesToInt32(buff, i);				i += 4;
					SaveData.myInfo.netGame.nNetworkMoneyOld		= CNetUtil.BytesToInt32(buff, i);				i += 4;

					// Reports the money gained as new money minus old money, for example 1500 -
					// 1200 = 300. Both values must be read above before this call.
					GalrarexStatistic.SendGetGameCoin(SaveData.myInfo.nNetworkMoney - SaveData.myInfo.netGame.nNetworkMoneyOld, CGame.GameMode.Network);

					// The previous ranking is saved before the new one is read, so this line must
					// stay above the next.
					SaveData.myInfo.netGame.nRankingOld				= SaveData.myInfo.netGame.nRanking;
					SaveData.myInfo.netGame.nRanking				= CNetUtil.BytesToInt32(buff, i);				i += 4;
					
					SaveData.myInfo.netGame.nPlusCoin = 0;

					// A result byte of 1 counts as a win, and every other value counts as a loss.
					if (SaveData.myInfo.netGame.byCurrentGameResult == 1) // 승
					{
						SaveData.myInfo.netGame.nMatchWinCnt += 1;
					}
					else
					{
						SaveData.myInfo.netGame.nMatchLoseCnt += 1;
					}					
					
					UnityEngine.Debug.Log("my seq : " + SaveData.myInfo.netGame.nSEQ + 
					                       " result : " + SaveData.myInfo.netGame.byCurrentGameResult + 
					                       " point : " + SaveData.myInfo.netGame.nPoint + 
					                       " point old : " + SaveData.myInfo.netGame.nPointOld +
					                       " ranking : " + SaveData.myInfo.netGame.nRanking + 
					                       " networkmoney : " + SaveData.myInfo.nNetworkMoney + 
					                       " networkmoney old : " + SaveData.myInfo.netGame.nNetworkMoneyOld + 
					                       ", grade : " + SaveData.myInfo.netGame.byGrade +
					                       ", gradeOld : " + SaveData.myInfo.netGame.byGradeOld);
				}
				else
				{									
					// This is the same 27-byte record as in the local branch, read in the same
					// order; on this branch nRankingOld is left unchanged.
					_otherUserInfo.byGameResult 		= buff[i];					i+=1;
					MyDebugMsg.Log("before this._otherUserInfo.nPoint : " + _otherUserInfo.nPoint);
					_otherUserInfo.nPoint	   			= CNetUtil.BytesToInt32(buff, i);	i += 4;
					MyDebugMsg.Log("after this._otherUserInfo.nPoint : " + _otherUserInfo.nPoint);

					MyDebugMsg.Log("before this._otherUserInfo.nPointOld : " + _otherUserInfo.nPointOld);
					_otherUserInfo.nPointOld	   		= CNetUtil.BytesToInt32(buff, i);	i += 4;
					MyDebugMsg.Log("after this._otherUserInfo.nPointOld : " + _otherUserInfo.nPointOld);

					MyDebugMsg.Log("buff.GetLength : " + buff.GetLength(0));

					_otherUserInfo.byGrade 				= buff[i];					i += 1;
					_otherUserInfo.byGradeOld			= buff[i];					i += 1;
					_otherUserInfo.nNextGradePoint 	= CNetUtil.BytesToInt32(buff, i);	i += 4;

					_otherUserInfo.nNetMoney			= CNetUtil.BytesToInt32(buff, i);	i += 4;

					_otherUserInfo.nNetMoneyOld		= CNetUtil.BytesToInt32(buff, i);	i += 4;

					_otherUserInfo.nRanking			= CNetUtil.BytesToInt32(buff, i);	i += 4;
					_otherUserInfo.nPlusCoin = 0;

					if (_otherUserInfo.byGameResult == 1) // 승
					{
						_otherUserInfo.nMatchWinCnt++;
					}
					else
					{
						_otherUserInfo.nMatchLoseCnt++;
					}

					UnityEngine.Debug.Log("other seq : " + _otherUserInfo.nSEQ + 
					                       " result : " + _otherUserInfo.byGameResult + 
					                       " point : " + _otherUserInfo.nPoint + 
					                       " point old : " + _otherUserInfo.nPointOld +
					                       " ranking : " + _otherUserInfo.nRanking + 
					                       " networkmoney : " + _otherUserInfo.nNetMoney + 
					                       " networkmoney old : " + _otherUserInfo.nNetMoneyOld +
					                       " grade : " + _otherUserInfo.byGrade +
					                       ", gradeOld : " + _otherUserInfo.byGradeOld);
				}
			}
		}
	}
}

//================================================================================
//================================================================================
public class CNetGamePacketInfo : Object
{
	/// <summary>
	/// _nGameScore is filled only by decoding received data; the score that is sent out is
	/// _nCurrentGameScore.
	/// </summary>
	int 	_nGameScore;
	int 	_nCurrentGameScore;
	byte	_byComboCnt;
	ushort 	_wLevel;
	
	/// <summary>
	/// Three item slots, where -1 means empty and any other value is an item id from 0 to 255.
	/// </summary>
	public int[]	_nItemSlot;		// Game Item - Addicted Item


	byte	_byRow;
	byte	_byCol;
	/// <summary>
	/// Both board arrays have row*col cells, stored column by column at index column*row_count +
	/// row. -1 marks an empty cell.
	/// </summary>
	public sbyte[] _byBoardType;	// unsigned char[91]
	public sbyte[] _byBoardIndex;	

	byte	_byCurrentUseItem;
	byte	_byGameOver;

	byte 	_byLineAttack;
	byte 	_byAttackInfo;
	
	byte 	_byRecvLineAttack;
	byte 	_byRecvAttackInfo;
	
	//--------------------------------------------------------------------------------
	public CNetGamePacketInfo(byte col, byte row)
	{
		_nGameScore 		= 0;
		_nCurrentGameScore 	= 0;
		_byComboCnt 		= 0;
		_wLevel 			= 1;	// Game Level	
		_nItemSlot = new int[3];
		for (int i = 0; i < 3; i++)
		{
			_nItemSlot[i] = -1;
		}
		
		_byRow 		= row;
		_byCol 		= col;
		// The array sizes never change after this point, and DecodeGameData rejects any board that
		// would not fit them.
		_byBoardType  	= new sbyte[_byRow * _byCol];
		_byBoardIndex 	= new sbyte[_byRow * _byCol];
		for (int i = 0; i < _byRow * _byCol; i++)
		{
			_byBoardType[i] = -1;
			_byBoardIndex[i] = -1;
		}
		
		_byGameOver = 0;

		_byLineAttack = 0;
		_byAttackInfo = 0;

		_byRecvLineAttack = 0;
		_byRecvAttackInfo = 0;
	}

	public int 	nGameScore
	{	get
		{
			return _nGameScore;
		}
	}
	
	public int nCurrentGameScore
	{
		set
		{
			// The value is clamped to 0..99999999: -5 is stored as 0 and 123456789 as 99999999.
			if (value < 0)
				_nCurrentGameScore = 0;			
			else if (value > 99999999)
				_nCurrentGameScore = 99999999;
			else
				_nCurrentGameScore = value;			
		}
		get{return _nCurrentGameScore;}
	}

	public byte byComboCnt
	{
		set
		{
			// Values above 100 are stored as 100.
			if (value < 0)
				_byComboCnt = 0;			
			else if (value > 100)
				_byComboCnt = 100;
			else
				_byComboCnt = value;			
		}
		get{return _byComboCnt;}
	}
	
	public ushort wLevel
	{
		set
		{
			// The value is clamped to 1..999, so 0 becomes 1 and 1500 becomes 999.
			if (value < 1)
				_wLevel = 1;			
			else if (value > 999)
				_wLevel = 999;
			else
				_wLevel = value;			
		}
		get{return _wLevel;}
	}
	
	public byte byRow
	{get{return _byRow;}}
	
	public byte byCol
	{get{return _byCol;}}
	
	public byte byCurrentUseItem
	{
		set{_byCurrentUseItem = value;}
		get{return _byCurrentUseItem;}
	}
	
	public byte byGameOver
	{
		set
		{
			// Any value above 1 is stored as 1, so this stays a 0/1 flag.
			if (value > 1)
				_byGameOver = 1;			
			else if (value < 0)
				_byGameOver = 0;
			else
				_byGameOver = value;			
		}
		get{return _byGameOver;}
	}
	
	public byte byLineAttack
	{
		set{_byLineAttack = value;}
		get{return _byLineAttack;}
	}

	public byte byAttackInfo
	{
		set{_byAttackInfo = value;}
		get{return _byAttackInfo;}
	}
	
	public byte byRecvLineAttack
	{get{return _byRecvLineAttack;}}
	
	public byte byRecvAttackInfo
	{get{return _byRecvAttackInfo;}}

	//--------------------------------------------------------------------------------
	public byte[] ConvertToBufGameData()
	{
		// nLen counts the bytes that follow the length byte: combo, level, six slot bytes, row,
		// col, both boards and the current item, which is 12 + 2*row*col. For a 7 x 13 board that
		// is 194. A board over 121 cells pushes nLen past 255, and the length byte keeps only its
		// low 8 bits.
		int 	nLen 	= 0;
		int 	i 		= 0;

		nLen = (5 +				// byCurrentUseItem, byComboCnt, wLevel, _byRow
				_byCol*_byRow +	// _byBoardIndex;
				_byCol*_byRow +	// _byBoardType;
				1 +				// _byCol
				6				// _nItemSlot
				);
		
		// The buffer adds 10 leading bytes: score (4), level as a 4-byte int (4), game-over (1)
		// and nLen (1). Then come combo, level again as 2 bytes, three flag/id slot pairs, row,
		// col, both boards and the current item, whose byte lands on the final index 21 +
		// 2*row*col.
		byte[] 	buf = new byte[(nLen+4+4+1+1)];

		CNetUtil.Int32ToBytes(nCurrentGameScore).CopyTo(buf, i);
		i+=sizeof(int);

		CNetUtil.Int32ToBytes(wLevel).CopyTo(buf, i);
		i+=sizeof(int);

		buf[i] = byGameOver;
		i += 1;

		//unsigned __int8  - byLen
		buf[i] = (byte)nLen;
		i += 1;

		//unsigned __int8  - byComboCnt
		buf[i] = byComboCnt;
		i += 1;

		//unsigned __int16 - wLevel
		CNetUtil.UInt16ToBytes(wLevel).CopyTo(buf, i);
		i+=sizeof(ushort);

		//------------------------------------------------------------
		// _nItemSlot
		//------------------------------------------------------------
		for (int j = 0; j < 3; j++)
		{
			// A slot is sent as flag 1 plus its id only when the id is above 0; both -1 and 0 go
			// out as 0, 0.
			if (_nItemSlot[j] > 0)
			{
				buf[i] = 1;
				i++;
				buf[i] = (byte)_nItemSlot[j];
				i++;
			}
			else
			{
				buf[i] = 0;
				i++;
				buf[i] = 0;
				i++;
			}
		}
		
		//unsigned __int8  - byRow
		buf[i] = byRow;
		i+=sizeof(byte);

		//unsigned __int8  - byCol
		buf[i] = byCol;
		i+=sizeof(byte);
		
		//unsigned __int8  - _byBoardType[]
		for (int k = 0; k < byCol; k++)
		{
			// Looping columns outer and rows inner with index k*byRow + r walks the array in plain
			// index order. Empty cells (-1) are sent as 255.
			for (int r = 0; r < byRow; r++)
			{
				buf[i] = (byte)_byBoardType[(k*byRow)+r];
				i++;
			}
		}
		
		//unsigned __int8  - _byBoardIndex[]
		for (int k = 0; k < byCol; k++)
		{
			for (int r = 0; r < byRow; r++)
			{
				buf[i] = (byte)_byBoardIndex[(k*byRow)+r];
				i++;
			}
		}

		//unsigned __int8  - byCurrentUseItem
		buf[i] = byCurrentUseItem;
		
		return buf;
	}

	//--------------------------------------------------------------------------------
	public byte[] ConvertToBufAttack()
	{
		byte[]	buf;
		int		i = 0;
		
		buf = new byte[(3)];
		
		// The first byte is a constant 2, followed by the line-attack and attack-info bytes set
		// through their properties.
		buf[i] = 2;
		i++;
		
		buf[i] = byLineAttack;
		i++;
		
		buf[i] = byAttackInfo;
		i++;
		
		return buf;
	}

	//--------------------------------------------------------------------------------
	public int DecodeMyGameData(byte[] buff)
	{	
		int 	i = 0;
		
		// Reads the first 4 bytes as the score, stores it and returns the same value.
		_nGameScore = CNetUtil.BytesToInt32(buff, i);

		return CNetUtil.BytesToInt32(buff, i);		
	}

	//--------------------------------------------------------------------------------
	public void DecodeGameData(byte[] buff)
	{
		try
		{				
		int 	i = 0;
		
		// Incoming layout: 4 skipped bytes, score at offset 4, one skipped byte at 8, combo at 9,
		// level at 10 to 11, three flag/id slot pairs at 12 to 17, row at 18, col at 19, then both
		// boards and the current item. Combo and level go through their clamping setters.
		i += 4;
		_nGameScore = CNetUtil.BytesToInt32(buff, i);
		i += 4;
		
		i++;
		
		byComboCnt = buff[i];
		i += 1;
		
		wLevel = CNetUtil.BytesToUInt16(buff, i);
		i += 2; //unsigned __int16 - wLevel
		
		for (int j = 0; j < 3; j++)
		{
			// A flag of 0 clears the slot to -1; any other flag takes the next byte as the item
			// id.
			if (buff[i] == 0)
			{
				i++;
				_nItemSlot[j] = -1;
				i++;
			}
			else
			{
				i++;
				_nItemSlot[j] = buff[i];
				i++;
			}
		}	
		
		byte row = buff[i];
		i++;
		byte col = buff[i];
		i++;
		
		// The board must fit both arrays, and the buffer must still hold 2*row*col board bytes
		// plus the item byte; a 7 x 13 board needs at least 203 bytes. If either check fails, the
		// method returns with score, combo, level and slots already updated, but row, col and the
		// boards unchanged.
		if (row * col > _byBoardType.Length || row * col > _byBoardIndex.Length
			|| i + (row * col * 2) + 1 > buff.Length)
		{
			MyDebugMsg.Log("DecodeGameData >> invalid board size : " + row + " x " + col);
			return;
		}
		
		// Row and col are replaced by the received values, so later encoding, SetBoardInfo and
		// Init all use this size.
		_byRow = row;
		_byCol = col;
		
		//unsigned __int8  - _byBoardType[]
		for (int k = 0; k < byCol; k++)
		{
			for (int r = 0; r < byRow; r++)
			{
				// Casting the byte 255 back to sbyte gives -1, which restores empty cells.
				_byBoardType[(k*byRow)+r] = (sbyte)buff[i];
				i++;
			}
		}
		
		//unsigned __int8  - _byBoardIndex[]
		for (int k = 0; k < byCol; k++)
		{
			for (int r = 0; r < byRow; r++)
			{
				_byBoardIndex[(k*byRow)+r] = (sbyte)buff[i];
				i++;
			}
		}
		
		byCurrentUseItem = buff[i];
		i++;
		}
		catch(System.Exception e)
		{
			// A buffer that is too short ends up here, and fields decoded before the failure keep
			// their new values.
			MyDebugMsg.Log("DecodeGameData >> " + e.Message);
		}
	}

	//--------------------------------------------------------------------------------
	public void DecodeRecvAttack(byte[] buff)
	{
		try
		{
		int 	i = 0;
		
		// Skips 5 bytes, then reads line attack at offset 5 and attack info at offset 6.
		i += 4;
		i ++;
		
		_byRecvLineAttack = buff[i];
		i++;
		
		_byRecvAttackInfo = buff[i];
		i++;
		}
		catch(System.Exception e)
		{
			MyDebugMsg.Log("DecodeRecvAttack >> " + e.Message);
		}
	}
	
	//--------------------------------------------------------------------------------
	public void Init()
	{
		// Clears the slots, the board cells and the attack and game-over flags, but keeps scores,
		// combo, level, row and col. Only the first row*col cells are reset, so after a smaller
		// board has been decoded the remaining cells keep their old values.
		for (int i = 0; i < 3; i++)
		{
			_nItemSlot[i] = -1;
		}
		
		for (int i = 0; i < _byRow * _byCol; i++)
		{
			_byBoardType[i] = -1;
			_byBoardIndex[i] = -1;
		}
		
		_byGameOver = 0;

		_byLineAttack = 0;
		_byAttackInfo = 0;
		
		_byRecvLineAttack = 0;
		_byRecvAttackInfo = 0;
	}

	//--------------------------------------------------------------------------------
	public void SetBoardInfo(CBlock[,] boardInfo)
	{
		// boardInfo is indexed [column, row] and must be at least byCol x byRow. A cell in Block
		// status, or with a status between Attack and Changing in the enum's numeric order, is
		// written as empty (-1); any other cell takes its block's type.
		for (int i = 0; i < byCol; i++)
		{
			for (int j = 0; j < byRow; j++)
			{
				if (boardInfo[i,j].status == CBlock.State.Block 
					|| (boardInfo[i,j].status >= CBlock.State.Attack
					    && boardInfo[i,j].status <= CBlock.State.Changing))
				{
					_byBoardType[(i * byRow) + j] = -1;
				}
				else
				{
					_byBoardType[(i * byRow) + j] = (sbyte)boardInfo[i,j].type;
				}
			}
		}

		// The second pass checks the type just written: an empty type forces the index to -1, so
		// both arrays agree on which cells are empty.
		for (int i = 0; i < byCol; i++)
		{
			for (int j = 0; j < byRow; j++)
			{
				if (_byBoardType[(i * byRow) + j] == -1)
				{
					_byBoardIndex[(i * byRow) + j] = -1;
				}
				else
				{
					_byBoardIndex[(i * byRow) + j] = (sbyte)boardInfo[i,j].index;
				}
				
			}
		}
	}

	//--------------------------------------------------------------------------------
	public void SetItemSlotInfo(CGameSlotItemList itemSlot)
	{
		// Reads three entries starting at CGameSlotItemList._NetStartIndex; an entry counts only
		// if it is Usable and its id is not -1. The id is cast to byte, so only its low 8 bits are
		// kept (300 becomes 44).
		for (int i = 0; i < 3; i++)
		{
			if (   itemSlot.list[i+CGameSlotItemList._NetStartIndex]._status == eSlotItemStatus.Usable
			    && itemSlot.list[i+CGameSlotItemList._NetStartIndex].id != -1           
			   )			
			{
				_nItemSlot[i] = (byte)(itemSlot.list[i+CGameSlotItemList._NetStartIndex].id);
			}
			else
			{
				_nItemSlot[i] = -1;
			}
		}
	}
}
