/*
 * Shows the first ground-ad image on a texture when the object starts.
 */
using GreedyGame.Commons;
using GreedyGame.Runtime;
using UnityEngine;

public class Dummy : MonoBehaviour
{
    public static Dummy ins;
    public UITexture dummy;

    void Start()
    {
        if (ins == null) {
			ins = this;
		}
        // Expects GroundAds to hold at least one entry.
        dummy.mainTexture = ServerStatus.GroundAds[0].IMAGE;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
