/*
 * Plays story mode (level 4) with a saved profile. It covers scoring and refilling, objective
 * counting, shuffling on a shake, the objective timer, tutorial cards and instructions, the
 * mascot's bubble, the pause menu and the end of a game. Objectives are chosen by writing
 * ObjectivesNumber0 before the level starts. Tests then colour tiles or set Score and wait for
 * playersObjectives to change.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests
{
	[Fact]
	public void ChainOfThreeScoresFiftyAndTheCellsRefill()
	{
		var controller = Game.Play<ControllerStoryMode>(4);
		Assert.Equal("0", controller.scoreText.text);
		// The jolt must leave the board as it was and shuffleCounter at 0.
		Game.JoltLeavesTheBoard();
		Assert.Equal(0, controller.shuffleCounter);
		Pointer.Drag(Board.Chain(3));
		Assert.True(Game.Until(() => controller.scoreText.text == "50", 1));
		Assert.True(Game.Until(Board.Full, 3));
		Assert.Empty(Game.Exceptions());
	}

	[Fact]
	public void ChainOfOneColourAddsItsLengthToTheObjectiveCountOnce()
	{
		Game.Play<ControllerStoryMode>(4, () =>
		{
			// Objective 5 is listed first, with 40 already counted. A three-tile chain of red or
			// yellow must raise the count to 43. The test shakes until such a chain exists,
			// waiting each time for the board to refill.
			PlayerPrefsX.SetIntArray("ObjectivesNumber0", new[] { 5, 1, 2 });
			PlayerPrefs.SetInt("objective5Y&RNum0", 40);
		});
		float[] chain;
		while ((chain = Board.Chain(3, "RY")) == null)
		{
			Pointer.Shake();
			Assert.True(Game.Until(Board.Full, 3));
		}
		Pointer.Drag(chain);
		Engine.Run(1);
		Assert.Equal(43, PlayerPrefs.GetInt("objective5Y&RNum0"));
	}

	[Fact]
	public void AShakeShufflesTheBoard()
	{
		var controller = Game.Play<ControllerStoryMode>(4);
		Pointer.Shake();
		// The shuffle is counted at once, before any frame runs; the board must refill within 4 s.
		Assert.Equal(1, controller.shuffleCounter);
		Assert.True(Game.Until(Board.Full, 4));
	}

	[Fact]
	public void ObjectivesCountToTheirStatedGoals()
	{
		var controller = Game.Play<ControllerStoryMode>(4, () => PlayerPrefsX.SetIntArray("ObjectivesNumber0", new[] { 33, 65, 2 }));
		// A score of 3000 must not meet objective 33, while 25050 must meet it within 1.5 s.
		controller.Score = 3000;
		Engine.Run(1.5f);
		Assert.False(controller.playersObjectives[33]);
		controller.Score = 25050;
		Assert.True(Game.Until(() => controller.playersObjectives[33], 1.5f));

		var green = new Color(0, 1, 0, 0);
		// Each run paints eight tiles green and drags through them: seven across, then one up. Run
		// 0 uses rows 0 and 1, and run 1 uses rows 3 and 4. Objective 65 must still be unmet
		// before each run. A one-point drag on cell (3,7) then has to complete it.
		for (int run = 0; run < 2; run++)
		{
			Assert.False(controller.playersObjectives[65]);
			var points = new System.Collections.Generic.List<float>();
			foreach (var (col, row) in new[] { (0, 0), (1, 0), (2, 0), (3, 0), (4, 0), (5, 0), (6, 0), (6, 1) }.Select(c => (c.Item1, c.Item2 + 3 * run)))
			{
				controller.dummies[col, row].GetComponent<colorID>().color = green;
				points.Add(Board.Centre(col, row).x);
				points.Add(Board.Centre(col, row).y);
			}
			Pointer.Drag(points.ToArray());
			Engine.Run(0.5f);
			Assert.True(Game.Until(Board.Full, 4));
			Engine.Run(1.2f);
		}
		Pointer.Drag(Board.Centre(3, 7).x, Board.Centre(3, 7).y);
		Assert.True(Game.Until(() => controller.playersObjectives[65], 1));

		for (int i = 0; i < 8; i++) controller.playersObjectives[i] = true;
		// With indices 0 to 7 marked met, findNext must give 8.
		Assert.Equal(8, controller.findNext());
	}

	[Fact]
	public void TheObjectiveTimerGoesWhenItIsHidden()
	{
		Game.Play<ControllerStoryMode>(4);
		var objectives = GameObject.Find("ObjectivesObject");
		// showTimePassed must create an ObjectiveTimer clone, and unshowTimePassed must remove it.
		objectives.SendMessage("showTimePassed");
		Engine.Run(0.1f);
		Assert.NotNull(GameObject.Find("ObjectiveTimer(Clone)"));
		objectives.SendMessage("unshowTimePassed");
		Engine.Run(0.1f);
		Assert.Null(GameObject.Find("ObjectiveTimer(Clone)"));
	}

	[Fact]
	public void ASeenCardAskedForAgainReleasesTheGame()
	{
		Game.ASeenCardReleasesTheGame<ControllerStoryMode>(4);
	}

	[Fact]
	public void FirstInstructionClosesOnATap()
	{
		// All 14 instructions are marked unseen for slot 0, so the first card appears within 3 s.
		// A tap after 0.8 s must close it within 1.5 s.
		Game.Play<ControllerStoryMode>(4, () => PlayerPrefsX.SetBoolArray("PlayersInstructions0", new bool[14]));
		Assert.True(Game.Until(() => GameObject.Find("Instruction1sweep(Clone)") != null, 3));
		Engine.Run(0.8f);
		Pointer.Tap("Instruction1sweep(Clone)");
		Assert.True(Game.Until(() => GameObject.Find("Instruction1sweep(Clone)") == null, 1.5f));
	}

	[Fact]
	public void MascotSpeaksAgainOnceItsClipHasEnded()
	{
		Game.Play<ControllerStoryMode>(4);
		// The bubble must appear, vanish within 4 s, and appear again within 6 s.
		Assert.True(Game.Until(() => GameObject.Find("bubble(Clone)") != null, 5));
		Assert.True(Game.Until(() => GameObject.Find("bubble(Clone)") == null, 4));
		Assert.True(Game.Until(() => GameObject.Find("bubble(Clone)") != null, 6));
	}

	[Fact]
	public void TwoTileDragClearsNothing()
	{
		var controller = Game.Play<ControllerStoryMode>(4);
		string before = Screenshot.Board();
		// A two-tile chain must give no score and leave the board unchanged after 1 s.
		Pointer.Drag(Board.Chain(2));
		Engine.Run(1);
		Assert.Equal(0, controller.Score);
		Assert.Equal(before, Screenshot.Board());
	}

	[Fact]
	public void PauseMenuResumesMutesRestartsAndGoesBack()
	{
		var controller = Game.Play<ControllerStoryMode>(4);
		// Coming back to the app must not open the pause menu. Only the PauseButton does, checked
		// after 0.6 s.
		Engine.Broadcast("OnApplicationPause", false);
		Engine.Run(0.1f);
		Assert.Null(GameObject.Find("pauseMenu(Clone)"));
		Assert.Equal(1, Game.Handlers("PauseButton"));
		Pointer.Tap("PauseButton");
		Engine.Run(0.6f);
		Assert.True(controller.isPaused);
		Assert.Equal(1, Game.Handlers("resume"));
		var menu = GameObject.Find("pauseMenu(Clone)");
		// For this profile's objectives, child 9 reads "Match Your first 3" and child 8's sliced
		// sprite is 52 wide. Tapping sfx mutes and stores music 0, and tapping mute undoes it.
		Assert.Equal("Match Your first 3", menu.transform.GetChild(9).GetComponent<TextMesh>().text);
		Assert.Equal(52, menu.transform.GetChild(8).GetComponent<tk2dSlicedSprite>().dimensions.x);
		Pointer.Tap("sfx");
		Engine.Run(0.1f);
		Assert.True(AudioListener.pause);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Pointer.Tap("mute");
		Engine.Run(0.1f);
		Assert.False(AudioListener.pause);
		Pointer.Tap("resume");
		Engine.Run(0.1f);
		Assert.False(controller.isPaused);
		// This check counts on the destroyed menu comparing equal to null.
		Assert.True(menu == null);

		Pointer.Tap("PauseButton");
		Engine.Run(0.6f);
		Pointer.Tap("restart");
		Engine.Run(0.1f);
		Assert.True(Game.Printed("LoadLevel 4"));
		// Restart loads the level again, so the controller is looked up afresh. The test waits up
		// to 8 s for it to start before pausing and going back.
		controller = Game.Find<ControllerStoryMode>("Controller");
		Assert.True(Game.Until(() => controller.isStarted, 8));
		Pointer.Tap("PauseButton");
		Engine.Run(0.6f);
		Pointer.Tap("back");
		Engine.Run(0.1f);
		Assert.True(Game.Printed("LoadLevel 1"));
	}

	[Fact]
	public void EmptyBarEndsTheGameAndKeepsTheHighScore()
	{
		var controller = Game.Play<ControllerStoryMode>(4);
		Pointer.Drag(Board.Chain(3));
		Assert.True(Game.Until(() => controller.Score == 50, 1));
		// With the bar set to 53, the game must end within 2 s, with the pause menu open and 50
		// stored as the story high score. Tapping resume there leaves the menu in place.
		controller.satisfactionBarLength = 53;
		Assert.True(Game.Until(() => controller.isFinished, 2));
		Assert.NotNull(GameObject.Find("pauseMenu(Clone)"));
		Assert.Equal(50, PlayerPrefs.GetInt("StoryModeHighScore0"));
		Pointer.Tap("resume");
		Engine.Run(0.2f);
		Assert.NotNull(GameObject.Find("pauseMenu(Clone)"));
	}
}
