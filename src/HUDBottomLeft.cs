/*
 * Places the object 1/50 of the screen width from the left, just below the bottom edge, at z 0.
 */
using UnityEngine;

public class HUDBottomLeft : MonoBehaviour
{
	void Start () {
        Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/50f, -10, 0));
        position.z = 0;
        transform.position = position;
	}
	void Update () {
	}
}
