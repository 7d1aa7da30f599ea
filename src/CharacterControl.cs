/*
 * Drives the player in a level. Each frame it tests for ground with two linecasts, reads jump
 * input from the Jump or Fire1 button or a touch in a bottom-right screen region, and, once the
 * first grounded press has started the game, pushes the body right through MoveDir. Trigger
 * contacts score points: a jumpSign arms pointsTrigger and a later dontJumpSign collects it, with
 * colour milestones along the way. Falling into a pitFall makes the ghost particle system finite;
 * once it has no live particles, Update saves the best score and reloads the level.
 */
using UnityEngine;
using System.Collections;

public class CharacterControl : MonoBehaviour 
{
	public AudioClip audioJump;
	public AudioClip audioWarning;

	public GameObject prtclJump;
	public GameObject prtclPiece;

	public GameObject platform_1;

	public GameObject msUI;
	public GameObject pointsUI;
	public GameObject hScoreUI;

	public GameObject goglAds;

	public bool facingRight = true;
	public bool jump;
	public float moveForce = 365f;
	public float maxSpeed = 5f;
	public float jumpForce = 700;
	/// <summary>
	/// Horizontal direction given to MoveDir every frame while non-zero; it becomes 1 at game
	/// start, so the player keeps running right.
	/// </summary>
	public float hMove;
	public float hTouch;

	int tauntIndex;

	Transform groundCheck;
	
	/// <summary>
	/// Scene object "particleGhost"; when its particle system is no longer alive, the run ends.
	/// </summary>
	GameObject ghostPart;

	/// <summary>
	/// Recomputed every Update from two linecasts, each 0.49 units to one side of centre, down to
	/// groundCheck against the Ground layer; jumps need it to be true.
	/// </summary>
	public bool grounded;
	bool inAir;
	bool isDead;
	/// <summary>
	/// Set at game start; from then on Update switches the collider between solid and trigger.
	/// </summary>
	bool isKill;

	int hearDir;
	
	bool enemyInRight;
	bool enemyInLeft;
	bool enemyTrigger;
	
	float enemyTimer;
	int level;
	bool leftOn;
	bool rightOn;

	public float leRiTimer;

	public int healt = 3;

	public int lastLevel;

	public Texture btnTexture;

	RaycastHit hit;

	float scrnWidth;
	float scrnHeight;

	bool spawnPiece;

	/// <summary>
	/// Seconds GhostPieces waits before each piece; a pitFall raises it to 1000.
	/// </summary>
	public float pieceTimer = 1;
	int piecesCount;

	public int points;
	/// <summary>
	/// Armed by a jumpSign and consumed by the next scoring dontJumpSign, so each pair gives one
	/// point.
	/// </summary>
	public bool pointsTrigger;

	bool gameStart;

	/// <summary>
	/// Blocks a second piece spawn for 0.1 s; a GhostPieces wait that ends while it is set spawns
	/// nothing and ends that chain.
	/// </summary>
	bool justOneP;

	bool createFile;

	bool grab;

	/// <summary>
	/// ChangeColor keeps the previous pick here so the same colour never comes twice in a row.
	/// </summary>
	int randColor;
	int prevColor;
	
	// Use this for initialization
	public virtual void Start () 
	{
		// Cached for the touch region in TouchControls.
		scrnWidth = Camera.main.pixelWidth;
		scrnHeight = Camera.main.pixelHeight;

		if(!PlayerPrefs.HasKey("score"))
			PlayerPrefs.SetInt("score", 0);
			
		hScoreUI.GetComponent<GUIText>().text = "Best score: " +PlayerPrefs.GetInt("score");

		groundCheck = transform.Find("groundCheck");

		ghostPart = GameObject.Find("particleGhost");

		// Grey by default; ColorByPoints below may replace it from the saved best score.
		prtclPiece.particleSystem.startColor = new Vector4(0.55F, 0.55F, 0.55F, 1);
		StartCoroutine(GhostPieces());

		ColorByPoints();

		System.GC.Collect();
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		//Mover personaje
		
		// The player is grounded if a linecast to the groundcheck position hits anything on the ground layer.
	if(Physics2D.Linecast(new Vector2(transform.position.x + 0.49F, transform.position.y - 0.4F), new Vector2(groundCheck.position.x + 0.49F, groundCheck.position.y), 1 << LayerMask.NameToLayer("Ground"))
			|| Physics2D.Linecast(new Vector2(transform.position.x - 0.49F, transform.position.y - 0.4F), new Vector2(groundCheck.position.x - 0.49F, groundCheck.position.y), 1 << LayerMask.NameToLayer("Ground")))
			grounded = true;
		else
			grounded = false;
	
		
		// The collider stays solid only while ground lies within 0.5 units below groundCheck under
		// either edge; otherwise it becomes a trigger.
		if(isKill)
			if(Physics2D.Linecast(new Vector2(transform.position.x + 0.49F, groundCheck.position.y), new Vector2(groundCheck.position.x + 0.49F, groundCheck.position.y - 0.5F), 1 << LayerMask.NameToLayer("Ground"))
				|| Physics2D.Linecast(new Vector2(transform.position.x - 0.49F, groundCheck.position.y), new Vector2(groundCheck.position.x - 0.49F, groundCheck.position.y - 0.5F), 1 << LayerMask.NameToLayer("Ground")))
				transform.collider2D.isTrigger = false;
			else
				transform.collider2D.isTrigger = true;
			
		
		//Teclado
		if(Input.GetButtonDown("Jump") || Input.GetButtonDown("Fire1"))
		{
			// The first grounded press only starts the game (hides the menu text and sets hMove);
			// later presses jump.
			if(grounded)
			{
				if(!gameStart)
				{
					gameStart = true;
					isKill = true;
					hMove = 1;

					msUI.GetComponent<UIcontrol>().invisibleMode = false;
					msUI.GetComponent<UIcontrol>().enabled = false;

					msUI.GetComponent<GUIText>().enabled = false;
				}
				else
					PressUp();
			}
		}
		
		TouchControls();
		
		if(hMove != 0)
		{
			MoveDir(hMove);
		}
		
		
		// The force is applied here and jump cleared, so each press gives one impulse.
		if(jump)
		{
			// Add a vertical force to the player.

			rigidbody2D.AddForce(new Vector2(0, jumpForce));
			
			// Make sure the player can't jump again until the jump conditions from Update are satisfied.
			jump = false;
		}

		// isDead makes the save and reload happen once.
		if(!ghostPart.particleSystem.IsAlive() && !isDead)
		{
			isDead = true;

			if(PlayerPrefs.GetInt("score") < points)
				PlayerPrefs.SetInt("score", points);

			Application.LoadLevel("blindLvl_1");
		}

		//Escape
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel("blindMenu");
		
	}
	
	/// <summary>
	/// Spawns a piece just behind the player (z + 0.15) after pieceTimer, then starts ResetPieces
	/// and a new copy of itself, forming a timed chain.
	/// </summary>
	public virtual IEnumerator GhostPieces()
	{
		yield return new WaitForSeconds(pieceTimer);

		//Soltar pieza 
		if(!justOneP)
		{
			justOneP = true;
			Instantiate(prtclPiece, new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.15F), prtclPiece.transform.rotation);
			
			StartCoroutine(ResetPieces());
			StartCoroutine(GhostPieces());
		}
	}
	
	public virtual IEnumerator ResetPieces()
	{
		yield return new WaitForSeconds(0.1F);
		
		justOneP = false;
	}
	
	/// <summary>
	/// Only touches that begin inside the region jump; they never start the game. For an 800x480
	/// screen the region is x 580–680, y 0–100.
	/// </summary>
	public virtual void TouchControls()
	{
		Touch[] touches = Input.touches;
		
		if(Input.touchCount != 0)
		{
			for(int i = 0; i < Input.touchCount; i ++)
			{	
				if(touches[i].phase == TouchPhase.Began)
					if(ScreenArea(touches[i].position, scrnWidth - scrnWidth / 4 - scrnWidth / 40, scrnWidth - scrnWidth / 8 - scrnWidth / 40, 0, scrnHeight / 4.8F) 
						&& grounded)
						PressUp();

			}
		}
	}
	
	/// <summary>
	/// Plays the jump clip on this object's AudioSource; the force is added in the next Update.
	/// </summary>
	public virtual void PressUp()
	{
		jump = true;

		audio.clip = audioJump;
		audio.volume = 1;
		audio.Play();
	}
	
	/// <summary>
	/// Force is added while the velocity along dir is below maxSpeed, then speed is clamped. With
	/// dir 1, a velocity of 4.8 still gets force; if it reaches 5.3 it is cut to 5.
	/// </summary>
	public virtual void MoveDir(float dir)
	{
		// If the player is changing direction (h has a different sign to velocity.x) or hasn't reached maxSpeed yet...
		if(dir * rigidbody2D.velocity.x < maxSpeed)
			// ... add a force to the player.
			rigidbody2D.AddForce(Vector2.right * dir * moveForce);
		
		// If the player's horizontal velocity is greater than the maxSpeed...
		if(Mathf.Abs(rigidbody2D.velocity.x) > maxSpeed)
			// ... set the player's velocity to the maxSpeed in the x axis.
			rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x) * maxSpeed, rigidbody2D.velocity.y);
	}
	
	/// <summary>
	/// All four bounds are inclusive.
	/// </summary>
	public virtual bool ScreenArea(Vector2 finger, float x1, float x2, float y1, float y2)
	{
		bool screenArea = false;
		
		if(finger.x >= x1 && finger.x <= x2 && finger.y >= y1 && finger.y <= y2) 
			screenArea = true;
		
		return screenArea;
	}
	
	public virtual void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "pitFall")
		{

			// The chain already waiting keeps its old delay; only the next piece waits 1000 s.
			pieceTimer = 1000;

			// A non-looping system capped at 20 particles runs out, which triggers the reload in
			// Update.
			ghostPart.particleSystem.maxParticles = 20;
			ghostPart.particleSystem.loop = false;

			if(goglAds != null)
				goglAds.transform.position = new Vector3(10, goglAds.transform.position.y, goglAds.transform.position.z);

			Camera.main.backgroundColor = new Color(1, Camera.main.backgroundColor.g, Camera.main.backgroundColor.b);

		}
		
		// Blue burst; arms scoring only for signs whose secondSound is false.
		if(other.name == "jumpSign" && !other.GetComponent<SoundCollider>().secondSound)
		{
			// Stop and Clear let the new burst restart at once.
			if(prtclJump.particleSystem.isPlaying)
			{
				prtclJump.particleSystem.Stop();
				prtclJump.particleSystem.Clear();
			}

			prtclJump.particleSystem.startColor = new Vector4(0, 0.625F, 1, 0.5F);
			prtclJump.particleSystem.Play();

			
			pointsTrigger = true;
		}
		
		// Magenta burst; a point is scored only if a jumpSign armed pointsTrigger first.
		if(other.name == "dontJumpSign" && other.GetComponent<SoundCollider>().secondSound)
		{
			if(prtclJump.particleSystem.isPlaying)
			{
				prtclJump.particleSystem.Stop();
				prtclJump.particleSystem.Clear();
			}
			prtclJump.particleSystem.startColor = new Vector4(1, 0, 1, 0.5F);
			prtclJump.particleSystem.Play();

			if(pointsTrigger)
			{
				pointsTrigger = false;
				points ++;
				
				pointsUI.GetComponent<GUIText>().text = "Points: " + points;
				
				// Every ten points from 5 to 145 sets a fixed colour; from 155 each point picks a
				// random one.
				if(points == 3)
					platform_1.GetComponent<platformControl>().TutoText();

				if(points == 5)
					ParticlesColor(0.75F, 0.75F, 0);

				if(points == 15)
					ParticlesColor(0.5F, 0.75F, 0.5F);

				if(points == 25)
					ParticlesColor(1, 0, 1);

				if(points == 35)
					ParticlesColor(1, 1, 1);

				if(points == 45)
					ParticlesColor(0.5F, 0.5F, 1);

				if(points == 55)
					ParticlesColor(1, 0.25F, 0.25F);

				if(points == 65)
					ParticlesColor(0, 0.75F, 0.75F);

				if(points == 75)
					ParticlesColor(0.75F, 0.125F, 0.75F);
				
				if(points == 85)
					ParticlesColor(1, 1, 0.25F);

				if(points == 95)
					ParticlesColor(1, 0, 0.25F);

				if(points == 105)
					ParticlesColor(0, 0, 0.5F);

				if(points == 115)
					ParticlesColor(0, 0.625F, 0);

				if(points == 125)
					ParticlesColor(1, 0.5F, 1);

				if(points == 135)
					ParticlesColor(0.5F, 1, 1);

				if(points == 145)
					ParticlesColor(0.6F, 0.6F, 0.6F);

				if(points >= 155)
					ChangeColor();
			}
		}
		
		if(other.name == "dontJumpSign" && other.GetComponent<SoundCollider>().secondPlatform)
					platform_1.GetComponent<platformControl>().MoveFirstPlatform();
		
		if(other.name == "dontJumpSign" && other.GetComponent<SoundCollider>().lastPlatform)
					StartCoroutine(platform_1.GetComponent<platformControl>().PlatformOrder());
			
	}
	
	/// <summary>
	/// Colours by the saved best score with half-open ranges. A best of 37 falls in [35,45) and
	/// gives white.
	/// </summary>
	public virtual void ColorByPoints()
	{
		if(ChekScore(5, 15))
			ParticlesColor(0.75F, 0.75F, 0);

		if(ChekScore(15, 25))
			ParticlesColor(0.5F, 0.75F, 0.5F);

		if(ChekScore(25, 35))
			ParticlesColor(1, 0, 1);

		if(ChekScore(35, 45))
			ParticlesColor(1, 1, 1);

		if(ChekScore(45, 55))
			ParticlesColor(0.5F, 0.5F, 1);

		if(ChekScore(55, 65))
			ParticlesColor(1, 0.25F, 0.25F);

		if(ChekScore(65, 75))
			ParticlesColor(0, 0.75F, 0.75F);

		if(ChekScore(75, 85))
			ParticlesColor(0.75F, 0.125F, 0.75F);
		
		if(ChekScore(85, 95))
			ParticlesColor(1, 1, 0.25F);

		if(ChekScore(95, 105))
			ParticlesColor(1, 0, 0.25F);

		if(ChekScore(105, 115))
			ParticlesColor(0, 0, 0.5F);

		if(ChekScore(115, 125))
			ParticlesColor(0, 0.625F, 0);

		if(ChekScore(125, 135))
			ParticlesColor(1, 0.5F, 1);

		if(ChekScore(135, 145))
			ParticlesColor(0.5F, 1, 1);
		
		if(PlayerPrefs.GetInt("score") >= 145)
			ChangeColor();
			
		
	}

	public virtual bool ChekScore(int s1, int s2){return PlayerPrefs.GetInt("score") >= s1 && PlayerPrefs.GetInt("score") < s2;}

	/// <summary>
	/// Random.Range with ints excludes the maximum, so picks are 1–15, the same palette order as
	/// the milestones; a repeat draws again.
	/// </summary>
	public virtual void ChangeColor()
	{
		prevColor = randColor;

		randColor = Random.Range(1, 16);

		if(randColor == prevColor)
			ChangeColor();
		else
		{
			if(randColor == 1)
				ParticlesColor(0.75F, 0.75F, 0);

			if(randColor == 2)
				ParticlesColor(0.5F, 0.75F, 0.5F);

			if(randColor == 3)
				ParticlesColor(1, 0, 1);
			
			if(randColor == 4)
				ParticlesColor(1, 1, 1);

			if(randColor == 5)
				ParticlesColor(0.5F, 0.5F, 1);

			if(randColor == 6)
				ParticlesColor(1, 0.25F, 0.25F);

			if(randColor == 7)
				ParticlesColor(0, 0.75F, 0.75F);

			if(randColor == 8)
				ParticlesColor(0.75F, 0.125F, 0.75F);
			
			if(randColor == 9)
				ParticlesColor(1, 1, 0.25F);

			if(randColor == 10)
				ParticlesColor(1, 0, 0.25F);

			if(randColor == 11)
				ParticlesColor(0, 0, 0.5F);

			if(randColor == 12)
				ParticlesColor(0, 0.625F, 0);

			if(randColor == 13)
				ParticlesColor(1, 0.5F, 1);
			
			if(randColor == 14)
				ParticlesColor(0.5F, 1, 1);
			
			if(randColor == 15)
				ParticlesColor(0.6F, 0.6F, 0.6F);

		}
	}

	/// <summary>
	/// Ghost particles get alpha 0.5, pieces stay opaque.
	/// </summary>
	public virtual void ParticlesColor(float r, float g, float b)
	{
		ghostPart.particleSystem.startColor = new Vector4(r, g, b, 0.5F);
		prtclPiece.particleSystem.startColor = new Vector4(r, g, b, 1);
	}
	
}
