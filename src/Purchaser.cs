using UnityEngine;

/// <summary>
/// Asks the store for a product. Paid, it is saved: "True" under its SharePreference flag, or a coin
/// pack's coins added to "TotalEarning". Unpaid, nothing is saved.
/// </summary>
public class Purchaser : MonoBehaviour {
	public static Purchaser instance;

	void Awake () {
		instance = this;
	}

	public void BuyProductID (string productId) {
		if (!Store.Buy (productId)) {
			return;
		}
		SharePreference flags = SharePreference.instance;
		switch (productId) {
		case "bike1":
			Save (flags.bike1_purchase);
			break;
		case "bike2":
			Save (flags.bike2_purchase);
			break;
		case "bike3":
			Save (flags.bike3_purchase);
			break;
		case "bike4":
			Save (flags.bike4_purchase);
			break;
		case "bike5":
			Save (flags.bike5_purchase);
			break;
		case "bike6":
			Save (flags.bike6_purchase);
			break;
		case "noads":
			Save (flags.No_Ads);
			break;
		case "unlockallbikes":
			Save (flags.UnlockAllBikes);
			break;
		case "unlockalllevels":
			Save (flags.UnlockAllLevels);
			// All the levels that the picker holds.
			PlayerPrefs.SetInt ("UnlockedLevel", 20);
			break;
		case "specialoffer":
			Save (flags.Sp);
			break;
		default:
			// coins5000 to coins75000: the pack's coins follow "coins".
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") + int.Parse (productId.Substring (5)));
			break;
		}
	}

	void Save (string flag) {
		PlayerPrefs.SetString (flag, "True");
	}
}
