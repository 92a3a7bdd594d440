// Stand-in for the C2S Tapjoy plug-in (offer wall and virtual currency): nothing is shown, the
// currency balance is kept in memory, and each call's outcome goes to the notifier as a code.
using UnityEngine;

public class C2STapjoyPlugin
{
	// The codes TapjoyManager.TapjoyCallback tells apart (CallbackType), numbered from 1 in its order.
	const int GETPOINTS = 1;
	const int SPENDPOINTS = 3;
	const int AWARDPOINTS = 4;
	const int CLOSE = 5;
	const int GETPOINTS_FAILED = 6;
	const int FEATUREDAPP_FAILED = 7;
	const int SPENDPOINTS_FAILED = 8;
	const int AWARDPOINTS_FAILED = 9;

	string m_notifierObject;
	string m_notifierMethod;
	string m_userId;
	string m_appId;
	bool m_connected;
	int m_points;

	public string getVersion()
	{
		return "stand-in";
	}

	public void setNotifier(string gameObjectName, string method)
	{
		m_notifierObject = gameObjectName;
		m_notifierMethod = method;
	}

	public void setUserID(string userId)
	{
		m_userId = userId;
	}

	public void setConnectInfo(string appId, string secretKey)
	{
		m_appId = appId;
	}

	public void tapjoyConnect()
	{
		m_connected = true;
		Debug.Log("Tapjoy connected: app " + m_appId + ", user " + m_userId);
	}

	// The offer wall closes at once: no offer is taken.
	public void showOffers()
	{
		Notify(CLOSE);
	}

	public void getFeaturedApp()
	{
		Notify(FEATUREDAPP_FAILED);
	}

	public void getPoints()
	{
		Notify(m_connected ? GETPOINTS : GETPOINTS_FAILED);
	}

	public void spendPoints(int points)
	{
		if (!m_connected || m_points < points)
		{
			Notify(SPENDPOINTS_FAILED);
			return;
		}
		m_points -= points;
		Notify(SPENDPOINTS);
	}

	public void awardPoints(int points)
	{
		if (!m_connected)
		{
			Notify(AWARDPOINTS_FAILED);
			return;
		}
		m_points += points;
		Notify(AWARDPOINTS);
	}

	public void pause()
	{
	}

	public void resume()
	{
	}

	void Notify(int code)
	{
		UnityPlayer.UnitySendMessage(m_notifierObject, m_notifierMethod, code.ToString());
	}
}
