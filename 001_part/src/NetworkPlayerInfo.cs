/*
 * Draws one player's network profile: a name sprite, a grade icon, five sub-grade stars, a country
 * flag on a background, and nickname and point text. It serves either the local player
 * (_playerType 0) or an opponent placed on the other side of the screen. Awake creates all child
 * objects under _objRoot and positions them from the screen size and sprite sizes. It then
 * registers placeholder text with the shared text manager and hides everything. UpdateInformation
 * swaps the country, grade and star images and rewrites both texts. SetActive toggles the sprites
 * and the text together, and DestroyText removes the two text entries from the text manager.
 */
using UnityEngine;

public class NetworkPlayerInfo : MonoBehaviour
{
	public int _playerType;			// 0 : My   other : Player
	public LayerMask _layer;
	public GameObject _objRoot;
	public SpriteManager _smUI;
	public SpriteManager _smCountry;
	
	string[] _strUIName = {
		"Name",
		"CountryBG",
		"Country",
		"Grade",
		"SubGrade1","SubGrade2","SubGrade3","SubGrade4","SubGrade5"
	};
	
	public GameObject[] _obj;
	public Sprite[] _sprite;
	public int _point;
	public int _ranking;
	float _startX;
	
	GameObject _objText;
	public Color _textColor;
	
	GameObject _objPoint;
	public Color _pointColor;
	
	enum UIIndex
	{
		Name,
		CountryBG,
		Country,
		Grade,
		
		SubGrade,
		/// <summary>
		/// Sub-grade slots run from 4 to 8, giving five stars, and Max = 9 equals the length of
		/// _strUIName, which Awake indexes for every slot.
		/// </summary>
		SubGradeMax = SubGrade + 4,
		
		Max,
	}
	
	void Start ()
	{
	}
	
	void Awake()
	{
		_obj = new GameObject[(int)UIIndex.Max];
		_sprite = new Sprite[(int)UIIndex.Max];
		
		int i;
		for (i = 0; i < (int)UIIndex.Max; ++i)
		{
			_obj[i]				= new GameObject(_strUIName[i]);
			_obj[i].layer		= _objRoot.layer;
			_obj[i].transform.parent = _objRoot.transform;
		}
		
		// Scales with screen height over 320: at height 640, myStartX = -530 and otherStartX =
		// -586.
		float myStartX = -265 * UnityEngine.Screen.height / 320f;
		float otherStartX = -293 * UnityEngine.Screen.height / 320f;
		if (_playerType == 0)
		{
			_startX = myStartX;
				
			_obj[0].transform.localPosition = new Vector3(_startX, -MyUIScreen.halfHeight + 46 * MyUIScreen.scale, 0);
			_sprite[0] = UISpriteController.AddSprite(_obj[0], _smUI, UI_menu.info, 50, false);
			
		}
		else
		{
			// Negated so that the opponent sits right of centre, at 586 in the example above.
			_startX = -1f * otherStartX;
			
			_obj[0].transform.localPosition = new Vector3(_startX, -MyUIScreen.halfHeight + 46 * MyUIScreen.scale, 0);
			_sprite[0] = UISpriteController.AddSprite(_obj[0], _smUI, UI_menu.info, 51, false);
		}
		
		// The grade icon sits left of the start by half of row 50's width, for both player types.
		_obj[3].transform.localPosition = new Vector3(_startX - UI_menu.info[50, 2]/2 * MyUIScreen.scale, -MyUIScreen.halfHeight + 54 * MyUIScreen.scale, 0);
		_sprite[3] = UISpriteController.AddSprite(_obj[3], _smUI, UI_menu.info, 43, false);
		
		// The first star starts half of row 50's width minus 30 left of the start, and each next
		// star is one full row-48 width further right; with widths 100 and 20 at scale 1:
		// startX-20, startX, startX+20.
		float posX = _startX - (UI_menu.info[50, 2]/2 - 30) * MyUIScreen.scale;
		for (i=0; i<5; ++i)
		{
			_obj[4 + i].transform.localPosition
				= new Vector3(posX, -MyUIScreen.halfHeight + 78 * MyUIScreen.scale, 0);
			_sprite[4 + i] = UISpriteController.AddSprite(_obj[4 + i], _smUI, UI_menu.info, 48, false);
			posX += UI_menu.info[48, 2]*MyUIScreen.scale;
		}
		
		// The flag column lies right of centre for the local player and left of it for the
		// opponent.
		if (_playerType == 0)
			posX = _startX + (UI_menu.info[50, 2]/2 - 26) * MyUIScreen.scale;
		else
			posX = _startX - (UI_menu.info[50, 2]/2 + 4) * MyUIScreen.scale;
		
		// Screens 1024 pixels wide or wider raise the background and flag (162/168 rather than
		// 130/136); the flag's z of -1 draws it in front of the background.
		if (UnityEngine.Screen.width >= 1024)
		{
			_obj[1].transform.localPosition
				= new Vector3(posX, -MyUIScreen.halfHeight + 162 * MyUIScreen.scale, 0);
			_sprite[1] = UISpriteController.AddSprite(_obj[1], _smUI, UI_menu.info, 20, false);
			_obj[2].transform.localPosition
				= new Vector3(posX, -MyUIScreen.halfHeight + 168 * MyUIScreen.scale, -1);
			// The flag comes from the separate _smCountry manager with row 0 as a placeholder
			// until UpdateInformation picks the country's image.
			_sprite[2] = UISpriteController.AddSprite(_obj[2], _smCountry, UI_country.info, 0, false);
		}
		else
		{
			_obj[1].transform.localPosition
				= new Vector3(posX, -MyUIScreen.halfHeight + 130 * MyUIScreen.scale, 0);
			_sprite[1] = UISpriteController.AddSprite(_obj[1], _smUI, UI_menu.info, 20, false);
			_obj[2].transform.localPosition
				= new Vector3(posX, -MyUIScreen.halfHeight + 136 * MyUIScreen.scale, -1);
			_sprite[2] = UISpriteController.AddSprite(_obj[2], _smCountry, UI_country.info, 0, false);
		}
		
		_objText	= new GameObject("text");
		_objPoint	= new GameObject("point");
		
		if (_playerType == 0)
		{
			Vector3 pos = new Vector3(110f * MyUIScreen.wScale + MyUIScreen.halfGap/2, MyScreen.height - 24 * MyUIScreen.hScale + MyUIScreen.hHalfGap/4, 0);
			// Each AddText has its own SetTextConfig call before it, so the name and point entries
			// get different colours, alignments and sizes.
			SceneManager.script.textManager.SetTextConfig(_textColor, TextAlignment.Left, TextAnchor.MiddleLeft, TextManager.FontSize.Small);
			// Placeholder text and "0P" are replaced by UpdateInformation.
			SceneManager.script.textManager.AddText(_objText, TextManager.FormatNickNameText("ABCDEFGHIJKLMNOP"), pos.x, pos.y);
			
			SceneManager.script.textManager.SetTextConfig(_pointColor, TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSizeNum.Size9);
			SceneManager.script.textManager.AddText(_objPoint, "0P", pos.x + 6 * MyUIScreen.wScale, pos.y - 15 * MyUIScreen.hScale);
		}
		else
		{
			// The opponent's text x is measured from the screen's half width rather than from the
			// left edge.
			Vector3 pos = new Vector3(MyScreen.halfWidth + 146f * MyUIScreen.wScale - MyUIScreen.halfGap/2 + MyUIScreen.hHalfGap/4, MyScreen.height - 24 * MyUIScreen.hScale + MyUIScreen.hHalfGap/4, 0);
			SceneManager.script.textManager.SetTextConfig(_textColor, TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
			SceneManager.script.textManager.AddText(_objText, TextManager.FormatNickNameText("ABCDEFGHIJKLMNOP"), pos.x, pos.y);
			
			SceneManager.script.textManager.SetTextConfig(_pointColor, TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSizeNum.Size9);
			SceneManager.script.textManager.AddText(_objPoint, "0P", pos.x + 6 * MyUIScreen.wScale, pos.y - 15 * MyUIScreen.hScale);
		}
		
		// Everything stays hidden until the owner calls SetActive(true).
		SetActive(false);
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	void OnApplicationQuit()
	{
	}
	
	public void SetActive(bool active)
	{
		for (int i = 0; i < (int)UIIndex.Max; i++)
		{
			if (_sprite[i] != null)
			{
				if (active)
					_sprite[i].hidden = false;
				else
					_sprite[i].hidden = true;
			}
		}
		
		if (active == true)
		{
			SceneManager.script.textManager.ShowText(_objText);
			SceneManager.script.textManager.ShowText(_objPoint);
		}
		else
		{
			SceneManager.script.textManager.HideText(_objText);
			SceneManager.script.textManager.HideText(_objPoint);
		}
	}
	
	public void DestroyText()
	{
		// The text entries live in the shared text manager, so the owner calls this to remove
		// them.
		SceneManager.script.textManager.RemoveText(_objText);
		SceneManager.script.textManager.RemoveText(_objPoint);
	}
	
	public void UpdateInformation(NetUserInfo info)
	{
		UpdateInformation(info.szNickName, info.nPoint, (int)info.byGrade, info.shCountry);
	}
	
	public void UpdateInformation(string name, int point, int grade, short country)
	{
		// Applies centred name and left-aligned points for both player types, unlike the
		// alignments Awake chose for the local player.
		SceneManager.script.textManager.SetTextConfig(_textColor, TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
		
		SceneManager.script.textManager.ChangeText(_objText, TextManager.FormatNickNameText(name));
		
		SceneManager.script.textManager.SetTextConfig(_pointColor,TextAlignment.Left, TextAnchor.MiddleLeft, TextManager.FontSizeNum.Size9);
		SceneManager.script.textManager.ChangeText(_objPoint, point.ToString() + "P");
		
		// Resets the flag manager's transform to z -1 before the flag image changes.
		_smCountry.transform.localPosition = new Vector3(0, 0, -1);
		
		UISpriteController.ChangeSprite(_sprite[(int)UIIndex.Country], _smCountry, UI_country.info, CCountryInfo.GetCountryImgIndex(country));
		
		// The grade icon is row 43 offset by the grade level from Document.GetGrade.
		UISpriteController.ChangeSprite(_sprite[(int)UIIndex.Grade], _smUI, UI_menu.info, 43 + (int)Document.GetGrade(grade));
		
		int i, subGrade;
		subGrade = Document.GetSubGrade(grade);
		// First pass resets all five stars to the empty image: row 54 (local) or 55 (opponent) on
		// the GameNetResult scene, row 49 elsewhere.
		for (i = (int)UIIndex.SubGrade; i <= (int)UIIndex.SubGradeMax; ++i)
		{
			if (SceneManager.currentSC == SceneType.GameNetResult)
			{
				if (_playerType == 0)
				{
					UISpriteController.ChangeSprite(_sprite[i],
											_smUI,
											UI_menu.info,
											54);
				}
				else
				{
					UISpriteController.ChangeSprite(_sprite[i],
											_smUI,
											UI_menu.info,
											55);
				}
			}
			else
			{
				UISpriteController.ChangeSprite(_sprite[i],
												_smUI,
												UI_menu.info,
												49);
			}
		}
		
		// Second pass fills the first subGrade stars with row 48; with subGrade 3, slots 4 to 6
		// are filled and 7 to 8 stay empty.
		for (i = (int)UIIndex.SubGrade; i < (int)UIIndex.SubGrade + subGrade; ++i)
		{
			UISpriteController.ChangeSprite(_sprite[i],
											_smUI,
											UI_menu.info,
											48);
		}
		
	}
}
