using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

// The server stand-in, in-process on a free loopback port; GAME_SERVER_URL points at it until disposed.
public sealed class LocalServer : IDisposable {
	public readonly Server server;

	public LocalServer() {
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = Server.Start(port);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.url);
	}

	public void Dispose() {
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		server.Stop();
	}

	// Runs frames until done, at most ten seconds.
	public static void RunUntil(Func<bool> done) {
		DateTime end = DateTime.Now.AddSeconds(10);
		while(!done()) {
			Assert.True(DateTime.Now < end, "timed out");
			Player.Frame();
			Thread.Sleep(1);
		}
	}
}
