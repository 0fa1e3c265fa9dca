/*
 * Checks the loading screen (level 0) and the main menu (level 1): choosing a mode by swiping
 * across letters, the story hint, the music toggle, and the buttons to other screens. Swipe drags
 * through the given x,y pairs and lets 0.1 s pass so the result settles.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	static void Swipe(params float[] points)
	{
		Pointer.Drag(points);
		Engine.Run(0.1f);
	}

	[Fact]
	public void LoadingScreenLoadsTheMenuBesideIt()
	{
		// On Android the loading screen must load level 1 and not quit. The object named Loading
		// stays, while no object named loading exists.
		Game.Start(0, () => Application.platform = RuntimePlatform.Android);
		Engine.Run(0.2f);
		Assert.Equal(1, Engine.LastLevel);
		Assert.False(Game.Printed("Quit"));
		Assert.NotNull(GameObject.Find("Loading"));
		Assert.Null(GameObject.Find("loading"));
		Assert.True(Game.Find<MainMenuScript>("MainMenu").enabled);
		Assert.Empty(Game.Exceptions());
	}

	[Fact]
	public void SwipedLettersChooseTheMode()
	{
		Game.Start(1);
		Engine.Run(0.2f);
		// The same three-letter swipe leads to level 2 without a saved profile, storing mode 4,
		// and to level 4 with one. A two-letter swipe lower down leads to level 6.
		Swipe(-0.46f, 1, -0.18f, 1, 0.10f, 1);
		Assert.True(Game.Printed("LoadLevel 2"));
		Assert.Equal(4, PlayerPrefs.GetInt("mode"));

		Game.Start(1, Game.Profile);
		Engine.Run(0.2f);
		Swipe(-0.46f, 1, -0.18f, 1, 0.10f, 1);
		Assert.True(Game.Printed("LoadLevel 4"));

		Game.Start(1, Game.Profile);
		Engine.Run(0.2f);
		Swipe(-0.46f, 0.22f, -0.29f, 0.22f);
		Assert.True(Game.Printed("LoadLevel 6"));
	}

	[Fact]
	public void TwoStoryLettersLoadNothingAndPlayTheStoryHint()
	{
		Game.Start(1, Game.Profile);
		Engine.Run(0.2f);
		Swipe(-0.46f, 1, -0.18f, 1);
		var finger = GameObject.Find("Finger");
		// The finger fades in, reaches its end point and fades out again, and no level may load
		// meanwhile.
		Assert.True(Game.Until(() => finger.GetComponent<tk2dSprite>().color.a >= 0.99f, 1));
		Assert.True(Game.Until(() => finger.transform.position.Equals(new Vector3(0.6617f, 1, -5)), 1.5f));
		Assert.True(Game.Until(() => finger.GetComponent<tk2dSprite>().color.a <= 0.01f, 1.5f));
		Assert.DoesNotContain(Game.Output, line => line.StartsWith("LoadLevel"));
	}

	[Fact]
	public void MusicButtonMutesAndTheOverlayUnmutes()
	{
		Game.Start(1, Game.Profile);
		Engine.Run(0.2f);
		// The first child of musicButton is the overlay that appears when muted. Tapping
		// musicMuted on it unmutes and stores music as 1.
		var overlay = GameObject.Find("musicButton").transform.GetChild(0).gameObject;
		Pointer.Tap("musicButton");
		Engine.Run(0.1f);
		Assert.True(overlay.active);
		Assert.True(AudioListener.pause);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Pointer.Tap("musicMuted");
		Engine.Run(0.1f);
		Assert.False(overlay.active);
		Assert.False(AudioListener.pause);
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
	}

	[Fact]
	public void MenuButtonsOpenProfilesCreditsAndLeaderboard()
	{
		// Each button gets a fresh start because Game.Start clears the output, so a load printed
		// for an earlier button cannot satisfy the check. The button name serves as the assertion
		// message.
		foreach (var (button, level) in new[] { ("resetButton", 2), ("creditsButton", 7), ("leaderboardButton", 8) })
		{
			Game.Start(1, Game.Profile);
			Engine.Run(0.2f);
			Assert.Equal(1, Game.Handlers(button));
			Pointer.Tap(button);
			Engine.Run(0.1f);
			Assert.True(Game.Printed("LoadLevel " + level), button);
		}
	}
}
