/*
 * Holds the player's game state in one static CPlayerInfo and moves it between a local per-user
 * file and server packets. The private constructor, run by the static _instance initializer,
 * creates myInfo, and Init resets it; every other method assumes myInfo already exists. SaveFile
 * and LoadFile share a line-based format that stays encrypted on disk. DecodeMyInfo and
 * DecodeSingleRecord parse byte buffers at fixed offsets, so their field order must match the
 * sender's.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 현재 게임에서 쓰이는 기본적인 게임 정보 저장 컨테이너
/// 싱글턴으로 운용
/// </summary>
public sealed class SaveData
{
    public static CPlayerInfo myInfo;
	
	private SaveData()
	{
		myInfo = new CPlayerInfo();
   	}
   	
   	private static SaveData _instance = new SaveData();
	
	public static void Init()
	{
		myInfo.Init();
	}
	
	/// <summary>
	/// Writes one value per line in this order: mission number, its completion flag, best score,
	/// best combo, best level, record count, then score, level, year, month and day for each
	/// record; LoadFile reads the same order back, so a change here must be matched there.
	/// </summary>
	public static void SaveFile( string userUID )
	{
		// 경로 계산
		string strPath = FileManager.GetPath( userUID + FileManager._strSaveFileExtension );
		
		if ( !File.Exists( strPath ) )
		{
			StreamWriter fout = File.CreateText( strPath );
			
			fout.Close();
		}
		 
		
		FileStream fileOut = File.OpenWrite( strPath );
		
		StreamWriter stream = new StreamWriter( fileOut );
		
		stream.WriteLine(myInfo.singleMission.nCurrentMission);
		stream.WriteLine(myInfo.singleMission.GetCurrentMission().bComplete);
		
		stream.WriteLine(myInfo.singleGame.nServerBestGameScore);
		stream.WriteLine(myInfo.singleGame.nServerBestComboCnt);
		stream.WriteLine(myInfo.singleGame.nServerBestLevel);
		
		stream.WriteLine(myInfo.singleGame.LocalSaveData.Count);
		for(int i=0; i<myInfo.singleGame.LocalSaveData.Count; i++)
		{		
			CSingleGameRecordData gameData = myInfo.singleGame.LocalSaveData[i] as CSingleGameRecordData;
			stream.WriteLine(gameData.score);
			stream.WriteLine(gameData.level);
			stream.WriteLine(gameData.year);
			stream.WriteLine(gameData.month);
			stream.WriteLine(gameData.day);
		}
		stream.WriteLine("\n");
		
		stream.Close();
		fileOut.Close();
		
		// The file is left encrypted on disk; LoadFile decrypts it in place, reads it, and
		// encrypts it again.
		FileManager.Encrypt( FileManager.strFileCode2, strPath );
	}

	/// <summary>
	/// With no save file nothing changes and myInfo keeps its current values. The three best values
	/// SaveFile writes from the server-best fields are read back here into the local-best fields.
	/// </summary>
	public static void LoadFile( string userUID )
	{
		// 경로 계산
		string strPath = FileManager.GetPath( userUID + FileManager._strSaveFileExtension );
		
		// 로컬 만들어져 있지 않을 때
		bool hasFile = File.Exists( strPath );
		
		if (hasFile)
		{
			FileManager.Descrypt( FileManager.strFileCode2, strPath );
			
			FileStream fileIn = File.OpenRead( strPath );
			
			StreamReader streamRead = new StreamReader( fileIn );
			
			{
				myInfo.singleMission.LoadingMissionData( System.Convert.ToInt32( streamRead.ReadLine() ), System.Convert.ToBoolean( streamRead.ReadLine() ) );

				myInfo.singleGame.nLocalBestGameScore = System.Convert.ToInt32( streamRead.ReadLine() );
				myInfo.singleGame.nLocalBestComboCnt = System.Convert.ToInt32( streamRead.ReadLine() );
				myInfo.singleGame.nLocalBestLevel = System.Convert.ToInt32( streamRead.ReadLine() );

				// Existing local records are cleared first so the loaded list replaces them
				// instead of adding to them.
				myInfo.singleGame.ClearLocalData();
				
				CSingleGameRecordData gameData;
			
				int count = 0;
				count = System.Convert.ToInt32( streamRead.ReadLine() );
				for(int i=0; i<count; i++)
				{						
					gameData = new CSingleGameRecordData(System.Convert.ToInt32( streamRead.ReadLine() ), 
															System.Convert.ToInt32( streamRead.ReadLine() ), 
															System.Convert.ToInt32( streamRead.ReadLine() ), 
															System.Convert.ToInt32(	streamRead.ReadLine() ),
															System.Convert.ToInt32( streamRead.ReadLine() ));
					
					myInfo.singleGame.InsertLocalData(gameData);
				}
			}			
			
			streamRead.Close();
			fileIn.Close();
			
			FileManager.Encrypt( FileManager.strFileCode2, strPath );
		}
	}
	
	/// <summary>
	/// Int32 fields take 4 bytes, the country 2, grade and channel 1 each, the nickname a length
	/// byte plus that many bytes, and the language a 2-byte code. Best level comes before best
	/// combo here, unlike in the save file.
	/// </summary>
	public static void DecodeMyInfo( byte[] buff )
	{
		int index = 0;
		
		myInfo.netGame.nSEQ = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		
		int nicknameLen = (int)buff[index];
		index++;
		
		Document.myNickName = CNetUtil.BytesToString(buff, index, nicknameLen);
		index += nicknameLen;
		
		myInfo.eLanguage = Document.GetLanguageAsEnum(CNetUtil.BytesToString(buff, index, 2));
		
		Document.currentLanguage = myInfo.eLanguage;
		
		index += 2;
		
		MyDebugMsg.Log("[dbg] SaveData DecodeMyInfo >> \tDocument.currentLanguage : " + Document.currentLanguage);
		
		myInfo.shCountry = CNetUtil.BytesToInt16(buff, index);
		index += 2;
		
		myInfo.netGame.nPoint = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		
		myInfo.netGame.nRankingOld = myInfo.netGame.nRanking;
		myInfo.netGame.nRanking = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		
		myInfo.netGame.nMatchWinCnt = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		
		myInfo.netGame.nMatchLoseCnt = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		
		myInfo.singleGame.nCurrentMission = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		
		myInfo.singleGame.nServerBestGameScore = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		myInfo.singleGame.nServerBestLevel = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		myInfo.singleGame.nServerBestComboCnt = CNetUtil.BytesToInt32(buff, index);
		index += 4;

		myInfo.singleGame.nServerRank = CNetUtil.BytesToInt32(buff, index);
		index += 4;

		myInfo.singleGame.nServerWeeklyGameScore = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		
		myInfo.singleGame.nServerWeeklyLevel = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		
		myInfo.singleGame.nServerWeeklyComboCnt = CNetUtil.BytesToInt32(buff, index);
		index += 4;

		myInfo.nNetworkMoney = CNetUtil.BytesToInt32(buff, index);
		index += 4;

		myInfo.netGame.byGrade = ( byte )buff[ index ];
		index++;
		
		myInfo.netGame.nextGradePoint = CNetUtil.BytesToInt32(buff, index);
		
		index += 4;
		
		myInfo.netGame.byChannel = ( byte )buff[ index ];
		index++;
		
		// 아이템 제대로 뽑기
		// 아이템 갯수(1) ( 아이템 번호(1) + 비공개내용(1) )*n개
		Document.myGameSlotItem.Init();
		// The slot item block is a count byte followed by two bytes per item; the count goes to
		// element 0 and the pairs after it. For a count of 2 the array has 5 bytes and index moves
		// past all 5; with no items only the count byte is skipped.
		if(buff[index] > 0) // 한개라도 있으면
		{
			byte[] mySlotItemData = new byte[(buff[index]*2) + 1];
			mySlotItemData.SetValue(buff[index], 0);
			index++;
			
			for(int i=1; i<mySlotItemData.Length; i++)
			{
				mySlotItemData.SetValue(buff[index + i - 1], i);
			}
			index += (mySlotItemData.Length-1);
			
			Document.myGameSlotItem.DecodeData(mySlotItemData);
		}
		else
		{
			index++;
		}
		
		// 설정 아이템 정보 확인
		myInfo.character.Init();
		
		// Sized from the count byte two places ahead: the first two bytes are copied as they are,
		// then the count and, if non-zero, its pairs fill element 2 onward. For a count of 1 the
		// array takes the 5 bytes from the block start.
		byte[] baseCharItemCountAndLev = new byte[3+buff[index+2]*2];
		for(int i=0; i<2; i++)
		{
			baseCharItemCountAndLev.SetValue(buff[index+i], i);
		}
		index += 2;
		baseCharItemCountAndLev.SetValue(buff[index], 2);
		
		if(buff[index] > 0)
		{
			for(int i=2; i<baseCharItemCountAndLev.Length; i++)
			{
				baseCharItemCountAndLev.SetValue(buff[index+i-2], i);
			}
		}
		
		myInfo.character.DecodeItemInfo(baseCharItemCountAndLev);
	}
	/// <summary>
	/// Parses the post-game packet: eight int32 fields, 32 bytes, like the single-game part of
	/// DecodeMyInfo without the rank, with the coins earned this game placed before the total.
	/// </summary>
	public static void DecodeSingleRecord( byte[] buff )
	{
		int index = 0;
		
		myInfo.singleGame.nCurrentMission = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		
		myInfo.singleGame.nServerBestGameScore = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		myInfo.singleGame.nServerBestLevel = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		myInfo.singleGame.nServerBestComboCnt = CNetUtil.BytesToInt32(buff, index);
		index += 4;

		myInfo.singleGame.nServerWeeklyGameScore = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		
		myInfo.singleGame.nServerWeeklyLevel = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		
		myInfo.singleGame.nServerWeeklyComboCnt = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		
		myInfo.nCurrentGetNetworkMoney = CNetUtil.BytesToInt32(buff, index);
		index += 4;
		// The coins just earned are reported to statistics as a single-mode gain before the total
		// is read.
		GalrarexStatistic.SendGetGameCoin(myInfo.nCurrentGetNetworkMoney, CGame.GameMode.Single);
		
		myInfo.nNetworkMoney = CNetUtil.BytesToInt32(buff, index);
		index += 4;
	}
 }
