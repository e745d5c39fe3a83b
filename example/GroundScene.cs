/*
 * Builds the ground scene's screens as named children under the ground object and fills each
 * component's fields with the objects it uses. BuildGroundScreens creates them in a fixed order
 * and hands the shared light and the Scoreboard to BuildGroundGameOver. That method gives
 * GameOverScreen and Scoreboard the same UI camera, camera Animation and characters, so both drive
 * one set of objects. GroundClips is the helper that adds an Animation with one empty clip per
 * name. The ground object must already carry a GroundController, because the hit effect is stored
 * on it at the end.
 */
using UnityEngine;

/// <summary>
/// The ground scenes' screens: the loading screen and popups (GroundScriptHandler), the game model,
/// the single-player HUD (Scoreboard), the pause menu with its confirmation, the score animations,
/// the game-over screens with the UI player, the countdown, the six distance, the bowling spot,
/// the sounds, sharing, the ground ad (Dummy), a PopUp and a looped effect.
/// </summary>
public static partial class Scenes
{
	static partial void BuildGroundScreens(GameObject ground, bool female)
	{
		// Scoreboard converts its buttons' positions with the main camera.
		Child<Camera>(ground, "MainCamera");
		// The light is kept in a local because BuildGroundGameOver gives this one object to both
		// GameOverScreen and Scoreboard.
		GameObject light = Child(ground, "Light");

		// Up while the scene loads; GameModel hides it once the match is set up.
		GroundScriptHandler gsh = Child<GroundScriptHandler>(ground, "GroundScriptHandler");
		gsh.loadingScreen = Child(gsh.gameObject, "LoadingScreen");
		Label(gsh.loadingScreen, "LoadingText", "LOADING...");
		gsh.greedyAd = Child(gsh.gameObject, "GreedyAd");
		Dummy dummy = Child<Dummy>(gsh.greedyAd, "Dummy");
		dummy.dummy = Child<UITexture>(dummy.gameObject, "DummyTexture");
		// Each of the three popups is created hidden and paired with a close button whose handler
		// is named on GroundScriptHandler. The handler string must match a method on gsh.
		gsh.noInternetPopup = Child(gsh.gameObject, "NoInternetPopup", false);
		Text(gsh.noInternetPopup, "NO INTERNET CONNECTION. PLEASE TRY AGAIN LATER.");
		Button(gsh.noInternetPopup, "CloseNoInternet", gsh, "HideNoInternetPopup");
		gsh.notSignedInPopup = Child(gsh.gameObject, "NotSignedInPopup", false);
		Text(gsh.notSignedInPopup, "SIGN IN FROM THE MAIN MENU TO SEE THE LEADERBOARD.");
		Button(gsh.notSignedInPopup, "CloseNotSignedIn", gsh, "HideNotSignedIn");
		gsh.serverDisconnectedPopup = Child(gsh.gameObject, "ServerDisconnectedPopup", false);
		Text(gsh.serverDisconnectedPopup, "DISCONNECTED FROM THE SERVER.");
		Button(gsh.serverDisconnectedPopup, "CloseServerDisconnected", gsh, "HideServerDisconnectedPopup");

		GameModel gm = Child<GameModel>(ground, "GameModel");
		// GameModel holds the loft button as a child of its own object.
		gm.loftButton = Child(gm.gameObject, "LoftButton");

		// The HUD; the preview screen wakes first (Scoreboard's Awake hides it).
		Child<PreviewScreen>(ground, "PreviewScreen");
		Scoreboard sb = Child<Scoreboard>(ground, "Scoreboard");
		sb.FadeObject = Child<TweenAlpha>(sb.gameObject, "FadeObject");
		sb.MuteBtn = Child<UIToggle>(sb.gameObject, "MuteBtn");
		// The toggle's change is bound to Scoreboard by the method name "DontMuteSound", so
		// renaming that method breaks the binding without a compile error.
		sb.MuteBtn.onChange.Add(new EventDelegate(sb, "DontMuteSound"));
		// Both score handlers start hidden; only one of them is meant to show, for endless or for
		// missions.
		sb._ScoreHandler_Endless = Child(sb.gameObject, "ScoreHandler_Endless", false);
		UILabel endlessScore = Label(sb._ScoreHandler_Endless, "Score");
		UILabel endlessOvers = Label(sb._ScoreHandler_Endless, "Overs");
		sb.bestScoreTxt = Label(sb._ScoreHandler_Endless, "PersonalBest");
		sb._ScoreHandler_Missions = Child(sb.gameObject, "ScoreHandler_Missions", false);
		UILabel missionScore = Label(sb._ScoreHandler_Missions, "Runs");
		UILabel missionBalls = Label(sb._ScoreHandler_Missions, "BallsLeft");
		sb.wicketCount = Label(sb._ScoreHandler_Missions, "WicketsLeft");
		sb.targetTxt = Label(sb._ScoreHandler_Missions, "Target");
		sb.missionDesc = Label(sb._ScoreHandler_Missions, "MissionDesc");
		// Index 0 of CurrentScore and BallsFaced is the endless pair (Score, Overs) and index 1
		// the missions pair (Runs, BallsLeft). Both arrays must keep this order.
		sb.CurrentScore = new UILabel[] { endlessScore, missionScore };
		sb.BallsFaced = new UILabel[] { endlessOvers, missionBalls };

		// The pause screen is created before the two pause buttons because each button needs gps
		// as its target. Both buttons are named "Pause" but sit under different handlers.
		GamePauseScreen gps = Child<GamePauseScreen>(ground, "GamePauseScreen");
		sb.pauseButtonEndlessMode = Button(sb._ScoreHandler_Endless, "Pause", gps, "ShowPauseMenu").gameObject;
		sb.pauseButtonMissionsMode = Button(sb._ScoreHandler_Missions, "Pause", gps, "ShowPauseMenu").gameObject;
		gps.bgIMG = Child(gps.gameObject, "PauseBG", false);
		gps.pauseContainer = Child(gps.gameObject, "PauseContainer", false);
		gps.endless = Child(gps.pauseContainer, "PauseEndless", false);
		gps.mode_logo = Child<UISprite>(gps.endless, "ModeLogo");
		gps.mode_logo.spriteName = "endless_logo";
		gps.mode_desc = Label(gps.endless, "ModeDesc", "Score as many runs as you can before you lose 2 wickets.");
		gps._HighScore = Label(gps.endless, "HighScore");
		gps._RunsScored = Label(gps.endless, "RunsScored");
		gps._BallsFaced = Label(gps.endless, "BallsFaced");
		gps.missions = Child(gps.pauseContainer, "PauseMissions", false);
		gps._missionTitle = Label(gps.missions, "MissionTitle");
		gps._missionDesc = Label(gps.missions, "MissionDesc");
		gps._targetTxt = Label(gps.missions, "Target");
		gps._starsTxt = Label(gps.missions, "Stars");
		// The endless and missions panels each get the same three buttons under the same names,
		// all routed to gps.
		foreach (GameObject panel in new GameObject[] { gps.endless, gps.missions })
		{
			Button(panel, "Resume", gps, "ResumePressed");
			Button(panel, "Restart", gps, "RestartPressed");
			Button(panel, "Home", gps, "HomePressed");
		}
		// The confirmation popup sits directly under gps rather than under pauseContainer, so
		// hiding the container does not hide it.
		gps.confirmationPopUp = Child(gps.gameObject, "ConfirmationPopUp", false);
		gps.confirmationTxt = Label(gps.confirmationPopUp, "ConfirmationText");
		Button(gps.confirmationPopUp, "OK", gps, "OkButtonPressed");
		Button(gps.confirmationPopUp, "Cancel", gps, "CancelButtonPressed");

		// A ball's result: the match starts the animation and its tween ends it.
		AnimationScreen animationScreen = Child<AnimationScreen>(ground, "AnimationScreen");
		ScoreAnimation scoreAnimation = Child<ScoreAnimation>(animationScreen.gameObject, "ScoreAnimation");
		// Each result name gets an empty clip: 1, 2, 3, 4, 6 and out. Only these six names exist
		// on the Animation.
		scoreAnimation.scoreAnim = GroundClips(scoreAnimation.gameObject, "1", "2", "3", "4", "6", "out");

		// This call runs after the Scoreboard exists because it fills the Scoreboard's light and
		// UI character fields.
		BuildGroundGameOver(ground, light, sb);

		// The match play's stand-in: a ball's result comes by send.
		Child<MatchPlay>(ground, "MatchPlay");

		Countdown countdown = Child<Countdown>(ground, "Countdown");
		// The holder starts hidden and holds the countdown text.
		countdown.countdownHolder = Child(countdown.gameObject, "CountdownHolder", false);
		countdown.countdownTxt = Label(countdown.countdownHolder, "CountdownText");

		SixDistanceScript six = Child<SixDistanceScript>(ground, "SixDistance");
		six.sixDistanceHolder = Child(six.gameObject, "SixDistanceHolder", false);
		Label(six.sixDistanceHolder, "SixDistanceText");

		BowlingSpot spot = Child<BowlingSpot>(ground, "BowlingSpot");
		spot.spot = Child(spot.gameObject, "Spot", false);

		SoundManager sm = Child<SoundManager>(ground, "SoundManager");
		sm.uiBaseBGM = Child<AudioSource>(sm.gameObject, "UiBaseBGM");
		// uiSubBGM index 0 is the win music and index 1 the result music.
		sm.uiSubBGM = new AudioSource[] { Child<AudioSource>(sm.gameObject, "UiWinBGM"), Child<AudioSource>(sm.gameObject, "UiResultBGM") };
		SoundController sc = Child<SoundController>(ground, "SoundController");
		// The music list reuses SoundManager's three AudioSources after the stadium ambience,
		// giving four entries that point at the same objects SoundManager holds.
		sc.music = new AudioSource[] { Child<AudioSource>(sc.gameObject, "StadiumAmbience"), sm.uiBaseBGM, sm.uiSubBGM[0], sm.uiSubBGM[1] };
		sc.sfx = new AudioSource[] { Child<AudioSource>(sc.gameObject, "BatHit"), Child<AudioSource>(sc.gameObject, "CrowdCheer") };

		Child<ShareScreenshot>(ground, "ShareScreenshot");

		// The PopUp starts hidden. Its four buttons sit in a UITable, and each is bound to its own
		// btnNEvent method.
		PopUp popUp = Child<PopUp>(ground, "PopUp", false);
		popUp.titleTxt = Label(popUp.gameObject, "PopUpTitle");
		popUp.descTxt = Label(popUp.gameObject, "PopUpDesc");
		popUp.tab = Child<UITable>(popUp.gameObject, "PopUpButtons");
		popUp.btn1 = Button(popUp.tab.gameObject, "PopUpButton1", popUp, "btn1Event");
		popUp.btn2 = Button(popUp.tab.gameObject, "PopUpButton2", popUp, "btn2Event");
		popUp.btn3 = Button(popUp.tab.gameObject, "PopUpButton3", popUp, "btn3Event");
		popUp.btn4 = Button(popUp.tab.gameObject, "PopUpButton4", popUp, "btn4Event");

		// The ball's hit effect: its particles stop after the effect's duration.
		GameObject effect = Child(ground, "CFX_BallHit");
		effect.AddComponent<CFX_AutoStopLoopedEffect>();
		effect.AddComponent<CFX_Demo_Translate>();
		// GetComponent returns null when the ground lacks a GroundController, and this assignment
		// would then throw.
		ground.GetComponent<GroundController>().BallHitEffect = effect.transform;
	}

	/// <summary>
	/// The game over: the continue offer, the endless result, the mission's victory and defeat,
	/// the contest's unsent-score popup, and the UI player (one a gender) with its camera.
	/// </summary>
	static void BuildGroundGameOver(GameObject ground, GameObject light, Scoreboard sb)
	{
		GameOverScreen gos = Child<GameOverScreen>(ground, "GameOverScreen");
		// The light comes from the caller so that GameOverScreen and Scoreboard share it.
		gos._LightSrc = light;
		gos.bgIMG = Child(gos.gameObject, "GameOverBG", false);
		gos.uiCharacterCam = Child(gos.gameObject, "UICharacterCam", false);
		// The camera object also carries the "CamAnimation" Animation added next, which each
		// character and the Scoreboard then reference.
		gos.uiCharacterCam.AddComponent<Camera>();
		gos.uiCharCamAnim = GroundClips(gos.uiCharacterCam, "CamAnimation");
		// Index 0 is the male character and index 1 the female, from the _M and _F names. Both
		// start hidden.
		gos.uiCharacter = new GameObject[] { Child(gos.gameObject, "UICharacter_M", false), Child(gos.gameObject, "UICharacter_F", false) };
		foreach (GameObject character in gos.uiCharacter)
		{
			GroundClips(character, "UI_Win1", "UI_Win2", "UI_Win3", "UI_Win4", "UI_Lost1", "UI_Lost1Loop", "UI_Thinking");
			// Each character gets seven clips and a GameOverAnimation that points at the shared
			// camera Animation, so both characters drive one camera animator.
			character.AddComponent<GameOverAnimation>().animCameraAnimator = gos.uiCharCamAnim;
		}
		// These four assignments give the Scoreboard the same objects as gos rather than copies
		// built separately.
		sb._LightSrc = light;
		sb._UICharacterCamera = gos.uiCharacterCam;
		sb._UICharCamAnim = gos.uiCharCamAnim;
		sb._UICharacter = gos.uiCharacter;

		gos.continueScreen = Child(gos.gameObject, "ContinueScreen", false);
		Text(gos.continueScreen, "CONTINUE WITH AN EXTRA WICKET?");
		// SpendCoins and NoSpendCoins are paired buttons, each holding its own text label as a
		// child.
		gos.SpendCoinsBtn = Button(gos.continueScreen, "SpendCoins", gos, "PressedCoins").gameObject;
		gos.CoinsSpendLabel = Label(gos.SpendCoinsBtn, "SpendCoinsText");
		gos.NoSpendCoinsBtn = Button(gos.continueScreen, "NoSpendCoins", gos, "PressedDisabledCoins").gameObject;
		gos.NoCoinsSpendLabel = Label(gos.NoSpendCoinsBtn, "NoSpendCoinsText");
		gos.WatchVideoBtn = Button(gos.continueScreen, "WatchVideo", gos, "PressedVideo").gameObject;
		Label(gos.WatchVideoBtn, "WatchVideoText", "WATCH VIDEO");
		// NoWatchVideo is a plain object, not a button, and is created without the hidden flag,
		// unlike EditorWatchVideo below.
		gos.NoWatchVideosBtn = Child(gos.continueScreen, "NoWatchVideo");
		Label(gos.NoWatchVideosBtn, "NoWatchVideoText", "NO VIDEO");
		gos.EditorWatchVideo = Child(gos.continueScreen, "EditorWatchVideo", false);
		Button(gos.continueScreen, "Skip", gos, "PressedSkip");
		// The store that the short-of-coins button opens when online.
		gos.storeObject = ActiveTemplate(Prefab("StorePage"));
		Label(gos.storeObject, "StoreTitle", "STORE");
		Button(gos.storeObject, "CloseStore", gos.storeObject.AddComponent<Store>(), "ClosePage");

		gos.endlessGOScreen = Child(gos.gameObject, "EndlessGameOver", false);
		// The contest logo starts hidden inside the endless result screen.
		gos.gameover_contest_logo = Child(gos.endlessGOScreen, "ContestLogo", false);
		gos.score = Label(gos.endlessGOScreen, "Score");
		gos.personalBest = Label(gos.endlessGOScreen, "PersonalBest");
		gos.alltimeHighscore = Label(gos.endlessGOScreen, "AllTimeHighscore");
		gos.coinsEarned = Label(gos.endlessGOScreen, "CoinsEarned");
		gos.blackBG = Child(gos.endlessGOScreen, "BlackBG");
		// The new-high-score object starts hidden and holds a fixed title and the text label kept
		// in newHSTxt.
		gos.highScoreAnim = Child(gos.endlessGOScreen, "NewHighScore", false);
		Label(gos.highScoreAnim, "NewHighScoreTitle", "NEW HIGH SCORE");
		gos.newHSTxt = Label(gos.highScoreAnim, "NewHighScoreText");
		gos.LoginHolderGO = Child(gos.endlessGOScreen, "LoginHolder");
		// The four retry buttons share gos's handlers with the mission screens; Replay and Home
		// are bound to the same methods there.
		gos.RetryButtonHolderGO = Child(gos.endlessGOScreen, "RetryButtonHolder");
		Button(gos.RetryButtonHolderGO, "Replay", gos, "PressedReplay");
		Button(gos.RetryButtonHolderGO, "Home", gos, "PressedHome");
		Button(gos.RetryButtonHolderGO, "Share", gos, "PressedShare");
		Button(gos.RetryButtonHolderGO, "Leaderboard", gos, "PressedLeaderboard");

		gos.missionGOScreen = Child(gos.gameObject, "MissionGameOver", false);
		gos.missionGOScreen_Victory = Child(gos.missionGOScreen, "MissionVictory", false);
		Text(gos.missionGOScreen_Victory, "MISSION ACCOMPLISHED");
		gos.starSprite = Child<UISprite>(gos.missionGOScreen_Victory, "Stars");
		// The star sprite starts on the name ending 00 until the result sets another.
		gos.starSprite.spriteName = "mission-complete-star-00";
		// Two hidden status objects each hold the label that shows a coin amount.
		gos.statusTxt_0 = Child(gos.missionGOScreen_Victory, "CoinsWon", false);
		gos.coinsForMission = Label(gos.statusTxt_0, "CoinsForMission");
		gos.statusTxt_2 = Child(gos.missionGOScreen_Victory, "CoinsGotBefore", false);
		gos.coinsAqBefore = Label(gos.statusTxt_2, "CoinsAqBefore");
		gos.missionsBtnTable = Child<UITable>(gos.missionGOScreen_Victory, "MissionButtons");
		// The Replay button in the mission table also gets a UIAnchor, kept in retryAnchor.
		gos.retryAnchor = Button(gos.missionsBtnTable.gameObject, "Replay", gos, "PressedReplay").gameObject.AddComponent<UIAnchor>();
		gos.nextMissionBtn = Button(gos.missionsBtnTable.gameObject, "NextMission", gos, "PressedNextMission").gameObject;
		Button(gos.missionsBtnTable.gameObject, "Home", gos, "PressedHome");
		Button(gos.missionsBtnTable.gameObject, "Share", gos, "PressedShare");
		gos.missionGOScreen_Defeat = Child(gos.missionGOScreen, "MissionDefeat", false);
		// The defeat screen offers only Replay and Home.
		Text(gos.missionGOScreen_Defeat, "MISSION FAILED");
		Button(gos.missionGOScreen_Defeat, "Replay", gos, "PressedReplay");
		Button(gos.missionGOScreen_Defeat, "Home", gos, "PressedHome");

		// A contest score that could not be sent: send again, or leave without it.
		gos.noInternetSync = Child(gos.gameObject, "NoInternetSync", false);
		Text(gos.noInternetSync, "YOUR CONTEST SCORE COULD NOT BE SENT. CHECK YOUR CONNECTION.");
		// SyncAgain and ExitWithoutSync are the popup's only exits, bound to methods of the same
		// names on gos.
		Button(gos.noInternetSync, "SyncAgain", gos, "SyncInternet");
		Button(gos.noInternetSync, "ExitWithoutSync", gos, "ExitWithoutSync");
	}

	/// <summary>An Animation on go with a clip of each name.</summary>
	static Animation GroundClips(GameObject go, params string[] names)
	{
		// Each name gets a new, empty AnimationClip, so the Animation has clips under those names
		// with no curves. With no names, the component has no clips.
		Animation anim = go.AddComponent<Animation>();
		foreach (string name in names)
		{
			anim.AddClip(new AnimationClip(), name);
		}
		return anim;
	}
}
