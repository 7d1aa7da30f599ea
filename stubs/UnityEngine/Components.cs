// Stand-in for the Unity engine: the built-in components the scripts use. Nothing is drawn and no
// sound is made; each keeps its state, and sound is printed as a line.
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text;
		public Vector2 pixelOffset;
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5F, 0.5F, 0.5F, 0.5F);
		public Rect pixelInset;
	}

	public class Camera : Behaviour
	{
		public int pixelWidth;
		public int pixelHeight;
		public Color backgroundColor;

		/// <summary>
		/// The camera of the object tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		double playedAt = double.MinValue;

		public void Play()
		{
			playedAt = Engine.now;
			Engine.Print("sound " + clip.name);
		}

		/// <summary>
		/// True for the clip's length after Play.
		/// </summary>
		public bool isPlaying { get { return clip != null && Engine.now < playedAt + clip.length; } }
	}

	/// <summary>
	/// Plays from the start. Looping, it plays until stopped; once loop is off, its particles live
	/// startLifetime seconds more.
	/// </summary>
	public class ParticleSystem : Component
	{
		public Color startColor = new Color(1, 1, 1);
		public int maxParticles = 1000;
		public float startLifetime = 5;
		bool looping = true;
		bool playing = true;
		double since = Engine.now;

		public bool loop
		{
			get { return looping; }
			set
			{
				looping = value;
				since = Engine.now;
			}
		}

		public bool isPlaying { get { return playing && (looping || Engine.now < since + startLifetime); } }

		public bool IsAlive()
		{
			return isPlaying;
		}

		public void Play()
		{
			playing = true;
			since = Engine.now;
		}

		public void Stop()
		{
			playing = false;
		}

		public void Clear()
		{
			playing = false;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		internal Vector2 force;
		bool kinematic;

		/// <summary>
		/// A kinematic body is held where it is: physics leaves it, and it keeps no speed.
		/// </summary>
		public bool isKinematic
		{
			get { return kinematic; }
			set
			{
				kinematic = value;

				if (value)
					velocity = new Vector2(0, 0);
			}
		}

		public void AddForce(Vector2 f)
		{
			force = force + f;
		}
	}

	/// <summary>
	/// A box: size times the object's scale, centred on its position.
	/// </summary>
	public class Collider2D : Component
	{
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);

		internal float Left { get { return transform.position.x - Width / 2; } }
		internal float Right { get { return transform.position.x + Width / 2; } }
		internal float Bottom { get { return transform.position.y - Height / 2; } }
		internal float Top { get { return transform.position.y + Height / 2; } }
		float Width { get { return Mathf.Abs(size.x * transform.localScale.x); } }
		float Height { get { return Mathf.Abs(size.y * transform.localScale.y); } }

		internal bool HasBody { get { return gameObject.GetComponent<Rigidbody2D>() != null; } }

		/// <summary>
		/// How deep the two boxes overlap along x and y; both above 0 when they do.
		/// </summary>
		internal Vector2 Overlap(Collider2D other)
		{
			return new Vector2(System.Math.Min(Right, other.Right) - System.Math.Max(Left, other.Left),
				System.Math.Min(Top, other.Top) - System.Math.Max(Bottom, other.Bottom));
		}
	}
}
