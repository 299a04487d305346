using UnityEngine;

/// <summary>The levels built in code, as the scenes would hold them.</summary>
public static partial class Host {
	/// <summary>Level 0: the settings object, with the scores and the music playing.</summary>
	static void BuildBoot() {
		GameObject settings = new GameObject("Settings");
		settings.AddComponent<SettingsModel>();
		settings.AddComponent<Score>();
		AudioSource music = settings.AddComponent<AudioSource>();
		music.clip = new AudioClip { name = "music" };
		music.Play();
	}
}
