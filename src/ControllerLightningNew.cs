/*
 * Runs a timed colour-matching board: 56 physics pieces fall into a 7 by 8 grid, the player drags
 * a path through orthogonally adjacent pieces, and on release the selection, plus any unselected
 * piece hemmed in by selected ones, is destroyed, refilled from above and scored. setPosition
 * rebuilds the dummies grid from raycasts every 50 physics steps, and getDummy is how the rest of
 * the code reads it. A satisfaction bar drains each physics step and refills with score; it ends
 * the game at 52, starts fever mode (double score) at 390 and ends fever at 350. Coroutines and
 * helpers are reached by name through SendMessage, and pause menu parts are found by child index.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds all game state on one component; the handlers and coroutines share these fields rather
/// than passing values between them.
/// </summary>
public class ControllerLightningNew : MonoBehaviour
{

    public GameObject 	fever_mode_exit; 
    public GameObject 	instruction_enter; 
    public GameObject 	instruction_read_1; 
    public GameObject 	instruction_read_2; 
    public GameObject	combo_four_color;
    public GameObject	combo_three_color;
    public GameObject	combo_two_color;
    public GameObject	combo_one_color;
    public GameObject 	shuffle_sound;
    public GameObject 	fever_sound;
    public GameObject 	heart_beat;
    public GameObject 	s_beyond;
    public GameObject 	s_dominating;
    public GameObject 	s_godlike;
    public GameObject 	s_mega;
    public GameObject 	s_monster;
    public GameObject 	s_unstoppable;
    public GameObject 	s_wicked;
    public GameObject 	fallDown;
    public GameObject 	sel1;
    public GameObject 	sel2;
    public GameObject 	sel3;
    public GameObject 	sel4;
    public GameObject 	sel5;
    public GameObject 	sel6;
    public GameObject 	sel7;
    public GameObject 	sel8;
    public GameObject 	sel9;
    public GameObject 	sel10;
    public GameObject 	explosionSound;

    public Camera	 	colorFul;
    public GameObject 	feverLight;
    /// <summary>
    /// Prefab for the normal HUD; Start and feverModeExit place a copy at the top of the screen and
    /// take its first child as PauseButton.
    /// </summary>
    public GameObject 	hud;
    public GameObject 	feverHud;
    /// <summary>
    /// Live HUD copies; fever entry and exit each destroy one of these before creating the other.
    /// </summary>
    private GameObject 	hudTemp;
    private GameObject 	pButtonTemp;
    private GameObject 	feverHudTemp;
    private GameObject 	feverPButtonTemp;

    public int 	playerNumber = 0;
    public string  playerName    =   null;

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
    /// True while instructionAnimate shows a card; it stops the bar drain and keeps menuFunctions
    /// away from the pause menu.
    /// </summary>
    public bool isInstruction ;
    public bool instructionContinues ;
    /// <summary>
    /// Taken by instructionAnimate so that one instruction card is handled at a time; other calls
    /// poll every 0.1 s until it is false.
    /// </summary>
    public bool criticalRegion;
    /// <summary>
    /// Armed by cards 0 and 1; while set, instructionAnimate watches the player's first moves to
    /// trigger the next card.
    /// </summary>
    public bool instruction1waiting;
    public bool instruction2waiting;
			   			  			   
    public GameObject PauseButton;
    public GameObject pauseMenu;
    public bool isRestarting;
    public bool newGame = true;
    /// <summary>
    /// Up to three objects that the resume handler destroys when they are set.
    /// </summary>
    public GameObject[] newSprite         = new GameObject[3];
    private GameObject pauseMenuObject;
    public bool isPressedTemp;
    public int textToSet 	=	0;
    public string[] playerNames = new string[3];
    /// <summary>
    /// One flag per instruction card, indexed by instructionAnimate's argument 0 to 12; true means
    /// the card was already shown. Stored under a key that includes playerNumber.
    /// </summary>
    public bool[] playersInstructions = new bool[13];
    public System.Collections.ArrayList tempArray = new System.Collections.ArrayList();
    public bool hintNeed = true;
    /// <summary>
    /// Start of the idle period used by newDetectHintNeedon; input resets it.
    /// </summary>
    public System.DateTime hintDetectStartTime = System.DateTime.Now;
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
    public GameObject encouragementEffect;

    public Rigidbody squarB;
    public Rigidbody squarR;
    public Rigidbody squarG;
    public Rigidbody squarY;
    public Rigidbody squarP;
    /// <summary>
    /// Spawn prefabs in the order B, R, G, Y, P; Random.Range(0, 4) picks only the first four,
    /// Random.Range(0, 5) all five.
    /// </summary>
    private Rigidbody[] squars;

    private Vector3 axis;
    private int rand;

    /// <summary>
    /// Grid indexed [column, row], 7 columns by 8 rows, row 0 at the bottom; filled only by
    /// setPosition, so a slot can hold a destroyed piece until the next refresh.
    /// </summary>
    public GameObject[,] dummies = new GameObject[7,8];
    /// <summary>
    /// Cells of the current drag as Vector2(column, row), in the order they were touched.
    /// </summary>
    public System.Collections.ArrayList selected = new System.Collections.ArrayList();
    /// <summary>
    /// Per-column count of pieces respawned during one release, used to stack the new pieces 0.3
    /// apart.
    /// </summary>
    public int[] colNo = new int[7];
    public bool blockadePossible = true;
    /// <summary>
    /// Shuffle's pool of colours taken from the old board; it is emptied again as the new board is
    /// drawn from it.
    /// </summary>
    public System.Collections.ArrayList tempDummies = new System.Collections.ArrayList();
    /// <summary>
    /// Set while a touch or mouse press is being read, so the release branch in Update runs once
    /// when the press ends.
    /// </summary>
    public bool isPressed;

    public string s;
    public GameObject CountDown;
    public tk2dTextMesh scoreText;
    public tk2dTextMesh encouragementText;
    public tk2dTextMesh HighScore;
    public string GameState = "Game is paused";
    public GUIStyle pauseMenuStyle;
    public bool isStarted = false;
    public bool isPaused = false;
    public bool isMusicMute = false;
    public bool isSfxMute = false;
    private const int axelBufferLength=50;
    /// <summary>
    /// Sliding window of the last 50 squared acceleration magnitudes, summed for shake detection.
    /// </summary>
    private float[] axelBuffer= new float[axelBufferLength];
    private DateTime lastShuffleTime;
    /// <summary>
    /// Bar units removed per FixedUpdate; grows by 0.1 every 30 s of play.
    /// </summary>
    public float satisDecreaseSpeed = 0.08F;
    private int score = 0;
    /// <summary>
    /// The setter refreshes scoreText; ComputeScore writes the score field directly and refreshes
    /// the text itself.
    /// </summary>
    public int Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
            scoreText.text = score.ToString();
            scoreText.Commit();
        }
    }
    /// <summary>
    /// Length of the single-colour run at the end of selected; runs that reach 3 are pushed to path
    /// when the colour changes or the drag ends.
    /// </summary>
    public int lastSelectedDummyColorNo = 0;
    public GameObject hintSystem;


    /// <summary>
    /// Every constant has alpha 0 and Color.Equals compares all four components, so a piece colour
    /// matches one of these only when its alpha is 0 as well.
    /// </summary>
    private Color Magenta = new Color(1f, 0f, 1f, 0f);
    private Color Blue = new Color(0f, 0f, 1f, 0f);
    private Color Green = new Color(0f, 1f, 0f, 0f);
    private Color Yellow = new Color(1f, 1f, 0f ,0f);
    private Color Red =new Color(1f,0f,0f,0f);
    private Color White=new Color(1f,1f,1f,0f);
    private Color Black=new Color(0f,0f,0f,0f);
    private Color Pink=new Color(1f,0.5294118f,0.5294118f,0f);

    /// <summary>
    /// 1 in normal play, 2 in fever; it multiplies score but not the bar gain.
    /// </summary>
    public int feverMultiplier = 1;
    /// <summary>
    /// Running total for one ComputeScore call, cleared after its yield.
    /// </summary>
    public int additiveScore = 0;
    private Vector2 satisfactionBarDimension = new Vector2();
    private bool timeIsSet = false;
    /// <summary>
    /// True while the play timer is running and false after its time has been banked into
    /// pausingTime.
    /// </summary>
    public bool paused = true;
    /// <summary>
    /// Play time with paused spans left out; it drives the speed-up of the drain.
    /// </summary>
    public TimeSpan passedTime = TimeSpan.FromSeconds(0);
    public TimeSpan pausingTime = TimeSpan.FromSeconds(0);
    public TimeSpan previousTime = TimeSpan.FromSeconds(0);
    public DateTime startTime;
    /// <summary>
    /// Blocks new selections while addBombVictims resolves a chain.
    /// </summary>
    private bool touchLock = false;
    public GameObject satisfactionBarTemp;
    /// <summary>
    /// Bar width in sprite units; FixedUpdate keeps it between 52 and 394, and Start sets it to
    /// 200.
    /// </summary>
    public float satisfactionBarLength;
    public float satisfactionBarHeight;
    public int PreviousHS ;
    public bool isFinished = false;
    public int counter = 0;
    private bool isInRed = false;
    private DateTime enteringFeverTime;
    private int setPosCounter = 0;
    private Vector3 touchpoint;
    private RaycastHit touchHit;
    /// <summary>
    /// Grid pitch and origin shared by spawning, setPosition and tablePositionToAxis; column c sits
    /// at x = startX + c * xdistance, so column 6 is at 0.752.
    /// </summary>
    public static float xdistance = 0.252f;
    public static float ydistance = 0.2487881F;
    public static float startX = -0.76f;
    public static float startY = 1.5f;
    private Vector2 touchedCell = new Vector2();
    private Vector2 previousCell = new Vector2();
    /// <summary>
    /// Lengths of finished runs in the current drag, or one bomb wave's victim count in
    /// addBombVictims; ComputeScore scores one entry per run.
    /// </summary>
    public System.Collections.ArrayList path = new System.Collections.ArrayList();
    public bool musicButtonPressed = false;
    public bool muteButtonPressed = false;
    public int pPNum = 0;
    /// <summary>
    /// Neighbour cells written by isAnyAdjacentSelectedBefore on each call.
    /// </summary>
    private Vector2 upAdjacent;
    private Vector2 downAdjacent;
    private Vector2 leftAdjacent;
    private Vector2 rightAdjacent;

    void Awake()
    {

        // With orthographic size equal to height over width, the half-width seen is 1 world unit,
        // so the board keeps a fixed width on tall screens; below 1.42 (1024 by 768 gives 1.333)
        // the size is held at 1.42 and about 2.13 units of width show.
        float aspect = (float)Screen.height / Screen.width;
        if (aspect< 1.42F)
        {
            aspect = 1.42F;
        }
        Camera.main.orthographicSize = aspect;
        colorFul.orthographicSize = aspect ;
    }

    void Start()
    {
        // A stored 0 mutes the listener and any other value unmutes it; a missing key is created
        // as 1 without touching the listener.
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

        // The HUD goes at 55% of screen width on the top edge, in front of the board at z -7;
        // fever entry and exit use the same spot.
        Vector3 hudPos = Camera.main.ScreenToWorldPoint(new Vector3(1.1f * Screen.width / 2f, Screen.height, 0));
        hudPos.z = -7f;
        hudTemp = Instantiate(hud, hudPos, transform.rotation) as GameObject;
        // menuFunctions subscribes the pause handler to this button each frame while play runs.
        PauseButton = hudTemp.transform.GetChild(0).gameObject;
        
        playerNumber = PlayerPrefs.GetInt("PlayersNumber");
        playerName = PlayerPrefs.GetString("PlayerName");
        // Loads the per-player flags for instruction cards already shown.
        playersInstructions = PlayerPrefsX.GetBoolArray("PlayersInstructions" + playerNumber);

        hintSystem = GameObject.Find("HintSystem");

        PreviousHS = PlayerPrefs.GetInt("LightningModeHighScore"+playerNumber);
        HighScore.text = PreviousHS.ToString();
        HighScore.Commit();
        lastShuffleTime = DateTime.Now;
        // Order matters: spawn code picks prefabs by index into this array.
        squars = new Rigidbody[5] { squarB, squarR, squarG, squarY, squarP };

        axis.y = startY;
        axis.x = startX;
        axis.z = 0;

        //instantiate dummies
        for (int j = 0; j < 8; j++)
        {
            for (int i = 0; i < 7; i++)
            {
                // Range(0, 4) yields 0 to 3, so the first board never contains squarP.
                rand = UnityEngine.Random.Range(0, 4);
                // Rows start at y 1.5, above the grid's top row at 0.856, 0.38 apart; pieces enter
                // dummies only once setPosition finds them in a cell.
                Instantiate(squars[rand], axis, transform.rotation);
                axis.x += xdistance;
            }
            axis.y += 0.38f;
            axis.x = startX;
        }

        axis.y = startY;
        axis.x = startX;
        // Starts the countdown; isStarted stays false until it ends, so the drain, timer and touch
        // input are idle until then.
        gameObject.SendMessage("SplashCountDown");
        satisfactionBarLength = 200f;
        // The bar's height is kept from the sprite and only its width changes.
        satisfactionBarHeight = satisfactionBarTemp.GetComponent<tk2dSlicedSprite>().dimensions.y;
        satisfactionBarDimension = new Vector2(satisfactionBarLength, satisfactionBarHeight);
    }

    void FixedUpdate()
    {

        // Runs every step so a new best is saved and shown as soon as the score passes it.
        highScoreFunction();

        if (!isPaused && isStarted)
        {
            // In fever the drain waits 500 ms after entry; while an instruction is shown neither
            // mode drains.
            if ((System.DateTime.Now - enteringFeverTime).TotalMilliseconds > 500 && !isInstruction && feverMultiplier == 2)
            {
                satisfactionBarLength -= satisDecreaseSpeed;
            }

            if (feverMultiplier == 1 && !isInstruction)
            {
                satisfactionBarLength -= satisDecreaseSpeed;
            }

            // Game over: isPaused is set here, so this branch and the drain do not run again; the
            // lost screen uses the pause menu layout, with child 8 showing the best and child 9
            // the score.
            if (satisfactionBarLength <=52f)
            {
                satisfactionBarLength = 52f;
                isPaused = true ;
                isFinished = true ;

                Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
                pauseMenuObject = Instantiate(pauseMenu) as GameObject;
                // Child 0 of child 4 is the muted indicator; it mirrors AudioListener.pause.
                pauseMenuObject.transform.GetChild(4).GetChild(0).gameObject.active = AudioListener.pause ;
                highScoreFunction();
                GameState = "You Lose!";
                highScoreFunction();
                pauseMenuObject.transform.GetChild(8).GetComponent<tk2dTextMesh>().text = PreviousHS.ToString();
                pauseMenuObject.transform.GetChild(8).GetComponent<tk2dTextMesh>().Commit();
                StartCoroutine(scoreAnimate(pauseMenuObject.transform.GetChild(8).gameObject));
                pauseMenuObject.transform.GetChild(9).GetComponent<tk2dTextMesh>().text = score.ToString();
                pauseMenuObject.transform.GetChild(9).GetComponent<tk2dTextMesh>().Commit();
                StartCoroutine(scoreAnimate(pauseMenuObject.transform.GetChild(9).gameObject));
            }
			
			
		

            // Fever ends when the bar falls to 350; feverModeExit sets feverMultiplier back to 1
            // before its first yield, so the exit is sent once.
            if (satisfactionBarLength <= 350f && feverMultiplier == 2)
            {
                SendMessage("feverModeExit");
            }

            // Entering fever snaps the bar to its maximum of 394 and restarts the 500 ms grace
            // before fever drain begins.
            if (feverMultiplier == 1 && satisfactionBarLength >= 390f)
            {
                satisfactionBarLength = 394f;
                SendMessage("feverModeEnter");
                enteringFeverTime = System.DateTime.Now;
                highScoreFunction();
            }

            if (satisfactionBarLength > 394f)
            {
                satisfactionBarLength = 394f;
            }
	
			// The heartbeat plays in the low band 52 to 125; the isPlaying test keeps it from
			// restarting every step.
			if ((satisfactionBarLength>= 52f) && (satisfactionBarLength <= 125f) && (!isFinished) && !(heart_beat.GetComponent<AudioSource>().isPlaying))			
			{
				heart_beat.GetComponent<AudioSource>().Play();
			}
			
			
			
			// The sprite width is the bar length itself.
			satisfactionBarDimension.x = satisfactionBarLength;
            satisfactionBarTemp.GetComponent<tk2dSlicedSprite>().dimensions = satisfactionBarDimension;
			
			
			

        }

        

        // startTime is first taken on the step after the countdown sets isStarted.
        if (isStarted && !timeIsSet)
        {
            timeIsSet = true;
            startTime = System.DateTime.Now;
        }

        // While running, passedTime = pausingTime + (now - startTime); on the first paused step it
        // is banked into pausingTime, and on resume startTime is reset. Example: 40 s of play, a
        // pause of any length, then 5 s more gives 45 s.
        if (isStarted && !isPaused)
        {
            if (!paused)
            {
                startTime = System.DateTime.Now;
            }
            paused = true;
            passedTime = pausingTime + (System.DateTime.Now - startTime);
        }
        else if (isPaused && paused)
        {
            pausingTime = passedTime;
            paused = false;
        }
        // Keeps the current drain speed as text in s.
        s = satisDecreaseSpeed.ToString();

        // Every 30 seconds of play, the drain speeds up by 0.1.
        if (passedTime.TotalSeconds.CompareTo(previousTime.TotalSeconds + 30) >= 0)
        {
            // Measured from the last speed-up, so the speed goes from 0.08 to 0.18 after 30 s of
            // play and 0.28 after 60 s.
            previousTime = passedTime;
            satisDecreaseSpeed += 0.1f;
        }

        // Every 50th step, the first included, the grid is re-read from physics, so dummies can
        // lag behind moving pieces by up to 49 steps.
        if (setPosCounter % axelBufferLength == 0)
        {
            setPosition();
        }
        setPosCounter++;


        for (int i = 1; i < axelBufferLength; i++)
        {
            axelBuffer[i-1]=axelBuffer[i];
        }

        axelBuffer[axelBufferLength-1] = Input.acceleration.sqrMagnitude;
           
            // Input.acceleration is in g, so a sum above 150 over 50 samples means an average
            // squared magnitude above 3, a hard shake; shuffles are also kept at least 3 s apart.
            if ((axelBuffer.Sum(x => x) >150f) && ((DateTime.Now - lastShuffleTime) > TimeSpan.FromSeconds(3)))
            {
                lastShuffleTime = DateTime.Now;
                for (int i = 0; i < axelBufferLength; i++)
                {
                    // Filling with -50 puts the sum at -2500, so the whole window must be replaced
                    // before another shake counts; with samples of 4 the sum is 146 after 49 steps
                    // and 200 after 50.
                    axelBuffer[i] = -50;
                }
                newDetectHintNeedoff();
                Shuffle();
                // The 30-unit penalty applies whenever a shake is detected, even if Shuffle's own
                // checks stop it from running.
                satisfactionBarLength -= 30f;
            }

            // Instruction flags are written to PlayerPrefs on every step.
            PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber, playersInstructions);



    }

    public void Shuffle()
    {
        // Runs only when every grid cell resolves through getDummy, so not while pieces are
        // missing from dummies or any piece is locked.
        if (!isRestarting && !isPaused && allDummiesNotMoving())
        {
            shuffle_sound.GetComponent<AudioSource>().Play(); 
            selected.Clear();
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    // The colours of all 56 pieces are pooled before destruction so the new board
                    // keeps the same mix of colours.
                    tempDummies.Add(dummies[j, i].GetComponent<colorID>().color);
                    Destroy(dummies[j, i]);
                }
            }

            // A fresh array resets the column spawn counts.
            colNo = new int[7];

            // Replacements appear on the grid rows, starting at row 0's y, and each is then moved
            // up by a random 2 to 4 units over 1 s.
            axis.y = -0.8853594f;
            axis.x = startX;
            axis.z = 0f;
            //instantiate dummies
            Rigidbody q;
            Rigidbody r;
            int c;
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    // Drawing a random index and removing it samples the pool without replacement.
                    c = UnityEngine.Random.Range(0, tempDummies.Count);

                    if (tempDummies[c].Equals(Red))
                    {
                        q =squarR ;
                    }

                    else if (tempDummies[c].Equals(Green))
                    {
                        q = squarG;
                    }
                    else if (tempDummies[c].Equals(Yellow))
                    {
                        q = squarY;
                    }
                    else if (tempDummies[c].Equals(Blue))
                    {
                        q = squarB;
                    }
                    else
                    {
                        q = squarP;
                    }
                    tempDummies.RemoveAt(c);
                    r = Instantiate(q, axis, transform.rotation) as Rigidbody;
                    iTween.MoveAdd(r.gameObject,new Vector3(0,UnityEngine.Random.Range(2f,4f),0),1.0f);
                    axis.x += xdistance;

                }
                // Rows here use ydistance, the grid pitch, not the 0.38 used in Start.
                axis.y += ydistance;
                axis.x = startX;
            }

            // Restores the spawn origin that other code expects in axis.
            axis.y = startY;
            axis.x = startX;
        }
    }

    /// <summary>
    /// True only when all 56 cells hold a piece that getDummy returns, that is present and not
    /// selectability-locked; a destroyed piece still in dummies reads as null until setPosition
    /// refills the slot.
    /// </summary>
    public bool allDummiesNotMoving()
    {
        Vector2 temp = new Vector2();
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                temp = new Vector2(i,j);
                if (dummies[i, j]==null)
                {
                    return false;
                }
                if (!getDummy(temp))
                {
                    return false;
                }
            }
        }
        return true;
    }

    void Update()
    {

        // GetKey stays true while Escape is held, but Pause(true) makes later frames skip the menu
        // creation.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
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
                pauseMenuObject.transform.GetChild(9).GetComponent<tk2dTextMesh>().text = score.ToString();
                pauseMenuObject.transform.GetChild(9).GetComponent<tk2dTextMesh>().Commit();
                StartCoroutine(scoreAnimate(pauseMenuObject.transform.GetChild(9).gameObject));
                pPNum = 0;
                PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber, playersInstructions);
                Pause(true);
            }
        }
       
        // isRestarting shuts off both menu wiring and board input.
        if (!isRestarting)
        {
            menuFunctions();


            // Any touch or held mouse button during play restarts the idle timer; otherwise
            // newDetectHintNeedon may show a hint after 5 s.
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
                // touchLock keeps new selections out while a bomb chain resolves.
                if (!touchLock)
                {
                    tempArray.Clear();
                    TouchPos();
                    isPressed = true;
                }
            }
            else if ((isPressed) && (selected.Count > 0) && (getDummy((Vector2)selected[0])))
            {
                // The run in progress is pushed to path only if it reached 3; shorter runs were
                // never recorded.
                if (!touchLock && (lastSelectedDummyColorNo >= 3))
                {
                    path.Add(lastSelectedDummyColorNo);
                }
                touchLock = false;

                int selectedCount = selected.Count;

                // A trailing run under 3 is dropped from selected. Example: 3 reds then 2 blues
                // gives 5 cells and a run of 2, so j takes 4 and 3, the blues are removed, and
                // path stays [3].
                if (lastSelectedDummyColorNo < 3)
                {
                    for (int j = selectedCount - 1; j > selectedCount - 1 - lastSelectedDummyColorNo; j--)
                    {
                        // Guards against the run counter being larger than the number of selected
                        // cells.
                        if (j >= 0)
                        {
                            getDummy((Vector2)selected[j]).GetComponent<colorID>().isSelected = false;
                            selected.RemoveAt(j);
                        }
                    }
                }

                if (selected.Count>0)
                {
                    explosionSound.GetComponent<AudioSource>().Play();
                }

                
				// The combo sound follows the number of runs, with four or more sharing one sound.
				if (path.Count>=4)
				{
					combo_four_color.GetComponent<AudioSource>().Play();
				}
				else if (path.Count==3)
				{
					combo_three_color.GetComponent<AudioSource>().Play();
				}
				else if (path.Count==2)
				{
					combo_two_color.GetComponent<AudioSource>().Play();
				}
				else if (path.Count==1 )
				{
					combo_one_color.GetComponent<AudioSource>().Play();
				}
				
                // Only interior cells, columns 1 to 5 and rows 1 to 6, are tested; cells added
                // here are not flagged isSelected, so they do not help enclose further cells in
                // this pass.
                for (int i = 1; i < 6; i++)
                {

                    for (int j = 1; j < 7; j++)
                    {
                        Vector2 a = new Vector2(i, j);
                        if (getDummy(a) && !getDummy(a).GetComponent<colorID>().isSelected && isBlockaded(a))
                        {
                            selected.Add(a);
                        }
                    }
                }

                Vector2 temp = new Vector2(10, 10);
                // Resets the run counter for the next drag.
                lastSelectedDummyColorNo = 0;
                selectedCount = selected.Count;
                for (int i = 0; i < selectedCount; i++)
                {
                    Vector2 a = new Vector2();
                    a = (Vector2)selected[i];

                    GameObject exp = explosionSmallEffect;
                    // The burst takes the destroyed piece's colour at alpha 0.7.
                    GameObject explosionObject = Instantiate(exp, getDummy(a).transform.position, transform.rotation) as GameObject;
                    explosionObject.GetComponent<tk2dSprite>().color = new Color(getDummy(a).GetComponent<colorID>().color.r, getDummy(a).GetComponent<colorID>().color.g, getDummy(a).GetComponent<colorID>().color.b, 0.7f);
                    Destroy(getDummy(a));
                    rand = UnityEngine.Random.Range(0, 4);
                    // Replacements start at startY above the board and stack 0.3 apart per column;
                    // three cleared cells in column 2 spawn at x -0.256 and y 1.5, 1.8 and 2.1.
                    axis.y = startY + 0.3f * colNo[(int)a.x];
                    axis.x = startX + xdistance * (int)a.x;
                    axis.z = 0f;

                    Rigidbody rigid = Instantiate(squars[rand], axis, transform.rotation) as Rigidbody;
                    colNo[(int)a.x]++;
                    axis.x += xdistance;

                }

                selected.Clear();

                // ComputeScore reads path, and ComputeEncouragementText copies it, before either
                // one's first yield, so path can be cleared on the next line.
                SendMessage("ComputeScore", path);
                path.Clear();
                isPressed = false;

                // Clears the per-column spawn counts for the next release.
                for (int i = 0; i < 7; i++)
                {
                    colNo[i] = 0;
                }
            }

        }
        
    }


    /// <summary>
    /// Resolves bomb chains in waves: each pass explodes every triggered bomb with its 3 by 3
    /// neighbourhood, marks bombs caught in the blast for the next pass, scores the victims, waits
    /// 1 s and repeats until no triggered bomb is found; touchLock holds new selections off
    /// throughout.
    /// </summary>
    private IEnumerator addBombVictims()
    {

        touchLock = true;
        ArrayList bombVictims = new ArrayList();
        ArrayList triggeredBombs = new ArrayList();
        while (true)
        {
            touchLock = true;
            triggeredBombs.Clear();
            bombVictims.Clear();
            for (int i = 0; i < 7; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    Vector2 temp = new Vector2(i, j);
                    // getDummy filters out destroyed pieces, so bombs exploded in an earlier wave
                    // are not found again after the 1 s wait.
                    if (getDummy(temp)&& (getDummy(temp).GetComponent<colorID>().isTriggered))
                    {
                        triggeredBombs.Add(getDummy(temp));
                    }
                }
            }

            // The loop ends, and touchLock is released, only when a scan finds no triggered bomb.
            if (triggeredBombs.Count==0)
            {
                break;
            }
            
            for (int i = 0; i < triggeredBombs.Count; i++)
            {


                // The centre bomb is itself a victim, unlike the other bombs in its blast.
                Vector2 center = new Vector2(((GameObject)triggeredBombs[i]).GetComponent<colorID>().col, ((GameObject)triggeredBombs[i]).GetComponent<colorID>().row);
                bombVictims.Add(center);


                for (int a = (int)center.x - 1; a <= (int)center.x + 1; a++)
                {
                    for (int b = (int)center.y - 1; b <= (int)center.y + 1; b++)
                    {
                        Vector2 tempB = new Vector2(a, b);
                        if (getDummy(tempB))
                        {
                            // Bombs in the blast are marked for the next wave rather than
                            // destroyed now.
                            if (getDummy(tempB).GetComponent<colorID>().isBomb)
                            {
                                
                                getDummy(tempB).GetComponent<colorID>().isTriggered = true;
                                getDummy(tempB).SendMessage("triggerEffect");
                            }
                            // Contains on Vector2 values keeps a cell shared by two blasts from
                            // being listed twice.
                            if (!bombVictims.Contains(tempB) && !getDummy(tempB).GetComponent<colorID>().isBomb)
                            {
                                bombVictims.Add(tempB);
                            }
                        }
                    }
                }
            }


            gameObject.SendMessage("shakeCamera");
            int c = bombVictims.Count;
            int[] colNoB = new int[7];

            for (int i = 0; i < c; i++)
            {

                Vector2 temp = new Vector2();
                temp = (Vector2)bombVictims[i];

                //play explosion effect
                GameObject exp = explosionSmallEffect;
                GameObject explosionObject = Instantiate(exp, getDummy(temp).transform.position, transform.rotation) as GameObject;
                explosionObject.GetComponent<tk2dSprite>().color = new Color(getDummy(temp).GetComponent<colorID>().color.r, getDummy(temp).GetComponent<colorID>().color.g, getDummy(temp).GetComponent<colorID>().color.b, 0.7f);
                Destroy(getDummy(temp));
                // Range(0, 5) here can also produce squarP, unlike the normal refill.
                rand = UnityEngine.Random.Range(0, 5);
                // colNoB is per wave, so each wave stacks its replacements from startY again.
                axis.y = startY + 0.3f * colNoB[(int)temp.x];
                axis.x = startX + xdistance * (int)temp.x;
                axis.z = 0f;
                Instantiate(squars[rand], axis, transform.rotation);
                colNoB[(int)temp.x]++;
                axis.x += xdistance;

            }
            // The whole wave scores as one run of its victim count: a lone bomb with 8 ordinary
            // neighbours gives 9, worth 50 + 6 * 20 = 170 before the fever multiplier.
            path.Add(bombVictims.Count);
            SendMessage("ComputeScore", path);
            path.Clear();
            yield return new WaitForSeconds(1);
        }
        touchLock = false;
    }

    /// <summary>
    /// Each run scores 50 plus 20 per cell beyond 3, times its 1-based position in path, so later
    /// runs in a chain count more. Example: path [3, 4] gives 50 * 1 + 70 * 2 = 190 points, doubled
    /// in fever, and raises the bar by 190 / 3 = 63 with integer division.
    /// </summary>
    private IEnumerator ComputeScore(ArrayList path)
    {
        for (int i = 0; i < path.Count; i++)
        {
            int tempScore = 0;
            int temppath = (int)path[i];

            // axelBufferLength, which is 50, is used as the base points per run.
            tempScore += axelBufferLength;
            temppath -= 3;
            tempScore += temppath * 20;
            tempScore = tempScore * (i + 1);
            additiveScore += tempScore;
        }

        // Only the score gets feverMultiplier; the bar gain below uses the raw total.
        score += this.additiveScore * feverMultiplier;
        satisfactionBarLength += additiveScore / 3;
        SendMessage("ComputeEncouragementText");
        scoreText.text = score.ToString();
        scoreText.Commit();
        // Shake strength follows the points: 190 points gives (190 / 10) / 10 = 1.9 on each axis
        // for 0.2 s.
        iTween.ShakeScale(scoreText.gameObject, new Vector3((this.additiveScore / 10) / 10f, (this.additiveScore / 10) / 10f, (this.additiveScore / 10) / 10f), .2f);

        // additiveScore is cleared only after this yield, a frame later.
        yield return new WaitForSeconds(0);
        additiveScore = 0;

    }

    private IEnumerator ComputeEncouragementText()
    {
        // Copies path before the first yield; the caller clears the list right after the scoring
        // call.
        ArrayList pathEn = new ArrayList();
        for (int i = 0; i < path.Count; i++)
        {
            pathEn.Add((int)path[i]);
        }

        for (int i = 0; i < pathEn.Count; i++)
        {
            // Runs of 4 or more each get a callout with 0.4 s between them; a run over 13 matches
            // no case and shows nothing but still waits.
            if ((int)pathEn[i] >= 4)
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
                if ((int)pathEn[i] > 3)
                {
                    yield return new WaitForSeconds(0.4f);
                }
            }
        }

        // Indexes the combo text by run count: 2 runs show doublecombo, 3 triplecombo, 4
        // ultracombo, and 5 or more runs show ownage.
        if(pathEn.Count>1){
        GameObject[] comboTexs = { doublecombo, triplecombo, ultracombo, ownage, ownage, ownage, ownage, ownage, ownage };
        SendMessage("DisplayEncouragementText", comboTexs[Math.Min(pathEn.Count - 2, comboTexs.Length - 1)]);
}
        
        
        pathEn.Clear();
    }

    /// <summary>
    /// Shows a callout copy: after about 0.47 s it starts a 0.3 s shrink to 0.2 scale and destroys
    /// the copy 0.2 s later, before the shrink ends; the encouragementEffect copy is not destroyed
    /// here.
    /// </summary>
    private IEnumerator DisplayEncouragementText(GameObject tempText)
    {

        Instantiate(encouragementEffect);
        GameObject encTxt = (GameObject)Instantiate(tempText);

        yield return new WaitForSeconds(0.46666667f);
        iTween.ScaleTo(encTxt.gameObject, new Vector3(0.2f, 0.2f, 1f), 0.3f);
        yield return new WaitForSeconds(0.2f);
        Destroy(encTxt);
    }

    /// <summary>
    /// Rebuilds dummies by casting a short line along z through each cell centre; a piece tagged
    /// dummy that is hit gets its col and row written and takes the slot, and a cell with no hit
    /// keeps its old entry.
    /// </summary>
    void setPosition()
    {
        Vector3 pos = new Vector3();
        pos.z = -1f;
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                pos.x = j * xdistance + startX;
                // Row r sits at y = r * 0.2487881 - 0.8853626, so row 0 is at -0.885 and row 7 at
                // 0.856.
                pos.y = i * ydistance - 0.8853626f;
                RaycastHit hit;
                if ((Physics.Linecast(pos, new Vector3(pos.x, pos.y, 1.0f), out hit)) && hit.transform.tag == "dummy")
                {
                    hit.transform.gameObject.GetComponent<colorID>().col = j;
                    hit.transform.gameObject.GetComponent<colorID>().row = i;
                    // Slots are [column, row], the order getDummy reads.
                    dummies[j, i] = hit.transform.gameObject;
                }
            }
        }

    }

    /// <summary>
    /// Uses the first touch, or the mouse when there is no touch, and casts from that point to z =
    /// 1 to find the piece under it.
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

        // Only unlocked pieces tagged dummy that are not the pause button go on to Coditions.
        if ((Physics.Linecast(touchpoint, new Vector3(touchpoint.x, touchpoint.y, 1), out touchHit)) && touchHit.transform.gameObject.tag == "dummy" && (!(touchHit.transform.gameObject.Equals(PauseButton))) && !(touchHit.transform.gameObject.GetComponent<colorID>().selectablitylock))
        {
            Coditions(touchHit.transform.gameObject);
        }
    }

    /// <summary>
    /// Applies one touched piece to the drag: starts a selection, extends it, backs it up one step,
    /// or ignores it.
    /// </summary>
    private void Coditions(GameObject hit)
    {


        touchedCell.x = hit.GetComponent<colorID>().col;
        touchedCell.y = hit.GetComponent<colorID>().row;


        // The first piece starts a run of length 1.
        if (selected.Count == 0)
        {
            lastSelectedDummyColorNo = 0;
            selected.Add(touchedCell);
            hit.SendMessage("highlightOn");
            hit.SendMessage("highlightAnimation");
            lastSelectedDummyColorNo++;
            sel1.GetComponent<AudioSource>().Play();
        }
        else
        {
            previousCell = (Vector2)selected[selected.Count - 1];

            // Only the orthogonal neighbours of the last selected cell count; diagonal or distant
            // touches are ignored.
            if (((previousCell.x == (touchedCell.x + 1)) || (previousCell.x == (touchedCell.x - 1))) && previousCell.y == touchedCell.y || ((previousCell.x == touchedCell.x) && ((previousCell.y == (touchedCell.y + 1)) || (previousCell.y == (touchedCell.y - 1)))))
            {

                // Backtracking: touching the second-to-last cell removes the last two cells, and
                // the code below re-adds the touched one, so the drag and the run counter each
                // shrink by one.
                if ((getDummy(touchedCell).GetComponent<colorID>().isSelected) && (getDummy(touchedCell).Equals(getDummy((Vector2)selected[selected.Count - 2]))))
                {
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

                    if (path.Count > 0)
                    {
                        // If the undo emptied the current run, the previous run is reopened from
                        // path. Example: path [3] and one blue cell, then back onto the last red:
                        // the counter falls to -1, becomes 3 - 1 = 2, path empties, and re-adding
                        // the red brings it to 3.
                        if (lastSelectedDummyColorNo == 0 || lastSelectedDummyColorNo == -1)
                        {
                            lastSelectedDummyColorNo = (int)path[path.Count - 1] + lastSelectedDummyColorNo;
                            path.RemoveAt(path.Count - 1);
                        }
                    }

                }

                bool sameColor = getDummy(touchedCell).GetComponent<colorID>().color.Equals(getDummy(previousCell).GetComponent<colorID>().color);
                // A different colour is allowed only after the current run reaches 3; its length
                // goes to path and a new run starts at 0 before this cell adds 1.
                if (sameColor || (lastSelectedDummyColorNo >= 3))
                {
                    if (!sameColor)
                    {
                        path.Add(lastSelectedDummyColorNo);
                        lastSelectedDummyColorNo = 0;
                    }

                    if ((!getDummy(touchedCell).GetComponent<colorID>().isSelected))
                    {
                        selected.Add(touchedCell);
                        lastSelectedDummyColorNo++;
                        hit.SendMessage("highlightOn");
                        hit.SendMessage("highlightAnimation");
						
						// The selection sound changes with drag length, with sel10 used from the
						// tenth cell on.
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

    /// <summary>
    /// The guarded read of the grid: returns null for coordinates outside columns 0 to 6 and rows 0
    /// to 7, for empty or destroyed slots under Unity's null test, and for pieces with
    /// selectablitylock set.
    /// </summary>
    public GameObject getDummy(Vector2 a)
    {
        if ((a.x <= 6 && a.x >= 0) && (a.y <= 7 && a.y >= 0))
        {
            GameObject temp = dummies[(int)a.x, (int)a.y];
            if (temp != null)
            {
                if (!(temp.GetComponent<colorID>().selectablitylock))
                {
                    return dummies[(int)a.x, (int)a.y];
                }
                return null;
            }
            return null;
            
        }
        return null;
    }

    /// <summary>
    /// Called every frame. Each handler is removed before it is added, so a press calls it once,
    /// and the musicButtonPressed and muteButtonPressed flags stop repeated mute toggles within one
    /// menu.
    /// </summary>
    public void menuFunctions()
    {
        if (isStarted)
        {
            if (!isPaused)
            {
                // Removing before adding keeps one subscription although this runs each frame, and
                // it follows PauseButton when fever swaps the HUD.
                PauseButton.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonPauseHandlerDelegate;
                PauseButton.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonPauseHandlerDelegate;
            }
            else if (!isInstruction)
            {
                newDetectHintNeedoff();
                // Pause menu children by index: 3 resume, 2 restart, 5 back, 4 the sound button,
                // and child 0 of 4 the muted indicator.
                pauseMenuObject.transform.GetChild(3).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonResumeHandlerDelegate;
                pauseMenuObject.transform.GetChild(3).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonResumeHandlerDelegate;
                pauseMenuObject.transform.GetChild(2).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonRestartHandlerDelegate;
                pauseMenuObject.transform.GetChild(2).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonRestartHandlerDelegate;
                pauseMenuObject.transform.GetChild(5).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonBackHandlerDelegate;
                pauseMenuObject.transform.GetChild(5).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonBackHandlerDelegate;
                // With the indicator hidden the muting handler is bound on child 4; with it shown
                // the unmuting handler is bound on the indicator itself.
                if (!(pauseMenuObject.transform.GetChild(4).GetChild(0).gameObject.active))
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
    /// Mutes all audio, shows the muted indicator and saves 0; the flag stops it acting twice
    /// before menuFunctions swaps handlers.
    /// </summary>
    private void ButtonSFXHandlerDelegate(tk2dButton source)
    {
        if (!musicButtonPressed)
        {
            musicButtonPressed = true;
            AudioListener.pause = true;
            AudioListener.volume = 0;
            pauseMenuObject.transform.GetChild(4).GetChild(0).gameObject.active = true;
            PlayerPrefs.SetInt("music", 0);
        }
    }

    /// <summary>
    /// Unmutes all audio, hides the indicator and saves 1, guarded the same way as the muting
    /// handler.
    /// </summary>
    private void ButtonMuteHandlerDelegate(tk2dButton source)
    {
        if (!muteButtonPressed)
        {
            muteButtonPressed = true;
            AudioListener.pause = false;
            AudioListener.volume=1;
            pauseMenuObject.transform.GetChild(4).GetChild(0).gameObject.active = false;
            PlayerPrefs.SetInt("music", 1);

        }
    }

    private void ButtonRestartHandlerDelegate(tk2dButton source)
    {
        restart();
    }

    /// <summary>
    /// Acts only while paused; StopAllCoroutines ends running fades, hints and instructions before
    /// scene index 1 loads.
    /// </summary>
    private void ButtonBackHandlerDelegate(tk2dButton source)
    {
        if (isPaused)
        {
            PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber, playersInstructions);
            isStarted = false;
            StopAllCoroutines();
            Application.LoadLevel(1);
            isPaused = false;
        }
    }

    /// <summary>
    /// Same steps as the back button, but reloads the current scene.
    /// </summary>
    public void restart()
    {
        if (isPaused)
        {
            PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber, playersInstructions);
            isStarted = false;
            StopAllCoroutines();
            Application.LoadLevel(Application.loadedLevel);
            isPaused = false;
        }
    }

    /// <summary>
    /// Clears any newSprite objects, then resumes unless the game is over; a finished game keeps
    /// its menu and stays paused.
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
    /// Opens the pause menu with the best and current scores, saves instruction flags and pauses,
    /// unless already paused.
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
            pauseMenuObject.transform.GetChild(9).GetComponent<tk2dTextMesh>().text = score.ToString();
            pauseMenuObject.transform.GetChild(9).GetComponent<tk2dTextMesh>().Commit();
            StartCoroutine(scoreAnimate(pauseMenuObject.transform.GetChild(9).gameObject));
            pPNum = 0;
            PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber, playersInstructions);
            Pause(true);

        }
    }

    /// <summary>
    /// Grows the text from a tenth of its size over 1 s.
    /// </summary>
    private IEnumerator scoreAnimate(GameObject score)
    {
        iTween.ScaleFrom(score, new Vector3(0.1f, 0.1f, 0.1f), 1f);
        yield return new WaitForSeconds(1f);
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
    /// Only sets isPaused; the drain, timer, input and menus react to the flag elsewhere.
    /// </summary>
    public void Pause(bool state)
    {
        isPaused = state;
    }

    /// <summary>
    /// After 0.7 s plays the fall sound and pops the countdown sprite in four times, 1.2 s each,
    /// stepping spriteId after each, so play starts about 5.5 s in.
    /// </summary>
    private IEnumerator SplashCountDown()
    {
        yield return new WaitForSeconds(0.7f);
        fallDown.GetComponent<AudioSource>().Play();

        GameObject CountDownObj = Instantiate(CountDown) as GameObject;
        for (int i = 0; i < 4; i++)
        {
			iTween.ScaleTo(CountDownObj, new Vector3(1f, 1f, 1f), 0.5f);
            yield return new WaitForSeconds(1.2f);
            CountDownObj.transform.localScale = new Vector3(0f, 0f, 0f);
            CountDownObj.GetComponent<tk2dSprite>().spriteId += 1;
        }

        Destroy(CountDownObj);
        // Players who have not seen instruction 0 get it before play; instructionAnimate pauses
        // the game itself.
        if (!(playersInstructions[0]))
        {
            int j = 0;
            gameObject.SendMessage("instructionAnimate", j);
        }
        newDetectHintNeedon();
        isStarted = true;

    }

    /// <summary>
    /// Scans column by column from the bottom-left and returns the first piece with a move, or null
    /// when the board has none.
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
                    return getDummy(temp);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Looks at seven cells around temp for a three-cell single-colour path that starts at temp:
    /// above, below, right, two above, two right, above-right and below-right.
    /// </summary>
    public bool lookForAvailableMoveOnDummy(Vector2 temp)
    {
        //For check available path existance
        Vector2 toponCell = new Vector2(temp.x, temp.y + 1);
        Vector2 belowCell = new Vector2(temp.x, temp.y - 1);
        Vector2 sameRowCell = new Vector2(temp.x + 1, temp.y);

        Vector2 oneTopCell = new Vector2(temp.x, temp.y + 2);
        Vector2 oneSideOtherRowCell = new Vector2(temp.x + 2, temp.y);
        Vector2 diagonalOtherCell = new Vector2(temp.x + 1, temp.y + 1);

        Vector2 diagonalThisCell = new Vector2(temp.x + 1, temp.y - 1);

        GameObject topon = getDummy(toponCell);
        GameObject below = getDummy(belowCell);
        GameObject sameRow = getDummy(sameRowCell);

        GameObject OneTop = getDummy(oneTopCell);
        GameObject oneSideOtherRow = getDummy(oneSideOtherRowCell);
        GameObject diagonalOther = getDummy(diagonalOtherCell);
        GameObject diagonalThis = getDummy(diagonalThisCell);

        Color tempColorNow = getDummy(temp).GetComponent<colorID>().color;

        // A white piece always counts as having a move.
        if (tempColorNow.Equals(White))
        {
            return true;
        }

        Color toponColor;
        if (topon)
        {
            toponColor = topon.GetComponent<colorID>().color;
            // A black neighbour takes temp's colour, so black acts as a wildcard.
            if ((toponColor.Equals(Black)))
            {
                toponColor = tempColorNow;
            }
        }
        else
        {
            // A missing or locked neighbour gets grey at alpha 0.5, which differs from every
            // colour constant, all of which have alpha 0.
            toponColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }

        Color belowColor;
        if (below)
        {
            belowColor = below.GetComponent<colorID>().color;
            if ((belowColor.Equals(Black)))
            {
                belowColor = tempColorNow;
            }
        }
        else
        {
            belowColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }

        Color sameRowColor;
        if (sameRow)
        {
            sameRowColor = sameRow.GetComponent<colorID>().color;
            if ((sameRowColor.Equals(Black)))
            {
                sameRowColor = tempColorNow;
            }
        }
        else
        {
            sameRowColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }

        Color oneTopColor;
        if (OneTop)
        {
            oneTopColor = OneTop.GetComponent<colorID>().color;
            if ((oneTopColor.Equals(Black)))
            {
                oneTopColor = tempColorNow;
            }
        }
        else
        {
            oneTopColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }

        Color oneSideOtherRowColor;
        if (oneSideOtherRow)
        {
            oneSideOtherRowColor = oneSideOtherRow.GetComponent<colorID>().color;
            if ((oneSideOtherRowColor.Equals(Black)))
            {
                oneSideOtherRowColor = tempColorNow;
            }
        }
        else
        {
            oneSideOtherRowColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }

        Color diagonalOtherColor;
        if (diagonalOther)
        {
            diagonalOtherColor = diagonalOther.GetComponent<colorID>().color;
            if ((diagonalOtherColor.Equals(Black)))
            {
                diagonalOtherColor = tempColorNow;
            }
        }
        else
        {
            diagonalOtherColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }

        Color diagonalThisColor;
        if (diagonalThis)
        {
            diagonalThisColor = diagonalThis.GetComponent<colorID>().color;
            if ((diagonalThisColor.Equals(Black)))
            {
                diagonalThisColor = tempColorNow;
            }
        }
        else
        {
            diagonalThisColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }

        // A pink piece directly above, below or right of temp counts as a move.
        if (toponColor.Equals(Pink) || belowColor.Equals(Pink) || sameRowColor.Equals(Pink))
        {
            return true;
        }
        // A black piece has a move when any of the seven cells is also black.
        if (tempColorNow.Equals(Black))
        {

            if ((toponColor.Equals(Black)) || (belowColor.Equals(Black)) || (sameRowColor.Equals(Black)) || (oneTopColor.Equals(Black)) || (oneSideOtherRowColor.Equals(Black)) || (diagonalOtherColor.Equals(Black)) || (diagonalThisColor.Equals(Black)))
            {

                return true;
            }
        }
        //                                                         group 1
        if ((tempColorNow.Equals(Black)) || (tempColorNow.Equals(toponColor)))
        {
            // Group 1 is the vertical line of temp, above and two above; groups 2 to 6 check right
            // then two right, down then down-right, up then up-right, right then up-right, and
            // right then down-right, each a connected path of three.
            if ((oneTopColor.Equals(toponColor)))
            {
                return true;
            }
        }
        //                                                         group 2
        if ((tempColorNow.Equals(Black)) || (tempColorNow.Equals(sameRowColor)))
        {
            if ((sameRowColor.Equals(oneSideOtherRowColor)))
            {

                return true;
            }

        }
        //                                                        group 3
        if ((tempColorNow.Equals(Black)) || (tempColorNow.Equals(belowColor)))
        {

            if ((belowColor.Equals(diagonalThisColor)))
            {

                return true;
            }
        }
        //                                                        group 4
        if ((tempColorNow.Equals(Black)) || (tempColorNow.Equals(toponColor)))
        {
            if ((toponColor.Equals(diagonalOtherColor)))
            {
                return true;
            }
        }
        //                                                       group 5
        if ((tempColorNow.Equals(Black)) || (tempColorNow.Equals(sameRowColor)))
        {

            if ((sameRowColor.Equals(diagonalOtherColor)))
            {
                return true;
            }
        }
        //                                                       group 6        
        if ((tempColorNow.Equals(Black)) || (tempColorNow.Equals(sameRowColor)))
        {
            if ((sameRowColor.Equals(diagonalThisColor)))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Swaps to the fever HUD, doubles scoring, and fades feverLight in by 0.1 alpha ten times at
    /// 0.03 s steps; PauseButton is re-pointed so menuFunctions binds the new HUD's button.
    /// </summary>
    public IEnumerator feverModeEnter()
    {
        fever_sound.GetComponent<AudioSource>().Play();
        Destroy(hudTemp);
        Vector3 temp = Camera.main.ScreenToWorldPoint(new Vector3(1.1f * Screen.width / 2f, Screen.height, 0));
        temp.z = -7f;
        feverHudTemp = Instantiate(feverHud, temp, transform.rotation) as GameObject;
        PauseButton = feverHudTemp.transform.GetChild(0).gameObject;
        // Set before the first yield, so FixedUpdate's entry test fails on the next step.
        feverMultiplier = 2;
        for (int i = 0; i < 10; i++)
        {
            feverLight.GetComponent<tk2dSprite>().color = new Color(feverLight.GetComponent<tk2dSprite>().color.r, feverLight.GetComponent<tk2dSprite>().color.g, feverLight.GetComponent<tk2dSprite>().color.b, feverLight.GetComponent<tk2dSprite>().color.a + .1f);
            yield return new WaitForSeconds(0.03f);
        }
        
    }

    /// <summary>
    /// Reverses fever entry: stops the fever sound, restores the normal HUD and its pause button,
    /// sets the multiplier to 1 and fades feverLight out over ten steps.
    /// </summary>
    public IEnumerator feverModeExit()
    {
        fever_sound.GetComponent<AudioSource>().Stop();
        fever_mode_exit.GetComponent<AudioSource>().Play();
        Destroy(feverHudTemp) ;

        Vector3 temp = Camera.main.ScreenToWorldPoint(new Vector3(1.1f * Screen.width / 2f, Screen.height, 0));
        temp.z = -7f;
        hudTemp = Instantiate(hud, temp, transform.rotation) as GameObject;
        PauseButton = hudTemp.transform.GetChild(0).gameObject;
        
        feverMultiplier = 1;
        for (int i = 0; i < 10; i++)
        {
            feverLight.GetComponent<tk2dSprite>().color = new Color(feverLight.GetComponent<tk2dSprite>().color.r, feverLight.GetComponent<tk2dSprite>().color.g, feverLight.GetComponent<tk2dSprite>().color.b, feverLight.GetComponent<tk2dSprite>().color.a - .1f);
            yield return new WaitForSeconds(0.03f);
        }
    }
	
	/// <summary>
	/// Saves and shows the score as the per-player best only when it is strictly higher than
	/// PreviousHS.
	/// </summary>
	public void highScoreFunction()
	{
		if (PreviousHS< score)
		{
			PreviousHS = score;
			PlayerPrefs.SetInt("LightningModeHighScore"+playerNumber, score);
			HighScore.text = score.ToString();
			HighScore.Commit();
		}
	}

    /// <summary>
    /// Counts whole seconds up to 5 and stops early if the game pauses; after a full 5 s it flashes
    /// the first available move four times, 0.2 s on and 0.2 s off, or shuffles when there is none.
    /// </summary>
    public IEnumerator detectHintNeed()
    {
        int noPlayTime = 0;

        while (noPlayTime < 5 && !isPaused)
        {
            yield return new WaitForSeconds(1);
            noPlayTime++;
        }

        if (noPlayTime >= 5)
        {
            GameObject temp;
            if ((temp = lookForAvailableMove()))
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
	/// Called on frames without input; once more than 5 s pass since the idle timer was reset, it
	/// asks the first playable piece to blink, or with no move shows the shuffle card (12) if
	/// unseen, then resets the timer so the hint repeats every 5 s.
	/// </summary>
	public void newDetectHintNeedon()
	{
		if (isStarted)
		{
			if ((DateTime.Now - hintDetectStartTime).CompareTo(System.TimeSpan.FromSeconds(5)) > 0)
			{
				GameObject temp;
				if ((temp = lookForAvailableMove()))
				{
					temp.GetComponent<colorID>().isHint = true;
					// The four blink messages are sent in the same frame, with no wait between
					// them.
					for (int i = 0; i < 4; i++)
					{
						if (temp != null)
						{
							temp.SendMessage("blincking");
						}
					}
					temp.GetComponent<colorID>().isHint = true;
				}
				else if (!(playersInstructions[12]))
				{
					gameObject.SendMessage("instructionAnimate",12);
				}
				hintDetectStartTime = DateTime.Now;
				
			}
		}
		
	}

    /// <summary>
    /// Restarts the idle timer; called on input, on shakes and while the pause menu is open.
    /// </summary>
    public void newDetectHintNeedoff()
    {
        hintDetectStartTime = DateTime.Now;
    }

    /// <summary>
    /// Maps column i and row j to world space; (0, 0) gives (-0.76, -0.879).
    /// </summary>
    Vector3 tablePositionToAxis(int i, int j, float z)
    {
        return new Vector3(){x =i * xdistance + startX, y = j * ydistance-0.8792735f, z = z};

    }

    /// <summary>
    /// Counts selected orthogonal neighbours of cell. Row and column 0 are skipped by the &gt; 1
    /// tests.
    /// </summary>
    bool isAnyAdjacentSelectedBefore(Vector2 cell)
    {
        int counter = 0;
        upAdjacent = new Vector2(cell.x, cell.y + 1);
        downAdjacent = new Vector2(cell.x, cell.y - 1);
        leftAdjacent = new Vector2(cell.x - 1, cell.y);
        rightAdjacent = new Vector2(cell.x + 1, cell.y);


        if ((cell.y < 7) && getDummy(upAdjacent).GetComponent<colorID>().isSelected)
        {
            counter++;
        }
        if ((cell.y > 1) && getDummy(downAdjacent).GetComponent<colorID>().isSelected)
        {
            counter++;
        }
        if ((cell.x < 6) && getDummy(rightAdjacent).GetComponent<colorID>().isSelected)
        {
            counter++;
        }
        if ((cell.x > 1) && getDummy(leftAdjacent).GetComponent<colorID>().isSelected)
        {
            counter++;
        }
        // True when two or more neighbours are selected.
        if (counter >= 2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when looking right, left, down and up to the board edge each meets a selected piece;
    /// empty, locked and unselected cells are skipped. Example: (3, 3) with selected pieces at (5,
    /// 3), (1, 3), (3, 0) and (3, 6) is blockaded though none of them touch it.
    /// </summary>
    bool isBlockaded(Vector2 a)
    {
        int counter=0;
        Vector2 temp=a;
        while ((temp.x < 6))
        {
            temp.x ++;
            if (getDummy(temp)&&getDummy(temp).GetComponent<colorID>().isSelected)
            {
                counter++;
                // Only the first selected piece in each direction counts, so counter reaches at
                // most 4.
                break;
            }
        }
        temp = a;
        while ((temp.x > 0))
        {
            temp.x --;
            if (getDummy(temp) && getDummy(temp).GetComponent<colorID>().isSelected)
            {
                counter++;
                break;
            }
        }
        temp = a;
        while ((temp.y >0))
        {
            temp.y--;
            if (getDummy(temp) && getDummy(temp).GetComponent<colorID>().isSelected)
            {
                counter++;
                break;
            }
        }
        temp = a;
        while ((temp.y < 7))
        {
            temp.y ++;
            if (getDummy(temp) && getDummy(temp).GetComponent<colorID>().isSelected)
            {
                counter++;
                break;
            }
        }
        if (counter == 4)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows instruction card i once per player, then chains follow-up cards: it waits for
    /// criticalRegion, pauses under grayscale, scales the card in, plays one of two read voices,
    /// waits for a full tap, scales the card out and unpauses.
    /// </summary>
    public IEnumerator instructionAnimate(int i)
    {
        Debug.Log(i.ToString());
        // Polls every 0.1 s so a card waits for the one on screen to close.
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
        // Cards 0 and 1 also arm a wait on the player's first actions, which later brings up cards
        // 1 and 2.
        if ((i == 0) && !(playersInstructions[0]))
        {
            instructionPic = Instantiate(Instruction1sweep) as GameObject;
            playersInstructions[0] = true;
            instruction1waiting = true;
        }
        else if ((i == 1) && !(playersInstructions[1]))
        {
            instructionPic = Instantiate(Instruction2combo) as GameObject;
            playersInstructions[1] = true;
            instruction2waiting = true;
        }
        else if ((i == 2) && !(playersInstructions[2]))
        {
            instructionPic = Instantiate(Instruction3reward) as GameObject;
            playersInstructions[2] = true;
        }
        else if ((i == 3) && !(playersInstructions[3]))
        {
            instructionPic = Instantiate(Instruction4Blockade) as GameObject;
            playersInstructions[3] = true;
        }
        else if ((i == 4) && !(playersInstructions[4]))
        {
            instructionPic = Instantiate(Instruction5FInNMin1) as GameObject;
            playersInstructions[4] = true;
        }
        else if ((i == 5) && !(playersInstructions[5]))
        {
            instructionPic = Instantiate(Instruction6FInNMin2) as GameObject;
            playersInstructions[5] = true;
        }
        else if ((i == 6) && !(playersInstructions[6]))
        {
            instructionPic = Instantiate(Instruction7Bomb1) as GameObject;
            playersInstructions[6] = true;
        }
        else if ((i == 7) && !(playersInstructions[7]))
        {
            instructionPic = Instantiate(Instruction8Bomb2) as GameObject;
            playersInstructions[7] = true;
        }
        else if ((i == 8) && !(playersInstructions[8]))
        {
            instructionPic = Instantiate(Instruction9Dunder1) as GameObject;
            playersInstructions[8] = true;
        }
        else if ((i == 9) && !(playersInstructions[9]))
        {
            instructionPic = Instantiate(Instruction10Dunder2) as GameObject;
            playersInstructions[9] = true;
        }
        else if ((i == 10) && !(playersInstructions[10]))
        {
            instructionPic = Instantiate(Instruction11Dunder3) as GameObject;
            playersInstructions[10] = true;
        }
        else if ((i == 11) && !(playersInstructions[11]))
        {
            instructionPic = Instantiate(Instruction12Bar) as GameObject;
            playersInstructions[11] = true;
        }

        else if ((i == 12) && !(playersInstructions[12]))
        {
            instructionPic = Instantiate(Instruction13Shuffle) as GameObject;
            playersInstructions[12] = true;
        }


        if (instructionPic != null)
        {

            iTween.ScaleFrom(instructionPic, new Vector3(.01f, .01f, .01f), 0.5f);
            yield return new WaitForSeconds(.7f);
            // Range(0, 2) gives 0 or 1, picking one of the two voices.
            int r1 = UnityEngine.Random.Range(0, 2);
            if (r1 == 0)
            {
                instruction_read_2.GetComponent<AudioSource>().Play();
            }
            else
            {
                instruction_read_1.GetComponent<AudioSource>().Play();
            }
            // Waits for a press and then its release, so the dismissing touch has ended before the
            // game unpauses and input is read again.
            while ((Input.touchCount == 0) && !Input.GetMouseButton(0))
            {
                yield return new WaitForSeconds(0.1f);
            }
            while ((Input.touchCount > 0) || Input.GetMouseButton(0))
            {
                yield return new WaitForSeconds(0.1f);
            }
            instruction_read_1.GetComponent<AudioSource>().Stop();
            instruction_read_2.GetComponent<AudioSource>().Stop();
            iTween.ScaleTo(instructionPic, new Vector3(0.01f, 0.01f, 0.01f), 0.5f);
            yield return new WaitForSeconds(0.5f);
            Destroy(instructionPic);
            Camera.main.GetComponent<GrayscaleEffect>().enabled = false;
            criticalRegion = false;
        }

        isInstruction = false;
        isPaused = false;
        PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber, playersInstructions);



        // After card 0: once the drag has 3 cells and the press ends, card 1 is shown.
        while (instruction1waiting)
        {
            if (selected.Count >= 3)
            {
                while ((Input.GetMouseButton(0)) || (Input.touchCount > 0))
                {
                    yield return new WaitForSeconds(0.1f);
                }
                instruction1waiting = false;
                gameObject.SendMessage("instructionAnimate", 1);
            }
            yield return new WaitForSeconds(.1f);
        }

        // After card 1: once a run has been recorded in path, card 2 is shown after release.
        while (instruction2waiting)
        {
            if (path.Count >= 1)
            {
                instruction2waiting = false;
                while (Input.GetMouseButton(0) || (Input.touchCount > 0))
                {
                    yield return new WaitForSeconds(0.1f);
                }
                gameObject.SendMessage("instructionAnimate", 2);
            }
            yield return new WaitForSeconds(.1f);
        }



        // Multi-part cards are chained: 4 leads to 5, 6 to 7, and 8 to 9, which itself leads to
        // 10.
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


        yield break;
    }

    /// <summary>
    /// Shakes the main camera's rotation around z with an amount of 9 for 0.7 s.
    /// </summary>
    private IEnumerator shakeCamera()
    {
        iTween.ShakeRotation(Camera.main.gameObject,new Vector3(0,0,9),0.7f);
        yield return new WaitForSeconds(0.7f);
    }

    /// <summary>
    /// Pausing the app opens the pause menu unless the game is already paused; the same code runs
    /// for the Android back key and the pause button. Resuming the app leaves the menu as it is.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        // The best score is saved on both pause and resume.
        highScoreFunction();
        if (pauseStatus && !isPaused)
        {
            pauseMenuObject = Instantiate(pauseMenu) as GameObject;
            pauseMenuObject.transform.GetChild(4).GetChild(0).gameObject.active = AudioListener.pause;
            Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
            pauseMenuObject.transform.GetChild(8).GetComponent<tk2dTextMesh>().text = PreviousHS.ToString();
            pauseMenuObject.transform.GetChild(8).GetComponent<tk2dTextMesh>().Commit();
            StartCoroutine(scoreAnimate(pauseMenuObject.transform.GetChild(8).gameObject));
            pauseMenuObject.transform.GetChild(9).GetComponent<tk2dTextMesh>().text = score.ToString();
            pauseMenuObject.transform.GetChild(9).GetComponent<tk2dTextMesh>().Commit();
            StartCoroutine(scoreAnimate(pauseMenuObject.transform.GetChild(9).gameObject));
            pPNum = 0;
            PlayerPrefsX.SetBoolArray("PlayersInstructions" + playerNumber, playersInstructions);
            Pause(true);

        }
    }

}
