using System;
using System.IO;

/// <summary>
/// The example host: starts the game and reads a player's commands from standard input.
/// Options: --server URL (the game server stand-in), --data DIR (the device's data folder).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string server = "http://127.0.0.1:5080/";
		string data = Path.Combine(Path.GetTempPath(), "cricket-data");
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--server")
			{
				server = args[i + 1];
			}
			else if (args[i] == "--data")
			{
				data = args[i + 1];
			}
		}
		Directory.CreateDirectory(data);
		Player player = new Player(server, data);
		string line;
		while ((line = Console.ReadLine()) != null && player.Command(line))
		{
		}
		return 0;
	}
}
