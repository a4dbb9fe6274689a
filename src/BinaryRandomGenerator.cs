/*
 * Draws random integers from 0 to maxNumber minus one, rejecting any draw that would repeat one
 * value more than maxReps times in a row.
 */
using UnityEngine;

public class BinaryRandomGenerator : MonoBehaviour {
	private int repCount = 1;
	private int lastGen = -1;

	public int maxReps = 2;
	public int maxNumber = 2;

	public void reset() {
		repCount = 1;
		lastGen = -1;
	}

	public int getNumber() {
		int number =0;
		bool isNumberSet=false;
		while (!isNumberSet) {

			int num = Random.Range (0, maxNumber);

			if (num == lastGen) {
				repCount++;
			} else {
				repCount = 1;
			}

			// With maxReps 2, a third equal draw in a row is retried.
			if (repCount > maxReps) {
				continue;
			} else {
				lastGen = num;
				number = num;
				isNumberSet=true;
			}
		}
		return number;
	}
}
