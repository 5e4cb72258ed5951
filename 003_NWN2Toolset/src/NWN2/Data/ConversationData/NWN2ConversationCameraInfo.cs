/*
 * Holds a conversation camera override: a mode, a static camera tag, a shot type, a movement type,
 * two offset vectors and an orientation quaternion. CreateFromStruct and SaveToStruct map these
 * values to and from GFF fields under the same fixed labels. Every property setter calls the
 * OnChanged delegate after storing the value, so a listening editor can refresh. ToString builds a
 * one-line summary from the mode and uses description attributes for the shot type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using OEIShared.OEIMath;

using OEIShared.UI;

using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.Data.ConversationData
{
	/// <summary>
	/// ExpandableObjectConverter lets a property grid expand this object into its properties, with
	/// ToString as the collapsed text.
	/// </summary>
	[Serializable, TypeConverter( typeof(System.ComponentModel.ExpandableObjectConverter) )]
	public class NWN2ConversationCameraInfo
	{
		public NWN2ConversationCameraInfo()
		{
		}

		/// <summary>
		/// Example: with mode StaticCamera and StaticCamera set to "cam1", the text is "Using
		/// Static Camera 'cam1' with Cameratype:" followed by the movement enum's name. A mode
		/// outside the three listed cases throws.
		/// </summary>
		public override string ToString()
		{
			switch( mOverrideMode )
			{
				case NWN2ConversationCameraOverrideMode.None:
					return "No Override";

				case NWN2ConversationCameraOverrideMode.StaticCamera:
					return "Using Static Camera '" + mStaticCamera + "' with Cameratype:" + mMovementType;

				case NWN2ConversationCameraOverrideMode.UserDefined:
					return "Using " + GetDescription( mShotType ) + " with Cameratype:" + mMovementType;

				default:
					throw new Exception( "Wrong Mode for CameraOverride" );
			}
		}

		public static NWN2ConversationCameraInfo CreateFromStruct( GFFStruct cStruct )
		{
			NWN2ConversationCameraInfo cameraInfo = new NWN2ConversationCameraInfo();

			// Each integer read passes 0 as the fallback. Enum casts accept any stored integer,
			// even one without a matching member.
			cameraInfo.mOverrideMode = (NWN2ConversationCameraOverrideMode)cStruct.GetIntSafe("CameraOverride", 0);
			cameraInfo.mStaticCamera = cStruct.GetStringSafe("StaticCamera");
			cameraInfo.mShotType = (NWN2ConversationCameraShotType)cStruct.GetIntSafe("CameraAnimation", 0);
			cameraInfo.mMovementType = (NWN2ConversationCameraMovementType)cStruct.GetIntSafe("CameraMovement", 0);
			cameraInfo.mLocation1 = GFFStruct.GetVector3( cStruct.GetStructSafe("Location1"), "X", "Y", "Z");
			cameraInfo.mLocation2 = GFFStruct.GetVector3( cStruct.GetStructSafe("Location2"), "X", "Y", "Z" );
			cameraInfo.mLocation3 = GFFStruct.GetQuaternion( cStruct.GetStructSafe("Location3") );

			//Fix for old User Defined Camera time
			if (cameraInfo.mOverrideMode > NWN2ConversationCameraOverrideMode.StaticCamera)
			{
				cameraInfo.mOverrideMode = NWN2ConversationCameraOverrideMode.UserDefined;
			}

			return cameraInfo;
		}

		public GFFStruct SaveToStruct()
		{
			GFFStruct cStruct = new GFFStruct();

			// These labels must stay identical to those read in CreateFromStruct, or saved values
			// will not load back. Enums are stored as plain ints.
			cStruct.Fields.Add(GFFField.CreateGFFField("CameraOverride", (int) mOverrideMode));
			cStruct.Fields.Add(GFFField.CreateGFFField("StaticCamera", mStaticCamera));
			cStruct.Fields.Add(GFFField.CreateGFFField("CameraAnimation", (int)mShotType));
			cStruct.Fields.Add(GFFField.CreateGFFField("CameraMovement", (int)mMovementType));
			cStruct.Fields.Add(GFFField.CreateGFFField("Location1", GFFStruct.SaveVector3(mLocation1, "X", "Y", "Z")));
			cStruct.Fields.Add(GFFField.CreateGFFField("Location2", GFFStruct.SaveVector3(mLocation2, "X", "Y", "Z")));
			cStruct.Fields.Add(GFFField.CreateGFFField("Location3", GFFStruct.SaveQuaternion(mLocation3)));

			return cStruct;
		}

		public delegate void OnChangeEventHandler();

		/// <summary>
		/// NonSerialized keeps handlers out of binary serialization, and Browsable(false) hides the
		/// delegate from the property grid.
		/// </summary>
		[NonSerialized, Browsable( false )]
		public OnChangeEventHandler OnChanged;

		private NWN2ConversationCameraOverrideMode mOverrideMode;
		public NWN2ConversationCameraOverrideMode Mode
		{
			get
			{
				return mOverrideMode;
			}
			set
			{
				mOverrideMode = value;
				if (OnChanged != null) OnChanged();
			}
		}

		/// <summary>
		/// Starts as an empty string so ToString and SaveToStruct get text even when no tag is
		/// chosen.
		/// </summary>
		private string mStaticCamera = "";
		[OEITagEditFilter(NWN2ObjectType.StaticCamera), System.ComponentModel.Editor(typeof(OEITagUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string StaticCamera
		{
			get
			{
				return mStaticCamera;
			}
			set
			{
				mStaticCamera = value;
				if (OnChanged != null) OnChanged();
			}
		}

		private NWN2ConversationCameraShotType mShotType;
		public NWN2ConversationCameraShotType ShotType
		{
			get
			{
				return mShotType;
			}
			set
			{
				mShotType = value;
				if (OnChanged != null) OnChanged();
			}
		}

		private NWN2ConversationCameraMovementType mMovementType;
		public NWN2ConversationCameraMovementType MovementType
		{
			get
			{
				return mMovementType;
			}
			set
			{
				mMovementType = value;
				if (OnChanged != null) OnChanged();
			}
		}

		private Vector3 mLocation1 = new Vector3();
		/// <summary>
		/// Hidden from the property grid; code can still set it, and doing so calls OnChanged.
		/// </summary>
		[TypeConverter(typeof(OEIShared.Utils.Vector3TypeConverter)), Browsable(false)]
		public Vector3 Offset1
		{
			get
			{
				return mLocation1;
			}
			set
			{
				mLocation1 = value;
				if (OnChanged != null) OnChanged();
			}
		}

		private Vector3 mLocation2 = new Vector3();
		[TypeConverter(typeof(OEIShared.Utils.Vector3TypeConverter)), Browsable(false)]
		public Vector3 Offset2
		{
			get
			{
				return mLocation2;
			}
			set
			{
				mLocation2 = value;
				if (OnChanged != null) OnChanged();
			}
		}

		/// <summary>
		/// Defaults to the identity rotation until a value is loaded or assigned.
		/// </summary>
		private RHQuaternion mLocation3 = RHQuaternion.Identity;
		/// <summary>
		/// Read-only in the property grid only; the setter still works from code.
		/// </summary>
		[ReadOnly(true)]
		public RHQuaternion Orientation
		{
			get
			{
				return mLocation3;
			}
			set
			{
				mLocation3 = value;
				if (OnChanged != null) OnChanged();
			}
		}

		/// <summary>
		/// Looks up the enum field named by value.ToString() and returns its first
		/// DescriptionAttribute text, or that name when none exists. value must be a single defined
		/// member, or GetField finds no field.
		/// </summary>
		public static string GetDescription(Enum value)
		{
			System.Reflection.FieldInfo field = value.GetType().GetField(value.ToString());
			System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])field.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
			return attributes.Length > 0 ? attributes[0].Description : value.ToString();
		}
	}
}
