/*
 * Drives one game piece's look from the flags set on it. Start picks a looping idle animation by
 * piece type, FixedUpdate re-applies per-step rules (selectability from vertical speed, dimming,
 * fixed colours, removing the thunder overlay), and coroutines fade the attached light. The
 * light's range is the shared state: highlightOn, highlightOff, blincking and triggerEffect all
 * step it up or down, and FixedUpdate reads it to decide when to dim. isSelected links selection
 * to the animations: highlightAnimation sets it and waits for it to clear before playing its
 * closing clips.
 */
using UnityEngine;
using System.Collections;

public class colorID : MonoBehaviour
{
		public Color color;
		public bool isSelected;
		public bool isFrozen;
		public bool isBomb;
		public bool isLinker;
		public bool isThunderSpecial;
		public bool isHint;
		public float transactionFramesNo;
		public float randomAnimationFramesNo;
		public int row, col;
		public bool bossLock;
		/// <summary>
		/// Cleared in FixedUpdate only while vertical speed is under 0.5, so a falling piece stays
		/// locked.
		/// </summary>
		public bool selectablitylock = true;
		/// <summary>
		/// Both colours have alpha 0; FixedUpdate re-applies them to unselected thunder and linker
		/// pieces on every step.
		/// </summary>
		private Color Black = new Color (0f, 0f, 0f, 0f);
		private Color Pink = new Color (1f, 0.5294118f, 0.5294118f, 0f);

		/// <summary>
		/// The flags are read once here, so a type change after Start does not switch loops; an
		/// unflagged piece stays in the first infinite loop and never reaches the later branches.
		/// </summary>
		IEnumerator Start ()
		{
				if (!isBomb && !isLinker && !isThunderSpecial && !isFrozen) {
						yield return new WaitForSeconds (Random.Range (0.0f, 2.0f));
						gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
						while (true) {
								float rand;
								// Every 10 to 30 seconds an idle piece that is not selected and is
								// on clip 0 plays clip 1 for randomAnimationFramesNo / 20 seconds,
								// e.g. 30 gives 1.5 s, then returns to clip 0.
								rand = Random.Range (10.0f, 30.0f);			
								yield return new WaitForSeconds (rand);
								if (!isSelected && gameObject.GetComponent<tk2dAnimatedSprite> ().clipId==0) {
										gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 1;
										gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
										yield return new WaitForSeconds (randomAnimationFramesNo / 20);
										gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 0;
										gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
								}
						}				
				}
				if (isLinker) {
						while (true) {
								// The integer Range excludes 6, so the wait is 2..5 times 1.5,
								// i.e. 3 to 7.5 seconds, before the clip 1, 2, 3, 0 cycle.
								int rand = Random.Range (2, 6);
								yield return new WaitForSeconds (rand * 1.5f);
								gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 1;
								gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();

								yield return new WaitForSeconds (2.1f);
								gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 2;
								gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
								rand = Random.Range (5, 15);

								yield return new WaitForSeconds (rand * .75f);
				
								gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 3;
								gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
								yield return new WaitForSeconds (1.7f);
				
								gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 0;
								gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
						}
				}
				if (isBomb) {
						while (true) {
								// Integer Range gives 1..4, so the first pause is 0.75 to 3
								// seconds; the later pauses use 1..2 and 4..9 steps of 0.75 s.
								int rand = Random.Range (1, 5);
								yield return new WaitForSeconds (rand * .75f);
								gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 1;
								gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
								yield return new WaitForSeconds (0.75f);

								gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 0;
								gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
				
								rand = Random.Range (1, 3);
								yield return new WaitForSeconds (rand * .75f);
				
								gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 2;
								gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
								yield return new WaitForSeconds (1.7f);
				
								gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 3;
								gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
				
								rand = Random.Range (4, 10);
								yield return new WaitForSeconds (rand * .75f);
				
								gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 4;
								gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
								yield return new WaitForSeconds (0.25f);
				
								gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 0;
								gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
				
				
						}
				}
		}

		private bool hasThunderEffect;
		public bool isTriggered;
		private bool alreadyHasTriggerEffect;
		public GameObject thunderEffect;
		private GameObject thunderEff;

		void FixedUpdate ()
		{
				// The overlay exists only while a finger or the left mouse button is held down.
				if (hasThunderEffect && Input.touchCount==0 && !Input.GetMouseButton(0)) {
						Destroy (thunderEff);
						hasThunderEffect = false;
				}
				if (isFrozen) {
						gameObject.GetComponent<tk2dAnimatedSprite> ().Stop ();
				}
				if (! isHint) {
						// Unless the piece is a hint, an unselected piece with a lit range of at
						// least 0.2 is dimmed. The message is sent on each step until highlightOff
						// brings the range below 0.2.
						if (!isSelected && light.range>=0.2f) {
								gameObject.SendMessage ("highlightOff");
						}
				}
				if (rigidbody.velocity.y > -0.5f && rigidbody.velocity.y < 0.5f) {
						selectablitylock = false;
				} else {
						selectablitylock = true;
				}
				if (!isSelected && isThunderSpecial) {
						color = Black;
				}
				if (!isSelected && isLinker) {
						color = Pink;
				}

		}

		/// <summary>
		/// Sets isSelected for every piece, but only plain pieces animate: clip 2 for
		/// transactionFramesNo / 20 s, clip 3 polled every 0.2 s until isSelected is cleared, then
		/// clip 4 and back to 0.
		/// </summary>
		public IEnumerator highlightAnimation ()
		{
				isSelected = true;
				if (!isBomb && !isLinker && !isThunderSpecial  && !isFrozen) {
						gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 2;
						gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
						yield return new WaitForSeconds (transactionFramesNo / 20);

						gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 3;
						gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
						while (isSelected) {
								yield return new WaitForSeconds (0.2f);
						}
						gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 4;
						gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
						yield return new WaitForSeconds (transactionFramesNo / 20);
						gameObject.GetComponent<tk2dAnimatedSprite> ().clipId = 0;
						gameObject.GetComponent<tk2dAnimatedSprite> ().Play ();
				}
		}

		IEnumerator highlightOn ()
		{
				// Starts at 0.2 and climbs in 0.02 steps, about 0.22, 0.24, 0.26, 0.28; each 0.002
				// s wait lasts at least one frame.
				light.range = .2f;
				while (light.range<.28f) {
						light.range += 0.02f;
						yield return new WaitForSeconds (0.002f);
				}
		}

		IEnumerator highlightOff ()
		{
				while (light.range>.2f) {
						light.range -= 0.02f;
						yield return new WaitForSeconds (0.002f);
				}
				// From 0.28 the loop steps down to about 0.2, then the range is forced to 0, which
				// also stops FixedUpdate from sending this again.
				light.range = 0;
		}

		void thunderEffectOn ()
		{
				if (!hasThunderEffect) {
						// The hasThunderEffect guard keeps a single overlay, parented so it moves
						// with the piece; the integer start frame is 0..14.
						thunderEff = Instantiate (thunderEffect, gameObject.transform.position, transform.rotation) as GameObject;
						thunderEff.transform.parent = gameObject.transform;
						thunderEff.GetComponent<tk2dAnimatedSprite> ().PlayFromFrame (Random.Range (0, 15));
						hasThunderEffect = true;
				}
		}
	
		public IEnumerator blincking (){
				int i = 0;
				// Up to four pulses, each rising to at least 0.4 and falling to 0 in 0.03 steps,
				// with 0.2 s holds. Selection is checked only after a full pulse.
				while (i<4) {
						while (light.range<0.4f) {
								light.range += 0.03f;
								yield return new WaitForSeconds (0.002f);
						}
						yield return new WaitForSeconds (0.2f);
						while (light.range>0f) {
								light.range -= 0.03f;
								yield return new WaitForSeconds (0.002f);
						}
						yield return new WaitForSeconds (0.2f);
						if (isSelected) {
								break;
						}
						i ++;
						
				}
				light.range = 0;
				isHint = false;
				// A selected piece keeps 0.28, the same peak highlightOn reaches.
				if (isSelected) {
						light.range = .28f;
				}
		}
		
		public IEnumerator triggerEffect (){
				// The flag prevents overlapping pulse loops on one piece. isTriggered is checked
				// only between full pulses, so a cleared trigger still finishes the current pulse.
				if (!alreadyHasTriggerEffect) {
						alreadyHasTriggerEffect = true;
						while (isTriggered) {
								while (light.range<0.28f) {
										light.range += 0.03f;
										yield return new WaitForSeconds (0.002f);
								}
								yield return new WaitForSeconds (0.2f);
								while (light.range>0f) {
										light.range -= 0.03f;
										yield return new WaitForSeconds (0.002f);
								}
								yield return new WaitForSeconds (0.2f);
				
						}
						alreadyHasTriggerEffect = false;
				}
		}
}
