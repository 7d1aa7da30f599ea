// Stand-in for the Unity engine: the host's side of it. It keeps the running scene, runs frames of
// 0.02 s (Start, Update, coroutines, one physics step) and hands scene loading to the host's builder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double wake;
		}

		/// <summary>
		/// Where the stand-in prints what it does: sound, load, quit, screenshot, gizmo.
		/// </summary>
		public static TextWriter Out = Console.Out;

		/// <summary>
		/// Where saved preferences and screenshots are written.
		/// </summary>
		public static string Folder = ".";

		/// <summary>
		/// The host's builder, called with a scene's name to make its objects.
		/// </summary>
		public static Action<string> SceneBuilder;

		public static string SceneName { get; private set; }
		public static bool HasQuit { get; internal set; }

		internal static double now;
		internal static string levelToLoad;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static IEnumerable<GameObject> Objects { get { return objects; } }

		/// <summary>
		/// Empties the scene and has the host's builder make the named one.
		/// </summary>
		public static void Load(string name)
		{
			objects.Clear();
			behaviours.Clear();
			destroyed.Clear();
			routines.Clear();
			Physics2D.touching.Clear();
			levelToLoad = null;
			HasQuit = false;
			SceneName = name;
			SceneBuilder(name);
		}

		/// <summary>
		/// Keeps an object, with its children, out of the running scene, to be copied by Instantiate.
		/// </summary>
		public static GameObject Template(GameObject template)
		{
			Remove(template);
			return template;
		}

		static void Remove(GameObject gameObject)
		{
			gameObject.live = false;
			objects.Remove(gameObject);
			behaviours.RemoveAll(b => b.gameObject == gameObject);

			foreach (Transform child in gameObject.transform.children)
				Remove(child.gameObject);
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !HasQuit; i++)
				Frame();
		}

		public static void Frame()
		{
			now += Time.deltaTime;
			List<MonoBehaviour> present = behaviours.ToList();

			foreach (MonoBehaviour b in present.Where(b => !b.started && b.enabled))
			{
				b.started = true;
				Send(b, "Start");
			}

			foreach (MonoBehaviour b in present.Where(b => b.started && b.enabled))
				Send(b, "Update");

			foreach (Routine r in routines.ToList().Where(r => now >= r.wake - 1e-6))
			{
				routines.Remove(r);
				Resume(r);
			}

			Physics2D.Step();
			Input.Clear();

			foreach (GameObject gameObject in destroyed.ToList())
			{
				Remove(gameObject);
				gameObject.transform.parent = null;
			}

			destroyed.Clear();

			if (levelToLoad != null)
				Load(levelToLoad);
		}

		public static void DrawGizmos()
		{
			foreach (MonoBehaviour b in behaviours.ToList())
				Send(b, "OnDrawGizmos");
		}

		internal static void Resume(Routine routine)
		{
			if (routine.owner.gameObject.live && routine.steps.MoveNext())
			{
				routine.wake = now + ((WaitForSeconds)routine.steps.Current).seconds;
				routines.Add(routine);
			}
		}

		/// <summary>
		/// Calls the behaviour's method of that name, public or not, where it has one.
		/// </summary>
		internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			(Type, string) key = (behaviour.GetType(), message);

			if (!messages.ContainsKey(key))
				messages[key] = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

			if (messages[key] != null)
				messages[key].Invoke(behaviour, args);
		}

		public static void Print(string line)
		{
			Out.WriteLine(line);
		}
	}
}
