/*
 * Plays the Time Trial board (level 5) and the Lightning board (level 6) with a saved profile,
 * through Game.Play, which waits for the countdown and a full board. Tests set controller fields
 * directly to reach end states quickly: elapsed time, bar length, start time. They then check
 * score text, saved high scores and the level loaded next. The shared checks for pausing and seen
 * tutorial cards come from Game.
 */
using System;
using UnityEngine;
using Xunit;

public class TimeTrialTests
{
	[Fact]
	public void ChainOfThreeScoresWhileTheClockRuns()
	{
		var controller = Game.Play<ControllerTimeTrialNew>(5);
		// The clock must show 59 within 1.5 s. A brief jolt must not disturb the board before a
		// three-tile chain is dragged for 50 points.
		Assert.True(Game.Until(() => controller.timerText.text == "59", 1.5f));
		Game.JoltLeavesTheBoard();
		Pointer.Drag(Board.Chain(3));
		Assert.True(Game.Until(() => controller.scoreText.text == "50", 1));
		Assert.True(Game.Until(Board.Full, 3));
		Assert.Empty(Game.Exceptions());
	}

	[Fact]
	public void AShakeDealsABombAgainAsABomb()
	{
		var controller = Game.Play<ControllerTimeTrialNew>(5);
		var tile = controller.dummies[3, 3].GetComponent<colorID>();
		// Tile (3,3) is made a bomb by hand. After the shake refills the board, the screenshot
		// must contain W and no L, showing the bomb was dealt again as a bomb.
		tile.color = new Color(1, 1, 1, 0);
		tile.isBomb = true;
		Pointer.Shake();
		Assert.True(Game.Until(Board.Full, 4));
		Assert.Contains("W", Screenshot.Board());
		Assert.DoesNotContain("L", Screenshot.Board());
	}

	[Fact]
	public void LeavingTheAppPausesAndComingBackDoesNot()
	{
		Game.PausesOnlyWhenTheAppLeaves<ControllerTimeTrialNew>(5);
	}

	[Fact]
	public void ASeenCardAskedForAgainReleasesTheGame()
	{
		Game.ASeenCardReleasesTheGame<ControllerTimeTrialNew>(5);
	}

	[Fact]
	public void ClearingAFrozenTileFreezesTheClock()
	{
		var controller = Game.Play<ControllerTimeTrialNew>(5);
		var red = new Color(1, 0, 0, 0);
		// Three red tiles in row 0, the middle one frozen, form the chain. Clearing it must start
		// the freeze, keep the timer text unchanged for 2 s, and end the freeze within iceNumber
		// seconds.
		for (int col = 0; col < 3; col++) controller.dummies[col, 0].GetComponent<colorID>().color = red;
		controller.dummies[1, 0].GetComponent<colorID>().isFrozen = true;
		Pointer.Drag(Board.Centre(0, 0).x, Board.Centre(0, 0).y, Board.Centre(1, 0).x, Board.Centre(1, 0).y, Board.Centre(2, 0).x, Board.Centre(2, 0).y);
		Engine.Run(0.2f);
		Assert.True(controller.isInFreezy);
		int seconds = controller.iceNumber;
		Assert.True(seconds >= 3);
		string frozenAt = controller.timerText.text;
		Engine.Run(2);
		Assert.Equal(frozenAt, controller.timerText.text);
		Assert.True(Game.Until(() => !controller.isInFreezy, seconds));
	}

	[Fact]
	public void TimeUpEndsTheGameAndKeepsTheHighScore()
	{
		var controller = Game.Play<ControllerTimeTrialNew>(5);
		Pointer.Drag(Board.Chain(3));
		Assert.True(Game.Until(() => controller.scoreText.text == "50", 1));
		// Setting dedicatedTime to passedTime uses up the clock at once. Within 0.2 s the game
		// ends with 50 shown and stored for slot 0, and back loads the menu.
		controller.dedicatedTime = controller.passedTime;
		Engine.Run(0.2f);
		Assert.True(controller.isFinished);
		Assert.Equal("50", Game.Find<tk2dTextMesh>("score").text);
		Assert.Equal(50, PlayerPrefs.GetInt("TimeTrialModeHighScore0"));
		Pointer.Tap("back");
		Engine.Run(0.1f);
		Assert.True(Game.Printed("LoadLevel 1"));
	}
}

public class LightningTests
{
	[Fact]
	public void ChainOfThreeScoresAndTheBarDrains()
	{
		var controller = Game.Play<ControllerLightningNew>(6);
		Game.JoltLeavesTheBoard();
		Pointer.Drag(Board.Chain(3));
		Assert.True(Game.Until(() => controller.scoreText.text == "50", 1));
		float bar = controller.satisfactionBarLength;
		Engine.Run(0.5f);
		Assert.True(controller.satisfactionBarLength < bar);
		Assert.Empty(Game.Exceptions());
	}

	[Fact]
	public void TheDrainSpeedsUpEveryThirtySeconds()
	{
		var controller = Game.Play<ControllerLightningNew>(6);
		float speed = controller.satisDecreaseSpeed;
		Engine.Run(0.1f);
		// Moving startTime back 35 s and then 66 s puts the game in its second and third 30 s
		// period. The drain speed must rise by 0.1 for each step, compared to 3 decimals.
		controller.startTime = DateTime.Now.AddSeconds(-35);
		Engine.Run(0.1f);
		Assert.Equal(speed + 0.1f, controller.satisDecreaseSpeed, 3);
		controller.startTime = DateTime.Now.AddSeconds(-66);
		Engine.Run(0.1f);
		Assert.Equal(speed + 0.2f, controller.satisDecreaseSpeed, 3);
	}

	[Fact]
	public void LeavingTheAppPausesAndComingBackDoesNot()
	{
		Game.PausesOnlyWhenTheAppLeaves<ControllerLightningNew>(6);
	}

	[Fact]
	public void FeverStartsNearTheTopAndEndsLower()
	{
		var controller = Game.Play<ControllerLightningNew>(6);
		// A bar of 391 must switch the multiplier to 2 within 0.5 s, and a bar of 349 must switch
		// it back to 1.
		controller.satisfactionBarLength = 391;
		Assert.True(Game.Until(() => controller.feverMultiplier == 2, 0.5f));
		controller.satisfactionBarLength = 349;
		Assert.True(Game.Until(() => controller.feverMultiplier == 1, 0.5f));
	}

	[Fact]
	public void EmptyBarEndsTheGameAndSavesTheHighScoreThatTheLeaderboardPosts()
	{
		var controller = Game.Play<ControllerLightningNew>(6);
		Pointer.Drag(Board.Chain(3));
		Assert.True(Game.Until(() => controller.scoreText.text == "50", 1));
		// Setting the bar to 53 must end the game within 1 s, keeping 50 as the Lightning high
		// score. Restart then reloads level 6.
		controller.satisfactionBarLength = 53;
		Assert.True(Game.Until(() => controller.isFinished, 1));
		Assert.Equal("50", Game.Find<tk2dTextMesh>("score").text);
		Assert.Equal(50, PlayerPrefs.GetInt("LightningModeHighScore0"));
		Pointer.Tap("restart");
		Engine.Run(0.1f);
		Assert.True(Game.Printed("LoadLevel 6"));
	}
}
