/// <summary>
/// Names eleven popup elements starting with BG at 0, so Max equals 11.
/// </summary>
public class UI_popup {
	public enum Index {
		BG=0,
		YES,
		NO,
		OKAY,
		CANCEL,
		YES_PRESS,
		NO_PRESS,
		OKAY_PRESS,
		CANCEL_PRESS,
		SCR_BG,
		SCR,
		Max
	}
}
