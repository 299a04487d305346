/*
 * Boot registers the three level builders with the engine, adds three hero prefabs and two sound
 * clips as resources, and starts level 0. After that, Do takes one typed line at a time. Pointer
 * commands find an active object by name through Shown. Press, Release and drag share the static
 * pressed and over fields, so messages go out as enter, down, then up and up-as-button, or exit
 * first when the pointer is dragged off. Any other word goes to Ride, which needs an active object
 * tagged Player, and List and Show print through Text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>The typed commands, as a player and the engine's input would give them.</summary>
public static partial class Host {
	public static void Boot() {
		Engine.levels[0] = BuildBoot;
		Engine.levels[1] = BuildMenu;
		Engine.levels[2] = BuildStage;
		for(int i = 0; i < 3; i++) {
			GameObject model = new GameObject("hero" + i);
			model.AddComponent<Animator>();
			model.AddComponent<AddForce>().extraForce = 2500;
			Resources.Add("PREFABS/hero" + i, model);
		}
		Resources.Add("SOUNDS/jump", new AudioClip { name = "jump" });
		Resources.Add("SOUNDS/crash", new AudioClip { name = "crash" });
		pressed = null;
		Engine.Start(0);
	}

	public static void Do(string line) {
		// Splitting into at most two parts keeps spaces inside the argument, so "show a b" looks
		// up an object named "a b". An empty line gives the word "" and does nothing.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch(words[0]) {
			// The invariant culture wants a dot, so "wait 0.5" runs 30 frames at the default 60
			// per second. A number that does not parse throws here.
			case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "list": List(); break;
			case "show": Shown(arg, Show); break;
			case "press": Shown(arg, Press); break;
			// Release comes right after Press, so over is still true and OnMouseUpAsButton is sent
			// as well.
			case "click": Shown(arg, Press); Release(); break;
			case "release": Release(); break;
			case "drag":
				// Dragging off sends OnMouseExit once. With over cleared, a later release sends
				// OnMouseUp but not OnMouseUpAsButton.
				if(pressed == null) Console.WriteLine("nothing pressed");
				else if(over) pressed.SendMessage("OnMouseExit");
				over = false;
				break;
			case "": break;
			default: Ride(words[0], arg); break;
		}
	}

	/// <summary>The commands on the rider: tilt, the Jump button, contacts and animation events.</summary>
	static void Ride(string command, string arg) {
		GameObject rider = GameObject.FindWithTag("Player");
		if(rider == null) {
			Console.WriteLine("no rider for " + command);
			return;
		}
		Rigidbody body = rider.rigidbody;
		switch(command) {
			case "tilt": Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0); break;
			case "jump":
				// The button counts as down for one frame only, since the engine empties
				// Input.down at the end of each frame.
				Input.down.Add("Jump");
				Engine.Frame();
				break;
			case "land": Shown(arg, g => body.Land(g.GetComponent<Collider>())); break;
			case "fly": if(body.contact != null) body.Leave(); break;
			case "hit": Shown(arg, g => Physics.Contact("OnCollisionEnter", body.collider, g.GetComponent<Collider>())); break;
			case "pass": Shown(arg, g => Physics.Trigger(body.collider, g.GetComponent<Collider>())); break;
			case "event": HeroAnimationController.instance.hero.SendMessage(arg); break;
			default: Console.WriteLine("unknown command: " + command); break;
		}
	}

	/// <summary>
	/// The object that got mouse down, null while the button is up; over says whether the pointer
	/// is still on it.
	/// </summary>
	static GameObject pressed;
	static bool over;

	/// <summary>The pointer enters the object and mouse button 0 goes down on it.</summary>
	static void Press(GameObject g) {
		pressed = g;
		over = true;
		Input.mouseButton = true;
		g.SendMessage("OnMouseEnter");
		g.SendMessage("OnMouseDown");
	}

	/// <summary>The button goes up: mouse up on the pressed object, up-as-button if still over it.</summary>
	static void Release() {
		Input.mouseButton = false;
		// The field is cleared before any message is sent, so a release with nothing pressed only
		// lifts the button.
		GameObject g = pressed;
		pressed = null;
		if(g == null) return;
		g.SendMessage("OnMouseUp");
		if(over) g.SendMessage("OnMouseUpAsButton");
	}

	/// <summary>Runs the command on the shown object of that name, or says that there is none.</summary>
	static void Shown(string name, Action<GameObject> command) {
		GameObject g = GameObject.Find(name);
		if(g == null) Console.WriteLine("no shown object " + name);
		else command(g);
	}

	static void List() {
		Console.WriteLine("level " + Application.loadedLevel + ", time " + Text(Time.realtimeSinceStartup) + ", time scale " + Text(Time.timeScale) + ", gravity " + Physics.gravity);
		foreach(GameObject g in GameObject.all) if(g.transform.parent == null) List(g.transform, "  ");
	}

	static void List(Transform t, string indent) {
		if(!t.gameObject.activeSelf) return;
		TextMesh text = t.GetComponent<TextMesh>();
		Console.WriteLine(indent + t.gameObject.name + (text != null ? ": " + text.text : ""));
		for(int i = 0; i < t.childCount; i++) List(t.GetChild(i), indent + "  ");
	}

	static void Show(GameObject g) {
		Transform t = g.transform;
		Console.WriteLine(g.name + " active, position " + t.position + ", rotation " + t.localEulerAngles + ", scale " + t.localScale);
		foreach(Component c in g.components) {
			if(c is Transform) continue;
			List<string> parts = new List<string>();
			// Inherited public fields such as enabled are listed, name aside. Properties are the
			// component's own only, so gameObject and transform are left out.
			foreach(FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) if(f.Name != "name") parts.Add(f.Name + "=" + Text(f.GetValue(c)));
			foreach(PropertyInfo p in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) parts.Add(p.Name + "=" + Text(p.GetValue(c)));
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", parts));
		}
	}

	static string Text(object value) {
		if(value == null) return "null";
		if(value is float) return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		// Strings are caught before IEnumerable, which would otherwise list them char by char.
		if(value is string) return "\"" + value + "\"";
		// A component is checked before UnityEngine.Object, so it prints as its game object's
		// name.
		if(value is Component) return ((Component)value).gameObject.name;
		if(value is Material) return ((Material)value).name + Text(((Material)value).textures);
		if(value is Mesh) return Text(((Mesh)value).uv);
		if(value is UnityEngine.Object) return ((UnityEngine.Object)value).name;
		List<string> items = new List<string>();
		// Dictionaries are checked first so that their entries print as key: value. A material
		// with no textures prints as its name followed by [].
		if(value is IDictionary) foreach(DictionaryEntry e in (IDictionary)value) items.Add(e.Key + ": " + Text(e.Value));
		else if(value is IEnumerable) foreach(object o in (IEnumerable)value) items.Add(Text(o));
		else return value.ToString();
		return "[" + string.Join(", ", items) + "]";
	}
}
