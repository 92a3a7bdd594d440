/// <summary>
/// Item ids of the balancing tables that CGame reads through CGameBalancing.GetData. Ids 0 to 12
/// mean the same in the single and the network table; the others belong to the table of their
/// mode. AttackLine is the first of five rows, read as AttackLine plus the block kinds added.
/// </summary>
public static class eBalancingDataIndex
{
	public const int InitBlockNum				= (int)CGameBalancing.SingleDataIndex.startBlockNum;
	public const int AddBlockLevel				= (int)CGameBalancing.SingleDataIndex.addingBlockLevel;
	public const int AddBlockNum				= (int)CGameBalancing.SingleDataIndex.addingBlockPerLevel;
	public const int MaxBlockNum				= (int)CGameBalancing.SingleDataIndex.maxBlockNum;
	public const int MakingBlockTime			= (int)CGameBalancing.SingleDataIndex.startBlockMakingTime;
	public const int BlockLevelInc				= (int)CGameBalancing.SingleDataIndex.incLevelBlockMakingTime;
	public const int IncBlockTime				= (int)CGameBalancing.SingleDataIndex.perLevelBlockMakingTime;
	public const int MaxBlockSpeed				= (int)CGameBalancing.SingleDataIndex.maxBlockMakingTime;
	public const int ProbOfMakingItemBlock		= (int)CGameBalancing.SingleDataIndex.totalMakingItemProb;
	public const int ProbOfMakingBadItemBlock	= (int)CGameBalancing.SingleDataIndex.makingBadItemProb;
	public const int LevelMakingBadItemBlock	= (int)CGameBalancing.SingleDataIndex.badItemAppearLevel;

	// Single mode: the time gauge and the fever gauge.
	public const int DecTime					= (int)CGameBalancing.SingleDataIndex.decStartGaugeRate;
	public const int TimeDec					= (int)CGameBalancing.SingleDataIndex.decGaugeLevel;
	public const int AddDecTimeSpeed			= (int)CGameBalancing.SingleDataIndex.decGaugeRatePerLevel;
	public const int MaxTimeDecSpeed			= (int)CGameBalancing.SingleDataIndex.maxGaugeRate;
	public const int IncTimeChangeAmount		= (int)CGameBalancing.SingleDataIndex.incDefaultGaugeAmount;
	public const int TimeInc					= (int)CGameBalancing.SingleDataIndex.incGaugeAmountLevel;
	public const int AddIncTimeAmount			= (int)CGameBalancing.SingleDataIndex.incGaugeAmountPerLevel;
	public const int MaxTimeIncAmount			= (int)CGameBalancing.SingleDataIndex.maxGaugeAmount;
	public const int MaxFever					= (int)CGameBalancing.SingleDataIndex.feverGaugeAmount;
	public const int FeverDuration				= (int)CGameBalancing.SingleDataIndex.feverGaugeRunTime;

	// Network mode: pops per level, slot gauge fill per combo depth, attack rows.
	public const int LevelClearType				= (int)CGameBalancing.NetDataIndex.levelUpBlockCount;
	public const int NumOfLevelUp				= (int)CGameBalancing.NetDataIndex.levelUpBlockIncLevel;
	public const int AddLevelClearBlock			= (int)CGameBalancing.NetDataIndex.levelUpBlockIncAmount;
	public const int MaxLevelClearBlock			= (int)CGameBalancing.NetDataIndex.levelUpBlockMax;
	public const int MinLevelClearBlock			= (int)CGameBalancing.NetDataIndex.levelUpBlockMin;
	public const int FillGauge0					= (int)CGameBalancing.NetDataIndex.slotItemGauge0;
	public const int FillGauge1					= (int)CGameBalancing.NetDataIndex.slotItemGauge1;
	public const int FillGauge2					= (int)CGameBalancing.NetDataIndex.slotItemGauge2;
	public const int AttackLine					= (int)CGameBalancing.NetDataIndex.usingAttackCombo1;
}
