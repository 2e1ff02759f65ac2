// A stand-in for the Unity engine's objects and components: not Unity, only the members the game's
// scripts call, plus AddComponent and the collider's box size that host needs to build the scenes.
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name { get; set; }

		/// <summary>Clones a GameObject and each of its components with their field values, into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components) {
				copy.components.Add(c.CloneOnto(copy));
			}
			return copy;
		}

		public static void Destroy(Object obj) {
			DestroyImmediate(obj);
		}

		/// <summary>Takes an object out of the scene; one already destroyed is skipped.</summary>
		public static void DestroyImmediate(Object obj) {
			GameObject go = obj as GameObject;
			if (go == null || go.destroyed) {
				return;
			}
			go.destroyed = true;
			Engine.scene.Remove(go);
			if (go.GetComponent<Collider>() != null) {
				foreach (Rigidbody body in Engine.scene.Select(g => g.rigidbody).Where(b => b != null)) {
					body.sleeping = false;
				}
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		/// <summary>A new object is put in the scene, as the engine does.</summary>
		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			Engine.scene.Add(this);
		}

		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>Active scene objects only, never a prefab.</summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : Component {
			return gameObject.components.OfType<T>().ToArray();
		}

		internal virtual Component CloneOnto(GameObject go) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = go;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		internal Quaternion rotation = Quaternion.identity;

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		/// <summary>Aims the forward (z) axis at the target, keeping the world's up.</summary>
		public void LookAt(Vector3 target) {
			Vector3 d = target - position;
			float yaw = (float)Math.Atan2(d.x, d.z);
			float pitch = (float)Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
			rotation = Quaternion.Euler(pitch / Mathf.Deg2Rad, yaw / Mathf.Deg2Rad, 0f);
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Runs the routine at once up to its first yield, then on from frame to frame.</summary>
		public void StartCoroutine(IEnumerator routine) {
			Engine.StartRoutine(this, routine);
		}

		internal override Component CloneOnto(GameObject go) {
			MonoBehaviour c = (MonoBehaviour)base.CloneOnto(go);
			c.started = false;
			return c;
		}
	}

	public class Camera : Behaviour {
	}

	public class AudioSource : Behaviour {
		/// <summary>There is no sound here: prints which source played and at what volume.</summary>
		public void Play() {
			int number = Array.IndexOf(GetComponents<AudioSource>(), this) + 1;
			Console.WriteLine("AudioSource " + number + " of " + gameObject.name + " played at volume " + AudioListener.volume);
		}
	}

	public class AudioListener : Behaviour {
		public static float volume = 1f;
	}

	public class Rigidbody : Component {
		internal float speed;
		internal bool sleeping;

		/// <summary>True when the body did not move in the last physics step.</summary>
		public bool IsSleeping() {
			return sleeping;
		}
	}

	/// <summary>A box of the given size, centred on its object and turned with it.</summary>
	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		/// <summary>The height where a vertical line at x, z leaves the top of the box, or float.MinValue.</summary>
		internal float TopAt(float x, float z) {
			Quaternion inverse = Quaternion.Inverse(transform.rotation);
			Vector3 a = inverse * (new Vector3(x, 0f, z) - transform.position), b = inverse * Vector3.up;
			float low = float.MinValue, high = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float h = size[i] / 2f;
				if (Math.Abs(b[i]) < 1e-6f) {
					if (Math.Abs(a[i]) > h) {
						return float.MinValue;
					}
					continue;
				}
				float t1 = (-h - a[i]) / b[i], t2 = (h - a[i]) / b[i];
				low = Math.Max(low, Math.Min(t1, t2));
				high = Math.Min(high, Math.Max(t1, t2));
			}
			return low <= high ? high : float.MinValue;
		}

		/// <summary>Whether a box of the given half size at point p reaches into this box.</summary>
		internal bool Holds(Vector3 p, Vector3 half) {
			Vector3 a = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return Math.Abs(a.x) <= size.x / 2f + half.x && Math.Abs(a.y) <= size.y / 2f + half.y && Math.Abs(a.z) <= size.z / 2f + half.z;
		}
	}

	public class Renderer : Component {
		public Material material;
	}

	public class Material : Object {
	}

	public class Texture2D : Object {
	}
}
