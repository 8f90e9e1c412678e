using System.Diagnostics;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as Program does, on a clean engine, against the server stand-in started in its own process.
static class GameRun
{
	static Process s_Server;
	public static string ServerData;		// the server's copy of its tables (GAME_SERVER_DATA), for a test to edit and restore

	// a fresh save data folder, and the server stand-in on a free port of this machine, which the game's requests reach through http_proxy
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Init()
	{
		NewDevice();
		System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		free.Start();
		int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		string bin = AppContext.BaseDirectory.TrimEnd('/');
		string server = Path.GetFullPath(Path.Combine(bin, "../../../../../stubs/GameServer/bin", Path.GetFileName(Path.GetDirectoryName(bin)), Path.GetFileName(bin), "GameServer.dll"));
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + server + "\"") { RedirectStandardOutput = true, RedirectStandardError = true };
		start.Environment["GAME_SERVER_PORT"] = port.ToString();
		ServerData = Directory.CreateTempSubdirectory("game-server-data").FullName;
		foreach(string file in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(server), "Data")))
			File.Copy(file, Path.Combine(ServerData, Path.GetFileName(file)));
		start.Environment["GAME_SERVER_DATA"] = ServerData;
		s_Server = Process.Start(start);
		s_Server.ErrorDataReceived += (o, e) => {};
		s_Server.BeginErrorReadLine();
		s_Server.StandardOutput.ReadLine();	// "listening on ..."
		AppDomain.CurrentDomain.ProcessExit += (o, e) => s_Server.Kill();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		Engine.Speed = 50f;
	}

	// a fresh install: an empty save data folder
	public static void NewDevice()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("game-tests").FullName);
	}

	public static void StartScene(string scene)
	{
		Engine.Reset();
		Program.RegisterScenes();
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	// the title of a fresh install, as a player would: the base data load, then the terms
	public static void ToLogin()
	{
		NewDevice();
		StartScene("SnLoading");
		Assert.True(Engine.RunUntil(() => GameObject.Find("PopUpMenu/PopUpMenu UI/Agreement_PopUp") != null, 60f));
		Run("click PopUpMenu/PopUpMenu UI/Agreement_PopUp/Agreement0/btn_Agreement",
				"click PopUpMenu/PopUpMenu UI/Agreement_PopUp/Agreement1/btn_Agreement",
				"click PopUpMenu/PopUpMenu UI/Agreement_PopUp/btn_Confirm");
		Run("click Canvas Mgr/LoginMenu/LoginUI/btn_Dorrizo");
	}

	// a new guest, from the title to the town
	public static void ToTown()
	{
		ToLogin();
		Run("click Canvas Mgr/LoginMenu/LoginUI/LoginWindow/btn_guest");
		WaitTown();
	}

	public static void WaitTown()
	{
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "SnMainMenu" && ScGameLoading.gGameLoading.isSetting, 120f));
		Engine.RunFor(1f);
	}

	// console commands, as typed; each must be answered without an error
	public static void Run(params string[] lines)
	{
		foreach(string line in lines)
		{
			string answer = Engine.Command(line);
			Assert.False(answer.StartsWith("not found") || answer.StartsWith("no ") || answer.StartsWith("unknown"), line + ": " + answer);
			Engine.Frame();
		}
	}

	// the battle's units of one side still standing
	public static int Alive(bool isFriend)
	{
		ScUnitMain main = ScUnitMain.guUnitMain;
		int n = 0;
		for(int i = isFriend ? 0 : main.GetFriendCount(); i < (isFriend ? main.GetFriendCount() : main.GetAllUnitCount()); i++)
			if(main.GetUnit()[i].GetObjUnit() != null && main.GetUnit()[i].GetObjUnit().activeInHierarchy && !main.GetUnit()[i].GetIsDead())
				n++;
		return n;
	}

	public static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
	}
}
