// not use.

using UnityEngine;

/// <summary>
/// Declares the same fields and handler signatures as BackButton, but every body is empty, so it
/// creates no sprite and reacts to no input.
/// </summary>
public class ExchangeShopButton : MonoBehaviour
{
	public SpriteManager _smUI;
	public LayerMask _layer;
	
	public GameObject _obj;
	public Sprite _sprite;
	
	public Camera _camera;
	
	bool _bPress;
	
	void Start ()
	{
	}
	
	void Awake()
	{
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
	
	void Update()
	{
	}
	
	void InputPressResult(Vector3 input)
	{
	}
	
	void InputMovedResult(Vector3 input)
	{
	}
	
	void InputEndedResult(Vector3 input)
	{
	}
	
	void InputCanceledResult()
	{
	}
}
