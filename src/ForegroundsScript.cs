using UnityEngine;

public class ForegroundsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Stretches only the height by the camera's orthographic size.
        Vector3 myScale = new Vector3(transform.localScale.x,transform.localScale.y*Camera.main.orthographicSize,1);
        transform.localScale = myScale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
