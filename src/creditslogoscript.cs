/*
 * Makes the sprite visible when fadeIn is sent, raising alpha by 0.1 every 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class creditslogoscript : MonoBehaviour {
	

	void Start () {
	
	}
	
	void Update () {

	}
	
	IEnumerator  fadeIn ()
	{
		while (gameObject.GetComponent<tk2dSprite> ().color.a<1) {
			gameObject.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, gameObject.GetComponent<tk2dSprite> ().color.a + 0.1f);
			yield return new WaitForSeconds(0.1f);
		}
		// Float steps can pass 1, so alpha is set to exactly 1 at the end.
		gameObject.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);

	}
}
