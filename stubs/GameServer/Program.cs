// Stand-in for the game server: the console program. Listens on RINGS_SERVER_IP:RINGS_SERVER_PORT
// (default 127.0.0.1:5055) with the state seeded from seed.json beside it, until stopped.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string address = Environment.GetEnvironmentVariable("RINGS_SERVER_IP") ?? "127.0.0.1";
			int port = int.Parse(Environment.GetEnvironmentVariable("RINGS_SERVER_PORT") ?? "5055");
			GameServer server = new GameServer(Path.Combine(AppContext.BaseDirectory, "seed.json"));
			server.Start(IPAddress.Parse(address), port);
			Console.WriteLine("Game server stand-in listening on {0}:{1}", address, server.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
