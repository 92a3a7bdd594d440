/*
 * Shows each player's three slot items before a network match. In network mode, Awake builds two
 * panels (own and opponent), each a background sprite plus three item icons, and a "vs" sprite;
 * all are hidden and placed one screen away from their parents. Init shows them, picks each icon's
 * frame from three CGameSlotItemList entries starting at _NetStartIndex, and plays the roots'
 * animations. While a root animates, Update calls Transform on its sprites, and hides them once it
 * stops. In other modes Awake creates nothing and _objVS stays null, so Update and Init do
 * nothing.
 */
using UnityEngine;

public class GameItemInfo : MonoBehaviour {
    public SpriteManager _smItem;
    public SpriteManager _smBG;

    public GameObject _objMyRootParent;
    public GameObject _objMyRoot;
    public GameObject _objOtherRootParent;
    public GameObject _objOtherRoot;
    public GameObject _objVSRootParent;
    public GameObject _objVSRoot;

    private GameObject _objVS;
    private Sprite _sVS;

    enum eUIIndex
    {
        BG = 0,
        Item1,
        Item2,
        Item3,

        Max
    }
    private GameObject[] _objMyInfo;
    private Sprite[] _sMyInfo;

    private GameObject[] _objOtherInfo;
    private Sprite[] _sOtherInfo;

    /// <summary>
    /// Names for the child GameObjects, indexed by eUIIndex; the length must equal eUIIndex.Max
    /// (4).
    /// </summary>
    private string[] _strUIName = { "BG", "Item1", "Item2", "Item3" };

	// Use this for initialization
	void Start () {
	
	}

    void Awake()
    {
        // All sprites and arrays exist only in network mode; Update relies on _objVS being null
        // otherwise.
        if (CGame.gameMode == CGame.GameMode.Network)
        {
            _objMyRootParent.transform.localPosition = new Vector3(-230f * MyUIScreen.scale, -200f * MyUIScreen.scale, 0f);
            _objMyInfo = new GameObject[(int)eUIIndex.Max];
            _sMyInfo = new Sprite[(int)eUIIndex.Max];
            for (int i = 0; i < (int)eUIIndex.Max; i++)
            {
                _objMyInfo[i] = new GameObject(_strUIName[i]);
                _objMyInfo[i].layer = _objMyRoot.layer;
                _objMyInfo[i].transform.parent = _objMyRoot.transform;
            }
            _objMyInfo[(int)eUIIndex.BG].transform.localPosition = new Vector3(-8f * MyUIScreen.scale, 0f * MyUIScreen.scale, 0f);
            // Frame 0 of UI_game_item_info.info is the own background; the opponent uses frame 1
            // and the "vs" sprite frame 2.
            _sMyInfo[(int)eUIIndex.BG] = UISpriteController.AddSprite(_objMyInfo[(int)eUIIndex.BG], _smBG, UI_game_item_info.info, (int)eUIIndex.BG);
            // Icons start 110 left of and 18 below the background and step 112 right. With scale
            // 1, own icons sit at x = -118, -6, 106 and y = -18; opponent icons at x = -102, 10,
            // 122.
            Vector3 pos = _objMyInfo[(int)eUIIndex.BG].transform.localPosition;
            pos.x -= (110f * MyUIScreen.scale);
            pos.y -= (18f * MyUIScreen.scale);
            for (int i = (int)eUIIndex.Item1; i <= (int)eUIIndex.Item3; i++)
            {
                _objMyInfo[i].transform.localPosition = pos;
                // Frame 74 is also what Init shows for an empty slot (id -1), so icons start out
                // blank.
                _sMyInfo[i] = UISpriteController.AddSprite(_objMyInfo[i], _smItem, UI_game.info, 74);
                pos.x += (112f * MyUIScreen.scale);
            }

            _objOtherRootParent.transform.localPosition = new Vector3(230f * MyUIScreen.scale, -200f * MyUIScreen.scale, 0f);
            _objOtherInfo = new GameObject[(int)eUIIndex.Max];
            _sOtherInfo = new Sprite[(int)eUIIndex.Max];
            for (int i = 0; i < (int)eUIIndex.Max; i++)
            {
                _objOtherInfo[i] = new GameObject(_strUIName[i]);
                _objOtherInfo[i].layer = _objOtherRoot.layer;
                _objOtherInfo[i].transform.parent = _objOtherRoot.transform;
            }
            _objOtherInfo[(int)eUIIndex.BG].transform.localPosition = new Vector3(8f * MyUIScreen.scale, 0f * MyUIScreen.scale, 0f);
            _sOtherInfo[(int)eUIIndex.BG] = UISpriteController.AddSprite(_objOtherInfo[(int)eUIIndex.BG], _smBG, UI_game_item_info.info, 1);
            pos = _objOtherInfo[(int)eUIIndex.BG].transform.localPosition;
            pos.x -= (110f * MyUIScreen.scale);
            pos.y -= (18f * MyUIScreen.scale);
            for (int i = (int)eUIIndex.Item1; i <= (int)eUIIndex.Item3; i++)
            {
                _objOtherInfo[i].transform.localPosition = pos;
                _sOtherInfo[i] = UISpriteController.AddSprite(_objOtherInfo[i], _smItem, UI_game.info, 74);
                pos.x += (112f * MyUIScreen.scale);
            }

            // Init sets this same z of -2 again before showing the sprites.
            _smItem.gameObject.transform.localPosition = new Vector3(0f, 0f, -2f);

            _objVSRootParent.transform.localPosition = new Vector3(0f, -210f * MyUIScreen.scale, -1f);
            _objVS = new GameObject("vs");
            _objVS.layer = _objVSRoot.layer;
            _objVS.transform.parent = _objVSRoot.transform;
            _objVS.transform.localPosition = new Vector3(0f, 0f, -1f);
            _sVS = UISpriteController.AddSprite(_objVS, _smBG, UI_game_item_info.info, 2);

            // Everything stays hidden until Init is called.
            UISpriteController.HideSprite(_sVS);
            for (int i = 0; i < (int)eUIIndex.Max; i++)
            {
                UISpriteController.HideSprite(_sMyInfo[i]);
                UISpriteController.HideSprite(_sOtherInfo[i]);
            }

            // The three roots are offset a full screen height down or a full screen width left and
            // right from their parents; the animations played in Init move them from there.
            _objVSRoot.transform.localPosition = new Vector3(0f, -MyUIScreen.height, 0f);
            _objMyRoot.transform.localPosition = new Vector3(-MyUIScreen.width, 0f, 0f);
            _objOtherRoot.transform.localPosition = new Vector3(MyUIScreen.width, 0f, 0f);
        }
    }

    /// <summary>
    /// Requires that Awake ran in network mode and that both lists have at least _NetStartIndex + 3
    /// entries.
    /// </summary>
    public void Init(CGameSlotItemList myItem, CGameSlotItemList otherList)
    {
        if (CGame.gameMode == CGame.GameMode.Network)
        {
            _smItem.gameObject.transform.localPosition = new Vector3(0f, 0f, -2f);
            UISpriteController.ShowSprite(_sVS);
            for (int i = 0; i < (int)eUIIndex.Max; i++)
            {
                UISpriteController.ShowSprite(_sMyInfo[i]);
                UISpriteController.ShowSprite(_sOtherInfo[i]);
            }
            ////////////////////////////////////////////////////
            // データ表示
            for (int i = (int)eUIIndex.Item1; i <= (int)eUIIndex.Item3; i++)
            {
                // Icon i (1 to 3) reads list entry _NetStartIndex + i - 1, so the three icons
                // cover _NetStartIndex to _NetStartIndex + 2. An id of -1 marks an empty slot and
                // shows frame 74.
                if (myItem.list[CGameSlotItemList._NetStartIndex + i - 1].id == -1)
                {
                    UISpriteController.ChangeSprite(_sMyInfo[i], _smItem, UI_game.info, 74);
                }
                else {
                    // Item images begin at frame 58, so imgIndex 3 selects frame 61.
                    UISpriteController.ChangeSprite(_sMyInfo[i], _smItem, UI_game.info, 58 + myItem.list[CGameSlotItemList._NetStartIndex + i - 1].imgIndex);
                }
            }
            for (int i = (int)eUIIndex.Item1; i <= (int)eUIIndex.Item3; i++)
            {
                if (otherList.list[CGameSlotItemList._NetStartIndex + i - 1].id == -1)
                {
                    UISpriteController.ChangeSprite(_sOtherInfo[i], _smItem, UI_game.info, 74);
                }
                else {
                    UISpriteController.ChangeSprite(_sOtherInfo[i], _smItem, UI_game.info, 58 + otherList.list[CGameSlotItemList._NetStartIndex + i - 1].imgIndex);
                }
            }
            ////////////////////////////////////////////////////
            if (Screen.width >= 2048)
            {
                _objMyRoot.animation.Play("UI_SlotItem_Mine_ipad3");
                _objOtherRoot.animation.Play("UI_SlotItem_Enemy_ipad3");
				_objVSRoot.animation.Play("UI_SlotItem_VS_iPad3");
            }
            else
            {
                _objMyRoot.animation.Play();
                _objOtherRoot.animation.Play();
				_objVSRoot.animation.Play ();
            }
        }
    }

	// Update is called once per frame
	void Update () {
        // Null in every mode except network, where the sprite arrays were never created, so
        // nothing below may run.
        if (_objVS != null)
        {
            if (_objVSRoot.animation.isPlaying == true)
            {
                _sVS.Transform();
            }
            else {
                // Once a root's animation has stopped, its sprites are hidden again on every
                // frame, so each panel is visible only while its clip plays.
                UISpriteController.HideSprite(_sVS);
            }

            if (_objMyRoot.animation.isPlaying == true)
            {
                // The background and all three icons move together with their root, so every one
                // is refreshed.
                for (int i = (int)eUIIndex.BG; i < (int)eUIIndex.Max; i++)
                {
                    _sMyInfo[i].Transform();
                }
            }
            else {
                for (int i = (int)eUIIndex.BG; i < (int)eUIIndex.Max; i++)
                {
                    UISpriteController.HideSprite(_sMyInfo[i]);
                }
            }

            if (_objOtherRoot.animation.isPlaying == true)
            {
                for (int i = (int)eUIIndex.BG; i < (int)eUIIndex.Max; i++)
                {
                    _sOtherInfo[i].Transform();
                }
            }
            else {
                for (int i = (int)eUIIndex.BG; i < (int)eUIIndex.Max; i++)
                {
                    UISpriteController.HideSprite(_sOtherInfo[i]);
                }
            }
        }
	}
}
