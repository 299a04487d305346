/*
 * Plays a stage from the menu with typed commands (waits, tilts, pushes, jumps, landings, hits and
 * passes through named objects) and checks the hero's body, the score, health, sounds, gravity,
 * camera and the stage menus. Each test reboots the game, so values carried between tests start
 * over.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StageTests {
	/// <summary>
	/// The stage setup ends 2 seconds after the stage is chosen; 4.1 more seconds puts the
	/// countdown behind the rider.
	/// </summary>
	const string Go = "wait 4.1";
	/// <summary>
	/// A landing then a tenth of a second, so the body takes a fixed step while resting on the
	/// ground.
	/// </summary>
	static readonly string[] Ground = { "land ground", "wait 0.1" };
	static readonly string[] Push = { "event AddForwardForce", "wait 0.1" };

	/// <summary>From the menu: character 1, the stage, then the lines.</summary>
	static StringWriter Stage(int stage, params string[] lines) {
		// Continue, right, continue picks character 1 and opens the stage page; each further right
		// moves one stage on.
		StringWriter output = Game.Play("wait 1.1", "click btnContinue", "click btnRight", "click btnContinue");
		for(int i = 0; i < stage; i++) Game.Do("click btnRight");
		Game.Do("click btnContinue", "wait 2");
		Game.Do(lines);
		return output;
	}

	static Rigidbody Body { get { return Game.Get<Rigidbody>("Hero"); } }
	static ScoreManager Points { get { return Game.Get<ScoreManager>("Stage"); } }
	static bool Shown(string name) { return Game.Get(name).activeInHierarchy; }

	[Fact]
	public void StageSetupBuildsTheRiderAndTheSceneryOfTheStage() {
		// The stored score for stage 1 is set before the stage loads, so the stage reads 250 as
		// its best score.
		StringWriter output = Game.Play("wait 1.1", "click btnContinue", "click btnRight", "click btnContinue", "click btnRight");
		Score.instance.stageScore[1] = 250;
		Game.Do("click btnContinue", "wait 2.1");
		Assert.Contains("ad: interstitial loaded", output.ToString());
		Assert.Equal("hero1(Clone)", Game.Get("Hero").transform.GetChild(0).gameObject.name);
		Assert.Equal("250", Game.Get<TextMesh>("highScore").text);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("tree") && !Shown("redRamp") && !Shown("table"));
		// Stage 3 shows all four sceneries, stage 1 shows the trees but no ramp or table, and
		// stage 0 shows no trees.
		Stage(3);
		Assert.True(Shown("tree") && Shown("redRamp") && Shown("blue") && Shown("table"));
		Stage(0);
		Assert.False(Shown("tree"));
	}

	[Fact]
	public void CountdownShowsThreeTwoOneGoAndHoldsTheSteering() {
		// Steering is held during the countdown: with a tilt the yaw stays at 270 until GO, then
		// turns. The digits go red at 3 and yellow at 1, GO is green, and a second later the
		// countdown hides.
		Stage(0, "wait 1.1", "tilt 0.5");
		TextMesh text = Game.Get<TextMesh>("countdown");
		Assert.Equal("3", text.text);
		Assert.Equal(Color.red, text.color);
		Game.Do("wait 2");
		Assert.Equal("1", text.text);
		Assert.Equal(Color.yellow, text.color);
		Assert.Equal(270, Body.transform.localEulerAngles.y);
		Game.Do("wait 1");
		Assert.Equal("GO", text.text);
		Assert.Equal(Color.green, text.color);
		Assert.NotEqual(270, Body.transform.localEulerAngles.y);
		Game.Do("wait 1");
		Assert.False(Shown("countdown"));
	}

	[Fact]
	public void TiltSteersAndTheYawIsHeldAt330() {
		// A tilt of 0.5 sets the Horizontal parameter to 1, and after 3 seconds the yaw has turned
		// to at least 330 and stays below 338.1 even 2 seconds later.
		Stage(0, Go, "land ground", "tilt 0.5", "wait 3");
		Assert.Equal(1, (float)HeroAnimationController.instance.anim.parameters["Horizontal"]);
		float yaw = Body.transform.localEulerAngles.y;
		Assert.True(yaw >= 330 && yaw < 338.1f, "yaw " + yaw);
		Game.Do("wait 2");
		Assert.True(Body.transform.localEulerAngles.y < 338.1f);
	}

	[Fact]
	public void ForwardPushOnlyOnTheGroundAndSpeedCappedPerStage() {
		// On the ground one push gives a speed of 5. In the air a push changes nothing, so the x
		// speed stays 5. Back on the ground, six more pushes would reach 35 but stop at 20, the
		// cap for stage 0.
		Stage(0, Go);
		Game.Do(Ground);
		Game.Do(Push);
		Assert.Equal(5, Body.velocity.magnitude, 2);
		Game.Do("fly", "wait 0.1", "event AddForwardForce", "wait 0.1");
		Assert.Equal(5, -Body.velocity.x, 2);
		Game.Do(Ground);
		for(int i = 0; i < 6; i++) Game.Do(Push);
		Assert.Equal(20, Body.velocity.magnitude, 2);
	}

	[Fact]
	public void SnowEmitsOnTheGroundAndSoundsAboveSpeed10() {
		// Two pushes give speed 10: snow is emitted but not heard. A third gives 15, above 10, so
		// the sound starts. Leaving the ground stops both.
		Stage(0, Go);
		Game.Do(Ground);
		Game.Do(Push);
		Game.Do(Push);
		Assert.True(Game.Get<ParticleEmitter>("Snow").emit);
		Assert.False(Game.Get<AudioSource>("Snow").isPlaying);
		Game.Do(Push);
		Assert.True(Game.Get<AudioSource>("Snow").isPlaying);
		Game.Do("fly", "wait 0.1");
		Assert.False(Game.Get<ParticleEmitter>("Snow").emit || Game.Get<AudioSource>("Snow").isPlaying);
	}

	[Fact]
	public void JumpOnlyFromASurfaceWithTheForceFloorAndJumpedForTwoSeconds() {
		// A jump before any landing does nothing, and gravity pulls the free body down. From the
		// ground a jump lifts at 15.5 to 15.8, sets Jump, plays the jump clip and marks the hero
		// as jumped for 2 seconds. The on-screen jump button works the same way.
		Stage(0, Go, "jump");
		Assert.True(Body.velocity.y < 0);
		Game.Do(Ground);
		Game.Do("jump");
		Assert.InRange(Body.velocity.y, 15.5f, 15.8f);
		Assert.True((bool)HeroAnimationController.instance.anim.parameters["Jump"]);
		Assert.Equal("jump", Game.Get<AudioSource>("Hero").clip.name);
		Assert.True(Game.Get<AudioSource>("Hero").isPlaying);
		Game.Do("wait 1.9");
		Assert.True(HeroAnimationController.instance.jumped);
		Game.Do("wait 0.2");
		Assert.False(HeroAnimationController.instance.jumped);
		Game.Do(Ground);
		Game.Do("click btnJumpAndroid", "wait 0.1");
		Assert.True(Body.velocity.y > 0);
	}

	[Fact]
	public void AirborneGravityGrowsRisingEasesFallingAndResetsOnLanding() {
		// Ground gravity is -10. A tenth of a second after a jump it is -25, it falls to between
		// -60 and -50 by 0.6 seconds, eases back while falling, and returns to -10 on landing.
		Stage(0, Go);
		Game.Do(Ground);
		Game.Do("jump", "wait 0.1");
		Assert.Equal(-25, Physics.gravity.y, 2);
		Game.Do("wait 0.5");
		float falling = Physics.gravity.y;
		Assert.InRange(falling, -60, -50);
		Game.Do("wait 0.5");
		Assert.True(Physics.gravity.y > falling);
		Game.Do(Ground);
		Assert.Equal(-10, Physics.gravity.y);
	}

	[Fact]
	public void MutedGamePlaysNoJumpCrashOrSnowSound() {
		// Muting in the menu carries over to the stage: three pushes (speed 15) and a jump make no
		// sound.
		Game.Play("wait 1.1", "click SoundButton", "click btnContinue", "click btnContinue", "click btnContinue", "wait 2", Go);
		Game.Do(Ground);
		for(int i = 0; i < 3; i++) Game.Do(Push);
		Game.Do("jump");
		Assert.False(Game.Get<AudioSource>("Hero").isPlaying || Game.Get<AudioSource>("Snow").isPlaying);
	}

	[Fact]
	public void RampBonusesShowThenAddAndTripleAfterAJump() {
		// Two passes of the same ramp show "+100", yet the score holds at 0 until a second later,
		// then reads 100. A pass right after a jump adds three times as much, 300, giving 400.
		Stage(0, Go);
		Game.Do(Ground);
		Game.Do("pass yellowRamp", "pass yellowRamp");
		Assert.Equal("+100", Game.Get<TextMesh>("scoreAnim").text);
		Assert.Equal(0, Points.curScore);
		Game.Do("wait 1");
		Assert.Equal(100, Points.curScore);
		Assert.Equal("100", Game.Get<TextMesh>("score").text);
		Game.Do(Ground);
		Game.Do("jump", "pass yellowRamp", "wait 1");
		Assert.Equal(400, Points.curScore);
	}

	[Fact]
	public void SpeedScoresOnStage3OnlyAboveItsShareOfTheCap() {
		// On stage 3 four pushes, speed 20, score nothing; a fifth, 25, starts scoring within half
		// a second and shows the speedy sign.
		Stage(3, Go);
		Game.Do(Ground);
		for(int i = 0; i < 4; i++) Game.Do(Push);
		Assert.Equal(0, Points.curScore);
		Assert.False(Shown("speedy"));
		Game.Do(Push);
		Game.Do("wait 0.5");
		Assert.True(Points.curScore > 0);
		Assert.True(Shown("speedy"));
	}

	[Fact]
	public void TreeHitsTakeHealthAndTheSecondKills() {
		// A slow hit takes 1 point, 100 to 99. At speed 10 a hit takes 50, to 49, and the bar
		// scales to 2.45, 0.05 per point. A third hit kills: the body's rotation locks are
		// released, the camera stops following, and a later finish shows nothing.
		StringWriter output = Stage(1, Go);
		Game.Do(Ground);
		Game.Do("hit tree");
		Assert.Equal(99, Game.Get<Health>("Hero").total);
		Game.Do(Push);
		Game.Do(Push);
		Game.Do("hit tree");
		Assert.Equal(49, Game.Get<Health>("Hero").total);
		Assert.Equal(2.45f, Game.Get("HealthBar").transform.localScale.x, 3);
		Assert.Equal("crash", Game.Get<AudioSource>("Hero").clip.name);
		Game.Do("hit tree");
		Assert.True(Shown("dead") && !Shown("HealthBar"));
		Assert.Contains("ad: interstitial shown", output.ToString());
		Assert.Equal(RigidbodyConstraints.None, Body.constraints);
		Assert.False(Game.Get<CameraScript>("GameCamera").enabled);
		Game.Do("pass Finish");
		Assert.False(Shown("finished"));
	}

	[Fact]
	public void FinishKeepsOnlyAHigherBestScore() {
		// Passing one ramp and waiting lets the 100 be added before the finish, which stores it as
		// the stage's best. A restart finishes with 0 and leaves 100 stored, and the scores page
		// reads it.
		StringWriter output = Stage(0, Go);
		Game.Do(Ground);
		Game.Do("pass yellowRamp", "wait 1.1", "pass Finish");
		Assert.True(Shown("finished") && Shown("btnNextStage"));
		Assert.Contains("ad: interstitial shown", output.ToString());
		Assert.False(Game.Get<CameraScript>("GameCamera").enabled);
		Assert.Equal(100, Score.instance.stageScore[0]);
		Game.Do("click btnRestart", "wait 0.1", "pass Finish");
		Assert.Equal(100, Score.instance.stageScore[0]);
		Game.Do("click btnMainMenu", "wait 0.1", "click btnScores");
		Assert.Equal("100", Game.Get<TextMesh>("score0").text);
	}

	[Fact]
	public void InGameMenuPausesResumesAndLoadsLevels() {
		// Pausing sets the time scale to 0 and hides the particles, so the body does not move over
		// 2 seconds; resuming moves it again. Next stage goes from 3 to 4, and stage 4's finish
		// page has no next-stage button.
		Stage(3, Go);
		Game.Do("click btnSettings");
		Vector3 at = Body.transform.position;
		Game.Do("wait 2");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(at, Body.transform.position);
		Assert.False(Shown("particles"));
		Game.Do("click btnResume", "wait 0.1");
		Assert.NotEqual(at, Body.transform.position);
		Game.Do("pass Finish", "click btnNextStage", "wait 0.1");
		Assert.Equal(4, SettingsModel.instance.stage);
		Game.Do(Go, "pass Finish");
		Assert.True(Shown("finished") && !Shown("btnNextStage"));
		Game.Do("click btnMainMenu", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(SettingsModel.instance.isPlaying);
	}

	[Fact]
	public void CameraFollowsBehindAndAboveFacingTheRider() {
		// After 2 seconds on the ground the camera sits 5.5 up and 3 behind the rider in the
		// rider's own frame, and its forward axis points at the rider.
		Stage(0, Go);
		Game.Do(Ground);
		Game.Do("wait 2");
		Transform cam = Game.Get("GameCamera").transform, hero = Body.transform;
		Vector3 wanted = hero.TransformPoint(0, 5.5f, -3);
		Assert.True((cam.position - wanted).magnitude < 0.01f);
		Vector3 look = (hero.position - cam.position).normalized - cam.rotation * Vector3.forward;
		Assert.True(look.magnitude < 0.01f);
	}

	[Fact]
	public void SpringboardLiftsTheRider() {
		// Hitting the springboard sends the rider up at more than 10.
		Stage(0, Go);
		Game.Do(Ground);
		Game.Do("hit ramp", "wait 0.1");
		Assert.True(Body.velocity.y > 10);
	}

	[Fact]
	public void MoreGamesOpensItsAndroidLinkUnlessDraggedOffAndGooglePlayStaysHidden() {
		// Only the plain click opens the link: the drag-off press opens nothing, so the output has
		// one "open " line. The GooglePlay object stays inactive.
		StringWriter output = Stage(0, "click MoreGames", "press MoreGames", "drag", "release");
		Assert.Contains("open https://example.org/more-games/android", output.ToString());
		Assert.Equal(2, output.ToString().Split("open ").Length);
		Assert.False(Game.Get("GooglePlay").activeSelf);
	}
}
