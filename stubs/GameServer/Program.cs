// Stand-in of the game's server: starts GameServer on 127.0.0.1 at the port given as the first argument.
using System;
using System.Threading;

static class Program
{
	static void Main(string[] args)
	{
		int port = new GameServer().Start(args.Length > 0 ? int.Parse(args[0]) : 5080);
		Console.WriteLine("game server stand-in on 127.0.0.1:" + port + " (Ctrl+C stops it)");
		Thread.Sleep(Timeout.Infinite);
	}
}
