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
		Max
	}
}
