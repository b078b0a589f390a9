// Stand-in for the Unity engine: not Unity, no renderer. Vectors, rotations and numbers.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return new Vector3 (Mathf.Lerp (a.x, b.x, t), Mathf.Lerp (a.y, b.y, t), Mathf.Lerp (a.z, b.z, t));
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		/// <summary>
		/// Degrees about z, then x, then y.
		/// </summary>
		public static Quaternion Euler (Vector3 e)
		{
			return Axis (e.y, 0, 1, 0) * Axis (e.x, 1, 0, 0) * Axis (e.z, 0, 0, 1);
		}

		/// <summary>
		/// Turns +z toward forward, keeping y up.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			float flat = MathF.Sqrt (forward.x * forward.x + forward.z * forward.z), degrees = 180 / MathF.PI;
			return Euler (new Vector3 (MathF.Atan2 (-forward.y, flat) * degrees, MathF.Atan2 (forward.x, forward.z) * degrees, 0));
		}

		static Quaternion Axis (float degrees, float x, float y, float z)
		{
			float half = degrees * MathF.PI / 360, s = MathF.Sin (half);
			return new Quaternion (x * s, y * s, z * s, MathF.Cos (half));
		}
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp (t, 0, 1);
		}

		public static float Min (float a, float b)
		{
			return a < b ? a : b;
		}

		public static float Clamp (float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static float Range (float min, float max)
		{
			// NextDouble stays below 1, so max is never returned, unlike Unity's float Range,
			// which includes max.
			return min + (float)random.NextDouble () * (max - min);
		}

		/// <summary>
		/// Excludes max.
		/// </summary>
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}
}
