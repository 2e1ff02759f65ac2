// The engine's part of starting the game, standing in for the Unity editor and player: it builds
// the scenes "splash" and "mainScene" and the prefabs as the editor holds them, loads "splash", and
// runs frames for the commands typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {
	const string Usage = "commands: wait SECONDS, click X Y, back, pull N, show";

	/// <summary>A launch: registers the scenes, prefabs and materials, then loads "splash".</summary>
	public static void Boot() {
		Engine.Levels["splash"] = Splash;
		Engine.Levels["mainScene"] = MainScene;
		// Register keys each material by its name, so that name is what Resources.Load must be
		// given.
		foreach (string name in new[] { "redStrawMaterial", "blueStrawMaterial", "yellowStrawMaterial" }) {
			Material material = new Material();
			material.name = name;
			Engine.Register(material);
		}
		GameObject straw = new GameObject("straw");						//a straw lies long along its own y axis
		straw.tag = "straw";
		straw.AddComponent<Collider>().size = new Vector3(0.2f, 3f, 0.2f);
		straw.AddComponent<Renderer>();
		straw.AddComponent<testMove>();
		// Register also takes the prefab out of the scene, so FindGameObjectsWithTag("straw")
		// never counts the prefab among the straws.
		Engine.Register(straw);
		GameObject ball = new GameObject("marble");
		ball.tag = "marble";
		ball.AddComponent<marble>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Collider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		Engine.Register(ball);
		// This call comes last: it runs Levels["splash"] at once, so the levels must already be in
		// the table.
		Engine.Boot("splash");
	}

	static void Splash() {
		Texture2D black = new Texture2D();
		black.name = "fadeTexture";
		new GameObject("fade").AddComponent<fadeScript>().fadeOutTexure = black;
	}

	static void MainScene() {
		Camera main = NewCamera("Main Camera", new Vector3(0f, 8f, -6f));
		Camera menu = NewCamera("Menu Camera", new Vector3(0f, 6f, -12f));
		menu.gameObject.AddComponent<rotateCamera>();
		Camera joystick = NewCamera("Joystick Camera", new Vector3(0f, 0f, -20f));

		// The solid box is 0.2 thick with its top at y -1.9, and the trigger spans y -2.5 to -1.5.
		// A marble of half height 0.1 rests with its centre at -1.8, inside the trigger.
		GameObject floor = new GameObject("tubeFloor");					//solid under the straws, its trigger reaching above it
		floor.tag = "pointTrigger";
		floor.transform.position = new Vector3(0f, -2f, 0f);
		floor.AddComponent<Collider>().size = new Vector3(3f, 0.2f, 3f);
		Collider trigger = floor.AddComponent<Collider>();
		trigger.isTrigger = true;
		trigger.size = new Vector3(3f, 1f, 3f);
		floor.AddComponent<pointTracker>();

		GameObject controller = new GameObject("gameController");
		// Order counts: Play numbers a source by its place among the object's AudioSources, so the
		// win sound prints as "AudioSource 2".
		controller.AddComponent<AudioSource>();							//the swoosh, then the win sound
		controller.AddComponent<AudioSource>();
		_gameController game = controller.AddComponent<_gameController>();
		game.mainCamera = main;
		game.menuCamera = menu;
		game.joystickCamera = joystick;
		game.customGuiStyle = NewStyle();
		game.smallTextStyle = NewStyle();
		game.imageStyle = NewStyle();
	}

	static Camera NewCamera(string name, Vector3 position) {
		Camera camera = new GameObject(name).AddComponent<Camera>();
		camera.transform.position = position;
		camera.transform.LookAt(Vector3.zero);
		return camera;
	}

	static GUIStyle NewStyle() {
		GUIStyle style = new GUIStyle();
		style.normal.textColor = Color.white;
		return style;
	}

	public static void Main() {
		Boot();
		string line;
		// Quitting is checked before reading, so Quit ends the loop without waiting for another
		// line. End of input gives null and also ends it.
		while (!Engine.Quitting && (line = Console.ReadLine()) != null) {
			try {
				// With RemoveEmptyEntries, extra spaces are ignored. A missing argument throws
				// IndexOutOfRangeException and a bad number throws FormatException, and both print
				// the usage.
				Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			} catch (FormatException) {
				Console.WriteLine(Usage);
			} catch (IndexOutOfRangeException) {
				Console.WriteLine(Usage);
			}
		}
	}

	static void Command(string[] words) {
		if (words.Length == 0) {
			return;
		}
		// Straws are numbered from 1 in scene order. After a pull removes one, the later straws
		// move down a number.
		GameObject[] straws = GameObject.FindGameObjectsWithTag("straw");
		switch (words[0]) {
			case "wait": Engine.Wait(Number(words[1])); break;
			case "click": Engine.Click(Number(words[1]), Number(words[2])); break;
			case "back": Engine.Back(); break;
			case "pull":
				int n = int.Parse(words[1]);
				if (n < 1 || n > straws.Length) {
					Console.WriteLine("no straw " + n + "; there are " + straws.Length);
				} else {
					Engine.Touch(straws[n - 1]);
				}
				break;
			case "show": Show(straws); break;
			default: Console.WriteLine(Usage); break;
		}
	}

	static float Number(string word) {
		// InvariantCulture makes "0.5" parse the same whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>Prints what the last frame drew, the active cameras, the straws, the marbles and the volume.</summary>
	static void Show(GameObject[] straws) {
		foreach (GUIDraw d in Engine.Drawn) {
			Console.WriteLine("gui: " + d);
		}
		foreach (GameObject g in Engine.Scene.Where(g => g.activeSelf && g.GetComponent<Camera>() != null)) {
			Console.WriteLine("camera: " + g.name + " at " + g.transform.position + " facing " + g.transform.forward);
		}
		for (int i = 0; i < straws.Length; i++) {
			Console.WriteLine("straw " + (i + 1) + ": " + straws[i].renderer.material.name + " at " + straws[i].transform.position);
		}
		string round = ((GameObject)Resources.Load("marble")).tag;		//the prefab carries the tag of the last round's marbles
		marble[] marbles = Engine.Scene.Where(g => g.tag == round).Select(g => g.GetComponent<marble>()).ToArray();
		Console.WriteLine("marbles: " + marbles.Count(m => m.activeMarble) + " in play, " + marbles.Count(m => !m.activeMarble) + " fallen");
		Console.WriteLine("volume: " + AudioListener.volume);
	}
}
