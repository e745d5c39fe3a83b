using System.Collections;
using System.IO;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The customisation store (ScriptHandler.csGO): the server's offer of pieces of one item, with its
/// icon, price, the pieces owned and the player's coins, and the time the offer has left. Tapping
/// the offer opens a SubBuyMenu for it.
/// </summary>
public class CustomisationStore : MonoBehaviour
{
	public static CustomisationStore instance;

	public UILabel itemName;
	public UILabel count;
	public UILabel price;
	public UILabel coins;
	public UILabel timeLeft;
	public UITexture icon;

	public GameObject subBuyMenuPrefab;

	SubBuyMenu subBuyMenu;
	float endTime;

	/// <summary>
	/// The icon slot of each category in the dock, from 12 on, in the page's order.
	/// </summary>
	string[] iconCats = new string[] { "hm", "hgm", "fm", "gm", "sm", "jm", "pm", "hf", "hgf", "ff", "gf", "sf", "jf", "pf" };

	void Awake()
	{
		instance = this;
	}

	IEnumerator Start()
	{
		ScriptHandler.Instance.ShowLoadingScreen();
		yield return StartCoroutine(PHPManager.Instance.GetUnlocks());
		yield return StartCoroutine(PHPManager.Instance.GetStoreList());
		ScriptHandler.Instance.HideLoadingScreen();
		if (PHPManager.Instance.lastError != string.Empty)
		{
			// Its close (HideNoInternetPopup) closes the store.
			ScriptHandler.Instance.ShowNoInternetPopup();
			yield break;
		}
		yield return StartCoroutine(ResetStoreValues());
	}

	/// <summary>
	/// Shows the offer as CustomStore and Customisation_Units hold it now, with the player's coins,
	/// and refreshes the customisation page's items. It waits a frame first, so that a purchase has
	/// taken its coins off.
	/// </summary>
	public IEnumerator ResetStoreValues()
	{
		yield return null;
		PlayerPrefsManager.SaveCoins();
		endTime = Time.realtimeSinceStartup + CustomStore.storeTime;
		itemName.text = ItemName();
		count.text = Count();
		price.text = CustomStore.storePrice;
		coins.text = string.Empty + UserProfile.Coins;
		icon.mainTexture = Icon();
		GameObject page = ScriptHandler.Instance.customisationPage.gameObject;
		NGUITools.SetActive(page, false);
		NGUITools.SetActive(page, true);
	}

	void Update()
	{
		int seconds = Mathf.Max(0, Mathf.CeilToInt(endTime - Time.realtimeSinceStartup));
		timeLeft.text = (seconds / 3600).ToString("00") + ":" + (seconds / 60 % 60).ToString("00") + ":" + (seconds % 60).ToString("00");
		if (seconds == 0 && subBuyMenu != null)
		{
			subBuyMenu.blockPurchase = true;
		}
	}

	/// <summary>
	/// The offer's button: opens the sub-menu that buys its pieces.
	/// </summary>
	public void OpenSubBuyMenu()
	{
		CONTROLLER.CurrentPage = "subbuymenupage";
		subBuyMenu = NGUITools.AddChild(gameObject, subBuyMenuPrefab).GetComponent<SubBuyMenu>();
		subBuyMenu.SetValuesForSubBuy(ItemName(), Count(), CustomStore.storePrice, CustomStore.storeCat + "_" + CustomStore.storeItem, Icon());
	}

	string ItemName()
	{
		JSONNode nodes = JSONNode.Parse(File.ReadAllText(Application.persistentDataPath + "/nameindex.dll"));
		return nodes["index"][CustomStore.storeCat][CustomStore.storeItem].Value;
	}

	/// <summary>
	/// "owned/25"; item n is at n - 1 of its Customisation_Units list.
	/// </summary>
	string Count()
	{
		string[] units = (string[])typeof(Customisation_Units).GetField(CustomStore.storeCat).GetValue(null);
		return units[int.Parse(CustomStore.storeItem) - 1] + "/25";
	}

	/// <summary>
	/// The item's icon as the page shows it: hair, jersey and pants icons from 0, the others (whose
	/// item 0 is "none" or the default) from item 1.
	/// </summary>
	Texture Icon()
	{
		int item = int.Parse(CustomStore.storeItem);
		string cat = CustomStore.storeCat;
		if (cat != "hm" && cat != "hf" && cat != "jm" && cat != "jf" && cat != "pm" && cat != "pf")
		{
			item--;
		}
		return AssetManager.assetDock.GetAssetFromDock(12 + System.Array.IndexOf(iconCats, cat), false, item);
	}

	/// <summary>
	/// The store's close button, and the no-internet popup's close: back to the customisation page.
	/// </summary>
	public void CloseStore()
	{
		CONTROLLER.CurrentPage = "customisation";
		ScriptHandler.Instance.customisationPage.EnableCamera(true);
		NGUITools.Destroy(gameObject);
	}

	/// <summary>
	/// A sub-menu that lost the network closes the store; the no-internet popup it shows brings the
	/// page back.
	/// </summary>
	public void CloseStoreFromSubMenu()
	{
		NGUITools.Destroy(gameObject);
	}

	/// <summary>
	/// The no-coins popup's close: closes the open sub-menu.
	/// </summary>
	public void CloseSubBuyMenu()
	{
		subBuyMenu.CloseSubMenu();
	}
}
