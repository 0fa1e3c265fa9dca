/*
 * Scales the object to the camera, width by orthographicSize * width / height / 1.1 and height by
 * orthographicSize / 1.5.
 */
using UnityEngine;

public class creditsFGScript : MonoBehaviour
{
		void Start ()
		{	
				float size = (float)Screen.height / Screen.width;		
				Vector3 newSize = new Vector3 (Camera.main.orthographicSize / size / 1.1f, Camera.main.orthographicSize / 1.5f, 1);
				transform.localScale = newSize;
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}
}
