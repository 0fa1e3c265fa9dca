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
		Assert.True(Until(() => (bool)typeof(T).GetField("isStarted").GetValue(controller) && Board.Full(), 9));
		return controller;
	}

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

	/// <summary>The device is jolted for a moment, far shorter than a shake, then rests.</summary>
	public static void Jolt()
	{
		Input.acceleration = new Vector3(2, 2, 2);
		Engine.Run(0.05f);
		Input.acceleration = new Vector3(0, -1, 0);
		Engine.Run(0.5f);
	}

	public static bool Printed(string line) { lock (Output) return Output.Contains(line); }

	public static string[] Exceptions() { lock (Output) return Output.Where(l => l.Contains("Exception")).ToArray(); }
}
