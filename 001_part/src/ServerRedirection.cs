/*
 * Looks up which game server to connect to when the scene starts. Start picks the live or test
 * redirect address from the application type, adds app id, hub user id, version and language as
 * query parameters, reads the XML reply, and passes the result code, message, IP and port to
 * CNetInfo. The current scene object then gets RecvCheckGameServerFail if anything throws, and
 * RecvCheckGameServer in every case.
 */
using UnityEngine;
using System;
using System.Xml;


public class ServerRedirection : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		string url = string.Empty;
		if(Document.appType == eApplicationType.TestServer_iPhone_Stroe || Document.appType == eApplicationType.TestServer_iPhone_Free)
		{
			url = "http://redirect.example/game/puzzlefamilyvs/api/dev/redirect.c2s?";
		}
		else if(Document.appType == eApplicationType.RealServer_iPhone_Paid || Document.appType == eApplicationType.RealServer_iPhone_Free)
		{
			url = "http://redirect.example/game/puzzlefamilyvs/api/redirect.c2s?";
		}
		else
		{
			if(Document.IsTestServer())
				url = "http://redirect.example/game/puzzlefamilyvs/api/dev/redirect.c2s?";
			else if(!Document.IsTestServer())
				url = "http://redirect.example/game/puzzlefamilyvs/api/redirect.c2s?";
			else
				url = "http://redirect.example/game/puzzlefamilyvs/api/dev/redirect.c2s?";
		}
		
		url += "appid=" + CNetInfo.GetAppId() + "&";
		url += "uid=" + SaveData.myInfo.nHubUID.ToString() + "&";
		url += "ver=" + CNetInfo.GetAppVersion() + "&"; 
		
		// Languages not listed fall back to English.
		switch(Document.currentLanguage)
		{
		case eLanguageType.KR: url += "lang=kr"; break;
		case eLanguageType.EN: url += "lang=en"; break;
			
		case eLanguageType.FR: url += "lang=fr"; break;
		case eLanguageType.DE: url += "lang=de"; break;
			
		case eLanguageType.JP: url += "lang=jp"; break;
		case eLanguageType.CN: url += "lang=cn"; break;
		case eLanguageType.TW: url += "lang=tw"; break;
		default: url += "lang=en"; break;
		}
		
		
		

		
       	int resCode = 0;
		bool result = false;
		string resMsg = string.Empty;
		int serverIndex = 0;
		string serverIp = string.Empty;
		int serverPort = 0;
		
		try
		{
		// XmlTextReader given a URL fetches the reply itself, so Start waits on the network before
		// the scene continues.
		XmlTextReader reader = new XmlTextReader(url);
		reader.DtdProcessing = DtdProcessing.Ignore;
	    while (reader.Read()) 
		{
	        if (reader.NodeType == XmlNodeType.Element) 
			{
				if(reader.Name.Equals("code"))
				{
					resCode = reader.ReadElementContentAsInt();
				}
				else if(reader.Name.Equals("msg"))
				{
					resMsg = reader.ReadElementContentAsString();
				}
				else if(reader.Name.Equals("server_index"))
				{
					serverIndex = reader.ReadElementContentAsInt();
				}
				else if(reader.Name.Equals("servers"))
				{
					// serverIndex is set while streaming, so server_index must come before servers
					// in the reply, otherwise the entry with index 0 is chosen. Within a matching
					// entry, ip and port are read only if they are the next elements after index.
					XmlReader readerList = reader.ReadSubtree();
					
					while(readerList.Read())
					{
						if(readerList.Name.Equals("index"))
						{
							int index = readerList.ReadElementContentAsInt();
							if(index == serverIndex)
							{
								readerList.MoveToContent();
								if(readerList.Name.Equals("ip"))
								{
									serverIp = readerList.ReadElementContentAsString();
								}
								
								readerList.MoveToContent();
								if(readerList.Name.Equals("port"))
								{
									serverPort = readerList.ReadElementContentAsInt();
								}
							}
						}
					}
					
					readerList.Close();
				}
			}
		}
		reader.Close();
		
		
		// Only code 0 counts as success; the message, IP and port are passed on either way.
		if(resCode == 0) // 0은 성공
		{
			result = true;
		}
		
		CNetInfo.SetGameServerInfo(result, resMsg, serverIp, serverPort);
		
		}catch(Exception)
		{
			SceneManager.script.objCurrentSC.SendMessage("RecvCheckGameServerFail");
		}
		
		SceneManager.script.objCurrentSC.SendMessage("RecvCheckGameServer");
	}
}
