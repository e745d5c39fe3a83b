using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: builds each scene in code, as the scene files would hold it. The parts of a
/// scene that belong to one area of the game are built in the partial methods of the other files.
/// </summary>
public static partial class Scenes
{
	/// <summary>The game server's address: PHPManager's inspector field, set in the start scene.</summary>
	public static string ServerUrl = "http://127.0.0.1:5080/";

	static List<GameObject> roots = new List<GameObject>();

	public static void Register()
	{
		Engine.AddScene("Splash", () => Build(BuildSplash));
		Engine.AddScene("MainMenu", () => Build(BuildMainMenu));
		Engine.AddScene("Ground_M", () => Build(() => BuildGround(false)));
		Engine.AddScene("Ground_F", () => Build(() => BuildGround(true)));
	}

	/// <summary>
	/// A scene's objects are made inactive and wired first; then its roots wake in order, as a
	/// loaded scene does.
	/// </summary>
	static void Build(Action build)
	{
		roots.Clear();
		build();
		List<GameObject> made = new List<GameObject>(roots);
		roots.Clear();
		foreach (GameObject root in made)
		{
			root.SetActive(true);
		}
	}

	/// <summary>A root object of the scene being built (it wakes when the scene is built).</summary>
	public static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	/// <summary>A child object; inactive children stay so, as prefabs and hidden popups do.</summary>
	public static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	public static T Child<T>(GameObject parent, string name, bool active = true) where T : Component
	{
		return Child(parent, name, active).AddComponent<T>();
	}

	public static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel label = Child<UILabel>(parent, name);
		label.text = text;
		return label;
	}

	/// <summary>A button whose onClick names a method of target, as a scene wires it.</summary>
	public static UIButton Button(GameObject parent, string name, MonoBehaviour target, string method, bool active = true)
	{
		UIButton button = Child<UIButton>(parent, name, active);
		button.onClick.Add(new EventDelegate(target, method));
		return button;
	}

	/// <summary>Adds a button to an object that already exists (a prefab's or a filled field's).</summary>
	public static UIButton Wire(GameObject go, MonoBehaviour target, string method)
	{
		UIButton button = go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(target, method));
		return button;
	}

	/// <summary>
	/// Gives every public reference field that is still unset a fresh child object of the field's
	/// type, named after the field, as the scene file would hold it; the new components are filled
	/// the same way. Arrays, lists and prefabs are set by hand; fields that the scene leaves empty
	/// are named in leaveUnset.
	/// </summary>
	public static void Fill(Component c, params string[] leaveUnset)
	{
		Fill(c, 3, leaveUnset);
	}

	static void Fill(Component c, int depth, string[] leaveUnset)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if ((f.GetValue(c) is UnityEngine.Object o && o != null) || Array.IndexOf(leaveUnset, f.Name) >= 0)
			{
				continue;
			}
			Type t = f.FieldType;
			if (t == typeof(GameObject))
			{
				f.SetValue(c, Child(c.gameObject, f.Name));
			}
			else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Transform))
			{
				Component added = Child(c.gameObject, f.Name).AddComponent(t);
				f.SetValue(c, added);
				if (depth > 1 && added is MonoBehaviour)
				{
					Fill(added, depth - 1, new string[0]);
				}
			}
		}
	}

	public static T Find<T>(GameObject root, string name) where T : Component
	{
		foreach (T c in root.GetComponentsInChildren<T>(true))
		{
			if (c.gameObject.name == name)
			{
				return c;
			}
		}
		return null;
	}

	/// <summary>An inactive template that NGUITools.AddChild clones.</summary>
	public static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	// The start scene: the persistent objects and the start script.
	static void BuildSplash()
	{
		Root("DoNotDestroyOnLoad").AddComponent<WatchVideoScript>();
		Root("NavigationBack").AddComponent<NavigationBack>();
		Root("ContestController").AddComponent<ContestController>();
		Root("PHPManager").AddComponent<PHPManager>().serverURL = ServerUrl;
		Root("NetworkManager").AddComponent<NetworkManager>();
		Root("ServerSettings").AddComponent<ServerSettings>();
		Root("AssetManager").AddComponent<AssetManager>();
		Root("ServerManager").AddComponent<ServerManager>();
		Root("MoPubAndEventListener").AddComponent<MoPubAndEventListener>();
		Root("GoogleMobileAnalytics").AddComponent<GoogleMobileAnalytics>();
		Root("Missions").AddComponent<Missions>();
		Root("FrustrationSystem").AddComponent<FrustrationSystem>();
		Root("Splash").AddComponent<SplashScreen>();
	}

	static void BuildMainMenu()
	{
		GameObject uiRoot = Root("UI Root");
		ScriptHandler sh = uiRoot.AddComponent<ScriptHandler>();
		sh.UiRoot = uiRoot;
		// Pages that the main menu's buttons add.
		sh.AboutPrefab = Prefab("AboutPage");
		sh.AboutPrefab.AddComponent<About>();
		sh.HelpPrefab = Prefab("HelpPage");
		sh.HelpPrefab.AddComponent<Help>();
		sh.RateReviewPrefab = Prefab("RateAndReviewPage");
		sh.RateReviewPrefab.AddComponent<RateAndReview>();
		sh.StorePrefab = Prefab("StorePage");
		sh.StorePrefab.AddComponent<Store>();
		sh.SettingsPrefab = Prefab("SettingsPage");
		sh.SettingsPrefab.AddComponent<Settings>();
		// The pages' scripts are set when a page opens; the sign-in and store prefabs are built below.
		Fill(sh, "aboutScript", "helpScript", "randRScript", "storeScript", "settingScript", "OnlineSyncingPrefab",
			"csGO", "custiomisationStoreGO");
		sh.loadingScreen.SetActive(false);
		foreach (GameObject popup in new GameObject[] { sh.noInternetPopup, sh.noPlayersFoundPopup, sh.randomDropHowTo,
			sh.roomNotFoundError, sh.gameAbandonedPopup, sh.noCoinsPopup, sh.duplicatePlayerPopup, sh.serverDisconnectedPopup,
			sh.disableOnlineSyncPopup, sh.disableOnlineSyncFailed, sh.infoPopUp, sh.leaguePopUp, sh.signInWarningPopUp,
			sh.downloadPopUp, sh.downloadProgressPopUp, sh.serverMaintenancePopup, sh.gameUpdatePopup, sh.gameExitPopup,
			sh.EarnFreeCoinsPopup, sh.EarnFreeCoins, sh.EarnFreeCoinsDisabled })
		{
			popup.SetActive(false);
		}
		// The main menu's own buttons all go to ScriptHandler.ButtonClicked, which reads the name.
		GameObject menu = sh.mainMenu.gameObject;
		foreach (string name in new string[] { "MissionsMode", "Multiplayer", "EndlessMode", "Leaderboard", "Store",
			"RateAndShare", "About", "Settings", "Help", "fblike", "ADBanner_01", "ADBanner_02", "Greedy_01", "HowTo",
			"Contest_Mode", "Contest_Leaderboard" })
		{
			Button(menu, name, sh, "ButtonClicked");
		}
		Wire(sh.mainMenu.unlockedCustomisation, sh, "ButtonClicked").gameObject.name = "Customisation";
		Wire(sh.mainMenu.Username.gameObject, sh.mainMenu, "UsernameOnClick");
		BuildMainMenuPopups(sh);
		BuildSignIn(sh);
		BuildMissionsPage(sh);
		BuildCustomisationPage(sh);
		BuildContestPanel(sh);
		BuildMultiplayerPage(sh);
	}

	static void BuildGround(bool female)
	{
		GameObject ground = Root("Ground");
		ground.AddComponent<GroundController>();
		BuildGroundScreens(ground, female);
		BuildGroundCustomisation(ground, female);
		BuildGroundContest(ground);
		BuildGroundMultiplayer(ground);
	}

	// The areas' parts, each in its own file.
	static partial void BuildMainMenuPopups(ScriptHandler sh);
	static partial void BuildSignIn(ScriptHandler sh);
	static partial void BuildMissionsPage(ScriptHandler sh);
	static partial void BuildCustomisationPage(ScriptHandler sh);
	static partial void BuildContestPanel(ScriptHandler sh);
	static partial void BuildMultiplayerPage(ScriptHandler sh);
	static partial void BuildGroundScreens(GameObject ground, bool female);
	static partial void BuildGroundCustomisation(GameObject ground, bool female);
	static partial void BuildGroundContest(GameObject ground);
	static partial void BuildGroundMultiplayer(GameObject ground);
}
