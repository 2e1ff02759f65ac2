// A stand-in for the Unity engine's running part: not Unity. It holds the scene, runs frames of
// 0.02 s (Start, FixedUpdate and a physics step, Update, coroutines, then OnGUI), sends the scripts'
// messages by name and takes the touches and keys that host passes on. Its physics is plain: boxes,
// bodies that fall straight down onto the highest solid box under them, and trigger entries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const string SettingsFile = "PlayerPrefs.txt";

		/// <summary>The scene builders, by the name Application.LoadLevel takes.</summary>
		public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();

		/// <summary>What the last frame's OnGUI passes drew, in order.</summary>
		public static readonly List<GUIDraw> Drawn = new List<GUIDraw>();

		/// <summary>Set by Application.Quit; host then ends.</summary>
		public static bool Quitting { get; internal set; }

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static Vector3? touch;
		internal static bool escape;
		internal static string nextLevel;
		static int frame;
		static GameObject touched;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<Tuple<Collider, Rigidbody>> inside = new HashSet<Tuple<Collider, Rigidbody>>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public double until;
		}

		public static IEnumerable<GameObject> Scene { get { return scene; } }

		internal static double time { get { return frame * (double)Time.deltaTime; } }

		/// <summary>Holds a prefab or material for Resources.Load, under its name; a prefab leaves the scene.</summary>
		public static void Register(Object asset) {
			resources[asset.name] = asset;
			scene.Remove(asset as GameObject);
		}

		/// <summary>A launch: reads the saved settings and loads the first scene.</summary>
		public static void Boot(string level) {
			frame = 0;
			Quitting = false;
			AudioListener.volume = 1f;
			Screen.sleepTimeout = 0;
			PlayerPrefs.Read();
			Load(level);
		}

		/// <summary>Clears the scene, as the engine does, and builds the named one; statics stay.</summary>
		static void Load(string level) {
			foreach (GameObject g in scene) {
				g.destroyed = true;
			}
			scene.Clear();
			routines.Clear();
			inside.Clear();
			nextLevel = null;
			Levels[level]();
		}

		public static void Wait(float seconds) {
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !Quitting; i--) {
				Frame();
			}
		}

		/// <summary>A touch on the screen at x, y, from the top left: it presses the GUI.Button there, and
		/// one more frame draws what the press changed.</summary>
		public static void Click(float x, float y) {
			touch = new Vector3(x, y, 0f);
			Frame();
			Frame();
		}

		/// <summary>The back key, which the engine reads as Escape.</summary>
		public static void Back() {
			escape = true;
			Frame();
		}

		/// <summary>A touch on a game object: it gets OnMouseDown, in place of the engine's raycast.</summary>
		public static void Touch(GameObject go) {
			touched = go;
			Frame();
		}

		public static void Frame() {
			frame++;
			foreach (MonoBehaviour m in Behaviours()) {
				if (!m.started && Live(m)) {
					m.started = true;
					Send(m, "Start");
				}
			}
			SendAll("FixedUpdate");
			Step();
			if (touched != null) {
				SendTo(touched, "OnMouseDown");
			}
			SendAll("Update");
			foreach (Routine r in routines.ToArray()) {
				if (!Live(r.owner)) {
					routines.Remove(r);
				} else if (frame >= r.frame && time >= r.until - 1e-6 && !Advance(r)) {
					routines.Remove(r);
				}
			}
			Drawn.Clear();
			GUI.color = Color.white;
			SendAll("OnGUI");
			touch = null;
			escape = false;
			touched = null;
			if (nextLevel != null) {
				Load(nextLevel);
			}
		}

		static MonoBehaviour[] Behaviours() {
			return scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		static bool Live(Component c) {
			return c.gameObject.activeSelf && !c.gameObject.destroyed;
		}

		static void SendAll(string message) {
			foreach (MonoBehaviour m in Behaviours()) {
				if (m.started) {
					Send(m, message);
				}
			}
		}

		static void SendTo(GameObject go, string message, params object[] args) {
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray()) {
				Send(m, message, args);
			}
		}

		/// <summary>Calls the message by name, private ones too, on a component of an active object.</summary>
		internal static void Send(MonoBehaviour m, string message, params object[] args) {
			if (!Live(m)) {
				return;
			}
			string key = m.GetType().FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method)) {
				messages[key] = method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (method == null) {
				return;
			}
			try {
				method.Invoke(m, args);
			} catch (TargetInvocationException e) {
				Report(e.InnerException, m, message);
			}
		}

		/// <summary>An exception in a script is printed and the frame goes on, as the engine does.</summary>
		static void Report(Exception e, MonoBehaviour m, string message) {
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + m.GetType().Name + "." + message + ")");
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine();
			r.owner = owner;
			r.steps = steps;
			if (Advance(r)) {
				routines.Add(r);
			}
		}

		/// <summary>Runs a routine to its next yield: null waits a frame, WaitForSeconds that much game time.</summary>
		static bool Advance(Routine r) {
			try {
				if (!r.steps.MoveNext()) {
					return false;
				}
			} catch (Exception e) {
				Report(e, r.owner, "coroutine");
				return false;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.frame = frame + 1;
			r.until = wait == null ? 0 : time + wait.seconds;
			return true;
		}

		/// <summary>One physics step: gravity, resting on solid boxes that are not bodies, trigger entries.</summary>
		static void Step() {
			GameObject[] live = scene.Where(g => g.activeSelf).ToArray();
			Collider[] boxes = live.SelectMany(g => g.components.OfType<Collider>()).ToArray();
			Collider[] solids = boxes.Where(c => !c.isTrigger && c.gameObject.rigidbody == null).ToArray();
			Collider[] triggers = boxes.Where(c => c.isTrigger).ToArray();
			foreach (GameObject g in live) {
				Rigidbody body = g.rigidbody;
				if (body == null) {
					continue;
				}
				Collider box = g.GetComponent<Collider>();
				Vector3 p = g.transform.position, half = box == null ? Vector3.zero : box.size * 0.5f;
				float bottom = p.y - half.y, ground = float.MinValue;
				foreach (Collider c in solids) {
					float top = c.TopAt(p.x, p.z);
					if (top <= bottom + 1e-4f && top > ground) {
						ground = top;
					}
				}
				body.speed -= 9.81f * Time.fixedDeltaTime;
				float next = bottom + body.speed * Time.fixedDeltaTime;
				if (next <= ground) {
					next = ground;
					body.speed = 0f;
				}
				body.sleeping = Math.Abs(next - bottom) < 1e-5f;
				g.transform.position = new Vector3(p.x, next + half.y, p.z);
				if (box == null) {
					continue;
				}
				foreach (Collider c in triggers) {
					Tuple<Collider, Rigidbody> pair = Tuple.Create(c, body);
					if (!c.Holds(g.transform.position, half)) {
						inside.Remove(pair);
					} else if (inside.Add(pair)) {
						SendTo(c.gameObject, "OnTriggerEnter", box);
					}
				}
			}
		}
	}

	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum KeyCode {
		Escape = 27,
	}

	public static class Input {
		/// <summary>True in the one frame the key went down.</summary>
		public static bool GetKeyDown(KeyCode key) {
			return key == KeyCode.Escape && Engine.escape;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		/// <summary>The named scene is built at the end of this frame.</summary>
		public static void LoadLevel(string name) {
			Engine.nextLevel = name;
		}

		public static void Quit() {
			Console.WriteLine("Application.Quit");
			Engine.Quitting = true;
		}

		/// <summary>There is no browser or store here: prints the address.</summary>
		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Resources {
		/// <summary>A registered prefab or material, else a texture from Resources/NAME.png beside the program, else null.</summary>
		public static Object Load(string path) {
			Object asset;
			if (Engine.resources.TryGetValue(path, out asset)) {
				return asset;
			}
			if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) {
				return null;
			}
			Texture2D texture = new Texture2D();
			texture.name = path;
			return texture;
		}
	}

	/// <summary>Saved settings, kept in a file in the working directory from one launch to the next.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		internal static void Read() {
			values.Clear();
			if (File.Exists(Engine.SettingsFile)) {
				foreach (string line in File.ReadAllLines(Engine.SettingsFile)) {
					string[] pair = line.Split('=');
					values[pair[0]] = int.Parse(pair[1]);
				}
			}
		}

		/// <summary>0 for a key never saved.</summary>
		public static int GetInt(string key) {
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void Save() {
			File.WriteAllLines(Engine.SettingsFile, values.Select(v => v.Key + "=" + v.Value));
		}
	}

	public enum TextAnchor {
		MiddleCenter,
		MiddleRight,
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>One control that an OnGUI pass drew; text ones keep the style's font size and colour at that call.</summary>
	public class GUIDraw {
		public string kind;
		public Rect rect;
		public string content;
		public int fontSize;
		public Color textColor;
		public float alpha;

		public override string ToString() {
			return kind + " " + rect + " " + content + (fontSize > 0 ? " font " + fontSize + " " + textColor : "") + (alpha < 1f ? " alpha " + alpha.ToString("0.00") : "");
		}
	}

	public enum EventType {
		Repaint,
	}

	/// <summary>The GUI event that OnGUI handles: the stand-in's one OnGUI pass a frame is the repaint.</summary>
	public class Event {
		public static readonly Event current = new Event();
		public EventType type { get { return EventType.Repaint; } }
	}

	/// <summary>Records each control in Engine.Drawn; a button is pressed by a touch inside its rect, once a frame.</summary>
	public static class GUI {
		public static Color color = Color.white;
		public static int depth;

		public static void Label(Rect position, Texture2D image) {
			Draw("Label", position, image, null);
		}

		public static void Label(Rect position, Texture2D image, GUIStyle style) {
			Draw("Label", position, image, style);
		}

		public static void Box(Rect position, string text, GUIStyle style) {
			Draw("Box", position, text, style);
		}

		public static void DrawTexture(Rect position, Texture2D image) {
			Draw("DrawTexture", position, image, null);
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			return Draw("Button", position, text, style);
		}

		public static bool Button(Rect position, Texture2D image, GUIStyle style) {
			return Draw("Button", position, image, style);
		}

		static bool Draw(string kind, Rect position, object content, GUIStyle style) {
			GUIDraw d = new GUIDraw();
			d.kind = kind;
			d.rect = position;
			d.alpha = color.a;
			if (content is string) {
				d.content = "\"" + content + "\"";
				d.fontSize = style.fontSize;
				d.textColor = style.normal.textColor;
			} else {
				d.content = content == null ? "(no texture)" : ((Texture2D)content).name;
			}
			Engine.Drawn.Add(d);
			if (kind != "Button" || !Engine.touch.HasValue || !position.Contains(Engine.touch.Value)) {
				return false;
			}
			Engine.touch = null;
			return true;
		}
	}
}
