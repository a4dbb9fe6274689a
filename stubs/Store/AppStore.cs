// Stand-in for the app store's in-app purchase service. Every purchase and restore answers unpaid
// (the failure callback); only a test's own call to setPaysForTest (true) makes the store pay.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppStore
{
	static bool pays;
	static readonly List<string> owned = new List<string> ();

	// For tests only: nothing in the game or the host calls it.
	public static void setPaysForTest (bool value)
	{
		pays = value;
	}

	public static void Purchase (string productId, Action<string> onPaid, Action<string> onFailed)
	{
		Debug.Log ("STORE: purchase " + productId);
		if (!pays) {
			onFailed (productId);
			return;
		}
		if (!owned.Contains (productId))
			owned.Add (productId);
		onPaid (productId);
	}

	// Answers with the products this store has sold.
	public static void RestorePurchases (Action<string[]> onRestored, Action onFailed)
	{
		Debug.Log ("STORE: restore purchases");
		if (pays)
			onRestored (owned.ToArray ());
		else
			onFailed ();
	}
}
