/// <summary>
/// Rows of UI_tutorial_1 behind PopupBattleMissionComplete: the screen backdrop and the box.
/// </summary>
public enum eUIBox
{
    BG = (int)UI_tutorial_1.Index.BG_TUTORIAL,
    Box = (int)UI_tutorial_1.Index.TUTORIAL_BOX,
}
