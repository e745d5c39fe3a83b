using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Reads the server's status at start into AppUpdate and ServerStatus (maintenance, the latest
/// version, the ad types and flags, the in-house and ground ads), then fetches the ads' images;
/// _IsAdFetched is set once all of it came.
/// </summary>
public class ServerSettings : MonoBehaviour
{
	public static ServerSettings Instance;

	public bool _IsAdFetched = false;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	IEnumerator Start()
	{
		WWW www = new WWW(PHPManager.Instance.serverURL + "status");
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			yield break;
		}
		JSONNode node = JSONNode.Parse(www.text);

		AppUpdate.LatestVersion = node["latestversion"].AsInt;
		AppUpdate.AppUpdateTitle = node["updatetitle"].Value;
		AppUpdate.AppUpdateContent = node["updatemessage"].Value;
		AppUpdate.AppUpdateUri = node["updateurl"].Value;
		// Versions older than the server's minimum may not play online.
		AppUpdate.CanUserPlay = AppInfo.VersionCode >= node["minversion"].AsInt;

		ServerStatus.IsMaintenance = node["maintenance"].AsInt == 1;
		ServerStatus.AdTypeMenu = node["admenu"].AsInt;
		ServerStatus.AdTypeGround = node["adground"].AsInt;
		ServerStatus.InGameOverGroundState = node["ingameoverground"].AsInt;
		ServerStatus.EarnFreeCoinsReward = node["earnfreecoins"].AsInt;
		// The ads come before the ad types, as the types index them.
		ServerStatus.InHouseAds = Ads(node["inhouseads"]);
		ServerStatus.GroundAds = Ads(node["groundads"]);
		for (int i = 0; i < ServerStatus.MainMenuAdType.Length; i++)
		{
			ServerStatus.MainMenuAdType[i] = node["menuadtypes"][i].Value;
		}
		for (int i = 0; i < ServerStatus.GroundAdsType.Length; i++)
		{
			ServerStatus.GroundAdsType[i] = node["groundadtypes"][i].Value;
		}
		ServerStatus.CanShowMainMenuAds = node["menuads"].AsInt == 1;
		ServerStatus.EndlessBanner = node["endlessbanner"].AsInt == 1;
		ServerStatus.ContestBanner = node["contestbanner"].AsInt == 1;
		ServerStatus.ContestFullScreen = node["contestfullscreen"].AsInt == 1;

		bool fetched = true;
		List<InHouseAds> ads = new List<InHouseAds>(ServerStatus.InHouseAds);
		ads.AddRange(ServerStatus.GroundAds);
		foreach (InHouseAds ad in ads)
		{
			WWW image = new WWW(ad.IMG);
			yield return image;
			if (string.IsNullOrEmpty(image.error))
			{
				ad.IMAGE = image.texture;
			}
			else
			{
				fetched = false;
			}
		}
		_IsAdFetched = fetched;
	}

	List<InHouseAds> Ads(JSONNode list)
	{
		List<InHouseAds> ads = new List<InHouseAds>();
		for (int i = 0; i < list.Count; i++)
		{
			InHouseAds ad = new InHouseAds();
			ad.IMG = list[i]["img"].Value;
			ad.URL = list[i]["url"].Value;
			ad.NAME = list[i]["name"].Value;
			ad.CODE = list[i]["code"].Value;
			ad.VERSION = list[i]["version"].AsInt;
			ads.Add(ad);
		}
		return ads;
	}
}
