/*
 * Runs an info screen that has four top buttons (rank, language, credit, tutorial) over one of
 * three swappable panels: a default company panel, a language picker and a scrolling credit list.
 * CreateUI builds every object and sprite once, and InitScene finds the shared scene objects,
 * resets the press state and calls SetSubMenu to show the right panel. Update sends the first
 * touch's phase to the press, move, end and cancel handlers, which raycast the colliders and swap
 * sprites to show a pressed state. Document.nInfoSubMenu is the shared switch that decides which
 * panel's colliders the handlers test (-1 company, 1 language, 2 credit). The credit panel scrolls
 * by moving a second camera, with inertia and clamping.
 */
using System;
using UnityEngine;

public class InfoMenu : MonoBehaviour
{
	/// <summary>
	/// The order matches _strMenuName and the menu values that SetSubMenu receives. A top button's
	/// array index is passed to SetSubMenu unchanged, so reordering here changes which page a
	/// button opens.
	/// </summary>
	private enum MenuIndex
	{
		Rank,
		Language,
		Credit,
		Tutorial,
		Max
	}

	private enum CommonUIIndex
	{
		BG,
		Max
	}

	/// <summary>
	/// The slot order matches _strCompanyUIName. CreateUI fills slots 9 to 13 one per character of
	/// Document.appVersion, so the version glyphs must follow slot 8 in this order.
	/// </summary>
	private enum CompanyUIIndex
	{
		BG,
		Galrarex,
		Facebook,
		Twitter,
		Line,
		Banner,
		BannerDescription,
		Version,
		VersionDot0,
		Version1,
		VersionDot1,
		Version2,
		VersionDot2,
		Version3,
		Max
	}

	/// <summary>
	/// The first seven entries are the language buttons, and InputPressResult casts a hit index
	/// straight to eLanguageType, so their order must match that enum. Entries 7 to 13 are the
	/// labels placed at button index + 7. Check is the marker that UpdateLanguage moves onto the
	/// chosen button.
	/// </summary>
	private enum LangUIIndex
	{
		KR,
		EN,
		FR,
		DE,
		JP,
		CN,
		TW,
		KRLang,
		ENLang,
		FRLang,
		DELang,
		JPLang,
		CNLang,
		TWLang,
		Line1,
		Line2,
		Check,
		Max
	}

	/// <summary>
	/// Each name array runs parallel to its enum and is used only as the GameObject names that
	/// CreateUI creates.
	/// </summary>
	private readonly string[] _strMenuName = new string[]
	{
		"Rank",
		"Language",
		"Credit",
		"Tutorial"
	};

	private readonly string[] _strCommonUIName = new string[]
	{
		"BG"
	};

	private readonly string[] _strCompanyUIName = new string[]
	{
		"BG",
		"Galrarex",
		"Facebook",
		"Twitter",
		"Line",
		"Banner",
		"BannerDescription",
		"Version",
		"VersionDot0",
		"Version1",
		"VersionDot1",
		"Version2",
		"VersionDot2",
		"Version3"
	};

	private readonly string[] _strLangUIName = new string[]
	{
		"KR",
		"EN",
		"FR",
		"DE",
		"JP",
		"CN",
		"TW",
		"KRLang",
		"ENLang",
		"FRLang",
		"DELang",
		"JPLang",
		"CNLang",
		"TWLang",
		"Line1",
		"Line2",
		"Check"
	};

	/// <summary>
	/// These fields hold the link targets passed to Application.OpenURL. Company slots 1, 2 and 3
	/// open the first three on release, and slot 5 opens the Android one as soon as it is pressed.
	/// </summary>
	private readonly string _galrarexHomepage = "http://m.publisher.example/r?c=975";

	private readonly string _galrarexFacebook = "http://m.publisher.example/r?c=976";

	private readonly string _galrarexTwitter = "http://m.publisher.example/r?c=977";

	private readonly string _galrarexPuzzleFamily = "http://m.publisher.example/r?c=980";

	private readonly string _galrarexPuzzleFamilyAndroidGoogle = "http://m.publisher.example/r?c=1639";

	public SpriteManager _sm;

	public Camera _camera;

	/// <summary>
	/// The top button objects and sprites, indexed by MenuIndex.
	/// </summary>
	private GameObject[] _objMenu;

	private Sprite[] _spriteMenu;

	/// <summary>
	/// Set while a top button is held, together with _currentPressInput, so that the move and end
	/// handlers know which sprite to restore.
	/// </summary>
	private bool _bPressMenu;

	private GameObject[] _objCommonUI;

	private Sprite[] _spriteCommonUI;

	public NetworkPlayerInfo _myInfoUI;

	public NetMoneyUI _netMoney;

	private GameObject[] _objCompanyUI;

	private Sprite[] _spriteCompanyUI;

	private GameObject[] _objLangUI;

	private Sprite[] _spriteLangUI;

	/// <summary>
	/// The index of the held item, or -1. It indexes _objMenu when _bPressMenu is set and
	/// _objCompanyUI when _bPressButton is set.
	/// </summary>
	private int _currentPressInput;

	private bool _bPressButton;

	private GameObject _objInfo;

	public Loading _loadingController;

	public SpriteManager _smCredit;

	public Camera _listCamera;

	public GameObject _objCreditRoot;

	private GameObject[] _objCredit;

	private Sprite[] _spriteCredit;

	private GameObject[] _objCreditCompany;

	private Sprite[] _spriteCreditCompany;

	public TextMesh _textCredit;

	public TextMesh _textURL;

	public TextMesh _textURL_2;

	public Font _font;

	public Font _font2;

	/// <summary>
	/// Set when a touch begins inside the list camera's rect on the credit page. While it is set,
	/// move and end events scroll instead of testing buttons.
	/// </summary>
	private bool _bScrollMoved;

	/// <summary>
	/// The release speed, in screen pixels per second, that Update decays to zero over the inertia
	/// window.
	/// </summary>
	private float _scrollVelocity;

	private float _timeTouchPhaseEnded;

	private float _timeTouchDelta;

	/// <summary>
	/// Despite its name, this holds the touch y of the previous move sample, not a difference.
	/// </summary>
	private float _scrollInputPreviousDelta;

	/// <summary>
	/// The y values at press and release decide which scroll limit EndedMovePageCamera enforces.
	/// </summary>
	private float _inputPressedY;

	private float _inputEndedY;

	/// <summary>
	/// The scroll limits on the list camera's local y. The min is the starting top position and the
	/// max is the far end of the list.
	/// </summary>
	private float _minCameraY;

	private float _maxCameraY;

	private float _ListCameraHeight;

	private const float _inertiaDuration = 0.5f;

	/// <summary>
	/// Remembered so that RecvRetryConnection can resend the same language after a reconnect.
	/// </summary>
	private eLanguageType _currentSelectLanguage;

	public BackButton _uiBackButton;

	private void Start()
	{
	}

	/// <summary>
	/// Builds every menu object once and parents it to this object on its layer. The credit objects
	/// go under _objCreditRoot instead. InitScene calls this only while _objMenu is null, so later
	/// entries to the scene reuse the same objects. Offsets are design pixels multiplied by
	/// MyUIScreen.scale.
	/// </summary>
	private void CreateUI()
	{
		this._objMenu = new GameObject[4];
		this._spriteMenu = new Sprite[4];
		for (int i = 0; i < 4; i++)
		{
			this._objMenu[i] = new GameObject(this._strMenuName[i]);
			this._objMenu[i].layer = base.gameObject.layer;
			this._objMenu[i].transform.parent = base.gameObject.transform;
		}
		this._spriteMenu[0] = UISpriteController.AddSprite(this._objMenu[0], this._sm, UI_menu_info.info, 15, true);
		this._spriteMenu[1] = UISpriteController.AddSprite(this._objMenu[1], this._sm, UI_menu_info.info, 19, true);
		this._spriteMenu[2] = UISpriteController.AddSprite(this._objMenu[2], this._sm, UI_menu_info.info, 17, true);
		this._spriteMenu[3] = UISpriteController.AddSprite(this._objMenu[3], this._sm, UI_menu_info.info, 13, true);
		// The rightmost button (tutorial) goes near the top-right corner, and the loop then walks
		// leftwards through the remaining buttons.
		Vector3 position = new Vector3(MyUIScreen.halfWidth - 130f * MyUIScreen.scale, MyUIScreen.halfHeight - 54f * MyUIScreen.scale, 0f);
		for (int i = 3; i >= 0; i--)
		{
			UISpriteController.Transform(this._spriteMenu[i], position);
			if (i > 0)
			{
				// Each step left is half the current button's column-2 value plus half the next
				// button's, plus a gap of 16, times scale. For example, values 60 and 80 at scale
				// 1 give 30 + 40 + 16 = 86 units. Integer division drops odd halves, so 61 / 2 =
				// 30.
				position.x -= (float)(UI_menu_info.info[this._spriteMenu[i].uiIndex, 2] / 2 + UI_menu_info.info[this._spriteMenu[i - 1].uiIndex, 2] / 2 + 16) * MyUIScreen.scale;
			}
		}
		this._objCommonUI = new GameObject[1];
		this._spriteCommonUI = new Sprite[1];
		for (int i = 0; i < 1; i++)
		{
			this._objCommonUI[i] = new GameObject(this._strCommonUIName[i]);
			this._objCommonUI[i].layer = base.gameObject.layer;
			this._objCommonUI[i].transform.parent = base.gameObject.transform;
		}
		// This background is the anchor for the company and language panels, which are all placed
		// relative to its local position.
		this._objCommonUI[0].transform.localPosition = new Vector3(MyUIScreen.halfWidth / 2f - 30f * MyUIScreen.scale, -56f * MyUIScreen.scale, 0f);
		this._spriteCommonUI[0] = UISpriteController.AddSprite(this._objCommonUI[0], this._sm, UI_menu_info.info, 0, false);
		this._objCompanyUI = new GameObject[14];
		this._spriteCompanyUI = new Sprite[14];
		for (int i = 0; i < 14; i++)
		{
			this._objCompanyUI[i] = new GameObject(this._strCompanyUIName[i]);
			this._objCompanyUI[i].layer = base.gameObject.layer;
			this._objCompanyUI[i].transform.parent = base.gameObject.transform;
		}
		// The company panel background sits 14 right and 120 up from the anchor. The three link
		// buttons below form a row 100 apart, starting 92 left of and 40 below that background.
		position = this._objCommonUI[0].transform.localPosition;
		position.x += 14f * MyUIScreen.scale;
		position.y += 120f * MyUIScreen.scale;
		this._objCompanyUI[0].transform.localPosition = position;
		this._spriteCompanyUI[0] = UISpriteController.AddSprite(this._objCompanyUI[0], this._sm, UI_menu_info.info, 1, false);
		position = this._objCompanyUI[0].transform.localPosition;
		position.x -= 92f * MyUIScreen.scale;
		position.y -= 40f * MyUIScreen.scale;
		this._objCompanyUI[1].transform.localPosition = position;
		this._spriteCompanyUI[1] = UISpriteController.AddSprite(this._objCompanyUI[1], this._sm, UI_menu_info.info, 6, true);
		position = this._objCompanyUI[1].transform.localPosition;
		position.x += 100f * MyUIScreen.scale;
		this._objCompanyUI[2].transform.localPosition = position;
		this._spriteCompanyUI[2] = UISpriteController.AddSprite(this._objCompanyUI[2], this._sm, UI_menu_info.info, 8, true);
		position = this._objCompanyUI[2].transform.localPosition;
		position.x += 100f * MyUIScreen.scale;
		this._objCompanyUI[3].transform.localPosition = position;
		this._spriteCompanyUI[3] = UISpriteController.AddSprite(this._objCompanyUI[3], this._sm, UI_menu_info.info, 10, true);
		position = this._objCommonUI[0].transform.localPosition;
		position.x += 10f * MyUIScreen.scale;
		position.y -= 10f * MyUIScreen.scale;
		this._objCompanyUI[4].transform.localPosition = position;
		this._spriteCompanyUI[4] = UISpriteController.AddSprite(this._objCompanyUI[4], this._sm, UI_menu_info.info, 12, false);
		position = this._objCommonUI[0].transform.localPosition;
		position.x += 10f * MyUIScreen.scale;
		position.y -= 150f * MyUIScreen.scale;
		this._objCompanyUI[5].transform.localPosition = position;
		this._spriteCompanyUI[5] = UISpriteController.AddSprite(this._objCompanyUI[5], this._sm, UI_menu_info.info, 5, true);
		// The version label goes 160 left and 24 up from the anchor, and the version glyphs
		// continue to its right.
		position = this._objCommonUI[0].transform.localPosition;
		position.x -= 160f * MyUIScreen.scale;
		position.y += 24f * MyUIScreen.scale;
		this._objCompanyUI[7].transform.localPosition = position;
		this._spriteCompanyUI[7] = UISpriteController.AddSprite(this._objCompanyUI[7], this._sm, UI_menu_info.info, 55, false);
		// Each glyph is centered by advancing half its own column-2 value plus 1 before placing it
		// and the same amount again after. Sprite 56 serves both the dot after the label and every
		// '.' in the version string.
		position = this._objCompanyUI[7].transform.localPosition;
		position.x += (float)((UI_menu_info.info[55, 2] / 2) * MyUIScreen.scale);
		position.x += (float)((UI_menu_info.info[56, 2] / 2 + 1) * MyUIScreen.scale);
		this._objCompanyUI[8].transform.localPosition = position;
		this._spriteCompanyUI[8] = UISpriteController.AddSprite(this._objCompanyUI[8], this._sm, UI_menu_info.info, 56, false);
		position.x += (float)((UI_menu_info.info[56, 2] / 2 + 1) * MyUIScreen.scale);
		// Each character of the version string must be a digit or '.', because Convert.ToInt32
		// throws a FormatException on anything else. Digit d uses sprite 45 + d. For "1.2", slot 9
		// gets sprite 46, slot 10 gets sprite 56 and slot 11 gets sprite 47.
		string text = Document.appVersion;
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == '.')
			{
				position.x += (float)((UI_menu_info.info[56, 2] / 2 + 1) * MyUIScreen.scale);
				this._objCompanyUI[9 + i].transform.localPosition = position;
				this._spriteCompanyUI[9 + i] = UISpriteController.AddSprite(this._objCompanyUI[9 + i], this._sm, UI_menu_info.info, 56, false);
				position.x += (float)((UI_menu_info.info[56, 2] / 2 + 1) * MyUIScreen.scale);
			}
			else
			{
				int num = Convert.ToInt32(text.Substring(i, 1));
				position.x += (float)((UI_menu_info.info[45 + num, 2] / 2 + 1) * MyUIScreen.scale);
				this._objCompanyUI[9 + i].transform.localPosition = position;
				this._spriteCompanyUI[9 + i] = UISpriteController.AddSprite(this._objCompanyUI[9 + i], this._sm, UI_menu_info.info, 45 + num, false);
				position.x += (float)((UI_menu_info.info[45 + num, 2] / 2 + 1) * MyUIScreen.scale);
			}
		}
		this._objLangUI = new GameObject[17];
		this._spriteLangUI = new Sprite[17];
		for (int i = 0; i < 17; i++)
		{
			this._objLangUI[i] = new GameObject(this._strLangUIName[i]);
			this._objLangUI[i].layer = base.gameObject.layer;
			this._objLangUI[i].transform.parent = base.gameObject.transform;
		}
		// The grid starts 120 left of and 180 up from the anchor, with three buttons per row.
		// After i = 2 and i = 5 it wraps back to the start x and drops by sprite 21's column-3
		// value plus 60; otherwise it steps right by sprite 21's column-2 value plus 40. This puts
		// KR, EN and FR on the first row, DE, JP and CN on the second, and TW alone on the third.
		position = this._objCommonUI[0].transform.localPosition;
		position.x -= 120f * MyUIScreen.scale;
		position.y += 180f * MyUIScreen.scale;
		for (int i = 0; i < 7; i++)
		{
			this._objLangUI[i].transform.localPosition = position;
			this._spriteLangUI[i] = UISpriteController.AddSprite(this._objLangUI[i], this._sm, UI_menu_info.info, 21 + i, true);
			// The collider must already exist here. Growing it by 40 in height while lowering its
			// center by 20 keeps the top edge where it was and extends the bottom 40 downward,
			// over the label underneath. The width grows by 20 in total.
			Vector3 vector = (this._objLangUI[i].GetComponent("BoxCollider") as BoxCollider).size;
			vector.x += 20f * MyUIScreen.scale;
			vector.y += 40f * MyUIScreen.scale;
			(this._objLangUI[i].GetComponent("BoxCollider") as BoxCollider).size = vector;
			vector = (this._objLangUI[i].GetComponent("BoxCollider") as BoxCollider).center;
			vector.y -= 20f * MyUIScreen.scale;
			(this._objLangUI[i].GetComponent("BoxCollider") as BoxCollider).center = vector;
			// Each label goes under its button, half of sprite 21's column-3 value plus 16 lower.
			this._objLangUI[i + 7].transform.localPosition = new Vector3(position.x, position.y - (float)((UI_menu_info.info[21, 3] / 2 + 16) * MyUIScreen.scale), 0f);
			this._spriteLangUI[i + 7] = UISpriteController.AddSprite(this._objLangUI[i + 7], this._sm, UI_menu_info.info, 28 + i, false);
			if ((i + 1) % 3 == 0)
			{
				Vector3 localPosition = this._objCommonUI[0].transform.localPosition;
				position.x = localPosition.x - 120f * MyUIScreen.scale;
				position.y -= (float)((UI_menu_info.info[21, 3] + 60) * MyUIScreen.scale);
			}
			else
			{
				position.x += (float)((UI_menu_info.info[21, 2] + 40) * MyUIScreen.scale);
			}
		}
		// TW is alone on row three, so it and its label move to the x of JP and JPLang, centering
		// them under the middle column.
		position = this._objLangUI[4].transform.localPosition;
		UISpriteController.Transform(this._spriteLangUI[6], new Vector3(position.x, this._objLangUI[6].transform.localPosition.y, 0f));
		position = this._objLangUI[11].transform.localPosition;
		UISpriteController.Transform(this._spriteLangUI[13], new Vector3(position.x, this._objLangUI[13].transform.localPosition.y, 0f));
		// The two separator lines go 30 below the middle labels of rows one and two, using the
		// same sprite as company slot 4.
		position = this._objLangUI[8].transform.localPosition;
		position.y -= 30f * MyUIScreen.scale;
		this._objLangUI[14].transform.localPosition = position;
		this._spriteLangUI[14] = UISpriteController.AddSprite(this._objLangUI[14], this._sm, UI_menu_info.info, 12, false);
		position = this._objLangUI[11].transform.localPosition;
		position.y -= 30f * MyUIScreen.scale;
		this._objLangUI[15].transform.localPosition = position;
		this._spriteLangUI[15] = UISpriteController.AddSprite(this._objLangUI[15], this._sm, UI_menu_info.info, 12, false);
		// The check marker is created without a position. UpdateLanguage places it 44 right of and
		// 24 above the selected button.
		this._spriteLangUI[16] = UISpriteController.AddSprite(this._objLangUI[16], this._sm, UI_menu_info.info, 2, false);
		this._objInfo = new GameObject("info");
		// The default-panel caption comes from LoadingOtherText.strMsg, taken from the row for the
		// current language and column 2. The caption is set once here, so a later language change
		// does not re-read it.
		SceneManager.script.textManager.SetTextConfig(new Color(0.43137255f, 0.33333334f, 0.05490196f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
		SceneManager.script.textManager.AddTextMesh(this._objInfo, Document.currentLanguage, LoadingOtherText.strMsg[(int)Document.currentLanguage, 2], 220f - MyUIScreen.hHalfGap / 2f, -106f + MyUIScreen.hHalfGap / 2f);
		this._objInfo.transform.parent = base.gameObject.transform;
		// The credit objects take the credit root's layer rather than this object's and are drawn
		// with _smCredit.
		this._objCreditCompany = new GameObject[5];
		this._spriteCreditCompany = new Sprite[5];
		this._objCredit = new GameObject[5];
		this._spriteCredit = new Sprite[5];
		for (int i = 0; i < 5; i++)
		{
			this._objCredit[i] = new GameObject("Credit" + i.ToString());
			this._objCredit[i].transform.parent = this._objCreditRoot.transform;
			this._objCredit[i].layer = this._objCreditRoot.layer;
		}
		// The logos stack downward from y = 160 at z = -1, with a 50 gap after the first and 20
		// after the others. At scale 1 they sit at 160, 110, 90, 70 and 50, and position ends at
		// 30.
		position = new Vector3(0f, 160f * MyUIScreen.scale, -1f);
		for (int i = 0; i < 5; i++)
		{
			this._objCreditCompany[i] = new GameObject("Credit Company" + i.ToString());
			this._objCreditCompany[i].transform.parent = this._objCreditRoot.transform;
			this._objCreditCompany[i].layer = this._objCreditRoot.layer;
			this._objCreditCompany[i].transform.localPosition = position;
			this._spriteCreditCompany[i] = UISpriteController.AddSprite(this._objCreditCompany[i], this._smCredit, UI_menu_info.info, 40 + i, false);
			if (i == 0)
			{
				position.y -= 50f * MyUIScreen.scale;
			}
			else
			{
				position.y -= 20f * MyUIScreen.scale;
			}
		}
		// The link text is picked from the current language only when CreateUI runs, and both
		// TextMeshes get the same string.
		if (Document.currentLanguage == eLanguageType.CN)
		{
			this._textURL_2.text = (this._textURL.text = "M.PUBLISHER.EXAMPLE\nHTTP://FACEBOOK.COM/PUBLISHER\nHTTP://TWITTER.COM/#!/PUBLISHER\nHTTP://E.WEIBO.COM/PUBLISHER\nHTTP://YOUTUBE.COM/PUBLISHERGAMES");
		}
		else if (Document.currentLanguage == eLanguageType.TW)
		{
			this._textURL_2.text = (this._textURL.text = "M.PUBLISHER.EXAMPLE\nHTTP://FACEBOOK.COM/PUBLISHERTAIWAN\nHTTP://TWITTER.COM/#!/PUBLISHER\nHTTP://YOUTUBE.COM/PUBLISHERGAMES");
		}
		else if (Document.currentLanguage == eLanguageType.JP)
		{
			this._textURL_2.text = (this._textURL.text = "M.PUBLISHER.EXAMPLE\nHTTP://FACEBOOK.COM/PUBLISHERJAPAN\nHTTP://TWITTER.COM/PUBLISHER_JAPAN\nHTTP://YOUTUBE.COM/PUBLISHERGAMES");
		}
		else
		{
			this._textURL_2.text = (this._textURL.text = "M.PUBLISHER.EXAMPLE\nHTTP://FACEBOOK.COM/PUBLISHER\nHTTP://TWITTER.COM/#!/PUBLISHER\nHTTP://YOUTUBE.COM/PUBLISHERGAMES");
		}
		// The font is picked by screen width: 2048 or more uses the text manager's size-40 font,
		// 960 or more uses _font2, and anything smaller uses _font. The renderer's material is
		// swapped to the font's material along with the font, so the glyph texture matches.
		if (Screen.width >= 2048)
		{
			this._textURL.font = (this._textURL_2.font = SceneManager.script.textManager._font40);
			this._textURL.gameObject.renderer.material = (this._textURL_2.gameObject.renderer.material = SceneManager.script.textManager._font40.material);
		}
		else if (Screen.width >= 960)
		{
			this._textURL.font = (this._textURL_2.font = this._font2);
			this._textURL.gameObject.renderer.material = (this._textURL_2.gameObject.renderer.material = this._font2.material);
		}
		else
		{
			this._textURL.font = (this._textURL_2.font = this._font);
			this._textURL.gameObject.renderer.material = (this._textURL_2.gameObject.renderer.material = this._font.material);
		}
		// The link text is tinted black and stays inactive until SetSubMenu(2) turns it on.
		this._textURL.gameObject.renderer.material.color = new Color(0f, 0f, 0f);
		this._textURL.gameObject.active = false;
		this._textURL_2.gameObject.renderer.material.color = new Color(0f, 0f, 0f);
		this._textURL_2.gameObject.active = false;
		// Continuing the example at scale 1, the first credit image lands at y = 30 - 240 = -210.
		// The next rows sit 280 apart, with a left column at x = -100 and a right column at x =
		// 100, plus a further 30 right for the last image.
		position.y -= 240f * MyUIScreen.scale;
		this._objCredit[0].transform.localPosition = position;
		this._spriteCredit[0] = UISpriteController.AddSprite(this._objCredit[0], this._smCredit, UI_menu_info.info, 35, false);
		position = this._objCredit[0].transform.localPosition;
		position.x = -100f * MyUIScreen.scale;
		position.y -= 280f * MyUIScreen.scale;
		this._objCredit[1].transform.localPosition = position;
		this._spriteCredit[1] = UISpriteController.AddSprite(this._objCredit[1], this._smCredit, UI_menu_info.info, 36, false);
		position = this._objCredit[1].transform.localPosition;
		position.x = 100f * MyUIScreen.scale;
		this._objCredit[2].transform.localPosition = position;
		this._spriteCredit[2] = UISpriteController.AddSprite(this._objCredit[2], this._smCredit, UI_menu_info.info, 39, false);
		position = this._objCredit[1].transform.localPosition;
		position.y -= 280f * MyUIScreen.scale;
		this._objCredit[3].transform.localPosition = position;
		this._spriteCredit[3] = UISpriteController.AddSprite(this._objCredit[3], this._smCredit, UI_menu_info.info, 38, false);
		position = this._objCredit[2].transform.localPosition;
		position.y -= 280f * MyUIScreen.scale;
		position.x += 30f * MyUIScreen.scale;
		this._objCredit[4].transform.localPosition = position;
		this._spriteCredit[4] = UISpriteController.AddSprite(this._objCredit[4], this._smCredit, UI_menu_info.info, 37, false);
		// The credit body is one fixed multi-line string. InitCreditCamera positions it, and it is
		// shown only on sub-menu 2, with the same width-based font choice as the link text.
		this._textCredit.text = "<Game Design Support>\nDana Fields\n\n<Graphic Design Support>\nErin Holt\n\n<Server Programmer>\nGavin Reed\nHazel Ward\n\n<Client Programmer>\nIvan Brooks\n\n<Sound Director>\nJonah Price\n\n<Sound Effect>\nJonah Price\n\n<BGM>\nJonah Price \nKara Doyle\nLiam Shaw\n\n<Service Management>\nMason Cole\nNora Blake\nOwen Hart\n\n<Localization>\nPaula Stone\nQuinn Marsh\nRosa Vale\nSelma Dunn\nTara Frost\nUmar Lane\nVera Moss\nWade Finch\nXena Pruitt\n\n<Hub>\nYara Wells\nZane Hollis\nAdam Pierce\nBram\nCaleb Rowe\nDella Knox\nEthan Vance\nFlora Baines\nGrant Ellis\nHelen Nash\n\n<Channel Marketing>\nIris Keene\nJared Voss\nKelsey Rhodes\nLogan Pratt\nMaya Quill\nNolan Birch\n\n<PR>\nOlive Hughes\nPeter Lyle\nRuth Gaines\nSimon Tate\n\n<MOVIE>\nTrevor Noble \nUna Sparks \n\n<Marketing>\nVictor Hale\nWendy Cross \nXavier Dale \nYvonne Fisk\nZack Moore \nAbby Lund \nBlake Orton\nCora Haynes\n\n<QA>\nDerek Wolfe\nElena Ford \nFelix Grey \nGina Rourke \n\n<Module Integration>\nHugo Barnes\nIvy Carver\nJack Denton\nKira Easton\nLeon Farrow\nMina Garner\n\n<Special Thanks>\nNina Harlow - The Beautiful CEO\nOscar Irwin\nPia Jensen\nHelpful Crew - newbie testers\nQuentin Kerr\nRita Lowell \n\n\nAnd the most important person, U";
		if (Screen.width >= 2048)
		{
			this._textCredit.font = SceneManager.script.textManager._font40;
			this._textCredit.gameObject.renderer.material = SceneManager.script.textManager._font40.material;
		}
		else if (Screen.width >= 960)
		{
			this._textCredit.font = this._font2;
			this._textCredit.gameObject.renderer.material = this._font2.material;
		}
		else
		{
			this._textCredit.font = this._font;
			this._textCredit.gameObject.renderer.material = this._font.material;
		}
		this._textCredit.gameObject.renderer.material.color = new Color(0f, 0f, 0f);
		this._textCredit.gameObject.active = false;
	}

	/// <summary>
	/// Looks up the shared UI objects by their scene paths, builds the UI on first entry, clears
	/// any press state left from earlier, and shows the player info and money bar.
	/// </summary>
	public void InitScene()
	{
		this._myInfoUI = (GameObject.Find("UI/MyInfo").GetComponent("NetworkPlayerInfo") as NetworkPlayerInfo);
		this._camera = GameObject.Find("SpriteManager").camera;
		this._netMoney = (GameObject.Find("UI/MyMoney").GetComponent("NetMoneyUI") as NetMoneyUI);
		this._loadingController = (GameObject.Find("UI/Loading").GetComponent("Loading") as Loading);
		if (this._objMenu == null)
		{
			this.CreateUI();
		}
		this._bPressMenu = false;
		this._bPressButton = false;
		this._currentPressInput = -1;
		this._loadingController.SetActive(false);
		this._myInfoUI.SetActive(true);
		this._myInfoUI.UpdateInformation(Document.myNickName, SaveData.myInfo.netGame.nPoint, (int)SaveData.myInfo.netGame.byGrade, SaveData.myInfo.shCountry);
		this._netMoney.SetActive(true, new Vector3(-MyUIScreen.halfWidth + 6f * MyUIScreen.scale, MyUIScreen.halfHeight - 6f * MyUIScreen.scale, 0f));
		// Every language and company sprite is hidden first. SetSubMenu hides only the panel named
		// by the stored nInfoSubMenu, so a panel could otherwise stay visible.
		for (int i = 0; i < 17; i++)
		{
			UISpriteController.HideSprite(this._spriteLangUI[i]);
		}
		for (int i = 0; i < 14; i++)
		{
			UISpriteController.HideSprite(this._spriteCompanyUI[i]);
		}
		this.InitCreditCamera();
		this._bScrollMoved = false;
		// Returning from a game, for example after the replayed tutorial, resumes the sub-menu
		// stored in Document.nInfoSubMenu and restarts the menu music and walking animation. Any
		// other entry opens the default company panel.
		if (SceneManager.prevSC == SceneType.Game)
		{
			SceneManager.script.audio.PlayBGM(SoundBGMIndex.Menu);
			SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Walking, true);
			this.SetSubMenu(Document.nInfoSubMenu);
		}
		else
		{
			this.SetSubMenu(-1);
		}
	}

	/// <summary>
	/// Hides the shared player, money and loading UI and destroys the back button when the scene is
	/// left.
	/// </summary>
	public void OutScene()
	{
		this._loadingController.SetActive(false);
		this._myInfoUI.SetActive(false);
		this._netMoney.SetActive(false);
		this._uiBackButton.Destroy();
	}

	/// <summary>
	/// While a scroll is active and there is not exactly one touch, no other input is handled. A
	/// nonzero velocity decays as t = (now - release) / 0.5, with speed = lerp(velocity, 0, t), and
	/// stops once t reaches 0.5, which is 0.25 s after release. For 800 px/s, the speed is 640 at
	/// 0.1 s and 400 at the stop. With zero velocity, the flag stays set and this branch just
	/// returns until the next single touch.
	/// </summary>
	private void Update()
	{
		if (this._bScrollMoved && Input.touchCount != 1)
		{
			if (this._scrollVelocity != 0f)
			{
				float num = (Time.time - this._timeTouchPhaseEnded) / 0.5f;
				float delta = Mathf.Lerp(this._scrollVelocity, 0f, num);
				this.MovePageCamera(delta * Time.deltaTime);
				if (num >= 0.5f)
				{
					this._scrollVelocity = 0f;
					this._bScrollMoved = false;
					this.EndedMovePageCamera();
				}
			}
			return;
		}
		// All touch input is ignored while a popup, a friend battle or the loading animation is
		// running.
		if (PopupSceneManager.bPopupSceneOn || CPopupController.popupOn || SceneManager.script._friendBattle.bProcessingBattle || this._loadingController.bAni)
		{
			return;
		}
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				this.InputPressResult(Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				this.InputMovedResult(Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				this.InputEndedResult(Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Canceled)
			{
				this.InputCancelResult(Input.GetTouch(0).position);
			}
		}
	}

	/// <summary>
	/// The top buttons are tested first. A pressed sprite is shown by switching to the entry after
	/// its uiIndex, and the move, end and cancel handlers undo this with uiIndex - 1. If no top
	/// button is hit, the current sub-menu decides what the press does.
	/// </summary>
	private void InputPressResult(Vector3 input)
	{
		Ray ray = this._camera.ScreenPointToRay(input);
		RaycastHit raycastHit;
		int num = -1;
		for (int i = 0; i < 4; i++)
		{
			if (this._objMenu[i].GetComponent("BoxCollider") as BoxCollider != null && (this._objMenu[i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out raycastHit, 100f))
			{
				num = i;
				break;
			}
		}
		if (num != -1)
		{
			this._bPressMenu = true;
			this._bPressButton = false;
			this._bScrollMoved = false;
			this._currentPressInput = num;
			UISpriteController.ChangeSprite(this._spriteMenu[num], this._sm, UI_menu_info.info, this._spriteMenu[num].uiIndex + 1);
		}
		else
		{
			num = -1;
			this._bPressMenu = false;
			this._bPressButton = false;
			int nInfoSubMenu = Document.nInfoSubMenu;
			if (nInfoSubMenu != -1)
			{
				if (nInfoSubMenu != 1)
				{
					if (nInfoSubMenu == 2)
					{
						// The list camera's pixelRect is in screen pixels, the same space as the
						// touch position, so a plain bounds test decides whether the drag scrolls
						// the credits.
						if (input.x <= this._listCamera.pixelRect.xMax && input.x >= this._listCamera.pixelRect.xMin && input.y <= this._listCamera.pixelRect.yMax && input.y >= this._listCamera.pixelRect.yMin)
						{
							this._bScrollMoved = true;
							this._inputPressedY = input.y;
							this._scrollInputPreviousDelta = input.y;
							this._scrollVelocity = 0f;
						}
					}
				}
				else
				{
					// On the language page, a selection takes effect on press rather than on
					// release, and the hit index becomes the language through the LangUIIndex and
					// eLanguageType match.
					for (int i = 0; i < 17; i++)
					{
						if (this._objLangUI[i].GetComponent("BoxCollider") as BoxCollider != null && (this._objLangUI[i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out raycastHit, 100f))
						{
							num = i;
							break;
						}
					}
					if (num != -1)
					{
						SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
						this._currentSelectLanguage = (eLanguageType)num;
						this.UpdateLanguage(num);
					}
				}
			}
			else
			{
				for (int i = 0; i < 14; i++)
				{
					if (this._objCompanyUI[i].GetComponent("BoxCollider") as BoxCollider != null && (this._objCompanyUI[i].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out raycastHit, 100f))
					{
						num = i;
						break;
					}
				}
				if (num != -1)
				{
					// Slot 5 opens its link at once. Other company slots only highlight here and
					// act in InputEndedResult if the finger is still on them.
					if (num == 5)
					{
						Application.OpenURL(this._galrarexPuzzleFamilyAndroidGoogle);
					}
					else
					{
						this._bPressButton = true;
						this._currentPressInput = num;
						UISpriteController.ChangeSprite(this._spriteCompanyUI[this._currentPressInput], this._sm, UI_menu_info.info, this._spriteCompanyUI[this._currentPressInput].uiIndex + 1);
					}
				}
			}
		}
	}

	/// <summary>
	/// During a scroll, each move shifts the camera by the change in touch y since the last sample.
	/// Otherwise, sliding off a held button restores its sprite and clears the hold, so a later
	/// release does nothing.
	/// </summary>
	private void InputMovedResult(Vector3 input)
	{
		if (this._bScrollMoved)
		{
			// For example, a previous y of 300 and a current y of 320 lower the camera's world y
			// by 20, so the content follows the finger upward.
			this.MovePageCamera(input.y, this._scrollInputPreviousDelta);
			this._scrollInputPreviousDelta = input.y;
			this._timeTouchDelta = Time.time;
			return;
		}
		if (this._bPressMenu && this._currentPressInput != -1)
		{
			Ray ray = this._camera.ScreenPointToRay(input);
			RaycastHit raycastHit;
			if (this._objMenu[this._currentPressInput].GetComponent("BoxCollider") as BoxCollider == null || !(this._objMenu[this._currentPressInput].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out raycastHit, 100f))
			{
				UISpriteController.ChangeSprite(this._spriteMenu[this._currentPressInput], this._sm, UI_menu_info.info, this._spriteMenu[this._currentPressInput].uiIndex - 1);
				this._bPressMenu = false;
				this._currentPressInput = -1;
			}
		}
		if (this._bPressButton && this._currentPressInput != -1)
		{
			Ray ray2 = this._camera.ScreenPointToRay(input);
			RaycastHit raycastHit2;
			int nInfoSubMenu = Document.nInfoSubMenu;
			if (nInfoSubMenu != -1)
			{
				return;
			}
			if (this._objCompanyUI[this._currentPressInput].GetComponent("BoxCollider") as BoxCollider == null || !(this._objCompanyUI[this._currentPressInput].GetComponent("BoxCollider") as BoxCollider).Raycast(ray2, out raycastHit2, 100f))
			{
				this._bPressButton = false;
				UISpriteController.ChangeSprite(this._spriteCompanyUI[this._currentPressInput], this._sm, UI_menu_info.info, this._spriteCompanyUI[this._currentPressInput].uiIndex - 1);
				this._currentPressInput = -1;
			}
		}
	}

	/// <summary>
	/// A scroll release measures velocity as the change since the last move sample divided by the
	/// time since that sample, truncated to an int. For example, 300 to 330 within 0.05 s gives
	/// 600. Moves under 12 px clamp right away instead of flinging.
	/// </summary>
	private void InputEndedResult(Vector3 input)
	{
		if (this._bScrollMoved)
		{
			this._inputEndedY = input.y;
			if (Mathf.Abs(input.y - this._scrollInputPreviousDelta) >= 12f)
			{
				this._scrollVelocity = (float)((int)((input.y - this._scrollInputPreviousDelta) / (Time.time - this._timeTouchDelta)));
			}
			else
			{
				this.EndedMovePageCamera();
			}
			this._timeTouchPhaseEnded = Time.time;
			return;
		}
		if (this._bPressMenu && this._currentPressInput != -1)
		{
			Ray ray = this._camera.ScreenPointToRay(input);
			// The sprite is restored first, and the page opens only if the release is still over
			// the same button.
			UISpriteController.ChangeSprite(this._spriteMenu[this._currentPressInput], this._sm, UI_menu_info.info, this._spriteMenu[this._currentPressInput].uiIndex - 1);
			RaycastHit raycastHit;
			if (this._objMenu[this._currentPressInput].GetComponent("BoxCollider") as BoxCollider != null && (this._objMenu[this._currentPressInput].GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out raycastHit, 100f))
			{
				this.SetSubMenu(this._currentPressInput);
			}
			this._bPressMenu = false;
			this._currentPressInput = -1;
		}
		if (this._bPressButton && this._currentPressInput != -1)
		{
			Ray ray2 = this._camera.ScreenPointToRay(input);
			int nInfoSubMenu = Document.nInfoSubMenu;
			if (nInfoSubMenu != -1)
			{
				return;
			}
			{
				this._bPressButton = false;
				UISpriteController.ChangeSprite(this._spriteCompanyUI[this._currentPressInput], this._sm, UI_menu_info.info, this._spriteCompanyUI[this._currentPressInput].uiIndex - 1);
				RaycastHit raycastHit2;
				if (this._objCompanyUI[this._currentPressInput].GetComponent("BoxCollider") as BoxCollider != null && (this._objCompanyUI[this._currentPressInput].GetComponent("BoxCollider") as BoxCollider).Raycast(ray2, out raycastHit2, 100f))
				{
					// Only slots 1 to 3 act on release. Any other held company slot just gets its
					// sprite restored.
					switch (this._currentPressInput)
					{
					case 1:
						SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
						Application.OpenURL(this._galrarexHomepage);
						break;
					case 2:
						SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
						Application.OpenURL(this._galrarexFacebook);
						break;
					case 3:
						SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
						Application.OpenURL(this._galrarexTwitter);
						break;
					}
				}
				this._currentPressInput = -1;
			}
		}
	}

	/// <summary>
	/// Ends a scroll with an immediate clamp and releases any held button's sprite. A company
	/// sprite is restored only when the default panel is showing.
	/// </summary>
	private void InputCancelResult(Vector3 input)
	{
		if (this._bScrollMoved)
		{
			this.EndedMovePageCamera();
			this._bScrollMoved = false;
		}
		if (this._bPressMenu)
		{
			UISpriteController.ChangeSprite(this._spriteMenu[this._currentPressInput], this._sm, UI_menu_info.info, this._spriteMenu[this._currentPressInput].uiIndex - 1);
			this._bPressMenu = false;
			this._currentPressInput = -1;
		}
		else if (this._bPressButton)
		{
			int nInfoSubMenu = Document.nInfoSubMenu;
			if (nInfoSubMenu == -1)
			{
				UISpriteController.ChangeSprite(this._spriteCompanyUI[this._currentPressInput], this._sm, UI_menu_info.info, this._spriteCompanyUI[this._currentPressInput].uiIndex - 1);
			}
			this._bPressButton = false;
			this._currentPressInput = -1;
		}
	}

	/// <summary>
	/// Going back to the main menu is ignored while the loading animation plays.
	/// </summary>
	public void RecvPressedBackMessage()
	{
		if (!this._loadingController.bAni)
		{
			SceneManager.SetScene(SceneType.MainMenu);
		}
	}

	/// <summary>
	/// The values are -1 for the default panel, 0 for rank, 1 for language, 2 for credit and 3 for
	/// tutorial. Document.nInfoSubMenu is written only for -1, 1 and 2, so the rank and tutorial
	/// popups leave the current panel in place underneath. For 1 and 2, the panel to hide is read
	/// from the stored value before it is overwritten, so that assignment has to stay last.
	/// </summary>
	private void SetSubMenu(int menu)
	{
		// The caption is hidden first and shown again only where the default panel remains
		// visible.
		SceneManager.script.textManager.HideText(this._objInfo);
		if (menu == -1)
		{
			Document.nInfoSubMenu = menu;
			SceneManager.script.textManager.ShowText(this._objInfo);
			UISpriteController.ShowSprite(this._spriteCommonUI[0]);
			for (int i = 0; i < 14; i++)
			{
				UISpriteController.ShowSprite(this._spriteCompanyUI[i]);
			}
			for (int i = 0; i < 5; i++)
			{
				UISpriteController.HideSprite(this._spriteCredit[i]);
				UISpriteController.HideSprite(this._spriteCreditCompany[i]);
			}
			this._textCredit.gameObject.active = false;
			this._textURL.gameObject.active = false;
			this._textURL_2.gameObject.active = false;
		}
		else
		{
			int num = menu;
			if (num != 0)
			{
				if (num != 1)
				{
					if (num == 2)
					{
						SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
						// Leaving the default or language panel hides its sprites. Coming from the
						// credit page itself only re-runs the show steps.
						if (Document.nInfoSubMenu == -1)
						{
							for (int i = 0; i < 14; i++)
							{
								UISpriteController.HideSprite(this._spriteCompanyUI[i]);
							}
						}
						else if (Document.nInfoSubMenu == 1)
						{
							for (int i = 0; i < 17; i++)
							{
								if (this._spriteLangUI[i] != null)
								{
									UISpriteController.HideSprite(this._spriteLangUI[i]);
								}
							}
						}
						UISpriteController.HideSprite(this._spriteCommonUI[0]);
						for (int i = 0; i < 5; i++)
						{
							UISpriteController.ShowSprite(this._spriteCredit[i]);
							if (i == 0)
							{
								UISpriteController.ShowSprite(this._spriteCreditCompany[i]);
							}
						}
						this._textCredit.gameObject.active = true;
						this._textURL.gameObject.active = true;
						this._textURL_2.gameObject.active = true;
						// Each visit to the credit page resets the scroll position to the top.
						this.InitCreditCamera();
						Document.nInfoSubMenu = menu;
					}
				}
				else
				{
					SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
					if (Document.nInfoSubMenu == -1)
					{
						for (int i = 0; i < 14; i++)
						{
							UISpriteController.HideSprite(this._spriteCompanyUI[i]);
						}
					}
					for (int i = 0; i < 5; i++)
					{
						UISpriteController.HideSprite(this._spriteCredit[i]);
						UISpriteController.HideSprite(this._spriteCreditCompany[i]);
					}
					for (int i = 0; i < 17; i++)
					{
						if (this._spriteLangUI[i] != null)
						{
							UISpriteController.ShowSprite(this._spriteLangUI[i]);
						}
					}
					UISpriteController.ShowSprite(this._spriteCommonUI[0]);
					// Opening the language page calls UpdateLanguage with the current language,
					// which also saves, sends the update packet and shows the loading UI.
					this._currentSelectLanguage = Document.currentLanguage;
					this.UpdateLanguage((int)Document.currentLanguage);
					this._textCredit.gameObject.active = false;
					this._textURL.gameObject.active = false;
					this._textURL_2.gameObject.active = false;
					Document.nInfoSubMenu = menu;
				}
			}
			else
			{
				SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
				// Guest logins get a popup that offers to log in, and everyone else gets the
				// ranking popup scene.
				if (GalrarexHub.IsLoginTempUser())
				{
					CPopupController.PushPopup(CPopupInfo.Index.GuestRankingpage);
				}
				else
				{
					PopupSceneManager.OnPopupScene(PopupSceneType.Rank);
				}
				if (Document.nInfoSubMenu == -1)
				{
					SceneManager.script.textManager.ShowText(this._objInfo);
				}
			}
		}
		// The tutorial prompt is handled outside the chain above because that chain has no case
		// for 3. A "Yes" answer is handled in PopupResult.
		if (menu == 3)
		{
			if (Document.nInfoSubMenu == -1)
			{
				SceneManager.script.textManager.ShowText(this._objInfo);
			}
			SceneManager.script.audio.PlayUI(SoundUIIndex.Select);
			CPopupController.PushPopup(CPopupInfo.Index.InfoTutorial);
		}
	}

	/// <summary>
	/// Applies the language and saves it locally before any network check, so the choice persists
	/// even when the send is skipped. The language string's bytes are copied into a 2-byte array,
	/// so they must fit in 2 bytes, and shorter results leave trailing zeros.
	/// </summary>
	private void UpdateLanguage(int index)
	{
		MyDebugMsg.Log(string.Concat(new object[]
		{
			"[dbg] UpdateLanguage >> \tDocument.currentLanguage : ",
			Document.currentLanguage
		}));
		Document.currentLanguage = (eLanguageType)index;
		Vector3 localPosition = this._objLangUI[index].transform.localPosition;
		UISpriteController.Transform(this._spriteLangUI[16], new Vector3(localPosition.x + 44f * MyUIScreen.scale, localPosition.y + 24f * MyUIScreen.scale, 0f));
		FileManager.Save(FileManagerType.SAVE);
		byte[] array = new byte[2];
		CNetUtil.StringToBytes(Document.GetLanguageAsString(Document.currentLanguage)).CopyTo(array, 0);
		// When online play is expected but there is no connection, a reconnect is started instead
		// of sending. After it, RecvRetryConnection resends using _currentSelectLanguage.
		if (!Document.bOfflinePlay && (!CNetworkController.IsNetworkEnable || !CNetworkController.IsConnected))
		{
			SceneManager.script._retryConnection.StartReConnect(CPopupInfo.Index.NetworkErrorNotinsingle);
			return;
		}
		MyDebugMsg.Log(string.Concat(new object[]
		{
			"[dbg] UpdateLanguage #1 Document.currentLanguage : ",
			Document.currentLanguage
		}));
		CNetworkController.BeginSend(PacketMessageType.COMM_UPDATE_LANGUAGE, array);
		// The loading UI stays up until NetworkEventHandler gets the reply.
		this._loadingController.SetActive(true);
	}

	public void RecvRetryConnection()
	{
		this.UpdateLanguage((int)this._currentSelectLanguage);
	}

	/// <summary>
	/// For the language reply (30), a first byte of 0 means success, and the code then asks for the
	/// notice list. The loading UI stays up until message 11 arrives, is decoded and hides it. A
	/// nonzero first byte hides the loading UI at once.
	/// </summary>
	public void NetworkEventHandler()
	{
		NetState state = CNetwork.state;
		if (state == NetState.Receive)
		{
			switch (CNetwork.recvPacket.msgType)
			{
			case 2:
				CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
				break;
			case 11:
				Document.notice.DecodeServerMsg(CNetwork.recvPacket.msg);
				this._loadingController.SetActive(false);
				break;
			case 30:
				if (CNetwork.recvPacket.msg[0] == 0)
				{
					MyDebugMsg.Log("[dbg] COMM_UPDATE_LANGUAGE : " + CNetUtil.BytesToString(CNetwork.recvPacket.msg, 1, 2));
					CNetworkController.BeginSend(PacketMessageType.COMM_NOTICE);
				}
				else
				{
					this._loadingController.SetActive(false);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Sets up a replay of the tutorial as a single game and switches scenes. When the game ends,
	/// InitScene sees the previous scene was Game and reopens the stored sub-menu.
	/// </summary>
	public void RecvSingleGameEffect()
	{
		Document.myTutorial.ResetGameTutorial();
		Document.gameTutorialReplay = true;
		Document.myGameSlotItem.SetInfo(CGameSlotItemList._SingleStartIndex, 0);
		CGame.GameSetting(CGame.GameType.Arrange3, CGame.GameMode.Tutorial);
		SceneManager.SetScene(SceneType.Game);
	}

	/// <summary>
	/// A guest who picks the hub login from the ranking popup is sent to the title screen with
	/// Document.bHubLogin set. A "Yes" to the tutorial prompt starts the popup scene whose
	/// completion leads to RecvSingleGameEffect. An OK on a packet error disconnects and returns to
	/// the title screen.
	/// </summary>
	public void PopupResult(CPopup popup)
	{
		switch (popup.index)
		{
		case CPopupInfo.Index.GuestRankingpage:
			if (popup.result == CPopupInfo.Result.HubLogin)
			{
				Document.bHubLogin = true;
				SceneManager.SetScene(SceneType.Title);
			}
			break;
		case CPopupInfo.Index.InfoTutorial:
			if (popup.result == CPopupInfo.Result.Yes)
			{
				PopupSceneManager.OnPopupScene(PopupSceneType.SingleGameEffect);
			}
			break;
		case CPopupInfo.Index.NetworkErrorNotinsingle:
			break;
		case CPopupInfo.Index.CommErrorPacket:
			if (popup.result == CPopupInfo.Result.Ok)
			{
				CNetworkController.Disconnect();
				SceneManager.SetScene(SceneType.Title);
			}
			break;
		}
	}

	/// <summary>
	/// At scale 1 with no gaps, the viewport is the screen rect (192, 0, 288, 260). The camera's
	/// starting local y (-50 × hScale) becomes _minCameraY, and -3490 × hScale is the far limit.
	/// The orthographic size is set to the viewport's pixel height.
	/// </summary>
	private void InitCreditCamera()
	{
		this._listCamera.transform.localPosition = new Vector3(0f * MyUIScreen.scale, -50f * MyUIScreen.hScale, 0f);
		this._listCamera.pixelRect = new Rect(192f * MyUIScreen.scale + MyUIScreen.halfGap * 2f + MyUIScreen.hHalfGap * 2f, 0f * MyUIScreen.scale + MyUIScreen.hHalfGap * 2f, 288f * MyUIScreen.scale, 260f * MyUIScreen.scale);
		this._textCredit.gameObject.transform.localPosition = new Vector3(0f, -950f * MyUIScreen.wScale, 0f);
		this._textURL.gameObject.transform.localPosition = new Vector3(0f, 100f * MyUIScreen.wScale, 0f);
		this._textURL_2.gameObject.transform.localPosition = new Vector3(1f * MyUIScreen.wScale, 100f * MyUIScreen.wScale, 0f);
		this._maxCameraY = -3490f * MyUIScreen.hScale;
		this._listCamera.orthographicSize = this._listCamera.pixelRect.height;
		this._minCameraY = this._listCamera.transform.localPosition.y;
		this._bScrollMoved = false;
	}

	/// <summary>
	/// This moves the camera opposite to the finger, using world position, while the limits in
	/// EndedMovePageCamera are applied to local position.
	/// </summary>
	private void MovePageCamera(float input, float delta)
	{
		Vector3 position = this._listCamera.transform.position;
		position.y -= input - delta;
		this._listCamera.transform.position = position;
	}

	/// <summary>
	/// Update calls this with speed × deltaTime during inertia.
	/// </summary>
	private void MovePageCamera(float delta)
	{
		Vector3 position = this._listCamera.transform.position;
		position.y -= delta;
		this._listCamera.transform.position = position;
	}

	/// <summary>
	/// Only the limit in the direction of the gesture is enforced. An upward drag (press y below
	/// release y) stops at _maxCameraY, so a camera at -3600 with a max of -3490 is set back to
	/// -3490. A downward drag stops at _minCameraY, and equal y values leave the camera unclamped.
	/// </summary>
	private void EndedMovePageCamera()
	{
		Vector3 localPosition = this._listCamera.transform.localPosition;
		if (this._inputPressedY - this._inputEndedY < 0f)
		{
			localPosition.y = Mathf.Max(this._maxCameraY, localPosition.y);
			this._listCamera.transform.localPosition = localPosition;
		}
		else if (this._inputPressedY - this._inputEndedY > 0f)
		{
			localPosition.y = Mathf.Min(this._minCameraY, localPosition.y);
			this._listCamera.transform.localPosition = localPosition;
		}
	}
}
