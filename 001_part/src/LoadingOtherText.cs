using System;
using System.IO;
using UnityEngine;
using System.Xml;

//====================================================
//로딩화면에서 보여줄 다른텍스트들.
//====================================================

public sealed class LoadingOtherText
{	
	/// <summary>
	/// Created when the type is first touched, so both XML assets are loaded only once.
	/// </summary>
	public static LoadingOtherText _instance = new LoadingOtherText();
	
	public static string[,] strMsg;
	public static string[,] strCoinName;
	
	// Rows of XML/othertext named by their users: the costume shop's hint when no item is
	// selected (the character shop shows row 1 in the same place), and the reward ad's message.
	public enum Index { Shop_SelectToView = 1 }
	public enum MsgIndex { PopupRewardAd1 = 9 }
	
	/// <summary>
	/// Two passes: the first counts TextInfo elements to size strMsg, the second fills it. Each
	/// Index must lie in 0..count-1, and every MyLanguage value used must be below 7.
	/// </summary>
	LoadingOtherText()
	{
		int i, j;
		int tmpIdx = 0;
		int msgCnt = 0;
		
		XmlTextReader reader, reader2, reader3;
		TextAsset asset = Resources.Load("XML/othertext", typeof(TextAsset)) as TextAsset;
		
		TextAsset asset2 = Resources.Load("XML/CoinNames", typeof(TextAsset)) as TextAsset;
		
		//==strMsg의 전체 갯수 알아내기.==
		reader = new XmlTextReader(new StringReader(asset.text));
		// With no resolver, the parser fetches no external entities or DTDs.
		reader.XmlResolver = null;
		//읽을 루트 접근
		reader.ReadStartElement ();
		
		//노드별로 읽어들임
		while (reader.Read())
        {
			if (reader.NodeType == XmlNodeType.Element && reader.Name == "TextInfo")
			{
				tmpIdx = int.Parse(reader.GetAttribute("Index"));
				msgCnt++;
			} 
		}
		//읽어들인 파일을 닫아준다
		reader.Close();
		
		// Rows are languages and columns are messages. For example, 40 TextInfo elements give
		// strMsg[7, 40].
		strMsg = new string[7, msgCnt];
		
		//문자열 변수 초기화
		for(i=0; i<7; i++)
			for(j=0; j<msgCnt; j++)
				strMsg[i, j] = string.Empty;
		
		//XML 컴퓨터 초기화 시키는 놈~
		reader2 = new XmlTextReader(new StringReader(asset.text));
		reader2.XmlResolver = null;
		//읽을 루트 접근
		reader2.ReadStartElement ();
		
		//노드별로 읽어들임
		while (reader2.Read())
        {
			if (reader2.NodeType == XmlNodeType.Element && reader2.Name == "TextInfo")
			{
				tmpIdx = int.Parse(reader2.GetAttribute("Index"));
				// A missing Text_ attribute yields null, which overwrites the empty string set
				// above.
				strMsg[(int)MyLanguage.English, tmpIdx] 	= reader2.GetAttribute("Text_EN");
				strMsg[(int)MyLanguage.Korean, tmpIdx] 	= reader2.GetAttribute("Text_KR");
				strMsg[(int)MyLanguage.French, tmpIdx] 		= reader2.GetAttribute("Text_FR");
				strMsg[(int)MyLanguage.German, tmpIdx] 	= reader2.GetAttribute("Text_DE");
				strMsg[(int)MyLanguage.Japan, tmpIdx]		= reader2.GetAttribute("Text_JP");
				strMsg[(int)MyLanguage.Chinese, tmpIdx] 	= reader2.GetAttribute("Text_CN");
				strMsg[(int)MyLanguage.ChineseOld, tmpIdx] = reader2.GetAttribute("Text_TW");
			} 
		}
		//읽어들인 파일을 닫아준다
		reader2.Close();
		
		
		// Coin names are fixed at 6 columns, so each Idx must be 0..5. Cells no NameInfo sets stay
		// null.
		strCoinName = new string[7, 6];
		reader3 = new XmlTextReader(new StringReader(asset2.text));
		reader3.XmlResolver = null;
		
		//읽을 루트 접근
		reader3.ReadStartElement ();
		
		//노드별로 읽어들임
		while (reader3.Read())
        {
			if (reader3.NodeType == XmlNodeType.Element && reader3.Name == "NameInfo")
			{
				tmpIdx = int.Parse(reader3.GetAttribute("Idx"));
				strCoinName[(int)MyLanguage.English, tmpIdx] 	= reader3.GetAttribute("Text_EN");
				strCoinName[(int)MyLanguage.Korean, tmpIdx] 	= reader3.GetAttribute("Text_KR");
				strCoinName[(int)MyLanguage.French, tmpIdx] 	= reader3.GetAttribute("Text_FR");
				strCoinName[(int)MyLanguage.German, tmpIdx] 	= reader3.GetAttribute("Text_DE");
				strCoinName[(int)MyLanguage.Japan, tmpIdx]		= reader3.GetAttribute("Text_JP");
				strCoinName[(int)MyLanguage.Chinese, tmpIdx] 	= reader3.GetAttribute("Text_CN");
				strCoinName[(int)MyLanguage.ChineseOld, tmpIdx] = reader3.GetAttribute("Text_TW");
			} 
		}
		//읽어들인 파일을 닫아준다
		reader3.Close();
	}
}
