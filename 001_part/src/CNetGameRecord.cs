/*
 * Holds one player's record for a single game category: a sequence number, current and previous
 * points, ranking and grade, win and loss counts, a state byte, a result byte, previous network
 * money, a channel and bonus coins. The constructor runs Init, so every new record starts reset,
 * and Init can be called again to reuse an instance. Several setters clamp their input, while the
 * rest store values unchecked.
 */
using UnityEngine;

// 각 게임분야별 레코드
public class CNetGameRecord {
	/// <summary>
	/// Init sets this to -1, unlike every other field, which starts at 0.
	/// </summary>
	private int        _nSEQ                        ;
	private int        _nPoint                      ;
	/// <summary>
	/// The Old fields have no link in this class to their current counterparts, so the caller must
	/// copy values across itself.
	/// </summary>
	private int        _nPointOld                   ;
	private int        _nextGradePoint              ;
	private int        _nRanking                    ;
	private int        _nRankingOld                 ;
	private int        _nMatchWinCnt                ;
	private int        _nMatchLoseCnt               ;
	private byte       _byState                     ;
	private byte       _byCurrentGameResult         ;
	private int        _nNetworkMoneyOld            ;
	private byte       _byGrade                     ;
	private byte       _byGradeOld                  ;
	private byte       _byChannel                   ;
	private int        _nPlusCoin                   ;
	
	//=============================================
	//  • 생성자
	//---------------------------------------------
	public CNetGameRecord()
	{
		Init();
	}
	
	public void Init()
	{
		_nSEQ                     = -1;  
		_nPoint                   =  0;  
		_nPointOld                =  0;  
		_nextGradePoint           =  0;  
		_nRanking                 =  0;  
		_nRankingOld              =  0;  
		_nMatchWinCnt             =  0;  
		_nMatchLoseCnt            =  0;  
		// Zero here can never come from the byState setter, which only stores 1 or 2, so 0 means
		// the setter has not run since Init.
		_byState                  =  0;  
		_byCurrentGameResult      =  0;  
		_nNetworkMoneyOld         =  0;
		_byGrade                  =  0;
		_byGradeOld               =  0;  
		_byChannel                =  0;
		_nPlusCoin                =  0;
	}
	
	public int  nSEQ             { get { return _nSEQ               ; } set { _nSEQ                = value; } }
	/// <summary>
	/// Negative input is stored as 0, so setting -30 leaves 0.
	/// </summary>
	public int  nPoint           { get { return _nPoint             ; } set { if(value < 0){ _nPoint = 0;}else{ _nPoint = value;}}}
	public int  nPointOld        { get { return _nPointOld          ; } set { if(value < 0){ _nPointOld = 0;}else{ _nPointOld = value;}}}
	public int  nextGradePoint   { get { return _nextGradePoint     ; } set { if(value < 0){ _nextGradePoint = 0;}else{ _nextGradePoint = value;}}}
	
	/// <summary>
	/// Ranking and the win and loss counts are stored as given, negatives included.
	/// </summary>
	public int  nRanking         { get { return _nRanking           ; } set { _nRanking            = value; } }
	public int  nRankingOld      { get { return _nRankingOld        ; } set { _nRankingOld         = value; } }
	public int  nMatchWinCnt     { get { return _nMatchWinCnt       ; } set { _nMatchWinCnt        = value; } }
	public int  nMatchLoseCnt    { get { return _nMatchLoseCnt      ; } set { _nMatchLoseCnt       = value; } }
	/// <summary>
	/// Clamps to the range 1 to 2: setting 0 stores 1, 5 stores 2, and 1 or 2 stay unchanged.
	/// </summary>
	public byte byState          { get { return _byState            ; } set { if(value < 1){_byState = 1;}else if(value > 2){ _byState = 2;}else{ _byState = value;}} }
	/// <summary>
	/// Any value from 2 to 255 is stored as 1, so only 0 or 1 is ever kept.
	/// </summary>
	public byte byCurrentGameResult { get { return _byCurrentGameResult  ; } set { if(value > 1) {_byCurrentGameResult = 1;}else{ _byCurrentGameResult = value;}} }
	public int  nNetworkMoneyOld { get { return _nNetworkMoneyOld   ; } set { if(value < 0){ _nNetworkMoneyOld = 0;}else{ _nNetworkMoneyOld = value;}} }
	
	/// <summary>
	/// Grade, previous grade and channel have no range check.
	/// </summary>
	public byte byGrade          { get { return _byGrade            ; } set { _byGrade             = value; } }
	public byte byGradeOld       { get { return _byGradeOld         ; } set { _byGradeOld          = value; } }
	public byte byChannel        { get { return _byChannel          ; } set { _byChannel           = value; } }
	public int  nPlusCoin        { get { return _nPlusCoin          ; } set { if(value < 0){ _nPlusCoin = 0;}else{ _nPlusCoin = value;}} }
}
