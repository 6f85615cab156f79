/*
 * Starts the game as the Unity host would: registers the log-in and main scenes, loads the log-in
 * scene, then reads one command a line from standard input until quit or end of input.
 */
using System;
using System.IO;

namespace Player
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Host.Start(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "save"));
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "quit") break;
				string output = Host.Run(line);
				if (output.Length > 0) Console.Write(output);
			}
			Host.Stop();
		}
	}
}
