// A plain stand-in for the Unity engine, not Unity itself: objects, components, messages and the
// transform hierarchy, just as far as src/ needs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static Object Instantiate(Object original) {
			Transform t = ((GameObject) original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		/// <summary>
		/// Copies the object with its children and components, names the copy, points each field
		/// that referred into the copied hierarchy at its copy, and only then runs Awake.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject) original).Copy(null, map);
			copy.name = original.name + "(Clone)";
			foreach (Object o in map.Values) {
				for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object v = f.GetValue(o) as Object;
						if (v != null && map.ContainsKey(v)) { f.SetValue(o, map[v]); }
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Wake();
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool asset = Host.building;
		public bool activeSelf { get; private set; }
		public int layer;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			if (!asset) { scene.Add(this); }
		}

		internal bool active { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public static GameObject Find(string name) {
			return scene.Find(g => g.name == name && g.active);
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T) { return (T) c; }
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Wake();
			return c;
		}

		public void SetActive(bool value) {
			activeSelf = value;
			Wake();
		}

		/// <summary>
		/// Awake, once, for each component that is now active in the scene.
		/// </summary>
		internal void Wake() {
			if (asset || Host.loading || !active) { return; }
			for (int i = 0; i < components.Count; i++) {
				if (!components[i].awake) {
					components[i].awake = true;
					components[i].Send("Awake");
				}
			}
			foreach (Transform t in transform.children.ToArray()) { t.gameObject.Wake(); }
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(name);
			map[this] = copy;
			map[transform] = copy.transform;
			copy.activeSelf = activeSelf;
			copy.layer = layer;
			copy.transform.parent = parent;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			foreach (Component c in components) {
				Component k = (Component) c.MemberwiseCopy();
				k.awake = false;
				map[c] = k;
				copy.components.Add(k);
			}
			foreach (Transform t in transform.children) { t.gameObject.Copy(copy.transform, map); }
			return copy;
		}

		/// <summary>
		/// Sends a message to every script on the object, as Unity does for physics events.
		/// </summary>
		internal void SendAll(string message, object arg) {
			foreach (Component c in components.ToArray()) { c.Send(message, arg); }
		}
	}

	public class Component : Object {
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool awake;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal object MemberwiseCopy() { return MemberwiseClone(); }

		/// <summary>
		/// Calls the method of that name, private ones included, if the script has one; an
		/// exception in it is logged and the frame goes on, as in Unity.
		/// </summary>
		internal void Send(string message, object arg = null) {
			MethodInfo m;
			if (!methods.TryGetValue((GetType(), message), out m)) {
				m = methods[(GetType(), message)] = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (m == null) { return; }
			try {
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Runs the routine to its first yield now; the frame loop resumes it later.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Host.Routine r = new Host.Routine { owner = this, body = routine };
			if (r.Next()) { Host.routines.Add(r); }
		}
	}

	public sealed class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 worldPosition;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) { parentTransform.children.Remove(this); }
				parentTransform = value;
				if (value != null) { value.children.Add(this); }
			}
		}

		/// <summary>
		/// World position; the children move with it.
		/// </summary>
		public Vector3 position {
			get { return worldPosition; }
			set {
				Vector3 delta = value - worldPosition;
				worldPosition = value;
				foreach (Transform t in children) { t.position += delta; }
			}
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public void Translate(float x, float y, float z) { Translate(x, y, z, Space.Self); }

		public void Translate(float x, float y, float z, Space relativeTo) {
			Vector3 v = new Vector3(x, y, z);
			position += relativeTo == Space.World ? v : rotation * v;
		}

		public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }

		/// <summary>
		/// Turns the forward axis to the point, keeping the world's up axis up (the only up that
		/// src/ passes).
		/// </summary>
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 d = worldPosition - position;
			float flat = (float) Math.Sqrt(d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler(-(float) (Math.Atan2(d.y, flat) * 180 / Math.PI), (float) (Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}

		public Transform FindChild(string name) {
			return children.Find(t => t.gameObject.name == name);
		}
	}
}
