/*
 * Represents a tree placed in an area by combining the template data inherited from the tree
 * template with two other objects: an NWN2InstanceData holding the template resource, comment,
 * object ID and area, and a situated-data object holding position, orientation and the lock flags.
 * Changing a lock flag or moving the tree calls the per-instance handler first and then the
 * class-wide static handler. A move also asks the owning group to recalculate its position. Saving
 * writes the base fields, then the instance fields, then position and locks into one GFF struct,
 * and loading reads them back in the same order. Static factories build an instance from a
 * blueprint, or write a new blueprint resource from an instance.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security;
using System.Xml.Schema;
using System.Xml.Serialization;

using Microsoft.DirectX;

using OEILocalization;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using OEIShared.OEIMath;
using OEIShared.RenderEngine;

using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Groups;

namespace NWN2Toolset.NWN2.Data.Instances
{
	[Serializable]
	public class NWN2TreeInstance : NWN2TreeTemplate, INWN2Instance, INWN2SituatedInstance
	{
		#region Member Variables
		
		/// <summary>
		/// Per-instance handlers are not serialized, so an instance produced by binary
		/// deserialization starts with none attached.
		/// </summary>
		[NonSerialized]
		private PositionChangedHandler m_instancePositionChanged;
		[NonSerialized]
		private OrientationChangedHandler m_instanceOrientationChanged;
		[NonSerialized]
		private LockPropertiesChangedHandler m_instanceLockPropertiesChanged;
		/// <summary>
		/// These static handlers are shared by every tree instance, and each setter below calls
		/// them after the per-instance handler, passing the changed instance as sender.
		/// </summary>
		private static PositionChangedHandler m_staticPositionChanged;
		private static OrientationChangedHandler m_staticOrientationChanged;
		private static LockPropertiesChangedHandler m_staticLockPropertiesChanged;
		[NonSerialized, Browsable(false)]
		private NWN2Group m_group;

		/// <summary>
		/// Both data objects are created with the instance, so the properties below use them
		/// without null checks; ObjectID therefore starts as a fresh Guid until a load replaces it.
		/// </summary>
		private NWN2InstanceData m_data = new NWN2InstanceData();
		private NWN2SituatedInstanceData situatedData = new NWN2SituatedInstanceData();

		#endregion

		#region Constructors and Initialization
		public NWN2TreeInstance()
		{
		}
		#endregion

		#region Properties
		
		#region INWN2Instance
		
		[
		OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Template"),
			OEIShared.Utils.ResourceEntry( "UTR" )
		]
		public IResourceEntry Template
		{
			get
			{
				return m_data.Template;
			}

			set
			{
				m_data.Template = value;
			}
		}

		[
			OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Comment")
		]
		public string Comment
		{
			get
			{
				return m_data.Comment;
			}

			set
			{
				m_data.Comment = value;
			}
		}

		[Browsable(false)]
		public GFFStruct DebugStruct
		{
			get
			{
				return m_data.DebugStruct;
			}

			set
			{
				m_data.DebugStruct = value;
			}
		}

		[Browsable(false)]
		public NWN2GameArea Area
		{
			get
			{
				return m_data.Area;
			}

			set
			{
				m_data.Area = value;
			}
		}

		[Browsable(false)]
		public Guid ObjectID
		{
			get
			{
				return m_data.ObjectID;
			}

			set
			{
				m_data.ObjectID = value;
			}
		}
		
		/// <summary>
		/// Returns an empty list when the blueprint is not a tree blueprint. Otherwise the
		/// tree-specific and object-level template data are compared property by property against
		/// the blueprint's. Both comparisons receive the same list by reference, and that list is
		/// what is returned.
		/// </summary>
		public ArrayList GetDifferencesFromBlueprint( INWN2Blueprint cBlueprint )
		{
			ArrayList diffs = new ArrayList();

			NWN2TreeBlueprint newBlueprint = cBlueprint as NWN2TreeBlueprint;

			if ( newBlueprint == null )
				return diffs;

			CommonUtils.ReflectionPropertyEquals( m_cTreeTemplateData, newBlueprint.m_cTreeTemplateData, ref diffs );
			CommonUtils.ReflectionPropertyEquals( m_cObjectTemplateData, newBlueprint.m_cObjectTemplateData, ref diffs );
			
			return diffs;
		}

		#endregion

		#region INWN2SpatialObject

		[
			OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_HeightLock")
		]
		public bool HeightLock
		{
			get { return situatedData.HeightLock; }
			// Stores the flag, then reports all three lock flags together, so handlers receive the
			// full current lock state rather than only the flag that changed; PositionLock and
			// Stackable follow the same pattern.
			set
			{
				situatedData.HeightLock = value;

				if ( InstanceLockPropertiesChanged != null )
					InstanceLockPropertiesChanged( this, situatedData.HeightLock, situatedData.PositionLock, situatedData.Stackable );
				
				if ( m_staticLockPropertiesChanged != null )
					m_staticLockPropertiesChanged( this, situatedData.HeightLock, situatedData.PositionLock, situatedData.Stackable );
			}
		}

		[
			OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionLock")
		]
		public bool PositionLock
		{
			get { return situatedData.PositionLock; }
			set
			{
				situatedData.PositionLock = value;

				if ( InstanceLockPropertiesChanged != null )
					InstanceLockPropertiesChanged( this, situatedData.HeightLock, situatedData.PositionLock, situatedData.Stackable );
				
				if ( m_staticLockPropertiesChanged != null )
					m_staticLockPropertiesChanged( this, situatedData.HeightLock, situatedData.PositionLock, situatedData.Stackable );
			}
		}

		[
			OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Stackable")
		]
		public bool Stackable
		{
			get { return situatedData.Stackable; }
			set
			{
				situatedData.Stackable = value;
				
				if ( InstanceLockPropertiesChanged != null )
					InstanceLockPropertiesChanged( this, situatedData.HeightLock, situatedData.PositionLock, situatedData.Stackable );
				
				if ( m_staticLockPropertiesChanged != null )
					m_staticLockPropertiesChanged( this, situatedData.HeightLock, situatedData.PositionLock, situatedData.Stackable );
			}
		}

		[
			TypeConverter( typeof(Vector3TypeConverter) ),
		]
		[Browsable(false)]
		public Vector3 Position
		{
			get { return situatedData.Position; }
			// A move is ignored entirely while PositionLock is set: nothing is stored, no handler
			// runs and the group is not told.
			set
			{
				// don't allow us to be moved if the position is locked
				if ( PositionLock )
					return;

				// The previous position is kept so the handlers can report both ends of the move
				// and a height lock can restore Z. Example: stored (1,2,3), new value (5,6,7) with
				// HeightLock on gives (5,6,3).
				Vector3 oldPos = situatedData.Position;

				situatedData.Position = value;

				// if the height is locked, leave the z position alone
				if ( HeightLock )
					situatedData.Position.Z = oldPos.Z;

				// let the world know that we moved, but it's instigating from us.
				if (InstancePositionChanged != null)
					InstancePositionChanged( this, new PositionChangedEventArgs(oldPos, situatedData.Position, !HeightLock) );
				
				// The static handler runs after the per-instance one and gets its own event-args
				// object with the same old and new positions. The group is recalculated last, so
				// it sees the position already stored.
				if (m_staticPositionChanged != null)
					m_staticPositionChanged( this, new PositionChangedEventArgs(oldPos, situatedData.Position, !HeightLock) );

				// let our group know that our group position may have changed:
				if ( Group != null )
					Group.RecalculateGroupPosition();
			}
		}

		[
			OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionNoSnap"),
			TypeConverter( typeof(Vector3TypeConverter) ),
		]
		public Vector3 PositionNoSnap
		{
			get { return situatedData.Position; }
			// Uses the same lock handling and notification order as Position, except that the
			// third event argument is always false here, where Position passes the inverse of
			// HeightLock.
			set
			{
				// don't allow us to be moved if the position is locked
				if ( PositionLock )
					return;

				Vector3 oldPos = situatedData.Position;

				situatedData.Position = value;

				// if the height is locked, leave the z position alone
				if ( HeightLock )
					situatedData.Position.Z = oldPos.Z;

				// let the world know that we moved, but it's instigating from us.
				if (InstancePositionChanged != null)
					InstancePositionChanged( this, new PositionChangedEventArgs(oldPos, situatedData.Position, false) );
				
				if (m_staticPositionChanged != null)
					m_staticPositionChanged( this, new PositionChangedEventArgs(oldPos, situatedData.Position, false ) );

				// let our group know that our group position may have changed:
				if ( Group != null )
					Group.RecalculateGroupPosition();
			}
		}

		[ReadOnly(true)]
		public RHQuaternion Orientation
		{
			get { return situatedData.Orientation; }
			set
			{
			}
		}
		
		/// <summary>
		/// Overwrites the stored position directly, skipping both locks, both change handlers and
		/// the group recalculation that the Position setters perform.
		/// </summary>
		public void SyncPosition( Vector3 cPosition )
		{
			situatedData.Position = cPosition;
		}

		#endregion
		
		#region INWN2Situated Object
		[Browsable(false)]
		public PositionChangedHandler InstancePositionChanged
		{
			get { return m_instancePositionChanged; }
			set { m_instancePositionChanged = value; }
		}

		[Browsable(false)]
		public OrientationChangedHandler InstanceOrientationChanged
		{
			get { return m_instanceOrientationChanged; }
			set { m_instanceOrientationChanged = value; }
		}

		[Browsable(false)]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get { return m_instanceLockPropertiesChanged; }
			set { m_instanceLockPropertiesChanged = value; }
		}

		/// <summary>
		/// These properties read and replace the class-wide delegate itself, so assigning through
		/// any one instance changes the handler seen by all tree instances; this path takes no
		/// lock, unlike the static events below.
		/// </summary>
		[Browsable(false)]
		public PositionChangedHandler StaticPositionChangedHandler
		{
			get { return m_staticPositionChanged; }
			set { m_staticPositionChanged = value; }
		}

		[Browsable(false)]
		public OrientationChangedHandler StaticOrientationChangedHandler
		{
			get { return m_staticOrientationChanged; }
			set { m_staticOrientationChanged = value; }
		}

		[Browsable(false)]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get { return m_staticLockPropertiesChanged; }
			set { m_staticLockPropertiesChanged = value; }
		}

		[Browsable(false)]
		public NWN2Group Group
		{
			get { return m_group; }
			set { m_group = value; }
		}
		#endregion

		#region INWN2Exportable

		/// <summary>
		/// Merges the base template's resources into a newly created collection and returns that
		/// collection; GetResourcesToVersionControl returns exactly this set.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection entries = new ResourceEntryCollection();
		
			entries.Merge( base.GetResourcesToExport() );

			return entries;
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}

		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection entries = new ResourceEntryCollection();

			entries.Merge( base.GetResourceDependencies() );

			return entries;
		}

		[Browsable(false)]
		public string VersionControlName
		{
			get { return this.Name; }
		}
		#endregion

		#endregion

		#region Static Events
		/// <summary>
		/// Subscriptions lock on the type object so that concurrent add and remove calls on the
		/// shared static delegate do not overwrite each other's changes.
		/// </summary>
		public static event PositionChangedHandler StaticPositionChanged
		{
			add
			{
				lock(typeof(NWN2TreeInstance))
				{
					m_staticPositionChanged += value;
				}
			}
			remove
			{
				lock(typeof(NWN2TreeInstance))
				{
					m_staticPositionChanged -= value;
				}
			}
		}

		public static event OrientationChangedHandler StaticOrientationChanged
		{
			add
			{
				lock(typeof(NWN2TreeInstance))
				{
					m_staticOrientationChanged += value;
				}
			}
			remove
			{
				lock(typeof(NWN2TreeInstance))
				{
					m_staticOrientationChanged -= value;
				}
			}
		}

		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged
		{
			add
			{
				lock(typeof(NWN2TreeInstance))
				{
					m_staticLockPropertiesChanged += value;
				}
			}
			remove
			{
				lock(typeof(NWN2TreeInstance))
				{
					m_staticLockPropertiesChanged -= value;
				}
			}
		}
		#endregion

		#region Methods

		
		#region Serialization methods
		/// <summary>
		/// Writes the base template fields first, then the template resref and object ID, then a
		/// Position struct with X, Y and Z, then each lock flag as a byte of 1 for true or 0 for
		/// false. LoadEverythingFromGFFStruct reads the same field names back.
		/// </summary>
		public override void SaveEverythingIntoGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			base.SaveEverythingIntoGFFStruct( cStruct, bIsBlueprint );

			m_data.SaveEverythingIntoGFFStruct( cStruct, bIsBlueprint );

			GFFStruct posStruct = GFFStruct.SaveVector3( situatedData.Position, "XPosition", "YPosition", "ZPosition" );
			cStruct.Fields.Add( GFFField.CreateGFFField( "Position", posStruct ) );
		
			cStruct.Fields.Add( GFFField.CreateGFFField( "LockHeight", (byte)(HeightLock ? 1 : 0 )) );
			cStruct.Fields.Add( GFFField.CreateGFFField( "LockPosition", (byte)(PositionLock ? 1 : 0 )) );
			cStruct.Fields.Add( GFFField.CreateGFFField( "Stackable", (byte)(Stackable ? 1 : 0 )) );
		}

		//!Fields required by the blueprint are loaded in the base class
		public override void LoadEverythingFromGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			// Base fields load first; the ResourceType passed on for resolving the template resref
			// is read from this object.
			base.LoadEverythingFromGFFStruct( cStruct, bIsBlueprint );

			m_data.LoadEverythingFromGFFStruct( cStruct, bIsBlueprint, this.ResourceType );

			// While the static debug flag is on, the whole source struct is kept on each instance
			// loaded.
			if ( NWN2InstanceData.UseDebugStruct )
			{
				m_data.DebugStruct = cStruct;
			}

			GFFStruct posStruct = cStruct.GetStructSafe( "Position" );

			// Position is written straight into the situated data, so the lock checks, change
			// handlers and group update of the Position setter do not run during load.
			situatedData.Position = GFFStruct.GetVector3( posStruct, "XPosition", "YPosition", "ZPosition" );
			
			// The lock flags go through their property setters, so each one raises whichever
			// lock-changed handlers are set. A missing field defaults to 0, and any byte other
			// than 1 reads as false; for example, 2 loads as unlocked.
			HeightLock	= cStruct.GetByteSafe( "LockHeight", 0 ) == 1;
			PositionLock= cStruct.GetByteSafe( "LockPosition", 0 ) == 1;
			Stackable	= cStruct.GetByteSafe( "Stackable", 0 ) == 1;
		}
		#endregion
	
		#region Factory Methods
			
		#region From Template
		/// <summary>
		/// The new instance copies the blueprint's template values, records the blueprint's
		/// resource as its Template and copies its comment; its ObjectID is the fresh Guid created
		/// with its instance data.
		/// </summary>
		public static NWN2TreeInstance CreateFromBlueprint( NWN2TreeBlueprint cBlueprint )
		{
			NWN2TreeInstance newInstance	= new NWN2TreeInstance();
			
			newInstance.CopyFromTemplate(cBlueprint);
			newInstance.m_data.Template		= cBlueprint.Resource;
			newInstance.m_data.Comment		= cBlueprint.Comment;
			return newInstance;
		}
		#endregion
		#region From Instance
		
		/// <summary>
		/// Copies the instance's template values into a new blueprint and writes that blueprint to
		/// a resource in the given repository. The instance's Template must be set, since its
		/// ResRef is read. With bNewName the repository supplies a temporary resref from the
		/// template's resref; otherwise the blueprint is saved under the template's own resref.
		/// </summary>
		public static NWN2TreeBlueprint CreateBlueprintFromInstance( NWN2TreeInstance cInstance, IResourceRepository cRepository, bool bNewName )
		{
			NWN2TreeBlueprint newBlueprint = new NWN2TreeBlueprint();

			newBlueprint.CopyFromTemplate(cInstance);
			newBlueprint.Resource			= cInstance.Template;
			newBlueprint.Comment			= cInstance.Comment;
			
			newBlueprint.TemplateResRef = cInstance.Template.ResRef;
		
			// Determine the resource that we want to save to
			OEIResRef saveResRef = bNewName ? cRepository.GetTempResRef( cInstance.Template.ResRef, newBlueprint.ResourceType ) : cInstance.Template.ResRef;
			// This replaces the Resource assigned above from the instance with the newly created
			// resource, which is the one the data is written to.
			newBlueprint.Resource = cRepository.CreateResource( saveResRef, newBlueprint.ResourceType );

			// Save the data
			GFFFile myBlueprintFile = new GFFFile();
			// The GFF header's file type is the file extension for the blueprint's resource type,
			// and the struct is then saved with the blueprint flag set.
			myBlueprintFile.FileHeader.FileType = BWResourceTypes.GetFileExtension( newBlueprint.ResourceType );

			newBlueprint.SaveEverythingIntoGFFStruct( myBlueprintFile.TopLevelStruct, true );

			// The resource is released after the save, while still inside the using block that
			// disposes the stream.
			using ( Stream stream = newBlueprint.Resource.GetStream(true) )
			{
				myBlueprintFile.Save(stream);

				newBlueprint.Resource.Release();
			}
			return newBlueprint;
		}
		#endregion
		#endregion

	#endregion
	}
	
	

	#region NWN2InstanceData
	/// <summary>
	/// Holds the per-instance data composed into NWN2TreeInstance; Area and DebugStruct are
	/// excluded from serialization.
	/// </summary>
	[Serializable]
	public class NWN2InstanceData
	{
		public string Comment = string.Empty;

		[NonSerialized]
		public NWN2GameArea Area;
		public IResourceEntry Template;
		/// <summary>
		/// Every construction generates a new Guid, and loading replaces it only with a stored ID
		/// of valid length.
		/// </summary>
		public Guid ObjectID = Guid.NewGuid();
		
		[NonSerialized]
		public GFFStruct DebugStruct = null;
		/// <summary>
		/// Because the flag is static, turning it on affects every instance loaded afterwards, not
		/// a single object.
		/// </summary>
		public static bool UseDebugStruct = false;

		public NWN2InstanceData()
		{
		}

		#region Serialization Methods
		public void SaveEverythingIntoGFFStruct( GFFStruct cStruct, bool bIsBlueprint)
		{
			cStruct.Fields.Add( GFFField.CreateGFFField( "TemplateResRef", ResourceEntry.SafeResRef(Template) ) );
			// The Guid is stored as its 16-byte array, which is the length the loader checks for.
			cStruct.Fields.Add( GFFField.CreateGFFField( "ObjectId", ObjectID.ToByteArray() ) ); 
		}

		public void LoadEverythingFromGFFStruct( GFFStruct cStruct, bool bIsBlueprint, ushort usResourceType)
		{
			// The comment is read from its own "Comment" field; the save above writes none, as the
			// area keeps comments apart.
			Comment = cStruct.GetStringSafe("Comment");

			// An empty resref leaves Template null. Otherwise the entry is resolved through the
			// resource manager using the resource type the caller passed.
			OEIResRef resRef = cStruct.GetResRefSafe( "TemplateResRef" );

			if ( !resRef.IsEmpty() )
				Template = ResourceManager.Instance.GetEntry( resRef, usResourceType );
			else
				Template = null;

			// The ID is replaced only when exactly 16 bytes are present, so a missing field or any
			// other length keeps the Guid generated at construction.
			byte[] ba = cStruct.GetVoidDataSafe( "ObjectId", null );
			
			if ( ba != null && ba.Length == 16 )
				ObjectID = new Guid( ba );
		}
		#endregion
	}

	#endregion
}
