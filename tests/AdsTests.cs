/*
 * Checks when the ad stubs show interstitials and rewarded videos as the title and game screens
 * run. The cases cover launch timing against the fetch time, offline launches, the no ads
 * purchase, the cooldown, and a scene reload that must keep the persistent managers. The tests
 * judge mostly by the lines the stubs write to the log.
 */
using Heyzap;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
	[Fact]
	public void LaunchInterstitialShowsOnceWhenItComesWithinTwoSeconds()
	{
		Scenes.Title();
		Run(5);
		Assert.Equal(1, Count("Heyzap: shows an interstitial"));
	}

	[Fact]
	public void LaunchInterstitialIsGivenUpAfterAboutTwoSeconds()
	{
		// At 2.5 s the fetch finishes after launch has stopped waiting for it, so the ad ends up
		// in stock but is never shown.
		HeyzapAds.fetchTime	=	2.5f;
		Scenes.Title();
		Run(5);
		Assert.True(HZInterstitialAd.IsAvailable());
		Assert.DoesNotContain("shows", Log);
	}

	[Fact]
	public void OfflineLaunchStartsNoAdsAndTheCooldownCountsDownEveryFrame()
	{
		Engine.SetReachability(NetworkReachability.NotReachable);
		Scenes.Title();
		// Starting at 10, five seconds of frames should leave 5, checked to three decimal places,
		// even though ads never started.
		AdsInit.instance.adsCoolDown	=	10;
		Run(5);
		Assert.False(AdsManager.isStarted);
		Assert.DoesNotContain("Heyzap", Log);
		Assert.Equal(5, AdsInit.instance.adsCoolDown, 3);
	}

	[Fact]
	public void PersistentManagersKeepOneInstanceAcrossScenes()
	{
		Scenes.Title();
		Run(2.5f);
		Object[] first	=	{ AdsInit.instance, AnalyticsIntegration.instance, Assets.Scripts.GameServices.instance, SoundManager.instance, MusicSoundManager.instance, NumPlaysData.instance };
		Engine.UnloadScene();
		// Reloading builds new copies of every persistent manager. The test expects each copy to
		// give way to the first instance, so Heyzap starts and sign-in runs only once.
		Scenes.Title();
		Frames(1);
		Assert.Equal(first, new Object[] { AdsInit.instance, AnalyticsIntegration.instance, Assets.Scripts.GameServices.instance, SoundManager.instance, MusicSoundManager.instance, NumPlaysData.instance });
		Assert.DoesNotContain(first, o => o == null);
		Assert.Equal(1, Count("Heyzap: started"));
		Assert.Equal(1, Count("sign-in"));
	}

	[Fact]
	public void TitleShowsAnInterstitialWhenTheCooldownHasRunOutAndMusicResumes()
	{
		Scenes.Title();
		Run(2.5f);
		// A cooldown of zero makes the reloaded title show an interstitial in its first frame,
		// after which the cooldown is expected back near 60 s.
		AdsInit.instance.adsCoolDown	=	0;
		MusicSoundManager.instance.Pause();
		ClearLog();
		Engine.UnloadScene();
		Scenes.Title();
		Frames(1);
		Assert.Equal(1, Count("shows an interstitial"));
		Assert.True(AdsInit.instance.adsCoolDown > 59);
		Assert.True(MusicSoundManager.instance.audioSource.isPlaying);
		Run(1.1f);
		Assert.True(HZInterstitialAd.IsAvailable());
	}

	/// <summary>
	/// The three cases are the purchase while online throughout, offline at launch so ads never
	/// start, and online at launch but offline when the interstitial would show.
	/// </summary>
	[Theory]
	[InlineData(true, true, true)]
	[InlineData(false, false, true)]
	[InlineData(false, true, false)]
	public void NoInterstitialWithTheNoAdsPurchaseOfflineOrAdsNotStarted(bool noAds, bool onlineAtLaunch, bool onlineLater)
	{
		PlayerPrefs.SetInt("NoAds", noAds ? 1 : 0);
		Engine.SetReachability(onlineAtLaunch ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
		Scenes.Title();
		Run(2.5f);
		ClearLog();
		Engine.SetReachability(onlineLater ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
		AdsInit.instance.adsCoolDown	=	0;
		Engine.UnloadScene();
		Scenes.Title();
		Run(2);
		Assert.DoesNotContain("shows", Log);
	}

	[Fact]
	public void RewardedVideoIgnoresTheNoAdsPurchaseAndPausesMusicAndEngine()
	{
		PlayerPrefs.SetInt("NoAds", 1);
		StartRun();
		Frames(1);
		AdsManager.FetchIncentivizedAd();
		Run(1.1f);
		AdsManager.ShowIncentivizedAd();
		Assert.Contains("shows a rewarded video", Log);
		Assert.False(MusicSoundManager.instance.audioSource.isPlaying);
		Assert.False(PlayerSoundManager.instance.audioSource.isPlaying);
	}
}
