/*
 * Boot leaves level 0 loaded for just under a second, then opens level 1 with the music object
 * active and playing, no screen sleep and 30 frames a second.
 */
using UnityEngine;
using Xunit;

public class BootTests {
	[Fact]
	public void BootKeepsTheSettingsAndOpensTheMenuAfterOneSecond() {
		Game.Play("wait 0.9");
		Assert.Equal(0, Application.loadedLevel);
		Game.Do("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Game.Get("Settings").activeInHierarchy);
		Assert.True(Game.Get<AudioSource>("Settings").isPlaying);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal(30, Application.targetFrameRate);
	}
}
