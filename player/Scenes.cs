// The host's part of the scenes (shared/SCENES.md): one builder per level index that creates just
// the objects its scripts look up or bind. Art is a blank placeholder: the tk2d component that a
// script reads, with nothing drawn.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the objects for each level index so that the level's scripts find what they look up by
/// name or receive through fields, and registers one builder per index in Engine.Scenes. Small
/// helpers each create an object at a world position, optionally under a parent, attach one
/// component and return it, so calls nest. Prefab passes an object to Engine.MakePrefab and returns
/// it. The three board controllers are wired by reflection: Set writes a field by name, and Has
/// checks first where the controller types declare different fields. Screenshot.Cell aims its
/// probes with the cell constants.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Column c, row r is probed at (CellX0 + CellW*c, CellY0 + CellH*r); column 6, row 7 gives
	/// (-0.76 + 1.512, -0.8853626 + 1.7415167) = (0.752, 0.8561541). CellH equals the tile box
	/// height in Tile, so stacked tiles sit one cell apart.
	/// </summary>
	public const float CellX0 = -0.76f, CellY0 = -0.8853626f, CellW = 0.252f, CellH = 0.2487881f;

	/// <summary>
	/// Names of AudioSource fields; Board gives a controller a child with an AudioSource only for
	/// the names Has finds on it.
	/// </summary>
	static readonly string[] Sounds =
	{
		"fever_mode_exit", "instruction_enter", "instruction_read_1", "instruction_read_2", "s_beyond", "s_dominating",
		"s_godlike", "s_mega", "s_monster", "s_unstoppable", "s_wicked", "bomb_chain", "bomb_explode", "combo_four_color",
		"combo_three_color", "combo_two_color", "combo_one_color", "dunder", "shuffle_sound", "fever_sound", "heart_beat",
		"fallDown", "sel1", "sel2", "sel3", "sel4", "sel5", "sel6", "sel7", "sel8", "sel9", "sel10", "explosionSound",
		"icy_enterance", "icy_exit", "timer_sound"
	};

	/// <summary>
	/// Names of fields that Board fills with a prefab sprite at z -9, again only where Has finds
	/// the field.
	/// </summary>
	static readonly string[] Texts =
	{
		"newText", "dominating", "megamatch", "unstoppable", "wickedmatch", "monstermatch", "godlike", "beyondgodlike",
		"doublecombo", "triplecombo", "ultracombo", "ownage", "Spiderweb", "Instruction1sweep", "Instruction2combo",
		"Instruction3reward", "Instruction4Blockade", "Instruction5FInNMin1", "Instruction6FInNMin2", "Instruction7Bomb1",
		"Instruction8Bomb2", "Instruction9Dunder1", "Instruction10Dunder2", "Instruction11Dunder3", "Instruction12Bar",
		"Instruction13Shuffle", "Instruction14Boss", "Instruction1", "Instruction2", "Instruction3", "Instruction4",
		"Instruction5", "Instruction6", "Instruction7", "Instruction8", "Instruction9", "Instruction10", "Instruction11",
		"Instruction12", "Instruction13"
	};

	/// <summary>
	/// Scene 3 holds only the main camera; 4, 5 and 6 share Board, which branches on the index.
	/// </summary>
	public static void Register()
	{
		// The LoadingScript object and the "loading" object it is given are separate root objects.
		Engine.Scenes[0] = () => Add<LoadingScript>(Obj("Loading")).loading = Obj("loading");
		Engine.Scenes[1] = MainMenu;
		Engine.Scenes[2] = Profiles;
		Engine.Scenes[3] = () => MainCamera();
		Engine.Scenes[4] = () => Board(4);
		Engine.Scenes[5] = () => Board(5);
		Engine.Scenes[6] = () => Board(6);
		Engine.Scenes[7] = Credits;
		Engine.Scenes[8] = LeaderboardScene;
	}

	// Building blocks.

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		// The position is set after parenting, so x, y and z are world coordinates even for a
		// child.
		var o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static T Add<T>(GameObject o) where T : Component { return o.AddComponent<T>(); }

	static void Set(object target, string field, object value)
	{
		// Finds public and private instance fields. An absent name makes GetField return null and
		// the call throw NullReferenceException, so a Set without a Has guard needs that field on
		// every controller of its level.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// GetField with no binding flags sees only public fields, so a private field gives false here
	/// even though Set could write it.
	/// </summary>
	static bool Has(object target, string field) { return target.GetType().GetField(field) != null; }

	static GameObject Prefab(GameObject o)
	{
		Engine.MakePrefab(o);
		return o;
	}

	static GameObject Sprite(string name, float x = 0, float y = 0, float z = 0, float alpha = 1, GameObject parent = null)
	{
		var o = Obj(name, x, y, z, parent);
		// White tint; alpha 0 makes the sprite fully transparent, as used for Finger, feverLight
		// and the credits logo.
		Add<tk2dSprite>(o).color = new Color(1, 1, 1, alpha);
		return o;
	}

	static BoxCollider Box(GameObject o, float w, float h, float d = 0.1f)
	{
		var box = Add<BoxCollider>(o);
		box.size = new Vector3(w, h, d);
		return box;
	}

	/// <summary>
	/// A sprite with a 0.3 by 0.2 box; z defaults to -1, in front of the tiles at z 0.
	/// </summary>
	static tk2dButton Button(string name, float x, float y, float z = -1, GameObject parent = null)
	{
		var o = Sprite(name, x, y, z, 1, parent);
		Box(o, 0.3f, 0.2f);
		return Add<tk2dButton>(o);
	}

	static GameObject Audio(string name, GameObject parent)
	{
		var o = Obj(name, 0, 0, 0, parent);
		Add<AudioSource>(o);
		return o;
	}

	static tk2dTextMesh Text(string name, float x, float y, float z = -1, GameObject parent = null)
	{
		return Add<tk2dTextMesh>(Obj(name, x, y, z, parent));
	}

	static TextMesh PlainText(string name, float x, float y, float z = -1, GameObject parent = null)
	{
		return Add<TextMesh>(Obj(name, x, y, z, parent));
	}

	static tk2dSlicedSprite Sliced(string name, float x, float y, float width, GameObject parent = null)
	{
		var sprite = Add<tk2dSlicedSprite>(Obj(name, x, y, -1, parent));
		// Height is fixed at 50; width is in the same units, for example 200 for the satisfaction
		// bar.
		sprite.dimensions = new Vector2(width, 50);
		return sprite;
	}

	static Camera MainCamera()
	{
		var o = Obj("Main Camera", 0, 0, -10);
		// The tag makes Camera.main return this camera, and Pointer.At converts world points to
		// screen points through it.
		o.tag = "MainCamera";
		Add<GrayscaleEffect>(o).enabled = false;
		var camera = Add<Camera>(o);
		// An orthographic size of 1.5 is half the view height, so the camera at the origin sees y
		// from -1.5 to 1.5.
		camera.orthographicSize = 1.5f;
		return camera;
	}

	// 1: the main menu.

	static void MainMenu()
	{
		MainCamera();
		var menu = Add<MainMenuScript>(Obj("MainMenu"));
		menu.music = Audio("music", menu.gameObject);
		menu.entrance_sound = Audio("entrance_sound", menu.gameObject);
		menu.resetButton = Button("resetButton", -0.8f, -1.2f);
		Add<HUDBottomLeft>(menu.resetButton.gameObject);
		menu.creditsButton = Button("creditsButton", 0, -1.2f);
		Add<HUDButton>(menu.creditsButton.gameObject);
		menu.leaderboardButton = Button("leaderboardButton", 0.4f, -0.8f);
		menu.musicButton = Button("musicButton", 0.8f, -1.2f);
		Add<HUDButtonRight>(menu.musicButton.gameObject);
		// The muted icon is a child of the music button at the same place, 1 unit nearer the
		// camera.
		Button("musicMuted", 0.8f, -1.2f, -2, menu.musicButton.gameObject);
		// Story's 5 letters run from x -0.46 to -0.46 + 0.28*4 = 0.66 at y 1.0; the menu tiles
		// below sit on the same three row heights.
		menu.Story = Letters("Story", 5, 1.0f, 0.28f, 0.18f);
		menu.TimeTrial = Letters("TimeTrial", 9, 0.6f, 0.17f, 0.16f);
		menu.Lightning = Letters("Lightning", 9, 0.22f, 0.17f, 0.16f);
		var tiles = Obj("Tiles");
		menu.Blue = MenuTile("Blue", 1.0f, new Color(0, 0, 1, 0), tiles);
		menu.Red = MenuTile("Red", 0.6f, new Color(1, 0, 0, 0), tiles);
		menu.Green = MenuTile("Green", 0.22f, new Color(0, 1, 0, 0), tiles);
		menu.Finger = Sprite("Finger", 0, 0, -5, 0);
		Add<fingerScript>(menu.Finger);
		Add<hobabScript>(Sprite("hobab", 0, 0, 5));
		Add<hobabScript2>(Sprite("hobab2", 0, 0, 5));
		Add<hobabScript3>(Sprite("hobab3", 0, -1.34f, 5));
		Add<AsaRotator>(Sprite("asa", 0, 1.3f, 5));
		// The background sits at z 8, behind everything else, with a looping sprite 3 units below
		// it as a child.
		var background = Obj("Background", 0, 0, 8);
		Add<BG>(background).speed = 0.002f;
		Sprite("BackgroundLoop", 0, -3, 8, 1, background);
	}

	/// <summary>
	/// Letter i is named name + i (Story0 … Story4), tagged "letter" and placed at x = -0.46 +
	/// step*i; TimeTrial's ninth letter lands at -0.46 + 0.17*8 = 0.9.
	/// </summary>
	static GameObject Letters(string name, int count, float y, float step, float width)
	{
		var row = Obj(name);
		for (int i = 0; i < count; i++)
		{
			var letter = Sprite(name + i, -0.46f + step * i, y, 0, 1, row);
			letter.tag = "letter";
			Box(letter, width, 0.25f);
			Add<Light>(letter);
			Add<lettersScript>(letter);
		}
		return row;
	}

	static GameObject MenuTile(string name, float y, Color color, GameObject parent)
	{
		var tile = Obj(name, -0.72f, y, 0, parent);
		// Same tag as the board tiles; the colours have alpha 0 and only r, g and b matter when
		// Screenshot.Cell names a colour.
		tile.tag = "dummy";
		Add<tk2dAnimatedSprite>(tile);
		Add<Light>(tile);
		Box(tile, 0.25f, 0.25f, 0.25f);
		// Kinematic, so physics never moves the menu tiles.
		Add<Rigidbody>(tile).isKinematic = true;
		var id = Add<colorID>(tile);
		id.color = color;
		return tile;
	}

	// 2: the profiles.

	static void Profiles()
	{
		MainCamera();
		var profiles = Add<profilesScript>(Obj("Profiles"));
		// The tick is a prefab with popUpScript, handed to the profiles script rather than placed
		// in the scene.
		var tick = Prefab(Sprite("tik1"));
		Add<popUpScript>(tick);
		profiles.tik1 = tick;
		float[] rows = { 0.6f, 0.2f, -0.2f };
		// Row i fills the fields numbered i; for i = 2 that is textField2, nametext2, cup2Button
		// and removeButton2, all at y 0.2, with the name text at z -2 in front of its field.
		for (int i = 1; i <= 3; i++)
		{
			float y = rows[i - 1];
			Set(profiles, "textField" + i, Button("textField" + i, -0.4f, y));
			Set(profiles, "nametext" + i, Text("nametext" + i, -0.4f, y, -2));
			Set(profiles, "cup" + i + "Button", Button("cup" + i + "Button", 0.55f, y));
			Set(profiles, "removeButton" + i, Button("removeButton" + i, 0.85f, y));
		}
		profiles.backButton = Button("backButton", 0, -1.2f);
	}

	// 4, 5 and 6: story, time trial and lightning on the 7 x 8 board.

	static void Board(int level)
	{
		MainCamera();
		var controllerObject = Obj("Controller");
		// Index 4 is story, 5 is time trial, and any other index gets the lightning controller.
		MonoBehaviour controller = level == 4 ? Add<ControllerStoryMode>(controllerObject)
			: level == 5 ? Add<ControllerTimeTrialNew>(controllerObject) : (MonoBehaviour)Add<ControllerLightningNew>(controllerObject);
		// The controller comes first, so the objectives read its press edge after it has handled the frame.
		if (level == 4)
		{
			// Only story mode has objectives; its timer is a prefab, and the notification bar
			// carries its own text child, script and sound.
			var objectives = Add<ObjectiveScript>(Obj("ObjectivesObject"));
			objectives.tempController = controllerObject;
			objectives.ObjectiveTimer = Add<tk2dTextMesh>(Prefab(Obj("ObjectiveTimer", 0, 1.2f, -2)));
			var bar = Obj("notificationBar", 0, 1.7f, -8);
			PlainText("notificationText", 0, 1.7f, -8, bar);
			Add<notificationbarScript>(bar).objective_sound = Audio("objective_sound", bar);
			objectives.notificationBar = bar;
		}
		// A second camera without the MainCamera tag, so Camera.main and the pointer keep using
		// the main camera.
		var colorFul = Obj("colorFul", 0, 0, -10);
		Set(controller, "colorFul", Add<Camera>(colorFul));
		foreach (var name in Sounds.Where(n => Has(controller, n))) Set(controller, name, Audio(name, controllerObject));
		foreach (var name in Texts.Where(n => Has(controller, n))) Set(controller, name, Prefab(Sprite(name, 0, 0, -9)));
		var countDown = Prefab(Sprite("CountDown", 0, 0, -9));
		// The countdown prefab starts at scale zero.
		countDown.transform.localScale = new Vector3(0, 0, 0);
		Set(controller, "CountDown", countDown);
		var effect = Prefab(Sprite("encouragementEffect", 0, 0, -11));
		Add<EncouragmentEffectScript>(effect);
		Set(controller, "encouragementEffect", effect);
		// Only controllers that declare these fields get an explosion prefab.
		foreach (var name in new[] { "explosionSmallEffect", "explosionEffect" }.Where(n => Has(controller, n)))
		{
			var explosion = Prefab(Sprite(name, 0, 0, -3));
			Add<explosionScript>(explosion);
			Set(controller, name, explosion);
		}
		// Lightning gets the first 5 tiles, the five plain colours; the other modes also get bomb,
		// linker and thunder. Each controller field named after a tile, such as squarB, receives
		// that tile's Rigidbody.
		var tiles = Tiles(level == 6 ? 5 : 8);
		foreach (var tile in tiles) Set(controller, tile.name, tile.rigidbody);
		var score = Text("scoreText", -0.6f, 1.3f, -8);
		score.text = "0";
		Set(controller, "scoreText", score);
		Set(controller, "HighScore", Text("HighScore", 0.6f, 1.3f, -8));
		// Time trial has no satisfaction bar; story also gets a red bar 52 wide beside the
		// 200-wide one.
		if (level != 5) Set(controller, "satisfactionBarTemp", Sliced("satisfactionBarTemp", -0.9f, 1.1f, 200).gameObject);
		if (Has(controller, "feverLight")) Set(controller, "feverLight", Sprite("feverLight", 0, 0, -4, 0));
		Set(controller, "pauseMenu", PauseMenu(level == 4));
		if (level == 4)
		{
			Set(controller, "satisfactionBarTempRed", Sliced("satisfactionBarTempRed", -0.9f, 1.1f, 52).gameObject);
			// Story and time trial place the pause button directly; lightning puts one inside each
			// of its two HUD prefabs instead.
			Set(controller, "PauseButton", Button("PauseButton", 0.85f, 1.3f, -8).gameObject);
			Set(controller, "Boss", Prefab(Add<tk2dAnimatedSprite>(Obj("Boss", 0, 0, -5)).gameObject));
			Set(controller, "SpiderHealth", Prefab(Sliced("SpiderHealth", 0, 0, 100).gameObject));
		}
		if (level == 5)
		{
			Set(controller, "timerText", Text("timerText", 0, 1.3f, -8));
			Set(controller, "PauseButton", Button("PauseButton", 0.85f, 1.3f, -8).gameObject);
			Set(controller, "IcyForegroundHUD", Sprite("IcyForegroundHUD", 0, 1.2f, -7, 0));
			Set(controller, "IceForegroundOnScreen", Sprite("IceForegroundOnScreen", 0, 0, -7, 0));
			Set(controller, "IceForeground", Prefab(Sprite("IceForeground", 0, 0, -1)));
		}
		if (level == 6)
		{
			foreach (var name in new[] { "hud", "feverHud" })
			{
				var hud = Prefab(Obj(name, 0, 1.3f, -7));
				Button("PauseButton", 0.85f, 1.3f, -8, hud);
				Set(controller, name, hud);
			}
		}
		// The floor box is 0.1 high and centred at -1.0597567, so its top is at -1.0097567,
		// exactly the bottom of a row 0 tile (-0.8853626 - 0.2487881/2).
		Obj("Floor", 0, -1.0097567f - 0.05f, 0).AddComponent<BoxCollider>().size = new Vector3(1.8f, 0.1f, 1);
		var mascot = Obj("Lool", -0.75f, -1.3f, -6);
		Add<tk2dAnimatedSprite>(mascot).clipLength = 1;
		var loolEnd = Obj("loolEnd", -0.5f, -1.1f, -6);
		var bubble = Prefab(Sprite("bubble", 0, 0, 5));
		// Time trial gives the bubble hobabScript3, adds a snow prefab and uses
		// loolTimetrialScript; story and lightning give the bubble hobabScript and use LoolScript,
		// without snow.
		if (level == 5)
		{
			var snow = Prefab(Sprite("snow", 0, 0, 5));
			Add<hobabScript2>(snow);
			Add<hobabScript3>(bubble);
			var lool = Add<loolTimetrialScript>(mascot);
			lool.snow = snow;
			lool.bubble = bubble;
			lool.loolEnd = loolEnd;
		}
		else
		{
			Add<hobabScript>(bubble);
			var lool = Add<LoolScript>(mascot);
			lool.bubble = bubble;
			lool.loolEnd = loolEnd;
		}
		Add<lack2rast>(Sprite("lack2rast", 1.3f, -1.3f, -6));
		Add<lak1chap>(Sprite("lak1chap", -0.2f, -1.8f, -6));
		Add<TopHUD>(Sprite("TopHUD", 0, 1.4f, -7));
		Add<HUDUpperLeft>(Obj("HUDUpperLeft", -0.9f, 1.4f, -7));
		Add<HUDUpperRight>(Obj("HUDUpperRight", 0.9f, 1.4f, -7));
		Add<HUDLeft>(Obj("HUDLeft", -0.9f, 1.1f, -7));
		Add<ForegroundsScript>(Sprite("Foreground", 0, 0, 2));
	}

	static GameObject[] Tiles(int count)
	{
		var tiles = new[]
		{
			Tile("squarB", new Color(0, 0, 1, 0)), Tile("squarR", new Color(1, 0, 0, 0)), Tile("squarG", new Color(0, 1, 0, 0)),
			Tile("squarY", new Color(1, 1, 0, 0)), Tile("squarP", new Color(1, 0, 1, 0)), Tile("squarBomb", new Color(1, 1, 1, 0)),
			Tile("squarLinker", new Color(1, 0.5294118f, 0.5294118f, 0)), Tile("squarThunder", new Color(0, 0, 0, 0))
		};
		// The flags go by array position, so the order above must keep bomb, linker and thunder at
		// 5, 6 and 7. Screenshot.Cell checks the flags before colour, which is why the white bomb
		// prints W and not Y or P.
		tiles[5].GetComponent<colorID>().isBomb = true;
		tiles[6].GetComponent<colorID>().isLinker = true;
		tiles[7].GetComponent<colorID>().isThunderSpecial = true;
		// With count 5, Take drops all three special tiles.
		return tiles.Take(count).ToArray();
	}

	static GameObject Tile(string name, Color color)
	{
		var tile = Prefab(Obj(name));
		// Screenshot.Cell returns '.' for any hit that lacks this tag.
		tile.tag = "dummy";
		Add<tk2dAnimatedSprite>(tile);
		Add<Light>(tile);
		var body = Add<Rigidbody>(tile);
		// Only Y stays free, so tiles fall straight down and stack on the floor.
		body.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		Box(tile, 0.25f, 0.2487881f, 0.25f);
		var id = Add<colorID>(tile);
		id.color = color;
		id.transactionFramesNo = 10;
		id.randomAnimationFramesNo = 40;
		// Each tile type gets its own thunder effect prefab, a separate root object referenced
		// from colorID, not a child of the tile.
		var thunder = Prefab(Obj("thunderEffect", 0, 0, -1));
		Add<tk2dAnimatedSprite>(thunder);
		id.thunderEffect = thunder;
		return tile;
	}

	/// <summary>The pause and end menu: story mode's layout, or the one time trial and lightning share.</summary>
	static GameObject PauseMenu(bool story)
	{
		var menu = Prefab(Obj("pauseMenu", 0, 0, -9));
		Add<popUpScript>(menu);
		string[] layout = story
			? new[] { "", "", "", "level", "", "sfx", "restart", "resume", "levelBar", "objective1", "objective2", "objective3", "back" }
			: new[] { "", "", "restart", "resume", "sfx", "back", "", "", "highScore", "score" };
		for (int i = 0; i < layout.Length; i++)
		{
			string name = layout[i];
			// Row i sits at y = 1.0 - 0.18*i; story's "back" at i = 12 lands at -1.16, and the
			// other layout's "score" at i = 9 at -0.62.
			float y = 1.0f - 0.18f * i;
			if (name == "restart" || name == "resume" || name == "back" || name == "sfx")
			{
				var button = Button(name, 0, y, -9, menu);
				// The mute icon is a child of the sfx button, 0.5 nearer the camera.
				if (name == "sfx") Button("mute", 0, y, -9.5f, button.gameObject);
			}
			else if (name == "level" || name == "highScore" || name == "score") Text(name, 0.5f, y, -9, menu);
			else if (name == "levelBar") Sliced(name, -0.5f, y, 52, menu);
			else if (name.StartsWith("objective")) PlainText(name, 0, y, -9, menu);
			else Obj("panel" + i, 0, y, -9, menu);
		}
		return menu;
	}

	// 7: the credits.

	static void Credits()
	{
		MainCamera();
		var credits = Add<CreditsScript>(Obj("Credits"));
		credits.backButton = Button("backButton", 0, -1.2f, -3);
		Add<HUDButton>(credits.backButton.gameObject);
		// The logo starts transparent; the star sprite is its child.
		var logo = Sprite("logo", 0, 0.8f, -1, 0);
		Add<creditslogoscript>(logo);
		Add<shineScript>(Sprite("star", 0.2f, 0.9f, -2, 0, logo));
		// The names sprite sits at the same place as its parent, and creditsNameScript is given
		// the logo.
		var names = Obj("names", 0, -1.6f, 0);
		Sprite("namesText", 0, -1.6f, 0, 1, names);
		Add<creditsNameScript>(names).logo = logo;
		Add<creditsFGScript>(Sprite("Foreground", 0, 0, -2));
	}

	// 8: the leaderboard.

	static void LeaderboardScene()
	{
		MainCamera();
		var board = Add<Leaderboard>(Obj("Leaderboard"));
		board.userTextMesh = PlainText("userTextMesh", 0, 0.6f, -2).gameObject;
		board.passTextMesh = PlainText("passTextMesh", 0, 0.2f, -2).gameObject;
		board.logTextMesh = PlainText("logTextMesh", 0, 1.0f, -2).gameObject;
		board.usernameTextButton = Button("usernameTextButton", 0, 0.6f);
		board.passwordTextButton = Button("passwordTextButton", 0, 0.2f);
		board.loginButton = Button("loginButton", 0, -0.3f);
		board.skipButton = Button("skipButton", -0.5f, -0.8f);
		board.signuppButton = Button("signuppButton", 0.5f, -0.8f);
		// LBScript receives the same five button objects as Leaderboard; no second set is built.
		var inert = Add<LBScript>(Obj("LBScript"));
		inert.usernameTextButton = board.usernameTextButton;
		inert.passwordTextButton = board.passwordTextButton;
		inert.loginButton = board.loginButton;
		inert.skipButton = board.skipButton;
		inert.signuppButton = board.signuppButton;
	}
}
