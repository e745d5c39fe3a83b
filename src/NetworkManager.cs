using System.Collections;
using UnityEngine;

/// <summary>
/// Tells whether the game's server can be reached: CheckInternetConnection pings it and
/// IsNetworkConnected holds the last answer.
/// </summary>
public class NetworkManager : MonoBehaviour
{
	public static NetworkManager Instance;

	public bool IsNetworkConnected = false;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	public IEnumerator CheckInternetConnection()
	{
		WWW www = new WWW(PHPManager.Instance.serverURL + "ping");
		yield return www;
		IsNetworkConnected = string.IsNullOrEmpty(www.error);
	}
}
