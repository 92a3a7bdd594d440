/// <summary>
/// Battle mission rewards as CRewardBattleMission.type holds them: the gem reward is paid in the
/// network money that the coin reward carries.
/// </summary>
public static class eBattleMissionRewardType
{
	public const eRewardType GEM = eRewardType.Coin;
}
