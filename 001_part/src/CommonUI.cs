/*
 * MonoBehaviour for a shared menu UI bar. Start sizes the UI camera and then allocates object and
 * sprite slots indexed by MenuUIIndex, one per value below Max. It then builds the my-info area as
 * a child of this object.
 */
using UnityEngine;

public class CommonUI : MonoBehaviour
{
	public Camera _camera;
	public SpriteManager _smMenuUI;
	
	public GameObject[] _objMenuUI;
	public Sprite[] _sMenuUI;
	
	public TextManager _textManager; //MenuUITextManager
	
	/// <summary>
	/// Values index _objMenuUI and _sMenuUI; Max is the slot count, 26.
	/// </summary>
	public enum MenuUIIndex
	{
		Nickname = 0, 
		NicknameLine, 
		Class, 
		CountryBG, 
		Country, 
		MyInfoBestScore, 
		MyInfoRanking, 
		MyInfoPoint, 
		Heart, 
		HeartNum1, 
		HeartNum2, 
		HeartNum3, 
		HeartNum4, 
		HeartNum5, 
		HeartNum6, 
		HeartNum7, 
		HeartNum8, 
		Back, 
		MyPoint, 
		MyPointInfo, 
		MyRanking, 
		MyRankingInfo, 
		OtherPoint, 
		OtherPointInfo, 
		OtherRanking, 
		OtherRankingInfo, 
		Max, 		
	};
		

	void Start()
	{
		MyUtil.SetUICameraOrthographicSize(_camera, true);
		
		// Replaces any arrays assigned in the Inspector with empty ones of MenuUIIndex.Max
		// entries.
		_objMenuUI = new GameObject[(int)MenuUIIndex.Max];
		_sMenuUI = new Sprite[(int)MenuUIIndex.Max];

		CreateMyInfoUI();
	}

	void Update()
	{
	}
	
	void CreateMyInfoUI()
	{
		_objMenuUI[(int)MenuUIIndex.NicknameLine] = new GameObject("Nickname Line");
		_objMenuUI[(int)MenuUIIndex.NicknameLine].layer = gameObject.layer;
		_objMenuUI[(int)MenuUIIndex.NicknameLine].transform.parent = gameObject.transform;
		// Placed relative to the bottom edge: with scale 1 and halfHeight 400 it lands at (-240,
		// -330).
		_objMenuUI[(int)MenuUIIndex.NicknameLine].transform.localPosition = new Vector3(-240 * MyUIScreen.scale, -MyUIScreen.halfHeight + 70*MyUIScreen.scale, 0f);

		UpdateMyInfo(true);
		
		UpdateMyMoney(0, true, false);
	}
	
	//my info sprite 갱신
	public void UpdateMyInfo(bool bHide)
	{
	}
	
	//my info sprite 갱신
	public void UpdateCountry(bool bHide)
	{
	}	
	
	//my info sprite 갱신
	public void UpdateCountry(int country, bool bHide)
	{
		if( !bHide)
		{

		}
	}
	
	//my info sprite 갱신
	public void UpdateClass(bool bHide)
	{
	}	
	
	//my info sprite 갱신
	public void UpdateClass(eClassType c, bool bHide)
	{

	}

	public void UpdateMyMoney(int heart, bool bHide = false, bool bShowExchange = true)
	{
	}
	
	private void HideAllSprite()
	{
		// Skips slots that hold no sprite, so it can run before all sprites exist.
		for (int i = 0; i < (int)MenuUIIndex.Max; i++)
		{
			if (_sMenuUI[i] != null)
			{
				_sMenuUI[i].hidden = true;
			}
		}
	}
	
	public void SetUI(SceneType type)
	{
		switch (type)
		{

		default:
			break;
		}
	}
}
