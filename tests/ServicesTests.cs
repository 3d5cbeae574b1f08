/*
 * Checks Play Games sign-in, the Settings buttons, leaderboard and achievement reports and
 * analytics events. Sign-in refusal is switched through PlayGamesPlatform.refuseSignIn, and each
 * result is read from Social.localUser, GameData or the captured log.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
	Settings settings { get { return Settings.instance; } }

	[Fact]
	public void SignInAndOutShowOnTheSettingsScreen()
	{
		Scenes.Title();
		Frames(1);
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(new[] { false, true }, new[] { settings.signInButton.activeSelf, settings.signOutButton.activeSelf });
		// Signing out swaps the visible buttons at once, without a scene reload.
		GameServicesManager.SignOut();
		Assert.Equal(new[] { true, false }, new[] { settings.signInButton.activeSelf, settings.signOutButton.activeSelf });
		GameServicesManager.SignIn();
		Assert.True(Social.localUser.authenticated);
		Assert.True(GameData.GetGameServicesAuthenticate());
	}

	[Fact]
	public void ARefusedSignInIsSavedAndTheNextStartDoesNotSignIn()
	{
		PlayGamesPlatform.refuseSignIn	=	true;
		Scenes.Title();
		Frames(1);
		Assert.False(GameData.GetGameServicesAuthenticate());
		Assert.True(settings.signInButton.activeSelf);
		PlayGamesPlatform.refuseSignIn	=	false;
		ClearLog();
		// The refusal saved in GameData stops the next start from trying to sign in, even though
		// sign-in would now succeed.
		GameServicesManager.Start();
		Assert.DoesNotContain("sign-in", Log);
		Assert.False(Social.localUser.authenticated);
	}

	[Fact]
	public void ReportsAndUnlocksAreDroppedWhileSignedOut()
	{
		Scenes.Title();
		GameServicesManager.SignOut();
		ClearLog();
		// While signed out, reports and unlocks write nothing to the log.
		GameServicesManager.ReportHighScore(100);
		GameServicesManager.ReportMaxDistance(100);
		GameServicesManager.ReportMaxOvertakes(1);
		GameServicesManager.UnlockAchievement(GameServicesManager.achievement_speedy);
		Assert.Equal("", Log);
	}

	[Fact]
	public void LeaderboardAndAchievementScreensSignInOnDemandAndOpenOnlyOnSuccess()
	{
		Scenes.Title();
		GameServicesManager.SignOut();
		PlayGamesPlatform.refuseSignIn	=	true;
		GameServicesManager.ShowLeaderboardUI();
		GameServicesManager.ShowAchievementsUI();
		Assert.DoesNotContain("Play Games leaderboards", Log);
		Assert.DoesNotContain("Play Games achievements", Log);
		PlayGamesPlatform.refuseSignIn	=	false;
		// A successful sign-in on demand opens the screen, and signing out before the achievements
		// call shows that it signs in again by itself.
		GameServicesManager.ShowLeaderboardUI();
		GameServicesManager.SignOut();
		GameServicesManager.ShowAchievementsUI();
		Assert.Contains("Play Games leaderboards", Log);
		Assert.Contains("Play Games achievements", Log);
	}

	[Fact]
	public void EachAnalyticsEventSendsOnlyItsOwnKeys()
	{
		Scenes.Title();
		ClearLog();
		AnalyticsIntegration analytics	=	AnalyticsIntegration.instance;
		analytics.EventRunStarted("car", "city");
		analytics.EventRunFinished(2, 100, 3, 40);
		analytics.EventCarPurchased("red");
		analytics.EventLocationPurchased("desert");
		analytics.EventGetCashRewardedVideoPushed(true);
		analytics.EventMoreGamesPushed(false);
		// Each event writes one line with only its own keys, in call order, and booleans print as
		// True or False.
		Assert.Equal(new[]
		{
			"Analytics: RunStarted character=car, location=city",
			"Analytics: RunFinished distance=2, score=100, closeCalls=3, cash=40",
			"Analytics: CarPurchased car=red",
			"Analytics: LocationPurchased location=desert",
			"Analytics: GetCashRewardedVideoPushed pushed=True",
			"Analytics: MoreGamesPushed pushed=False",
		}, Log.Split('\n').Select(l => l.Trim()).Where(l => l != ""));
	}
}
