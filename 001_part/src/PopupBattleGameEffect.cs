/*
 * Keeps a battle effect popup open while its animation plays. Two seconds after InitScene it sends
 * RecvBattleGameEffect once to the current scene object, and it closes the popup when the
 * animation stops. OutScene resets the effect's local position and scale.
 */
using UnityEngine;

public class PopupBattleGameEffect : MonoBehaviour
{
    public GameObject	_objEffect;

	// Use this for initialization
	void Start ()
    {
		
	}

    bool _bSendMessage;
    float _startTime = Time.time;
	// Update is called once per frame
	void Update ()
    {
        if(_objEffect.animation.isPlaying == false)
        {
            PopupSceneManager.OffPopupScene();
        }
        else if(_bSendMessage == false &&  Time.time - _startTime >= 2.0f)
        {
            _bSendMessage = true;
            SceneManager.script.GetCurrentSCGameObject().SendMessage("RecvBattleGameEffect", SendMessageOptions.DontRequireReceiver);
        }
	}

    public void InitScene()
    {
        _bSendMessage = false;
        _startTime = Time.time;
    }

    public void OutScene()
    {
        _objEffect.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        _objEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }
}
