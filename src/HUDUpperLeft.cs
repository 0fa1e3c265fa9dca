using UnityEngine;

public class HUDUpperLeft : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Anchored near the left edge, 2% above the top edge.
        Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 70f, Screen.height*1.02f, 0));
        position.z = 0;
        transform.position = position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
