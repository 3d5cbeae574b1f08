/*
 * On start, shows an interstitial if the ad cooldown has expired, then restarts the cooldown.
 */
using UnityEngine;

public class AdsTitle : MonoBehaviour 
{
	void Start()
	{
		if(AdsInit.instance.adsCoolDown <= 0)
		{
			AdsInit.instance.ResetAdsCoolDown();
			AdsManager.ShowInterstitialAd();
		}
	}
}
