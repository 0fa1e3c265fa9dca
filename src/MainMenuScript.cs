/*
 * Runs the main menu. A swipe across letter and "dummy" objects picks a game mode, buttons open
 * the reset, credits and leaderboard scenes, and a toggle pauses or resumes all audio. While input
 * is held, TouchPos casts a line each frame and Coditions highlights and collects the objects hit.
 * On release, Update loads a mode when every collected object belongs to that mode, clears the
 * selection flags, sends finger hints and empties the list. FixedUpdate sends an idle "Story"
 * hint, and the sound setting persists in the "music" pref.
 */
using UnityEngine;
using System.Collections;
using System;

public class MainMenuScript : MonoBehaviour
{

    public GameObject entrance_sound;
    public GameObject music;
    /// <summary>
    /// True while a touch or the left mouse button is held; the release branch in Update runs once
    /// when input stops.
    /// </summary>
    private bool isPressed = false;
    public tk2dButton resetButton;
    public tk2dButton creditsButton;
    public tk2dButton leaderboardButton;
    public tk2dButton musicButton;
    public tk2dButton muteButton;
    public GameObject Story;
    public GameObject Lightning;
    public GameObject TimeTrial;
    public GameObject Blue;
    public GameObject Red;
    public GameObject Green;
    public GameObject Finger;
    /// <summary>
    /// Objects hit during the current swipe, with no duplicates; the list is cleared on release.
    /// </summary>
    private ArrayList objects = new ArrayList();
    /// <summary>
    /// Time of the last release or idle hint; FixedUpdate measures idle time from here.
    /// </summary>
    private DateTime lastTouch;
    private TimeSpan dif;
    Vector3 touchpoint;
    private RaycastHit touchHit;
    /// <summary>
    /// The last object handled by Coditions, so that resting on one object does not resend its
    /// highlight messages every frame.
    /// </summary>
    private GameObject previousHit;
    /// <summary>
    /// Each flag lets its toggle handler act once; Update clears the opposite flag after the mute
    /// state flips.
    /// </summary>
    public bool musicButtonPressed = false;
    public bool muteButtonPressed = false;

    void Awake() {
        // Height-to-width ratio with a floor of 1.46; for example, 1024x768 (1.33) becomes 1.46.
        float size = (float)Screen.height / Screen.width;
        if (size < 1.46f)
            size = 1.46f;

        Camera.mainCamera.orthographicSize = size;
    }
	
	void Start()
	{
        if (PlayerPrefs.HasKey("music"))
        {
			
            // A value of 0 means muted: the listener is paused, the volume set to 0 and child 0 of
            // the music button shown. Update uses that child's state to decide which handler is
            // live.
            if (PlayerPrefs.GetInt("music") == 0)
            {
				
                AudioListener.pause = true;
                musicButton.gameObject.transform.GetChild(0).gameObject.active = true;
                AudioListener.volume=0;
            }
            else
            {
                AudioListener.pause = false;
                musicButton.gameObject.transform.GetChild(0).gameObject.active = false;
                AudioListener.volume = 1;
            }
        }
        else
        {
            // On first run, the default is sound on, and it is saved as 1.
            PlayerPrefs.SetInt("music", 1);
            AudioListener.pause = false;
            musicButton.gameObject.transform.GetChild(0).gameObject.active = false;
            AudioListener.volume = 1;
        }
        lastTouch = System.DateTime.Now;
    }
    private void FixedUpdate()
    {
        // TimeSpan.Seconds is the 0–59 seconds component of the span. Because lastTouch is reset
        // each time, the hint repeats about every six seconds while nothing is held.
        if ((System.DateTime.Now - lastTouch).Seconds > 5 && isPressed == false)
        {
            Finger.SendMessage("Story");
            lastTouch = System.DateTime.Now;
        }
    }
    void Update()
    {
        // On Android the back key arrives as Escape, which quits the app.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
        // Removing before adding keeps one subscription per button even though this runs every
        // frame.
        resetButton.ButtonPressedEvent -= resetButtonDelegate;
        resetButton.ButtonPressedEvent += resetButtonDelegate;
        creditsButton.ButtonPressedEvent -= creditsButtonDelegate;
        creditsButton.ButtonPressedEvent += creditsButtonDelegate;
        leaderboardButton.ButtonPressedEvent -= leaderboardButtonDelegate;
        leaderboardButton.ButtonPressedEvent += leaderboardButtonDelegate;
		
        // If child 0 is hidden (sound on), the music button mutes; if it is shown, the child's own
        // button unmutes. In each case the other handler's guard flag is cleared so the next press
        // works.
        if (musicButton.transform.GetChild(0).gameObject.active == false)
        {
            muteButtonPressed = false;
            musicButton.ButtonPressedEvent -= ButtonSFXHandlerDelegate;
            musicButton.ButtonPressedEvent += ButtonSFXHandlerDelegate;
        }
        else
        {
            musicButtonPressed = false;
            musicButton.transform.GetChild(0).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= ButtonMuteHandlerDelegate;
            musicButton.transform.GetChild(0).gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += ButtonMuteHandlerDelegate;
        }
        // Touch and mouse input both hit-test every frame while held, so a drag collects every
        // object it crosses.
        if (Input.touchCount > 0)
        {
            TouchPos();
            isPressed = true;
            
        }
        else if (Input.GetMouseButton(0))
        {
            TouchPos();
            isPressed = true;
        }
        else {

            if (isPressed == true)
            {
                //story selected
                bool testStory = true;
                // The result is true only if every collected object is parented to Story. An empty
                // list also passes, which is why a count of at least 3 is required; Lightning
                // needs only 2.
                for (int i = 0; i < objects.Count; i++)
                {
                    if ((objects[i] as GameObject).transform.parent.Equals(Story.transform))
                        testStory = testStory && true;
                    else
                        testStory = false;
                }
                if (testStory == true && objects.Count >= 3)//story mode
                {
                    // Without a "firstTime" key, the mode number (4, 5 or 6) is stored and scene 2
                    // loads. Otherwise the music stops, the entrance sound plays and the mode's
                    // scene loads.
                    if(!PlayerPrefs.HasKey("firstTime")){

                        PlayerPrefs.SetInt("mode", 4);
                        Application.LoadLevel(2);
                    }
                    else{
                    music.GetComponent<AudioSource>().Stop();
                    entrance_sound.GetComponent<AudioSource>().Play();
                    Application.LoadLevel(4);
                    }
                }
                bool testTimeTrial = true;
                for (int i = 0; i < objects.Count; i++)
                {
                    if ((objects[i] as GameObject).transform.parent.Equals(TimeTrial.transform))
                        testTimeTrial = testTimeTrial && true;
                    else
                        testTimeTrial = false;
                }
                if (testTimeTrial == true && objects.Count >= 3)
                {
                    if (!PlayerPrefs.HasKey("firstTime"))
                    {

                        PlayerPrefs.SetInt("mode", 5);
                        Application.LoadLevel(2);
                    }
                    else {
                        music.GetComponent<AudioSource>().Stop();
                        entrance_sound.GetComponent<AudioSource>().Play();
                        Application.LoadLevel(5);
                    }
                }
                bool testLightning = true;
                for (int i = 0; i < objects.Count; i++)
                {
                    if ((objects[i] as GameObject).transform.parent.Equals(Lightning.transform))
                        testLightning = testLightning && true;
                    else
                        testLightning = false;
                }
                //lightning state
                if (testLightning == true && objects.Count >= 2)
                {
                    if (!PlayerPrefs.HasKey("firstTime"))
                    {

                        PlayerPrefs.SetInt("mode", 6);
                        Application.LoadLevel(2);
                    }
                    else {
                        music.GetComponent<AudioSource>().Stop();
                        entrance_sound.GetComponent<AudioSource>().Play();
                        Application.LoadLevel(6);
                    }
                }
                // Cleared so that the next swipe can begin on the same object again.
                previousHit = null;
                // Resets the selection flag on each collected object, through colorID for dummies
                // and lettersScript for letters.
                for (int i = 0; i < objects.Count; i++)
                {
                    if ((objects[i] as GameObject).tag.Equals("dummy"))
                    {
                       (objects[i] as GameObject).GetComponent<colorID>().isSelected = false;

                    }
                    else if ((objects[i] as GameObject).tag.Equals("letter"))
                    {

                        (objects[i] as GameObject).GetComponent<lettersScript>().isSelected = false;
                    }
                }
                //finger hint
                bool testFinger;
                testFinger = true;
                // A swipe made only of Story letters and/or Blue sends "Story" to Finger; the next
                // two loops pair TimeTrial with Red and Lightning with Green. Each check needs at
                // least one object.
                for (int i = 0; i < objects.Count; i++)
                {
                    if (((GameObject)objects[i]).transform.parent.Equals(Story.transform)
                        || ((GameObject)objects[i]).Equals(Blue))
                        testFinger = testFinger && true;
                    else
                        testFinger = false;
                }
                if (objects.Count > 0 && testFinger == true)
                    Finger.SendMessage("Story");

                testFinger = true;
                for (int i = 0; i < objects.Count; i++)
                {
                    if (((GameObject)objects[i]).transform.parent.Equals(TimeTrial.transform)
                        || ((GameObject)objects[i]).Equals(Red))
                        testFinger = testFinger && true;
                    else
                        testFinger = false;
                }
                if (objects.Count > 0 && testFinger == true)
                    Finger.SendMessage("Timetrial");

                testFinger = true;
                for (int i = 0; i < objects.Count; i++)
                {
                    if (((GameObject)objects[i]).transform.parent.Equals(Lightning.transform)
                       || ((GameObject)objects[i]).Equals(Green))
                        testFinger = testFinger && true;
                    else
                        testFinger = false;
                }
                if (objects.Count > 0 && testFinger == true)
                    Finger.SendMessage("Lightning");


                // Ends the swipe and restarts the idle-hint timer.
                objects.Clear();
                isPressed = false;
                lastTouch = System.DateTime.Now;
            }
        }
    }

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
        // Casts from the touch's world point forward to z 10, and only the first object hit is
        // considered.
        if (Physics.Linecast(touchpoint, new Vector3(touchpoint.x,touchpoint.y,10), out touchHit))
        {
            Coditions(touchHit.transform.gameObject);
            
        }

    }
    private void Coditions(GameObject hit)
    {
        // Repeated hits on the same object are skipped. An object tagged neither letter nor dummy
        // still becomes previousHit but is not collected.
        if (previousHit == null || !previousHit.Equals(hit))
        {
            if(hit.tag.Equals("letter"))
            {
                hit.SendMessage("highlightOn");
                if(!objects.Contains(hit))
                objects.Add(hit);
            }
            else if(hit.tag.Equals("dummy"))
            {
                hit.SendMessage("highlightOn");
                hit.SendMessage("highlightAnimation");
                if (!objects.Contains(hit))
                    objects.Add(hit);
            }
            previousHit = hit;
        }
    }
    
	/// <summary>
	/// The scene buttons do nothing while a level is already loading, so repeated presses do not
	/// queue several loads.
	/// </summary>
	private void resetButtonDelegate(tk2dButton source)
	{
        if (!Application.isLoadingLevel)
        {
            Application.LoadLevel(2);
        }
	}
    private void leaderboardButtonDelegate(tk2dButton source)
    {
        if (!Application.isLoadingLevel)
        {
            Application.LoadLevel(8);
        }
    }

    private void creditsButtonDelegate(tk2dButton source)
    {
        if (!Application.isLoadingLevel)
        {
            Application.LoadLevel(7);
        }
    }

    /// <summary>
    /// Mutes the sound, shows the overlay child and saves 0; musicButtonPressed blocks repeats
    /// until Update clears it after the state has flipped.
    /// </summary>
    private void ButtonSFXHandlerDelegate(tk2dButton source)
    {
        if (!musicButtonPressed)
        {
            musicButtonPressed = true;
            AudioListener.pause = true;
            AudioListener.volume=0;
            musicButton.transform.GetChild(0).gameObject.active = true;
            PlayerPrefs.SetInt("music", 0);
        }

    }
    /// <summary>
    /// The reverse of the mute handler: resumes audio at volume 1, hides the overlay child and
    /// saves 1.
    /// </summary>
    private void ButtonMuteHandlerDelegate(tk2dButton source)
    {
        if (!muteButtonPressed)
        {
            muteButtonPressed = true;
            AudioListener.pause = false;
            AudioListener.volume = 1;
            musicButton.transform.GetChild(0).gameObject.active = false;
            PlayerPrefs.SetInt("music", 1);
        }

    }
}
