/*
 * Builds a loading screen. Awake creates a child "Loading" object holding a sprite, stretches it
 * to the screen's aspect, and places and scales the corner loading animation. SetActive shows or
 * hides that animation together with the optional free-version text, and records the state that
 * bAni reports. SetFreeText fills in and styles that text, but only for the two free iPhone app
 * types.
 */
using UnityEngine;

public class AppLoading : MonoBehaviour
{
	public Camera _camera;
	public SpriteManager _sm;
	public SpriteManager _sm1024;

	GameObject _objLoading;
	Sprite _spriteLoading;

	public GameObject _objAniLoading;
	public GameObject _objAniLoadingAni;

	public GameObject _objFreeText;
	public Font _textMeshUnicodeFont;
	public Font _textMeshUnicodeFont_ch;
	public Font _textMeshUnicodeFont_jp;
	public Font _textMeshUnicodeFont_de;

	bool _bAni;
	float _fAniStartTime;

	public bool bAni
	{
		get
		{
			return _bAni;
		}
	}

	// Use this for initialization
	void Start () {
	
	}

	void Awake()
	{
		_objLoading = new GameObject("Loading");
		_objLoading.layer = this.gameObject.layer;
		_objLoading.transform.parent = this.gameObject.transform;
		_objLoading.transform.localPosition = new Vector3(0, 0, 0);

		float resizeRatio = 1.5f;
		
		// Width is stretched against a 1.5 aspect ratio and height stays 1. For example, 960x640
		// gives 960/(1.5*640) = 1.0, and 1136x640 gives about 1.18.
		float wScale = (float)Screen.width / (resizeRatio*(float)Screen.height);
		float aaa = 1.0f;
		_objLoading.transform.localScale = new Vector3(wScale, aaa,1);		//고정

		_spriteLoading = UISpriteController.AddSprite(_objLoading, _sm, UI_intro.info);
		MyUtil.SetUICameraOrthographicSize(_camera, true);

		_objAniLoading.transform.localPosition = new Vector3(MyUIScreen.halfWidth - 146f*MyUIScreen.wScale, -MyUIScreen.halfHeight + 30f*MyUIScreen.scale, -2);
		// Uniform scale relative to a 480-pixel-wide screen, so a 960-wide screen gives 2.
		_objAniLoading.transform.localScale = new Vector3(Screen.width/480f, Screen.width/480f, Screen.width/480f);
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetActive(bool bActive)
	{
		if(!bActive)
		{
			MyUtil.SetGameObjectActive(_objAniLoading, false);
			if(_objFreeText != null)
			{
				_objFreeText.active = false;
			}
		}
		else
		{
			MyUtil.SetGameObjectActive(_objAniLoading, true);
			// Called on every show, so the animation is played again each time the loader appears.
			_objAniLoadingAni.animation.Play();
			if(_objFreeText != null)
			{
				_objFreeText.active = true;
			}
		}
		// This stores the last requested state, not whether the animation is actually running.
		_bAni = bActive;
	}

	public void SetFreeText()
	{
		if(_objFreeText != null)
		{
			if(Document.appType == eApplicationType.RealServer_iPhone_Free
				|| Document.appType == eApplicationType.TestServer_iPhone_Free)
			{
				TextMesh tm = _objFreeText.GetComponent<TextMesh>() as TextMesh;
				// Row is the device language and column 4 selects this message.
				tm.text = LoadingOtherText.strMsg[(int)Document.currentDeviceLanguage, 4];
				TextManager.ParsingText(tm);
				// There are only two sizes: widths of 960 and above get 38, and anything narrower
				// (for example 640) gets 20.
				if(Screen.width >= 960)
				{
					tm.characterSize = 38;
				}
				else
				{
					tm.characterSize = 20;
				}
				switch(Document.currentDeviceLanguage)
				{
				case eLanguageType.CN: case eLanguageType.TW:
					tm.font = _textMeshUnicodeFont_ch;
					tm.renderer.material = _textMeshUnicodeFont_ch.material;
					break;
				case eLanguageType.JP:
					tm.font = _textMeshUnicodeFont_jp;
					tm.renderer.material = _textMeshUnicodeFont_jp.material;
					break;
				case eLanguageType.DE:
					tm.font = _textMeshUnicodeFont_de;
					tm.renderer.material = _textMeshUnicodeFont_de.material;
					break;
				default:
					tm.font = _textMeshUnicodeFont;
					tm.renderer.material = _textMeshUnicodeFont.material;
					break;
				}
				// The colour is set after the material swap so it applies to the newly assigned
				// material.
				tm.renderer.material.color = new Color(0f,0f,0f);
				tm.alignment = TextAlignment.Left;
				tm.anchor = TextAnchor.UpperLeft;
				_objFreeText.transform.localPosition = new Vector3(-MyUIScreen.halfWidth + 94f*MyUIScreen.scale, MyUIScreen.halfHeight - 36f*MyUIScreen.scale, -2);
			}
		}
	}
	void InitLoadingAnimation()
	{
	}
	void UpdateLoadingAnimation()
	{
	}
}
