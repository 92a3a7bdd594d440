// Stand-in for the C2S Tapjoy plug-in (offer wall and virtual currency): nothing is shown, the
// currency balance is kept in memory, and each call's outcome goes to the notifier as a code.
// An offer taken on the wall is paid as Tapjoy's server does it: a currency callback to the game's
// server (http://offers.example/offer_credit?snuid=USERID&currency=N, through the proxy setting of
// the run) for the user set by setUserID.
using System.Net.Http;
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

	// Set by a test only: the next offer wall shown has an offer of that many coins taken.
	public static int TakeOfferForTest;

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

	// The offer wall closes at once, after the offer a test set up is taken.
	public void showOffers()
	{
		if (TakeOfferForTest > 0)
		{
			using (HttpClient http = new HttpClient())
				http.GetAsync("http://offers.example/offer_credit?snuid=" + m_userId + "&currency=" + TakeOfferForTest).Wait();
			TakeOfferForTest = 0;
		}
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
