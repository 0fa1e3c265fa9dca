using UnityEngine;
using System.Collections;

public class LoolScript : MonoBehaviour {
    public GameObject bubble;
    public GameObject loolEnd;
    // Use this for initialization
    IEnumerator Start () {
        // Every 2 to 3 seconds, if idle, plays the animation, then shows and fades a bubble.
        while (true)
        {
            float rand = 2 + Random.Range(0f, 1f);
            yield return new WaitForSeconds(rand);
            if (gameObject.GetComponent<tk2dAnimatedSprite>().isPlaying() == false)
            {
                gameObject.GetComponent<tk2dAnimatedSprite>().Play();
                yield return new WaitForSeconds(1f);
                Vector3 t = loolEnd.transform.position;
                // Bubble spawns at loolEnd's x and y, with z forced to 5.
                t.z = 5;
                GameObject bubbletemp = Instantiate(bubble, t, gameObject.transform.rotation) as GameObject;
                yield return new WaitForSeconds(2f);
                // Alpha drops 0.1 every 0.1s, so an opaque bubble fades in about one second before
                // being destroyed.
                while (bubbletemp.GetComponent<tk2dSprite>().color.a > 0)
                {
                    bubbletemp.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, bubbletemp.GetComponent<tk2dSprite>().color.a - 0.1f);
                    yield return new WaitForSeconds(0.1f);
                }
                Destroy(bubbletemp);

            }
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
