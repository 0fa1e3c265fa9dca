/*
 * Picks one of four routes at random, as hobabScript does, with the same five-second linear
 * timing. Every point here is that script's point with x and y negated, a half-turn about the
 * origin. Start builds the arrays, records the pick in r and starts iTween.MoveTo. OnDrawGizmos
 * draws only path.
 */
using UnityEngine;

[System.Serializable]
public class hobabScript2 : MonoBehaviour {


	public Vector3[] path;
	public Vector3[] path1;
	public Vector3[] path2;
	public Vector3[] path3;

	public int r;


	public void Start () {
        path = new Vector3[4];
        path[0] = new Vector3(-0.25f, 0.25f, 5);
        path[1] = new Vector3( 0, 0.25f , 5);
        path[2] = new Vector3(-0.25f, -0.25f , 5);
        path[3] = new Vector3( 0.25f, -0.25f , 5);
        
        path1 = new Vector3[4];
        // For example, hobabScript's (-1, 0.25) becomes (1, -0.25) here. The two (0, 0) entries
        // make this route pass through the origin twice.
        path1[0] = new Vector3(1, -0.25f, 5);
        path1[1] = new Vector3(0, 0, 5);
        path1[2] = new Vector3(-0.5f, -0.5f, 5);
        path1[3] = new Vector3(0, 0, 5);

        path2 = new Vector3[4];
        path2[0] = new Vector3(0.25f, 0.25f, 5);
        path2[1] = new Vector3(0, 0, 5);
        path2[2] = new Vector3(0, -0.25f, 5);
        path2[3] = new Vector3(0.25f, -0.25f, 5);

        path3 = new Vector3[4];
        path3[0] = new Vector3(0.25f, 0.25f, 5);
        path3[1] = new Vector3(0, 0, 5);
        path3[2] = new Vector3(1, -1, 5);
        path3[3] = new Vector3(1, -0.25f, 5);

        // r falls in 0 to 3, one value for each of the four branches.
        r = Random.Range(0, 4);
        
		if (r == 0)
		{
            iTween.MoveTo(gameObject, iTween.Hash("path", path, "time", 5, "easetype", "linear"));   			
		}
		else if (r == 1)
		{
            iTween.MoveTo(gameObject, iTween.Hash("path", path1, "time", 5, "easetype", "linear"));
		}
		else if (r == 2)
		{
            iTween.MoveTo(gameObject, iTween.Hash("path", path2, "time", 5, "easetype", "linear"));
		}
		else if (r == 3)
		{
            iTween.MoveTo(gameObject, iTween.Hash("path", path3, "time", 5, "easetype", "linear"));
		}



	}


	public void OnDrawGizmos(){	
		iTween.DrawPath(path);
	}


}
