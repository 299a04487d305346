using System.Collections.Generic;
using UnityEngine;

/// <summary>The levels built in code, as the scenes would hold them.</summary>
public static partial class Host {
	static List<Texture2D> looks = new List<Texture2D> { new Texture2D { name = "normal" }, new Texture2D { name = "hover" }, new Texture2D { name = "pressed" } };

	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged") {
		GameObject g = new GameObject(name);
		g.tag = tag;
		if(parent != null) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>A text with its shadow, the child that the scripts reach through GetChild(0).</summary>
	static TextMesh Text(string name, GameObject parent) {
		GameObject g = Obj(name, parent);
		Obj(name + "Shadow", g).AddComponent<TextMesh>();
		return g.AddComponent<TextMesh>();
	}

	/// <summary>A button with its three looks, its symbol child, renderer and collider.</summary>
	static GameObject Btn(string name, GameObject parent) {
		GameObject g = Obj(name, parent);
		Obj(name + "Symbol", g);
		g.AddComponent<MeshRenderer>();
		g.AddComponent<Collider>();
		g.AddComponent<Button>().buttonContainers = looks;
		return g;
	}

	/// <summary>Level 0: the settings object, with the scores and the music playing.</summary>
	static void BuildBoot() {
		GameObject settings = new GameObject("Settings");
		settings.AddComponent<SettingsModel>();
		settings.AddComponent<Score>();
		AudioSource music = settings.AddComponent<AudioSource>();
		music.clip = new AudioClip { name = "music" };
		music.Play();
	}

	/// <summary>Level 1: the menu with its pages, the sound button and the logo.</summary>
	static void BuildMenu() {
		GameObject menu = Obj("Menu");
		MainMenu m = menu.AddComponent<MainMenu>();
		m.herosNames = new List<string> { "Hero 0", "Hero 1", "Hero 2" };
		m.stageNames = new List<string> { "Stage 0", "Stage 1", "Stage 2", "Stage 3", "Stage 4" };
		m.heros = new List<GameObject>();
		m.stages = new List<GameObject>();
		for(int i = 0; i < 3; i++) m.heros.Add(Obj("heroPreview" + i, menu));
		for(int i = 0; i < 5; i++) m.stages.Add(Obj("stagePreview" + i, menu));
		m.heroName = Text("heroName", menu);
		m.stageName = Text("stageName", menu);
		m.pageTitleText = Text("title", menu);
		GameObject scores = Obj("scores", menu);
		m.scoresContainer = scores.transform;
		m.scoresStageTexts = new List<TextMesh>();
		for(int i = 0; i < 5; i++) m.scoresStageTexts.Add(Text("score" + i, scores));
		m.btnContinue = Btn("btnContinue", menu);
		m.btnScores = Btn("btnScores", menu);
		m.btnQuit = Btn("btnQuit", menu);
		m.btnBack = Btn("btnBack", menu);
		m.btnLeft = Btn("btnLeft", menu);
		m.btnRight = Btn("btnRight", menu);
		m.btnLoading = Obj("btnLoading", menu);
		Obj("spinner", m.btnLoading);
		m.dialogBG = Obj("dialogBG", menu).transform;

		GameObject sound = Obj("SoundButton", Obj("Sound"));
		Obj("muted", sound);
		sound.AddComponent<Collider>();
		sound.AddComponent<SoundOnOff>();

		GameObject logo = Obj("Logo");
		logo.AddComponent<MeshRenderer>();
		logo.AddComponent<MeshFilter>();
		AtlasTextureUV atlas = logo.AddComponent<AtlasTextureUV>();
		atlas.AtlasMaterial = new Material { name = "atlas" };
		atlas.textureWidth = atlas.textureHeight = 1024;
		atlas.atlasCoordinates = new Vector4(256, 0, 512, 128);
	}
}
