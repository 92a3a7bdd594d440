/*
 * Builds static costume and character tables from resource files, then tracks which items a player
 * owns and which items are worn. The private constructor runs when the static _instance is
 * initialized. It fills every table with -1 or empty strings, has XmlBalancing load the
 * CharCostume and Character resources into them, and reads theme titles from TodayMissionCostume.
 * CInvenCostume records the owned character and costume ids, and CEquipCostume records the worn
 * character and six part slots. Both decode byte buffers and read the tables for theme and ability
 * lookups.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.XPath;
using System.IO;

/************************************************************************************
수트 데이터 클래스
 ************************************************************************************/ 
public sealed class CostumeItemData
{
	public static readonly int _maxCostume = 62; // 총 수트 수(디폴트 0번 포함)
	public static readonly int _maxChar = 5; // 총 캐릭터 수(디폴트 0번 포함)

	/***
	 수트 데이터 테이블
	 ***/
	
	public static int[,] costumeData;
	public static string[,] costumeDataName;
	public static string[,] costumeDescription;
	public static string[] costumeProductID;
	public static string[,] costumeStatisticsData;
	
	
	
	/***
	 캐릭터용 수트 데이터 테이블
	 ***/
	
	public static int[,] charData;
	public static string[,] charDataName;
	public static string[,] charDescription;
	public static string[] charProductID;
	public static string[,] charStatisticsData;
	
	
	/***
	 테마 설정
	 ***/
	
	public static int[,] costumeThema;
	
	// Columns of costumeData: the theme and the image (eCostumeDataIndex.ThemaId, ImgId).
	public const int kind = (int)eCostumeDataIndex.ThemaId;
	public const int spriteIndex = (int)eCostumeDataIndex.ImgId;
	
	/// <summary>
	/// Theme numbers of the kind column, in the order of the costume shop's pages.
	/// </summary>
	public enum eKind
	{
		LabHat = 0,
		BattleHat,
		Afro,
		Glasses,
		Mask,
		Tie,
		Shoes,
		Watch,
		Cap,
		Clip,
		Haircolor,
		HaircolorTip,
		Bracelet,
		Badge,
		Wing,
	}
	
	// Reward types a battle mission reward is compared with.
	public static class eType
	{
		public const eRewardType coin = eRewardType.Coin;
	}
	
	/***
	 테마 토탈 개수
	 ***/	
	public static int totalCostumeThemaCount;
	
	/***
	 초기화
	 ***/
	private static CostumeItemData _instance = new CostumeItemData();
	
	public static string[] costumeThemaSubject;

	private CostumeItemData()
	{
		int i, j;
		/***
		 TodayMission에서 코스튬 관련 설정
		 ***/
		TextAsset data = (TextAsset)Resources.Load("XML/TodayMissionCostume", typeof(TextAsset));
		// The mission XML is opened here but read only after the other tables have been loaded.
		XmlTextReader reader = new XmlTextReader(new StringReader(data.text));
		
		// 256 rows of 17 columns, all -1 until loaded. Code below reads column 0 as a theme id,
		// column 2 as a part slot, column 15 as an ability type and column 16 as its amount.
		costumeData = new int[256, 17]; 
		
		for (i = 0; i < 256; i++) {
			for (j = 0; j < 17; j++) {
				costumeData[i, j] = -1;
			} //for j
		} //for i
		
		costumeDataName = new string[_maxCostume, 2];
		for(i = 0; i < _maxCostume; i++) {
			for(j = 0; j < 2; j++) {
				costumeDataName[i, j] = string.Empty;
			} //for j
		} //for i
		
		costumeProductID = new string[_maxCostume];
		for(i = 0; i < _maxCostume; i++) {
			costumeProductID[i] = string.Empty;
		}
		
		// Laid out as 7 rows by costume, the reverse of the other per-costume tables.
		costumeDescription = new string[7, _maxCostume];
		for(i = 0; i < 7; i++) {
			for(j = 0; j < _maxCostume; j++) {
				costumeDescription[i, j] = string.Empty;
			} //for j
		} //for i
		
		// Fifteen themes, one per eKind member; costumeThema[t, 0] is read below as the number of
		// costumes in theme t.
		totalCostumeThemaCount = 15;
		costumeThema = new int[totalCostumeThemaCount, 1];
		for(i = 0; i < totalCostumeThemaCount; i++) {
			costumeThema[i, 0] = 0;
		} //for i

		
		
		costumeStatisticsData = new string[_maxCostume, 3];
		for(i = 0; i < _maxCostume; i++) {
			for(j = 0; j < 3; j++) {
				costumeStatisticsData[i, j] = string.Empty;
			} //for j
		} //for i
		
		XmlBalancing csv = new XmlBalancing("XML/CharCostume");
		csv.LoadCharCostumeData(ref costumeData, ref costumeThema, ref costumeDataName, ref costumeDescription, ref costumeProductID, ref costumeStatisticsData);
		
		/***
		 Character에서 코스튬
		 ***/
		charData = new int[_maxChar, 6];
		// In character rows, columns 4 and 5 are read below as an ability type and its amount.
		for(i = 0; i < _maxChar; i++) {
			for(j = 0; j < 6; j++) {
				charData[i, j] = -1;
			} //for j
		} //for i
		
		charDataName = new string[_maxChar, 2];
		for(i = 0; i < _maxChar; i++) {
			for(j = 0; j < 2; j++) {
				charDataName[i, j] = string.Empty;
			}
		}
		
		charDescription = new string[7, _maxChar];
		for(i = 0; i < 7; i++) {
			for(j = 0; j < _maxChar; j++) {
				charDescription[i, j] = string.Empty;
			} //for j
		} //for i
		
		charProductID = new string[_maxChar];
		for(i = 0; i < _maxChar; i++) {
			charProductID[i] = string.Empty;
		} //for i
		
		charStatisticsData = new string[_maxChar, 3];
		for(i = 0; i < _maxChar; i++) {
			for(j = 0; j < 3; j++) {
				charStatisticsData[i, j] = string.Empty;
			} //for j
		} //for i
		
		XmlBalancing character = new XmlBalancing("XML/Character");
		character.LoadCharData(ref charData, ref charDataName, ref charDescription, ref charProductID, ref charStatisticsData);
		
		/***
		 테마 설정
		 ***/

		costumeThemaSubject = new string[totalCostumeThemaCount];
		for(i = 0; i < totalCostumeThemaCount; i++) {
			costumeThemaSubject[i] = string.Empty;
		} //for i
		
		// Each Costume element stores its Content under its Theme_ID. An id outside 0 to 14
		// throws, and a non-numeric one fails int.Parse.
		while(reader.Read()){
			if(reader.NodeType == XmlNodeType.Element) {
				if(reader.Name == "Costume"){
					costumeThemaSubject[int.Parse(reader.GetAttribute("Theme_ID"))] = reader.GetAttribute("Content");					
				}
			}
		}
		reader.Close();
	}

	public static void FirstCall() {	
	}
}


public class CInvenCostume
{
	/// <summary>
	/// Index i holds i when item i is owned, and -1 otherwise.
	/// </summary>
	private int[] _charID;
	private int[] _costumeID;

	
	public CInvenCostume()
	{
		_charID = new int[CostumeItemData._maxChar];
		_costumeID = new int[CostumeItemData._maxCostume];	
		Init();
	}
	
	/// <summary>
	/// Clears ownership of every id, then grants character 0, so character 0 is always owned after
	/// Init.
	/// </summary>
	public void Init()
	{
		
		/***
		 캐릭터 인벤토리 초기화
		 ***/
		for(int i = 0; i < CostumeItemData._maxChar; i++) {
				_charID[i] = -1;
		}
		

		/***
		 수트 인벤토리 초기화
		 ***/
		for(int i = 0; i < CostumeItemData._maxCostume; i++) {
				_costumeID[i] = -1;
		}
		/***
		 캐릭터 기본값 지급
		 ***/
		_charID[0] = 0;		
	}
	/***
	 @Usage 아이템을 가지고 있는지 체크.
	 ***/
	public bool IsEnableItem(eCostumeItemType type, int id)
	{
		// Id -1 is never owned; other ids are used directly as indexes, so they must lie within
		// the array for the type.
		if(id == -1) return false;
		
		if(type == eCostumeItemType.Char) {
			if(_charID[id] == id) {
				return true;
			}
		} else {
			if(_costumeID[id] == id) {
				return true;
			}
		}
		return false;
		
	} //bool 
	
	public void AddItem(eCostumeItemType type, int id) {
		if(type == eCostumeItemType.Char) 
		{
			// Ids outside the array are ignored, and adding an id twice has no further effect.
			if(id >= 0 && id < _charID.Length) {
				_charID[id] = id;
			}
		}
		else if(type == eCostumeItemType.Costume) 
		{
			if(id >= 0 && id < _costumeID.Length) {
			   _costumeID[id] = id;
			}
		}
	}
	
	/***
	 캐릭터 아이템을 다 가졌는지 체크
	 @Return true - 완전체
	 ***/
	public bool IsComplete(int themaID) {
		// Counts the owned costumes from id 1 up whose theme equals themaID. Unowned entries hold
		// -1, which IsEnableItem rejects before the table is read. E.g. a theme of 4 costumes is
		// complete only when all 4 are owned.
		int i, count = 0;
		
		for(i = 1; i < CostumeItemData._maxCostume; i++) {
			if(IsEnableItem(eCostumeItemType.Costume, _costumeID[i]) && CostumeItemData.costumeData[_costumeID[i], 0] == themaID) {
				count++;
			}
		}
		
		if(CostumeItemData.costumeThema[themaID, 0] == count) {
			return true;
		}
		
		return false;
	}
	
	/***
	 byte에서 데이터 변환
	 ***/
	public void DecodeInvenCostume(byte[] buff) {
		// Layout: a 2-byte count followed by that many 2-byte character ids, then a 2-byte count
		// followed by that many 2-byte costume ids. Reading stops where the buffer runs out, and a
		// buffer too short for a count ends decoding. Ownership is only added to, never cleared.
		int i, count;
		int offset = 0;
		
		if(buff == null || buff.Length < offset + 2) return;
		count = CNetUtil.BytesToInt16(buff, offset);
		offset += 2;
		if(count > 0) {
			for(i = 0; i < count && offset + 2 <= buff.Length; i++) {
				AddItem(eCostumeItemType.Char, CNetUtil.BytesToInt16(buff, offset));
				offset += 2;
			}
		}
		
		if(buff.Length < offset + 2) return;
		count = CNetUtil.BytesToInt16(buff, offset);
		offset += 2;
		if(count > 0) {
			for(i = 0; i < count && offset + 2 <= buff.Length; i++) {
				AddItem(eCostumeItemType.Costume, CNetUtil.BytesToInt16(buff, offset));
				offset += 2;
			}
		}
	}
}

public class CEquipCostume
{
	private int		_charID;
	/// <summary>
	/// Worn costume id per part slot, indexed by costumeData column 2; 0 means nothing is worn
	/// there.
	/// </summary>
	private int[]	_costumeID;
	
	public CEquipCostume()
	{
		_charID = 0;  // 장착 캐릭터 번호. 0-기본 아이템만으로 이루어진 캐릭.
		_costumeID = new int[6];	// 웨어 수트 정보
		for(int i = 0; i < _costumeID.Length; i++) {
			_costumeID[i] = 0;
		}
	}
	
	public void Init()
	{
		_charID = 0;  // 장착 캐릭터 번호. 0-기본 아이템만으로 이루어진 캐릭.
		for(int i = 0; i < _costumeID.Length; i++) {
			_costumeID[i] = 0;
		}
	}
	/***
	 byte에서 데이터 변환
	 ***/
	public void DecodeEquipCostume(byte[] buff) {
		// Layout: a 2-byte character id, a 1-byte count, then that many 2-byte costume ids. A
		// buffer shorter than 3 bytes leaves everything at 0. A character id outside charData
		// becomes 0, and costume ids that are out of range or have no valid slot are skipped. A
		// later id for the same slot overwrites an earlier one.
		int i, count;
		int offset = 0;
		
		_charID = 0;
		for(i = 0; i < _costumeID.Length; i++) {
			_costumeID[i] = 0;
		}
		
		if(buff == null || buff.Length < offset + 3) return;
		
		_charID = CNetUtil.BytesToInt16(buff, offset);
		if(_charID < 0 || _charID >= CostumeItemData.charData.GetLength(0)) {
			_charID = 0;
		}
		offset += 2;
		
		if(buff[offset] > 0) {
			count = buff[offset];
			offset += 1;
			for(i = 0; i < count && offset + 2 <= buff.Length; i++) {
				int val = CNetUtil.BytesToInt16(buff, offset);
				offset += 2;
				if(val < 0 || val >= CostumeItemData.costumeData.GetLength(0)) continue;
				int part = CostumeItemData.costumeData[val, 2];
				if(part < 0 || part >= _costumeID.Length) continue;
				_costumeID[part] = val;
			}
		}
	}

	public int charID{
		get{
			return _charID;
		}
	}
	
	public int[] costumeID{
		get{
			return _costumeID;
		}
	}
	
	public void PutOnItem(int id){
		// Replaces whatever was worn in the item's slot.
		_costumeID[CostumeItemData.costumeData[id, 2]] = id;
	}
	
	public void PutOffItem(int id){
		for(int i = 0; i < _costumeID.Length; i++) {
			if(_costumeID[i] == id) {
				_costumeID[i] = 0;
			}
		}
	}
	
	public  void PutOnChar(int id){
		_charID = id;
	}

	public bool IsEquippedItem(int id) {
		// Starts at slot 1, so an id worn only in slot 0 reports false.
		for(int i = 1; i < _costumeID.Length; i++) {
			if(_costumeID[i] == id) {
				return true;
			}
		}
		return false;
	}
	

	public int GetEquippedItemPart(eCostumeIndex part) {
		
		// Returns the first worn id whose slot column equals part, or 0 if there is none.
		for(int i = 0; i < _costumeID.Length; i++) {
			if(CostumeItemData.costumeData[_costumeID[i], 2] == (int)part) {
				return _costumeID[i];
			}
		}
		return 0;
	}
	/***
	 모든 파츠가 같은 세트인지 체크.
	 ***/	
	public int IsAllItemSetEqual() {
		// Takes the theme of the first non-empty slot and counts the worn items of that theme. It
		// returns that theme when the count equals the theme's total in costumeThema, and -1
		// otherwise. E.g. theme 2 with a total of 3 and three theme-2 items worn returns 2, and
		// items of other themes are ignored. With all slots 0, both counts are 0 and -1 is
		// returned.
		int i;
		int ref1 = -1;  // 검사 할 테마 ID
		int ref2 = -1;  // 검사 할 테마 ID
		int totalItemCount = 0; // 검사 해야 될 찾은 테마 통합 카운트
		int themaItemCount = 0; // 실제 장착 한것 카운트
		
		// 첫번째 아이템 아이디 체크하여 테마 id 값 추출
		if(_costumeID[0] == 0) {
			ref1 = -1;
		}
		else {
			ref1 = CostumeItemData.costumeData[_costumeID[0], 0];
			totalItemCount = CostumeItemData.costumeThema[ref1, 0];
			themaItemCount++;
		}
		
		// 미리 계산한 테마 갯수와, 실제 통합 카운트를 비교하여 소지 체크
		for(i = 1; i < _costumeID.Length; i++) {
			if(_costumeID[i] == 0) {
				continue;
			}
			else {
				ref2 = CostumeItemData.costumeData[_costumeID[i], 0];
				if(ref1 == -1) {
					ref1 = ref2;
					totalItemCount = CostumeItemData.costumeThema[ref1, 0];
				}
				
				if(ref1 == ref2) {
					themaItemCount++;
				}
			}
		}
		
		if(themaItemCount == totalItemCount) {
			return ref1;
		}
		
		return -1;
	}
	
	public void CopyTo(CEquipCostume src)
	{
		// Copies from src into this object.
		_charID = src._charID;
		for(int i = 0; i < _costumeID.Length; i++) {
			_costumeID[i] = src._costumeID[i];
		}
	}
	
	public int GetPutOnItemCount()
	{
		int i, itemCount = 0;
		for(i = 0; i < _costumeID.Length; i++) {
			if(_costumeID[i] > 0)
				itemCount++;
		}
		return itemCount;
	}
	
	public bool IsSlotItemGaugeAbillityType(ref int incGaugePercent)
	{
		bool hasType = false;
		// Ability type 3: the result starts at 0, then adds column 16 of each matching worn item,
		// plus the character's column 5 if its column 4 is 3.
		incGaugePercent = 0;
		for(int i = 0; i < _costumeID.Length; i++) {
			if(CostumeItemData.costumeData[_costumeID[i], 15] == 3) {
				hasType = true;
				incGaugePercent += CostumeItemData.costumeData[_costumeID[i], 16];
			}			
		}
		
		if(CostumeItemData.charData[_charID, 4] == 3) {
			hasType = true;
			incGaugePercent += CostumeItemData.charData[_charID, 5];
		}
		
		return hasType;
	}
	
	/***
	 BOMB 타입
	 ***/
	public bool IsBoombItemAbillityType()
	{
		bool hasType = false;
		// Ability type 4 has no amount, so the loop stops at the first match; the character is
		// checked too.
		for(int i = 0; i < _costumeID.Length; i++) {
			if(CostumeItemData.costumeData[_costumeID[i], 15] == 4) {
				hasType = true;
				break;
			}			
		}
		
		if(CostumeItemData.charData[_charID, 4] == 4) {
			hasType = true;
		}
		
		return hasType;
	}

	public bool IsFeverGaugeAbillityType(ref int incFeverGauge)
	{
		bool hasType = false;
		// Ability type 5 adds to the caller's value without resetting it, and does not check the
		// character.
		for(int i = 0; i < _costumeID.Length; i++) {
			if(CostumeItemData.costumeData[_costumeID[i], 15] == 5) {
				hasType = true;
				incFeverGauge += CostumeItemData.costumeData[_costumeID[i], 16];
			}			
		}
		
		return hasType;
	}
	
	public bool IsHPGaugeAbillityType(ref int incHPGauge)
	{
		bool hasType = false;
		// Ability type 8 also adds onto the caller's value, and it counts the character as well.
		for(int i = 0; i < _costumeID.Length; i++) {
			if(CostumeItemData.costumeData[_costumeID[i], 15] == 8) {
				hasType = true;
				incHPGauge += CostumeItemData.costumeData[_costumeID[i], 16];
			}			
		}
		
		if(CostumeItemData.charData[_charID, 4] == 8) {
			hasType = true;
			incHPGauge += CostumeItemData.charData[_charID, 5];
		}
		
		return hasType;
	}	
	
	/***
	 보드판대기에서 수트 수치 대응
	 ***/
	public int GetBoardItemIndex(int index, eCostumeAbiilityType type)
	{
		// Returns column 16 of the item in slot index when its ability column matches type, and -1
		// otherwise.
		int retIndex = -1;
		if(CostumeItemData.costumeData[_costumeID[index], 15] == (int)type) {
			retIndex = CostumeItemData.costumeData[_costumeID[index], 16];
			return retIndex;
		}
		return retIndex;
	}
}
