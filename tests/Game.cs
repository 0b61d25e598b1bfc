/*
 * Shared steps for the tests, which reach them through using static Game. Time moves only when
 * Engine.Frame is called with Dt, so each helper decides how many frames run. Load gives every
 * game a fresh engine, its own data folder and its own Facebook users. Much of the state is static
 * (the engine, environment settings, Console.Error and the server port), so test parallelization
 * is turned off for the whole assembly.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.Http;
using System.Diagnostics;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// plays the game through the same levels as examples/Play, a new data folder for each game
static class Game
{
	/// <summary>
	/// The same frame length as examples/Play.
	/// </summary>
	public const float Dt = 1 / 30f;
	/// <summary>
	/// Zero means the server has not been started in this process.
	/// </summary>
	static int port;

	public static void Load(string level, string facebookUsers = "100001:Player")
	{
		Engine.Reset();
		Engine.BuildLevel = Levels.Build;
		// A new folder for each Load keeps one test's saved profile out of the next; Saved reads
		// from it.
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
		// An empty value makes the sign-in fail.
		Environment.SetEnvironmentVariable("FACEBOOK_USERS", facebookUsers);
		Application.LoadLevel(level);
		Frames(2);
	}

	public static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Frame(Dt); }
	/// <summary>
	/// Rounds to whole frames: 5.6 s gives 168 frames and 0.4 s gives 12.
	/// </summary>
	public static void Wait(float seconds) { Frames((int)Math.Round(seconds / Dt)); }
	/// <summary>
	/// Runs no frame if the time has already passed, and can overshoot it by up to one frame.
	/// </summary>
	public static void Until(float time) { while (Time.time < time) Engine.Frame(Dt); }
	/// <summary>
	/// The key lands on the first frame at or after the given time, and one more frame lets the
	/// game react to it.
	/// </summary>
	public static void Key(KeyCode key, float at) { Until(at); Engine.Press(key); Engine.Frame(Dt); }
	public static void Send(string obj, string method, object arg = null) { GameObject.Find(obj).SendMessage(method, arg); Engine.Frame(Dt); }
	public static T Get<T>(string obj) where T : Component { return (T)GameObject.Find(obj).GetComponent(typeof(T)); }
	public static DataManager Data { get { return Get<DataManager>("DatabaseListener"); } }
	public static string Saved { get { return File.ReadAllText(Path.Combine(Application.persistentDataPath, "Data", "PlayerProfile.xml")); } }

	public static void Tap(string obj)
	{
		Vector3 p = GameObject.Find(obj).transform.position;
		FingerGestures.FingerUp(new Vector2(p.x * Screen.width, p.y * Screen.height));
		Engine.Frame(Dt);
	}

	// frames until the condition holds, for answers that cross the network
	public static void Until(Func<bool> condition)
	{
		Stopwatch clock = Stopwatch.StartNew();
		// The wall-clock limit of 10 s keeps a lost answer from looping forever, and the sleep
		// gives network replies real time to arrive.
		while (!condition() && clock.Elapsed.TotalSeconds < 10)
		{
			Engine.Frame(Dt);
			System.Threading.Thread.Sleep(5);
		}
		// A timeout fails the test here.
		Assert.True(condition());
	}

	// the server stand-in on a free port, reached through the proxy setting as the README says
	public static void StartServer()
	{
		if (port != 0)
			return;
		// Port 0 lets the system choose a free port, which is then handed to the server.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		GameServer.Start(port);
		// Sends the game's HTTP requests to the local server without changing their URLs.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
	}

	public static StringWriter Log()
	{
		StringWriter log = new StringWriter();
		// The tests look for Debug.Log lines such as "AdMob: init" in this writer.
		Console.SetError(log);
		return log;
	}
}
