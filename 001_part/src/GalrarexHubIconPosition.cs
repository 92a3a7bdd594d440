/// <summary>
/// Icon rotations with values 0, 1, 2 and 4. Max follows CCW_270, so it is 5, not 4.
/// </summary>
public enum GalrarexHubIconPosition
{
	CCW_0    = 0,
	CCW_90   = 1,
	CCW_180  = 2,
	CCW_270  = 4,
	
	//--------------------------------------------------------------------------
	Max
	
};
