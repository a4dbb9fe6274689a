using UnityEngine;

/// <summary>
/// Spins its object by rotationAngle degrees per second while isAnimated is on.
/// </summary>
public class AnimationScript : MonoBehaviour {

	public bool isAnimated;
	public Vector3 rotationAngle;

	void Update () {
		if (isAnimated) {
			transform.Rotate (rotationAngle * Time.deltaTime);
		}
	}
}
