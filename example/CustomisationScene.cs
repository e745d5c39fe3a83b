using UnityEngine;

/// <summary>
/// The customisation parts of the scenes: the MainMenu's dress-up page with its download popups and
/// its store, and the ground's Customisation that dresses the players.
/// </summary>
public static partial class Scenes
{
	/// <summary>The sub-tabs in toggleObjects' order, with the grid (uiElements, male) each shows.</summary>
	static readonly string[] subTabs = { "Hair", "HeadGear", "WarPaint", "Glasses", "Armour", "Jersey", "Pants", "Pads" };
	static readonly int[] subTabGrids = { 0, 1, 3, 2, 4, 5, 6, 7 };
	/// <summary>The grids in uiElements' order (male 0-7, the female ones 8-15 follow).</summary>
	static readonly string[] gridNames = { "HairGrid", "HeadGearGrid", "GlassesGrid", "WarPaintGrid", "ArmourGrid", "JerseyGrid", "PantsGrid", "PadsGrid" };
	/// <summary>The model's parts in maleMat's and femaleMat's order.</summary>
	static readonly string[] modelParts = { "Face", "Jersey", "Pants", "Hair", "ShoulderPad", "Glasses", "Pads" };

	static partial void BuildCustomisationPage(ScriptHandler sh)
	{
		CustomisationUI page = sh.customisationPage;
		GameObject p = page.gameObject;
		p.name = "CustomisationPage";
		p.SetActive(false);

		// The 3D model that turns, with a head bone for the hair or headgear and two shoulder pads a
		// gender; the camera that shows it.
		page.uiCharCam.name = "CharacterCamera";
		page.uiCharCam.AddComponent<Camera>();
		page.uiCharCam.SetActive(false);
		page.BatmanModel.name = "CharacterModel";
		page.maleModel.transform.parent = page.BatmanModel.transform;
		page.femaleModel.transform.parent = page.BatmanModel.transform;
		page.femaleModel.SetActive(false);
		page.mHeadBone.transform.parent = page.maleModel.transform;
		page.fHeadBone.transform.parent = page.femaleModel.transform;
		page.sPad = new GameObject[4];
		for (int a = 0; a < 4; a++)
		{
			page.sPad[a] = Child(a < 2 ? page.maleModel : page.femaleModel, "ShoulderPad" + (a % 2 + 1), false);
		}
		page.maleMat = new Material[7];
		page.femaleMat = new Material[7];
		for (int a = 0; a < 7; a++)
		{
			page.maleMat[a] = new Material { name = "M_" + modelParts[a] };
			page.femaleMat[a] = new Material { name = "F_" + modelParts[a] };
			Child<Renderer>(page.maleModel, modelParts[a]).sharedMaterial = page.maleMat[a];
			Child<Renderer>(page.femaleModel, modelParts[a]).sharedMaterial = page.femaleMat[a];
		}
		page.hMat = new Material { name = "HeadGear" };
		page.swatch = new Texture2D(64, 64) { name = "swatch" };

		// The item prefab: a toggle of the one group (only the shown grid's items are enabled), its
		// button (CustomisationUI sets the onClick), the name and count labels, the lock and the image.
		GameObject item = page.itemGO;
		item.name = "Item";
		item.SetActive(false);
		UIToggle itemToggle = item.AddComponent<UIToggle>();
		itemToggle.group = 1;
		item.AddComponent<UIButton>();
		Child<UITexture>(item, "Image");
		CustomisationItem ci = item.AddComponent<CustomisationItem>();
		ci.thisToggle = itemToggle;
		ci.nameLabel = Label(item, "Name");
		ci.countLabel = Label(item, "Count");
		ci.lockObject = Child<UISprite>(item, "Lock").gameObject;

		// The main tabs each show a panel with its sub-tabs and a scroll view a gender; a sub-tab
		// shows its grid in both.
		page.uiElements = new GameObject[16];
		page.uiGridElements = new UIGrid[16];
		page.uiScrollElements = new UIScrollView[6];
		page.toggleObjects = new UIToggle[8];
		GameObject tabs = Child(p, "Tabs");
		string[] mainTabs = { "Button-Head", "Button-UpperBody", "Button-LowerBody" };
		int[] firstSubTab = { 0, 4, 6, 8 };
		for (int t = 0; t < 3; t++)
		{
			GameObject panel = Child(p, mainTabs[t].Substring(7) + "Panel");
			UIToggle mainTab = Child<UIToggle>(tabs, mainTabs[t]);
			mainTab.group = 10;
			Wire(mainTab.gameObject, page, "ChangeMainTab");
			mainTab.onChange.Add(new EventDelegate(() => panel.SetActive(mainTab.value)));
			mainTab.value = t == 0;
			panel.SetActive(t == 0);
			page.uiScrollElements[t] = Child<UIScrollView>(panel, "Scroll_M");
			page.uiScrollElements[t + 3] = Child<UIScrollView>(panel, "Scroll_F");
			for (int s = firstSubTab[t]; s < firstSubTab[t + 1]; s++)
			{
				int g = subTabGrids[s];
				for (int f = 0; f < 2; f++)
				{
					page.uiGridElements[g + 8 * f] = Child<UIGrid>(page.uiScrollElements[t + 3 * f].gameObject, gridNames[g] + (f == 0 ? "_M" : "_F"), false);
					page.uiElements[g + 8 * f] = page.uiGridElements[g + 8 * f].gameObject;
				}
				UIToggle subTab = Child<UIToggle>(panel, subTabs[s]);
				subTab.group = 11 + t;
				Wire(subTab.gameObject, page, "ChangeTab");
				GameObject gridM = page.uiElements[g], gridF = page.uiElements[g + 8];
				subTab.onChange.Add(new EventDelegate(() =>
				{
					gridM.SetActive(subTab.value);
					gridF.SetActive(subTab.value);
				}));
				// Each panel opens on its first tab, the upper body on the jerseys.
				subTab.value = s == 0 || s == 5 || s == 6;
				page.toggleObjects[s] = subTab;
			}
		}

		// The page's buttons and popups.
		page.genderLabel.gameObject.name = "Gender";
		page.genderLabel.text = "SELECT FEMALE";
		Wire(page.genderLabel.gameObject, page, "ChangeSex");
		Button(p, "Reset", page, "ResetButtonPressed");
		Button(p, "Back", page, "BackBtnPressed");
		Button(p, "CustomStore", sh, "ButtonClicked");
		page.resetPopUp.name = "ResetPopUp";
		page.resetPopUp.SetActive(false);
		Label(page.resetPopUp, "ResetText", "Reset your player to the last saved look?");
		Button(page.resetPopUp, "ResetYes", page, "ResetCustomisations");
		Button(page.resetPopUp, "ResetNo", page, "HidePopUp");
		page.warningPopUp.name = "WarningPopUp";
		page.warningPopUp.SetActive(false);
		Label(page.warningPopUp, "WarningText", "Your matches are played with the gender chosen in Settings; this only changes the player you dress.");
		Button(page.warningPopUp, "WarningOk", page, "HideWarning");
		page.lockPage.name = "LockPage";
		page.lockPage.SetActive(false);
		page.lockDesc.gameObject.name = "LockDesc";
		page.lockDesc.transform.parent = page.lockPage.transform;
		Button(page.lockPage, "CloseLock", page, "CloseLockPage");

		// The download's progress popup (the quality popup's buttons are the main menu's popups').
		sh.dP.transform.parent = sh.downloadProgressPopUp.transform;
		sh.dP.descLabel.gameObject.name = "DownloadDesc";
		sh.dP.bar.gameObject.name = "DownloadBar";
		sh.dP.bar.width = 0;

		// The store prefab and the sub-menu that buys the offer's pieces.
		sh.csGO = ActiveTemplate(new GameObject("CustomisationStore"));
		CustomisationStore store = sh.csGO.AddComponent<CustomisationStore>();
		GameObject sub = ActiveTemplate(new GameObject("SubBuyMenu"));
		SubBuyMenu buy = sub.AddComponent<SubBuyMenu>();
		store.subBuyMenuPrefab = sub;
		Fill(store);
		store.itemName.gameObject.name = "OfferName";
		store.count.gameObject.name = "OfferCount";
		store.price.gameObject.name = "OfferPrice";
		store.coins.gameObject.name = "StoreCoins";
		store.timeLeft.gameObject.name = "OfferTime";
		Wire(store.icon.gameObject, store, "OpenSubBuyMenu").gameObject.name = "Offer";
		Button(sh.csGO, "CloseStore", store, "CloseStore");
		buy.resetPopUp = Child(sub, "OfferEndedPopUp", false);
		Label(buy.resetPopUp, "OfferEndedText", "This offer has ended. A new one is on its way.");
		Button(buy.resetPopUp, "OfferEndedOk", buy, "ClosePopUp");
		Fill(buy);
		buy.title.gameObject.name = "BuyTitle";
		buy.count.gameObject.name = "BuyCount";
		buy.onePiecePrice.gameObject.name = "OnePiecePrice";
		buy.tenPiecePrice.gameObject.name = "TenPiecePrice";
		buy.userCoins.gameObject.name = "BuyCoins";
		buy.imgTex.gameObject.name = "BuyImage";
		Button(sub, "BuyOne", buy, "BuyOnePiece");
		Button(sub, "BuyTen", buy, "BuyTenPieces");
		Button(sub, "CloseSubMenu", buy, "CloseSubMenu");
	}

	static partial void BuildGroundCustomisation(GameObject ground, bool female)
	{
		GroundController gc = ground.GetComponent<GroundController>();
		GameObject players = Child(ground, "Players");
		gc.FielderHaedBone = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			gc.FielderHaedBone[i] = Child(Child(players, "Fielder" + (i + 1)), "HeadBone");
		}
		gc.BowlerHeadBone = Child(Child(players, "Bowler"), "HeadBone");
		gc.Fielder10HeadBone = Child(Child(players, "Fielder10"), "HeadBone");
		GameObject batsman = Child(players, "Batsman");
		gc.BatsmanHeadBone = Child(batsman, "HeadBone");

		Customisation c = Child<Customisation>(ground, "Customisation");
		// The outfits of the fielders, bowler and keeper that are dressed at random; the last
		// repeats the third.
		c.o_jersey = new Renderer[13];
		c.o_pant = new Renderer[13];
		c.o_face = new Renderer[13];
		for (int i = 0; i < 13; i++)
		{
			GameObject body = Child(players, "Outfit" + (i + 1));
			c.o_jersey[i] = Child<Renderer>(body, "Jersey");
			c.o_pant[i] = Child<Renderer>(body, "Pants");
			c.o_face[i] = Child<Renderer>(body, "Face");
		}
		// The batsman's materials, which the saved outfit dresses.
		c.jersey_Mat = new Material { name = "Batsman_Jersey" };
		c.pant_Mat = new Material { name = "Batsman_Pants" };
		c.face_Mat = new Material { name = "Batsman_Face" };
		c.glass_Mat = new Material { name = "Batsman_Glasses" };
		c.pad_Mat = new Material { name = "Batsman_Pads" };
		c.sPad_Mat = new Material { name = "Batsman_ShoulderPad" };
		foreach (Material m in new Material[] { c.jersey_Mat, c.pant_Mat, c.face_Mat, c.glass_Mat, c.pad_Mat })
		{
			Child<Renderer>(batsman, m.name.Substring(8)).sharedMaterial = m;
		}
		c.sPad = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			c.sPad[i] = Child(batsman, "ShoulderPad" + (i + 1), false);
			c.sPad[i].AddComponent<Renderer>().sharedMaterial = c.sPad_Mat;
		}
		// The preview copies (0 male, 1 female) that the batsman's look is also put on; its shoulder
		// pads, as the batsman's, are pad 1 and pad 2.
		GameObject preview = Child(ground, "PlayerPreview");
		c.ui_headBone = new GameObject[2];
		c.ui_sPad = new GameObject[2];
		c.ui_sPad_Mat = new Material[2];
		c.ui_jersey_Mat = new Material[2];
		c.ui_pant_Mat = new Material[2];
		c.ui_face_Mat = new Material[2];
		for (int i = 0; i < 2; i++)
		{
			string g = i == 0 ? "_M" : "_F";
			GameObject model = Child(preview, "Model" + g);
			c.ui_headBone[i] = Child(model, "HeadBone");
			c.ui_sPad[i] = Child(preview, "ShoulderPad" + (i + 1), false);
			c.ui_sPad_Mat[i] = new Material { name = "Preview_ShoulderPad" + g };
			c.ui_jersey_Mat[i] = new Material { name = "Preview_Jersey" + g };
			c.ui_pant_Mat[i] = new Material { name = "Preview_Pants" + g };
			c.ui_face_Mat[i] = new Material { name = "Preview_Face" + g };
		}
	}
}
