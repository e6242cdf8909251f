// Stands in for the Unity engine's vectors, quaternions, Mathf and Random.
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static float Angle(Vector2 from, Vector2 to) => Vector3.Angle(from, to);

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);

		public float magnitude => Mathf.Sqrt(Dot(this, this));

		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : new Vector3(0, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);

		public static Vector3 operator *(float d, Vector3 v) => v * d;

		public static Vector3 operator /(Vector3 v, float d) => new Vector3(v.x / d, v.y / d, v.z / d);

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		// Unsigned, in degrees
		public static float Angle(Vector3 from, Vector3 to)
		{
			float lengths = from.magnitude * to.magnitude;
			return lengths < 1e-15f ? 0 : Mathf.Acos(Mathf.Clamp(Dot(from, to) / lengths, -1, 1)) * 180 / Mathf.PI;
		}

		public static Vector3 Reflect(Vector3 direction, Vector3 normal) => direction - 2 * Dot(direction, normal) * normal;

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// Turns about z, then x, then y, as the engine does
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, 0, 1, 0) * AngleAxis(x, 1, 0, 0) * AngleAxis(z, 0, 0, 1);

		static Quaternion AngleAxis(float degrees, float x, float y, float z)
		{
			float half = degrees * Mathf.PI / 360;
			float sin = Mathf.Sin(half);
			return new Quaternion(x * sin, y * sin, z * sin, Mathf.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var axis = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(axis, v);
			return v + q.w * t + Vector3.Cross(axis, t);
		}
	}

	public static class Mathf
	{
		public const float PI = System.MathF.PI;

		public static float Sqrt(float f) => System.MathF.Sqrt(f);

		public static float Sin(float f) => System.MathF.Sin(f);

		public static float Cos(float f) => System.MathF.Cos(f);

		public static float Acos(float f) => System.MathF.Acos(f);

		public static float Exp(float power) => System.MathF.Exp(power);

		public static float Pow(float f, float p) => System.MathF.Pow(f, p);

		public static float Min(float a, float b) => System.MathF.Min(a, b);

		public static float Clamp(float value, float min, float max) => System.Math.Clamp(value, min, max);
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		// The int form never returns max
		public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;

		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}
}
