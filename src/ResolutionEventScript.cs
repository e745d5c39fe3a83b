using UnityEngine;

public class ResolutionEventScript : MonoBehaviour
{
	// The screen's height over its width, as a fraction of a 16:9 screen's.
	public static float scaleRatio = 1f;
}
