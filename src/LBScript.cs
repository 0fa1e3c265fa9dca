using UnityEngine;
/// <summary>
/// Declares login screen references only; Start and Update do nothing.
/// </summary>
public class LBScript : MonoBehaviour {
    public tk2dButton usernameTextButton;
    public tk2dButton passwordTextButton;
    public tk2dButton loginButton;
    public tk2dButton skipButton;
    public tk2dButton signuppButton;
    public TouchScreenKeyboard keyboard = null;
    public bool keyboardOn = false;
    public string input = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
