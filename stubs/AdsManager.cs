// Stand-in for the ad service, which can't be had here: it only writes out that an ad was asked for.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static AdsManager Instance;

	void Awake()
	{
		Instance = this;
	}

	public void ShowInterestial()
	{
		Debug.Log("AdsManager: interstitial ad asked for");
	}
}
