using UnityEngine;

public class TopHUD : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Anchors the bar at 55% of screen width on the top edge; z = -7 keeps it in front of
		// nearer sprites.
		Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(1.1f*Screen.width / 2, Screen.height, 0.0f));
		pos.z = -7;
		transform.position = pos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
