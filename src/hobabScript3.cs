/*
 * Moves the object along one of two three-point routes, picked at random in Start, for four
 * seconds with linear easing through iTween. OnDrawGizmos draws only path.
 */
using UnityEngine;

[System.Serializable]
public class hobabScript3 : MonoBehaviour {


	public Vector3[] path;
	public Vector3[] path1;
	public Vector3[] path2;
	public Vector3[] path3;

	public int r;


	public void Start () {


        path = new Vector3[3];
        // Filling indices 2, 1, 0 in that order still gives a route that starts at (-0.16, -1.34)
        // and ends at (0.13, 0.29).
        path[2] = new Vector3(0.13f, 0.29f, 5);
        path[1] = new Vector3(-0.74f, -0.39f, 5);
        path[0] = new Vector3(-0.16f, -1.34f,5);

        path1 = new Vector3[3];
        path1[0] = new Vector3(0.36f, -1.34f, 5);
        path1[1] = new Vector3(-0.03f, -0.39f, 5);
        path1[2] = new Vector3(0.6f, 0.06f, 5);

        

        // Range(0, 2) yields only 0 or 1, one value for each branch below.
        r = Random.Range(0, 2);
        
		if (r == 0)
		{
            iTween.MoveTo(gameObject, iTween.Hash("path", path, "time", 4, "easetype", "linear"));   			
		}
		else if (r == 1)
		{
            iTween.MoveTo(gameObject, iTween.Hash("path", path1, "time", 4, "easetype", "linear"));
		}




	}


	public void OnDrawGizmos(){	
		iTween.DrawPath(path);
	}


}
