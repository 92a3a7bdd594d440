/*
 * Defines named integer result codes: 0 for success and a distinct negative value from -1 to -81
 * for each failure. They are static readonly fields rather than const, so they are set when the
 * class initializes. That means they cannot serve as case labels in a switch and must be compared
 * with == or if chains.
 */
using UnityEngine;

public class WrpError {
	/// <summary>
	/// Success is the only non-negative code, so a check for a result below zero catches every
	/// failure listed here.
	/// </summary>
	public static readonly int M_E_SUCCESS 				= 0;
	public static readonly int M_E_ERROR 				= -1;
	
	/// <summary>
	/// From here each code is one below the previous, with no gaps or repeats through -81, so a new
	/// code added at the end would take -82 to stay distinct.
	/// </summary>
	public static readonly int M_E_BADFD				= -2;
	public static readonly int M_E_BADFILENAME			= -3;
	public static readonly int M_E_BADSEEKPOS 			= -4;
	public static readonly int M_E_EXIST				= -5;
	public static readonly int M_E_BADFORMAT			= -6;
	public static readonly int M_E_INPROGRESS			= -7;
	public static readonly int M_E_INUSE				= -8;
	public static readonly int M_E_INVALID				= -9;
	public static readonly int M_E_ISCONN				= -10;
	public static readonly int M_E_LONGNAME				= -11;
	public static readonly int M_E_NOENT				= -12;
	public static readonly int M_E_NOSPACE				= -13;
	public static readonly int M_E_NOTCONN				= -14;
	public static readonly int M_E_NOTEMPTY				= -15;
	public static readonly int M_E_NOTSUP				= -16;
	public static readonly int M_E_NOMEMORY 			= -17;
	public static readonly int M_E_SHORTBUF				= -18;
	public static readonly int M_E_WOULDBLOCK			= -19;
	public static readonly int M_E_TIMEOUT				= -20;
	public static readonly int M_E_DATABIG				= -21;
	public static readonly int M_E_BADRECID				= -22;
	public static readonly int M_E_EOF					= -23;
	public static readonly int M_E_ACCESS				= -24;
	
	/// <summary>
	/// The blank lines only group the codes, and the numbering runs on unbroken across them, from
	/// -24 to -25 here.
	/// </summary>
	public static readonly int M_E_INVALIDHANDLE		= -25;
	public static readonly int M_E_INVALIDSYSOP			= -26;
	public static readonly int M_E_NOTCHANGE			= -27;
	public static readonly int M_E_NOTEXIST				= -28;
	public static readonly int M_E_UNLOCK				= -29;
	public static readonly int M_E_LOCK					= -30;
	public static readonly int M_E_HASNOUID				= -31;
	public static readonly int M_E_NOLIMIT				= -32;
	public static readonly int M_E_ALREADYEXISTEVENT	= -33;
	public static readonly int M_E_PLTEXIT				= -34;
	public static readonly int M_E_INSUFSPACE			= -35;
	public static readonly int M_E_ACCESSDENY			= -36;
	public static readonly int M_E_DUPNAME				= -37;
	public static readonly int M_E_INVALIDSTATUS		= -38;
	public static readonly int M_E_NORES				= -39;
	public static readonly int M_E_PLOCK				= -40;
	
	public static readonly int M_E_GLOCK				= -41;
	public static readonly int M_E_INCORRECTPASSWORD	= -42;
	public static readonly int M_E_INVALIDRESGROUP		= -43;
	public static readonly int M_E_INVALIDTERMRES		= -44;
	public static readonly int M_E_NOTFITSIZE			= -45;
	public static readonly int M_E_NOTSUPPORTGLOCK		= -46;
	public static readonly int M_E_NOTSUPPORTLOCK		= -47;
	public static readonly int M_E_NOTSUPPORTCBELL		= -48;
	public static readonly int M_E_INVALIDFORMAT		= -49;
	public static readonly int M_E_TOOMANYPARAM			= -50;
	public static readonly int M_E_NOTSCALE				= -51;
	public static readonly int M_E_NETCLOSE				= -52;
	public static readonly int M_E_SOCKETCLOSE			= -53;
	public static readonly int M_E_NOFRAME				= -54;
	public static readonly int M_E_NOTSUPPORTPLOCK		= -55;
	public static readonly int M_E_NOTACTIVE			= -56;
	public static readonly int M_E_NETMODECHANGE		= -57;
	public static readonly int M_E_INVALIDSOURCE		= -58;
	public static readonly int M_E_NOTRESIZE			= -59;
	public static readonly int M_E_DEVCLOSE				= -60;
	public static readonly int M_E_OEMERROR				= -61;
	public static readonly int M_E_NOTSUPPORTTYPE		= -62;
	public static readonly int M_E_NOTFOUND				= -63;
	public static readonly int M_E_GETPROV				= -64;
	public static readonly int M_E_INVALIDDATA			= -65;
	public static readonly int M_E_MAXCOUNT				= -66;
	public static readonly int M_E_NODEVICE				= -67;
	/// <summary>
	/// The three INUSE_BY variants share the INUSE prefix but have their own values, -68 to -70,
	/// apart from M_E_INUSE at -8.
	/// </summary>
	public static readonly int M_E_INUSE_BY_MSASSITED	= -68;
	public static readonly int M_E_INUSE_BY_MSBASED		= -69;
	public static readonly int M_E_INUSE_BY_CELLBASED	= -70;
	public static readonly int M_E_NODELETE				= -71;
	public static readonly int M_E_NOTSUPPORTMETHOD		= -72;
	public static readonly int M_E_EXPIREDDATA			= -73;
	public static readonly int M_E_AUTHENTICATE			= -74;
	public static readonly int M_E_NETMODEREADY			= -75;
	
	/// <summary>
	/// The last block, -76 to -81, continues the run, and M_E_BAD_DOMAIN at -81 is the lowest code.
	/// </summary>
	public static readonly int M_E_UNCOMPRESS			= -76;
	public static readonly int M_E_BAD_DCF_INFORM		= -77;
	public static readonly int M_E_DATE_EXPIRED			= -78;
	public static readonly int M_E_DEVICE_NOT_REGISTERED = -79;
	public static readonly int M_E_INVALID_OWNERSHIP	= -80;
	public static readonly int M_E_BAD_DOMAIN			= -81;
}
