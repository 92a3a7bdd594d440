/// <summary>
/// Three character base states, Menu, Game and GameFever; Max is 3.
/// </summary>
public enum CharBaseIndex
{
    Menu,
    Game,
    GameFever,
    
    Max
};
