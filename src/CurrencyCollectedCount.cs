using UnityEngine;

public class CurrencyCollectedCount : MonoBehaviour {

	public CurrencyCollectedCount(){}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Tells the parent MissionGemsController when the player touches this trigger; it must have
	/// one as a parent.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
			GetComponentInParent<MissionGemsController> ().currencyCollected ();
		}
	}
}
