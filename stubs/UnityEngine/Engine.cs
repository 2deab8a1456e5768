// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the scripts call,
// and the engine's frame, which the host plays.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The engine's own part. A frame runs Start once on each script of an active object, then
	/// FixedUpdate, the physics step, Update, the coroutines, LateUpdate, and last the frame's destroys
	/// and level load. Each frame is one fixed step of time.
	/// </summary>
	public static class Engine {
		/// <summary>
		/// What builds each level, registered by the host.
		/// </summary>
		public static readonly Dictionary<int, Action> s_levels = new Dictionary<int, Action>();
		/// <summary>
		/// The mouse axes, held until the host changes them.
		/// </summary>
		public static Vector2 s_mouse;
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<Object> s_destroyed = new List<Object>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static int s_frame;
		internal static int s_levelToLoad = -1;

		/// <summary>
		/// Plays the frames of that many seconds with the keys held through them.
		/// </summary>
		public static void Play(float seconds, params KeyCode[] keys) {
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
				Frame(keys);
		}

		/// <summary>
		/// Plays one frame with the keys held.
		/// </summary>
		public static void Frame(params KeyCode[] keys) {
			s_frame++;
			Input.s_last = Input.s_held;
			Input.s_held = keys;
			var active = s_objects.Where(o => o.activeSelf).ToList();
			var scripts = active.SelectMany(o => o.m_components).OfType<MonoBehaviour>().ToList();
			foreach (var script in scripts) {
				if (!script.m_started) {
					script.m_started = true;
					Call(script, "Start");
				}
			}
			Send(scripts, "FixedUpdate");
			foreach (var body in active.Select(o => o.GetComponent<Rigidbody>()).Where(b => b))
				body.transform.position += body.velocity * Time.deltaTime;
			Send(scripts, "Update");
			foreach (var coroutine in s_coroutines.ToArray())
				if (!coroutine.m_done && coroutine.m_waitFor == null && coroutine.m_frame < s_frame)
					coroutine.Step();
			Send(scripts, "LateUpdate");

			foreach (var obj in s_destroyed)
				Kill(obj);
			s_destroyed.Clear();
			if (s_levelToLoad >= 0) {
				s_objects.ToList().ForEach(Kill);
				Application.loadedLevel = s_levelToLoad;
				s_levelToLoad = -1;
				s_levels[Application.loadedLevel]();
			}
			s_coroutines.RemoveAll(c => c.m_done || !c.m_owner);
		}

		static void Send(List<MonoBehaviour> scripts, string methodName) {
			foreach (var script in scripts)
				Call(script, methodName);
		}

		static void Kill(Object obj) {
			obj.m_destroyed = true;
			var gameObject = obj as GameObject;
			if (gameObject != null) {
				s_objects.Remove(gameObject);
				gameObject.m_components.ForEach(c => c.m_destroyed = true);
			}
		}

		/// <summary>
		/// Finds a script's method by name, private ones too, as Unity does for its messages.
		/// </summary>
		internal static void Call(object target, string methodName, params object[] args) {
			var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(target, args);
		}
	}

	public enum KeyCode { Space, A, D, S, W }

	public static class Input {
		internal static KeyCode[] s_held = new KeyCode[0];
		internal static KeyCode[] s_last = new KeyCode[0];

		public static bool GetKey(KeyCode key) {
			return Array.IndexOf(s_held, key) >= 0;
		}

		public static bool GetKeyDown(KeyCode key) {
			return GetKey(key) && Array.IndexOf(s_last, key) < 0;
		}

		public static float GetAxis(string axisName) {
			return axisName == "Mouse X" ? Engine.s_mouse.x : axisName == "Mouse Y" ? Engine.s_mouse.y : 0;
		}
	}

	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// At the end of the frame every object is destroyed and the level is built again.
		/// </summary>
		public static void LoadLevel(int index) {
			Engine.s_levelToLoad = index;
		}
	}
}
