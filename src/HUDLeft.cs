using UnityEngine;

public class HUDLeft : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // Only x comes from the screen; the y already set in the scene is kept.
        Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / (70f), 0, 0));
        position.z = 0;
        position.y = gameObject.transform.position.y;
        transform.position = position;
	}
	void Start()
    {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
