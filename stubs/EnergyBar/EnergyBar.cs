// Stand-in for Energy Bar Toolkit's EnergyBar component: only the values the game sets.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
	public int valueCurrent;
	public int valueMax = 100;
}
