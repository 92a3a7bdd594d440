/// <summary>
/// Seven character item parts, Hair through Face at 0 to 6; Max is 7.
/// </summary>
public enum CharItemPartIndex
{
    Hair,
    HairAcc,
    FaceAcc,
    HandR,
    HandL,
    Body,
    Face,	
    
    Max
};
