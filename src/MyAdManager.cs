using UnityEngine;

/// <summary>
/// Shows each network's interstitial, and the rewarded video that unlocks one more level.
/// </summary>
public class MyAdManager : MonoBehaviour {
	public static MyAdManager Instance;

	void Awake () {
		Instance = this;
	}

	public void showUnityAds () {
		AdNetworks.ShowInterstitial ("Unity Ads");
	}

	public void showChartboostAds () {
		AdNetworks.ShowInterstitial ("Chartboost");
	}

	public void showApplovinAds () {
		AdNetworks.ShowInterstitial ("AppLovin");
	}

	public void RewardedVideo () {
		LevelSelection levelSelection = FindObjectOfType<LevelSelection> ();
		if (AdNetworks.RewardedVideoReady) {
			// The reward comes only once the video is watched to its end.
			AdNetworks.ShowRewardedVideo (levelSelection.unlocklevelbutton);
		} else {
			levelSelection.NoVideoAvailable_PopUp.SetActive (true);
		}
	}
}
