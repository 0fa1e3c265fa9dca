/*
 * Covers the profiles screen (level 2) and the credits (level 7). It checks the slots written on
 * first start, renaming with the screen keyboard, removing a slot, the cup that opens a slot's
 * stats, and the credits scroll.
 */
using UnityEngine;
using Xunit;

public class ProfileTests
{
	[Fact]
	public void FirstStartWritesSlotsAndARenamedSlotIsReadBack()
	{
		Game.Start(2);
		Engine.Run(0.2f);
		// With no prefs, the first start writes three NewPlayer names and 75 objective flags per
		// slot; slot 2 is checked here.
		Assert.Equal(new[] { "NewPlayer", "NewPlayer", "NewPlayer" }, PlayerPrefsX.GetStringArray("PlayerNames"));
		Assert.Equal(75, PlayerPrefsX.GetBoolArray("PlayersObjectives2").Length);
		Pointer.Tap("textField2");
		Engine.Run(0.1f);
		Assert.Equal("", TouchScreenKeyboard.Current.text);
		TouchScreenKeyboard.Current.text = "Alice";
		Engine.Run(0.1f);
		TouchScreenKeyboard.Current.active = false;
		Engine.Run(0.1f);
		Assert.Equal("Alice", Game.Find<tk2dTextMesh>("nametext2").text);
		// After the rename, the tick clone sits at y 0.2 and PlayersNumber reads 1. Going back
		// stores Alice as PlayerName.
		Assert.Equal(0.2f, GameObject.Find("tik1(Clone)").transform.position.y);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayersNumber"));
		Pointer.Tap("backButton");
		Engine.Run(0.1f);
		Assert.True(Game.Printed("LoadLevel 1"));
		Assert.Equal("Alice", PlayerPrefs.GetString("PlayerName"));

		PlayerPrefs.Save();
		// Saves the prefs and sets the same path again before restarting level 2. Alice and the
		// remove button's sprite are then checked after a save rather than only in memory.
		PlayerPrefs.Path = PlayerPrefs.Path;
		Engine.Start(2);
		Engine.Run(0.2f);
		Assert.Equal("Alice", Game.Find<tk2dTextMesh>("nametext2").text);
		Assert.Equal(4, Game.Find<tk2dSprite>("removeButton2").spriteId);
	}

	[Fact]
	public void RemoveResetsTheSelectedSlotAndBackReturnsToTheChosenMode()
	{
		Game.Start(1);
		Engine.Run(0.2f);
		// Swiping three letters at y 0.6 leads from the menu to the profiles screen. Back later
		// returns to the mode that swipe chose, level 5.
		Pointer.Drag(-0.46f, 0.6f, -0.29f, 0.6f, -0.12f, 0.6f);
		Engine.Run(0.2f);
		Assert.Equal(2, Application.loadedLevel);
		Pointer.Tap("textField1");
		TouchScreenKeyboard.Current.text = "Bob";
		Engine.Run(0.1f);
		TouchScreenKeyboard.Current.active = false;
		// The objective count stored under the Num0 key survives removing slot 2. It is deleted
		// when slot 1 is removed, which also resets slot 1's name to NewPlayer and removes the
		// tick.
		PlayerPrefs.SetInt("objective5Y&RNum0", 40);
		Pointer.Tap("removeButton2");
		Engine.Run(0.1f);
		Assert.Equal(40, PlayerPrefs.GetInt("objective5Y&RNum0"));
		Pointer.Tap("removeButton1");
		Engine.Run(0.1f);
		Assert.False(PlayerPrefs.HasKey("objective5Y&RNum0"));
		Assert.Equal("NewPlayer", Game.Find<tk2dTextMesh>("nametext1").text);
		Assert.Equal(1, Game.Handlers("backButton"));
		Assert.Null(GameObject.Find("tik1(Clone)"));
		Pointer.Tap("backButton");
		Engine.Run(0.1f);
		Assert.True(Game.Printed("LoadLevel 5"));
	}

	[Fact]
	public void CupOpensTheStatsOfItsSlot()
	{
		Game.Start(2, Game.Profile);
		Engine.Run(0.2f);
		Pointer.Tap("cup3Button");
		Engine.Run(0.1f);
		// The cup of the third slot stores stats index 2 and loads level 3.
		Assert.Equal(2, PlayerPrefs.GetInt("PlayersNumberStat"));
		Assert.True(Game.Printed("LoadLevel 3"));
	}
}

public class CreditsTests
{
	[Fact]
	public void NamesScrollUpTheLogoFadesInAndBackLoadsTheMenu()
	{
		Game.Start(7);
		var names = GameObject.Find("names");
		var logo = Game.Find<tk2dSprite>("logo");
		Assert.True(names.transform.position.y < -1.5f);
		// The names start below -1.5 and must reach y 3.04 within 25 s. The logo must then become
		// fully opaque within 2 s.
		Assert.True(Game.Until(() => names.transform.position.y >= 3.04f, 25));
		Assert.True(Game.Until(() => logo.color.a == 1, 2));
		Assert.Equal(1, Game.Handlers("backButton"));
		Pointer.Tap("backButton");
		Engine.Run(0.1f);
		Assert.True(Game.Printed("LoadLevel 1"));
	}
}
