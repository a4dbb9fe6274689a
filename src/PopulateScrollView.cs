using UnityEngine;

public class PopulateScrollView : MonoBehaviour {

	public GameObject prefab ;
	public int numberOfChars = 10 ;
	// Use this for initialization
	void Start () {
		addListObjects ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void addListObjects()
	{
		GameObject charsPrefab = transform.GetChild(0).gameObject;
		// The first child counts as one entry, so the list ends with numberOfChars entries; 1 or
		// less adds none.
		for(int i=1;i<numberOfChars;i++)
		{
			GameObject charsPrefabi = Instantiate(charsPrefab);
			charsPrefabi.transform.parent = transform;
		}
	}
}
