// Stands in for Unity's engine, which can't run here: its vectors, angles and colours.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float) Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	// Holds the Euler angles, which is all these scripts ask of a rotation.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		/// <summary>
		/// Keeps the angles as given, unlike Unity, whose Quaternion.Euler builds a normalized
		/// quaternion, so an angle of 400 reads back as 40.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }

		// Turns v about z, then x, then y, as Unity applies Euler angles.
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			double x = q.eulerAngles.x * Math.PI / 180, y = q.eulerAngles.y * Math.PI / 180, z = q.eulerAngles.z * Math.PI / 180;
			Vector3 a = new Vector3((float) (v.x * Math.Cos(z) - v.y * Math.Sin(z)), (float) (v.x * Math.Sin(z) + v.y * Math.Cos(z)), v.z);
			Vector3 b = new Vector3(a.x, (float) (a.y * Math.Cos(x) - a.z * Math.Sin(x)), (float) (a.y * Math.Sin(x) + a.z * Math.Cos(x)));
			return new Vector3((float) (b.x * Math.Cos(y) + b.z * Math.Sin(y)), b.y, (float) (b.z * Math.Cos(y) - b.x * Math.Sin(y)));
		}
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }

		public static float LerpAngle (float a, float b, float t)
		{
			float delta = ((b - a) % 360 + 360) % 360;
			if (delta > 180)
				delta -= 360;
			return a + delta * Clamp(t, 0, 1);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}
}
