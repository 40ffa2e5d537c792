// Stand-in for the Unity engine's math types, as far as the game's scripts use them. Rotations follow
// Unity's conventions (Euler angles in degrees, applied z, then x, then y) and System.Numerics does the work.
using System;
using Numerics = System.Numerics;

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

		public static Vector2 zero {
			get { return new Vector2(0, 0); }
		}

		public Vector2 normalized {
			get {
				float length = MathF.Sqrt(x * x + y * y);
				// Only an exactly zero length gives zero here; Unity also returns zero for lengths
				// below a small epsilon.
				return length == 0 ? zero : new Vector2(x / length, y / length);
			}
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one {
			get { return new Vector3(1, 1, 1); }
		}

		public static Vector3 up {
			get { return new Vector3(0, 1, 0); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public override string ToString()
		{
			// Trailing zeros are dropped, as in (8.7, 8, 0.5); Unity's default format prints a
			// fixed number of decimals.
			return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}

		internal Numerics.Vector3 value {
			get { return new Numerics.Vector3(x, y, z); }
		}
	}

	public struct Quaternion
	{
		const float Radians = MathF.PI / 180;
		internal Numerics.Quaternion value;

		Quaternion(Numerics.Quaternion value)
		{
			this.value = value;
		}

		public static Quaternion identity {
			get { return new Quaternion(Numerics.Quaternion.Identity); }
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * Radians, euler.x * Radians, euler.z * Radians));
		}

		/// <summary>
		/// Each angle in [0, 360).
		/// </summary>
		public Vector3 eulerAngles {
			get {
				Numerics.Quaternion q = value;
				float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
				float y = MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				float z = MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3((x / Radians + 360) % 360, (y / Radians + 360) % 360, (z / Radians + 360) % 360);
			}
		}

		/// <summary>
		/// Turns the z axis to forward, and the y axis as near to upwards as that allows.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			// A zero forward gives NaN components here, where Unity returns identity; Unity also
			// lets upwards default to Vector3.up.
			Numerics.Vector3 z = Numerics.Vector3.Normalize(forward.value);
			Numerics.Vector3 x = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(upwards.value, z));
			Numerics.Vector3 y = Numerics.Vector3.Cross(z, x);
			return new Quaternion(Numerics.Quaternion.CreateFromRotationMatrix(new Numerics.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(Numerics.Quaternion.Lerp(a.value, b.value, Math.Clamp(t, 0, 1)));
		}

		/// <summary>
		/// Internal here; Unity's Quaternion.Inverse is public.
		/// </summary>
		internal static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(Numerics.Quaternion.Inverse(rotation.value));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.value * b.value);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Numerics.Vector3 turned = Numerics.Vector3.Transform(point.value, rotation.value);
			return new Vector3(turned.X, turned.Y, turned.Z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}
}
