// Vector, quaternion, orientation and light helpers of GFFStruct — working replacement of the maker's IO library
using System;
using System.Drawing;
using Microsoft.DirectX;
using OEIShared.OEIMath;
using OEIShared.Utils;

namespace OEIShared.IO.GFF
{
	public partial class GFFStruct
	{
		public static Vector3 GetVector3(GFFStruct cStruct, string sLabelX, string sLabelY, string sLabelZ)
		{
			return new Vector3(cStruct.GetFloatSafe(sLabelX), cStruct.GetFloatSafe(sLabelY), cStruct.GetFloatSafe(sLabelZ));
		}

		public static GFFStruct SaveVector3(Vector3 vValue, string sLabelX, string sLabelY, string sLabelZ)
		{
			GFFStruct cStruct = new GFFStruct();
			cStruct.Fields.Add(GFFField.CreateGFFField(sLabelX, vValue.X));
			cStruct.Fields.Add(GFFField.CreateGFFField(sLabelY, vValue.Y));
			cStruct.Fields.Add(GFFField.CreateGFFField(sLabelZ, vValue.Z));
			return cStruct;
		}

		/// <summary>A quaternion from the fields X, Y, Z and W (identity when W is missing).</summary>
		public static RHQuaternion GetQuaternion(GFFStruct cStruct)
		{
			return new RHQuaternion(cStruct.GetFloatSafe("X"), cStruct.GetFloatSafe("Y"), cStruct.GetFloatSafe("Z"), cStruct.GetFloatSafe("W", 1f));
		}

		public static GFFStruct SaveQuaternion(RHQuaternion qValue)
		{
			GFFStruct cStruct = new GFFStruct();
			cStruct.Fields.Add(GFFField.CreateGFFField("X", qValue.X));
			cStruct.Fields.Add(GFFField.CreateGFFField("Y", qValue.Y));
			cStruct.Fields.Add(GFFField.CreateGFFField("Z", qValue.Z));
			cStruct.Fields.Add(GFFField.CreateGFFField("W", qValue.W));
			return cStruct;
		}

		/// <summary>A turn about Z from a facing direction stored as two floats (facing +X when missing).</summary>
		public static RHQuaternion GetFlatOrientation(GFFStruct cStruct, string sLabelX, string sLabelY)
		{
			float fX = cStruct.GetFloatSafe(sLabelX, 1f);
			float fY = cStruct.GetFloatSafe(sLabelY, 0f);
			return RHQuaternion.RotationZ((float)Math.Atan2(fY, fX));
		}

		/// <summary>Adds to cStruct the direction in which the orientation turns +X, flattened to the ground plane.</summary>
		public static void SaveFlatOrientation(RHQuaternion qValue, GFFStruct cStruct, string sLabelX, string sLabelY)
		{
			Vector3 vFacing = qValue.TransformCoordinate(new Vector3(1f, 0f, 0f));
			float fLength = (float)Math.Sqrt(vFacing.X * vFacing.X + vFacing.Y * vFacing.Y);
			if (fLength == 0f)
				vFacing = new Vector3(1f, 0f, 0f);
			else
				vFacing = new Vector3(vFacing.X / fLength, vFacing.Y / fLength, 0f);
			cStruct.Fields.Add(GFFField.CreateGFFField(sLabelX, vFacing.X));
			cStruct.Fields.Add(GFFField.CreateGFFField(sLabelY, vFacing.Y));
		}
	
		/// <summary>A light's colours (as ARGB ints) and intensity from the fields Diffuse, Specular, Ambient and Intensity.</summary>
		public static LightIntensityPair GetLightIntensityPair(GFFStruct cStruct)
		{
			LightIntensityPair cPair = new LightIntensityPair();
			cPair.DiffuseColor = Color.FromArgb(cStruct.GetIntSafe("Diffuse", Color.White.ToArgb()));
			cPair.SpecularColor = Color.FromArgb(cStruct.GetIntSafe("Specular", Color.White.ToArgb()));
			cPair.AmbientColor = Color.FromArgb(cStruct.GetIntSafe("Ambient", Color.Black.ToArgb()));
			cPair.Intensity = cStruct.GetFloatSafe("Intensity", 1f);
			return cPair;
		}

		public static GFFStruct SaveLightIntensityPair(LightIntensityPair cPair)
		{
			GFFStruct cStruct = new GFFStruct();
			cStruct.Fields.Add(GFFField.CreateGFFField("Diffuse", cPair.DiffuseColor.ToArgb()));
			cStruct.Fields.Add(GFFField.CreateGFFField("Specular", cPair.SpecularColor.ToArgb()));
			cStruct.Fields.Add(GFFField.CreateGFFField("Ambient", cPair.AmbientColor.ToArgb()));
			cStruct.Fields.Add(GFFField.CreateGFFField("Intensity", cPair.Intensity));
			return cStruct;
		}
	}
}
