/*
 * Shows an effect popup that watches its _objEffect animation. One second after InitPopupScene, it
 * sends RecvSingleGameEffect once to the layer directly beneath it. It closes the newest popup
 * when the animation stops.
 */
using UnityEngine;

public class PopupSingleGameEffect : MonoBehaviour
{
    public GameObject _objEffect;
    private bool _bSendMessage;
    /// <summary>
    /// InitPopupScene resets this, so the one-second delay counts from the popup's opening.
    /// </summary>
    private float _startTime = Time.time;

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
        if (_objEffect.animation.isPlaying == false)
        {
            PopupSceneManager.OffPopupScene();
        }
        else
        {
            if (_bSendMessage == false)
            {
                // _bSendMessage is set before the send, so the message goes out at most once per
                // opening. It is sent only if a popup is marked open at that moment.
                if (Time.time - _startTime >= 1f)
                {
                    _bSendMessage = true;
                    if (PopupSceneManager.bPopupSceneOn)
                    {
						// With more than one popup open, the popup directly below this one
						// gets the message.
						if(PopupSceneManager.sceneArray.Count > 1)
						{
							PopupSceneManager.GetPopupObject(PopupSceneManager.sceneArray.Count - 2).SendMessage("RecvSingleGameEffect");
						}
						else
						{
	                        if (SceneManager.currentSC == SceneType.Game)
	                        {
	                            SceneManager.script.GetCurrentGameGameObject().SendMessage("RecvSingleGameEffect");
	                        }
	                        else
	                        {
	                            SceneManager.script.GetCurrentSCGameObject().SendMessage("RecvSingleGameEffect");
	                        }
						}
                    }
                }
            }
        }
    }

    public void InitPopupScene()
    {
        _bSendMessage = false;
        _startTime = Time.time;
    }

    public void OutPopupScene()
    {
        // Puts the effect back at the local origin with scale (5, 5, 1) as the popup closes.
        _objEffect.transform.localPosition = new Vector3(0, 0, 0);
        _objEffect.transform.localScale = new Vector3(5, 5, 1);
    }

}
