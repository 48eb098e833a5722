/*
 * Each test builds one scene with Program.Build and replays typed input lines through Program.Run
 * in order, then checks positions, texts, components, PlayerPrefs and console output through
 * GameObject.Find lookups. Start joins building and replaying, while Run can continue the same
 * scene later in a test. FB.IsLoggedIn and PlayerPrefs are static, so a test that depends on them
 * sets them before building the scene. Lookups by name return the first match, so names such as
 * "Ice(Clone)" only stand for one of possibly several clones.
 */
using System;
using System.IO;
using System.Linq;
using Facebook;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, menu and store scenes as the example builds them, driven by the
/// example's typed input; then the branches those jobs rest on.
/// </summary>
public class JobTests {

	private static void Start (string scene, params string[] lines) {
		Program.Build(scene);
		Run(lines);
	}

	private static void Run (params string[] lines) {
		foreach(string line in lines) {
			Program.Run(line);
		}
	}

	private static GameObject Go (string name) {
		return GameObject.Find(name);
	}

	private static Vector3 At (string name) {
		return Go(name).transform.position;
	}

	private static string Text (string name) {
		return Go(name).GetComponent<TextMesh>().text;
	}

	/// <summary>
	/// Returns the renderer state of each child of "Obs" in child order, one entry per child, so an
	/// empty array passes both Assert.All checks.
	/// </summary>
	private static bool[] CandyShown () {
		Transform obs = Go("Obs").transform;
		return Enumerable.Range(0, obs.childCount).Select(i => obs.GetChild(i).gameObject.renderer.enabled).ToArray();
	}

	private static float JumpVelocity () {
		return Go("Player").rigidbody.velocity.y;
	}

	[Fact]
	public void ClickJumpsThenJumpsAgainInTheAirThenWaitsForTheGround () {
		// Two clicks in the air reach the same upward speed, the third does not, and after landing
		// at y -2.5 a click works again.
		Start("game", "wait 5", "click 100 240");
		Assert.InRange(JumpVelocity(), 5.7f, 5.9f);
		Run("wait 10", "click 100 240");
		Assert.InRange(JumpVelocity(), 5.7f, 5.9f);
		Run("wait 10", "click 100 240");
		Assert.True(JumpVelocity() < 5f);
		Run("wait 100");
		// The third argument is a precision, so only three decimal places are compared.
		Assert.Equal(-2.5f, At("Player").y, 3);
		Run("click 100 240");
		Assert.InRange(JumpVelocity(), 5.7f, 5.9f);
	}

	[Fact]
	public void TouchOnJumpButtonJumpsAndOnHaltButtonTogglesHalt () {
		Start("game", "wait 5", "touch 736 48 1", "wait 1");
		Assert.True(JumpVelocity() > 5f);
		PlayerController player = Go("Player").GetComponent<PlayerController>();
		Run("touch 736 432 1");
		Assert.True(player.isHalt);
		Run("touch 736 432 1");
		Assert.False(player.isHalt);
	}

	[Fact]
	public void HaltStopsScrollingShowsIdleEndsSpawningAndClickResumes () {
		// The halt button sits at 736,432; the jump button at 736,48 in the test above.
		Start("game", "wait 5", "touch 736 432 1");
		float x = At(Literals.NAME_GROUND1_4).x;
		Run("wait 300");
		Assert.Equal(x, At(Literals.NAME_GROUND1_4).x);
		Assert.NotNull(Go(Literals.NAME_SANTA_IDLE));
		Assert.Null(Go(Literals.NAME_SANTA_ROLL));
		Run("click 100 240", "wait 1");
		Assert.NotNull(Go(Literals.NAME_SANTA_ROLL));
		Run("wait 199");
		Assert.False(Go("Player").GetComponent<PlayerController>().isHalt);
		// Resuming must move the ground at least 5 units left during the 200 waits after the
		// click.
		Assert.True(At(Literals.NAME_GROUND1_4).x < x - 5f);
		Assert.Null(Go(Literals.NAME_SANTA_IDLE));
		Assert.Null(Go("Ice(Clone)"));
	}

	[Fact]
	public void CandyIsHiddenAnimatedCountedAndRaisesTheHighScore () {
		Start("game", "wait 200");
		Assert.All(CandyShown(), Assert.False);
		Assert.Equal(5, Engine.Active().Count(go => go.name == "CandyAnim(Clone)"));
		Assert.Equal("5", Text("UICandy"));
		Assert.Equal("5", Text("TotalCandy"));
		Assert.Equal("6", Text("HighScore"));
		// Five candies are counted but the high score reads 6, so the score here is not only the
		// candy count.
		Assert.Equal(6, PlayerPrefs.GetInt(Literals.PREFS_HIGHSCORE, 0));
	}

	[Fact]
	public void GiftRisesFallsFollowsTheHouseAndGoesPastTen () {
		Start("game", "wait 110");
		GameObject gift = Go("Gift(Clone)");
		Assert.Contains(gift.GetComponent<SpriteRenderer>().sprite.name, new[] { "Gift1", "Gift2", "Gift3" });
		float peak = -10f, last = 0f;
		// The cap of 200 steps ends the loop if the gift never disappears, and the assertion after
		// it then fails.
		for (int i = 0; i < 200 && Go("Gift(Clone)") != null; i++) {
			Assert.InRange(gift.transform.position.x - At("House").x, -0.1f, 0.1f);
			// last keeps the final sampled height, so the fall is checked against the peak once
			// the gift is gone.
			peak = Math.Max(peak, last = gift.transform.position.y);
			Run("wait 1");
		}
		Assert.Null(Go("Gift(Clone)"));
		Assert.True(At("House").x < -10f);
		Assert.InRange(peak, -1.6f, -1.4f);
		Assert.True(last < peak - 0.3f);
		Assert.Equal("1", Text("UIGift"));
		Assert.Equal("1", Text("TotalGift"));
	}

	[Fact]
	public void RaisedGroundRunsAndShakesOnceAndTrampolineLaunches () {
		Start("game", "wait 60");
		Assert.NotNull(Go(Literals.NAME_SANTA_RUN));
		Assert.Null(Go(Literals.NAME_SANTA_ROLL));
		// Shake is above 0.8 while on raised ground and back at exactly 0 with the camera at x 0
		// afterwards, so it happens once and resets.
		Assert.True(Go("Main Camera").GetComponent<CameraShake>().shake > 0.8f);
		Run("wait 90");
		Assert.Null(Go(Literals.NAME_SANTA_RUN));
		Assert.NotNull(Go(Literals.NAME_SANTA_ROLL));
		Assert.Equal(0f, Go("Main Camera").GetComponent<CameraShake>().shake);
		Assert.Equal(0f, At("Main Camera").x);
		float launch = 0f;
		for (int i = 0; i < 80; i++) {
			Run("wait 1");
			launch = Math.Max(launch, JumpVelocity());
		}
		// The highest upward speed over 80 single waits is taken, since the launch frame is not
		// known in advance.
		Assert.InRange(launch, 10.5f, 10.9f);
	}

	[Fact]
	public void IceBlowsUpHidesUiFadesMovesGameOverDownStoresCandyAndStops () {
		Start("game", "wait 400");
		Transform player = Go("Player").transform;
		Assert.NotNull(Go(Literals.NAME_SANTA_BLOWUP));
		Assert.Null(player.FindChild(Literals.NAME_SANTA_RUN));
		Assert.Null(player.FindChild(Literals.NAME_SANTA_ROLL));
		Assert.Null(Go(Literals.NAME_GO_UI));
		float x = At(Literals.NAME_GROUND1_4).x;
		Run("wait 100");
		Assert.Equal(x, At(Literals.NAME_GROUND1_4).x);
		// After the blow-up the ground stays where it was and the fade stops at half alpha.
		Assert.Equal(0.5f, Go("Fade").GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0f, At("GameOver").y, 3);
		Assert.Equal(5, PlayerPrefs.GetInt(Literals.PREFS_CANDY, 0));
	}

	[Fact]
	public void GroundScrollsRecyclesBehindItsPartnerShowsCandyAgainAndSpeedsUpToEight () {
		Start("game");
		// With the obstacles parent inactive, no ice interrupts the scroll during the long wait.
		Go("Obstacles").SetActive(false);
		Run("wait 130");
		// After recycling, tile 1 sits 10 units ahead of tile 10, checked to one decimal place.
		Assert.Equal(At(Literals.NAME_GROUND1_10).x + 10f, At(Literals.NAME_GROUND1_1).x, 1);
		Assert.True(At(Literals.NAME_LAYER1_1).x < -2f);
		Run("wait 500");
		Assert.All(CandyShown(), Assert.True);
		Parallax parallax = Go("World").GetComponent<Parallax>();
		Assert.InRange(parallax.speedGround, -7.9f, -4.01f);
		// Speed is still below its limit after 630 waits, so it is forced to -8 to check that it
		// stays there.
		parallax.speedGround = -8f;
		Run("wait 10");
		Assert.Equal(-8f, parallax.speedGround);
	}

	[Fact]
	public void ObstacleAppearsAheadOfThePlayerEveryIntervalAndComesCloser () {
		// Build is called alone so the interval can be shortened before any wait runs.
		Program.Build("game");
		Go("Obstacles").GetComponent<ObstacleManager>().obsTimeInterval = 1f;
		Run("wait 250");
		Assert.Null(Go("Ice(Clone)"));
		Run("wait 1");
		Assert.InRange(At("Ice(Clone)").x, 5.9f, 6f);
		Run("wait 50");
		Assert.InRange(At("Ice(Clone)").x, 1.9f, 2.1f);
		// With an interval of 1, two ice clones are alive 51 waits after the first appears.
		Assert.Equal(2, Engine.Active().Count(go => go.name == "Ice(Clone)"));
	}

	[Fact]
	public void JumpHintIsRemovedPastTen () {
		Start("game", "wait 100");
		Assert.NotNull(Go("JumpText"));
		Run("wait 20");
		Assert.Null(Go("JumpText"));
	}

	[Fact]
	public void LabelSwaysHalfLeftAndRightWithoutEnd () {
		Start("menu", "wait 51");
		// About -0.5 after 51 waits and back near 0 after 50 and then 100 more, so the sway
		// repeats.
		Assert.InRange(At("Label").x, -0.52f, -0.47f);
		Run("wait 50");
		Assert.InRange(At("Label").x, -0.05f, 0.05f);
		Run("wait 100");
		Assert.InRange(At("Label").x, -0.05f, 0.05f);
	}

	/// <summary>
	/// Returns the change in the Earth's z angle across the given lines.
	/// </summary>
	private static float EarthTurn (params string[] lines) {
		float z = Go("Earth").transform.rotation.eulerAngles.z;
		Run(lines);
		return Go("Earth").transform.rotation.eulerAngles.z - z;
	}

	[Fact]
	public void EarthSpinsTurnsFasterWhenDraggedShrinksWhilePressed () {
		Start("menu");
		Assert.InRange(EarthTurn("wait 50"), 1.9f, 2.1f);
		// Dragging right at y 300 turns it forward, dragging right at y 100 turns it backward.
		Assert.True(EarthTurn("hold 400 300 1", "hold 450 300 50") > 30f);
		Assert.InRange(Go("Earth").transform.localScale.x, 0.4f, 0.5f);
		Assert.True(EarthTurn("release", "hold 400 100 1", "hold 450 100 50") < -30f);
		Run("release", "wait 50");
		Assert.InRange(Go("Earth").transform.localScale.x, 1f, 1.05f);
	}

	[Fact]
	public void BackgroundMovesLeftAtItsOwnSpeedAndComesBackMirrored () {
		Start("menu", "wait 1");
		float[] x = { At("Cloud1").x, At("Cloud2").x, At("Cloud3").x };
		Run("wait 50");
		float[] moved = { At("Cloud1").x - x[0], At("Cloud2").x - x[1], At("Cloud3").x - x[2] };
		Assert.All(moved, d => Assert.InRange(d, -2f, -0.5f));
		// Three distinct distances mean each cloud moves at its own speed.
		Assert.Equal(3, moved.Distinct().Count());
		// Steps one wait at a time until Cloud1 reaches x 14, capped at 1500 steps, then expects
		// it reset to exactly 15.
		for (int i = 0; i < 1500 && At("Cloud1").x < 14f; i++) {
			Run("wait 1");
		}
		Assert.Equal(15f, At("Cloud1").x);
	}

	[Fact]
	public void SnowFallsSpinsBothWaysAndComesBackAtTheTop () {
		Start("menu", "wait 1");
		Vector3 snow = At("Snow2"), small = At("SmallSnow");
		Run("wait 50");
		Assert.True(At("Snow2").y < snow.y);
		Assert.True(Go(Literals.NAME_SNOW1).transform.rotation.eulerAngles.z > 40f);
		Assert.True(Go("Snow2").transform.rotation.eulerAngles.z < -40f);
		Assert.True(At("SmallSnow").y < small.y && At("SmallSnow").x > small.x + 1f);
		// snow is updated each step, so the loop stops on the first step where Snow2 is higher
		// than before, which is the wrap to y 7.
		for (int i = 0; i < 3000 && At("Snow2").y <= snow.y; i++) {
			snow = At("Snow2");
			Run("wait 1");
		}
		Assert.Equal(7f, At("Snow2").y);
	}

	[Fact]
	public void StoreRowsShowPriceAndGiftAndDragScrollsBetweenZeroAndLimit () {
		Start("store", "wait 1");
		for (int i = 0; i < Literals.STORE_PRICE.Length; i++) {
			Transform row = Go(Literals.NAME_ROW + i).transform;
			Assert.Equal(Literals.STORE_PRICE[i], row.FindChild("Price").GetComponent<TextMesh>().text);
			Assert.Equal("Gift" + i, row.FindChild("Icon").GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		}
		// A 200 pixel drag moves the list to about 4; holding further stops at about 13.5, and
		// dragging back stops at 0.
		Run("hold 100 100 1", "hold 100 300 100");
		Assert.InRange(At("List").y, 3.9f, 4.1f);
		Run("hold 100 300 500");
		Assert.InRange(At("List").y, 13.5f, 13.55f);
		Run("release", "hold 100 300 1", "hold 100 100 800");
		Assert.InRange(At("List").y, -0.05f, 0f);
	}

	private static string Output (params string[] lines) {
		// Console output is captured only while the lines run, then the previous writer is put
		// back.
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		Run(lines);
		Console.SetOut(console);
		return log.ToString();
	}

	[Fact]
	public void ShareInitLogsInWhileTheGameIsCoveredAndPostsAfterAFrame () {
		FB.IsLoggedIn = false;
		Start("menu");
		string log = Output("click 150 355");
		Assert.True(FB.IsLoggedIn);
		// Splitting yields one more piece than there are matches: "aXbXc" split on "X" gives 3
		// pieces, that is 2 matches.
		Assert.Equal(2, log.Split("OnHideUnity").Length - 1);
		// The time scale is back to 1 once the login flow has finished.
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("Feed name: melvaVel", log);
		Assert.Contains("Feed picture: http://melvavel.example/wp-content/uploads/2014/12/pic1.png", log);
	}

	// The branches the jobs rest on

	[Fact]
	public void ScoreThatDoesNotBeatTheStoredHighScoreLeavesIt () {
		Program.Build("game");
		// A stored high score of 100 is set before any wait, so this run's lower score must not
		// replace it.
		PlayerPrefs.SetInt(Literals.PREFS_HIGHSCORE, 100);
		Run("wait 200");
		Assert.Equal("100", Text("HighScore"));
		Assert.Equal(100, PlayerPrefs.GetInt(Literals.PREFS_HIGHSCORE, 0));
	}

	[Fact]
	public void PressOutsideTheStoreAreaLeavesTheListStill () {
		// x 700 lies outside the area where a press starts scrolling, so the list stays at 0.
		Start("store", "hold 700 100 1", "hold 700 300 100");
		Assert.Equal(0f, At("List").y);
	}

	[Fact]
	public void DragOnTheEarthWithinThresholdTurnsItNoFaster () {
		Start("menu");
		// A 1 pixel drag stays within the threshold, so the turn matches plain spinning of about 2
		// degrees either way.
		Assert.InRange(EarthTurn("hold 400 300 1", "hold 401 300 50"), -2.1f, 2.1f);
	}

	[Fact]
	public void ShareInitWhenAlreadyLoggedInPostsNothing () {
		// Set before the scene is built, so the share click takes the logged-in branch.
		FB.IsLoggedIn = true;
		Start("menu");
		string log = Output("click 150 355", "wait 2");
		Assert.Contains("Already logged in", log);
		Assert.DoesNotContain("Feed", log);
	}
}
