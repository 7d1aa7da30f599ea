using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the game's scripts. It builds each scene with Scenes and
/// plays it from commands read one a line, with a status line after each.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0)
			UnityEngine.Random.InitState(int.Parse(args[0]));

		Engine.SceneBuilder = Scenes.Build;
		Engine.Load(Scenes.First);

		string line;

		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
		{
			Command(line);
			Engine.Print(Status());
		}
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);

		switch (words.FirstOrDefault())
		{
			case "wait":
				Engine.Run(Number(words[1]));
				break;

			case "press":
				Input.PressButton(words[1]);
				Engine.Frame();
				break;

			case "key":
				Input.PressKey(Enum.Parse<KeyCode>(words[1]));
				Engine.Frame();
				break;

			case "touch":
				Input.BeginTouch(Number(words[1]), Number(words[2]));
				Engine.Frame();
				break;

			case "list":
				foreach (GameObject o in Engine.Objects)
					Engine.Print(o.name + " " + o.transform.position + " scale " + o.transform.localScale
						+ (o.particleSystem == null ? "" : o.particleSystem.isPlaying ? " playing" : " stopped"));
				break;

			case "gizmos":
				Engine.DrawGizmos();
				break;

			default:
				Engine.Print("unknown command: " + line);
				break;
		}
	}

	/// <summary>
	/// The time, the scene, the runner, the ghost's colour, the background, and what is on screen.
	/// </summary>
	public static string Status()
	{
		GameObject runner = GameObject.FindGameObjectWithTag("Player");
		GameObject ghost = GameObject.Find("particleGhost");
		string status = Time.time.ToString("F2", CultureInfo.InvariantCulture) + "s " + Engine.SceneName
			+ (runner == null ? "" : " runner " + runner.transform.position)
			+ (ghost == null ? "" : " ghost " + ghost.particleSystem.startColor)
			+ (Camera.main == null ? "" : " background " + Camera.main.backgroundColor);

		foreach (GameObject o in Engine.Objects)
		{
			GUIText text = o.GetComponent<GUIText>();
			GUITexture texture = o.GetComponent<GUITexture>();

			if (text != null && text.enabled)
				status += " | " + o.name + " \"" + text.text + "\" at " + text.pixelOffset;

			if (texture != null)
				status += " | " + o.name + " alpha " + texture.color.a.ToString("F3", CultureInfo.InvariantCulture);
		}

		return status;
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
