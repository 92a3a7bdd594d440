/*
 * Holds one single-player mission row as CMissionList reads it from XML: id, score multiplier,
 * mission type and two parameters. Set loads a row and clears bComplete, and Complete sets it.
 * CMissionList.CheckMissionSuccess compares the parameters against play results.
 */
using UnityEngine;

public class CMission
{	
	//----------------------------------------------------------------
	//	∏‚πˆ∫Øºˆ
	//----------------------------------------------------------------
	public int id;
	public int nScoreMultiple;
	public eSingleMissionType eMissionType;
	public int nParam1;
	public int nParam2;
	public bool bComplete;

	//----------------------------------------------------------------
	//	Ω√¿€
	//----------------------------------------------------------------
	public CMission()
	{
		// Until Set runs, id is -1 and the type is eSingleMissionType.Null.
		id = -1;
		nScoreMultiple = 0;
		eMissionType = eSingleMissionType.Null;
		nParam1 = 0;
		nParam2 = 0;	
		bComplete = false;
	} 
	
	//----------------------------------------------------------------
	//	«‘ºˆ
	//----------------------------------------------------------------
	public void Set( int _id, 
					int _nScoreMultiple,
					eSingleMissionType _type, 
					int _nParam1,
					int _nParam2
					)
	{
		id = _id;
		nScoreMultiple = _nScoreMultiple;
		eMissionType = _type;
		nParam1 = _nParam1;
		nParam2 = _nParam2;
		bComplete = false;
	}
	
	public void Complete()
	{
		bComplete = true;
	}

}
