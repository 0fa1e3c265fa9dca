using UnityEngine;

public class LoadingScript : MonoBehaviour {
    public GameObject loading;

	void Start ()
	{
        // Loads scene 1 additively; the loading object is destroyed once loading ends.
        Application.LoadLevelAdditiveAsync(1);//Asynchronous Load
	}
	void Update ()
	{
       if (Application.isLoadingLevel==false)
        {
            Destroy(loading);
        }   
    }
}
