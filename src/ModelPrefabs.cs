using UnityEngine;

/// <summary>
/// The ball's looks: it rolls from the start, shows a trail for a while, an aura while powered up,
/// and on death hides its mesh and shows the death effect. Empty fields are skipped.
/// </summary>
public class ModelPrefabs : MonoBehaviour {

	public GameObject mesh;
	public GameObject trail;
	public float trailTime= 2f;
	public GameObject powerUpAura;
	public GameObject deathEffect;

	public void startAnimateChar()
	{
		show (mesh, true);
		show (deathEffect, false);
		AnimationScript roll= GetComponent<AnimationScript> ();
		if (roll != null) {
			roll.isAnimated= true;
		}
	}

	public void startTrail(int multiplier)
	{
		Debug.Log ("Ball trail x" + multiplier);
		show (trail, true);
		CancelInvoke ();
		Invoke ("stopTrail", trailTime);
	}

	void stopTrail()
	{
		show (trail, false);
	}

	public void powerUpModeOn()
	{
		show (powerUpAura, true);
	}

	public void powerUpModeOff()
	{
		show (powerUpAura, false);
	}

	public void deathAnimateChar()
	{
		show (mesh, false);
		show (deathEffect, true);
		AnimationScript roll= GetComponent<AnimationScript> ();
		if (roll != null) {
			roll.isAnimated= false;
		}
	}

	void show(GameObject obj, bool on)
	{
		if (obj != null) {
			obj.SetActive (on);
		}
	}
}
