// A plain stand-in for the Unity engine, not Unity itself: time, keys, levels, resources, and Host,
// through which start/ does the host's part (layer names, assets, scenes, the frame loop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public enum KeyCode { W, S, D, A, LeftShift, I, K, L, J, Space, UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, Keypad8, Keypad5, Keypad6, Keypad4, Keypad0, Escape, F5 }

	public enum WrapMode { Default, Once }

	public enum Space { World, Self }

	public class HideInInspector : Attribute {
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		/// <summary>
		/// One fixed step a frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Input {
		internal static KeyCode[] held = new KeyCode[0];

		public static bool GetKey(KeyCode key) { return Array.IndexOf(held, key) >= 0; }
	}

	public static class Debug {
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
	}

	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) {
			Object asset;
			assets.TryGetValue(path, out asset);
			return asset;
		}
	}

	public static class Application {
		internal static int pending = -1;

		public static int loadedLevel { get; internal set; }

		public static void Quit() { Host.Running = false; }

		/// <summary>
		/// The level is built again at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index) { pending = index; }
	}

	public static class Host {
		public static readonly string[] Layers = new string[32];
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		public static bool Running = true;
		internal static bool building;
		internal static bool loading;
		internal static double time;
		internal static int frame;
		internal static List<Routine> routines = new List<Routine>();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			double wake;
			int lastFrame;

			public bool Next() {
				lastFrame = frame;
				if (!body.MoveNext()) { return false; }
				WaitForSeconds w = body.Current as WaitForSeconds;
				wake = time + (w == null ? 0 : w.seconds);
				return true;
			}

			public bool Due { get { return lastFrame < frame && time + 1e-6 >= wake; } }
		}

		/// <summary>
		/// Registers an asset for Resources.Load; what build makes is not in the scene.
		/// </summary>
		public static void AddAsset(string path, Func<Object> build) {
			building = true;
			Resources.assets[path] = build();
			building = false;
		}

		/// <summary>
		/// Drops every scene object and builds the level again; its objects wake once all stand.
		/// </summary>
		public static void Load(int level) {
			GameObject.scene.Clear();
			routines.Clear();
			Physics.contacts.Clear();
			Application.pending = -1;
			Application.loadedLevel = level;
			loading = true;
			Scenes[level]();
			loading = false;
			foreach (GameObject g in GameObject.scene.ToArray()) { g.Wake(); }
		}

		/// <summary>
		/// One frame with these keys held.
		/// </summary>
		public static void Frame(params KeyCode[] keys) {
			Input.held = keys;
			frame++;
			time += Time.deltaTime;
			Send("FixedUpdate");
			Physics.Step();
			Send("Update");
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner.gameObject.active || (r.Due && !r.Next())) { routines.Remove(r); }
			}
			Send("LateUpdate");
			if (Application.pending >= 0) { Load(Application.pending); }
		}

		static void Send(string message) {
			foreach (GameObject g in GameObject.scene.ToArray()) {
				for (int i = 0; i < g.components.Count; i++) {
					MonoBehaviour m = g.components[i] as MonoBehaviour;
					if (m != null && m.enabled && m.awake && g.active) { m.Send(message); }
				}
			}
		}
	}
}
