// Stand-in for the game's servers: the command that starts them (see GameServer.cs for the routes).
//
//   GameServer [PORT] [--port N] [--maintenance] [--latest-version N] [--min-version N]
//              [--update-url URL] [--ad-types T,T] [--ground-ad-types T,T,T] [--no-menu-ads] [--contest-ads]
//              [--contest-state N] [--contest-start yyyy-MM-dd] [--contest-end yyyy-MM-dd]
//              [--offer CAT_N:PRICE] [--offer-seconds N]
//
// Defaults: port 5080, no maintenance, no newer version (latest 0), every version may play
// (min 0), in-house ads in both main-menu slots ("0": in-house, "1": native, "2": GreedyGame),
// a running contest (state 1) from three days ago to four days on, the offer hm_1 (male hair 1)
// at 100 a piece for a day. It runs until it is stopped (Ctrl+C or kill).
using System;
using System.Globalization;

public static class Program
{
	public static int Main(string[] args)
	{
		int port = 5080;
		GameServer.Options o = new GameServer.Options();
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--port": port = int.Parse(args[++i]); break;
				case "--maintenance": o.maintenance = true; break;
				case "--latest-version": o.latestVersion = int.Parse(args[++i]); break;
				case "--min-version": o.minVersion = int.Parse(args[++i]); break;
				case "--update-url": o.updateUrl = args[++i]; break;
				case "--ad-types": o.menuAdTypes = args[++i].Split(','); break;
				case "--ground-ad-types": o.groundAdTypes = args[++i].Split(','); break;
				case "--no-menu-ads": o.menuAds = false; break;
				case "--contest-ads": o.contestAds = true; break;
				case "--contest-state": o.contestState = int.Parse(args[++i]); break;
				case "--contest-start": o.contestStart = Date(args[++i]); break;
				case "--contest-end": o.contestEnd = Date(args[++i]); break;
				case "--offer": o.offer = args[++i]; break;
				case "--offer-seconds": o.offerSeconds = int.Parse(args[++i]); break;
				default:
					if (args[i].StartsWith("--") || !int.TryParse(args[i], out port))
					{
						Console.Error.WriteLine("GameServer: unknown option " + args[i]);
						return 2;
					}
					break;
			}
		}
		GameServer server = new GameServer(port, o);
		server.Start();
		Console.WriteLine("GameServer: listening on " + server.baseUrl);
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		return 0;
	}

	static DateTime Date(string s)
	{
		return DateTime.ParseExact(s, "yyyy-MM-dd", CultureInfo.InvariantCulture);
	}
}
