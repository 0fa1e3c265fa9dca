/*
 * Runs the story-mode match game. The board is 7 columns by 8 rows of tile objects; the player
 * drags across them to chain same-coloured tiles and clears the chain on release. Bomb, linker and
 * thunder tiles, a draining satisfaction bar with a fever stage, objectives that raise the level,
 * a roaming boss on every fifth level, tutorial pop-ups and a pause menu sit around that core.
 * Start loads the player's saved progress and drops in the first tiles; FixedUpdate rebuilds the
 * dummies grid by raycasting each cell, drains the bar and watches the accelerometer for a
 * shake-to-shuffle. Update turns touches into chains through TouchPos and Coditions, and on
 * release resolves the chain, spawns specials and refills, then hands the segment lengths in path
 * to ComputeScore. Most side effects run as methods sent by name with SendMessage, nearly every
 * step is gated by isStarted, isPaused and touchLock, and progress arrays go back to PlayerPrefs
 * under keys ending in the player number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ControllerStoryMode : MonoBehaviour
{
	/// <summary>
	/// Second camera; Awake sizes it together with the main camera so both show the same vertical
	/// extent.
	/// </summary>
	public Camera colorFul;
	public GameObject feverLight;

	public GameObject fever_mode_exit;
	public GameObject instruction_enter; 
	public GameObject instruction_read_1;
	public GameObject instruction_read_2;
	public GameObject s_beyond; 
	public GameObject s_dominating; 
	public GameObject s_godlike; 
	public GameObject s_mega; 
	public GameObject s_monster; 
	public GameObject s_unstoppable; 
	public GameObject s_wicked;

	public GameObject bomb_chain;
	public GameObject bomb_explode;

	public GameObject combo_four_color;
	public GameObject combo_three_color;
	public GameObject combo_two_color;
	public GameObject combo_one_color;
	public GameObject dunder;
	public GameObject shuffle_sound;
	public GameObject fever_sound;
	public GameObject heart_beat;
	public GameObject fallDown;
	public GameObject sel1;
	public GameObject sel2;
	public GameObject sel3;
	public GameObject sel4;
	public GameObject sel5;
	public GameObject sel6;
	public GameObject sel7;
	public GameObject sel8;
	public GameObject sel9;
	public GameObject sel10;
	public GameObject explosionSound; 

	/// <summary>
	/// Set when a release encloses an unselected tile and clears it with the chain; reset on every
	/// frame of a press.
	/// </summary>
	public bool blockaded;
	/// <summary>
	/// Holds the victim count of the latest bomb wave; reset on every frame of a press.
	/// </summary>
	public int bombVictimsCounter = 0;

	public GameObject Instruction1sweep;
	public GameObject Instruction2combo;
	public GameObject Instruction3reward;
	public GameObject Instruction4Blockade;
	public GameObject Instruction5FInNMin1;
	public GameObject Instruction6FInNMin2;
	public GameObject Instruction7Bomb1;
	public GameObject Instruction8Bomb2;
	public GameObject Instruction9Dunder1;
	public GameObject Instruction10Dunder2;
	public GameObject Instruction11Dunder3;
	public GameObject Instruction12Bar;
	public GameObject Instruction13Shuffle;
	public GameObject Instruction14Boss;
	/// <summary>
	/// True while a tutorial picture is open; menuFunctions does not wire the pause menu buttons
	/// while it is set.
	/// </summary>
	public bool isInstruction = false;
	public bool instructionContinues = false;

	/// <summary>
	/// Lets only one instructionAnimate run its picture at a time; other requests poll until it is
	/// released.
	/// </summary>
	public bool criticalRegion = false;
	/// <summary>
	/// While either of these waits is set, the satisfaction bar stops draining; checkSweep and
	/// checkCombo clear them.
	/// </summary>
	public bool instruction1waiting = false;
	public bool instruction2waiting = false;
	public bool[] objJustText = new bool[3];

	public GameObject PauseButton;
	public GameObject pauseMenu;
	public bool isRestarting = false;
	public GameObject newText; 

	/// <summary>
	/// 1 normally and 2 in fever mode; it multiplies every segment's points and gates the fever
	/// exit and the heartbeat.
	/// </summary>
	public int feverMultiplier = 1;
	/// <summary>
	/// Sizes the shake window and is also the 50-point base of every segment in ComputeScore.
	/// </summary>
	private const int axelBufferLength = 50;
	GameObject pauseMenuObject;
	public bool newGame = true;

	public bool bossFightOn = false;
	public bool bossVisible = false;
	public bool Designer = false;
	public int DesignerInput;
	public int bossFightCount = 0;

	public string playersName;
	public int playerNumber;

	public bool[] changedobjectiveState = new bool[3];
	public GameObject[] newSprite = new GameObject[3];
	/// <summary>
	/// Set for each objective slot that was just replaced; the pause menus read and clear it to
	/// animate that slot and to count pPNum.
	/// </summary>
	private bool[] changedobjectivesState = new bool[3];
	public string[] playerNames = new string[3];
	/// <summary>
	/// One flag per objective, 75 in all, true once completed; their count drives levelController.
	/// </summary>
	public bool[] playersObjectives = new bool[75];
	/// <summary>
	/// One seen flag per tutorial, indexed by the number passed to instructionAnimate.
	/// </summary>
	public bool[] playersInstructions = new bool[14];
	/// <summary>
	/// Per-slot flags (true means that slot's objective is done and objectivesController should
	/// replace it) and the objective number each of the three slots holds.
	/// </summary>
	public bool[] objectivesState = new bool[3];
	public int[] objectivesNumber = new int[3];
	public string[] objectiveNames = new string[3];
	/// <summary>
	/// The names the pause menu shows first; objAnimate swaps them for objectiveNames and then
	/// copies the new names here.
	/// </summary>
	public string[] previusObjectiveNames = new string[3];
	/// <summary>
	/// Colours of the tiles cleared by the latest release; checkSweep waits until it holds three or
	/// more.
	/// </summary>
	public ArrayList tempArray = new ArrayList();

	/// <summary>
	/// Segment lengths of the current gesture; cleared only on the first frame of a new press.
	/// </summary>
	public ArrayList tempPath = new ArrayList ();
	public bool hintNeed = true;
	public DateTime hintDetectStartTime = DateTime.Now;

	/// <summary>
	/// Cell spacing and spawn origin: column c sits at x = startX + c * xdistance, so column 6 is
	/// at about 0.752; startY is where refill tiles appear, above the cells.
	/// </summary>
	public static float xdistance = 0.252f;
	public static float ydistance = 0.2487881f;
	public static float startX = -0.76f;
	public static float startY = 1.5f;

	/// <summary>
	/// Indexed [column, row], 7 by 8, and refreshed by setPosition; a cell nobody hits keeps its
	/// previous entry.
	/// </summary>
	public GameObject[,] dummies = new GameObject[7, 8];
	/// <summary>
	/// The chain as an ordered list of Vector2 (column, row) cells; index 0 is the first tile
	/// touched.
	/// </summary>
	public ArrayList selected = new ArrayList();
	public bool isPressedTemp;

	public int textToSet;
	Vector3 axis;
	int rand;

	public bool isPressed;
	public string  s ;
	/// <summary>
	/// Per-column count of refill tiles spawned during one release, so several new tiles in a
	/// column stack instead of overlapping.
	/// </summary>
	public int[] colNo = new int[7];
	public bool blockadePossible = true;

	/// <summary>
	/// Points for one resolution, including 20 per tile swept by a thunder colour; ComputeScore
	/// consumes and resets it.
	/// </summary>
	public int additiveScore = 0;
	public bool firstIsBomb = false;
	public GameObject satisfactionBarTemp;
	public GameObject satisfactionBarTempRed;
	/// <summary>
	/// Bar sprite width, kept between 52 (empty) and 396 (full).
	/// </summary>
	public float satisfactionBarLength;
	public float satisfactionBarHeight;
	Vector2 satisfactionBarDimension;

	/// <summary>
	/// Cells that will become a linker or a bomb when the chain is released, and the colours
	/// thunder tiles in the chain will sweep from the whole board.
	/// </summary>
	public ArrayList linkerSpecialDummy = new ArrayList();
	public ArrayList bombSpecialDummy = new ArrayList();
	public ArrayList thunderColor = new ArrayList();

	public ArrayList tempDummies = new ArrayList();
	/// <summary>
	/// Lengths of the chain's finished colour segments; a bomb wave adds one entry holding its
	/// victim count.
	/// </summary>
	public ArrayList path = new ArrayList();

	public GameObject CountDown;
	public Rigidbody squarB, squarR, squarG, squarY, squarP,squarBomb, squarLinker, squarThunder, touchcollider;
	/// <summary>
	/// The five plain-colour prefabs used for random spawns and refills.
	/// </summary>
	private Rigidbody[] squars;
	public int shuffleCounter;
	public int levelNum;
	public int progressNum;
	public int levelMultiplier;
	public bool deadEndCounterOn = false;
	public string levelString;

	public string h;
	public GameObject dominating;
	public GameObject megamatch;
	public GameObject unstoppable;
	public GameObject wickedmatch;
	public GameObject monstermatch;
	public GameObject godlike;
	public GameObject beyondgodlike;
	public GameObject doublecombo;
	public GameObject triplecombo;
	public GameObject ultracombo;
	public GameObject ownage;

	public GameObject explosionSmallEffect;
	public GameObject explosionEffect;

	public GameObject encouragementEffect;
	public tk2dTextMesh HighScore;
	public GameObject bar;
	/// <summary>
	/// Rolling window of the last 50 squared acceleration readings.
	/// </summary>
	private float[] axelBuffer;
	private DateTime lastShuffleTime;
	public GameObject Boss;
	public GameObject Spiderweb;
	public GameObject SpiderHealth;

	private int score;
	public tk2dTextMesh scoreText;
	public tk2dTextMesh encouragementText;

	/// <summary>
	/// Number of tiles in the chain's current colour segment; during a backtrack it can briefly
	/// reach 0 or -1.
	/// </summary>
	public int lastSelectedDummyColorNo;
	public bool linkerIsSelected;
	/// <summary>
	/// isInCurrentColor marks a linker reward pending for the current segment, isInCurrentBombColor
	/// a bomb reward.
	/// </summary>
	private bool isInCurrentColor = false;
	private bool isInCurrentBombColor = false;
	/// <summary>
	/// While true, touches are ignored; it is cleared on the first frame after release.
	/// </summary>
	private bool touchLock;

	public GameObject hintSystem;

	public string GameState = "Game is paused";
	public bool isStarted;
	public bool isPaused;
	public bool isMusicMute = false;
	public bool isSfxMute = false;

	/// <summary>
	/// Tile colours are compared with Equals against these, so a tile's colorID.color must match
	/// them exactly, alpha included. Black is mapped to the thunder prefab, White to the bomb
	/// prefab, and any other unmatched colour to the linker prefab.
	/// </summary>
	Color Magenta = new Color (1.0F,0.0F,1.0F,0.0F) ;
	Color Blue = new Color (0.0F,0.0F,1.0F,0.0F) ;
	Color Green = new Color (0.0F,1.0F,0.0F,0.0F) ;
	Color Yellow = new Color (1.0F,1.0F,0.0F,0.0F) ;
	Color Red = new Color (1.0F,0.0F,0.0F,0.0F) ;
	Color White = new Color (1.0F,1.0F,1.0F,0.0F) ;
	Color Black = new Color (0.0F,0.0F,0.0F,0.0F) ;
	Color Pink = new Color (1F,0.5294118F,0.5294118F,0F) ;

	/// <summary>
	/// True while the bar is in its second, red stage.
	/// </summary>
	private bool isInRed = false;
	/// <summary>
	/// Held by addBombVictims while bomb waves remain, and it blocks Shuffle.
	/// </summary>
	private bool shuffleLock = false;
	Vector3 touchpoint;
	RaycastHit touchHit;
	Vector2 touchedCell;
	Vector2 previousCell;
	/// <summary>
	/// Set when three thunder tiles in a row added all five plain colours to thunderColor.
	/// </summary>
	bool thunder3match = false;

	public int previousLN = 1;
	public int PreviousHS = 0;
	public bool isFinished = false;
	public bool musicButtonPressed = false;
	public bool muteButtonPressed = false;
	public GUIStyle pauseMenuStyle;
	/// <summary>
	/// Number of objective slots replaced since the pause menu was last opened.
	/// </summary>
	public int pPNum = 0;
	public int counter = 0;
	private GameObject bosstemp;
	private GameObject web;
	private GameObject locked;
	/// <summary>
	/// Set when something clears or locks the boss's tile or destination, or a bomb square covers
	/// the boss.
	/// </summary>
	private bool bossHit = false;
	private GameObject health;

	/// <summary>
	/// Scratch neighbour cells written by isAnyAdjacentSelectedBefore.
	/// </summary>
	private Vector2 upAdjacent;
	private Vector2 downAdjacent;
	private Vector2 leftAdjacent;
	private Vector2 rightAdjacent;

	/// <summary>
	/// The setter refreshes the score text; ComputeScore writes the field directly and commits the
	/// text itself.
	/// </summary>
	public int Score
	{
		set{
			score = value;
			scoreText.text = score.ToString ();
			scoreText.Commit ();
		}
		get{ 
			return score;
		}
	}

	/// <summary>
	/// Sets both cameras' orthographic size to the screen's height-to-width ratio, never below
	/// 1.42. The view is twice the size times the aspect wide, so on tall screens about 2 world
	/// units stay visible across. For example, 1080 by 1920 gives 1.78 and a width of 2. A 768 by
	/// 1024 screen gives 1.33, which is raised to 1.42, so the view shows about 2.13 units across.
	/// </summary>
	void Awake(){
		float ratio;
		ratio = (float)Screen.height / Screen.width;
		if(ratio<1.42f)
			ratio = 1.42f;
		Camera.main.orthographicSize = ratio;
		colorFul.orthographicSize = ratio;
	}

	/// <summary>
	/// Loads audio and player state from PlayerPrefs, derives the level and objectives, drops in
	/// the first 56 tiles and starts the countdown; play stays closed until SplashCountDown sets
	/// isStarted.
	/// </summary>
	void Start ()
	{
		// A stored music value of 0 keeps the whole AudioListener paused and silent; the key is
		// created with 1 on first run.
		if (PlayerPrefs.HasKey ("music")) {
			if (PlayerPrefs.GetInt ("music") == 0) {
				AudioListener.pause = true;
				AudioListener.volume = 0;
			} else {
				AudioListener.pause = false;
				AudioListener.volume = 1;
			}
		} 
		else 
			PlayerPrefs.SetInt ("music", 1);

		// A saved player list means a returning player: the selected slot's boss count and its
		// four progress arrays are read back under keys ending in the slot number, so slot 1 reads
		// PlayersObjectives1.
		if (PlayerPrefs.HasKey ("PlayerNames")) {
			playerNames = PlayerPrefsX.GetStringArray ("PlayerNames");
			playerNumber = PlayerPrefs.GetInt ("PlayersNumber");
			playersName = playerNames [playerNumber];

			// The boss count key is created as 0 right before the read below, so the read finds a
			// stored value.
			if (!PlayerPrefs.HasKey ("BossFightCount" + playerNumber.ToString ())) {
				bossFightCount = 0;
				PlayerPrefs.SetInt ("BossFightCount" + playerNumber.ToString (), bossFightCount);
			}
			bossFightCount = PlayerPrefs.GetInt ("BossFightCount" + playerNumber.ToString ());
			playersObjectives = PlayerPrefsX.GetBoolArray ("PlayersObjectives" + playerNumber.ToString ());
			playersInstructions = PlayerPrefsX.GetBoolArray ("PlayersInstructions" + playerNumber.ToString ());
			objectivesState = PlayerPrefsX.GetBoolArray ("ObjectivesState" + playerNumber.ToString());
			objectivesNumber = PlayerPrefsX.GetIntArray ("ObjectivesNumber" + playerNumber.ToString());
		} 
		else {
			bossFightCount = 0;
			PlayerPrefs.SetInt ("BossFightCount" + playerNumber.ToString (), bossFightCount);

			for (int i = 0; i < 3; i++) {
				playerNames [i] = "NewPlayer";
				PlayerPrefsX.SetStringArray ("PlayerNames", playerNames);

				for (int j = 0; j < 75; j++)
					playersObjectives [j] = false;
				PlayerPrefsX.SetBoolArray ("PlayersObjectives" + i.ToString (), playersObjectives);

				for (int j = 0; j < 14; j++)
					playersInstructions [j] = false;
				PlayerPrefsX.SetBoolArray ("PlayersInstructions" + i.ToString (), playersInstructions);

				for (int j = 0; j < 3; j++)
					objectivesState [j] = false;
				PlayerPrefsX.SetBoolArray ("ObjectivesState" + i.ToString (), objectivesState);

				for (int j = 0; j < 3; j++)
					objectivesNumber [j] = j;
				PlayerPrefsX.SetIntArray ("ObjectivesNumber" + i.ToString (), objectivesNumber);
			}
			playerNames [0] = playersName = "Admin";
			playerNumber = 0;
		}
		// objectivesController(true) starts the routine of every current slot, and copying
		// objectiveNames afterwards lets the first pause menu start from those names without a
		// swap animation.
		levelController ();
		for (int i = 0; i < 3; i++)
			changedobjectiveState [i] = false;
		objectivesController (true);
		for (int t = 0; t < 3; t++)
			previusObjectiveNames [t] = objectiveNames [t];

		hintSystem = GameObject.Find ("HintSystem");
		// The high score is kept per player under StoryModeHighScore plus the slot number; a
		// missing key reads as 0.
		PreviousHS = PlayerPrefs.GetInt ("StoryModeHighScore" + playerNumber.ToString ());
		HighScore.text = PreviousHS.ToString ();
		HighScore.Commit ();

		// The shake window starts at zeros and the shuffle cooldown starts now, so no shake can
		// shuffle during the first three seconds.
		axelBuffer = new float[axelBufferLength];
		lastShuffleTime = DateTime.Now;
		// Random spawns use only the five plain colours; bomb, linker and thunder tiles are
		// created by name where a chain earns them.
		squars = new Rigidbody[]{squarB,squarR,squarG,squarY,squarP};
		axis.y = startY;
		axis.x = startX;
		axis.z = 0;

		// Spawns 8 rows of 7 random plain tiles, left to right, starting at startY and rising 0.38
		// per row, above the board's cell positions; a tile enters dummies only once setPosition
		// finds it at a cell.
		for (int i = 0; i < 8; i++) {
			for (int j = 0; j < 7; j++) {
				rand = UnityEngine.Random.Range (0, 5);

				Instantiate (squars [rand] , axis, transform.rotation);

				axis.x += xdistance;
			}
			axis.y += 0.38f;
			axis.x = startX;
		}

		axis.y = startY;
		axis.x = startX;	
		SendMessage ("SplashCountDown");

		// The red overlay starts at the empty width of 52 and fully transparent, until
		// ComputeScore makes it opaque when the normal bar overflows; the normal bar starts at 200
		// of its 52 to 396 range.
		satisfactionBarTempRed.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(52f, 50);
		satisfactionBarTempRed.GetComponent<tk2dSlicedSprite>().color = new Color( 1f,1f,1f,0f);
		satisfactionBarLength = 200;
		satisfactionBarHeight = satisfactionBarTemp.GetComponent<tk2dSlicedSprite>().dimensions.y;
		satisfactionBarDimension = new Vector2(satisfactionBarLength, satisfactionBarHeight);

	}


	/// <summary>
	/// Builds the same pause menu as the pause button when pause is true: objective texts and
	/// swaps, the level bar, a save of all progress, then Pause(true). Unlike that handler it does
	/// not check isPaused or set the level number text.
	/// </summary>
	void  onApplicationPause (bool pause){
		if (pause) {
			pauseMenuObject = Instantiate (pauseMenu) as GameObject;
			Camera.main.GetComponent<GrayscaleEffect>().enabled = true;

			pauseMenuObject.transform.GetChild (9).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [0];
			pauseMenuObject.transform.GetChild (10).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [1];
			pauseMenuObject.transform.GetChild (11).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [2];

			pPNum = 0;
			objectivesController (false);
			if (changedobjectivesState [0]) {
				Vector3 tempS = pauseMenuObject.transform.GetChild (9).localScale;
				StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (9).gameObject,tempS,0));
				changedobjectivesState [0] = false;
				pPNum++;
			}

			if (changedobjectivesState [1]) {
				Vector3 tempS = pauseMenuObject.transform.GetChild (10).localScale;
				StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (10).gameObject, tempS, 1));
				changedobjectivesState [1] = false;
				pPNum++;
			}

			if (changedobjectivesState [2]) {
				Vector3 tempS = pauseMenuObject.transform.GetChild (11).localScale;
				StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (11).gameObject, tempS, 2));
				changedobjectivesState [2] = false;
				pPNum++;
			}

			Vector2 healthVec = new Vector2 (52 + ((progressNum - pPNum) * 44.4f), 50);
			if (progressNum - pPNum < 0) {
				healthVec = new Vector2 (274 + ((progressNum-pPNum) * 44.4f), 50);
			}
			pauseMenuObject.transform.GetChild (8).gameObject.GetComponent<tk2dSlicedSprite> ().dimensions = healthVec;
			SendMessage ("barAnimate");

			PlayerPrefsX.SetBoolArray ("PlayersObjectives" + playerNumber.ToString (), playersObjectives);
			PlayerPrefsX.SetBoolArray ("ObjectivesState" + playerNumber.ToString (), objectivesState);
			PlayerPrefsX.SetIntArray ("ObjectivesNumber" + playerNumber.ToString (), objectivesNumber);
			PlayerPrefsX.SetBoolArray ("PlayersInstructions" + playerNumber.ToString (), playersInstructions);

			Pause (true);
		}
	}

	/// <summary>
	/// Runs the timed parts of play on each fixed step: the high-score save, the bar drain and its
	/// stage changes, the grid refresh from physics, the shake-to-shuffle check and a save of all
	/// progress arrays.
	/// </summary>
	void FixedUpdate ()
	{
		highScoreFunction ();
		if (!isPaused && isStarted) {
			// The bar stops draining while the first two tutorials wait for a first sweep and a
			// first combo, but its current width is still applied.
			if (!instruction1waiting && !instruction2waiting) {
				// At 0.07 per step a full bar of 396 drains to the empty 52 in about 4,900 fixed
				// steps.
				satisfactionBarLength -= 0.07f;
			}
			satisfactionBarDimension [0] = satisfactionBarLength;
			// Only the stage being drawn gets the new width: the plain bar in the normal stage,
			// the red overlay in the red stage.
			if (!isInRed) {
				satisfactionBarTemp.GetComponent<tk2dSlicedSprite>().dimensions = satisfactionBarDimension;
			} else {
				satisfactionBarTempRed.GetComponent<tk2dSlicedSprite>().dimensions = satisfactionBarDimension;
			}
			// Within 60 of empty (width 112 or less) in the normal stage, the bar tutorial is
			// requested on every step until it is seen; requests that run after the first find its
			// flag set and show nothing.
			if (satisfactionBarLength <= (52F + 60F) && !isInRed && !playersInstructions [11])
				SendMessage ("instructionAnimate", 11);
			
			// At the empty width the red stage falls back to a nearly full normal bar of 394 and
			// hides the red overlay; in the normal stage the game ends.
			if (satisfactionBarLength <= 52F) {
				if (isInRed) {
					satisfactionBarTempRed.GetComponent<tk2dSlicedSprite>().color = new Color( 1,1,1,0);
					satisfactionBarLength = 394;
					isInRed = false;
				} else {
					satisfactionBarLength = 52F;
					isPaused = true;
					isFinished = true;
					Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
					objectivesController (false);
					pauseMenuObject = Instantiate (pauseMenu) as GameObject;
					// The mute icon, child 5's first child, is shown exactly when audio is paused,
					// and menuFunctions picks which toggle handler to wire from that icon.
					pauseMenuObject.transform.GetChild (5).GetChild (0).gameObject.active = AudioListener.pause;
					highScoreFunction ();
					if (bossFightOn)
						pauseMenuObject.transform.GetChild (8).gameObject.active = false;
					Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
					pauseMenuObject.transform.GetChild (9).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [0];
					pauseMenuObject.transform.GetChild (10).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [1];
					pauseMenuObject.transform.GetChild (11).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [2];

					// pPNum counts the slots objectivesController just replaced; each such slot
					// gets its text swapped by objAnimate and its flag cleared so the next menu
					// does not animate it again.
					pPNum = 0;
					objectivesController (false);
					if (changedobjectivesState [0]) {
						Vector3 tempS = pauseMenuObject.transform.GetChild (9).localScale;
						StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (9).gameObject,tempS,0));
						changedobjectivesState [0] = false;
						pPNum++;
					}

					if (changedobjectivesState [1]) {
						Vector3 tempS = pauseMenuObject.transform.GetChild (10).localScale;
						StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (10).gameObject, tempS, 1));
						changedobjectivesState [1] = false;
						pPNum++;
					}

					if (changedobjectivesState [2]) {
						Vector3 tempS = pauseMenuObject.transform.GetChild (11).localScale;
						StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (11).gameObject, tempS, 2));
						changedobjectivesState [2] = false;
						pPNum++;
					}

					// A negative progressNum minus pPNum means the new completions crossed a level
					// boundary, so the text first shows the previous level and barAnimate advances
					// it: progressNum 1 with pPNum 2 shows levelNum - 1.
					if (progressNum - pPNum < 0) {
						pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().text = (levelNum - 1).ToString ();
						pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().Commit ();
					} else {
						pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().text = levelNum.ToString ();
						pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().Commit ();
					}

					// Each objective adds 44.4 to a bar that runs from 52 to 274 over five
					// objectives, and the bar starts where progress stood before the new
					// completions. With progressNum 3 and pPNum 1 it starts at 52 + 2 * 44.4 =
					// 140.8. With progressNum 1 and pPNum 2 it starts at 274 - 44.4 = 229.6 on the
					// previous level. barAnimate then grows it by pPNum * 44.4.
					Vector2 healthVec = new Vector2 (52 + ((progressNum - pPNum) * 44.4f), 50);
					if (progressNum - pPNum < 0) {
						healthVec = new Vector2 (274 + ((progressNum-pPNum) * 44.4f), 50);
					}
					pauseMenuObject.transform.GetChild (8).gameObject.GetComponent<tk2dSlicedSprite> ().dimensions = healthVec;
					SendMessage ("barAnimate");

					PlayerPrefsX.SetBoolArray ("PlayersObjectives" + playerNumber.ToString (), playersObjectives);
					PlayerPrefsX.SetBoolArray ("ObjectivesState" + playerNumber.ToString (), objectivesState);
					PlayerPrefsX.SetIntArray ("ObjectivesNumber" + playerNumber.ToString (), objectivesNumber);
					PlayerPrefsX.SetBoolArray ("PlayersInstructions" + playerNumber.ToString (), playersInstructions);
					highScoreFunction ();
				}
			}
			// In the red stage, falling to 350 or below ends fever mode; feverModeExit drops the
			// multiplier to 1 at once, so this is not sent again during its fade.
			if (satisfactionBarLength <= (52F + 298F) && isInRed && feverMultiplier == 2) {
				SendMessage ("feverModeExit");
			}
			// The heartbeat plays while the normal bar is within 73 of empty (width 52 to 125)
			// outside fever, and is only started when not already playing.
			if (satisfactionBarLength >= (52F ) && satisfactionBarLength <= 52F + 73F && !isFinished
				&&
				feverMultiplier == 1
				&&
				!heart_beat.GetComponent<AudioSource>().isPlaying
			)
				heart_beat.GetComponent<AudioSource>().Play();
		}
		// setPosition runs on every step, paused or not, so dummies follows tiles as they move,
		// are destroyed and are respawned.
		setPosition();

		// Shifts the 50-sample window left by one and appends the latest squared acceleration.
		// Input.acceleration is in units of g, so a phone at rest adds about 1 per sample and the
		// window sums near 50.
		for (int i = 1; i < axelBufferLength; ++i) {
			axelBuffer [i - 1] = axelBuffer [i];
		}
		axelBuffer [axelBufferLength - 1] = Input.acceleration.sqrMagnitude;
		
		// A shuffle needs the window's sum above 150, an average squared acceleration above 3, and
		// three seconds since the last shake. Refilling the window with -50 puts its sum at -2500,
		// so nearly all 50 samples must be replaced before another shake can count.
		if(axelBuffer.Sum(x => x) > 150f
		   && DateTime.Now - lastShuffleTime > TimeSpan.FromSeconds(3)) {
			lastShuffleTime = DateTime.Now;
			for (int i = 0; i < axelBufferLength; i++)
				axelBuffer [i] = -axelBufferLength;			
			// Shake shuffles are ignored during a boss fight; the idle timer is restarted before
			// the board is rearranged.
			if (!bossFightOn) {
				newDetectHintNeedoff ();
				Shuffle ();
			}
		}
		// All four progress arrays are written to PlayerPrefs on every fixed step, whatever the
		// game state.
		PlayerPrefsX.SetBoolArray ("PlayersObjectives" + playerNumber.ToString (), playersObjectives);
		PlayerPrefsX.SetBoolArray ("ObjectivesState" + playerNumber.ToString (), objectivesState);
		PlayerPrefsX.SetIntArray ("ObjectivesNumber" + playerNumber.ToString (), objectivesNumber);
		PlayerPrefsX.SetBoolArray ("PlayersInstructions" + playerNumber.ToString (), playersInstructions);
	}
	
	/// <summary>
	/// Rearranges the board by destroying every tile and recreating the same set of colours in
	/// random cells, at a cost of 30 bar width. It does nothing during a restart, while paused,
	/// during a bomb chain (shuffleLock) or while any cell is empty or locked.
	/// </summary>
	public void Shuffle ()
	{
		if (!isRestarting && !isPaused && !shuffleLock && allDummiesNotMoving ()) {
			shuffle_sound.GetComponent<AudioSource>().Play();
			satisfactionBarLength -= 30;
			shuffleCounter++;
			// deadEndCounterOn is cleared when the board before shuffling has no move.
			if (deadEndCounterOn && lookForAvailableMove () == null) {
				deadEndCounterOn = false;
			}
			// Any chain in progress is dropped, since its cells are about to be destroyed.
			selected.Clear ();
			// Collects all 56 colours into tempDummies; the check at the top means every dummies
			// entry holds a tile here.
			for (int i = 0; i < 8; i++) {
				for (int j = 0; j < 7; j++) {
					tempDummies.Add (dummies [j, i].GetComponent<colorID> ().color);
					Destroy (dummies[j, i]);
				}
			}
			// Fresh column counters; the new tiles are placed straight at cell rows, starting from
			// the bottom row, rather than above the board.
			colNo = new int[7];
			axis.y = -0.8853594f;
			axis.x = startX;
			axis.z = 0;
			Rigidbody squar;
			int randomIndex;
			for (int i = 0; i < 8; i++) {
				for (int j = 0; j < 7; j++) {
					// Draws from the pool without replacement, so the board keeps exactly the
					// colours it had: 12 red tiles before means 12 red tiles after.
					randomIndex = UnityEngine.Random.Range (0, tempDummies.Count);
					if (tempDummies [randomIndex].Equals (Red)) {
						squar = squarR;
					} else if (tempDummies [randomIndex].Equals (Green)) {
						squar = squarG;
					} else if (tempDummies [randomIndex].Equals (Yellow)) {
						squar = squarY;
					} else if (tempDummies [randomIndex].Equals (Blue)) {
						squar = squarB;
					} else if (tempDummies [randomIndex].Equals (Magenta)) {
						squar = squarP;
					} else if (tempDummies [randomIndex].Equals (Black)) {
						squar = squarThunder;
					} else if (tempDummies [randomIndex].Equals (White)) {
						squar = squarBomb;
					} else {
						// Any colour not matched above gets the linker prefab.
						squar = squarLinker;
					}
					tempDummies.RemoveAt (randomIndex);

					Rigidbody clone = Instantiate (squar, axis, transform.rotation) as Rigidbody;
					// Each new tile is lifted by a random 2 to 4 units over one second.
					iTween.MoveAdd(clone.gameObject, new Vector3(0,UnityEngine.Random.Range(2f,4f),0),1);

					axis.x += xdistance;
					
				}
				axis.y += ydistance;
				axis.x = startX;
			} 
			axis.y = startY;
			axis.x = startX;	
		}
	}

	/// <summary>
	/// Returns true only when all 56 cells hold a tile that getDummy accepts, present and not
	/// selectability-locked; one empty or locked cell gives false.
	/// </summary>
	public bool allDummiesNotMoving()
	{
		for (int i = 0; i <7;i++) {
			for (int j= 0; j<8;j++) {
				Vector2 tempV = new Vector2(i,j);
				if((dummies [i, j] == null) || (getDummy(tempV) == null)){
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Handles input each frame: the Android back key opens the pause menu, then, unless
	/// restarting, the level check, menu wiring, boss start, idle timer and the touch chain. A
	/// press adds cells through TouchPos; the first frame after release resolves the whole chain.
	/// </summary>
	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			// GetKey stays true across frames, but the isPaused test stops a second menu once
			// Pause(true) below has run.
			if (Input.GetKey (KeyCode.Escape) && !isPaused) {
				if (fever_sound.GetComponent<AudioSource>().isPlaying)
					fever_sound.GetComponent<AudioSource>().Stop();
				pauseMenuObject = Instantiate (pauseMenu) as GameObject;
				pauseMenuObject.transform.GetChild (5).GetChild (0).gameObject.active = AudioListener.pause;
				Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
				pauseMenuObject.transform.GetChild (9).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [0];
				pauseMenuObject.transform.GetChild (10).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [1];
				pauseMenuObject.transform.GetChild (11).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [2];

				pPNum = 0;
				objectivesController (false);
				if (changedobjectivesState [0]) {
					Vector3 tempS = pauseMenuObject.transform.GetChild (9).localScale;
					StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (9).gameObject,tempS,0));
					changedobjectivesState [0] = false;
					pPNum++;
				}

				if (changedobjectivesState [1]) {
					Vector3 tempS = pauseMenuObject.transform.GetChild (10).localScale;
					StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (10).gameObject, tempS, 1));
					changedobjectivesState [1] = false;
					pPNum++;
				}

				if (changedobjectivesState [2]) {
					Vector3 tempS = pauseMenuObject.transform.GetChild (11).localScale;
					StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (11).gameObject, tempS, 2));
					changedobjectivesState [2] = false;
					pPNum++;
				}

				if (progressNum - pPNum < 0) {
					pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().text = (levelNum - 1).ToString ();
					pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().Commit ();
				} else {
					pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().text = levelNum.ToString ();
					pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().Commit ();
				}

				s = progressNum.ToString ();
				PlayerPrefsX.SetBoolArray ("PlayersObjectives" + playerNumber.ToString (), playersObjectives);
				PlayerPrefsX.SetBoolArray ("ObjectivesState" + playerNumber.ToString (), objectivesState);
				PlayerPrefsX.SetIntArray ("ObjectivesNumber" + playerNumber.ToString (), objectivesNumber);
				PlayerPrefsX.SetBoolArray ("PlayersInstructions" + playerNumber.ToString (), playersInstructions);

				Vector2 healthVec = new Vector2 (52 + ((progressNum-pPNum) * 44.4f), 50);
				if (progressNum - pPNum < 0) {
					healthVec = new Vector2 (274 + ((progressNum-pPNum) * 44.4f), 50);
				}
				pauseMenuObject.transform.GetChild (8).gameObject.GetComponent<tk2dSlicedSprite> ().dimensions = healthVec;
				SendMessage ("barAnimate");

				Pause (true);
			}
		}

		if (!isRestarting) {
			// levelController runs every frame, so a boss level starts as soon as the completion
			// count reaches it.
			levelController ();
			menuFunctions ();

			// Starts the boss coroutine once per fight; bossVisible stops later frames from
			// starting it again, and starting it by name lets killBoss stop it by name.
			if (bossFightOn && isStarted && !bossVisible) {
				StartCoroutine ("bossFight");
				bossVisible = true;
			}

			// Any touch or mouse press restarts the idle timer; otherwise the timer is checked and
			// may flash a hint.
			if (!isPaused && isStarted && (Input.touchCount > 0 || Input.GetMouseButton (0))) {
				newDetectHintNeedoff ();
			} else {
				newDetectHintNeedon ();
			}

			// While held, each frame clears the per-release counters and tries to extend the chain
			// from the touched tile.
			if (!isPaused && isStarted && (Input.touchCount > 0 || Input.GetMouseButton (0))) {
				if (!touchLock) {
					if(!isPressed) {
						tempPath.Clear();
					}
					bombVictimsCounter = 0;
					blockaded = false;
					tempArray.Clear ();
					TouchPos ();			
					isPressed = true;			
				}
			} else {
				// First frame after release. Nothing is resolved unless the chain's first cell
				// still holds a usable tile; touchLock is cleared either way.
				if (isPressed) {
					if (selected.Count > 0 && getDummy((Vector2)selected [0]) != null) {
						linkerIsSelected = false;
						// A final segment of three or more tiles becomes a path entry; under
						// touchLock, set by a cancelled bomb tap, a bomb wave or the boss, it is
						// not added.
						if (!touchLock && lastSelectedDummyColorNo >= 3) {
							path.Add (lastSelectedDummyColorNo);
							tempPath.Add (lastSelectedDummyColorNo);
						}
						touchLock = false;
						int i = selected.Count;
						// A final segment shorter than three is dropped from the end of the chain:
						// with 7 selected and a last segment of 2, entries 6 and 5 are unselected
						// and removed, along with thunder colours those tiles had added. A lone
						// bomb tap keeps its single entry.
						if (lastSelectedDummyColorNo < 3) {
							if (!firstIsBomb) {
								for (int j = i - 1; j > i - 1 - lastSelectedDummyColorNo; j--) {
									if (j >= 0) {
										if (getDummy ((Vector2)selected [j]).GetComponent<colorID> ().isThunderSpecial) {
											thunderColor.Remove (getDummy ((Vector2)selected [j]).GetComponent<colorID> ().color);
										}
										getDummy ((Vector2)selected [j]).GetComponent<colorID> ().isSelected = false;
										
										selected.RemoveAt (j);
									}
								}
							}
						}
						// The combo sound follows the number of finished segments, with one sound
						// for four or more.
						if (selected.Count > 0)
							explosionSound.GetComponent<AudioSource>().Play();
						if (path.Count >= 4) {
							combo_four_color.GetComponent<AudioSource>().Play();
						} else if (path.Count == 3) {
							combo_three_color.GetComponent<AudioSource>().Play();
						} else if (path.Count == 2) {
							combo_two_color.GetComponent<AudioSource>().Play();
						} else if (path.Count == 1) {
							combo_one_color.GetComponent<AudioSource>().Play();
						}
						// Interior cells only, columns 1 to 5 and rows 1 to 6: an unselected tile
						// with a selected tile somewhere along each of its four directions is
						// enclosed and cleared too. Enclosing the boss's tile kills the boss.
						for (int j = 1; j<6;j++){
							for(int k = 1; k<7 ;k++){
									Vector2 tempV = new Vector2(j,k);
									if(getDummy(tempV)!= null && !getDummy(tempV).GetComponent<colorID>().isSelected){
										if(isBlockaded(tempV)){
											selected.Add(tempV);
											blockaded = true;
											if(getDummy(tempV).GetComponent<colorID>().bossLock)
												SendMessage("killBoss");
									}
								}
							}
						}
						// A bomb tap empties the selection and hands over to addBombVictims, which
						// clears the 3 by 3 area and any bombs it sets off.
						if (firstIsBomb) {							
							Vector2 bombPos = (Vector2)selected [0];
							selected.Clear();
							getDummy(bombPos).GetComponent<colorID>().isSelected = false;
							getDummy(bombPos).GetComponent<colorID>().isTriggered = true;
							getDummy(bombPos).SendMessage("triggerEffect");
							SendMessage("addBombVictims");			
						}
						firstIsBomb = false;
						// tempArray records the colours cleared by this release; checkSweep waits
						// for three or more.
						for(int j=0;j<selected.Count;j++){
							tempArray.Add(getDummy((Vector2)selected[j]).GetComponent<colorID>().color);
						}

						// (10, 10) lies off the board and means no thunder tile was made;
						// otherwise t holds the thunder cell so the bomb and linker spawns below
						// skip it.
						Vector2 t = new Vector2 (10, 10);
						// Three or more finished segments turn the last chain cell into a thunder
						// tile instead of clearing it.
						if (path.Count >= 3) {
							Vector3 s = new Vector3 (startX + (xdistance * ((Vector2)selected [selected.Count - 1]).x), -0.8853594f + (ydistance * ((Vector2)selected [selected.Count - 1]).y), 0f);
							Destroy (getDummy ((Vector2)selected [selected.Count - 1]));
							Instantiate (squarThunder, s, transform.rotation);
							t = (Vector2)selected [selected.Count - 1];
							selected.RemoveAt (selected.Count - 1);
							if (!playersInstructions [8])
								SendMessage ("instructionAnimate", 8);
						}
						lastSelectedDummyColorNo = 0;
						// Each colour a thunder tile took on in the chain sweeps every unselected,
						// non-boss tile of that colour on the board into the clear, at 20 extra
						// points each; linker and thunder colours are skipped.
						for (int j = 0; j < thunderColor.Count; j++) {
							if (!thunderColor [j].Equals (squarLinker.GetComponent<colorID> ().color) && !thunderColor [j].Equals (squarThunder.GetComponent<colorID> ().color)) {
								for (int k = 0; k < 7; k++) {
									for (int l = 0; l < 8; l++) {
										if (dummies [k, l] != null && dummies [k, l].GetComponent<colorID> ().color.Equals (thunderColor [j])
											&& dummies [k, l].GetComponent<colorID> ().isSelected == false
											&& dummies [k, l].GetComponent<colorID> ().bossLock == false) {
											Vector2 temp;
											temp = new Vector2 ();
											temp.x = dummies [k, l].GetComponent<colorID> ().col;
											temp.y = dummies [k, l].GetComponent<colorID> ().row;
											selected.Add (temp);
											additiveScore += 20;
										}
									}
								}
							}
						}
						thunderColor.Clear ();
						thunder3match = false;
						// Cells that earned a bomb are taken out of the clear and replaced by a
						// bomb tile at the same cell position; the first bomb made shows its
						// tutorial.
						for (int j = 0; j < bombSpecialDummy.Count; j++) {
							Vector2 temp;
							temp = new Vector2 ();
							temp = (Vector2)bombSpecialDummy [j];
							if (!t.Equals (temp)) {
								selected.Remove (temp);
								Vector3 v;
								v.y = -0.8853594f + (ydistance * (int)temp.y);
								v.x = startX + (xdistance * (int)temp.x);
								v.z = 0;
								Destroy (getDummy (temp));
								Instantiate (squarBomb, v, transform.rotation);
								if (!playersInstructions [6])
									SendMessage ("instructionAnimate", 6);
							}
						}
						bombSpecialDummy.Clear ();
						isInCurrentBombColor = false;
						// Cells that earned a linker are handled the same way with the linker
						// prefab and its tutorial.
						for (int j = 0; j < linkerSpecialDummy.Count; j++) {
							Vector2 temp;
							temp = new Vector2 ();
							temp = (Vector2)linkerSpecialDummy [j];
							if (!t.Equals (temp)) {
								selected.Remove (temp);
								Vector3 v;
								v.y = -0.8853594f + (ydistance * (int)temp.y);
								v.x = startX + (xdistance * (int)temp.x);
								v.z = 0;
								Destroy (getDummy (temp));
								Instantiate (squarLinker, v, transform.rotation);
								if (!playersInstructions [4])
									SendMessage ("instructionAnimate", 4);
							}
						}
						linkerSpecialDummy.Clear ();
						isInCurrentColor = false;

						// Every cell left in selected is cleared: its tile leaves a small
						// explosion tinted with its colour at 0.7 alpha, and a random plain tile
						// is spawned above its column.
						i = selected.Count;

						for (int j = 0; j < i; j++) {
							Vector2 temp;
							temp = new Vector2 ();
							temp = (Vector2)selected [j];

							GameObject explosionPrefab = explosionSmallEffect;
							GameObject explosionObject = Instantiate (explosionPrefab, getDummy (temp).transform.position, transform.rotation)as GameObject;
							explosionObject.GetComponent<tk2dSprite>().color = new Color ((getDummy (temp).GetComponent<colorID> ().color.r),(getDummy (temp).GetComponent<colorID> ().color.g),(getDummy (temp).GetComponent<colorID> ().color.b),0.7f);
								
							Destroy (getDummy (temp));

							rand = UnityEngine.Random.Range (0, 5);
							// colNo stacks refills in one column 0.3 apart above startY: clearing
							// three tiles of column 2 spawns them at y 1.5, 1.8 and 2.1.
							axis.y = startY + (0.3f * colNo [(int)temp.x]);
							axis.x = startX + (xdistance * (int)temp.x);
							axis.z = 0;

							Instantiate (squars [rand] , axis, transform.rotation);

							colNo [(int)temp.x]++;
							axis.x += xdistance;
						}

						if (dunder.GetComponent<AudioSource>().isPlaying)
							dunder.GetComponent<AudioSource>().Stop();
						selected.Clear ();

						// Scores the finished segments, then clears path;
						// ComputeEncouragementText, reached from ComputeScore, copies path into
						// its own list first.
						SendMessage ("ComputeScore", path);
						path.Clear ();
						isPressed = false;
						// Column counters are zeroed for the next release.
						for (int i2 = 0; i2 < 7; i2++) {
							colNo [i2] = 0;
						}
					}

					touchLock = false;
				}
			}
		}
	}

	/// <summary>
	/// Explodes triggered bombs in waves one second apart until none is left; touchLock holds the
	/// whole time and shuffleLock while waves remain.
	/// </summary>
	IEnumerator addBombVictims(){
		touchLock = true;
		ArrayList bombVictims = new ArrayList ();
		ArrayList triggeredBombs = new ArrayList ();
		// Each pass gathers the tiles whose isTriggered is set; with none left it frees the
		// shuffle lock and ends, and touchLock is freed after the loop.
		while (true) {
			touchLock = true;
			triggeredBombs.Clear ();
			bombVictims.Clear ();
			for (int i = 0; i<7; i++){
				for (int j = 0; j<8; j++){
					Vector2 temp = new Vector2(i,j);
					if(getDummy(temp)!= null && getDummy(temp).GetComponent<colorID>().isTriggered){
						triggeredBombs.Add(getDummy(temp));
					}
				}
			}
			if(triggeredBombs.Count == 0) {
				shuffleLock = false;
				break;
			}
			shuffleLock = true;

			// A bomb clears its own cell and the 3 by 3 square around it. Bombs inside the square
			// are triggered but not cleared, so they explode in the next pass: a bomb at (3, 3)
			// next to a bomb at (4, 3) clears its neighbours now and sets off the second one
			// second later. Boss-locked tiles are spared and set bossHit.
			for(int i = 0; i < triggeredBombs.Count; i++){
				Vector2 center = new Vector2(((GameObject) triggeredBombs[i]).GetComponent<colorID>().col, ((GameObject) triggeredBombs[i]).GetComponent<colorID>().row);
				bombVictims.Add(center);
				for (int j = (int)center.x-1; j<=center.x+1; j++){
					for (int k = (int)center.y-1; k<=center.y+1; k++){
						Vector2 TempB = new Vector2 (j,k);
						if(getDummy(TempB)!= null){
							if(getDummy(TempB).GetComponent<colorID>().isBomb){
								getDummy(TempB).GetComponent<colorID>().isTriggered = true;
								getDummy(TempB).SendMessage("triggerEffect");
								bomb_explode.GetComponent<AudioSource>().Play();
								if(!TempB.Equals(center)){
									bomb_chain.GetComponent<AudioSource>().Play();
								}
							}
							// The Contains check keeps a tile shared by two bombs' squares from
							// being cleared twice.
							if(!bombVictims.Contains(TempB)
							   && !getDummy(TempB).GetComponent<colorID>().isBomb
							   && !getDummy(TempB).GetComponent<colorID>().bossLock){
								bombVictims.Add(TempB);
							}
							if(getDummy(TempB).GetComponent<colorID>().bossLock){
								bossHit = true;
							}
						}
					}
				}
			}
			SendMessage("shakeCamera");
			bombVictimsCounter = bombVictims.Count;
			int n = bombVictims.Count;
			int[] colNoB = new int[7];
			
			// Victims are destroyed and refilled like a chain clear, with column counters local to
			// this wave.
			for (int j = 0; j < n; j++) {
				Vector2 temp;
				temp = new Vector2 ();
				temp = (Vector2)bombVictims [j];
				
				GameObject explosionPrefab = explosionSmallEffect;
				GameObject explosionObject = Instantiate (explosionPrefab, getDummy (temp).transform.position, transform.rotation)as GameObject;
				explosionObject.GetComponent<tk2dSprite>().color = new Color ((getDummy (temp).GetComponent<colorID> ().color.r),(getDummy (temp).GetComponent<colorID> ().color.g),(getDummy (temp).GetComponent<colorID> ().color.b),0.7f);
				
				Destroy (getDummy (temp));

				rand = UnityEngine.Random.Range (0, 5);
				axis.y = startY + (0.3f * colNoB [(int)temp.x]);
				axis.x = startX + (xdistance * (int)temp.x);
				axis.z = 0;
				
				Instantiate (squars [rand] , axis, transform.rotation);
				
				colNoB [(int)temp.x]++;
				axis.x += xdistance;
			}

			// A wave scores as one segment of its victim count: 9 victims give 50 + (9 - 3) * 20 =
			// 170 points before fever.
			path.Add (bombVictims.Count);
			SendMessage ("ComputeScore", path);
			path.Clear ();			

			yield return new WaitForSeconds (1);
		}
		touchLock = false;
	}

	/// <summary>
	/// Turns segment lengths into points, adds them to the score, feeds the bar and then resets
	/// additiveScore, which may already hold thunder bonuses.
	/// </summary>
	IEnumerator ComputeScore (ArrayList path)
	{
		for (int i = 0; i<path.Count; i++) {
			int tempScore = 0;
			// Each segment scores 50 plus 20 per tile beyond three, times its position in the
			// chain, times the fever multiplier. For path [3, 5]: 50 * 1 + (50 + 40) * 2 = 230, or
			// 460 in fever.
			int temppath = (int)path [i];		
			tempScore += axelBufferLength;
			temppath -= 3;
			tempScore += temppath * 20;	
			tempScore = tempScore * (i + 1);
			additiveScore += tempScore * feverMultiplier;
		}
		// In a boss fight the boss's health sprite shrinks by a tenth of the points: 230 points
		// take 23 off its width.
		if (bossFightOn) {
			health.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(health.GetComponent<tk2dSlicedSprite>().dimensions.x - additiveScore/10f, health.GetComponent<tk2dSlicedSprite>().dimensions.y);
		}
		score += additiveScore;
		// A third of the points, by integer division, goes to the bar: 230 adds 76. Within the 396
		// cap it is simply added.
		if (satisfactionBarLength + additiveScore/3 <= 396) {
			satisfactionBarLength += additiveScore/3;		
		} else if (!isInRed) {
			float extra = satisfactionBarLength + additiveScore/3 - 396;
			satisfactionBarLength = 396;
			satisfactionBarDimension [0] = satisfactionBarLength;
			satisfactionBarTemp.GetComponent<tk2dSlicedSprite>().dimensions = satisfactionBarDimension;
			isInRed = true;
			satisfactionBarTempRed.GetComponent<tk2dSlicedSprite>().color = new Color( 1f,1f,1f,1f);
			satisfactionBarLength = 52F + extra;
		} else {
			// Overflow in the red stage starts fever mode and pins the bar full.
			SendMessage ("feverModeEnter");
			satisfactionBarLength = 396;
		}
		SendMessage ("ComputeEncouragementText");

		scoreText.text = score.ToString ();
		scoreText.Commit ();

		// The score text shakes in proportion to the points: 230 gives a shake of 2.3 on each
		// axis.
		iTween.ShakeScale (scoreText.gameObject, new Vector3 ((additiveScore/10)/10f, (additiveScore/10)/10f, (additiveScore/10)/10f), 0.2f);
		yield return new WaitForSeconds (0);
		// additiveScore is reset only after the wait, and everything added earlier in this release
		// was counted above.
		additiveScore = 0;
	}
	
	/// <summary>
	/// Shows a word and sound for each segment of four or more, pausing 0.4 s after each, then a
	/// combo word when the chain had several segments.
	/// </summary>
	IEnumerator ComputeEncouragementText ()
	{
		// Works on a copy of the field path, because Update clears path right after sending
		// ComputeScore while this routine still waits between words.
		ArrayList pathEn = new ArrayList ();
		for (int i = 0; i<path.Count; i++)
			pathEn.Add ((int)path [i]);
		for (int j = 0; j<pathEn.Count; j++) {
			int i = (int)pathEn [j];
			// Lengths map to words from 4 (dominating) to 9 (godlike), and 10 to 13 all show
			// beyond. A length of 3 shows nothing and adds no wait; above 13 nothing is shown but
			// the wait still applies.
			switch (i) {
			case 4:						
				SendMessage ("DisplayEncouragementText", dominating);
				s_dominating.GetComponent<AudioSource>().Play();
				break;
			case 5:			
				SendMessage ("DisplayEncouragementText", megamatch);
				s_mega.GetComponent<AudioSource>().Play();
				break;
			case 6:	
				SendMessage ("DisplayEncouragementText", unstoppable);
				s_unstoppable.GetComponent<AudioSource>().Play();
				break;
			case 7:	
				SendMessage ("DisplayEncouragementText", wickedmatch);
				s_wicked.GetComponent<AudioSource>().Play();
				break;
			case 8:		
				SendMessage ("DisplayEncouragementText", monstermatch);
				s_monster.GetComponent<AudioSource>().Play();
				break;
			case 9:	
				SendMessage ("DisplayEncouragementText", godlike);
				s_godlike.GetComponent<AudioSource>().Play();
				break;
			case 10:									
			case 11:									
			case 12:									
			case 13:	
				SendMessage ("DisplayEncouragementText", beyondgodlike);
				s_beyond.GetComponent<AudioSource>().Play();
				break;
			}
			if (i > 3)
				yield return new WaitForSeconds (0.4f);		
		}
		if (pathEn.Count > 1) {
			// Shows the combo text by chain count: 2 is double, 3 triple, 4 ultra, and 5 or more are
			// ownage.
			GameObject[] comboTexs = new GameObject[]{doublecombo, triplecombo, ultracombo, ownage, ownage, ownage, ownage, ownage, ownage};		
			SendMessage ("DisplayEncouragementText",comboTexs[Math.Min(pathEn.Count - 2, comboTexs.Length - 1)]);
		}
		pathEn.Clear ();
	}
	
	/// <summary>
	/// Shows the burst effect and the given text together; the effect goes after 7/15 s, then the
	/// text starts shrinking over 0.3 s and is destroyed 0.2 s later.
	/// </summary>
	IEnumerator DisplayEncouragementText (GameObject tempText)
	{
		
		GameObject tempEffect = Instantiate (encouragementEffect) as GameObject;
		GameObject encTxt = Instantiate (tempText) as GameObject;
		yield return new WaitForSeconds (7F / 15F);
		Destroy (tempEffect);
		iTween.ScaleTo (encTxt.gameObject, new Vector3 (0.2f, 0.2f, 1), 0.3f);
		yield return new WaitForSeconds (0.2f);
		Destroy (encTxt);

	}
	
	/// <summary>
	/// Rebuilds dummies from physics: for every cell, a line from z -1 to 1 through the cell centre
	/// finds the tile there and stamps it with its column and row. A cell with no hit keeps its old
	/// entry, which compares equal to null once that tile is destroyed.
	/// </summary>
	void setPosition ()
	{
		Vector3 destination;
		destination = new Vector3 ();
		destination.z = -1;
		for (int i = 0; i<8; i++) {
			for (int j = 0; j<7; j++) {
				// Cell centres: column j at startX + j * xdistance and row i at -0.8853626 + i *
				// ydistance, so cell (3, 0) is at about (-0.004, -0.885).
				destination.x = (j * xdistance) + startX; 
				destination.y = (i * ydistance) - 0.8853626f;
				RaycastHit hit;
				// If the first collider on the line is not tagged dummy, the cell is left as it
				// was.
				if (Physics.Linecast (destination, new Vector3 (destination.x, destination.y, 1), out hit) && hit.transform.tag == "dummy") {
					hit.transform.gameObject.GetComponent<colorID> ().col = j;
					hit.transform.gameObject.GetComponent<colorID> ().row = i;
					dummies [j, i] = hit.transform.gameObject;					
				}
			}
		}
	}

	/// <summary>
	/// Finds the tile under the first touch, or under the mouse when there is no touch, and passes
	/// it to Coditions unless it is selectability-locked or holds the boss.
	/// </summary>
	private void TouchPos ()
	{
		if (Input.touchCount > 0) {
			touchpoint = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
		} else {
			touchpoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		}		
		if (Physics.Linecast (touchpoint, new Vector3 (touchpoint.x, touchpoint.y, 1), out touchHit) 
			&& touchHit.transform.gameObject.tag == "dummy" 
			&& !touchHit.transform.gameObject.GetComponent<colorID>().selectablitylock
			&& !touchHit.transform.gameObject.GetComponent<colorID>().bossLock) {
			Coditions (touchHit.transform.gameObject);
		}		
	}

	/// <summary>
	/// Extends, shortens or cancels the chain for one touched tile. It keeps selected,
	/// lastSelectedDummyColorNo, path, the pending bomb and linker cells and the thunder colours in
	/// step with each other.
	/// </summary>
	private void Coditions (GameObject hit)
	{
		// The tile's own column and row, stamped by setPosition, name its cell.
		touchedCell.x = hit.GetComponent<colorID> ().col;
		touchedCell.y = hit.GetComponent<colorID> ().row;
		// First tile: starts the chain with a segment of 1. A White first tile makes the gesture a
		// bomb tap, and the extend branch stays closed until release.
		if (selected.Count == 0) {
			lastSelectedDummyColorNo = 0;
			selected.Add (touchedCell);
			hit.SendMessage ("highlightOn");
			hit.SendMessage ("highlightAnimation");
			lastSelectedDummyColorNo ++;
			if (getDummy (touchedCell).GetComponent<colorID> ().color.Equals (White)) {
				firstIsBomb = true;
			} else {
				sel1.GetComponent<AudioSource>().Play();
			}
		} else if (!firstIsBomb) {

			// Later tiles must share an edge with the last chain cell; diagonal or distant touches
			// are ignored, and touching the last cell again fails the test and does nothing.
			previousCell = (Vector2)selected [selected.Count - 1];
			if (
				(
					(
						previousCell.x == touchedCell.x + 1
						||
						previousCell.x == touchedCell.x - 1
					) && previousCell.y == touchedCell.y
				)
				||
				(
					previousCell.x == touchedCell.x 
					&& 
					(
						previousCell.y == touchedCell.y + 1 
						||
						previousCell.y == touchedCell.y - 1
					)
				)
			) {
				// Backtracking: touching the cell before the last one removes the last two
				// entries, and the code below adds the touched one back, so the chain loses one
				// cell. The segment count drops by two here and gains one back when it is
				// re-added.
				if (getDummy (touchedCell).GetComponent<colorID> ().isSelected
					&& getDummy (touchedCell).Equals (getDummy ((Vector2)selected [selected.Count - 2]))
				) {										
					bool popPath = false;
					// If the dropped cell was a thunder tile, its colour leaves thunderColor
					// unless another thunder tile in the chain shares it.
					if (getDummy (previousCell).GetComponent<colorID> ().isThunderSpecial) {
						// After a three-thunder match that gave all five colours, stepping back
						// off the third thunder tile clears them and rebuilds the list from
						// thunder tiles earlier in the chain.
						if (thunder3match) {
							if (getDummy (touchedCell).GetComponent<colorID> ().isThunderSpecial
								&& getDummy ((Vector2)selected [selected.Count - 3]).GetComponent<colorID> ().isThunderSpecial
							) {
								thunder3match = false;
								thunderColor.Clear ();
								if (selected.Count > 3) {
									for (int i = 0; i < (selected.Count - 3); i++) {
										if (getDummy ((Vector2)selected [i]).GetComponent<colorID> ().isThunderSpecial) {
											thunderColor.Add (getDummy ((Vector2)selected [i]).GetComponent<colorID> ().color);
										}
									}
								}
							}
						} else {
							bool same = false;
							for (int i = 0; i < (selected.Count - 1); i++) {
								if (getDummy ((Vector2)selected [i]).GetComponent<colorID> ().isThunderSpecial
									&& getDummy (previousCell).GetComponent<colorID> ().color.Equals (getDummy ((Vector2)selected [i]).GetComponent<colorID> ().color)
								) {
									same = true;
									break;
								}
							}
							if (!same) {
								thunderColor.Remove (getDummy (previousCell).GetComponent<colorID> ().color);
							}
						}
					}

					getDummy ((Vector2)selected [selected.Count - 1]).GetComponent<colorID> ().isSelected = false;
					selected.RemoveAt (selected.Count - 1);
					getDummy ((Vector2)selected [selected.Count - 1]).GetComponent<colorID> ().isSelected = false;
					selected.RemoveAt (selected.Count - 1);
					if (selected.Count >= 1) {
						previousCell = (Vector2)selected [selected.Count - 1];
						lastSelectedDummyColorNo -= 2;
					} else if (selected.Count == 0) {
						lastSelectedDummyColorNo -= 2;
					}
					// A count of 0 or -1 after the drop means the backtrack reached the previous
					// segment, which is popped from path to continue it. With path [4] and a new
					// segment of 1, stepping back gives 1 - 2 = -1, so the count becomes 4 - 1 =
					// 3, and re-adding the touched cell brings it to 4.
					if (path.Count > 0) {
						if (lastSelectedDummyColorNo == 0 || lastSelectedDummyColorNo == -1) {
							lastSelectedDummyColorNo = (int)path [path.Count - 1] + lastSelectedDummyColorNo;						
							path.RemoveAt (path.Count - 1);
							popPath = true;
							// The popped length restores the pending-reward flags: 6 or more sets
							// the bomb flag when no linker is among those tiles, 5 sets the linker
							// flag, and 4 clears both.
							if (lastSelectedDummyColorNo >= 6) {
								bool linkerExist = false;
								for (int i = selected.Count - lastSelectedDummyColorNo; i < selected.Count; i++) {
									if (getDummy((Vector2)selected[i]).GetComponent<colorID>().isLinker) {
										linkerExist = true;
										break;
									}
								}
								if(!linkerExist){
									isInCurrentBombColor = true;
									isInCurrentColor = false;
								}
							} else if (lastSelectedDummyColorNo == 5) {
								isInCurrentColor = true;
								isInCurrentBombColor = false;
							} else if (lastSelectedDummyColorNo == 4) {
								isInCurrentColor = false;
								isInCurrentBombColor = false;
							}
						}
					}

					// With a count of 5, whether a linker is among the segment's last five tiles
					// decides the flag: with one the linker flag stays set, without one the bomb
					// flag.
					if (lastSelectedDummyColorNo == 5) {
						bool linkerExist = false;
						for (int i = selected.Count - 1; i >= selected.Count - lastSelectedDummyColorNo; i--) {
							if (getDummy((Vector2)selected[i]).GetComponent<colorID>().isLinker) {
								linkerExist = true;										
								break;
							}
						}
						if (linkerExist) {
							isInCurrentColor = true;
							isInCurrentBombColor = false;
						} else {
							isInCurrentColor = false;
							isInCurrentBombColor = true;
						}
						linkerIsSelected = linkerExist;
					}
					// Backing down to 4 inside the same segment: without a linker in it, the last
					// pending bomb is withdrawn and the last kept cell becomes a pending linker
					// cell.
					if (!popPath && lastSelectedDummyColorNo == 4) {
						bool linkerExist = false;
						for (int i = selected.Count - 1; i >= selected.Count - lastSelectedDummyColorNo; i--) {
							if (getDummy((Vector2)selected[i]).GetComponent<colorID>().isLinker) {
								linkerExist = true;										
								break;
							}
						}
						if (!linkerExist) {
							if (bombSpecialDummy.Count > 0) {
								bombSpecialDummy.RemoveAt (bombSpecialDummy.Count - 1);
							}
							isInCurrentBombColor = false;
							isInCurrentColor = true;
							linkerSpecialDummy.Add (previousCell);
						}
						linkerIsSelected = linkerExist;
					}
					// Back to 4 after popping, or to 3 within a segment: the last pending linker
					// cell is withdrawn.
					if (popPath && lastSelectedDummyColorNo == 4) {
						isInCurrentColor = false;
						if (linkerSpecialDummy.Count > 0) {
							
							linkerSpecialDummy.RemoveAt (linkerSpecialDummy.Count - 1);
						}
					}
					if (!popPath && lastSelectedDummyColorNo == 3) {
						isInCurrentColor = false;
						
						if (linkerSpecialDummy.Count > 0) {
							linkerSpecialDummy.RemoveAt (linkerSpecialDummy.Count - 1);
						}
					}
					// Below 4, linkerIsSelected is recomputed from the tiles still in the segment.
					if (lastSelectedDummyColorNo < 4) {
						bool linkerExist = false;
						for (int i = selected.Count - 1; i >= selected.Count - lastSelectedDummyColorNo; i--) {
							if (getDummy((Vector2)selected[i]).GetComponent<colorID>().isLinker) {
								linkerExist = true;										
								break;
							}
						}
						linkerIsSelected = linkerExist;
					}
				}
				// isBlack and previousIsBlack are true when the touched tile or the previous tile is
				// thunder (Black). isPink and previousIsPink are the same test for linker (Pink).
				bool isBlack = getDummy (touchedCell).GetComponent<colorID> ().color.Equals (Black);
				bool previousIsBlack = getDummy (previousCell).GetComponent<colorID> ().color.Equals (Black);
				bool isPink = getDummy (touchedCell).GetComponent<colorID> ().color.Equals (Pink);
				bool previousIsPink = getDummy (previousCell).GetComponent<colorID> ().color.Equals (Pink);
				if (previousIsBlack || isBlack || isPink || previousIsPink) {
					// Three thunder tiles in a row (the one before the last, the last and this
					// one) add all five plain colours and light every tile.
					if (previousIsBlack && isBlack && selected.Count >= 2
						&& getDummy ((Vector2)selected [selected.Count - 2]).GetComponent<colorID> ().isThunderSpecial
					) {
						thunderColor.Add (Red);
						thunderColor.Add (Magenta);
						thunderColor.Add (Green);
						thunderColor.Add (Blue);
						thunderColor.Add (Yellow);
						thunder3match = true;
						for (int i = 0; i < 7; i++) {
							for (int j = 0; j < 8; j++) {
								if (getDummy (new Vector2 (i, j)) != null)
									getDummy (new Vector2 (i, j)).SendMessage ("thunderEffectOn");
							}
						}
						
					}
					// A thunder or linker tile touched mid-chain takes the colour of the tile
					// before it. A new thunder colour joins thunderColor, plays the thunder sound
					// and lights the unselected tiles of that colour.
					if (isBlack || isPink) {
						if(lastSelectedDummyColorNo > 0){
							getDummy (touchedCell).GetComponent<colorID> ().color = getDummy (previousCell).GetComponent<colorID> ().color;	
							if (isBlack && !thunderColor.Contains (getDummy (touchedCell).GetComponent<colorID> ().color)) {
								thunderColor.Add (getDummy (touchedCell).GetComponent<colorID> ().color);
								dunder.GetComponent<AudioSource>().Play();
								for (int i = 0; i < 7; i++) {
									for (int j = 0; j < 8; j++) {
										if (dummies [i, j].GetComponent<colorID> ().color.Equals (getDummy (touchedCell).GetComponent<colorID> ().color)
											&& !dummies [i, j].GetComponent<colorID> ().isSelected) {
											dummies [i, j].SendMessage ("thunderEffectOn");
										}
									}
								}
							}
						}
					}
					// When the chain's last tile is thunder or linker, every tile in the chain so
					// far is recoloured to the touched tile's colour, so a chain that starts on a
					// special adopts the first real colour it meets.
					if (previousIsBlack || previousIsPink) {							
						for (int i = 0; i < selected.Count; i++) {							
							getDummy ((Vector2)selected [i]).GetComponent<colorID> ().color = getDummy (touchedCell).GetComponent<colorID> ().color;
						}
						if (previousIsBlack && !thunderColor.Contains (getDummy (touchedCell).GetComponent<colorID> ().color)) {
							thunderColor.Add (getDummy (touchedCell).GetComponent<colorID> ().color);
							for (int i = 0; i < 7; i++) {
								for (int j = 0; j < 8; j++) {
									if (dummies [i, j].GetComponent<colorID> ().color.Equals (getDummy (touchedCell).GetComponent<colorID> ().color)
										&& !dummies [i, j].GetComponent<colorID> ().isSelected) {
										dummies [i, j].SendMessage ("thunderEffectOn");
									}
								}
							}
						}
					}
				}
				// sameColor is read after any recolouring above, so a special tile counts as the
				// colour it just took.
				bool sameColor = getDummy (touchedCell).GetComponent<colorID> ().color.Equals (getDummy (previousCell).GetComponent<colorID> ().color);
				// Bomb tiles can only start a chain, never join one.
				if (!getDummy (touchedCell).GetComponent<colorID> ().isBomb) {
					// A tile joins when it matches, when either end is a linker, or when the
					// current segment already has three or more tiles, which starts a new colour
					// segment.
					if (getDummy (touchedCell).GetComponent<colorID> ().isLinker
						|| getDummy (previousCell).GetComponent<colorID> ().isLinker
						|| sameColor || lastSelectedDummyColorNo >= 3) {
						if (getDummy (touchedCell).GetComponent<colorID> ().isLinker)
							linkerIsSelected = true;
						
						// Colour change: the finished segment's length goes to path and a new
						// segment starts at 0, raised to 1 when the tile is added below.
						if (!sameColor && !getDummy (touchedCell).GetComponent<colorID> ().isLinker && !getDummy (previousCell).GetComponent<colorID> ().isLinker) {
							path.Add (lastSelectedDummyColorNo);
							tempPath.Add (lastSelectedDummyColorNo);
							lastSelectedDummyColorNo = 0;
							linkerIsSelected = false;
							isInCurrentBombColor = false;
							isInCurrentColor = false;
						} else if (lastSelectedDummyColorNo >= 5) {
							if (!linkerIsSelected) {
								if (isInCurrentBombColor) {
									
									bombSpecialDummy.Remove (bombSpecialDummy [bombSpecialDummy.Count - 1]);
									bombSpecialDummy.Add (touchedCell);
								} else {
									bombSpecialDummy.Add (touchedCell);
									isInCurrentBombColor = true;
									if (path.Count < 2) {
										if (linkerSpecialDummy.Count > 0) {
											linkerSpecialDummy.RemoveAt (linkerSpecialDummy.Count - 1);
										}
									}
									isInCurrentColor = false;
								}
							}
						} else if (path.Count < 2 && lastSelectedDummyColorNo >= 4) {
							// Only a fifth tile gets here (a count of exactly 4), while fewer than
							// two segments are finished: it becomes the pending linker cell,
							// replacing this segment's earlier mark when isInCurrentColor is
							// already set.
							if (isInCurrentColor) {
								if (linkerSpecialDummy.Count > 0) {
									linkerSpecialDummy.Remove (linkerSpecialDummy [linkerSpecialDummy.Count - 1]);
								}
								linkerSpecialDummy.Add (touchedCell);
							} else {
								linkerSpecialDummy.Add (touchedCell);
								isInCurrentColor = true;
							}
						}
						// Only unselected tiles are added; the selection sound rises with chain
						// length up to the tenth tile.
						if (!getDummy (touchedCell).GetComponent<colorID> ().isSelected) {
							selected.Add (touchedCell);
							lastSelectedDummyColorNo ++;
							hit.SendMessage ("highlightOn");
							hit.SendMessage ("highlightAnimation");

							switch (selected.Count) {
							case 1:
								sel1.GetComponent<AudioSource>().Play();
								break;
							case 2:
								sel2.GetComponent<AudioSource>().Play();
								break;
							case 3:
								sel3.GetComponent<AudioSource>().Play();
								break;
							case 4:
								sel4.GetComponent<AudioSource>().Play();
								break;
							case 5:
								sel5.GetComponent<AudioSource>().Play();
								break;
							case 6:
								sel6.GetComponent<AudioSource>().Play();
								break;
							case 7:
								sel7.GetComponent<AudioSource>().Play();
								break;
							case 8:
								sel8.GetComponent<AudioSource>().Play();
								break;
							case 9:
								sel9.GetComponent<AudioSource>().Play();
								break;
							default:
								sel10.GetComponent<AudioSource>().Play();
								break;
							}
						}
					}
				}
			}
		} else if (!hit.Equals (getDummy((Vector2)selected [0]))) {
			// During a bomb tap, touching any other tile cancels it and locks touch until release,
			// so the rest of the drag cannot start a chain.
			firstIsBomb = false;
			getDummy((Vector2)selected [0]).GetComponent<colorID> ().isSelected = false;
			selected.Clear ();
			touchLock = true;
		}
	}

	/// <summary>
	/// Returns the tile at a cell, or null when the cell is off the 7 by 8 board, empty, or holds a
	/// selectability-locked tile; callers treat null as unusable.
	/// </summary>
	public GameObject getDummy (Vector2 a)
	{
		if (a.x <= 6 && a.x >= 0 && a.y <= 7 && a.y >= 0) {
			GameObject temp = dummies [(int)a.x, (int)a.y];
			if (temp != null) {
				if (!temp.GetComponent<colorID> ().selectablitylock){
					return dummies [(int)a.x, (int)a.y];
				}
				else{
					return null;
				}
			} else {
				return null;
			}
		} else {
			return null;
		}
	}

	/// <summary>
	/// Wires button handlers every frame: the pause button while playing, and the pause menu's
	/// resume, restart, back and audio buttons while paused with no tutorial open.
	/// </summary>
	public void menuFunctions ()
	{
		if (isStarted) {
			if (!isPaused) {
				// The handler is wired every frame. tk2d events keep duplicates, so it is removed
				// first and each press runs it once.
				PauseButton.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonPauseHandlerDelegate;
				PauseButton.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonPauseHandlerDelegate;
			} else {
				if (!isInstruction) {
					newDetectHintNeedoff ();
					pauseMenuObject.transform.GetChild (7).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonResumeHandlerDelegate;
					pauseMenuObject.transform.GetChild (7).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonResumeHandlerDelegate;
					pauseMenuObject.transform.GetChild (6).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonRestartHandlerDelegate;
					pauseMenuObject.transform.GetChild (6).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonRestartHandlerDelegate;
					pauseMenuObject.transform.GetChild (12).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonBackHandlerDelegate;
					pauseMenuObject.transform.GetChild (12).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonBackHandlerDelegate;
					// With the mute icon hidden, the button under child 5 mutes; with it shown,
					// the icon itself unmutes. Each handler's pressed flag is reset while that
					// handler is not the one wired, so it acts once per switch.
					if (!pauseMenuObject.transform.GetChild (5).GetChild (0).gameObject.active) {
						muteButtonPressed = false;
						pauseMenuObject.transform.GetChild (5).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonSFXHandlerDelegate;
						pauseMenuObject.transform.GetChild (5).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonSFXHandlerDelegate;
					} else {
						musicButtonPressed = false;
						pauseMenuObject.transform.GetChild (5).GetChild (0).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonMuteHandlerDelegate;
						pauseMenuObject.transform.GetChild (5).GetChild (0).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonMuteHandlerDelegate;
					}
				}
			}
		}
	}

	/// <summary>
	/// Mutes all audio, shows the mute icon and stores music 0; musicButtonPressed stops a second
	/// run before menuFunctions rewires the buttons.
	/// </summary>
	private void ButtonSFXHandlerDelegate (tk2dButton source)
	{
		if (!musicButtonPressed) {
			musicButtonPressed = true;
			AudioListener.pause = true;
			AudioListener.volume = 0;
			pauseMenuObject.transform.GetChild (5).GetChild (0).gameObject.active = true;
			PlayerPrefs.SetInt ("music", 0);
		} 
	}

	/// <summary>
	/// Unmutes, hides the icon and stores music 1, guarded the same way by muteButtonPressed.
	/// </summary>
	private void ButtonMuteHandlerDelegate (tk2dButton source)
	{
		if (!muteButtonPressed) {
			muteButtonPressed = true;
			AudioListener.pause = false;
			AudioListener.volume = 1;
			pauseMenuObject.transform.GetChild (5).GetChild (0).gameObject.active = false;
			PlayerPrefs.SetInt ("music", 1);
		}
	}

	private void ButtonRestartHandlerDelegate (tk2dButton source)
	{		
		restart ();
	}

	/// <summary>
	/// Only while paused: saves progress, stops every coroutine on this component and loads scene
	/// index 1.
	/// </summary>
	private void ButtonBackHandlerDelegate (tk2dButton source)
	{
		if (isPaused) {
			PlayerPrefsX.SetBoolArray ("PlayersObjectives" + playerNumber.ToString (), playersObjectives);
			PlayerPrefsX.SetBoolArray ("ObjectivesState" + playerNumber.ToString (), objectivesState);
			PlayerPrefsX.SetIntArray ("ObjectivesNumber" + playerNumber.ToString (), objectivesNumber);
			PlayerPrefsX.SetBoolArray ("PlayersInstructions" + playerNumber.ToString (), playersInstructions);
			isStarted = false;
			StopAllCoroutines ();
			Application.LoadLevel (1);
			isPaused = false;
		}
	}

	/// <summary>
	/// Only while paused: saves progress, stops coroutines and reloads the current scene, where
	/// Start reads the player back from PlayerPrefs.
	/// </summary>
	public void restart ()
	{
		if (isPaused) {
			PlayerPrefsX.SetBoolArray ("PlayersObjectives" + playerNumber.ToString (), playersObjectives);
			PlayerPrefsX.SetBoolArray ("ObjectivesState" + playerNumber.ToString (), objectivesState);
			PlayerPrefsX.SetIntArray ("ObjectivesNumber" + playerNumber.ToString (), objectivesNumber);
			PlayerPrefsX.SetBoolArray ("PlayersInstructions" + playerNumber.ToString (), playersInstructions);
			isStarted = false;
			StopAllCoroutines ();
			Application.LoadLevel (Application.loadedLevel);
			isPaused = false;
		}
	}

	/// <summary>
	/// Clears the new markers objAnimate placed, then, unless the game is over, unpauses, restarts
	/// the idle timer, removes the menu and grey effect and resumes the fever music.
	/// </summary>
	private void ButtonResumeHandlerDelegate (tk2dButton source)
	{
		for (int i = 0; i < 3; i++) {
			if (newSprite [i] != null)
				Destroy (newSprite [i]);
			newSprite [i] = null;
		}
		if(!isFinished){
			Pause (false);
			newDetectHintNeedon ();
			Destroy (pauseMenuObject);
			Camera.main.GetComponent<GrayscaleEffect>().enabled =false;
			if (feverMultiplier == 2) {
				fever_sound.GetComponent<AudioSource>().Play();
			}
		}
	}

	/// <summary>
	/// Opens the pause menu: stops the fever music, reflects the mute state, shows the names from
	/// before any swap, lets objectivesController replace completed objectives and animates those
	/// slots. It then sets the level text and bar, saves progress and pauses.
	/// </summary>
	private void ButtonPauseHandlerDelegate (tk2dButton source)
	{
		if (!isPaused) {
			if (fever_sound.GetComponent<AudioSource>().isPlaying)
				fever_sound.GetComponent<AudioSource>().Stop();
			pauseMenuObject = Instantiate (pauseMenu)as GameObject;	
			pauseMenuObject.transform.GetChild (5).GetChild (0).gameObject.active = AudioListener.pause;
			Camera.main.GetComponent<GrayscaleEffect>().enabled = true;

			pauseMenuObject.transform.GetChild (9).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [0];
			pauseMenuObject.transform.GetChild (10).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [1];
			pauseMenuObject.transform.GetChild (11).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [2];

			pPNum = 0;
			objectivesController (false);
			if (changedobjectivesState [0]) {
				Vector3 tempS = pauseMenuObject.transform.GetChild (9).localScale;
				StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (9).gameObject,tempS,0));
				changedobjectivesState [0] = false;
				pPNum++;
			}

			if (changedobjectivesState [1]) {
				Vector3 tempS = pauseMenuObject.transform.GetChild (10).localScale;
				StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (10).gameObject, tempS, 1));
				changedobjectivesState [1] = false;
				pPNum++;
			}

			if (changedobjectivesState [2]) {
				Vector3 tempS = pauseMenuObject.transform.GetChild (11).localScale;
				StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (11).gameObject, tempS, 2));
				changedobjectivesState [2] = false;
				pPNum++;
			}

			// Same level text rule as the end screen: a level crossing shows the previous level
			// until barAnimate advances it.
			if (progressNum - pPNum < 0) {
				pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().text = (levelNum - 1).ToString ();
				pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().Commit ();
			} else {
				pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().text = levelNum.ToString ();
				pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().Commit ();
			}

			s = progressNum.ToString ();
			PlayerPrefsX.SetBoolArray ("PlayersObjectives" + playerNumber.ToString (), playersObjectives);
			PlayerPrefsX.SetBoolArray ("ObjectivesState" + playerNumber.ToString (), objectivesState);
			PlayerPrefsX.SetIntArray ("ObjectivesNumber" + playerNumber.ToString (), objectivesNumber);
			PlayerPrefsX.SetBoolArray ("PlayersInstructions" + playerNumber.ToString (), playersInstructions);

			Vector2 healthVec = new Vector2 (52 + ((progressNum-pPNum) * 44.4f), 50);
			if (progressNum - pPNum < 0) {
				healthVec = new Vector2 (274 + ((progressNum-pPNum) * 44.4f), 50);
			}
			pauseMenuObject.transform.GetChild (8).gameObject.GetComponent<tk2dSlicedSprite> ().dimensions = healthVec;
			SendMessage ("barAnimate");

			Pause (true);
		}
	}

	/// <summary>
	/// Swaps one objective text on the pause menu: after 0.5 s it shrinks to nothing, takes the
	/// slot's new name and grows back to its saved scale, and the first time per slot a new marker
	/// pops in beside it. Nothing happens in a boss fight.
	/// </summary>
	IEnumerator objAnimate (GameObject text, Vector3 newSize, int j)
	{
		if (!bossFightOn) {
			yield return new WaitForSeconds (0.5f);		
			iTween.ScaleTo (text, new Vector3 (0, 0, 0), 0.5f);
			yield return new WaitForSeconds (0.5f);
			text.GetComponent<TextMesh> ().text = objectiveNames [j];
			iTween.ScaleTo (text, newSize, 0.5f);	
			if(newSprite[j] == null) {
				newSprite [j] = Instantiate (newText, new Vector3 (-0.43f, text.transform.position.y, -12), transform.rotation) as GameObject;
				iTween.ScaleFrom (newSprite [j], new Vector3 (0.01f, 0.01f, 0.01f), 0.5f);
				
				yield return new WaitForSeconds (0.5f);
			}
			// Copying all names means the next menu starts from the current ones and does not swap
			// them again.
			for(int i = 0; i< 3;i++)
				previusObjectiveNames [i] = objectiveNames [i];

		}
	}
	
	/// <summary>
	/// Pops the given object in from a tenth of its size over one second.
	/// </summary>
	IEnumerator scoreAnimate (GameObject score)
	{
		iTween.ScaleFrom (score, new Vector3 (0.1f, 0.1f, 0.1f), 1);
		yield return new WaitForSeconds (1);		
	}
	
	/// <summary>
	/// Grows the pause menu's level bar by pPNum * 44.4 in steps of 5 every 0.03 s. Two completions
	/// give 88.8, done in 18 steps, so the last step can overshoot by up to 5.
	/// </summary>
	IEnumerator barAnimate ()
	{
		if (!bossFightOn) {
			Vector2 levelbarVec = pauseMenuObject.transform.GetChild (8).gameObject.GetComponent<tk2dSlicedSprite> ().dimensions;
			float tempDimensionX = (pPNum) * 44.4f;
			float goneDimension = 0;
			while (goneDimension < tempDimensionX) {
				levelbarVec.x += 5;
				pauseMenuObject.transform.GetChild (8).gameObject.GetComponent<tk2dSlicedSprite> ().dimensions = levelbarVec;
				goneDimension += 5;
				// Reaching 273 wraps the bar to 52, shows the new level number and bursts an
				// effect over it.
				if (pauseMenuObject.transform.GetChild (8).gameObject.GetComponent<tk2dSlicedSprite> ().dimensions.x >= 273) {
					levelbarVec.x = 52;
					pauseMenuObject.transform.GetChild (8).gameObject.GetComponent<tk2dSlicedSprite> ().dimensions = levelbarVec;
					pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().text = levelNum.ToString ();
					pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().Commit ();
					
					GameObject explosionObject = Instantiate (explosionEffect, pauseMenuObject.transform.GetChild (3).gameObject.transform.position, transform.rotation) as GameObject;
					explosionObject.GetComponent<tk2dSprite> ().color = new Color (175F / 255F, 208F / 255F, 93F / 255F, 1F);
				}
				yield return new WaitForSeconds (0.03f);
			} 
		} else {
			pauseMenuObject.transform.GetChild (8).gameObject.active = false;
		}
	}
	

	public void MuteSfx (bool state)
	{
		isSfxMute = state;
	}

	public void MuteMusic (bool state)
	{
		isMusicMute= state;
	}

	public void Pause (bool state)
	{
		isPaused = state;
	}

	/// <summary>
	/// After 0.7 s plays the fall sound and steps a countdown through four sprites, each scaled up
	/// over 0.5 s and shown for 0.7 s. It then shows the first tutorial if unseen, starts the idle
	/// timer and sets isStarted, which opens play.
	/// </summary>
	IEnumerator SplashCountDown ()
	{
		yield return new WaitForSeconds (0.7F);

		fallDown.GetComponent<AudioSource>().Play();
		
		GameObject CountDownObj = Instantiate (CountDown) as GameObject;
		for (int i = 0; i<4; i++) {
			iTween.ScaleTo (CountDownObj, new Vector3 (1, 1, 1), 0.5F);		
			yield return new WaitForSeconds (0.7F);
			CountDownObj.transform.localScale = new Vector3 (0, 0, 0);
			CountDownObj.GetComponent<tk2dSprite> ().spriteId++;
		}
		Destroy (CountDownObj.gameObject);
		if (!playersInstructions [0]) {
			int j = 0;
			SendMessage ("instructionAnimate", j);
		}
		newDetectHintNeedon ();
		isStarted = true;
	}

	/// <summary>
	/// Scans column by column, bottom row first, and returns the first tile that has a move, or
	/// null when none does.
	/// </summary>
	public GameObject lookForAvailableMove ()
	{
		for(int i = 0; i<7;i++) {
			for(int j = 0; j<8;j++) {
				Vector2 tempV = new Vector2(i,j);
				if(lookForAvailableMoveOnDummy(tempV) == true){
					return getDummy(tempV);
				}
			}			
		}
		return null;	
	}

	/// <summary>
	/// Tests whether a chain of three can start at a cell from seven neighbours: a up, b down, c
	/// right, d two up, e two right, f up-right and g down-right. These cover the straight lines up
	/// and right and the four L shapes through a, b or c.
	/// </summary>
	public bool lookForAvailableMoveOnDummy (Vector2 temp)
	{
		Vector2 a = new Vector2 (temp.x, temp.y + 1);
		Vector2 b = new Vector2 (temp.x, temp.y - 1);
		Vector2 c = new Vector2 (temp.x + 1, temp.y);
		Vector2 d = new Vector2 (temp.x, temp.y + 2);
		Vector2 e = new Vector2 (temp.x + 2, temp.y);
		Vector2 f = new Vector2 (temp.x + 1, temp.y + 1);
		Vector2 g = new Vector2 (temp.x + 1, temp.y - 1);

		GameObject tempdummya = getDummy (a);
		GameObject tempdummyb = getDummy (b);
		GameObject tempdummyc = getDummy (c);
		GameObject tempdummyd = getDummy (d);
		GameObject tempdummye = getDummy (e);
		GameObject tempdummyf = getDummy (f);
		GameObject tempdummyg = getDummy (g);

		// A bomb tile always counts as a move, since a tap sets it off.
		Color tempColor = getDummy (temp).GetComponent<colorID> ().color;
		if (tempColor.Equals (White)) {
			return true;
		}

		// A missing or locked neighbour becomes grey at half alpha, which differs from every tile
		// colour defined here; a thunder neighbour takes the cell's own colour and so acts as a
		// wildcard.
		Color a1;
		if(tempdummya)	{
			a1 = tempdummya.GetComponent<colorID> ().color;
			if(a1.Equals(Black)){
				a1 = tempColor;
			}
		} else {
			a1 = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		}
		
		Color b1;
		if(tempdummyb){
			b1 = tempdummyb.GetComponent<colorID> ().color;
			if(b1.Equals(Black)){
				b1 = tempColor;
			}
		} else {
			b1 = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		}
		
		Color c1;
		if(tempdummyc){
			c1 = tempdummyc.GetComponent<colorID> ().color;
			if(c1.Equals(Black)){
				c1 = tempColor;
			}
		} else {
			c1 = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		}
		
		Color d1;
		if(tempdummyd){
			d1 = tempdummyd.GetComponent<colorID> ().color;
			if(d1.Equals(Black)){
				d1 = tempColor;
			}
		} else {
			d1 = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		}
		
		Color e1;
		if(tempdummye){
			e1 = tempdummye.GetComponent<colorID> ().color;
			if(e1.Equals(Black)){
				e1 = tempColor;
			}
		} else {
			e1 = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		}
		
		Color f1;
		if(tempdummyf){
			f1 = tempdummyf.GetComponent<colorID> ().color;
			if(f1.Equals(Black)){
				f1 = tempColor;
			}
		} else {
			f1 = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		}
		
		Color g1;
		if(tempdummyg){
			g1 = tempdummyg.GetComponent<colorID> ().color;
			if(g1.Equals(Black)){
				g1 = tempColor;
			}
		} else {
			g1 = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		}

		// A linker directly up, down or right of the cell always counts as a move.
		if (a1.Equals (Pink)
		    || b1.Equals (Pink)
		    || c1.Equals (Pink)) {
			return true;
		}
		// A thunder cell counts as a move when a neighbour reads as Black, which after the
		// replacements above includes any thunder neighbour.
		if (tempColor.Equals (Black)) {

			if (a1.Equals (Black)
			    || b1.Equals (Black)
			    || c1.Equals (Black)
			    || d1.Equals (Black)
			    || e1.Equals (Black)
			    || f1.Equals (Black)
			    || g1.Equals (Black)) {
				return true;
			}
		}
		// Each pattern needs the first step to match the cell, which a thunder cell always does,
		// and the second to match the first. Red at (2, 3) with red at (2, 4) and (2, 5) passes
		// this first, upward check.
		if (tempColor.Equals (Black) || tempColor.Equals (a1)) {
			if (d1.Equals (a1)) {
				return true;
			}
		}
		if (tempColor.Equals (Black) || tempColor.Equals (c1)) {
			if (c1.Equals (e1)) {
				return true;
			}
		}
		// Down then down-right: b and g.
		if (tempColor.Equals (Black) || tempColor.Equals (b1)) {
			if (b1.Equals (g1)) {
				return true;
			}
		}
		// The remaining L shapes: up then up-right, right then up-right, and right then
		// down-right.
		if (tempColor.Equals (Black) || tempColor.Equals (a1)) {
			if (a1.Equals (f1)) {
				return true;
			}
		}
		if (tempColor.Equals (Black) || tempColor.Equals (c1)) {
			if (c1.Equals (f1)) {
				return true;
			}
		}
		if (tempColor.Equals (Black) || tempColor.Equals (c1)) {
			if (c1.Equals (g1)) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Enters fever once: starts its music, doubles points and fades the fever light in by 0.1
	/// alpha every 0.03 s over ten steps, ending fully opaque. A call while already in fever does
	/// nothing.
	/// </summary>
	public IEnumerator feverModeEnter ()
	{
		if (feverMultiplier == 1) {
			fever_sound.GetComponent<AudioSource>().Play();
			feverMultiplier = 2;
			for (int i = 0; i<10; i++) {
				feverLight.GetComponent<tk2dSprite> ().color = new Color (feverLight.GetComponent<tk2dSprite> ().color.r, 
				                                                                   feverLight.GetComponent<tk2dSprite> ().color.g, 
				                                                                   feverLight.GetComponent<tk2dSprite> ().color.b, 
				                                                                   feverLight.GetComponent<tk2dSprite> ().color.a + 0.1f);
				yield return new WaitForSeconds (0.03f);
			}
			feverLight.GetComponent<tk2dSprite> ().color = new Color (feverLight.GetComponent<tk2dSprite> ().color.r, 
			                                                                   feverLight.GetComponent<tk2dSprite> ().color.g, 
			                                                                   feverLight.GetComponent<tk2dSprite> ().color.b, 1f);
		}
	}
	
	/// <summary>
	/// Leaves fever: stops its music, plays the exit sound, restores single points and fades the
	/// light out the same way to transparent.
	/// </summary>
	public IEnumerator feverModeExit ()
	{
		if (feverMultiplier == 2) {
			fever_sound.GetComponent<AudioSource>().Stop();
			fever_mode_exit.GetComponent<AudioSource>().Play();
			feverMultiplier = 1;
			for (int i = 0; i<10; i++) {
				feverLight.GetComponent<tk2dSprite> ().color = new Color (feverLight.GetComponent<tk2dSprite> ().color.r, 
				                                                                   feverLight.GetComponent<tk2dSprite> ().color.g, 
				                                                                   feverLight.GetComponent<tk2dSprite> ().color.b, 
				                                                                   feverLight.GetComponent<tk2dSprite> ().color.a - 0.1f);
				yield return new WaitForSeconds (0.03f);
			}
			feverLight.GetComponent<tk2dSprite> ().color = new Color (feverLight.GetComponent<tk2dSprite> ().color.r, 
		                                                             feverLight.GetComponent<tk2dSprite> ().color.g, 
		                                                             feverLight.GetComponent<tk2dSprite> ().color.b, 0f);
		}
	}
	

	/// <summary>
	/// Saves and shows a new best as soon as the current score passes the stored one.
	/// </summary>
	public void highScoreFunction ()

	{
		if (PreviousHS < score) {
			PreviousHS = score;
			PlayerPrefs.SetInt ("StoryModeHighScore" + playerNumber.ToString (), score);
			HighScore.text = score.ToString ();
			HighScore.Commit ();
		}
	}

	/// <summary>
	/// Polls once a second while unpaused; after five seconds it flashes the first available move
	/// four times, 0.2 s on and 0.2 s off, or shuffles when there is none. Pausing before five
	/// seconds ends it without a hint.
	/// </summary>
	public IEnumerator detectHintNeed ()
	{
		int noPlayTime = 0;
		while ((noPlayTime < 5) && (!isPaused)) {
			yield return new WaitForSeconds (1);
			noPlayTime++;
		}		
		if (noPlayTime >= 5) {
			GameObject temp = lookForAvailableMove ();
			if (temp) {
				temp.GetComponent<colorID>().isHint = true;
				for (int i = 0; i < 4; i++) {
					if (!temp.Equals (null)) {							
						temp.SendMessage ("highlightOn");
						yield return new WaitForSeconds (0.2F);
						temp.SendMessage ("highlightOff"); 
						yield return new WaitForSeconds (0.2F);
					}
				}
				temp.GetComponent<colorID>().isHint = true;
			} else {
				Shuffle ();
			}
			noPlayTime = 0;
		}
	}

	/// <summary>
	/// Called every frame without input: once more than five seconds have passed since the timer's
	/// start, it asks the first movable tile to blink, or with no move shows the shuffle tutorial
	/// if unseen, and restarts the timer.
	/// </summary>
	public void newDetectHintNeedon ()
	{
		if (isStarted) {
			if ((DateTime.Now - hintDetectStartTime).CompareTo (TimeSpan.FromSeconds (5)) > 0) {
				GameObject temp = lookForAvailableMove ();
				if (temp) {
					temp.GetComponent<colorID>().isHint = true;
					// All four blink messages are sent in the same frame.
					for (int i = 0; i < 4; i++) {
						if (temp != null)
							temp.SendMessage ("blincking");
					}
					temp.GetComponent<colorID>().isHint = true;
				} else {
					if (!playersInstructions [12])
						SendMessage ("instructionAnimate", (12));
				}
				hintDetectStartTime = DateTime.Now;
			} 
		}
	}
	
	/// <summary>
	/// Restarts the idle timer; called on every frame of a press and before a shake shuffle.
	/// </summary>
	public void newDetectHintNeedoff()
	{		
		hintDetectStartTime = DateTime.Now;
	}

	/// <summary>
	/// World position of cell (i, j) at depth z: cell (3, 2) gives x of about -0.004 and y of about
	/// -0.382.
	/// </summary>
	Vector3 tablePositionToAxis (int i, int j, float z)
	{
		return new Vector3 {
			x = i * xdistance + startX,
			y = j * ydistance - 0.8792735f,
			z = z
		};
	}

	/// <summary>
	/// Runs the boss until killBoss stops it or play ends. The boss webs a tile, which touches,
	/// thunder sweeps and bombs then leave alone, and now and then crawls to a neighbouring cell,
	/// leaving behind a plain tile unlike its neighbours. Disturbing its tile or destination costs
	/// it 10 health and makes it jump to a random cell.
	/// </summary>
	IEnumerator bossFight(){

		if (!playersInstructions [13]) {
			SendMessage ("instructionAnimate", 13);
		}
		// Saves the current objectives so killBoss can restore them, then replaces completed slots
		// and blanks the names so the menu shows only BOSS FIGHT.
		PlayerPrefsX.SetBoolArray ("ObjectivesState" + playerNumber.ToString (), objectivesState);
		PlayerPrefsX.SetIntArray ("ObjectivesNumber" + playerNumber.ToString (), objectivesNumber);
		for (int i = 0; i < 3; i++) {
			if(objectivesState [i]){
				changedobjectivesState[i] = true;
				objectivesNumber [i] = findNext ();
			}
			previusObjectiveNames [i] = string.Empty;
		}
		previusObjectiveNames [1] = "BOSS FIGHT";
		bossHit = false;
		// The starting cell is random; the loop below waits until a usable tile is there before
		// attaching.
		int x = UnityEngine.Random.Range (0, 7);
		int y = UnityEngine.Random.Range (0, 8);
		var position = tablePositionToAxis (x, y, -5f);
		var adjacentColors = new ArrayList ();
		health = Instantiate (SpiderHealth,new Vector3(position.x - 0.2f, position.y + 1f/10f, position.z), transform.rotation) as GameObject;
		bosstemp = Instantiate (Boss, position, transform.rotation) as GameObject;
		health.transform.parent = bosstemp.transform;
		while (true) {
			if (dummies [x, y] != null) {
				if (!dummies [x, y].GetComponent<colorID> ().selectablitylock) {
					break;
				}
			}
			yield return new WaitForSeconds (0.01F);
		}

		// The boss is parented to its tile so it moves with it, and the tile gets bossLock and a
		// web.
		bosstemp.transform.parent = getDummy(new Vector2 (x, y)).transform;
		locked = bosstemp.transform.parent.gameObject;

		locked.GetComponent<colorID>().bossLock = true;
		web = Instantiate (Spiderweb, new Vector3 (position.x, position.y, -2f), transform.rotation) as GameObject;
		web.transform.parent = locked.transform;
		
		// Every 0.01 s the boss's cell is re-read from its parent tile and the boss is kept over
		// it.
		while (isStarted == true) {
			yield return new WaitForSeconds (0.01F);
			x = bosstemp.transform.parent.GetComponent<colorID> ().col;
			y = bosstemp.transform.parent.GetComponent<colorID> ().row;
			bosstemp.transform.position = new Vector3 (bosstemp.transform.parent.position.x, bosstemp.transform.parent.position.y, -5); 
			// The boss only acts when each of its four neighbours is a usable tile or the board
			// edge, so the neighbour colour reads below find a tile.
			if (getDummy (new Vector2 (x + 1, y))
				|| x == 6
			    ) {
				if (getDummy (new Vector2 (x, y + 1))
					|| y == 7
				    ) {
					if (getDummy (new Vector2 (x - 1, y))
						|| x == 0
					    ) {
						if (getDummy (new Vector2 (x, y - 1))
							|| y == 0
						    ) {
							// A roll of 0 to 99 picks the action: 0 to 14 down unless on row 0, 15
							// to 44 up unless on row 7, 45 to 64 left unless in column 0, 65 to 84
							// right unless in column 6, and 85 to 99 stay for 2 s. A blocked
							// direction does nothing this round.
							int randomPosition = UnityEngine.Random.Range (0, 100);
							Rigidbody nextObject;
							
							// Moving down: the tile being left is replaced by a plain tile whose
							// colour differs from all four neighbours'. Four neighbours can remove
							// at most four of the five colours, so at least one choice remains.
							if (0 <= randomPosition && randomPosition < 15 && y > 0) {
								adjacentColors.Add (Red);
								adjacentColors.Add (Magenta);
								adjacentColors.Add (Blue);
								adjacentColors.Add (Green);
								adjacentColors.Add (Yellow);
								if (x < 6) {
									adjacentColors.Remove (getDummy (new Vector2 (x + 1, y)).GetComponent<colorID> ().color);
								}
								if (y < 7) {
									adjacentColors.Remove (getDummy (new Vector2 (x, y + 1)).GetComponent<colorID> ().color);
								}
								if (x > 0) {
									adjacentColors.Remove (getDummy (new Vector2 (x - 1, y)).GetComponent<colorID> ().color);
								}
								if (y > 0) {
									adjacentColors.Remove (getDummy (new Vector2 (x, y - 1)).GetComponent<colorID> ().color);
								}
								
								Color nextColor = (Color)adjacentColors [UnityEngine.Random.Range (0, adjacentColors.Count)];
								adjacentColors.Clear ();
								if (nextColor.Equals (Red)) {
									nextObject = squarR;
								} else if (nextColor.Equals (Green)) {
									nextObject = squarG;
								} else if (nextColor.Equals (Yellow)) {
									nextObject = squarY;
								} else if (nextColor.Equals (Blue)) {
									nextObject = squarB;
								} else {									
									nextObject = squarP;
								}
								// The boss is detached before its old tile is destroyed, so it is
								// not destroyed with it; the new tile stays boss-locked and webbed
								// until the crawl ends.
								bosstemp.transform.parent = null;
								Vector3 tempPosition = locked.transform.position;
								Destroy(locked);
								locked = ((Rigidbody)Instantiate (nextObject, tempPosition , transform.rotation)).gameObject;
								locked.GetComponent<colorID>().bossLock = true;
								web = Instantiate (Spiderweb, new Vector3 (tempPosition.x, tempPosition.y, -2f), transform.rotation) as GameObject;
								web.transform.parent = locked.transform;
								// Crawls 0.01 every 0.05 s for one cell's height, about 25 steps
								// or 1.25 s. If its tile or the destination is destroyed or
								// selectability-locked meanwhile, bossHit ends the crawl.
								for (float t = 0; t < ydistance; t += 0.01f) {
									yield return new WaitForSeconds (0.05f);
									if (locked != null) {
										if (locked.GetComponent<colorID>().selectablitylock) {
											bossHit = true;
											break;
										}
									} else {
										bossHit = true;
										break;
									}
									GameObject tempdest;
									if ((tempdest = dummies [x, y - 1]) != null) {
										if (tempdest.GetComponent<colorID> ().selectablitylock) {
											bossHit = true;
											break;
										}
									} else {
										bossHit = true;
										break;
									}
									Vector3 movement = new Vector3 (position.x, bosstemp.transform.position.y - 0.01f, -5f);										
									bosstemp.transform.position = movement;
								}
								// A finished crawl snaps the boss onto the destination and updates
								// y. If the player's chain holds that tile, the whole chain is
								// unselected and dropped and touch is locked until release.
								if (!bossHit) {
									bosstemp.transform.position = new Vector3 (position.x, position.y - ydistance, -5);	
									y--;	
									if (getDummy(new Vector2 (x, y)).GetComponent<colorID>().isSelected) {
										for (int i = 0; i< selected.Count; i++) {
											getDummy((Vector2)selected[i]).GetComponent<colorID>().isSelected = false;
										}
										touchLock = true;
										bombSpecialDummy.Clear ();
										path.Clear ();
										linkerSpecialDummy.Clear ();
										selected.Clear ();
									}
									bosstemp.transform.parent = getDummy(new Vector2 (x, y)).transform;	
									// The old web fades over ten 0.02 s steps while still watching
									// for a hit; the old tile is unlocked only if no hit came.
									for (float opacity = 1f; opacity > 0f; opacity -= 0.1f) {
										web.GetComponent<tk2dSprite>().color = new Color( web.GetComponent<tk2dSprite>().color.r,
										                                                 web.GetComponent<tk2dSprite>().color.g,
										                                                 web.GetComponent<tk2dSprite>().color.b,
										                                                 opacity);					
										yield return new WaitForSeconds (0.02f);
										if (locked != null) {
											if (locked.GetComponent<colorID>().selectablitylock) {
												bossHit = true;
												break;
											}
										} else {
											bossHit = true;
											break;
										}
										GameObject tempdest;
										if ((tempdest = dummies [x, y]) != null) {
											if (tempdest.GetComponent<colorID> ().selectablitylock) {
												bossHit = true;
												break;
											}
										} else {
											bossHit = true;
											break;
										}
									}
									Destroy (web);
									if (!bossHit) {
										locked.GetComponent<colorID>().bossLock = false;
									}
								}
							}
							// Moving up: the same steps with the destination one row higher.
							if (15 <= randomPosition && randomPosition < 45 && y < 7) {
								adjacentColors.Add (Red);
								adjacentColors.Add (Magenta);
								adjacentColors.Add (Blue);
								adjacentColors.Add (Green);
								adjacentColors.Add (Yellow);
								if (x < 6) {
									adjacentColors.Remove (getDummy (new Vector2 (x + 1, y)).GetComponent<colorID> ().color);
								}
								if (y < 7) {
									adjacentColors.Remove (getDummy (new Vector2 (x, y + 1)).GetComponent<colorID> ().color);
								}
								if (x > 0) {
									adjacentColors.Remove (getDummy (new Vector2 (x - 1, y)).GetComponent<colorID> ().color);
								}
								if (y > 0) {
									adjacentColors.Remove (getDummy (new Vector2 (x, y - 1)).GetComponent<colorID> ().color);
								}
								
								Color nextColor = (Color)adjacentColors [UnityEngine.Random.Range (0, adjacentColors.Count)];
								adjacentColors.Clear ();
								if (nextColor.Equals (Red)) {
									nextObject = squarR;
								} else if (nextColor.Equals (Green)) {
									nextObject = squarG;
								} else if (nextColor.Equals (Yellow)) {
									nextObject = squarY;
								} else if (nextColor.Equals (Blue)) {
									nextObject = squarB;
								} else {									
									nextObject = squarP;
								}
								bosstemp.transform.parent = null;
								Vector3 tempPosition = locked.transform.position;
								Destroy(locked);
								locked = ((Rigidbody)Instantiate (nextObject, tempPosition , transform.rotation)).gameObject;

								locked.GetComponent<colorID>().bossLock = true;
								web = Instantiate (Spiderweb, new Vector3 (tempPosition.x, tempPosition.y, -2f), transform.rotation) as GameObject;
								web.transform.parent = locked.transform;
								for (float t = 0; t < ydistance; t += 0.01f) {
									yield return new WaitForSeconds (0.05f);
									if (locked != null) {
										if (locked.GetComponent<colorID>().selectablitylock) {
											bossHit = true;
											break;
										}
									} else {
										bossHit = true;
										break;
									}
									GameObject tempdest;
									if ((tempdest = dummies [x, y + 1]) != null) {
										if (tempdest.GetComponent<colorID> ().selectablitylock) {
											bossHit = true;
											break;
										}
									} else {
										bossHit = true;
										break;
									}
									Vector3 movement = new Vector3 (position.x, bosstemp.transform.position.y + 0.01f, -5f);										
									bosstemp.transform.position = movement;
								}
								if (!bossHit) {
									bosstemp.transform.position = new Vector3 (position.x, position.y + ydistance, -5f);
									y++;
									if (getDummy(new Vector2 (x, y)).GetComponent<colorID>().isSelected) {
										for (int i = 0; i< selected.Count; i++) {
											getDummy((Vector2)selected[i]).GetComponent<colorID>().isSelected = false;
										}
										touchLock = true;
										selected.Clear ();
										bombSpecialDummy.Clear ();
										path.Clear ();
										linkerSpecialDummy.Clear ();
									}
									bosstemp.transform.parent = getDummy(new Vector2 (x, y)).transform;	
									for (float opacity = 1f; opacity > 0f; opacity -= 0.1f) {
										web.GetComponent<tk2dSprite>().color = new Color( web.GetComponent<tk2dSprite>().color.r,
										                                                 web.GetComponent<tk2dSprite>().color.g,
										                                                 web.GetComponent<tk2dSprite>().color.b,
										                                                 opacity);					
										yield return new WaitForSeconds (0.02f);
										if (locked != null) {
											if (locked.GetComponent<colorID>().selectablitylock) {
												bossHit = true;
												break;
											}
										} else {
											bossHit = true;
											break;
										}
										GameObject tempdest;
										if ((tempdest = dummies [x, y]) != null) {
											if (tempdest.GetComponent<colorID> ().selectablitylock) {
												bossHit = true;
												break;
											}
										} else {
											bossHit = true;
											break;
										}
									}
									Destroy (web);
									if (!bossHit) {
										locked.GetComponent<colorID>().bossLock = false;
									}
								}
							}
							// Moving left: the crawl runs along x, still one ydistance of travel,
							// then snaps to exactly xdistance left.
							if (45 <= randomPosition && randomPosition < 65 && x > 0) {
								adjacentColors.Add (Red);
								adjacentColors.Add (Magenta);
								adjacentColors.Add (Blue);
								adjacentColors.Add (Green);
								adjacentColors.Add (Yellow);
								if (x < 6) {
									adjacentColors.Remove (getDummy (new Vector2 (x + 1, y)).GetComponent<colorID> ().color);
								}
								if (y < 7) {
									adjacentColors.Remove (getDummy (new Vector2 (x, y + 1)).GetComponent<colorID> ().color);
								}
								if (x > 0) {
									adjacentColors.Remove (getDummy (new Vector2 (x - 1, y)).GetComponent<colorID> ().color);
								}
								if (y > 0) {
									adjacentColors.Remove (getDummy (new Vector2 (x, y - 1)).GetComponent<colorID> ().color);
								}
								
								Color nextColor = (Color)adjacentColors [UnityEngine.Random.Range (0, adjacentColors.Count)];
								adjacentColors.Clear ();
								if (nextColor.Equals (Red)) {
									nextObject = squarR;
								} else if (nextColor.Equals (Green)) {
									nextObject = squarG;
								} else if (nextColor.Equals (Yellow)) {
									nextObject = squarY;
								} else if (nextColor.Equals (Blue)) {
									nextObject = squarB;
								} else {									
									nextObject = squarP;
								}
								bosstemp.transform.parent = null;
								Vector3 tempPosition = locked.transform.position;
								Destroy(locked);
								locked = ((Rigidbody)Instantiate (nextObject, tempPosition , transform.rotation)).gameObject;
								locked.GetComponent<colorID>().bossLock = true;
								web = Instantiate (Spiderweb, new Vector3 (tempPosition.x, tempPosition.y, -2f), transform.rotation) as GameObject;
								web.transform.parent = locked.transform;
								for (float t = 0; t < ydistance; t += 0.01f) {
									yield return new WaitForSeconds (0.05f);
									
									if (locked != null) {
										if (locked.GetComponent<colorID>().selectablitylock) {
											bossHit = true;
											break;
										}
									} else {
										bossHit = true;
										break;
									}
									GameObject tempdest;
									if ((tempdest = dummies [x - 1, y]) != null) {
										if (tempdest.GetComponent<colorID> ().selectablitylock) {
											bossHit = true;
											break;
										}
									} else {
										bossHit = true;
										break;
									}
									Vector3 movement = new Vector3 (bosstemp.transform.position.x - 0.01f, position.y, -5f);										
									bosstemp.transform.position = movement;
								}
								if (!bossHit) {
									bosstemp.transform.position = new Vector3 (position.x - xdistance, position.y, -5);	
									x--;
									if (getDummy(new Vector2 (x, y)).GetComponent<colorID>().isSelected) {
										for (int i = 0; i< selected.Count; i++) {
											getDummy((Vector2)selected[i]).GetComponent<colorID>().isSelected = false;
										}
										touchLock = true;
										selected.Clear ();
										bombSpecialDummy.Clear ();
										path.Clear ();
										linkerSpecialDummy.Clear ();
									}
									bosstemp.transform.parent = getDummy(new Vector2 (x, y)).transform;	
									for (float opacity = 1f; opacity > 0f; opacity -= 0.1f) {
										web.GetComponent<tk2dSprite>().color = new Color( web.GetComponent<tk2dSprite>().color.r,
										                                                 web.GetComponent<tk2dSprite>().color.g,
										                                                 web.GetComponent<tk2dSprite>().color.b,
										                                                 opacity);					
										yield return new WaitForSeconds (0.02f);
										if (locked != null) {
											if (locked.GetComponent<colorID>().selectablitylock) {
												bossHit = true;
												break;
											}
										} else {
											bossHit = true;
											break;
										}
										GameObject tempdest;
										if ((tempdest = dummies [x, y]) != null) {
											if (tempdest.GetComponent<colorID> ().selectablitylock) {
												bossHit = true;
												break;
											}
										} else {
											bossHit = true;
											break;
										}
									}
									Destroy (web);
									if (!bossHit) {
										locked.GetComponent<colorID>().bossLock = false;
									}
								}
							}
							// Moving right: the mirror of the left move.
							if (65 <= randomPosition && randomPosition < 85 && x < 6) {
								adjacentColors.Add (Red);
								adjacentColors.Add (Magenta);
								adjacentColors.Add (Blue);
								adjacentColors.Add (Green);
								adjacentColors.Add (Yellow);
								if (x < 6) {
									adjacentColors.Remove (getDummy (new Vector2 (x + 1, y)).GetComponent<colorID> ().color);
								}
								if (y < 7) {
									adjacentColors.Remove (getDummy (new Vector2 (x, y + 1)).GetComponent<colorID> ().color);
								}
								if (x > 0) {
									adjacentColors.Remove (getDummy (new Vector2 (x - 1, y)).GetComponent<colorID> ().color);
								}
								if (y > 0) {
									adjacentColors.Remove (getDummy (new Vector2 (x, y - 1)).GetComponent<colorID> ().color);
								}
								
								Color nextColor = (Color)adjacentColors [UnityEngine.Random.Range (0, adjacentColors.Count)];
								adjacentColors.Clear ();
								if (nextColor.Equals (Red)) {
									nextObject = squarR;
								} else if (nextColor.Equals (Green)) {
									nextObject = squarG;
								} else if (nextColor.Equals (Yellow)) {
									nextObject = squarY;
								} else if (nextColor.Equals (Blue)) {
									nextObject = squarB;
								} else {									
									nextObject = squarP;
								}
								bosstemp.transform.parent = null;
								Vector3 tempPosition = locked.transform.position;
								Destroy(locked);
								locked = ((Rigidbody)Instantiate (nextObject, tempPosition , transform.rotation)).gameObject;
								locked.GetComponent<colorID>().bossLock = true;
								web = Instantiate (Spiderweb, new Vector3 (tempPosition.x, tempPosition.y, -2f), transform.rotation) as GameObject;
								web.transform.parent = locked.transform;
								for (float t = 0; t < ydistance; t += 0.01f) {
									yield return new WaitForSeconds (0.05f);
									
									if (locked != null) {
										if (locked.GetComponent<colorID>().selectablitylock) {
											bossHit = true;
											break;
										}
									} else {
										bossHit = true;
										break;
									}
									GameObject tempdest;
									if ((tempdest = dummies [x + 1, y]) != null) {
										if (tempdest.GetComponent<colorID> ().selectablitylock) {
											bossHit = true;
											break;
										}
									} else {
										bossHit = true;
										break;
									}
									Vector3 movement = new Vector3 (bosstemp.transform.position.x + 0.01f, position.y, -5f);										
									bosstemp.transform.position = movement;
								}
								if (!bossHit) {
									bosstemp.transform.position = new Vector3 (position.x + xdistance, position.y, -5);	
									x++;
									if (getDummy(new Vector2 (x, y)).GetComponent<colorID>().isSelected) {
										for (int i = 0; i< selected.Count; i++) {
											getDummy((Vector2)selected[i]).GetComponent<colorID>().isSelected = false;
										}
										touchLock = true;
										bombSpecialDummy.Clear ();
										path.Clear ();
										linkerSpecialDummy.Clear ();
										selected.Clear ();
									}
									bosstemp.transform.parent = getDummy(new Vector2 (x, y)).transform;	
									for (float opacity = 1f; opacity > 0f; opacity -= 0.1f) {
										web.GetComponent<tk2dSprite>().color = new Color( web.GetComponent<tk2dSprite>().color.r,
										                                                 web.GetComponent<tk2dSprite>().color.g,
										                                                 web.GetComponent<tk2dSprite>().color.b,
										                                                 opacity);					
										yield return new WaitForSeconds (0.02f);
										if (locked != null) {
											if (locked.GetComponent<colorID>().selectablitylock) {
												bossHit = true;
												break;
											}
										} else {
											bossHit = true;
											break;
										}
										GameObject tempdest;
										if ((tempdest = dummies [x, y]) != null) {
											if (tempdest.GetComponent<colorID> ().selectablitylock) {
												bossHit = true;
												break;
											}
										} else {
											bossHit = true;
											break;
										}
									}
									Destroy (web);
									if (!bossHit) {
										locked.GetComponent<colorID>().bossLock = false;
									}
								}
							}
							// Staying: waits 2 s and re-reads the cell, which changes if the tile
							// under the boss moved.
							if (85 <= randomPosition && randomPosition < 100) {

								yield return new WaitForSeconds (2F);	
								x = bosstemp.transform.parent.GetComponent<colorID> ().col;
								y = bosstemp.transform.parent.GetComponent<colorID> ().row;

							}
							// Without a hit, the boss's current tile is locked and webbed again
							// for the next round.
							if (!bossHit) {
								
								locked = bosstemp.transform.parent.gameObject;
								position = bosstemp.transform.position;
								locked.GetComponent<colorID>().bossLock = true;
								web = Instantiate (Spiderweb, new Vector3 (position.x, position.y, -2f), transform.rotation) as GameObject;
								web.transform.parent = locked.transform;
							} else {
								// After a hit the boss lets go, unlocks its tile if it still
								// exists, loses 10 width of health and tweens to a random cell
								// over 1 s, then waits for a usable tile there and locks it.
								bosstemp.transform.parent = null;
								if(locked != null){
									locked.GetComponent<colorID> ().bossLock = false;
								}
								x = UnityEngine.Random.Range (0, 7);
								y = UnityEngine.Random.Range (0, 8);
								var destPosition = tablePositionToAxis (x, y, -5f);
								health.GetComponent<tk2dSlicedSprite> ().dimensions = new Vector2 (health.GetComponent<tk2dSlicedSprite> ().dimensions.x - 10f, health.GetComponent<tk2dSlicedSprite> ().dimensions.y);
								iTween.MoveTo (bosstemp, destPosition, 1f);
								yield return new WaitForSeconds (1F);
								while (true) {
									if (dummies [x, y] != null) {
										if (!dummies [x, y].GetComponent<colorID> ().selectablitylock) {
											break;
										}
									}
									yield return new WaitForSeconds (0.01F);
								}					
								bosstemp.transform.parent = getDummy(new Vector2 (x, y)).transform;
								locked = bosstemp.transform.parent.gameObject;
								position = bosstemp.transform.position;
								locked.GetComponent<colorID>().bossLock = true;
								// The previous web fades out if it still exists before a fresh web
								// is made on the new tile, and bossHit is cleared for the next
								// round.
								for (float opacity = 1f; opacity > 0f; opacity -= 0.1f) {
									if (web != null) {
										web.GetComponent<tk2dSprite> ().color = new Color (web.GetComponent<tk2dSprite> ().color.r,
										                                                   web.GetComponent<tk2dSprite> ().color.g,
										                                                   web.GetComponent<tk2dSprite> ().color.b,
										                                                   opacity);
									} else {
										break;
									}
									yield return new WaitForSeconds (0.02f);
								}
								Destroy (web);
								web = Instantiate (Spiderweb, new Vector3 (position.x, position.y, -2f), transform.rotation) as GameObject;
								web.transform.parent = locked.transform;
								bossHit = false;
							}
						}
					}
				}
			}
			// The boss holds still while the game is paused, checking once a second.
			while (isPaused) {
				yield return new WaitForSeconds(1f);
			}
		}
	}

	/// <summary>
	/// Ends the fight: stops the bossFight coroutine by the name it was started with, removes the
	/// boss, fades the web, counts the win, which raises levelNum by one, and restores the
	/// objectives saved when the fight began.
	/// </summary>
	IEnumerator killBoss(){
		StopCoroutine ("bossFight");
		Destroy (bosstemp);
		for (float opacity = 1f; opacity > 0f; opacity -= 0.1f) {
			if(web != null){
				web.GetComponent<tk2dSprite>().color = new Color( web.GetComponent<tk2dSprite>().color.r,
			                                                 web.GetComponent<tk2dSprite>().color.g,
			                                                 web.GetComponent<tk2dSprite>().color.b,
			                                                 opacity);
			}
			yield return new WaitForSeconds (0.02f);
		}
		Destroy (web);
		bossFightCount ++;
		PlayerPrefs.SetInt ("BossFightCount" + playerNumber.ToString (), bossFightCount);
		bossFightOn = false;

		// Restores the arrays saved at the fight's start and marks every slot not done, so
		// objectivesController(true) restarts the routines of the same three objectives.
		objectivesState = PlayerPrefsX.GetBoolArray ("ObjectivesState" + playerNumber.ToString ());
		objectivesNumber = PlayerPrefsX.GetIntArray ("ObjectivesNumber" + playerNumber.ToString ());
		for (int i = 0; i < 3; i++) {
			previusObjectiveNames [i] = objectiveNames [i];
			objectivesState [i] = false;
		}
		levelController ();
		objectivesController (true);
	}

	/// <summary>
	/// Counts selected tiles among a cell's four neighbours and reports two or more. Up and right
	/// are checked below row 7 and column 6; down and left only when the cell's row or column is
	/// above 1.
	/// </summary>
	bool isAnyAdjacentSelectedBefore (Vector2 cell)
	{
		int a = 0;
		upAdjacent = new Vector2 (cell.x, cell.y + 1);
		downAdjacent = new Vector2 (cell.x, cell.y - 1);
		leftAdjacent = new Vector2 (cell.x - 1, cell.y);
		rightAdjacent = new Vector2 (cell.x + 1, cell.y);
		if (cell.y < 7 && getDummy (upAdjacent).GetComponent<colorID> ().isSelected)
			a++;
		if (cell.y > 1 && getDummy (downAdjacent).GetComponent<colorID> ().isSelected)
			a++;
		if (cell.x < 6 && getDummy (rightAdjacent).GetComponent<colorID> ().isSelected)
			a++;
		if (cell.x > 1 && getDummy (leftAdjacent).GetComponent<colorID> ().isSelected)
			a++;
		if (a >= 2) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// A tile is enclosed when each of its four directions, along its row and column, reaches a
	/// selected tile before the edge; gaps and unselected tiles in between do not matter. (3, 3)
	/// with selected tiles at (5, 3), (0, 3), (3, 1) and (3, 7) is enclosed.
	/// </summary>
	bool isBlockaded(Vector2 a){
		int blockade = 0;
		Vector2 neighbour;
		neighbour = a;
		// Each walk stops at the first selected tile and skips empty and locked cells.
		while (neighbour.x < 6) {
			neighbour.x ++;
			if(getDummy(neighbour) != null) {
				if (getDummy (neighbour).GetComponent<colorID>().isSelected) {
					blockade++;
					break;
				}	
			}
		}
		neighbour = a;
		while (neighbour.x > 0) {
			neighbour.x --;
			if(getDummy(neighbour) != null) {
				if (getDummy (neighbour).GetComponent<colorID>().isSelected) {
					blockade++;
					break;
				}	
			}
		}
		neighbour = a;
		while (neighbour.y > 0) {
			neighbour.y --;
			if(getDummy(neighbour) != null) {
				if (getDummy (neighbour).GetComponent<colorID>().isSelected) {
					blockade++;
					break;
				}	
			}
		}
		neighbour = a;
		while (neighbour.y < 7) {
			neighbour.y ++;
			if(getDummy(neighbour) != null) {
				if (getDummy (neighbour).GetComponent<colorID>().isSelected) {
					blockade++;
					break;
				}	
			}
		}
		if (blockade == 4) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Derives the level from completed objectives: every five raise it by one, each boss win adds
	/// one more, and the remainder is progress toward the next. 12 done with one boss win gives
	/// level 12 / 5 + 1 + 1 = 4 and progress 2.
	/// </summary>
	public void levelController ()
	{
		int i = 0;
		for (int j =0; j<playersObjectives.Length; j++)
			if (playersObjectives[j])
				i++;
		levelNum = i / 5 + 1;
		levelNum += bossFightCount;
		progressNum = i % 5;
		// Every level divisible by 5 is a boss level; bossFightOn is set only here and killBoss
		// clears it.
		if (levelNum % 5 == 0) {
			bossFightOn = true;
		}
		if (progressNum == 0)
			levelMultiplier ++;
	}

	/// <summary>
	/// Keeps the three objective slots filled. With newGame true it starts every slot's routine on
	/// the object named ObjectivesObject by sending objectiveRoutine plus the objective number,
	/// such as objectiveRoutine12, with the slot index. Any slot marked done gets the next
	/// objective from findNext and its routine started. In a boss level the names are blanked, the
	/// middle one reads BOSS FIGHT and every slot is marked done.
	/// </summary>
	public void objectivesController(bool newGame){

		levelController ();
		GameObject objfile = GameObject.Find ("ObjectivesObject");
		if (!bossFightOn) {
			for (int i = 0; i < 3; i++) {
				if (newGame) {
					if (objectivesState [i]) {
						objJustText[i] = true;
					}
					objfile.SendMessage ("objectiveRoutine" + objectivesNumber [i], i);
				}
				if (objectivesState [i]) {
					// Outside a new game a replaced slot is flagged for the pause menu to animate.
					if (!newGame) {
						changedobjectivesState[i] = true;
					}
					objectivesNumber [i] = findNext ();
					objJustText [i] = false;
					objfile.SendMessage ("objectiveRoutine" + objectivesNumber [i], i);
				}
			}	
			levelController ();
		} else {
			for (int i = 0; i < 3; i++) {
				objectiveNames [i] = string.Empty;
				objectivesState [i] = true;
			}
			objectiveNames [1] = "BOSS FIGHT";
		}
	}

	/// <summary>
	/// Returns the lowest objective number that is not completed, not held by a slot, and whose
	/// prerequisites are all done, or -2 when none qualifies; numbers without a case below have no
	/// prerequisite. With 0, 1 and 2 done and slots holding 3, 4 and 5, numbers 6 to 8 wait on 3, 6
	/// and 7, so 9 is returned.
	/// </summary>
	public int findNext ()
	{
		for (int i = 0; i < 75; i++) {
			if (!playersObjectives [i] 
			    && i != objectivesNumber [0] 
			    && i != objectivesNumber [1] 
			    && i != objectivesNumber [2]) {
				// Each case returns its number only when all listed objectives are done, for
				// example 5 needs 1 and 2; otherwise the scan moves on to the next number.
				if (i == 5) {
					if (playersObjectives [1] && playersObjectives [2])
						return i;
				} else if (i == 6) {
					if (playersObjectives [2] && playersObjectives [3])
						return i;	
				} else if (i == 7) {
					if (playersObjectives [6])
						return i;	
				} else if (i == 8) {
					if (playersObjectives [7])
						return i;	
				} else if (i == 12) {
					if (playersObjectives [8] && playersObjectives [9])
						return i;	
				} else if (i == 15) {
					if (playersObjectives [12])
						return i;	
				} else if (i == 17) {
					if (playersObjectives [1])
						return i;	
				} else if (i == 18) {
					if (playersObjectives [2])
						return i;	
				} else if (i == 19) {
					if (playersObjectives [3])
						return i;	
				} else if (i == 20) {
					if (playersObjectives [10])
						return i;	
				} else if (i == 21) {
					if (playersObjectives [11])
						return i;	
				} else if (i == 23) {
					if (playersObjectives [14])
						return i;	
				} else if (i == 26) {
					if (playersObjectives [20])
						return i;	
				} else if (i == 27) {
					if (playersObjectives [21])
						return i;	
				} else if (i == 28) {
					if (playersObjectives [16])
						return i;	
				} else if (i == 29) {
					if (playersObjectives [2])
						return i;	
				} else if (i == 30) {
					if (playersObjectives [29] && playersObjectives [8])
						return i;	
				} else if (i == 32) {
					if (playersObjectives [26])
						return i;	
				} else if (i == 33) {
					if (playersObjectives [23])
						return i;	
				}  else if (i == 34) {
					if (playersObjectives [1])
						return i;	
				} else if (i == 35) {
					if (playersObjectives [5] && playersObjectives [29] && playersObjectives [34])
						return i;	
				} else if (i == 36) {
					if (playersObjectives [23])
						return i;	
				} else if (i == 37) {
					if (playersObjectives [29])
						return i;	
				} else if (i == 38) {
					if (playersObjectives [30])
						return i;	
				} else if (i == 39) {
					if (playersObjectives [26])
						return i;	
				} else if (i == 40) {
					if (playersObjectives [13])
						return i;	
				} else if (i == 41) {
					if (playersObjectives [4])
						return i;	
				} else if (i == 42) {
					if (playersObjectives [25])
						return i;	
				} else if (i == 43) {
					if (playersObjectives [3])
						return i;	
				} else if (i == 44) {
					if (playersObjectives [40])
						return i;	
				} else if (i == 45) {
					if (playersObjectives [43] && playersObjectives [29])
						return i;	
				} else if (i == 46) {
					if (playersObjectives [28])
						return i;	
				} else if (i == 47) {
					if (playersObjectives [39])
						return i;	
				} else if (i == 48) {
					if (playersObjectives [9] && playersObjectives [45])
						return i;	
				} else if (i == 49) {
					if (playersObjectives [37])
						return i;	
				} else {
					return i;
				}
			}
		}
		return -2;
	}

	/// <summary>
	/// Shows tutorial i once per player: pauses play, greys the screen, pops in that picture, plays
	/// one of two read sounds and waits for a full tap. It then closes the picture, saves the seen
	/// flags and chains follow-up steps.
	/// </summary>
	public IEnumerator instructionAnimate (int i)
	{
		// Only one tutorial runs at a time; others wait here while one is open or the game is
		// paused.
		while (criticalRegion || isPaused) {
			yield return new WaitForSeconds (0.1f);
		}
		criticalRegion = true;
		
		GameObject instructionPic = null;
		isInstruction = true;
		isPaused = true;
		Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
		instruction_enter.GetComponent<AudioSource>().Play();	
		// The picture is made only if not yet seen, and the seen flag is set at once, so a
		// repeated request shows nothing. Tutorials 0 and 1 also stop the bar from draining until
		// checkSweep and checkCombo clear their flags.
		if (i == 0 && !playersInstructions [0]) {
			instructionPic = Instantiate (Instruction1sweep) as GameObject;
			playersInstructions [0] = true;
			instruction1waiting = true;	
						
		} else if (i == 1 && !playersInstructions [1]) {
			instructionPic = Instantiate (Instruction2combo) as GameObject;
			playersInstructions [1] = true;
			instruction2waiting = true;	
		} else if (i == 2 && !playersInstructions [2]) {
			instructionPic = Instantiate (Instruction3reward) as GameObject;
			playersInstructions [2] = true;
		} else if (i == 3 && !playersInstructions [3]) {
			instructionPic = Instantiate (Instruction4Blockade) as GameObject;
			playersInstructions [3] = true;
		} else if (i == 4 && !playersInstructions [4]) {
			instructionPic = Instantiate (Instruction5FInNMin1) as GameObject;
			playersInstructions [4] = true;
		} else if (i == 5 && !playersInstructions [5]) {
			instructionPic = Instantiate (Instruction6FInNMin2) as GameObject;	
			playersInstructions [5] = true;
		} else if (i == 6 && !playersInstructions [6]) {
			instructionPic = Instantiate (Instruction7Bomb1) as GameObject;
			playersInstructions [6] = true;
		} else if (i == 7 && !playersInstructions [7]) {
			instructionPic = Instantiate (Instruction8Bomb2) as GameObject;	
			playersInstructions [7] = true;
		} else if (i == 8 && !playersInstructions [8]) {
			instructionPic = Instantiate (Instruction9Dunder1) as GameObject;
			playersInstructions [8] = true;
		} else if (i == 9 && !playersInstructions [9]) {
			instructionPic = Instantiate (Instruction10Dunder2) as GameObject;
			playersInstructions [9] = true;
		} else if (i == 10 && !playersInstructions [10]) {
			instructionPic = Instantiate (Instruction11Dunder3) as GameObject;
			playersInstructions [10] = true;
		} else if (i == 11 && !playersInstructions [11]) {
			instructionPic = Instantiate (Instruction12Bar) as GameObject;
			playersInstructions [11] = true;
		} else if (i == 12 && !playersInstructions [12]) {
			instructionPic = Instantiate (Instruction13Shuffle) as GameObject;
			playersInstructions [12] = true;
		} else if (i == 13 && !playersInstructions [13]) {
			instructionPic = Instantiate (Instruction14Boss) as GameObject;	
			playersInstructions [13] = true;
		}
		if (instructionPic != null) {
			iTween.ScaleFrom (instructionPic, new Vector3 (0.01f, 0.01f, 0.01f), 0.5f);
			
			yield return new WaitForSeconds (0.7f);
			int rand = UnityEngine.Random.Range (0, 2);
			if (rand == 0) {
				instruction_read_2.GetComponent<AudioSource>().Play();
			} else {
				instruction_read_1.GetComponent<AudioSource>().Play();
			}
			// Waits for a press and then its release, so the closing tap has ended before play
			// resumes.
			while (!(Input.touchCount> 0 || Input.GetMouseButton (0))) {
				yield return new WaitForSeconds (0.1f);
			}
			while ((Input.touchCount> 0 || Input.GetMouseButton (0))) {
				yield return new WaitForSeconds (0.1f);
			}
			
			instruction_read_1.GetComponent<AudioSource>().Stop();
			instruction_read_2.GetComponent<AudioSource>().Stop();		
			
			iTween.ScaleTo (instructionPic, new Vector3 (0.01f, 0.01f, 0.01f), 0.5f);
			
			yield return new WaitForSeconds (0.5f);
			Destroy (instructionPic);
		}
		// The pause, the grey screen and the lock are always released, even when the tutorial was
		// already seen and nothing was shown.
		Camera.main.GetComponent<GrayscaleEffect>().enabled = false;
		criticalRegion = false;
		isInstruction = false;
		isPaused = false;
		PlayerPrefsX.SetBoolArray ("PlayersInstructions" + playerNumber.ToString (), playersInstructions);
		// Follow-ups: 0 waits for a first sweep, 1 for a first combo, 2 shows 3 ten seconds later,
		// and 4, 6, 8 and 9 show 5, 7, 9 and 10 at once.
		if (i == 0) {
			SendMessage ("checkSweep");
		} else if (i == 1) {
			SendMessage ("checkCombo");
		} else if (i == 2) {
			yield return new WaitForSeconds (10f);
			SendMessage ("instructionAnimate", (3));
		} else if (i == 4) {
			SendMessage ("instructionAnimate", (5));
		}  else if (i == 6) {
			
			SendMessage ("instructionAnimate", (7));
		} else if (i == 8) {
			SendMessage ("instructionAnimate", (9));
		} else if (i == 9) {
			SendMessage ("instructionAnimate", (10));
		}
	}

	/// <summary>
	/// Every 0.1 s, once a release has cleared three or more tiles and nothing is pressed, ends the
	/// wait so the bar drains again, waits for the mouse button to come up and shows tutorial 1.
	/// </summary>
	IEnumerator checkSweep ()
	{
		while (instruction1waiting) {
			if (tempArray.Count >= 3 && !(Input.touchCount> 0 || Input.GetMouseButton (0))) {
				instruction1waiting = false;
				while (Input.GetMouseButton (0) && Input.touchCount == 0)
					yield return new WaitForSeconds (0.1f);				
				SendMessage ("instructionAnimate", (1));
			}
			yield return new WaitForSeconds (0.1f);
		}
	}

	/// <summary>
	/// Every 0.1 s, once the chain has a finished segment, ends the wait, waits for release and
	/// shows tutorial 2.
	/// </summary>
	IEnumerator checkCombo ()
	{
		while (instruction2waiting) {
			if (path.Count >= 1) {
				instruction2waiting = false;
				while (Input.GetMouseButton (0) || Input.touchCount > 0) {
					yield return new WaitForSeconds (0.1f);				
				}
				SendMessage ("instructionAnimate", (2));
			}
			yield return new WaitForSeconds (0.1f);
		}			
	}

	/// <summary>
	/// Shakes the main camera's rotation by up to 9 degrees about z for 0.7 s; sent after each bomb
	/// wave.
	/// </summary>
	IEnumerator shakeCamera(){
		iTween.ShakeRotation(Camera.main.gameObject, new Vector3(0, 0, 9f), 0.7f);
		yield return new WaitForSeconds (0.7f);
	}

	/// <summary>
	/// Unity calls this both when the app goes to the background and when it returns. Going to the
	/// background opens the pause menu unless the game is already paused.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus && !isPaused) {
			if (fever_sound.GetComponent<AudioSource>().isPlaying)
				fever_sound.GetComponent<AudioSource>().Stop();
			pauseMenuObject = Instantiate (pauseMenu)as GameObject;	
			pauseMenuObject.transform.GetChild (5).GetChild (0).gameObject.active = AudioListener.pause;
			Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
			pauseMenuObject.transform.GetChild (9).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [0];
			pauseMenuObject.transform.GetChild (10).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [1];
			pauseMenuObject.transform.GetChild (11).gameObject.GetComponent<TextMesh> ().text = previusObjectiveNames [2];
			// From here the build matches the pause button: objective swaps, the level text and
			// bar, a save, then Pause(true).
			pPNum = 0;
			objectivesController (false);
			if (changedobjectivesState [0]) {
				Vector3 tempS = pauseMenuObject.transform.GetChild (9).localScale;
				StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (9).gameObject,tempS,0));
				changedobjectivesState [0] = false;
				pPNum++;
			}
			
			if (changedobjectivesState [1]) {
				Vector3 tempS = pauseMenuObject.transform.GetChild (10).localScale;
				StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (10).gameObject, tempS, 1));
				changedobjectivesState [1] = false;
				pPNum++;
			}
			
			if (changedobjectivesState [2]) {
				Vector3 tempS = pauseMenuObject.transform.GetChild (11).localScale;
				StartCoroutine (objAnimate (pauseMenuObject.transform.GetChild (11).gameObject, tempS, 2));
				changedobjectivesState [2] = false;
				pPNum++;
			}
			
			if (progressNum - pPNum < 0) {
				pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().text = (levelNum - 1).ToString ();
				pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().Commit ();
			} else {
				pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().text = levelNum.ToString ();
				pauseMenuObject.transform.GetChild (3).gameObject.GetComponent<tk2dTextMesh> ().Commit ();
			}
			
			s = progressNum.ToString ();
			PlayerPrefsX.SetBoolArray ("PlayersObjectives" + playerNumber.ToString (), playersObjectives);
			PlayerPrefsX.SetBoolArray ("ObjectivesState" + playerNumber.ToString (), objectivesState);
			PlayerPrefsX.SetIntArray ("ObjectivesNumber" + playerNumber.ToString (), objectivesNumber);
			PlayerPrefsX.SetBoolArray ("PlayersInstructions" + playerNumber.ToString (), playersInstructions);
			
			Vector2 healthVec = new Vector2 (52 + ((progressNum-pPNum) * 44.4f), 50);
			if (progressNum - pPNum < 0) {
				healthVec = new Vector2 (274 + ((progressNum-pPNum) * 44.4f), 50);
			}
			pauseMenuObject.transform.GetChild (8).gameObject.GetComponent<tk2dSlicedSprite> ().dimensions = healthVec;
			SendMessage ("barAnimate");
			
			Pause (true);
		}
	}
}
