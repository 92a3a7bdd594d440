using UnityEngine;

/// <summary>
/// Empty holder component, with no behaviour of its own.
/// </summary>
public class PopupScene : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
