/// <summary>
/// Three Tapjoy states, updating, done and error; MAX is 3.
/// </summary>
public enum TapjoyStatus
{
	TJC_STATUS_UPDATING,
	TJC_STATUS_DONE,
	TJC_STATUS_ERROR,
    TJC_STATUS_MAX
};
