// Stand-in for Easy Motion's EMOpenCloseMotion: opening shows its object, closing hides it at once.
using UnityEngine;

public class EMOpenCloseMotion : MonoBehaviour
{
	public void Open (bool forced)
	{
		gameObject.SetActive (true);
	}

	public void Close (bool forced)
	{
		gameObject.SetActive (false);
	}
}
