using UnityEngine;

/// <summary>
/// Only holds a title sprite manager set in the inspector.
/// </summary>
public class TitleUI : MonoBehaviour {
	
	public	SpriteManager		_smTitle;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
