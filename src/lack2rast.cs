/*
 * After 0.7 s, slides horizontally to x 0.8876 over 0.5 s, keeping its y and z.
 */
using UnityEngine;
using System.Collections;

public class lack2rast : MonoBehaviour
{
	IEnumerator Start ()
	{
		yield return new WaitForSeconds(.7f);
		iTween.MoveTo(gameObject,new Vector3(0.8876f,gameObject.transform.position.y,gameObject.transform.position.z),0.5f);
		yield return new WaitForSeconds(.5f);
	}

	void Update ()
	{

	}
}
