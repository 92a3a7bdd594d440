/*
 * Reads game balancing tables from an XML text asset that Unity's Resources.Load finds by the path
 * held in the instance, and copies element attributes into arrays the caller passes in. Every
 * loader follows the same steps: load the asset, wrap its text in an XmlTextReader with no
 * resolver, step past the root start tag, then visit every element and act only on one element
 * name. That element's id attribute picks the array slot. Nothing is cached, so each call reads
 * the whole file again, and the caller must size and prepare the arrays first. Changing
 * strFilePath between calls lets one instance read several files.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class XmlBalancing
{
	/// <summary>
	/// Resources-relative asset path, without file extension as Resources.Load expects; every
	/// method reads it afresh, so a change through strFilePath affects the next call only.
	/// </summary>
	private string _strFilePath;
	
	public XmlBalancing(string url)
	{
		_strFilePath = url;
	}
	
	public string strFilePath
	{
		get{ return _strFilePath;}
		set{_strFilePath = value;}
	}
	
	/// <summary>
	/// Writes one integer column, named by strIndex, of each Item element into data[j,k,id+1]. j is
	/// only ever set to 0, so only the first plane of the first dimension is filled. k is 0 for
	/// mode "Single" and 1 for any other value, including a missing mode attribute, which compares
	/// as null. Items take the k of the latest GameMode element before them, or 0 if none came yet.
	/// Ids are shifted by one: id 3 lands in slot 4 and slot 0 is never written.
	/// </summary>
	public void LoadItemBlockData(ref int[,,] data, string strIndex)
	{
		int i = 0, j = 0, k = 0;
		
		// Resources.Load returns null when no TextAsset exists at the path, and reading .text then
		// throws a NullReferenceException.
		TextAsset newsXmlFile = (TextAsset)Resources.Load(strFilePath, typeof(TextAsset));
		XmlTextReader xmlTextReader = new XmlTextReader( new StringReader( newsXmlFile.text));
		// A null resolver keeps the reader from fetching external DTDs or entities named in the
		// text.
		xmlTextReader.XmlResolver = null;
		
		// Moves past the root start tag, so the loop below never tests the root itself; this
		// throws an XmlException if the content does not start with an element.
		xmlTextReader.ReadStartElement();
		while (xmlTextReader.Read())
		{
			// Only start and empty-element tags match; end tags, text and comments are skipped.
			// GetAttribute returns null for a missing attribute, and int.Parse then throws an
			// ArgumentNullException.
			if (xmlTextReader.NodeType == XmlNodeType.Element)
			{
				if (xmlTextReader.Name == "GameType")
				{
					string strTemp = xmlTextReader.GetAttribute("type");
					if (strTemp == "Arrange3")
					{
						j = 0;
					}
				}
				else if (xmlTextReader.Name == "GameMode")
				{
					string strTemp = xmlTextReader.GetAttribute("mode");
					
					if (strTemp == "Single")
					{
						k = 0;
					}
					else
					{
						k = 1;
					}
				}
				else if (xmlTextReader.Name == "Item")
				{
					i = int.Parse(xmlTextReader.GetAttribute("id"));
					// The third index must be at least id+2 in size, so id 9 needs a length of 11.
					data[j,k,i+1] = int.Parse(xmlTextReader.GetAttribute(strIndex));
				}
			}
		}
		
		xmlTextReader.Close();
	}
	
	/// <summary>
	/// Fills row slotItemId of itemInfo with columns 0 to 3 and 5 to 9; column 4 is not touched and
	/// keeps whatever the caller put there. The three strings in statisticData may be null when
	/// their attributes are absent, since GetAttribute is not parsed for them.
	/// </summary>
	public void LoadSlotItemData(ref int[,] itemInfo, ref string[,] statisticData)
	{
		int i = 0;
		
		TextAsset newsXmlFile = (TextAsset)Resources.Load(strFilePath, typeof(TextAsset));
		XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(newsXmlFile.text));
		xmlTextReader.XmlResolver = null;
		
		xmlTextReader.ReadStartElement();
		while (xmlTextReader.Read())
		{
			if (xmlTextReader.NodeType == XmlNodeType.Element)
			{
				if (xmlTextReader.Name == "ItemInfo")
				{
					i = int.Parse(xmlTextReader.GetAttribute("slotItemId"));					
					itemInfo[i,0] = int.Parse(xmlTextReader.GetAttribute("imageId"));	
					itemInfo[i,1] = int.Parse(xmlTextReader.GetAttribute("target"));	
					itemInfo[i,2] = int.Parse(xmlTextReader.GetAttribute("gauge"));	
					itemInfo[i,3] = int.Parse(xmlTextReader.GetAttribute("duration"));
					itemInfo[i,5] = int.Parse(xmlTextReader.GetAttribute("pricetype"));
					itemInfo[i,6] = int.Parse(xmlTextReader.GetAttribute("price"));	
					itemInfo[i,7] = int.Parse(xmlTextReader.GetAttribute("quantity"));
					itemInfo[i,8] = int.Parse(xmlTextReader.GetAttribute("eventType"));
					itemInfo[i,9] = int.Parse(xmlTextReader.GetAttribute("infinity"));

					statisticData[i, 0] = xmlTextReader.GetAttribute("EventName");
					statisticData[i, 1] = xmlTextReader.GetAttribute("ParamValue");
					statisticData[i, 2] = xmlTextReader.GetAttribute("ParamName");	
				}
			}
		}
		
		xmlTextReader.Close();
	}
	
	/// <summary>
	/// Text arrays here are indexed [language, slotItemId], the reverse of itemInfo's [id, column],
	/// so they need at least seven rows. The row order follows the attribute suffixes: 0 KR, 1 EN,
	/// 2 FR, 3 DE, 4 JP, 5 CN, 6 TW. The same order is used by every loader below.
	/// </summary>
	public void LoadDescription(ref string[,] description1, ref string[,] description2)
	{
		int i = 0;
		
		TextAsset newsXmlFile = (TextAsset)Resources.Load(strFilePath, typeof(TextAsset));
		XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(newsXmlFile.text));
		xmlTextReader.XmlResolver = null;
		
		xmlTextReader.ReadStartElement();
		while (xmlTextReader.Read())
		{
			if (xmlTextReader.NodeType == XmlNodeType.Element)
			{	
				if (xmlTextReader.Name == "ItemInfoD")
				{
					i = int.Parse(xmlTextReader.GetAttribute("slotItemId"));					
					description1[1,i] = xmlTextReader.GetAttribute("Text_EN1");
					description2[1,i] = xmlTextReader.GetAttribute("Text_EN2");
					description1[0,i] = xmlTextReader.GetAttribute("Text_KR1");
					description2[0,i] = xmlTextReader.GetAttribute("Text_KR2");
					description1[2,i] = xmlTextReader.GetAttribute("Text_FR1");
					description2[2,i] = xmlTextReader.GetAttribute("Text_FR2");
					description1[3,i] = xmlTextReader.GetAttribute("Text_DE1");
					description2[3,i] = xmlTextReader.GetAttribute("Text_DE2");
					description1[4,i] = xmlTextReader.GetAttribute("Text_JP1");
					description2[4,i] = xmlTextReader.GetAttribute("Text_JP2");
					description1[5,i] = xmlTextReader.GetAttribute("Text_CN1");
					description2[5,i] = xmlTextReader.GetAttribute("Text_CN2");
					description1[6,i] = xmlTextReader.GetAttribute("Text_TW1");
					description2[6,i] = xmlTextReader.GetAttribute("Text_TW2");
				}
			}
		}
		
		xmlTextReader.Close();
	}

	/// <summary>
	/// Fills costume row id with columns 0 to 9 and 13 to 16, leaving 10 to 12 as they were. It
	/// also fills mesh and material names, texts and statistics strings, then tallies costumes per
	/// theme into costumeThema.
	/// </summary>
	public void LoadCharCostumeData(ref int[,] data, ref int[,] costumeThema, ref string[,] name, ref string[,] description, ref string[] productID, ref string[,] statisticsData)
	{
		int i = 0;
		
		TextAsset newsXmlFile = (TextAsset)Resources.Load(strFilePath, typeof(TextAsset));
		XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(newsXmlFile.text));
		xmlTextReader.XmlResolver = null;
		
		xmlTextReader.ReadStartElement();
		while (xmlTextReader.Read())
		{
			if (xmlTextReader.NodeType == XmlNodeType.Element)
			{
				if (xmlTextReader.Name == "CostumeInfo")
				{
					i = int.Parse(xmlTextReader.GetAttribute("id"));
					
					data[i,0] = int.Parse(xmlTextReader.GetAttribute("theme"));
					data[i,1] = int.Parse(xmlTextReader.GetAttribute("imgID"));
					data[i,2] = int.Parse(xmlTextReader.GetAttribute("part"));
					data[i,3] = int.Parse(xmlTextReader.GetAttribute("equiptype"));
					data[i,4] = int.Parse(xmlTextReader.GetAttribute("pricetype"));
					
					// Pricetype 0 gives an empty product id. Otherwise the two Free app types read
					// FreeProductID, and every other app type reads ProductID, because both
					// remaining branches read the same attribute.
					if(data[i,4] == 0)
					{
						productID[i] = string.Empty;	
					}
					else
					{
						//ProductID
						if (Document.appType == eApplicationType.RealServer_iPhone_Free || Document.appType == eApplicationType.TestServer_iPhone_Free)
						{
							productID[i] = xmlTextReader.GetAttribute("FreeProductID");
						}
						else if(Document.appType == eApplicationType.RealServer_iPhone_Paid || Document.appType == eApplicationType.RealServer_iPhone_GA)
						{
							productID[i] = xmlTextReader.GetAttribute("ProductID");
						}
						else
						{
							productID[i] = xmlTextReader.GetAttribute("ProductID");
						}
					}
					
					// The price column comes from "price" or from "DomesticPrice" depending on the
					// market check, so the XML needs whichever attribute that build will read.
					if(Document.IsGlobalMarket())
					{
						data[i,5] = int.Parse(xmlTextReader.GetAttribute("price"));
					}	
					else
					{
						// 국내용
						data[i,5] = int.Parse(xmlTextReader.GetAttribute("DomesticPrice"));
					}
					
					data[i,6] = int.Parse(xmlTextReader.GetAttribute("Lock_X"));
					data[i,7] = int.Parse(xmlTextReader.GetAttribute("Lock_Y"));
					data[i,8] = int.Parse(xmlTextReader.GetAttribute("Check_X"));
					data[i,9] = int.Parse(xmlTextReader.GetAttribute("Check_Y"));
					data[i,13] = int.Parse(xmlTextReader.GetAttribute("Arrow_X"));
					data[i,14] = int.Parse(xmlTextReader.GetAttribute("Arrow_Y"));
					data[i,15] = int.Parse(xmlTextReader.GetAttribute("abilityType"));
					data[i,16] = int.Parse(xmlTextReader.GetAttribute("abilityParameter"));
					
					name[i,0] = xmlTextReader.GetAttribute("meshname");
					name[i,1] = xmlTextReader.GetAttribute("matname");

					description[1,i] = xmlTextReader.GetAttribute("Text_EN");
					description[0,i] = xmlTextReader.GetAttribute("Text_KR");
					description[2,i] = xmlTextReader.GetAttribute("Text_FR");
					description[3,i] = xmlTextReader.GetAttribute("Text_DE");
					description[4,i] = xmlTextReader.GetAttribute("Text_JP");
					description[5,i] = xmlTextReader.GetAttribute("Text_CN");
					description[6,i] = xmlTextReader.GetAttribute("Text_TW");
					
					statisticsData[i, 0] = xmlTextReader.GetAttribute("EventName");
					statisticsData[i, 1] = xmlTextReader.GetAttribute("ParamValue");
					statisticsData[i, 2] = xmlTextReader.GetAttribute("ParamName");
				}
			}
		}
		
		xmlTextReader.Close();
		
		// The tally starts at row 1, so row 0 is never counted, and it stops at the first row
		// whose theme is -1. Unless the caller fills unused rows with -1, it runs over every row.
		// Counts are added to costumeThema's existing values, not reset. For example, themes 2, 2,
		// 5 in rows 1 to 3 with -1 in row 4 add 2 to costumeThema[2,0] and 1 to costumeThema[5,0].
		// Each theme value must be a valid row of costumeThema.
		for(i=1; i<data.GetLength(0); i++)
		{
			if(data[i,0] == -1)
			{
				break;
			}
			costumeThema[data[i,0],0]++;
		}
	}
	
	/// <summary>
	/// Same pattern as the costume loader for CharacterInfo elements: data columns 0 to 5 are
	/// imgID, pricetype, price, voice, abilityType and abilityParameter. strData holds the mesh and
	/// material names.
	/// </summary>
	public void LoadCharData(ref int[,] data, ref string[,] strData, ref string[,] description, ref string[] productID, ref string[,] statisticsData)
	{
		int i = 0;
		
		TextAsset newsXmlFile = (TextAsset)Resources.Load(strFilePath, typeof(TextAsset));
		XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(newsXmlFile.text));
		xmlTextReader.XmlResolver = null;
		
		xmlTextReader.ReadStartElement();
		while (xmlTextReader.Read())
		{
			if (xmlTextReader.NodeType == XmlNodeType.Element)
			{
				if (xmlTextReader.Name == "CharacterInfo")
				{
					i = int.Parse(xmlTextReader.GetAttribute("id"));
					
					data[i,0] = int.Parse(xmlTextReader.GetAttribute("imgID"));					
					data[i,1] = int.Parse(xmlTextReader.GetAttribute("pricetype"));
					
					// Pricetype 0 gives an empty product id. Only the two Free app types read
					// FreeProductID; all others read ProductID.
					if(data[i,1] == 0)
					{
						productID[i] = string.Empty;	
					}
					else
					{
						if (Document.appType == eApplicationType.RealServer_iPhone_Free || Document.appType == eApplicationType.TestServer_iPhone_Free)
						{
							productID[i] = xmlTextReader.GetAttribute("FreeProductID");
						}
						else if(Document.appType == eApplicationType.RealServer_iPhone_Paid || Document.appType == eApplicationType.RealServer_iPhone_GA)
						{
							productID[i] = xmlTextReader.GetAttribute("ProductID");
						}
						else
						{
							productID[i] = xmlTextReader.GetAttribute("ProductID");
						}
					}
					
					if(Document.IsGlobalMarket())
					{
						data[i,2] = int.Parse(xmlTextReader.GetAttribute("price"));
					}	
					else
					{
						// 국내용
						data[i,2] = int.Parse(xmlTextReader.GetAttribute("DomesticPrice"));
					}
					
					data[i,3] = int.Parse(xmlTextReader.GetAttribute("voice"));				
					data[i,4] = int.Parse(xmlTextReader.GetAttribute("abilityType"));
					data[i,5] = int.Parse(xmlTextReader.GetAttribute("abilityParameter"));
					
					strData[i,0] = xmlTextReader.GetAttribute("meshname");
					strData[i,1] = xmlTextReader.GetAttribute("matname");
					
					description[1,i] = xmlTextReader.GetAttribute("Text_EN");
					description[0,i] = xmlTextReader.GetAttribute("Text_KR");
					description[2,i] = xmlTextReader.GetAttribute("Text_FR");
					description[3,i] = xmlTextReader.GetAttribute("Text_DE");
					description[4,i] = xmlTextReader.GetAttribute("Text_JP");
					description[5,i] = xmlTextReader.GetAttribute("Text_CN");
					description[6,i] = xmlTextReader.GetAttribute("Text_TW");
					
					statisticsData[i, 0] = xmlTextReader.GetAttribute("EventName");
					statisticsData[i, 1] = xmlTextReader.GetAttribute("ParamValue");
					statisticsData[i, 2] = xmlTextReader.GetAttribute("ParamName");
				}
			}
		}
		
		xmlTextReader.Close();
	}
	
	/// <summary>
	/// Each ChannelInfo writes the gradeMin and gradeMax pair into margine[channelId, 0..1], plus
	/// two text arrays indexed [language, channelId].
	/// </summary>
	public void LoadChannelData(ref int[,] margine, ref string[,] description1, ref string[,] description2)
	{
		int i = 0;
		
		TextAsset newsXmlFile = (TextAsset)Resources.Load(strFilePath, typeof(TextAsset));
		XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(newsXmlFile.text));
		xmlTextReader.XmlResolver = null;
		
		xmlTextReader.ReadStartElement();
		while (xmlTextReader.Read())
		{
			if (xmlTextReader.NodeType == XmlNodeType.Element)
			{
				if (xmlTextReader.Name == "ChannelInfo")
				{
					i = int.Parse(xmlTextReader.GetAttribute("channelId"));
					
					margine[i,0] = int.Parse(xmlTextReader.GetAttribute("gradeMin"));
					margine[i,1] = int.Parse(xmlTextReader.GetAttribute("gradeMax"));
					description1[1,i] = xmlTextReader.GetAttribute("Text_EN1");
					description2[1,i] = xmlTextReader.GetAttribute("Text_EN2");
					description1[0,i] = xmlTextReader.GetAttribute("Text_KR1");
					description2[0,i] = xmlTextReader.GetAttribute("Text_KR2");
					description1[2,i] = xmlTextReader.GetAttribute("Text_FR1");
					description2[2,i] = xmlTextReader.GetAttribute("Text_FR2");
					description1[3,i] = xmlTextReader.GetAttribute("Text_DE1");
					description2[3,i] = xmlTextReader.GetAttribute("Text_DE2");
					description1[4,i] = xmlTextReader.GetAttribute("Text_JP1");
					description2[4,i] = xmlTextReader.GetAttribute("Text_JP2");
					description1[5,i] = xmlTextReader.GetAttribute("Text_CN1");
					description2[5,i] = xmlTextReader.GetAttribute("Text_CN2");
					description1[6,i] = xmlTextReader.GetAttribute("Text_TW1");
					description2[6,i] = xmlTextReader.GetAttribute("Text_TW2");
				}
			}
		}
		
		xmlTextReader.Close();
	}
	
	/// <summary>
	/// Counts TextInfo elements below the root and returns 0 when there are none. It reads no
	/// attributes, so a malformed attribute value does not affect the count.
	/// </summary>
	public int GetMaxTutorialCount()
	{
		int i = 0;
		
		TextAsset newsXmlFile = (TextAsset)Resources.Load(strFilePath, typeof(TextAsset));
		XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(newsXmlFile.text));
		xmlTextReader.XmlResolver = null;
		
		xmlTextReader.ReadStartElement();
		while (xmlTextReader.Read())
		{
			if (xmlTextReader.NodeType == XmlNodeType.Element)
			{
				if (xmlTextReader.Name == "TextInfo")
				{
					i++;
				}
			}
		}
		
		xmlTextReader.Close();
		return i;
	}
	
	/// <summary>
	/// Rows come from EnumIndex rather than from element order, so elements may appear in any
	/// order. An array sized from GetMaxTutorialCount covers them only when the indices run from 0
	/// to count-1.
	/// </summary>
	public void LoadPopupTutorialData(ref int[,] data, ref string[,] description)
	{
		int i = 0;
		
		TextAsset newsXmlFile = (TextAsset)Resources.Load(strFilePath, typeof(TextAsset));
		XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(newsXmlFile.text));
		xmlTextReader.XmlResolver = null;
		
		xmlTextReader.ReadStartElement();
		while (xmlTextReader.Read())
		{
			if (xmlTextReader.NodeType == XmlNodeType.Element)
			{
				if (xmlTextReader.Name == "TextInfo")
				{
					// Two elements with the same EnumIndex write the same row, and the later one
					// wins.
					i = int.Parse(xmlTextReader.GetAttribute("EnumIndex"));
					
					data[i,0] = int.Parse(xmlTextReader.GetAttribute("PopupType"));
					data[i,1] = int.Parse(xmlTextReader.GetAttribute("ImageFileNo"));
					data[i,2] = int.Parse(xmlTextReader.GetAttribute("ImageNo"));
					data[i,3] = int.Parse(xmlTextReader.GetAttribute("NextPopupNo"));					
						
					description[1,i] = xmlTextReader.GetAttribute("Text_EN");
					description[0,i] = xmlTextReader.GetAttribute("Text_KR");
					description[2,i] = xmlTextReader.GetAttribute("Text_FR");
					description[3,i] = xmlTextReader.GetAttribute("Text_DE");
					description[4,i] = xmlTextReader.GetAttribute("Text_JP");
					description[5,i] = xmlTextReader.GetAttribute("Text_CN");
					description[6,i] = xmlTextReader.GetAttribute("Text_TW");
				}
			}
		}
		
		xmlTextReader.Close();
	}
	
	//  Title POPUP
	public int GetMaxTitlePopupCount()
	{
		// Counts titlepopup elements the same way GetMaxTutorialCount counts TextInfo. The match
		// is case-sensitive, so "TitlePopup" would not be counted.
		int i = 0;
		
		TextAsset newsXmlFile = (TextAsset)Resources.Load(strFilePath, typeof(TextAsset));
		XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(newsXmlFile.text));
		xmlTextReader.XmlResolver = null;
		
		xmlTextReader.ReadStartElement();
		while (xmlTextReader.Read())
		{
			if (xmlTextReader.NodeType == XmlNodeType.Element)
			{
				if (xmlTextReader.Name == "titlepopup")
				{
					i++;
				}
			}
		}
		
		xmlTextReader.Close();
		return i;
	}
	
	/// <summary>
	/// Writes type[EnumIndex] and the seven language texts at [language, EnumIndex]. With arrays
	/// sized by GetMaxTitlePopupCount, indices must run from 0 to count-1. For example, three
	/// elements with indices 0, 1 and 3 give a count of 3, and index 3 then throws an
	/// IndexOutOfRangeException.
	/// </summary>
	public void LoadTitlePopup(ref string[,] text,  ref int[] type)
	{
		int i = 0;
		
		TextAsset newsXmlFile = (TextAsset)Resources.Load(strFilePath, typeof(TextAsset));
		XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(newsXmlFile.text));
		xmlTextReader.XmlResolver = null;
		
		xmlTextReader.ReadStartElement();
		while (xmlTextReader.Read())
		{
			if (xmlTextReader.NodeType == XmlNodeType.Element)
			{
				if (xmlTextReader.Name == "titlepopup")
				{
					i = int.Parse(xmlTextReader.GetAttribute("EnumIndex"));
					
					type[i] = int.Parse(xmlTextReader.GetAttribute("Type"));
					
					text[1,i] = xmlTextReader.GetAttribute("Text_EN");
					text[0,i] = xmlTextReader.GetAttribute("Text_KR");
					text[2,i] = xmlTextReader.GetAttribute("Text_FR");
					text[3,i] = xmlTextReader.GetAttribute("Text_DE");
					text[4,i] = xmlTextReader.GetAttribute("Text_JP");
					text[5,i] = xmlTextReader.GetAttribute("Text_CN");
					text[6,i] = xmlTextReader.GetAttribute("Text_TW");
				}
			}
		}
		
		// Closing the reader also closes the wrapped StringReader. It is reached only when parsing
		// finishes without an exception.
		xmlTextReader.Close();
	}
	
}
