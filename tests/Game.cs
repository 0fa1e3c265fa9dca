using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a level the way the player does, with a fresh prefs file, and keeps what the game prints.</summary>
public static class Game
{
	public static readonly List<string> Output = new List<string>();

	public static void Start(int level, Action setup = null)
	{
		Output.Clear();
		Engine.Output = line => { lock (Output) Output.Add(line); };
		Application.platform = RuntimePlatform.WindowsEditor;
		Input.SetMouseButton(false);
		PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		if (setup != null) setup();
		Scenes.Register();
		Engine.Start(level);
	}

	/// <summary>A saved profile in slot 0, as the profiles screen leaves it.</summary>
	public static void Profile()
	{
		PlayerPrefs.SetInt("firstTime", 1);
		PlayerPrefs.SetInt("PlayersNumber", 0);
		PlayerPrefs.SetString("PlayerName", "Ann");
		PlayerPrefsX.SetStringArray("PlayerNames", new[] { "Ann", "NewPlayer", "NewPlayer" });
		for (int slot = 0; slot < 3; slot++)
		{
			PlayerPrefsX.SetBoolArray("PlayersObjectives" + slot, new bool[75]);
			PlayerPrefsX.SetBoolArray("PlayersInstructions" + slot, Enumerable.Repeat(true, 14).ToArray());
			PlayerPrefsX.SetBoolArray("ObjectivesState" + slot, new bool[3]);
			PlayerPrefsX.SetIntArray("ObjectivesNumber" + slot, new[] { 0, 1, 2 });
		}
	}

	/// <summary>Starts a board level with a saved profile (and what setup adds) and waits for the countdown and the full board.</summary>
	public static T Play<T>(int level, Action setup = null) where T : MonoBehaviour
	{
		Start(level, () => { Profile(); if (setup != null) setup(); });
		var controller = Find<T>("Controller");
		Assert.True(Until(() => Flag(controller, "isStarted") && Board.Full(), 9));
		return controller;
	}

	/// <summary>Leaving the app opens the board level's pause menu, coming back does not; each button holds one handler.</summary>
	public static void PausesOnlyWhenTheAppLeaves<T>(int level) where T : MonoBehaviour
	{
		var controller = Play<T>(level);
		Engine.Run(0.1f);
		Assert.Equal(1, Handlers("PauseButton"));
		Engine.Broadcast("OnApplicationPause", false);
		Engine.Run(0.1f);
		Assert.False(Flag(controller, "isPaused"));
		Engine.Broadcast("OnApplicationPause", true);
		Engine.Run(0.1f);
		Assert.True(Flag(controller, "isPaused"));
		Assert.Equal(1, Handlers("resume"));
	}

	/// <summary>A tutorial card that was seen already, asked for again, leaves the game running and in colour.</summary>
	public static void ASeenCardReleasesTheGame<T>(int level) where T : MonoBehaviour
	{
		var controller = Play<T>(level);
		controller.SendMessage("instructionAnimate", 6);
		Engine.Run(0.3f);
		Assert.False(Flag(controller, "criticalRegion"));
		Assert.False(Flag(controller, "isPaused"));
		Assert.False(Camera.main.GetComponent<GrayscaleEffect>().enabled);
	}

	static bool Flag(object controller, string name) { return (bool)controller.GetType().GetField(name).GetValue(controller); }

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
	public static bool Until(Func<bool> condition, float seconds)
	{
		float end = Engine.time + seconds;
		while (!condition() && Engine.time < end) Engine.Step();
		return condition();
	}

	/// <summary>How many handlers the press event of the named button holds.</summary>
	public static int Handlers(string name)
	{
		var handlers = (Delegate)typeof(tk2dButton).GetField("ButtonPressedEvent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Find<tk2dButton>(name));
		return handlers == null ? 0 : handlers.GetInvocationList().Length;
	}

	/// <summary>The device is jolted for a moment, far shorter than a shake, then rests: the board stays as it was.</summary>
	public static void JoltLeavesTheBoard()
	{
		string before = Screenshot.Board();
		Input.acceleration = new Vector3(2, 2, 2);
		Engine.Run(0.05f);
		Input.acceleration = new Vector3(0, -1, 0);
		Engine.Run(0.5f);
		Assert.Equal(before, Screenshot.Board());
	}

	public static bool Printed(string line) { lock (Output) return Output.Contains(line); }

	public static string[] Exceptions() { lock (Output) return Output.Where(l => l.Contains("Exception")).ToArray(); }
}
