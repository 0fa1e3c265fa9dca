/*
 * Tracks story-mode objectives as Unity coroutines that poll one ControllerStoryMode component and
 * report when each goal is met. Start and Update copy the controller's match list, path list,
 * press flag and boss-fight flag into this component, and Update also keeps a pause-aware game
 * clock in passedTime for the timed goals. Each objectiveRoutine takes a slot index, textToSet,
 * and first writes a label and a false state into that slot of the controller's arrays. It then
 * polls, usually once per press edge, until its goal is met or a boss fight or the slot's
 * objJustText flag stops it. On success it sends the label to notificationBar's notify method and
 * sets the slot's objectivesState entry and a fixed playersObjectives entry; several routines also
 * keep running totals in PlayerPrefs, most of them under keys ending in the "PlayersNumber" value.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// the class that contains the script for the behaviour of the objectives shown on
/// the map according to which objective they are.
/// </summary>
public class ObjectiveScript : MonoBehaviour {
    /// <summary>
    /// Every read and write to the controller calls GetComponent&lt;ControllerStoryMode&gt;() on
    /// this object at the point of use. The component itself is never cached, so each routine line
    /// that touches the controller does its own lookup.
    /// </summary>
    public GameObject tempController;
    /// <summary>
    /// Template text mesh. showTimePassed clones it for the on-screen timer, and the template
    /// itself is never changed.
    /// </summary>
    public tk2dTextMesh ObjectiveTimer;
    /// <summary>
    /// The clone made by showTimePassed. While timeshown is true, Update rewrites its text every
    /// frame, and unshowTimePassed destroys its GameObject.
    /// </summary>
    public tk2dTextMesh timer;
    /// <summary>
    /// Holds the list object the controller held at the last Update. The routines treat each entry
    /// as a boxed Color and count exact matches against fixed colour values such as (1,0,0,0).
    /// </summary>
    public ArrayList tempArray = new ArrayList();
    /// <summary>
    /// Holds the list object the controller held at the last Update. Routines cast its entries to
    /// int and either compare those values or use only Count.
    /// </summary>
    public ArrayList tempPath = new ArrayList();
    /// <summary>
    /// Copy of the controller's isPressed, taken in Start and in every Update. The routines never
    /// read the controller's flag directly. They detect a press or a release as a change in this
    /// copy between two of their polls.
    /// </summary>
    private bool isPressed = false;
    /// <summary>
    /// True while a timer clone exists. It stops showTimePassed from instantiating a second clone,
    /// and it turns on the per-frame text update in Update.
    /// </summary>
    public bool timeshown;
    /// <summary>
    /// Game time with pauses left out, rebuilt by Update on each frame while the game runs. The
    /// timed routines compare it with 5, 15, 20, 30 or 40 seconds. They all share this one clock,
    /// which starts with the game and not with the routine, and it stays at zero until the
    /// controller reports the game as started.
    /// </summary>
    public System.TimeSpan passedTime = System.TimeSpan.FromSeconds(0);
    /// <summary>
    /// The value of passedTime saved when a pause begins. Update adds the time since the last
    /// resume to it.
    /// </summary>
    public System.TimeSpan pausingTime = System.TimeSpan.FromSeconds(0);
    /// <summary>
    /// Set on the first started frame, so the first startTime is taken only there.
    /// </summary>
    private bool timeIsSet;
    /// <summary>
    /// Start of the current running span. It is set on the first started frame and then again on
    /// each resume.
    /// </summary>
    public System.DateTime startTime;
    /// <summary>
    /// True while no banked pause is waiting for a resume. Update clears it when it banks a pause
    /// and sets it again on the next running frame, after restarting startTime.
    /// </summary>
    public bool paused = true;
    /// <summary>
    /// Refreshed from the controller in Update. Most routine loops and completion checks test this
    /// copy, so a boss fight both ends their loops and blocks their reports.
    /// </summary>
    public bool bossfightOn;
    /// <summary>
    /// Receives a notify message, with the objective's label as argument, each time a routine
    /// reports success.
    /// </summary>
    public GameObject notificationBar;


    /// <summary>
    /// Fills the shared copies once before the first Update. From then on Update refreshes them
    /// every frame.
    /// </summary>
    private void Start() {
        // Requires an object named "Controller" that carries a ControllerStoryMode. Every routine
        // and Update read through this reference.
        tempController = GameObject.Find("Controller");
        tempArray = tempController.GetComponent<ControllerStoryMode>().tempArray;
        tempPath = tempController.GetComponent<ControllerStoryMode>().tempPath;
        this.isPressed = tempController.GetComponent<ControllerStoryMode>().isPressed;
    }


    /// <summary>
    /// Runs every frame and keeps two things current: the pause-aware clock in passedTime, and the
    /// copies of the controller's flags and lists that the routines poll. A routine sees a change
    /// made by the controller only after an Update has copied it.
    /// </summary>
    private void Update() {
        // Copied from the controller every frame. The routines read this field, so they see a boss
        // fight start within a frame.
        bossfightOn = tempController.GetComponent<ControllerStoryMode>().bossFightOn;

        //if this is the time objective ,show the time if the player has made a move
        if (timeshown) {
            // Shows only the seconds part of the TimeSpan, so the display wraps from 59 to 0 after
            // each minute.
            timer.text = passedTime.Seconds.ToString();
            // Commit makes the tk2d text mesh apply the new text.
            timer.Commit();
        }

        // Sets startTime only once, on the first frame the controller reports the game as started.
        // Later resumes reset it in the branch below.
        if (tempController.GetComponent<ControllerStoryMode>().isStarted && !timeIsSet) {
            timeIsSet = true;
            startTime = System.DateTime.Now;
        }

        // While the game runs, passedTime is the time banked before the last pause plus the time
        // since the last resume. For example, 12 s banked plus 3 s since resuming gives 15 s.
        if (tempController.GetComponent<ControllerStoryMode>().isStarted && !tempController.GetComponent<ControllerStoryMode>().isPaused) {
            // paused is false only right after a pause was banked. Resetting startTime here starts
            // the new span from the resume, so the paused time is left out.
            if (!paused) {
                startTime = System.DateTime.Now;
            }

            paused = true;
            passedTime = pausingTime + (System.DateTime.Now - startTime);
        }

        // Banks the elapsed time once, when the pause begins. Clearing paused stops a second save,
        // and it tells the running branch to restart startTime.
        if (tempController.GetComponent<ControllerStoryMode>().isPaused && paused) {
            pausingTime = passedTime;
            paused = false;
        }

        // tempArray, tempPath and isPressed are copied again every frame. The routines check their
        // press edge and counts against these copies, not against the controller directly.
        tempArray = tempController.GetComponent<ControllerStoryMode>().tempArray;
        this.isPressed = tempController.GetComponent<ControllerStoryMode>().isPressed;
        tempPath = tempController.GetComponent<ControllerStoryMode>().tempPath;
    }

    /// <summary>
    /// Creates the on-screen timer at most once until unshowTimePassed runs. The first text is the
    /// full TimeSpan string, for example "00:00:03.2500000" for 3.25 s. Update replaces it with the
    /// seconds field on the next frame.
    /// </summary>
    public void showTimePassed() {
        // Guarded by timeshown, so the timed routines can call this on every poll without creating
        // more timer copies.
        if (!timeshown) {
            // Instantiating a component clones its whole GameObject and returns the matching
            // component on the clone, which the as cast turns into a tk2dTextMesh.
            timer = Instantiate(this.ObjectiveTimer) as tk2dTextMesh;
            timer.text = passedTime.ToString();
            timer.Commit();
            timeshown = true;
        }
    }

    /// <summary>
    /// Reads timer.gameObject directly, so it expects a timer created by showTimePassed. Unity
    /// carries out Destroy at the end of the current frame, not at this call.
    /// </summary>
    public void unshowTimePassed() {
        // Clears timeshown so a later showTimePassed creates a fresh timer.
        Destroy(timer.gameObject);
        timeshown = false;
    }

    /// <summary>
    /// Completes once at least 2 matched entries of any colour have been seen across moves, and
    /// sets playersObjectives[0]. Unlike the colour routines, it waits for the press edge first and
    /// counts tempArray afterwards. It also does not skip the wait when the list is empty. For
    /// example, an edge that leaves 0 entries and then one that leaves 3 give totals of 0 and 3,
    /// and the loop ends.
    /// </summary>
    public IEnumerator objectiveRoutine0(int textToSet) {
        // Marks the slot as unfinished and sets its label before any wait, so the slot carries
        // this routine's state from the moment the routine starts.
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Match Your first 3";
        int counter = 0;

        // Counts every matched entry, of any colour, over successive presses. The loop ends as
        // soon as the running total reaches 2.
        while (counter < 2 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // Waits for isPressed to change from the value saved here, which is one press or one
            // release edge. This way each match is read only once, not once per poll.
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            // Every entry in tempArray counts, whatever its colour.
            counter += tempArray.Count;
            yield return new WaitForSeconds(0.01f);
        }
        // Repeats the loop's stop conditions. A loop ended by a boss fight or by objJustText does
        // not report, and only a reached count gets through.
        if (counter >= 2 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // SendMessage calls a method named notify on the notificationBar object's components,
            // passing the label written at the start of this routine.
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[0] = true;
        }
    }

    /// <summary>
    /// Counts red entries, value (1,0,0,0), over successive moves. Each pass scans tempArray once
    /// and then waits for a press edge, so one scan counts each list once. For example, moves with
    /// 4, 3 and 2 red entries give running totals of 4, 7 and 9. Success sets playersObjectives[1],
    /// and the count starts at zero on every run.
    /// </summary>
    public IEnumerator objectiveRoutine1(int textToSet) {
        int redNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "10 Red Match";

        // The loop exits at 9. The colour test compares all four channels exactly, alpha 0
        // included, so a colour that differs in any channel is not counted.
        while (redNum < 9 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // When tempArray is empty, the loop only waits 0.01 s and checks again, without
            // waiting for a press edge.
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0))) {
                        ++redNum;
                    }
                    i++;
                }
                // Publishes the running count to the controller's field s.
                tempController.GetComponent<ControllerStoryMode>().s = redNum.ToString();
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        // One move can push the count past the limit, for example 8 plus 3 gives 11, so the test
        // uses >= and not ==.
        if (redNum >= 9 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[1] = true;
        }
    }

    /// <summary>
    /// Same scan-then-edge scheme as objectiveRoutine1, for yellow (1,1,0,0), ending at 14 and
    /// setting playersObjectives[2]. It publishes nothing to the controller. The count lives only
    /// in this run, so progress from an earlier game is not kept.
    /// </summary>
    public IEnumerator objectiveRoutine2(int textToSet) {
        int yellowNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "15 Yellow Match";

        while (yellowNum < 14 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // With an empty list the pass skips the press-edge wait and polls again after 0.01 s,
            // so a move is counted from the first poll that finds entries.
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 1, 0, 0))) {
                        ++yellowNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (yellowNum >= 14 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[2] = true;
        }
    }

    /// <summary>
    /// Blue entries, value (0,0,1,0), are counted with the same scan-then-edge loop and the count
    /// ends at 19. Success sets playersObjectives[3]. Nothing is saved between runs.
    /// </summary>
    public IEnumerator objectiveRoutine3(int textToSet) {
        int BlueNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "20 blue match";

        while (BlueNum < 19 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0))) {
                        ++BlueNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (BlueNum >= 19 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[3] = true;
        }
    }

    /// <summary>
    /// Polls the controller's levelNum every 0.01 s with no press edge, and completes once it is 2
    /// or more, setting playersObjectives[4]. If the level is already 2 or more when the routine
    /// starts, the loop body never runs and success is reported at once.
    /// </summary>
    public IEnumerator objectiveRoutine4(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Reach Level 2";

        while (tempController.GetComponent<ControllerStoryMode>().levelNum < 2 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            yield return new WaitForSeconds(0.01f);
        }

        if (tempController.GetComponent<ControllerStoryMode>().levelNum >= 2 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[4] = true;
        }
    }

    /// <summary>
    /// Counts red and yellow entries together toward 49 and keeps the total across games. For
    /// example, a saved 40 plus a move with 3 yellow and 2 red entries gives 45. The controller's h
    /// field shows the running total after each counted move. Success sets playersObjectives[5].
    /// </summary>
    public IEnumerator objectiveRoutine5(int textToSet) {
        int YRNum = 0;
        // The running total is saved per player under a key ending in the "PlayersNumber" value,
        // so progress carries across games. If the key is missing, it is created at 0.
        if (PlayerPrefs.HasKey("objective5Y&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            YRNum = PlayerPrefs.GetInt("objective5Y&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            YRNum = 0;
            // Writing the 0 makes the key exist, so later runs take the HasKey branch and resume
            // from the saved total.
            PlayerPrefs.SetInt("objective5Y&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), YRNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "50 Red/Yellow Match";

        while (YRNum < 49 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                for (; i < tempArray.Count; i++) {
                    // One entry is either yellow or red, never both, so each entry adds at most 1.
                    if (((Color)tempArray[i]).Equals(new Color(1, 1, 0, 0)) || ((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0))) {
                        ++YRNum;
                    }
                }

                tempController.GetComponent<ControllerStoryMode>().h = YRNum.ToString();
                // Saved after every counted move, so progress survives quitting mid-game.
                PlayerPrefs.SetInt("objective5Y&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), YRNum);
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (YRNum >= 49 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[5] = true;
        }
    }

    /// <summary>
    /// Same persistent scheme as objectiveRoutine5 for yellow and blue, with key prefix
    /// "objective6Y&amp;BNum", ending at 74 and setting playersObjectives[6]. Unlike
    /// objectiveRoutine5, it publishes nothing to the controller's h field.
    /// </summary>
    public IEnumerator objectiveRoutine6(int textToSet) {
        int YBNum = 0;
        if (PlayerPrefs.HasKey("objective6Y&BNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            YBNum = PlayerPrefs.GetInt("objective6Y&BNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            YBNum = 0;
            PlayerPrefs.SetInt("objective6Y&BNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), YBNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "75 Blue/Yellow Match";

        while (YBNum < 74 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                for (; i < tempArray.Count; i++) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 1, 0, 0)) || ((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0))) {
                        ++YBNum;
                    }
                }

                // Saved before the press-edge wait, so the stored total already includes this move
                // while the routine waits for the next one.
                PlayerPrefs.SetInt("objective6Y&BNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), YBNum);
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (YBNum >= 74 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[6] = true;
        }
    }

    /// <summary>
    /// Blue and red entries count together toward 99. The total is kept under
    /// "objective7B&amp;RNum" plus the player suffix, so it carries across games. It is written
    /// back after each counted move, and success sets playersObjectives[7].
    /// </summary>
    public IEnumerator objectiveRoutine7(int textToSet) {
        int BRNum = 0;
        if (PlayerPrefs.HasKey("objective7B&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            BRNum = PlayerPrefs.GetInt("objective7B&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            BRNum = 0;
            PlayerPrefs.SetInt("objective7B&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), BRNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "100 Blue/Red Match";

        while (BRNum < 99 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                for (; i < tempArray.Count; i++) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0)) || ((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0))) {
                        ++BRNum;
                    }
                }

                PlayerPrefs.SetInt("objective7B&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), BRNum);
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (BRNum >= 99 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[7] = true;
        }
    }

    /// <summary>
    /// Pink entries, value (1,0,1,0), are counted toward 29 with the scan-then-edge loop and
    /// nothing is saved. Success sets playersObjectives[8].
    /// </summary>
    public IEnumerator objectiveRoutine8(int textToSet) {
        int pinkNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "30 pink Match";

        while (pinkNum < 29 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 0, 1, 0))) {
                        ++pinkNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (pinkNum >= 29 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[8] = true;
        }
    }

    /// <summary>
    /// Green entries, value (0,1,0,0), are counted toward 49 with the scan-then-edge loop and
    /// nothing is saved. Success sets playersObjectives[9].
    /// </summary>
    public IEnumerator objectiveRoutine9(int textToSet) {
        int greenNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "50 Green Match";

        while (greenNum < 49 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 1, 0, 0))) {
                        ++greenNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (greenNum >= 49 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[9] = true;
        }
    }

    /// <summary>
    /// Watches tempPath for an entry equal to 4. The list is scanned at once on entry and then once
    /// per press edge. A path that already holds 4 when the routine starts therefore completes it
    /// after the first edge. Success sets playersObjectives[10].
    /// </summary>
    public IEnumerator objectiveRoutine10(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Get Dominating";
        bool flag = true;
        int start = 0;

        // Ends when any tempPath entry equals exactly 4. Larger values do not count.
        while (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempPath.Count) {
                if ((int)tempPath[i] == 4) {
                    flag = false;
                    break;
                }
                i++;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }

        if (!flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[10] = true;
        }
    }

    /// <summary>
    /// Counts releases that leave tempPath with two or more entries and completes at 3. Its inner
    /// waits test only isPressed, so once a press begins, the routine stays parked until the
    /// release even if a boss fight starts. The h field shows the path length after each release,
    /// and success sets playersObjectives[11].
    /// </summary>
    public IEnumerator objectiveRoutine11(int textToSet) {
        int comboCounter = 0;
        int pathcount = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "3 colored Combo X2";

        while (comboCounter < 3 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // Waits for a full press followed by a release, then counts a combo when the path has
            // two or more entries afterwards.
            while (!isPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            while (isPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            // This wait makes the Count read below come from a later poll than the one that saw
            // the release.
            yield return new WaitForSeconds(0.01f);
            tempController.GetComponent<ControllerStoryMode>().h = tempPath.Count.ToString();
            // For example, a release that leaves three tempPath entries adds one combo. A release
            // with one entry adds none.
            if (tempPath.Count >= 2) {
                ++comboCounter;
            }
        }

        // Only the count is tested here. A loop ended by a boss fight or objJustText with fewer
        // than 3 combos reports nothing. A count that reached 3 reports even if bossfightOn turned
        // on during the last release wait.
        if (comboCounter >= 3) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[11] = true;
        }
    }

    /// <summary>
    /// Red, green and blue entries count together toward 150 under "objective12RGBNum" plus the
    /// player suffix. The total is saved after each counted move. A move with 2 red and 3 blue
    /// entries adds 5, whatever other colours it holds. Success sets playersObjectives[12].
    /// </summary>
    public IEnumerator objectiveRoutine12(int textToSet) {
        int RGBNum = 0;
        if (PlayerPrefs.HasKey("objective12RGBNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            RGBNum = PlayerPrefs.GetInt("objective12RGBNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            RGBNum = 0;
            PlayerPrefs.SetInt("objective12RGBNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), RGBNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "150 Red/Green/Blue";

        while (RGBNum < 150 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                for (; i < tempArray.Count; i++) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 1, 0, 0)) || ((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0)) || ((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0))) {
                        RGBNum++;
                    }
                }
                PlayerPrefs.SetInt("objective12RGBNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), RGBNum);
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (RGBNum >= 150 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[12] = true;
        }
    }

    /// <summary>
    /// Completes when the controller's shuffleCounter reaches 2 after being cleared here. It polls
    /// once per second, so it can report up to about a second after the second shuffle. The counter
    /// belongs to the controller, so this reset also changes what objectiveRoutine40, 51, 214 and
    /// 227 read. Success sets playersObjectives[13].
    /// </summary>
    public IEnumerator objectiveRoutine13(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Shuffle X2 in one game ";
        // Clears the controller's shuffle count, so only shuffles made after this objective starts
        // are counted toward the 2.
        tempController.GetComponent<ControllerStoryMode>().shuffleCounter = 0;

        while (tempController.GetComponent<ControllerStoryMode>().shuffleCounter < 2 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            yield return new WaitForSeconds(1);
        }

        if (tempController.GetComponent<ControllerStoryMode>().shuffleCounter >= 2 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[13] = true;
        }
    }

    /// <summary>
    /// Adds Score gains to a per-player total under "score1" plus the suffix and completes at 5000,
    /// setting playersObjectives[25]. Only the change since the previous poll is added, so a score
    /// already earned before a saved total was loaded is counted once on the first pass.
    /// </summary>
    public IEnumerator objectiveRoutine25(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Get 5000 score ";
        int score1 = 0;
        int pScore = 0;

        // A missing key is created with 0 before the loop, so the first save inside the loop
        // always has a key to overwrite.
        if (!PlayerPrefs.HasKey("score1" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            pScore = 0;
            PlayerPrefs.SetInt("score1" + PlayerPrefs.GetInt("PlayersNumber").ToString(), pScore);
        } else {
            pScore = PlayerPrefs.GetInt("score1" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        }

        // Keeps going while the total is 5000 or less. The check after the loop also accepts
        // exactly 5000.
        while (pScore <= 5000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int score = tempController.GetComponent<ControllerStoryMode>().Score;
            // score1 starts at 0, so the first pass adds the whole current score. For example,
            // scores of 300 and then 450 add 300, then 150.
            pScore += score - score1;
            score1 = score;
            yield return new WaitForSeconds(0.5f);
            // Saves after each half-second wait, so at most one interval of score gain goes
            // unsaved.
            PlayerPrefs.SetInt("score1" + PlayerPrefs.GetInt("PlayersNumber").ToString(), pScore);
        }

        if (pScore >= 5000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[25] = true;
        }
    }

    /// <summary>
    /// Adds the size of tempArray at each press edge to a per-player total under "dummyNumber" and
    /// completes at 500, setting playersObjectives[15]. The list is read before the edge wait, and
    /// the new total is saved at once. An empty list adds 0 and still waits for an edge. For
    /// example, a saved 480 and then moves of 12 and 9 entries give 492 and 501.
    /// </summary>
    public IEnumerator objectiveRoutine15(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "500 Match";
        int num = 0;
        if (!PlayerPrefs.HasKey("dummyNumber" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            num = 0;
            PlayerPrefs.SetInt("dummyNumber" + PlayerPrefs.GetInt("PlayersNumber").ToString(), num);
        } else {
            num = PlayerPrefs.GetInt("dummyNumber" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        }

        while (num < 500 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            num += tempArray.Count;
            PlayerPrefs.SetInt("dummyNumber" + PlayerPrefs.GetInt("PlayersNumber").ToString(), num);
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }

        if (num >= 500 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[15] = true;
        }
    }

    /// <summary>
    /// Adds the controller's bombVictimsCounter at each press edge to a per-player total under
    /// "bomb10" and completes at 10, setting playersObjectives[16]. The value is read as it stands
    /// at each pass, and this routine never resets it. For example, a saved 6 and readings of 0, 3
    /// and 2 give totals of 6, 9 and 11.
    /// </summary>
    public IEnumerator objectiveRoutine16(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Blow up 10 Goos";
        int bombNum = 0;
        if (!PlayerPrefs.HasKey("bomb10" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            bombNum = 0;
            PlayerPrefs.SetInt("bomb10" + PlayerPrefs.GetInt("PlayersNumber").ToString(), bombNum);
        } else {
            bombNum = PlayerPrefs.GetInt("bomb10" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        }

        while (bombNum < 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // Adds the controller's bombVictimsCounter once per press edge, to a per-player total.
            bombNum += tempController.GetComponent<ControllerStoryMode>().bombVictimsCounter;
            PlayerPrefs.SetInt("bomb10" + PlayerPrefs.GetInt("PlayersNumber").ToString(), bombNum);
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }

        if (bombNum >= 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[16] = true;
        }
    }

    /// <summary>
    /// Completes when 6 red entries follow one another with no other colour between them, counting
    /// across moves, and sets playersObjectives[17]. For example, a move with red, red, blue gives
    /// 1, 2 and then 0, and a following move with six reds gives 6. The list is scanned even when
    /// empty, which leaves the run unchanged.
    /// </summary>
    public IEnumerator objectiveRoutine17(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "6 red Goos in row";
        int redNum = 0;

        while (redNum < 6 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempArray.Count) {
                // Counts red entries in a row. Any other colour resets the run to 0. The run
                // carries over between moves, so a streak can span several matches.
                if (tempArray[i].Equals(new Color(1, 0, 0, 0))) {
                    ++redNum;
                } else {
                    redNum = 0;
                }
                i++;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (redNum >= 6 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[17] = true;
        }
    }

    /// <summary>
    /// Yellow run of 8, with the same rules as objectiveRoutine17, and success sets
    /// playersObjectives[18]. The loop test runs only after the whole list is scanned. A run that
    /// reaches 8 partway through a list is reset by a later non-yellow entry in the same list; for
    /// example, eight yellows followed by one red leave 0.
    /// </summary>
    public IEnumerator objectiveRoutine18(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "8 yellow Goos in row";
        int yellowNum = 0;

        while (yellowNum < 8 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempArray.Count) {
                if (tempArray[i].Equals(new Color(1, 1, 0, 0))) {
                    ++yellowNum;
                } else {
                    yellowNum = 0;
                }
                i++;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (yellowNum >= 8 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[18] = true;
        }
    }

    /// <summary>
    /// Blue run of 10 with the same scan as objectiveRoutine17. Any non-blue entry sets the run
    /// back to 0, even in the middle of a move. Success sets playersObjectives[19].
    /// </summary>
    public IEnumerator objectiveRoutine19(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "10 blue Goos in row";
        int blueNum = 0;

        while (blueNum < 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempArray.Count) {
                if (tempArray[i].Equals(new Color(0, 0, 1, 0))) {
                    ++blueNum;
                } else {
                    blueNum = 0;
                }
                i++;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (blueNum >= 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[19] = true;
        }
    }

    /// <summary>
    /// Waits for a tempPath entry equal to 5, checked at once on entry and then once per press
    /// edge, and sets playersObjectives[20]. An entry of 6 or more does not count here;
    /// objectiveRoutine26 looks for 6.
    /// </summary>
    public IEnumerator objectiveRoutine20(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Get Megacombo";
        bool flag = true;
        int start = 0;

        while (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempPath.Count) {
                if ((int)tempPath[i] == 5) {
                    flag = false;
                    break;
                }
                i++;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }

        if (!flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[20] = true;
        }
    }

    /// <summary>
    /// Counts releases that leave tempPath with two or more entries, as objectiveRoutine11 does,
    /// and completes at 10. Unlike objectiveRoutine11, its completion check also requires no boss
    /// fight and a clear objJustText flag. The h field shows the path length after each release,
    /// and success sets playersObjectives[21].
    /// </summary>
    public IEnumerator objectiveRoutine21(int textToSet) {
        int comboCounter = 0;
        int pathcount = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "two colored combo X10";

        while (comboCounter < 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            while (!isPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            while (isPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
            tempController.GetComponent<ControllerStoryMode>().h = tempPath.Count.ToString();
            if (tempPath.Count >= 2) {
                ++comboCounter;
            }
        }

        if (comboCounter >= 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[21] = true;
        }
    }

    /// <summary>
    /// Timed objective: once the game starts, the score must reach 1000 before passedTime reaches
    /// 30 s. The on-screen timer is shown during the window and removed after it, and success sets
    /// playersObjectives[22].
    /// </summary>
    public IEnumerator objectiveRoutine22(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "1000 score in 30 sec";
        // The score at start is read but not used. The test after the loop reads Score directly.
        int score = tempController.GetComponent<ControllerStoryMode>().Score;
        bool scoreFlag = false;

        // Only tracks the objective if the game has not started when the routine begins. Otherwise
        // scoreFlag stays false and nothing is notified.
        if (!tempController.GetComponent<ControllerStoryMode>().isStarted) {
            while (!tempController.GetComponent<ControllerStoryMode>().isStarted && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                yield return new WaitForSeconds(1);
            }

            // Checks once per second, stops early once Score reaches 1000, and otherwise stops
            // when passedTime reaches 30 s.
            while (passedTime < System.TimeSpan.FromSeconds(30) && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                showTimePassed();
                if (tempController.GetComponent<ControllerStoryMode>().Score >= 1000) {
                    break;
                }
                // The loop polls once per second, and the check after it reads Score again, so up
                // to about one more second of scoring still counts. For example, 900 at 29.6 s and
                // 1000 at 30.6 s passes.
                yield return new WaitForSeconds(1);
            }
            // The short wait before the timer is removed lets the last value appear on screen.
            yield return new WaitForSeconds(0.01f);
            unshowTimePassed();
            if (tempController.GetComponent<ControllerStoryMode>().Score >= 1000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                scoreFlag = true;
            }
        }
        if (scoreFlag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[22] = true;
        }
    }

    /// <summary>
    /// Same delta scheme as objectiveRoutine25, with the "score2" key plus the player suffix and a
    /// goal of 50000, and it sets playersObjectives[23]. The loop keeps running while the total
    /// equals 50000, and the check after it accepts 50000 or more.
    /// </summary>
    public IEnumerator objectiveRoutine23(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Get 50000 score ";
        int score1 = 0;
        int pScore = 0;

        if (!PlayerPrefs.HasKey("score2" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            pScore = 0;
            PlayerPrefs.SetInt("score2" + PlayerPrefs.GetInt("PlayersNumber").ToString(), pScore);
        } else {
            pScore = PlayerPrefs.GetInt("score2" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        }
        // Reads the "score2" key without the player suffix, only for display in h.
        tempController.GetComponent<ControllerStoryMode>().h = PlayerPrefs.GetInt("score2").ToString();
        while (pScore <= 50000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int score = tempController.GetComponent<ControllerStoryMode>().Score;
            pScore += score - score1;
            score1 = score;
            yield return new WaitForSeconds(0.5f);
            PlayerPrefs.SetInt("score2" + PlayerPrefs.GetInt("PlayersNumber").ToString(), pScore);
        }

        if (pScore >= 50000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[23] = true;
        }
    }

    /// <summary>
    /// Polls levelNum every 0.01 s until it is 5 or more, with no press edge, and sets
    /// playersObjectives[24]. A level already at 5 or more reports at once.
    /// </summary>
    public IEnumerator objectiveRoutine24(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Reach Level 5";

        while (tempController.GetComponent<ControllerStoryMode>().levelNum < 5 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            yield return new WaitForSeconds(0.01f);
        }

        // This check leaves out bossfightOn, unlike the loop above it.
        if (tempController.GetComponent<ControllerStoryMode>().levelNum >= 5 && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[24] = true;
        }
    }

    /// <summary>
    /// Completes after a boss fight has started and then ended, and sets playersObjectives[14]. If
    /// a boss fight is already running when the routine starts, both waits are skipped and the
    /// final check fails because bossfightOn is true, so nothing is reported. If levelNum is
    /// already 5 or more with no boss fight, success is reported at once.
    /// </summary>
    public IEnumerator objectiveRoutine14(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Beat The BOSS";
        // Waits only if level is below 5 and no boss fight is running. Otherwise it goes straight
        // to the final check.
        if (tempController.GetComponent<ControllerStoryMode>().levelNum < 5 && !bossfightOn) {
            // This wait also ends on objJustText. The boss-end wait below is then skipped, because
            // bossfightOn is still false, and the final check fails on objJustText.
            while (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                yield return new WaitForSeconds(1);
            }

            // Waits for the boss fight to end. The objective counts as met once bossfightOn
            // becomes false again.
            while (bossfightOn) {
                yield return new WaitForSeconds(0.5f);
            }
        }
        if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[14] = true;
        }
    }

    /// <summary>
    /// Waits for a tempPath entry equal to exactly 6. The path is checked at once on entry and then
    /// once per press edge, and success sets playersObjectives[26].
    /// </summary>
    public IEnumerator objectiveRoutine26(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Get unstoppable";
        bool flag = true;
        int start = 0;

        while (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempPath.Count) {
                if ((int)tempPath[i] == 6) {
                    flag = false;
                    break;
                }
                i++;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }

        if (!flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[26] = true;
        }
    }

    /// <summary>
    /// Counts releases whose path has two or more entries and whose tempArray holds both a red and
    /// a blue entry. It completes at 3 and sets playersObjectives[27]. The two flags are cleared
    /// after every release, so both colours must appear in one move; red in one move and blue in
    /// the next adds nothing.
    /// </summary>
    public IEnumerator objectiveRoutine27(int textToSet) {
        int comboCounter = 0;
        int pathcount = 0;
        bool blueflag = false;
        bool redflag = false;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "2 colored combo red/blue X3";
        while (comboCounter < 3 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            while (!isPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            while (isPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
            tempController.GetComponent<ControllerStoryMode>().h = tempPath.Count.ToString();
            if (tempPath.Count >= 2) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0))) {
                        redflag = true;
                    }
                    if (((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0))) {
                        blueflag = true;
                    }
                    i++;
                }
                if (blueflag && redflag) {
                    ++comboCounter;
                }
            }
            redflag = false;
            blueflag = false;
        }

        // Only the count is tested. A count that reaches 3 reports even if a boss fight began
        // during the last release wait.
        if (comboCounter >= 3) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[27] = true;
        }
    }

    /// <summary>
    /// Same as objectiveRoutine16, with the per-player key "bomb15" and a goal of 15.
    /// bombVictimsCounter is added once per press edge and the total is saved each pass. Success
    /// sets playersObjectives[28].
    /// </summary>
    public IEnumerator objectiveRoutine28(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Blow up 15 Goos";
        int bombNum = 0;
        if (!PlayerPrefs.HasKey("bomb15" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            bombNum = 0;
            PlayerPrefs.SetInt("bomb15" + PlayerPrefs.GetInt("PlayersNumber").ToString(), bombNum);
        } else {
            bombNum = PlayerPrefs.GetInt("bomb15" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        }

        while (bombNum < 15 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            bombNum += tempController.GetComponent<ControllerStoryMode>().bombVictimsCounter;
            PlayerPrefs.SetInt("bomb15" + PlayerPrefs.GetInt("PlayersNumber").ToString(), bombNum);
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }

        if (bombNum >= 15 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[28] = true;
        }
    }

    /// <summary>
    /// Yellow entries are counted toward 30 with the scan-then-edge loop, and the count is not
    /// saved. Success sets playersObjectives[29].
    /// </summary>
    public IEnumerator objectiveRoutine29(int textToSet) {
        int yellowNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "30 Yellow Match";

        while (yellowNum < 30 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 1, 0, 0))) {
                        ++yellowNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (yellowNum >= 30 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[29] = true;
        }
    }

    /// <summary>
    /// Yellow and pink entries count together toward 150 under "objective30P&amp;YNum" plus the
    /// player suffix, saved after each counted move. Success sets playersObjectives[30].
    /// </summary>
    public IEnumerator objectiveRoutine30(int textToSet) {
        int PYNum = 0;
        if (PlayerPrefs.HasKey("objective30P&YNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            PYNum = PlayerPrefs.GetInt("objective30P&YNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            PYNum = 0;
            PlayerPrefs.SetInt("objective30P&YNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), PYNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "150 Pink/Yellow Goos";

        while (PYNum < 150 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                for (; i < tempArray.Count; i++) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 1, 0, 0)) || ((Color)tempArray[i]).Equals(new Color(1, 0, 1, 0))) {
                        ++PYNum;
                    }
                }

                PlayerPrefs.SetInt("objective30P&YNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), PYNum);
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (PYNum >= 150 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[30] = true;
        }
    }

    /// <summary>
    /// Completes once the controller's blockaded flag is seen true at a poll. The flag is read at
    /// once on entry and then once per press edge. If blockaded is already true at the start,
    /// success follows the first edge. Success sets playersObjectives[31].
    /// </summary>
    public IEnumerator objectiveRoutine31(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Acquire a blockade";
        bool flag = true;
        int start = 0;

        while (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempController.GetComponent<ControllerStoryMode>().blockaded) {
                flag = false;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }

        if (!flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[31] = true;
        }
    }

    /// <summary>
    /// Press-edge scan of tempPath like objectiveRoutine10, but tested against a lower bound
    /// instead of one exact value. Success sets playersObjectives[32].
    /// </summary>
    public IEnumerator objectiveRoutine32(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Get wicked-sick-combo";
        bool flag = true;
        int start = 0;

        while (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempPath.Count) {
                // Any path value of 7 or more satisfies this objective.
                if ((int)tempPath[i] >= 7) {
                    flag = false;
                    break;
                }
                i++;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }

        if (!flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[32] = true;
        }
    }

    /// <summary>
    /// Single-game score goal that reads the controller's current Score, not a saved total, and
    /// sets playersObjectives[33]. With 1 s polls, the report can come up to about a second after
    /// the score passes 25000.
    /// </summary>
    public IEnumerator objectiveRoutine33(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "25000 in one game";

        // Finishes once Score is above 25000, polled every second.
        while (tempController.GetComponent<ControllerStoryMode>().Score <= 25000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            yield return new WaitForSeconds(1);
        }

        if (tempController.GetComponent<ControllerStoryMode>().Score >= 25000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[33] = true;
        }
    }

    /// <summary>
    /// Red entries are counted toward 40 with the scan-then-edge loop. Unlike objectiveRoutine1, it
    /// publishes nothing to s and saves nothing. Success sets playersObjectives[34].
    /// </summary>
    public IEnumerator objectiveRoutine34(int textToSet) {
        int redNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "40 Red Match";

        while (redNum < 40 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0))) {
                        ++redNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (redNum >= 40 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[34] = true;
        }
    }

    /// <summary>
    /// Yellow and red entries count together toward 200 under "objective35Y&amp;RNum" plus the
    /// player suffix. This key is separate from objectiveRoutine5's key, so the two totals grow on
    /// their own. Success sets playersObjectives[35].
    /// </summary>
    public IEnumerator objectiveRoutine35(int textToSet) {
        int YRNum = 0;
        if (PlayerPrefs.HasKey("objective35Y&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            YRNum = PlayerPrefs.GetInt("objective35Y&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            YRNum = 0;
            PlayerPrefs.SetInt("objective35Y&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), YRNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "200 Yellow/Red Match";

        while (YRNum < 200 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                for (; i < tempArray.Count; i++) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 1, 0, 0)) || ((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0))) {
                        ++YRNum;
                    }
                }

                PlayerPrefs.SetInt("objective35Y&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), YRNum);
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (YRNum >= 200 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[35] = true;
        }
    }

    /// <summary>
    /// Timed like objectiveRoutine22 but with a 20 s window. It also needs the game not yet started
    /// when the routine begins; otherwise nothing is tracked. Success sets playersObjectives[36].
    /// </summary>
    public IEnumerator objectiveRoutine36(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "1000 in 20 sec";
        int score = tempController.GetComponent<ControllerStoryMode>().Score;
        bool scoreFlag = false;

        if (!tempController.GetComponent<ControllerStoryMode>().isStarted) {
            while (!tempController.GetComponent<ControllerStoryMode>().isStarted && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                yield return new WaitForSeconds(1);
            }

            // Unlike objectiveRoutine22, this always runs the full 20 s. Score is judged only when
            // the time is up.
            while (passedTime < System.TimeSpan.FromSeconds(20) && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                showTimePassed();
                yield return new WaitForSeconds(1);
            }
            yield return new WaitForSeconds(0.01f);
            unshowTimePassed();
            if (tempController.GetComponent<ControllerStoryMode>().Score >= 1000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                scoreFlag = true;
            }
        }
        if (scoreFlag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[36] = true;
        }
    }

    /// <summary>
    /// Counts releases whose path has two or more entries and whose tempArray holds both a red
    /// (1,0,0,0) and a yellow (1,1,0,0) entry. It completes at 4 and sets playersObjectives[37]. As
    /// in objectiveRoutine11, the completion check tests only the count.
    /// </summary>
    public IEnumerator objectiveRoutine37(int textToSet) {
        int comboCounter = 0;
        int pathcount = 0;
        bool yellowflag = false;
        bool redflag = false;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "2 colored combo red/yellow X4";

        while (comboCounter < 4 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            while (!isPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            while (isPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
            tempController.GetComponent<ControllerStoryMode>().h = tempPath.Count.ToString();
            if (tempPath.Count >= 2) {
                int i = 0;
                // Both a red entry and a blue entry must be in tempArray for the same release. The
                // flags are cleared after each release.
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0))) {
                        redflag = true;
                    }
                    if (((Color)tempArray[i]).Equals(new Color(1, 1, 0, 0))) {
                        yellowflag = true;
                    }
                    i++;
                }
                if (yellowflag && redflag) {
                    ++comboCounter;
                }
            }
            redflag = false;
            yellowflag = false;
        }

        if (comboCounter >= 4) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[37] = true;
        }
    }

    /// <summary>
    /// Adds bombVictimsCounter once per press edge toward 10, starting from 0 on each run. Success
    /// sets playersObjectives[38].
    /// </summary>
    public IEnumerator objectiveRoutine38(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Blow up 10 goos now";
        int bombNum = 0;
        while (bombNum < 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // Kept only for this run and never saved, so progress is lost when the routine ends.
            bombNum += tempController.GetComponent<ControllerStoryMode>().bombVictimsCounter;
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }

        if (bombNum >= 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[38] = true;
        }
    }

    /// <summary>
    /// Same test as objectiveRoutine32, any tempPath entry of 7 or more, checked once per press
    /// edge. It sets playersObjectives[39] instead.
    /// </summary>
    public IEnumerator objectiveRoutine39(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Get wicked sick combo";
        bool flag = true;
        int start = 0;

        while (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempPath.Count) {
                if ((int)tempPath[i] >= 7) {
                    flag = false;
                    break;
                }
                i++;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }

        if (!flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[39] = true;
        }
    }

    /// <summary>
    /// Shuffle total toward 10 that adds this game's shuffleCounter to the count saved from earlier
    /// games. Success sets playersObjectives[40].
    /// </summary>
    public IEnumerator objectiveRoutine40(int textToSet) {
        int shfNum = 0;
        if (PlayerPrefs.HasKey("objective40shfNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            shfNum = PlayerPrefs.GetInt("objective40shfNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            shfNum = 0;
            PlayerPrefs.SetInt("objective40shfNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), shfNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "shuffle X10";
        // shfNum is the saved total from earlier games, and shuffleCounter is this game's count.
        // Their sum is what gets saved. For example, 6 saved plus 3 now gives 9.
        while (shfNum + tempController.GetComponent<ControllerStoryMode>().shuffleCounter < 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            yield return new WaitForSeconds(1);
            // shfNum keeps the value loaded at the start. The stored figure is always shfNum plus
            // whatever shuffleCounter holds at the moment of saving, refreshed once per second.
            PlayerPrefs.SetInt("objective40shfNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), shfNum + tempController.GetComponent<ControllerStoryMode>().shuffleCounter);
        }

        if (shfNum + tempController.GetComponent<ControllerStoryMode>().shuffleCounter >= 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[40] = true;
        }
    }

    /// <summary>
    /// Polls levelNum every 0.01 s until it is 10 or more, and sets playersObjectives[41].
    /// </summary>
    public IEnumerator objectiveRoutine41(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Reach Level 10";

        while (tempController.GetComponent<ControllerStoryMode>().levelNum < 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            yield return new WaitForSeconds(0.01f);
        }

        if (tempController.GetComponent<ControllerStoryMode>().levelNum >= 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[41] = true;
        }
    }

    /// <summary>
    /// Second boss objective. Below level 10 it waits for a boss fight to begin and then end, and
    /// then it reports; success sets playersObjectives[42]. Unlike objectiveRoutine14, its first
    /// check has no bossfightOn test, so a fight already running at the start is simply waited out.
    /// </summary>
    public IEnumerator objectiveRoutine42(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Beat The BOSS,AGAIN!";
        // The boss wait is skipped when levelNum is already 10 or more, and the final check
        // follows at once.
        if (tempController.GetComponent<ControllerStoryMode>().levelNum < 10) {
            while (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                yield return new WaitForSeconds(1);
            }

            while (bossfightOn) {
                yield return new WaitForSeconds(0.5f);
            }
        }
        if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[42] = true;
        }
    }

    /// <summary>
    /// Blue entries are counted toward 50 with the scan-then-edge loop, and nothing is saved.
    /// Success sets playersObjectives[43].
    /// </summary>
    public IEnumerator objectiveRoutine43(int textToSet) {
        int BlueNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "50 blue Match";

        while (BlueNum < 50 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0))) {
                        ++BlueNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (BlueNum >= 50 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[43] = true;
        }
    }

    /// <summary>
    /// Blue and red entries count together toward 150 under "objective44B&amp;RNum" plus the player
    /// suffix. This key is separate from objectiveRoutine7's and objectiveRoutine61's keys. Success
    /// sets playersObjectives[44].
    /// </summary>
    public IEnumerator objectiveRoutine44(int textToSet) {
        int BRNum = 0;
        if (PlayerPrefs.HasKey("objective44B&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            BRNum = PlayerPrefs.GetInt("objective44B&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            BRNum = 0;
            PlayerPrefs.SetInt("objective44B&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), BRNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "150 Red/Blue Goos";

        while (BRNum < 150 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                for (; i < tempArray.Count; i++) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0)) || ((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0))) {
                        ++BRNum;
                    }
                }

                PlayerPrefs.SetInt("objective44B&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), BRNum);
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (BRNum >= 150 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[44] = true;
        }
    }

    /// <summary>
    /// Yellow and blue entries count together toward 175 under "objective45Y&amp;BNum" plus the
    /// player suffix, saved after each counted move. Success sets playersObjectives[45].
    /// </summary>
    public IEnumerator objectiveRoutine45(int textToSet) {
        int YBNum = 0;
        if (PlayerPrefs.HasKey("objective45Y&BNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            YBNum = PlayerPrefs.GetInt("objective45Y&BNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            YBNum = 0;
            PlayerPrefs.SetInt("objective45Y&BNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), YBNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "175 yellow/Blue Goos";

        while (YBNum < 175 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                for (; i < tempArray.Count; i++) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0)) || ((Color)tempArray[i]).Equals(new Color(1, 1, 0, 0))) {
                        ++YBNum;
                    }
                }

                PlayerPrefs.SetInt("objective45Y&BNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), YBNum);
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (YBNum >= 175 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[45] = true;
        }
    }

    /// <summary>
    /// Same as objectiveRoutine38, a fresh count of bombVictimsCounter toward 10 that is never
    /// saved. It sets playersObjectives[46] instead.
    /// </summary>
    public IEnumerator objectiveRoutine46(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Blow up 10 Goos,now";
        int bombNum = 0;
        while (bombNum < 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            bombNum += tempController.GetComponent<ControllerStoryMode>().bombVictimsCounter;
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }

        if (bombNum >= 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[46] = true;
        }
    }

    /// <summary>
    /// Waits for a tempPath entry equal to exactly 8, checked at once on entry and then once per
    /// press edge. Success sets playersObjectives[47].
    /// </summary>
    public IEnumerator objectiveRoutine47(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Get monster combo";
        bool flag = true;
        int start = 0;

        while (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempPath.Count) {
                if ((int)tempPath[i] == 8) {
                    flag = false;
                    break;
                }
                i++;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }

        if (!flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[47] = true;
        }
    }

    /// <summary>
    /// Green entries are counted toward 75 with the scan-then-edge loop, and nothing is saved.
    /// Success sets playersObjectives[48].
    /// </summary>
    public IEnumerator objectiveRoutine48(int textToSet) {
        int greenNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "75 Green Goos";

        while (greenNum < 75 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 1, 0, 0))) {
                        ++greenNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (greenNum >= 75 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[48] = true;
        }
    }

    /// <summary>
    /// Counts releases with a path of two or more entries and both yellow and blue in tempArray,
    /// and completes at 5. Like objectiveRoutine27, it clears the colour flags after each release
    /// and tests only the count at the end. Success sets playersObjectives[49].
    /// </summary>
    public IEnumerator objectiveRoutine49(int textToSet) {
        int comboCounter = 0;
        int pathcount = 0;
        bool blueflag = false;
        bool yellowflag = false;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "two colored combo yellow/blue X5";
        while (comboCounter < 5 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            while (!isPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            while (isPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
            tempController.GetComponent<ControllerStoryMode>().h = tempPath.Count.ToString();
            if (tempPath.Count >= 2) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 1, 0, 0))) {
                        yellowflag = true;
                    }
                    if (((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0))) {
                        blueflag = true;
                    }
                    i++;
                }
                if (blueflag && yellowflag) {
                    ++comboCounter;
                }
            }
            yellowflag = false;
            blueflag = false;
        }

        if (comboCounter >= 5) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[49] = true;
        }
    }

    /// <summary>
    /// Pink entries are counted toward 70 with the scan-then-edge loop, and nothing is saved.
    /// Success sets playersObjectives[50].
    /// </summary>
    public IEnumerator objectiveRoutine50(int textToSet) {
        int pinkNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "70 pink Goos";

        while (pinkNum < 70 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 0, 1, 0))) {
                        ++pinkNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (pinkNum >= 70 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[50] = true;
        }
    }

    /// <summary>
    /// Completes when a shuffle is made after the satisfaction bar drops, and sets
    /// playersObjectives[51]. Neither wait checks bossfightOn or objJustText, so the routine keeps
    /// waiting through a boss fight, and only the final check tests them.
    /// </summary>
    public IEnumerator objectiveRoutine51(int textToSet) {
        bool flag = false;
        int shflNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "shuffle to lose";

        // Waits until the satisfaction bar drops below 82, noting the shuffle count on each poll.
        // A shuffle made after that point then completes the objective.
        while (tempController.GetComponent<ControllerStoryMode>().satisfactionBarLength >= 82) {
            yield return new WaitForSeconds(0.01f);
            // shflNum is set only inside this body. If the bar is already below 82 when the
            // routine starts, the body never runs and shflNum stays 0, so any shuffle already
            // counted in this game completes the objective at once.
            shflNum = tempController.GetComponent<ControllerStoryMode>().shuffleCounter;
        }
        // Needs a strict increase over the count noted above. A shuffle made while the bar was
        // still at 82 or more does not count.
        while (tempController.GetComponent<ControllerStoryMode>().shuffleCounter <= shflNum) {
            yield return new WaitForSeconds(0.01f);
        }

        if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[51] = true;
        }
    }

    /// <summary>
    /// Red, green and blue entries count together toward 300 under "objective52RGBNum" plus the
    /// player suffix, saved after each counted move. Success sets playersObjectives[52].
    /// </summary>
    public IEnumerator objectiveRoutine52(int textToSet) {
        int RGBNum = 0;
        if (PlayerPrefs.HasKey("objective52RGBNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            RGBNum = PlayerPrefs.GetInt("objective52RGBNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            RGBNum = 0;
            PlayerPrefs.SetInt("objective52RGBNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), RGBNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "300 red/green/blue Match";

        while (RGBNum < 300 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                for (; i < tempArray.Count; i++) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 1, 0, 0)) || ((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0)) || ((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0))) {
                        ++RGBNum;
                    }
                }
                PlayerPrefs.SetInt("objective52RGBNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), RGBNum);
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (RGBNum >= 300 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[52] = true;
        }
    }

    /// <summary>
    /// Yellow entries are counted toward 80 with the scan-then-edge loop, and nothing is saved.
    /// Success sets playersObjectives[53].
    /// </summary>
    public IEnumerator objectiveRoutine53(int textToSet) {
        int yellowNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "80 Yellow Match";

        while (yellowNum < 80 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 1, 0, 0))) {
                        ++yellowNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (yellowNum >= 80 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[53] = true;
        }
    }

    /// <summary>
    /// Red entries are counted toward 90, and the running count is published to s after each
    /// counted move, as in objectiveRoutine1. Success sets playersObjectives[54].
    /// </summary>
    public IEnumerator objectiveRoutine54(int textToSet) {
        int redNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "90 Red Match";

        while (redNum < 90 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0))) {
                        ++redNum;
                    }
                    i++;
                }
                tempController.GetComponent<ControllerStoryMode>().s = redNum.ToString();
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (redNum >= 90 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[54] = true;
        }
    }

    /// <summary>
    /// Waits for a tempPath entry equal to exactly 9, checked at once on entry and then once per
    /// press edge. Success sets playersObjectives[55].
    /// </summary>
    public IEnumerator objectiveRoutine55(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Get GOD_LIKE";
        bool flag = true;
        int start = 0;

        while (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempPath.Count) {
                if ((int)tempPath[i] == 9) {
                    flag = false;
                    break;
                }
                i++;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }

        if (!flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[55] = true;
        }
    }

    /// <summary>
    /// Timed like objectiveRoutine22 with a 15 s window, and it scores only if the game has not
    /// started when the routine begins. The check after the window reads Score directly. Success
    /// sets playersObjectives[56].
    /// </summary>
    public IEnumerator objectiveRoutine56(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "1000 in 15 second";
        int score = tempController.GetComponent<ControllerStoryMode>().Score;
        bool scoreFlag = false;

        if (!tempController.GetComponent<ControllerStoryMode>().isStarted) {
            while (!tempController.GetComponent<ControllerStoryMode>().isStarted && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                yield return new WaitForSeconds(1);
            }

            while (passedTime < System.TimeSpan.FromSeconds(15) && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                showTimePassed();
                yield return new WaitForSeconds(1);
            }
            yield return new WaitForSeconds(0.01f);
            unshowTimePassed();
            if (tempController.GetComponent<ControllerStoryMode>().Score >= 1000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                scoreFlag = true;
            }
        }
        if (scoreFlag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[56] = true;
        }
    }

    /// <summary>
    /// Yellow and pink entries count together toward 225. Inside the loop the total is saved after
    /// each counted move under "objective57Y&amp;PNum" plus the player suffix. Success sets
    /// playersObjectives[57].
    /// </summary>
    public IEnumerator objectiveRoutine57(int textToSet) {
        int YPNum = 0;
        if (PlayerPrefs.HasKey("objective57Y&PNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            YPNum = PlayerPrefs.GetInt("objective57Y&PNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            YPNum = 0;
            PlayerPrefs.SetInt("objective57Y&PNum", YPNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "225 Pink/Yellow Goos";

        while (YPNum < 225 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                for (; i < tempArray.Count; i++) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 1, 0, 0)) || ((Color)tempArray[i]).Equals(new Color(1, 0, 1, 0))) {
                        ++YPNum;
                    }
                }

                PlayerPrefs.SetInt("objective57Y&PNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), YPNum);
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (YPNum >= 225 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[57] = true;
        }
    }

    /// <summary>
    /// Blue entries are counted toward 100 with the scan-then-edge loop, and nothing is saved.
    /// Success sets playersObjectives[58].
    /// </summary>
    public IEnumerator objectiveRoutine58(int textToSet) {
        int BlueNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "100 Blue Match";

        while (BlueNum < 100 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0))) {
                        ++BlueNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (BlueNum >= 100 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[58] = true;
        }
    }

    /// <summary>
    /// Timed like objectiveRoutine22 with a 5 s window. With 1 s polls the window covers about five
    /// polls, and the final score check comes after the last one. Success sets
    /// playersObjectives[59].
    /// </summary>
    public IEnumerator objectiveRoutine59(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "1000 score in 5 sec";
        int score = tempController.GetComponent<ControllerStoryMode>().Score;
        bool scoreFlag = false;

        if (!tempController.GetComponent<ControllerStoryMode>().isStarted) {
            while (!tempController.GetComponent<ControllerStoryMode>().isStarted && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                yield return new WaitForSeconds(1);
            }

            while (passedTime < System.TimeSpan.FromSeconds(5) && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                showTimePassed();
                yield return new WaitForSeconds(1);
            }
            yield return new WaitForSeconds(0.01f);
            unshowTimePassed();
            if (tempController.GetComponent<ControllerStoryMode>().Score >= 1000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                scoreFlag = true;
            }
        }
        if (scoreFlag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[59] = true;
        }
    }

    /// <summary>
    /// Adds bombVictimsCounter once per press edge to a per-player total under "bomb40", toward 40.
    /// Success sets playersObjectives[60].
    /// </summary>
    public IEnumerator objectiveRoutine60(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Blow up 40 Goos";
        int bombNum = 0;
        if (!PlayerPrefs.HasKey("bomb40" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            bombNum = 0;
            PlayerPrefs.SetInt("bomb40" + PlayerPrefs.GetInt("PlayersNumber").ToString(), bombNum);
        } else {
            bombNum = PlayerPrefs.GetInt("bomb40" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        }

        while (bombNum < 40 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // The h field shows the total from before this pass's addition, so the display lags
            // one press edge behind the stored value.
            tempController.GetComponent<ControllerStoryMode>().h = bombNum.ToString();
            bombNum += tempController.GetComponent<ControllerStoryMode>().bombVictimsCounter;
            PlayerPrefs.SetInt("bomb40" + PlayerPrefs.GetInt("PlayersNumber").ToString(), bombNum);
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }

        if (bombNum >= 40 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[60] = true;
        }
    }

    /// <summary>
    /// Blue and red entries count together toward 250 under "objective61B&amp;RNum" plus the player
    /// suffix, saved after each counted move. Success sets playersObjectives[61].
    /// </summary>
    public IEnumerator objectiveRoutine61(int textToSet) {
        int BRNum = 0;

        if (PlayerPrefs.HasKey("objective61B&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            BRNum = PlayerPrefs.GetInt("objective61B&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            BRNum = 0;
            PlayerPrefs.SetInt("objective61B&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), BRNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "250 red/blue Match";

        while (BRNum < 250 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                for (; i < tempArray.Count; i++) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0)) || ((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0))) {
                        ++BRNum;
                    }
                }

                PlayerPrefs.SetInt("objective61B&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), BRNum);
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (BRNum >= 250 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[61] = true;
        }
    }

    /// <summary>
    /// Pink run of 6 across moves, with the same reset rule as objectiveRoutine17: any non-pink
    /// entry sets the run back to 0. Success sets playersObjectives[62].
    /// </summary>
    public IEnumerator objectiveRoutine62(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "6 Pink Goos in row";
        int pinkNum = 0;

        while (pinkNum < 6 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempArray.Count) {
                if (tempArray[i].Equals(new Color(1, 0, 1, 0))) {
                    ++pinkNum;
                } else {
                    pinkNum = 0;
                }
                i++;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (pinkNum >= 6 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[62] = true;
        }
    }

    /// <summary>
    /// Yellow and blue entries count together toward 300 under "objective63Y&amp;BNum" plus the
    /// player suffix, saved after each counted move. Success sets playersObjectives[63].
    /// </summary>
    public IEnumerator objectiveRoutine63(int textToSet) {
        int YBNum = 0;
        if (PlayerPrefs.HasKey("objective63Y&BNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            YBNum = PlayerPrefs.GetInt("objective63Y&BNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            YBNum = 0;
            PlayerPrefs.SetInt("objective63Y&BNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), YBNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "300 Blue/Yellow Match";

        while (YBNum < 300 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                for (; i < tempArray.Count; i++) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 1, 0, 0)) || ((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0))) {
                        ++YBNum;
                    }
                }

                PlayerPrefs.SetInt("objective63Y&BNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), YBNum);
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (YBNum >= 300 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[63] = true;
        }
    }

    /// <summary>
    /// Red, green and blue entries count together toward 500 under "objective64RGBNum" plus the
    /// player suffix, saved after each counted move. Success sets playersObjectives[64].
    /// </summary>
    public IEnumerator objectiveRoutine64(int textToSet) {
        int RGBNum = 0;
        if (PlayerPrefs.HasKey("objective64RGBNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            RGBNum = PlayerPrefs.GetInt("objective64RGBNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            RGBNum = 0;
            PlayerPrefs.SetInt("objective64RGBNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), RGBNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "500 Red/Green/Blue Goos";

        while (RGBNum < 500 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                for (; i < tempArray.Count; i++) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 1, 0, 0)) || ((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0)) || ((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0))) {
                        ++RGBNum;
                    }
                }
                PlayerPrefs.SetInt("objective64RGBNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), RGBNum);
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (RGBNum >= 500 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[64] = true;
        }
    }

    /// <summary>
    /// Needs two separate runs of 8 green entries in a row. The first loop finds one run. The count
    /// then restarts at 0 and a second, identical loop looks for another. Success sets
    /// playersObjectives[65].
    /// </summary>
    public IEnumerator objectiveRoutine65(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "8 green Goos in row X2";
        int greenNum = 0;

        while (greenNum < 8 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempArray.Count) {
                if (tempArray[i].Equals(new Color(0, 1, 0, 0))) {
                    ++greenNum;
                } else {
                    greenNum = 0;
                }
                i++;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }
        // Restarting here means greens from the first run never count toward the second.
        greenNum = 0;
        while (greenNum < 8 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempArray.Count) {
                if (tempArray[i].Equals(new Color(0, 1, 0, 0))) {
                    ++greenNum;
                } else {
                    greenNum = 0;
                }
                i++;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }
        // The second run of 8 in a row completes it.
        if (greenNum >= 8 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[65] = true;
        }
    }

    /// <summary>
    /// Adds the size of tempArray at each press edge to a per-player total under "dummyNumber2" and
    /// completes at 1000. This key is separate from objectiveRoutine15's "dummyNumber". Success
    /// sets playersObjectives[66].
    /// </summary>
    public IEnumerator objectiveRoutine66(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "1000 Goos";
        int num = 0;
        if (!PlayerPrefs.HasKey("dummyNumber2" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            num = 0;
            PlayerPrefs.SetInt("dummyNumber2" + PlayerPrefs.GetInt("PlayersNumber").ToString(), num);
        } else {
            num = PlayerPrefs.GetInt("dummyNumber2" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        }

        while (num < 1000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            num += tempArray.Count;
            PlayerPrefs.SetInt("dummyNumber2" + PlayerPrefs.GetInt("PlayersNumber").ToString(), num);
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }

        if (num >= 1000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[66] = true;
        }
    }

    /// <summary>
    /// Green entries are counted toward 100 with the scan-then-edge loop, and nothing is saved.
    /// Success sets playersObjectives[67].
    /// </summary>
    public IEnumerator objectiveRoutine67(int textToSet) {
        int greenNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "100 green Match";

        while (greenNum < 100 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 1, 0, 0))) {
                        ++greenNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (greenNum >= 100 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[67] = true;
        }
    }

    /// <summary>
    /// Single-game score above 5000, polled once per second, and success sets
    /// playersObjectives[68]. It reads Score directly, unlike objectiveRoutine25, which keeps a
    /// saved total toward the same figure.
    /// </summary>
    public IEnumerator objectiveRoutine68(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Get 5,000 in One Game";

        while (tempController.GetComponent<ControllerStoryMode>().Score <= 5000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            yield return new WaitForSeconds(1);
        }

        if (tempController.GetComponent<ControllerStoryMode>().Score >= 5000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[68] = true;
        }
    }

    /// <summary>
    /// Yellow and red entries count together toward 1000 under "objective69Y&amp;RNum" plus the
    /// player suffix. The running total is shown in h after each counted move. Success sets
    /// playersObjectives[69].
    /// </summary>
    public IEnumerator objectiveRoutine69(int textToSet) {
        int YRNum = 0;
        if (PlayerPrefs.HasKey("objective69Y&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            YRNum = PlayerPrefs.GetInt("objective69Y&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        } else {
            YRNum = 0;
            PlayerPrefs.SetInt("objective69Y&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), YRNum);
        }
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "1000 Red/Yellow Goos";

        while (YRNum < 1000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                for (; i < tempArray.Count; i++) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 1, 0, 0)) || ((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0))) {
                        ++YRNum;
                    }
                }
                tempController.GetComponent<ControllerStoryMode>().h = YRNum.ToString();

                PlayerPrefs.SetInt("objective69Y&RNum" + PlayerPrefs.GetInt("PlayersNumber").ToString(), YRNum);
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (YRNum >= 1000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[69] = true;
        }
    }

    /// <summary>
    /// Pink entries are counted toward 150 with the scan-then-edge loop, and nothing is saved.
    /// Success sets playersObjectives[70].
    /// </summary>
    public IEnumerator objectiveRoutine70(int textToSet) {
        int pinkNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Match 150 pink dummies";

        while (pinkNum < 150 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 0, 1, 0))) {
                        ++pinkNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (pinkNum >= 150 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[70] = true;
        }
    }

    /// <summary>
    /// Counts releases that leave tempPath with two or more entries and completes at 20. It does
    /// not write the path length to h. The completion check tests only the count. Success sets
    /// playersObjectives[71].
    /// </summary>
    public IEnumerator objectiveRoutine71(int textToSet) {
        int comboCounter = 0;
        int pathcount = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Match 20 two combo";

        while (comboCounter < 20 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            while (!isPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            while (isPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
            if (tempPath.Count >= 2) {
                ++comboCounter;
            }
        }

        if (comboCounter >= 20) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[71] = true;
        }
    }

    /// <summary>
    /// Adds the size of tempArray at each press edge to a per-player total under "dummyNumber3" and
    /// completes at 2000. Success sets playersObjectives[72].
    /// </summary>
    public IEnumerator objectiveRoutine72(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Match 2000 dummies";
        int num = 0;
        if (!PlayerPrefs.HasKey("dummyNumber3" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            num = 0;
            PlayerPrefs.SetInt("dummyNumber3" + PlayerPrefs.GetInt("PlayersNumber").ToString(), num);
        } else {
            num = PlayerPrefs.GetInt("dummyNumber3" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        }

        while (num < 2000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            num += tempArray.Count;
            PlayerPrefs.SetInt("dummyNumber3" + PlayerPrefs.GetInt("PlayersNumber").ToString(), num);
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }

        if (num >= 2000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[72] = true;
        }
    }

    /// <summary>
    /// Press-edge scan of tempPath like objectiveRoutine10, with the path checked at once on entry.
    /// Success sets playersObjectives[73].
    /// </summary>
    public IEnumerator objectiveRoutine73(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Achive the BEYOND-GOD-LIKE combo";
        bool flag = true;
        int start = 0;

        while (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempPath.Count) {
                // This objective needs a path entry of exactly 13.
                if ((int)tempPath[i] == 13) {
                    flag = false;
                    break;
                }
                i++;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }

        if (!flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[73] = true;
        }
    }

    /// <summary>
    /// Uses the delta scheme of objectiveRoutine25 under "score3" plus the player suffix, toward
    /// 1000000, and sets playersObjectives[74]. The goal is far below the int limit of 2147483647,
    /// so it fits in PlayerPrefs.SetInt.
    /// </summary>
    public IEnumerator objectiveRoutine74(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Acquire a total of 1000000 score in total";
        int score1 = 0;
        int pScore = 0;

        if (!PlayerPrefs.HasKey("score3" + PlayerPrefs.GetInt("PlayersNumber").ToString())) {
            pScore = 0;
            PlayerPrefs.SetInt("score3" + PlayerPrefs.GetInt("PlayersNumber").ToString(), pScore);
        } else {
            pScore = PlayerPrefs.GetInt("score3" + PlayerPrefs.GetInt("PlayersNumber").ToString());
        }

        // Polls every half second. The running total covers all games and is kept per player.
        while (pScore <= 1000000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int score = tempController.GetComponent<ControllerStoryMode>().Score;
            pScore += score - score1;
            score1 = score;
            yield return new WaitForSeconds(0.5f);
            PlayerPrefs.SetInt("score3" + PlayerPrefs.GetInt("PlayersNumber").ToString(), pScore);
        }

        if (pScore >= 1000000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[74] = true;
        }
    }

    /// <summary>
    /// Red entries are counted toward 10, and the count is published to s after each counted move.
    /// It writes playersObjectives[0], the same slot objectiveRoutine0 writes.
    /// </summary>
    public IEnumerator objectiveRoutine110(int textToSet) {
        int redNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Destroy 10 Red dummies";

        while (redNum < 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 0, 0, 0))) {
                        ++redNum;
                    }
                    i++;
                }
                tempController.GetComponent<ControllerStoryMode>().s = redNum.ToString();
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (redNum >= 0 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[0] = true;
        }
    }

    /// <summary>
    /// Green entries are counted toward 10 with the scan-then-edge loop. It writes
    /// playersObjectives[1], the same slot objectiveRoutine1 writes.
    /// </summary>
    public IEnumerator objectiveRoutine111(int textToSet) {
        int GreenNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Destroy 10 Green dummies";

        while (GreenNum < 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 1, 0, 0))) {
                        ++GreenNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (GreenNum >= 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[1] = true;
        }
    }

    /// <summary>
    /// Blue entries are counted toward 10 with the scan-then-edge loop. It writes
    /// playersObjectives[2], the same slot objectiveRoutine2 writes.
    /// </summary>
    public IEnumerator objectiveRoutine112(int textToSet) {
        int BlueNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Destroy 10 Blue dummies";

        while (BlueNum < 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(0, 0, 1, 0))) {
                        ++BlueNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (BlueNum >= 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[2] = true;
        }
    }

    /// <summary>
    /// Yellow entries are counted toward 15 with the scan-then-edge loop. It writes
    /// playersObjectives[3], the same slot objectiveRoutine3 writes.
    /// </summary>
    public IEnumerator objectiveRoutine113(int textToSet) {
        int yellowNum = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Destroy 15 Yellow dummies";

        while (yellowNum < 15 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempArray.Count > 0) {
                int i = 0;
                while (i < tempArray.Count) {
                    if (((Color)tempArray[i]).Equals(new Color(1, 1, 0, 0))) {
                        ++yellowNum;
                    }
                    i++;
                }
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (yellowNum >= 15 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[3] = true;
        }
    }

    /// <summary>
    /// Counts polls, not moves. Every 0.01 s poll that finds two or more path entries adds one, so
    /// one path that stays in place for two polls is enough to reach 2. In the non-Designer case it
    /// writes playersObjectives[4].
    /// </summary>
    public IEnumerator objectiveRoutine114(int textToSet) {
        // pathTempArray is read but not used below.
        ArrayList pathTempArray = tempController.GetComponent<ControllerStoryMode>().path;
        int comboCounter = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "make 2 triple combo";
        while (comboCounter < 2 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // Polls every 0.01 s without waiting for a press edge, so the same path can count on
            // several polls.
            if (tempPath.Count >= 2) {
                ++comboCounter;
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (comboCounter >= 2 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // When Designer is set, the objective only shows "DONE" and records no player
            // progress.
            if (!tempController.GetComponent<ControllerStoryMode>().Designer) {
                notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
                tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
                tempController.GetComponent<ControllerStoryMode>().playersObjectives[4] = true;
            } else if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
            }
        }
    }

    /// <summary>
    /// Completes on the first poll where the press is held and the path has two or more entries. It
    /// then waits for the next edge, which here is the release, so the report comes only after the
    /// player lets go. It writes playersObjectives[6] and has no Designer branch.
    /// </summary>
    public IEnumerator objectiveRoutine116(int textToSet) {
        int comboCounter = 0;
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "make a 3 combo";
        while (comboCounter < 1 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // Counts only while the press is held. After counting, it waits for the next press
            // edge.
            if (isPressed && tempPath.Count >= 2) {
                ++comboCounter;
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                while (isPressed == wasPressed) {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        // There is no count test here. The loop ends only on a counted combo or with bossfightOn
        // or objJustText set, and no wait separates the loop test from this check, so those two
        // stop cases are rejected.
        if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[6] = true;
        }
    }

    /// <summary>
    /// Adds one for each path entry above 3 at every pass, once per press edge, and completes at 5.
    /// It sets playersObjectives[7] unless Designer is set. In Designer mode nothing is shown,
    /// because there is no DONE branch here.
    /// </summary>
    public IEnumerator objectiveRoutine117(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "match 4 dummies 5 times";
        int matchedNum = 0;
        int pathTempCount = 0;
        while (matchedNum < 5 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            pathTempCount = tempPath.Count;
            int i = 0;
            while (i < pathTempCount) {
                // Adds one for each path entry above 3. One move with several such entries can add
                // several counts.
                if ((int)tempPath[i] > 3) {
                    ++matchedNum;
                }
                i++;
            }
            yield return new WaitForSeconds(0.01f);

            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[7] = true;
        }
    }

    /// <summary>
    /// Completes when tempPath has two or more entries at a poll. The path is checked at once on
    /// entry and then once per press edge. It sets playersObjectives[8], or shows "DONE" in
    /// Designer mode.
    /// </summary>
    public IEnumerator objectiveRoutine118(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Get Monster Lable";
        bool flag = true;
        int start = 0;

        while (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempPath.Count >= 2) {
                flag = false;
            }
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[8] = true;
        } else if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Persistent bomb count toward 5 under the shared key "NumberOfBombs". It sets
    /// playersObjectives[9], or shows "DONE" in Designer mode. For example, a stored 3 and two
    /// passes with firstIsBomb set give 5 and end the loop.
    /// </summary>
    public IEnumerator objectiveRoutine119(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Try to Explode 5 bombs ";
        int numberOfBombs;
        if (!PlayerPrefs.HasKey("NumberOfBombs")) {
            numberOfBombs = 0;
        } else {
            numberOfBombs = PlayerPrefs.GetInt("NumberOfBombs");
        }
        // A stored total of 5 or more means the last run already finished, so the count restarts
        // from zero and is saved.
        if (numberOfBombs >= 5) {
            numberOfBombs = 0;
            PlayerPrefs.SetInt("NumberOfBombs", numberOfBombs);
        }

        while (numberOfBombs < 5 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // Counts once per press edge while the controller's firstIsBomb is set. The total is
            // saved without a player suffix.
            if (tempController.GetComponent<ControllerStoryMode>().firstIsBomb) {
                ++numberOfBombs;
            }
            tempController.GetComponent<ControllerStoryMode>().s = numberOfBombs.ToString();
            yield return new WaitForSeconds(0.01f);

            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            // Saved after the edge wait, so an increment made before the wait is stored only once
            // that edge arrives.
            PlayerPrefs.SetInt("NumberOfBombs", numberOfBombs);
        }
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && numberOfBombs >= 5 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[9] = true;
        } else if (numberOfBombs >= 5 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Counts passes where firstIsBomb is set, one per press edge, toward 2, and nothing is saved.
    /// It sets playersObjectives[10], or shows "DONE" in Designer mode.
    /// </summary>
    public IEnumerator objectiveRoutine210(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Explode 2 bombs ";
        int numberOfBombs = 0;

        while (numberOfBombs < 2 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            if (tempController.GetComponent<ControllerStoryMode>().firstIsBomb) {
                ++numberOfBombs;
            }
            yield return new WaitForSeconds(0.01f);

            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[10] = true;
        } else if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Single-game score above 10000, polled once per second, and it sets playersObjectives[11] or
    /// shows "DONE". The checks after the loop have no score test. The loop ends only on such a
    /// score or with bossfightOn or objJustText set, and both checks reject those last two.
    /// </summary>
    public IEnumerator objectiveRoutine211(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Reach Score 10000";

        // Finishes once Score is above 10000.
        while (tempController.GetComponent<ControllerStoryMode>().Score <= 10000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            yield return new WaitForSeconds(1);
        }
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[11] = true;
        } else if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Delta scheme toward a total above 500 under the key "score1" with no player suffix. It sets
    /// playersObjectives[12], or shows "DONE" in Designer mode.
    /// </summary>
    public IEnumerator objectiveRoutine122(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Get the total score 500 ";
        int score1 = 0;
        int pScore = 0;

        // PlayerPrefs.GetInt returns an int, so the null test is always false. A stored 0 and a
        // missing key both start from 0.
        if (PlayerPrefs.GetInt("score1").Equals(null) || PlayerPrefs.GetInt("score1") == 0) {
            pScore = 0;
        } else {
            pScore = PlayerPrefs.GetInt("score1");
        }

        // Also stops while the game is paused; the objective then completes only if the total is
        // above 500.
        while (pScore <= 500 && !tempController.GetComponent<ControllerStoryMode>().isPaused && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int score = tempController.GetComponent<ControllerStoryMode>().Score;
            pScore += score - score1;
            score1 = score;
            yield return new WaitForSeconds(0.5f);
            PlayerPrefs.SetInt("score1", pScore);
        }

        if (!tempController.GetComponent<ControllerStoryMode>().Designer && pScore > 500 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[12] = true;
        } else if (pScore > 500 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Timed like objectiveRoutine36, with a 20 s window that starts only if the game has not begun
    /// when the routine runs. It sets playersObjectives[13], or shows "DONE" in Designer mode.
    /// </summary>
    public IEnumerator objectiveRoutine213(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Get 1000 score in 20 seconds ";
        int score = tempController.GetComponent<ControllerStoryMode>().Score;
        bool scoreFlag = false;

        if (!tempController.GetComponent<ControllerStoryMode>().isStarted) {
            while (!tempController.GetComponent<ControllerStoryMode>().isStarted && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                yield return new WaitForSeconds(1);
            }

            while (passedTime < System.TimeSpan.FromSeconds(20) && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                showTimePassed();
                yield return new WaitForSeconds(1);
            }
            yield return new WaitForSeconds(0.01f);
            unshowTimePassed();
            if (tempController.GetComponent<ControllerStoryMode>().Score >= 1000 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
                scoreFlag = true;
            }
        }
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && scoreFlag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[13] = true;
        } else if (scoreFlag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Waits for this game's shuffleCounter to reach 3, polled once per second. Unlike
    /// objectiveRoutine13, it does not clear the counter first, so shuffles made before the routine
    /// started count. It sets playersObjectives[14], or shows "DONE".
    /// </summary>
    public IEnumerator objectiveRoutine214(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Shuffle 3 times in this session ";

        while (tempController.GetComponent<ControllerStoryMode>().shuffleCounter < 3 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            yield return new WaitForSeconds(1);
        }

        if (!tempController.GetComponent<ControllerStoryMode>().Designer && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[14] = true;
        } else if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Completes once the stored shuffle total reaches 20, checked once per second. It sets
    /// playersObjectives[15], or shows "DONE" in Designer mode.
    /// </summary>
    public IEnumerator objectiveRoutine215(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Shuffle 20 times ";

        // Reads a shuffle total stored by other code under "ShuffleCounter". This routine never
        // writes it.
        while (PlayerPrefs.GetInt("ShuffleCounter") < 20 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            yield return new WaitForSeconds(1);
        }

        if (!tempController.GetComponent<ControllerStoryMode>().Designer && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[15] = true;
        } else if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Passes if no green entry appears in tempArray before passedTime reaches 30 s, and it sets
    /// playersObjectives[16] or shows "DONE". It does not wait for the game to start. passedTime
    /// stays at 0 until then, so the window only counts down once Update begins timing.
    /// </summary>
    public IEnumerator objectiveRoutine216(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Select no green dummies in 30 seconds ";
        bool noGreenDummy = true;

        // The objective fails as soon as a green entry appears in tempArray within 30 s.
        while (passedTime < System.TimeSpan.FromSeconds(30) && noGreenDummy && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            showTimePassed();
            int i = 0;
            while (i < tempArray.Count) {
                if (((Color)tempArray[i]).Equals(new Color(0, 1, 0, 0))) {
                    noGreenDummy = false;
                }
                i++;
            }

            // Polls until a press edge or until time runs out, then the outer loop checks the
            // colours again.
            while (passedTime < System.TimeSpan.FromSeconds(30) && noGreenDummy) {
                // wasPressed is read again on each pass, so any change between two polls in a row
                // ends this wait.
                bool wasPressed = isPressed;
                yield return new WaitForSeconds(0.01f);
                if (isPressed != wasPressed) {
                    break;
                }
            }
        }
        // The timer is removed whether the window ran out or a green entry ended it early.
        unshowTimePassed();
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && noGreenDummy && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[16] = true;
        } else if (noGreenDummy && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Same goal as objectiveRoutine4, but with 1 s polls and a Designer branch. It sets
    /// playersObjectives[17], or shows "DONE".
    /// </summary>
    public IEnumerator objectiveRoutine217(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Reach Level 2";
        bool levelPassFlag = false;
        while (!levelPassFlag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // Done as soon as levelNum reaches 2.
            if (tempController.GetComponent<ControllerStoryMode>().levelNum >= 2) {
                levelPassFlag = true;
            } else {
                yield return new WaitForSeconds(1);
            }
        }
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && levelPassFlag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[17] = true;
        } else if (levelPassFlag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Adds the size of tempArray at each press edge toward 100 and saves nothing. The list is read
    /// before the edge wait, and s shows the total after the edge. It sets playersObjectives[18],
    /// or shows "DONE".
    /// </summary>
    public IEnumerator objectiveRoutine218(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Match 100 dummies";
        int num = 0;
        while (num < 100 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            num += tempArray.Count;
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            tempController.GetComponent<ControllerStoryMode>().s = num.ToString();
            yield return new WaitForSeconds(0.01f);
        }
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[18] = true;
        } else if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Red run across moves, as in objectiveRoutine17, ending at 10, with s showing the run after
    /// each scan. It sets playersObjectives[19], or shows "DONE" in Designer mode.
    /// </summary>
    public IEnumerator objectiveRoutine219(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Match 15 red without intruption";
        int redNum = 0;

        while (redNum < 10 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            int i = 0;
            while (i < tempArray.Count) {
                if (tempArray[i].Equals(new Color(1, 0, 0, 0))) {
                    ++redNum;
                } else {
                    redNum = 0;
                }
                i++;
            }
            tempController.GetComponent<ControllerStoryMode>().s = redNum.ToString();
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.01f);
        }
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[19] = true;
        } else if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Passes if tempArray never holds more than 3 entries at any 0.01 s poll before passedTime
    /// reaches 30 s. s shows "True" or "False" for the current state. It sets
    /// playersObjectives[20], or shows "DONE".
    /// </summary>
    public IEnumerator objectiveRoutine220(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Do not match more than 3 dummies";
        bool flag = true;

        while (passedTime < System.TimeSpan.FromSeconds(30) && flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            showTimePassed();
            // Fails if more than 3 entries are matched at once within 30 s. The check runs every
            // 0.01 s, not per press.
            if (tempArray.Count > 3) {
                flag = false;
            }
            tempController.GetComponent<ControllerStoryMode>().s = flag.ToString();
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(0.01f);
        unshowTimePassed();
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[20] = true;
        } else if (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Like objectiveRoutine220 but with a 40 s window that watches tempPath. The check runs once
    /// per press edge, not at every poll. It sets playersObjectives[21], or shows "DONE".
    /// </summary>
    public IEnumerator objectiveRoutine221(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Do not match more than two combos";
        bool flag = true;

        while (passedTime < System.TimeSpan.FromSeconds(40) && flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            showTimePassed();
            // Fails if a path ever has more than 2 entries within 40 s of passed time.
            if (tempPath.Count > 2) {
                flag = false;
            }
            flag.ToString();
            yield return new WaitForSeconds(0.01f);
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }
        yield return new WaitForSeconds(0.01f);
        unshowTimePassed();
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[21] = true;
        } else if (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Needs a path of more than 2 entries, so at least 3. With exactly 3 entries there are 3
    /// pairs, so every pair must differ for the count to reach 3. It sets playersObjectives[22], or
    /// shows "DONE" in Designer mode.
    /// </summary>
    public IEnumerator objectiveRoutine222(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Match Combo of Three different Colors";
        int numOfColors = 0;

        while (numOfColors < 3 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // Resets each pass. The nested loop counts pairs of path positions whose looked-up
            // entries differ. Three or more such pairs end the loop.
            numOfColors = 0;
            if (tempPath.Count > 2) {
                int i = 0;
                while (i < tempPath.Count) {
                    int j = i + 1;
                    while (j < tempPath.Count) {
                        if (!tempArray[(int)tempPath[i] * i].Equals(tempArray[(int)tempPath[j] * j])) {
                            ++numOfColors;
                        }
                        j++;
                    }
                    i++;
                }
            }
            yield return new WaitForSeconds(0.01f);
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[22] = true;
        } else if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Each pass looks up one tempArray entry for every tempPath position and needs two red or
    /// green hits in a single pass. It sets playersObjectives[23], or shows "DONE" in Designer
    /// mode.
    /// </summary>
    public IEnumerator objectiveRoutine223(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Match a combo consisting red and green dummies";
        int counter = 0;

        while (counter < 2 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // Resets each pass. Red and green hits are counted together, so any two such entries
            // end the loop.
            counter = 0;
            int i = 0;
            while (i < tempPath.Count) {
                if (tempArray[(int)tempPath[i] * i].Equals(new Color(1, 0, 0, 0))) {
                    ++counter;
                }
                if (tempArray[(int)tempPath[i] * i].Equals(new Color(0, 1, 0, 0))) {
                    ++counter;
                }
                i++;
            }
            yield return new WaitForSeconds(0.01f);
            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
        }
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[23] = true;
        } else if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Persistent combo count toward 15 under "NumberOfCombos". It adds one per press edge when the
    /// path has more than one entry. It sets playersObjectives[24], or shows "DONE".
    /// </summary>
    public IEnumerator objectiveRoutine224(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Match 15 combos overall";
        int numberOfCombos;
        if (PlayerPrefs.GetInt("NumberOfBombs").Equals(null)) {
            numberOfCombos = 0;
        } else {
            numberOfCombos = PlayerPrefs.GetInt("NumberOfCombos");
        }
        // A stored value of 15 or more restarts the combo count from zero.
        if (numberOfCombos >= 15) {
            numberOfCombos = 0;
            PlayerPrefs.SetInt("NumberOfCombos", numberOfCombos);
        }

        while (numberOfCombos < 15 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // Adds one per press edge whenever the path has more than one entry.
            if (tempPath.Count > 1) {
                ++numberOfCombos;
            }
            tempController.GetComponent<ControllerStoryMode>().s = numberOfCombos.ToString();
            yield return new WaitForSeconds(0.01f);

            bool wasPressed = isPressed;
            yield return new WaitForSeconds(0.01f);
            while (isPressed == wasPressed) {
                yield return new WaitForSeconds(0.01f);
            }
            PlayerPrefs.SetInt("NumberOfCombos", numberOfCombos);
        }
        // The loop ends only at 15 or more, or with bossfightOn or objJustText set, which both
        // checks reject. A passing check therefore always sees at least 15, whatever its lower
        // bound.
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && numberOfCombos > 5 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[24] = true;
        } else if (numberOfCombos >= 5 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Passes if at least one dead end happens before passedTime reaches 30 s, and adds each dead
    /// end to the shared "DeadEndCounter" total. It sets playersObjectives[25], the same slot
    /// objectiveRoutine25 writes, or shows "DONE".
    /// </summary>
    public IEnumerator objectiveRoutine225(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Reach DeadEnd within 30 Seconds";
        // Arms dead-end detection before the game starts, so the first dead end can clear the
        // flag.
        tempController.GetComponent<ControllerStoryMode>().deadEndCounterOn = true;
        bool flag = false;

        // This wait ends early on a boss fight or objJustText, yet the timed loop below still
        // runs. The checks at the end then reject the result.
        while (!tempController.GetComponent<ControllerStoryMode>().isStarted && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            yield return new WaitForSeconds(0.01f);
        }

        // This loop runs the full 30 s with no boss or text check.
        while (passedTime < System.TimeSpan.FromSeconds(30)) {
            showTimePassed();
            // The controller clears deadEndCounterOn when a dead end happens. The routine counts
            // it and then sets the flag again, so each dead end is counted only once.
            if (!tempController.GetComponent<ControllerStoryMode>().deadEndCounterOn) {
                flag = true;
                PlayerPrefs.SetInt("DeadEndCounter", (PlayerPrefs.GetInt("DeadEndCounter") + 1));
                tempController.GetComponent<ControllerStoryMode>().deadEndCounterOn = true;
            }
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(0.01f);
        unshowTimePassed();

        if (!tempController.GetComponent<ControllerStoryMode>().Designer && flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[25] = true;
        } else if (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Counts dead ends through the deadEndCounterOn handshake, polling every 0.5 s, and completes
    /// at 2. It sets playersObjectives[26], or shows "DONE" in Designer mode.
    /// </summary>
    public IEnumerator objectiveRoutine226(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Reach DeadEnd  two times";
        int DeadEndCounter = 0;
        tempController.GetComponent<ControllerStoryMode>().deadEndCounterOn = true;

        // This start wait tests nothing else, so the routine stays here until the game starts,
        // even during a boss fight.
        while (!tempController.GetComponent<ControllerStoryMode>().isStarted) {
            yield return new WaitForSeconds(0.01f);
        }

        while (DeadEndCounter < 2 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().s = DeadEndCounter.ToString();
            // This uses the same handshake as objectiveRoutine225: the flag is cleared by the
            // controller and set again here. The shared total is also increased for
            // objectiveRoutine115.
            if (!tempController.GetComponent<ControllerStoryMode>().deadEndCounterOn) {
                ++DeadEndCounter;
                PlayerPrefs.SetInt("DeadEndCounter", (PlayerPrefs.GetInt("DeadEndCounter") + 1));
                tempController.GetComponent<ControllerStoryMode>().deadEndCounterOn = true;
            }
            yield return new WaitForSeconds(0.5f);
        }
        if (!tempController.GetComponent<ControllerStoryMode>().Designer && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[26] = true;
        } else if (!bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Marks the objective as failed on a stuck board or on any shuffle in this game. s shows the
    /// current flag once per second.
    /// </summary>
    public IEnumerator objectiveRoutine227(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "No DeadEnd,No Shuffle,EndGame";
        bool flag = true;
        int shuffleNum = tempController.GetComponent<ControllerStoryMode>().shuffleCounter;

        while (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // When nothing is moving and the controller finds no available move, the board is
            // treated as stuck and the objective fails.
            if (tempController.GetComponent<ControllerStoryMode>().allDummiesNotMoving()) {
                // lookForAvailableMove is called only while allDummiesNotMoving reports true, and
                // a null result is taken to mean no move is left.
                GameObject temp = tempController.GetComponent<ControllerStoryMode>().lookForAvailableMove();
                if (temp == null) {
                    // The short wait comes before clearing the flag, so the loop test sees the
                    // failure on the next pass.
                    yield return new WaitForSeconds(0.01f);
                    flag = false;
                }
            }

            // Any shuffle this game fails the objective, no matter when it happened.
            if (tempController.GetComponent<ControllerStoryMode>().shuffleCounter > 0) {
                flag = false;
            }

            tempController.GetComponent<ControllerStoryMode>().s = flag.ToString();
            yield return new WaitForSeconds(1);
        }

        if (!tempController.GetComponent<ControllerStoryMode>().Designer && flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[27] = true;
        } else if (flag && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }

    /// <summary>
    /// Dead-end total toward 4 across games, kept under the shared key "DeadEndCounter". It sets
    /// playersObjectives[5], or shows "DONE" in Designer mode.
    /// </summary>
    public IEnumerator objectiveRoutine115(int textToSet) {
        tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = false;
        tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "Reach DeadEnd 4 times overall";
        // Setting the flag here drops any dead end the controller signalled before this routine
        // started.
        tempController.GetComponent<ControllerStoryMode>().deadEndCounterOn = true;
        int counter = 0;
        int shuffleNum = tempController.GetComponent<ControllerStoryMode>().shuffleCounter;
        int DeadEndCounter;
        if (!PlayerPrefs.HasKey("DeadEndCounter")) {
            DeadEndCounter = 0;
            PlayerPrefs.SetInt("DeadEndCounter", DeadEndCounter);
        } else {
            DeadEndCounter = PlayerPrefs.GetInt("DeadEndCounter");
        }
        // A stored total above 3 means this objective was already reached, so the overall count
        // restarts from zero.
        if (DeadEndCounter > 3) {
            DeadEndCounter = 0;
            PlayerPrefs.SetInt("DeadEndCounter", DeadEndCounter);
        }

        while (!tempController.GetComponent<ControllerStoryMode>().isStarted) {
            yield return new WaitForSeconds(0.01f);
        }

        while (DeadEndCounter < 4 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            // Re-reads the shared "DeadEndCounter" key on every poll. Dead ends recorded by
            // objectiveRoutine225 and objectiveRoutine226 under the same key therefore count here
            // too.
            DeadEndCounter = PlayerPrefs.GetInt("DeadEndCounter");
            tempController.GetComponent<ControllerStoryMode>().s = DeadEndCounter.ToString();
            // When several dead-end routines run at once, the first to poll after the controller
            // clears deadEndCounterOn records the dead end and sets the flag again. The others
            // then find it set and add nothing.
            if (!tempController.GetComponent<ControllerStoryMode>().deadEndCounterOn) {
                ++DeadEndCounter;
                PlayerPrefs.SetInt("DeadEndCounter", DeadEndCounter);
                tempController.GetComponent<ControllerStoryMode>().deadEndCounterOn = true;
            }
            yield return new WaitForSeconds(0.5f);
        }

        if (!tempController.GetComponent<ControllerStoryMode>().Designer && DeadEndCounter > 3 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            notificationBar.SendMessage("notify", tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet]);
            tempController.GetComponent<ControllerStoryMode>().objectivesState[textToSet] = true;
            tempController.GetComponent<ControllerStoryMode>().playersObjectives[5] = true;
        } else if (DeadEndCounter > 3 && !bossfightOn && !tempController.GetComponent<ControllerStoryMode>().objJustText[textToSet]) {
            tempController.GetComponent<ControllerStoryMode>().objectiveNames[textToSet] = "DONE";
        }
    }
}
