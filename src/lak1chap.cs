/*
 * After 1.1 s, slides vertically to y -1.25 over 0.5 s, keeping its x and z.
 */
using UnityEngine;
using System.Collections;

public class lak1chap : MonoBehaviour {
	
	IEnumerator Start ()
	{
		yield return new WaitForSeconds(1.1f);
		iTween.MoveTo(gameObject,new Vector3(gameObject.transform.position.x,-1.25f,gameObject.transform.position.z),0.5f);
		yield return new WaitForSeconds(.5f);
	}

	void Update ()
	{

	}
}
