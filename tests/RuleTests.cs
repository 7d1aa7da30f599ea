/*
 * Edge-case tests that set component fields or call trigger handlers directly, then check the
 * branch or bound that the scenario tests only pass through. Several tests loop over (input,
 * expected) tuples so that one test covers both sides of a limit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and edges that the jobs rest on.
/// </summary>
public class RuleTests : Play
{
	[Fact]
	public void WithoutFadeOutTheSplashLoadsRightAfterSceneTime()
	{
		Engine.Load("splash");
		// fadeOut is cleared before any frame runs. The splash then holds until 6.9 s and loads
		// the menu by 7.1 s.
		Find("fader").GetComponent<UIFadeInOut>().fadeOut = false;
		Program.Command("wait 6.9");
		Assert.Equal("splash", Engine.SceneName);
		Program.Command("wait 0.2");
		Assert.Equal("blindMenu", Engine.SceneName);
	}

	[Fact]
	public void TheLastAnchorSetWins()
	{
		Engine.Load("blindLvl_1");
		UIposition points = Find("pointsUI").GetComponent<UIposition>();
		// With several flags set, pointsUI still lands at (20, 680), while hScoreUI with bottom
		// set lands at (-240, -40).
		points.center = true;
		points.topRight = true;
		Find("hScoreUI").GetComponent<UIposition>().bottom = true;
		Program.Command("wait 0.02");

		Assert.Equal(new Vector2(20, 680), Label("pointsUI").pixelOffset);
		Assert.Equal(new Vector2(-240, -40), Label("hScoreUI").pixelOffset);
	}

	[Fact]
	public void ARepeatedNoteReplaysFromTheGeneratorsOwnSource()
	{
		Load("blindMenu", "wait 0.02");
		AudioSource own = Find("music").GetComponent<AudioSource>();
		string previous = null;
		int repeats = 0;

		for (int frame = 0; frame < 1500; frame++, Engine.Frame())
			foreach (string note in Heard())
			{
				// When a note repeats, the music object's own source must already be playing. In
				// every case its clip must be the note just heard.
				if (note == previous)
				{
					repeats++;
					Assert.True(own.isPlaying);
				}

				Assert.Equal(note, own.clip.name);
				previous = note;
			}

		// The check needs at least one repeat, so the seeded run must actually reach the repeat
		// branch.
		Assert.True(repeats > 0);
	}

	[Fact]
	public void GroundedNeedsTheFloorUnderOneFootAndAJumpNeedsGround()
	{
		Load("blindLvl_1", "wait 0.5");
		Transform runner = Find("runner").transform;

		// Over the starting floor, x of ±5.3 counts as grounded and 5.6 does not.
		foreach ((float x, bool grounded) in new[] { (5.3F, true), (-5.3F, true), (5.6F, false) })
		{
			runner.position = new Vector3(x, 1, 0);
			Program.Command("wait 0.02");
			Assert.Equal(grounded, Runner.grounded);
		}

		// The runner is left at 5.6 and not grounded, so neither press plays the jump clip.
		Program.Command("press Jump");
		Program.Command("press Jump");
		Assert.DoesNotContain("sound jump", Said());
	}

	[Fact]
	public void RunningTheColliderIsSolidOnlyWithGroundJustBelow()
	{
		Load("blindLvl_1", "wait 0.5", "press Jump", "wait 0.1");
		Collider2D box = Find("runner").GetComponent<Collider2D>();
		Assert.False(box.isTrigger);
		// Just after the run starts the collider is solid. Within 3 s it becomes a trigger, by
		// which time the runner is past x 5.
		Assert.True(Until(() => box.isTrigger, 3));
		Assert.True(Find("runner").transform.position.x > 5);
	}

	[Fact]
	public void OnlyATouchBeginningInTheLowerRightButtonAreaJumps()
	{
		Load("blindLvl_1", "wait 0.5");

		// Jumps happen from x 928 to 1088 and y 0 to 150, so 927, 1089 and 151 each fall just
		// outside the area.
		foreach ((string touch, bool jumps) in new[] { ("touch 927 75", false), ("touch 928 0", true), ("touch 1088 150", true), ("touch 1089 75", false), ("touch 1000 151", false) })
		{
			Program.Command(touch);
			Assert.Equal(jumps, Said().Contains("sound jump"));
			Program.Command("wait 1.5");
		}
	}

	[Fact]
	public void EachJumpSignIsWorthOnePointAndColoursChangeAtTheirTotals()
	{
		Load("blindLvl_1", "wait 0.5");
		Collider2D jump = Find("platform_3").transform.Find("jumpSign").GetComponent<Collider2D>();
		Collider2D dontJump = Find("platform_3").transform.Find("dontJumpSign").GetComponent<Collider2D>();
		ParticleSystem ghost = Find("particleGhost").GetComponent<ParticleSystem>();
		List<Color> colours = new List<Color> { ghost.startColor };

		// Only jumpSign entries score, so these four calls leave exactly 1 point.
		Runner.OnTriggerEnter2D(dontJump);
		Runner.OnTriggerEnter2D(jump);
		Runner.OnTriggerEnter2D(dontJump);
		Runner.OnTriggerEnter2D(dontJump);
		Assert.Equal(1, Runner.points);
		colours.Add(ghost.startColor);

		// Each pass adds one point, so colours[p] is the colour at p points. The colour is
		// unchanged up to 4, olive at 14, green at 15 and grey at 154, and it changes at every
		// point from 156 on.
		while (Runner.points < 200)
		{
			Runner.OnTriggerEnter2D(jump);
			Runner.OnTriggerEnter2D(dontJump);
			colours.Add(ghost.startColor);
		}

		Assert.Equal(colours[0], colours[4]);
		Assert.Equal(new Color(0.75F, 0.75F, 0, 0.5F), colours[14]);
		Assert.Equal(new Color(0.5F, 0.75F, 0.5F, 0.5F), colours[15]);
		Assert.Equal(new Color(0.6F, 0.6F, 0.6F, 0.5F), colours[154]);
		Assert.All(Enumerable.Range(156, 44), p => Assert.NotEqual(colours[p - 1], colours[p]));
	}

	[Fact]
	public void TheBestScorePicksItsHalfOpenColourBandAndFrom145ARandomOne()
	{
		Color grey = new Color(0.55F, 0.55F, 0.55F, 1);

		// Each stored best score sets the trail colour in a fresh level: 4 gives grey, 15 green,
		// 25 magenta and 144 light cyan. At 145 the colour is only required to differ from grey.
		foreach ((int best, Color trail) in new[] { (4, grey), (15, new Color(0.5F, 0.75F, 0.5F, 1)), (25, new Color(1, 0, 1, 1)), (144, new Color(0.5F, 1, 1, 1)) })
		{
			PlayerPrefs.SetInt("score", best);
			Load("blindLvl_1", "wait 0.02");
			Assert.Equal(trail, Runner.prtclPiece.GetComponent<ParticleSystem>().startColor);
		}

		PlayerPrefs.SetInt("score", 145);
		Load("blindLvl_1", "wait 0.02");
		Assert.NotEqual(grey, Runner.prtclPiece.GetComponent<ParticleSystem>().startColor);
	}

	[Fact]
	public void ALowerScoreLeavesTheBestOne()
	{
		PlayerPrefs.SetInt("score", 10);
		// With no press after the start, the run ends with a lower score. The stored 10 is still
		// there after the reload.
		Load("blindLvl_1", "wait 0.5", "press Jump");
		Assert.True(Until(() => Said().Contains("load blindLvl_1"), 10));
		Assert.Equal(10, PlayerPrefs.GetInt("score"));
	}

	[Fact]
	public void UpOrDownKeepsPlatformsBetweenMinus2Point5And17Point5()
	{
		Load("blindLvl_1", "wait 0.5");
		platformControl platform = Find("platform_2").GetComponent<platformControl>();

		foreach ((float y, bool[] picks) in new[] { (-2.5F, new[] { true }), (-2.4F, new[] { false, true }), (15, new[] { false, true }), (15.1F, new[] { false }) })
		{
			platform.transform.localPosition = new Vector3(0, y, 0);
			// Forty picks per height are reduced to distinct values, sorted false before true. At
			// -2.5 only true comes up, at 15.1 only false, and between them both.
			Assert.Equal(picks, Enumerable.Range(0, 40).Select(i => platform.UpOrDown(platform.transform)).Distinct().OrderBy(p => p));
		}
	}

	[Fact]
	public void PlatformSizesShrinkAsTheCountGrows()
	{
		Load("blindLvl_1", "wait 0.5");
		platformControl platform = Find("platform_2").GetComponent<platformControl>();

		foreach ((int count, float top) in new[] { (0, 11F), (25, 9F), (80, 4F) })
		{
			// count is set on the class itself. At each count, sixty sizes stay within 3 and the
			// cap (11, 9 or 4), and one exceeds cap - 1, so the cap is reachable.
			platformControl.count = count;
			float[] sizes = Enumerable.Range(0, 60).Select(i => { platform.RandomZise(); return platform.floor.transform.localScale.x; }).ToArray();
			Assert.All(sizes, s => Assert.InRange(s, 3, top));
			Assert.True(sizes.Max() > top - 1);
		}
	}

	[Fact]
	public void ASignSoundsNeitherWhilePlayingNorAgainWithinHalfASecond()
	{
		Load("blindLvl_1", "wait 0.5");
		SoundCollider sign = Find("jumpSign").GetComponent<SoundCollider>();
		Collider2D runner = Find("runner").GetComponent<Collider2D>();
		// The pitfall's entry prints nothing, and the runner's entry prints the clip once.
		// Carriage returns are stripped so that the line-ending check works on any platform.
		sign.OnTriggerEnter2D(Find("pitFall").GetComponent<Collider2D>());
		sign.OnTriggerEnter2D(runner);
		Assert.Equal("sound signJump\n", Said().Replace("\r", ""));

		Program.Command("wait 0.4");
		// At 0.4 s the entry is inside the half-second and is silent. At 0.6 s the swapped
		// one-second clip plays.
		sign.OnTriggerEnter2D(runner);
		Program.Command("wait 0.2");
		sign.sound = new AudioClip { name = "long", length = 1 };
		sign.OnTriggerEnter2D(runner);
		Assert.Equal("sound long\n", Said().Replace("\r", ""));

		Program.Command("wait 0.6");
		// 0.6 s later the one-second clip is still playing, so this entry prints nothing.
		sign.OnTriggerEnter2D(runner);
		Assert.Equal("", Said());
	}
}
