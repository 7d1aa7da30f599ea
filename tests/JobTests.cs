/*
 * Scenario tests that load a scene through Play.Load, drive it with text commands such as wait,
 * press, key and touch, then check named objects, printed output, saved prefs and the current
 * scene name. Play's constructor gives each test a fresh output buffer and a temporary folder, and
 * seeds the random generator with 7. Said clears the buffer, so a later Said or Heard only sees
 * text printed after the previous call. Until and JumpAtSigns step frames until a condition holds
 * or the time limit passes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, each played through the start's scenes as its commands play them.
/// </summary>
public class JobTests : Play
{
	[Fact]
	public void SplashFadesInWaitsFadesOutAndLoadsTheMenu()
	{
		// After 0.9 s the alpha must still be exactly 0.
		Load("splash", "wait 0.9");
		GUITexture fader = Find("fader").GetComponent<GUITexture>();
		Assert.Equal(0, fader.color.a);

		// Waits add up: alpha is near 0.25 at 3.5 s in total and near 0.5 at 7 s. The checks use
		// ranges because frame steps land only close to those values.
		Program.Command("wait 2.6");
		Assert.InRange(fader.color.a, 0.24F, 0.26F);
		Program.Command("wait 3.5");
		Assert.InRange(fader.color.a, 0.5F, 0.51F);
		// At 12.5 s the alpha is back to zero or below, yet the scene is unchanged. The menu only
		// appears one second later, so the load follows the fade rather than coinciding with it.
		Program.Command("wait 5.5");
		Assert.True(fader.color.a <= 0);
		Assert.Equal("splash", Engine.SceneName);
		Program.Command("wait 1");
		Assert.Equal("blindMenu", Engine.SceneName);
	}

	[Fact]
	public void TextsSitAtTheirAnchorLessOrPlusTheirOffsetsAndTheFaderAtTheCentre()
	{
		// Each value is an anchor plus an offset. For example, hScoreUI's offset (-240, -40) from
		// a top-right anchor of (1280, 720) gives (1040, 680).
		Load("blindLvl_1", "wait 0.02");
		Assert.Equal(new Vector2(20, 680), Label("pointsUI").pixelOffset);
		Assert.Equal(new Vector2(1040, 680), Label("hScoreUI").pixelOffset);
		Assert.Equal(new Vector2(640, 720), Label("healtUI").pixelOffset);
		Assert.Equal(new Vector2(640, 360), Label("startText").pixelOffset);
		Assert.Equal(new Vector2(20, 40), Label("tutoText").pixelOffset);

		Load("splash", "wait 0.02");
		Rect inset = Find("fader").GetComponent<GUITexture>().pixelInset;
		Assert.Equal((640F, 360F), (inset.x, inset.y));
	}

	[Fact]
	public void TheStartTextBlinksUntilTheRunStartsAndAPushedTextGoesUpThenBack()
	{
		// The text is shown at 0.3 s, hidden at 0.8 s and shown again at 1.2 s.
		Load("blindLvl_1", "wait 0.3");
		Assert.True(Label("startText").enabled);
		Program.Command("wait 0.5");
		Assert.False(Label("startText").enabled);
		Program.Command("wait 0.4");
		Assert.True(Label("startText").enabled);

		// Two seconds after the run starts the text must be hidden, which is longer than a blink
		// phase.
		Program.Command("press Jump");
		Program.Command("wait 2");
		Assert.False(Label("startText").enabled);

		// Gravity is zeroed so that only UIcontrol moves the label. With timeOn and timeOff of
		// 0.25, y is near 1 after 0.26 s and back near 0 after another 0.26 s.
		GameObject pushed = new GameObject("pushedText");
		pushed.AddComponent<GUIText>();
		pushed.AddComponent<Rigidbody2D>().gravityScale = 0;
		UIcontrol motion = pushed.AddComponent<UIcontrol>();
		motion.motionMode = true;
		motion.motionUpDown = true;
		motion.timeOn = motion.timeOff = 0.25F;
		Program.Command("wait 0.26");
		Assert.InRange(pushed.transform.position.y, 0.9F, 1.1F);
		Program.Command("wait 0.26");
		Assert.InRange(pushed.transform.position.y, -0.1F, 0.1F);
	}

	[Fact]
	public void TheMenuLoadsTheStoredLevelOnFire1AndQuitsOnEscape()
	{
		// Fire1 loads the level and leaves 1 stored under "level".
		Load("blindMenu", "press Fire1");
		Assert.Equal("blindLvl_1", Engine.SceneName);
		Assert.Equal(1, PlayerPrefs.GetInt("level"));

		// Escape in the menu sets the engine's quit flag instead of loading a scene.
		Load("blindMenu", "key Escape");
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void MusicPlaysTheNotesInBurstsWhoseLengthsNeverRepeatBackToBack()
	{
		string[] scale = { "Do", "Re", "Mi", "Fa", "Sol", "La", "Si", "Do2" };
		Load("blindMenu");
		List<int> bursts = new List<int>();
		float last = 0;

		// Engine.Frame runs after each pass, so Heard drains the output once per frame and stamps
		// each note with that frame's Time.time.
		for (int frame = 0; frame < 2000; frame++, Engine.Frame())
			foreach (string note in Heard())
			{
				Assert.Contains(note, scale);

				// A gap of more than 0.5 s opens a new burst, and closer notes add to the current
				// one. For example, notes at 1.0, 1.3 and 2.1 s give bursts of 2 and 1.
				if (Time.time - last > 0.5F)
					bursts.Add(0);

				bursts[bursts.Count - 1]++;
				last = Time.time;
			}

		// The frame limit may cut the final burst short, so it is left out of the length checks.
		bursts.RemoveAt(bursts.Count - 1);
		Assert.True(bursts.Count > 5);
		Assert.All(bursts, b => Assert.InRange(b, 1, 5));
		// Skip(1).Zip pairs each burst with the one before it. For example, lengths 2, 3, 3 give
		// the pairs (3, 2) and (3, 3), and the second pair fails.
		Assert.All(bursts.Skip(1).Zip(bursts), pair => Assert.NotEqual(pair.First, pair.Second));
	}

	[Fact]
	public void TheFirstPressStartsTheRunLaterOnesJumpAndSpeedStopsAtMax()
	{
		// Before any press the runner's x stays the same across half a second.
		Load("blindLvl_1", "wait 0.5");
		Transform runner = Find("runner").transform;
		float standing = runner.position.x;
		Program.Command("wait 0.5");
		Assert.Equal(standing, runner.position.x);

		// The first press only starts the run and plays no jump clip. 0.8 s later the horizontal
		// speed equals maxSpeed exactly.
		Program.Command("press Fire1");
		Program.Command("wait 0.8");
		Assert.DoesNotContain("sound jump", Said());
		Assert.Equal(Runner.maxSpeed, runner.GetComponent<Rigidbody2D>().velocity.x);

		// Once the run is on, a press plays the jump clip and gives an upward speed above 10.
		Program.Command("press Jump");
		Assert.Contains("sound jump", Said());
		Assert.True(runner.GetComponent<Rigidbody2D>().velocity.y > 10);
	}

	[Fact]
	public void JumpsOverJumpSignsScoreHideTheTutorialAndRecolourTheParticles()
	{
		// The first Jump starts the run. JumpAtSigns then presses whenever the jump sign sounds,
		// so points rise one per cleared sign.
		Load("blindLvl_1", "wait 0.5", "press Jump");
		Assert.True(JumpAtSigns(() => Runner.points == 1));
		Assert.Equal("Points: 1", Label("pointsUI").text);
		Assert.Equal(new Color(1, 0, 1, 0.5F), Find("particleJump").GetComponent<ParticleSystem>().startColor);
		// The tutorial text stays on at one point and is hidden by three points.
		Assert.True(Label("tutoText").enabled);

		Assert.True(JumpAtSigns(() => Runner.points == 3));
		Assert.False(Label("tutoText").enabled);
		// At five points the ghost particles turn olive at half alpha, and the trail pieces take
		// the same colour at full alpha.
		Assert.True(JumpAtSigns(() => Runner.points == 5));
		Assert.Equal(new Color(0.75F, 0.75F, 0, 0.5F), Find("particleGhost").GetComponent<ParticleSystem>().startColor);
		Assert.Equal(new Color(0.75F, 0.75F, 0, 1), Runner.prtclPiece.GetComponent<ParticleSystem>().startColor);
	}

	[Fact]
	public void PlatformsChainThenPlatformOneMovesAheadAndTheOthersFollowItAgain()
	{
		Load("blindLvl_1", "wait 0.5");
		AssertChained(1, 2, 3, 4, 5);

		Program.Command("press Jump");
		// Once count reaches 1, platform one is expected after platform five. The extra 0.3 s lets
		// the move finish.
		Assert.True(JumpAtSigns(() => platformControl.count == 1));
		float then = Time.time;
		JumpAtSigns(() => Time.time > then + 0.3F);
		AssertChained(2, 3, 4, 5, 1);

		// At count 5 each platform has moved once, so the order is back to 1 through 5.
		Assert.True(JumpAtSigns(() => platformControl.count == 5));
		then = Time.time;
		JumpAtSigns(() => Time.time > then + 0.4F);
		AssertChained(1, 2, 3, 4, 5);
	}

	/// <summary>
	/// For each consecutive pair, the next platform sits 2.5 higher or lower, as the previous one's
	/// upOn says. Its centre lies further right by the gap (2 going up, 3 going down) plus both
	/// half sizes. For example, a platform at x 0 of size 4 going up, followed by one of size 6,
	/// puts the next at 0 + 2 + 5 = 7.
	/// </summary>
	static void AssertChained(params int[] order)
	{
		for (int i = 1; i < order.Length; i++)
		{
			platformControl before = Find("platform_" + order[i - 1]).GetComponent<platformControl>();
			platformControl after = Find("platform_" + order[i]).GetComponent<platformControl>();
			Vector3 place = after.transform.position;

			// The third argument compares to three decimal places, which absorbs float error in
			// the summed positions.
			Assert.Equal(before.transform.position.y + (before.upOn ? 2.5F : -2.5F), place.y, 3);
			Assert.Equal(before.transform.position.x + (before.upOn ? 2 : 3) + (before.size + after.size) / 2, place.x, 3);
			// The signs sit half a unit inside the platform's edges, dontJumpSign at the left and
			// jumpSign at the right.
			Assert.Equal(place.x - after.size / 2 + 0.5F, after.transform.Find("dontJumpSign").position.x, 3);
			Assert.Equal(place.x + after.size / 2 - 0.5F, after.transform.Find("jumpSign").position.x, 3);
		}
	}

	[Fact]
	public void SignsAreRenamedAndEachSoundsItsOwnClipAsTheRunnerEnters()
	{
		Load("blindLvl_1", "wait 0.5");
		Assert.NotNull(Find("platform_2").transform.Find("jumpSign"));
		Assert.NotNull(Find("platform_2").transform.Find("dontJumpSign"));

		Program.Command("press Jump");
		// The buffer is read without clearing, so earlier text stays visible. Each check needs
		// only its own sign clip to appear within 3 s.
		Assert.True(Until(() => output.ToString().Contains("sound signJump"), 3));
		Program.Command("press Jump");
		Assert.True(Until(() => output.ToString().Contains("sound signDontJump"), 3));
	}

	[Fact]
	public void AFallEndsTheRunSavesTheBestScoreAndReloadsTheLevel()
	{
		Load("blindLvl_1", "wait 0.5", "press Jump");
		// Once two points are scored, Until returns and JumpAtSigns stops pressing, so the runner
		// falls. The background turning fully red marks the end of the run.
		Assert.True(JumpAtSigns(() => Runner.points == 2));
		Assert.True(Until(() => Camera.main.backgroundColor.r == 1, 10));
		// At run end the placeholder is at x 10 and pieceTimer is 1000, but the best score is not
		// saved yet.
		Assert.Equal(10, Find("adsPlaceholder").transform.position.x);
		Assert.Equal(1000, Runner.pieceTimer);
		Assert.Equal(0, PlayerPrefs.GetInt("score"));

		// The reload shows as pieceTimer back at 1. A short wait is still needed before the best
		// score of 2 reaches the prefs and the label.
		Assert.True(Until(() => Engine.SceneName == "blindLvl_1" && Runner.pieceTimer == 1, 2));
		Program.Command("wait 0.02");
		Assert.Equal(2, PlayerPrefs.GetInt("score"));
		Assert.Equal("Best score: 2", Label("hScoreUI").text);

		Program.Command("key Escape");
		Assert.Equal("blindMenu", Engine.SceneName);
	}

	[Fact]
	public void TrailPiecesDropEverySecondAndGo1Point9SecondsLater()
	{
		// At 1.5 s one piece exists, at (-2, 1, 0.15). At 3.5 s there are two, which matches drops
		// at 1, 2 and 3 s each lasting 1.9 s.
		Load("blindLvl_1", "wait 1.5");
		Assert.Equal(new Vector3(-2, 1, 0.15F), Find("ghostPiece(Clone)").transform.position);
		Assert.Single(Engine.Objects, o => o.name == "ghostPiece(Clone)");

		Program.Command("wait 2");
		Assert.Equal(2, Engine.Objects.Count(o => o.name == "ghostPiece(Clone)"));
	}

	[Fact]
	public void TheEnemyMovesUpThenBackAndTheBossHidesThenShows()
	{
		Load("blindLvl_1", "wait 0.26");
		Transform enemy = Find("enemy").transform;
		// The enemy is near local y 2 at 0.26 s and back near 1 at 0.52 s.
		Assert.InRange(enemy.localPosition.y, 1.9F, 2.1F);
		Program.Command("wait 0.26");
		Assert.InRange(enemy.localPosition.y, 0.9F, 1.1F);

		ParticleSystem boss = Find("particleBoss01").GetComponent<ParticleSystem>();
		// The boss particles are stopped at 0.52 s and playing at 1.52 s.
		Assert.False(boss.isPlaying);
		Program.Command("wait 1");
		Assert.True(boss.isPlaying);
	}

	[Fact]
	public void AnEnemyCostsOneHealtAndABossThree()
	{
		Load("blindLvl_1", "wait 0.5");
		Transform runner = Find("runner").transform;
		// Placing the runner on the enemy takes health from 3 to 2. Placing it on the boss then
		// takes health from 2 to -1, and the label shows the negative value.
		runner.position = Find("enemy").transform.position;
		Program.Command("wait 0.02");
		Assert.Equal((2, "Healt: 2"), (Runner.healt, Label("healtUI").text));

		runner.position = Find("boss").transform.position;
		Program.Command("wait 0.02");
		Assert.Equal((-1, "Healt: -1"), (Runner.healt, Label("healtUI").text));
	}

	[Fact]
	public void EnteringTheStarsMovesThemAndThePitfallAheadOnceTwoSecondsLater()
	{
		Load("blindLvl_1", "wait 0.5");
		Transform runner = Find("runner").transform;
		// The runner is made kinematic so that physics leaves the hand-set positions alone.
		runner.GetComponent<Rigidbody2D>().isKinematic = true;
		Vector3 trigger = Find("starsTrigger").transform.position;
		runner.position = trigger;
		// The runner enters, leaves and re-enters. At 2.32 s the stars are still at 60, and by
		// 4.02 s the stars are at 194 and the pitfall at 67.
		Program.Command("wait 1");
		runner.position = new Vector3(0, 0, 0);
		Program.Command("wait 0.02");
		runner.position = trigger;
		Program.Command("wait 0.8");
		Assert.Equal(60, Find("stars").transform.position.x);

		Program.Command("wait 1.7");
		Assert.Equal(194, Find("stars").transform.position.x);
		Assert.Equal(67, Find("pitFall").transform.position.x);
	}

	[Fact]
	public void TheMenuKeySavesAScreenshot()
	{
		Load("blindLvl_1", "key Menu");
		// The screenshot goes under the engine folder, so it is deleted with that folder when the
		// test is disposed.
		Assert.True(File.Exists(Path.Combine(Engine.Folder, "Screenshots", "BlindR_shot_18.png")));
	}

	[Fact]
	public void GizmosDrawTheBlueLineUpAndTheRedLineOutwardAtEachEdge()
	{
		Load("blindLvl_1", "wait 0.02", "gizmos");
		string said = Said();
		// Each gizmo line prints its colour and two endpoints. The blue line rises from (5, 0.5,
		// 1) to (5, 3, 1), and red lines run from x ±5 outward to ±6.5.
		Assert.Contains("gizmo " + Color.blue + " " + new Vector3(5, 0.5F, 1) + " " + new Vector3(5, 3, 1), said);
		Assert.Contains("gizmo " + Color.red + " " + new Vector3(5, 0.5F, 1) + " " + new Vector3(6.5F, 0.5F, 1), said);
		Assert.Contains("gizmo " + Color.red + " " + new Vector3(-5, 0.5F, 1) + " " + new Vector3(-6.5F, 0.5F, 1), said);
	}
}
