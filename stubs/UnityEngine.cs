// Stand-in for the Unity engine: only the members the scripts call, and a small player loop that runs them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Rendering;
using N = System.Numerics;

namespace UnityEngine.Rendering {
	public enum AmbientMode { Skybox, Trilight, Flat }
}

namespace UnityEngine {
	public class Object {
		/// <summary>
		/// This only removes the object from the loop's list, while in Unity a destroyed object
		/// also compares equal to null afterwards.
		/// </summary>
		public static void DestroyImmediate(GameObject obj) {
			PlayerLoop.objects.Remove(obj);
		}

		public static void DontDestroyOnLoad(GameObject target) {
			target.kept = true;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return GetComponent<Transform>(); } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class Collider : Component {
	}

	public class GameObject : Object {
		public string name;
		public bool activeSelf = true;
		internal bool kept, started;
		List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		/// <summary>
		/// Only the flag changes here, while in Unity an inactive object's scripts also stop
		/// getting Update.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value) {
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray()) {
				var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null && PlayerLoop.objects.Contains(this)) method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		public static GameObject Find(string name) {
			// Inactive objects are found here too, while Unity's Find returns only active ones.
			return PlayerLoop.objects.Find(o => o.name == name);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.AngleAxis(0, Vector3.up);

		public Vector3 forward {
			get {
				var f = N.Vector3.Transform(N.Vector3.UnitZ, rotation.value);
				return new Vector3(f.X, f.Y, f.Z);
			}
			set { rotation.value = N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, new N.Vector3(-value.x, -value.y, -value.z), N.Vector3.UnitY)); }
		}
	}

	public struct Vector3 {
		public static readonly Vector3 zero = new Vector3(0, 0, 0), up = new Vector3(0, 1, 0);
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString() {
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		internal N.Quaternion value;

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			return new Quaternion { value = N.Quaternion.CreateFromAxisAngle(new N.Vector3(axis.x, axis.y, axis.z), angle * MathF.PI / 180) };
		}

		public static Quaternion operator *(Quaternion lhs, Quaternion rhs) {
			return new Quaternion { value = lhs.value * rhs.value };
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}
	}

	public enum KeyCode { Space, Escape, LeftArrow, RightArrow, Mouse0 }

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = held;

		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return held.Any(GetKeyDown); } }

		public static bool GetKeyDown(KeyCode key) {
			return held.Contains(key) && !before.Contains(key);
		}

		/// <summary>
		/// Every button number reads the Mouse0 key, while Unity tells the buttons apart.
		/// </summary>
		public static bool GetMouseButtonDown(int button) {
			return GetKeyDown(KeyCode.Mouse0);
		}

		/// <summary>
		/// The axis name is ignored and the value jumps straight to -1, 0 or 1, while Unity smooths
		/// keyboard axes over several frames.
		/// </summary>
		public static float GetAxis(string axisName) {
			return held.Contains(KeyCode.RightArrow) ? 1 : held.Contains(KeyCode.LeftArrow) ? -1 : 0;
		}
	}

	public static class Application {
		public static string loadedLevelName;
		public static bool quit;
		internal static string levelToLoad;

		public static void LoadLevel(string name) {
			levelToLoad = name;
		}

		public static void Quit() {
			quit = true;
		}
	}

	public static class Time {
		/// <summary>
		/// The step is fixed at 0.1 seconds here, while Unity gives the measured time of the last
		/// frame.
		/// </summary>
		public const float deltaTime = 0.1f;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Cursor {
		public static bool visible = true;
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class RenderSettings {
		public static AmbientMode ambientMode;
		public static Color ambientEquatorColor, ambientSkyColor, ambientGroundColor;
	}

	public class Light : Component {
		public Color color;
	}

	public class AudioSource : Component {
		public float volume = 1;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}
	}

	public class NavMeshAgent : Component {
		public Vector3 velocity;
	}

	public class Animator : Component {
		public string state = "Idle";
		HashSet<string> triggers = new HashSet<string>();

		public void SetTrigger(string name) {
			triggers.Add(name);
		}

		public void ResetTrigger(string name) {
			triggers.Remove(name);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo { state = state };
		}

		internal void Step() {
			state = triggers.FirstOrDefault() ?? "Idle";
			triggers.Remove(state);
		}
	}

	public struct AnimatorStateInfo {
		internal string state;

		public bool IsName(string name) {
			return state == name;
		}
	}

	// The host hands in build, which makes a level's objects by name.
	public static class PlayerLoop {
		public static List<GameObject> objects = new List<GameObject>();
		public static Action<string> build;

		public static void LoadLevel(string name) {
			objects.RemoveAll(o => !o.kept);
			RenderSettings.ambientMode = AmbientMode.Skybox;
			Application.loadedLevelName = name;
			build(name);
			Send("OnLevelWasLoaded", 0);
		}

		public static void Frame(params KeyCode[] keys) {
			Input.before = Input.held;
			Input.held = new HashSet<KeyCode>(keys);
			foreach (var o in objects.ToArray()) {
				if (!o.started) {
					o.started = true;
					o.SendMessage("Start", null);
				}
			}
			Send("Update", null);
			Send("LateUpdate", null);
			foreach (var o in objects) o.GetComponent<Animator>()?.Step();
			var level = Application.levelToLoad;
			Application.levelToLoad = null;
			if (level != null) LoadLevel(level);
		}

		static void Send(string methodName, object value) {
			foreach (var o in objects.ToArray()) o.SendMessage(methodName, value);
		}
	}
}
