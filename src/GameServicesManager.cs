/*
 * Static wrapper around Google Play Games through Unity's Social API: it activates the platform,
 * signs in, posts leaderboard scores and unlocks achievements by the ids declared here. Start
 * signs in automatically only if the stored flag says the last sign-in succeeded, and
 * HandleSignInResponse stores every result in that flag. Score and achievement reports are dropped
 * when no user is authenticated, while the two UI methods try to sign in first and open the UI
 * only on success.
 */
using UnityEngine;

using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public static class GameServicesManager
{	
	/// <summary>
	/// Ids passed to UnlockAchievement and ReportScore; the service looks them up, so they must
	/// match the ids set up for the game.
	/// </summary>
	public const string achievement_master_overtaker = "YOUR_ACHIEVEMENT_MASTER_OVERTAKER_ID";
    public const string leaderboard_max_distance = "YOUR_LEADERBOARD_MAX_DISTANCE_ID";
    public const string achievement_silver_medal = "YOUR_ACHIEVEMENT_SILVER_MEDAL_ID";
    public const string achievement_out_of_control = "YOUR_ACHIEVEMENT_OUT_OF_CONTROL_ID";
    public const string leaderboard_high_score = "YOUR_LEADERBOARD_HIGH_SCORE_ID";
    public const string leaderboard_max_overtakes = "YOUR_LEADERBOARD_MAX_OVERTAKES_ID";
    public const string achievement_platinum_medal = "YOUR_ACHIEVEMENT_PLATINUM_MEDAL_ID";
    public const string achievement_the_overtaker = "YOUR_ACHIEVEMENT_THE_OVERTAKER_ID";
    public const string achievement_overtaker_jr = "YOUR_ACHIEVEMENT_OVERTAKER_JR_ID";
    public const string achievement_bronze_medal = "YOUR_ACHIEVEMENT_BRONZE_MEDAL_ID";
    public const string achievement_gold_medal = "YOUR_ACHIEVEMENT_GOLD_MEDAL_ID";
    public const string achievement_insane_overtaker = "YOUR_ACHIEVEMENT_INSANE_OVERTAKER_ID";
    public const string achievement_speedy = "YOUR_ACHIEVEMENT_SPEEDY_ID";
    public const string achievement_no_kidding = "YOUR_ACHIEVEMENT_NO_KIDDING_ID";
    public const string achievement_sense_of_speed = "YOUR_ACHIEVEMENT_SENSE_OF_SPEED_ID";
    public const string achievement_you_got_the_courage = "YOUR_ACHIEVEMENT_YOU_GOT_THE_COURAGE_ID";
    public const string achievement_first_step = "YOUR_ACHIEVEMENT_FIRST_STEP_ID";
    public const string achievement_overtake_addict = "YOUR_ACHIEVEMENT_OVERTAKE_ADDICT_ID";
	
    /// <summary>
    /// Post and progress results are ignored, and a failed report is not retried.
    /// </summary>
    static void HandlePostScoreResponse(bool success) 
	{
    }
	
	static void HandleProgressResponse(bool success) 
	{
    }
	
	static void HandleSignInResponse(bool success) 
	{
        // Storing a failure makes the next Start skip the automatic sign-in.
        if (!success) 
		{
			GameData.SetGameServicesAuthenticate(false);
        } 
		else
		{
			GameData.SetGameServicesAuthenticate(true);
        }
    }

	
	public static void Start () 
	{
		// Activate routes the Social calls below to Play Games, so it comes before Authenticate.
		PlayGamesPlatform.Activate();
		
		if(GameData.GetGameServicesAuthenticate())
		{
			Social.localUser.Authenticate(HandleSignInResponse);
		}
    }
	
	public	static	void	SignIn()
	{
		Social.localUser.Authenticate(HandleSignInResponse);
		if(Settings.instance != null)	Settings.instance.SetGoogleAuthenticatedStatus();
    }
	
	public	static	void	SignOut()
	{
		// The stored sign-in flag is left unchanged here, so the next Start still signs in
		// automatically if the last sign-in succeeded.
		PlayGamesPlatform.Instance.SignOut();
		if(Settings.instance != null)	Settings.instance.SetGoogleAuthenticatedStatus();
    }
	
	public	static	void	ReportHighScore( float score)
	{
		// Rounded to the nearest integer, e.g. 1520.6 posts 1521.
		ReportScore(Mathf.RoundToInt(score), leaderboard_high_score);
	}
	
	public	static	void	ReportMaxDistance(float distance)
	{
		// Divided by ten and truncated toward zero by the long cast, e.g. 1234.5 posts 123.
		distance	=	distance/10;
		ReportScore((long)distance, leaderboard_max_distance);
	}
	
	public	static	void	ReportMaxOvertakes(int overtakes)
	{
		ReportScore(overtakes, leaderboard_max_overtakes);
	}
	
	static void ReportScore(long value, string leaderboardId)
	{
		if(Social.localUser.authenticated) 
		{
		    Social.ReportScore(value, leaderboardId, HandlePostScoreResponse);
		}
	}
	
	public	static	void	ShowLeaderboardUI()
	{
		if(Social.localUser.authenticated)
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
			Social.localUser.Authenticate((bool success) => {
				if(success)
				{
					Social.ShowLeaderboardUI();
				}
			});
		}
	}
	
	public static void UnlockAchievement(string achiId)
	{
		if(Social.localUser.authenticated) 
		{
		    Social.ReportProgress(achiId, 100.0f, HandleProgressResponse);
		}
	}
	
	public	static	void	ShowAchievementsUI()
	{
		if(Social.localUser.authenticated)
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			Social.localUser.Authenticate((bool success) => {
				if(success)
				{
					Social.ShowAchievementsUI();
				}
			});
		}
	}
}
