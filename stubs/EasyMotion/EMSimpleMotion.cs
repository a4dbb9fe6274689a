// Stand-in for Easy Motion's EMSimpleMotion: playing a motion prints "motion: <object> [<motion>]".
using UnityEngine;

public class EMSimpleMotion : MonoBehaviour
{
	public void PlayMotion ()
	{
		Debug.Log ("motion: " + name);
	}

	public void PlayMotion (string motion)
	{
		Debug.Log ("motion: " + name + " " + motion);
	}
}
