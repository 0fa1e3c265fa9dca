using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ControllerStoryModeBackUpBratetec : MonoBehaviour
{
    /// <summary>
    /// Length of the shake window kept in axelBuffer. The shift loop and the newest-sample index in
    /// FixedUpdate are written as 49, so they assume this value.
    /// </summary>
    private const int axelBufferLength = 50;
    /// <summary>
    /// Tutorial card prefabs, shown by instructionAnimate for indexes 0 to 11 in declaration order.
    /// Each index also names a flag in playersInstructions.
    /// </summary>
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
    /// <summary>
    /// Set while a tutorial card is up. Cards also set isPaused, and menuFunctions checks this flag
    /// so it does not try to wire pause-menu buttons that were never created.
    /// </summary>
    public bool isInstruction;
    public bool instructionContinues;
    /// <summary>
    /// Acts as a lock for instructionAnimate. A card request that finds it set polls every 0.1 s
    /// until the card on screen clears it, so only one card shows at a time.
    /// </summary>
    public bool criticalRegion;
    /// <summary>
    /// Set when card 0 or card 1 is shown. The card's coroutine then polls selected or path until
    /// the player has done what the card teaches, and then chains to the next card.
    /// </summary>
    public bool instruction1waiting, instruction2waiting;
    /// <summary>
    /// PauseButton is excluded from tile touches in TouchPos. pauseMenu is the prefab instanced on
    /// pause and on a loss. newText is the badge placed beside a newly changed objective.
    /// </summary>
    public GameObject PauseButton, pauseMenu, newText;
    /// <summary>
    /// The live pause menu. Its children are addressed by index: 0 resume, 1 restart, 7 the
    /// objective progress bar, 9 to 11 the objective names, 12 back and 13 the level number.
    /// </summary>
    private GameObject pauseMenuObject;
    /// <summary>
    /// While true, Update skips all input and release handling, and Shuffle does nothing.
    /// </summary>
    public bool isRestarting = false;
    /// <summary>
    /// Turned on by levelController when the level is even and off by killBoss. While on, shakes
    /// and the debug button do not shuffle, objectivesController shows the boss slot, and
    /// objAnimate skips its animation.
    /// </summary>
    public bool bossFightOn=false;
    /// <summary>
    /// Keeps Update from starting bossFight more than once per fight.
    /// </summary>
    public bool bossVisible=false;
    /// <summary>
    /// With Designer set, objectivesController ignores the stored objectives and sends only
    /// objectiveRoutine plus DesignerInput, to slot 1.
    /// </summary>
    public bool Designer=false;
    public int DesignerInput;
    /// <summary>
    /// Number of bosses beaten, saved under BossFightCount. levelController adds it to the level,
    /// so each win moves the player off an even level.
    /// </summary>
    public int bossFightCount;
    public string playersName;
    /// <summary>
    /// Index into playerNames. It is also appended to every per-player PlayerPrefs key, so slot 0
    /// reads PlayersObjectives0 and so on.
    /// </summary>
    public int playerNumber;
    public bool isPressedTemp;
    /// <summary>
    /// levelNum, progressNum and levelMultiplier are rewritten by levelController. progressNum is
    /// the count of finished objectives within the current level, from 0 to 4.
    /// </summary>
    public int textToSet, shuffleCounter, levelNum, progressNum,levelMultiplier;
    public bool deadEndCounterOn, newGame = true;
    public string levelString, h;
    /// <summary>
    /// Reset to false in Start. The flags that objectivesController, bossFight and the pause
    /// handler read and write are the separate array changedobjectivesState below.
    /// </summary>
    public bool[] changedobjectiveState = new bool[3];
    /// <summary>
    /// Praise prefabs for a closed segment of 4, 5, 6, 7, 8, 9, and 10 to 13 tiles, in that order.
    /// ComputeEncouragementText picks among them.
    /// </summary>
    public GameObject dominating;
    public GameObject megamatch;
    public GameObject unstoppable;
    public GameObject wickedmatch;
    public GameObject monstermatch;
    public GameObject godlike;
    public GameObject beyondgodlike;
    /// <summary>
    /// Combo banners for 2, 3, 4, and 5 or more segments in one release.
    /// </summary>
    public GameObject doublecombo;
    public GameObject triplecombo;
    public GameObject ultracombo;
    public GameObject ownage;
    /// <summary>
    /// Badges placed by objAnimate next to changed objectives. ButtonResumeHandlerDelegate destroys
    /// any that exist.
    /// </summary>
    public GameObject[] newSprite = new GameObject[3];
    public GameObject explosionSmallEffect, explosionEffect, encouragementEffect;
    public GameObject Boss;
    public GameObject Spiderweb;
    public GameObject SpiderHealth;
    /// <summary>
    /// Tile prefabs. The first five are the plain colours used for every refill. Bomb, linker and
    /// thunder tiles are created only by Shuffle and by release handling.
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
    /// One flag per objective slot, set when a finished objective is swapped out. The pause handler
    /// animates each set slot with objAnimate and then clears the flag.
    /// </summary>
    private bool[] changedobjectivesState = new bool[3];
    public string[] playerNames = new string[3];
    /// <summary>
    /// Finished flags for all 75 objectives. levelController counts the true entries to get the
    /// level, and findNext picks the lowest false one that is not active.
    /// </summary>
    public bool[] playersObjectives = new bool[75];
    /// <summary>
    /// One seen-flag per tutorial card, indexed like the Instruction fields.
    /// </summary>
    public bool[] playersInstructions = new bool[12];
    /// <summary>
    /// The three active objective slots. objectivesState marks a slot finished, objectivesNumber
    /// holds the objective index in it, and objectiveNames holds its label.
    /// </summary>
    public bool[] objectivesState = new bool[3];
    public int[] objectivesNumber = new int[3];
    public string[] objectiveNames = new string[3];
    /// <summary>
    /// Labels shown on the pause menu. They lag behind objectiveNames until objAnimate or killBoss
    /// copies the new ones, so the menu can first show the old label and then animate to the new
    /// one.
    /// </summary>
    public string[] previusObjectiveNames = new string[3];
    /// <summary>
    /// tempArray gets the colours of the plain tiles cleared by the latest release and is emptied
    /// on each unlocked pressed frame. tempPath gets the final segment length added at release and
    /// is emptied when a new press starts.
    /// </summary>
    public System.Collections.ArrayList tempArray = new System.Collections.ArrayList();
    public System.Collections.ArrayList tempPath = new System.Collections.ArrayList();
    /// <summary>
    /// hintDetectStartTime marks the start of the idle period. newDetectHintNeedon blinks a hint
    /// once more than 5 s have passed since then.
    /// </summary>
    public bool hintNeed = true;
    public DateTime hintDetectStartTime = DateTime.Now;
    /// <summary>
    /// Board indexed [col, row], with col 0 to 6 left to right and row 0 to 7 bottom to top.
    /// setPosition fills it from raycasts. A destroyed entry reads as null through Unity's equality
    /// until a new tile is hit in that cell.
    /// </summary>
    public GameObject[,] dummies = new GameObject[7, 8];
    /// <summary>
    /// The drag path as Vector2(col, row) in touch order. The release handler also appends
    /// blockaded and thunder-matched cells before destroying everything in it.
    /// </summary>
    public System.Collections.ArrayList selected = new System.Collections.ArrayList();
    /// <summary>
    /// Per-column count of replacement tiles already spawned during one release. It stacks new
    /// tiles upward so they do not overlap.
    /// </summary>
    public int[] colNo = new int[7];
    public bool blockadePossible = true;
    /// <summary>
    /// Cells that become a linker or a bomb when the drag is released. The pending cell for the
    /// current segment is replaced as the segment grows.
    /// </summary>
    public System.Collections.ArrayList linkerSpecialDummy = new System.Collections.ArrayList();
    public System.Collections.ArrayList bombSpecialDummy = new System.Collections.ArrayList();
    /// <summary>
    /// Colours queued by thunder tiles in the drag. On release, every unselected tile of each
    /// queued colour is added to the clear.
    /// </summary>
    public System.Collections.ArrayList thunderColor = new System.Collections.ArrayList();
    /// <summary>
    /// Scratch list of colours used by Shuffle. It is filled to 56 and drained to empty in the same
    /// call.
    /// </summary>
    public System.Collections.ArrayList tempDummies = new System.Collections.ArrayList();
    /// <summary>
    /// Lengths of the closed same-colour segments of the current drag, in order. A segment closes
    /// only once it has 3 or more tiles, and the final segment is added at release if it reached 3.
    /// </summary>
    public System.Collections.ArrayList path = new System.Collections.ArrayList();
    /// <summary>
    /// Text for the pause menu, set to You Lose! or You Win! by FixedUpdate.
    /// </summary>
    public string GameState = "Game is paused";
    /// <summary>
    /// Tile colours are matched with Color.Equals, which compares all four components, so these
    /// must match the colorID colours exactly, including the zero alpha. White marks a bomb, Black
    /// a thunder tile and Pink a linker, matching the prefab choice in Shuffle.
    /// </summary>
    private Color Magenta = new Color(1, 0, 1, 0);
    private Color Blue = new Color(0, 0, 1, 0);
    private Color Green = new Color(0, 1, 0, 0);
    private Color Yellow = new Color(1, 1, 0, 0);
    private Color Red = new Color(1, 0, 0, 0);
    private Color White = new Color(1, 1, 1, 0);
    private Color Black = new Color(0, 0, 0, 0);
    private Color Pink = new Color(1f, 0.5294118f, 0.5294118f, 0);
    /// <summary>
    /// The five plain-colour prefabs, indexed 0 to 4 by the random refill draws.
    /// </summary>
    private Rigidbody[] squars;
    /// <summary>
    /// Spawn cursor shared by Start, Shuffle, the release handler and addBombVictims. Each writer
    /// sets it before use, and Start and Shuffle reset it to the top-left spawn point afterwards.
    /// </summary>
    Vector3 axis;
    int rand;
    public bool isPressed;
    /// <summary>
    /// Grid geometry shared by every position calculation. xdistance is the column pitch, ydistance
    /// the row pitch, startX the x of column 0, and startY the height where new tiles spawn above
    /// the board. Cell i sits at startX + i·xdistance, so column 6 is at −0.76 + 6 × 0.252 = 0.752.
    /// </summary>
    public static float xdistance = 0.252f;
    public static float ydistance = 0.2487881f;
    public static float startX = -0.76f;
    public static float startY = 1.5f;
    /// <summary>
    /// Debug text drawn by OnGUI. FixedUpdate fills it with the drag state, but levelController
    /// overwrites it with the level number every frame.
    /// </summary>
    public string s;
    public GameObject satisfactionBarTemp;
    public GameObject satisfactionBarTempRed;
    /// <summary>
    /// Drawn width of the bar. 52 is empty and 396 is full. While isInRed, the same value drives
    /// the red overlay bar.
    /// </summary>
    public float satisfactionBarLength;
    public float satisfactionBarHeight;
    public GameObject CountDown;
    /// <summary>
    /// Backing field for Score. ComputeScore adds to it directly and refreshes the text itself, so
    /// the setter is not involved there.
    /// </summary>
    private int score;
    public tk2dTextMesh scoreText;
    public tk2dTextMesh encouragementText;
    public tk2dTextMesh HighScore;

    public GUIStyle pauseMenuStyle;
    public bool isStarted;
    public bool isPaused;
    public bool isMusicMute;
    public bool isSfxMute;
    /// <summary>
    /// Setting Score also pushes the number to scoreText and commits the mesh so the new text
    /// shows.
    /// </summary>
    public int Score
    {
        get { return score; }
        set
        {
            score = value;
            this.scoreText.text = score.ToString();
            this.scoreText.Commit();
        }
    }
    public GameObject bar;
    /// <summary>
    /// The last 50 squared accelerometer magnitudes, oldest first.
    /// </summary>
    private float[] axelBuffer;
    /// <summary>
    /// Time of the last accepted shake, used to enforce 3 s between shakes.
    /// </summary>
    private DateTime lastShuffleTime;
    /// <summary>
    /// Number of tiles in the current same-colour segment. It drops by 2 on each undo step and can
    /// fall to 0 or −1 before the previous segment is reopened.
    /// </summary>
    public int lastSelectedDummyColorNo = 0;
    /// <summary>
    /// True while the current segment contains a linker. A segment with a linker never earns a
    /// bomb.
    /// </summary>
    public bool linkerIsSelected = false;
    /// <summary>
    /// isInCurrentColor means the current segment already has a pending linker in
    /// linkerSpecialDummy. isInCurrentBombColor means it has a pending bomb in bombSpecialDummy.
    /// With the flag set, the pending cell is replaced rather than added.
    /// </summary>
    private bool isInCurrentColor;
    private bool isInCurrentBombColor;
    public GameObject hintSystem;
    /// <summary>
    /// Points for the release being scored. Thunder bonuses are added during release handling, then
    /// ComputeScore adds the segment scores, applies the total and zeroes it one frame later.
    /// </summary>
    public int additiveScore = 0;
    /// <summary>
    /// True when the drag began on a bomb. The drag then stays a single-tile tap, and the bomb is
    /// triggered on release.
    /// </summary>
    public bool firstIsBomb = false;
    private Vector2 satisfactionBarDimension;
    /// <summary>
    /// Blocks TouchPos while set, so touches are ignored. A cancelled bomb tap, the bomb chain and
    /// the spider stepping onto the selection set it, and the release handler clears it.
    /// </summary>
    private bool touchLock = false;
    /// <summary>
    /// High score loaded in Start. highScoreFunction compares the current score against it.
    /// </summary>
    public int PreviousHS = 0;
    /// <summary>
    /// Set on a loss so the resume button no longer closes the menu.
    /// </summary>
    public bool isFinished = false;
    public int counter = 0;
    /// <summary>
    /// True while the bar is in its red, overfilled phase.
    /// </summary>
    bool isInRed=false;
    private GameObject web;
    private Vector3 touchpoint;
    private RaycastHit touchHit;
    private Vector2 touchedCell;
    private Vector2 previousCell;
    /// <summary>
    /// Set when three thunder tiles are linked in a row and all five plain colours were queued. An
    /// undo out of that chain uses it to rebuild thunderColor.
    /// </summary>
    private bool thunder3match;
    /// <summary>
    /// Number of objectives animated by the current pause. It is used to draw the bar short so the
    /// animation can grow it.
    /// </summary>
    public int pPNum;
    /// <summary>
    /// bosstemp is the spider object, and locked is the tile it currently holds with bossLock.
    /// </summary>
    private GameObject bosstemp, locked;
    /// <summary>
    /// Set when a bomb blast reaches the locked tile or when the spider's move is interrupted.
    /// bossFight then takes health from the spider and relocates it.
    /// </summary>
    private bool bossHit = false;
    /// <summary>
    /// Neighbour cells of the cell last checked by isAnyAdjacentSelectedBefore.
    /// </summary>
    private Vector2 upAdjacent;
    private Vector2 downAdjacent;
    private Vector2 leftAdjacent;
    private Vector2 rightAdjacent;

    void Awake()
    {
       
    }

    // Use this for initialization
    void Start()
    {
        // If a player list was saved, the chosen player's progress is loaded. Otherwise three
        // slots are created with no finished objectives, no seen cards, and active objectives 0, 1
        // and 2.
        if (PlayerPrefs.HasKey("PlayerNames"))
        {
            playerNames = PlayerPrefsX.GetStringArray("PlayerNames");
            playerNumber = PlayerPrefs.GetInt("PlayersNumber");
            playersName = playerNames[playerNumber];
            // On an existing save without a boss count, the count is created as 0 so the read
            // below always finds it.
            if (!PlayerPrefs.HasKey("BossFightCount"))
            {
                bossFightCount = 0;
                PlayerPrefs.SetInt("BossFightCount", bossFightCount);
            }
            bossFightCount = PlayerPrefs.GetInt("BossFightCount");
            // These replace the field arrays, so their lengths come from the saved data rather
            // than from the initializers above.
            playersObjectives = PlayerPrefsX.GetBoolArray("PlayersObjectives"+playerNumber.ToString());
            playersInstructions = PlayerPrefsX.GetBoolArray("PlayersInstructions" + playerNumber.ToString());
            objectivesState = PlayerPrefsX.GetBoolArray("ObjectivesState" + playerNumber.ToString());
            objectivesNumber = PlayerPrefsX.GetIntArray("ObjectivesNumber" + playerNumber.ToString());
        }
        else
        {
            bossFightCount = 0;
            PlayerPrefs.SetInt("BossFightCount", bossFightCount);
            // The same field arrays are reset and written once per slot, so all three slots are
            // saved identical.
            for (int i = 0; i < 3; i++)
            {
                playerNames[i] = "NewPlayer";
                PlayerPrefsX.SetStringArray("PlayerNames", playerNames);
                for (int j = 0; j < 75; j++)
                {
                    playersObjectives[j] = false;
                }
                PlayerPrefsX.SetBoolArray("PlayersObjectives" + i.ToString(), playersObjectives);
                for (int j = 0; j < 12; j++)
                {
                    playersInstructions[j] = false;
                }
                PlayerPrefsX.SetBoolArray("PlayersInstructions" + i.ToString(), playersInstructions);
                for (int j = 0; j < 3; j++)
                {
                    objectivesState[j] = false;
                }
                PlayerPrefsX.SetBoolArray("ObjectivesState" + i.ToString(), objectivesState);
                for (int j = 0; j < 3; j++)
                {
                    objectivesNumber[j] = j;
                }
                PlayerPrefsX.SetIntArray("ObjectivesNumber" + i.ToString(), objectivesNumber);
            }
            // Slot 0 is renamed Admin only in memory. playerNames was already saved with NewPlayer
            // in every slot inside the loop.
            playerNames[0] = playersName = "Admin";
            playerNumber = 0;
        }
        // levelController runs first so bossFightOn is known before the objectives are set up.
        levelController();
        for (int i = 0; i < 3; i++)
        {
            changedobjectiveState[i] = false;
        }
        // Starts the three objective routines. The names they set are then copied, so the pause
        // menu shows them without an animation.
        objectivesController(true);
        for (int i = 0; i < 3; i++)
        {
            previusObjectiveNames[i] = objectiveNames[i];
        }
        hintSystem = GameObject.Find("HintSystem");
        // PlayerPrefs.GetInt returns 0 when no high score is stored for this player.
        PreviousHS = PlayerPrefs.GetInt("StoryModeHighScore"+playerNumber.ToString());
        HighScore.text = PreviousHS.ToString();
        HighScore.Commit();
        // A new array is all zeros, so the shake window starts with a sum of 0.
        axelBuffer = new float[axelBufferLength];
        lastShuffleTime = DateTime.Now;
        // Order matters: the refill code picks squars[0..4], so only the five plain colours may
        // sit here.
        squars = new Rigidbody[] { squarB, squarR, squarG, squarY, squarP };
        axis.y = startY;
        axis.x = startX;
        axis.z = 0;
        // Eight rows of seven. Random.Range with int bounds excludes the upper bound, so rand is 0
        // to 4 and every starting tile is a plain colour.
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                rand = UnityEngine.Random.Range(0, 5);
                Instantiate(squars[rand], axis, transform.rotation);
                axis.x += xdistance;
            }
            // Rows are spawned 0.38 apart, higher than the ydistance grid pitch. The tiles fall
            // into place and are then picked up by setPosition.
            axis.y += 0.38f;
            axis.x = startX;
        }
        axis.y = startY;
        axis.x = startX;
        // The countdown coroutine sets isStarted when it ends. Until then the bar does not drain
        // and touches are ignored.
        base.gameObject.SendMessage("SplashCountDown");
      
        // The red overlay starts at the empty width and fully transparent. ComputeScore makes it
        // opaque when the bar overfills.
        satisfactionBarTempRed.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(52, 50);
        satisfactionBarTempRed.GetComponent<tk2dSlicedSprite>().color = new Color(1, 1, 1, 0);
        // Play starts with the bar at 200, on its scale of 52 to 396.
        satisfactionBarLength = 200;
        this.satisfactionBarHeight = this.satisfactionBarTemp.GetComponent<tk2dSlicedSprite>().dimensions.y;
        satisfactionBarDimension = new Vector2(satisfactionBarLength, satisfactionBarHeight);
    }

    void FixedUpdate()
    {
        // Builds the debug line from each closed segment length, then the current segment count
        // and the pending special state.
        s = String.Empty;
        for (int i = 0; i < path.Count; i++)
        {
            s = s + path[i].ToString() + "/";
        }
        s += lastSelectedDummyColorNo.ToString();
        s += "/ is in current color: " + isInCurrentColor.ToString();
        s += "/ is in current bomb color: " + isInCurrentBombColor.ToString();
        s += "/ no of bombs: " + bombSpecialDummy.Count.ToString();
        s += "/ no of linkers: " + linkerSpecialDummy.Count.ToString();

        if (!isPaused && isStarted)
        {
            // Bar drain runs once per fixed step while the game is running. At the default 50
            // steps per second this is 2.5 units a second.
            satisfactionBarLength -= 0.05f;
            this.satisfactionBarDimension.x = this.satisfactionBarLength;
            // Only the active bar is resized. The normal bar keeps its last width while the red
            // one is in use.
            if (!isInRed)
            {
                satisfactionBarTemp.GetComponent<tk2dSlicedSprite>().dimensions = this.satisfactionBarDimension;
            }
            else
            {
                satisfactionBarTempRed.GetComponent<tk2dSlicedSprite>().dimensions = this.satisfactionBarDimension;
            }
            // The bar tutorial (index 11) is shown once the normal bar drops to 112. The line
            // below repeats the check at 52 in case 112 was passed while red.
            if (satisfactionBarLength <= 112 && !isInRed && !playersInstructions[11])
            {
                base.gameObject.SendMessage("instructionAnimate", 11);
            }
            // 52 is the bar's floor width. While red, reaching it drops back to the normal bar at
            // 394. Otherwise the game is lost.
            if (satisfactionBarLength <= 52)
            {
                if (!playersInstructions[11])
                {
                    base.gameObject.SendMessage("instructionAnimate", 11);
                }
                if (isInRed)
                {
                    satisfactionBarTempRed.GetComponent<tk2dSlicedSprite>().color = new Color(1, 1, 1, 0);
                    this.satisfactionBarLength = 394;
                    isInRed = false;
                }
                else
                {
                    this.satisfactionBarLength = 52;
                    isPaused = true;
                    isFinished = true;
                    // A loss creates the pause menu directly and sets isFinished, so resume
                    // refuses and only restart or back leave the screen.
                    this.pauseMenuObject = Instantiate(this.pauseMenu) as GameObject;
                    GameState = "You Lose!";
                    highScoreFunction();
                }
            }

            // 396 is the bar's full width. The length is clamped there and the game is reported as
            // won.
            if (this.satisfactionBarLength >= 396)
            {
                // Winning does not pause the game. On the next step the drain brings the bar to
                // 395.95 and play goes on, so the result can be set again each time the bar
                // refills.
                this.satisfactionBarLength = 396;
                GameState = "You Win!";
                highScoreFunction();
            }
        }

        // Runs on every fixed step, paused or not, so the grid follows tiles while they fall.
        setPosition();
        // The last 50 squared-acceleration samples are kept as a sliding window, oldest at index 0
        // and newest at index 49.
        for (int i = 1; i <= 49; i++)
            axelBuffer[i - 1] = axelBuffer[i];
        // Input.acceleration is measured in g, so a phone at rest gives about 1 per sample and a
        // full window at rest sums to about 50. Passing 150 needs an average above 3, about 1.73
        // g.
        axelBuffer[49] = Input.acceleration.sqrMagnitude;
        // A shake triggers when the summed window exceeds 150 and at least 3 seconds have passed
        // since the last shake.
        if (axelBuffer.Sum(x => x) > 150f && DateTime.Now - lastShuffleTime > TimeSpan.FromSeconds(3))
        {
            lastShuffleTime = DateTime.Now;
            // Filling the window with −50 makes its sum −2500. Roughly a full window of strong
            // shaking is needed before it can pass 150 again, so one shake cannot fire twice.
            for (int i = 0; i < axelBufferLength; i++)
            {
                axelBuffer[i] = -50f;
            }
            if (!bossFightOn)
            {
                // The idle-hint timer is reset so a hint does not blink right after the reshuffle.
                newDetectHintNeedoff();
                Shuffle();
            }
            // A shake costs 30 bar units even during the boss fight, when no shuffle happens.
            satisfactionBarLength -= 30f;
        }
        // All four progress arrays are written to PlayerPrefs on every fixed step, so saved
        // progress tracks the live arrays.
        PlayerPrefsX.SetBoolArray("PlayersObjectives" + playerNumber.ToString(), playersObjectives);
        PlayerPrefsX.SetBoolArray("ObjectivesState" + playerNumber.ToString(), objectivesState);
        PlayerPrefsX.SetIntArray("ObjectivesNumber" + playerNumber.ToString(), objectivesNumber);
        PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber.ToString(), playersInstructions);
    }

    /// <summary>
    /// Reshuffles the same multiset of tiles into a random layout. It only runs when every cell
    /// holds a settled tile and no restart is pending.
    /// </summary>
    public void Shuffle()
    {
        if (!isRestarting && allDummiesNotMoving())
        {
            // deadEndCounterOn is cleared when the board had no available move before the
            // reshuffle.
            if (deadEndCounterOn && this.lookForAvailableMove() == null)
                deadEndCounterOn = false;
            // The old selection is dropped because its tiles are about to be destroyed.
            selected.Clear();
            for (int j = 0; j < 8; j++)
            {
                for (int i = 0; i < 7; i++)
                {
                    // Colours are read before destruction. Destroy takes effect at the end of the
                    // frame, so the grid entries stay readable for the rest of this loop.
                    tempDummies.Add(dummies[i, j].GetComponent<colorID>().color);
                    Destroy(dummies[i, j]);
                }
            }
            // The new tiles spawn at their final rows and are then lifted 2 to 4 units by iTween,
            // so they fall back into place.
            colNo = new int[7];
            // This is the y of row 0, so tile (i, j) spawns at startX + i·xdistance and at row 0
            // plus j·ydistance.
            axis.y = -0.8853594f;
            axis.x = startX;
            axis.z = 0;
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    // A random remaining colour is drawn without replacement. Each of the 56
                    // colours is used exactly once, because tempDummies holds exactly 56 entries
                    // after the loop above.
                    int k = UnityEngine.Random.Range(0, tempDummies.Count);
                    Rigidbody toInstantiate;
                    if(tempDummies[k].Equals(Red))
                    {
                        toInstantiate = squarR;
                    }
                    else if (tempDummies[k].Equals(Green))
                    {
                        toInstantiate = squarG;
                    }
                    else if (tempDummies[k].Equals(Yellow))
                    {
                        toInstantiate = squarY;
                    }
                    else if (tempDummies[k].Equals(Blue))
                    {
                        toInstantiate = squarB;
                    }
                    else if (tempDummies[k].Equals(Magenta))
                    {
                        toInstantiate = squarP;
                    }
                    else if (tempDummies[k].Equals(Black))
                    {
                        toInstantiate = squarThunder;
                    }
                    else if (tempDummies[k].Equals(White))
                    {
                        toInstantiate = squarBomb;
                    }
                    else
                    {
                        // Any colour that matches none of the seven named ones becomes a linker,
                        // the Pink tile.
                        toInstantiate = squarLinker;
                    }
                    tempDummies.RemoveAt(k);
                    Rigidbody t = Instantiate(toInstantiate, axis, transform.rotation) as Rigidbody;
                    // Each tile is lifted by its own random height over 1 s, so the tiles land at
                    // different times.
                    iTween.MoveAdd(t.gameObject, new Vector3(0, UnityEngine.Random.Range(2f, 4f), 0), 1);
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
    /// True only when every one of the 56 cells has a tile that getDummy returns, meaning none is
    /// missing or selectablitylock'd.
    /// </summary>
    public bool allDummiesNotMoving()
    {
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                Vector2 temp = new Vector2(i, j);
                // A tile destroyed by a release or a shuffle compares equal to null until
                // setPosition records its replacement, so this also waits for refills to settle.
                if (dummies[i, j] == null)
                    return false;
                if (!this.getDummy(temp))
                    return false;
            }
        }
        return true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isRestarting)
        {
            // Recounted every frame, so reaching an even level switches bossFightOn on in the same
            // frame.
            levelController();
            menuFunctions();

            // Started by its name so killBoss can stop it with StopCoroutine(string).
            if (bossFightOn && isStarted&&!bossVisible)
            {
                StartCoroutine("bossFight");
                bossVisible = true;
            }

            // Any press resets the idle timer. With no press, newDetectHintNeedon checks whether 5
            // s have passed.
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
                if (!touchLock)
                {
                    // tempPath is cleared only on the first pressed frame, so it keeps the last
                    // release's entry until a new drag starts.
                    if (!isPressed)
                    {
                        tempPath.Clear();
                    }
                    tempArray.Clear();
                    // TouchPos runs on every held frame, so sliding over a tile adds it as soon as
                    // the finger reaches it.
                    TouchPos();
                    isPressed = true;
                }
            }
            else if (isPressed)
            {
                // Release handling. The order matters: tiles are dropped, blockades and specials
                // are added, and only then is everything destroyed and scored.
                linkerIsSelected = false;
                // The last segment is counted in path only if it reached 3. A shorter tail is
                // discarded below.
                if (!touchLock && lastSelectedDummyColorNo >= 3)
                {
                    this.path.Add(lastSelectedDummyColorNo);
                    tempPath.Add(lastSelectedDummyColorNo);
                }
                touchLock = false;

                int temp = selected.Count;
                if (lastSelectedDummyColorNo < 3 && !firstIsBomb)
                {
                    // Removes the trailing segment of fewer than 3 tiles from selected. The i >= 0
                    // guard covers a count that went negative during undo.
                    for (int i = temp - 1; i > temp - 1 - this.lastSelectedDummyColorNo; i--)
                    {
                        // For example, with 7 selected tiles and a tail of 2, i runs from 6 down
                        // to 5 and removes the last two entries.
                        if (i >= 0)
                        {
                            if (this.getDummy(((Vector2)this.selected[i])).GetComponent<colorID>().isThunderSpecial)
                            {
                                // The tile's colour leaves thunderColor, so the board-wide clear
                                // no longer includes it.
                                this.thunderColor.Remove(this.getDummy(((Vector2)this.selected[i])).GetComponent<colorID>().color);
                            }
                           
                            // The tile stays on the board and loses its selected flag.
                            this.getDummy(((Vector2)this.selected[i])).GetComponent<colorID>().isSelected = false;
                            this.selected.RemoveAt(i);
                        }
                        
                    }
                }
                // A tile counts as blockaded when selected tiles lie beyond it in all four
                // directions. Only interior cells (cols 1..5, rows 1..6) are checked, so edge
                // tiles are never captured.
                for (int i = 1; i < 6; i++)
                {
                    for (int j = 1; j < 7; j++)
                    {
                        Vector2 temp2 = new Vector2(i, j);
                        if (this.getDummy(temp2))
                        {
                            if (!this.getDummy(temp2).GetComponent<colorID>().isSelected)
                            {
                                // Tiles added here do not get isSelected, so they cannot count
                                // toward blockading another tile in the same loop.
                                if (this.isBlockaded(temp2))
                                {
                                    this.selected.Add(temp2);
                                }
                            }
                        }
                    }
                }
                // A bomb tap is not scored as a path. The bomb is marked triggered, and
                // addBombVictims clears the area in timed rounds.
                if (firstIsBomb)
                {
                    // selected holds only the bomb here. A cancelled tap empties it, and a single
                    // tile cannot blockade anything.
                    Vector2 first = (Vector2)selected[0];
                    selected.Clear();
                    this.getDummy(first).GetComponent<colorID>().isSelected = false;
                    this.getDummy(first).GetComponent<colorID>().isTriggered = true;
                    this.getDummy(first).SendMessage("triggerEffect");
                    // After this, selected is empty, so the rest of the release only clears
                    // bookkeeping and scores an empty path.
                    base.gameObject.SendMessage("addBombVictims");
                }
                firstIsBomb = false;
                // tempArray receives the colours of plain tiles only. Bombs, linkers and thunder
                // tiles are left out.
                for (int i = 0; i < selected.Count; i++)
                {
                    if (!this.getDummy((Vector2)selected[i]).GetComponent<colorID>().isBomb && !this.getDummy((Vector2)selected[i]).GetComponent<colorID>().isLinker && !this.getDummy((Vector2)selected[i]).GetComponent<colorID>().isThunderSpecial)
                    {
                        tempArray.Add(this.getDummy((Vector2)selected[i]).GetComponent<colorID>().color);
                    }
                }
                // (10, 10) is off the board, so it matches no pending bomb or linker cell unless a
                // thunder tile is placed.
                Vector2 dummyundertriangle = new Vector2(10,10);
                // Three or more closed segments turn the last selected tile into a thunder tile.
                // That tile is removed from selected so it survives the clear. dummyundertriangle
                // records the cell so no bomb or linker overwrites it.
                if (path.Count >= 3)
                {                         

                    // World position of the last selected cell, using the same row-0 y as Shuffle.
                    Vector3 temp4 = new Vector3(startX + xdistance * ((Vector2)selected[selected.Count - 1]).x, -0.8853594f + ydistance * ((Vector2)selected[selected.Count - 1]).y, 0);
                    Destroy(this.getDummy((Vector2)selected[selected.Count - 1]));
                    // The thunder tile spawns at the cell itself, not above the board, so it takes
                    // the place of the removed tile.
                    Instantiate(squarThunder, temp4, this.transform.rotation);
                  dummyundertriangle=(Vector2)selected[selected.Count - 1];
                    selected.RemoveAt(selected.Count - 1);
                    if (!playersInstructions[8])
                    {
                        base.gameObject.SendMessage("instructionAnimate", 8);
                    }
                }                       
                lastSelectedDummyColorNo = 0;
                // For each queued thunder colour, every unselected, unlocked tile of that colour
                // joins the clear, at 20 points each. Linker and thunder colours themselves are
                // skipped.
                for (int i = 0; i < thunderColor.Count; i++)
                {
                    if (!thunderColor[i].Equals(squarLinker.GetComponent<colorID>().color) && !thunderColor[i].Equals(squarThunder.GetComponent<colorID>().color))
                    {
                        for (int j = 0; j < 7; j++)
                        {
                            for (int k = 0; k < 8; k++)
                            {
                                // Boss-locked tiles are never pulled in. Tiles already selected
                                // are skipped, so nothing is listed twice.
                                if (dummies[j, k] != null && dummies[j, k].GetComponent<colorID>().color.Equals(thunderColor[i]) && !dummies[j, k].GetComponent<colorID>().isSelected && !dummies[j, k].GetComponent<colorID>().bossLock)
                                {
                                    Vector2 temp5 = new Vector2();
                                    temp5.x = dummies[j, k].GetComponent<colorID>().col;
                                    temp5.y = dummies[j, k].GetComponent<colorID>().row;
                                    selected.Add(temp5);
                                    // Example: a thunder colour matching 6 other tiles adds 120 to
                                    // this release before ComputeScore runs.
                                    additiveScore += 20;
                                }
                            }
                        }
                    }
                }
                thunderColor.Clear();
                thunder3match = false;
                // Each pending bomb cell is replaced by a fresh bomb and kept out of the clear.
                for (int i = 0; i < bombSpecialDummy.Count; i++)
                {
                    Vector2 temp5 = new Vector2();                           
                    temp5 = (Vector2)bombSpecialDummy[i];
                    // Skipped when the pending cell became the thunder tile, so the thunder is not
                    // replaced.
                    if (!dummyundertriangle.Equals(temp5))
                    {
                        // Removing the cell from selected keeps the destroy loop below from
                        // clearing the new bomb.
                        this.selected.Remove(temp5);
                        Vector3 temp4;
                        temp4.y = -0.8853594f + ydistance * (int)temp5.y;
                        temp4.x = startX + xdistance * (int)temp5.x;
                        temp4.z = 0;
                        // The old tile is destroyed and a bomb prefab spawns at the same cell
                        // position.
                        Destroy(this.getDummy(temp5));
                        Instantiate(squarBomb, temp4, this.transform.rotation);
                        if (!playersInstructions[6])
                        {
                            base.gameObject.SendMessage("instructionAnimate", 6);
                        }
                    }
                }
                bombSpecialDummy.Clear();
                isInCurrentBombColor = false;
                // Linkers are handled the same way as bombs, after them.
                for (int i = 0; i < linkerSpecialDummy.Count; i++)
                {
                    Vector2 temp5 = new Vector2();
                    temp5 = (Vector2)linkerSpecialDummy[i];
                    if (!dummyundertriangle.Equals(temp5))
                    {
                        this.selected.Remove(temp5);
                        Vector3 temp4;
                        temp4.y = -0.8853594f + ydistance * (int)temp5.y;
                        temp4.x = startX + xdistance * (int)temp5.x;
                        temp4.z = 0;
                        Destroy(this.getDummy(temp5));
                        Instantiate(squarLinker, temp4, this.transform.rotation);
                        if (!playersInstructions[4])
                        {
                            base.gameObject.SendMessage("instructionAnimate", 4);
                        }
                    }
                }
                linkerSpecialDummy.Clear();
                isInCurrentColor = false;

                // Recounted because blockades, thunder matches and specials changed selected
                // above.
                temp = selected.Count;

                for (int i = 0; i < temp; i++)
                {
                    Vector2 temp2 = new Vector2();
                    temp2 = (Vector2)selected[i];
                    GameObject exp = explosionSmallEffect;
                    // Explosion effect at the tile, tinted with the tile's colour at alpha 0.7.
                    GameObject explosionObject = Instantiate(exp,getDummy(temp2).transform.position,transform.rotation) as GameObject;
                    explosionObject.GetComponent<tk2dSprite>().color = new Color(this.getDummy(temp2).GetComponent<colorID>().color.r, this.getDummy(temp2).GetComponent<colorID>().color.g, this.getDummy(temp2).GetComponent<colorID>().color.b, 0.7f);
                    Destroy(getDummy(temp2));
                    rand = UnityEngine.Random.Range(0, 5);
                    // Replacement tiles spawn above the board, stacked 0.3 apart per column. colNo
                    // counts how many were already dropped into each column during this release.
                    axis.y = startY + 0.3f * colNo[(int)temp2.x];
                    axis.x = startX + xdistance * (int)temp2.x;
                    axis.z = 0;
                    Instantiate(squars[rand], axis, transform.rotation);
                    colNo[(int)temp2.x]++;
                    axis.x += xdistance;
                }
                selected.Clear();
                // ComputeScore is handed path by reference, but path is cleared on the next line.
                // Only its start, before the first yield, sees the lengths.
                base.StartCoroutine(ComputeScore(path));
                path.Clear();
                // Clearing isPressed ends the release. The next press clears tempPath again.
                this.isPressed = false;

                for (int i = 0; i < 7; i++)
                {
                    colNo[i] = 0;
                }
            }
        }
    }
    /// <summary>
    /// Bomb chain reaction, run in rounds. Each round collects every triggered bomb, clears its 3×3
    /// area and triggers any bomb inside it. It then scores the round and waits 1 s. Input stays
    /// locked until a round finds no triggered bomb.
    /// </summary>
    IEnumerator addBombVictims()
    {
        touchLock = true;
        ArrayList bombVictims = new ArrayList();
        ArrayList triggeredBombs = new ArrayList();
        // Each pass is one round. The loop ends only when a scan finds no triggered tile.
        while(true)
        {
            touchLock = true;
            triggeredBombs.Clear();
            bombVictims.Clear();
            // Finds every triggered tile on the board, including bombs triggered in the previous
            // round.
            for (int i = 0; i < 7; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    Vector2 temp = new Vector2(i, j);
                    if (this.getDummy(temp))
                    {
                        if (this.getDummy(temp).GetComponent<colorID>().isTriggered)
                        {
                            triggeredBombs.Add(getDummy(temp));
                        }
                    }
                }
            }
            if (triggeredBombs.Count == 0)
            {
                break;
            }
            else
            {
                for (int i = 0; i < triggeredBombs.Count; i++)
                {
                    // The centre is listed first, so the triggering bomb itself is destroyed even
                    // though the area check below skips bombs.
                    Vector2 center = new Vector2(((GameObject)triggeredBombs[i]).GetComponent<colorID>().col, ((GameObject)triggeredBombs[i]).GetComponent<colorID>().row);
                    bombVictims.Add(center);
                    // The 3×3 area may reach off the board. getDummy returns null there, so an
                    // edge bomb clears fewer tiles: a corner bomb with no locked neighbours clears
                    // itself and 3 tiles.
                    for (int j = (int)center.x - 1; j <= (int)center.x + 1; j++)
                    {
                        for (int k = (int)center.y - 1; k <= (int)center.y + 1; k++)
                        {
                            Vector2 tempB = new Vector2(j, k);
                            if (this.getDummy(tempB))
                            {
                                // The centre is a bomb too and is flagged again here, but it is
                                // already in the victim list.
                                if (this.getDummy(tempB).GetComponent<colorID>().isBomb)
                                {
                                    this.getDummy(tempB).GetComponent<colorID>().isTriggered = true;
                                    this.getDummy(tempB).SendMessage("triggerEffect");
                
                                }
                                // Bombs in the blast are triggered rather than destroyed, so they
                                // explode in the next round. Boss-locked tiles are spared.
                                if (!bombVictims.Contains(tempB))
                                {
                                    if (!getDummy(tempB).GetComponent<colorID>().isBomb && !getDummy(tempB).GetComponent<colorID>().bossLock)
                                    {
                                        bombVictims.Add(tempB);
                                    }
                                }
                                // A locked tile in the blast hits the spider instead of being
                                // destroyed.
                                if (this.getDummy(tempB).GetComponent<colorID>().bossLock)
                                {
                                    this.bossHit = true;
                                }
                            }
                          
                        }
                    }
                }
                // One camera shake per round.
                this.gameObject.SendMessage("shakeCamera");
                int temp2 = bombVictims.Count;
                // A fresh column counter each round, so every round's refills start again at
                // startY.
                int[] colNoB = new int[7];
                for (int i = 0; i < temp2; i++)
                {
                    Vector2 temp3 = new Vector2();
                    temp3 = (Vector2)bombVictims[i];
                    GameObject exp = explosionSmallEffect;
                    GameObject explosionObject = Instantiate(exp, getDummy(temp3).transform.position, transform.rotation) as GameObject;
                    explosionObject.GetComponent<tk2dSprite>().color = new Color(this.getDummy(temp3).GetComponent<colorID>().color.r, this.getDummy(temp3).GetComponent<colorID>().color.g, this.getDummy(temp3).GetComponent<colorID>().color.b, 0.7f);
                    Destroy(getDummy(temp3));
                    rand = UnityEngine.Random.Range(0, 5);
                    axis.y = startY + 0.3f * colNoB[(int)temp3.x];
                    axis.x = startX + xdistance * (int)temp3.x;
                    axis.z = 0;
                    Instantiate(squars[rand], axis, transform.rotation);
                    colNoB[(int)temp3.x]++;
                    axis.x += xdistance;
                }

            }
            // Each round is scored as a single segment with the number of cleared tiles as its
            // length. A round of 9 gives 50 + 6×20 = 170.
            path.Add(bombVictims.Count);
            // The field path is borrowed for the score. touchLock stays set throughout, so
            // TouchPos adds nothing to it while rounds run.
            base.StartCoroutine(ComputeScore(path));
            path.Clear();
            // The 1 s gap lets each round's refills fall before the next scan.
            yield return new WaitForSeconds(1);
        }
        // Input is unlocked only after the last round.
        touchLock = false;

    }

    /// <summary>
    /// Scores one release. i + 1 is the segment's position in path, so later segments in one drag
    /// weigh more. A bomb round that clears only its own tile scores 50 + (1 − 3) × 20 = 10. A
    /// third of the total also goes onto the satisfaction bar.
    /// </summary>
    IEnumerator ComputeScore(ArrayList path)
    {
        for (int i = 0; i < path.Count; i++)
        {
            int tempScore = 0;
            int temppath = (int)path[i];
            tempScore += axelBufferLength;
            temppath -= 3;
            tempScore += temppath * 20;
            tempScore *= i + 1;
            additiveScore += tempScore;
        }
        // score is changed directly, so the text is refreshed by hand below.
        this.score += additiveScore;
        // additiveScore / 3 is integer division. A release worth 230 adds 76 to the bar, not
        // 76.67.
        if(satisfactionBarLength + additiveScore / 3 <= 396)
        {
            // Example: 230 points add 76 units, a little over 30 s of drain at 2.5 units a second.
            this.satisfactionBarLength += additiveScore / 3;
        }
        else
        {
            // Overflow past 396 switches to the red bar. The red bar starts at 52 plus the
            // surplus. For example, a bar at 380 gaining 40 becomes red at 52 + 24 = 76.
            float extra = satisfactionBarLength + additiveScore / 3 - 396;
            this.satisfactionBarLength = 396;
            this.satisfactionBarDimension.x = this.satisfactionBarLength;
            this.satisfactionBarTemp.GetComponent<tk2dSlicedSprite>().dimensions = this.satisfactionBarDimension;
            isInRed = true;
            this.satisfactionBarTempRed.GetComponent<tk2dSlicedSprite>().color = new Color(1, 1, 1, 1);
            this.satisfactionBarLength = 52 + extra;
        }
        // Started before the caller clears path, so it can still read the segment lengths.
        base.StartCoroutine(ComputeEncouragementText());
        this.scoreText.text = this.score.ToString();
        this.scoreText.Commit();
        // Shake strength grows with the release score. 230 gives 230 / 10 / 10f = 0.23 per axis.
        iTween.ShakeScale(scoreText.gameObject, new Vector3(additiveScore / 10 / 10f, additiveScore / 10 / 10f, additiveScore / 10 / 10f), 0.2f);
        yield return new WaitForSeconds(0);
        // additiveScore is reset only after the yield, one frame later. Thunder bonuses or another
        // release added in that frame are counted into this display and then cleared.
        additiveScore = 0;
    }
    /// <summary>
    /// Shows praise for each segment of 4 or more, shortest first, 0.4 s apart. It then shows a
    /// combo banner chosen by the number of segments: 2 gives double, 3 triple, 4 ultra, 5 to 10
    /// ownage.
    /// </summary>
    IEnumerator ComputeEncouragementText()
    {
        // This reads the field path, not ComputeScore's argument. It starts when ComputeScore
        // calls it, before the field is cleared.
        int[] pad = new int[path.Count];
        for (int i = 0; i < path.Count; i++)
        {
            pad[i] = (int)path[i];
        }
        // Sorted ascending, so the longest segment's praise shows last.
        pad = (from list in pad orderby list select list).ToArray();
        foreach (int i in pad)
        {
            switch (i)
            {
                case 4:
                    base.StartCoroutine(DisplayEncouragementText(dominating));
                    break;
                case 5:
                    base.StartCoroutine(DisplayEncouragementText(megamatch));
                    break;
                case 6:
                    base.StartCoroutine(DisplayEncouragementText(unstoppable));
                    break;
                case 7:
                    base.StartCoroutine(DisplayEncouragementText(wickedmatch));
                    break;
                case 8:
                    base.StartCoroutine(DisplayEncouragementText(monstermatch));
                    break;
                case 9:
                    base.StartCoroutine(DisplayEncouragementText(godlike));
                    break;
                case 10:
                case 11:
                case 12:
                case 13:
                    base.StartCoroutine(DisplayEncouragementText(beyondgodlike));
                    break;
            }
            // Only lengths above 3 wait. For example, pad [3, 5, 7] shows megamatch, waits 0.4 s,
            // shows wickedmatch, waits 0.4 s and then shows the triple combo.
            if (i > 3)
            {
                yield return new WaitForSeconds(0.4f);
            }
        }
        GameObject[] comboTexs = new GameObject[] { doublecombo, triplecombo, ultracombo, ownage, ownage, ownage, ownage, ownage, ownage };
        if (pad.Length > 1)
        {
            // The index is the segment count minus 2, clamped to the last entry. 12 segments give
            // Min(10, 8) = 8, still ownage.
            base.StartCoroutine(DisplayEncouragementText(comboTexs[Math.Min(pad.Length - 2, comboTexs.Length - 1)]));
        }
    }
    /// <summary>
    /// Shows the effect and the praise object together and removes the effect after about 0.47 s.
    /// It then starts a 0.3 s shrink of the text and destroys the text after 0.2 s, before the
    /// shrink finishes.
    /// </summary>
    IEnumerator DisplayEncouragementText(GameObject tempText)
    {
        GameObject tempEffect = Instantiate(encouragementEffect) as GameObject;
        GameObject encTxt = Instantiate(tempText) as GameObject;
        yield return new WaitForSeconds(0.466666675f);
        Destroy(tempEffect);
        iTween.ScaleTo(encTxt.gameObject, new Vector3(0.2f, 0.2f, 1), 0.3f);
        yield return new WaitForSeconds(0.2f);
        Destroy(encTxt);
    }
    /// <summary>
    /// Rebuilds the dummies grid each fixed step. A short ray is cast through the centre of every
    /// cell, and whatever tagged "dummy" object sits there is recorded along with its col/row.
    /// Cells with no hit keep their previous entry.
    /// </summary>
    void setPosition()
    {
        Vector3 temp;
        temp = new Vector3();
        // Rays run from z = −1 to z = 1 through each cell centre, so they cross the tile plane.
        temp.z = -1;
        for (int j = 0; j < 8; j++)
        {
            for (int i = 0; i < 7; i++)
            {
                temp.x = i*xdistance+startX;
                // The row origin here is −0.8853626, while spawning uses −0.8853594 and
                // tablePositionToAxis uses −0.8792735. All three land inside the same cell.
                temp.y = j*ydistance-0.8853626f;
                RaycastHit hit;
                if(Physics.Linecast(temp,new Vector3(temp.x,temp.y,1),out hit))
                {
                    // Only tiles update the grid. A hit on any other collider leaves the cell's
                    // previous entry in place.
                    if(hit.transform.tag == "dummy")
                    {
                        // Writes the cell onto the tile, so other code can read a tile's position
                        // from colorID.col and row.
                        hit.transform.gameObject.GetComponent<colorID>().col=i;
                        hit.transform.gameObject.GetComponent<colorID>().row=j;
                        dummies[i,j]=hit.transform.gameObject;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Casts a ray through the first touch, or the mouse when there is no touch, and passes the
    /// tile under it to Coditions. The pause button and tiles with selectablitylock or bossLock are
    /// ignored.
    /// </summary>
    void TouchPos()
    {
        if (Input.touchCount > 0)
        {
            this.touchpoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
        } else
        {
            this.touchpoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Physics.Linecast(touchpoint, new Vector3(touchpoint.x, touchpoint.y, 1), out touchHit) && !touchHit.transform.gameObject.Equals(PauseButton) && !touchHit.transform.gameObject.GetComponent<colorID>().selectablitylock && !touchHit.transform.gameObject.GetComponent<colorID>().bossLock)
        {
            Coditions(touchHit.transform.gameObject);
        }
    }

    /// <summary>
    /// Handles one touched tile while dragging. selected holds the whole drag path as (col, row).
    /// lastSelectedDummyColorNo counts tiles in the current same-colour segment. path collects the
    /// lengths of segments already closed by a colour change.
    /// </summary>
    void Coditions(GameObject hit)
    {
        // The touched cell comes from the col and row that setPosition wrote onto the tile.
        this.touchedCell.x = hit.GetComponent<colorID>().col;
        this.touchedCell.y = hit.GetComponent<colorID>().row;
        // The first tile starts a path with a segment length of 1. A White tile marks the drag as
        // a bomb tap rather than a path.
        if (selected.Count == 0)
        {
            this.lastSelectedDummyColorNo = 0;
            selected.Add(touchedCell);
            hit.SendMessage("highlightOn");
            hit.SendMessage("highlightAnimation");
            this.lastSelectedDummyColorNo++;
            // White is the bomb colour, so a drag that starts on a bomb becomes a bomb tap.
            if (this.getDummy(touchedCell).GetComponent<colorID>().color.Equals(White))
            {
                this.firstIsBomb = true;
            }
        }
        else if (!firstIsBomb)
        {
            // previousCell is the last tile in the path. Both the neighbour test and the undo test
            // are measured from it.
            previousCell = (Vector2)this.selected[this.selected.Count - 1];
            // Only an orthogonal neighbour of the last selected tile can extend or undo the path.
            // Diagonal or distant touches are ignored.
            if (((previousCell.x == touchedCell.x + 1 || previousCell.x == touchedCell.x - 1) && previousCell.y == touchedCell.y) || (previousCell.x == touchedCell.x && (previousCell.y == touchedCell.y + 1 || previousCell.y == touchedCell.y - 1)))
            {

                // Touching the tile before the last one means the player dragged back. The last
                // two entries are popped and the segment count is reduced by 2. The touched tile
                // is re-added below, so the net effect is one step back.
                if (this.getDummy(touchedCell).GetComponent<colorID>().isSelected && this.getDummy(touchedCell).Equals(this.getDummy((Vector2)this.selected[this.selected.Count - 2])))
                {
                    // popPath records that the undo reopened the previous segment. The length-4
                    // and length-3 branches below are then skipped.
                    bool popPath = false;
                    if(this.getDummy(previousCell).GetComponent<colorID>().isThunderSpecial)
                    {
                        // Backing out of a three-thunder chain cancels the all-colour effect. Only
                        // the colours of thunder tiles still earlier in the path are restored.
                        if (this.thunder3match)
                        {
                            // The chain is cancelled only if the undone thunder and both tiles
                            // before it in the path are thunder tiles.
                            if (this.getDummy(touchedCell).GetComponent<colorID>().isThunderSpecial && this.getDummy((Vector2)this.selected[this.selected.Count - 3]).GetComponent<colorID>().isThunderSpecial)
                            {
                                this.thunder3match = false;
                                this.thunderColor.Clear();
                                if (this.selected.Count > 3)
                                {
                                    for (int i = 0; i < this.selected.Count - 3; i++)
                                    {
                                        if (this.getDummy((Vector2)this.selected[i]).GetComponent<colorID>().isThunderSpecial)
                                        {

                                            this.thunderColor.Add(this.getDummy((Vector2)this.selected[i]).GetComponent<colorID>().color);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The colour is removed from thunderColor only if no other selected
                            // thunder tile shares it.
                            bool FindSame = false;
                            for (int i = 0; i < this.selected.Count - 1; i++)
                            {
                                if (this.getDummy((Vector2)this.selected[i]).GetComponent<colorID>().isThunderSpecial && this.getDummy(previousCell).GetComponent<colorID>().color.Equals(this.getDummy((Vector2)this.selected[i]).GetComponent<colorID>().color))
                                {
                                    FindSame = true;
                                    break;
                                }
                            }
                            if (!FindSame)
                            {
                                this.thunderColor.Remove(this.getDummy(previousCell).GetComponent<colorID>().color);
                            }
                        }
                    }
                    // Example: with path A, B, C, touching B pops C and B and the count falls from
                    // 3 to 1. B is added again further down, leaving A, B with a count of 2.
                    this.getDummy((Vector2)this.selected[this.selected.Count - 1]).GetComponent<colorID>().isSelected = false;
                    this.selected.RemoveAt(this.selected.Count - 1);
                    this.getDummy((Vector2)this.selected[this.selected.Count - 1]).GetComponent<colorID>().isSelected = false;
                    this.selected.RemoveAt(this.selected.Count - 1);
                    if (this.selected.Count >= 1)
                    {
                        previousCell = (Vector2)this.selected[this.selected.Count - 1];
                        this.lastSelectedDummyColorNo -= 2;
                    }
                    else if (selected.Count == 0)
                    {
                        this.lastSelectedDummyColorNo -= 2;
                    }
                 
                    if (path.Count > 0)
                    {
                        // A count of 0 or −1 means the undo crossed back into the previous
                        // segment. That segment's length is popped from path and continued. The
                        // bomb or linker flags are then re-derived from its restored length.
                        if (lastSelectedDummyColorNo == 0||lastSelectedDummyColorNo==-1)
                        {
                            // Example: segment [3] is closed, then one tile X of a new colour
                            // follows. Backing onto the third tile of the first segment pops X and
                            // that tile, and the count becomes −1. The reopened length is 3 + (−1)
                            // = 2, and the re-added tile brings it back to 3.
                            lastSelectedDummyColorNo = (int)path[path.Count - 1]+this.lastSelectedDummyColorNo;
                            path.RemoveAt(path.Count - 1);
                            popPath = true;
                            // A reopened segment of 6 or more without a linker has its bomb
                            // pending again.
                            if (this.lastSelectedDummyColorNo >= 6)
                            {
                                bool linkerExist = false;
                                for (int i = this.selected.Count - this.lastSelectedDummyColorNo; i < this.selected.Count; i++)
                                {
                                    if (this.getDummy((Vector2)this.selected[i]).GetComponent<colorID>().isLinker)
                                    {
                                        linkerExist = true;
                                        break;
                                    }
                                }
                                if (!linkerExist)
                                {
                                    this.isInCurrentBombColor = true;
                                    this.isInCurrentColor = false;
                                }
                            }
                            else if (this.lastSelectedDummyColorNo == 5)
                            {
                                this.isInCurrentColor = true;
                                this.isInCurrentBombColor = false;
                            }
                            else if (this.lastSelectedDummyColorNo == 4)
                            {
                                this.isInCurrentColor = false;
                                this.isInCurrentBombColor = false;
                            }
                        }
                    }
                    // A count of 5 becomes 6 once the touched tile is re-added below, so the
                    // segment is back in bomb range unless it holds a linker.
                    if (lastSelectedDummyColorNo == 5)
                    {
                        bool linkerExist = false;
                        // Looks through the last lastSelectedDummyColorNo entries of selected,
                        // which make up the current segment.
                        for (int i = this.selected.Count - 1; i >= this.selected.Count - this.lastSelectedDummyColorNo; i--)
                        {
                            if (this.getDummy((Vector2)this.selected[i]).GetComponent<colorID>().isLinker)
                            {
                                linkerExist = true;
                                break;
                            }
                        }
                        if(linkerExist)
                        {
                            this.isInCurrentColor = true;
                            this.isInCurrentBombColor = false;
                        }
                        else
                        {
                            this.isInCurrentColor = false;
                            this.isInCurrentBombColor = true;
                        }
                        this.linkerIsSelected = linkerExist;
                    }
                    if (!popPath && this.lastSelectedDummyColorNo == 4)
                    {
                        bool linkerExist = false;
                        for (int i = this.selected.Count - 1; i >= this.selected.Count - this.lastSelectedDummyColorNo; i--)
                        {
                            if (this.getDummy((Vector2)this.selected[i]).GetComponent<colorID>().isLinker)
                            {
                                linkerExist = true;
                                break;
                            }
                        }
                        if (!linkerExist)
                        {
                            // Dropping from 5 back to 4 without a linker turns the pending bomb
                            // back into a pending linker at the previous tile.
                            if (this.bombSpecialDummy.Count > 0)
                                this.bombSpecialDummy.RemoveAt(this.bombSpecialDummy.Count - 1);
                            this.isInCurrentBombColor = false;
                            this.isInCurrentColor = true;
                            this.linkerSpecialDummy.Add(this.previousCell);
                        }
                        this.linkerIsSelected = linkerExist;
                    }
                    // Back at 3, the segment no longer earns a linker, so the pending one is
                    // dropped.
                    if (!popPath && this.lastSelectedDummyColorNo == 3)
                    {
                        this.isInCurrentColor = false;
                        if (this.linkerSpecialDummy.Count > 0)
                            this.linkerSpecialDummy.RemoveAt(this.linkerSpecialDummy.Count - 1);
                    }
                    // Below 4 no special is pending, so only linkerIsSelected is refreshed.
                    if (this.lastSelectedDummyColorNo < 4)
                    {
                        bool linkerExist = false;
                        for (int i = this.selected.Count - 1; i >= this.selected.Count - this.lastSelectedDummyColorNo; i--)
                        {
                            if (this.getDummy((Vector2)this.selected[i]).GetComponent<colorID>().isLinker)
                            {
                                linkerExist = true;
                                break;
                            }
                        }
                        this.linkerIsSelected = linkerExist;
                    }
                }
                
                // These test the colour, not the isThunderSpecial or isLinker flags. A thunder or
                // linker that has already taken a neighbour's colour no longer counts as Black or
                // Pink.
                bool isBlack = this.getDummy(touchedCell).GetComponent<colorID>().color.Equals(Black);
                bool previousIsBlack = this.getDummy(previousCell).GetComponent<colorID>().color.Equals(Black);
                bool isPink = this.getDummy(touchedCell).GetComponent<colorID>().color.Equals(Pink);
                bool previousIsPink = this.getDummy(previousCell).GetComponent<colorID>().color.Equals(Pink);
                // Black tiles (thunder) and Pink tiles (linkers) take on the colour of the tile
                // they connect to. Thunder also registers that colour for a board-wide clear on
                // release.
                if (isBlack || previousIsBlack || isPink || previousIsPink)
                {
                    // Three thunder tiles in a row queue all five plain colours and light every
                    // tile on the board.
                    if (isBlack && previousIsBlack && this.selected.Count >= 2 && this.getDummy((Vector2)this.selected[this.selected.Count - 2]).GetComponent<colorID>().isThunderSpecial)
                    {
                        this.thunderColor.Add(Red);
                        this.thunderColor.Add(Magenta);
                        this.thunderColor.Add(Green);
                        this.thunderColor.Add(Blue);
                        this.thunderColor.Add(Yellow);
                        this.thunder3match = true;
                        for (int i = 0; i < 7; i++)
                        {
                            for (int j = 0; j < 8; j++)
                            {
                                // Every tile on the board is lit, not only those of one colour.
                                this.getDummy(new Vector2(i, j)).SendMessage("thunderEffectOn");
                            }
                        }
                    }
                    if (isBlack || isPink)
                    {
                        if (this.lastSelectedDummyColorNo > 0)
                        {
                            // A thunder or linker entered from a coloured tile takes that tile's
                            // colour. This only happens when the segment already has at least one
                            // tile.
                            this.getDummy(touchedCell).GetComponent<colorID>().color = this.getDummy(previousCell).GetComponent<colorID>().color;
                            // Contains keeps each colour queued once, and the matching tiles are
                            // lit only the first time.
                            if (isBlack && !this.thunderColor.Contains(this.getDummy(touchedCell).GetComponent<colorID>().color))
                            {
                                this.thunderColor.Add(this.getDummy(touchedCell).GetComponent<colorID>().color);
                                for (int i = 0; i < 7; i++)
                                {
                                    for (int j = 0; j < 8; j++)
                                    {
                                        if (dummies[i, j].GetComponent<colorID>().color.Equals(this.getDummy(touchedCell).GetComponent<colorID>().color)
                                            && !dummies[i, j].GetComponent<colorID>().isSelected)
                                        {
                                            dummies[i, j].SendMessage("thunderEffectOn");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (previousIsBlack || previousIsPink)
                    {
                        // Leaving a thunder or linker recolours the whole selected path to the new
                        // tile's colour.
                        for (int i = 0; i < selected.Count; i++)
                        {
                            // Every tile in the path is recoloured, earlier segments included, so
                            // after a special the whole selection carries the new colour.
                            this.getDummy((Vector2)this.selected[i]).GetComponent<colorID>().color = this.getDummy(touchedCell).GetComponent<colorID>().color;
                        }
                        if (previousIsBlack && !this.thunderColor.Contains(this.getDummy(touchedCell).GetComponent<colorID>().color))
                        {
                            this.thunderColor.Add(this.getDummy(touchedCell).GetComponent<colorID>().color);
                            for (int i = 0; i < 7; i++)
                            {
                                for (int j = 0; j < 8; j++)
                                {
                                    if (dummies[i, j].GetComponent<colorID>().color.Equals(this.getDummy(touchedCell).GetComponent<colorID>().color)
                                        && !dummies[i, j].GetComponent<colorID>().isSelected)
                                    {
                                        dummies[i, j].SendMessage("thunderEffectOn");
                                    }
                                }
                            }
                        }
                    }
                }
                // sameColor is recomputed after any recolouring above, so a thunder or linker counts
                // as the same colour as its neighbour.
                bool sameColor = this.getDummy(touchedCell).GetComponent<colorID>().color.Equals(this.getDummy(previousCell).GetComponent<colorID>().color);
                // Bombs can only start a path, never extend one.
                if (!this.getDummy(touchedCell).GetComponent<colorID>().isBomb)
                {
                    // A step is accepted if either tile is a linker, the colours match, or the
                    // current segment already has 3+ tiles. In that last case a colour change
                    // closes the segment.
                    if (this.getDummy(touchedCell).GetComponent<colorID>().isLinker || this.getDummy(previousCell).GetComponent<colorID>().isLinker || sameColor || this.lastSelectedDummyColorNo >= 3)
                    {
                        if (this.getDummy(touchedCell).GetComponent<colorID>().isLinker)
                        {
                            // A linker in the segment blocks the bomb branch below.
                            this.linkerIsSelected = true;
                        }
                        if (!sameColor && !this.getDummy(touchedCell).GetComponent<colorID>().isLinker && !this.getDummy(previousCell).GetComponent<colorID>().isLinker)
                        {
                            
                            // A colour change closes the current segment and stores its length in
                            // path. The new tile then starts the next segment at 1 via the
                            // increment below.
                            this.path.Add(this.lastSelectedDummyColorNo);
                            this.lastSelectedDummyColorNo = 0;
                            this.linkerIsSelected = false;
                            isInCurrentBombColor = false;
                            isInCurrentColor = false;
                        }
                        else if (this.lastSelectedDummyColorNo >= 5)
                        {
                            if (!this.linkerIsSelected)
                            {
                                if (isInCurrentBombColor)
                                {
                                    // The pending bomb moves to the newly touched cell.
                                    this.bombSpecialDummy.Remove(this.bombSpecialDummy[this.bombSpecialDummy.Count - 1]);
                                    this.bombSpecialDummy.Add(touchedCell);
                                }
                                else
                                {
                                    this.bombSpecialDummy.Add(touchedCell);
                                    this.isInCurrentBombColor = true;
                                    // The linker earned at 4 is withdrawn once the same segment
                                    // reaches 5. This only happens while fewer than two segments
                                    // are closed, matching the condition that created it.
                                    if (path.Count < 2)
                                    {
                                        if (this.linkerSpecialDummy.Count > 0)
                                        {
                                            this.linkerSpecialDummy.RemoveAt(this.linkerSpecialDummy.Count - 1);
                                        }
                                    }
                                    this.isInCurrentColor = false;
                                }
                            }
                        }
                        else if (path.Count < 2 && this.lastSelectedDummyColorNo >= 4)
                        {                               
                            if (isInCurrentColor)
                            {
                                if (this.linkerSpecialDummy.Count > 0)
                                {
                                    this.linkerSpecialDummy.Remove(this.linkerSpecialDummy[this.linkerSpecialDummy.Count - 1]);
                                }
                                this.linkerSpecialDummy.Add(touchedCell);
                            }
                            else
                            {
                                this.linkerSpecialDummy.Add(touchedCell);
                                this.isInCurrentColor = true;
                            }
                        }
                        // Only an unselected tile is added and counted.
                        if (!this.getDummy(touchedCell).GetComponent<colorID>().isSelected)
                        {
                            this.selected.Add(touchedCell);
                            this.lastSelectedDummyColorNo++;
                            hit.SendMessage("highlightOn");
                            hit.SendMessage("highlightAnimation");
                        }
                    }
                }
            }
        }
        else if (!hit.Equals(this.getDummy((Vector2)selected[0])))
        {
            firstIsBomb = false;
            this.getDummy((Vector2)selected[0]).GetComponent<colorID>().isSelected = false;
            this.selected.Clear();
            touchLock = true;
        }
    }

    /// <summary>
    /// Grid lookup. It returns null for any coordinate outside 0..6 × 0..7, for an empty cell, and
    /// for a tile with selectablitylock set. Unity's null check lets callers test the result as a
    /// bool.
    /// </summary>
    public GameObject getDummy(Vector2 a)
    {
        // Example: (7, 0) and (3, −1) return null without touching the array.
        if (a.x <= 6 && a.x >= 0 && a.y <= 7 && a.y >= 0)
        {
            GameObject temp = dummies[(int)a.x, (int)a.y];
            if (temp != null)
            {
                if (!temp.GetComponent<colorID>().selectablitylock)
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
    /// Runs every frame; each handler is removed before it is added, so it is wired once.
    /// </summary>
    public void menuFunctions()
    {
        if (isStarted)
        {
            if (!isPaused)
            {
                // Removing before adding keeps exactly one subscription, however many frames this
                // runs.
                PauseButton.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonPauseHandlerDelegate;
                PauseButton.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonPauseHandlerDelegate;
            }
            else
            {
                // Tutorial cards also pause play but create no menu, so this block is skipped
                // while a card is up.
                if (!isInstruction)
                {
                    newDetectHintNeedoff();
                    // Child 13 shows the level number.
                    pauseMenuObject.transform.GetChild(13).gameObject.GetComponent<tk2dTextMesh>().text = levelNum.ToString();
                    pauseMenuObject.transform.GetChild(13).gameObject.GetComponent<tk2dTextMesh>().Commit();
                    // Child 0 resumes, child 1 restarts and child 12 goes back.
                    pauseMenuObject.transform.GetChild(0).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonResumeHandlerDelegate;
                    pauseMenuObject.transform.GetChild(0).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonResumeHandlerDelegate;
                    pauseMenuObject.transform.GetChild(1).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonRestartHandlerDelegate;
                    pauseMenuObject.transform.GetChild(1).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonRestartHandlerDelegate;
                    pauseMenuObject.transform.GetChild(12).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonBackHandlerDelegate;
                    pauseMenuObject.transform.GetChild(12).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonBackHandlerDelegate;
                }
            }
        }
    }
    void ButtonSFXHandlerDelegate(tk2dButton source)
    {
    }
    void ButtonRestartHandlerDelegate(tk2dButton source)
    {
        this.restart();
    }
    /// <summary>
    /// Saves progress and returns to scene 0. This only works while paused.
    /// </summary>
    void ButtonBackHandlerDelegate(tk2dButton source)
    {
        if (isPaused)
        {
            PlayerPrefsX.SetBoolArray("PlayersObjectives" + playerNumber.ToString(), playersObjectives);
            PlayerPrefsX.SetBoolArray("ObjectivesState" + playerNumber.ToString(), objectivesState);
            PlayerPrefsX.SetIntArray("ObjectivesNumber" + playerNumber.ToString(), objectivesNumber);
            PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber.ToString(), playersInstructions);
            isStarted = false;
            StopAllCoroutines();
            // Scene 0 is loaded after StopAllCoroutines has stopped the boss, bomb and card
            // coroutines of this object.
            Application.LoadLevel(0);
            isPaused = false;
        }
    }
    /// <summary>
    /// Saves progress before reloading the current scene. This only works from the pause menu.
    /// </summary>
    public void restart()
    {
        if (isPaused)
        {
            PlayerPrefsX.SetBoolArray("PlayersObjectives" + playerNumber.ToString(), playersObjectives);
            PlayerPrefsX.SetBoolArray("ObjectivesState" + playerNumber.ToString(), objectivesState);
            PlayerPrefsX.SetIntArray("ObjectivesNumber" + playerNumber.ToString(), objectivesNumber);
            PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber.ToString(), playersInstructions);
            isStarted = false;
            StopAllCoroutines();
            // Application.loadedLevel is the current scene's index, so the same scene starts over.
            Application.LoadLevel(Application.loadedLevel);
            isPaused = false;
        }
    }
    /// <summary>
    /// Removes the new-objective badges. Then, unless the game is lost, it unpauses, restarts the
    /// idle timer, closes the menu and turns off the grey camera effect.
    /// </summary>
    void ButtonResumeHandlerDelegate(tk2dButton source)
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
            ((GrayscaleEffect)Camera.main.GetComponent("GrayscaleEffect")).enabled = false;
        }
    }
    /// <summary>
    /// Opens the pause menu. It shows the previous objective names, updates the objectives,
    /// animates the changed slots, saves progress, draws the progress bar and pauses.
    /// </summary>
    void ButtonPauseHandlerDelegate(tk2dButton source)
    {
        if (isPaused)
            return;
        pauseMenuObject = Instantiate(pauseMenu) as GameObject;
        ((GrayscaleEffect)Camera.main.GetComponent("GrayscaleEffect")).enabled = true;
        for (int i = 0; i < 3; i++)
        {
            // The old names show first, so objAnimate can swap each changed one in view.
            pauseMenuObject.transform.GetChild(9 + i).gameObject.GetComponent<tk2dTextMesh>().text = previusObjectiveNames[i];
            pauseMenuObject.transform.GetChild(9 + i).gameObject.GetComponent<tk2dTextMesh>().Commit();
        }
        pPNum = 0;
        // objectivesController(false) replaces finished objectives and flags their slots in
        // changedobjectivesState.
        this.objectivesController(false);
        for (int j = 0; j < 3; j++)
        {
            if (changedobjectivesState[j])
            {
                Vector3 newSize = pauseMenuObject.transform.GetChild(9+j).localScale;
                StartCoroutine(this.objAnimate(pauseMenuObject.transform.GetChild(9+j).gameObject,newSize,j));
                changedobjectivesState[j] = false;
                pPNum++;
            }
        }
        PlayerPrefsX.SetBoolArray("PlayersObjectives" + playerNumber.ToString(), playersObjectives);
        PlayerPrefsX.SetBoolArray("ObjectivesState" + playerNumber.ToString(), objectivesState);
        PlayerPrefsX.SetIntArray("ObjectivesNumber" + playerNumber.ToString(), objectivesNumber);
        PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber.ToString(), playersInstructions);
        // The objective progress bar is 52 wide plus 44.4 per completed objective. Objectives that
        // just changed are left out here so that objAnimate can grow the bar to include them.
        Vector2 levelbarVec = new Vector2(52 + (progressNum - pPNum) * 44.4f, 50);
        // Example: progressNum 3 with one changed slot draws 52 + 2 × 44.4 = 140.8, and objAnimate
        // grows it past 52 + 3 × 44.4 = 185.2.
        pauseMenuObject.transform.GetChild(7).gameObject.GetComponent<tk2dSlicedSprite>().dimensions = levelbarVec;
        Pause(true);
        
    }
   
    /// <summary>
    /// Animates one changed slot of the open pause menu. After 0.5 s the old label shrinks to
    /// nothing, the new name is set and scaled back, child j and a new badge pop in, and then the
    /// progress bar grows. Several slots can run this at once, each growing the same bar. Nothing
    /// happens during a boss fight.
    /// </summary>
    IEnumerator objAnimate(GameObject text, Vector3 newSize,int j)
    {
        //set new text for pause menu
        if (!bossFightOn)
        {
            yield return new WaitForSeconds(0.5f);
            iTween.ScaleTo(text, new Vector3(0, 0, 0), 0.5f);
            yield return new WaitForSeconds(0.5f);
            text.GetComponent<tk2dTextMesh>().text = objectiveNames[j];
            // Score for one release. Each entry in path is a segment length, and segment i (from
            // 0) scores (50 + (length − 3) × 20) × (i + 1). For path [3, 5]: 50×1 + 90×2 = 230.
            // The base of 50 reuses axelBufferLength, so changing the buffer size changes scoring
            // too.
            text.GetComponent<tk2dTextMesh>().Commit();
            iTween.ScaleTo(text, newSize, 0.5f);
            iTween.ScaleFrom(pauseMenuObject.transform.GetChild(j).gameObject,new Vector3(0.01f,0.01f,0.01f),0.5f);
            // The badge sits at x −0.43, on the row of label 9 + j, at z −12 in front of the menu.
            newSprite[j] = Instantiate(newText,new Vector3(-0.43f, pauseMenuObject.transform.GetChild(9 + j).transform.position.y, -12), transform.rotation) as GameObject;
            iTween.ScaleFrom(newSprite[j],new Vector3(0.01f,0.01f,0.01f),0.5f);
            yield return new WaitForSeconds(0.5f);
            // All three labels are copied, so a later pause shows the new names without animating
            // them.
            for (int i = 0; i < 3; i++)
            {
                previusObjectiveNames[i] = this.objectiveNames[i];
            }
            Vector2 levelbarVec = pauseMenuObject.transform.GetChild(7).gameObject.GetComponent<tk2dSlicedSprite>().dimensions;
            // Grows the bar 5 units every 0.1 s until it passes 52 + progressNum × 44.4.
            while (pauseMenuObject.transform.GetChild(7).gameObject.GetComponent<tk2dSlicedSprite>().dimensions.x <= 52 + (progressNum) * 44.4f)
            {
                // Example: from 140.8 toward 185.2, nine steps reach 185.8 in about 0.9 s.
                levelbarVec.x += 5;
                pauseMenuObject.transform.GetChild(7).gameObject.GetComponent<tk2dSlicedSprite>().dimensions = levelbarVec;
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    /// <summary>
    /// Debug overlay with the state string from s, a shuffle button and an end button.
    /// </summary>
    void OnGUI()
    {
        GUI.TextField(new Rect(10, 100, 2000, 20), s);
        if (GUI.Button(new Rect(20, 140, 200, 20), "shuffle"))
        {
            if (!bossFightOn)
            {
                Shuffle();
            }
        }

        if (GUI.Button(new Rect(20, 160, 200, 20), "end"))
        {
            for (int i = 0; i < 7; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // The complement also sets every other constraint flag. Z position and all
                    // rotations become frozen while X and Y are released.
                    Vector2 temp = new Vector2(i, j);
                    // Clears the X/Y freeze so every tile can drop freely.
                    this.getDummy(temp).rigidbody.constraints = ~(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY);
                }
            }
            // Shakes the tile at column 3, row 0 for 0.5 s.
            iTween.ShakePosition(getDummy(new Vector2(3, 0)), new Vector3(1, 1, 0), 0.5f);

        }
    }

    public void MuteSfx(bool state)
    {
        isSfxMute = state;
    }
    public void MuteMusic(bool state)
    {
        isMusicMute = state;
    }
    /// <summary>
    /// Only sets the flag. FixedUpdate, Update, bossFight and detectHintNeed read it.
    /// </summary>
    public void Pause(bool state)
    {
        isPaused = state;
    }

    /// <summary>
    /// Four countdown frames shown 1.2 s apart. The first tutorial card is then shown and play
    /// begins.
    /// </summary>
    IEnumerator SplashCountDown()
    {
        yield return new WaitForSeconds(1.2f);
        GameObject CountDownObj = Instantiate(CountDown) as GameObject;
        // Each frame grows in over 0.5 s and stays until 1.2 s have passed. It is then hidden, and
        // the sprite advances to the next countdown image.
        for (int i = 0; i < 4; i++)
        {
            iTween.ScaleTo(CountDownObj,new Vector3(1f,1f,1f),0.5f);
            yield return new WaitForSeconds(1.2f);
            CountDownObj.transform.localScale = new Vector3(0f, 0f, 0f);
            CountDownObj.GetComponent<tk2dSprite>().spriteId++;
        }
        Destroy(CountDownObj);
        // The first card is shown once per player and pauses play until dismissed.
        if (!playersInstructions[0])
        {
            int temp = 0;
            base.gameObject.SendMessage("instructionAnimate",temp);
        }
        newDetectHintNeedon();
        isStarted = true;
    }
    /// <summary>
    /// Scans cells column by column and returns the first tile that has a move, or null when none
    /// does. Shuffle and the hint timer use the result.
    /// </summary>
    public GameObject lookForAvailableMove()
    {
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                Vector2 temp = new Vector2(i, j);
                if (lookForAvailableMoveOnDummy(temp))
                {
                    return this.getDummy(temp);
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Looks for a three-in-a-row move that includes this tile, checking only a few shapes to the
    /// right and above. A missing neighbour gets an opaque grey colour that never equals any tile
    /// colour. A Black neighbour is treated as this tile's colour, so thunder works as a wildcard.
    /// </summary>
    public bool lookForAvailableMoveOnDummy(Vector2 temp)
    {
        // Offsets: up and down are one row, right is one column, rightup is two rows up, rdright
        // is two columns right, slanted1 is up-right and slanted2 is down-right.
        Vector2 up = new Vector2(temp.x, temp.y + 1);
        Vector2 down = new Vector2(temp.x, temp.y - 1);
        Vector2 right = new Vector2(temp.x + 1, temp.y);
        Vector2 rightup = new Vector2(temp.x, temp.y + 2);
        Vector2 rdright = new Vector2(temp.x + 2, temp.y);
        Vector2 slanted1 = new Vector2(temp.x + 1, temp.y + 1);
        Vector2 slanted2 = new Vector2(temp.x + 1, temp.y - 1);
        GameObject upObj, downObj, rightObj, rightupObj, rdrightObj, slanted1Obj, slanted2Obj;
        upObj = getDummy(up);
        downObj = getDummy(down);
        rightObj = getDummy(right);
        rightupObj = getDummy(rightup);
        rdrightObj = getDummy(rdright);
        slanted1Obj = getDummy(slanted1);
        slanted2Obj = getDummy(slanted2);
        Color tempc = this.getDummy(temp).GetComponent<colorID>().color;
        // A bomb always counts as a move, since it can be tapped alone.
        if (tempc.Equals(White))
        {
            return true;
        }
        Color upC;
        if (upObj)
        {
            upC = upObj.GetComponent<colorID>().color;
            if (upC.Equals(Black))
            {
                upC = tempc;
            }
        }
        else
        {
            upC = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        Color downC;
        if (downObj)
        {
            downC = downObj.GetComponent<colorID>().color;
            if (downC.Equals(Black))
            {
                downC = tempc;
            }
        }
        else
        {
            downC = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        Color rightC;
        if (rightObj)
        {
            rightC = rightObj.GetComponent<colorID>().color;
            if (rightC.Equals(Black))
            {
                rightC = tempc;
            }
        }
        else
        {
            rightC = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        Color rightupC;
        if (rightupObj)
        {
            rightupC = rightupObj.GetComponent<colorID>().color;
            if (rightupC.Equals(Black))
            {
                rightupC = tempc;
            }
        }
        else
        {
            rightupC = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        Color rdrightC;
        if (rdrightObj)
        {
            rdrightC = rdrightObj.GetComponent<colorID>().color;
            if (rdrightC.Equals(Black))
            {
                rdrightC = tempc;
            }
        }
        else
        {
            rdrightC = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        Color slanted1C;
        if (slanted1Obj)
        {
            slanted1C = slanted1Obj.GetComponent<colorID>().color;
            if (slanted1C.Equals(Black))
            {
                slanted1C = tempc;
            }
        }
        else
        {
            slanted1C = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        Color slanted2C;
        if (slanted2Obj)
        {
            slanted2C = slanted2Obj.GetComponent<colorID>().color;
            if (slanted2C.Equals(Black))
            {
                slanted2C = tempc;
            }
        }
        else
        {
            slanted2C = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        // Any adjacent linker counts as a move.
        if (upC.Equals(Pink) || downC.Equals(Pink) || rightC.Equals(Pink))
        {
            return true;
        }
        // Two thunder tiles within these seven cells count as a move.
        if (tempc.Equals(Black))
        {
            if (upC.Equals(Black) || downC.Equals(Black) || rightC.Equals(Black) || rightupC.Equals(Black) || rdrightC.Equals(Black) || slanted1C.Equals(Black) || slanted2C.Equals(Black))
            {
                return true;
            }
        }
        // Straight column: this tile, the one above and the one two above. The tempc.Equals(Black)
        // test lets a thunder tile pair with any two matching tiles.
        if (tempc.Equals(Black) || tempc.Equals(upC))
        {
            if (rightupC.Equals(upC))
                return true;
        }
        // Straight row: this tile and the next two to the right.
        if (tempc.Equals(Black) || tempc.Equals(rightC))
        {
            if (rightC.Equals(rdrightC))
            {
                return true;
            }
        }
        // Bent chain: this tile, the one below, then the one right of that. A drag may turn, so an
        // L of three orthogonal neighbours is a valid move.
        if (tempc.Equals(Black) || tempc.Equals(downC))
        {
            if (downC.Equals(slanted2C))
            {
                return true;
            }
        }
        // Bent chain: this tile, the one above, then the one right of that.
        if (tempc.Equals(Black) || tempc.Equals(upC))
        {
            if (upC.Equals(slanted1C))
            {
                return true;
            }
        }
        // Bent chain: this tile, the one to the right, then the one above that.
        if (tempc.Equals(Black) || tempc.Equals(rightC))
        {
            if (rightC.Equals(slanted1C))
            {
                return true;
            }
        }
        // Bent chain: this tile, the one to the right, then the one below that.
        if (tempc.Equals(Black) || tempc.Equals(rightC))
        {
            if (rightC.Equals(slanted2C))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Saves the score as the player's story-mode high score if it beats the value loaded in Start.
    /// PreviousHS is not updated, so repeated calls compare against the same old value.
    /// </summary>
    public void highScoreFunction()
    {
        if (PreviousHS < score)
        {
            PlayerPrefs.SetInt("StoryModeHighScore" + playerNumber.ToString(), score); 
        }
    }

    /// <summary>
    /// Coroutine form of the idle hint. After 5 unpaused seconds it blinks a possible move, or
    /// shuffles if none exists.
    /// </summary>
    public IEnumerator detectHintNeed()
    {
        //Keep count of the amount of time passed
        int noPlayTime = 0;
        // Counts whole idle seconds. A pause ends the loop early with the count below 5, and then
        // nothing else happens.
        while(noPlayTime<5 && !isPaused)
        {
          yield return new WaitForSeconds(1f);
          noPlayTime++;
        }
        //if the count of no Play Time >= predefined time
        if (noPlayTime >= 5)
        {
            GameObject temp;
            temp = lookForAvailableMove();
            if (temp)
            {
                temp.GetComponent<colorID>().isHint = true;
                //blink 4 times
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
                // No move was found, so the board is reshuffled.
                Shuffle();
            }
            noPlayTime = 0;
        }
    }
    /// <summary>
    /// Called every frame without touch. Once 5 s pass with no input, it hints one available move
    /// and restarts the timer. Touch input resets the timer via newDetectHintNeedoff.
    /// </summary>
    public void newDetectHintNeedon()
    {
        if (isStarted)
        {
            // A CompareTo result above 0 means strictly more than 5 s.
            if ((DateTime.Now - hintDetectStartTime).CompareTo(TimeSpan.FromSeconds(5)) > 0)
            {
                GameObject temp;

                if ((temp = lookForAvailableMove()))
                {
                    temp.GetComponent<colorID>().isHint = true;
                    //blink 4 times
                    for (int i = 0; i < 4; i++)
                    {
                        if (temp != null)
                        {
                            temp.SendMessage("blincking");
                        }
                    }
                    temp.GetComponent<colorID>().isHint = true;
                }
                // The timer restarts whether or not a move was found. Unlike detectHintNeed, this
                // path does not shuffle.
                hintDetectStartTime = DateTime.Now;
            }
        }
    }
    public void newDetectHintNeedoff()
    {
        this.hintDetectStartTime = DateTime.Now;
    }

    /// <summary>
    /// Converts a cell to world space. z places the sprite in front of or behind the tiles.
    /// </summary>
    private Vector3 tablePositionToAxis(int i, int j, float z)
    {
        Vector3 judgeTable;
        judgeTable.x = i * xdistance + startX;
        judgeTable.y = j * ydistance - 0.8792735f;
        judgeTable.z = z;
        return judgeTable;
    }
    /// <summary>
    /// Boss fight loop. Finished objectives are swapped for new ones and saved before the fight.
    /// The spider then sits on a random tile and locks it under a web.
    /// </summary>
    private IEnumerator bossFight()
    {
        // The state from before this fight is saved first. killBoss reloads it, which discards the
        // replacements picked below.
        PlayerPrefsX.SetBoolArray("ObjectivesState" + playerNumber.ToString(), objectivesState);
        PlayerPrefsX.SetIntArray("ObjectivesNumber" + playerNumber.ToString(), objectivesNumber);
        // Finished slots get a next objective in memory and are flagged for the pause animation.
        for (int i = 0; i < 3; i++)
        {
            if (this.objectivesState[i])
            {
                this.changedobjectivesState[i] = true;
                this.objectivesNumber[i] = this.findNext();
            }
            previusObjectiveNames[i] = string.Empty;
            // After the loop, slots 0 and 2 are blank and slot 1 reads BOSS FIGHT.
            previusObjectiveNames[1] = "BOSS FIGHT";
        }
        bossHit = false;
        // Random cell: column 0 to 6, row 0 to 7.
        int posi = UnityEngine.Random.Range(0, 7);
        int posj = UnityEngine.Random.Range(0, 8);
        Vector3 position = this.tablePositionToAxis(posi, posj, -5);
        ArrayList adjacentColors = new ArrayList();
        // The health bar is parented to the spider, so it follows every move.
        GameObject health = Instantiate(SpiderHealth, new Vector3(position.x - 0.2f, position.y + 0.1f, position.z), transform.rotation) as GameObject;
        bosstemp = Instantiate(Boss, position, transform.rotation) as GameObject;
        health.transform.parent = this.bosstemp.transform;
        while (true)
        {
            // Waits until the chosen cell holds a tile that is not selectablitylock'd.
            if (dummies[posi, posj] != null)
            {
                if (!dummies[posi, posj].GetComponent<colorID>().selectablitylock)
                {
                    break;
                }
            }
            yield return new WaitForSeconds(.01f);
        }
        // Parenting the spider to its tile makes it move with the tile while the tile falls.
        bosstemp.transform.parent = getDummy(new Vector2(posi, posj)).transform;
        locked = bosstemp.transform.parent.gameObject;
        locked.GetComponent<colorID>().bossLock = true;
        // The web at z −2 sits between the tile and the spider at z −5.
        web = Instantiate(Spiderweb, new Vector3(position.x, position.y, -2), transform.rotation) as GameObject;
        web.transform.parent = locked.transform;
        while (this.isStarted)
        {
            // The loop runs about every 0.01 s and reads the spider's cell from its parent tile.
            yield return new WaitForSeconds(.01f);     
            posi = bosstemp.transform.parent.GetComponent<colorID>().col;
            posj = bosstemp.transform.parent.GetComponent<colorID>().row;
            bosstemp.transform.position = new Vector3(bosstemp.transform.parent.position.x, bosstemp.transform.parent.position.y, -5);
            // The spider only moves when all four orthogonal neighbours exist or the board edge is
            // there. decideMove 0 to 3 picks down, up, left or right, and 4 means wait 2 s.
            if (getDummy(new Vector2(posi + 1, posj)) || posi == 6)
            {
                if (getDummy(new Vector2(posi, posj + 1)) || posj == 7)
                {
                    if (getDummy(new Vector2(posi - 1, posj)) || posi == 0)
                    {
                        if(getDummy(new Vector2(posi,posj-1)) || posj == 0)
                        {
                            // 0 to 4 with equal odds. A direction toward the board edge does
                            // nothing.
                            int decideMove = UnityEngine.Random.Range(0, 5);
                            Rigidbody nextObject;
                            
                            // The vacated tile is rebuilt in a colour that matches none of its
                            // neighbours, so the player cannot immediately include it in a match.
                            if (decideMove == 0 && posj > 0)
                            {
                                // Five colours minus the four neighbours' colours leaves at least
                                // one, so the random index below is always valid. Neighbours with
                                // special colours remove nothing.
                                adjacentColors.Add(Red);
                                adjacentColors.Add(Magenta);
                                adjacentColors.Add(Blue);
                                adjacentColors.Add(Green);
                                adjacentColors.Add(Yellow);
                                if (posi < 6)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi + 1, posj)).GetComponent<colorID>().color);
                                }
                                if (posj < 7)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi, posj+1)).GetComponent<colorID>().color);
                                }
                                if (posi > 0)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi - 1, posj)).GetComponent<colorID>().color);
                                }
                                if (posj > 0)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi, posj-1)).GetComponent<colorID>().color);
                                }
                                Color nextColor = (Color)adjacentColors[UnityEngine.Random.Range(0, adjacentColors.Count)];
                                adjacentColors.Clear();
                                if (nextColor.Equals(Red))
                                {
                                    nextObject = squarR;
                                }
                                else if (nextColor.Equals(Green))
                                {
                                    nextObject = squarG;
                                }
                                else if (nextColor.Equals(Yellow))
                                {
                                    nextObject = squarY;
                                }
                                else if (nextColor.Equals(Blue))
                                {
                                    nextObject = squarB;
                                }
                                else
                                {
                                    nextObject = squarP;
                                }
                                // The spider is detached first, because destroying a parent also
                                // destroys its children.
                                bosstemp.transform.parent = null;
                                Vector3 tempPosition = locked.transform.position;
                                Destroy(locked);
                                // The vacated tile is rebuilt where it was and stays locked under
                                // a new web while the spider walks away.
                                locked = (Instantiate(nextObject, tempPosition, transform.rotation) as Rigidbody).gameObject;
                                locked.GetComponent<colorID>().bossLock = true;
                                web = Instantiate(Spiderweb, new Vector3(tempPosition.x,tempPosition.y,-2), transform.rotation) as GameObject;
                                web.transform.parent = locked.transform;
                                // The spider creeps one cell in 0.01 steps. If its old tile or its
                                // target is destroyed or locked meanwhile, this counts as a hit.
                                for (float fl = 0; fl < ydistance; fl += .01f)
                                {
                                    // With ydistance near 0.249, this takes about 25 steps of 0.05
                                    // s, roughly 1.25 s per move.
                                    yield return new WaitForSeconds(.05f);
                                    if (locked != null)
                                    {
                                        if (locked.GetComponent<colorID>().selectablitylock)
                                        {
                                            bossHit = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        bossHit = true;
                                        break;
                                    }
                                    GameObject temp;
                                    // The target is read straight from dummies, so a locked tile
                                    // there counts as an interruption.
                                    if ((temp = dummies[posi, posj - 1]) != null)
                                    {
                                        if (temp.GetComponent<colorID>().selectablitylock)
                                        {
                                            bossHit = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        bossHit = true;
                                        break;
                                    }
                                    Vector3 movement = new Vector3(position.x, bosstemp.transform.position.y - .01f, -5);
                                    bosstemp.transform.position = movement;
                                }
                                if (!bossHit)
                                {
                                    // Snaps to the exact target cell.
                                    bosstemp.transform.position = new Vector3(position.x, position.y - ydistance, -5);
                                    posj--;
                                    // Moving onto a tile in the current selection cancels the
                                    // whole drag.
                                    if (getDummy(new Vector2(posi, posj)).GetComponent<colorID>().isSelected)
                                    {
                                        for (int i = 0; i < selected.Count; i++)
                                        {
                                            this.getDummy((Vector2)this.selected[i]).GetComponent<colorID>().isSelected = false;
                                        }
                                        this.touchLock = true;
                                        this.bombSpecialDummy.Clear();
                                        this.path.Clear();
                                        this.linkerSpecialDummy.Clear();
                                        this.selected.Clear();
                                    }
                                    bosstemp.transform.parent = getDummy(new Vector2(posi, posj)).transform;
                                    // The old web fades in ten steps of 0.02 s before the rebuilt
                                    // tile is unlocked.
                                    for (float f = 1; f > 0; f -= 0.1f)
                                    {
                                        web.GetComponent<tk2dSprite>().color = new Color(web.GetComponent<tk2dSprite>().color.r, web.GetComponent<tk2dSprite>().color.g, web.GetComponent<tk2dSprite>().color.b, f);
                                        yield return new WaitForSeconds(.02f);
                                    }
                                    Destroy(web);
                                    locked.GetComponent<colorID>().bossLock = false;
                                }
                            }
                            // Moves up, mirroring the downward case.
                            if (decideMove == 1 && posj < 7)
                            {
                                adjacentColors.Add(Red);
                                adjacentColors.Add(Magenta);
                                adjacentColors.Add(Blue);
                                adjacentColors.Add(Green);
                                adjacentColors.Add(Yellow);
                                if (posi < 6)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi + 1, posj)).GetComponent<colorID>().color);
                                }
                                if (posj < 7)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi, posj + 1)).GetComponent<colorID>().color);
                                }
                                if (posi > 0)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi - 1, posj)).GetComponent<colorID>().color);
                                }
                                if (posj > 0)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi, posj - 1)).GetComponent<colorID>().color);
                                }
                                Color nextColor = (Color)adjacentColors[UnityEngine.Random.Range(0, adjacentColors.Count)];
                                adjacentColors.Clear();
                                if (nextColor.Equals(Red))
                                {
                                    nextObject = squarR;
                                }
                                else if (nextColor.Equals(Green))
                                {
                                    nextObject = squarG;
                                }
                                else if (nextColor.Equals(Yellow))
                                {
                                    nextObject = squarY;
                                }
                                else if (nextColor.Equals(Blue))
                                {
                                    nextObject = squarB;
                                }
                                else
                                {
                                    nextObject = squarP;
                                }
                                bosstemp.transform.parent = null;
                                Vector3 tempPosition = locked.transform.position;
                                Destroy(locked);
                                locked = (Instantiate(nextObject, tempPosition, transform.rotation) as Rigidbody).gameObject;
                                locked.GetComponent<colorID>().bossLock = true;
                                web = Instantiate(Spiderweb, new Vector3(tempPosition.x, tempPosition.y, -2), transform.rotation) as GameObject;
                                web.transform.parent = locked.transform;

                                for (float fl = 0; fl < ydistance; fl += .01f)
                                {
                                    yield return new WaitForSeconds(.05f);
                                    if (locked != null)
                                    {
                                        if (locked.GetComponent<colorID>().selectablitylock)
                                        {
                                            bossHit = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        bossHit = true;
                                        break;
                                    }
                                    GameObject temp;
                                    if ((temp = dummies[posi, posj + 1]) != null)
                                    {
                                        if (temp.GetComponent<colorID>().selectablitylock)
                                        {
                                            bossHit = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        bossHit = true;
                                        break;
                                    }
                                    
                                    Vector3 movement = new Vector3(position.x, bosstemp.transform.position.y + .01f, -5);
                                    bosstemp.transform.position = movement;                                    
                                }
                                if (!bossHit)
                                {
                                    bosstemp.transform.position = new Vector3(position.x, position.y + ydistance, -5);
                                    posj++;
                                    if (getDummy(new Vector2(posi, posj)).GetComponent<colorID>().isSelected)
                                    {
                                        for (int i = 0; i < selected.Count; i++)
                                        {
                                            this.getDummy((Vector2)this.selected[i]).GetComponent<colorID>().isSelected = false;
                                        }
                                        this.touchLock = true;
                                        this.selected.Clear();
                                        this.bombSpecialDummy.Clear();
                                        this.path.Clear();
                                        this.linkerSpecialDummy.Clear();
                                    }
                                    bosstemp.transform.parent = getDummy(new Vector2(posi, posj)).transform;
                                    for (float f = 1; f > 0; f -= 0.1f)
                                    {
                                        web.GetComponent<tk2dSprite>().color = new Color(web.GetComponent<tk2dSprite>().color.r, web.GetComponent<tk2dSprite>().color.g, web.GetComponent<tk2dSprite>().color.b, f);
                                        yield return new WaitForSeconds(.02f);
                                    }
                                    Destroy(web);
                                    locked.GetComponent<colorID>().bossLock = false;
                                }
                            }
                            // Moves left, mirroring the vertical cases.
                            if (decideMove == 2 && posi > 0)
                            {
                                adjacentColors.Add(Red);
                                adjacentColors.Add(Magenta);
                                adjacentColors.Add(Blue);
                                adjacentColors.Add(Green);
                                adjacentColors.Add(Yellow);
                                if (posi < 6)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi + 1, posj)).GetComponent<colorID>().color);
                                }
                                if (posj < 7)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi, posj + 1)).GetComponent<colorID>().color);
                                }
                                if (posi > 0)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi - 1, posj)).GetComponent<colorID>().color);
                                }
                                if (posj > 0)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi, posj - 1)).GetComponent<colorID>().color);
                                }
                                Color nextColor = (Color)adjacentColors[UnityEngine.Random.Range(0, adjacentColors.Count)];
                                adjacentColors.Clear();
                                if (nextColor.Equals(Red))
                                {
                                    nextObject = squarR;
                                }
                                else if (nextColor.Equals(Green))
                                {
                                    nextObject = squarG;
                                }
                                else if (nextColor.Equals(Yellow))
                                {
                                    nextObject = squarY;
                                }
                                else if (nextColor.Equals(Blue))
                                {
                                    nextObject = squarB;
                                }
                                else
                                {
                                    nextObject = squarP;
                                }
                                bosstemp.transform.parent = null;
                                Vector3 tempPosition = locked.transform.position;
                                Destroy(locked);
                                locked = (Instantiate(nextObject, tempPosition, transform.rotation) as Rigidbody).gameObject;
                                locked.GetComponent<colorID>().bossLock = true;
                                web = Instantiate(Spiderweb, new Vector3(tempPosition.x, tempPosition.y, -2), transform.rotation) as GameObject;
                                web.transform.parent = locked.transform;

                                for (float fl = 0; fl < ydistance; fl += .01f)
                                {
                                    yield return new WaitForSeconds(.05f);
                                    if (locked != null)
                                    {
                                        if (locked.GetComponent<colorID>().selectablitylock)
                                        {
                                            bossHit = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        bossHit = true;
                                        break;
                                    }
                                    GameObject temp;
                                    if ((temp = dummies[posi - 1, posj]) != null)
                                    {
                                        if (temp.GetComponent<colorID>().selectablitylock)
                                        {
                                            bossHit = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        bossHit = true;
                                        break;
                                    }
                                    
                                    Vector3 movement = new Vector3(bosstemp.transform.position.x - .01f, position.y, -5);
                                    bosstemp.transform.position = movement;
                                }                               
                                if (!bossHit)
                                {
                                    bosstemp.transform.position = new Vector3(position.x - xdistance, position.y, -5);
                                    posi--;
                                    if (getDummy(new Vector2(posi, posj)).GetComponent<colorID>().isSelected)
                                    {
                                        for (int i = 0; i < selected.Count; i++)
                                        {
                                            this.getDummy((Vector2)this.selected[i]).GetComponent<colorID>().isSelected = false;
                                        }
                                        this.touchLock = true;
                                        this.selected.Clear();
                                        this.bombSpecialDummy.Clear();
                                        this.path.Clear();
                                        this.linkerSpecialDummy.Clear();
                                    }
                                    bosstemp.transform.parent = getDummy(new Vector2(posi, posj)).transform;
                                    for (float f = 1; f > 0; f -= 0.1f)
                                    {
                                        web.GetComponent<tk2dSprite>().color = new Color(web.GetComponent<tk2dSprite>().color.r, web.GetComponent<tk2dSprite>().color.g, web.GetComponent<tk2dSprite>().color.b, f);
                                        yield return new WaitForSeconds(.02f);
                                    }
                                    Destroy(web);
                                    locked.GetComponent<colorID>().bossLock = false;
                                }
                            }
                            // Moves right, mirroring the left case.
                            if (decideMove == 3 && posi < 6)
                            {
                                adjacentColors.Add(Red);
                                adjacentColors.Add(Magenta);
                                adjacentColors.Add(Blue);
                                adjacentColors.Add(Green);
                                adjacentColors.Add(Yellow);
                                if (posi < 6)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi + 1, posj)).GetComponent<colorID>().color);
                                }
                                if (posj < 7)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi, posj + 1)).GetComponent<colorID>().color);
                                }
                                if (posi > 0)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi - 1, posj)).GetComponent<colorID>().color);
                                }
                                if (posj > 0)
                                {
                                    adjacentColors.Remove(getDummy(new Vector2(posi, posj - 1)).GetComponent<colorID>().color);
                                }
                                Color nextColor = (Color)adjacentColors[UnityEngine.Random.Range(0, adjacentColors.Count)];
                                adjacentColors.Clear();
                                if (nextColor.Equals(Red))
                                {
                                    nextObject = squarR;
                                }
                                else if (nextColor.Equals(Green))
                                {
                                    nextObject = squarG;
                                }
                                else if (nextColor.Equals(Yellow))
                                {
                                    nextObject = squarY;
                                }
                                else if (nextColor.Equals(Blue))
                                {
                                    nextObject = squarB;
                                }
                                else
                                {
                                    nextObject = squarP;
                                }
                                bosstemp.transform.parent = null;
                                Vector3 tempPosition = locked.transform.position;
                                Destroy(locked);
                                locked = (Instantiate(nextObject, tempPosition, transform.rotation) as Rigidbody).gameObject;
                                locked.GetComponent<colorID>().bossLock = true;
                                web = Instantiate(Spiderweb, new Vector3(tempPosition.x, tempPosition.y, -2), transform.rotation) as GameObject;
                                web.transform.parent = locked.transform;
                                for (float fl = 0; fl < ydistance; fl += .01f)
                                {
                                    yield return new WaitForSeconds(.05f);
                                    if (locked != null)
                                    {
                                        if (locked.GetComponent<colorID>().selectablitylock)
                                        {
                                            bossHit = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        bossHit = true;
                                        break;
                                    }
                                    GameObject temp;
                                    if ((temp = dummies[posi + 1, posj]) != null)
                                    {
                                        if (temp.GetComponent<colorID>().selectablitylock)
                                        {
                                            bossHit = true;
                                            break;
                                        }
                                        
                                    }
                                    else
                                    {
                                        bossHit = true;
                                        break;
                                    }
                                    
                                    Vector3 movement = new Vector3(bosstemp.transform.position.x + .01f, position.y, -5);
                                    bosstemp.transform.position = movement;                                    
                                }
                                if (!bossHit)
                                {
                                    bosstemp.transform.position = new Vector3(position.x + xdistance, position.y, -5);
                                    posi++;
                                    if (getDummy(new Vector2(posi, posj)).GetComponent<colorID>().isSelected)
                                    {
                                        for (int i = 0; i < selected.Count; i++)
                                        {
                                            this.getDummy((Vector2)this.selected[i]).GetComponent<colorID>().isSelected = false;
                                        }
                                        this.touchLock = true;
                                        this.bombSpecialDummy.Clear();
                                        this.path.Clear();
                                        this.linkerSpecialDummy.Clear();
                                        this.selected.Clear();
                                    }
                                    bosstemp.transform.parent = getDummy(new Vector2(posi, posj)).transform;
                                    for (float f = 1; f > 0; f -= 0.1f)
                                    {
                                        web.GetComponent<tk2dSprite>().color = new Color(web.GetComponent<tk2dSprite>().color.r, web.GetComponent<tk2dSprite>().color.g, web.GetComponent<tk2dSprite>().color.b, f);
                                        yield return new WaitForSeconds(.02f);
                                    }
                                    Destroy(web);
                                    locked.GetComponent<colorID>().bossLock = false;
                                }
                            }
                            // Wait move: stays 2 s, then re-reads the cell in case the tile fell.
                            if (decideMove >= 4)
                            {
                                yield return new WaitForSeconds(2f);
                                posi = bosstemp.transform.parent.GetComponent<colorID>().col;
                                posj = bosstemp.transform.parent.GetComponent<colorID>().row;
                            }
                            // After a move or a wait, the tile under the spider is locked and gets
                            // a fresh web.
                            if (!bossHit)
                            {
                                locked = bosstemp.transform.parent.gameObject;
                                position = bosstemp.transform.position;
                                locked.GetComponent<colorID>().bossLock = true;
                                web = Instantiate(Spiderweb, new Vector3(position.x, position.y, -2), transform.rotation) as GameObject;
                                web.transform.parent = locked.transform;
                            }
                            else
                            {
                                // The previously locked tile is released if it still exists.
                                if (locked != null)
                                {
                                    locked.GetComponent<colorID>().bossLock = false;
                                }
                                posi = UnityEngine.Random.Range(0, 7);
                                posj = UnityEngine.Random.Range(0, 8);
                                Vector3 destPosition = tablePositionToAxis(posi, posj, -5);
                                // Each hit takes 10 off the width of the health bar.
                                health.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(health.GetComponent<tk2dSlicedSprite>().dimensions.x - 10, health.GetComponent<tk2dSlicedSprite>().dimensions.y);
                                // The spider glides to a new random cell in 1 s and waits there
                                // for a settled tile.
                                iTween.MoveTo(bosstemp, destPosition, 1f);
                                yield return new WaitForSeconds(1f);
                                while (true)
                                {
                                    if (dummies[posi, posj] != null)
                                    {
                                        if (!dummies[posi, posj].GetComponent<colorID>().selectablitylock)
                                        {
                                            break;
                                        }
                                    }
                                    yield return new WaitForSeconds(.01f);
                                }
                                bosstemp.transform.parent = getDummy(new Vector2(posi, posj)).transform;
                                locked = bosstemp.transform.parent.gameObject;
                                position = bosstemp.transform.position;
                                locked.GetComponent<colorID>().bossLock = true;
                                for (float i = 1; i > 0; i -= .1f)
                                {
                                    if (web != null)
                                    {
                                        web.GetComponent<tk2dSprite>().color = new Color(web.GetComponent<tk2dSprite>().color.r, web.GetComponent<tk2dSprite>().color.g, web.GetComponent<tk2dSprite>().color.b, i);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                    yield return new WaitForSeconds(.02f);
                                }
                                Destroy(web);
                                web = Instantiate(Spiderweb, new Vector3(position.x, position.y, -2), transform.rotation) as GameObject;
                                web.transform.parent = locked.transform;
                                bossHit = false;
                            }
                        }
                    }
                }
            }
            // The fight is frozen while paused.
            while (isPaused)
                yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// Ends the fight. Saved objectives are reloaded, the boss count is raised and saved, and the
    /// level is recomputed, which moves the player past the even level.
    /// </summary>
    private IEnumerator killBoss()
    {
        // The name matches the string used to start the fight in Update.
        StopCoroutine("bossFight");
        Destroy(bosstemp);
        for (float i = 1; i > 0; i -= .1f)
        {
            web.GetComponent<tk2dSprite>().color = new Color(web.GetComponent<tk2dSprite>().color.r, web.GetComponent<tk2dSprite>().color.g, web.GetComponent<tk2dSprite>().color.b, i);
            yield return new WaitForSeconds(.02f);
        }
        Destroy(web);
        bossFightCount++;
        PlayerPrefs.SetInt("BossFightCount", bossFightCount);
        bossFightOn = false;
        // Restores the objectives saved when the fight began.
        objectivesState = PlayerPrefsX.GetBoolArray("ObjectivesState" + playerNumber.ToString());
        objectivesNumber = PlayerPrefsX.GetIntArray("ObjectivesNumber" + playerNumber.ToString());
        // Example: 5 objectives and no bosses give level 2, a boss level. After this win the count
        // is 1 and the level is 3.
        levelController();
        objectivesController(true);
        for (int i = 0; i < 3; i++)
        {
            previusObjectiveNames[i] = objectiveNames[i];
            // Names are copied before the state flags are cleared.
            objectivesState[i] = false;
        }
    }
    /// <summary>
    /// True when at least two orthogonal neighbours are selected. The down and left checks skip row
    /// 1 and col 1.
    /// </summary>
    private bool isAnyAdjacentSelectedBefore(Vector2 cell)
    {
        int count = 0;
        upAdjacent = new Vector2(cell.x, cell.y + 1);
        downAdjacent = new Vector2(cell.x, cell.y - 1);
        leftAdjacent = new Vector2(cell.x - 1, cell.y);
        rightAdjacent = new Vector2(cell.x + 1, cell.y);
        if (cell.y < 7)
        {
            if (getDummy(upAdjacent).GetComponent<colorID>().isSelected)
            {
                count++;
            }
        }
        if (cell.y > 1)
        {
            if (getDummy(downAdjacent).GetComponent<colorID>().isSelected)
            {
                count++;
            }
        }
        if (cell.x < 6)
        {
            if (getDummy(rightAdjacent).GetComponent<colorID>().isSelected)
            {
                count++;
            }
        }
        if (cell.x > 1)
        {
            if (getDummy(leftAdjacent).GetComponent<colorID>().isSelected)
            {
                count++;
            }
        }
        // Example: a cell with selected tiles above it and to its right returns true. One selected
        // neighbour is not enough.
        if (count >= 2)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// True only if a selected tile lies beyond a in each of the four directions. Gaps and
    /// unselected tiles in between do not stop the search.
    /// </summary>
    private bool isBlockaded(Vector2 a)
    {
        int count = 0;
        Vector2 temp = a;
        // Each direction stops at the first selected tile. Example: (3, 4) with selected tiles at
        // (5, 4), (0, 4), (3, 1) and (3, 7) is blockaded.
        while (temp.x < 6)
        {
            temp.x++;
            if (this.getDummy(temp))
            {
                if (this.getDummy(temp).GetComponent<colorID>().isSelected)
                {
                    count++;
                    break;
                }
            }
        }
        temp = a;
        while (temp.x > 0)
        {
            temp.x--;
            if (this.getDummy(temp))
            {
                if (this.getDummy(temp).GetComponent<colorID>().isSelected)
                {
                    count++;
                    break;
                }
            }
        }
        temp = a;
        while (temp.y > 0)
        {
            temp.y--;
            if (this.getDummy(temp))
            {
                if (this.getDummy(temp).GetComponent<colorID>().isSelected)
                {
                    count++;
                    break;
                }
            }
        }
        temp = a;
        while (temp.y < 7)
        {
            temp.y++;
            if (this.getDummy(temp))
            {
                if (this.getDummy(temp).GetComponent<colorID>().isSelected)
                {
                    count++;
                    break;
                }
            }
        }
        if (count == 4)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Level comes from completed objectives: every 5 objectives is one level, plus one per boss
    /// killed. For example, 7 objectives and 0 bosses give level 2 with progress 2. Every even
    /// level is a boss fight.
    /// </summary>
    public void levelController()
    {

        int temp = 0;
        // Counts every true flag. With all 75 done, objectives alone give 75 / 5 + 1 = 16.
        for (int i = 0; i < playersObjectives.Length; i++)
        {
            if (playersObjectives[i])
            {
                temp++;
            }
        }
        levelNum = temp / 5 + 1;
        levelNum+= bossFightCount;
        progressNum = temp % 5;
        // Only ever switches the boss fight on. killBoss switches it off.
        if (levelNum % 2 == 0)
        {
            bossFightOn = true;
        }
        s = levelNum.ToString();
        // levelMultiplier grows on every call where progress is 0, and this method runs every
        // frame.
        if (progressNum == 0)
        {
            levelMultiplier++;
        }
    }
    /// <summary>
    /// With newGame, the three current objectives are started. Any objective marked done is
    /// replaced by the next unfinished one. In a boss level all three slots are marked done and the
    /// middle one reads "BOSS FIGHT".
    /// </summary>
    public void objectivesController(bool newGame)
    {
        this.levelController();

        // Looked up by name on every call.
        GameObject objectives = GameObject.Find("ObjectivesObject");
        if (!bossFightOn)
        {
            if (Designer)
            {
                int j = 1;
                if (newGame)
                {
                    objectives.SendMessage("objectiveRoutine" + DesignerInput, j);
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    if (newGame)
                    {
                        // The message name is built from the objective index. Slot i holding
                        // objective 7 receives objectiveRoutine7 with argument i.
                        objectives.SendMessage("objectiveRoutine" + this.objectivesNumber[i], i);
                    }
                    if (this.objectivesState[i])
                    {
                        if (!newGame)
                        {
                            this.changedobjectivesState[i] = true;
                        }
                        // findNext skips the three active indexes, so the replacement is never one
                        // already showing.
                        this.objectivesNumber[i] = this.findNext();
                        objectives.SendMessage("objectiveRoutine" + this.objectivesNumber[i], i);
                    }
                }
            }
            this.levelController();
        }
        else
        {
            // Boss level: no objective routines are sent, and the slots only carry the boss label.
            for (int i = 0; i < 3; i++)
            {
                objectiveNames[i] = string.Empty;
                this.objectivesState[i] = true;
            }
            objectiveNames[1] = "BOSS FIGHT";
        }
    }
    /// <summary>
    /// Returns the lowest objective index that is neither finished nor already active. It returns
    /// −2 when all 75 are taken.
    /// </summary>
    public int findNext()
    {
        // Example: with objectives 0 to 4 done and 5, 6 and 7 active, the result is 8.
        for (int i = 0; i < 75; i++)
        {
            if (!playersObjectives[i] && i != objectivesNumber[0] && i != objectivesNumber[1] && i != objectivesNumber[2])
            {
                return i;
            }
        }
        return -2;
    }
    /// <summary>
    /// Shows the tutorial card with index i once per player. criticalRegion makes overlapping
    /// requests wait their turn. Play is paused until the player presses and then releases.
    /// </summary>
    public IEnumerator instructionAnimate(int i)
    {
        Debug.Log(i.ToString());
        // Waits while another card is on screen.
        while(criticalRegion)
        {
            yield return new WaitForSeconds(0.1f);
        }
        criticalRegion = true;
        GameObject instructionPic = null;
        this.isInstruction = true;
        // Play is paused and the camera greyed, even if this card was already seen.
        isPaused = true;
        ((GrayscaleEffect)Camera.main.GetComponent("GrayscaleEffect")).enabled = true;
        // A card already seen leaves instructionPic null. The method then only undoes the pause
        // and goes on to the chaining below.
        if (i == 0 && playersInstructions[0] == false)
        {
            instructionPic = Instantiate(Instruction1sweep) as GameObject;
            playersInstructions[0] = true;
            instruction1waiting = true;
        }
        else if (i == 1 && playersInstructions[1] == false)
        {
            instructionPic = Instantiate(Instruction2combo) as GameObject;
            playersInstructions[1] = true;
            instruction2waiting = true;
        }
        else if (i == 2 && playersInstructions[2] == false)
        {
            instructionPic = Instantiate(Instruction3reward) as GameObject;
            playersInstructions[2] = true;
        }
        else if (i == 3 && playersInstructions[3] == false)
        {
            instructionPic = Instantiate(Instruction4Blockade) as GameObject;
            playersInstructions[3] = true;
        }
        else if (i == 4 && playersInstructions[4] == false)
        {
            instructionPic = Instantiate(Instruction5FInNMin1) as GameObject;
            playersInstructions[4] = true;
        }
        else if (i == 5 && playersInstructions[5] == false)
        {
            instructionPic = Instantiate(Instruction6FInNMin2) as GameObject;
            playersInstructions[5] = true;
        }
        else if (i == 6 && playersInstructions[6] == false)
        {
            instructionPic = Instantiate(Instruction7Bomb1) as GameObject;
            playersInstructions[6] = true;
        }
        else if (i == 7 && playersInstructions[7] == false)
        {
            instructionPic = Instantiate(Instruction8Bomb2) as GameObject;
            playersInstructions[7] = true;
        }
        else if (i == 8 && playersInstructions[8] == false)
        {
            instructionPic = Instantiate(Instruction9Dunder1) as GameObject;
            playersInstructions[8] = true;
        }
        else if (i == 9 && playersInstructions[9] == false)
        {
            instructionPic = Instantiate(Instruction10Dunder2) as GameObject;
            playersInstructions[9] = true;
        }
        else if (i == 10 && playersInstructions[10] == false)
        {
            instructionPic = Instantiate(Instruction11Dunder3) as GameObject;
            playersInstructions[10] = true;
        }
        else if (i == 11 && playersInstructions[11] == false)
        {
            instructionPic = Instantiate(Instruction12Bar) as GameObject;
            playersInstructions[11] = true;
        }
        if (instructionPic != null)
        {
            iTween.ScaleFrom(instructionPic, new Vector3(0.01f, 0.01f, 0.01f), 0.5f);
            yield return new WaitForSeconds(0.5f);
            // Waits for a press and then for its release, polling every 0.1 s.
            while (Input.touchCount == 0 && !Input.GetMouseButton(0))
            {
                yield return new WaitForSeconds(.1f);
            }
            while (Input.touchCount > 0 || Input.GetMouseButton(0))
            {
                yield return new WaitForSeconds(.1f);
            }
            iTween.ScaleTo(instructionPic, new Vector3(0.01f, 0.01f, 0.01f), 0.5f);
            yield return new WaitForSeconds(0.5f);
            Destroy(instructionPic);
        }
        ((GrayscaleEffect)Camera.main.GetComponent("GrayscaleEffect")).enabled = false;
        criticalRegion = false;
        isInstruction = false;
        isPaused = false;
        // The seen flag is saved as soon as the card closes.
        PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber.ToString(), playersInstructions);
        // Card 0 waits for a 3-tile selection and then shows card 1. Card 1 waits for the first
        // closed segment and then shows card 2.
        while (instruction1waiting)
        {
            // Card 1 follows once three tiles are selected and the finger is lifted.
            if (selected.Count >= 3)
            {
                while (Input.GetMouseButton(0) || Input.touchCount > 0)
                {
                    yield return new WaitForSeconds(.1f);
                }
                instruction1waiting = false;
                base.gameObject.SendMessage("instructionAnimate", 1);
            }
            yield return new WaitForSeconds(.1f);
        }
        while (instruction2waiting)
        {
            // Card 2 follows once a segment has been closed.
            if (path.Count >= 1)
            {
                instruction2waiting = false;
                while (Input.GetMouseButton(0) || Input.touchCount > 0)
                {
                    yield return new WaitForSeconds(.1f);
                }
                base.gameObject.SendMessage("instructionAnimate", 2);
            }
            yield return new WaitForSeconds(.1f);
        }
        // Some cards come in pairs or triples: 4 leads to 5, 6 to 7, and 8 to 9 to 10.
        if (i == 4)
        {
            base.gameObject.SendMessage("instructionAnimate", 5);
        }
        if (i == 6)
        {
            base.gameObject.SendMessage("instructionAnimate", 7);
        }
        if (i == 8)
        {
            base.gameObject.SendMessage("instructionAnimate", 9);
        }
        if (i == 9)
        {
            base.gameObject.SendMessage("instructionAnimate", 10);
        }
    }
    /// <summary>
    /// Shakes the camera's rotation by an amount of 9 on z over 0.7 s. The coroutine ends when the
    /// shake does.
    /// </summary>
    IEnumerator shakeCamera()
    {
        iTween.ShakeRotation(Camera.main.gameObject,new Vector3(0,0,9),0.7f);
        yield return new WaitForSeconds(.7f);
    }
}
