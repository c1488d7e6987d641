// Test harness: boots the game once in this process as the player does (server stand-in, first level, frames);
// a test fails when the game or the engine stand-in logged an error during it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected static string Url, Dir;
	protected static List<string> BootLog;
	protected readonly SaveData saved;

	protected GameTest()
	{
		if (Url == null) {
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			GameServer.Start(port);
			Url = "http://127.0.0.1:" + port;
			Dir = NewDir();
			Application.persistentDataPath = Dir;
			Host.Output = line => { };
			Scenes.Register(Url);
			Host.LoadLevel("Init");
			Host.Run(1);
			BootLog = new List<string>(Host.Log);
		}
		Application.platform = RuntimePlatform.Android;
		CurrentPlatformSetting.currentPlatform = Platform.Android;
		CurrentPlatformSetting.currentAppPricing = AppPricing.FreeApp;
		GameController.saveAll();
		saved = Saved();
		Host.Log.Clear();
		Host.Errors.Clear();
	}

	// The save as the test found it, then no error logged.
	public void Dispose()
	{
		GameController.currentSaveData = saved;
		GameController.ownedCoin = saved.coins;
		GameController.saveAll();
		Assert.Empty(Host.Errors);
	}

	protected static SaveData Saved()
	{
		return XMLSerializer.DeserializeObject<SaveData>(Path.Combine(Dir, "savedata.xml"));
	}

	protected static string NewDir()
	{
		return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pet-" + Guid.NewGuid().ToString("N"))).FullName;
	}

	// The main scene anew, help pages seen, no gift due.
	protected static MainSceneController FreshMain()
	{
		SaveData s = GameController.currentSaveData;
		s.isFirstGameMode = s.isFirstItemPage = false;
		s.lastGetGiftTime = DateTime.Now;
		Time.timeScale = 1;
		MainSceneController msc = ReloadMain();
		Host.Log.Clear();
		return msc;
	}

	// The main scene loaded again, left as the game leaves it (scene listeners removed).
	protected static MainSceneController ReloadMain()
	{
		Delegate leave = (Delegate)typeof(ItemPageController).GetField("changeScene", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		leave?.DynamicInvoke();
		Host.LoadLevel("mainScene");
		Host.Run(1.2f);
		return GameObject.FindWithTag("mainSceneController").GetComponent<MainSceneController>();
	}

	protected static void Play(params string[] commands)
	{
		foreach (string c in commands)
			Commands.Run(c);
	}

	protected static bool Saw(string text)
	{
		return Host.Log.Any(l => l.Contains(text));
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	// The player program itself, in its own process: what it printed.
	protected static string RunPlayer(string dir, string commands, params string[] args)
	{
		ProcessStartInfo p = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), dir, Url }.Concat(args))
			p.ArgumentList.Add(a);
		using (Process proc = Process.Start(p)) {
			proc.StandardInput.Write(commands);
			proc.StandardInput.Close();
			string output = proc.StandardOutput.ReadToEnd();
			proc.WaitForExit();
			return output;
		}
	}
}
