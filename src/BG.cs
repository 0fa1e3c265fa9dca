/*
 * Moves this object up by speed each physics step and returns it to its start once its first child
 * reaches world y zero.
 */
using UnityEngine;

public class BG : MonoBehaviour {

	public float speed;

	private Vector3 firstPlace;

	// Use this for initialization
	void Start () {
		firstPlace = transform.position;
	}

	void FixedUpdate () {
		transform.position = new Vector3(transform.position.x, transform.position.y + speed, transform.position.z);
	
		// Needs at least one child, or GetChild(0) throws.
		if (transform.GetChild(0).position.y >= 0) {
			transform.position = firstPlace;
		}

	}
}
