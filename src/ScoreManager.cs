/*
 * Scores a run from the car's forward speed and close calls. At game over it turns the run into
 * cash, leaderboard posts and analytics, and may show an ad or a rate dialog. Update works only
 * while playing and samples once every ten frames, scaling deltaTime by ten for the frames in
 * between. AddCloseCall pays only above high speed and builds a combo that the tick clears when
 * speed drops or the timer runs out.
 */
using UnityEngine;

public class ScoreManager: MonoBehaviour 
{
	public	static ScoreManager instance;
	private float speed;
	private CarControl playerControl;
	private	float score;
	private	float timeOnHighSpeed;
	private	float totalTimeOnHighSpeed;
	private	int closeCallCombo;
	private float closeCallTimer;
	private	int totalCloseCalls;
	
	private	int	frames;

	/// <summary>
	/// Both thresholds are in km/h here; Start divides them by 3.6, giving about 13.9 and 27.8 m/s.
	/// </summary>
	private	float minSpeedToScore	=	50f;
	private	float highSpeed		=	100f;
	private	int	closeCallPoints	=	100;
	private	int	maxCloseCallPoints	=	2500;
	private	float closeCallMaxTime	=	5;
	private	int	speedInKmH;
	
	void Awake()
	{
		instance	=	this;
	}
	
	void Start()
	{
		playerControl	=	CarControl.instance;
		
		minSpeedToScore	/=	3.6f;
		highSpeed		/=	3.6f;
	}
	
	void Update()
	{
		if(GameController.instance.gameState != GameController.GameState.Playing)
		{
			return;
		}
		
		frames ++;
		
		if(frames >= 10)
		{
			frames	=	0;
			
			speed	=	playerControl.speed.z;
			
			CheckUnlockSpeedAchievement(speed);
			
			if(speed >= minSpeedToScore)
			{
				// Per tick at 30 m/s: 0.5 + 15 = 15.5 points, plus about 2.2 above high speed, for
				// about 17.7.
				score	+=	0.5f + (speed/2f);
			}
			
			if(speed >= highSpeed)
			{
				// At 60 fps deltaTime is about 0.0167, so one tick adds about 0.167 s, matching
				// the ten frames that passed.
				timeOnHighSpeed += Time.deltaTime*10;
				totalTimeOnHighSpeed += Time.deltaTime*10;
				score   +=  speed - highSpeed;
			}
			else
			{
				timeOnHighSpeed	=	0;
				closeCallCombo	=	0;
			}
			
			if(closeCallTimer > 0)
			{
				// Starting from 5, the timer runs out after about five seconds without another
				// close call, and the next tick clears the combo.
				closeCallTimer -= Time.deltaTime*10;
			}
			else
			{
				closeCallCombo	=	0;
			}
			
			UIManager.instance.UpdateHighSpeedTime(timeOnHighSpeed);
			UIManager.instance.UpdateScore(score);
			UIManager.instance.UpdateCloseCallCombo(closeCallCombo);
			CheckUnlockScoreAchievement(score);
		}
	}
	
	public	void	AddCloseCall()
	{
		// speed is the last ten-frame sample, so it can lag the car by up to nine frames.
		if(speed >= highSpeed)
		{
		
			closeCallTimer	=	closeCallMaxTime;
			closeCallCombo++;
			totalCloseCalls++;
			
			// Each combo step is worth 100 more, e.g. a third close call in a row gives 300; the
			// 2500 cap is reached at combo 25.
			int	pointsToGive	=	closeCallCombo * closeCallPoints;
			if(pointsToGive > maxCloseCallPoints)
			{
				pointsToGive	=	maxCloseCallPoints;
			}
			UIManager.instance.UpdateCloseCall(pointsToGive);
			score += pointsToGive;
			CheckUnlockOvertakeAchievement();
		}
	}
	
	public	void	SetGameOver()
	{
		float	finalDistance	=	playerControl.transform.position.z;
		
		// Example: z 2000 gives 240, 8 close calls give 80 and 30 s at high speed gives 150, so
		// 470 is added to saved cash.
		int	distanceCash	=	Mathf.RoundToInt(finalDistance * 0.12f);
	
		int closeCallsCash	=	totalCloseCalls * 10;
		
		int	timeOnHighSpeedCash	=	Mathf.RoundToInt(totalTimeOnHighSpeed / 0.2f);
		
		int totalCashEarned	=	distanceCash + closeCallsCash + timeOnHighSpeedCash;
		
		int cash	=	GameData.GetCash();
		
		cash	+=	totalCashEarned;
		
		GameData.SetCash(cash);
		
		UIManager.instance.ShowGameOverWindow(score, finalDistance, totalCloseCalls, totalTimeOnHighSpeed, distanceCash, closeCallsCash, timeOnHighSpeedCash, totalCashEarned, cash);
		
		GameServicesManager.ReportHighScore(score);
		GameServicesManager.ReportMaxDistance(finalDistance);
		GameServicesManager.ReportMaxOvertakes(totalCloseCalls);
		
		NumPlaysData.instance.numPlays++;
		GameData.SetNumPlaysToday(NumPlaysData.instance.numPlays);
		
		// This flag marks only that the rate dialog was shown, so no interstitial follows it at
		// the same game over.
		bool	adShowed	=	false;

		if(GameData.GetShowRateUsDialog())
		{
			float bestDistance	=	GameData.GetBestDistanceToday();
			if(finalDistance > bestDistance)
			{
				GameData.SetBestDistanceToday(finalDistance);
				// The dialog needs a new best distance for today, at least two plays and at least
				// two days counted in NumPlaysData.
				if(NumPlaysData.instance.numPlays >= 2 && NumPlaysData.instance.numDays >= 2)
				{
					UIManager.instance.ShowRateUsDialog();
					adShowed	=	true;
				}
			}
		}
		
		if(AdsInit.instance.adsCoolDown <= 0 && adShowed == false)
		{
			AdsManager.ShowInterstitialAd();
			AdsInit.instance.ResetAdsCoolDown();
		}
		
		AnalyticsIntegration.instance.EventRunFinished(finalDistance / 1000, Mathf.RoundToInt(score), totalCloseCalls, totalCashEarned);
	}
	
	public	void	CheckUnlockOvertakeAchievement()
	{
		// Each unlock is sent while the total sits in a two-value window, e.g. at 5 and 6 close
		// calls, not on every later one.
		if(totalCloseCalls >= 5 && totalCloseCalls < 7)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_overtaker_jr);
		}
		else if(totalCloseCalls >= 10 && totalCloseCalls < 12)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_the_overtaker);
		}
		else if(totalCloseCalls >= 25 && totalCloseCalls < 27)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_master_overtaker);
		}
		else if(totalCloseCalls >= 50 && totalCloseCalls < 52)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_insane_overtaker);
		}
		else if(totalCloseCalls >= 100 && totalCloseCalls < 102)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_overtake_addict);
		}
	}
	
	public	void	CheckUnlockSpeedAchievement(float speed)
	{
		// Speed is in m/s and rounded to km/h.
		speedInKmH	=	Mathf.RoundToInt(speed * 3.6f);
		
		// Ranges are in km/h with gaps between them, e.g. 30 m/s rounds to 108 and unlocks
		// first_step, while 112 unlocks nothing.
		if(speedInKmH >= 100 && speedInKmH < 110)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_first_step);
		}
		else if(speedInKmH >= 120 && speedInKmH < 130)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_speedy);
		}
		else if(speedInKmH >= 150 && speedInKmH < 160)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_you_got_the_courage);
		}
		else if(speedInKmH >= 175 && speedInKmH < 185)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_out_of_control);
		}
		else if(speedInKmH >= 200 && speedInKmH < 210)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_sense_of_speed);
		}
		else if(speedInKmH >= 220 && speedInKmH < 230)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_no_kidding);
		}
	}
	
	public	void	CheckUnlockScoreAchievement(float score)
	{
		// Bounds are exclusive, e.g. 30000 unlocks bronze, but 25000 and 40000 do not.
		if(score > 25000 && score < 35000)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_bronze_medal);
		}
		else if(score > 50000 && score < 60000)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_silver_medal);
		}
		else if(score > 100000 && score < 110000)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_gold_medal);
		}
		else if(score > 250000 && score < 260000)
		{
			GameServicesManager.UnlockAchievement(GameServicesManager.achievement_platinum_medal);
		}
	}
}
