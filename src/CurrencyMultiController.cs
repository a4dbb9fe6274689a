using UnityEngine;

/// <summary>
/// The currency multiplier a rewarded video gives: gems count double for the next rounds.
/// </summary>
public class CurrencyMultiController {

	public static readonly CurrencyMultiController Instance = new CurrencyMultiController ();

	public void currencyMultiCollected () {
		Debug.Log ("Currency x" + getCurrencyMultiValue () + " for " + getCurrencyMultiRoundValue () + " rounds");
	}

	public int getCurrencyMultiValue () {
		return 2;
	}

	public int getCurrencyMultiRoundValue () {
		return 3;
	}
}
