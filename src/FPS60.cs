using UnityEngine;

public class FPS60 : MonoBehaviour {

	public FPS60(){}
	// Use this for initialization
	void Start () {
		// Caps rendering at 60 fps once this object starts.
		Application.targetFrameRate = 60;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
