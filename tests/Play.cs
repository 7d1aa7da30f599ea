using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the start's scenes as its commands do, with what the engine prints, saves and captures kept
/// in a folder of the test's own.
/// </summary>
public abstract class Play : IDisposable
{
	protected StringWriter output = new StringWriter();

	protected Play()
	{
		Engine.Out = output;
		Engine.Folder = Directory.CreateTempSubdirectory().FullName;
		Engine.SceneBuilder = Scenes.Build;
		UnityEngine.Random.InitState(7);
	}

	public void Dispose()
	{
		Directory.Delete(Engine.Folder, true);
	}

	protected static void Load(string scene, params string[] commands)
	{
		Engine.Load(scene);

		foreach (string command in commands)
			Program.Command(command);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static GUIText Label(string name) { return Find(name).GetComponent<GUIText>(); }

	protected static CharacterControl Runner { get { return Find("runner").GetComponent<CharacterControl>(); } }

	/// <summary>
	/// What the engine printed since the last call.
	/// </summary>
	protected string Said()
	{
		string said = output.ToString();
		output.GetStringBuilder().Clear();
		return said;
	}

	/// <summary>
	/// The clips played since the last call.
	/// </summary>
	protected string[] Heard()
	{
		return Said().Split('\n').Where(l => l.StartsWith("sound ")).Select(l => l.Substring(6).Trim()).ToArray();
	}

	/// <summary>
	/// Runs frames until the condition holds, for the given seconds at most.
	/// </summary>
	protected static bool Until(Func<bool> condition, float seconds)
	{
		for (float t = Time.time + seconds; !condition(); Engine.Frame())
			if (Time.time > t)
				return false;

		return true;
	}

	/// <summary>
	/// Runs the level as a player would, pressing Jump as each jump sign sounds, until the condition holds.
	/// </summary>
	protected bool JumpAtSigns(Func<bool> condition, float seconds = 30)
	{
		return Until(() =>
		{
			if (Said().Contains("sound signJump"))
				Program.Command("press Jump");

			return condition();
		}, seconds);
	}
}
