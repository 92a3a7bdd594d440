/*
 * Builds and updates on-screen labels on child GameObjects, either as GUIText placed in viewport
 * coordinates or as TextMesh placed in local space. Color, alignment, anchor and a current font
 * are shared instance state: the setters or SetTextConfig must run before AddText, AddTextMesh or
 * ChangeText, which copy that state onto the client when called, so later setter calls do not
 * restyle labels already made. Text then goes through ParsingText, which turns a literal backslash
 * followed by n into a line break. GUIText labels are then word-wrapped by FormatGUITextArea,
 * which measures the rendered rect. The static truncation and wrapping helpers use no instance
 * state.
 */
using UnityEngine;

public class TextManager : MonoBehaviour
{
	/// <summary>
	/// Size buckets for GetTextHeight and the FontSize overload of SetTextFont; Max matches no
	/// case, so it leaves the font unchanged and gives a height of 0.
	/// </summary>
	public enum FontSize
	{
		Small,
		Medium,
		Large,
		Max
	}
	public  Camera _camera;
	
	/// <summary>
	/// Black until SetTextColor is called; written onto each label's material color when it is
	/// created or changed.
	/// </summary>
	private Color _color = new Color(0,0,0);
	private TextAlignment _align;
	private TextAnchor _anchor;
	private string _showString;
	
	/// <summary>
	/// Fonts picked by screen width in the SetTextFont overloads; AddText and ChangeText read
	/// _currentFont.material, so whichever font the current width selects has to be assigned.
	/// </summary>
	public Font _font9;
	public Font _font18;
	public Font _font12;
	public Font _font22;
	public Font _font13;
	public Font _font26;
	public Font _font14;
	public Font _font28;
	public Font _font40;
	public Font _font60;
	/// <summary>
	/// Per-language TextMesh fonts: CN and TW share the _ch font, DE and JP have their own, and
	/// every other language uses this base one.
	/// </summary>
	public Font _textMeshUnicodeFont;
	public Font _textMeshUnicodeFont_ch;
	public Font _textMeshUnicodeFont_jp;
	public Font _textMeshUnicodeFont_de;
	/// <summary>
	/// Font given to GUIText labels by AddText and ChangeText; set in Start and replaced by each
	/// SetTextFont call.
	/// </summary>
	private Font _currentFont;
	

	private void Awake()
	{
	}
	// Use this for initialization
	void Start () 
	{
		// Default until a SetTextFont call: _font40 at a MyScreen width of 960 or more, else
		// _font26.
		if(MyScreen.width >= 960)
		{
			_currentFont = _font40;
		}
		else
		{
			_currentFont = _font26;
		}
		
	}
	
	
	/// <summary>
	/// Second size scale for the other SetTextFont overload; Max again matches no case.
	/// </summary>
	public enum FontSizeNum
	{
		Size9,
		Size10,
		Size14,
		Max
	}
	
	public int GetTextHeight(FontSize size)
	{
		// Fixed heights per bucket split at a MyScreen width of 640, e.g. Medium gives 48 at 640
		// or more and 24 below; an unmatched value falls out of the switch and returns 0.
		switch(size)
		{
		case FontSize.Small:
			{
				if(MyScreen.width >= 640)
					return 24;
				else
					return 12;
			}
		case FontSize.Medium:
			{
				if(MyScreen.width >= 640)
					return 48;
				else
					return 24;
			}
		case FontSize.Large:
			{
				if(MyScreen.width >= 640)
					return 60;
				else
					return 48;
			}
		}
		return 0;
	}
	
	public void SetTextColor(Color color)
	{
		_color = color;
	}
	
	public void SetTextAlignment(TextAlignment alignment)
	{
		_align = alignment;
	}
	public void SetTextAnchor(TextAnchor anchor)
	{
		_anchor = anchor;
	}
	
	public void SetTextFont(FontSizeNum num)
	{
		// Reads Screen.width, while the FontSize overload reads MyScreen.width. Bands are checked
		// from widest down, e.g. Size10 at 900 wide fails 2048 and 960, meets 800 and gets
		// _font14.
		switch(num)
		{
		case FontSizeNum.Size9:
			{
				if(Screen.width >= 2048)
					_currentFont = _font26;
				else if(Screen.width >= 960)
				{
					_currentFont = _font18;
				}
				else
				{
					_currentFont = _font9;
				}
			}
			break;
		case FontSizeNum.Size10:
			{
				if(Screen.width >= 2048)
					_currentFont = _font40;
				else if(Screen.width >= 960)
				{
					_currentFont = _font22;
				}
				else if(Screen.width >= 800)
				{
					_currentFont = _font14;
				}
				else
				{
					_currentFont = _font12;
				}
				
			}
			break;
		case FontSizeNum.Size14:
			{
				if(Screen.width >= 2048)
				{
					_currentFont = _font40;
				}
				else if(Screen.width >= 960)
				{
					_currentFont = _font28;
				}
				else
				{
					_currentFont = _font14;
				}
			}
			break;
		}
	}
	
	//Font setting
	public void SetTextFont(FontSize size)
	{
		// Bands are on MyScreen.width; Medium gives _font40 from 960 up, and Large gives _font40
		// at every width, so only Small has four distinct results (e.g. 850 wide gives _font18).
		switch(size)
		{
		case FontSize.Small:
			{
				if(MyScreen.width >= 2048)
				{
					_currentFont = _font40;
				}
				else if(MyScreen.width >= 960)
				{
					_currentFont = _font26;
				}
				else if(MyScreen.width >= 800)
				{
					_currentFont = _font18;
				}
				else
					_currentFont = _font13;
			}
			break;
		case FontSize.Medium:
			{
				if(MyScreen.width >= 2048)
				{
					_currentFont = _font40;
				}
				else if(MyScreen.width >= 960)
				{
					_currentFont = _font40;
				}
				else
				{
					_currentFont = _font26;
				}
			}
			break;
		case FontSize.Large:
			{
				if(MyScreen.width >= 2048)
				{
					_currentFont = _font40;
				}
				else if(MyScreen.width >= 960)
				{
					_currentFont = _font40;
				}
				else
				{
					_currentFont = _font40;
				}
			}
			break;
		}
	}
	
	
	//Set Text Config
	public void SetTextConfig(Color color, TextAlignment align, TextAnchor anchor, FontSize size)
	{
		// Each setter writes its own field, so these four calls can run in any order.
		SetTextColor(color);
		SetTextAlignment(align);
		SetTextAnchor(anchor);
		SetTextFont(size);
	}
	
	public void SetTextConfig(Color color, TextAlignment align, TextAnchor anchor, FontSizeNum num)
	{
		SetTextColor(color);
		SetTextAlignment(align);
		SetTextAnchor(anchor);
		SetTextFont(num);
	}
	
	public void SetTextLineSpace(GameObject client,float space)
	{
		// Needs an existing GUIText on the client, such as the one AddText adds.
		client.guiText.lineSpacing = space;
	}

	//Set Textmesh Parent
	void SetClient(GameObject client)
	{
		// Parents the client under this object on the same layer, then gives it the GUIText that
		// AddText configures.
		client.active = true;
		client.layer = gameObject.layer;
		client.transform.parent = gameObject.transform;
		client.AddComponent("GUIText");
	}
	//Textmesh version
	public void AddTextMesh(GameObject client,eLanguageType langType,string text,float x, float y)	
	{
		//Canvas
		client.active = true;
		client.layer = gameObject.layer;
		client.transform.parent = gameObject.transform;
		// Halved scale combines with characterSize below to set the glyph size; the TextMesh is
		// marked static like GUIText labels.
		client.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		client.isStatic = true;
		
		//Text mesh
		client.AddComponent("TextMesh");
		client.AddComponent("MeshRenderer");
		
		// The MeshRenderer added above is what tm.renderer returns for the material assignments in
		// the switch.
		TextMesh tm = client.GetComponent("TextMesh") as TextMesh;
		switch(langType)
		{
		case eLanguageType.CN:
		case eLanguageType.TW:
			tm.font = _textMeshUnicodeFont_ch;
			tm.renderer.material = _textMeshUnicodeFont_ch.material;
			break;
		case eLanguageType.DE:
			tm.font = _textMeshUnicodeFont_de;
			tm.renderer.material = _textMeshUnicodeFont_de.material;
			break;
		case eLanguageType.JP:
			tm.font = _textMeshUnicodeFont_jp;
			tm.renderer.material = _textMeshUnicodeFont_jp.material;
			break;
		default:
			tm.font = _textMeshUnicodeFont;
			tm.renderer.material = _textMeshUnicodeFont.material;
			break;
		}

		// Glyph size 37 at 1024 wide or more, else 39; ChangeTextMesh uses 36 for the wide case
		// instead.
		if(Screen.width >= 1024)
		{
			tm.characterSize = 37;
				
		}
		else
		{
			tm.characterSize = 39;	
		}
		tm.renderer.material.color = _color;
		tm.alignment = _align;
		tm.anchor = _anchor;
		tm.transform.localPosition = new Vector3(x , y, -1);
		tm.text = System.Text.Encoding.UTF8.GetString(CNetUtil.StringToBytes(text));
		
		
		
		// TextMesh labels get backslash-n expansion only; FormatTextMesh is the separate wrapping
		// step.
		ParsingText(tm);
	}

	public void AddText(GameObject client, string text, float x, float y)
	{
		// Takes x and y as pixels from the top-left and converts them to viewport space, e.g. x
		// 320, y 120 on a 640x480 screen gives (0.5, 0.75). Wraps to the full MyScreen.width.
		SetClient (client);
		
		// Font
		client.guiText.font = _currentFont;
		// The material is assigned here so the color set next lands on the font's material used by
		// this label.
		client.guiText.material = _currentFont.material;
		
		// Align
		client.guiText.material.color = _color;
		client.guiText.alignment = _align;
		client.guiText.anchor = _anchor;
		client.isStatic = true;
		
		// Position
		client.transform.position = new Vector3(x / Screen.width, 1 - y / Screen.height, 0.00f);
		client.guiText.text = System.Text.Encoding.UTF8.GetString(CNetUtil.StringToBytes(text));
		
		// Breaks are expanded before wrapping so the width measurement sees the final line breaks.
		ParsingText (client.guiText);
		FormatGUITextArea(client.guiText, MyScreen.width);
		
	}
	public void AddText(GameObject client, string text, float x, float y, float width)
	{
		// Same steps as the other AddText, but wraps to the given width instead of MyScreen.width.
		SetClient (client);
		
		// Font
		client.guiText.font = _currentFont;
		client.guiText.material = _currentFont.material;
		
		// Align
		client.guiText.material.color = _color;
		client.guiText.alignment = _align;
		client.guiText.anchor = _anchor;
		client.isStatic = true;
		
		// Position
		client.transform.position = new Vector3(x / Screen.width, 1 - y / Screen.height, 0.00f);
		client.guiText.text = System.Text.Encoding.UTF8.GetString(CNetUtil.StringToBytes(text));
		
		ParsingText (client.guiText);
		FormatGUITextArea(client.guiText, width);
	}
	public static void ParsingText(GUIText guiText)
	{
		// Splits on single spaces and rebuilds the text with a space after every word, the last
		// included, so "a\\nb c" becomes "a", a newline, then "b c " with a trailing space; runs
		// of spaces survive as empty words.
		string[] words;
		words = guiText.text.Split(new char[]{' '});
		string showString = string.Empty;
		string sentence = string.Empty;
		
		// Check words
		for(int i = 0; i < words.Length; i ++)
		{
			// Parsing \n
			if(words[i].Contains("\\n"))
			{
				sentence = string.Empty;
				
				for(int j = 0; j < words[i].Length; j ++)
				{
					// The final character has no successor to pair with, so it is copied as is;
					// after a match j++ skips the n.
					if(j < words[i].Length -1)
					{
						if(words[i][j] == '\\' && words[i][j + 1] == 'n')
						{
							sentence += '\n';
							j ++;
						}
						else
							sentence += words[i][j].ToString();
					}
					else
					{
						sentence += words[i][j].ToString();
					}
				}
				words[i] = sentence;
			}
			
			showString += words [i] + " ";
		}
		guiText.text = showString;
	}
	public static void ParsingText(TextMesh textMesh)
	{
		// Same expansion as the GUIText overload, applied to a TextMesh.
		string[] words;
		words = textMesh.text.Split(new char[]{' '});
		string showString = string.Empty;
		string sentence = string.Empty;
		
		// Check words
		for(int i = 0; i < words.Length; i ++)
		{
			// Parsing \n
			if(words[i].Contains("\\n"))
			{
				sentence = string.Empty;
				
				for(int j = 0; j < words[i].Length; j ++)
				{
					if(j < words[i].Length -1)
					{
						if(words[i][j] == '\\' && words[i][j + 1] == 'n')
						{
							sentence += '\n';
							j ++;
						}
						else
							sentence += words[i][j].ToString();
					}
					else
					{
						sentence += words[i][j].ToString();
					}
				}
				words[i] = sentence;
			}
			
			showString += words [i] + " ";
		}
		textMesh.text = showString;
	}
	
	public static string FormatTextMesh(TextMesh tm, float maxAreaWidth)
	{
		// Wraps by rendering: each word is added to a probe string that is written to tm.text so
		// renderer.bounds reflects it; once the width reaches maxAreaWidth the word starts a new
		// line and the probe restarts from that word. Bounds are in world units, so maxAreaWidth
		// must be too. A first word already too wide gives a result starting with a newline. The
		// wrapped string is left on tm and returned.
		string[] words;
		int i;
		string showString = string.Empty;
		string showString2 = string.Empty;
		string sentence = string.Empty;
		
		words = tm.text.Split(new char[]{' '});
		tm.text = string.Empty;
		showString = string.Empty;
		showString2 = string.Empty;
		for(i = 0; i < words.Length;i++)
		{
			showString2 += words[i] + " ";
			tm.text = showString2;
			
			if(tm.renderer.bounds.size.x  < maxAreaWidth)
			{
				showString += words[i] + " ";
			}
			else
			{
				showString += "\n" + words[i] + " ";
				// After a break, measuring starts again from this word.
				showString2 = words[i] + " ";
			}
		}
		tm.text = showString;
		
		return showString;
		
	}
	
	public static Rect FormatGUITextArea(GUIText guiText, float maxAreaWidth)
	{
		// Greedy wrap: each trial text is the kept text plus the next word, measured with
		// GetScreenRect; if wider than maxAreaWidth the word goes after a newline instead. Empty
		// text splits into one empty word and ends as a single space. The returned rect is the one
		// measured on the last trial.
		string[] words;
		words = guiText.text.Split(new char[]{' '});
		string showString = string.Empty;
		Rect tempRect = new Rect();
		
		for(int i = 0; i < words.Length ; i++)
		{
			guiText.text = showString + words[i] + " ";
			tempRect = guiText.GetScreenRect();
			
			if(tempRect.width > maxAreaWidth )
			{
				showString = showString + "\n" + words[i] + " " ;
			}
			else
			{
				showString = guiText.text;
			}
		}
		guiText.text = showString;
		return tempRect;
	}
	
	public static string FormatGUIText(GUIText guiText, float maxAreaWidth)
	{
		// Truncates instead of wrapping: characters are added one at a time, and at the first that
		// pushes the rect past maxAreaWidth the text including that character plus ".." is
		// returned. guiText.text keeps the last trial text, without the dots.
		char[] chars;
		chars = guiText.text.ToCharArray();
		string showString = string.Empty;
		Rect tempRect = new Rect();
		
		for(int i = 0; i < chars.Length; i++)
		{
			guiText.text = showString + chars[i];
			tempRect = guiText.GetScreenRect();
			
			if(tempRect.width > maxAreaWidth)
			{
				showString = guiText.text + "..";
				return showString;
			}
			else
			{
				showString = guiText.text;
			}
		}
		return showString;
	}
	
	public static string FormatNickNameText(string nickname)
	{
		// Names up to 8 characters pass unchanged; a 10-character name becomes its first 8 plus
		// "..", 10 characters in all.
		string showString = string.Empty;
		if(nickname.Length <= 8)
		{
			showString = nickname;
		}
		else
		{
			for(int i = 0; i < 8; i ++)
			{
				showString += nickname[i];
			}
			showString += "..";
		}
		return showString;
	}
	public static string FormatNickNameText(string nickname,int count)
	{
		// Same with a caller-chosen limit; a count of 0 turns any non-empty name into "..".
		string showString = string.Empty;
		if(nickname.Length <= count)
		{
			showString = nickname;
		}
		else
		{
			for(int i = 0; i < count; i ++)
			{
				showString += nickname[i];
			}
			showString += "..";
		}
		return showString;
	}
	
	
	public void ChangeTextMesh(eLanguageType langType, GameObject client, string text)
	{
		// Restyles and re-texts a label made by AddTextMesh; a client without a TextMesh is left
		// alone. Position and scale are not touched.
		TextMesh tm = client.GetComponent("TextMesh") as TextMesh;
		
		if(tm != null)
		{
			client.active = true;
			TextMesh tm2 = client.GetComponent("TextMesh") as TextMesh;
			
			switch(langType)
			{
			case eLanguageType.CN:
			case eLanguageType.TW:
				tm2.font = _textMeshUnicodeFont_ch;
				tm2.renderer.material = _textMeshUnicodeFont_ch.material;
				break;
			case eLanguageType.DE:
				tm2.font = _textMeshUnicodeFont_de;
				tm2.renderer.material = _textMeshUnicodeFont_de.material;
				break;
			case eLanguageType.JP:
				tm2.font = _textMeshUnicodeFont_jp;
				tm2.renderer.material = _textMeshUnicodeFont_jp.material;
				break;
			default:
				tm2.font = _textMeshUnicodeFont;
				tm2.renderer.material = _textMeshUnicodeFont.material;
				break;
			}
			
			if(Screen.width >= 1024)
			{
				tm2.characterSize = 36;
				
			}
			else
			{
				tm2.characterSize = 39;	
				
			}
			
			tm2.renderer.material.color = _color;
			tm2.alignment = _align;
			tm2.anchor = _anchor;
			
			tm2.text = System.Text.Encoding.UTF8.GetString(CNetUtil.StringToBytes(text));
			
			ParsingText(tm2);
		}
	}
	
	public void ChangeText(GameObject client, string text)
	{
		// Re-applies current font, color, alignment and anchor and sets the text with backslash-n
		// expansion but no wrapping; a client without GUIText is left alone.
		if(client.guiText != null)
		{
			client.active = true;
			
			// Font
			client.guiText.font = _currentFont;
			client.guiText.material = _currentFont.material;
			// Align
			client.guiText.material.color = _color;
			client.guiText.alignment = _align;
			client.guiText.anchor = _anchor;
			
			client.guiText.text = text;
			ParsingText (client.guiText);
		}
	}
	public void ChangeText(GameObject client, string text, float width)
	{
		// Same as the two-argument ChangeText, then wraps to width.
		if(client.guiText != null)
		{
			client.active = true;
			
			// Font
			client.guiText.font = _currentFont;
			client.guiText.material = _currentFont.material;
			// Align
			client.guiText.material.color = _color;
			client.guiText.alignment = _align;
			client.guiText.anchor = _anchor;
			
			client.guiText.text = System.Text.Encoding.UTF8.GetString(CNetUtil.StringToBytes(text));
			
			client.guiText.text = text;
			ParsingText (client.guiText);
			FormatGUITextArea(client.guiText, width);
		}
	}
	
	public void RemoveText(GameObject client)
	{
		// Null entries are skipped, so the array overload can hold empty slots.
		if(client != null)
		{
	
			MyUtil.DestroyGameObjectActive(client);
		}
	}
	public void RemoveText(GameObject[] client)
	{
		for(int i = 0; i < client.Length; i ++)
		{
			RemoveText(client[i]);
		}
	}
	
	public void ShowText(GameObject client)
	{
		// Only toggles active; text and style stay as they were.
		if(client != null)
		{
			client.active = true;
		}
	}
	public void HideText(GameObject client)
	{
		if(client != null)
		{
			client.active = false;
		}
	}
	
	
	public void ChangeTextMeshPosition(GameObject client, Vector3 newPos)
	{
		if(client != null)
		{
			client.transform.localPosition = newPos;
			
		}
	}
	//Special version. not used as param.
	public void ChangeTextMeshPosition(GameObject client, Vector3 newPos, bool bLocal)
	{
		// bLocal picks between parent-relative and world placement.
		if(client != null)
		{
		    
			if(bLocal)
				client.transform.localPosition = newPos;
			else
				client.transform.position = newPos;
		}
	}
	
	public void ChangePosition(GameObject client, Vector3 newPos, bool bViewPort)
	{
		// Unless bViewPort is set, x and y are pixels from the top-left, converted as in AddText;
		// z is passed through.
		if(client != null)
		{
			if(!bViewPort)
			{
				newPos.x = newPos.x/Screen.width;
				newPos.y = 1 - newPos.y/Screen.height;
			}
			
			client.transform.position = newPos;
		}
	}
	
	public void ChangeLocalPosition(GameObject client, Vector3 newPos, bool bViewPort)
	{
		// Same conversion as ChangePosition but written to localPosition, so the result is
		// relative to the parent.
		if(client != null)
		{
			if(!bViewPort)
			{
				newPos.x = newPos.x/Screen.width;
				newPos.y = 1 - newPos.y/Screen.height;
			}
			
			client.transform.localPosition = newPos;
		}
	}
	
}
