/// <summary>
/// Two character base animation slots, Stop and Move; Max is 2.
/// </summary>
public enum CharBaseAniIndex
{
	Stop,		
	Move,
	
	
	Max
};
