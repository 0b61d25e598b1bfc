// The start of Gesture Dance. It does the engine's part and no more: builds the levels (Levels), loads
// "title", runs frames of 1/30 s and reads commands from standard input until it ends:
//   wait SECONDS | key KEYCODE | tap OBJECT | send OBJECT METHOD [ARG] | show
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	const float FrameTime = 1 / 30f;

	public static void Main()
	{
		Engine.BuildLevel = Levels.Build;
		Application.LoadLevel("title");
		Engine.Frame(FrameTime);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			try
			{
				Run(words);
			}
			catch (Exception e)
			{
				Console.WriteLine("  " + e.Message);
			}
		}
	}

	static void Run(string[] words)
	{
		switch (words[0])
		{
			case "wait":
				// a few real milliseconds a frame, so that the network's answers arrive as the game runs
				for (float t = 0; t < float.Parse(words[1]); t += FrameTime)
				{
					Engine.Frame(FrameTime);
					System.Threading.Thread.Sleep(5);
				}
				return;
			case "key":
				Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "tap":
				Vector3 p = Find(words[1]).transform.position;
				FingerGestures.FingerUp(new Vector2(p.x * Screen.width, p.y * Screen.height));
				break;
			case "send":
				Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
				break;
			case "show":
				Show();
				return;
			default:
				throw new ArgumentException("commands: wait SECONDS, key KEYCODE, tap OBJECT, send OBJECT METHOD [ARG], show");
		}
		Engine.Frame(FrameTime);
	}

	static GameObject Find(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null)
			throw new ArgumentException("no active object " + name);
		return g;
	}

	// what a player sees and hears: texts, sprites, enabled textures, playing sounds
	static void Show()
	{
		Console.WriteLine("  level " + Application.loadedLevelName + ", " + Time.time.ToString("0.0") + " s");
		foreach (Component c in UnityEngine.Object.FindObjectsOfType(typeof(Component)))
		{
			string shown = null;
			if (c is GUIText && ((GUIText)c).enabled)
				shown = "text \"" + ((GUIText)c).text + "\"";
			else if (c is UILabel)
				shown = "label \"" + ((UILabel)c).text + "\"";
			else if (c is UISprite)
				shown = "sprite " + ((UISprite)c).spriteName;
			else if (c is GUITexture && ((GUITexture)c).enabled && ((GUITexture)c).color.a > 0)
				shown = "texture " + ((GUITexture)c).texture.name;
			else if (c is AudioSource && ((AudioSource)c).isPlaying)
				shown = "music " + ((AudioSource)c).clip.name;
			else if (c is AudioSource && ((AudioSource)c).lastOneShot != null)
				shown = "sound " + ((AudioSource)c).lastOneShot.name;
			if (shown != null)
				Console.WriteLine("  " + c.name + ": " + shown.Replace("\n", " / "));
		}
	}
}
