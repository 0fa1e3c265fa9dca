/*
 * Runs a timed tile-chaining round (60 seconds by default, plus bonus time) on a 7-column by 8-row
 * board of physics tiles. Start spawns random tiles, some frozen, and sends SplashCountDown, which
 * sets isStarted after the countdown. FixedUpdate re-reads the board into dummies by raycast every
 * 50 ticks and tries a shuffle on a hard shake. While input is held, Update calls TouchPos and
 * Coditions, which grow selected tile by tile and close each color segment into path. On release
 * Update clears the chain, turns earned cells into thunder, bomb or linker tiles, respawns the
 * rest above their columns and sends ComputeScore; bomb chains, captions, freezes and tutorials
 * are coroutines started by SendMessage that share selected, path, touchLock, isPaused and the
 * timer fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class ControllerTimeTrialNew : MonoBehaviour 
{
	/// <summary>
	/// Length of the accelerometer history. It is also the FixedUpdate period of setPosition (every
	/// 50th tick), and, negated, the value written into every slot after a shake shuffle. That
	/// makes the sum start at 50 × -50 = -2500, so the next shake only counts once most of the
	/// window has been refilled with new readings.
	/// </summary>
	private const int axelBufferLength = 50;
	
	public GameObject bomb_chain;
	public GameObject bomb_explode;
	public GameObject combo_four_color;
	public GameObject combo_three_color;
	public GameObject combo_two_color;
	public GameObject combo_one_color;
	public GameObject dunder;
	public GameObject icy_enterance;
	public GameObject icy_exit;
	public GameObject shuffle_sound;
	public GameObject timer_sound;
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
	/// Second camera, given the same orthographic size as the main camera in Awake.
	/// </summary>
	public Camera colorFul;
	public GameObject IcyForegroundHUD;
	public GameObject IceForeground;
	public GameObject IceForegroundOnScreen;
	/// <summary>
	/// Seconds of timer freeze owed: each frozen tile cleared in a chain adds 3 and each frozen
	/// bomb victim adds 2. While it is above zero Update holds the clock, and the freeze ends once
	/// the seconds since EnteringFreezyTime reach it, so frozen tiles cleared during a freeze
	/// lengthen the current one.
	/// </summary>
	public int iceNumber = 0;
	
	/// <summary>
	/// Set on the first frame isStarted is seen, so startTime is taken once, when the countdown
	/// ends.
	/// </summary>
	private bool timeIsSet = false;
	/// <summary>
	/// Start of the current running stretch of the clock; reset on the first running frame after
	/// every stop.
	/// </summary>
	public DateTime startTime;
	/// <summary>
	/// Moment the current freeze began; Update compares the seconds since then with iceNumber.
	/// </summary>
	public DateTime EnteringFreezyTime;
	
	/// <summary>
	/// Loaded in Start and appended to the PlayerPrefs keys for high score and instruction flags,
	/// so each player number keeps separate records.
	/// </summary>
	public int playerNumber = 0;
	public string playerName = "";
	public tk2dTextMesh timerText;
	/// <summary>
	/// True while the clock is running a stretch that began at startTime, false while it is stopped
	/// for pause, freeze or an instruction. Update uses the false state to reset startTime on the
	/// first running frame after a stop.
	/// </summary>
	public bool paused = true;
	/// <summary>
	/// Total game time used so far: pausingTime plus the current running stretch.
	/// </summary>
	public TimeSpan passedTime = TimeSpan.FromSeconds(0);
	/// <summary>
	/// Time banked before the current running stretch; copied from passedTime on every stopped
	/// frame.
	/// </summary>
	public TimeSpan pausingTime = TimeSpan.FromSeconds(0);
	/// <summary>
	/// Length of the round; remaining time is dedicatedTime - passedTime, and each resolved chain
	/// has a 1 in 20 chance to add 3 seconds here.
	/// </summary>
	public TimeSpan dedicatedTime = TimeSpan.FromSeconds(60);
	
	public bool newGame = true;
	/// <summary>
	/// Destroyed when the resume button is pressed; null entries are skipped.
	/// </summary>
	public GameObject[] newSprite = new GameObject[3];
	public string[] playerNames = new string[3];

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
    /// <summary>
    /// Seen flag per instruction index used by instructionAnimate (0 to 12). Start replaces this
    /// array with the one stored for the player; it is written back every FixedUpdate and on pause,
    /// restart and exit.
    /// </summary>
    public bool[] playersInstructions = new bool[12];
    public bool hintNeed = true;
    /// <summary>
    /// Start of the current idle stretch for hints. Any touch resets it, and newDetectHintNeedon
    /// shows a hint once it is more than 5 seconds old.
    /// </summary>
    public DateTime hintDetectStartTime = DateTime.Now;
	/// <summary>
	/// Set by SplashCountDown after the countdown; input, the clock and hints do nothing until
	/// then.
	/// </summary>
	public bool isStarted = false;
	/// <summary>
	/// Stops input, the clock and Shuffle. Set by the pause menu, by the end of the round and by
	/// instructionAnimate.
	/// </summary>
	public bool isPaused = false;

    /// <summary>
    /// True while an instruction card is up; keeps the clock stopped and keeps menuFunctions from
    /// binding the pause menu buttons.
    /// </summary>
    public bool isInstruction = false;
    public bool instructionContinues = false;
    /// <summary>
    /// Held by instructionAnimate so only one card is shown at a time; later calls poll every 0.1
    /// seconds until it is released.
    /// </summary>
    public bool criticalRegion = false;

    /// <summary>
    /// Set when card 0 is shown; instructionAnimate then waits for a selection of 3 or more tiles
    /// before showing card 1.
    /// </summary>
    public bool instruction1waiting =false;
    /// <summary>
    /// Set when card 1 is shown; instructionAnimate then waits for the first closed segment in path
    /// before showing card 2.
    /// </summary>
    public bool instruction2waiting =false;

    public GameObject PauseButton;
    public GameObject pauseMenu;
    /// <summary>
    /// While set, Update skips menu binding, hints and input, and Shuffle does nothing.
    /// </summary>
    public bool isRestarting = false;
    /// <summary>
    /// Pause menu instance opened by the pause button, the Android back key or the end of the
    /// round; menuFunctions and the handlers find its buttons and labels by child index.
    /// </summary>
    private GameObject pauseMenuObject;

    public string levelString;
    public string h;

    /// <summary>
    /// Board lookup indexed [column, row], 0..6 by 0..7, filled by setPosition from raycasts. An
    /// entry keeps its last object until a later refresh hits a tile there, so read it through
    /// getDummy, which returns null for a missing or locked tile.
    /// </summary>
    public GameObject[,] dummies = new GameObject[7, 8];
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
    public GameObject encouragementEffect;

    /// <summary>
    /// Only the five plain prefabs are spawned at random; the bomb, linker and thunder prefabs
    /// appear when a chain earns them or when Shuffle rebuilds one.
    /// </summary>
    public Rigidbody squarB;
    public Rigidbody squarR;
    public Rigidbody squarG;
    public Rigidbody squarY;
    public Rigidbody squarP;
    public Rigidbody squarBomb;
    public Rigidbody squarLinker;
    public Rigidbody squarThunder;
    public Rigidbody touchcollider;
    /// <summary>
    /// Cells of the chain being drawn, in touch order, as boxed Vector2 (column, row). On release
    /// Update also appends blockaded and thunder-matched cells before clearing them all.
    /// </summary>
    public ArrayList selected = new ArrayList();
    /// <summary>
    /// The five plain prefabs; Random.Range(0, 5) picks one of indices 0 to 4 for every new random
    /// tile.
    /// </summary>
    private Rigidbody[] squars;
    /// <summary>
    /// Spawn position reused by Start, Shuffle and the respawn loops; Start and Shuffle put it back
    /// to startX, startY when they finish.
    /// </summary>
    private Vector3 axis;
    private int rand;

    /// <summary>
    /// Set while input is held and not locked; the release branch of Update resolves a chain only
    /// when it is set.
    /// </summary>
    public bool isPressed = false;
    /// <summary>
    /// Horizontal distance between columns: column c is at startX + c × xdistance, so column 6 sits
    /// at -0.76 + 1.512 = 0.752.
    /// </summary>
    public static float xdistance = 0.252f;
    /// <summary>
    /// Vertical distance between board rows: row r is at -0.8853594 + r × ydistance, so row 7 sits
    /// near 0.856.
    /// </summary>
    public static float ydistance = 0.2487881f;
    public static float startX = -0.76f;
    /// <summary>
    /// Height where new tiles spawn, above the board rows; respawned tiles in one column stack up
    /// from here 0.3 apart.
    /// </summary>
    public static float startY = 1.5f;
    /// <summary>
    /// Tiles respawned per column during one release, so each new tile spawns 0.3 above the last
    /// one in that column; zeroed after each release and replaced by Shuffle.
    /// </summary>
    public int[] colNo = new int[7];

    public bool blockadePossible = true;

    /// <summary>
    /// Cells that become linker tiles when the chain is released; the entry for the current segment
    /// is replaced or dropped as the segment grows or is undone.
    /// </summary>
    public ArrayList linkerSpecialDummy = new ArrayList();
    /// <summary>
    /// Cells that become bomb tiles on release, kept the same way as linkerSpecialDummy.
    /// </summary>
    public ArrayList bombSpecialDummy = new ArrayList();
    /// <summary>
    /// Colors registered by thunder tiles in the chain. On release every unselected tile of each
    /// listed color is added to the clear, except the linker and thunder prefabs' own colors.
    /// </summary>
    public ArrayList thunderColor = new ArrayList();
    /// <summary>
    /// Frozen flags and colors of the old board, kept in step by index while Shuffle rebuilds it;
    /// both lists are emptied by the rebuild.
    /// </summary>
    public ArrayList tempDummiesFrozen = new ArrayList();
    public ArrayList tempDummies = new ArrayList();

    /// <summary>
    /// Text summary of path, the segment count, the two pending-special flags and the bomb and
    /// linker counts, rebuilt every FixedUpdate.
    /// </summary>
    public string s;
    /// <summary>
    /// Lengths of the closed color segments of the current chain, in order; a segment closes when a
    /// new color is added after at least 3 tiles. addBombVictims borrows it for one entry, the
    /// victim count of a wave.
    /// </summary>
    public ArrayList path = new ArrayList();
    public GameObject CountDown;

    public tk2dTextMesh scoreText;
    public tk2dTextMesh encouragementText;
    public tk2dTextMesh HighScore;
    /// <summary>
    /// Setting Score also refreshes the label; ComputeScore writes the score field directly and
    /// updates the label itself.
    /// </summary>
    public int Score
    {
        get { return score; }
        set
        {
            score = value;
            scoreText.text = score.ToString();
            scoreText.Commit();
        }
    }
    public GUIStyle pauseMenuStyle;
    public bool isMusicMute;
    public bool isSfxMute;
    public string GameState = "Game is paused";
    /// <summary>
    /// Tile colors, matched with Equals, which needs all four channels to agree, so tile colors
    /// must carry alpha 0 like these.
    /// </summary>
    private Color Magenta = new Color(1, 0, 1, 0);
    private Color Blue = new Color(0, 0, 1, 0);
    private Color Green = new Color(0, 1, 0, 0);
    private Color Yellow = new Color(1, 1, 0, 0);
    private Color Red = new Color(1, 0, 0, 0);
    private Color White = new Color(1, 1, 1, 0);
    private Color Black = new Color(0, 0, 0, 0);
    private Color Pink = new Color(1, 0.5294118f, 0.5294118f, 0);
    /// <summary>
    /// Sliding window of the last 50 squared accelerometer magnitudes, oldest first, shifted one
    /// place every FixedUpdate.
    /// </summary>
    private float[] axelBuffer;
    /// <summary>
    /// Time of the last shake that passed the threshold; another shake shuffle needs 3 seconds
    /// after it.
    /// </summary>
    private DateTime lastShuffleTime;
    private int score = 0;

    /// <summary>
    /// Number of tiles in the current color segment. It goes to 0 when a segment is pushed to path,
    /// and can briefly reach -1 while an undo crosses a segment boundary.
    /// </summary>
    public int lastSelectedDummyColorNo = 0;
    public bool linkerIsSelected = false;
    /// <summary>
    /// True while the current segment has a pending cell in linkerSpecialDummy.
    /// </summary>
    private bool isInCurrentColor = false;
    /// <summary>
    /// True while the current segment has a pending cell in bombSpecialDummy.
    /// </summary>
    private bool isInCurrentBombColor = false;

    public GameObject hintSystem;

    /// <summary>
    /// Points gathered before ComputeScore adds them to score: 20 per tile pulled in by thunder,
    /// then the segment points; reset once ComputeScore resumes after its yield.
    /// </summary>
    public int additiveScore = 0;
    /// <summary>
    /// Set when a chain starts on a White tile; such a chain cannot grow and on release sets off
    /// addBombVictims instead of a normal clear.
    /// </summary>
    public bool firstIsBomb = false;
    private Vector2 satisfactionBarDimension;
    /// <summary>
    /// Blocks TouchPos while set: during a bomb chain and after a bomb selection is cancelled. The
    /// release branch of Update clears it, as does the end of addBombVictims.
    /// </summary>
    private bool touchLock = false;
    public int PreviousHS;
    public bool isFinished = false;
    public int counter = 0;
    private bool isInRed = false;
    /// <summary>
    /// FixedUpdate tick count; setPosition runs when it is a multiple of 50.
    /// </summary>
    private int setPosCounter = 0;
    /// <summary>
    /// True from the start to the end of a freeze; Update sends EnterFreezy once on each change.
    /// </summary>
    public bool isInFreezy = false;
    private bool shuffleLock = false;
    private Vector3 touchpoint;
    private RaycastHit touchHit;
    private Vector2 touchedCell;
    private Vector2 previousCell;
    /// <summary>
    /// Set when three thunder tiles are chained in a row, which registers all five plain colors at
    /// once; undoing that step rebuilds thunderColor from the earlier thunder tiles.
    /// </summary>
    private bool thunder3match = false;
    /// <summary>
    /// Fits the view to the screen: the orthographic size is height / width, at least 1.42. A 1080
    /// × 1920 portrait screen gives 1.78; a 768 × 1024 screen gives 1.33, which is raised to 1.42.
    /// </summary>
    private void Awake()
    {
        float ratio = (float)Screen.height / Screen.width;
        if (ratio < 1.42f)
        {
            ratio = 1.42f;
        }
        Camera.main.orthographicSize = ratio;
        colorFul.orthographicSize = ratio;
    }

    /// <summary>
    /// Applies the stored music setting, loads this player's records and fills the board, then
    /// starts the countdown. When no music key exists it is stored as on and the listener is left
    /// as it is.
    /// </summary>
    private void Start()
    {
        if (PlayerPrefs.HasKey("music"))
        {
            if (PlayerPrefs.GetInt("music") == 0)
            {
                AudioListener.pause = true;
                AudioListener.volume = 0;
            }
            else
            {
                AudioListener.pause = false;
                AudioListener.volume = 1;
            }
        }
        else
        {
            PlayerPrefs.SetInt("music", 1);
        }
        playerNumber = PlayerPrefs.GetInt("PlayersNumber");
        playerName = PlayerPrefs.GetString("PlayerName");
        // Instruction flags stored for this player number; this replaces the array from the field
        // initializer.
        playersInstructions = PlayerPrefsX.GetBoolArray("PlayersInstructions" + playerNumber);

        hintSystem = GameObject.Find("HintSystem");
        // This player's best score in this mode, shown at once and compared with score by
        // highScoreFunction.
        PreviousHS = PlayerPrefs.GetInt("TimeTrialModeHighScore" + playerNumber);
        HighScore.text = PreviousHS.ToString();
        HighScore.Commit();
        axelBuffer = new float[axelBufferLength];
        lastShuffleTime = DateTime.Now;
        squars = new Rigidbody[] { squarB, squarR, squarG, squarY, squarP,};
        axis.y = startY;
        axis.x = startX;
        axis.z = 0;
        // Spawns 8 rows of 7 tiles from startY upward in 0.38 steps; dummies stays empty until
        // setPosition finds the tiles at the board row heights.
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                rand = UnityEngine.Random.Range(0, 5);
                // Value 0 out of 0..9: a 1 in 10 chance that the tile gets an ice overlay parented
                // to it and is marked frozen.
                int iceRand = UnityEngine.Random.Range(0, 10);
                Rigidbody clone = Instantiate(squars[rand], axis, transform.rotation) as Rigidbody;
                if (iceRand == 0)
                {
                    Vector3 posIce = new Vector3(axis.x, axis.y, -1);
                    GameObject ice = Instantiate(IceForeground, posIce, transform.rotation) as GameObject;
                    ice.transform.parent = clone.transform;
                    clone.gameObject.GetComponent<colorID>().isFrozen = true;
                }
                axis.x += xdistance;
            }
            axis.y += 0.38f;
            axis.x = startX;
        }
        axis.y = startY;
        axis.x = startX;
        // SplashCountDown returns IEnumerator, so SendMessage runs it as a coroutine.
        gameObject.SendMessage("SplashCountDown");
    }

    /// <summary>
    /// Per physics tick: saves a new high score, rebuilds the summary text, refreshes dummies every
    /// 50th tick and tests for a shake. A shake is a window sum above 150 with 3 seconds since the
    /// last one. At rest each sample is about 1 g squared, so the sum sits near 50; 150 needs an
    /// average squared magnitude of 3, about 1.7 g.
    /// </summary>
    private void FixedUpdate()
    {
        highScoreFunction();
        s = string.Empty;
        for (int q = 0; q < path.Count; q++)
        {
            s += path[q] + "/";
        }
        s += lastSelectedDummyColorNo;
        s += "/ is in current color: " + isInCurrentColor;
        s += "/ is in current bomb color: " + isInCurrentBombColor;
        s += "/ no of bombs: " + bombSpecialDummy.Count;
        s += "/ no of linkers: " + linkerSpecialDummy.Count;
        // Ticks 0, 50, 100 and so on; with Unity's default 0.02 second physics step that is once a
        // second.
        if (setPosCounter % axelBufferLength == 0)
        {
            setPosition();
        }
        setPosCounter++;

        // Shift every sample one place toward the front, then append the newest at the end.
        for (int k = 1; k < axelBufferLength; k++)
        {
            axelBuffer[k - 1] = axelBuffer[k];
        }
        axelBuffer[axelBufferLength - 1] = Input.acceleration.sqrMagnitude;
        if (axelBuffer.Sum(x => x) > 150 && DateTime.Now - lastShuffleTime > TimeSpan.FromSeconds(3))
        {
            // Recorded even when Shuffle declines to run, so the 3 second gap still applies.
            lastShuffleTime = DateTime.Now;
            // Fill the window with -50 so the same shake cannot trigger again until the window is
            // mostly refilled.
            for (int k = 0; k < axelBufferLength; k++)
            {
                axelBuffer[k] = -axelBufferLength;
            }
            // Counts the shake as activity so no hint fires right after the shuffle.
            newDetectHintNeedoff();
            Shuffle();
        }

        PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber, playersInstructions);
    }

    /// <summary>
    /// Rearranges the existing tiles at random, keeping each tile's color and frozen state. It runs
    /// only when not restarting, not paused, not locked and when every cell holds a selectable
    /// tile. Colors and frozen flags go into two parallel lists in board order and the tiles are
    /// destroyed; each new slot then draws a random index and removes that entry from both lists,
    /// so every old tile is placed exactly once.
    /// </summary>
    public void Shuffle()
    {
        if (!isRestarting && !isPaused && !shuffleLock && allDummiesNotMoving())
        {
            shuffle_sound.GetComponent<AudioSource>().Play();
            for (int i = 0; i < 8; i++)
            {
                for (int h = 0; h < 7; h++)
                {

                    tempDummiesFrozen.Add(dummies[h, i].GetComponent<colorID>().isFrozen);
                    tempDummies.Add(dummies[h, i].GetComponent<colorID>().color);
                    Destroy(dummies[h, i]);
                }
            }
            // The new tiles are not in dummies yet; setPosition picks them up on a later refresh.
            colNo = new int[7];
            // New tiles start at the bottom board row height with rows ydistance + 0.05 apart;
            // iTween then pushes each one up by 2 to 4 units over a second.
            axis.y = -0.8853594f;
            axis.x = startX;
            axis.z = 0;
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    // Range(0, Count) excludes Count, so the draw is a valid index while entries
                    // remain.
                    int randomIndex = UnityEngine.Random.Range(0, tempDummies.Count);
                    Rigidbody chosen;
                    // Map a saved colour back to its prefab. Any colour other than the five plain
                    // ones, Black and White gets the linker prefab.
                    if (tempDummies[randomIndex].Equals(Red))
                    {
                        chosen = squarR;
                    }
                    else if (tempDummies[randomIndex].Equals(Green))
                    {
                        chosen = squarG;
                    }
                    else if (tempDummies[randomIndex].Equals(Yellow))
                    {
                        chosen = squarY;
                    }
                    else if (tempDummies[randomIndex].Equals(Blue))
                    {
                        chosen = squarB;
                    }
                    else if (tempDummies[randomIndex].Equals(Magenta))
                    {
                        chosen = squarP;
                    }
                    else if (tempDummies[randomIndex].Equals(Black))
                    {
                        chosen = squarThunder;
                    }
                    else if (tempDummies[randomIndex].Equals(White))
                    {
                        chosen = squarBomb;
                    }
                    else
                    {
                        chosen = squarLinker;
                    }
                    // The colors entry goes first, but the frozen flag is still read at
                    // randomIndex from its own list, so both come from the same old tile before
                    // the flag entry is removed too.
                    tempDummies.RemoveAt(randomIndex);
                    Rigidbody clone = Instantiate(chosen, axis, transform.rotation) as Rigidbody;
                    if ((bool)tempDummiesFrozen[randomIndex])
                    {
                        Vector3 posIce = new Vector3(axis.x, axis.y, -1);
                        GameObject ice = Instantiate(IceForeground, posIce, transform.rotation) as GameObject;
                        ice.transform.parent = clone.transform;
                        clone.gameObject.GetComponent<colorID>().isFrozen = true;
                    }
                    tempDummiesFrozen.RemoveAt(randomIndex);
                    iTween.MoveAdd(clone.gameObject, new Vector3(0f, UnityEngine.Random.Range(2f, 4f), 0.0f), 1f);
                    axis.x += xdistance;
                }
                axis.y += ydistance + 0.05f;
                axis.x = startX;
            }
            axis.y = startY;
            axis.x = startX;
        }
    }

    /// <summary>
    /// Returns true only when all 56 cells have a tile and getDummy returns it, meaning none has
    /// selectablitylock set; the first empty or locked cell gives false.
    /// </summary>
    public bool allDummiesNotMoving()
    {
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                Vector2 temp = new Vector2(i, j);
                if(dummies[i,j] == null)
                {
                    return false;
                }
                if(!getDummy(temp))
                {
                    return false;
                }
            }
        }
        return true;
    }


    #region Update Method
    /// <summary>
    /// Per frame: handles the Android back key, advances or holds the clock, starts and ends
    /// freezes, ends the round at zero, keeps the menu handlers bound, drives hints and handles
    /// input. While input is held TouchPos extends the chain; on the first frame after release a
    /// chain whose first cell is still live is resolved.
    /// </summary>
    private void Update()
    {
        // GetKey is true on every held frame; the isPaused check below keeps this to one pause
        // menu. The steps match ButtonPauseHandlerDelegate.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            highScoreFunction();
            if (!isPaused)
            {
                pauseMenuObject = Instantiate(pauseMenu) as GameObject;
                // The unmute child is shown when the listener is paused, so the menu offers the
                // button that turns sound back on.
                pauseMenuObject.transform.GetChild(4).GetChild(0).gameObject.active = AudioListener.pause;
                Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
                pauseMenuObject.transform.GetChild(8).GetComponent<tk2dTextMesh>().text = PreviousHS.ToString();
                pauseMenuObject.transform.GetChild(8).GetComponent<tk2dTextMesh>().Commit();
                StartCoroutine(scoreAnimate(pauseMenuObject.transform.GetChild(8).gameObject));
                // Score Reporter
                pauseMenuObject.transform.GetChild(9).GetComponent<tk2dTextMesh>().text = score.ToString();
                pauseMenuObject.transform.GetChild(9).GetComponent<tk2dTextMesh>().Commit();
                StartCoroutine(scoreAnimate(pauseMenuObject.transform.GetChild(9).gameObject));
                pPNum = 0;
                PlayerPrefsX.SetBoolArray("PlayersInstructions"+playerNumber, playersInstructions);

                Pause(true);

            }
        }

        // First running frame: startTime is taken once here.
        if (isStarted && !timeIsSet)
        {
            timeIsSet = true;
            startTime = DateTime.Now;
        }
        // While running, passedTime = pausingTime + (now - startTime). Every stopped frame banks
        // passedTime in pausingTime and sets paused to false, so the next running frame resets
        // startTime. Example: pausing with 20 seconds used banks 20; five seconds after resuming
        // passedTime is 25, however long the pause lasted.
        if (isStarted && !isPaused)
        {
            if (!paused)
            {
                startTime = DateTime.Now;
            }
            paused = true;
            passedTime = pausingTime + (DateTime.Now - startTime);
        }
        // Pause, freeze and instructions stop the clock. During a freeze isPaused is false, so
        // each frame restarts the stretch above and banks it at once, adding only the time within
        // the frame.
        if ((isPaused && paused) || iceNumber > 0 || isInstruction)
        {
            pausingTime = passedTime;
            paused = false;
        }
        // Start of a freeze: note when it began and send EnterFreezy once.
        if (iceNumber > 0 && !isInFreezy)
        {

            EnteringFreezyTime = DateTime.Now;
            isInFreezy = true;
            SendMessage("EnterFreezy", isInFreezy);
        }
        if (isInFreezy)
        {
            // The freeze lasts iceNumber seconds from EnteringFreezyTime, re-read each frame.
            // Setting paused to true keeps the startTime taken earlier this frame, so the clock
            // carries on from here.
            if ((DateTime.Now - EnteringFreezyTime).TotalSeconds >= iceNumber)
            {
                isInFreezy = false;
                iceNumber = 0;
                paused = true;
                SendMessage("EnterFreezy", isInFreezy);
            }
        }

        // Casting TotalSeconds to int truncates, so 10.9 seconds left reads as 10; the tick sound
        // starts below 11 seconds and restarts whenever it stops, until the round ends.
        if ((int)(dedicatedTime - passedTime).TotalSeconds <= 10 && !timer_sound.GetComponent<AudioSource>().isPlaying && !isFinished)
        {
            timer_sound.GetComponent<AudioSource>().Play();
        }
       
		 // The shown value truncates the same way: 0.4 seconds left shows 0.
		 timerText.text = ((int)(dedicatedTime - passedTime).TotalSeconds).ToString();
		 timerText.Commit();

		// Round over: open the pause menu as a results screen. isFinished stops this from
		// repeating and makes the resume button do nothing, leaving restart and back.
		if ((dedicatedTime - passedTime).CompareTo(TimeSpan.FromSeconds(0)) <= 0 && !isFinished && !isPaused)
		{
		    pauseMenuObject = Instantiate(pauseMenu) as GameObject;
		    pauseMenuObject.transform.GetChild(4).GetChild(0).gameObject.active = AudioListener.pause;

		    highScoreFunction();
		    isFinished = true;
		    timer_sound.GetComponent<AudioSource>().Stop();
		    isPaused = true;
		    Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
		    pauseMenuObject.transform.GetChild(8).GetComponent<tk2dTextMesh>().text = PreviousHS.ToString();
		    pauseMenuObject.transform.GetChild(8).GetComponent<tk2dTextMesh>().Commit();
		    StartCoroutine(scoreAnimate(pauseMenuObject.transform.GetChild(8).gameObject));
		    // Score Reporter
		    pauseMenuObject.transform.GetChild(9).GetComponent<tk2dTextMesh>().text = score.ToString();
		    pauseMenuObject.transform.GetChild(9).GetComponent<tk2dTextMesh>().Commit();
		    StartCoroutine(scoreAnimate(pauseMenuObject.transform.GetChild(9).gameObject));
		}
		// menuFunctions rebinds the menu buttons each frame. A touch counts as activity for hints;
		// otherwise newDetectHintNeedon may show one. While the pause menu is up menuFunctions has
		// just reset the idle time, so no hint shows behind it.
		if (!isRestarting)
        {
            menuFunctions();
            if (!isPaused && isStarted && (Input.touchCount > 0 || Input.GetMouseButton(0)))
            {
                newDetectHintNeedoff();
            }
            else
            {

                newDetectHintNeedon();
            }

            if (!isPaused && isStarted && (Input.touchCount > 0 || Input.GetMouseButton(0)))
            {
                // touchLock keeps input out during a bomb chain and after a cancelled bomb
                // selection, until release.
                if (!touchLock)
                {
                    TouchPos();
                    isPressed = true;
                }

            }
            else
            {
                if (isPressed)
                {
                    // Release: resolve the chain only if its first cell is still a live, unlocked
                    // tile.
                    if (selected.Count > 0 && getDummy((Vector2)selected[0]))
                    {
                        linkerIsSelected = false;
                        // Value 1 out of 0..19: a 1 in 20 chance of 3 extra seconds per resolved
                        // chain.
                        int bonusRand = UnityEngine.Random.Range(0, 20);
                        if (bonusRand == 1)
                        {
                            dedicatedTime = dedicatedTime.Add(TimeSpan.FromSeconds(3));
                        }
                        // Close the last segment into path when it has at least 3 tiles.
                        if (!touchLock)
                        {
                            if (lastSelectedDummyColorNo >= 3)
                            {
                                path.Add(lastSelectedDummyColorNo);
                            }

                        }

                        touchLock = false;
                        int t = selected.Count;
                        // A last segment under 3 tiles does not count: its cells are removed from
                        // the end of selected and any thunder colors they registered are dropped.
                        // Example: 5 cells with a last segment of 2 removes indices 4 and 3. A
                        // bomb chain is left as it is.
                        if (lastSelectedDummyColorNo < 3 && !firstIsBomb)
                        {
                            for (int i = t - 1; i > t - 1 - lastSelectedDummyColorNo; i--)
                            {
                                if (i >= 0)
                                {
                                    if (getDummy((Vector2)selected[i]).GetComponent<colorID>().isThunderSpecial)
                                    {
                                        thunderColor.Remove(getDummy((Vector2)selected[i]).GetComponent<colorID>().color);
                                    }
                                    getDummy((Vector2)selected[i]).GetComponent<colorID>().isSelected = false;
                                    selected.RemoveAt(i);
                                }
                            }
                        }
                        // Every frozen tile in the chain adds 3 seconds of freeze.
                        for (int i = 0; i < selected.Count; i++)
                        {
                            if (getDummy((Vector2)selected[i]).GetComponent<colorID>().isFrozen)
                            {
                                iceNumber += 3;
                            }
                        }
                        if (selected.Count > 0)
                        {
                            explosionSound.GetComponent<AudioSource>().Play();
                        }
                        // Combo sound by number of segments: 1, 2, 3, or 4 and more.
                        if (path.Count >= 4)
                        {
                            combo_four_color.GetComponent<AudioSource>().Play();
                        }
                        else if (path.Count == 3)
                        {
                            combo_three_color.GetComponent<AudioSource>().Play();
                        }
                        else if (path.Count == 2)
                        {
                            combo_two_color.GetComponent<AudioSource>().Play();
                        }
                        else if (path.Count == 1)
                        {
                            combo_one_color.GetComponent<AudioSource>().Play();
                        }


                        // Blockade: an interior tile (columns 1 to 5, rows 1 to 6) that is not
                        // selected but has a selected tile somewhere to its left, right, below and
                        // above is cleared too. Added cells are not marked selected, so they do
                        // not help blockade other cells.
                        for (int i = 1; i < 6; i++)
                        {
                            for (int j = 1; j < 7; j++)
                            {
                                Vector2 temp = new Vector2(i, j);
                                if (getDummy(temp) && !getDummy(temp).GetComponent<colorID>().isSelected)
                                {
                                    if (isBlockaded(temp))
                                    {
                                        selected.Add(temp);
                                    }
                                }
                            }
                        }

                        // Bomb chain: clear the selection, trigger the bomb and hand over to
                        // addBombVictims, which destroys the bomb and its neighbours in waves.
                        if (firstIsBomb)
                        {
                            Vector2 temp = (Vector2)selected[0];
                            selected.Clear();
                            getDummy(temp).GetComponent<colorID>().isSelected = false;
                            getDummy(temp).GetComponent<colorID>().isTriggered = true;
                            getDummy(temp).SendMessage("triggerEffect");
                            gameObject.SendMessage("addBombVictims");
                        }

                        firstIsBomb = false;
                        // (10, 10) lies outside the board and stands for no thunder tile made.
                        Vector2 bombUsedVec = new Vector2(10, 10);
                        // Three or more segments earn a thunder tile in place of the last selected
                        // cell, placed at that cell's board position. The cell leaves selected and
                        // is skipped by the bomb and linker conversions below.
                        if (path.Count >= 3)
                        {
                            Vector3 pos = new Vector3(startX + xdistance * ((Vector2)selected[selected.Count - 1]).x, -0.8853594f + ydistance * ((Vector2)selected[selected.Count - 1]).y, 0);
                            Destroy(getDummy((Vector2)selected[selected.Count - 1]));
                            Instantiate(squarThunder, pos, transform.rotation);
                            bombUsedVec = (Vector2)selected[selected.Count - 1];
                            selected.RemoveAt(selected.Count - 1);
                            if (!playersInstructions[8])
                            {
                                gameObject.SendMessage("instructionAnimate", 8);
                            }

                        }
                        lastSelectedDummyColorNo = 0;
                        // Thunder: every still unselected tile of each registered color joins the
                        // clear for 20 points each; the linker and thunder prefabs' own colors are
                        // skipped.
                        for (int g1 = 0; g1 < thunderColor.Count; g1++)
                        {
                            if (!(thunderColor[g1].Equals(squarLinker.GetComponent<colorID>().color) || thunderColor[g1].Equals(squarThunder.GetComponent<colorID>().color)))
                            {
                                for (int g2 = 0; g2 < 7; g2++)
                                {
                                    for (int g3 = 0; g3 < 8; g3++)
                                    {
                                        if (dummies[g2, g3] != null && dummies[g2, g3].GetComponent<colorID>().color.Equals(thunderColor[g1]))
                                        {
                                            if (!dummies[g2, g3].GetComponent<colorID>().isSelected)
                                            {
                                                Vector2 temp = new Vector2();
                                                temp.x = dummies[g2, g3].GetComponent<colorID>().col;
                                                temp.y = dummies[g2, g3].GetComponent<colorID>().row;
                                                selected.Add(temp);
                                                additiveScore += 20;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        thunderColor.Clear();
                        thunder3match = false;
                        // Each pending bomb cell is taken out of the clear and replaced by a new
                        // bomb tile, unless it became the thunder tile.
                        for (int x = 0; x < bombSpecialDummy.Count; x++)
                        {
                            Vector2 bomb = new Vector2();
                            bomb = (Vector2)bombSpecialDummy[x];
                            if (!bombUsedVec.Equals(bomb))
                            {
                                selected.Remove(bomb);
                                Vector3 posi;
                                posi.y = -0.8853594f + ydistance * (int)bomb.y;
                                posi.x = startX + xdistance * (int)bomb.x;
                                posi.z = 0;
                                Destroy(getDummy(bomb));
                                Instantiate(squarBomb, posi, transform.rotation);
                                if (!playersInstructions[6])
                                {
                                    gameObject.SendMessage("instructionAnimate", 6);
                                }
                            }

                        }
                        bombSpecialDummy.Clear();
                        isInCurrentBombColor = false;

                        // Pending linker cells are handled the same way, becoming linker tiles.
                        for (int f = 0; f < linkerSpecialDummy.Count; f++)
                        {
                            Vector2 linker = new Vector2();
                            linker = (Vector2)linkerSpecialDummy[f];
                            if (!bombUsedVec.Equals(linker))
                            {
                                selected.Remove(linker);
                                Vector3 posi;
                                posi.y = -0.8853594f + ydistance * (int)linker.y;
                                posi.x = startX + xdistance * (int)linker.x;
                                posi.z = 0;
                                Destroy(getDummy(linker));
                                Instantiate(squarLinker, posi, transform.rotation);
                                if (!playersInstructions[4])
                                {
                                    gameObject.SendMessage("instructionAnimate", 4);
                                }

                            }

                        }

                        linkerSpecialDummy.Clear();
                        isInCurrentColor = false;

                        // Everything left in selected is destroyed under an explosion tinted with
                        // its color at 0.7 alpha and replaced by a random plain tile above its
                        // column, with the 1 in 10 ice chance. Example: three cleared tiles in
                        // column 2 spawn at heights 1.5, 1.8 and 2.1.
                        t = selected.Count;

                        for (int m = 0; m < t; m++)
                        {

                            Vector2 temp = new Vector2();
                            temp = (Vector2)selected[m];
                            GameObject explosionTemp = explosionSmallEffect;
                            GameObject explosionObject = Instantiate(explosionTemp, getDummy(temp).transform.position, transform.rotation) as GameObject;
                            explosionObject.GetComponent<tk2dSprite>().color = new Color(getDummy(temp).GetComponent<colorID>().color.r, getDummy(temp).GetComponent<colorID>().color.g, getDummy(temp).GetComponent<colorID>().color.b, 0.7f);
                            Destroy(getDummy(temp));
                            rand = UnityEngine.Random.Range(0, 5);
                            axis.y = startY + 0.3f * colNo[(int)temp.x];
                            axis.x = startX + xdistance * (int)temp.x;
                            axis.z = 0;
                            Rigidbody clone = Instantiate(squars[rand], axis, transform.rotation) as Rigidbody;
                            int iceRand = UnityEngine.Random.Range(0, 10);
                            if (iceRand == 0)
                            {
                                Vector3 posIce = new Vector3(axis.x, axis.y, -1);
                                GameObject ice = Instantiate(IceForeground, posIce, transform.rotation) as GameObject;
                                ice.transform.parent = clone.transform;
                                clone.gameObject.GetComponent<colorID>().isFrozen = true;
                            }
                            colNo[(int)temp.x]++;
                            axis.x += xdistance;

                        }
                        if (dunder.GetComponent<AudioSource>().isPlaying)
                        {
                            dunder.GetComponent<AudioSource>().Stop();
                        }
                        selected.Clear();
                        // ComputeScore runs up to its first yield inside SendMessage, so it reads
                        // path, and starts ComputeEncouragementText which copies path, before the
                        // Clear below.
                        SendMessage("ComputeScore", path);
                        path.Clear();

                        isPressed = false;
                        for (int i = 0; i < 7; i++)
                        {
                            colNo[i] = 0;
                        }
                    }
                    // Also clears the lock after a cancelled bomb selection, where nothing was
                    // resolved.
                    touchLock = false;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Explodes triggered bombs in waves one second apart while holding touchLock. Each wave clears
    /// every triggered bomb and its 3 × 3 neighbourhood except other bombs, which are triggered
    /// instead and go off in the next wave; the loop ends when a scan finds no triggered tile. Each
    /// wave is scored as one segment of its victim count. Example: a lone bomb with 8 plain
    /// neighbours clears 9 tiles and scores 50 + (9 - 3) × 20 = 170.
    /// </summary>
    private IEnumerator addBombVictims()
    {
        
        touchLock = true;
        ArrayList bombVictims = new ArrayList();
        ArrayList triggeredBombs = new ArrayList();
        while (true)
        {
            // Set again each wave, since the release branch of Update clears touchLock.
            touchLock = true;
            triggeredBombs.Clear();
            bombVictims.Clear();
            for (int i = 0; i < 7; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    Vector2 temp = new Vector2(i, j);
                    if (getDummy(temp) && getDummy(temp).GetComponent<colorID>().isTriggered)
                    {
                        triggeredBombs.Add(getDummy(temp));
                    }
                }
            }
            if (triggeredBombs.Count == 0)
            {
                break;
            }
            for (int i = 0; i < triggeredBombs.Count; i++)
            {
                // The center bomb is a victim itself; getDummy returns null for neighbours off the
                // board, so edges need no extra checks.
                Vector2 center = new Vector2((int)((GameObject)triggeredBombs[i]).GetComponent<colorID>().col, (int)((GameObject)triggeredBombs[i]).GetComponent<colorID>().row);
                bombVictims.Add(center);
                for (int h = (int)center.x - 1; h <= (int)center.x + 1; h++)
                {
                    for (int k = (int)center.y - 1; k <= (int)center.y + 1; k++)
                    {
                        Vector2 tempB = new Vector2(h, k);
                        if (getDummy(tempB))
                        {
                            if (getDummy(tempB).GetComponent<colorID>().isBomb)
                            {
                                getDummy(tempB).GetComponent<colorID>().isTriggered = true;
                                getDummy(tempB).SendMessage("triggerEffect");
                                bomb_explode.GetComponent<AudioSource>().Play();
                                // Every bomb in the neighbourhood plays the explode sound; only
                                // neighbours, not the center, add the chain sound.
                                if (!tempB.Equals(center))
                                {
                                    bomb_chain.GetComponent<AudioSource>().Play();
                                }
                            }
                            // Plain neighbours are cleared once even where two bombs overlap;
                            // frozen ones add 2 seconds of freeze.
                            if (!bombVictims.Contains(tempB))
                            {
                                if (!getDummy(tempB).GetComponent<colorID>().isBomb)
                                {
                                    bombVictims.Add(tempB);
                                    if (getDummy(tempB).GetComponent<colorID>().isFrozen)
                                    {
                                        iceNumber += 2;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            gameObject.SendMessage("shakeCamera");
            int t = bombVictims.Count;
            // Per-column spawn counts for this wave, stacking new tiles 0.3 apart above each
            // column; these respawns get no ice.
            int[] colNoB = new int[7];
            for (int m = 0; m < t; m++)
            {
                Vector2 temp;
                temp = new Vector2();
                temp = (Vector2)bombVictims[m];
                GameObject explosionTemp = explosionSmallEffect;
                GameObject explosionObject = Instantiate(explosionTemp, getDummy(temp).transform.position, transform.rotation) as GameObject;
                explosionObject.GetComponent<tk2dSprite>().color = new Color(getDummy(temp).GetComponent<colorID>().color.r, getDummy(temp).GetComponent<colorID>().color.g, getDummy(temp).GetComponent<colorID>().color.b, 0.7f);
                Destroy(getDummy(temp));
                explosionSound.GetComponent<AudioSource>().Play();
                rand = UnityEngine.Random.Range(0, 5);
                axis.y = startY + 0.3f * colNoB[(int)temp.x];
                axis.x = startX + xdistance * (int)temp.x;
                axis.z = 0;

                Instantiate(squars[rand], axis, transform.rotation);


                colNoB[(int)temp.x]++;
                axis.x += xdistance;
            }


            // path is borrowed for one entry so ComputeScore scores the wave as a single segment,
            // then cleared.
            path.Add(bombVictims.Count);
            SendMessage("ComputeScore", path);
            path.Clear();

            // The next scan runs one second later and only sees tiles listed in dummies, which
            // setPosition refreshes from the board.
            yield return new WaitForSeconds(1f);
        }
        touchLock = false;
    }

    /// <summary>
    /// Scores a chain from its segment lengths: a segment of length L at position i (from 0) is
    /// worth (50 + (L - 3) × 20) × (i + 1). Example: segments 3 then 5 give 50 + 90 × 2 = 230. The
    /// total joins additiveScore, which may already hold thunder points, and all of it goes into
    /// score. The label shakes by additiveScore / 10 / 10 with the first division in integers, so
    /// 230 gives 2.3.
    /// </summary>
    private IEnumerator ComputeScore(ArrayList path)
    {

        for (int i = 0; i < path.Count; i++)
        {
            int tempScore = 0;
            int temppath = (int)path[i];
            tempScore += 50;
            temppath -= 3;
            tempScore += (temppath) * 20;
            tempScore *= (i + 1);
            additiveScore += tempScore;
        }
        score += additiveScore;
        SendMessage("ComputeEncouragementText");
        scoreText.text = score.ToString();
        scoreText.Commit();
        iTween.ShakeScale(scoreText.gameObject, new Vector3(additiveScore / 10 / 10f, additiveScore / 10 / 10f, additiveScore / 10 / 10f), 0.2f);
        // additiveScore is reset only after the yield, once the shake has read it.
        yield return new WaitForSeconds(0);
        additiveScore = 0;
    }

    /// <summary>
    /// Shows a caption and voice for each segment of 4 to 13 tiles, then a combo caption when the
    /// chain has two or more segments. path is copied first because this runs inside SendMessage
    /// from ComputeScore, and the caller clears path as soon as control comes back at the first
    /// yield.
    /// </summary>
    private IEnumerator ComputeEncouragementText()
    {
        ArrayList pathEn = new ArrayList();
        for (int i = 0; i < path.Count; i++)
        {
            pathEn.Add((int)path[i]);
        }
        for (int i = 0; i < pathEn.Count; i++)
        {
            switch ((int)pathEn[i])
            {
                case 4:
                    SendMessage("DisplayEncouragementText", dominating);
                    s_dominating.GetComponent<AudioSource>().Play();
                    break;
                case 5:
                    SendMessage("DisplayEncouragementText", megamatch);
                    s_mega.GetComponent<AudioSource>().Play();
                    break;
                case 6:
                    SendMessage("DisplayEncouragementText", unstoppable);
                    s_unstoppable.GetComponent<AudioSource>().Play();
                    break;
                case 7:
                    SendMessage("DisplayEncouragementText", wickedmatch);
                    s_wicked.GetComponent<AudioSource>().Play();
                    break;
                case 8:
                    SendMessage("DisplayEncouragementText", monstermatch);
                    s_monster.GetComponent<AudioSource>().Play();
                    break;
                case 9:
                    SendMessage("DisplayEncouragementText", godlike);
                    s_godlike.GetComponent<AudioSource>().Play();
                    break;
                case 10:
                case 11:
                case 12:
                case 13:
                    SendMessage("DisplayEncouragementText", beyondgodlike);
                    s_beyond.GetComponent<AudioSource>().Play();
                    break;
            }
            // Every segment over 3 tiles waits 0.4 seconds, including one over 13 that has no
            // caption.
            if ((int)pathEn[i] > 3)
            {
                yield return new WaitForSeconds(0.4f);
            }
        }
        // Combo label by segment count: 2 is double, 3 triple, 4 ultra, 5 or more ownage.
        if (pathEn.Count > 1)
        {
            GameObject[] comboTexs = { doublecombo, triplecombo, ultracombo, ownage, ownage, ownage, ownage, ownage, ownage };
            SendMessage("DisplayEncouragementText", comboTexs[Math.Min(pathEn.Count - 2, comboTexs.Length - 1)]);
        }

        pathEn.Clear();
    }

    /// <summary>
    /// Spawns the effect and the caption, waits 28 / 30 / 2 ≈ 0.47 seconds, then shrinks the
    /// caption to 0.2 scale over 0.3 seconds and destroys it 0.2 seconds into that shrink.
    /// </summary>
    private IEnumerator DisplayEncouragementText(GameObject tempText)
    {
        Instantiate(encouragementEffect);
        GameObject encTxt = Instantiate(tempText) as GameObject;
        yield return new WaitForSeconds((28f / 30f) / 2f);
        iTween.ScaleTo(encTxt.gameObject, new Vector3(0.2f, 0.2f, 1f), 0.3f);
        yield return new WaitForSeconds(0.2f);
        Destroy(encTxt);
    }

    /// <summary>
    /// Rebuilds dummies from the scene: for each board cell it linecasts from z = -1 to z = 1
    /// through the cell centre, and on a tile tagged dummy it stores the tile and writes its column
    /// and row into colorID. Cells with no hit keep their old entry. Row r is at r × ydistance -
    /// 0.8853626 and column c at c × xdistance + startX, so the probe for (0, 0) is at (-0.76,
    /// -0.885).
    /// </summary>
    private void setPosition()
    {
        Vector3 pos = new Vector3();
        pos.z = -1;
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                pos.x = j * xdistance + startX;
                pos.y = i * ydistance - 0.8853626f;
                RaycastHit hit;
                if (Physics.Linecast(pos, new Vector3(pos.x, pos.y, 1), out hit) && hit.transform.tag == "dummy")
                {
                    (hit.transform).gameObject.GetComponent<colorID>().col = j;
                    (hit.transform).gameObject.GetComponent<colorID>().row = i;
                    dummies[j, i] = (hit.transform).gameObject;
                }
            }
        }
    }

    /// <summary>
    /// Turns the first touch, or the mouse when there is no touch, into a world point and linecasts
    /// through z; a hit tile that is tagged dummy, is not PauseButton and is not locked goes to
    /// Coditions.
    /// </summary>
    private void TouchPos()
    {

        if (Input.touchCount > 0)
        {
            touchpoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
        }
        else
        {
            touchpoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Physics.Linecast(touchpoint, new Vector3(touchpoint.x, touchpoint.y, 1), out touchHit) && touchHit.transform.gameObject.tag == "dummy" && !touchHit.transform.gameObject.Equals(PauseButton) && !touchHit.transform.gameObject.GetComponent<colorID>().selectablitylock)
        {
          Coditions(touchHit.transform.gameObject);
        }
    }


    /// <summary>
    /// Applies one touched tile to the chain. An empty chain starts with it. Otherwise an
    /// orthogonally adjacent tile either undoes the last step, when it is the second-to-last tile,
    /// or extends the chain when the colors match, a linker is on either side, or the current
    /// segment already has 3 tiles. Black and Pink tiles take on a neighbour's color, and Black
    /// also registers a thunder color. Touching any other tile while a bomb chain is open cancels
    /// it.
    /// </summary>
    private void Coditions(GameObject hit)
    {
        // Column and row come from colorID, as written by setPosition.
        touchedCell.x = hit.GetComponent<colorID>().col;
        touchedCell.y = hit.GetComponent<colorID>().row;
        if (selected.Count == 0)
        {
            // A new chain: segment count 1 with this tile; starting on a White tile makes it a
            // bomb chain that cannot grow.
            lastSelectedDummyColorNo = 0;
            selected.Add(touchedCell);
            hit.SendMessage("highlightOn");
            hit.SendMessage("highlightAnimation");
            lastSelectedDummyColorNo++;
			if(getDummy(touchedCell).GetComponent<colorID>().color.Equals(White))
		   {
			 firstIsBomb = true;  
		   }
            else 
            {sel1.GetComponent<AudioSource>().Play();}
			
        }
        else if (!firstIsBomb)
        {
            // Adjacent means one step left, right, up or down from the last selected cell;
            // diagonals and farther tiles are ignored.
            previousCell = (Vector2)selected[selected.Count - 1];
            if (((previousCell.x == (touchedCell.x + 1) || previousCell.x == (touchedCell.x - 1)) && previousCell.y == touchedCell.y) || (previousCell.x == (touchedCell.x) && (previousCell.y == (touchedCell.y + 1) || previousCell.y == (touchedCell.y - 1))))
            {
                // Undo: the touched tile is the one before the last. Both it and the last tile are
                // unselected and removed and the count drops by 2; the touched tile then goes
                // through the extension code below, which adds it back when it still qualifies,
                // for a net step back of one.
                if (getDummy(touchedCell).GetComponent<colorID>().isSelected && getDummy(touchedCell).Equals(getDummy((Vector2)selected[selected.Count - 2])))
                {
                    bool popPath = false;
                    // Undoing off a thunder tile: after a three-thunder match, thunderColor is
                    // rebuilt from thunder tiles earlier than the last three; otherwise the tile's
                    // color is dropped unless an earlier selected thunder tile has the same color.
                    if (getDummy(previousCell).GetComponent<colorID>().isThunderSpecial)
                    {
                        if (thunder3match)
                        {
                            if (getDummy(touchedCell).GetComponent<colorID>().isThunderSpecial && getDummy((Vector2)selected[selected.Count - 3]).GetComponent<colorID>().isThunderSpecial)
                            {
                                thunder3match = false;
                                thunderColor.Clear();
                                if (selected.Count > 3)
                                {
                                    for (int i = 0; i < selected.Count - 3; i++)
                                    {
                                        if (getDummy((Vector2)selected[i]).GetComponent<colorID>().isThunderSpecial)
                                        {
                                            thunderColor.Add(getDummy((Vector2)selected[i]).GetComponent<colorID>().color);
                                        }
                                    }
                                }

                            }
                        }
                        else
                        {
                            bool found = false;
                            for (int k = 0; k < selected.Count - 1; k++)
                            {
                                if (getDummy((Vector2)selected[k]).GetComponent<colorID>().isThunderSpecial)
                                {
                                    if (getDummy(previousCell).GetComponent<colorID>().color.Equals(getDummy((Vector2)selected[k]).GetComponent<colorID>().color))
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                            if (!found)
                            {
                                thunderColor.Remove(getDummy(previousCell).GetComponent<colorID>().color);
                            }
                        }
                    }

                    getDummy((Vector2)selected[selected.Count - 1]).GetComponent<colorID>().isSelected = false;
                    selected.RemoveAt(selected.Count - 1);

                    getDummy((Vector2)selected[selected.Count - 1]).GetComponent<colorID>().isSelected = false;
                    selected.RemoveAt(selected.Count - 1);

                    if (selected.Count >= 1)
                    {
                        previousCell = (Vector2)selected[selected.Count - 1];
                        lastSelectedDummyColorNo -= 2;
                    }
                    else if (selected.Count == 0)
                    {
                        lastSelectedDummyColorNo -= 2;
                    }



                    // If the undo crossed a segment boundary (count now 0 or -1), the last segment
                    // is popped from path and its length folded back in. Example: path [4] and a
                    // new segment of 1: the count goes to -1, becomes 4 - 1 = 3, and adding the
                    // touched tile back makes 4.
                    if (path.Count > 0)
                    {
                        if (lastSelectedDummyColorNo == 0 || lastSelectedDummyColorNo == -1)
                        {
                            lastSelectedDummyColorNo = (int)path[path.Count - 1] + lastSelectedDummyColorNo;
                            path.RemoveAt(path.Count - 1);
                            popPath = true;
                            // After a pop, restore which special cell the segment had earned: 6 or
                            // more tiles with no linker among them means a pending bomb, 5 a
                            // pending linker, 4 neither.
                            if (lastSelectedDummyColorNo >= 6)
                            {
                                bool linkerExist = false;
                                for (int i = selected.Count - lastSelectedDummyColorNo; i < selected.Count; i++)
                                {
                                    if (getDummy((Vector2)selected[i]).GetComponent<colorID>().isLinker)
                                    {
                                        linkerExist = true;
                                        break;
                                    }
                                }
                                if (!linkerExist)
                                {
                                    isInCurrentBombColor = true;
                                    isInCurrentColor = false;
                                }
                            }
                            else if (lastSelectedDummyColorNo == 5)
                            {
                                isInCurrentColor = true;
                                isInCurrentBombColor = false;
                            }
                            else if (lastSelectedDummyColorNo == 4)
                            {
                                isInCurrentColor = false;
                                isInCurrentBombColor = false;
                            }
                        }
                    }
                    // A segment left at 5 tiles counts as holding a pending linker when one of its
                    // tiles is a linker, otherwise a pending bomb.
                    if (lastSelectedDummyColorNo == 5)
                    {
                        bool linkerExist = false;
                        for (int i = selected.Count - 1; i >= selected.Count - lastSelectedDummyColorNo; i--)
                        {
                            if (getDummy((Vector2)selected[i]).GetComponent<colorID>().isLinker)
                            {
                                linkerExist = true;
                                break;
                            }
                        }
                        if (linkerExist)
                        {
                            isInCurrentColor = true;
                            isInCurrentBombColor = false;
                        }
                        else
                        {
                            isInCurrentColor = false;
                            isInCurrentBombColor = true;
                        }
                        linkerIsSelected = linkerExist;

                    }

                    // Without a pop, dropping back to 4 tiles with no linker in the segment gives
                    // up the last pending bomb and puts a pending linker on the new last cell;
                    // with a pop, a 4-tile segment gives up its pending linker.
                    if (!popPath)
                    {
                        if (lastSelectedDummyColorNo == 4)
                        {
                            bool linkerExist = false;
                            for (int i = selected.Count - 1; i >= selected.Count - lastSelectedDummyColorNo; i--)
                            {
                                if (getDummy((Vector2)selected[i]).GetComponent<colorID>().isLinker)
                                {
                                    linkerExist = true;
                                    break;
                                }
                            }
                            if (!linkerExist)
                            {
                                if (bombSpecialDummy.Count > 0)
                                {
                                    bombSpecialDummy.RemoveAt(bombSpecialDummy.Count - 1);
                                }
                                isInCurrentBombColor = false;
                                isInCurrentColor = true;
                                linkerSpecialDummy.Add(previousCell);
                            }
                            linkerIsSelected = linkerExist;
                        }
                    }

                    else
                    {
                        if (lastSelectedDummyColorNo == 4)
                        {
                            isInCurrentColor = false;
                            if (linkerSpecialDummy.Count > 0)
                            {
                                linkerSpecialDummy.RemoveAt(linkerSpecialDummy.Count - 1);
                            }
                        }
                    }
                    // Dropping to 3 tiles without a pop gives up the pending linker.
                    if (!popPath && lastSelectedDummyColorNo == 3)
                    {
                        isInCurrentColor = false;
                        if (linkerSpecialDummy.Count > 0)
                        {
                            linkerSpecialDummy.RemoveAt(linkerSpecialDummy.Count - 1);
                        }
                    }

                    // Under 4 tiles, linkerIsSelected just reflects whether the segment holds a
                    // linker tile.
                    if (lastSelectedDummyColorNo < 4)
                    {
                        bool linkerExist = false;
                        for (int i = selected.Count - 1; i >= selected.Count - lastSelectedDummyColorNo; i--)
                        {
                            if (getDummy((Vector2)selected[i]).GetComponent<colorID>().isLinker)
                            {
                                linkerExist = true;
                                break;
                            }
                        }
                        linkerIsSelected = linkerExist;
                    }




                }





                // Black and Pink are checked before sameColor below, since they change colors
                // first.
                bool isBlack = getDummy(touchedCell).GetComponent<colorID>().color.Equals(Black);
                bool previousIsBlack = getDummy(previousCell).GetComponent<colorID>().color.Equals(Black);
                bool isPink = getDummy(touchedCell).GetComponent<colorID>().color.Equals(Pink);
                bool previousIsPink = getDummy(previousCell).GetComponent<colorID>().color.Equals(Pink);
                if (isBlack || previousIsBlack || isPink || previousIsPink)
                {
                    // Three Black tiles in a row, the one two back being a thunder tile, register
                    // all five plain colors and light every tile.
                    if (isBlack && previousIsBlack && selected.Count >= 2 && getDummy((Vector2)selected[selected.Count - 2]).GetComponent<colorID>().isThunderSpecial)
                    {
                        thunderColor.Add(Red);
                        thunderColor.Add(Magenta);
                        thunderColor.Add(Green);
                        thunderColor.Add(Blue);
                        thunderColor.Add(Yellow);
                        thunder3match = true;
                        for (int i = 0; i < 7; i++)
                        {
                            for (int j = 0; j < 8; j++)
                            {
                                getDummy(new Vector2(i, j)).SendMessage("thunderEffectOn");
                            }
                        }
                    }

                    // A touched Black or Pink tile takes the previous tile's color so it continues
                    // the segment; a Black one also registers that color as a thunder color, plays
                    // dunder and lights the unselected tiles of that color, once per color.
                    if (isBlack || isPink)
                    {
                        if (lastSelectedDummyColorNo > 0)
                        {
                            getDummy(touchedCell).GetComponent<colorID>().color = getDummy(previousCell).GetComponent<colorID>().color;
                            if (isBlack)
                            {
                                if (!thunderColor.Contains(getDummy(touchedCell).GetComponent<colorID>().color))
                                {
                                    thunderColor.Add(getDummy(touchedCell).GetComponent<colorID>().color);
                                    dunder.GetComponent<AudioSource>().Play();
                                    for (int i = 0; i < 7; i++)
                                    {
                                        for (int j = 0; j < 8; j++)
                                        {
                                            if (dummies[i, j].GetComponent<colorID>().color.Equals(getDummy(touchedCell).GetComponent<colorID>().color))
                                            {
                                                if (!dummies[i, j].GetComponent<colorID>().isSelected)
                                                {
                                                    dummies[i, j].SendMessage("thunderEffectOn");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // When the previous tile is Black or Pink, every selected tile is recolored to
                    // the touched tile's color, so a chain opened on one of them adopts the first
                    // real color; a Black previous tile registers that color too.
                    if (previousIsBlack || previousIsPink)
                    {
                        for (int i = 0; i < selected.Count; i++)
                        {
                            getDummy((Vector2)selected[i]).GetComponent<colorID>().color = getDummy(touchedCell).GetComponent<colorID>().color;
                        }
                        if (previousIsBlack)
                        {
                            if (!thunderColor.Contains(getDummy(touchedCell).GetComponent<colorID>().color))
                            {
                                thunderColor.Add(getDummy(touchedCell).GetComponent<colorID>().color);
                                for (int i = 0; i < 7; i++)
                                {
                                    for (int j = 0; j < 8; j++)
                                    {
                                        if (dummies[i, j].GetComponent<colorID>().color.Equals(getDummy(touchedCell).GetComponent<colorID>().color))
                                        {
                                            if (!dummies[i, j].GetComponent<colorID>().isSelected)
                                            {
                                                dummies[i, j].SendMessage("thunderEffectOn");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Compared after the recoloring above, so Black and Pink tiles match.
                bool sameColor = getDummy(touchedCell).GetComponent<colorID>().color.Equals(getDummy(previousCell).GetComponent<colorID>().color);



                // Bomb tiles can only start a chain, never extend one.
                if (!getDummy(touchedCell).GetComponent<colorID>().isBomb)
                {
                    // Accept the tile when either end is a linker, the colors match, or the
                    // current segment already has 3 tiles, which allows a color change.
                    if (getDummy(touchedCell).GetComponent<colorID>().isLinker
                        || getDummy(previousCell).GetComponent<colorID>().isLinker
                        || sameColor || lastSelectedDummyColorNo >= 3)
                    {
                        if (getDummy(touchedCell).GetComponent<colorID>().isLinker)
                        {
                            linkerIsSelected = true;
                        }
                        bool isLinker = getDummy(touchedCell).GetComponent<colorID>().isLinker;
                        bool previousIsLinker = getDummy(previousCell).GetComponent<colorID>().isLinker;
                        // A color change: push the finished segment to path and start a new one.
                        // Example: after three Red tiles an adjacent Blue pushes 3 and the count
                        // restarts at 0, then becomes 1 once Blue is added.
                        if (!sameColor && !isLinker && !previousIsLinker)
                        {
                            path.Add(lastSelectedDummyColorNo);
                            lastSelectedDummyColorNo = 0;
                            linkerIsSelected = false;
                            isInCurrentBombColor = false;
                            isInCurrentColor = false;
                        }
                        else
                        {
                            // Special cells are decided before this tile is counted. Adding the
                            // 6th or later tile of a segment without a linker puts the pending
                            // bomb on this tile, replacing the segment's earlier one; when the
                            // bomb is first made within the first two segments, the pending linker
                            // is dropped.
                            if (lastSelectedDummyColorNo >= 5)
                            {
                                if (!linkerIsSelected)
                                {
                                    if (isInCurrentBombColor)
                                    {
                                        bombSpecialDummy.Remove(bombSpecialDummy[bombSpecialDummy.Count - 1]);
                                        bombSpecialDummy.Add(touchedCell);
                                    }
                                    else
                                    {
                                        bombSpecialDummy.Add(touchedCell);
                                        isInCurrentBombColor = true;
                                        if (path.Count < 2)
                                        {
                                            if (linkerSpecialDummy.Count > 0)
                                            {
                                                linkerSpecialDummy.RemoveAt(linkerSpecialDummy.Count - 1);
                                            }
                                        }
                                        isInCurrentColor = false;
                                    }
                                }
                            }
                            else
                            {
                                // Adding the 5th tile within the first two segments marks this
                                // tile as the pending linker, replacing any earlier one for this
                                // segment.
                                if (path.Count < 2)
                                {
                                    if (lastSelectedDummyColorNo >= 4)
                                    {
                                        if (isInCurrentColor)
                                        {
                                            if (linkerSpecialDummy.Count > 0)
                                            {
                                                linkerSpecialDummy.Remove(linkerSpecialDummy[linkerSpecialDummy.Count - 1]);
                                            }
                                            linkerSpecialDummy.Add(touchedCell);
                                        }
                                        else
                                        {
                                            linkerSpecialDummy.Add(touchedCell);
                                            isInCurrentColor = true;
                                        }
                                    }
                                }
                            }
                        }
                        // A tile already in the chain, other than the undo case, is not added
                        // twice. The sel sound follows chain length, with sel10 for the 10th tile
                        // and beyond.
                        if (!getDummy(touchedCell).GetComponent<colorID>().isSelected)
                        {
                            selected.Add(touchedCell);
                            lastSelectedDummyColorNo++;
                            hit.SendMessage("highlightOn");
                            hit.SendMessage("highlightAnimation");
                            switch (selected.Count)
                            {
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

        }
        else if (!hit.Equals(getDummy((Vector2)selected[0])))
        {
            // A bomb chain is open and a different tile was touched: cancel the chain and lock
            // input until release.
            firstIsBomb = false;
            getDummy((Vector2)selected[0]).GetComponent<colorID>().isSelected = false;
            selected.Clear();

            touchLock = true;
        }


    }
    /// <summary>
    /// Returns the tile at a (column, row) when a lies in 0..6 by 0..7, the cell has a tile and its
    /// selectablitylock is clear; otherwise null. Callers test the result as a bool, so (7, 3) and
    /// a locked tile both read as no tile.
    /// </summary>
    public GameObject getDummy(Vector2 a)
    {
        if (a.x <= 6 && a.x >= 0 && a.y <= 7 && a.y >= 0)
        {

            GameObject r = dummies[(int)a.x, (int)a.y];
            if (r != null)
            {
                if (!r.GetComponent<colorID>().selectablitylock)
                {
                    return dummies[(int)a.x, (int)a.y];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        else
        {
            return null;
        }

    }

    /// <summary>
    /// Called every frame. Each handler is removed and then added, so it stays attached once
    /// however many frames run. While paused outside an instruction it binds resume, restart, back
    /// and whichever sound button is visible, and resets the idle time for hints.
    /// </summary>
    public void menuFunctions()
    {
        if (isStarted)
        {
            if (!isPaused)
            {
                PauseButton.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonPauseHandlerDelegate;
                PauseButton.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonPauseHandlerDelegate;
            }
            else if (!isInstruction)
            {
                newDetectHintNeedoff();
                pauseMenuObject.transform.GetChild(3).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonResumeHandlerDelegate;
                pauseMenuObject.transform.GetChild(3).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonResumeHandlerDelegate;
                pauseMenuObject.transform.GetChild(2).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonRestartHandlerDelegate;
                pauseMenuObject.transform.GetChild(2).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonRestartHandlerDelegate;
                pauseMenuObject.transform.GetChild(5).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonBackHandlerDelegate;
                pauseMenuObject.transform.GetChild(5).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonBackHandlerDelegate;
                // Unmute child hidden means sound is on: bind the mute handler on the parent
                // button, otherwise the unmute handler on the child. Each state re-arms the guard
                // of the handler that switched into it, ready for the next press.
                if (!pauseMenuObject.transform.GetChild(4).GetChild(0).gameObject.active)
                {
                    muteButtonPressed = false;
                    pauseMenuObject.transform.GetChild(4).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonSFXHandlerDelegate;
                    pauseMenuObject.transform.GetChild(4).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonSFXHandlerDelegate;
                }
                else
                {
                    musicButtonPressed = false;
                    pauseMenuObject.transform.GetChild(4).GetChild(0).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonMuteHandlerDelegate;
                    pauseMenuObject.transform.GetChild(4).GetChild(0).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonMuteHandlerDelegate;
                }

            }
        }
    }

    /// <summary>
    /// One-shot guards for the mute and unmute handlers; menuFunctions resets each once the sound
    /// state has flipped.
    /// </summary>
    public bool musicButtonPressed = false;
    public bool muteButtonPressed = false;
    public int pPNum;
    #region Button Handlers

    /// <summary>
    /// Turns sound off: pauses and silences the listener, shows the unmute button and stores music
    /// as 0, acting once until menuFunctions re-arms it.
    /// </summary>
    private void ButtonSFXHandlerDelegate(tk2dButton source)
    {
        if (musicButtonPressed == false)
        {
            musicButtonPressed = true;
            AudioListener.pause = true;
            AudioListener.volume = 0;
            pauseMenuObject.transform.GetChild(4).GetChild(0).gameObject.active = true;
            PlayerPrefs.SetInt("music", 0);
        }
    }

    /// <summary>
    /// Turns sound back on, hides the unmute button and stores music as 1, the reverse of
    /// ButtonSFXHandlerDelegate.
    /// </summary>
    private void ButtonMuteHandlerDelegate(tk2dButton source)
    {
        if (muteButtonPressed == false)
        {
            muteButtonPressed = true;
            AudioListener.pause = false;
            AudioListener.volume = 1;
            pauseMenuObject.transform.GetChild(4).GetChild(0).gameObject.active = false;
            PlayerPrefs.SetInt("music", 1);
        }
    }
    private void ButtonRestartHandlerDelegate(tk2dButton source)
    {
        restart();
    }
    /// <summary>
    /// Only while paused: saves instruction flags, stops this object's coroutines and loads scene
    /// index 1.
    /// </summary>
    private void ButtonBackHandlerDelegate(tk2dButton source)
    {
        if (isPaused)
        {
            PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber, playersInstructions);
            isStarted = false;
            this.StopAllCoroutines();
            Application.LoadLevel(1);
            isPaused = false;
        }
    }
    /// <summary>
    /// Only while paused: saves instruction flags, stops this object's coroutines and reloads the
    /// current scene.
    /// </summary>
    public void restart()
    {

        if (isPaused)
        {
            PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber, playersInstructions);
            isStarted = false;
            this.StopAllCoroutines();
            Application.LoadLevel(Application.loadedLevel);
            isPaused = false;
        }
    }
    /// <summary>
    /// Closes the pause menu unless the round is over; after the round only restart and back act.
    /// </summary>
    private void ButtonResumeHandlerDelegate(tk2dButton source)
    {
        for (int i = 0; i < 3; i++)
        {
            if (newSprite[i] != null)
            {
                Destroy(newSprite[i]);
            }
        }
        if (!isFinished)
        {
            Pause(false);
            newDetectHintNeedon();
            Destroy(pauseMenuObject);
            Camera.main.GetComponent<GrayscaleEffect>().enabled = false;
        }
    }
    /// <summary>
    /// Opens the pause menu with the high score and the current score, both scaled in, and saves
    /// instruction flags. highScoreFunction runs first so a new record shows in the menu.
    /// </summary>
    private void ButtonPauseHandlerDelegate(tk2dButton source)
    {
        highScoreFunction();
        if (!isPaused)
        {
            pauseMenuObject = Instantiate(pauseMenu) as GameObject;
            pauseMenuObject.transform.GetChild(4).GetChild(0).gameObject.active = AudioListener.pause;
            Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
            pauseMenuObject.transform.GetChild(8).GetComponent<tk2dTextMesh>().text = PreviousHS.ToString();
            pauseMenuObject.transform.GetChild(8).GetComponent<tk2dTextMesh>().Commit();
            StartCoroutine(scoreAnimate(pauseMenuObject.transform.GetChild(8).gameObject));
             // Score Reporter
            pauseMenuObject.transform.GetChild(9).GetComponent<tk2dTextMesh>().text = score.ToString();
            pauseMenuObject.transform.GetChild(9).GetComponent<tk2dTextMesh>().Commit();
            StartCoroutine(scoreAnimate(pauseMenuObject.transform.GetChild(9).gameObject));
            pPNum = 0;
            PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber, playersInstructions);
            Pause(true);
        }

    }
    /// <summary>
    /// Scales the object up from 0.1 to its current size over one second.
    /// </summary>
    private IEnumerator scoreAnimate(GameObject score)
    {

        iTween.ScaleFrom(score, new Vector3(0.1f, 0.1f, 0.1f), 1f);
        yield return new WaitForSeconds(1f);

    }
    #endregion

    public void MuteSfx(bool state)
    {
        isSfxMute = state;
    }

    public void MuteMusic(bool state)
    {
        isMusicMute = state;
    }

    /// <summary>
    /// Update reads isPaused on the next frame to stop the clock and input.
    /// </summary>
    public void Pause(bool state)
    {
        isPaused = state;
    }
    /// <summary>
    /// Waits 0.7 seconds, then shows four countdown frames 0.7 seconds apart, each scaled up from
    /// zero and then advanced by one spriteId, about 3.5 seconds in all. Then card 0 is shown if
    /// unseen, and isStarted turns on input and the clock.
    /// </summary>
    private IEnumerator SplashCountDown()
    {
        yield return new WaitForSeconds(0.7f);
        fallDown.GetComponent<AudioSource>().Play();
        GameObject CountDownObj = Instantiate(CountDown) as GameObject;
        for (int i = 0; i < 4; i++)
        {
            iTween.ScaleTo(CountDownObj, new Vector3(1f, 1f, 1f), 0.5f);
            yield return new WaitForSeconds(0.7f);
            CountDownObj.transform.localScale = new Vector3(0f, 0f, 0f);
            CountDownObj.GetComponent<tk2dSprite>().spriteId++;
        }


        Destroy(CountDownObj);
        if (!playersInstructions[0])
        {
            int z = 0;
            gameObject.SendMessage("instructionAnimate", z);
        }
        newDetectHintNeedon();
        isStarted = true;
    }


    /// <summary>
    /// Returns the first tile, scanning by column then row, that lookForAvailableMoveOnDummy
    /// accepts, or null when none does.
    /// </summary>
    public GameObject lookForAvailableMove()
    {
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 8; j++)
            {

                Vector2 vec = new Vector2(i, j);
                if (lookForAvailableMoveOnDummy(vec))
                {
                    return getDummy(vec);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Tests whether a chain of three can be drawn from temp using seven neighbours: up, down,
    /// right, two up, two right, up-right and down-right. A missing neighbour gets a grey
    /// half-transparent color that matches no tile, and a Black neighbour counts as temp's own
    /// color.
    /// </summary>
    public bool lookForAvailableMoveOnDummy(Vector2 temp)
    {
        Vector2 up = new Vector2(temp.x, temp.y + 1);
        Vector2 down = new Vector2(temp.x, temp.y - 1);
        Vector2 right = new Vector2(temp.x + 1, temp.y);
        Vector2 twoDownVert = new Vector2(temp.x, temp.y + 2);
        Vector2 twoToRight = new Vector2(temp.x + 2, temp.y);
        Vector2 upRight = new Vector2(temp.x + 1, temp.y + 1);
        Vector2 downRight = new Vector2(temp.x + 1, temp.y - 1);

        GameObject tempUp = getDummy(up);
        GameObject tempDown = getDummy(down);
        GameObject tempRight = getDummy(right);
        GameObject tempDownTwo = getDummy(twoDownVert);
        GameObject tempRightTwo = getDummy(twoToRight);
        GameObject tempURight = getDummy(upRight);
        GameObject tempDRight = getDummy(downRight);

        Color tempColor = getDummy(temp).GetComponent<colorID>().color;
        // A White tile is always counted as a move.
        if (tempColor.Equals(White))
        {
            return true;
        }
        Color subColor;
        if (tempUp)
        {
            subColor = tempUp.GetComponent<colorID>().color;
            if (subColor.Equals(Black))
            {
                subColor = tempColor;
            }
        }
        else
        {
            subColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        Color subColor2;
        if (tempDown)
        {
            subColor2 = tempDown.GetComponent<colorID>().color;
            if (subColor2.Equals(Black))
            {
                subColor2 = tempColor;
            }
        }
        else
        {
            subColor2 = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        Color subColor3;
        if (tempRight)
        {
            subColor3 = tempRight.GetComponent<colorID>().color;
            if (subColor3.Equals(Black))
            {
                subColor3 = tempColor;
            }
        }
        else
        {
            subColor3 = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        Color subColor4;
        if (tempDownTwo)
        {
            subColor4 = tempDownTwo.GetComponent<colorID>().color;
            if (subColor4.Equals(Black))
            {
                subColor4 = tempColor;
            }
        }
        else
        {
            subColor4 = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        Color subColor5;
        if (tempRightTwo)
        {
            subColor5 = tempRightTwo.GetComponent<colorID>().color;
            if (subColor5.Equals(Black))
            {
                subColor5 = tempColor;
            }
        }
        else
        {
            subColor5 = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        Color subColor6;
        if (tempURight)
        {
            subColor6 = tempURight.GetComponent<colorID>().color;
            if (subColor6.Equals(Black))
            {
                subColor6 = tempColor;
            }
        }
        else
        {
            subColor6 = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        Color subColor7;
        if (tempDRight)
        {
            subColor7 = tempDRight.GetComponent<colorID>().color;
            if (subColor7.Equals(Black))
            {
                subColor7 = tempColor;
            }
        }
        else
        {
            subColor7 = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        // A Pink neighbour directly up, down or right is always a move.
        if (subColor.Equals(Pink) || subColor2.Equals(Pink) || subColor3.Equals(Pink))
        {
            return true;
        }

        // Black neighbours were recolored to temp's color above, so a Black neighbour only remains
        // when temp is Black too.
        if (tempColor.Equals(Black))
        {
            if (subColor.Equals(Black) || subColor2.Equals(Black) || subColor5.Equals(Black) || subColor3.Equals(Black) || subColor4.Equals(Black) || subColor6.Equals(Black) || subColor7.Equals(Black))
            {
                return true;
            }
        }
        // The remaining checks are three-tile paths from temp: up then two up, right then two
        // right, down then down-right, up then up-right, right then up-right, right then
        // down-right. Example: Red at (2, 3) with Red at (2, 4) and (2, 5) is a move. A Black temp
        // passes the first test of each, so it only needs a matching pair.
        if (tempColor.Equals(Black) || tempColor.Equals(subColor))
        {

            if (subColor4.Equals(subColor))
            {
                return true;
            }
        }
        if (tempColor.Equals(Black) || tempColor.Equals(subColor3))
        {
            if (subColor3.Equals(subColor5))
            {
                return true;
            }
        }
        if (tempColor.Equals(Black) || tempColor.Equals(subColor2))
        {
            if (subColor2.Equals(subColor7))
            {
                return true;
            }
        }
        if (tempColor.Equals(Black) || tempColor.Equals(subColor))
        {
            if (subColor.Equals(subColor6))
            {
                return true;
            }
        }
        if (tempColor.Equals(Black) || tempColor.Equals(subColor3))
        {
            if (subColor3.Equals(subColor6))
            {
                return true;
            }
        }
        if (tempColor.Equals(Black) || tempColor.Equals(subColor3))
        {
            if (subColor3.Equals(subColor7))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Stores score as this player's best and refreshes the label when it beats the previous best;
    /// runs every FixedUpdate and when a menu opens.
    /// </summary>
    public void highScoreFunction()
    {
        if (PreviousHS < score)
        {
            PreviousHS = score;
            PlayerPrefs.SetInt("TimeTrialModeHighScore" + playerNumber, score);
            HighScore.text = score.ToString();
            HighScore.Commit();
        }

    }
    /// <summary>
    /// Waits up to 5 seconds, stopping early if paused. After a full 5 seconds it flashes the
    /// highlight of the first available move 4 times, 0.2 seconds on and off, or shuffles when
    /// there is no move.
    /// </summary>
    public IEnumerator detectHintNeed()
    {
        int noPlayTime = 0;
        while (noPlayTime < 5 && !isPaused)
        {
            yield return new WaitForSeconds(1f);
            noPlayTime++;
        }
        if (noPlayTime >= 5)
        {
            GameObject temp;

            if ((bool)(temp = lookForAvailableMove()))
            {
                temp.GetComponent<colorID>().isHint = true;
                for (int i = 0; i < 4; i++)
                {
                    if (!temp.Equals(null))
                    {
                        temp.SendMessage("highlightOn");
                        yield return new WaitForSeconds(0.2f);
                        temp.SendMessage("highlightOff");
                        yield return new WaitForSeconds(0.2f);
                    }
                }
                temp.GetComponent<colorID>().isHint = true;
            }
            else
            {
                Shuffle();
            }
            noPlayTime = 0;
        }
    }
    /// <summary>
    /// Once more than 5 seconds have passed since the last reset, it tells the first available move
    /// to blink, or shows card 12 once when there is no move, then resets the time so this repeats
    /// every 5 idle seconds.
    /// </summary>
    public void newDetectHintNeedon()
    {
        if (isStarted)
        {
            if ((DateTime.Now - hintDetectStartTime).CompareTo(TimeSpan.FromSeconds(5)) > 0)
            {
                GameObject temp;

                if ((bool)(temp = lookForAvailableMove()))
                {
                    temp.GetComponent<colorID>().isHint = true;
                    for (int i = 0; i < 4; i++)
                    {
                        // The four blincking messages go out within this one call.
                        if (temp != null)
                        {
                            temp.SendMessage("blincking");
                        }
                    }
                    temp.GetComponent<colorID>().isHint = true;
                }
                else
                {
                    if (!playersInstructions[12])
                    {
                        gameObject.SendMessage("instructionAnimate", 12);
                    }
                }
                hintDetectStartTime = DateTime.Now;
            }
        }
    }
    /// <summary>
    /// Marks activity by restarting the 5 second hint wait.
    /// </summary>
    public void newDetectHintNeedoff()
    {
        hintDetectStartTime = DateTime.Now;
    }
    private bool playIcyExitSound = true;
    /// <summary>
    /// Entering: blue background, entry sound, and both ice overlays raised 0.1 in alpha ten times,
    /// 0.03 seconds apart, then set to exactly 1. Leaving: black background, exit sound, the same
    /// fade down, then exactly 0. The final assignment keeps float steps from leaving the alpha
    /// slightly off.
    /// </summary>
    private IEnumerator EnterFreezy(bool on_off)
    {
        if (on_off)
        {
            Camera.main.backgroundColor = Color.blue;
            icy_enterance.GetComponent<AudioSource>().Play();
            for (int i = 0; i < 10; i++)
            {
                IcyForegroundHUD.GetComponent<tk2dSprite>().color = new Color(IcyForegroundHUD.GetComponent<tk2dSprite>().color.r, IcyForegroundHUD.GetComponent<tk2dSprite>().color.g, IcyForegroundHUD.GetComponent<tk2dSprite>().color.b, IcyForegroundHUD.GetComponent<tk2dSprite>().color.a + 0.1f);
                IceForegroundOnScreen.GetComponent<tk2dSprite>().color = new Color(IceForegroundOnScreen.GetComponent<tk2dSprite>().color.r, IceForegroundOnScreen.GetComponent<tk2dSprite>().color.g, IceForegroundOnScreen.GetComponent<tk2dSprite>().color.b, IceForegroundOnScreen.GetComponent<tk2dSprite>().color.a + 0.1f);
                yield return new WaitForSeconds(0.03f);
            }
            IcyForegroundHUD.GetComponent<tk2dSprite>().color = new Color(IcyForegroundHUD.GetComponent<tk2dSprite>().color.r, IcyForegroundHUD.GetComponent<tk2dSprite>().color.g, IcyForegroundHUD.GetComponent<tk2dSprite>().color.b, 1f);
            IceForegroundOnScreen.GetComponent<tk2dSprite>().color = new Color(IceForegroundOnScreen.GetComponent<tk2dSprite>().color.r, IceForegroundOnScreen.GetComponent<tk2dSprite>().color.g, IceForegroundOnScreen.GetComponent<tk2dSprite>().color.b, 1f);
        }
        else
        {
            Camera.main.backgroundColor = Color.black;
            // Exit is only sent after a freeze, so each exit plays its sound.
            if (!playIcyExitSound)
            {
                playIcyExitSound = true;
            }
            else
            {
                icy_exit.GetComponent<AudioSource>().Play();
            }
            for (int i = 0; i < 10; i++)
            {
                IcyForegroundHUD.GetComponent<tk2dSprite>().color = new Color(IcyForegroundHUD.GetComponent<tk2dSprite>().color.r, IcyForegroundHUD.GetComponent<tk2dSprite>().color.g, IcyForegroundHUD.GetComponent<tk2dSprite>().color.b, IcyForegroundHUD.GetComponent<tk2dSprite>().color.a - 0.1f);
                IceForegroundOnScreen.GetComponent<tk2dSprite>().color = new Color(IceForegroundOnScreen.GetComponent<tk2dSprite>().color.r, IceForegroundOnScreen.GetComponent<tk2dSprite>().color.g, IceForegroundOnScreen.GetComponent<tk2dSprite>().color.b, IceForegroundOnScreen.GetComponent<tk2dSprite>().color.a - 0.1f);
                yield return new WaitForSeconds(0.03f);
            }
            IcyForegroundHUD.GetComponent<tk2dSprite>().color = new Color(IcyForegroundHUD.GetComponent<tk2dSprite>().color.r, IcyForegroundHUD.GetComponent<tk2dSprite>().color.g, IcyForegroundHUD.GetComponent<tk2dSprite>().color.b, 0f);
            IceForegroundOnScreen.GetComponent<tk2dSprite>().color = new Color(IceForegroundOnScreen.GetComponent<tk2dSprite>().color.r, IceForegroundOnScreen.GetComponent<tk2dSprite>().color.g, IceForegroundOnScreen.GetComponent<tk2dSprite>().color.b, 0f);
        }
    }
    /// <summary>
    /// Maps column i and row j to a world position at depth z. Example: (2, 3) gives x = 2 × 0.252
    /// - 0.76 = -0.256 and y = 3 × 0.2487881 - 0.8792735 ≈ -0.133.
    /// </summary>
    private Vector3 tablePositionToAxis(int i, int j, float z)
    {
        Vector3 result = new Vector3();
        result.x = (i * xdistance) + startX;
        result.y = (j * ydistance) - 0.8792735f;
        result.z = z;
        return result;
    }
    /// <summary>
    /// Last neighbour positions probed by isAnyAdjacentSelectedBefore.
    /// </summary>
    private Vector2 upAdjacent;
    private Vector2 downAdjacent;
    private Vector2 leftAdjacent;
    private Vector2 rightAdjacent;
    /// <summary>
    /// Counts the selected orthogonal neighbours of cell and returns true for two or more. Up and
    /// right are checked while inside the board; down is checked only for rows above 1 and left
    /// only for columns above 1, so neighbours in row 0 or column 0 are not counted.
    /// </summary>
    private bool isAnyAdjacentSelectedBefore(Vector2 cell)
    {
        int noOfAdjacentSelected = 0;
        upAdjacent = new Vector2(cell.x, cell.y + 1);
        downAdjacent = new Vector2(cell.x, cell.y - 1);
        leftAdjacent = new Vector2(cell.x - 1, cell.y);
        rightAdjacent = new Vector2(cell.x + 1, cell.y);
        if (cell.y < 7)
        {
            if (getDummy(upAdjacent).GetComponent<colorID>().isSelected)
            {
                noOfAdjacentSelected++;
            }
        }
        if (cell.y > 1)
        {
            if (getDummy(downAdjacent).GetComponent<colorID>().isSelected)
            {
                noOfAdjacentSelected++;
            }
        }
        if (cell.x < 6)
        {
            if (getDummy(rightAdjacent).GetComponent<colorID>().isSelected)
            {
                noOfAdjacentSelected++;
            }
        }
        if (cell.x > 1)
        {
            if (getDummy(leftAdjacent).GetComponent<colorID>().isSelected)
            {
                noOfAdjacentSelected++;
            }
        }
        if (noOfAdjacentSelected >= 2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows instruction card i once per player. It waits for criticalRegion, pauses the game and
    /// grays the view; the card only appears when its seen flag is clear, and is then marked seen.
    /// After it closes the game resumes and the flags are saved; cards 0 and 1 then wait for a
    /// trigger to show the next card, and 4, 6, 8 and 9 go straight on to 5, 7, 9 and 10.
    /// </summary>
    public IEnumerator instructionAnimate(int i)
    {
        Debug.Log(i);
        while (criticalRegion)
        {
            yield return new WaitForSeconds(0.1f);
        }
        criticalRegion = true;
        GameObject instructionPic = null;
        isInstruction = true;
        isPaused = true;
        Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
        instruction_enter.GetComponent<AudioSource>().Play();
        // An index already seen shows no card but still plays the entry sound and sets and clears
        // the pause and gray effect.
        if (i == 0 && !playersInstructions[0])
        {
            instructionPic = Instantiate(Instruction1sweep) as GameObject;
            playersInstructions[0] = true;
            instruction1waiting = true;
        }
        else if (i == 1 && !playersInstructions[1])
        {

            instructionPic = Instantiate(Instruction2combo) as GameObject;
            playersInstructions[1] = true;
            instruction2waiting = true;
        }
        else if (i == 2 && !playersInstructions[2])
        {
            instructionPic = Instantiate(Instruction3reward) as GameObject;
            playersInstructions[2] = true;

        }
        else if (i == 3 && !playersInstructions[3])
        {

            instructionPic = Instantiate(Instruction4Blockade) as GameObject;
            playersInstructions[3] = true;

        }
        else if (i == 4 && !playersInstructions[4])
        {

            instructionPic = Instantiate(Instruction5FInNMin1) as GameObject;
            playersInstructions[4] = true;

        }
        else if (i == 5 && !playersInstructions[5])
        {

            instructionPic = Instantiate(Instruction6FInNMin2) as GameObject;
            playersInstructions[5] = true;

        }
        else if (i == 6 && !playersInstructions[6])
        {

            instructionPic = Instantiate(Instruction7Bomb1) as GameObject;
            playersInstructions[6] = true;

        }
        else if (i == 7 && !playersInstructions[7])
        {

            instructionPic = Instantiate(Instruction8Bomb2) as GameObject;
            playersInstructions[7] = true;

        }
        else if (i == 8 && !playersInstructions[8])
        {

            instructionPic = Instantiate(Instruction9Dunder1) as GameObject;
            playersInstructions[8] = true;

        }
        else if (i == 9 && !playersInstructions[9])
        {

            instructionPic = Instantiate(Instruction10Dunder2) as GameObject;
            playersInstructions[9] = true;

        }
        else if (i == 10 && !playersInstructions[10])
        {

            instructionPic = Instantiate(Instruction11Dunder3) as GameObject;
            playersInstructions[10] = true;

        }
        else if (i == 11 && !playersInstructions[11])
        {

            instructionPic = Instantiate(Instruction12Bar) as GameObject;
            playersInstructions[11] = true;

        }
        else if (i == 12 && !playersInstructions[12])
        {

            instructionPic = Instantiate(Instruction13Shuffle) as GameObject;
            playersInstructions[12] = true;

        }

        if (instructionPic != null)
        {
            // Scale the card in, then after 0.7 seconds play one of two voice lines at random.
            iTween.ScaleFrom(instructionPic, new Vector3(0.01f, 0.01f, 0.01f), 0.5f);
            yield return new WaitForSeconds(0.7f);
            int r = UnityEngine.Random.Range(0, 2);
            if (r == 0)
            {
                instruction_read_2.GetComponent<AudioSource>().Play();
            }
            else
            {
                instruction_read_1.GetComponent<AudioSource>().Play();
            }
            // Wait for a press and then its release, polling every 0.1 seconds; the card closes
            // only after the finger lifts.
            while (!((Input.touchCount > 0) || (Input.GetMouseButton(0))))
            {
                yield return new WaitForSeconds(0.1f);
            }
            while (((Input.touchCount > 0) || (Input.GetMouseButton(0))))
            {
                yield return new WaitForSeconds(0.1f);
            }
            instruction_read_1.GetComponent<AudioSource>().Stop();
            instruction_read_2.GetComponent<AudioSource>().Stop();
            iTween.ScaleTo(instructionPic, new Vector3(0.01f, 0.01f, 0.01f), 0.5f);
            yield return new WaitForSeconds(0.5f);
            Destroy(instructionPic);
        }

        Camera.main.GetComponent<GrayscaleEffect>().enabled = false;
        criticalRegion = false;
        isInstruction = false;
        isPaused = false;
        PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber, playersInstructions);


        // After card 0: wait for a selection of 3 or more tiles and a released finger, then show
        // card 1.
        while (instruction1waiting)
        {
            if (selected.Count >= 3)
            {
                while ((Input.GetMouseButton(0) || Input.touchCount > 0))
                {
                    yield return new WaitForSeconds(0.1f);
                }
                instruction1waiting = false;
                gameObject.SendMessage("instructionAnimate", 1);
            }
            yield return new WaitForSeconds(0.1f);
        }
        // After card 1: wait for the first closed segment in path, then for release, and show card
        // 2.
        while (instruction2waiting)
        {
            if (path.Count >= 1)
            {
                instruction2waiting = false;
                while ((Input.GetMouseButton(0) || Input.touchCount > 0))
                {
                    yield return new WaitForSeconds(0.1f);
                }
                gameObject.SendMessage("instructionAnimate", 2);
            }
            yield return new WaitForSeconds(0.1f);

        }
        if (i == 4)
        {
            gameObject.SendMessage("instructionAnimate", 5);

        }
        if (i == 6)
        {
            gameObject.SendMessage("instructionAnimate", 7);

        }
        if (i == 8)
        {
            gameObject.SendMessage("instructionAnimate", 9);

        }
        if (i == 9)
        {
            gameObject.SendMessage("instructionAnimate", 10);
        }
    }
    /// <summary>
    /// True when, looking right, left, down and up from a along its row and column, each direction
    /// holds at least one selected tile before the board edge; unselected and missing tiles in
    /// between are passed over. Example: selected tiles at columns 0 and 5 of row 3 cover left and
    /// right of (2, 3).
    /// </summary>
    private bool isBlockaded(Vector2 a)
    {
        int x = 0;
        Vector2 b = a;
        while (b.x < 6)
        {
            b.x++;
            if (getDummy(b))
            {
                if (getDummy(b).GetComponent<colorID>().isSelected)
                {
                    x++;
                    break;
                }
            }
        }

        b = a;
        while (b.x > 0)
        {
            b.x--;
            if (getDummy(b))
            {
                if (getDummy(b).GetComponent<colorID>().isSelected)
                {
                    x++;
                    break;
                }
            }
        }

        b = a;
        while (b.y > 0)
        {
            b.y--;
            if (getDummy(b))
            {
                if (getDummy(b).GetComponent<colorID>().isSelected)
                {
                    x++;
                    break;
                }
            }
        }

        b = a;
        while (b.y < 7)
        {
            b.y++;
            if (getDummy(b))
            {
                if (getDummy(b).GetComponent<colorID>().isSelected)
                {
                    x++;
                    break;
                }
            }
        }
        if (x == 4)
        {
            return true;
        }
        return false;

    }
    /// <summary>
    /// Shakes the main camera about z by 9 over 0.7 seconds.
    /// </summary>
    private IEnumerator shakeCamera()
    {
        iTween.ShakeRotation(Camera.main.gameObject, new Vector3(0, 0, 9f), 0.7f);
        yield return new WaitForSeconds((0.7f));

    }
    /// <summary>
    /// Unity calls this when the app is suspended and when it resumes. Suspending opens the pause
    /// menu unless the game is already paused.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        // The handler does not read its source, so null is passed; resuming does not close the
        // menu.
        if (pauseStatus)
            ButtonPauseHandlerDelegate(null);
    }
}
