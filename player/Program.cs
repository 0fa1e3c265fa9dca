// The player: does the host's part of the game. It builds the scenes (Scenes.cs), runs the frame
// loop in real time, feeds the device's input from commands and prints what the screen would show.
// Usage: player [--level N] [--platform Android] [--prefs FILE] [SCRIPT]
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		int level = 0;
		string prefs = "playerprefs.txt", script = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--level") level = int.Parse(args[++i]);
			else if (args[i] == "--platform") Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i]);
			else if (args[i] == "--prefs") prefs = args[++i];
			else script = args[i];
		}
		PlayerPrefs.Path = prefs;
		Scenes.Register();
		var commands = new BlockingCollection<string>();
		var reader = script == null ? Console.In : new StreamReader(script);
		new Thread(() =>
		{
			for (string line = reader.ReadLine(); line != null; line = reader.ReadLine()) commands.Add(line);
			commands.CompleteAdding();
		}) { IsBackground = true }.Start();

		Engine.Start(level);
		float resumeAt = 0;
		while (!Engine.Quitted)
		{
			if (Engine.time >= resumeAt && commands.TryTake(out string command))
			{
				if (command.Trim() == "quit") break;
				try { resumeAt = Engine.time + Apply(command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
				catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidOperationException)
				{
					Console.WriteLine("bad command: " + command + " (" + e.Message + ")");
				}
			}
			else if (Engine.time >= resumeAt && commands.IsCompleted) break;
			Engine.Step();
		}
		if (!Engine.Quitted) Engine.Run(0.1f);
		PlayerPrefs.Save();
		return 0;
	}

	/// <summary>Applies one command; returns how long to wait before the next one.</summary>
	static float Apply(string[] words)
	{
		if (words.Length == 0) return 0;
		float hold = Pointer.HoldFrames * Engine.FrameTime;
		switch (words[0])
		{
			case "wait": return float.Parse(words[1]);
			case "down": Pointer.Down(Number(words[1]), Number(words[2])); return hold;
			case "move": Pointer.Move(Number(words[1]), Number(words[2])); return hold;
			case "up": Pointer.Up(); return hold;
			case "drag":
				Pointer.Drag(words.Skip(1).Select(Number).ToArray());
				return 0;
			case "tap":
				Pointer.Tap(string.Join(" ", words.Skip(1)));
				return 0;
			case "type": Keyboard().text = string.Join(" ", words.Skip(1)); return 0;
			case "close": Keyboard().active = false; return 0;
			case "shake": Pointer.Shake(); return 0;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); return 0;
			case "pause": Engine.Broadcast("OnApplicationPause", true); return 0;
			case "resume": Engine.Broadcast("OnApplicationPause", false); return 0;
			case "show": Console.Write(Screenshot.Show()); return 0;
			case "board": Console.Write(Screenshot.Board()); return 0;
			case "prefs": foreach (var line in PlayerPrefs.Lines()) Console.WriteLine(line); return 0;
			default: throw new FormatException("unknown command");
		}
	}

	static TouchScreenKeyboard Keyboard()
	{
		var keyboard = TouchScreenKeyboard.Current;
		if (keyboard == null || !keyboard.active) throw new InvalidOperationException("no keyboard is open");
		return keyboard;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}

/// <summary>The finger (mouse button 0) and the accelerometer, driven in world units.</summary>
public static class Pointer
{
	public const int HoldFrames = 3;
	/// <summary>How long a finger rests on a tap, long enough for a script that polls every 0.1 s.</summary>
	public const float TapSeconds = 0.2f;

	static void At(float x, float y)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
	}

	static void Hold() { for (int i = 0; i < HoldFrames; i++) Engine.Step(); }

	public static void Down(float x, float y) { At(x, y); Input.SetMouseButton(true); }
	public static void Move(float x, float y) { At(x, y); }
	public static void Up() { Input.SetMouseButton(false); }

	/// <summary>Presses at the first point, moves through the others, lifts; each point is held a few frames.</summary>
	public static void Drag(params float[] points)
	{
		Down(points[0], points[1]);
		Hold();
		for (int i = 2; i + 1 < points.Length; i += 2)
		{
			Move(points[i], points[i + 1]);
			Hold();
		}
		Up();
		Hold();
	}

	/// <summary>Presses and lifts on the centre of the active object with that name.</summary>
	public static void Tap(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) throw new InvalidOperationException("no active object " + name);
		Vector3 p = target.transform.position;
		Down(p.x, p.y);
		Engine.Run(TapSeconds);
		Up();
		Hold();
	}

	/// <summary>The device is shaken for one second, then rests.</summary>
	public static void Shake()
	{
		Input.acceleration = new Vector3(2, 2, 2);
		Engine.Run(1);
		Input.acceleration = new Vector3(0, -1, 0);
	}
}

/// <summary>What the screen would show, as text.</summary>
public static class Screenshot
{
	public static string Show()
	{
		var b = new StringBuilder("level " + Engine.LastLevel + "\n");
		foreach (var o in Engine.Objects)
		{
			var parts = new StringBuilder();
			var text = o.GetComponent<tk2dTextMesh>();
			var plain = o.GetComponent<TextMesh>();
			var sprite = o.GetComponent<tk2dBaseSprite>();
			if (text != null) parts.Append(" text=\"" + text.text + "\"");
			if (plain != null) parts.Append(" text=\"" + plain.text + "\"");
			if (sprite != null) parts.Append(" color=" + sprite.color + " sprite=" + sprite.spriteId);
			if (sprite is tk2dSlicedSprite) parts.Append(" size=" + ((tk2dSlicedSprite)sprite).dimensions);
			if (parts.Length == 0 && o.GetComponent<BoxCollider>() == null) continue;
			b.Append(o.name + " at " + o.transform.position + parts + "\n");
		}
		return b.ToString();
	}

	/// <summary>The tile's letter at a board cell, or '.' when the cell is empty.</summary>
	public static char Cell(int col, int row)
	{
		float x = Scenes.CellX0 + Scenes.CellW * col, y = Scenes.CellY0 + Scenes.CellH * row;
		RaycastHit hit;
		if (!Physics.Linecast(new Vector3(x, y, -1), new Vector3(x, y, 1), out hit) || hit.transform.tag != "dummy") return '.';
		var id = hit.transform.GetComponent<colorID>();
		if (id.isBomb) return 'W';
		if (id.isLinker) return 'L';
		if (id.isThunderSpecial) return 'T';
		Color c = id.color;
		return c.r == 1 && c.g == 1 ? 'Y' : c.r == 1 && c.b == 1 ? 'P' : c.r == 1 ? 'R' : c.g == 1 ? 'G' : c.b == 1 ? 'B' : '?';
	}

	public static string Board()
	{
		var b = new StringBuilder();
		for (int row = 7; row >= 0; row--)
		{
			for (int col = 0; col < 7; col++) b.Append(Cell(col, row));
			b.Append('\n');
		}
		return b.ToString();
	}
}
