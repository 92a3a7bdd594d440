/// <summary>
/// Pairs a 50-row table of six integers for the rank screen with an enum that names each row by
/// position. Index.Max is 50, the row count. Order is the only link between them, so a row added to
/// info needs an Index entry at the same place. A name always means the row at its number: row 4 is
/// B_LOCAL and row 10 is B_GLOBAL.
/// </summary>
public class UI_rank {
#region t_rank
	/// <summary>
	/// Every row ends in two zeros. Glyph rows sit side by side. The ten N_RANK rows share a second
	/// value of 650 and a fourth of 28, while their third value ranges from 13 to 22. The five
	/// GRADE rows are 35 and 37 in their third and fourth values, and their first value steps by
	/// 37.
	/// </summary>
	public static int[,] info = {
    { 1, 613, 930, 613,  0, 0},
		{ 933, 57, 57, 57,  0, 0},
		{ 933, 114, 57, 57,  0, 0},
		{ 992, 36, 8, 36,  0, 0},
		{ 231, 736, 246, 77,  0, 0},		//4 rank global button
		{ 231, 814, 246, 77,  0, 0},		//5 rank global B_GLOBAL_CHANGE
		{ 479, 736, 246, 77,  0, 0},		//6 single
		{ 479, 814, 246, 77,  0, 0},		//7 single B_SINGLE_CHANGE
		{ 727, 698, 246, 77,  0, 0},		//8 score_attack button
		{ 727, 776, 246, 77,  0, 0},		//9 score_attack button B_BATTLE_CHANGE
		{ 1, 800, 170, 71,  0, 0},		//10	989.2.1 BOARD 1024 X 1024
		{ 1, 872, 170, 71,  0, 0},		//11	989.2.2 BOARD 1024 X 1024
		{ 571, 886, 170, 71,  0, 0},
		{ 743, 886, 170, 71,  0, 0},
		{ 1, 678, 78, 24,  0, 0},		//14 rank title
		{ 81, 678, 148, 24,  0, 0},
		{ 1, 703, 198, 24,  0, 0},
		{ 1, 728, 98, 24,  0, 0},
		{ 101, 728, 38, 24,  0, 0},
		{ 141, 728, 68, 24,  0, 0},
		{ 1, 650, 22, 28,  0, 0},		//20 number
		{ 25, 650, 13, 28,  0, 0},
		{ 40, 650, 20, 28,  0, 0},
		{ 62, 650, 20, 28,  0, 0},
		{ 84, 650, 20, 28,  0, 0},
		{ 106, 650, 18, 28,  0, 0},
		{ 126,650, 17, 28,  0, 0},
		{ 145, 650, 18, 28,  0, 0},
		{ 165, 650, 18, 28,  0, 0},//28 number
		{ 185, 650, 18, 28,  0, 0},
		{ 450, 658, 35, 37,  0, 0},		//30 grade
		{ 487, 658, 35, 37,  0, 0},
		{ 524, 658, 35, 37,  0, 0},
		{ 561, 658, 35, 37,  0, 0},
		{ 598, 658, 35, 37,  0, 0},
		{ 173, 886, 197, 71,  0, 0},		//35 Y achievements button
		{ 372, 886, 197, 71,  0, 0},		//36(0)
		{ 205, 653, 25, 31,  0, 0},		//37 num_mine
		{ 232, 653, 18, 31,  0, 0},
		{ 252, 653, 24, 31,  0, 0},
		{ 278, 653, 23, 31,  0, 0},
		{ 303, 653, 24, 31,  0, 0},
		{ 329, 653, 21, 31,  0, 0},
		{ 353, 653, 22, 31,  0, 0},
		{ 377, 653, 22, 31,  0, 0},
		{ 400, 653, 23, 31,  0, 0},//45 num_mine
		{ 425, 653, 23, 31,  0, 0},
		{ 1,  621, 801, 7,  0, 0},
		{ 1, 959, 170, 71,  0, 0},		// 48 618.7.1 credit button
		{ 173, 959, 170, 71,  0, 0},	// 49 618.7.2 credit button MOVE
	};
#endregion t_rank
	public enum Index {
		BOARD = 0,
		B_PAUSE,
		B_CHANGE_PAUSE,
		B_SCROLL,
		B_LOCAL,
		B_LOCAL_CHANGE,
		B_SINGLE,
		B_SINGLE_CHANGE,
		B_BATTLE,
		B_BATTLE_CANGE,
		B_GLOBAL,
		B_GLOBAL_CHANGE,
		B_FRIENDS,
		B_FRIENDS_CHANGE,
		I_RANK,
		I_NICKNAME,
		I_LEGENDPOINT,
		I_SCORE,
		I_LV,
		I_DATE,
		/// <summary>
		/// N_RANK_0 is row 20 and the digits run to N_RANK_9 at row 29, so digit d is row 20 + d.
		/// For 7 that is row 27, {145, 650, 18, 28, 0, 0}.
		/// </summary>
		N_RANK_0,
		N_RANK_1,
		N_RANK_2,
		N_RANK_3,
		N_RANK_4,
		N_RANK_5,
		N_RANK_6,
		N_RANK_7,
		N_RANK_8,
		N_RANK_9,
		GRADE_SKULL,
		GRADE_SILVER,
		GRADE_GOLD,
		GRADE_SPECIAL,
		GRADE_CROWN,
		B_COUNTRY,
		B_COUNTRY_CHANGE,
		/// <summary>
		/// N_MINE_0 to N_MINE_9 are rows 37 to 46, a second digit set whose fourth value is 31.
		/// N_MINE_2 is row 39, {252, 653, 24, 31, 0, 0}.
		/// </summary>
		N_MINE_0,
		N_MINE_1,
		N_MINE_2,
		N_MINE_3,
		N_MINE_4,
		N_MINE_5,
		N_MINE_6,
		N_MINE_7,
		N_MINE_8,
		N_MINE_9,
		I_LINE,
		B_GAMECENTER,
		B_GAMECENTER_CHANGE,
		Max
	}
}
