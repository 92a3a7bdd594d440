/// <summary>
/// Serializable list of eleven background music tracks, Menu through Shop; Max is 11.
/// </summary>
[System.Serializable]
public enum SoundBGMIndex
{
    Menu,
    Game,
    GameFever,
    GameDanger,
    GameWin,
    GameLose,
    GameOverSingle,
    ReadyRoom,
    Title,
    Loading,
    Shop,
	
    Max
}
