using UnityEngine;

public class HUDButtonRight : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Anchored 1% past the right edge, one fifteenth of the height up.
        Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*1.01f, Screen.height / 15f, 0));
        position.z = 5;
        transform.position = position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
