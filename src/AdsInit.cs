/*
 * Persistent singleton that starts the ad system and, when online, tries to show one interstitial
 * at launch. Every frame it counts adsCoolDown down; other scripts show an interstitial once it
 * reaches zero or below, then call ResetAdsCoolDown to reload it from GameData.
 */
using UnityEngine;
using System.Collections;

public class AdsInit : MonoBehaviour 
{
	public	static AdsInit instance;
	[HideInInspector]
	public bool adShowed;
	[HideInInspector]
	public float adsCoolDown;
	
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
		
        instance = this;
		DontDestroyOnLoad(gameObject);
		
		AdsManager.Start();
		
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			StartCoroutine(ShowFirstAd());
		}
    }
	
	void Update()
	{
		adsCoolDown	-=	Time.deltaTime;
	}
	
	IEnumerator	ShowFirstAd()
	{
		float	timer	=	2;
		// Polls every 0.25 seconds; after eight unsuccessful polls timer reaches 0 and it gives
		// up, so launch waits about two seconds for an ad.
		while(adShowed == false)
		{
			timer	-=	0.25f;
			if(AdsManager.IsInterstitialAdAvailable())
			{
				adShowed	=	true;
				AdsManager.ShowInterstitialAd();
				yield return 0;
			}
			else
			{
				if(timer <= 0)
				{
					adShowed	=	true;
					yield return 0;
				}
				yield return new WaitForSeconds(0.25f);
			}
		}
	}
	
	public	void	ResetAdsCoolDown()
	{
		GameData.ResetAdsCooldown();
		adsCoolDown	=	GameData.GetAdsCooldown();
	}
}
