/*
 * Static wrapper around the Heyzap SDK for interstitial and incentivized ads. Start must run
 * first: Fetch and both Show methods do nothing until it has set isStarted, and nothing while
 * offline. Each SDK call sits in a try/catch that only logs, so SDK exceptions do not reach
 * callers. The display listener pauses game audio while an ad is shown, then resumes it and
 * fetches the next interstitial when the ad hides or fails.
 */
using UnityEngine;

public static class AdsManager
{
	public	static	bool	isStarted	=	false;
	public static bool noAdsPurchased;
	
	static	Heyzap.HZInterstitialAd.AdDisplayListener adListener;
	

	public static void Start ()
	{
		try
		{
			// noAdsPurchased is re-read on every Start call, even when the SDK is already started;
			// it blocks interstitials only, not incentivized ads.
			noAdsPurchased	=	GameData.GetNoAds();
			if(!isStarted && Application.internetReachability != NetworkReachability.NotReachable)
			{
				Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
				isStarted	=	true;
				adListener = (adState, adTag ) => {
					AdListener(adState, adTag);
				};
				
				Heyzap.HZInterstitialAd.SetDisplayListener(adListener);
				Fetch ();
			}	
		}
		catch(System.Exception e)
		{
			Debug.Log("fail start ads : " + e);
		}
	}

	static void AdListener (string adState, string adTag)
	{
		if(adState.Equals("show") || adState.Equals("audio_starting")) 
		{
			MusicSoundManager.instance.Pause();
			// PlayerSoundManager exists only in some scenes, so it is null-checked, while
			// MusicSoundManager.instance is used directly.
			if(PlayerSoundManager.instance != null)	PlayerSoundManager.instance.Pause();
		} 

		// A failed ad also resumes audio and fetches again, so a failure does not leave the game
		// muted.
		if(adState.Equals("hide") || adState.Equals("audio_finished") || adState.Equals("failed"))
		{
			MusicSoundManager.instance.Play();
			if(PlayerSoundManager.instance != null)	PlayerSoundManager.instance.Play();
			Fetch();
		}
	}

	public static void Fetch()
	{
		try
		{
			if(isStarted && Application.internetReachability != NetworkReachability.NotReachable)
			{
				Heyzap.HZInterstitialAd.Fetch();
			}
		}
		catch(System.Exception e)
		{
			Debug.Log("fail fetch ads : " + e);
		}
	}
	
	public static void FetchIncentivizedAd()
	{
		try
		{
			if(isStarted && Application.internetReachability != NetworkReachability.NotReachable)
			{
				Heyzap.HZIncentivizedAd.Fetch();
			}
		}
		catch(System.Exception e)
		{
			Debug.Log("fail fetch Incentivized Ad: " + e);
		}
	}

	public static void ShowInterstitialAd ()
	{
		try
		{
			if(isStarted && !noAdsPurchased && Application.internetReachability != NetworkReachability.NotReachable && Heyzap.HZInterstitialAd.IsAvailable())
			{
				Heyzap.HZInterstitialAd.Show();	
				Fetch ();
			}
		}
		catch(System.Exception e)
		{
			Debug.Log("fail show intarstitial ad : " + e);
		}	
	}
	
	public static void ShowIncentivizedAd ()
	{
		try
		{
			if(isStarted && Application.internetReachability != NetworkReachability.NotReachable && Heyzap.HZIncentivizedAd.IsAvailable())
			{
				Heyzap.HZIncentivizedAd.Show();
				MusicSoundManager.instance.Pause();
				if(PlayerSoundManager.instance != null)	PlayerSoundManager.instance.Pause();
			}
		}
		catch(System.Exception e)
		{
			Debug.Log("fail show Incentivized ad : " + e);
		}	
	}
	
	public static	bool	IsInterstitialAdAvailable()
	{
		return Heyzap.HZInterstitialAd.IsAvailable();
	}
}
