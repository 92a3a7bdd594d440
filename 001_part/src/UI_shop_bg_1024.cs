/// <summary>
/// A single-row table: row 0 is named SYMBOL_0, and Max equals one.
/// </summary>
public class UI_shop_bg_1024 {
#region shop_bg
	public static int[,] info = {
		{0, 768, 1024, 769,  0, 0}
	};
#endregion
	
	public enum Index {
		SYMBOL_0=0,
		
		Max
	}
}
