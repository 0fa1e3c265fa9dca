using UnityEngine;

public class HUDButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Horizontally centered, one thirteenth of the screen height up from the bottom.
        Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height / 13f, 0));
        position.z = 0;
        transform.position = position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
