/// <summary>
/// Five rows of six integers, named in order by Index from B_MISSION at 0; Max equals five.
/// </summary>
public class UI_room_mission {
	
	public static int[,] info = {
		{ 1, 107, 133, 107, 0, 0},
		{ 1, 215, 133, 107, 0, 0},
		{ 136, 24, 17, 24, 0, 0},
		{ 154, 24, 17, 24, 0, 0},
		{ 173, 24, 17, 24, 0, 0}
	};
	
	public enum Index {
		B_MISSION = 0,
		B_MISSION_CHANGE,
		T_MISSION_1,
		T_MISSION_2,
		T_MISSION_3,
		Max
	}
}
