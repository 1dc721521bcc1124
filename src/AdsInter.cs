using UnityEngine;

public class AdsInter : MonoBehaviour {
	public int AdsToShow;
	public int count;
	// Use this for initialization
	void Start () {
	}
	
	public void showunityads()
	{
		MyAdManager.Instance.showUnityAds();
	
	}
	public void showinterads()
	{
		MyAdManager.Instance.showChartboostAds();
	
	}
	/// <summary>
	/// Every AdsToShow-th call shows an ad: with 3, calls 3, 6 and 9 show one.
	/// </summary>
	public void playads()
	{
		count = count + 1;
		if (count == AdsToShow) {
			count = 0;	
			showinterads ();
		}
	}
	// Update is called once per frame
	public void Update () {
	
	}
}
