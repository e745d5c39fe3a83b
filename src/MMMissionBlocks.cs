/*
 * Shows the first tier_IDs.Length buttons of mmBtn, hides the rest, asks the table to re-lay them
 * out, and hands each shown button its mission ID.
 */
using UnityEngine;

public class MMMissionBlocks : MonoBehaviour {

	public MMButtons[] mmBtn;
	public UITable tab;

    public void SetMissionIDs(string[] tier_IDs)
    {
		for (int i = 0; i < mmBtn.Length; i++) {
						NGUITools.SetActive (mmBtn [i].gameObject, true);
				}
						
        // Example: 15 IDs with 18 buttons hides buttons 15 to 17.
        for (int i = tier_IDs.Length; i < mmBtn.Length; i++)
        {
            NGUITools.SetActive(mmBtn[i].gameObject, false);
        }

		tab.repositionNow=true;

        for (int i = 0; i < tier_IDs.Length; i++)
        {
            mmBtn[i].SetDescText(tier_IDs[i]);
        }
    }
}
