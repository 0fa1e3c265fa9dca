// Stand-in for the GrayscaleEffect image effect: a behaviour whose enabled flag the scripts
// toggle; there is no renderer to grey.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour { }
