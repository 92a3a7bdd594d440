/*
 * Shows an animated loading indicator by switching the camera on this object and looping an
 * eight-frame UV animation. Awake builds the sprite and the animation once. SetActive(true)
 * enables the camera and plays the animation; SetActive(false) pauses it and disables the camera.
 * bAni reports the last state set, and other components poll it to skip input.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	public Camera _camera;
	public SpriteManager _sm;
	GameObject _objLoading;
	Sprite _sLoading;
	UVAnimation _aniLoading;
	
	bool _bAni;
	
	public bool bAni
	{
		get { return _bAni; }
	}
	
	void Start ()
	{
	}
	
	void Awake()
	{
		_objLoading = new GameObject("Loading");
		_objLoading.layer = gameObject.layer;
		_objLoading.transform.parent = gameObject.transform;
		_objLoading.transform.localPosition = new Vector3(0, 0, 0);
		_sLoading = UISpriteController.AddSprite(_objLoading, _sm, UI_loading.info, 14, false);
		
		int i;
		Vector2[] loadingAni = new Vector2[8];
		// Frames come from rows 14 to 21 of UI_loading.info, one per step at 12 frames per second.
		for (i = 0; i < 8; ++i)
			loadingAni[i] = _sm.PixelCoordToUVCoord(new Vector2(UI_loading.info[14 + i, 0], UI_loading.info[14 + i, 1]));
		
		_aniLoading = new UVAnimation();
		_aniLoading.SetAnim(loadingAni);
		_aniLoading.framerate = 12;
		_aniLoading.loopCycles = -1;
		_sLoading.AddAnimation(_aniLoading);
		
		MyUtil.SetUICameraOrthographicSize(_camera, true);
	}
	
	public void SetActive(bool bActive)
	{
		if (bActive == true)
		{
			_bAni = true;
			gameObject.camera.enabled = true;
			_sLoading.PlayAnim(_aniLoading);
		}
		else
		{
			_bAni = false;
			_sLoading.PauseAnim();
			gameObject.camera.enabled = false;
		}
	}
}
