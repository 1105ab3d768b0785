using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game through the start's own scenes and commands, from a fresh saved game.</summary>
static class Run
{
	public static string Begin(string scene)
	{
		File.Delete(PlayerPrefs.file);
		return Shell.Start(scene);
	}

	/// <summary>Runs the commands in turn and gives the screen after the last.</summary>
	public static string Do(params string[] commands)
	{
		string screen = "";
		foreach (string command in commands)
			screen = Shell.Run(command);
		return screen;
	}

	public static void NoException()
	{
		Assert.DoesNotContain(Engine.log, line => line.StartsWith("exception"));
	}

	/// <summary>A saved game whose team is already confirmed.</summary>
	public static void Team(string code, int index)
	{
		PlayerPrefs.SetInt("team_select", 1);
		PlayerPrefs.SetString("player_teamname", code);
		PlayerPrefs.SetInt("player_team", index);
	}

	public static GameObject Find(string name)
	{
		return Engine.sceneObjects.First(o => o.name == name);
	}
}
