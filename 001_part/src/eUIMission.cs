/// <summary>
/// Rows of UI_single_mission that PopupBattleMissionComplete shows for a cleared mission.
/// </summary>
public enum eUIMission
{
    ClearFlag = (int)UI_single_mission.Index.I_MISSION_CLEAR,
    BG = (int)UI_single_mission.Index.I_MISSION_BOX,
    Clear = (int)UI_single_mission.Index.I_CLEAR,
}
