using UnityEngine;

public class VortexTube : MonoBehaviour {

	TubeController tubeController;
	public int tubeTag;
	// Use this for initialization
	void Start () {
		// Needs one object tagged TubeController present when Start runs.
		tubeController = GameObject.FindGameObjectWithTag ("TubeController").GetComponent<TubeController> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "GarbageCollector") {
			// Hands over the parent, the whole segment, not this trigger child object.
			tubeController.resetObstacleInLast (gameObject.transform.parent.gameObject);
		}
	}
}
