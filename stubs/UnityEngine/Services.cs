// Stand-in for the Unity engine: input, saved preferences, the application, gizmos and 2D physics
// with boxes only. There is no rendering: a screenshot is a blank image, a gizmo a printed line.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Buttons, keys and touches hold for the one frame the host set them for.
	/// </summary>
	public static class Input
	{
		static HashSet<string> buttons = new HashSet<string>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static List<Touch> began = new List<Touch>();

		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static int touchCount { get { return began.Count; } }

		public static Touch[] touches { get { return began.ToArray(); } }

		public static void PressButton(string buttonName) { buttons.Add(buttonName); }

		public static void PressKey(KeyCode key) { keys.Add(key); }

		public static void BeginTouch(float x, float y) { began.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) }); }

		internal static void Clear()
		{
			buttons.Clear();
			keys.Clear();
			began.Clear();
		}
	}

	/// <summary>
	/// Kept in a file of the engine's folder, one key=value a line, so that it outlives the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static string Store { get { return Path.Combine(Engine.Folder, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Read()
		{
			return !File.Exists(Store) ? new Dictionary<string, int>()
				: File.ReadAllLines(Store).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		}

		public static bool HasKey(string key) { return Read().ContainsKey(key); }

		public static int GetInt(string key) { return Read().GetValueOrDefault(key); }

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(Store, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		/// <summary>
		/// The host's builder makes the named scene at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.Print("load " + name);
			Engine.levelToLoad = name;
		}

		public static void Quit()
		{
			Engine.Print("quit");
			Engine.HasQuit = true;
		}

		/// <summary>
		/// Writes a blank PNG image of the camera's size, as nothing is rendered.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.Combine(Engine.Folder, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));

			MemoryStream pixels = new MemoryStream();
			using (ZLibStream packer = new ZLibStream(pixels, CompressionLevel.Optimal, true))
				packer.Write(new byte[(Camera.main.pixelWidth * 3 + 1) * Camera.main.pixelHeight]);

			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, Camera.main.pixelWidth);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), Camera.main.pixelHeight);
			header[8] = 8;
			header[9] = 2;

			using (FileStream png = File.Create(path))
			{
				png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				Chunk(png, "IHDR", header);
				Chunk(png, "IDAT", pixels.ToArray());
				Chunk(png, "IEND", new byte[0]);
			}

			Engine.Print("screenshot " + filename);
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			byte[] number = new byte[4];
			uint crc = 0xFFFFFFFF;

			foreach (byte b in body)
			{
				crc ^= b;

				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}

			BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			png.Write(number);
			png.Write(body);
			BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
			png.Write(number);
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			Engine.Print("gizmo " + color + " " + from + " " + to);
		}
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			return layerName == "Ground" ? 8 : layerName == "Default" ? 0 : -1;
		}
	}

	public static class Physics2D
	{
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>
		/// True when the segment crosses a box on one of the mask's layers.
		/// </summary>
		public static bool Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			return Engine.objects.Where(o => (layerMask & 1 << o.layer) != 0).SelectMany(o => o.components.OfType<Collider2D>())
				.Any(box =>
				{
					float enter = 0, leave = 1;
					return Slab(start.x, end.x - start.x, box.Left, box.Right, ref enter, ref leave)
						&& Slab(start.y, end.y - start.y, box.Bottom, box.Top, ref enter, ref leave);
				});
		}

		static bool Slab(float from, float along, float min, float max, ref float enter, ref float leave)
		{
			if (along == 0)
				return from >= min && from <= max;

			enter = Math.Max(enter, Math.Min((min - from) / along, (max - from) / along));
			leave = Math.Min(leave, Math.Max((min - from) / along, (max - from) / along));
			return enter <= leave;
		}

		/// <summary>
		/// Moves the bodies, pushes solid ones out of solid colliders without a body, and tells both
		/// sides when a trigger begins to overlap a body.
		/// </summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			List<Component> all = Engine.objects.SelectMany(o => o.components).ToList();

			foreach (Rigidbody2D body in all.OfType<Rigidbody2D>())
			{
				if (!body.isKinematic)
				{
					body.velocity = body.velocity + new Vector2(0, -9.81F * body.gravityScale * dt) + body.force * (dt / body.mass);
					body.transform.position += new Vector3(body.velocity.x * dt, body.velocity.y * dt, 0);
				}

				body.force = new Vector2(0, 0);
			}

			List<Collider2D> colliders = all.OfType<Collider2D>().ToList();

			foreach (Collider2D solid in colliders.Where(c => !c.isTrigger && c.HasBody))
				foreach (Collider2D wall in colliders.Where(c => !c.isTrigger && !c.HasBody))
				{
					Vector2 depth = solid.Overlap(wall);
					Vector3 place = solid.transform.position;

					if (depth.x <= 0 || depth.y <= 0)
						continue;

					if (depth.x < depth.y)
					{
						place.x += place.x < wall.transform.position.x ? -depth.x : depth.x;
						solid.rigidbody2D.velocity.x = 0;
					}
					else
					{
						place.y += place.y < wall.transform.position.y ? -depth.y : depth.y;
						solid.rigidbody2D.velocity.y = 0;
					}

					solid.transform.position = place;
				}

			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();

			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Vector2 depth = a.Overlap(b);

					if ((a.isTrigger || b.isTrigger) && (a.HasBody || b.HasBody) && depth.x > 0 && depth.y > 0)
						now.Add((a, b));
				}

			List<(Collider2D, Collider2D)> begun = now.Where(pair => !touching.Contains(pair)).ToList();
			touching = now;

			foreach ((Collider2D a, Collider2D b) in begun)
			{
				foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>())
					Engine.Send(m, "OnTriggerEnter2D", b);

				foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>())
					Engine.Send(m, "OnTriggerEnter2D", a);
			}
		}
	}
}
