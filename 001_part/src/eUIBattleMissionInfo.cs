/// <summary>
/// Rows of UI_battle_mission_01: the first mission image (a mission type is added to it) and the
/// gem reward image.
/// </summary>
public enum eUIBattleMissionInfo
{
    MinMission = (int)UI_battle_mission_01.Index.I_mission_00,
    ReceiveGem = (int)UI_battle_mission_01.Index.I_COIN,
}
