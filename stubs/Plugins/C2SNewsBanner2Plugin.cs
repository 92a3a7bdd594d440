// Stand-in for the C2S NewsBanner2 plug-in (news banner) and the C2SGPGSPlugin and C2SPushPlugin
// namespaces of the same SDK family, of which the game names only the namespaces. No banner is shown:
// show() finds no news and tells the notifier the banner closed.
namespace C2SNewsBanner2SKD
{
	public class C2SNewsBanner2Plugin
	{
		string m_notifierObject;
		string m_notifierMethod;

		public void init(int position, int orientation, int offset)
		{
		}

		public string getVersion()
		{
			return "stand-in";
		}

		public void setNotifier(string gameObjectName, string method)
		{
			m_notifierObject = gameObjectName;
			m_notifierMethod = method;
		}

		public void show()
		{
			UnityPlayer.UnitySendMessage(m_notifierObject, m_notifierMethod, "close");
		}

		public void hide()
		{
		}

		public void suspend()
		{
		}

		public void resume()
		{
		}

		public void destroy()
		{
		}
	}
}

namespace C2SGPGSPlugin
{
	public static class C2SGPGS
	{
	}
}

namespace C2SPushPlugin
{
	public static class C2SPush
	{
	}
}
