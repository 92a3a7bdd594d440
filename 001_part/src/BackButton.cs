/*
 * Builds a back button in the top-right corner of the UI. A tap on it, or the Escape key, sends
 * "RecvPressedBackMessage" up the hierarchy. Awake creates the child object and sprite and leaves
 * them hidden until SetActive(true) is called. A touch is handled as press then release: a Began
 * hit on the box collider sets _bPress and shows the pressed image. A move off the collider, or a
 * cancel, clears it and restores the normal image, and an Ended still on the collider fires the
 * message. Nothing is handled, Escape included, while either popup flag is set.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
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
		// The collider raycasts below cast rays from this camera, so an object named
		// "SpriteManager" must exist before Awake.
		_camera = GameObject.Find("SpriteManager").camera;
		
		// Top right button
		_obj		= new GameObject("Back");
		_obj.transform.parent = gameObject.transform;
		// Insets the centre from the top-right corner by half of info[18,2] and info[18,3] plus
		// 10, all scaled; with info[18,2] = 60 and scale 1, x = halfWidth - 40.
		_obj.transform.localPosition = new Vector3(MyUIScreen.halfWidth - (UI_menu.info[18, 2]/2+10) * MyUIScreen.scale, MyUIScreen.halfHeight - (UI_menu.info[18, 3]/2+10) * MyUIScreen.scale, 0);
		// The next lines read a BoxCollider from _obj, so the collider must exist once this call
		// returns.
		_sprite		= UISpriteController.AddSprite(_obj, _smUI, UI_menu.info, 18, true);
		
		// Collider size expand
		Vector3 size = (_obj.GetComponent("BoxCollider") as BoxCollider).size;
		// Widens the hit area by 20 and heightens it by 12 scaled units beyond the collider's
		// size.
		size.x += 20 * MyUIScreen.scale;
		size.y += 12 * MyUIScreen.scale;
		(_obj.GetComponent("BoxCollider") as BoxCollider).size = size;
		
		// Starts hidden; the owner shows it through SetActive.
		SetActive(false);
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
		// Only hides the sprite; _obj's active state is left as it is.
		_sprite.hidden = true;
	}
	
	/// <summary>
	/// Removes the sprite from _smUI before destroying the object; Destroy(_obj) here resolves to
	/// UnityEngine.Object.Destroy, not this parameterless method.
	/// </summary>
	public void Destroy()
	{
		_smUI.RemoveSprite(_sprite);
		Destroy(_obj);
	}
	
	void OnApplicationQuit()
	{
		if (_obj != null)
		{
			MyUtil.DestroyGameObjectActive(_obj);
		}
	}
	
	void Update()
	{
		if (PopupSceneManager.bPopupSceneOn || CPopupController.popupOn)
			return;
	
		// Touch
		if (Input.touchCount > 0)
		{
			// Only the first touch is examined; other fingers are ignored.
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				InputPressResult(Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				InputMovedResult(Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				InputEndedResult(Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Canceled)
			{
				InputCanceledResult();
			}
		}
		
		// Keyboard
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// SetActive(false) only hides the sprite and deactivates _obj, so Escape still sends
			// the message while the button is hidden.
			SendMessageUpwards("RecvPressedBackMessage");
		}
	}
	
	void InputPressResult(Vector3 input)
	{
		Ray ray = _camera.ScreenPointToRay(input);
		RaycastHit hitInfo;
		if ((_obj.GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hitInfo, 160.0f))
		{
			SceneManager.script.audio.PlayUI(SoundUIIndex.Back);
			
			_bPress = true;
			// Pressed look: points the sprite's UVs at row 19's pixel coordinates instead of row
			// 18's.
			_sprite.lowerLeftUV = _smUI.PixelCoordToUVCoord(UI_menu.info[19, 0], UI_menu.info[19, 1]);
		}
	}
	
	void InputMovedResult(Vector3 input)
	{
		Ray ray = _camera.ScreenPointToRay(input);
		RaycastHit hitInfo;
		// The empty branch keeps the pressed state while the finger stays on the collider.
		if ((_obj.GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hitInfo, 160.0f) == true && _bPress == true)
		{
		}
		else
		{
			_bPress = false;
			_sprite.lowerLeftUV = _smUI.PixelCoordToUVCoord(UI_menu.info[18, 0], UI_menu.info[18, 1]);
		}
	}
	
	void InputEndedResult(Vector3 input)
	{
		Ray ray = _camera.ScreenPointToRay(input);
		RaycastHit hitInfo;
		if ((_obj.GetComponent("BoxCollider") as BoxCollider).Raycast(ray, out hitInfo, 160.0f) == true && _bPress == true)
		{
			_bPress = true;
		}
		else
		{
			_bPress = false;
		}
		
		// The normal image is restored whether or not the release counts as a tap.
		_sprite.lowerLeftUV = _smUI.PixelCoordToUVCoord(UI_menu.info[18, 0], UI_menu.info[18, 1]);
		if (_bPress == true)
		{
			SendMessageUpwards("RecvPressedBackMessage");
		}
		
		// Clears the flag so that the next tap needs a new Began.
		_bPress = false;
	}
	
	void InputCanceledResult()
	{
		_bPress = false;
		_sprite.lowerLeftUV = _smUI.PixelCoordToUVCoord(UI_menu.info[18, 0], UI_menu.info[18, 1]);
	}
	
	public void SetActive(bool bActive)
	{
		UISpriteController.SetSpriteHidden(_sprite, !bActive);
		MyUtil.SetGameObjectActive(_obj, bActive);
	}
}
