using UnityEngine;

public class Store : MonoBehaviour
{
	/// <summary>
	/// The page's close button: the page goes. Opened from the game over (GameOverScreen.storeObject),
	/// the game over's character camera comes back with its buttons refreshed.
	/// </summary>
	public void ClosePage()
	{
		NGUITools.Destroy(gameObject);
		if (GameOverScreen.instance != null)
		{
			GameOverScreen.instance.EnableCamera();
		}
	}
}
