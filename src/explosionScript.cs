/*
 * Holds the sprite for 0.4 s, then lowers alpha by 0.1 every 0.03 s while keeping its RGB. From
 * alpha 1 this takes about ten steps before the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class explosionScript : MonoBehaviour {

	
	
	IEnumerator  Start ()
	{
		yield return new WaitForSeconds(.4f);
		while(gameObject.GetComponent<tk2dSprite>().color.a>0) {
			gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r,gameObject.GetComponent<tk2dSprite>().color.g,gameObject.GetComponent<tk2dSprite>().color.b,gameObject.GetComponent<tk2dSprite>().color.a-0.1f);
			yield return new WaitForSeconds(0.03f);
		}
		Destroy(gameObject);
	}

	void Update () {

	}
}
