// Stand-in for the Unity engine's maths: vectors, rotations, colours, Mathf and Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator *(Vector2 v, float f)
		{
			return new Vector2(v.x * f, v.y * f);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 back = new Vector3(0, 0, -1);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 v, float f)
		{
			return new Vector3(v.x * f, v.y * f, v.z * f);
		}

		// t is clamped to 0..1.
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01(t);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static readonly Quaternion identity = new Quaternion { w = 1 };

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360;
			Vector3 v = axis * (float)(Math.Sin(half) / axis.magnitude);
			return new Quaternion { x = v.x, y = v.y, z = v.z, w = (float)Math.Cos(half) };
		}

		// Z first, then X, then Y, as the engine applies Euler angles.
		public static Quaternion Euler(Vector3 e)
		{
			return AngleAxis(e.y, new Vector3(0, 1, 0)) * AngleAxis(e.x, new Vector3(1, 0, 0)) * AngleAxis(e.z, new Vector3(0, 0, 1));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion
			{
				x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z
			};
		}

		// Read back in 0..360.
		public Vector3 eulerAngles
		{
			get
			{
				double ex = Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
				double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(double radians)
		{
			double d = radians * 180 / Math.PI % 360;
			return (float)(d < 0 ? d + 360 : d);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static readonly Color black = new Color(0, 0, 0);

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static int Min(int a, int b)
		{
			return Math.Min(a, b);
		}

		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}

		public static float Pow(float f, float p)
		{
			return (float)Math.Pow(f, p);
		}

		public static float Clamp01(float f)
		{
			return Math.Clamp(f, 0, 1);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		// 0..1, both ends included.
		public static float value
		{
			get { return random.Next(0x1000001) / (float)0x1000000; }
		}

		// The upper bound is excluded.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		// The upper bound is included.
		public static float Range(float min, float max)
		{
			return min + value * (max - min);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = random.NextDouble() * 2 * Math.PI, radius = Math.Sqrt(random.NextDouble());
				return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
			}
		}
	}
}
