using System;

/// <summary>Starts the game at splash, or at the scene named as the argument, then reads one command a line.</summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Console.Write(Shell.Start(args.Length > 0 ? args[0] : "splash"));
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.Write(Shell.Run(line));
	}
}
