// Stand-in for the Unity engine's value types. Not the engine.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

		public override string ToString() { return FormattableString.Invariant($"({x:0.###}, {y:0.###}, {z:0.###})"); }
	}

	/// <summary>Carries the Euler angles it was made from.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		/// <summary>
		/// Only keeps the angles, while Unity's Quaternion.Euler computes a rotation.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		/// <summary>
		/// Prints only r,g,b without alpha, while Unity's Color32 prints "RGBA(r, g, b, a)".
		/// </summary>
		public override string ToString() { return $"{r},{g},{b}"; }
	}

	public class Sprite {
		public string name;
	}
}
