/// <summary>
/// Success is 0, the default value. Max is 4.
/// </summary>
public enum GalrarexHubStatus
{
	Success,			//성공플래그
	LoginSuccess,		//로그인 성공
	LoginFail,			//로그인 실패
	LoginIsConn,		//로그인 중
	
	//----------------------
	Max
	
}; 
