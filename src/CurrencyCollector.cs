/*
 * When the player enters this trigger, it plays a pooled particle at the player's position, hides
 * the parent pickup, adds currency through the game manager and vibrates the device.
 */
using UnityEngine;

public class CurrencyCollector : MonoBehaviour {

	public CurrencyCollector(){}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other) {

		if (other.gameObject.tag == "Player") {

			GameObject gameManager = GameObject.FindGameObjectWithTag ("GameManager");
			GameManagerBuildBox gameManagerScript = gameManager.GetComponent<GameManagerBuildBox> ();

			GameObject particlePoolManager = GameObject.FindGameObjectWithTag ("ParticlePoolManager");
			GameObject currencyParticle = particlePoolManager.GetComponent<ParticlePoolManager> ().getObstacle (0);

			currencyParticle.transform.position = other.gameObject.transform.position;
			currencyParticle.transform.rotation = other.gameObject.transform.rotation;

			// Deactivating the parent rather than this object hides the whole pickup, including
			// this trigger, so it cannot fire again until it is re-enabled.
			transform.parent.gameObject.SetActive (false);

			currencyParticle.GetComponent<ParticleSystem> ().Play ();

			gameManagerScript.incrementCurrency ();

			PellalioVibration.playHeavyVibration ();
		}


	}

}
