/// <summary>
/// Codes the Tapjoy plug-in sends to TapjoyManager.TapjoyCallback. Any other value is a point
/// balance times 100, so the codes stay below 100.
/// </summary>
public enum CallbackType
{
    GETPOINTS = 1,
    FEATUREDAPP,
    SPENDPOINTS,
    AWARDPOINTS,
    CLOSE,
    GETPOINTS_FAILED,
    FEATUREDAPP_FAILED,
    SPENDPOINTS_FAILED,
    AWARDPOINTS_FAILED,
}
