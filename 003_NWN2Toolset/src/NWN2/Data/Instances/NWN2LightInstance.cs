/*
 * Represents a light placed in an area. It inherits the light template's data and adds instance
 * data (template reference, comment, area, object ID) and situated data (position, orientation,
 * lock flags). Setters for position, orientation and the lock flags notify two channels: a
 * per-instance delegate held in a non-serialized field, and a static delegate shared by all light
 * instances. Position writes respect the locks. Save and load run the template data first, then
 * the instance data, then the situated data, all against one GFF struct. Static helpers build an
 * instance from a blueprint and write a new blueprint resource from an instance.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.UI;
using OEIShared.IO.TwoDA;

using Microsoft.DirectX;

using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.Helper;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Groups;

namespace NWN2Toolset.NWN2.Data.Instances
{
	// *******************************************************************
	[Serializable]
	public class NWN2LightInstance : NWN2LightTemplate, INWN2Instance, INWN2Template, INWN2SituatedInstance, INWN2Exportable
	{
		// =======================================================================
		[NonSerialized]
		private OEIShared.OEIMath.PositionChangedHandler InstancePositionChangedHandler;
		/// <summary>
		/// Assigning this property replaces any previous handler instead of adding to it. The
		/// backing field is NonSerialized, so it is null after deserialization until it is set
		/// again.
		/// </summary>
		[Browsable(false)]
		public OEIShared.OEIMath.PositionChangedHandler InstancePositionChanged
		{
			set
			{
				InstancePositionChangedHandler = value;
			}
			get
			{
				return InstancePositionChangedHandler;
			}
		}
		
		[NonSerialized]
		private OEIShared.OEIMath.OrientationChangedHandler InstanceOrientationChangedHandler;
		[Browsable(false)]
		public OEIShared.OEIMath.OrientationChangedHandler InstanceOrientationChanged
		{
			set
			{
				InstanceOrientationChangedHandler = value;
			}
			get
			{
				return InstanceOrientationChangedHandler;
			}
		}

		[NonSerialized]
		private LockPropertiesChangedHandler InstanceLockPropertiesChangedHandler;
		[Browsable(false)]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			set
			{
				InstanceLockPropertiesChangedHandler = value;
			}
			get
			{
				return InstanceLockPropertiesChangedHandler;
			}
		}

		/// <summary>
		/// These static delegates are shared by every light instance. The add and remove accessors
		/// lock on the type so that concurrent subscriptions do not overwrite each other's combined
		/// delegate.
		/// </summary>
		private static OEIShared.OEIMath.PositionChangedHandler SPositionChangedHandler;
		public static event OEIShared.OEIMath.PositionChangedHandler StaticPositionChanged
		{
			add
			{
				lock ( typeof(NWN2LightInstance) )
				{
					SPositionChangedHandler += value;
				}
			}
			remove
			{
				lock ( typeof(NWN2LightInstance) )
				{
					SPositionChangedHandler -= value;
				}
			}
		}
		
		private static OEIShared.OEIMath.OrientationChangedHandler SOrientationChangedHandler;
		public static event OEIShared.OEIMath.OrientationChangedHandler StaticOrientationChanged
		{
			add
			{
				lock ( typeof(NWN2LightInstance) )
				{
					SOrientationChangedHandler += value;
				}
			}
			remove
			{
				lock ( typeof(NWN2LightInstance) )
				{
					SOrientationChangedHandler -= value;
				}
			}
		}

		private static LockPropertiesChangedHandler SLockPropertiesChangedHandler;
		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged
		{
			add
			{
				lock ( typeof(NWN2LightInstance) )
				{
					SLockPropertiesChangedHandler += value;
				}
			}
			remove
			{
				lock ( typeof(NWN2LightInstance) )
				{
					SLockPropertiesChangedHandler -= value;
				}
			}
		}

		/// <summary>
		/// These instance properties read and overwrite the static delegates directly without
		/// taking the lock. Setting one replaces the subscribers for all light instances.
		/// </summary>
		[Browsable(false)]
		public OEIShared.OEIMath.PositionChangedHandler StaticPositionChangedHandler
		{
			set
			{
				SPositionChangedHandler = value;
			}
			get
			{
				return SPositionChangedHandler;
			}
		}

		[Browsable(false)]
		public OEIShared.OEIMath.OrientationChangedHandler StaticOrientationChangedHandler
		{
			set
			{
				SOrientationChangedHandler = value;
			}
			get
			{
				return SOrientationChangedHandler;
			}
		}

		[Browsable(false)]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			set
			{
				SLockPropertiesChangedHandler = value;
			}
			get
			{
				return SLockPropertiesChangedHandler;
			}
		}

		// -----------------------------------------------------------------------
		[NonSerialized]
		[Browsable(false)]
		private NWN2Group LightGroup = null;

		// -------------------------------------------------------------------------
		[Browsable(false)]
		public NWN2Group Group
		{
			get
			{
				return LightGroup;
			}
			set
			{
				LightGroup = value;
			}
		}

		// -------------------------------------------------------------------------
		[OEIShared.Utils.ResourceEntry("ULT")]
		[OEILocalization.OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Template" )]
		public OEIShared.IO.IResourceEntry Template
		{
			set
			{
				Instance.Template = value;
			}
			get
			{
				return Instance.Template;
			}
		}

		// -------------------------------------------------------------------------
		[OEILocalization.OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Comment" )]
		public string Comment
		{
			set
			{
				Instance.Comment = value; 
			}
			get
			{
				return Instance.Comment;
			}
		}

		// -------------------------------------------------------------------------
		[Browsable(false)]
		public GFFStruct DebugStruct
		{
			set
			{
				Instance.DebugStruct = value;
			}
			get
			{
				return Instance.DebugStruct;
			}
		}

		// -------------------------------------------------------------------------
		[Browsable(false)]
		public NWN2GameArea Area
		{
			set
			{
				Instance.Area = value;
			}
			get
			{
				return Instance.Area;
			}
		}

		[Browsable(false)]
		public Guid ObjectID
		{
			set
			{
				Instance.ObjectID = value;
			}
			get
			{
				return Instance.ObjectID;
			}
		}

		/// <summary>
		/// These two objects hold the data that the forwarding properties above and the situated
		/// properties below read and write. Each light gets its own pair at construction.
		/// </summary>
		private NWN2InstanceData Instance = new NWN2InstanceData();
		private NWN2SituatedInstanceData SituatedInstance = new NWN2SituatedInstanceData();

		public ArrayList GetDifferencesFromBlueprint( INWN2Blueprint cBlueprint )
		{
			ArrayList aDifferences = new ArrayList();

			NWN2LightBlueprint cBasedOn = cBlueprint as NWN2LightBlueprint;
			// Any blueprint that is not a light blueprint yields an empty list, meaning no
			// differences are reported.
			if ( cBasedOn == null )
			{
				return aDifferences;
			}

			// The object data and then the raw data are compared by reflection against the
			// blueprint's. Each mismatch is appended to the same list.
			CommonUtils.ReflectionPropertyEquals(m_objectData, cBasedOn.m_objectData, ref aDifferences );
			CommonUtils.ReflectionPropertyEquals(m_rawData, cBasedOn.m_rawData, ref aDifferences );
			return aDifferences;
		}

		// -------------------------------------------------------------------------
		[OEILocalization.OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_HeightLock" )]
		public bool HeightLock 
		{
			set
			{
				// The flag is stored first, then the full triple (height, position, stackable)
				// goes to the per-instance handler and then to the static handler. The
				// PositionLock and Stackable setters repeat this pattern.
				SituatedInstance.HeightLock = value;

				if ( InstanceLockPropertiesChanged != null )
				{
					InstanceLockPropertiesChanged( this, SituatedInstance.HeightLock, SituatedInstance.PositionLock, SituatedInstance.Stackable );
				}
				if ( SLockPropertiesChangedHandler != null )
				{
					SLockPropertiesChangedHandler( this, SituatedInstance.HeightLock, SituatedInstance.PositionLock, SituatedInstance.Stackable );
				}
			}
			get
			{
				return SituatedInstance.HeightLock;
			}
		}

		// -------------------------------------------------------------------------
		[OEILocalization.OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionLock" )]
		public bool PositionLock 
		{
			set
			{
				SituatedInstance.PositionLock = value;

				if ( InstanceLockPropertiesChanged != null )
				{
					InstanceLockPropertiesChanged( this, SituatedInstance.HeightLock, SituatedInstance.PositionLock, SituatedInstance.Stackable );
				}
				if ( SLockPropertiesChangedHandler != null )
				{
					SLockPropertiesChangedHandler( this, SituatedInstance.HeightLock, SituatedInstance.PositionLock, SituatedInstance.Stackable );
				}
			}
			get
			{
				return SituatedInstance.PositionLock;
			}
		}

		// -------------------------------------------------------------------------
		[Browsable(false)]
		public bool Stackable
		{
			set
			{
				SituatedInstance.Stackable = value;

				if ( InstanceLockPropertiesChanged != null )
				{
					InstanceLockPropertiesChanged( this, SituatedInstance.HeightLock, SituatedInstance.PositionLock, SituatedInstance.Stackable );
				}
				if ( SLockPropertiesChangedHandler != null )
				{
					SLockPropertiesChangedHandler( this, SituatedInstance.HeightLock, SituatedInstance.PositionLock, SituatedInstance.Stackable );
				}
			}
			get
			{
				return SituatedInstance.Stackable;
			}
		}

		// -------------------------------------------------------------------------
		[Browsable(false)]
		[TypeConverter( typeof( Vector3TypeConverter ) )]
		public Vector3 Position
		{
			set
			{
                // With the position locked, the write is silently ignored and neither event is
                // raised.
                if (PositionLock)
                {
                    return;
				}

                // The old position is captured before assignment so that its Z can be restored
                // under a height lock and both old and new positions can be reported.
                Vector3 vOriginalPosition = SituatedInstance.Position;

				SituatedInstance.Position = value;
				if ( HeightLock == true )
				{
					// Example: old position (1,2,3) and new value (4,5,6) with height locked
					// stores (4,5,3).
					SituatedInstance.Position.Z = vOriginalPosition.Z;
				}
				if ( InstancePositionChanged != null )
				{
					// The last event argument is true only when height is unlocked. The
					// per-instance handler runs before the static one.
					InstancePositionChanged( this, new OEIShared.OEIMath.PositionChangedEventArgs( vOriginalPosition, 
																								   SituatedInstance.Position,
																								   !HeightLock ) );
				}
				if ( SPositionChangedHandler != null )
				{
					SPositionChangedHandler( this, new OEIShared.OEIMath.PositionChangedEventArgs( vOriginalPosition, 
																								   SituatedInstance.Position,
																								   !HeightLock ) );
				}
			}
			get
			{
				return SituatedInstance.Position;
			}
		}

		// -------------------------------------------------------------------------
		[OEILocalization.OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionNoSnap" )]
		[TypeConverter( typeof( Vector3TypeConverter ) )]
		public Vector3 PositionNoSnap
		{
			set
			{
                if (PositionLock)
                {
                    return;
				}

                Vector3 vOriginalPosition = SituatedInstance.Position;

				SituatedInstance.Position = value;
				if ( HeightLock == true )
				{
					SituatedInstance.Position.Z = vOriginalPosition.Z;
				}
				if ( InstancePositionChanged != null )
				{
					// This follows the Position setter, except that the last event argument is
					// always false, whatever the height lock is.
					InstancePositionChanged( this, new OEIShared.OEIMath.PositionChangedEventArgs( vOriginalPosition, 
																								   SituatedInstance.Position,
																								   false ) );
				}
				if ( SPositionChangedHandler != null )
				{
					SPositionChangedHandler( this, new OEIShared.OEIMath.PositionChangedEventArgs( vOriginalPosition, 
																								   SituatedInstance.Position,
																								   false ) );
				}
			}
			get
			{
				return SituatedInstance.Position;
			}
		}

		// -------------------------------------------------------------------------
		[ReadOnly(true)]
		public OEIShared.OEIMath.RHQuaternion Orientation
		{
			set
			{
				// Orientation has no lock check, so every assignment stores the new value and
				// raises both events with the old and new quaternions.
				OEIShared.OEIMath.RHQuaternion qOriginalOrientation = SituatedInstance.Orientation;

				SituatedInstance.Orientation = value;

				if ( InstanceOrientationChanged != null )
				{
					InstanceOrientationChanged( this, new OEIShared.OEIMath.OrientationChangedEventArgs( qOriginalOrientation, 
																									 	SituatedInstance.Orientation ) );
				}
				if ( SOrientationChangedHandler != null )
				{
					SOrientationChangedHandler( this, new OEIShared.OEIMath.OrientationChangedEventArgs( qOriginalOrientation, 
																										SituatedInstance.Orientation ) );
				}
			}
			get
			{
				return SituatedInstance.Orientation;
			}
		}

		// -------------------------------------------------------------------------
		[OEILocalization.OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading" )]
		public float Heading
		{
			set
			{
				// Degrees are turned into radians (0.017453292 is pi/180) and applied as a
				// rotation about +Z through the Orientation setter, so the events fire. For
				// example, 90 becomes about 1.5708 radians.
				Orientation = OEIShared.OEIMath.RHQuaternion.RotationAxis( new Vector3( 0.0f, 0.0f, 1.0f ),
											value * 0.017453292f );
			}
			get
			{
                Vector3 vAxis = Vector3.Empty;
				float fAngle = 0;

				// The getter splits the quaternion into an axis and an angle. An axis pointing
				// down Z flips the angle's sign, and the result is turned into degrees (57.295776
				// is 180/pi). For example, 1.5708 about (0,0,-1) reads as about -90.
				OEIShared.OEIMath.RHQuaternion.ToAxisAngle( SituatedInstance.Orientation,
															ref vAxis, 
															ref fAngle );
				if ( vAxis.Z < 0.0f )
				{
					fAngle = -fAngle;
				}
				return fAngle * 57.295776f;
			}
		}

		/// <summary>
		/// This writes straight into the situated data, skipping both lock checks and both events.
		/// </summary>
		public void SyncPosition( Vector3 cPosition )
		{
			SituatedInstance.Position = cPosition;
		}

		// -------------------------------------------------------------------------
		public OEIShared.IO.ResourceEntryCollection GetResourcesToExport()
		{
			// The base template's export list is merged into a fresh collection.
			// GetResourcesToVersionControl below returns this same result.
			OEIShared.IO.ResourceEntryCollection cResources = new OEIShared.IO.ResourceEntryCollection();
			cResources.Merge( base.GetResourcesToExport() );
			return cResources;
		}

		public OEIShared.IO.ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}

		// -------------------------------------------------------------------------
		public OEIShared.IO.ResourceEntryCollection GetResourceDependencies()
		{
			// The base template's dependency list is merged into a fresh collection.
			OEIShared.IO.ResourceEntryCollection cResources = new OEIShared.IO.ResourceEntryCollection();
			cResources.Merge( base.GetResourceDependencies() );
			return cResources;
		}

		[Browsable(false)]
		public string VersionControlName
		{
			get
			{
				return Name;
			}
		}

		// -------------------------------------------------------------------------
		override public void SaveEverythingIntoGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			// Template fields are written first, then instance fields, then situated fields under
			// the GFF X, Y and Z names. Loading reads in the same order.
			base.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);

			Instance.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);

			SituatedInstance.SaveIntoGFFStruct(	cStruct,
												bIsBlueprint,
										        GFF.X,
												GFF.Y,
												GFF.Z,
											    false);
		}

		// -------------------------------------------------------------------------
		override public void LoadEverythingFromGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			base.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint);

			Instance.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint, ResourceType);

			SituatedInstance.LoadFromGFFStruct(	cStruct,
												bIsBlueprint,
												GFF.X,
												GFF.Y,
												GFF.Z,
											    false);

			// With debug structs enabled, the whole loaded struct is kept and exposed through
			// DebugStruct.
			if ( NWN2InstanceData.UseDebugStruct == true )
			{
				Instance.DebugStruct = cStruct;
			}
		}

		// -------------------------------------------------------------------------
		static public new NWN2LightInstance CreateFromBlueprint( NWN2LightBlueprint cBlueprint )
		{
			// The new light copies the blueprint's template data and records the blueprint's
			// resource as its Template, plus its comment. Position and orientation keep their
			// defaults.
			NWN2LightInstance cLight = new NWN2LightInstance();

			cLight.CopyFromTemplate( cBlueprint );
			cLight.Instance.Template = cBlueprint.Resource;
			cLight.Instance.Comment = cBlueprint.Comment;
			return cLight;
		}

		// -------------------------------------------------------------------------
		static public NWN2LightBlueprint CreateBlueprintFromInstance( NWN2LightInstance cInstance, OEIShared.IO.IResourceRepository cRepository, bool bNewName )
		{
			NWN2LightBlueprint cBlueprint = new NWN2LightBlueprint();
			cBlueprint.CopyFromTemplate( cInstance );
			// The instance must have a Template, because its resref is read here and again when
			// the resource name is chosen.
			cBlueprint.TemplateResRef = cInstance.Template.ResRef;
			cBlueprint.Comment = cInstance.Comment;

			// With bNewName set, the repository supplies a temporary resref derived from the
			// template's. Otherwise the blueprint reuses the template's resref.
			OEIShared.Utils.OEIResRef cResRef = bNewName ? cRepository.GetTempResRef(cInstance.Template.ResRef, cBlueprint.ResourceType) : cInstance.Template.ResRef;

			cBlueprint.Resource = cRepository.CreateResource( cResRef, cBlueprint.ResourceType );

			GFFFile cFinalGFFFile = new GFFFile();
			// The GFF header's file type is set to the file extension for the blueprint's resource
			// type.
			cFinalGFFFile.FileHeader.FileType = BWResourceTypes.GetFileExtension( cBlueprint.ResourceType );

			// Saving with bIsBlueprint true writes the blueprint form of the template, instance
			// and situated data.
			cBlueprint.SaveEverythingIntoGFFStruct( cFinalGFFFile.TopLevelStruct, true );

			// The finished GFF is written into the new resource's stream and the resource is
			// released. This happens before the stream is disposed at the end of the using block.
			using (Stream cStream = cBlueprint.Resource.GetStream(true))
			{
				cFinalGFFFile.Save( cStream );
				cBlueprint.Resource.Release();
			}

			return cBlueprint;
		}
	}
}
