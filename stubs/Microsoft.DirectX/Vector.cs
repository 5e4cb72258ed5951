// plain stand-in for Microsoft.DirectX vector and matrix types (the vector math computes for real)
using System;

namespace Microsoft.DirectX
{
	[Serializable]
	public struct Vector2
	{
		public float X;
		public float Y;

		public Vector2(float x, float y) { X = x; Y = y; }

		public static Vector2 Empty { get { return new Vector2(); } }

		public float Length() { return (float)Math.Sqrt(LengthSq()); }
		public float LengthSq() { return X * X + Y * Y; }

		public void Normalize()
		{
			float f = Length();
			if (f != 0) { X /= f; Y /= f; }
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.X - b.X, a.Y - b.Y); }
		public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.X * f, a.Y * f); }
		public static bool operator ==(Vector2 a, Vector2 b) { return a.X == b.X && a.Y == b.Y; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector2 && (Vector2)o == this; }
		public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() << 7); }
		public override string ToString() { return "X: " + X + " Y: " + Y; }
	}

	/// <summary>
	/// Vector3 here has only part of the library's members: the library's Vector3 also offers
	/// static helpers such as Lerp, Project, Unproject, Minimize and Maximize, which do not exist
	/// in this struct.
	/// </summary>
	[Serializable]
	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;

		public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

		public static Vector3 Empty { get { return new Vector3(); } }

		public float Length() { return (float)Math.Sqrt(LengthSq()); }
		public float LengthSq() { return X * X + Y * Y + Z * Z; }

		public void Normalize()
		{
			float f = Length();
			if (f != 0) { X /= f; Y /= f; Z /= f; }
		}

		public static Vector3 Normalize(Vector3 v) { v.Normalize(); return v; }
		public void Add(Vector3 v) { X += v.X; Y += v.Y; Z += v.Z; }
		public void Subtract(Vector3 v) { X -= v.X; Y -= v.Y; Z -= v.Z; }
		public void Scale(float f) { X *= f; Y *= f; Z *= f; }
		public static float Dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X); }

		public void TransformCoordinate(Matrix m) { this = TransformCoordinate(this, m); }

		public static Vector3 TransformCoordinate(Vector3 v, Matrix m)
		{
			float w = v.X * m.M14 + v.Y * m.M24 + v.Z * m.M34 + m.M44;
			if (w == 0) w = 1;
			return new Vector3((v.X * m.M11 + v.Y * m.M21 + v.Z * m.M31 + m.M41) / w,
				(v.X * m.M12 + v.Y * m.M22 + v.Z * m.M32 + m.M42) / w,
				(v.X * m.M13 + v.Y * m.M23 + v.Z * m.M33 + m.M43) / w);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.X, -a.Y, -a.Z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.X * f, a.Y * f, a.Z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.X / f, a.Y / f, a.Z / f); }
		public static bool operator ==(Vector3 a, Vector3 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && (Vector3)o == this; }
		public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() << 7) ^ (Z.GetHashCode() << 14); }
		public override string ToString() { return "X: " + X + " Y: " + Y + " Z: " + Z; }
	}

	/// <summary>
	/// This Matrix holds only the sixteen fields and Identity, while the library's Matrix also has
	/// multiplication and builders such as Translation, Scaling and RotationY, none of which exist
	/// here.
	/// </summary>
	[Serializable]
	public struct Matrix
	{
		public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

		public static Matrix Identity { get { Matrix m = new Matrix(); m.M11 = m.M22 = m.M33 = m.M44 = 1; return m; } }
	}
}
