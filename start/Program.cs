using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part, which Unity's project settings, scene and Resources folder do in the editor:
/// layer names, the prefabs that src/ loads by name, the scene, and the frame loop fed by typed
/// keys, with the screen printed as text.
/// </summary>
public static class Program {

	public static void Main() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Run(Console.In, Console.Out);
	}

	/// <summary>
	/// Each line is a number of frames and the key names held during them, e.g. "50 D LeftShift".
	/// </summary>
	public static void Run(TextReader input, TextWriter output) {
		Setup();
		Host.Load(0);
		Host.Running = true;
		int frames = 0;
		output.Write(Screen(frames));
		string line;
		while (Host.Running && (line = input.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) { continue; }
			int count;
			string unknown = int.TryParse(words[0], out count) ? null : words[0];
			KeyCode[] keys = new KeyCode[words.Length - 1];
			for (int i = 1; i < words.Length; i++) {
				if (!Enum.TryParse(words[i], out keys[i - 1]) || !Enum.IsDefined(keys[i - 1])) { unknown = words[i]; }
			}
			if (unknown != null) {
				output.WriteLine("unknown: " + unknown + "; line skipped");
				continue;
			}
			for (int i = 0; i < count && Host.Running; i++, frames++) { Host.Frame(keys); }
			output.Write(Host.Running ? Screen(frames) : "quit\n");
		}
	}

	public static void Setup() {
		for (int i = 1; i <= 4; i++) { Host.Layers[i + 8] = "Gui" + i; }
		Host.Layers[13] = "Ground";
		Host.Layers[14] = "statica";
		Host.Layers[15] = "player";
		Host.AddAsset("camera", () => {
			GameObject go = new GameObject("camera");
			go.AddComponent<Camera>();
			go.AddComponent<CameraController>();
			return go;
		});
		Host.AddAsset("gui", () => {
			GameObject go = new GameObject("gui");
			GuiReference gui = go.AddComponent<GuiReference>();
			gui.CoinTexture = Child(go, "CoinTexture").AddComponent<GUITexture>();
			gui.CoinText = Child(go, "CoinText").AddComponent<GUIText>();
			gui.Keyboard1Texture = Child(go, "Keyboard1Texture").AddComponent<GUITexture>();
			gui.Keyboard2Texture = Child(go, "Keyboard2Texture").AddComponent<GUITexture>();
			gui.Keyboard3Texture = Child(go, "Keyboard3Texture").AddComponent<GUITexture>();
			gui.Keyboard4Texture = Child(go, "Keyboard4Texture").AddComponent<GUITexture>();
			return go;
		});
		Host.AddAsset("player", () => {
			GameObject go = new GameObject("player");
			go.AddComponent<Player>();
			return go;
		});
		Host.AddAsset("dungeon/dungeonLevel", () => {
			GameObject go = new GameObject("dungeonLevel");
			go.AddComponent<DungeonGame>();
			// Static geometry 10 below the pillars' tops, wide enough to catch what falls off.
			GameObject floor = Child(go, "statica");
			floor.layer = 14;
			floor.transform.position = new Vector3(0, -10, 0);
			floor.AddComponent<BoxCollider>().size = new Vector3(200, 2, 200);
			return go;
		});
		Host.AddAsset("dungeon/dungeonGameplay", () => {
			GameObject go = new GameObject("dungeonGameplay");
			go.layer = 15;
			go.AddComponent<Rigidbody>();
			go.AddComponent<BoxCollider>().size = new Vector3(1, 1.5f, 1);
			Child(go, "light").AddComponent<Light>();
			GameObject billboard = Child(go, "billboard");
			billboard.AddComponent<Renderer>();
			billboard.AddComponent<BillboardToPoint>().RenderingReference = billboard;
			go.AddComponent<DungeonGameplay>();
			return go;
		});
		Host.AddAsset("dungeon/dungeonPillar", () => {
			// Its top is at y 0 when it stands at y -3.
			GameObject go = new GameObject("dungeonPillar");
			go.layer = 13;
			go.AddComponent<BoxCollider>().size = new Vector3(2, 6, 2);
			go.AddComponent<Animation>();
			go.AddComponent<DungeonPillar>();
			return go;
		});
		foreach (string exit in new string[] { "coinExit", "cameraSwapExit", "KeyboardSwapExit" }) {
			Host.AddAsset(exit, () => {
				GameObject go = new GameObject(exit);
				go.AddComponent<OPexit>();
				return go;
			});
		}
		foreach (string clip in new string[] { "Coin", "Jump", "Death" }) {
			Host.AddAsset("audio/" + clip, () => new AudioClip { name = clip, length = 0.5f });
		}
		Host.Scenes[0] = BuildScene;
	}

	/// <summary>
	/// The scene as the inspector leaves it: the manager and the three pools set in its fields.
	/// Coins fall about two seconds, four every 0.1 s, so a hundred are enough.
	/// </summary>
	static void BuildScene() {
		GameObject go = new GameObject("manager");
		go.AddComponent<Audio>();
		Manager manager = go.AddComponent<Manager>();
		manager.CoinPool = Pool(Pickup<Coin>("coin"), 100);
		manager.CameraSwapperPool = Pool(Pickup<CameraSwapper>("cameraSwapper"), 4);
		manager.KeyboardSwapperPool = Pool(Pickup<KeyboardSwapper>("keyboardSwapper"), 4);
	}

	static GameObject Pickup<T>(string name) where T : Component, new() {
		GameObject go = new GameObject(name);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(0.5f, 0.5f, 0.5f);
		go.AddComponent<Rigidbody>();
		go.AddComponent<OPobject>();
		go.AddComponent<T>();
		return go;
	}

	static OPbase Pool(GameObject sample, int number) {
		OPbase pool = new GameObject(sample.name + "Pool").AddComponent<OPbase>();
		pool.Sample = sample;
		pool.Number = number;
		return pool;
	}

	static GameObject Child(GameObject parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Each camera's viewport, its HUD, and the avatar that it follows; then the pillars standing.
	/// </summary>
	public static string Screen(int frames) {
		Manager manager = GameObject.Find("manager").GetComponent<Manager>();
		StringBuilder screen = new StringBuilder("after " + frames + " frames\n");
		foreach (CameraController cam in manager.CameraControllers) {
			Rect r = cam.camera.rect;
			int hint = Array.FindIndex(cam.KeyboardTextures, t => t.enabled);
			Player player = Array.Find(manager.Players, p => p.currentCameraController == cam);
			Vector3 v = player.currentGameplay.GetGameobjectIstance().transform.position;
			Material m = player.currentGameplay.GetBillboard().RenderingReference.renderer.material;
			screen.AppendFormat("camera{0} [{1} {2} {3}x{4}] coins {5}, keys {6} | player{7} at ({8:F1}, {9:F1}, {10:F1}) sprite {11},{12}\n",
				cam.CameraId, r.x, r.y, r.width, r.height, cam.TextCoin.text, hint < 0 ? "none" : (hint + 1).ToString(),
				player.PlayerId, v.x, v.y, v.z, m.GetFloat("_X"), m.GetFloat("_Y"));
		}
		screen.AppendFormat("pillars standing: {0}\n", ((DungeonGame) manager.CurrentGame).listPillars.Count);
		return screen.ToString();
	}
}
