/*
 * Turns shop button calls into store purchase requests and resets the saved purchase flags. Each
 * public wrapper passes a fixed index to purchase_things, whose switch picks a product ID string
 * and hands it to Purchaser.instance.BuyProductID. Start calls ResetValues, which writes "false"
 * to every purchase key that SharePreference.instance names in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameData : MonoBehaviour {
	// Use this for initialization
	void Start () {
		ResetValues ();


	}

	/// <summary>
	/// Indexes 1 to 14 each send exactly one product ID. Index 15, and any value outside 1 to 15,
	/// matches no call, so nothing is requested.
	/// </summary>
	public void purchase_things(int index)
	{  
		switch (index) {
		case 1:
			Purchaser.instance.BuyProductID ("bike1");

			break;
		case 2:
			Purchaser.instance.BuyProductID ("bike2");
			break;
		case 3:
			Purchaser.instance.BuyProductID ("bike3");
			break;
		case 4:
			Purchaser.instance.BuyProductID ("bike4");
			break;
		case 5:
			Purchaser.instance.BuyProductID ("bike5");
			break;
		case 6:
			Purchaser.instance.BuyProductID ("bike6");
			break;
		case 7:
			Purchaser.instance.BuyProductID ("noads");
			break;
		case 8:
			Purchaser.instance.BuyProductID ("unlockallbikes");
			break;
		case 9:
			Purchaser.instance.BuyProductID ("unlockalllevels");
			break;
		case 10:
			Purchaser.instance.BuyProductID ("specialoffer");
			break;
		case 11:
			Purchaser.instance.BuyProductID ("coins5000");

			break;
		case 12:
			Purchaser.instance.BuyProductID ("coins18000");
			break;
		case 13:
			Purchaser.instance.BuyProductID ("coins50000");
			break;
		case 14:
			Purchaser.instance.BuyProductID ("coins75000");
			break;
		case 15:
			break;

		
		}
	
	}
	/// <summary>
	/// Overwrites all eleven flags (bike1 to bike7, No_Ads, Sp, UnlockAllLevels and UnlockAllBikes)
	/// with the string "false". The flags are kept as strings because PlayerPrefs has no bool type.
	/// </summary>
	public void ResetValues()
	{
			PlayerPrefs.SetString (SharePreference.instance.bike1_purchase, "false");
			PlayerPrefs.SetString (SharePreference.instance.bike2_purchase, "false");
			PlayerPrefs.SetString (SharePreference.instance.bike3_purchase, "false");
			PlayerPrefs.SetString (SharePreference.instance.bike4_purchase, "false");
			PlayerPrefs.SetString (SharePreference.instance.bike5_purchase, "false");
			PlayerPrefs.SetString (SharePreference.instance.bike6_purchase, "false");
			PlayerPrefs.SetString (SharePreference.instance.bike7_purchase, "false");
		
			PlayerPrefs.SetString (SharePreference.instance.No_Ads, "false");
		
			PlayerPrefs.SetString (SharePreference.instance.Sp, "false");
			PlayerPrefs.SetString (SharePreference.instance.UnlockAllLevels, "false");
			PlayerPrefs.SetString (SharePreference.instance.UnlockAllBikes, "false");
	
	}
	public void unlockAllLevels()
	{
		Debug.LogError ("UnlockAllLevels");
		purchase_things (9);

	}
	public void unlockAllbikes()
	{
		Debug.LogError ("allbikes");
		purchase_things (8);
	}

	public void specialoffer()
	{
		Debug.LogError ("sp");
		purchase_things (10);
	}

	public void Remove_Ads()
	{
		purchase_things(7);
	}
	
	public void purchase_Coin5000()
	{
		 purchase_things(11);
	}
	public void purchase_Coin18000()
	{
		purchase_things(12);
	}
	/// <summary>
	/// Passes index 13, which sends "coins50000"; the next method's index 14 sends "coins75000".
	/// </summary>
	public void purchase_Coin150000()
	{		
		purchase_things(13);
	}
	public void purchase_Coin175000()
	{
		purchase_things(14);
	}
	
	
	

	
	
	
	public void Bike1_Buy()
	{   
		purchase_things(1);

	}	
	public void Bike2_Buy()
	{
		purchase_things(2);

	}
	public void Bike3_Buy()
	{
		purchase_things(3);

	}
	public void Bike4_Buy()
	{
		purchase_things(4);

	}
	public void Bike5_Buy()
	{
		purchase_things(5);
	
	}
	public void Bike6_Buy()
	{
		purchase_things(6);
	
	}
	
	
	
	

	/// <summary>
	/// Index 15 hits an empty case, so this call requests no product from Purchaser.
	/// </summary>
	public void Restore()
	{   
		 purchase_things(15);
	
	}
	public void pause_panel_ad()
	{
	}
	public void GameOverad()
	{
	
	}
	public void GameWinAd()
	{
	}
}
