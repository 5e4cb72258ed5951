// OEIShared.OEIMath.RHQuaternion: working replacement of the maker's shared library (right-handed rotation quaternion; Z is up)
using System;
using System.ComponentModel;
using Microsoft.DirectX;

namespace OEIShared.OEIMath
{
	// Rotations compose as in Multiply(a, b): a is applied first, then b.
	// Yaw turns about Z, pitch about X, roll about Y; RotationYawPitchRoll applies roll, then pitch, then yaw.
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public struct RHQuaternion
	{
		private float m_fX, m_fY, m_fZ, m_fW;

		public RHQuaternion(float x, float y, float z, float w)
		{
			m_fX = x; m_fY = y; m_fZ = z; m_fW = w;
		}

		public float X { get { return m_fX; } set { m_fX = value; } }
		public float Y { get { return m_fY; } set { m_fY = value; } }
		public float Z { get { return m_fZ; } set { m_fZ = value; } }
		public float W { get { return m_fW; } set { m_fW = value; } }

		public static RHQuaternion Identity
		{
			get { return new RHQuaternion(0, 0, 0, 1); }
		}

		public static RHQuaternion RotationAxis(Vector3 vAxis, float fAngle)
		{
			vAxis.Normalize();
			float s = (float)Math.Sin(fAngle / 2);
			return new RHQuaternion(vAxis.X * s, vAxis.Y * s, vAxis.Z * s, (float)Math.Cos(fAngle / 2));
		}

		public static RHQuaternion RotationZ(float fAngle)
		{
			return RotationAxis(new Vector3(0, 0, 1), fAngle);
		}

		public static RHQuaternion RotationYawPitchRoll(float fYaw, float fPitch, float fRoll)
		{
			return Multiply(Multiply(RotationAxis(new Vector3(0, 1, 0), fRoll), RotationAxis(new Vector3(1, 0, 0), fPitch)), RotationAxis(new Vector3(0, 0, 1), fYaw));
		}

		// The rotation part of the matrix (row-vector convention) as a quaternion.
		public static RHQuaternion RotationMatrix(RHMatrix m)
		{
			// r[i,j] is the column-vector matrix, the transpose of m.
			float r00 = m.M11, r01 = m.M21, r02 = m.M31;
			float r10 = m.M12, r11 = m.M22, r12 = m.M32;
			float r20 = m.M13, r21 = m.M23, r22 = m.M33;
			float fTrace = r00 + r11 + r22;
			RHQuaternion q;
			if (fTrace > 0)
			{
				float s = (float)Math.Sqrt(fTrace + 1) * 2;
				q = new RHQuaternion((r21 - r12) / s, (r02 - r20) / s, (r10 - r01) / s, s / 4);
			}
			else if (r00 > r11 && r00 > r22)
			{
				float s = (float)Math.Sqrt(1 + r00 - r11 - r22) * 2;
				q = new RHQuaternion(s / 4, (r01 + r10) / s, (r02 + r20) / s, (r21 - r12) / s);
			}
			else if (r11 > r22)
			{
				float s = (float)Math.Sqrt(1 + r11 - r00 - r22) * 2;
				q = new RHQuaternion((r01 + r10) / s, s / 4, (r12 + r21) / s, (r02 - r20) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1 + r22 - r00 - r11) * 2;
				q = new RHQuaternion((r02 + r20) / s, (r12 + r21) / s, s / 4, (r10 - r01) / s);
			}
			q.Normalize();
			return q;
		}

		// a applied first, then b (the Hamilton product b * a).
		public static RHQuaternion Multiply(RHQuaternion a, RHQuaternion b)
		{
			return new RHQuaternion(
				b.m_fW * a.m_fX + b.m_fX * a.m_fW + b.m_fY * a.m_fZ - b.m_fZ * a.m_fY,
				b.m_fW * a.m_fY - b.m_fX * a.m_fZ + b.m_fY * a.m_fW + b.m_fZ * a.m_fX,
				b.m_fW * a.m_fZ + b.m_fX * a.m_fY - b.m_fY * a.m_fX + b.m_fZ * a.m_fW,
				b.m_fW * a.m_fW - b.m_fX * a.m_fX - b.m_fY * a.m_fY - b.m_fZ * a.m_fZ);
		}

		public static void ToAxisAngle(RHQuaternion q, ref Vector3 vAxis, ref float fAngle)
		{
			q.Normalize();
			float w = Math.Max(-1f, Math.Min(1f, q.m_fW));
			fAngle = 2 * (float)Math.Acos(w);
			float s = (float)Math.Sqrt(1 - w * w);
			if (s < 1e-6f)
				vAxis = new Vector3(0, 0, 1);
			else
				vAxis = new Vector3(q.m_fX / s, q.m_fY / s, q.m_fZ / s);
		}

		public void Multiply(RHQuaternion q)
		{
			this = Multiply(this, q);
		}

		public void RotateAxis(Vector3 vAxis, float fAngle)
		{
			this = RotationAxis(vAxis, fAngle);
		}

		public void RotateZ(float fAngle)
		{
			this = RotationZ(fAngle);
		}

		public void RotateYawPitchRoll(float fYaw, float fPitch, float fRoll)
		{
			this = RotationYawPitchRoll(fYaw, fPitch, fRoll);
		}

		public void Normalize()
		{
			float f = (float)Math.Sqrt(m_fX * m_fX + m_fY * m_fY + m_fZ * m_fZ + m_fW * m_fW);
			if (f != 0)
			{
				m_fX /= f; m_fY /= f; m_fZ /= f; m_fW /= f;
			}
		}

		public void Invert()
		{
			float f = m_fX * m_fX + m_fY * m_fY + m_fZ * m_fZ + m_fW * m_fW;
			if (f != 0)
			{
				m_fX = -m_fX / f; m_fY = -m_fY / f; m_fZ = -m_fZ / f; m_fW = m_fW / f;
			}
		}

		public void GetYawPitchRoll(out float fYaw, out float fPitch, out float fRoll)
		{
			RHMatrix m = RHMatrix.RotationQuaternion(this);
			// Column-vector terms: pitch = asin(r21), yaw = atan2(-r01, r11), roll = atan2(-r20, r22).
			fPitch = (float)Math.Asin(Math.Max(-1f, Math.Min(1f, m.M23)));
			fYaw = (float)Math.Atan2(-m.M21, m.M22);
			fRoll = (float)Math.Atan2(-m.M13, m.M33);
		}

		public Vector3 TransformCoordinate(Vector3 v)
		{
			return RHMatrix.RotationQuaternion(this).TransformCoordinate(v);
		}

		public static bool operator ==(RHQuaternion a, RHQuaternion b)
		{
			return a.m_fX == b.m_fX && a.m_fY == b.m_fY && a.m_fZ == b.m_fZ && a.m_fW == b.m_fW;
		}

		public static bool operator !=(RHQuaternion a, RHQuaternion b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is RHQuaternion && (RHQuaternion)o == this;
		}

		public override int GetHashCode()
		{
			return m_fX.GetHashCode() ^ (m_fY.GetHashCode() << 5) ^ (m_fZ.GetHashCode() << 10) ^ (m_fW.GetHashCode() << 15);
		}

		public override string ToString()
		{
			return "X: " + m_fX + " Y: " + m_fY + " Z: " + m_fZ + " W: " + m_fW;
		}
	}
}
