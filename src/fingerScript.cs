/*
 * Plays three short hand-pointer demos, each at its own height. Every demo places the sprite,
 * fades it in, slides it right with iTween and fades it out again.
 */
using UnityEngine;
using System.Collections;

public class fingerScript : MonoBehaviour
{
		/// <summary>
		/// Shared by all three coroutines, so a demo requested while another runs is skipped
		/// instead of queued; it is cleared only when a demo completes.
		/// </summary>
		private bool isPlaying;


		void Start ()
		{
	
		}

		void Update ()
		{
	
		}
	
	

		IEnumerator  Story ()
		{
				if (!isPlaying) {
						isPlaying = true;
						gameObject.transform.position = new Vector3 (-0.46217f, 1, -5);
						// Fifty steps of +0.02 raise alpha by 1, e.g. 0 to 1. Each 0.005 s wait
						// lasts at least one frame, so the fade takes about fifty frames.
						for (int i=0; i<50; i++) {
								gameObject.GetComponent<tk2dSprite> ().color = new Color (gameObject.GetComponent<tk2dSprite> ().color.r, gameObject.GetComponent<tk2dSprite> ().color.g, gameObject.GetComponent<tk2dSprite> ().color.b, gameObject.GetComponent<tk2dSprite> ().color.a + 0.02f);
								yield return new WaitForSeconds (0.005f);
						}
						iTween.MoveTo (gameObject, new Vector3 (0.6617f, 1, -5), 1);
						// Waits out the one-second iTween move before fading, so the fade-out
						// starts only once the pointer has reached its end point.
						yield return new WaitForSeconds (1);
						// The fade-out is symmetric, so alpha returns to its starting value if the
						// fade-in began at 0.
						for (int i=0; i<50; i++) {
								gameObject.GetComponent<tk2dSprite> ().color = new Color (gameObject.GetComponent<tk2dSprite> ().color.r, gameObject.GetComponent<tk2dSprite> ().color.g, gameObject.GetComponent<tk2dSprite> ().color.b, gameObject.GetComponent<tk2dSprite> ().color.a - 0.02f);
								yield return new WaitForSeconds (0.005f);
						}
						isPlaying = false;
				}
		
		}
	
		IEnumerator  Timetrial ()
		{
				if (!isPlaying) {
						isPlaying = true;
						// Same sequence as Story, from x -0.7 to 1 at height 0.6.
						gameObject.transform.position = new Vector3 (-0.7f, 0.6f, -5);
						for (int i=0; i<50; i++) {
								gameObject.GetComponent<tk2dSprite> ().color = new Color (gameObject.GetComponent<tk2dSprite> ().color.r, gameObject.GetComponent<tk2dSprite> ().color.g, gameObject.GetComponent<tk2dSprite> ().color.b, gameObject.GetComponent<tk2dSprite> ().color.a + 0.02f);
								yield return new WaitForSeconds (0.005f);
						}
						iTween.MoveTo (gameObject, new Vector3 (1, 0.6f, -5), 1);
						yield return new WaitForSeconds (1);
						for (int i=0; i<50; i++) {
								gameObject.GetComponent<tk2dSprite> ().color = new Color (gameObject.GetComponent<tk2dSprite> ().color.r, gameObject.GetComponent<tk2dSprite> ().color.g, gameObject.GetComponent<tk2dSprite> ().color.b, gameObject.GetComponent<tk2dSprite> ().color.a - 0.02f);
								yield return new WaitForSeconds (0.005f);
						}
						isPlaying = false;
				}
		
		}

		IEnumerator  Lightning ()
		{
				if (!isPlaying) {
						isPlaying = true;
						// Same sequence as Story, from x -0.757 to 0.88 at height 0.22.
						gameObject.transform.position = new Vector3 (-0.757f, 0.22f, -5);
						for (int i=0; i<50; i++) {
								gameObject.GetComponent<tk2dSprite> ().color = new Color (gameObject.GetComponent<tk2dSprite> ().color.r, gameObject.GetComponent<tk2dSprite> ().color.g, gameObject.GetComponent<tk2dSprite> ().color.b, gameObject.GetComponent<tk2dSprite> ().color.a + 0.02f);
								yield return new WaitForSeconds (0.005f);
						}
						iTween.MoveTo (gameObject, new Vector3 (0.88f, 0.22f, -5), 1);
						yield return new WaitForSeconds (1);
						for (int i=0; i<50; i++) {
								gameObject.GetComponent<tk2dSprite> ().color = new Color (gameObject.GetComponent<tk2dSprite> ().color.r, gameObject.GetComponent<tk2dSprite> ().color.g, gameObject.GetComponent<tk2dSprite> ().color.b, gameObject.GetComponent<tk2dSprite> ().color.a - 0.02f);
								yield return new WaitForSeconds (0.005f);
						}
						isPlaying = false;
				}
		
		}
}
