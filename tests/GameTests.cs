/*
 * Plays the example game through its command loop and checks the text screens it returns. Statics
 * survive between tests, so the constructor clears the saved prefs, cash, level and chosen truck
 * before Start opens the garage. Run feeds commands to Program.Run and keeps the last screen for
 * the checks; Level sets the static level first and then loads the level scene. Shows and Hides
 * look for whole object lines in that screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Drives the example's scenes with the player's commands. One class, so the tests run one at a time.</summary>
public class GameTests
{
	string screen;

	public GameTests()
	{
		// Each test gets a new instance, but static fields keep their values, so every one the
		// game reads is reset here.
		PlayerPrefs.saved.Clear();
		Kaizen.PLAYER_CASH = 0;
		PlayerPositionManager.currentLevel = 0;
		TruckSwitchManager.SELECTED_TRUCK = 0;
		screen = Program.Start();
	}

	/// <summary>Runs the commands and returns what the last one printed.</summary>
	string Run(params string[] commands) => screen = commands.Aggregate("", (_, command) => Program.Run(command));

	string Level(int level, params string[] commands)
	{
		// The level scene reads currentLevel while it is built, so it must be set before the load.
		PlayerPositionManager.currentLevel = level;
		return Run(commands.Prepend("load loading").ToArray());
	}

	/// <summary>
	/// The leading newline and two spaces and the trailing newline match a whole object line, so
	/// "speed 0.4" cannot match "speedText" or a longer line.
	/// </summary>
	void Shows(params string[] lines) => Assert.All(lines, line => Assert.Contains($"\n  {line}\n", screen));

	void Hides(params string[] lines) => Assert.All(lines, line => Assert.DoesNotContain($"\n  {line}\n", screen));

	// Garage

	[Fact]
	public void GarageOpensOnTheOwnedFirstVehicle()
	{
		Shows("Shunter", "speed 0.4", "power 0.8", "handling 0.5", "cash \"0\"", "Play");
		Hides("Buy", "priceTag");
		Run("moveRight");
		Shows("Hauler", "price \"1000\"", "Buy");
		Hides("Play");
	}

	[Fact]
	public void BrowsingWrapsAtBothEnds()
	{
		Run("moveLeft");
		Shows("Bullet");
		Hides("Shunter");
		Run("moveRight");
		Shows("Shunter");
	}

	[Fact]
	public void BuyingWithTooLittleCashShowsOutOfCashUntilBack()
	{
		Run("moveRight", "buyVehicle");
		Shows("outOfCash");
		Hides("truckHolder");
		Run("backToSelection");
		Shows("truckHolder", "Hauler");
		Hides("outOfCash");
	}

	[Fact]
	public void BuyingWithTheLevelsRewardSpendsItAllAndOwnsTheVehicle()
	{
		// Level 0 pays 1000 and Hauler costs 1000, so buying it leaves 0.
		Level(0, "levelComplete", "load garage", "moveRight", "buyVehicle");
		Shows("cash \"0\"");
		Assert.Equal(0, PlayerPrefs.GetInt("PLAYER_CASH"));
		Run("moveRight");
		Shows("Hauler", "Play");
	}

	[Fact]
	public void PlayHandsTheChosenVehicleToTheLevel()
	{
		Assert.Contains("[loading]", Run("moveRight", "moveRight", "playGame"));
		Assert.Equal(2, TruckSwitchManager.SELECTED_TRUCK);
	}

	[Fact]
	public void RewardedVideoAsksTheAdService() => Assert.Contains("ad: rewarded video", Run("showRewaredVideo"));

	[Fact]
	public void GarageBackToMainLoadsStartMenu() => Assert.Contains("[startMenu]", Run("backToMain"));

	// Level

	[Fact]
	public void LevelStartsOnItsObjectiveWithTimeFrozen()
	{
		// Objectives count from 1, so level 3 shows "Level 4".
		Assert.Contains("timeScale 0", Level(3));
		Assert.Contains("objective \"Level 4:", screen);
		Shows("objectiveMenu", "timer 60 s left, paused", "music playing bgMusic");
		Hides("pauseMenu", "levelFailedMenu", "levelCompleteMenu", "timesUp");
	}

	[Fact]
	public void ReadyHidesTheObjectiveAndRunsTimeAndCamera()
	{
		// readForGame's own frame plus the 20 of "wait 1" make 21 frames of 0.05 s: the camera, at
		// 20 degrees a second, turns 21, and the timer, at 60 - 1.05 = 58.95, shows as 59.
		Assert.Contains("timeScale 1", Level(0, "readForGame", "wait 1"));
		Shows("timer 59 s left", "AnimationCamera turned 21");
		Hides("objectiveMenu");
	}

	[Fact]
	public void PauseHoldsTheTimerUntilResumed()
	{
		Assert.Contains("ad: game pause", Level(0, "readForGame", "pauseGame"));
		// 61 seconds is more than the whole 60, yet the paused timer stays put.
		Run("wait 61");
		Shows("pauseMenu", "timer 60 s left, paused");
		Hides("timesUp");
		Assert.Contains("timeScale 1", Run("resumeGame"));
		Hides("pauseMenu");
	}

	[Fact]
	public void RestartPlaysTheSameLevelAgain()
	{
		Level(2, "readForGame", "wait 1", "restartGame");
		Assert.Contains("objective \"Level 3:", screen);
		Shows("timer 60 s left, paused");
	}

	[Fact]
	public void TimeRunningOutShowsTimesUp()
	{
		// With readForGame's frame this is 60.05 s, enough to bring the timer to zero.
		Assert.Contains("ad: level failed", Level(0, "readForGame", "wait 60"));
		Assert.Contains("timeScale 0", screen);
		Shows("timesUp");
	}

	[Fact]
	public void LevelFailedShowsItsMenu()
	{
		Assert.Contains("ad: level failed", Level(0, "readForGame", "levelFailed"));
		Assert.Contains("timeScale 0", screen);
		Shows("levelFailedMenu");
	}

	[Fact]
	public void LevelCompletePaysSavesAndUnlocksTheNext()
	{
		Assert.Contains("ad: level complete", Level(0, "readForGame", "levelComplete"));
		Assert.Contains("timeScale 0", screen);
		Shows("levelCompleteMenu", "cashEarned \"Cash Earned 1000\"");
		Assert.Equal(1000, PlayerPrefs.GetInt("PLAYER_CASH"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelTwo"));
		Run("playLevelCompleteSounds");
		Shows("music playing levelComplete");
	}

	[Fact]
	public void LateLevelPaysMoreUnderTotalCashAndUnlocksItsNext()
	{
		Kaizen.PLAYER_CASH = 5000;
		Level(8, "levelComplete");
		// From level 8 on, the label reads "Total Cash", and level 8 unlocks the key for level 10
		// rather than its own index.
		Shows("cashEarned \"Total Cash15000\"");
		Assert.Equal(1, PlayerPrefs.GetInt("levelTen"));
		Assert.Equal(0, PlayerPrefs.GetInt("levelNine"));
	}

	[Fact]
	public void NextLevelSavesTheCashAndLoadsTheNextObjective()
	{
		Level(0, "levelComplete", "nextLevel");
		Assert.Contains("objective \"Level 2:", screen);
		Assert.Equal(1000, PlayerPrefs.GetInt("PLAYER_CASH"));
		Run("levelComplete");
		// The second level pays 3000.
		Shows("cashEarned \"Cash Earned 3000\"");
	}

	[Fact]
	public void LevelBackToMainShowsItsAd()
	{
		Assert.Contains("ad: back to main", Level(0, "backToMain"));
		Assert.Contains("[startMenu]", screen);
	}

	// Train

	[Fact]
	public void TrainSetsOffOnTheLevelsStartPathAndJunctions()
	{
		Level(1);
		// Level 1 starts on start1 at waypoint 1, x = 10 * 1, and stands still until the throttle
		// moves.
		Shows(new[] { "engine", "wagon1", "wagon2" }.Select(car => car + " on start1 waypoint 1 speed 0 at <10, 0, 0>").ToArray());
		Run("ChangeTrackRight");
		Assert.Contains("engine on junction2 waypoint 1", screen);
	}

	[Fact]
	public void ThrottleDrivesTheTrainAtTheLevelsMultiplier()
	{
		// 0.46 of 150 km/h reads 69; the engine speed is 0.46 * 24 = 11.04.
		Level(2, "readForGame", "set throttle 0.46");
		Shows("speedText \"69 KMH\"");
		Run("wait 2");
		// Some 22 units covered from x 10 take the engine past waypoint 3, at x 30.
		Assert.Contains("engine on start2 waypoint 3 speed 11.04", screen);
	}

	[Fact]
	public void ReleasedThrottleCrawlsForThreeSecondsThenStops()
	{
		Level(0, "readForGame", "set throttle 0.5", "wait 1", "set throttle 0", "wait 2.8");
		// After release the train keeps speed 2 up to 2.8 s, and by 3.1 s it has stopped.
		Assert.Contains("engine on start0 waypoint 2 speed 2", screen);
		Run("wait 0.3");
		Assert.Contains("engine on start0 waypoint 2 speed 0", screen);
	}

	[Fact]
	public void TurnSliderPicksASideOutsideItsDeadBand()
	{
		// Going back to 0.5 keeps the side picked at 0.8; 0.2 then switches it.
		Level(0, "set turn 0.8", "set turn 0.5");
		Assert.True(TrainController.isTrackSwitchRight && TrackSwitcher.isTurnRight);
		Run("set turn 0.2");
		Assert.True(TrainController.isTrackSwitchLeft && !TrainController.isTrackSwitchRight);
	}

	[Fact]
	public void JunctionKeepsThePathOnlyForThePickedSide()
	{
		// The first ChangeTrackLeft puts the slider back at 0.5 and leaves the engine on start0;
		// the second moves it onto junction1.
		Level(0, "set turn 0.1", "ChangeTrackLeft");
		Shows("turn 0.5");
		Assert.Contains("engine on start0", screen);
		Run("ChangeTrackLeft");
		Assert.Contains("engine on junction1", screen);
	}

	[Fact]
	public void OverTheLimitAfterMaxSpeedTurnsRedAndFails()
	{
		Level(0, "readForGame", "set throttle 0.6");
		Shows("handle white");
		Run("MaxSpeed");
		// The limit is 0.5 of 150, so 75; throttle 0.6 reads 90, which is over it, and the handle
		// turns red.
		Shows("maxSpeedText \"75 KM\"", "handle red");
		Run("CheckSpeedLimit");
		Shows("levelFailedMenu");
	}

	[Fact]
	public void UnderTheLimitTurnsWhiteAndCheckSpeedLimitResets()
	{
		Level(0, "readForGame", "set throttle 0.6", "MaxSpeed", "set throttle 0.3");
		Shows("handle white");
		Run("CheckSpeedLimit");
		// Under the limit, CheckSpeedLimit puts the maximum back to 150.
		Shows("maxSpeedText \"150 KM\"");
		Hides("levelFailedMenu");
	}

	[Fact]
	public void TurnSliderHidesAndShows()
	{
		Level(0, "TurnSliderInteractableOff");
		Hides("turn 0.5");
		Run("TurnSliderInteractableOn");
		Shows("turn 0.5");
	}

	// Truck and checkpoints

	[Fact]
	public void LevelKeepsOnlyTheChosenTruck()
	{
		var trucks = new[] { "p1", "p2", "p3", "p4", "p5" };
		for (int i = 0; i < 5; i++)
		{
			TruckSwitchManager.SELECTED_TRUCK = i;
			Level(0);
			Shows(trucks[i], "CarCam");
			Hides(trucks.Where(truck => truck != trucks[i]).ToArray());
		}
		// A truck number outside 0..4 leaves all five trucks shown.
		TruckSwitchManager.SELECTED_TRUCK = 7;
		Level(0);
		Shows(trucks);
	}

	[Fact]
	public void CheckpointsShowOneAtATimeUpToTheLast()
	{
		Level(0);
		Shows("checkpoint1");
		Hides("checkpoint2", "checkpoint3");
		Run("off checkpoint1");
		Shows("checkpoint2");
		Hides("checkpoint1", "checkpoint3");
		// Once the last checkpoint is off, none is shown.
		Run("off checkpoint2", "off checkpoint3", "wait 0.1");
		Hides("checkpoint1", "checkpoint2", "checkpoint3");
	}
}
