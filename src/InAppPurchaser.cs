using UnityEngine;
using System;

/// <summary>
/// The game's side of the store. Only a paid purchase (or a restored one) unlocks what it bought;
/// a character purchase then raises PurchasePlayerCompleted with the product id.
/// </summary>
public class InAppPurchaser {

	public static readonly InAppPurchaser Instance = new InAppPurchaser ();

	public static event Action<string> PurchasePlayerCompleted;

	public string removeAds = "remove_ads";
	/// <summary>
	/// The premium ball's index (without the 2000 offset) is appended: "char_purchase_2".
	/// </summary>
	public string charPurchase = "char_purchase_";
	public string unlockAllPremiumChars = "unlock_all_premium_chars";

	public void Purchase (string productId) {
		AppStore.Purchase (productId, productBought, purchaseFailed);
	}

	public void RestorePurchase () {
		AppStore.RestorePurchases (purchasesRestored, restoreFailed);
	}

	void purchasesRestored (string[] productIds) {
		foreach (string productId in productIds) {
			productBought (productId);
		}
	}

	void productBought (string productId) {
		Debug.Log ("Purchase completed: " + productId);
		if (productId == removeAds) {
			AdDisplayer.RemoveAds ();
			UIManager ui = UnityEngine.Object.FindObjectOfType<UIManager> ();
			if (ui != null) {
				ui.purchaseRemoveAds ();
				ui.adsRemoved ();
			}
			return;
		}
		int index;
		if (productId == unlockAllPremiumChars) {
			UserDefaultsHandler.saveUnlockAllPremiumChars ();
			for (int i = 0; i < UserDefaultsHandler.PremiumCharTotalNumber; i++) {
				UserDefaultsHandler.savePlaneLockStatus (UserDefaultsHandler.CharPrefix + (2000 + i), 0);
			}
		} else if (productId.StartsWith (charPurchase) && int.TryParse (productId.Substring (charPurchase.Length), out index)) {
			UserDefaultsHandler.savePlaneLockStatus (UserDefaultsHandler.CharPrefix + (2000 + index), 0);
		} else {
			return;
		}
		if (PurchasePlayerCompleted != null) {
			PurchasePlayerCompleted (productId);
		}
	}

	void purchaseFailed (string productId) {
		Debug.Log ("Purchase failed: " + productId);
	}

	void restoreFailed () {
		Debug.Log ("Restore failed");
	}
}
