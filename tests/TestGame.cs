using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game started on a fresh data folder against an in-process game server stand-in.
/// </summary>
public sealed class TestGame : IDisposable
{
	public GameServer Server;
	public Player Player;
	public string DataPath;

	public static TestGame Start(Action<GameServer.Options> configure = null)
	{
		GameServer.Options options = new GameServer.Options();
		configure?.Invoke(options);
		TestGame g = new TestGame();
		g.Server = new GameServer(GameServer.FreePort(), options);
		g.Server.Start();
		g.DataPath = Path.Combine(Path.GetTempPath(), "cricket-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(g.DataPath);
		g.Player = new Player(g.Server.baseUrl, g.DataPath);
		return g;
	}

	/// <summary>The app closed and started again on the same data.</summary>
	public void Restart()
	{
		Player = new Player(Server.baseUrl, DataPath);
	}

	/// <summary>Balls played through the match play's stand-in, each result as the match sends it.</summary>
	public void Balls(params string[] results)
	{
		foreach (string result in results)
		{
			Player.Send("MatchPlay", "PlayBall", result);
		}
	}

	public void StopServer()
	{
		Server.Stop();
	}

	public void StartServer()
	{
		Server.Start();
	}

	public void Dispose()
	{
		UnityEngine.Engine.Reset();
		try { Server.Stop(); } catch (Exception) { }
		try { Directory.Delete(DataPath, true); } catch (Exception) { }
	}
}
