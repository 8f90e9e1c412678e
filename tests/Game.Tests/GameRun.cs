using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game's scenes as Program does, on a clean engine.
static class GameRun
{
	// the device's save data of the tests: a fresh folder each run
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void SaveDataFolder()
	{
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Directory.CreateTempSubdirectory("game-tests").FullName);
	}

	public static void StartScene(string scene)
	{
		Engine.Reset();
		Program.RegisterScenes();
		Application.LoadLevel(scene);
		Engine.Frame();
	}
}
