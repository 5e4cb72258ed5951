// OEIShared.OEIMath events, BoundingBox3, MathUtils: working replacement of the maker's shared library
using System;
using Microsoft.DirectX;

namespace OEIShared.OEIMath
{
	public delegate void PositionChangedHandler(object oSender, PositionChangedEventArgs cArgs);
	public delegate void OrientationChangedHandler(object oSender, OrientationChangedEventArgs cArgs);

	public class PositionChangedEventArgs : EventArgs
	{
		private Vector3 m_vOldPosition;
		private Vector3 m_vNewPosition;
		private bool m_bSnapToWalkmesh;

		public PositionChangedEventArgs(Vector3 vOldPosition, Vector3 vNewPosition, bool bSnapToWalkmesh)
		{
			m_vOldPosition = vOldPosition;
			m_vNewPosition = vNewPosition;
			m_bSnapToWalkmesh = bSnapToWalkmesh;
		}

		public Vector3 OldPosition { get { return m_vOldPosition; } }
		public Vector3 NewPosition { get { return m_vNewPosition; } }
		public bool SnapToWalkmesh { get { return m_bSnapToWalkmesh; } }
	}

	public class OrientationChangedEventArgs : EventArgs
	{
		private RHQuaternion m_qOldOrientation;
		private RHQuaternion m_qNewOrientation;

		public OrientationChangedEventArgs(RHQuaternion qOldOrientation, RHQuaternion qNewOrientation)
		{
			m_qOldOrientation = qOldOrientation;
			m_qNewOrientation = qNewOrientation;
		}

		public RHQuaternion OldOrientation { get { return m_qOldOrientation; } }
		public RHQuaternion NewOrientation { get { return m_qNewOrientation; } }
	}

	[Serializable]
	public struct BoundingBox3
	{
		private Vector3 m_vMin;
		private Vector3 m_vMax;

		public BoundingBox3(Vector3 vMin, Vector3 vMax)
		{
			m_vMin = vMin;
			m_vMax = vMax;
		}

		public Vector3 Min { get { return m_vMin; } set { m_vMin = value; } }
		public Vector3 Max { get { return m_vMax; } set { m_vMax = value; } }

		public void ExpandToInclude(Vector3 v)
		{
			m_vMin = new Vector3(Math.Min(m_vMin.X, v.X), Math.Min(m_vMin.Y, v.Y), Math.Min(m_vMin.Z, v.Z));
			m_vMax = new Vector3(Math.Max(m_vMax.X, v.X), Math.Max(m_vMax.Y, v.Y), Math.Max(m_vMax.Z, v.Z));
		}

		public bool Contains(Vector3 v)
		{
			return v.X >= m_vMin.X && v.Y >= m_vMin.Y && v.Z >= m_vMin.Z && v.X <= m_vMax.X && v.Y <= m_vMax.Y && v.Z <= m_vMax.Z;
		}
	}

	public static class MathUtils
	{
		public static Vector3 NormalizeVector3(Vector3 v)
		{
			return Vector3.Normalize(v);
		}
	}
}
