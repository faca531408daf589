// Stand-in for Unity 4's math types (a plain stand-in, not Unity rebuilt): only the members the game,
// the example and the tests call.
using System;

namespace UnityEngine
{
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public float this [int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 ClampMagnitude (Vector3 vector, float maxLength) {
			return vector.magnitude > maxLength ? vector.normalized * maxLength : vector;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3 (a.x / d, a.y / d, a.z / d);
		}
	}

	// Only Euler angles are kept.
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint (float distance) {
			return origin + direction * distance;
		}
	}

	public struct Plane {
		Vector3 normal;
		float distance;

		public void SetNormalAndPosition (Vector3 inNormal, Vector3 inPoint) {
			normal = inNormal.normalized;
			distance = -Vector3.Dot (normal, inPoint);
		}

		public bool Raycast (Ray ray, out float enter) {
			float along = Vector3.Dot (ray.direction, normal);
			enter = Math.Abs (along) < 1e-6f ? 0 : (-Vector3.Dot (ray.origin, normal) - distance) / along;
			return enter > 0;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) {
			return Math.Min (Math.Max (value, min), max);
		}

		public static float Ceil (float f) {
			return (float)Math.Ceiling (f);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		// The max is excluded.
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}
}
