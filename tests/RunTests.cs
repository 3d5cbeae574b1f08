/*
 * Checks scoring, close-call combos, cash, achievements, road recycling and the end of a run. Most
 * tests call StartRun, set the car's speed or position directly, step whole frames, and read
 * UIManager texts, GameData values or the captured log. The score HUD updates only every tenth
 * frame, so the tests step in blocks of ten.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest
{
	UIManager ui { get { return UIManager.instance; } }

	[Fact]
	public void ThrottleDrivesTheCarAndTheHudCountsScoreAndHighSpeedTime()
	{
		StartRun();
		Engine.SetAxis("Vertical", 1);
		Run(8);
		Assert.True(CarControl.instance.speed.z > 100 / 3.6f);
		Assert.True(CarControl.instance.transform.position.z > 100);
		Assert.True(int.Parse(ui.scoreText.text) > 300);
		Assert.NotEqual("0.0", ui.highSpeedTimeText.text);
		Assert.Equal("x0", ui.closeCallComboText.text);
	}

	[Theory]
	[InlineData(10, "0", "0.0")]
	[InlineData(21, "11", "0.0")]
	[InlineData(30, "18", "0.2")]
	public void EveryTenthFrameWhilePlayingScoresBySpeed(float speed, string score, string highSpeedTime)
	{
		// At 21 the score moves but no high-speed time is counted, while at 30 ten frames of 0.02
		// s add 0.2 s, so the high-speed threshold lies between 21 and 30.
		StartRun();
		Drive(speed);
		Frames(9);
		Assert.Null(ui.scoreText.text);
		Frames(1);
		Assert.Equal(score, ui.scoreText.text);
		Assert.Equal(highSpeedTime, ui.highSpeedTimeText.text);
		// Once the state is GameOver, further frames at 60 must leave the score unchanged.
		GameController.instance.gameState	=	GameController.GameState.GameOver;
		Drive(60);
		Frames(20);
		Assert.Equal(score, ui.scoreText.text);
	}

	[Fact]
	public void CloseCallsAtHighSpeedScoreByCombo()
	{
		StartRun();
		Drive(30);
		Frames(10);
		ScoreManager.instance.AddCloseCall();
		ScoreManager.instance.AddCloseCall();
		Assert.Equal("+200", ui.closeCallText.text);
		Frames(10);
		Assert.Equal("x2", ui.closeCallComboText.text);
	}

	[Fact]
	public void CloseCallsCountOnlyAtHighSpeedAndCapAt2500()
	{
		StartRun();
		// At 25 a close call shows nothing, while at 30 it counts.
		Drive(25);
		Frames(10);
		ScoreManager.instance.AddCloseCall();
		Assert.Null(ui.closeCallText.text);
		Drive(30);
		Frames(10);
		// Twenty-six calls in one combo are enough to pass the cap, so the text shows the 2500
		// limit.
		for(int i=0;i<26;i++)	ScoreManager.instance.AddCloseCall();
		Assert.Equal("+2500", ui.closeCallText.text);
	}

	[Fact]
	public void ComboEndsFiveSecondsAfterTheLastCloseCallAndBelowHighSpeed()
	{
		StartRun();
		Drive(30);
		Frames(10);
		ScoreManager.instance.AddCloseCall();
		// Four seconds keeps the combo at x1, and 5.4 s in total ends it.
		Run(4);
		Assert.Equal("x1", ui.closeCallComboText.text);
		Run(1.4f);
		Assert.Equal("x0", ui.closeCallComboText.text);
		ScoreManager.instance.AddCloseCall();
		// A close call followed by driving below high speed also drops the combo to x0.
		Drive(20);
		Frames(10);
		Assert.Equal("x0", ui.closeCallComboText.text);
	}

	[Fact]
	public void LeavingTheRoadEndsTheRunWithCashReportsAndAnalytics()
	{
		GameData.SetCash(100);
		StartRun();
		Drive(30);
		Frames(10);
		ScoreManager.instance.AddCloseCall();
		ScoreManager.instance.AddCloseCall();
		// Past the road's edge at z 140; Run(1) lets the car travel far enough for a block recycle
		// to run the off-road check.
		MoveCar(6, 0, 140);
		Run(1);
		Text[] t	=	ui.gameOverTexts;
		float z		=	CarControl.instance.transform.position.z;
		int distanceCash	=	Mathf.RoundToInt(z * 0.12f);
		int highSpeedCash	=	Mathf.RoundToInt(float.Parse(t[3].text) / 0.2f);
		Assert.Equal(GameController.GameState.GameOver, GameController.instance.gameState);
		Assert.True(ui.gameOverWindow.activeSelf);
		// Starting from 100 cash, the two close calls earn 20. With z 150, for example, the
		// distance cash is round(18.0) = 18, and the total goes to the wallet as 100 + 18 + 20 +
		// the high-speed cash.
		Assert.Equal(new[] { distanceCash, 20, highSpeedCash, distanceCash + 20 + highSpeedCash, 120 + distanceCash + highSpeedCash }, new[] { t[4], t[5], t[6], t[7], t[8] }.Select(x => int.Parse(x.text)));
		Assert.Equal(120 + distanceCash + highSpeedCash, GameData.GetCash());
		Assert.Equal(1, GameData.GetNumPlaysToday());
		Assert.Contains("score " + t[0].text + " to " + GameServicesManager.leaderboard_high_score, Log);
		Assert.Contains("score " + (long)(z / 10) + " to " + GameServicesManager.leaderboard_max_distance, Log);
		Assert.Contains("score 2 to " + GameServicesManager.leaderboard_max_overtakes, Log);
		Assert.Contains("RunFinished distance=" + z / 1000 + ",", Log);
	}

	[Theory]
	[InlineData(6, 0, 100, false)]
	[InlineData(5.4f, 0, 150, false)]
	[InlineData(0, 10.1f, 150, true)]
	[InlineData(0, -2.1f, 150, true)]
	public void OffRoadIsCheckedWhenABlockIsRecycled(float x, float y, float z, bool gameOver)
	{
		StartRun();
		// z 100 triggers no recycle, so even x 6 passes. At z 150 x 5.4 stays on the road, while
		// heights of 10.1 or -2.1 end the run.
		MoveCar(x, y, z);
		Frames(1);
		Assert.Equal(gameOver, GameController.instance.gameState == GameController.GameState.GameOver);
	}

	[Theory]
	[InlineData(1, 2, 0, 0, true, false)]
	[InlineData(0, 2, 0, 0, false, true)]
	[InlineData(1, 1, 0, 0, false, true)]
	[InlineData(1, 2, 1000, 0, false, true)]
	[InlineData(1, 2, 1000, 30, false, false)]
	public void GameOverOpensTheRateUsDialogOrAnInterstitial(int plays, int days, float bestToday, float coolDown, bool dialog, bool ad)
	{
		StartRun();
		NumPlaysData.instance.numPlays	=	plays;
		NumPlaysData.instance.numDays	=	days;
		GameData.SetBestDistanceToday(bestToday);
		AdsInit.instance.adsCoolDown	=	coolDown;
		ClearLog();
		MoveCar(6, 0, 150);
		Frames(1);
		Assert.Equal(dialog, ui.rateUsDialog.activeSelf);
		Assert.Equal(ad, Log.Contains("shows an interstitial"));
		// After the run the cooldown is above 20 if an ad was just shown or one was already
		// running.
		Assert.Equal(ad || coolDown > 0, AdsInit.instance.adsCoolDown > 20);
	}

	[Theory]
	[InlineData(100, 0, GameServicesManager.achievement_first_step)]
	[InlineData(110, 0, null)]
	[InlineData(220, 0, GameServicesManager.achievement_no_kidding)]
	[InlineData(230, 0, null)]
	[InlineData(0, 25000, null)]
	[InlineData(0, 25001, GameServicesManager.achievement_bronze_medal)]
	[InlineData(0, 35000, null)]
	public void SpeedAndScoreAchievementsUnlockInsideTheirWindows(float kmh, float score, string achievement)
	{
		StartRun();
		ClearLog();
		// Speeds are given in km/h and passed in as m/s. Each achievement unlocks only in a narrow
		// window: 100 but not 110, 220 but not 230, and score 25001 but not 25000 or 35000.
		ScoreManager.instance.CheckUnlockSpeedAchievement(kmh / 3.6f);
		ScoreManager.instance.CheckUnlockScoreAchievement(score);
		Assert.Equal(achievement == null ? "" : "Play Games: progress 100 on " + achievement, Log.Trim());
	}

	[Fact]
	public void CloseCallAchievementUnlocksOnlyInsideItsWindow()
	{
		StartRun();
		Drive(30);
		Frames(10);
		for(int i=0;i<7;i++)	ScoreManager.instance.AddCloseCall();
		// Of seven calls in a row, exactly two fall inside this achievement's window.
		Assert.Equal(2, Count(GameServicesManager.achievement_overtaker_jr));
	}

	[Fact]
	public void GameRoadRecyclesTheRearBlockToTheFrontWithNoBlockTwice()
	{
		StartRun();
		Assert.Equal(new[] { -300f, 0, 300 }, ActiveRoads());
		for(int i=0;i<20;i++)
		{
			// Each 300 m block is moved from behind the car to the front once the car passes the
			// middle block's 150 m mark.
			MoveCar(0, 0, 150 + 300 * i);
			Frames(1);
			Assert.Equal(new[] { 300f * i, 300 * i + 300, 300 * i + 600 }, ActiveRoads());
		}
	}

	[Fact]
	public void TitleRoadTakesItsBlockLengthFromTheFirstPrefab()
	{
		GameObject car	=	new GameObject { tag = "Player" };
		GameObject[] prefabs	=	new GameObject[3];
		for(int i=0;i<3;i++)
		{
			prefabs[i]	=	new GameObject();
			prefabs[i].SetActive(false);
			// The generator takes a 100 m block length from the first prefab's collider depth, so
			// the blocks start at -100, 0 and 100.
			prefabs[i].AddComponent<BoxCollider>().size	=	new Vector3(10, 1, 100);
		}
		GameObject road	=	new GameObject();
		road.SetActive(false);
		road.AddComponent<RoadGeneratorTitle>().roadPrefabs	=	prefabs;
		road.SetActive(true);
		Assert.Equal(new[] { -100f, 0, 100 }, ActiveRoads());
		car.transform.position	=	new Vector3(0, 0, 50);
		Frames(1);
		Assert.Equal(new[] { 0f, 100, 200 }, ActiveRoads());
	}

	[Fact]
	public void ANewDayRestartsPlaysAndBestDistanceAndCountsOneMoreDay()
	{
		new GameObject().AddComponent<NumPlaysData>();
		GameData.SetNumPlaysToday(3);
		GameData.SetBestDistanceToday(500);
		Relaunch();
		Assert.Equal(new[] { 3, 1 }, new[] { NumPlaysData.instance.numPlays, NumPlaysData.instance.numDays });
		Assert.Equal(500, GameData.GetBestDistanceToday());
		// An old last-play day makes the next launch count a new day, which resets plays and best
		// distance.
		GameData.SetLastPlayDay("2000-01-01");
		Relaunch();
		Assert.Equal(new[] { 0, 2 }, new[] { NumPlaysData.instance.numPlays, NumPlaysData.instance.numDays });
		Assert.Equal(0, GameData.GetBestDistanceToday());
	}

	static void Relaunch()
	{
		// Destroying and recreating the component stands for a fresh app launch, which runs the
		// day check again.
		Object.Destroy(NumPlaysData.instance.gameObject);
		new GameObject().AddComponent<NumPlaysData>();
	}
}
