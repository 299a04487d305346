/*
 * Builds each level's objects in code and wires them into the scripts' public fields; Host.Boot
 * registers BuildBoot, BuildMenu and BuildStage as levels 0 to 2. Obj makes a named, tagged object
 * under an optional parent. Text, Btn and Group build on Obj the shapes the scripts reach into: a
 * text whose first child is its shadow, a button with its symbol child, renderer, collider and the
 * shared looks, and a group of tagged colliders. The builders run while the engine holds off
 * Awake, so a builder may fill in references in any order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The levels built in code, as the scenes would hold them.</summary>
public static partial class Host {
	/// <summary>
	/// One list serves every button, so all buttons share the same three textures, in the order
	/// normal, hover, pressed.
	/// </summary>
	static List<Texture2D> looks = new List<Texture2D> { new Texture2D { name = "normal" }, new Texture2D { name = "hover" }, new Texture2D { name = "pressed" } };

	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged") {
		GameObject g = new GameObject(name);
		g.tag = tag;
		// Setting parent keeps the world position and rotation, so a new object stays at the world
		// origin whatever its parent's place.
		if(parent != null) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>A text with its shadow, the child that the scripts reach through GetChild(0).</summary>
	static TextMesh Text(string name, GameObject parent) {
		GameObject g = Obj(name, parent);
		// The shadow is made before any other child, so it is child 0. The returned mesh is the
		// parent's own, since GetComponent looks only at the object itself.
		Obj(name + "Shadow", g).AddComponent<TextMesh>();
		return g.AddComponent<TextMesh>();
	}

	/// <summary>A button with its three looks, its symbol child, renderer and collider.</summary>
	static GameObject Btn(string name, GameObject parent) {
		GameObject g = Obj(name, parent);
		// The symbol is the button's first child, index 0.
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
		// Names and previews are kept to the same counts, three heroes and five stages, with one
		// score text per stage below.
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
		// The loading object is plain: a spinner child, and no Button script or collider.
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

	/// <summary>A scenery group holding colliders, each given as a name and a tag.</summary>
	static GameObject Group(string name, GameObject parent, params string[] namesAndTags) {
		GameObject g = Obj(name, parent);
		// Names and tags come in pairs. ("ground", "ground", "ramp", "ramp") makes ground and
		// ramp, each tagged with its own name. An empty list, as for blue, makes an empty group,
		// and an odd count throws at the missing tag.
		for(int i = 0; i < namesAndTags.Length; i += 2) Obj(namesAndTags[i], g, namesAndTags[i + 1]).AddComponent<Collider>();
		return g;
	}

	/// <summary>Level 2: the rider, the stage's scenery, the in-game GUI, the camera and the finish.</summary>
	static void BuildStage() {
		// The Player tag is how Host.Ride finds the rider, and it finds it only while the rider is
		// active.
		GameObject hero = Obj("Hero", null, "Player");
		hero.transform.localEulerAngles = new Vector3(0, 270, 0);
		Rigidbody body = hero.AddComponent<Rigidbody>();
		body.mass = 10;
		body.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		hero.AddComponent<Collider>();
		hero.AddComponent<AudioSource>();
		Health health = hero.AddComponent<Health>();
		HeroAnimationController rider = hero.AddComponent<HeroAnimationController>();
		// Five entries, the same count as the menu's stage names.
		rider.maxVelocities = new List<int> { 20, 22, 24, 26, 28 };

		GameObject stage = Obj("Stage");
		ScoreManager score = stage.AddComponent<ScoreManager>();
		InitializeStage init = stage.AddComponent<InitializeStage>();
		init.allModels = Group("models", stage, "ground", "ground", "ramp", "ramp", "yellowRamp", "jumpYellowRamp");
		// Child 1 is ramp, the second pair given to Group, so ramp gets the jumpForce script.
		init.allModels.transform.GetChild(1).gameObject.AddComponent<jumpForce>();
		init.allTrees = Group("trees", stage, "tree", "tree");
		init.allRedDokaria = Group("red", stage, "redRamp", "jumpRedRamp");
		init.allBlueDokaria = Group("blue", stage);
		init.allTables = Group("tables", stage, "table", "table", "tableJump", "jumpTable");

		GameObject gui = Obj("GUI");
		InGameGUI menu = gui.AddComponent<InGameGUI>();
		menu.btnSettings = Btn("btnSettings", gui);
		menu.btnRestart = Btn("btnRestart", gui);
		menu.btnMainMenu = Btn("btnMainMenu", gui);
		menu.btnResume = Btn("btnResume", gui);
		menu.btnNextStage = Btn("btnNextStage", gui);
		menu.btnMoreGames = Obj("btnMoreGames", gui);
		GameObject more = Obj("MoreGames", menu.btnMoreGames);
		more.AddComponent<Collider>();
		MoreGames links = more.AddComponent<MoreGames>();
		links.moreGamesLink = "https://example.org/more-games";
		links.moreGamesLinkAndroid = "https://example.org/more-games/android";
		menu.btnGooglePlay = Obj("btnGooglePlay", gui);
		GameObject store = Obj("GooglePlay", menu.btnGooglePlay);
		store.AddComponent<Collider>();
		store.AddComponent<GooglePlay>().googlePlayLink = "https://example.org/store";
		menu.btnJumpAndroid = Obj("btnJumpAndroid", gui);
		menu.btnJumpAndroid.AddComponent<Collider>();
		menu.btnJumpAndroid.AddComponent<JumpAndroid>();
		// These texts are kept as game objects: the script gets the object, not the TextMesh.
		menu.finishedText = Text("finished", gui).gameObject;
		menu.deadText = Text("dead", gui).gameObject;
		menu.particles = Obj("particles", gui);
		menu.highScore = Text("highScore", gui);
		menu.countdownText = Text("countdown", gui);
		// The score texts belong to ScoreManager but hang under the GUI object.
		score.scoreDynamic = Text("score", gui);
		score.scoreAnim = Text("scoreAnim", gui);
		score.scoreSpeedy = Obj("speedy", gui);

		GameObject cam = Obj("GameCamera");
		menu.gameCam = cam.AddComponent<Camera>();
		CameraScript follow = cam.AddComponent<CameraScript>();
		follow.target = hero.transform;
		GameObject finish = Obj("Finish");
		finish.AddComponent<Collider>();
		FinishedRound round = finish.AddComponent<FinishedRound>();
		round.stageGlobalGO = stage;
		round.guiCam = gui;
		round.gameCam = cam;
		GameObject snow = Obj("Snow");

		// The hero's scripts are wired last, because the GUI, stage and camera they point at are
		// built after the hero.
		health.guiCam = gui;
		health.gameCam = cam;
		health.bar = Obj("HealthBar").transform;
		rider.ingamegui = menu;
		rider.stageGlobalGO = stage;
		rider.camScript = follow;
		rider.snowParticles = snow.AddComponent<ParticleEmitter>();
		rider.snowParticlesAudio = snow.AddComponent<AudioSource>();
	}
}
