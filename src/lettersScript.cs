/*
 * Shakes each letter every second after a random 0 to 2 s offset, until it is selected and lit.
 */
using UnityEngine;
using System.Collections;

public class lettersScript : MonoBehaviour
{
		public bool isSelected;



		IEnumerator  Start ()
		{
		
				yield return new WaitForSeconds (Random.Range (0f, 2f));
				while (true) {
						if (!isSelected) {
								iTween.ShakeRotation (gameObject, new Vector3 (0, 0, 20), 1);
						}
						yield return new WaitForSeconds (1); 
				}
		}
	



		void Update ()
		{
				// Removes the light once no touch or mouse button is held. isSelected is never
				// cleared here, so the shaking stays stopped.
				if (light.range>0 && Input.touchCount==0 && !Input.GetMouseButton(0)) {
						gameObject.SendMessage ("highlightOff");
				}
		}
			
		void highlightOn ()
		{
				isSelected = true;
				light.range = 0.25f;
		}
		
		void highlightOff ()
		{
				light.range = 0;
		}
}
