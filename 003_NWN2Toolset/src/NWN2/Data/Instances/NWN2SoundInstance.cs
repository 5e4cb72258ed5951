/*
 * Represents a sound object placed in a game area. It extends the sound template with
 * per-placement data: the template reference, comment, area and object ID live in m_InstanceData,
 * and position, orientation and lock flags live in m_SituatedData. The setters for position,
 * orientation and lock flags update that data and then notify two listeners in turn: the delegate
 * held by this instance, then the static delegate shared by every sound instance. Saving and
 * loading handle the base template fields first, then the instance data, then the situated data,
 * then the manually-placed flag. Two static factories convert a blueprint into an instance and an
 * instance back into a blueprint written to a repository.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.DirectX;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using OEIShared.OEIMath;

using IRenderer;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Views;

using OEILocalization;

using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Groups;

namespace NWN2Toolset.NWN2.Data.Instances
{
	/// <summary>
	/// A placable sound object in the game.
	/// </summary>
	[Serializable]
	public class NWN2SoundInstance : NWN2SoundTemplate, INWN2Instance, INWN2Template, INWN2SituatedInstance, INWN2Exportable
	{
		public NWN2SoundInstance() {}

		#region Instance data
		/// <summary>
		/// These per-instance delegates are NonSerialized, so listeners are not serialized with the
		/// instance and are null after deserialization until they are assigned again.
		/// </summary>
		[NonSerialized]
		private PositionChangedHandler m_InstancePositionChanged;
		[NonSerialized]
		private OrientationChangedHandler m_InstanceOrientationChanged;
		[NonSerialized]
		private LockPropertiesChangedHandler m_InstanceLockPropertiesChanged;
		
		/// <summary>
		/// The static delegates are shared by all NWN2SoundInstance objects. Each setter calls them
		/// after the per-instance delegate; a null value means nobody is subscribed.
		/// </summary>
		private static PositionChangedHandler m_StaticPositionChanged = null;
		private static OrientationChangedHandler m_StaticOrientationChanged = null;
		private static LockPropertiesChangedHandler m_StaticLockPropertiesChanged = null;
		
		/// <summary>
		/// Both holders exist from construction. The properties below only forward to them, and
		/// Save/LoadEverythingFromGFFStruct serialize them.
		/// </summary>
		private NWN2InstanceData m_InstanceData = new NWN2InstanceData();
		private NWN2SituatedInstanceData m_SituatedData = new NWN2SituatedInstanceData();

		/// <summary>
		/// Group membership is NonSerialized and is not part of the GFF save, so it must be
		/// assigned again after loading.
		/// </summary>
		[NonSerialized]
		[Browsable(false)]
		private NWN2Group m_Group = null;

		/// <summary>
		/// Written to GFF as a UInt32 holding 1 or 0 under the MANUALLY_PLACED field.
		/// </summary>
		private bool m_bManuallyPlaced = false;

		#endregion

		#region Instance Properties

		[ResourceEntry("UTS")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Template")] 
		public IResourceEntry Template
		{
			get
			{
				return m_InstanceData.Template;
			}
			set
			{
				m_InstanceData.Template = value;
			}
		}
		
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Comment")]
		public string Comment
		{
			get
			{
				return m_InstanceData.Comment;
			}
			set
			{
				m_InstanceData.Comment = value;
			}
		}
		
		[Browsable(false)]
		public GFFStruct DebugStruct
		{
			get
			{
				return m_InstanceData.DebugStruct;
			}
			set
			{
				m_InstanceData.DebugStruct = value;
			}
		}

		[Browsable(false)]
		public NWN2GameArea Area
		{
			get
			{
				return m_InstanceData.Area;
			}
			set
			{
				m_InstanceData.Area = value;
			}
		}

		[Browsable(false)]
		public Guid ObjectID
		{
			get
			{
				return m_InstanceData.ObjectID;
			}
			set
			{
				m_InstanceData.ObjectID = value;
			}
		}




		/// <summary>
		/// Uses reflection to compare the sound template data and the object template data with the
		/// blueprint's, appending each difference to rList. Instance and situated data are not
		/// compared. If cBlueprint is null or not a NWN2SoundBlueprint, the result is an empty
		/// list.
		/// </summary>
		public ArrayList GetDifferencesFromBlueprint(INWN2Blueprint cBlueprint)
		{
			ArrayList rList = new ArrayList();

			NWN2SoundBlueprint cSoundTemplate = cBlueprint as NWN2SoundBlueprint;

			if (cSoundTemplate != null)
			{
				CommonUtils.ReflectionPropertyEquals(base.m_cNWN2SoundTemplateData, cSoundTemplate.m_cNWN2SoundTemplateData, ref rList);
				CommonUtils.ReflectionPropertyEquals(base.m_cNWN2ObjectTemplateData, cSoundTemplate.m_cNWN2ObjectTemplateData, ref rList);
			}

			return rList;
		}


		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_HeightLock")]
		public bool HeightLock
		{
			get
			{
				return m_SituatedData.HeightLock;
			}
			
			set
			{
				// Handlers receive all three flags as they stand after the update, not only the
				// one that changed, so a listener can resync its whole lock state from one call.
				m_SituatedData.HeightLock = value;
				if (InstanceLockPropertiesChanged != null)
					InstanceLockPropertiesChanged( this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable );
				if (m_StaticLockPropertiesChanged != null)
					m_StaticLockPropertiesChanged( this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable );
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionLock")]
		public bool PositionLock
		{
			get
			{
				return m_SituatedData.PositionLock;
			}

			set
			{
				m_SituatedData.PositionLock = value;
				if (InstanceLockPropertiesChanged != null)
					InstanceLockPropertiesChanged( this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable );
				if (m_StaticLockPropertiesChanged != null)
					m_StaticLockPropertiesChanged( this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable );
			}
		}

		[Browsable(false)]
		public bool Stackable
		{
			get
			{
				return m_SituatedData.Stackable;
			}

			set
			{
				m_SituatedData.Stackable = value;
				if (InstanceLockPropertiesChanged != null)
					InstanceLockPropertiesChanged( this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable );
				if (m_StaticLockPropertiesChanged != null)
					m_StaticLockPropertiesChanged( this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable );
			}
		}

		[Browsable(false)]
		[TypeConverterAttribute(typeof(Vector3TypeConverter))]
		public Vector3 Position
		{
			get
			{
				return m_SituatedData.Position;
			}
			set
			{
				// With PositionLock set, the new value is silently discarded and no event fires.
				if( PositionLock )
					return;

				Vector3 vOldPosition = m_SituatedData.Position;
				m_SituatedData.Position = value;
				// With HeightLock set, only X and Y change. For example, an old position of
				// (1,2,5) with a new value of (3,4,9) is stored as (3,4,5). The event receives the
				// old position and this final position.
				if (HeightLock)
				{
					m_SituatedData.Position.Z = vOldPosition.Z;
				}

				if( InstancePositionChanged != null )
					InstancePositionChanged( this, new PositionChangedEventArgs( vOldPosition, m_SituatedData.Position, !(HeightLock) ) );
				if( m_StaticPositionChanged != null )
					m_StaticPositionChanged( this, new PositionChangedEventArgs( vOldPosition, m_SituatedData.Position, !(HeightLock) ) );
			}
		}

		/// <summary>
		/// Reads and writes the same stored position as Position and follows the same lock rules.
		/// It differs only in passing false as the third event argument.
		/// </summary>
		[TypeConverterAttribute(typeof(Vector3TypeConverter))]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionNoSnap")]
		public Vector3 PositionNoSnap
		{
			get
			{
				return m_SituatedData.Position;
			}
			set
			{
				if( PositionLock )
					return;

				Vector3 vOldPosition = m_SituatedData.Position;
				m_SituatedData.Position = value;
				if (HeightLock)
				{
					m_SituatedData.Position.Z = vOldPosition.Z;
				}

				if( InstancePositionChanged != null )
					InstancePositionChanged( this, new PositionChangedEventArgs( vOldPosition, m_SituatedData.Position, false ) );
				if( m_StaticPositionChanged != null )
					m_StaticPositionChanged( this, new PositionChangedEventArgs( vOldPosition, m_SituatedData.Position, false ) );
			}
		}

		[ReadOnly(true)]
		public RHQuaternion Orientation
		{
			get
			{
				return m_SituatedData.Orientation;
			}
			set
			{
				// Orientation has no lock check. Every set fires both delegates with the old and
				// new quaternions, even if they are equal.
				RHQuaternion vOldOrientation = m_SituatedData.Orientation;
				m_SituatedData.Orientation = value;

				if( InstanceOrientationChanged != null )
					InstanceOrientationChanged( this, new OrientationChangedEventArgs( vOldOrientation, m_SituatedData.Orientation ) );
				if( m_StaticOrientationChanged != null )
					m_StaticOrientationChanged( this, new OrientationChangedEventArgs( vOldOrientation, m_SituatedData.Orientation ) );
			}
		}

		/// <summary>
		/// This is the exposed editor property for Heading, in degrees
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading")]
		public float Heading
		{
			get
			{
				// Splits the orientation into an axis and an angle. If the axis points down Z, the
				// angle is negated, so a turn of π/2 about (0,0,-1) reads as -90. The X and Y
				// parts of the axis are otherwise ignored, and the angle is scaled by 180/π.
				Vector3 vAxis = Vector3.Empty;
				float fDegrees = 0.0f;
				RHQuaternion.ToAxisAngle( m_SituatedData.Orientation, ref vAxis, ref fDegrees );
				
				if( vAxis.Z < 0 )
					fDegrees = -fDegrees;

				return fDegrees * (180.0f / (float)Math.PI);
			}

			set
			{
				// Replaces the whole orientation with a pure rotation about +Z (90 becomes π/2).
				// It assigns through Orientation so both orientation delegates fire.
				Orientation = RHQuaternion.RotationAxis( new Vector3( 0, 0, 1 ), (value) * ((float)Math.PI / 180.0f) );
			}
		}

		/// <summary>
		/// Writes the position directly, bypassing PositionLock, HeightLock and all position
		/// events.
		/// </summary>
		public void SyncPosition( Vector3 cPosition )
		{
			m_SituatedData.Position = cPosition;
		}

		/// <summary>
		/// Delegate that events are sent through to indicate position changes for this instance
		/// </summary>
		[Browsable(false)]
		public PositionChangedHandler InstancePositionChanged
		{
			get { return m_InstancePositionChanged; }
			set{ m_InstancePositionChanged = value; }
		}

		/// <summary>
		/// Delegate that events are sent through to indicate orientation changes for this instance
		/// </summary>
		[Browsable(false)]
		public OrientationChangedHandler InstanceOrientationChanged
		{
			get { return m_InstanceOrientationChanged; }
			set{ m_InstanceOrientationChanged = value; }
		}

		/// <summary>
		/// Delegate that events are sent through to indicate change in the lock properties
		/// </summary>
		[Browsable(false)]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get { return m_InstanceLockPropertiesChanged; }
			set{ m_InstanceLockPropertiesChanged = value; }
		}

		/// <summary>
		/// Delegate that events are sent through to indicate position changes for this instance.  Static to this class (applies to all sound objects).
		/// </summary>
		public static event PositionChangedHandler StaticPositionChanged
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add { m_StaticPositionChanged += value; }
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove{ m_StaticPositionChanged -= value; }
		}

		/// <summary>
		/// Delegate that events are sent through to indicate orientation changes for this instance.  Static to this class (applies to all sound objects).
		/// </summary>
		public static event OrientationChangedHandler StaticOrientationChanged
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add { m_StaticOrientationChanged += value; }
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove{ m_StaticOrientationChanged -= value; }
		}

		/// <summary>
		/// Delegate that events are sent through to indicate change in the lock properties.  Static to this class (applies to all sound objects).
		/// </summary>
		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add { m_StaticLockPropertiesChanged += value; }
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove{ m_StaticLockPropertiesChanged -= value; }
		}

		/// <summary>
		/// Delegate that events are sent through to indicate position changes for this instance.  Static to this class (applies to all sound objects).
		/// </summary>
		[Browsable(false)]
		public PositionChangedHandler StaticPositionChangedHandler
		{
			get{ return m_StaticPositionChanged; }
			set{ m_StaticPositionChanged = value; }
		}

		/// <summary>
		/// Delegate that events are sent through to indicate orientation changes for this instance.  Static to this class (applies to all sound objects).
		/// </summary>
		[Browsable(false)]
		public OrientationChangedHandler StaticOrientationChangedHandler
		{
			get{ return m_StaticOrientationChanged; }
			set{ m_StaticOrientationChanged = value; }
		}

		/// <summary>
		/// Delegate that events are sent through to indicate change in the lock properties.  Static to this class (applies to all sound objects).
		/// </summary>
		[Browsable(false)]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get{ return m_StaticLockPropertiesChanged; }
			set{ m_StaticLockPropertiesChanged = value; }
		}

		#endregion
		#region INWN2Instance Members
		[Browsable(false)]
		public NWN2Group Group
		{
			get
			{
				return m_Group;
			}

			set
			{
				m_Group = value;
			}
		}

		/// <summary>
		/// Builds a new collection holding only the base template's export resources; no
		/// instance-specific entries are added. Version control reuses the same set.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection rCollection = new ResourceEntryCollection();
			rCollection.Merge(base.GetResourcesToExport());
			return rCollection;
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}

		public ResourceEntryCollection			GetResourceDependencies     () 
		{
			ResourceEntryCollection rCollection = new ResourceEntryCollection();
			rCollection.Merge(base.GetResourceDependencies());
		
			return rCollection;
		}

		[Browsable(false)]
		public string VersionControlName
		{
			get
			{
				return this.Name;
			}
		}

		#endregion

		/// <summary>
		/// Writes the base template fields, then the instance data, then the situated data under
		/// the sound's POSX/POSY/POSZ field names, then the manually-placed flag.
		/// LoadEverythingFromGFFStruct reads them in the same order.
		/// </summary>
		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);
			
			m_InstanceData.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);
			
			m_SituatedData.SaveIntoGFFStruct
				(cStruct, bIsBlueprint, NWN2SoundInstanceFile.S.POSX, NWN2SoundInstanceFile.S.POSY, NWN2SoundInstanceFile.S.POSZ, false);

			cStruct.Fields.Add( GFFField.CreateGFFField( NWN2SoundInstanceFile.S.MANUALLY_PLACED, (UInt32)(m_bManuallyPlaced ? 1 : 0) ) );
		}

		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint);

			m_InstanceData.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint, this.ResourceType);

			m_SituatedData.LoadFromGFFStruct(cStruct, bIsBlueprint, NWN2SoundInstanceFile.S.POSX, NWN2SoundInstanceFile.S.POSY, NWN2SoundInstanceFile.S.POSZ, false);
		
			// A missing field reads as the default 0, which gives false; any nonzero value gives
			// true.
			m_bManuallyPlaced = ((0 == cStruct.GetDwordSafe(NWN2SoundInstanceFile.S.MANUALLY_PLACED, 0)) ? false : true);
		
			// When the debug switch is on, the whole loaded struct is kept on the instance and is
			// reachable through DebugStruct.
			if (NWN2InstanceData.UseDebugStruct)
			{
				m_InstanceData.DebugStruct = cStruct;
			}
		}

        /// <summary>
        /// Used to create a new instance with appropriate defaults
        /// </summary>
		public static NWN2SoundInstance CreateFromBlueprint(NWN2SoundBlueprint cBlueprint)
		{
			// Copies the template properties from the blueprint, then records the blueprint's
			// resource as this instance's Template and copies its comment. Position and
			// orientation stay at whatever NWN2SituatedInstanceData sets by default.
			NWN2SoundInstance cInstance = new NWN2SoundInstance();
			cInstance.CopyFromTemplate(cBlueprint);

            cInstance.m_InstanceData.Template = cBlueprint.Resource;
            cInstance.m_InstanceData.Comment = cBlueprint.Comment;

            return cInstance;
		}

		/// <summary>
		/// This function saves an instance as a blueprint
		/// </summary>
		public static NWN2SoundBlueprint CreateBlueprintFromInstance(NWN2SoundInstance cInstance, IResourceRepository cRepository, bool bNewName)
		{
			NWN2SoundBlueprint cBlueprint = new NWN2SoundBlueprint();
			cBlueprint.CopyFromTemplate( cInstance );

            // cInstance.Template must be non-null, because its ResRef is read here and again when
            // choosing the new name.
            cBlueprint.TemplateResRef = cInstance.Template.ResRef;
            cBlueprint.Comment = cInstance.Comment;
			

			// When bNewName is true, the repository supplies a temporary resref derived from the
			// template's resref. Otherwise the blueprint resource is created under the template's
			// own resref.
			OEIResRef cNewResRef = (bNewName) ? cRepository.GetTempResRef( cInstance.Template.ResRef, cBlueprint.ResourceType ) : cInstance.Template.ResRef;


			cBlueprint.Resource = cRepository.CreateResource( cNewResRef, cBlueprint.ResourceType );
			
			GFFFile cBlueprintFile = new GFFFile();
			cBlueprintFile.FileHeader.FileType = BWResourceTypes.GetFileExtension(cBlueprint.ResourceType);
			// The blueprint is saved with bIsBlueprint true into the top-level struct of a new GFF
			// file whose type comes from the resource type's file extension.
			cBlueprint.SaveEverythingIntoGFFStruct( cBlueprintFile.TopLevelStruct, true );
			using (Stream cBlueprintWriteStream = cBlueprint.Resource.GetStream(true))
			{
				cBlueprintFile.Save(cBlueprintWriteStream);
				// The resource is released inside the using block, after the save and before the
				// stream is disposed.
				cBlueprint.Resource.Release();
			}

			return cBlueprint;
		}

		public bool ManuallyPlaced
		{
			set
			{
				m_bManuallyPlaced = value;
			}

			get
			{
				return m_bManuallyPlaced;
			}
		}


	}
}
