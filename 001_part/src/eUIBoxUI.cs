/// <summary>
/// Rows of UI_tutorial_0 on PopupBattleMissionComplete's box: the congratulation title, the corner
/// button (its pressed row is the next one) and the frame the reward is drawn in.
/// </summary>
public enum eUIBoxUI
{
    CongFlag = (int)UI_tutorial_0.Index.CONGRATULATION,
    Button = (int)UI_tutorial_0.Index.B_NEXT,
    CostumeBG = (int)UI_tutorial_0.Index.CONGRATULATION_I,
}
