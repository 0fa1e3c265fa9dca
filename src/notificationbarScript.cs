/*
 * Shows one message at a time, with the sound, by sliding the bar down 0.18423.
 */
using UnityEngine;
using System.Collections;

public class notificationbarScript : MonoBehaviour
{
		public GameObject objective_sound;
		private bool isRunning;

		void Start ()
		{
	
		}

		void Update ()
		{
	
		}
	
		IEnumerator notify (string s)
		{
				// Later calls poll every 0.5 s until the current message is done.
				while (isRunning) {
						yield return new WaitForSeconds (.5f);
				}
				objective_sound.GetComponent<AudioSource> ().Play ();
				isRunning = true;
				gameObject.transform.GetChild (0).gameObject.GetComponent<TextMesh> ().text = s;
				Vector3 tt = gameObject.transform.position;
				tt.y -= (.18423f);
				iTween.MoveTo (gameObject, tt, .5f);
				// Includes the 0.5 s slide, so the text stays fully shown for about 3 s.
				yield return new WaitForSeconds (3.5f);
				tt.y += (.18423f);
				iTween.MoveTo (gameObject, tt, .5f);
				yield return new WaitForSeconds (.5f);
				isRunning = false;
		}
}
