/*
 * Signs a player in to a remote game service and uploads their lightning-mode high score.
 * Credentials are loaded from PlayerPrefs under keys suffixed with the current player number, or
 * typed on the touch-screen keyboard. Start signs in automatically when saved credentials exist.
 * SignIn sends a GET request with the MD5 of the password; on status 200 it saves the credentials
 * and the extracted user id, then calls PostScore. PostScore posts a JSON score and, on success,
 * opens the portal login page and loads scene 1. Update hit-tests a touch or click when it is
 * released, re-subscribes the text-field buttons and mirrors keyboard text into the text meshes.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System;  

public class Leaderboard : MonoBehaviour {
    public GameObject userTextMesh;
    public GameObject passTextMesh;
    public GameObject logTextMesh;
    /// <summary>
    /// UserName and Password hold the current entry; SignIn refuses to send a request if either is
    /// empty.
    /// </summary>
    public string UserName = string.Empty;
    public string Password = string.Empty;
    public tk2dButton usernameTextButton;
    public tk2dButton passwordTextButton;
    public tk2dButton loginButton;
    public tk2dButton skipButton;
    public tk2dButton signuppButton;
    /// <summary>
    /// Opened by the username or password delegate; Update reads its text for as long as it is
    /// active.
    /// </summary>
    public TouchScreenKeyboard keyboard = null;
    /// <summary>
    /// While this is true, no second keyboard can be opened; Update clears it once the current
    /// keyboard becomes inactive.
    /// </summary>
    public bool keyboardOn = false;
    private RaycastHit touchHit;
    Vector3 touchpoint;
    /// <summary>
    /// Set while a touch or the left mouse button is down, and cleared on release when the hit test
    /// runs.
    /// </summary>
    private bool hasBeenPressed = false;
	/// <summary>
	/// Selects which field Update writes the keyboard text into.
	/// </summary>
	bool keyboardIsForUserName;
    public string input = string.Empty;
    /// <summary>
    /// Static, so the id extracted at sign-in is shared by every instance.
    /// </summary>
    private static string user_id = string.Empty;
    private static string game_id = "<GAME_ID>";
    void Awake() {
        // Same sizing as the other menus, but with a floor of 1.46; for example, 1024x768 gives
        // 1.33, which is raised to 1.46.
        float size = (float)Screen.height / Screen.width;
        if (size < 1.46f)
            size = 1.46f;

        Camera.mainCamera.orthographicSize = size;
    }
	// Use this for initialization
	void Start () {
		// GetInt returns 0 when "PlayersNumber" is missing, so keys become "username0"; player 2
		// uses "username2" and "password2".
		if(PlayerPrefs.HasKey("username"+PlayerPrefs.GetInt("PlayersNumber").ToString())){
			UserName = PlayerPrefs.GetString("username"+PlayerPrefs.GetInt("PlayersNumber").ToString());
			Password = PlayerPrefs.GetString("password"+PlayerPrefs.GetInt("PlayersNumber").ToString());
			userTextMesh.GetComponent<TextMesh>().text = UserName;
			// The password is displayed as one asterisk per character.
			passTextMesh.GetComponent<TextMesh>().text = new string('*', Password.Length);
			SignIn();
		}
	}
    private void SignIn()
    {
        // With an empty field, only a prompt is shown and no request is sent.
        if (UserName.Equals(string.Empty) || Password.Equals(string.Empty))
        {
            logTextMesh.GetComponent<TextMesh>().text = "Please enter your username and password.";
        }
        else
        {
	        // The password travels only as its MD5 hex digest; the username is escaped so that
	        // characters such as spaces or & cannot break the query string.
	        string url = "http://gamecenter.example/users?HashPassword="+MD5Hash(Password)+"&Username="+Uri.EscapeDataString(UserName)+"";
            HTTP.Request theRequest = new HTTP.Request("get", url);
            theRequest.protocol = "HTTP/1.1";
            theRequest.AddHeader("Host", "gamecenter.example");
            theRequest.AddHeader("User-Agent", "TwentyQ/1.0 CFNetwork/548.0.3 Darwin/12.0.0");
            theRequest.AddHeader("Content-Type", "application/json; charset=utf-8");
            theRequest.AddHeader("Authorization", "Basic <BASIC_AUTH_CREDENTIALS>");
            theRequest.AddHeader("Accept-Language", "en-us");
            theRequest.AddHeader("Accept-Encoding", "gzip, deflate");
            theRequest.AddHeader("Connection", "keep-alive");
            theRequest.AddHeader("Proxy-Connection", "keep-alive");
            Debug.Log("send signin request");
            // The loop polls isDone, so SignIn does not return until the request has finished.
            theRequest.Send();
            while (!theRequest.isDone)
            {
                Debug.Log("Waiting for response ....");
            }
            Debug.Log("Response Recieved !!!!!!");
            // A null response is treated as a connection failure; the non-null branch below
            // handles the status codes.
            if (theRequest.response == null)
            {
                logTextMesh.GetComponent<TextMesh>().text = "Check your Internet connection and try again.";
                Debug.Log("Some Connection Error has happened");
            }
            if (theRequest.response != null)
            {
                // Any status other than 200 is reported as wrong credentials.
                if (theRequest.response.status != 200)
                {
                    logTextMesh.GetComponent<TextMesh>().text = "The username or password is incorrect.";

                    Debug.Log("SignIn Failed!!");
                }
                else {
					
                    // Credentials are saved only after a successful sign-in, so Start can sign in
                    // automatically next time.
                    PlayerPrefs.SetString("username"+PlayerPrefs.GetInt("PlayersNumber").ToString(), UserName);
                    PlayerPrefs.SetString("password"+PlayerPrefs.GetInt("PlayersNumber").ToString(), Password);
                    // This must come before PostScore, which reads the user id back from
                    // PlayerPrefs.
                    user_id = Extract_UserID(theRequest.response.Text);
                    PlayerPrefs.SetString("user_id"+PlayerPrefs.GetInt("PlayersNumber").ToString(), user_id);
                    PostScore();
                }
            }
        }
    }
    /// <summary>
    /// Takes the text after the last colon and drops its final two characters; for example,
    /// "a:b:123xy" yields "123". With no colon, the whole string is used, and a remainder shorter
    /// than two characters yields an empty string.
    /// </summary>
    private string Extract_UserID(string signin_response)
    {
        string[] parts = signin_response.Split(':');
        string lastPart = parts[parts.Length - 1];
        string uid=string.Empty;
        if (lastPart.Length >= 2)
            uid = lastPart.Substring(0, lastPart.Length - 2);
        Debug.Log("Extracted UserID:" + uid);
        return uid;
    }
    /// <summary>
    /// Hashes the ASCII bytes of the text and writes each byte as two lowercase hex digits, giving
    /// 32 characters. ASCIIEncoding turns non-ASCII characters into '?' before hashing.
    /// </summary>
    public string MD5Hash(string text)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        md5.ComputeHash(ASCIIEncoding.ASCII.GetBytes(text));
        byte[] result = md5.Hash;
        StringBuilder strBuilder = new StringBuilder();
        for (int i = 0; i < result.Length; i++)
        {
            strBuilder.Append(result[i].ToString("x2"));
        }
        return strBuilder.ToString();
    }
    private void PostScore()
    {
        string url = "http://gamecenter.example/games";
        HTTP.Request theRequest = new HTTP.Request("post", url);
        theRequest.protocol = "HTTP/1.1";
        theRequest.AddHeader("Host", "gamecenter.example");
        theRequest.AddHeader("User-Agent", "TwentyQ/1.0 CFNetwork/548.0.3 Darwin/12.0.0");
        theRequest.AddHeader("Content-Type", "application/json; charset=utf-8");
        theRequest.AddHeader("Authorization", "Basic <BASIC_AUTH_CREDENTIALS>");
        theRequest.AddHeader("Accept-Language", "en-us");
        theRequest.AddHeader("Accept-Encoding", "gzip, deflate");
        theRequest.AddHeader("Connection", "keep-alive");
        Debug.Log("send ScorePost request");
		// UserId is inserted unquoted, while Score and GameId are quoted strings; with user id 7
		// and high score 350 the payload starts {"UserId":7,"Score":"350". A missing high-score
		// key gives 0.
		string score = "{\"UserId\":" + PlayerPrefs.GetString("user_id"+PlayerPrefs.GetInt("PlayersNumber").ToString()) + ",\"Score\":\"" + PlayerPrefs.GetInt("LightningModeHighScore"+PlayerPrefs.GetInt("PlayersNumber").ToString()) + "\",\"GameId\":\"" + game_id + "\"}";
        Debug.Log("Payload:" + score);
        theRequest.bytes = ASCIIEncoding.ASCII.GetBytes(score);
        theRequest.Send();
        while (!theRequest.isDone)
        {
            Debug.Log("Waiting for response ....");
        }
        Debug.Log("Response Recieved !!!!!!");
        if (theRequest.response == null)
        {
            logTextMesh.GetComponent<TextMesh>().text = "Check your Internet connection and try again.";
            return;
        }
        Debug.Log(theRequest.response.status);
        // Both 200 and 201 count as a successful upload.
        if (theRequest.response.status != 200 && theRequest.response.status != 201 )
        {
            logTextMesh.GetComponent<TextMesh>().text = "There's an error, please try again.";
        }
        else
        {
            logTextMesh.GetComponent<TextMesh>().text = "Your scores uploaded seccessfully.";
            // On success, the portal page opens externally and the game returns to scene 1.
            Application.OpenURL("http://portal.example/Account/Login");
            Application.LoadLevel(1);
        }
    }
    /// <summary>
    /// Casts a line along z from -100 to 100 through the release point and compares the first
    /// object hit with the login, skip and sign-up buttons.
    /// </summary>
    private void TouchPos(Vector3 touchpoint)
    {
        if (Physics.Linecast(new Vector3(touchpoint.x, touchpoint.y, -100), new Vector3(touchpoint.x, touchpoint.y, 100), out touchHit))
        {
            Debug.Log(touchHit.transform.gameObject.name);
            if (touchHit.transform.gameObject.Equals(loginButton.gameObject))
            {
                SignIn();
            }
            else if (touchHit.transform.gameObject.Equals(skipButton.gameObject))
            {
                Application.LoadLevel(1);
            }
            else if (touchHit.transform.gameObject.Equals(signuppButton.gameObject))
            {
                Application.OpenURL("http://portal.example/subscription");
            }

        }
    }
    void Update() {
        if (Input.touchCount > 0)
        {
            hasBeenPressed = true;
            // Only the first touch is read; if the mouse button is also held, its position
            // overwrites the touch point.
            touchpoint = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
        }
        if (Input.GetMouseButton(0))
        {
            hasBeenPressed = true;
            touchpoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        // Acts on release: the last recorded point is hit-tested once, after all touches and the
        // mouse button are up.
        if (Input.touchCount == 0 && Input.GetMouseButton(0) == false && hasBeenPressed == true)
        {
            hasBeenPressed = false;
            TouchPos(touchpoint);
        }
        
        // Removing before adding keeps a single subscription even though this runs every frame.
        usernameTextButton.ButtonPressedEvent -= usernameDelegate;
        usernameTextButton.ButtonPressedEvent += usernameDelegate;
        passwordTextButton.ButtonPressedEvent -= passwordDelegate;
        passwordTextButton.ButtonPressedEvent += passwordDelegate;

        if (keyboard != null)
        {
            // While the keyboard is active, its text is copied every frame; once it closes,
            // keyboardOn is cleared so the next tap can open a new keyboard.
            if (keyboard.active == true)
            {
                input = keyboard.text;
				
                if (keyboardIsForUserName == true)
                {
					
                    userTextMesh.GetComponent<TextMesh>().text = input;
                    UserName = input;
                }
                else
                {
                    string passText = string.Empty;
                    for (int i = 0; i < input.Length; i++)
                        passText = passText + "*";
                    passTextMesh.GetComponent<TextMesh>().text = passText;
                    Password = input;
                }
            }
            else
            {
                keyboardOn = false;
            }
        }
    }
    private void usernameDelegate(tk2dButton source) {
        if (keyboardOn==false)
        {
            keyboardOn = true;
			keyboardIsForUserName = true;
			// The keyboard is prefilled with the displayed username; the password delegate
			// prefills from Password instead, because that text mesh shows only asterisks.
			input = userTextMesh.GetComponent<TextMesh>().text;
			keyboard = TouchScreenKeyboard.Open(input, TouchScreenKeyboardType.URL);
        }
    }
	
	private void passwordDelegate(tk2dButton source)
	{
        if (keyboardOn == false)
        {
            keyboardOn = true;
			keyboardIsForUserName = false;
			input = Password;
			// The extra arguments turn autocorrection and multiline off and secure entry on, so
			// the keyboard masks what is typed.
			keyboard = TouchScreenKeyboard.Open(input, TouchScreenKeyboardType.URL, false, false, true);
        }
    }
    private void loginDelegate(tk2dButton source) {
        SignIn();
    }
}
