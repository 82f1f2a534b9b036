// A plain stand-in for the Unity engine, not Unity itself: simple physics on axis-aligned boxes,
// just as far as src/ needs it.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;

		/// <summary>
		/// Unity's default force mode, with mass 1: the force acts over one step.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
	}

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	public sealed class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct LayerMask {
		public static int NameToLayer(string layerName) { return Array.IndexOf(Host.Layers, layerName); }
	}

	public static class Physics {
		const float touching = 0.001f;
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// Whether a ray along a unit direction meets an enabled collider on the mask's layers
		/// within the distance.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) {
			foreach (BoxCollider c in Colliders()) {
				if ((layerMask & 1 << c.gameObject.layer) == 0) { continue; }
				float near = 0f, far = distance;
				for (int i = 0; i < 3; i++) {
					float low = c.transform.position[i] - c.size[i] / 2 - origin[i], high = low + c.size[i];
					if (direction[i] == 0) {
						if (low > 0 || high < 0) { far = -1f; }
					} else {
						near = Math.Max(near, Math.Min(low / direction[i], high / direction[i]));
						far = Math.Min(far, Math.Max(low / direction[i], high / direction[i]));
					}
				}
				if (near <= far) { return true; }
			}
			return false;
		}

		static List<BoxCollider> Colliders() {
			List<BoxCollider> all = new List<BoxCollider>();
			foreach (GameObject g in GameObject.scene) {
				BoxCollider c = g.GetComponent<BoxCollider>();
				if (c != null && c.enabled && g.active) { all.Add(c); }
			}
			return all;
		}

		/// <summary>
		/// How deep the two boxes overlap on the axis; below zero where they are apart.
		/// </summary>
		static float Depth(BoxCollider a, BoxCollider b, int axis) {
			return (a.size[axis] + b.size[axis]) / 2 - Math.Abs(a.transform.position[axis] - b.transform.position[axis]);
		}

		static bool Touch(BoxCollider a, BoxCollider b) {
			return Depth(a, b, 0) > -touching && Depth(a, b, 2) > -touching && Depth(a, b, 1) > -touching;
		}

		/// <summary>
		/// One step: bodies move and fall, solid bodies are pushed out of solid static colliders,
		/// then each new contact sends its enter message to both objects.
		/// </summary>
		internal static void Step() {
			List<BoxCollider> all = Colliders();
			List<BoxCollider> moving = all.FindAll(c => c.gameObject.rigidbody != null);
			List<BoxCollider> still = all.FindAll(c => c.gameObject.rigidbody == null);
			foreach (BoxCollider c in moving) {
				Rigidbody body = c.gameObject.rigidbody;
				if (body.isKinematic) { continue; }
				if (body.useGravity) { body.velocity.y -= 9.81f * Time.deltaTime; }
				c.transform.position += body.velocity * Time.deltaTime;
				if (c.isTrigger) { continue; }
				foreach (BoxCollider s in still) {
					if (s.isTrigger || !Touch(c, s)) { continue; }
					int axis = 0;
					for (int i = 1; i < 3; i++) {
						if (Depth(c, s, i) < Depth(c, s, axis)) { axis = i; }
					}
					float depth = Depth(c, s, axis);
					if (depth <= 0) { continue; }
					Vector3 p = c.transform.position;
					p[axis] += p[axis] >= s.transform.position[axis] ? depth : -depth;
					c.transform.position = p;
					body.velocity[axis] = 0f;
				}
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			moving.AddRange(still);
			float[] x = moving.ConvertAll(c => c.transform.position.x).ToArray();
			for (int i = 0; i < x.Length - still.Count; i++) {
				for (int j = i + 1; j < x.Length; j++) {
					// The x axis alone first, from the positions taken once: most pairs end there.
					if (Math.Abs(x[i] - x[j]) < (moving[i].size.x + moving[j].size.x) / 2 + touching) { Contact(moving[i], moving[j], now); }
				}
			}
			contacts = now;
		}

		static void Contact(BoxCollider a, BoxCollider b, HashSet<(Collider, Collider)> now) {
			if (!Touch(a, b)) { return; }
			now.Add((a, b));
			if (contacts.Contains((a, b))) { return; }
			if (a.isTrigger || b.isTrigger) {
				a.gameObject.SendAll("OnTriggerEnter", b);
				b.gameObject.SendAll("OnTriggerEnter", a);
			} else {
				a.gameObject.SendAll("OnCollisionEnter", new Collision { gameObject = b.gameObject });
				b.gameObject.SendAll("OnCollisionEnter", new Collision { gameObject = a.gameObject });
			}
		}
	}
}
