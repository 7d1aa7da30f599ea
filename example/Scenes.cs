/*
 * Builds each scene in code from its name, for the engine's SceneBuilder, which Program sets to
 * Build. Build always makes a 1280 by 720 camera tagged MainCamera first, then adds the splash,
 * menu or level objects, and any other name gives a scene with only the camera. Every object comes
 * from Make, which sets the parent before the local place and scale. Each box comes from Box, and
 * since Collider2D's size is 1 by 1, the box is exactly the object's scale. In Level, objects that
 * later code finds by name must be made before that code runs.
 */
using UnityEngine;

/// <summary>
/// Builds each scene in code, as the engine would load it: the objects, with the game's own
/// components wired as a level designer would.
/// </summary>
public static class Scenes
{
	public const string First = "splash";

	public static void Build(string name)
	{
		GameObject view = Make("camera", null, 0, 0);
		// The tag lets Camera.main find this camera, and the screenshot size and the background in
		// the status line are both read from it.
		view.tag = "MainCamera";
		Camera camera = view.AddComponent<Camera>();
		camera.pixelWidth = 1280;
		camera.pixelHeight = 720;
		camera.backgroundColor = new Color(0, 0, 0.1F);

		// The three checks compare whole strings, so at most one matches, and a misspelt name
		// silently yields an empty scene.
		if (name == First)
			Splash();

		if (name == "blindMenu")
			Menu();

		if (name == "blindLvl_1")
			Level();
	}

	static void Splash()
	{
		GameObject fader = Make("fader", null, 0, 0);
		fader.AddComponent<GUITexture>();
		UIFadeInOut fade = fader.AddComponent<UIFadeInOut>();
		fade.fadeIn = true;
		fade.fadeOut = true;
		fade.sceneTime = 1;
		fade.lvlToLoad = "blindMenu";
		fader.AddComponent<UIposition>();
	}

	static void Menu()
	{
		Make("menu", null, 0, 0).AddComponent<MainMenu>();

		GameObject music = Make("music", null, 0, 0);
		music.AddComponent<AudioSource>();
		MusicGenerator generator = music.AddComponent<MusicGenerator>();
		generator.fastMinMax = new Vector2(0.15F, 0.3F);
		generator.slowMinMax = new Vector2(0.8F, 1.6F);
		generator.Do = Note("Do", music);
		generator.Re = Note("Re", music);
		generator.Mi = Note("Mi", music);
		generator.Fa = Note("Fa", music);
		generator.Sol = Note("Sol", music);
		generator.La = Note("La", music);
		generator.Si = Note("Si", music);
		generator.Do2 = Note("Do2", music);

		// Text returns the label's UIposition, so this sets its layout and not the GUIText.
		Text("title", "Fire1 to play, Escape to quit").center = true;
	}

	/// <summary>
	/// The runner on platform_1 and four platforms that platformControl chains after it. With its
	/// mass and gravity, a jump pressed as the jump sign sounds clears a gap of 2 going 2.5 up and
	/// one of 3 going 2.5 down; a run with no jump falls into the pitFall below.
	/// </summary>
	static void Level()
	{
		// Text returns the UIposition, so .gameObject is needed to add UIcontrol and to hand the
		// label to CharacterControl.msUI.
		GameObject startText = Text("startText", "Press Jump to start").gameObject;
		startText.GetComponent<UIposition>().center = true;
		UIcontrol blink = startText.AddComponent<UIcontrol>();
		blink.invisibleMode = true;
		blink.timeOn = 0.6F;
		blink.timeOff = 0.4F;

		UIposition points = Text("pointsUI", "Points: 0");
		points.topLeft = true;
		points.xOffset = -20;
		points.yOffset = 40;
		UIposition best = Text("hScoreUI", "");
		best.topRight = true;
		best.xOffset = 240;
		best.yOffset = 40;
		Text("healtUI", "Healt: 3").topCenter = true;
		UIposition tutorial = Text("tutoText", "Jump at the high sign, not at the low one");
		tutorial.bottom = true;
		tutorial.plusXOffset = true;
		tutorial.plusYOffset = true;
		tutorial.xOffset = 20;
		tutorial.yOffset = 40;

		// At scale 200 by 4 around (0, -15), the box spans x -100 to 100 and y -17 to -13. It is a
		// trigger without a body, so it never pushes the runner and only reports overlaps.
		GameObject pitFall = Make("pitFall", null, 0, -15, 200, 4);
		pitFall.tag = "pitFall";
		Box(pitFall, true);
		GameObject stars = Make("stars", null, 60, 20, 134, 40);
		// As a child of pitFall, its world place is pitFall's position plus (30, 20), which gives
		// (30, 5), so the 50-high box spans y -20 to 30.
		starsPosition follow = Box(Make("starsTrigger", pitFall.transform, 30, 20, 1, 50), true).gameObject.AddComponent<starsPosition>();
		follow.starToMove = stars.transform;
		follow.pitfall = pitFall.transform;

		// This has to come before Enemy and before the GameObject.Find calls below. Find returns
		// null for an object not yet made, and Enemy would then throw on .transform.
		for (int i = 1; i <= 5; i++)
			Platform(i);

		enemyControl motion = Enemy("enemy", "Enemy", 3, "particleEnemy01", 0.25F);
		motion.motionMode = true;
		motion.motionUpDown = true;
		// The body is kinematic with no gravity, so Step never moves it, and only a script can
		// change its place.
		Rigidbody2D push = motion.gameObject.AddComponent<Rigidbody2D>();
		push.isKinematic = true;
		push.gravityScale = 0;

		enemyControl hiding = Enemy("boss", "boss", 4, "particleBoss01", 1);
		hiding.invisibleMode = true;
		hiding.bossMode = true;

		// Platform_1's floor spans x -5 to 5 and y -0.5 to 0.5, so a 1 by 1 box at (-2, 1) rests
		// on the floor's top at y 0.5.
		GameObject runner = Make("runner", null, -2, 1);
		runner.tag = "Player";
		Rigidbody2D body = runner.AddComponent<Rigidbody2D>();
		body.mass = 0.7F;
		body.gravityScale = 4;
		Box(runner, false);
		runner.AddComponent<AudioSource>();
		// Placed 0.6 below the runner's centre, it sits 0.1 under the runner's box, inside the top
		// of a floor on the Ground layer.
		Make("groundCheck", runner.transform, 0, -0.6F);
		Make("particleGhost", runner.transform, 0, 0).AddComponent<ParticleSystem>().startLifetime = 1.5F;
		GameObject jumpParticles = Make("particleJump", runner.transform, 0, 0);
		jumpParticles.AddComponent<ParticleSystem>().startLifetime = 0.5F;
		// Turning loop off restarts the count, so these particles report playing for 0.5 s and
		// then stopped, until Play starts them again.
		jumpParticles.particleSystem.loop = false;

		GameObject piece = Make("ghostPiece", null, 0, 0);
		piece.AddComponent<ParticleSystem>();
		piece.AddComponent<piecesControl>();

		CharacterControl control = runner.AddComponent<CharacterControl>();
		control.audioJump = Clip("jump");
		control.audioWarning = Clip("warning");
		control.prtclJump = jumpParticles;
		// Template takes ghostPiece and its behaviours out of the running scene, so its
		// piecesControl never runs; only copies made by Instantiate join the scene.
		control.prtclPiece = Engine.Template(piece);
		control.platform_1 = GameObject.Find("platform_1");
		control.msUI = startText;
		control.pointsUI = GameObject.Find("pointsUI");
		control.hScoreUI = GameObject.Find("hScoreUI");
		control.goglAds = Make("adsPlaceholder", null, -100, 0);
		runner.AddComponent<playerHealt>();

		Make("screenshot", null, 0, 0).AddComponent<Screenshot>();
	}

	/// <summary>
	/// A platform: its floor on the Ground layer, the don't-jump sign at its left edge and the jump
	/// sign at its right, tall enough to be passed in a jump.
	/// </summary>
	static void Platform(int number)
	{
		// Platforms sit at x 0, 20, 40, 60 and 80. The first floor is 10 wide and the others 5.
		GameObject platform = Make("platform_" + number, null, 20 * (number - 1), 0);
		GameObject floor = Box(Make("floor", platform.transform, 0, 0, number == 1 ? 10 : 5, 1), false).gameObject;
		floor.layer = LayerMask.NameToLayer("Ground");

		platformControl control = platform.AddComponent<platformControl>();
		control.floor = floor;
		control.size = floor.transform.localScale.x;
		control.is_1 = number == 1;
		// Both signs start at the same local place. Sign gives each a 1 by 14 box at y 7.5, so it
		// spans y 0.5 to 14.5, from the floor's top upward.
		control.lSign = Sign("lSign", platform, floor);
		control.rSign = Sign("rSign", platform, floor);

		SoundCollider dontJump = control.lSign.GetComponent<SoundCollider>();
		dontJump.nameDontJump = true;
		dontJump.secondSound = true;
		// Only platform 2 gets secondPlatform and only platform 1 gets lastPlatform.
		dontJump.secondPlatform = number == 2;
		dontJump.lastPlatform = number == 1;
		// The chained assignment gives both sounds one shared clip object.
		dontJump.sound3 = dontJump.sound4 = Clip("signDontJump");

		SoundCollider jump = control.rSign.GetComponent<SoundCollider>();
		jump.nameJump = true;
		jump.sound = Clip("signJump");
		jump.GetComponent<SidesOfPlatform>().rightSide = true;
	}

	static GameObject Sign(string name, GameObject platform, GameObject floor)
	{
		GameObject sign = Box(Make(name, platform.transform, 0, 7.5F, 1, 14), true).gameObject;
		sign.AddComponent<AudioSource>();
		sign.AddComponent<SoundCollider>().changeName = true;
		sign.AddComponent<SidesOfPlatform>().platform = floor.transform;
		return sign;
	}

	/// <summary>
	/// An enemy standing on a platform, in the runner's way, with its particle child.
	/// </summary>
	static enemyControl Enemy(string name, string tag, int platform, string particles, float time)
	{
		// For the enemy on platform_3 the box is centred at (40, 1) and spans y 0 to 2. Being a
		// trigger, it is not pushed out of the floor.
		GameObject enemy = Box(Make(name, GameObject.Find("platform_" + platform).transform, 0, 1, 1, 2), true).gameObject;
		enemy.tag = tag;
		Make(particles, enemy.transform, 0, 0).AddComponent<ParticleSystem>();
		enemyControl control = enemy.AddComponent<enemyControl>();
		// The on and off times are always equal: 0.25 s for the enemy and 1 s for the boss.
		control.timeOn = control.timeOff = time;
		return control;
	}

	static GameObject Note(string name, GameObject music)
	{
		GameObject note = Make(name, music.transform, 0, 0);
		// Each note's clip takes the note's own name, and the note is a child of music.
		note.AddComponent<AudioSource>().clip = Clip(name);
		return note;
	}

	static UIposition Text(string name, string text)
	{
		GameObject label = Make(name, null, 0, 0);
		label.AddComponent<GUIText>().text = text;
		return label.AddComponent<UIposition>();
	}

	static Collider2D Box(GameObject gameObject, bool trigger)
	{
		// The default size of 1 by 1 makes the box match the object's scale.
		Collider2D box = gameObject.AddComponent<Collider2D>();
		box.isTrigger = trigger;
		return box;
	}

	static AudioClip Clip(string name)
	{
		// Every clip lasts 0.3 s, so AudioSource.isPlaying is true for 0.3 s after each Play.
		return new AudioClip { name = name, length = 0.3F };
	}

	static GameObject Make(string name, Transform parent, float x, float y, float width = 1, float height = 1)
	{
		GameObject gameObject = new GameObject(name);
		// The parent is set before the position, so x and y are relative to the parent, or in
		// world space when parent is null.
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = new Vector3(x, y, 0);
		gameObject.transform.localScale = new Vector3(width, height, 1);
		return gameObject;
	}
}
