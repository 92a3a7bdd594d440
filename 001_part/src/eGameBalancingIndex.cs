/// <summary>
/// Balancing ids read by CBoard; the id means the same in the single and the network table.
/// </summary>
public static class eGameBalancingIndex
{
	/// <summary>
	/// Seconds a bad item block counts down before it turns into an X block.
	/// </summary>
	public const int BadItemRunningTime = (int)CGameBalancing.NetDataIndex.badItemWaitInterval;
}
