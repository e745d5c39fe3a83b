/*
 * Popup for buying a store item with coins, either one piece or ten at once. SetValuesForSubBuy
 * fills the labels and preview image, prices one and ten pieces, and turns any price the player
 * can't afford black. The buy buttons check blockPurchase, stock and coins. BuyProduct then checks
 * the network, calls the server purchase, refetches unlocks and the store list, subtracts the
 * coins locally and destroys the popup. Coins are read once in Awake, so affordability uses that
 * snapshot.
 */
using UnityEngine;
using System.Collections;

public class SubBuyMenu : MonoBehaviour
{
	private string itemSelected=string.Empty;
	private int availableCoins;
	private int itemPrice;
	private int itemPriceForTen;
	private bool purchased;
	public UILabel title;
	public UILabel count;
	public UILabel onePiecePrice;
	public UILabel tenPiecePrice;
	public UILabel userCoins;
	public UITexture imgTex;
	
	[HideInInspector]public bool blockPurchase=false;
	public GameObject resetPopUp;

	void Awake()
	{
		userCoins.text = string.Empty+UserProfile.Coins;
		availableCoins = UserProfile.Coins;
	}

	void CheckForTenPieces(string countVal, int price)
	{
		int val = int.Parse(countVal);
		// Base unit price, found by integer division with the owned count plus one.
		int oneP = price / (val + 1);
		// Ten more must fit under a cap of 25: val 15 allows it, while val 16 shows Sold Out.
		if (25 - val >= 10) {
			for (int i = 0; i < 10; i++) {
				// Sums (val+1) through (val+10) times oneP onto itemPriceForTen, which starts at 0
				// in each new popup. Example: val 2 and price 300 give oneP 100, and 3 through 12
				// sum to 75, so the price is 7500.
				int nVal = (val + 10 - i) * oneP;
				itemPriceForTen += nVal;
			}
			tenPiecePrice.text = string.Empty + itemPriceForTen;
			CheckForAvailableCoins (true);
		} else {
			tenPiecePrice.text = "Sold Out";
			tenPiecePrice.color=Color.black;
		}
	}

	bool CheckForAvailableCoins(bool isForTen)
	{
		if (!isForTen)
		{
			// Returns whether the price fits within availableCoins. A price that doesn't fit turns
			// its label black.
			if(itemPrice <= availableCoins)
				return true;
			else
				onePiecePrice.color=Color.black;
				return false;
		} else {
			if(itemPriceForTen <= availableCoins)
				return true;
			else
				tenPiecePrice.color=Color.black;
				return false;
		}
	}

	IEnumerator BuyProduct(bool isForTen)
	{
        ScriptHandler.Instance.ShowLoadingScreen();
		yield return StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
		if(NetworkManager.Instance.IsNetworkConnected)
		{
	        // purchased blocks a second server purchase from this popup; a repeat call only closes
	        // it.
	        if (!purchased)
	        {
				if (!isForTen)
				{
		            yield return StartCoroutine(PHPManager.Instance.BuyItem(itemSelected));
				}
				else
				{
					yield return StartCoroutine(PHPManager.Instance.Buy10Items(itemSelected));
				}
	            yield return new WaitForEndOfFrame();
	            // After the buy, unlocks and the store list are refetched before the store values
	            // are reset.
	            yield return StartCoroutine(PHPManager.Instance.GetUnlocks());
	            yield return StartCoroutine(PHPManager.Instance.GetStoreList());
				StartCoroutine(CustomisationStore.instance.ResetStoreValues());
				// Coins are subtracted locally, using the price computed in this popup.
				if (isForTen)
					UserProfile.Coins -= itemPriceForTen;
				else
					UserProfile.Coins -= itemPrice;
	            purchased = true;
	        }
	        yield return null;
			ScriptHandler.Instance.HideLoadingScreen();
	        CloseSubMenu();
		}
		else
		{
			// Without a connection the whole store closes, not just this popup, after the
			// no-internet popup is shown.
			ScriptHandler.Instance.HideLoadingScreen();
			CONTROLLER.CurrentPage="customisation";
			ScriptHandler.Instance. ShowNoInternetPopup();
			CloseStore();
		}
        
	}

	public void SetValuesForSubBuy(string name, string countVal,string price, string itemSel, Texture tex)
	{
		title.text = name;
		count.text = countVal;
		itemPrice = int.Parse (price);
		onePiecePrice.text = price;
		// Only the part of countVal before '/' is used as the owned count; for example, "2/25"
		// gives 2.
		string[] countArr = countVal.Split ('/');
		CheckForTenPieces (countArr [0], itemPrice);
		itemSelected = itemSel;
        CheckForAvailableCoins(false);
		imgTex.mainTexture = tex;
		float wSize = tex.width;
		float hSize = tex.height;
		// Width over height keeps the image's aspect ratio at a fixed height of 180. A 360x180
		// texture gives 2 and is shown 360 wide.
		float rValue = wSize / hSize; 
		imgTex.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
		imgTex.aspectRatio = rValue;
		imgTex.height = 180;
	}

    public void BuyOnePiece()
    {
		if (!blockPurchase) {
	        if(CheckForAvailableCoins(false))
	        {
				StartCoroutine(BuyProduct(false));
	        }
	        else
	        {
	            ScriptHandler.Instance.ShowNoCoinsPopup();
	        }
		}
		else{
			// When blockPurchase is set, both buy buttons show resetPopUp instead, and ClosePopUp
			// then closes this popup as well.
			NGUITools.SetActive(resetPopUp,true);
		}

	}

	public void BuyTenPieces()
	{
		if (!blockPurchase)
		{
			// The Sold Out text doubles as the stock check for ten pieces.
			if(tenPiecePrice.text != "Sold Out")
			{
				if (CheckForAvailableCoins(true))
				{
					StartCoroutine(BuyProduct(true));
				}
				else
				{
					ScriptHandler.Instance.ShowNoCoinsPopup();
				}
			}
		}
		else
		{
			NGUITools.SetActive(resetPopUp,true);
		}
	}

	public void ClosePopUp()
	{
		NGUITools.SetActive(this.resetPopUp,false);
		CloseSubMenu();
	}

	public void CloseSubMenu()
	{
		// Returns CurrentPage to the store page before destroying the popup.
		CONTROLLER.CurrentPage = "customisationstorepage";
		NGUITools.Destroy (gameObject);
	}

	public void CloseStore()
	{
		CustomisationStore.instance.CloseStoreFromSubMenu ();
		NGUITools.Destroy (gameObject);
	}
}
