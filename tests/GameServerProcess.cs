using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;

/// <summary>
/// The game server stand-in (stubs/GameServer, built next to the tests) running on a free loopback
/// port; GAME_SERVER_URL points the GameSessions made after it at this server.
/// </summary>
public sealed class GameServerProcess : IDisposable
{
	readonly Process process;
	readonly string address;

	/// <summary>campaignSeconds: when not 0, campaigns last that long, the first starting now.</summary>
	public GameServerProcess (int campaignSeconds = 0)
	{
		TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop ();
		ProcessStartInfo start = new ProcessStartInfo ("dotnet") { RedirectStandardOutput = true };
		start.ArgumentList.Add (Path.Combine (AppContext.BaseDirectory, "GameServer.dll"));
		start.ArgumentList.Add ("--port");
		start.ArgumentList.Add ("" + port);
		if (campaignSeconds != 0) {
			start.ArgumentList.Add ("--campaign-seconds");
			start.ArgumentList.Add ("" + campaignSeconds);
		}
		process = Process.Start (start);
		while (!process.StandardOutput.ReadLine ().StartsWith ("listening")) { }
		address = "http://127.0.0.1:" + port + "/";
		Environment.SetEnvironmentVariable ("GAME_SERVER_URL", address + "API/");
	}

	/// <summary>Moves the server's clock on by that many seconds.</summary>
	public void Advance (int seconds)
	{
		new HttpClient ().GetStringAsync (address + "advance?seconds=" + seconds).Wait ();
	}

	public void Dispose ()
	{
		if (!process.HasExited) {
			process.Kill ();
			process.WaitForExit ();
		}
	}
}
