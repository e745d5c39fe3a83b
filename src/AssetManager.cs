using System.Collections;
using System.IO;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Downloads the customisation assets of one quality from the game server into
/// persistentDataPath and loads them into the dock. A download that fails keeps how far it got
/// (interruptVal, saved as "iVal" with the quality as "hdCheck") so the next one goes on from
/// there.
/// </summary>
public class AssetManager : MonoBehaviour
{
	public static AssetManager instance;
	public static AssetDock assetDock = new AssetDock();

	/// <summary>
	/// The downloaded assets are in the dock.
	/// </summary>
	public bool assetReady;
	/// <summary>
	/// A game asked for its ground scene before the assets were ready: it loads when they are.
	/// </summary>
	public bool waitinForGame;
	public bool wasHD;
	/// <summary>
	/// The file of the list that the next download starts at; 0 when none was interrupted.
	/// </summary>
	public int interruptVal;

	/// <summary>
	/// The downloaded file list, kept beside the files so the dock can be loaded at start.
	/// </summary>
	const string listFile = "assetlist.json";

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	IEnumerator Start()
	{
		if (PlayerPrefs.HasKey("iVal"))
		{
			interruptVal = PlayerPrefs.GetInt("iVal");
		}
		// The start scene loads the saved profile in its own Start.
		yield return null;
		if (UserProfile.assetDownloaded == 1)
		{
			yield return StartCoroutine(LoadDock());
		}
	}

	/// <summary>
	/// Shows the progress popup and downloads the quality's files, from interruptVal on.
	/// </summary>
	public IEnumerator StartDownloading(bool hd)
	{
		wasHD = hd;
		ScriptHandler.Instance.ShowDownloadProgress();
		yield return StartCoroutine(PHPManager.Instance.GetAssetList(hd));
		if (PHPManager.Instance.lastError != string.Empty)
		{
			DownloadFailed();
			yield break;
		}
		JSONNode list = PHPManager.Instance.assetList;
		JSONNode files = list["files"];
		float size = list["size"].AsFloat / 1048576f;
		float currentSize = 0f;
		for (int i = 0; i < interruptVal; i++)
		{
			currentSize += files[i]["size"].AsFloat / 1048576f;
		}
		ScriptHandler.Instance.SetDPDesc(interruptVal, files.Count, size, currentSize);
		ScriptHandler.Instance.SetDPProgress((float)interruptVal / files.Count);
		for (int i = interruptVal; i < files.Count; i++)
		{
			WWW www = new WWW(files[i]["url"].Value);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				interruptVal = i;
				DownloadFailed();
				yield break;
			}
			File.WriteAllBytes(Application.persistentDataPath + "/" + files[i]["name"].Value, www.bytes);
			currentSize += files[i]["size"].AsFloat / 1048576f;
			ScriptHandler.Instance.SetDPDesc(i + 1, files.Count, size, currentSize);
			ScriptHandler.Instance.SetDPProgress((float)(i + 1) / files.Count);
		}
		File.WriteAllText(Application.persistentDataPath + "/" + listFile, list.ToString());
		interruptVal = 0;
		PlayerPrefs.DeleteKey("iVal");
		PlayerPrefs.DeleteKey("hdCheck");
		UserProfile.assetDownloaded = 1;
		UserProfile.assetHD = hd ? 1 : 0;
		PlayerPrefsManager.SaveUserProfile();
		yield return StartCoroutine(LoadDock());
		ScriptHandler.Instance.HideDownloadProgress(false);
	}

	/// <summary>
	/// Keeps how far the download got and goes back to the main menu, where the next try goes on
	/// from there.
	/// </summary>
	void DownloadFailed()
	{
		PlayerPrefs.SetInt("iVal", interruptVal);
		PlayerPrefs.SetInt("hdCheck", wasHD ? 1 : 0);
		PlayerPrefs.Save();
		ScriptHandler.Instance.BlockCustomisation(false);
		ScriptHandler.Instance.HideDownloadProgress(true);
		ScriptHandler.Instance.ShowNoInternetPopup();
	}

	/// <summary>
	/// Reads the downloaded textures into a new dock, a file a frame as a load from the device
	/// goes. Then the customisation page opens again, and a game that waited loads its ground.
	/// </summary>
	IEnumerator LoadDock()
	{
		assetReady = false;
		AssetDock dock = new AssetDock();
		JSONNode files = JSONNode.Parse(File.ReadAllText(Application.persistentDataPath + "/" + listFile))["files"];
		for (int i = 0; i < files.Count; i++)
		{
			int slot = files[i]["slot"].AsInt;
			if (slot < 0)
			{
				continue;
			}
			Texture2D tex = new Texture2D(2, 2);
			tex.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/" + files[i]["name"].Value));
			tex.name = files[i]["name"].Value;
			dock.Slot(slot).Add(tex);
			yield return null;
		}
		assetDock = dock;
		assetReady = true;
		if (ScriptHandler.Instance != null)
		{
			ScriptHandler.Instance.BlockCustomisation(false);
		}
		if (waitinForGame)
		{
			waitinForGame = false;
			if (!SettingsPrefs.selectedGender)
			{
				Application.LoadLevelAsync("Ground_M");
			}
			else
			{
				Application.LoadLevelAsync("Ground_F");
			}
		}
	}
}
