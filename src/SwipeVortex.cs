using UnityEngine;

/// <summary>
/// While the game runs, a drag turns vortexPivot about z: a drag across the whole screen width
/// turns Player_Rotation_Speed degrees, and a drag to the right raises the angle when
/// swipeControlDirection is 1 (-1 reverses it).
/// </summary>
public class SwipeVortex : MonoBehaviour {

	public Transform vortexPivot;

	GameManagerBuildBox gameManagerScript;
	bool isPlaying;
	float lastMouseX;

	void Start () {
		gameManagerScript= GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManagerBuildBox> ();
	}

	public void startGame()
	{
		isPlaying= true;
	}

	public void stopGame()
	{
		isPlaying= false;
	}

	void Update () {
		float mouseX= Input.mousePosition.x;
		// The press frame only records where the drag starts.
		if (isPlaying && Input.GetMouseButton (0) && !Input.GetMouseButtonDown (0)) {
			float angle= (mouseX - lastMouseX) / Screen.width * gameManagerScript.Player_Rotation_Speed * gameManagerScript.swipeControlDirection;
			vortexPivot.Rotate (0f, 0f, angle);
		}
		lastMouseX= mouseX;
	}
}
