using System.Collections;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The connection to the game server's multiplayer (the /mp/ routes at the top of
/// stubs/GameServer/GameServer.cs): a session for the signed-in player, the room that it is in,
/// and the match's messages with the players' scores. A lost connection shows the loaded scene's
/// server-disconnected popup.
/// </summary>
public class ServerManager : MonoBehaviour
{
	public static ServerManager Instance;

	/// <summary>The session that /mp/connect gave; empty while not connected.</summary>
	public string session = string.Empty;

	/// <summary>
	/// The last answer about the player's room ("room", "code", "type", "overs", "host", "state",
	/// "players" with "id" and "name"); null when there is none or the request failed.
	/// </summary>
	public JSONNode room;

	/// <summary>The room of the last match, whose rematch RematchRoom asks for.</summary>
	public int matchRoom;

	/// <summary>The server's refusal of the last request ("duplicate", "room not found"...), or why it failed.</summary>
	public string lastError = string.Empty;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	WWW Post(string route, WWWForm form)
	{
		return new WWW(PHPManager.Instance.serverURL + "mp/" + route, form);
	}

	WWWForm SessionForm()
	{
		WWWForm form = new WWWForm();
		form.AddField("session", session);
		return form;
	}

	/// <summary>
	/// The answer's JSON, or null with lastError set. A refusal that a caller answers itself (a
	/// duplicate player, a room that is not there) is only reported; any other failure means the
	/// connection is lost.
	/// </summary>
	JSONNode Answer(WWW www)
	{
		if (string.IsNullOrEmpty(www.error))
		{
			JSONNode node = JSONNode.Parse(www.text);
			lastError = node["error"].Value;
			if (lastError == string.Empty)
			{
				return node;
			}
			if (lastError == "duplicate" || lastError == "room not found")
			{
				return null;
			}
		}
		else
		{
			lastError = www.error;
		}
		session = string.Empty;
		ShowServerDisconnected();
		return null;
	}

	void ShowServerDisconnected()
	{
		if (Application.loadedLevelName == "MainMenu")
		{
			ScriptHandler.Instance.ShowServerDisconnectedPopup();
		}
		else
		{
			GroundScriptHandler.Instance.ShowServerDisconnectedPopup();
		}
	}

	/// <summary>
	/// Called with the main menu's loading screen up: connected, the multiplayer page opens.
	/// </summary>
	public void Connect()
	{
		StartCoroutine(_Connect());
	}

	IEnumerator _Connect()
	{
		yield return StartCoroutine(OpenSession());
		ScriptHandler.Instance.HideLoadingScreen();
		if (session != string.Empty)
		{
			ScriptHandler.Instance.ShowMultiplayerMode();
		}
		else if (lastError == "duplicate")
		{
			ScriptHandler.Instance.ShowDuplicatePlayerPopup();
		}
	}

	IEnumerator OpenSession()
	{
		WWWForm form = new WWWForm();
		form.AddField("id", UserProfile.PlayerId);
		WWW www = Post("connect", form);
		yield return www;
		JSONNode node = Answer(www);
		if (node != null)
		{
			session = node["session"].Value;
		}
	}

	/// <summary>
	/// Joins a room: type "random" (an open room of those overs), "create" (a new private room) or
	/// "private" (the private room of that code). room holds it, or null.
	/// </summary>
	public IEnumerator JoinRoom(string type, int overs, string code)
	{
		WWWForm form = SessionForm();
		form.AddField("type", type);
		form.AddField("overs", overs);
		form.AddField("code", code);
		WWW www = Post("join", form);
		yield return www;
		room = Answer(www);
	}

	/// <summary>The room as it is now (its players, whether its host abandoned it) into room.</summary>
	public IEnumerator GetRoom()
	{
		WWW www = Post("room", SessionForm());
		yield return www;
		room = Answer(www);
	}

	/// <summary>
	/// A match message with one player's score, as JSON with MultiplayerScore's names, e.g.
	/// {"PlayerId":2,"Score":"24","Wickets":1,"LastBallScore":4}: that player's entry of
	/// Multiplayer.playerScores takes the values.
	/// </summary>
	public void UpdatePlayerScore(string message)
	{
		JSONNode node = JSONNode.Parse(message);
		for (int i = 0; i < Multiplayer.playerCount; i++)
		{
			if (Multiplayer.playerScores[i].PlayerId == node["PlayerId"].AsInt)
			{
				Multiplayer.playerScores[i].Score = node["Score"].Value;
				Multiplayer.playerScores[i].Wickets = node["Wickets"].AsInt;
				Multiplayer.playerScores[i].LastBallScore = node["LastBallScore"].AsInt;
			}
		}
	}

	/// <summary>Leaves the room and ends the session (the match's room is kept for a rematch).</summary>
	public void Disconnect()
	{
		if (session == string.Empty)
		{
			return;
		}
		if (room != null)
		{
			matchRoom = room["room"].AsInt;
		}
		StartCoroutine(Send("disconnect"));
		session = string.Empty;
		room = null;
	}

	public void ExitRoom()
	{
		if (session == string.Empty)
		{
			return;
		}
		StartCoroutine(Send("leave"));
		room = null;
	}

	IEnumerator Send(string route)
	{
		WWW www = Post(route, SessionForm());
		yield return www;
		Answer(www);
	}

	/// <summary>
	/// From the ground's game over, after the match disconnected: connects again, asks for the
	/// rematch of the match's room, and loads the main menu, whose Start opens the lobby.
	/// </summary>
	public void RematchRoom()
	{
		StartCoroutine(_RematchRoom());
	}

	IEnumerator _RematchRoom()
	{
		GroundScriptHandler.Instance.ShowLoadingScreen();
		if (session == string.Empty)
		{
			yield return StartCoroutine(OpenSession());
		}
		if (session != string.Empty)
		{
			WWWForm form = SessionForm();
			form.AddField("room", matchRoom);
			WWW www = Post("rematch", form);
			yield return www;
			room = Answer(www);
		}
		if (room == null)
		{
			GroundScriptHandler.Instance.HideLoadingScreen();
			yield break;
		}
		Multiplayer.roomType = 2;
		Application.LoadLevelAsync("MainMenu");
	}
}
