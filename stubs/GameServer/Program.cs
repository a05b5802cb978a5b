// Stand-in for the game's server, the program: serves on 127.0.0.1 at the port given as the first argument,
// else GAME_SERVER_PORT, else 8085, until it is stopped.
using System;
using System.Threading;

namespace GameServer {
	public static class Program {
		public static void Main(string[] args) {
			string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			Server server = Server.Start(string.IsNullOrEmpty(port) ? 8085 : int.Parse(port));
			Console.WriteLine("Game server stand-in on " + server.url);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
