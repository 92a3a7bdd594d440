/*
 * Declares slots for a name, country background, country flag, grade and grade stars. On
 * application quit it removes from _smUI each sprite it holds and destroys each object it holds.
 * Enabling and disabling call SetActive, and SetActive, UpdateInfo and UpdatePositionX have empty
 * bodies, so this component creates and draws nothing.
 */
using UnityEngine;

public class NetworkMyInfo : MonoBehaviour
{
	public SpriteManager _smUI;
	public LayerMask _layer;
	
	enum UIIndex
	{
		Name,
		CountryBG,
		Country,
		Grade,
		
		GradeStar1,
		/// <summary>
		/// GradeStar1 through GradeStarMax are slots 4 to 9, so Max is 10.
		/// </summary>
		GradeStarMax = GradeStar1 + 5,
		
		Max,
	}
	
	public GameObject[] _obj;
	public Sprite[] _sprite;
	public int[,] _imgInfo;
	public int _point;
	public int _ranking;
	float _startX;
	
	public Color _textColor;
	
	void Start ()
	{
	}
	
	void Awake()
	{
	}
	
	void OnEnable()
	{
		SetActive(true);
	}
	
	void OnDisable()
	{
		SetActive(false);
	}
	
	void OnApplicationQuit()
	{
		for (int i = 0; i < (int)UIIndex.Max; i++)
		{
			if (_sprite[i] != null)
			{
				_smUI.RemoveSprite(_sprite[i]);
				_sprite[i] = null;
			}
			
			if (_obj[i] != null)
			{
				Destroy(_obj[i]);
			}
		}
	}
	
	public void SetActive(bool bActive)
	{
	}
	
	public void UpdateInfo(int point, int ranking)
	{
	}
	
	public void UpdatePositionX(float posX, bool bShowSlotItemButton)
	{
	}
}
