// A stand-in for the Unity engine: its value types and math.
using System;

namespace UnityEngine
{
	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		// From a to b by t, which is held between 0 and 1
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return a + new Vector3(b.x - a.x, b.y - a.y, b.z - a.z) * t;
		}
	}

	public record struct Rect(float x, float y, float width, float height);

	public record struct Color(float r, float g, float b, float a)
	{
		public override string ToString()
		{
			return string.Format("RGBA({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", r, g, b, a);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	// Nothing is drawn to scale here, so the matrix holds nothing
	public struct Matrix4x4
	{
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			return new Matrix4x4();
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Cos(float f)
		{
			return (float)Math.Cos(f);
		}

		// From current towards target by at most maxDelta
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}
}
