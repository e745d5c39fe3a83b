using System.Collections;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The main menu's multiplayer page: a random match or a private room (created, or joined by its
/// code), the overs, then the lobby, which waits for players in the room and starts the match.
/// Its buttons go to ButtonClicked, which reads the tapped button's name.
/// </summary>
public class MultiplayerPage : MonoBehaviour
{
	public GameObject roomPanel;

	public GameObject privatePanel;

	public GameObject joinPanel;

	public GameObject oversPanel;

	public GameObject lobbyPanel;

	public UIInput codeInput;

	public UILabel lobbyTitle;

	public UILabel lobbyStatus;

	/// <summary>One a place in the room (five).</summary>
	public UILabel[] lobbyPlayers;

	/// <summary>What a match costs, and its rewards from the 1st place down (five).</summary>
	public int entryCoins;

	public int[] winningCoins;

	/// <summary>How long (seconds) the lobby waits for players before the match starts.</summary>
	public float waitTime = 30f;

	// "random" or "create": what the overs buttons join.
	private string joinType = "random";

	public void ShowMe(bool isTrue)
	{
		NGUITools.SetActive(gameObject, isTrue);
		if (isTrue)
		{
			Multiplayer.entryCoins = entryCoins;
			Multiplayer.winningCoins = winningCoins;
			ShowPanel(roomPanel);
		}
	}

	void ShowPanel(GameObject panel)
	{
		foreach (GameObject p in new GameObject[] { roomPanel, privatePanel, joinPanel, oversPanel, lobbyPanel })
		{
			NGUITools.SetActive(p, p == panel);
		}
	}

	public void ButtonClicked()
	{
		string name = UICamera.selectedObject.name;
		if (name == "RandomMatch")
		{
			joinType = "random";
			ShowPanel(oversPanel);
		}
		else if (name == "PrivateMatch")
		{
			ShowPanel(privatePanel);
		}
		else if (name == "CreateRoom")
		{
			joinType = "create";
			ShowPanel(oversPanel);
		}
		else if (name == "JoinRoom")
		{
			ShowPanel(joinPanel);
		}
		else if (name == "JoinWithCode")
		{
			StartCoroutine(Join("private", 0, codeInput.value.Trim()));
		}
		else if (name == "TwoOvers")
		{
			StartCoroutine(Join(joinType, 2, string.Empty));
		}
		else if (name == "FiveOvers")
		{
			StartCoroutine(Join(joinType, 5, string.Empty));
		}
	}

	IEnumerator Join(string type, int overs, string code)
	{
		if (UserProfile.Coins < Multiplayer.entryCoins)
		{
			ScriptHandler.Instance.ShowNoCoinsPopup();
			yield break;
		}
		ScriptHandler.Instance.ShowLoadingScreen();
		yield return StartCoroutine(ServerManager.Instance.JoinRoom(type, overs, code));
		ScriptHandler.Instance.HideLoadingScreen();
		if (ServerManager.Instance.room == null)
		{
			if (ServerManager.Instance.lastError == "room not found")
			{
				ScriptHandler.Instance.ShowRoomNotFoundPopup("THERE IS NO ROOM WITH THE CODE " + code + ".");
			}
			yield break;
		}
		// 0 a random match, 1 a private room.
		Multiplayer.roomType = (type == "random") ? 0 : 1;
		OpenLobby();
	}

	/// <summary>
	/// The main menu opens straight into the lobby of the rematch room that ServerManager joined.
	/// </summary>
	public void OpenLobbyForRematch()
	{
		OpenLobby();
	}

	void OpenLobby()
	{
		ShowPanel(lobbyPanel);
		StartCoroutine(Lobby());
	}

	/// <summary>
	/// Looks at the room every second until the wait is over or the room is full (five); then the
	/// match starts with the players in it, or no one came. A private room whose host left is
	/// abandoned.
	/// </summary>
	IEnumerator Lobby()
	{
		for (float left = waitTime; left > 0f; left -= 1f)
		{
			yield return StartCoroutine(ServerManager.Instance.GetRoom());
			JSONNode room = ServerManager.Instance.room;
			if (room == null)
			{
				yield break;
			}
			if (room["state"].Value == "abandoned")
			{
				ScriptHandler.Instance.ShowGameAbandonedPopup(room["host"].Value);
				yield break;
			}
			ShowRoom(room, left);
			if (room["players"].Count == 5)
			{
				break;
			}
			yield return new WaitForSeconds(1f);
		}
		if (ServerManager.Instance.room["players"].Count < 2)
		{
			ScriptHandler.Instance.ShowNoPlayersFoundPopup();
		}
		else
		{
			StartMatch();
		}
	}

	void ShowRoom(JSONNode room, float left)
	{
		if (room["type"].Value == "private")
		{
			lobbyTitle.text = "PRIVATE ROOM " + room["code"].Value + " - " + room["overs"].Value + " OVERS";
		}
		else
		{
			lobbyTitle.text = "RANDOM MATCH - " + room["overs"].Value + " OVERS";
		}
		JSONNode players = room["players"];
		for (int i = 0; i < lobbyPlayers.Length; i++)
		{
			lobbyPlayers[i].text = (i < players.Count) ? players[i]["name"].Value.ToUpper() : "WAITING...";
		}
		lobbyStatus.text = ((players.Count < 2) ? "WAITING FOR PLAYERS " : "MATCH STARTS IN ") + (int)left;
	}

	/// <summary>
	/// The room's players start at 0; the entry fee is paid, and the ground scene loads for the
	/// match.
	/// </summary>
	void StartMatch()
	{
		JSONNode room = ServerManager.Instance.room;
		JSONNode players = room["players"];
		Multiplayer.overs = room["overs"].AsInt;
		Multiplayer.playerCount = players.Count;
		Multiplayer.playerScores = new MultiplayerScore[players.Count];
		for (int i = 0; i < players.Count; i++)
		{
			MultiplayerScore score = new MultiplayerScore();
			score.PlayerId = players[i]["id"].AsInt;
			score.Username = players[i]["name"].Value;
			score.Score = "0";
			score.Rank = 1;
			score.RankPos = i + 1;
			Multiplayer.playerScores[i] = score;
		}
		CONTROLLER.totalOvers = Multiplayer.overs;
		UserProfile.Coins -= Multiplayer.entryCoins;
		UserProfile.SpentCoins += Multiplayer.entryCoins;
		PlayerPrefsManager.SaveCoins();
		UserProfile.MultiplayerMatchCountInThisSession++;
		ScriptHandler.Instance.LoadGroundScene("multiplayer");
	}
}
