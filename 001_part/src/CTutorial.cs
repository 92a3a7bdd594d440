using UnityEngine;

public sealed class CPopupTutorialData
{
	public int maxTutorialCount;
	/// <summary>
	/// Every cell starts at -1 so steps missing from the XML are recognisable.
	/// </summary>
	public static int[,] data;			//팝업노출상태, 화살표위치, 화살표방향, 데미지 시 팝업노출, 몬스터타입 == gameData (행 : 팝업레벨, 열 : 행동)
	public static string[,] description;
	
	public CPopupTutorialData()
	{
		XmlBalancing balancing = new XmlBalancing("XML/TutorialPopup");
		maxTutorialCount = balancing.GetMaxTutorialCount();
		
		data = new int[maxTutorialCount, 4];
		
		for (int i = 0; i < maxTutorialCount; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				data[i, j] = -1;
			}
		}
		
		// Seven language rows by tutorial count, matching the mission text layout.
		description = new string[7, maxTutorialCount];
		
		for (int i = 0; i < 7; i++)
		{
			for (int j = 0; j < maxTutorialCount; j++)
			{
				description[i, j] = string.Empty;
			}
		}
		
		balancing.LoadPopupTutorialData(ref data, ref description);
	}
	
	// 0 : LEFT, 1 : RIGHT, 2 : JUMP, 3 : POWER, 4 : SUPPORT, 5 : RULE
	public static int[] gameTutorialInputData =
	{
		(int)INPUT_TYPE.RULE, 
			(int)INPUT_TYPE.LEFT, 
			(int)INPUT_TYPE.JUMP, 
			(int)INPUT_TYPE.RIGHT, 	
			(int)INPUT_TYPE.JUMP, 
			(int)INPUT_TYPE.RULE, 
			(int)INPUT_TYPE.RIGHT,
			(int)INPUT_TYPE.LEFT, 
			(int)INPUT_TYPE.RIGHT, 
			(int)INPUT_TYPE.JUMP, 
			(int)INPUT_TYPE.RULE, 
			(int)INPUT_TYPE.POWER,
			(int)INPUT_TYPE.RULE, 
			(int)INPUT_TYPE.SUPPORT,
			(int)INPUT_TYPE.SUPPORT, 
			(int)INPUT_TYPE.SUPPORT, 
			(int)INPUT_TYPE.RULE, 
			(int)INPUT_TYPE.RULE
		
	};
	
	// 0 : Common, 1 : Normal, 2 : Fly, 3 : Fast, 4 : Power, 5 : Anger, 6 : Boss
	public static int[,] gameTutorialData =
	{
		{
			0, 6
		},			//	0 : RULE
			{
				1, 12
			},			//	1 : LEFT	
			{
				1, 12
			},			// 2 : JUMP
			{
				1, 12
			},			//	3 : RIGHT
			{
				1, 12
			},			//	4 : JUMP	
			{
				0, 7
			},			//	5 : RULE
			{
				1, 12
			},			//	6 : RIGHT
			{
				1, 12
			},			// 7 : LEFT
			{
				1, 12
			},			//	8 : RIGHT
			{
				1, 12
			},			//	9 : JUMP
			{
				0, 8
			},			//	10 : RULE
			{
				1, 12
			},			// 11 : POWER
			{
				0, 9
			},			//	12 : RULE
			{
				1, 12
			},			//	13 : SUPPORT 1
			{
				1, 12
			},			//	14 : SUPPORT 2
			{
				1, 12
			},			//	15 : SUPPORT 3
			{
				0, 10
			},		//	16 : RULE
			{
				0, 11
			}		//	17 : RULE
		};
	
	/// <summary>
	/// Created at type load, which also loads the XML and overwrites the static data and
	/// description tables.
	/// </summary>
	public static CPopupTutorialData _instance = new CPopupTutorialData();
}


public class CTutorial
{
	//일반적인 튜토리얼
	private bool[]	_tutorialStatus; 	//튜토리얼 확인함수										: 각 튜토리얼의 진행상태[ 파일저장 ]
	
	//게임 튜토리얼
	private int _gameTutorialCount;			//진행 중인 게임튜토리얼								: 현재 진행 중인 게임튜토리얼[ 파일저장 ]	
	private eTutorialProcessStatus[] _gameTutorialStatus;	// 튜토리얼 진행상황
	private bool	_gameTutorialComplete;	//게임튜토리얼 완료여부									: CPopupTutorialData.data[][] && gameTutorialStatus && 완료(70) 로 판단[ 파일저장 ]
	
	public CTutorial()
	{
		// Twelve general tutorials; indexes outside 0..11 are ignored by CompleteTutorial.
		_tutorialStatus = new bool[12];
		for (int i = 0; i < 12; i++)
		{
			_tutorialStatus[i] = false;
		}
		
		_gameTutorialCount = 0;
		
		_gameTutorialStatus = new eTutorialProcessStatus[CPopupTutorialData.gameTutorialInputData.Length];
		for (int i = 0; i < CPopupTutorialData.gameTutorialInputData.Length; i++)
		{
			_gameTutorialStatus[i] = eTutorialProcessStatus.None;
		}
		
		_gameTutorialComplete = false;
	}
	
	// 상태 반환
	public bool[] Status
	{
		get
		{
			return _tutorialStatus;
		}
	}
	
	// 해당 튜토리얼 진행상황 설정
	public void CompleteTutorial(int index)
	{
		if (index < _tutorialStatus.Length && index >= 0) {
			_tutorialStatus[index] = true;
		}
	}
	
	//게임 튜토리얼 카운트
	public int gameTutorialCount
	{
		get{ return _gameTutorialCount; }
	}
	
	public eTutorialProcessStatus[] gameTutorialStatus
	{
		get{ return _gameTutorialStatus; }
	}
	
	public bool gameTutorialComplete
	{
		get { return _gameTutorialComplete; }
		set 
		{
			_gameTutorialComplete = value;
			
			if (_gameTutorialComplete)
			{
				for (int i = 0;i < _gameTutorialStatus.Length;i++)
				{
					_gameTutorialStatus[i] = eTutorialProcessStatus.Complete;
				}
				
				// Finishing the game tutorial also marks general tutorials 6 through 11 done.
				for (int i = 6;i <= 11;i ++)
				{
					CompleteTutorial(i);
				}
			}
		}
	}
	
	// 게임진행에 따른 튜토리얼 리턴
	public int GetGameTutorial()
	{
		// After the last step the array length is returned as an out-of-range "finished" value.
		if (_gameTutorialCount == CPopupTutorialData.gameTutorialInputData.Length)
			return CPopupTutorialData.gameTutorialInputData.Length;
		
		
		_gameTutorialStatus[_gameTutorialCount] = eTutorialProcessStatus.Wait;
		
		return _gameTutorialCount;
	}
	
	// 게임 튜토리얼 완료 확인
	public void SetCompleteGameTutorial()
	{
		// Throws once the count has reached the end, since the index then equals the array length.
		_gameTutorialStatus[_gameTutorialCount] = eTutorialProcessStatus.Complete;
		
		_gameTutorialCount = Mathf.Min(_gameTutorialCount + 1, CPopupTutorialData.gameTutorialInputData.Length);
	}	
	
	//튜토리얼 팝업 모두 봤는지에 대한 확인이며, 서버 저장유무만 판단한다.
	public bool IsCompleteGameTutorialSave()
	{
		if (Document.gameTutorialReplay == true)
			return true;
		
		return IsCompleteGameTutorial();
	}
	
	//튜토리얼 팝업 모두 봤는지에 대한 확인이며, 튜토리얼 노출에 대한 판단만 필요
	public bool IsCompleteGameTutorial()
	{
		for (int i = 0; i < _gameTutorialStatus.Length; i++)
		{
			if (_gameTutorialStatus[i] != eTutorialProcessStatus.Complete)
			{
				return false;
			}
		}
		
		// Side effect: a full check also marks tutorials 6 to 11 complete.
		gameTutorialComplete = true;
		return true;
	}
	
	/// <summary>
	/// General tutorial flags and the completion flag are left unchanged.
	/// </summary>
	public void ResetGameTutorial()
	{
		_gameTutorialCount = 0;
		
		for (int i = 0; i < CPopupTutorialData.gameTutorialInputData.Length; i++)
		{
			_gameTutorialStatus[i] = eTutorialProcessStatus.None;
		}
	}
}
