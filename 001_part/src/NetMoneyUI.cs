/*
 * Draws a currency symbol followed by up to nine digit sprites showing the player's network money.
 * Awake creates one child object and sprite per slot, then hides them all. SetActive(bool, pos)
 * shows or hides them and stores the top-left anchor. When showing, it redraws from
 * SaveData.myInfo.nNetworkMoney. UpdateMyMoney places the symbol and passes the digit sprites to
 * UISpriteController.DrawNumber, left-aligned after it.
 */
using UnityEngine;

public class NetMoneyUI : MonoBehaviour
{
	public SpriteManager _smUI;
	
	
	enum UIIndex
	{
		MoneySymbol,			// 엔화표시
		Money1,					// 숫자
		/// <summary>
		/// MoneyMax is the last digit slot, giving nine digits and Max = 10, which must match the
		/// ten names in _strUI that Awake indexes.
		/// </summary>
		MoneyMax = Money1 + 8,
		
		Max,
	}
	
	GameObject[] _objUI;
	Sprite[] _sUI;
	
	string[] _strUI = {
		"Symbol",
		"Money1",
		"Money2",
		"Money3",
		"Money4",
		"Money5",
		"Money6",
		"Money7",
		"Money8",
		"Money9"
	};
	
	Vector3 _startPos = new Vector3(0, 0, 0);
	
	void Start ()
	{
	}
	
	void Awake()
	{
		_objUI = new GameObject[(int)UIIndex.Max];
		_sUI = new Sprite[(int)UIIndex.Max];
		
		int i;
		for (i = 0;  i < (int)UIIndex.Max;  ++i)
		{
			_objUI[i] = new GameObject(_strUI[i]);
			_objUI[i].layer = gameObject.layer;
			_objUI[i].transform.parent = gameObject.transform;
		}
		
			_sUI[(int)UIIndex.MoneySymbol] = UISpriteController.AddSprite(_objUI[(int)UIIndex.MoneySymbol], _smUI, UI_menu.info, 87, false);
			// Runs 9 times (MoneyMax - Money1 + 1), one digit sprite per slot, all starting from
			// row 88.
			for (i = 0; i < (int)UIIndex.MoneyMax- (int)UIIndex.Money1 + 1;  ++i)
				_sUI[(int)UIIndex.Money1 + i] = UISpriteController.AddSprite(_objUI[(int)UIIndex.Money1 + i], _smUI, UI_menu.info, 88, false);
			
		
		SetActive(false);
	}
	
	public void SetActive(bool bActive)
	{
		for (int i = 0;  i < (int)UIIndex.Max;  ++i)
		{
			if (bActive == true)
				UISpriteController.ShowSprite(_sUI[i]);
			else
				UISpriteController.HideSprite(_sUI[i]);
		}
	}
	
	public void SetActive(bool bActive, Vector3 pos)
	{
		// Positions are set after the sprites are shown; the redraw below needs _startPos already
		// stored.
		SetActive(bActive);
		_startPos = pos;
		
		if (bActive == true)
		{
			UpdateMyMoney(SaveData.myInfo.nNetworkMoney);
		}
	}
	
	public void UpdateMyMoney(int money)
	{
		Vector3 fakePos = _startPos;
		fakePos.x = _startPos.x
						+ UI_menu.info[87, 2]/2 * MyUIScreen.scale;
					
		fakePos.y = _startPos.y
						- UI_menu.info[87, 3]/2 * MyUIScreen.scale;
		// Centres the symbol so that its top-left corner sits at _startPos.
		UISpriteController.Transform(_sUI[0], fakePos);
		
		// Moves to the symbol's right edge: with width 20, scale 1 and start x 100, the symbol
		// centre is 110 and the digits start at 120.
		fakePos.x += UI_menu.info[87, 2]/2 * MyUIScreen.scale;
		UISpriteController.DrawNumber(money, _smUI, _sUI, (int)UIIndex.Money1, (int)UIIndex.MoneyMax - (int)UIIndex.Money1 + 1, UI_menu.info, 88, fakePos.x, fakePos.y, -4, eNumberAlign.Left);
	}
}
