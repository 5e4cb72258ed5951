/*
 * Holds a situated object's placement state (position, orientation and three flag bytes) and
 * converts it to and from GFF struct fields. Save and load mirror each other: the caller supplies
 * the position field names and chooses whether facing is stored as a 2D direction
 * (OrientationX/OrientationY) or a single Bearing angle, so both sides must make the same choice.
 */
using System;

using Microsoft.DirectX;

using OEIShared.IO.GFF;
using OEIShared.OEIMath;

namespace NWN2Toolset.NWN2.Data.Templates
{
	/// <summary>
	/// This class encapsulates the properties of a NWN2SituatedInstance that are likely to be instanced.
	/// It is meant to be used independently for instancing during placement, and as a contained member
	/// of NWN2SituatedData for the NWN2SituatedInstance class.
	/// </summary>
    [Serializable]
	public class NWN2SituatedInstanceData
	{
		public Vector3 Position = Vector3.Empty;
		public RHQuaternion Orientation = RHQuaternion.Identity;
		public bool HeightLock;
		public bool PositionLock;
		public bool Stackable;

		public NWN2SituatedInstanceData()
		{
		}

		public void SaveIntoGFFStruct( GFFStruct cStruct, bool bIsBlueprint, string sXName, string sYName, string sZName, bool bAsBearing )
		{
			if( !bAsBearing )
			{
				// The facing is the local +Y axis rotated by Orientation. Only X and Y are
				// written, so any tilt out of the ground plane is lost.
				Vector3 vDirection = new Vector3( 0.0f, 1.0f, 0.0f );
				RHMatrix matRot = RHMatrix.RotationQuaternion( Orientation );
				vDirection = matRot.TransformCoordinate( vDirection );
				vDirection = MathUtils.NormalizeVector3( vDirection );
				cStruct.Fields.Add( GFFField.CreateGFFField( "OrientationX", (object)vDirection.X ) );
				cStruct.Fields.Add( GFFField.CreateGFFField( "OrientationY", (object)vDirection.Y ) );
			}
			else
			{
				Vector3 vDirection = new Vector3( 0.0f, 1.0f, 0.0f );
				RHMatrix matRot = RHMatrix.RotationQuaternion( Orientation );
				vDirection = matRot.TransformCoordinate( vDirection );
				vDirection = MathUtils.NormalizeVector3( vDirection );
				// Atan2 measures the angle from +X, and subtracting a quarter turn measures it
				// from +Y instead. For example, facing +X gives 0 - pi/2 = -pi/2.
				float fFacingAngle = (float)System.Math.Atan2( vDirection.Y, vDirection.X ) - (float)Math.PI / 2.0f;
				// These loops wrap the angle into [-pi, pi]. Facing -Y gives -pi/2 - pi/2 = -pi,
				// which is kept as is.
				while( fFacingAngle > (float)Math.PI )
					fFacingAngle -= 2.0f * (float)Math.PI;
				while( fFacingAngle < -(float)Math.PI )
					fFacingAngle += 2.0f * (float)Math.PI;

				cStruct.Fields.Add( GFFField.CreateGFFField( "Bearing", (object)fFacingAngle ) );
			}
			cStruct.Fields.Add( GFFField.CreateGFFField( sXName, (object)Position.X ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( sYName, (object)Position.Y ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( sZName, (object)Position.Z ) );
			// HeightLock is written under "PositionLock" and PositionLock under "OEILockCamPos".
			// The load method reads the same pairing.
			cStruct.Fields.Add( GFFField.CreateGFFField( "PositionLock", (object)(byte)(HeightLock ? 1 : 0) ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( "OEILockCamPos", (object)(byte)(PositionLock ? 1 : 0) ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( "OEIStackable", (object)(byte)(Stackable ? 1 : 0 ) ) );
		}

		public void LoadFromGFFStruct( GFFStruct cStruct, bool bIsBlueprint, string sXName, string sYName, string sZName, bool bAsBearing )
		{
			// Missing fields fall back to zero, and each flag is true only when its stored byte is
			// exactly 1.
			Position.X = cStruct.GetFloatSafe( sXName, 0.0f );
			Position.Y = cStruct.GetFloatSafe( sYName, 0.0f );
			Position.Z = cStruct.GetFloatSafe( sZName, 0.0f );
			HeightLock = cStruct.GetByteSafe( "PositionLock", (byte)0 ) == 1;
			PositionLock = cStruct.GetByteSafe( "OEILockCamPos", (byte)0 ) == 1;
			Stackable = cStruct.GetByteSafe( "OEIStackable", (byte)0 ) == 1;

			if( !bAsBearing )
			{
				Vector3 vDirection = Vector3.Empty;
				vDirection.X = cStruct.GetFloatSafe( "OrientationX", 0.0f );
				// Y defaults to 1 so that a struct without orientation still gives a unit vector
				// that can be normalized.
				vDirection.Y = cStruct.GetFloatSafe( "OrientationY", 1.0f );
				vDirection = MathUtils.NormalizeVector3( vDirection );
				vDirection = RHMatrix.RotationZ( (float)Math.PI / 2.0f ).TransformCoordinate( vDirection );
				// The stored direction is rebuilt as a rotation about Z only, using the negated
				// Atan2 angle.
				Orientation = RHQuaternion.RotationAxis( new Vector3( 0.0f, 0.0f, 1.0f ), -(float)System.Math.Atan2( vDirection.Y, vDirection.X ) );
				Orientation.Normalize();
			}
			else
			{
				float fFacingAngle = cStruct.GetFloatSafe( "Bearing", 0.0f );

				// The bearing is negated, like the angle in the vector path. A missing Bearing
				// gives zero rotation.
				Orientation = RHQuaternion.RotationAxis( new Vector3( 0.0f, 0.0f, 1.0f ), -fFacingAngle );
			}
		}
	}
}
