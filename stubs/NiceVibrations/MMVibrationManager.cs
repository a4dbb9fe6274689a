// Stand-in for Nice Vibrations (MoreMountains.NiceVibrations): a haptic prints "VIBRATION: <type>".
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
	public enum HapticTypes { Success, Failure, LightImpact, HeavyImpact }

	public static class MMVibrationManager
	{
		public static void Haptic (HapticTypes type)
		{
			Debug.Log ("VIBRATION: " + type);
		}
	}
}
