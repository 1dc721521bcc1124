using UnityEngine;

/// <summary>
/// Names the saved purchase flags: each field is the PlayerPrefs key of one flag.
/// </summary>
public class SharePreference : MonoBehaviour {
	public static SharePreference instance;

	public string bike1_purchase = "bike1_purchase";
	public string bike2_purchase = "bike2_purchase";
	public string bike3_purchase = "bike3_purchase";
	public string bike4_purchase = "bike4_purchase";
	public string bike5_purchase = "bike5_purchase";
	public string bike6_purchase = "bike6_purchase";
	public string bike7_purchase = "bike7_purchase";
	public string No_Ads = "No_Ads";
	public string Sp = "Sp";
	public string UnlockAllLevels = "UnlockAllLevels";
	public string UnlockAllBikes = "UnlockAllBikes";

	void Awake () {
		instance = this;
	}
}
