public enum SceneType
{
    Title,
    MainMenu,
    GameNetWaitRoom,
    GameNetReadyRoom,
    Game,
    GameNetResult,
    Costume,
    GameSingleWaitRoom,
    GameSingleResult,
    InfoMenu,
    SingleMission,
    FreeVersionInfo,
    
    /// <summary>
    /// SceneTypeMax is 12, the count of scenes from Title at 0.
    /// </summary>
    SceneTypeMax,

    /// <summary>
    /// No scene: not one of the scene prefabs.
    /// </summary>
    None,
};
