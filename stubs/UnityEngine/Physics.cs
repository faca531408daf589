// Stand-in for Unity 4's physics (a plain stand-in, not Unity rebuilt): box colliders only, axis-aligned,
// with raycasts and the trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each of these boxes takes part in Step's trigger and collision messages whether or not its
	/// object has a Rigidbody, unlike Unity, which sends them only when at least one side has one.
	/// </summary>
	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		Vector3 Corner (float sign) {
			Vector3 s = transform.localScale;
			return transform.position + new Vector3 (size.x * s.x, size.y * s.y, size.z * s.z) * (sign / 2);
		}

		internal bool Overlaps (BoxCollider other) {
			Vector3 low = Corner (-1), high = Corner (1), otherLow = other.Corner (-1), otherHigh = other.Corner (1);
			for (int i = 0; i < 3; i++)
				if (high [i] <= otherLow [i] || otherHigh [i] <= low [i]) return false;
			return true;
		}

		internal bool Hit (Ray ray, out float enter) {
			Vector3 low = Corner (-1), high = Corner (1);
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin [i], d = ray.direction [i];
				if (Math.Abs (d) < 1e-6f) {
					if (o < low [i] || o > high [i]) far = -1;
					continue;
				}
				float t1 = (low [i] - o) / d, t2 = (high [i] - o) / d;
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			// A ray that starts inside a box hits it at distance 0, because near starts at 0,
			// unlike Unity, whose raycasts do not detect colliders that contain their origin.
			enter = near;
			return near <= far;
		}
	}

	public class Rigidbody : Component {
	}

	public class Collision {
		public readonly Collider collider;
		public readonly GameObject gameObject;

		internal Collision (Collider other) {
			collider = other;
			gameObject = other.gameObject;
		}
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
	}

	public static class Physics {
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();

		// Hits the nearest box of an active object.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
			hitInfo = new RaycastHit ();
			foreach (BoxCollider box in Boxes (Host.objects.ToArray ())) {
				float enter;
				if (box.Hit (ray, out enter) && enter <= maxDistance) {
					maxDistance = enter;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}

		static List<BoxCollider> Boxes (GameObject[] objects) {
			List<BoxCollider> boxes = new List<BoxCollider> ();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is BoxCollider) boxes.Add ((BoxCollider)c);
			return boxes;
		}

		// Boxes of two different objects that overlap: with a trigger, OnTriggerEnter when they start,
		// OnTriggerStay each frame and OnTriggerExit when they part; without, OnCollisionEnter when
		// they start. Each message goes to both objects.
		internal static void Step (GameObject[] objects) {
			List<BoxCollider> boxes = Boxes (objects);
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes [i], b = boxes [j];
					if (a.gameObject == b.gameObject || !a.Overlaps (b)) continue;
					now.Add ((a, b));
					bool was = touching.Contains ((a, b));
					if (a.isTrigger || b.isTrigger) {
						Send (a, b, was ? "OnTriggerStay" : "OnTriggerEnter");
					} else if (!was) {
						// OnCollisionStay and OnCollisionExit are never sent here, unlike Unity,
						// which sends both.
						a.gameObject.SendMessage ("OnCollisionEnter", new Collision (b));
						b.gameObject.SendMessage ("OnCollisionEnter", new Collision (a));
					}
				}
			foreach ((BoxCollider a, BoxCollider b) in touching)
				if (!now.Contains ((a, b)) && (a.isTrigger || b.isTrigger)) Send (a, b, "OnTriggerExit");
			touching = now;
		}

		static void Send (Collider a, Collider b, string message) {
			a.gameObject.SendMessage (message, b);
			b.gameObject.SendMessage (message, a);
		}

		internal static void Clear () {
			touching.Clear ();
		}
	}
}
