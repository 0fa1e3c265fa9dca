using UnityEngine;
using System.Collections;

public class AsaRotator : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		while (true) {
			// Each tween lasts 6s but is restarted every 2s, so rotations never finish and stay
			// eased mid-turn.
			iTween.RotateTo(this.gameObject, new Vector3(0f, 0f, 20f), 6f);
			yield return new WaitForSeconds(2f);
			iTween.RotateTo(this.gameObject, new Vector3(0f, 0f, -20f), 6f);
			yield return new WaitForSeconds(2f);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
