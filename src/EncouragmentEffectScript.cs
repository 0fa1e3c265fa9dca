/*
 * Grows the object to unit scale, then shrinks it almost to nothing and destroys it; each tween
 * takes 0.3 s and is followed by a 0.4 s wait.
 */
using UnityEngine;
using System.Collections;

public class EncouragmentEffectScript : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
        iTween.ScaleTo(gameObject, new Vector3(1, 1, 1), 0.3f);
        yield return new WaitForSeconds(0.4f);
        iTween.ScaleTo(gameObject, new Vector3(.01f, 0.01f,0.01f), 0.3f);
        yield return new WaitForSeconds(.4f);
        Destroy(gameObject);
	}
    void Update() { }
}
