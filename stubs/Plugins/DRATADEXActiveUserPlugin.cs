// Stand-in for the DRATADEX active-user plug-in (user agreement and app version check): nothing is
// shown; start() takes the agreement as given and answers the version check callback.
public class DRATADEXActiveUserPlugin
{
	string m_callbackObject;
	string m_callbackMethod;

	public string getVersion()
	{
		return "stand-in";
	}

	// The agreement screen is not shown; start() goes on as if it were accepted.
	public void setEnableUserAgreeUI()
	{
	}

	public void setAppVersionCheckCallback(string gameObjectName, string method)
	{
		m_callbackObject = gameObjectName;
		m_callbackMethod = method;
	}

	// The callback is "text|url" of a newer version in the store; the stand-in store has none, so both are empty.
	public void start()
	{
		UnityPlayer.UnitySendMessage(m_callbackObject, m_callbackMethod, "|");
	}

	// Without a newer version there is no dialog.
	public void showAppVersionCheckDialog()
	{
	}
}
