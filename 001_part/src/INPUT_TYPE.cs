/// <summary>
/// Steps of the game tutorial (CPopupTutorialData.gameTutorialInputData). The four taps and the
/// character tap take the eTutorialInput value of the same number: LEFT is lane 0, RIGHT lane 1,
/// JUMP lane 2, POWER the cool item and SUPPORT the character. RULE steps show a popup instead.
/// </summary>
public enum INPUT_TYPE
{
    LEFT = (int)eTutorialInput.CurrentLine,
    RIGHT = (int)eTutorialInput.Col1,
    JUMP = (int)eTutorialInput.Col2,
    POWER = (int)eTutorialInput.CoolItemSkill,
    SUPPORT = (int)eTutorialInput.Character,
    RULE,
}
