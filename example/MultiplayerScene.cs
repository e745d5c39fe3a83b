using System.Linq;
using UnityEngine;

/// <summary>
/// Multiplayer: in the main menu the multiplayer page (room, private room, code, overs, lobby)
/// with its info popup of rewards (InfoTxtHandler and its 2p-5p tabs); on the ground the
/// multiplayer part of the HUD (the live board, balls left, waiting panels) and its game-over
/// page. The multiplayer popups and their buttons are the main menu's (MainMenuScene.cs).
/// </summary>
public static partial class Scenes
{
	static partial void BuildMultiplayerPage(ScriptHandler sh)
	{
		MultiplayerPage page = sh.multiplayerMode;
		GameObject go = page.gameObject;
		go.name = "MultiplayerPage";
		go.SetActive(false);
		page.entryCoins = 100;
		page.winningCoins = new int[] { 300, 200, 150, 100, 50 };
		page.waitTime = 30f;
		Label(go, "MultiplayerTitle", "MULTIPLAYER");
		Label(Button(go, "MultiplayerBack", sh, "HideMultiplayerMode").gameObject, "MultiplayerBackText", "BACK");
		Label(Button(go, "MultiplayerInfo", sh, "ShowInfoPopUp").gameObject, "MultiplayerInfoText", "REWARDS");

		Label(page.roomPanel, "RoomText", "PLAY A RANDOM MATCH OR IN A PRIVATE ROOM");
		Choice(page.roomPanel, page, "RandomMatch", "RANDOM MATCH");
		Choice(page.roomPanel, page, "PrivateMatch", "PRIVATE ROOM");
		Label(page.privatePanel, "PrivateText", "CREATE A ROOM OR JOIN ONE WITH ITS CODE");
		Choice(page.privatePanel, page, "CreateRoom", "CREATE A ROOM");
		Choice(page.privatePanel, page, "JoinRoom", "JOIN A ROOM");
		Label(page.joinPanel, "JoinText", "ENTER THE ROOM CODE");
		Under(page.codeInput, page.joinPanel);
		page.codeInput.gameObject.name = "RoomCode";
		Choice(page.joinPanel, page, "JoinWithCode", "JOIN");
		Label(page.oversPanel, "OversText", "CHOOSE THE OVERS");
		Choice(page.oversPanel, page, "TwoOvers", "2 OVERS");
		Choice(page.oversPanel, page, "FiveOvers", "5 OVERS");
		Under(page.lobbyTitle, page.lobbyPanel);
		page.lobbyTitle.gameObject.name = "LobbyTitle";
		Under(page.lobbyStatus, page.lobbyPanel);
		page.lobbyStatus.gameObject.name = "LobbyStatus";
		page.lobbyPlayers = new UILabel[5];
		for (int i = 0; i < 5; i++)
		{
			page.lobbyPlayers[i] = Label(page.lobbyPanel, "LobbyPlayer_" + (i + 1));
		}

		// The info popup's reward tabs: a radio group, 2p first.
		InfoTxtHandler info = sh.infoPopUp.AddComponent<InfoTxtHandler>();
		info.rewardCoin = Label(sh.infoPopUp, "RewardText");
		info.costMatch = Label(sh.infoPopUp, "EntryFeeText");
		info.tog = new UIToggle[4];
		for (int i = 0; i < 4; i++)
		{
			info.tog[i] = Child<UIToggle>(sh.infoPopUp, (i + 2) + "p");
			info.tog[i].group = 2;
			info.tog[i].value = i == 0;
			info.tog[i].onChange.Add(new EventDelegate(info, "OnTabClick"));
		}
	}

	/// <summary>A button of the page (its ButtonClicked reads the name) with its text.</summary>
	static void Choice(GameObject panel, MultiplayerPage page, string name, string text)
	{
		Label(Button(panel, name, page, "ButtonClicked").gameObject, name + "Text", text);
	}

	static partial void BuildGroundMultiplayer(GameObject ground)
	{
		Scoreboard sb = ground.GetComponentInChildren<Scoreboard>(true);

		// The HUD: the player's score and place, the overs, the live board of five rows (each
		// moved to its place by its tween), the final balls, and the waits for the others.
		GameObject hud = Child(sb.gameObject, "ScoreHandler_Multiplayer", false);
		sb._ScoreHandler_Multiplayer = hud;
		sb.CurrentScore = sb.CurrentScore.Append(Label(hud, "Score")).ToArray();
		sb.BallsFaced = sb.BallsFaced.Append(Label(hud, "Overs")).ToArray();
		sb.numberTxt = Label(hud, "PlaceNumber");
		sb.positionTxt = Label(hud, "Place");
		sb.MultiplayerTotalOversLabel = Label(hud, "TotalOvers");
		sb.MultiplayerTable = Child<UITable>(hud, "MultiplayerTable");
		sb.multiplayerRank = new UILabel[5];
		sb.multiplayerUsername = new UILabel[5];
		sb.multiplayerScore = new UILabel[5];
		sb.multiplayerLastScore = new UILabel[5];
		sb.MultiplayerPlayerScoreBG = new GameObject[5];
		sb.tweenPos = new TweenPosition[5];
		float[] yPos = { -59.24708f, -133.2471f, -207.2471f, -281.2471f, -355.2471f };
		for (int i = 0; i < 5; i++)
		{
			TweenPosition row = Child<TweenPosition>(sb.MultiplayerTable.gameObject, "Multiplayer_Row_" + (i + 1));
			row.transform.localPosition = new Vector3(0f, yPos[i], 0f);
			EventDelegate done = new EventDelegate(sb, "OnCompleteAnimateBoard");
			done.parameters[0].value = row.gameObject;
			row.onFinished.Add(done);
			sb.tweenPos[i] = row;
			sb.MultiplayerPlayerScoreBG[i] = Child<UISprite>(row.gameObject, "RowBG").gameObject;
			sb.multiplayerRank[i] = Label(row.gameObject, "Rank");
			sb.multiplayerRank[i].color = Color.yellow;
			sb.multiplayerUsername[i] = Label(row.gameObject, "Name");
			sb.multiplayerScore[i] = Label(row.gameObject, "Score");
			sb.multiplayerLastScore[i] = Label(row.gameObject, "LastBall");
		}
		sb.multiplayerFinalBallCountdown = Child(hud, "FinalBallCountdown", false);
		sb.ballsLeftInMultiplayer = Label(sb.multiplayerFinalBallCountdown, "BallsLeft");
		sb.WaitForOthersPanel = Child(hud, "WaitForOthers", false);
		Text(sb.WaitForOthersPanel, "WAITING FOR THE OTHER PLAYERS...");
		sb.WaitForOthersWicketsOverPanel = Child(hud, "WaitForOthersWicketsOver", false);
		Text(sb.WaitForOthersWicketsOverPanel, "ALL OUT! WAITING FOR THE OTHER PLAYERS...");

		// The game over: the results table (a row is its background sprite with rank, name and
		// score), the place, the earnings, share, main menu and the replay button with its
		// countdown.
		GameObject over = Child(sb.gameObject, "MultiplayerGameOver", false);
		sb.MultiplayerGameOverPage = over;
		sb.MultiplayerGameOverTable = Child<UITable>(over, "Results");
		for (int i = 0; i < 5; i++)
		{
			GameObject row = Child<UISprite>(sb.MultiplayerGameOverTable.gameObject, "Result_" + (i + 1)).gameObject;
			Label(row, "Rank");
			Label(row, "Name");
			Label(row, "Score");
		}
		sb.multiplayerPositionTxt = Label(over, "Position");
		sb.multiplayerPosSuperTxt = Label(over, "PositionSuffix");
		sb.multiplayerEarnings = Label(over, "Earnings");
		Button(over, "Share", sb, "ShareMultiplayer");
		Button(over, "MainMenu", sb, "GoToMainMenu");
		sb.replayButton = Button(over, "Replay", sb, "ReplayMatch");
		sb.replayButton.gameObject.AddComponent<Collider>();
		sb.ReplayMatchButtonScale = sb.replayButton.gameObject.AddComponent<TweenScale>();
		sb.ReplayMatchButtonScale.to = new Vector3(1.1f, 1.1f, 1f);
		sb.replayCountdown = Label(over, "ReplayCountdown");
	}
}
