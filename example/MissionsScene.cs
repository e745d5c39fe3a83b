using UnityEngine;

/// <summary>
/// The missions page: the category list (a scroll view whose table gets one copy of the category
/// element prefab a category), the level table with its fifteen level buttons, the back button;
/// and the main menu's endless button of EndlessModeScript.
/// </summary>
public static partial class Scenes
{
	static partial void BuildMissionsPage(ScriptHandler sh)
	{
		MissionsMode mm = sh.missionsMode;
		GameObject page = mm.gameObject;
		page.SetActive(false);
		Label(page, "MissionsTitle", "MISSIONS");
		Button(page, "MissionsBack", sh, "HideMissionsMode");

		// Categories: the scroll view holds the table the elements go into.
		mm.catScrollTable.transform.parent = mm.catScroll.transform;
		mm.catScrollTable.AddComponent<UITable>();
		Object.DestroyImmediate(mm.categoryElement);
		mm.categoryElement = ActiveTemplate(CategoryElement());

		// Levels: fifteen buttons, as many as a category has levels.
		mm.missionTable.SetActive(false);
		MMMissionBlocks blocks = mm.missionTable.AddComponent<MMMissionBlocks>();
		blocks.tab = mm.missionTable.AddComponent<UITable>();
		blocks.mmBtn = new MMButtons[15];
		for (int i = 0; i < blocks.mmBtn.Length; i++)
		{
			GameObject level = Child(mm.missionTable, "Level_" + (i + 1));
			level.AddComponent<UIButton>();
			level.AddComponent<Collider>();
			MMButtons b = level.AddComponent<MMButtons>();
			b.missionName = Label(level, "LevelNumber", string.Empty + (i + 1));
			b.logo = Child<UISprite>(level, "Logo");
			b.starGO = new GameObject[3];
			for (int s = 0; s < 3; s++)
			{
				b.starGO[s] = Child(level, "Stars_" + (s + 1), false);
				Label(b.starGO[s], "StarsText", (s + 1) + " STAR" + (s == 0 ? string.Empty : "S"));
			}
			blocks.mmBtn[i] = b;
		}

		// The menu's EndlessModeScript; the endless start is the EndlessMode button.
		Child<EndlessModeScript>(sh.mainMenu.gameObject, "EndlessModeScript");
	}

	/// <summary>A category's element: its button, name, runs, stars, icon and background.</summary>
	static GameObject CategoryElement()
	{
		GameObject element = Prefab("CategoryElement");
		MMCategoryElement e = element.AddComponent<MMCategoryElement>();
		element.AddComponent<UIDragScrollView>();
		e.btn = element.AddComponent<UIButton>();
		e.title = Label(element, "CategoryName");
		e.runsTxt = Label(element, "CategoryRuns");
		e.starsTxt = Label(element, "CategoryStars");
		e.buttonIcon = Child<UISprite>(element, "Icon");
		e.bgSprite = Child<UISprite>(element, "Background");
		return element;
	}
}
