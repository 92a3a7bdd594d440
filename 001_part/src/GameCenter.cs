using UnityEngine;
using System.Runtime.InteropServices;

public sealed class GameCenter {

	private GameCenter()
	{
	}

	public static GameCenter _instance = new GameCenter();

    	public static string GAMECENTER_LEADERBOARD_POINTS = "points";
    	public static string GAMECENTER_LEADERBOARD_SCORE = "score";
    	public static string GAMECENTER_LEADERBOARD_LEVEL = "level";
    	public static string GAMECENTER_LEADERBOARD_COMBO = "combo";

	public static string GAMECENTER_ACHIEVEMENT = "mission";

	public static string GAMECENTER_APPID
	{
		get
		{
		    if(Document.appType == eApplicationType.RealServer_iPhone_Paid
		       || Document.appType == eApplicationType.TestServer)
			return "com.galrarex.puzzlefamilyvs.normal.paidfull.apple.global.ios.universal.";

		    return "com.galrarex.puzzlefamilyvs.normal.freefull.apple.global.ios.universal.";
		}
	}
	
	[DllImport("__Internal", EntryPoint="GameCenter_Start")]
	extern private static void GameCenter_Start();
	public static void Start()
	{
	}
	
	//게임센터 장착 여부 확인 1:true 0:false
	[DllImport("__Internal", EntryPoint="GameCenter_IsAvail")]
	extern private static int GameCenter_IsAvail();
	public static bool IsAvailableGameCenter()
	{
		return false;
	}
	
	//업적값 전송, 달성 시 달성 UI창 보임
	[DllImport("__Internal", EntryPoint="GameCenter_ReportAchievement")]
	extern private static void GameCenter_ReportAchievement(string name);
	public static void ReportAchievement(string name)
	{
#if UNITY_IPHONE
		if(IsAvailableGameCenter())
			GameCenter_ReportAchievement(name);
#endif
	}
	
	//업적창 열기 Native View 띄우기
	[DllImport("__Internal", EntryPoint="GameCenter_ShowAchievementUI")]
	extern private static void GameCenter_ShowAchievementUI();
	public static void ShowAchievementUI()
	{
#if UNITY_IPHONE
		if(IsAvailableGameCenter())
			GameCenter_ShowAchievementUI();
#endif
	}
	
	//리더보드 받기 UI X
	[DllImport("__Internal", EntryPoint="GameCenter_ReportLeaderboard")]
	extern private static void GameCenter_ReportLeaderboard(string name, int data);
	public static void ReportLeaderboard(string name, int data)
	{
#if UNITY_IPHONE
		if(IsAvailableGameCenter())
			GameCenter_ReportLeaderboard(name, data);
#endif
	}
	
	//리스트창 열기 Native View 띄우기
    [DllImport ("__Internal", EntryPoint="GameCenter_ShowLeaderboard")]
    extern private static void GameCenter_ShowLeaderboard(string name);
    public static void ShowLeaderboard(string name)
    {
    }

    [DllImport ("__Internal", EntryPoint="GameCenter_AppleDestroy")]
    extern private static void GameCenter_AppleDestroy();
    public static void AppleDestroy()
    {
    }
}
