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
	public void FirstInstructionClosesOnATap()
	{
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
		Assert.True(Game.Until(() => GameObject.Find("bubble(Clone)") != null, 5));
		Assert.True(Game.Until(() => GameObject.Find("bubble(Clone)") == null, 4));
		Assert.True(Game.Until(() => GameObject.Find("bubble(Clone)") != null, 6));
	}

	[Fact]
	public void TwoTileDragClearsNothing()
	{
		var controller = Game.Play<ControllerStoryMode>(4);
		string before = Screenshot.Board();
		Pointer.Drag(Board.Chain(2));
		Engine.Run(1);
		Assert.Equal(0, controller.Score);
		Assert.Equal(before, Screenshot.Board());
	}

	[Fact]
	public void PauseMenuResumesMutesRestartsAndGoesBack()
	{
		var controller = Game.Play<ControllerStoryMode>(4);
		Pointer.Tap("PauseButton");
		Engine.Run(0.6f);
		Assert.True(controller.isPaused);
		var menu = GameObject.Find("pauseMenu(Clone)");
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
		Assert.True(menu == null);

		Pointer.Tap("PauseButton");
		Engine.Run(0.6f);
		Pointer.Tap("restart");
		Engine.Run(0.1f);
		Assert.True(Game.Printed("LoadLevel 4"));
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
		controller.satisfactionBarLength = 53;
		Assert.True(Game.Until(() => controller.isFinished, 2));
		Assert.NotNull(GameObject.Find("pauseMenu(Clone)"));
		Assert.Equal(50, PlayerPrefs.GetInt("StoryModeHighScore0"));
		Pointer.Tap("resume");
		Engine.Run(0.2f);
		Assert.NotNull(GameObject.Find("pauseMenu(Clone)"));
	}
}
