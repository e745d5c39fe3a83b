/*
 * Tests the customisation store's piece offer against the test server. OpenStore opens the
 * customisation page with a given coin total and number of hm_1 pieces, then opens the store, and
 * Owned reads the server's count back. One piece costs 100 times the number of the next piece, so
 * with 3 owned it costs 400 and with 4 owned 500. Purchases, the offer timing out and a lost
 * connection are checked both on the labels and on the server's totals.
 */
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>The page open with these coins and pieces of the offer (hm_1 at 100 a piece), the store open.</summary>
	static TestGame OpenStore(int coins, int owned, System.Action<GameServer.Options> options = null)
	{
		// The server player's hm_1 pieces are set before the page opens, so the store reads them
		// on its first load.
		TestGame g = CustomisationTests.OpenPage(coins, p => CustomisationTests.Own(p, "hm", 1, owned), options);
		g.Player.Tap("CustomStore");
		return g;
	}

	static int Owned(TestGame g)
	{
		// Player id 1 is the player the store buys for, and its hm_1 count sits at
		// pieces["hm"][0].
		return g.Server.players[1].pieces["hm"][0];
	}

	static SubBuyMenu Sub
	{
		// Null when no SubBuyMenu clone is active, which is how the tests check that the sub-menu
		// closed.
		get { return Player.FindActive("SubBuyMenu(Clone)")?.GetComponent<SubBuyMenu>(); }
	}

	[Fact]
	public void TheStoreShowsTheOfferOrWithoutTheServerTheNoInternetPopup()
	{
		using TestGame g = OpenStore(20000, 3);
		Assert.Equal("customisationstorepage", CONTROLLER.CurrentPage);
		CustomisationStore store = CustomisationStore.instance;
		Assert.Equal("Hair 2", store.itemName.text);
		Assert.Equal("3/25", store.count.text);
		Assert.Equal("400", store.price.text);
		Assert.Equal("20000", store.coins.text);
		// The offer's icon is the same texture object as the asset dock's icons_M[0][1].
		Assert.Same(AssetManager.assetDock.icons_M[0][1], store.icon.mainTexture);
		g.Player.Tap("CloseStore");
		Assert.Equal("customisation", CONTROLLER.CurrentPage);
		Assert.True(ScriptHandler.Instance.customisationPage.uiCharCam.activeSelf);

		// Offline, the store is not created: the page becomes NoInternetPopUp and the character
		// camera is hidden until OK brings the customisation page back.
		g.StopServer();
		g.Player.Tap("CustomStore");
		Assert.Equal("NoInternetPopUp", CONTROLLER.CurrentPage);
		Assert.False(ScriptHandler.Instance.customisationPage.uiCharCam.activeSelf);
		Assert.Null(Player.FindActive("CustomisationStore(Clone)"));
		g.Player.Tap("NoInternetOK");
		Assert.Equal("customisation", CONTROLLER.CurrentPage);
		Assert.True(ScriptHandler.Instance.customisationPage.uiCharCam.activeSelf);
	}

	[Fact]
	public void BuyingOnePieceRefreshesTheCountsAndASecondTapBuysNothing()
	{
		using TestGame g = OpenStore(20000, 3);
		g.Player.Tap("Offer");
		Assert.Equal("subbuymenupage", CONTROLLER.CurrentPage);
		GameObject buyOne = Player.FindActive("BuyOne");
		// Tapping through UICamera and stepping one Player.Step at a time until the coins move
		// lets the second tap land while the sub-menu still exists. Only one piece is bought:
		// 20000 − 400 = 19600, the count becomes 4/25 and the next price 500.
		UICamera.Tap(buyOne);
		while (UserProfile.Coins == 20000)
		{
			g.Player.Wait(Player.Step);
		}
		// The sub-menu is still there for this frame: the second tap.
		UICamera.Tap(buyOne);
		g.Player.Wait(1);
		Assert.Equal(4, Owned(g));
		Assert.Equal(19600, UserProfile.Coins);
		Assert.Null(Sub);
		Assert.Equal("customisationstorepage", CONTROLLER.CurrentPage);
		Assert.Equal("4/25", CustomisationStore.instance.count.text);
		Assert.Equal("500", CustomisationStore.instance.price.text);
		Assert.Equal("19600", CustomisationStore.instance.coins.text);
		Assert.Equal("4/25", CustomisationTests.Item("hm_1").countLabel.text);
	}

	[Fact]
	public void TenPiecesCostTheRisingSumAndAreSoldOutUnderTenFreePlaces()
	{
		using TestGame g = OpenStore(20000, 3);
		g.Player.Tap("Offer");
		// Ten pieces, the 4th to the 13th, cost 400 + 500 + … + 1300 = 8500, which leaves 11500
		// coins and 13 owned.
		Assert.Equal("8500", Sub.tenPiecePrice.text);
		g.Player.Tap("BuyTen");
		Assert.Equal(13, Owned(g));
		Assert.Equal(11500, UserProfile.Coins);
		// The server count is set to 16 directly, and the store is reopened to read it. With only
		// 9 of 25 places free, ten pieces show Sold Out, BuyTen buys nothing and the sub-menu
		// stays open.
		g.Server.players[1].pieces["hm"][0] = 16;
		g.Player.Tap("CloseStore");
		g.Player.Tap("CustomStore");
		g.Player.Tap("Offer");
		Assert.Equal("Sold Out", Sub.tenPiecePrice.text);
		g.Player.Tap("BuyTen");
		Assert.Equal(16, Owned(g));
		Assert.NotNull(Sub);
	}

	[Fact]
	public void TheLastPieceCompletesTheItemAndTheNextIsOffered()
	{
		using TestGame g = OpenStore(20000, 24);
		g.Player.Tap("Offer");
		// The 25th piece completes Hair 2, so the store moves on to Hair 3 at 0/25, priced at 100
		// for its first piece.
		g.Player.Tap("BuyOne");
		Assert.Equal(25, Owned(g));
		Assert.Equal("Hair 3", CustomisationStore.instance.itemName.text);
		Assert.Equal("0/25", CustomisationStore.instance.count.text);
		Assert.Equal("100", CustomisationStore.instance.price.text);
	}

	[Fact]
	public void WithoutEnoughCoinsThePriceDarkensAndTheNoCoinsPopupClosesTheSubMenu()
	{
		using TestGame g = OpenStore(300, 3);
		g.Player.Tap("Offer");
		// 300 coins is below the 400 price, so the price turns black and BuyOne opens NoCoins. Its
		// OK closes the sub-menu, and nothing is bought.
		Assert.Equal(Color.black, Sub.onePiecePrice.color);
		g.Player.Tap("BuyOne");
		Assert.Equal("NoCoins", CONTROLLER.CurrentPage);
		g.Player.Tap("NoCoinsOK");
		Assert.Null(Sub);
		Assert.Equal("customisationstorepage", CONTROLLER.CurrentPage);
		Assert.Equal(3, Owned(g));
	}

	[Fact]
	public void WhenTheOfferRunsOutBuyingShowsTheResetPopup()
	{
		using TestGame g = OpenStore(20000, 3, o => o.offerSeconds = 5);
		g.Player.Tap("Offer");
		g.Player.Wait(5);
		Assert.Equal("00:00:00", CustomisationStore.instance.timeLeft.text);
		g.Player.Tap("BuyOne");
		Assert.True(Sub.resetPopUp.activeSelf);
		g.Player.Tap("OfferEndedOk");
		Assert.Null(Sub);
		Assert.Equal(3, Owned(g));
	}

	[Fact]
	public void LosingTheNetworkWhileBuyingClosesTheStore()
	{
		using TestGame g = OpenStore(20000, 3);
		g.Player.Tap("Offer");
		// Losing the server in the middle of a purchase destroys the store, which is checked with
		// == because Unity reports destroyed objects as equal to null. The coins stay at 20000.
		g.StopServer();
		g.Player.Tap("BuyOne");
		Assert.Equal("NoInternetPopUp", CONTROLLER.CurrentPage);
		Assert.True(CustomisationStore.instance == null);
		g.Player.Tap("NoInternetOK");
		Assert.Equal("customisation", CONTROLLER.CurrentPage);
		Assert.True(ScriptHandler.Instance.customisationPage.uiCharCam.activeSelf);
		Assert.Equal(20000, UserProfile.Coins);
	}

	[Fact]
	public void TheServerRefusesAPurchaseTheCoinsDoNotCover()
	{
		using TestGame g = TestGame.Start();
		// Posts straight to the buy route. 399 coins is one short of the 400 price of the fourth
		// piece, so the server answers with an error and leaves both pieces and coins unchanged.
		g.Server.players[1] = new GameServer.Player { id = 1, name = "Tester", coins = 399 };
		CustomisationTests.Own(g.Server.players[1], "hm", 1, 3);
		using HttpClient http = new HttpClient();
		string answer = http.PostAsync(g.Server.baseUrl + "buy", new FormUrlEncodedContent(new Dictionary<string, string>
			{ { "id", "1" }, { "item", "hm_1" }, { "count", "1" } })).Result.Content.ReadAsStringAsync().Result;
		Assert.Equal("{\"error\":\"not enough coins\"}", answer);
		Assert.Equal(3, Owned(g));
		Assert.Equal(399, g.Server.players[1].coins);
	}
}
