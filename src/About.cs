using UnityEngine;

public class About : MonoBehaviour
{
	/// <summary>The page's close button: the page goes and the main menu is as it was.</summary>
	public void ClosePage()
	{
		NGUITools.Destroy(gameObject);
	}
}
