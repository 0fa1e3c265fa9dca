/*
 * Scrolls the credits upward by 0.004 per wait until y reaches 3.04, then sends fadeIn to the
 * logo.
 */
using UnityEngine;
using System.Collections;

public class creditsNameScript : MonoBehaviour {
	public GameObject logo;
	
IEnumerator  Start (){
		// The integer Range gives 0 or 1, so the first child's sprite is hidden half the time.
		if(Random.Range(0,2)==1) {
			gameObject.transform.GetChild (0).gameObject.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0); 
		}
		while(gameObject.transform.position.y<3.04f) {
			gameObject.transform.position= new Vector3(gameObject.transform.position.x,gameObject.transform.position.y+0.004f,gameObject.transform.position.z);
			yield return new WaitForSeconds(0.001f);
		}
		logo.SendMessage("fadeIn");
	}
	

	void Update () {
			
	}
}
