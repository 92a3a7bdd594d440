/*
 * Holds the state of one battle mission. One Set overload fills in a type, per-language
 * descriptions and a progress check byte; the other fills in an ID and two parameters and marks
 * the mission as today's. Beside these sit a progress counter and a completion byte. byComplete
 * goes to 1 through Complete and to 2 through ShowComplete. SetProgress and InitProgress change
 * progress only while byComplete is still 0, whereas AddProgress always adds.
 */
using UnityEngine;

public class CBattleMission
{	
	//----------------------------------------------------------------
 	//	∏‚πˆ∫Øºˆ
 	//----------------------------------------------------------------	
	eBattleMissionType _eMissionType;
	public int nID;
	public int nParam1;
	public int nParam2;
	int nProgressData;
	public bool bTodayMission;
	public byte byComplete;
	public byte byCheckProgress;
	public bool bServerMission;

	public string[,] strDescription;

	//----------------------------------------------------------------
 	//	«¡∑–∆º
 	//----------------------------------------------------------------	
	public eBattleMissionType eMissionType { get { return _eMissionType; } }
	
	public CBattleMission()
	{
		_eMissionType = eBattleMissionType.Max;
		nID = 0;
		nParam1 = 0;
		nParam2 = 0;
		nProgressData = 0;
		bTodayMission = false;
		byComplete = 0;
		bServerMission = false;
		
		// Seven rows and one column; Set(type, ...) copies column 0 of each row of its desc
		// argument here, so desc needs no more than seven rows.
		strDescription = new string[7, 1];		
	} 
	
	//----------------------------------------------------------------
 	//	«‘ºˆ
 	//----------------------------------------------------------------
	public void Set( eBattleMissionType _type, string[,] desc, byte _byCheckProgress )//ƒ—¡Æ¿÷¥¬ πÃº«
	{
		// Resets progress, completion, the today flag and the server flag, but leaves nID and both
		// parameters as they were.
		_eMissionType = _type;
		byCheckProgress = _byCheckProgress;
		nProgressData = 0;
		bTodayMission = false;
		byComplete = 0;
		bServerMission = false;
		for(int i=0; i<desc.GetLength(0); i++)
		{
			strDescription[i, 0] = desc[i, 0];
		}		
	}
	
	public void Set( int _nID, int _nParam1, int _nParam2 )//≥Ø¬•∫∞πÃº«
	{
		nID = _nID;
		nParam1 = _nParam1;
		nParam2 = _nParam2;
		nProgressData = 0;
		// Unlike the other overload, this one marks the mission as today's and leaves the type and
		// descriptions untouched.
		bTodayMission = true;
		byComplete = 0;
		bServerMission = false;
	}
	
	public void Init()
	{
		// Leaves the type, parameters and descriptions in place.
		nProgressData = 0;
		nID = 0;
		bTodayMission = false;
		byComplete = 0;
	}
	
	public void Complete()
	{
		//«ˆ¿Á πÃº« ¥Ÿ æÓ≥™∑Œ
		byComplete = 1;
	}
	
	public void ShowComplete()
	{
		byComplete = 2;
	}

	public void SetTodayMission(bool _bTodayMission)
	{
		//ªÛ¿ß¿« ≥Ø¬•∫∞πÃº«¿∫ πÃºÚ«ÿµ µ…¡ˆ∏∏ µÂ∏Æ∏“ πÃº«¿∫ πÃº«¿Ã æ¯¿Ω.
		bTodayMission = _bTodayMission;
	}
	
	public void SetProgress(int data)
	{
		//«ˆ¿Á πÃº«¿Ã¡ˆ ¥Ÿ æÓ≥™¡ˆ æ ¿∫ ¡þø°πÃº« ¡¯«ýªÛ≈¬...
		if( byComplete == 0 )
		{
			nProgressData = data;	
		}
	}
	
	public void AddProgress(int data)
	{
		// Adds even after completion, unlike SetProgress.
		nProgressData += data;	
	}
	
	public int GetProgress()
	{
		return nProgressData;
	}
	
	public void InitProgress()
	{
		//■ ∏’¡° πÌ¡¶∑Œ πÃººº∫Ω√ ∫∏ªÛ ¿ÁæÓ¡ﬂ..
		if( byComplete == 0 )
		{
			nProgressData = 0;
		}
	}
}
