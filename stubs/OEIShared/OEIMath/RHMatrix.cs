// OEIShared.OEIMath.RHMatrix: working replacement of the maker's shared library (4x4 matrix, row vectors: v' = v * M)
using System;
using Microsoft.DirectX;

namespace OEIShared.OEIMath
{
	[Serializable]
	public struct RHMatrix
	{
		public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

		public static RHMatrix Identity
		{
			get
			{
				RHMatrix m = new RHMatrix();
				m.M11 = m.M22 = m.M33 = m.M44 = 1;
				return m;
			}
		}

		public static RHMatrix RotationQuaternion(RHQuaternion q)
		{
			float x = q.X, y = q.Y, z = q.Z, w = q.W;
			RHMatrix m = Identity;
			m.M11 = 1 - 2 * (y * y + z * z); m.M12 = 2 * (x * y + z * w); m.M13 = 2 * (x * z - y * w);
			m.M21 = 2 * (x * y - z * w); m.M22 = 1 - 2 * (x * x + z * z); m.M23 = 2 * (y * z + x * w);
			m.M31 = 2 * (x * z + y * w); m.M32 = 2 * (y * z - x * w); m.M33 = 1 - 2 * (x * x + y * y);
			return m;
		}

		public static RHMatrix RotationZ(float fAngle)
		{
			RHMatrix m = Identity;
			float c = (float)Math.Cos(fAngle), s = (float)Math.Sin(fAngle);
			m.M11 = c; m.M12 = s;
			m.M21 = -s; m.M22 = c;
			return m;
		}

		public static RHMatrix Translation(Vector3 v)
		{
			RHMatrix m = Identity;
			m.M41 = v.X; m.M42 = v.Y; m.M43 = v.Z;
			return m;
		}

		// The placement at vEye whose local +Y faces vAt and whose local +Z leans to vUp.
		public static RHMatrix LookAtRH(Vector3 vEye, Vector3 vAt, Vector3 vUp)
		{
			Vector3 f = Vector3.Normalize(vAt - vEye);
			Vector3 r = Vector3.Normalize(Vector3.Cross(f, vUp));
			Vector3 u = Vector3.Cross(r, f);
			RHMatrix m = Identity;
			m.M11 = r.X; m.M12 = r.Y; m.M13 = r.Z;
			m.M21 = f.X; m.M22 = f.Y; m.M23 = f.Z;
			m.M31 = u.X; m.M32 = u.Y; m.M33 = u.Z;
			m.M41 = vEye.X; m.M42 = vEye.Y; m.M43 = vEye.Z;
			return m;
		}

		// a applied first, then b.
		public static RHMatrix Multiply(RHMatrix a, RHMatrix b)
		{
			float[] fa = a.ToArray(), fb = b.ToArray(), fr = new float[16];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++)
						fr[i * 4 + j] += fa[i * 4 + k] * fb[k * 4 + j];
			return FromArray(fr);
		}

		private float[] ToArray()
		{
			return new float[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
		}

		private static RHMatrix FromArray(float[] f)
		{
			RHMatrix m;
			m.M11 = f[0]; m.M12 = f[1]; m.M13 = f[2]; m.M14 = f[3];
			m.M21 = f[4]; m.M22 = f[5]; m.M23 = f[6]; m.M24 = f[7];
			m.M31 = f[8]; m.M32 = f[9]; m.M33 = f[10]; m.M34 = f[11];
			m.M41 = f[12]; m.M42 = f[13]; m.M43 = f[14]; m.M44 = f[15];
			return m;
		}

		public static Matrix ToDXMatrix(RHMatrix m)
		{
			Matrix d;
			d.M11 = m.M11; d.M12 = m.M12; d.M13 = m.M13; d.M14 = m.M14;
			d.M21 = m.M21; d.M22 = m.M22; d.M23 = m.M23; d.M24 = m.M24;
			d.M31 = m.M31; d.M32 = m.M32; d.M33 = m.M33; d.M34 = m.M34;
			d.M41 = m.M41; d.M42 = m.M42; d.M43 = m.M43; d.M44 = m.M44;
			return d;
		}

		public void RotateQuaternion(RHQuaternion q)
		{
			this = RotationQuaternion(q);
		}

		public void RotateZ(float fAngle)
		{
			this = RotationZ(fAngle);
		}

		public void Translate(Vector3 v)
		{
			this = Translation(v);
		}

		// This transform followed by m.
		public void Concatenate(RHMatrix m)
		{
			this = Multiply(this, m);
		}

		public Vector3 TransformCoordinate(Vector3 v)
		{
			float w = v.X * M14 + v.Y * M24 + v.Z * M34 + M44;
			if (w == 0)
				w = 1;
			return new Vector3((v.X * M11 + v.Y * M21 + v.Z * M31 + M41) / w,
				(v.X * M12 + v.Y * M22 + v.Z * M32 + M42) / w,
				(v.X * M13 + v.Y * M23 + v.Z * M33 + M43) / w);
		}
	}
}
