/*
 * Models one placed effect in an area. It extends the placed-effect template with per-instance
 * data (blueprint reference, comment, area, object ID) kept in m_InstanceData, and situated data
 * (position, orientation, lock flags) kept in m_SituatedData. Setters for position, orientation
 * and the lock flags notify two sets of listeners: delegates held by this instance, and static
 * delegates shared by every instance. Saving and loading handle the base template data first, then
 * the instance and situated data, all in the same GFF struct. Static helpers build a new instance
 * from a blueprint, or save an instance back out as a blueprint resource.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using OEIShared.IO;
using OEIShared.UI;
using System.IO;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using Microsoft.DirectX;
using OEIShared.OEIMath;
using NWN2Toolset.NWN2.Groups;

namespace NWN2Toolset.NWN2.Data.Instances
{
	[Serializable]
	public class NWN2PlacedEffectInstance : NWN2PlacedEffectTemplate, INWN2Instance, INWN2Template, INWN2SituatedInstance, INWN2Exportable
	{
		#region Private Members

		/// <summary>
		/// Marked NonSerialized, so listener delegates are not carried through binary serialization
		/// and must be attached again afterwards.
		/// </summary>
		[NonSerialized]
		private PositionChangedHandler mInstancePositionChangedHandler = null;
		[NonSerialized]
		private OrientationChangedHandler mInstanceOrientationChangedHandler = null;
		[NonSerialized]
		private LockPropertiesChangedHandler mInstanceLockPropertiesChangedHandler = null;

		/// <summary>
		/// Unlike the handlers, these two data holders are serialized with the object, so a copy
		/// keeps its blueprint link, position and locks.
		/// </summary>
		private NWN2InstanceData m_InstanceData = new NWN2InstanceData();
		private NWN2SituatedInstanceData m_SituatedData = new NWN2SituatedInstanceData();

		/// <summary>
		/// Static and shared by every placed effect instance. These are filled through the static
		/// events below, or overwritten outright through the Static*Handler instance properties.
		/// </summary>
		private static PositionChangedHandler mStaticPositionChangedHandler = null;
		private static OrientationChangedHandler mStaticOrientationChangedHandler = null;
		private static LockPropertiesChangedHandler mStaticLockPropertiesChangedHandler = null;

		/// <summary>
		/// The group this instance is a member of
		/// </summary>
		[NonSerialized]
		[Browsable( false )]
		private NWN2Group m_Group;

		#endregion

		public NWN2PlacedEffectInstance()
		{
		}

		public void InitCtorData()
		{
		}

		#region NWN2InstanceData

		/// <summary>
		/// The resref of the blueprint that was used to create this instance
		/// </summary>
		[ResourceEntry( "UPE" )]
		[OEILocalization.OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Template" )]
		public IResourceEntry Template
		{
			get { return m_InstanceData.Template; }
			set { m_InstanceData.Template = value; }
		}

		/// <summary>
		/// The comment from the blueprint used to create this instance
		/// </summary>
		[OEILocalization.OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Comment" )]
		public string Comment
		{
			get { return m_InstanceData.Comment; }
			set { m_InstanceData.Comment = value; }
		}

		[Browsable( false )]
		public GFFStruct DebugStruct
		{
			get { return m_InstanceData.DebugStruct; }
			set { m_InstanceData.DebugStruct = value; }
		}

		[Browsable( false )]
		public NWN2GameArea Area
		{
			get { return m_InstanceData.Area; }
			set { m_InstanceData.Area = value; }
		}

		[Browsable( false )]
		public Guid ObjectID
		{
			get { return m_InstanceData.ObjectID; }
			set { m_InstanceData.ObjectID = value; }
		}

		/// <summary>
		/// Returns an empty list when cBlueprint is null or of another blueprint type. Otherwise
		/// both template data blocks are compared by reflection, and each mismatch is appended to
		/// the same list. Instance data such as Comment is not compared.
		/// </summary>
		public ArrayList GetDifferencesFromBlueprint( INWN2Blueprint cBlueprint )
		{
			ArrayList differences = new ArrayList();
			NWN2PlacedEffectBlueprint castBlueprint = cBlueprint as NWN2PlacedEffectBlueprint;
			if( castBlueprint == null )
				return differences;

			// Placed-effect-specific fields are compared first, then the general object fields, so
			// entries appear in that order.
			CommonUtils.ReflectionPropertyEquals( base.m_cNWN2PlacedEffectTemplateData, castBlueprint.m_cNWN2PlacedEffectTemplateData, ref differences );
			CommonUtils.ReflectionPropertyEquals( base.m_cNWN2ObjectTemplateData, castBlueprint.m_cNWN2ObjectTemplateData, ref differences );

			return differences;
		}

		#endregion

		#region NWN2SituatedInstanceData

		[OEILocalization.OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_HeightLock" )]
		public bool HeightLock
		{
			get { return m_SituatedData.HeightLock; }
			set 
			{ 
				// Each lock setter reports all three current flags, not only the one that changed,
				// so a listener can copy the full lock state from one call.
				m_SituatedData.HeightLock = value;
				if( InstanceLockPropertiesChanged != null )
					InstanceLockPropertiesChanged( this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable );
				if( mStaticLockPropertiesChangedHandler != null )
					mStaticLockPropertiesChangedHandler( this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable );
			}
		}

		[OEILocalization.OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionLock" )]
		public bool PositionLock
		{
			get { return m_SituatedData.PositionLock; }
			set 
			{
				m_SituatedData.PositionLock = value;
				if( InstanceLockPropertiesChanged != null )
					InstanceLockPropertiesChanged( this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable );
				if( mStaticLockPropertiesChangedHandler != null )
					mStaticLockPropertiesChangedHandler( this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable );
			}
		}

		[Browsable( false )]
		public bool Stackable
		{
			get { return m_SituatedData.Stackable; }
			set 
			{
				m_SituatedData.Stackable = value;
				if( InstanceLockPropertiesChanged != null )
					InstanceLockPropertiesChanged( this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable );
				if( mStaticLockPropertiesChangedHandler != null )
					mStaticLockPropertiesChangedHandler( this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable );
			}
		}

		[Browsable( false ) ]
		[TypeConverter( typeof(Vector3TypeConverter) ) ]
		public Vector3 Position
		{
			get { return m_SituatedData.Position; }
			set 
			{
                // A locked position ignores the assignment entirely. The stored value is kept and
                // neither listener is raised.
                if (this.PositionLock)
                    return;
				
				Vector3 oldValue = m_SituatedData.Position;
				m_SituatedData.Position = value;

                // With HeightLock on, only X and Y are taken from the new value. For example,
                // moving from (1,2,5) to (3,4,9) stores (3,4,5), and the event reports old (1,2,5)
                // and new (3,4,5).
                if (this.HeightLock == true)
                    m_SituatedData.Position.Z = oldValue.Z;
				

				// The third argument is !HeightLock here, while PositionNoSnap always passes
				// false. That difference is the only thing separating the two setters.
				if ( InstancePositionChanged != null )
					InstancePositionChanged( this, new PositionChangedEventArgs( oldValue, m_SituatedData.Position, !HeightLock ) );
				if( mStaticPositionChangedHandler != null )
					mStaticPositionChangedHandler( this, new PositionChangedEventArgs( oldValue, m_SituatedData.Position, !HeightLock ) );
			}
		}

		[OEILocalization.OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionNoSnap" )]
		[TypeConverter( typeof( Vector3TypeConverter ) )]
		public Vector3 PositionNoSnap
		{
			get { return m_SituatedData.Position; }
			set
			{
                if (this.PositionLock)
                    return;
                
				Vector3 oldValue = m_SituatedData.Position;
				m_SituatedData.Position = value;

                if (this.HeightLock == true)
                    m_SituatedData.Position.Z = oldValue.Z;

				if( InstancePositionChanged != null )
					InstancePositionChanged( this, new PositionChangedEventArgs( oldValue, m_SituatedData.Position, false ) );
				if( mStaticPositionChangedHandler != null )
					mStaticPositionChangedHandler( this, new PositionChangedEventArgs( oldValue, m_SituatedData.Position, false ) );
			}
		}

		[ReadOnly( true )]
		public RHQuaternion Orientation
		{
			get { return m_SituatedData.Orientation; }
			set
			{
				// The old orientation is captured before the overwrite so both listeners get the
				// before and after values. Orientation has no lock check.
				RHQuaternion oldValue = m_SituatedData.Orientation;
				m_SituatedData.Orientation = value;

				if( InstanceOrientationChanged != null )
					InstanceOrientationChanged( this, new OrientationChangedEventArgs( oldValue, m_SituatedData.Orientation ) );
				if( mStaticOrientationChangedHandler != null )
					mStaticOrientationChangedHandler( this, new OrientationChangedEventArgs( oldValue, m_SituatedData.Orientation ) );
			}
		}

		[OEILocalization.OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading" )]
		public float Heading
		{
			get
			{
				Vector3 Axis = Vector3.Empty;
				float Angle = 0;
				// ToAxisAngle yields an angle plus a rotation axis. A rotation about -Z is turned
				// into a negative angle so the heading keeps its sign.
				RHQuaternion.ToAxisAngle( this.m_SituatedData.Orientation, ref Axis, ref Angle );
				if( Axis.Z < 0 )
					Angle = -Angle;

				// Converts radians to degrees. For example, a quarter turn about +Z gives an angle
				// of about 1.5708, which returns as about 90.
				return Angle * 57.295776f;

			}
			set
			{
				// Degrees are converted to radians and applied as a rotation about +Z only,
				// discarding any tilt. The value goes through Orientation, so orientation
				// listeners fire. For example, 90 becomes about 1.5708.
				this.Orientation = RHQuaternion.RotationAxis( new Vector3( 0, 0, 1 ), value * 0.017453292f );
			}
		}

		/// <summary>
		/// This is used by things that want to set the position, but don't want it to trigger things that
		/// would normally happen when the position changes, such as refreshing the property grid
		/// </summary>
		public void SyncPosition( Vector3 cPosition )
		{
			// Writes the position directly. It skips PositionLock, HeightLock and both position
			// listeners.
			m_SituatedData.Position = cPosition;
		}

		[Browsable( false )]
		public PositionChangedHandler InstancePositionChanged
		{
			// A single delegate reference per instance. Assigning replaces any listener set
			// before, rather than adding to it.
			get { return mInstancePositionChangedHandler; }
			set { mInstancePositionChangedHandler = value; }
		}

		[Browsable( false )]
		public OrientationChangedHandler InstanceOrientationChanged
		{
			get { return mInstanceOrientationChangedHandler; }
			set { mInstanceOrientationChangedHandler = value; }
		}

		[Browsable( false )]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get { return mInstanceLockPropertiesChangedHandler; }
			set { mInstanceLockPropertiesChangedHandler = value; }
		}

		public static event PositionChangedHandler StaticPositionChanged
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add { mStaticPositionChangedHandler += value; }
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove { mStaticPositionChangedHandler -= value; }
		}
		public static event OrientationChangedHandler StaticOrientationChanged
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add { mStaticOrientationChangedHandler += value; }
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove { mStaticOrientationChangedHandler -= value; }
		}

		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add { mStaticLockPropertiesChangedHandler += value; }
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove { mStaticLockPropertiesChangedHandler -= value; }
		}

		[Browsable( false )]
		public PositionChangedHandler StaticPositionChangedHandler
		{
			get { return mStaticPositionChangedHandler; }
			// Setting this through any instance replaces the static handler for all instances,
			// including subscribers added through StaticPositionChanged.
			set { mStaticPositionChangedHandler = value; }
		}

		[Browsable( false )]
		public OrientationChangedHandler StaticOrientationChangedHandler
		{
			get { return mStaticOrientationChangedHandler; }
			set { mStaticOrientationChangedHandler = value; }
		}

		[Browsable( false )]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get { return mStaticLockPropertiesChangedHandler; }
			set { mStaticLockPropertiesChangedHandler = value; }
		}

		[Browsable( false )]
		public NWN2Group Group
		{
			get { return m_Group; }
			set { m_Group = value; }
		}
		#endregion

		#region INWN2Instance Members

		public ResourceEntryCollection GetResourcesToExport()
		{
			// Builds a fresh collection and merges the base template's resources into it, so
			// callers can modify the result without touching the base's collection.
			ResourceEntryCollection ret = new ResourceEntryCollection();
			ret.Merge( base.GetResourcesToExport() );
			return ret;
		}
		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			// Version control tracks exactly the same resource set as export.
			return GetResourcesToExport();
		}
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection ret = new ResourceEntryCollection();
			ret.Merge( base.GetResourceDependencies() );
			return ret;
		}
		[Browsable( false )]
		public string VersionControlName
		{
			get
			{
				// Version control identifies this instance by its template Name.
				return Name;
			}
		}



		public override void SaveEverythingIntoGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			// Base template fields go in first. Instance data and situated data are then appended
			// as further fields of the same struct.
			base.SaveEverythingIntoGFFStruct( cStruct, bIsBlueprint );

			m_InstanceData.SaveEverythingIntoGFFStruct( cStruct, bIsBlueprint );

			// Position is stored as a nested struct with X, Y and Z fields.
			GFFStruct PositionStruct = GFFStruct.SaveVector3( m_SituatedData.Position, "X", "Y", "Z" );
			cStruct.Fields.Add( GFFField.CreateGFFField( Demeanor.StringEncryptor.ᐁ( "ᒹᓘᓜᓒᓝᓒᓘᓗ" ), PositionStruct ) );

			GFFStruct QuaternionStruct = GFFStruct.SaveQuaternion( m_SituatedData.Orientation );
			cStruct.Fields.Add( GFFField.CreateGFFField( Demeanor.StringEncryptor.ᐁ( "ᒸᓛᓒᓎᓗᓝᓊᓝᓒᓘᓗ" ), QuaternionStruct ) );

			// Locks are stored as bytes, 1 for on and 0 for off.
			cStruct.Fields.Add( GFFField.CreateGFFField( Demeanor.StringEncryptor.ᐁ( "ᒱᓎᓒᓐᓑᓝᒵᓘᓌᓔ" ), ( byte )( this.HeightLock ? 1 : 0 ) ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( Demeanor.StringEncryptor.ᐁ( "ᒹᓘᓜᓒᓝᓒᓘᓗᒵᓘᓌᓔ" ), ( byte )( this.PositionLock ? 1 : 0 ) ) );
		}
		public override void LoadEverythingFromGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			base.LoadEverythingFromGFFStruct( cStruct, bIsBlueprint );

			// The resource type is passed so the instance data can interpret its template
			// reference.
			m_InstanceData.LoadEverythingFromGFFStruct( cStruct, bIsBlueprint, this.ResourceType );

			// When enabled, the whole loaded struct is kept for inspection through DebugStruct.
			if( NWN2InstanceData.UseDebugStruct )
				m_InstanceData.DebugStruct = cStruct;

			GFFStruct PositionStruct = cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ( "ᒹᓘᓜᓒᓝᓒᓘᓗ" ) );
			// Position is assigned to the data holder, not through the Position setter. Any lock
			// still set from earlier state therefore cannot block it, and no position event is
			// raised.
			m_SituatedData.Position = GFFStruct.GetVector3( PositionStruct, "X", "Y", "Z" );

			GFFStruct OrientationStruct = cStruct.GetStructSafe( Demeanor.StringEncryptor.ᐁ( "ᒸᓛᓒᓎᓗᓝᓊᓝᓒᓘᓗ" ) );
			m_SituatedData.Orientation = GFFStruct.GetQuaternion( OrientationStruct );

			// A missing field defaults to 0, so older data loads as unlocked. Only a stored value
			// of exactly 1 counts as locked. These assignments go through the property setters, so
			// lock listeners fire during load.
			this.HeightLock = cStruct.GetByteSafe( Demeanor.StringEncryptor.ᐁ( "ᒱᓎᓒᓐᓑᓝᒵᓘᓌᓔ" ), 0 ) == 1;
			this.PositionLock = cStruct.GetByteSafe( Demeanor.StringEncryptor.ᐁ( "ᒹᓘᓜᓒᓝᓒᓘᓗᒵᓘᓌᓔ" ), 0 ) == 1;
		}
		#endregion

		#region static functions

		public static NWN2PlacedEffectInstance CreateFromBlueprint( NWN2PlacedEffectBlueprint cBlueprint )
		{
			NWN2PlacedEffectInstance pNewInstance = new NWN2PlacedEffectInstance();

			// Template data is copied first. The instance-only fields are filled afterwards from
			// the blueprint's own resource and comment.
			pNewInstance.CopyFromTemplate( cBlueprint );
			pNewInstance.m_InstanceData.Template = cBlueprint.Resource;
			pNewInstance.m_InstanceData.Comment = cBlueprint.Comment;

			return pNewInstance;
		}

		public static NWN2PlacedEffectBlueprint CreateBlueprintFromInstance( NWN2PlacedEffectInstance cInstance, IResourceRepository cRepository, bool bNewName )
		{
			NWN2PlacedEffectBlueprint ret = new NWN2PlacedEffectBlueprint();

			// Assigning cInstance.Template here is provisional: the Resource is replaced below by
			// a newly created resource. cInstance.Template must be non-null, since its ResRef is
			// read.
			ret.CopyFromTemplate( cInstance );
			ret.Resource = cInstance.Template;
			ret.Comment = cInstance.Comment;


			ret.TemplateResRef = cInstance.Template.ResRef;
			// With bNewName the repository supplies a temporary resref derived from the
			// template's. Otherwise the blueprint reuses the template's resref.
			OEIResRef Resource = bNewName ? cRepository.GetTempResRef( cInstance.Template.ResRef, ret.ResourceType ) : cInstance.Template.ResRef;

			ret.Resource = cRepository.CreateResource( Resource, ret.ResourceType );

			GFFFile GFF = new GFFFile();
			// The GFF header type is set from the file extension of the blueprint's resource type.
			GFF.FileHeader.FileType = BWResourceTypes.GetFileExtension( ret.ResourceType );
			// Saving with bIsBlueprint true writes the blueprint's fields into the file's
			// top-level struct before it is written out.
			ret.SaveEverythingIntoGFFStruct( GFF.TopLevelStruct, true );

			using( Stream myStream = ret.Resource.GetStream( true ) )
			{
				// The file is written into the writable stream, and the resource is released while
				// the stream is still open.
				GFF.Save( myStream );
				ret.Resource.Release();
			}
			
			return ret;
		}

	    #endregion
	}
}
