// Stand-in for the Standard Assets' GrayscaleEffect image effect: only its enabled switch, no
// image processing.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour {
}
