using UnityEngine;

/// <summary>
/// The hand that points at the input a game tutorial step waits for (Arrange3.ProcessTutorial).
/// The object moves to the offset Arrange3 gives for the input, and its hand child plays its tap
/// animation with the hand picture until the step is done.
/// </summary>
public class GameTutorial : MonoBehaviour
{
	public SpriteManager	_sm;
	public GameObject		_objHand;

	private Sprite			_sHand;
	private eTutorialInput	_input;

	/// <summary>
	/// The input the hand points at, Max while it is hidden.
	/// </summary>
	public eTutorialInput input { get { return _input; } }

	void Awake()
	{
		_sHand = UISpriteController.AddSprite(_objHand, _sm, UI_tutorial_0.info, (int)UI_tutorial_0.Index.I_HAND);
		_input = eTutorialInput.Max;
	}

	void Update()
	{
		// The sprite follows the animated hand.
		if (_input != eTutorialInput.Max)
			_sHand.Transform();
	}

	public void Init()
	{
		StopAnimation();
	}

	public void PlayAnimation(eTutorialInput input, Vector3 offset)
	{
		_input = input;
		transform.localPosition = offset;
		UISpriteController.ShowSprite(_sHand);
		_objHand.animation.wrapMode = WrapMode.Loop;
		_objHand.animation.Play();
		_sHand.Transform();
	}

	public void StopAnimation()
	{
		_input = eTutorialInput.Max;
		_objHand.animation.Stop();
		UISpriteController.HideSprite(_sHand);
	}
}
