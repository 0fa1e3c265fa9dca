/*
 * Runs one timed round of a drag-to-match board game on a grid of 7 columns by 8 rows of physics
 * pieces. Start fills the board and starts a countdown; FixedUpdate reads each piece's grid cell
 * back by raycasts and watches the accelerometer for a shake that reshuffles the board; Update
 * drives the clock, the pause menu and input. While a finger or mouse is held, TouchPos and
 * Coditions grow a chain of orthogonally adjacent pieces in the shared selected list, record each
 * finished same-colour run length in path, and mark cells that will become linker, bomb or thunder
 * pieces. On release, Update expands the chain, swaps marked cells for special pieces, destroys
 * the rest, spawns new pieces above their columns and hands path to ComputeScore, which adds the
 * points and starts the encouragement text. Frozen pieces cleared in a chain hold the countdown
 * for five seconds each, and two hint routines flag a piece that can start a chain when the player
 * has been idle.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class TimeTrialController : MonoBehaviour
{
	//Fields
        const int axelBufferLength = 50;
        public GameObject IceForeground;
        /// <summary>
        /// Seconds the countdown is held. Each frozen piece cleared on release adds 5, and Update
        /// sets it back to 0 when the freeze ends.
        /// </summary>
        public int iceNumber = 0;
        /// <summary>
        /// Set the first frame isStarted is true, so startTime is stamped once, when play really
        /// begins.
        /// </summary>
        bool timeIsSet;
	public System.DateTime startTime;
	public System.DateTime EnteringFreezyTime;
	public GameObject PauseButton; //The Pause Button
	public GameObject pauseMenu; //The object that contains all the buttons
	public bool isRestarting;//use for disabling the game while the game is restarting
	/// <summary>
	/// Update uses true to mean a clock segment is running. The flag turns false when elapsed time
	/// is banked into pausingTime, and the next running frame sees false and restarts startTime.
	/// </summary>
	public bool paused = true; //use for pausing the game
	public System.TimeSpan passedTime = System.TimeSpan.FromSeconds(0); //Calculate the time passed
	/// <summary>
	/// Time banked before the current running segment; Update computes passedTime as this plus (now
	/// - startTime).
	/// </summary>
	public System.TimeSpan pausingTime = System.TimeSpan.FromSeconds(0); //use for pausing the time
	/// <summary>
	/// Can grow during play: each release has a 1 in 20 chance of adding 3 seconds.
	/// </summary>
	public System.TimeSpan dedicatedTime = System.TimeSpan.FromSeconds(120); //the time given to the player
	public bool hintNeed = true;
	public tk2dTextMesh timerText; //show the game timer
	public int playerNumber; //the number of player(not used yet)
	public string playerName; //the name of the player
	GameObject pauseMenuObject; //the object of pause menu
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
	public Rigidbody squarB, squarR, squarG, squarY, squarP, squarBomb, squarLinker, squarThunder, touchcollider;
	/// <summary>
	/// Holds only the five plain-colour prefabs, so every random spawn (index 0 to 4) is an
	/// ordinary piece; special pieces come only from release handling or Shuffle.
	/// </summary>
	Rigidbody[] squars;
	Vector3 axis;
	int rand;
	public bool isPressed;
	public string s;
	public GameObject CountDown; //the 3-2-1 splash sprite
	public tk2dTextMesh scoreText; //the score text
	public tk2dTextMesh encouragementText; //the encouragement text(you know that DOMINATING text...)
	public tk2dTextMesh HighScore; //for the highscore
	public GUIStyle pauseMenuStyle;
	public bool isStarted;//use for disabling the game while the game is restarting
	public bool isPaused; //disable thr game while the game is paused !!!!!!
	public bool isMusicMute;
	public bool isSfxMute;
	public static float xdistance = 0.252f;//space between columns of dummies
	public static float ydistance = 0.2487881f;//space between rows of dummies
	public static float startX = -0.76f;//start x coordinate of dummy
	/// <summary>
	/// New pieces spawn from this height, well above the rows that setPosition samples, which start
	/// near y = -0.885.
	/// </summary>
	public static float startY = 1.5f;//start y coordinate of dummy
	/// <summary>
	/// Sliding window of squared acceleration magnitudes, oldest at index 0 and newest at the last
	/// index.
	/// </summary>
	float[] axelBuffer; //use for shuffle the dummy arrange
	System.DateTime lastShuffleTime; //Storing the last shuffle time
	int score; //the score variable
	/// <summary>
	/// Setting through the property also refreshes scoreText. ComputeScore writes the backing field
	/// directly and commits the text itself.
	/// </summary>
	public int Score{  //the score manager function
		get{return score;}
		set{
			score = value;
			scoreText.text = score.ToString();
			scoreText.Commit();
		}
	}

        /// <summary>
        /// Parallel to tempDummies during Shuffle: entry k is the frozen flag of the piece whose
        /// colour is tempDummies[k], so both lists must lose the same index together.
        /// </summary>
        public ArrayList tempDummiesFrozen = new ArrayList();
	/// <summary>
	/// Indexed [column 0..6, row 0..7]. Only setPosition fills it, and cells with no raycast hit
	/// keep their previous entry.
	/// </summary>
	public GameObject[,] dummies= new GameObject[7,8]; //dummy object array
        public ArrayList selected= new ArrayList(); //selected dummy arraylist
        /// <summary>
        /// During a release, counts how many new pieces have already been spawned in each column so
        /// they stack 0.3 apart. It is zeroed again afterward.
        /// </summary>
        public int[] colNo= new int[7]; //the array for dummy setting position indexer
	/// <summary>
	/// Length of the current same-colour run in the drag, not a colour index. It is pushed onto
	/// path when the colour changes or the finger lifts with a run of 3 or more.
	/// </summary>
	public int lastSelectedDummyColorNo; //vali for selected dummy's color index number
        public bool linkerIsSelected= false;
        bool isInCurrentColor= false;
        bool isInCurrentBombColor= false;
        public bool blockadePossible= true;
	public GameObject hintSystem;
	public int additiveScore= 0; //value for additive score
	/// <summary>
	/// True when the drag began on a White piece. On release the selection is replaced by the 3x3
	/// block around that first cell.
	/// </summary>
	public bool firstIsBomb= false; //point to final form of bomb
	public int PreviousHS;
	public bool isFinished= false;
	/// <summary>
	/// Cells where a linker piece will be placed on release; at most one per run, and it moves to
	/// the tip of the run as the run grows.
	/// </summary>
	public ArrayList linkerSpecialDummy= new ArrayList();
	/// <summary>
	/// Cells where a bomb piece will be placed on release, kept the same way as the linker marks.
	/// </summary>
	public ArrayList bombSpecialDummy= new ArrayList();
	/// <summary>
	/// Colours claimed by thunder pieces in the current drag. On release every unselected piece of
	/// each listed colour joins the chain.
	/// </summary>
	public ArrayList thunderColor= new ArrayList();
	public ArrayList tempDummies= new ArrayList();
	/// <summary>
	/// Lengths of the completed runs of the current drag, in drag order; ComputeScore multiplies
	/// each one by its position.
	/// </summary>
	public ArrayList path= new ArrayList();
	public int counter= 0;
	
	public string GameState= "Game is paused";
	
	bool isInRed= false;
	bool isInFreezy=false;
	/// <summary>
	/// Every colour here has alpha 0 and is compared with Equals, so it matches only a colorID
	/// colour with exactly the same four components. Shuffle maps White to the bomb prefab and
	/// Black to the thunder prefab, and Pink is the colour a linker is reset to when stepped back
	/// over.
	/// </summary>
	Color Magenta= new Color(1,0,1, 0);
	Color Blue= new Color(0,0,1,0);
	Color Green= new Color(0,1,0, 0);
	Color Yellow= new Color(1,1,0,0);
	Color Red= new Color(1,0,0,0);
	Color White= new Color(1,1,1,0);
	Color Black= new Color(0,0,0,0);
	Color Pink= new Color(1,0.5294118f,0.5294118f, 0);

	void Awake()
	{	

	}
	
	// Use this for initialization 
	void Start () {
		playerNumber=PlayerPrefs.GetInt("PlayerNum");
		playerName=PlayerPrefs.GetString("PlayerName");
		hintSystem= GameObject.Find("HintSystem");
		PreviousHS= PlayerPrefs.GetInt("StoryModeHighScore");
		HighScore.text= PreviousHS.ToString();
		HighScore.Commit();
		axelBuffer= new float[axelBufferLength];
		lastShuffleTime= System.DateTime.Now;
		squars = new Rigidbody[] {squarB, squarR, squarG, squarY, squarP};
		axis.y= startY;
		axis.x= startX;
		axis.z=0;
		// Builds 8 rows of 7, rows 0.38 apart going up from startY. Each piece has a 1 in 10
		// chance (iceRand 0 out of 0..9) of an ice overlay, placed at z -1 in front of it and
		// parented to it so the two move together, with its colorID flagged frozen.
		for(int i=0; i < 8; i++) {//settiing the dummies's position
			for (int j= 0; j < 7 ; j++){
				rand = Random.Range(0, 5);
                                int iceRand= Random.Range(0, 10);
				Rigidbody clone= Instantiate(squars[rand], axis, transform.rotation) as Rigidbody;
                                if(iceRand== 0){
                                        Vector3 axis2= new Vector3(axis.x, axis.y, -1);
                                        GameObject clone2= Instantiate(IceForeground, axis2, transform.rotation) as GameObject;
                                        clone2.transform.parent= clone.transform;
                                        clone.gameObject.GetComponent<colorID>().isFrozen= true;
                                }
				axis.x=axis.x+xdistance;
			}
			axis.y=axis.y+0.38f;
			axis.x=startX;
		}
		// Puts axis back at the spawn origin, since Update's spawning reads this field.
		axis.y= startY;
		axis.x= startX;
                // SplashCountDown ends by setting isStarted and clearing isPaused. Update needs
                // both before it starts the clock or accepts input.
                SendMessage("SplashCountDown"); //call count down splash coroutine
	}
	
	/// <summary>
	/// setPosition runs first, so dummies reflects where pieces have settled before anything reads
	/// it this step.
	/// </summary>
	void FixedUpdate(){

                setPosition();

		// Shifts the window left by one, dropping the oldest sample at index 0.
		for (int i = 1; i < axelBufferLength; i++) {
			axelBuffer[i - 1] = axelBuffer[i];
		}

		axelBuffer[axelBufferLength - 1] = Input.acceleration.sqrMagnitude;

		// A device at rest reads about 1 g, so 50 resting samples sum to about 50. A shuffle needs
		// a sum above 150 (an average above 3) and more than 3 seconds since the last one.
		if (axelBuffer.Sum(x => x) > 150 && System.DateTime.Now - lastShuffleTime > System.TimeSpan.FromSeconds(3)) {
			lastShuffleTime = System.DateTime.Now;
			for (int i = 0; i < axelBufferLength; i++) {
				// Filling with -50 drops the sum to -2500, so most of the window must be refilled
				// before it passes 150 again. With readings of 10 each it takes 45 steps: 60 × 45
				// - 2500 = 200.
				axelBuffer[i] = -50;
			}
			Shuffle();
		}
	}


        public void Shuffle() {
                // Does nothing unless all 56 cells hold a piece that getDummy returns, meaning
                // present and not selection-locked.
                if (!isRestarting && allDummiesNotMoving()) {
                	for (int i = 0; i < 8; i++) {//destroy all dummies
					for (int j = 0; j < 7 ; j++){
                                		// Records each piece's frozen flag and colour at matching
                                		// positions in the two lists, so the same multiset of
                                		// pieces comes back in random cells.
                                		tempDummiesFrozen.Add(dummies[j, i].GetComponent<colorID>().isFrozen);
						tempDummies.Add(dummies[j, i].GetComponent<colorID>().color);
						Destroy(dummies[j, i]);
					}
				}
			// Fresh zeroed column counters.
			colNo= new int[7]; // reseting the col indexer
			// Respawns from the bottom row position, not from startY.
			axis.y= -0.8853594f; //setting axis to the start
			axis.x= startX;
			axis.z=0;
			for(int i=0; i < 8; i++) {//settiing the dummies's position
				for (int j= 0; j < 7 ; j++){
					// The same random index picks from both lists; the colour is removed at once,
					// the frozen flag only after it has been read below.
					int index= Random.Range(0, tempDummies.Count);
					Rigidbody chosen;
					// Maps the stored colour back to a prefab. Any colour that matches none of the
					// seven, such as a linker's, becomes a linker.
					if(tempDummies[index].Equals(Red)){chosen= squarR;}
					else if(tempDummies[index].Equals(Green)){chosen= squarG;}
					else if(tempDummies[index].Equals(Yellow)){chosen= squarY;}
					else if (tempDummies[index].Equals(Blue)){chosen = squarB;}
					else if (tempDummies[index].Equals(Magenta)){chosen = squarP;} 	
					else if (tempDummies[index].Equals(Black)){chosen= squarThunder;}
					else if (tempDummies[index].Equals(White)){chosen= squarBomb;} else {chosen= squarLinker;}

					tempDummies.RemoveAt(index);
                                        Rigidbody clone= Instantiate(chosen, axis, transform.rotation) as Rigidbody;
					if((bool)tempDummiesFrozen[index]== true){
                                                Vector3 axis2= new Vector3(axis.x, axis.y, -1);
               					GameObject clone2= Instantiate(IceForeground, axis2, transform.rotation) as GameObject;
                                        	clone2.transform.parent= clone.transform;
                                        	clone.gameObject.GetComponent<colorID>().isFrozen= true;
                                	}
					// Removed at the same index, after the read above, so the two lists stay
					// aligned for the next pick.
					tempDummiesFrozen.RemoveAt(index);
					axis.x=axis.x+xdistance;
				}
				// Rows are placed 0.05 farther apart than the row pitch setPosition samples.
				axis.y=axis.y+ydistance + 0.05f;
				axis.x=startX;
			}
			axis.y= startY;
			axis.x= startX;
		}
	}

        /// <summary>
        /// Returns true only when every cell holds a piece and getDummy returns it, so it is false
        /// while any cell is empty or any piece is selection-locked.
        /// </summary>
        public bool allDummiesNotMoving() {
                for (int i = 0; i < 7; i++) {
						for (int j = 0; j < 8; j++){
						Vector2 temp = new Vector2(i, j);
						if(dummies[i,j]==null){return false;}
						if(!getDummy(temp))return false;
						}
					}
		return true;
	}	

   void Update (){
        // Stamps startTime once, on the first started frame.
        if(isStarted && !timeIsSet){timeIsSet= true; startTime= System.DateTime.Now;}
	// While running, a false paused marks a new segment, so startTime restarts now. passedTime is
	// the banked time plus this segment's length.
	if(isStarted && !isPaused){if(!paused){startTime= System.DateTime.Now;}paused= true; passedTime = pausingTime + (System.DateTime.Now - startTime);}
	// Banks the elapsed time when the player pauses. During a freeze (iceNumber > 0) it banks
	// every frame, and since each new segment restarts startTime, the countdown barely moves until
	// the freeze ends.
	if( isPaused && paused  || iceNumber > 0) {
				pausingTime= passedTime;
				paused= false;
				}
	
	// Starts a freeze the first frame iceNumber is positive and turns the background blue.
	if(iceNumber > 0 && !isInFreezy){EnteringFreezyTime= System.DateTime.Now; isInFreezy= true; EnterFreezy(isInFreezy);}
		if(isInFreezy){
		// Compared against the current iceNumber, so pieces frozen during a freeze extend it. Two
		// frozen pieces give 10 seconds. Ending sets paused true, so the next frame continues from
		// the last startTime instead of restarting it.
		if((System.DateTime.Now - EnteringFreezyTime).TotalSeconds >= iceNumber){
		isInFreezy= false; iceNumber= 0; paused=true; EnterFreezy(isInFreezy);
		}
	}

	// Remaining seconds, truncated toward zero: with 120 s given and 35.7 s passed this shows 84.
	timerText.text= ((int)(dedicatedTime - passedTime).TotalSeconds).ToString();
	timerText.Commit();
        if(!isRestarting) {/*intended to disable the game while the game is restarting*/
                menuFunctions();
                // Holding input resets the hint timer; otherwise the hint check may fire after 5
                // idle seconds.
                if(!isPaused && isStarted && (Input.touchCount > 0 || Input.GetMouseButton(0))){//if input is detected
                            newDetectHintNeedoff();
                } else { // if input is not detected
                                newDetectHintNeedon();
                }

                // The touched cell is fed to Coditions each frame the input is held. isPressed
                // marks that a drag is in progress, so release handling runs once on the first
                // frame without input.
                if(!isPaused && isStarted && (Input.touchCount > 0 || Input.GetMouseButton(0))){//if input is detected
                                TouchPos(); //detect the input position
                                isPressed= true; //isPressed is set to true
                }else{//if input is not detected
                        if (isPressed) {//if dummies are already selected
                                linkerIsSelected = false; //reset the 'linkerIsSelected'
				// Random.Range with ints excludes the upper bound, so bonusRand is 0 to 19 and the
				// 3-second bonus comes 1 time in 20.
				int bonusRand= Random.Range(0, 20);
				if(bonusRand == 1){dedicatedTime= dedicatedTime.Add(System.TimeSpan.FromSeconds(3));}
                                // Records the final run if it reached 3, matching how Coditions
                                // records runs that end in a colour change.
                                if(lastSelectedDummyColorNo >= 3){path.Add(lastSelectedDummyColorNo);}
                                int index = selected.Count; //set the index to the remain selected dummies' count
                                //if selected dummies are now less than 3 then reset
                                if (lastSelectedDummyColorNo < 3 && firstIsBomb == false) {
                                        for (int i = index - 1; i > index - 1 - lastSelectedDummyColorNo; i--) {
                                                if (getDummy((Vector2)selected[i]).GetComponent<colorID>().isThunderSpecial){
                                                        thunderColor.Remove(getDummy((Vector2)selected[i]).GetComponent<colorID>().color);
                                                }
                                                getDummy((Vector2)selected[i]).GetComponent<colorID>().isSelected = false;
                                                selected.RemoveAt(i);
                                        }
                                }

                                // Only frozen pieces still in the selection after trimming add to
                                // the freeze, 5 seconds each.
                                for (int i = 0; i < selected.Count; i++) {
                                        if(getDummy((Vector2)selected[i]).GetComponent<colorID>().isFrozen){
                                                iceNumber= iceNumber+5;
                                        }
                                }

                                // A bomb drag ignores the traced chain. Only cells that getDummy
                                // returns join, so a bomb in a corner takes 4 cells instead of 9.
                                if (firstIsBomb) { //if first dummy is bomb
                                        Vector2 temp= (Vector2)selected[0];
                                        selected.Clear();
                                        for(int i= (int)temp.x-1; i<= temp.x+1; i++){
                                                for(int j= (int)temp.y-1; j<= temp.y+1; j++){
                                                        Vector2 temp2= new Vector2(i, j);
                                                        if(getDummy(temp2)){selected.Add(temp2);}
                                                }
                                        }
                                }
                                firstIsBomb= false;
                                //get the thunder dummny
                                Vector2 tempThunder= new Vector2(10, 10);
                                // Three or more runs turn the last selected cell into a new
                                // thunder piece. Its world position is worked out from the cell
                                // (startX + xdistance × column, -0.8853594 + ydistance × row). It
                                // is removed from selected so the clearing loop leaves it alone,
                                // and tempThunder keeps its cell so bomb or linker marks on that
                                // cell are skipped.
                                if(path.Count >= 3){
                                        Vector3 axis = new Vector3(startX + xdistance  * ((Vector2)selected[selected.Count - 1]).x, -0.8853594f +  ydistance * ((Vector2)selected[selected.Count - 1]).y, 0);
                                        Destroy(getDummy((Vector2)selected[selected.Count - 1]));
                                        Instantiate(squarThunder, axis, transform.rotation);
                                        tempThunder= (Vector2)selected[selected.Count - 1];
                                        selected.RemoveAt(selected.Count - 1);
                                }
                                //reset temp variables
                                lastSelectedDummyColorNo = 0;
                                //check if the thunder spcieal dummy' color is appeared before
                                for(int i= 0; i< thunderColor.Count; i++){
                                        // Colours equal to the linker's or the thunder prefab's
                                        // own colour are skipped, so only real colours claimed by
                                        // a thunder piece spread.
                                        if(!thunderColor[i].Equals(squarLinker.GetComponent<colorID>().color)
                                                && !thunderColor[i].Equals(squarThunder.GetComponent<colorID>().color)){
                                                for(int j= 0; j<7; j++){
                                                        for(int k= 0; k<8; k++){
                                                                // Every unselected piece of a claimed colour joins
                                                                // the chain and adds 20 points; these points wait in
                                                                // additiveScore until ComputeScore adds the run
                                                                // scores.
                                                                if(dummies[j, k] != null && dummies[j, k].GetComponent<colorID>().color.Equals(thunderColor[i])
                                                                        && !dummies[j, k].GetComponent<colorID>().isSelected){
                                                                        Vector2 temp1= new Vector2();
                                                                        temp1.x= dummies[j, k].GetComponent<colorID>().col;
                                                                        temp1.y= dummies[j, k].GetComponent<colorID>().row;
                                                                        selected.Add(temp1);
                                                                        additiveScore+= 20;
                                                                }
                                                        }
                                                }
                                        }
                                }
                                thunderColor.Clear();
                                //reset bomb Special dummy
                                for(int i= 0; i< bombSpecialDummy.Count; i++){
                                        Vector2 temp= new Vector2();
                                        temp=(Vector2)bombSpecialDummy[i];
                                        if(!tempThunder.Equals(temp)){
                                                selected.Remove(temp);
                                                Vector3 axis= new Vector3();
                                                axis.y= -0.8853594f +  ydistance * (int)temp.y;
                                                axis.x= startX + xdistance  * (int)temp.x;
                                                axis.z= 0;
                                                Destroy(getDummy(temp));
                                                Instantiate(squarBomb, axis, transform.rotation);
                                        }
                                }
                                bombSpecialDummy.Clear();
                                isInCurrentBombColor= false;
                                //***Instantiate new spcieal dummy
                                //reset linker Special dummy
                                for(int i= 0; i< linkerSpecialDummy.Count; i++){
                                        Vector2 temp= new Vector2();
                                        temp=(Vector2)linkerSpecialDummy[i];
                                        if(!tempThunder.Equals(temp)){
                                                selected.Remove(temp);
                                                Vector3 axis= new Vector3();
                                                axis.y= -0.8853594f +  ydistance * (int)temp.y;
                                                axis.x= startX + xdistance  * (int)temp.x;
                                                axis.z= 0;
                                                Destroy(getDummy(temp));
                                                Instantiate(squarLinker, axis, transform.rotation);
                                        }
                                }
                                linkerSpecialDummy.Clear();
                                isInCurrentColor= false;
                                //re-set the index count
                                index = selected.Count;
                                // For each cell left in the chain: spawn an explosion tinted with
                                // the piece's colour at alpha 0.7, destroy the piece, and spawn a
                                // random replacement above the same column.
                                for (int i = 0; i < index; i++) {//reducing all selected dummies
                                        //get the needed info for the destroyed dummies
                                        Vector2 temp= new Vector2();
                                        temp= (Vector2)selected[i];
                                        //spawn the explosion effect
                                        GameObject explosionSmallEffectOBJ;
                                        explosionSmallEffectOBJ= explosionSmallEffect;
                                        GameObject tempAddSmallSparklingEffect= Instantiate(explosionSmallEffectOBJ, getDummy(temp).transform.position, transform.rotation) as GameObject;
                                        tempAddSmallSparklingEffect.GetComponent<tk2dSprite>().color= new Color(getDummy(temp).GetComponent<colorID>().color.r,
                                                 getDummy(temp).GetComponent<colorID>().color.g,
                                                 getDummy(temp).GetComponent<colorID>().color.b, 0.7f);
                                        //destroy the selected dummy
                                        Destroy(getDummy(temp));
                                        //add new spawning dummy to the scene
                                        rand = Random.Range(0, 5);
                                        // Replacements stack by column: three cells cleared in
                                        // column 2 spawn at startY, startY + 0.3 and startY + 0.6,
                                        // all at x = startX + 2 × xdistance.
                                        axis.y = startY + 0.3f * colNo[(int)temp.x];
                                        axis.x = startX + xdistance * (int)temp.x;
                                        axis.z=0;
                                        Rigidbody clone= Instantiate(squars[rand], axis, transform.rotation) as Rigidbody;
                                        // Replacements get the same 1 in 10 ice chance as the
                                        // starting board.
                                        int iceRand= Random.Range(0, 10);
                                        if(iceRand== 0){
                                                Vector3 axis2= new Vector3(axis.x, axis.y, -1);
                                                GameObject clone2= Instantiate(IceForeground, axis2, transform.rotation) as GameObject;
                                                clone2.transform.parent= clone.transform;
                                                clone.gameObject.GetComponent<colorID>().isFrozen= true;
                                        }
                                        colNo[(int)temp.x]++;
                                        axis.x = axis.x + xdistance; //increase the position of the dummy to row + 1
                                }
                                //clear the array
                                selected.Clear();
                                // ComputeScore receives this same list, then path is cleared right
                                // after. Its loop, and the copy in ComputeEncouragementText, both
                                // run before their first yield, so they still see the full run
                                // lengths.
                                StartCoroutine(ComputeScore(path));
                                path.Clear();
                                isPressed = false;
                                // Column counters go back to zero so the next release stacks from
                                // startY again.
                                for (int i = 0; i < 7; i++) {
                                        colNo[i] = 0;
                                }
                        }
                }
        }
}
	/// <summary>
	/// Each run of length L at position i (from 0) scores (50 + (L - 3) × 20) × (i + 1). For path
	/// [3, 5]: 50 × 1 + 90 × 2 = 230, added to any thunder bonus already in additiveScore.
	/// </summary>
	IEnumerator ComputeScore(ArrayList path) { 
	
		int i=0;
		while(i< path.Count){
			int tempScore=0;
			int temppath= (int)path[i];
			tempScore+= axelBufferLength;
			temppath-= 3;
			tempScore+=temppath*20;
			tempScore*= i+1; 
			additiveScore+= tempScore;
			i++;
		} 
		// Updates the backing field directly, so the score text is committed by hand below.
		score+=additiveScore;
		StartCoroutine(ComputeEncouragementText()); //activate encouragement text coroutine
		scoreText.text = score.ToString(); 
		scoreText.Commit();
		// Integer division by 10, then a float division by 10: 230 gives 23 and then 2.3 as the
		// shake amount on each axis.
		iTween.ShakeScale(scoreText.gameObject, new Vector3(additiveScore/10/10f, additiveScore/10/10f, additiveScore/10/10f), 0.2f);
		// additiveScore is cleared a frame later, after the shake has used it.
		yield return new WaitForSeconds(0);
		additiveScore=0; 

	}
	
	IEnumerator ComputeEncouragementText() {
		// Copies path before the first yield, so clearing the list after this coroutine starts
		// does not change what is shown.
		int[] pad= new int[path.Count];
		for (int i= 0; i< path.Count; i++){
			pad[i]= (int)path[i];
		}
		// Ascending order, so the longest run's message shows last.
		pad= pad.OrderBy(x => x).ToArray();
		foreach (int i in pad){
			// Runs of 10 to 13 share one message; runs of 3, or longer than 13, show none.
			switch(i){
				case 4: StartCoroutine(DisplayEncouragementText(dominating)); break;
				case 5: StartCoroutine(DisplayEncouragementText(megamatch)); break;
				case 6: StartCoroutine(DisplayEncouragementText(unstoppable)); break;
                                case 7: StartCoroutine(DisplayEncouragementText(wickedmatch)); break;
                                case 8: StartCoroutine(DisplayEncouragementText(monstermatch)); break;
                                case 9: StartCoroutine(DisplayEncouragementText(godlike)); break;
                                case 10: StartCoroutine(DisplayEncouragementText(beyondgodlike)); break;
                                case 11: StartCoroutine(DisplayEncouragementText(beyondgodlike)); break;
                                case 12: StartCoroutine(DisplayEncouragementText(beyondgodlike)); break;
                                case 13: StartCoroutine(DisplayEncouragementText(beyondgodlike)); break;
			}
			// Only runs longer than 3 wait 0.4 s, so runs of 3 add no delay before the combo
			// message.
			if(i > 3){	
			yield return new WaitForSeconds(0.4f);
			}
		}
		GameObject[] comboTexs= new GameObject[4];
		comboTexs[0]= doublecombo;
		comboTexs[1]= triplecombo;
		comboTexs[2]= ultracombo;
		comboTexs[3]= ownage;
		
		if(pad.Length > 1){
		// The combo message follows the number of runs: 2 shows doublecombo, 3 triplecombo, 4
		// ultracombo and 5 or more ownage.
		StartCoroutine(DisplayEncouragementText(comboTexs[System.Math.Min(pad.Length-2, 3)]));
		}
		
	}
	
	/// <summary>
	/// Shows the effect and the text together, removes the effect after about 0.47 s, then starts a
	/// 0.3 s shrink of the text and destroys it 0.2 s later.
	/// </summary>
	IEnumerator DisplayEncouragementText(GameObject tempText) {
                GameObject tempEffect= Instantiate(encouragementEffect) as GameObject;
		GameObject encTxt= Instantiate(tempText) as GameObject;
		yield return new WaitForSeconds(0.46666666666f); //for 21 frame waiting
                Destroy(tempEffect); //destroy the effect
		iTween.ScaleTo(encTxt.gameObject, new Vector3(0.2f, 0.2f, 1), 0.3f);
		yield return new WaitForSeconds(0.2f);
		Destroy(encTxt);
		 
	}
	
	/// <summary>
	/// Casts a line from z -1 to z 1 through the centre of every cell (x = startX + column ×
	/// xdistance, y = row × ydistance - 0.8853626). A piece tagged "dummy" that is hit gets its
	/// column and row written into its colorID and is stored at that cell.
	/// </summary>
	void setPosition() {
		Vector3 ray= new Vector3(); 
		ray.z= -1;
		for (int i = 0; i < 8; i++) {
		  	for (int j = 0; j < 7 ; j++){
                                ray.x=  j * xdistance + startX;
                                ray.y=  i * ydistance - 0.8853626f;
				RaycastHit hit= new RaycastHit();
				// A cell with no hit keeps whatever dummies held before; destroyed pieces there
				// compare equal to null through Unity's object equality.
				if(Physics.Linecast(ray, new Vector3(ray.x, ray.y, 1) , out hit)){
					if(hit.transform.tag== "dummy"){
						hit.transform.gameObject.GetComponent<colorID>().col= j;
						hit.transform.gameObject.GetComponent<colorID>().row= i;
                        	                                 dummies[j,i]= hit.transform.gameObject;
					}
				}	
			}
		}
	}
	
	Vector3 touchpoint;
	RaycastHit touchHit;
	
	/// <summary>
	/// The first touch takes priority over the mouse. The screen point becomes world space, and a
	/// line cast along z picks the piece under it.
	/// </summary>
	void TouchPos() {
		if (Input.touchCount > 0) {
   		touchpoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
		}else{touchpoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);}
		if(Physics.Linecast(touchpoint, new Vector3(touchpoint.x, touchpoint.y, 1), out touchHit) && 
		!((GameObject)touchHit.transform.gameObject).Equals(PauseButton) )
                { //if something is touched and it's not the pause button
			// Locked pieces are ignored, the same rule getDummy applies.
			if(!touchHit.transform.gameObject.GetComponent<colorID>().selectablitylock){
                                Coditions(touchHit.transform.gameObject);//call the Coditions()
			}
		}
	}
	
	Vector2 touchedCell;
	Vector2 previousCell;
	public string d;
	
	/// <summary>
	/// Grows, shrinks or recolours the chain from one touched piece, keeping selected, path,
	/// lastSelectedDummyColorNo and the linker, bomb and thunder lists consistent with each other.
	/// </summary>
	void Coditions(GameObject hit) {//the core of this game. It have a powerful logic to detect the clicked dummy's color and condition.
                touchedCell.x= hit.GetComponent<colorID>().col; //save the x index of hitted dummy
                touchedCell.y= hit.GetComponent<colorID>().row; //save the y index of hitted dummy
                // The first piece always starts a run of 1; touching a White piece first switches
                // on bomb mode.
                if (selected.Count == 0) { //if selected is empty
			lastSelectedDummyColorNo= 0; //Reset the dummy colored no
                        selected.Add(touchedCell); //add the hit dummy to selected list
			hit.SendMessage("highlightOn"); //turn on the current dummy border
			hit.SendMessage("highlightAnimation"); //call the dummy's animattion
			lastSelectedDummyColorNo++; //add the dummy colored count
			if(getDummy(touchedCell).GetComponent<colorID>().color.Equals(White)){firstIsBomb= true;}
		} else {//if selected has more than 1 element (for color type)
                        if (!firstIsBomb) { //if selected is not bomb case
                                previousCell = (Vector2)selected[selected.Count - 1];
                                // Accepts only a piece orthogonally next to the last selected
                                // cell; diagonal moves and jumps fall through and change nothing.
                                if(
                                ((previousCell.x == touchedCell.x + 1 || previousCell.x == touchedCell.x - 1)
                                    && (previousCell.y == touchedCell.y))
                                    ||
                                ((previousCell.x == touchedCell.x)
                                    && (previousCell.y == touchedCell.y + 1 || previousCell.y == touchedCell.y - 1))
                                  )
                                {//if anyway hit an neighbour dummies
                                        // Touching the second-to-last selected piece steps back.
                                        // Both of the last two are unselected and removed, and the
                                        // touched one is added again further down because its
                                        // isSelected flag is now false, so the chain loses one
                                        // piece overall.
                                        if (getDummy(touchedCell).GetComponent<colorID>().isSelected && getDummy(touchedCell).Equals(getDummy((Vector2)selected[selected.Count - 2]))) {
                                                getDummy((Vector2)selected[selected.Count - 1]).GetComponent<colorID>().isSelected = false;
						selected.RemoveAt(selected.Count - 1);
                                                getDummy((Vector2)selected[selected.Count - 1]).GetComponent<colorID>().isSelected = false;
						selected.RemoveAt(selected.Count - 1);
						if(selected.Count >= 1){previousCell = (Vector2)selected[selected.Count - 1];}
						lastSelectedDummyColorNo = lastSelectedDummyColorNo - 2;
						// A thunder or linker piece that had taken on a neighbour's colour goes
						// back to Black or Pink while it is re-added.
						if(getDummy(touchedCell).GetComponent<colorID>().isThunderSpecial){
							getDummy(touchedCell).GetComponent<colorID>().color= Black;
						}
                                                if(getDummy(touchedCell).GetComponent<colorID>().isLinker){
                                                        getDummy(touchedCell).GetComponent<colorID>().color= Pink;
                                                }
                                                if(lastSelectedDummyColorNo > 0){ //be aware of negative overflow (ㅡ_ㅡ^)
                                                // The count is already two lower and the touched
                                                // piece is re-added below, so 4 here means a run
                                                // that was 6 long and will be 5, which loses its
                                                // bomb mark. Likewise 3 means a run going from 5 to
                                                // 4, which loses its linker mark.
                                                if(isInCurrentBombColor && lastSelectedDummyColorNo == 4){//if the selected is decreased less than 4
                                                                        bombSpecialDummy.RemoveAt(bombSpecialDummy.Count-1); //remove last bomb special dummy
									isInCurrentBombColor= false;//reset the current bomb color vali
						}
                                                if(isInCurrentColor && lastSelectedDummyColorNo == 3){//if the selected is decreased less than 3
                                                                        linkerSpecialDummy.RemoveAt(linkerSpecialDummy.Count-1); // remove last linker special dummy
									isInCurrentColor= false;//reset the current color vali
						}
                                                }
                                                // If stepping back empties the current run and
                                                // earlier runs exist, the count is set back to the
                                                // last recorded run length; path itself is kept.
                                                if(path.Count > 0 && lastSelectedDummyColorNo == 0){ //if go back to the specialistic color stage
                                                        lastSelectedDummyColorNo= (int)path[path.Count-1]; //reset the color count
                                                }
                                                // -1 means the step crossed back into the previous
                                                // run. Example: path [4] after four blues, then one
                                                // red (count 1). Touching the last blue removes red
                                                // and that blue, giving -1. The count becomes 4 - 1
                                                // = 3, the entry is popped from path, and re-adding
                                                // the blue brings the count back to 4.
                                                if(lastSelectedDummyColorNo == -1){ //over capcity go back to the specialistic dummy stage again
                                                        lastSelectedDummyColorNo= (int)path[path.Count-1] - 1; //reset the color count
                                                        linkerIsSelected= false; //also reset the linker
                                                        // Rescans the last count entries of selected to work
                                                        // out whether the resumed run contains a linker,
                                                        // which decides below whether it may hold a bomb
                                                        // mark.
                                                        for(int i= 0; i< (int)lastSelectedDummyColorNo; i++){ //start from last
                                                                if(getDummy((Vector2)selected[selected.Count-i-1]).GetComponent<colorID>().isLinker){ linkerIsSelected= true;}
                                                        }
                                                        if(!linkerIsSelected && lastSelectedDummyColorNo >= 5){isInCurrentBombColor= true;}
                                                        if(lastSelectedDummyColorNo >= 4){isInCurrentColor= true;}
                                                        if(path.Count > 0){path.RemoveAt(path.Count-1);}
                                                }
                                        }

					// Thunder (Black) and linker (Pink) take on the colour of the piece they join.
					// A Black piece also claims that colour for the release step, and every
					// unselected piece of that colour gets a thunder effect.
					bool isBlack= getDummy(touchedCell).GetComponent<colorID>().color.Equals(Black);
                                        bool previousIsBlack= getDummy(previousCell).GetComponent<colorID>().color.Equals(Black);
                                        bool isPink= getDummy(touchedCell).GetComponent<colorID>().color.Equals(Pink);
                                        bool previousIsPink= getDummy(previousCell).GetComponent<colorID>().color.Equals(Pink);
					if (isBlack || previousIsBlack || isPink || previousIsPink){//if Thunder dummny is selected
                                                if(isBlack || isPink)
                                                {
							if(lastSelectedDummyColorNo > 0){
                                                        // Only inside a run (count above 0); the touched
                                                        // special copies the previous piece's colour.
                                                        getDummy(touchedCell).GetComponent<colorID>().color= getDummy(previousCell).GetComponent<colorID>().color;
                                                        if(isBlack && !thunderColor.Contains(getDummy(touchedCell).GetComponent<colorID>().color)){
                                                                thunderColor.Add(getDummy(touchedCell).GetComponent<colorID>().color);
								for (int i = 0; i < 7; i++) {
                                					for (int j = 0; j < 8 ; j++){
										// Walks the whole grid and expects every cell to hold a
										// piece.
										if(dummies[i, j].GetComponent<colorID>().color.Equals(getDummy(touchedCell).GetComponent<colorID>().color)
											&& !dummies[i, j].GetComponent<colorID>().isSelected){
											dummies[i, j].SendMessage("thunderEffectOn");
										}
									}
								}
                                                        }
							}
						}if(previousIsBlack || previousIsPink) {
							// When the previous piece was the special, every selected piece, not
							// just the current run, takes on the touched colour.
							for(int i= 0; i< selected.Count; i++){
								getDummy((Vector2)selected[i]).GetComponent<colorID>().color= getDummy(touchedCell).GetComponent<colorID>().color;
							}
                                                        if(previousIsBlack && !thunderColor.Contains(getDummy(touchedCell).GetComponent<colorID>().color)){
                                                                thunderColor.Add(getDummy(touchedCell).GetComponent<colorID>().color);
								for (int i = 0; i < 7; i++) {
                                					for (int j = 0; j < 8 ; j++){
										if(dummies[i, j].GetComponent<colorID>().color.Equals(getDummy(touchedCell).GetComponent<colorID>().color)
											&& !dummies[i, j].GetComponent<colorID>().isSelected){
											dummies[i, j].SendMessage("thunderEffectOn");
										}
									}
								}
                                                        }
						
						}
                                        }
					// Compared after recolouring, so a special that just took on a colour counts
					// as the same colour.
					bool sameColor= getDummy(touchedCell).GetComponent<colorID>().color.Equals(getDummy(previousCell).GetComponent<colorID>().color);
                                        // Bomb pieces can start a drag but are never added in the
                                        // middle of one.
                                        if(!getDummy(touchedCell).GetComponent<colorID>().isBomb){ //if hit dummy is not bomb
                                        // A different colour is allowed only once the current run
                                        // has reached 3, or when a linker is on either side.
                                        if (getDummy(touchedCell).GetComponent<colorID>().isLinker || 
                                                        getDummy(previousCell).GetComponent<colorID>().isLinker
                                                        || sameColor || lastSelectedDummyColorNo >= 3) { //the color is same
                                                if(getDummy(touchedCell).GetComponent<colorID>().isLinker){//if the current hit dummy is linker
                                                        linkerIsSelected= true;//set linkerIsSelected value to true
                                                }
                                                // Colour change after a full run: with three blues
                                                // and a red touched, 3 goes onto path and the count
                                                // restarts at 0, becoming 1 when the red is added
                                                // below. Bomb and linker state reset for the new
                                                // run.
                                                if(!sameColor && !getDummy(touchedCell).GetComponent<colorID>().isLinker && !getDummy(previousCell).GetComponent<colorID>().isLinker){//if not same color and not linker
                                                        path.Add(lastSelectedDummyColorNo);
                                                        lastSelectedDummyColorNo= 0;
                                                        linkerIsSelected= false;
                                                        isInCurrentBombColor= false;
                                                        isInCurrentColor= false;
                                                }else if(lastSelectedDummyColorNo >= 5){
                                                        if(!linkerIsSelected){
                                                        if(isInCurrentBombColor){// if in current color
                                                                bombSpecialDummy.Remove(bombSpecialDummy[bombSpecialDummy.Count-1]);
                                                                bombSpecialDummy.Add(touchedCell);
                                                        }else{//if not new color
                                                                bombSpecialDummy.Add(touchedCell);
                                                                isInCurrentBombColor= true;
                                                                // The run's linker mark exists only if it was added
                                                                // while path had fewer than 3 entries, so it is
                                                                // removed only under that same condition, and the
                                                                // run is promoted from linker to bomb.
                                                                if(path.Count < 3)
                                                                    linkerSpecialDummy.RemoveAt(linkerSpecialDummy.Count-1);
                                                                isInCurrentColor= false;
                                                        }
                                                        }
                                                }else if(path.Count < 3 && lastSelectedDummyColorNo >= 4){
                                                        if(isInCurrentColor){// if in current color
                                                                linkerSpecialDummy.Remove(linkerSpecialDummy[linkerSpecialDummy.Count-1]);
                                                                linkerSpecialDummy.Add(touchedCell);
                                                        }else{//if not new color
                                                                linkerSpecialDummy.Add(touchedCell);
                                                                isInCurrentColor= true;
                                                        }

                                                }
                                                // Guards against adding a piece twice; pieces
                                                // already in the chain can be passed over without
                                                // growing the count.
                                                if(!getDummy(touchedCell).GetComponent<colorID>().isSelected){
                                                        selected.Add(touchedCell);
                                                        lastSelectedDummyColorNo++;
                                                        hit.SendMessage("highlightOn");
                                                        hit.SendMessage("highlightAnimation");
						}
                                        }
                                        }
				}
			} else if (!hit.Equals(getDummy((Vector2)selected[0]))) { //if first hit point is not changed
				firstIsBomb= false; //Reset the bomb toggling
			}
		}
	}

	/// <summary>
	/// Returns null for any cell off the 7x8 grid, for an empty cell, or for a locked piece, so
	/// callers may pass neighbour cells without checking bounds.
	/// </summary>
	public GameObject getDummy(Vector2 a) { //use for returning the dummy based on position (not find by position!!!)
                if (a.x <= 6 && a.x >= 0 && a.y <= 7 && a.y >= 0) {//if temp is not out of bounds
			GameObject tempGO= dummies[(int)a.x, (int)a.y];
			if(tempGO!= null){
				if(!tempGO.GetComponent<colorID>().selectablitylock){
                                        return dummies[(int)a.x, (int)a.y];//return the dummy
				}else{return null;}
			}else{return null;}
		} else {return null;}
	}
	
	/// <summary>
	/// Runs every frame. The pause button is wired while playing and the menu buttons while paused.
	/// </summary>
	public void menuFunctions() {
		if(isStarted){
		//Here begins the Selecter's code area
		if(!isPaused){
		// Removing before adding keeps exactly one subscription even though this runs every frame.
		PauseButton.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonPauseHandlerDelegate;
		PauseButton.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonPauseHandlerDelegate;
		}else{
                        newDetectHintNeedoff();
			// Menu buttons are found by child position in the pause menu prefab: 0 is resume, 1
			// restart, 12 back. pauseMenuObject must already exist, which the pause handler
			// ensures.
			pauseMenuObject.transform.GetChild(0).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonResumeHandlerDelegate;
			pauseMenuObject.transform.GetChild(0).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonResumeHandlerDelegate;
			pauseMenuObject.transform.GetChild(1).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonRestartHandlerDelegate;
			pauseMenuObject.transform.GetChild(1).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonRestartHandlerDelegate;
			pauseMenuObject.transform.GetChild(12).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonBackHandlerDelegate;
			pauseMenuObject.transform.GetChild(12).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonBackHandlerDelegate;
		}}
	}
	
	private void ButtonRestartHandlerDelegate(tk2dButton source) 
	{ //if RESTART button is activate it 
	restart();

	}
	
	private void ButtonBackHandlerDelegate(tk2dButton source) 
	{ //if BACK button is activate it 
	// Acts only while paused. It stops this object's coroutines and loads scene index 1.
	if(isPaused){
		isStarted=false; //shut down the dummy's input
		StopAllCoroutines(); //stop all the restarting corotuine
		Application.LoadLevel(1);
		isPaused= false;
	}
	}
	
	public void restart() {
	// Acts only while paused. It reloads the current scene, which rebuilds the board through
	// Start.
	if(isPaused){
		isStarted=false; //shut down the dummy's input
		StopAllCoroutines(); //stop all the restarting corotuine
		Application.LoadLevel(Application.loadedLevel);
		isPaused= false;
	}
	}

	private void ButtonResumeHandlerDelegate(tk2dButton source) 
	{ //if resume button is activate
		// Resume is ignored once the round is marked finished.
		if(!isFinished){
			Pause(false);
			newDetectHintNeedon();
			Destroy(pauseMenuObject);
		}
         }
		

	private void ButtonPauseHandlerDelegate(tk2dButton source) 
	{ //if Pause button is activated call
		// A pause menu is created only on the first press, so repeated presses do not stack menus.
		if(!isPaused){
		pauseMenuObject = Instantiate(pauseMenu) as GameObject;
		}
		Pause(true);
	}
	
	/// <summary>
	/// Moves the object to newPos over 2 s and finishes when the tween does.
	/// </summary>
	IEnumerator objAnimate(GameObject text,Vector3 newPos){
		iTween.MoveTo(text, newPos, 2f); //using iTween method
		yield return new WaitForSeconds(2f); 
	}
	
	/// <summary>
	/// Only stores the flag.
	/// </summary>
	public void MuteSfx(bool state){
		isSfxMute= state;
	}
	
	public void MuteMusic(bool state){
		isMusicMute= state;
	}
	
	/// <summary>
	/// isPaused blocks input in Update and, through the clock logic there, banks elapsed time.
	/// </summary>
	public void Pause(bool state) { //for pause dummy input and setting 'isPasused' bool
		isPaused= state;
	}
	
	/// <summary>
	/// Timeline: a 1.2 s wait, then four steps of 1.2 s, each growing the splash to full size,
	/// hiding it and moving to the next sprite frame. Play starts about 6 s after Start.
	/// </summary>
	IEnumerator SplashCountDown() { //count down splash process of 3-2-1
                yield return new WaitForSeconds(1.2f); //wait until reset image will finished
                GameObject CountDownObj= Instantiate(CountDown) as GameObject;
                for(int i=0; i< 4; i++){
			iTween.ScaleTo(CountDownObj, new Vector3(1,1,1), 0.5f); //zoomIn CountDown splash
		yield return new WaitForSeconds(1.2f);
			CountDownObj.transform.localScale= new Vector3(0, 0, 0);
			CountDownObj.GetComponent<tk2dSprite>().spriteId++; //next splash
		}
		Destroy(CountDownObj); //destroy the countdown splash
                newDetectHintNeedon();
		isStarted= true; //unlock the dummy input
		isPaused= false; //start game
	}
	
	/// <summary>
	/// Scans column by column, bottom row first, and returns the first piece that can start a
	/// chain, or null if none can.
	/// </summary>
	public GameObject lookForAvailableMove() {
                for (int j= 0; j < 7; j++) {
                        for (int k= 0; k < 8; k++) {
                                Vector2 temp= new Vector2(j, k);
                                if(lookForAvailableMoveOnDummy(temp)){return getDummy(temp);}
                        }
                }
                return null;
        }
	
	/// <summary>
	/// Expects a piece at temp. A White piece always counts as a move.
	/// </summary>
	public bool lookForAvailableMoveOnDummy(Vector2 temp) {
		if (getDummy(temp).GetComponent<colorID>().color.Equals(White)) {
			return true;
		}
		// Only neighbours above, below and to the right, plus two steps up, two steps right and
		// the two right-hand diagonals, are checked. Cells to the left are covered when the scan
		// reaches those pieces.
		Vector2 top= new Vector2(temp.x, temp.y + 1);
		Vector2 bottom= new Vector2(temp.x, temp.y - 1);
		Vector2 right= new Vector2(temp.x + 1, temp.y);
		Vector2 thirdTop= new Vector2(temp.x, temp.y + 2);
		Vector2 thirdRight= new Vector2(temp.x + 2, temp.y);
		Vector2 topRightSide= new Vector2(temp.x + 1, temp.y + 1);
		Vector2 bottomRightSide= new Vector2(temp.x + 1, temp.y - 1);
		GameObject G1= getDummy(top);
		GameObject G2= getDummy(bottom);
		GameObject G3= getDummy(right);
		GameObject G4= getDummy(thirdTop);
		GameObject G5= getDummy(thirdRight);
		GameObject G6= getDummy(topRightSide);
		GameObject G7= getDummy(bottomRightSide);
		 
		// A missing neighbour gets a grey with alpha 0.5, which equals none of the alpha-0 piece
		// colours. A Black neighbour is treated as the piece's own colour.
		Color SC= getDummy(temp).GetComponent<colorID>().color;
		Color C1;
		if (G1) {
			C1 = G1.GetComponent<colorID>().color;
			if(C1.Equals(Black)){C1=SC;}
		} else {
			C1=new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
		Color C2;
		if (G2) {
			C2 = G2.GetComponent<colorID>().color;
			if(C2.Equals(Black)){C2=SC;}
		} else {
			C2=new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
		Color C3;
		if (G3) {
			C3 = G3.GetComponent<colorID>().color;
			if(C3.Equals(Black)){C3=SC;}
		} else {
			C3=new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
		Color C4;
		if (G4) {
			C4 = G4.GetComponent<colorID>().color;
			if(C4.Equals(Black)){C4=SC;}
		} else {
			C4=new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
		Color C5;
		if (G5) {
			C5 = G5.GetComponent<colorID>().color;
			if(C5.Equals(Black)){C5=SC;}
		} else {
			C5=new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
		Color C6;
		if (G6) {
			C6 = G6.GetComponent<colorID>().color;
			if(C6.Equals(Black)){C6=SC;}
		} else {
			C6=new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
		Color C7;
		if (G7) {
			C7 = G7.GetComponent<colorID>().color;
			if(C7.Equals(Black)){C7=SC;}
		} else {
			C7=new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}

		// A linker next to the piece always allows a chain.
		if (C1.Equals(Pink) || C2.Equals(Pink) || C3.Equals(Pink)){return true;}
		// With this piece Black, a neighbour can still read Black after the replacement above, and
		// any such neighbour allows a chain.
		if(SC.Equals(Black)){
                        if(C1.Equals(Black) || C2.Equals(Black) || C3.Equals(Black) ||
                           C4.Equals(Black) || C5.Equals(Black) || C6.Equals(Black) || 
                           C7.Equals(Black))
                           {return true;}
		}
		// Each test is three orthogonally connected cells including this one: up then two up,
		// right then two right, down then down-right, up then up-right, right then up-right, right
		// then down-right. Example: blue at (2,3), (2,4) and (2,5) passes the first test.
		if(SC.Equals(Black) || SC.Equals(C1)) if(C4.Equals(C1)){return true;}
		if(SC.Equals(Black)|| SC.Equals(C3)) if(C3.Equals(C5)){return true;}
		if(SC.Equals(Black) || SC.Equals(C2)) if(C2.Equals(C7)){return true;}
		if(SC.Equals(Black) || SC.Equals(C1)) if(C1.Equals(C6)){return true;}
		if(SC.Equals(Black) || SC.Equals(C3)) if(C3.Equals(C6)){return true;}
		if(SC.Equals(Black) || SC.Equals(C3)) if(C3.Equals(C7)){return true;}
		return false;
	}

        public void highScoreFunction(){
                    // Saves only when the current score beats the value read in Start, under the
                    // same key that Start reads.
                    if(PreviousHS < score){PlayerPrefs.SetInt("StoryModeHighScore", score);}
        }

	public IEnumerator detectHintNeed() {
		int noPlayTime= 0; //this variable will count the time that the player has wasted
                // Counts idle seconds while unpaused. Pausing ends the wait early with fewer than
                // 5, and then nothing is done.
                while (noPlayTime < 5 && !isPaused) { //the value can be changed
                    yield return new WaitForSeconds(1);
                    noPlayTime++;
                }
                if (noPlayTime >= 5) {
                        GameObject temp;
                        // Flashes the found piece four times, 0.2 s on and 0.2 s off, 1.6 s in
                        // all. If no move exists anywhere, the board is shuffled.
                        if((temp=lookForAvailableMove())){
                            temp.GetComponent<colorID>().isHint= true;//hint is detected
                            for (int i= 0; i< 4; i++){
					if(!temp.Equals(null)){
						temp.SendMessage("highlightOn");
						yield return new WaitForSeconds(0.2f);
						temp.SendMessage("highlightOff");
						yield return new WaitForSeconds(0.2f);
					}
                            }
                            temp.GetComponent<colorID>().isHint= true;
						//start hint animatioon process
					}else{//if there are no pair to find
                        Shuffle();
					}
                    noPlayTime = 0;
                }
        }

        /// <summary>
        /// Idle timer for newDetectHintNeedon; touching or pausing resets it through
        /// newDetectHintNeedoff.
        /// </summary>
        public System.DateTime hintDetectStartTime= System.DateTime.Now;

	public void newDetectHintNeedon() {
		if(isStarted){
                // Fires only after more than 5 seconds without input.
                if((System.DateTime.Now - hintDetectStartTime).CompareTo(System.TimeSpan.FromSeconds(5))> 0){
					GameObject temp;
                    if((temp=lookForAvailableMove())){
                        temp.GetComponent<colorID>().isHint= true;//hint is detected
                        // Sends four "blincking" messages in the same frame.
                        for (int i= 0; i< 4; i++){
                        if(temp!=null)
                        temp.SendMessage("blincking");}
                        temp.GetComponent<colorID>().isHint= true;
					//start hint animatioon process
					}
					// Reset whether or not a move was found, so the search repeats at most every 5
					// seconds, and unlike detectHintNeed it never shuffles.
					hintDetectStartTime= System.DateTime.Now;
				}
		}
        }
	
	public void newDetectHintNeedoff() { //reset the hint detect
                hintDetectStartTime= System.DateTime.Now;
        }

	void EnterFreezy(bool on_off){
		// Blue background while a freeze is active, black otherwise.
		if(on_off){Camera.main.backgroundColor= Color.blue;}else{ Camera.main.backgroundColor= Color.black;}
	}

        /// <summary>
        /// Maps column i and row j to world space: (0, 0) gives (-0.76, -0.8792735), and each step
        /// adds xdistance or ydistance.
        /// </summary>
        Vector3 tablePositionToAxis(int i, int j, float z) {
                float axisX = i * xdistance + startX;
                float axisY = j * ydistance - 0.8792735f;
                return new Vector3(axisX, axisY, z);
        }

}
