/*
 * Stores a vibration on/off setting in PlayerPrefs and plays haptics only while it is on. Each
 * play method checks the setting first, and a missing key counts as on and is saved as 1.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;

public class PellalioVibration : MonoBehaviour {

	private static string vibrationKey = "vibrationKey" ;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Flips the stored value; because isVibrationOn runs first, an unset key is saved as 1 and
	/// then immediately set to 0.
	/// </summary>
	public static void toogleVibration()
	{
		if (isVibrationOn()) {
			PlayerPrefs.SetInt(vibrationKey,0);
		}else
		{
			PlayerPrefs.SetInt(vibrationKey,1);			
		}
	}

	public static bool isVibrationOn()
	{


		if (PlayerPrefs.HasKey(vibrationKey)) {

			// Any stored value other than 1 reads as off.
			if (PlayerPrefs.GetInt(vibrationKey) == 1) {
					return true;
			} else {
					return false;
			}



		}else
		{
			PlayerPrefs.SetInt(vibrationKey,1);	
			return true;		
		}
	}

	public static void playVibration()
	{
		if (isVibrationOn()) {
			MMVibrationManager.Haptic(HapticTypes.LightImpact);
		}
	}

	public static void playHeavyVibration()
	{
		if (isVibrationOn()) {
			MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
		}
	}
	public static void playFailureVibration()
	{
		if (isVibrationOn()) {
			MMVibrationManager.Haptic(HapticTypes.Failure);
		}
	}

	public static void playVibrationSuccess()
	{
		if (isVibrationOn()) {
			MMVibrationManager.Haptic(HapticTypes.Success);
		}
	}

	public static void setIphone6Vibrationoff()
	{
	}

}
