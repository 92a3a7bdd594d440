public class UI_daily_00
{
	public static int[ , ] info =
	new int[ , ]
	{
		{ 1, 633, 948, 633, 0, 0 },
		{ 0, 958, 177, 324, 0, 0 },
		{ 357, 958, 176, 324, 0, 0 },
		{ 179, 958, 176, 324, 0, 0 },
		{ 535, 958, 176, 324, 0, 0 }
	};

	/// <summary>
	/// Max is 5, the row count; rows and members move together.
	/// </summary>
	public enum Index
	{
		BG_DAILY,
		BG_DAY_GRAY,
		BG_DAY_BLUE,
		BG_DAY_5,
		BG_TODAY,
		Max,

		/// <summary>
		/// Day frames by state as PopupDailyReward uses them: days still to come, days already
		/// received, today's, and the big fifth day.
		/// </summary>
		BG3 = BG_DAY_BLUE,
		BG3_A = BG_DAY_GRAY,
		BG3_GET = BG_TODAY,
		BG_BIG = BG_DAY_5
	}
}
