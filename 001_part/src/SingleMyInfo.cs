/*
 * Builds an info box on _smUI from four child sprites: Box, ScoreX and two score sprites. Awake
 * places Box in from the screen's left and bottom edges and ScoreX beside it, then hides
 * everything. SetActive(true) shows the sprites and draws the saved single-mission score multiple
 * after ScoreX. A touch that hits Box opens the mission popup.
 */
using UnityEngine;

public class SingleMyInfo : MonoBehaviour {

	public	Camera				_camera;
	public	SpriteManager		_smUI;
	public	LayerMask			_layer;
	
	private	enum	UIIndex {
		Box,
		ScoreX,
		Score1,
		Score2,
		Max
	}
	
	private	GameObject[]	_objUI;
	private	Sprite[]		_spriteUI;
	
	private	string[]	_strUIName = new string[4] {	"Box",
													"ScoreX",
													"Score1",
													"Score2"};
	
	// Use this for initialization
	void Start () {
	}
	
	void Awake () {
		// Both arrays are indexed by UIIndex, whose order matches the four names in _strUIName.
		_objUI = new GameObject[(int)UIIndex.Max];
		_spriteUI = new Sprite[(int)UIIndex.Max];
		
		// Init
		for (int i = 0; i < (int)UIIndex.Max; ++i) {
			_objUI[i] = new GameObject(_strUIName[i]);
			_objUI[i].layer = this.gameObject.layer;
			_objUI[i].transform.parent = this.gameObject.transform;
		}
		
		// Box
		_objUI[(int)UIIndex.Box].transform.localPosition = new Vector3(
			-MyUIScreen.halfWidth + 205 * MyUIScreen.wScale + MyUIScreen.halfGap,
			-MyUIScreen.halfHeight + 46 * MyUIScreen.scale,
			0
		);
		_spriteUI[(int)UIIndex.Box]	= UISpriteController.AddSprite( _objUI[(int)UIIndex.Box], _smUI, UI_menu.info, 98, true);
		Vector3 v = _objUI[(int)UIIndex.Box].transform.localPosition;
		// ScoreX sits 54 scaled units to the right of Box and 4 below it.
		v.x += 54 * MyUIScreen.scale;
		v.y -= 4 * MyUIScreen.scale;
		_objUI[(int)UIIndex.ScoreX].transform.localPosition = v;
		_spriteUI[(int)UIIndex.ScoreX]	= UISpriteController.AddSprite( _objUI[(int)UIIndex.ScoreX], _smUI, UI_menu.info, 99 , false);
		_spriteUI[(int)UIIndex.Score1]	= UISpriteController.AddSprite( _objUI[(int)UIIndex.Score1], _smUI, UI_menu.info, 100, false);
		_spriteUI[(int)UIIndex.Score2]	= UISpriteController.AddSprite( _objUI[(int)UIIndex.Score2], _smUI, UI_menu.info, 100, false);
		SetActive(false);
	}
	
	public bool InputPressResult(Vector3 input) {
		Ray ray				= _camera.ScreenPointToRay(input);
		RaycastHit hit;
		
		// Box is expected to carry a BoxCollider; the ray is tested up to 100 units.
		if (_objUI[(int)UIIndex.Box].GetComponent<BoxCollider>().Raycast(ray, out hit, 100)) {
			PopupSceneManager.OnPopupScene(PopupSceneType.MissionPopup);
			return true;
		}
		return false;
	}
		
	public void SetActive(bool bActive) {
		if (bActive) {
			for (int i = 0; i < (int)UIIndex.Max; ++i) {
				UISpriteController.ShowSprite(_spriteUI[i]);
			}
			Vector3 v = _objUI[(int)UIIndex.ScoreX].transform.localPosition;
			// The number starts half of UI_menu.info[99, 2], scaled, to the right of ScoreX's
			// position.
			v.x += UI_menu.info[99, 2] / 2 * MyUIScreen.scale;
			UISpriteController.DrawNumber(SaveData.myInfo.singleMission.nScoreMultiple, _smUI, _spriteUI, 2, 3, UI_menu.info, 100, v.x, v.y, -4, eNumberAlign.Left);
		}
		else {
			for (int i = 0; i < (int)UIIndex.Max; ++i) {
				UISpriteController.HideSprite(_spriteUI[i]);
			}
		}
	}
	
}
