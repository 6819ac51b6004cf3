// Stand-in for the Unity engine's math types (UnityEngine): vectors, rotations, colours, curves and Random.
using System;

namespace UnityEngine
{
	/// <summary>
	/// == here compares fields exactly, as it also does for Quaternion below; Unity's vector and
	/// quaternion == accept values within a small tolerance.
	/// </summary>
	public record struct Vector2(float x, float y)
	{
		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01(t);
		}
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01(t);
		}
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float half = angle * Mathf.PI / 360, length = MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			Vector3 v = axis * (MathF.Sin(half) / length);
			return new Quaternion(v.x, v.y, v.z, MathF.Cos(half));
		}

		/// <summary>Z first, then X, then Y, as Unity turns.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			return AngleAxis(euler.y, new Vector3(0, 1, 0)) * AngleAxis(euler.x, new Vector3(1, 0, 0)) * AngleAxis(euler.z, Vector3.forward);
		}
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf
	{
		public const float PI = MathF.PI;

		public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }
		public static float Clamp01(float value) { return Math.Clamp(value, 0, 1); }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed gives the same sequence in every process, whereas Unity's sequence varies
		/// between starts.
		/// </summary>
		internal static System.Random random = new System.Random(1);

		/// <summary>
		/// This never returns max, because NextDouble is always below 1; Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }

		/// <summary>The upper bound is excluded; equal bounds give that bound.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public record struct Keyframe(float time, float value);

	/// <summary>Linear between keys, clamped at the ends.</summary>
	public class AnimationCurve
	{
		Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		/// <summary>
		/// Unity's curves instead follow each key's tangents between keys.
		/// </summary>
		public float Evaluate(float time)
		{
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time < keys[i].time)
					return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
			return keys[keys.Length - 1].value;
		}
	}
}
