/*
 * Sizes the orthographic camera from the screen's aspect ratio and returns to scene 1 when the
 * back button is pressed.
 */
using UnityEngine;
public class CreditsScript : MonoBehaviour {
    public tk2dButton backButton;

	void Awake() {
        // The height-to-width ratio has a floor of 1.43, so 1024x768 (1.33) is raised to 1.43.
        float size = (float)Screen.height / Screen.width;
        if (size < 1.43f)
            size = 1.43f;

        Camera.mainCamera.orthographicSize = size;
    }
	void Start () {
    }
    void Update() {
        // Update runs every frame, so the handler is removed before it is added to keep exactly
        // one subscription.
        backButton.ButtonPressedEvent -= backButtonDelegate;
        backButton.ButtonPressedEvent += backButtonDelegate;
    }
    public void backButtonDelegate(tk2dButton source)
    {
        if (!Application.isLoadingLevel)
        {
            Application.LoadLevel(1);
        }
    }
}
