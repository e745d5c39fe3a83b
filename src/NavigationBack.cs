using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The back-navigation history of pages; the menu clears it when a new flow starts.
/// </summary>
public class NavigationBack : MonoBehaviour
{
	public static NavigationBack instance;

	public List<string> pageList = new List<string>();
	public bool listCleared = false;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
}
