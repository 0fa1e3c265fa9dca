/*
 * Grows the object from 0.01 scale to its set scale over 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class popUpScript : MonoBehaviour
{
		
		IEnumerator Start()
		{
			iTween.ScaleFrom(gameObject,new Vector3(.01f,.01f,.01f),.5f);
			yield return new WaitForSeconds(.5f);
		}

		void Update ()
		{

		}
}
