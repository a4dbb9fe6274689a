// Stand-in for DOTween Pro's DOTweenAnimation component; the game's only one is the camera shake.
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public string id = "CameraShake";
		public float duration = 0.3f;
		public float strength = 0.5f;

		// Prints "SHAKE: <object> <id>" and shakes the object's local position sideways, back to
		// where it was at the end.
		public void DOPlayById (string id)
		{
			if (id != this.id)
				return;
			Debug.Log ("SHAKE: " + name + " " + id);
			Transform t = transform;
			DOTweenComponent.add (t, duration, () => {
				Vector3 from = t.localPosition;
				return k => t.localPosition = from + new Vector3 (Mathf.Sin (k * Mathf.PI * 8) * strength * (1 - k), 0, 0);
			});
		}
	}
}
