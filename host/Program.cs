using System;

/// <summary>
/// The start: loads the game and plays it from commands on standard input (see README.md), until quit or
/// the end of input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scene.Load();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string said = Commands.Run(line);
			if (said == null) break;
			if (said != "") Console.WriteLine(said);
			if (UnityEngine.Engine.QuitRequested)
			{
				Console.WriteLine("the game quit");
				break;
			}
		}
	}
}
