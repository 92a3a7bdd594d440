/// <summary>
/// FriendInfo is 0. Max is 20, the number of popup kinds.
/// </summary>
public enum PopupSceneType
{
	FriendInfo,
	GameItemShop,
	GameMenu,
	ChannelSelect,
	AddFriend,
        Tutorial			,
	TitlePopup			,
	CoinShop			,
	Rank				,
	MissionPopup			,
	MissionCompletePopup		,
	Reward				,
        Notice				,
        BattleGameEffect		,
        SingleGameEffect        ,
        Ad                      ,
        RewardAd                ,
        DailyReward             ,
        BattleMission           ,
        BattleMissionComplete   ,
        Max,
        /// <summary>
        /// The hub's own window, opened by the hub plug-in rather than from a popup prefab.
        /// </summary>
        HubPopup
};
