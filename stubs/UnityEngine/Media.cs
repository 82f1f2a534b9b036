// A plain stand-in for the Unity engine, not Unity itself: cameras, lights, materials, animation,
// sound and HUD elements hold their settings; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class Camera : Behaviour {
		public Rect rect = new Rect(0, 0, 1, 1);
		public int cullingMask = -1;

		/// <summary>
		/// On the 1920 x 1080 screen.
		/// </summary>
		public float pixelHeight { get { return rect.height * 1080; } }
	}

	public sealed class Light : Behaviour {
		public Color color;
	}

	public class Renderer : Component {
		Material ownMaterial;

		/// <summary>
		/// Each renderer gets a material of its own on first use.
		/// </summary>
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }
	}

	public class Material : Object {
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color color;

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

		public float GetFloat(string propertyName) {
			float value;
			floats.TryGetValue(propertyName, out value);
			return value;
		}
	}

	public sealed class Animation : Behaviour {
		public WrapMode wrapMode;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public sealed class AudioClip : Object {
		public float length;
	}

	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		double end;

		public bool isPlaying { get { return Host.time < end; } }

		/// <summary>
		/// Plays the clip for its length; with no clip it does nothing.
		/// </summary>
		public void Play() {
			if (clip != null) { end = Host.time + clip.length; }
		}
	}

	public sealed class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public sealed class GUIText : Behaviour {
		public string text;
		public Vector2 pixelOffset;
		public int fontSize;
	}
}
