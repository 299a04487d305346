/*
 * Drives the main menu by waiting and clicking named buttons, then checks which widgets are shown,
 * their texts and the choices stored on the settings object. Every test boots again and waits 1.1
 * seconds, just past the one-second point where the menu opens.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	static string Title() {
		return Game.Get<TextMesh>("title").text;
	}

	static bool Shown(string name) {
		return Game.Get(name).activeInHierarchy;
	}

	[Fact]
	public void MenuPagesStoreTheChoicesAndLoadTheStage() {
		// Continue, right, continue, right, continue picks character 1 and stage 1. After 1.5 more
		// seconds the loading title is up and the spinner sits at 135 degrees while level 1 is
		// still loaded; 0.6 more seconds loads level 2.
		var output = Game.Play("wait 1.1", "click btnContinue", "click btnRight", "click btnContinue", "click btnRight", "click btnContinue", "wait 1.5");
		Assert.StartsWith("Loading.", Title());
		Assert.Equal(135, Game.Get("spinner").transform.localEulerAngles.z, 2);
		Assert.Equal(1, Application.loadedLevel);
		Game.Do("wait 0.6");
		Assert.Contains("level 2 loaded", output.ToString());
		SettingsModel settings = Game.Get<SettingsModel>("Settings");
		Assert.Equal(1, settings.stage);
		Assert.Equal(1, settings.character);
		Assert.True(settings.isPlaying);
	}

	[Fact]
	public void SetViewShowsOnlyThePageWidgetsAndBackReturnsOnePage() {
		Game.Play("wait 1.1");
		Assert.True(Shown("btnQuit") && Shown("btnScores") && !Shown("btnBack") && !Shown("title"));
		Game.Do("click btnContinue", "click btnContinue");
		Assert.Equal("SELECT STAGE", Title());
		Assert.False(Shown("btnScores") || Shown("heroPreview0"));
		Game.Do("click btnBack");
		Assert.Equal("SELECT CHARACTER", Title());
		Game.Do("click btnBack", "click btnScores", "click btnBack");
		Assert.True(Shown("btnQuit") && !Shown("scores"));
	}

	[Fact]
	public void CharacterSelectWrapsAtBothEnds() {
		// Left from character 0 wraps to the last preview, 2, and right from 2 wraps back to 0.
		Game.Play("wait 1.1", "click btnContinue", "click btnLeft");
		Assert.True(Shown("heroPreview2") && !Shown("heroPreview0"));
		Assert.Equal("Hero 2", Game.Get<TextMesh>("heroName").text);
		Game.Do("click btnRight");
		Assert.True(Shown("heroPreview0"));
		Assert.Equal("Hero 0", Game.Get<TextMesh>("heroName").text);
	}

	[Fact]
	public void StageSelectWrapsAtBothEnds() {
		// Left from stage 0 wraps to stage 4, and right from 4 wraps back to 0.
		Game.Play("wait 1.1", "click btnContinue", "click btnContinue", "click btnLeft");
		Assert.True(Shown("stagePreview4"));
		Assert.Equal("Stage 4", Game.Get<TextMesh>("stageName").text);
		Game.Do("click btnRight");
		Assert.True(Shown("stagePreview0") && !Shown("stagePreview4"));
		Assert.Equal("Stage 0", Game.Get<TextMesh>("stageName").text);
	}

	[Fact]
	public void ScoresPageReadsNotPlayedOrTheStoredScore() {
		Game.Play("wait 1.1");
		// The score is set after boot and before the page opens, so the page reads it when it is
		// shown; stage 0 has no score and reads "not played".
		Score.instance.stageScore[2] = 300;
		Game.Do("click btnScores");
		Assert.Equal("SCORES", Title());
		Assert.Equal("not played", Game.Get<TextMesh>("score0").text);
		Assert.Equal("300", Game.Get<TextMesh>("score2").text);
	}

	[Fact]
	public void ButtonShowsItsLooksAndAPressDraggedOffRoutesNothing() {
		Game.Play("wait 1.1", "press btnContinue");
		Assert.Equal("pressed", Game.Get<MeshRenderer>("btnContinue").material.textures["_MainTex"].name);
		Assert.Equal(0.98f, Game.Get("btnContinueSymbol").transform.localScale.x);
		Game.Do("drag", "release");
		Assert.Equal(Page.Main, MainMenu.instance.currentPage);
		Assert.Equal("normal", Game.Get<MeshRenderer>("btnContinue").material.textures["_MainTex"].name);
		Game.Do("click btnContinue");
		Assert.Equal(Page.SelectCharacter, MainMenu.instance.currentPage);
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesTheMusic() {
		// One click mutes and stops the music and shrinks the button to 0.95; a second click
		// restores both and a scale of 1.
		Game.Play("wait 1.1", "click SoundButton");
		Assert.True(SettingsModel.instance.soundMuted && Shown("muted"));
		Assert.False(Game.Get<AudioSource>("Settings").isPlaying);
		Assert.Equal(0.95f, Game.Get("Sound").transform.localScale.x);
		Game.Do("click SoundButton");
		Assert.False(SettingsModel.instance.soundMuted || Shown("muted"));
		Assert.True(Game.Get<AudioSource>("Settings").isPlaying);
		Assert.Equal(1, Game.Get("Sound").transform.localScale.x);
	}

	[Fact]
	public void QuitQuits() {
		// Quitting both prints a line and sets the engine's quit flag.
		var output = Game.Play("wait 1.1", "click btnQuit");
		Assert.Contains("quit", output.ToString());
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LogoPointsAtItsAtlasRectangle() {
		Game.Play("wait 1.1");
		Vector2[] uv = Game.Get<MeshFilter>("Logo").mesh.uv;
		// The four corners span x from 0.25 to 0.75 and y from -0.125 to 0, a rectangle half the
		// atlas wide and an eighth of it high.
		Assert.Equal("(0.25, -0.125) (0.75, -0.125) (0.25, 0) (0.75, 0)", string.Join(" ", uv));
	}
}
