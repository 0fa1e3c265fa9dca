/*
 * Every 2 to 3 s, if the sprite is idle, plays it and, one second later, spawns a snow or bubble
 * effect at loolEnd, pushed to z 5, depending on the time-trial controller's freezy state.
 */
using UnityEngine;
using System.Collections;

public class loolTimetrialScript : MonoBehaviour {
public GameObject snow;
public GameObject bubble;
public GameObject loolEnd;
	// Use this for initialization
	IEnumerator Start () {

		while(true){
			float rand;
			rand=Random.Range (2f,3f);
			yield return new WaitForSeconds(rand);
			if(!gameObject.GetComponent<tk2dAnimatedSprite>().isPlaying()){
				gameObject.GetComponent<tk2dAnimatedSprite>().Play();
				yield return new WaitForSeconds(1f);
				Vector3 tt= loolEnd.transform.position;
				tt.z=5;
				GameObject bubbletemp;
				if(GameObject.Find("Controller").GetComponent<ControllerTimeTrialNew>().isInFreezy){
					bubbletemp =Instantiate(snow, tt, gameObject.transform.rotation) as GameObject;
				}
				else {
					bubbletemp =Instantiate(bubble, tt, gameObject.transform.rotation) as GameObject;
				}
				// The effect is shown for 2 s, then fades by 0.1 alpha every 0.1 s before it is
				// destroyed, so the next loop waits until it is gone.
				yield return new WaitForSeconds(2f);
				
				while(bubbletemp.GetComponent<tk2dSprite>().color.a>0) {
					bubbletemp.GetComponent<tk2dSprite>().color = new Color(1,1,1,bubbletemp.GetComponent<tk2dSprite>().color.a-.1f);
					yield return new WaitForSeconds(0.1f);
				}
				Destroy(bubbletemp);
			}
		}
	}

	void Update () {

	}
}
