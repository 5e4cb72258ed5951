using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

using Microsoft.DirectX;

using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.OEIMath;
using OEIShared.IO.GFF;
using OEILocalization;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.Data;

namespace NWN2Toolset.NWN2.Groups
{
	/// <summary>
	///  This class represents a group of NWN2 instances.
	/// </summary>
	[ Serializable ]
	public class NWN2Group : INWN2SituatedInstance, INWN2Blueprint, INWN2Template, INWN2Exportable, INWN2Object, IOEISerializable
	{
		#region Event Members
		/// <summary>
		///  This event is fired whenever a property relevant to renderer 
		///  classification has been changed.
		/// </summary>
		public static EventHandler ClassificationChanged;
		#endregion
		
		#region Member Variables
		internal 	NWN2ObjectTemplateData				m_cTemplateData = new NWN2ObjectTemplateData();			// A structure that contains per type specific data.
		// instance members
		private		NWN2SituatedInstanceData			m_cInstanceData = new NWN2SituatedInstanceData();		// A structure that contains per instance specific data.
		[ NonSerialized ]
		private		PositionChangedHandler				m_cPositionChangedHandler = null;						// Event Handler used for Move Undo handling.
		[ NonSerialized ]
		private		OrientationChangedHandler			m_cOrientationChangedHandler = null;					// Event Handler used for Move Undo handling.
		[ NonSerialized ]
		private		LockPropertiesChangedHandler		m_LockPropertiesChangedHandler = null;					// Event Handler used for Lock Undo handling.

		// static members
		private	static		PositionChangedHandler			m_sCommonPositionChangedHandler = null;					// Event Handler shared between all instances, used for Move Undo handling.
		private	static		OrientationChangedHandler		m_sCommonOrientationChangedHandler = null;				// Event Handler shared between all instances, used for Move Undo handling.
		private	static		LockPropertiesChangedHandler	m_sCommonLockPropertiesChangedHandler = null;			// Event Handler shared between all instances, used for Lock Undo handling.
		
		private 	Guid								m_cGroupID;																		// Group unique ID.
		[ NonSerialized ]
		private 	NWN2GameArea						m_cArea;																		// Area
		private		bool								m_bCanUpdateAppearance = true;													// Indicates whether appearance updates may be performed.
		private		IResourceEntry						m_oResEntry;																	// Resource handle corresponding to this group.
		private		NWN2BlueprintLocationType			m_eBlueprintLocation;															// Where was the blueprint found?

		private		NWN2InstanceCollection				m_cGroupMembers = new NWN2InstanceCollection();									// List of instances in group.
		private		List<Vector3>						m_cGroupOffsets = new List<Vector3>();											// Each instance offset from the center.

		private		NWN2BlueprintData					m_cBlueprintData = new NWN2BlueprintData();										// A structure that contains per blueprint specific data.
		#endregion
		
		#region Constructors
		/// <summary>
		///  Default constructor.
		/// </summary>
		public NWN2Group()
		{
		}
		
		/// <summary>
		///  Constructor used when being loaded from a GFF Struct.
		/// </summary>
		/// <param name="cStruct">The GFF Struct used to initialize the instance.</param>
		public NWN2Group ( GFFStruct cStruct )
		{
			LoadEverythingFromGFFStruct( cStruct, true );
		}
		#endregion
		
		#region Public Properties
		#region Basics
		/// <summary>
		///  A file to leave for other developers to understand where this file came from 
		///  or what it is designed to do.
		/// </summary>
		[ OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" ), OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Group_Comment" ) ]
		public string Comment
		{
			get
			{
				return ( m_cBlueprintData.Comment );
			}
			set
			{
				m_cBlueprintData.Comment = value;
			}
		}

		/// <summary>
		///  The resource reference of the master template, if any, from which this group was spawned.
		/// </summary>
		[ OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" ), OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetResourceDummy_Blueprint_TemplateResRef" ) ]
		public OEIResRef TemplateResRef
		{
			get
			{
				return ( m_cBlueprintData.TemplateResRef );
			}
			set
			{
				m_cBlueprintData.TemplateResRef = value;
			}
		}
		
		[ Browsable( false ) ]
		public IResourceEntry Resource
		{
			get
			{
				return ( m_oResEntry );
			}
			set
			{
				m_oResEntry = value;
				// is this the right event to fire?
				if( NWN2EnvironmentTemplate.ClassificationChanged != null )
				{
					NWN2EnvironmentTemplate.ClassificationChanged( this, EventArgs.Empty );
				}
			}
		}

		/// <summary>
		///  The blueprint's file name, not including the file extension.
		/// </summary>
		[ OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" ), OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetResourceDummy_Blueprint_ResourceName" ) ]
		public OEIResRef ResourceName
		{
			get
			{
				return ( m_oResEntry.ResRef );
			}
			set
			{
				m_oResEntry.ResRef = value;
				// is this the right event to fire?
				if( NWN2EnvironmentTemplate.ClassificationChanged != null )
				{
					NWN2EnvironmentTemplate.ClassificationChanged( this, EventArgs.Empty );
				}
			}
		}

		[ Browsable( false ) ]
		public NWN2BlueprintLocationType BlueprintLocation
		{
			set
			{
				m_eBlueprintLocation = value;
			}
			get
			{
				return ( m_eBlueprintLocation );
			}
		}
		#endregion

		#region IOEIExportable Methods
		/// <summary>
		/// Writes the group to its own resource stream. Any exception from opening, writing or
		/// releasing is shown in a message box, as the other blueprints do.
		/// </summary>
		public void OEISerialize()
		{
			try
			{
				using( Stream cStream = Resource.GetStream( true ) )
				{
					OEISerialize( cStream );
					Resource.Release();
				}
			}
			catch( Exception ex )
			{
				System.Windows.Forms.MessageBox.Show( ex.ToString() );
			}
		}
		
		/// <summary>
		/// The GFF file type tag comes from the prefab resource type, so the header always names
		/// this file as a prefab whatever stream it is written to.
		/// </summary>
		public void OEISerialize( Stream cStream )
		{
			String		sExt;
			sExt = BWResourceTypes.GetFileExtension( ResourceType );
			GFFFile cFile = new GFFFile();
			cFile.FileHeader.FileType = sExt;
			// Saves in blueprint form, meaning each member is written out in full, not just
			// referenced by ID, so the file can rebuild the group without any area.
			SaveEverythingIntoGFFStruct( cFile.TopLevelStruct, true );
			cFile.Save( cStream );
		}
		
		/// <summary>
		/// Creates or overwrites the file even if it is read-only. The stream is closed once the
		/// write returns.
		/// </summary>
		public void OEISerialize( String sFilename )
		{
			using( FileStream cStream = CommonUtils.CreateWriteStreamOverwriteReadOnly( sFilename, FileMode.Create, FileAccess.Write, FileShare.None ) )
			{
				OEISerialize( cStream );
			}
		}

		/// <summary>
		/// Loading goes through AddObjectToGroup, so members are re-sorted by height and the
		/// offsets are rebuilt as each one is added.
		/// </summary>
		public void OEIUnserialize( Stream cStream )
		{
			GFFFile oFile = new GFFFile( cStream );
			LoadEverythingFromGFFStruct( oFile.TopLevelStruct, true );
		}

		public void OEIUnserialize( String sFilename )
		{
			using( FileStream cStream = new FileStream( sFilename, FileMode.Open, FileAccess.Read, FileShare.Read ) )
			{
				OEIUnserialize( cStream );
			}
		}
		#endregion

		#region INWN2Exportable methods
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection cEntryCollection = new ResourceEntryCollection();
			cEntryCollection.Add( Resource );
			return( cEntryCollection );
		}

		/// <summary>
		/// Version control gets the same single resource as export. Member templates are not pulled
		/// in as dependencies.
		/// </summary>
		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			// A Group only requires it's own resources for export and version control.
			// One of the big benefits to Group's is being able to reuse content without
			// forcing dependencies on it.
			return( GetResourcesToExport() );
		}


		/// <summary>
		/// Always empty. The blueprint form embeds the full member data, so nothing else has to
		/// ship with it.
		/// </summary>
		public ResourceEntryCollection GetResourceDependencies()
		{
			return new ResourceEntryCollection();
		}
		[ Browsable( false ) ]
		public string VersionControlName
		{
			// Falls back to the tag when no resource is attached yet, for example for a group that
			// was only placed in an area.
			get
			{
				if( Resource != null )
				{
					return Resource.FullName;
				}
				else
				{
					return this.Name;
				}
			}
		}
		#endregion

		#region Localized Name
		/// <summary>
		///  The name of the blueprint when displayed to the player.
		/// </summary>
		[ OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Group_LocalizedName" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" ) ]
		public OEIExoLocString LocalizedName
		{
			set
			{
				// commit the change
				m_cTemplateData.LocalizedName = value;

				// is this the right event to fire?
				if( ClassificationChanged != null )
				{
					ClassificationChanged( this, EventArgs.Empty );
				}
			}
			get
			{
				return ( m_cTemplateData.LocalizedName );
			}
		}
		#endregion

		#region Localized Description
		/// <summary>
		///  The description of the blueprint when displayed to the player.
		/// </summary>
		[ OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Group_LocalizedDescription" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" ) ]
		public OEIExoLocString LocalizedDescription
		{
			set
			{
				// commit the change
				m_cTemplateData.LocalizedDescription = value;
			}
			get
			{
				return ( m_cTemplateData.LocalizedDescription );
			}
		}
		#endregion

		#region ResourceType
		/// <summary>
		///  Returns the data type for a Group.
		/// </summary>
		[ Browsable(false) ]
		public ushort ResourceType
		{
			get
			{
				return( BWResourceTypes.GetResourceType( "prefab" ));
			}
		}
		#endregion

		#region Tag
		/// <summary>
		///  This data type matches the tag that will eventually be spawned in game.
		/// </summary>
		[ OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Group_Tag" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" ) ]
		public string Tag
		{
			get
			{
				return ( m_cTemplateData.Tag );
			}
			// The old tag is captured before the write, so name-change listeners receive both
			// values.
			set
			{
				String		sOldName = m_cTemplateData.Tag;
				m_cTemplateData.Tag = value;
				if( NameChanged != null )
				{
					NameChanged( this, new NameChangedEventArgs( this, sOldName, value ) );
				}
				// is this the right event to fire?
				if( ClassificationChanged != null )
				{
					ClassificationChanged( this, EventArgs.Empty );
				}
			}
		}
		#endregion

		#region Variables
		/// <summary>
		///  This function returns a table of scripting variables and provides a method to 
		///  edit the values.
		/// </summary>
		[ Browsable( false ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Variables ) ]
		public NWN2ScriptVarTable Variables
		{
			set
			{
				m_cTemplateData.Variables = value;
			}
			get
			{
				return ( m_cTemplateData.Variables );
			}
		}
		#endregion

		#region Classification
		/// <summary>
		///  The game level classification for a blueprint.
		/// </summary>
		[ OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Group_Classification" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" ) ]
		public string Classification
		{
			set
			{
				// commit the change
				m_cTemplateData.Classification = value;

				// is this the right event to fire?
				if( ClassificationChanged != null )
				{
					ClassificationChanged( this, EventArgs.Empty );
				}
			}
			get
			{
				return ( m_cTemplateData.Classification );
			}
		}
		#endregion

		#region INWN2Saveable Methods
		/// <summary>
		///  This function will save the data into the GFFStruct passed into it.
		/// </summary>
		/// <param name="cStruct">The GFFStruct where this data will be stored.</param>
		/// <param name="bIsBlueprint">Indicates whether the GFFStruct represents a blueprint.</param>
		public void SaveEverythingIntoGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			// The template data is written under the "Prefab List" label, and
			// LoadEverythingFromGFFStruct and LoadFromGFFStruct read it back under the same label.
			// Keep the three in step.
			m_cBlueprintData.SaveEverythingIntoGFFStruct( cStruct, true );
			m_cTemplateData.SaveIntoGFFStruct( cStruct, true, "Prefab List" );
			
			GFFList cListData = new GFFList();
			// write instance list
			foreach( INWN2Instance cInstance in GroupCollection )
			{
				GFFStruct cInstanceStruct = new GFFStruct();
				// "Type" is stored as the integer value of the member's NWN2ObjectType. The loader
				// uses that number directly as an index into its constructor table.
				cInstanceStruct.Fields.Add( GFFField.CreateGFFField( "Type", (int)cInstance.ObjectType ) );
				cInstance.SaveEverythingIntoGFFStruct( cInstanceStruct, false );
				cListData.StructList.Add( cInstanceStruct );
			}
			cStruct.Fields.Add( GFFField.CreateGFFField( "ObjectList", cListData ) );
		}
		
		/// <summary>
		///  This function will attempt to populate the instance's data with data found in the
		///  Struct passed into it.
		/// </summary>
		/// <param name="cStruct">The GFFStruct containing the data.</param>
		/// <param name="bIsBlueprint">Indicates whether the GFFStruct represents a blueprint.</param>
		public void LoadEverythingFromGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			// This mirrors SaveEverythingIntoGFFStruct. Any field added there must be read here in
			// the same form.
			m_cBlueprintData.LoadEverythingFromGFFStruct( cStruct, true );
			m_cTemplateData.LoadFromGFFStruct( cStruct, true, BWResourceTypes.GetResourceType( "prefab" ), "Prefab List" );
			
			// load instance list
			Type[]						aInstanceConstructors = new Type[]	{	typeof(NWN2CreatureInstance),
																				typeof(NWN2DoorInstance),
																				typeof(NWN2EncounterInstance),
																				typeof(NWN2ItemInstance),
																				typeof(NWN2PlaceableInstance),
																				typeof(NWN2SoundInstance),
																				typeof(NWN2StaticCameraInstance),
																				typeof(NWN2StoreInstance),
																				typeof(NWN2TriggerInstance),
																				typeof(NWN2WaypointInstance),
																				typeof(NWN2EnvironmentInstance),
																				typeof(NWN2TreeInstance),
																				typeof(NWN2LightInstance),
																				typeof(NWN2PlacedEffectInstance),
																				};
			// A struct without "ObjectList" loads as a group with no members.
			if( cStruct.Contains( "ObjectList" ) )
			{
				GFFList cListData = cStruct["ObjectList"].Value as GFFList;
				foreach( GFFStruct cInstanceStruct in cListData.StructList )
				{
					// A missing "Type" field reads as 0 and so builds the first type in the table.
					// The table order must match the numeric values of NWN2ObjectType exactly,
					// because this cast is used as the index with no lookup.
					NWN2ObjectType eInstanceType = (NWN2ObjectType)cInstanceStruct.GetIntSafe( "Type", 0 );
					INWN2Instance cNewObject = null;
					// Each listed type needs a public parameterless constructor. A value past the
					// end of the table makes the indexing throw.
					cNewObject = aInstanceConstructors[(int)eInstanceType].GetConstructor( Type.EmptyTypes ).Invoke( null ) as INWN2Instance;
					if( cNewObject != null )
					{
						cNewObject.LoadEverythingFromGFFStruct( cInstanceStruct, false );
						// Adding one member at a time keeps the height ordering and recomputes the
						// group position after every addition.
						AddObjectToGroup( cNewObject );
					}
				}
			}
		}
		#endregion

		#region INWN2SituatedInstance Members
		#region HeightLock
		/// <summary>
		///  This property returns/sets the state of the HeightLock flag which determines whether
		///  the instance can have its height changed.  Usually a parent instance method will need
		///  direct access to change this value.
		/// </summary>
		public bool HeightLock
		{
			get
			{
				return( m_cInstanceData.HeightLock );
			}
			set
			{
				m_cInstanceData.HeightLock = value;
				if ( InstanceLockPropertiesChanged != null )
				{
					InstanceLockPropertiesChanged( this, m_cInstanceData.HeightLock, m_cInstanceData.PositionLock, m_cInstanceData.Stackable );
				}
				if ( m_sCommonLockPropertiesChangedHandler != null )
				{
					m_sCommonLockPropertiesChangedHandler( this, m_cInstanceData.HeightLock, m_cInstanceData.PositionLock, m_cInstanceData.Stackable );
				}
			}
		}
		#endregion

		#region PositionLock
		/// <summary>
		///  This property returns/sets the state of the PositionLock flag which determines whether
		///  the instance can have its position changed.  Usually a parent instance method will need
		///  direct access to change this value.
		/// </summary>
		public bool PositionLock
		{
			get
			{
				return( m_cInstanceData.PositionLock );
			}
			set
			{
				m_cInstanceData.PositionLock = value;
				if ( InstanceLockPropertiesChanged != null )
				{
					InstanceLockPropertiesChanged( this, m_cInstanceData.HeightLock, m_cInstanceData.PositionLock, m_cInstanceData.Stackable );
				}
				if ( m_sCommonLockPropertiesChangedHandler != null )
				{
					m_sCommonLockPropertiesChangedHandler( this, m_cInstanceData.HeightLock, m_cInstanceData.PositionLock, m_cInstanceData.Stackable );
				}
			}
		}
		#endregion

		#region Stackable
		/// <summary>
		///  This property returns/sets the state of the Stackable flag which determines whether
		///  the instance can have another instance placed on top of it.  Usually a parent instance 
		///  method will need direct access to change this value.
		/// </summary>
		[ Browsable(false) ]
		public bool Stackable
		{
			get
			{
				return( m_cInstanceData.Stackable );
			}
			set
			{
				m_cInstanceData.Stackable = value;
				if ( InstanceLockPropertiesChanged != null )
				{
					InstanceLockPropertiesChanged( this, m_cInstanceData.HeightLock, m_cInstanceData.PositionLock, m_cInstanceData.Stackable );
				}
				if ( m_sCommonLockPropertiesChangedHandler != null )
				{
					m_sCommonLockPropertiesChangedHandler( this, m_cInstanceData.HeightLock, m_cInstanceData.PositionLock, m_cInstanceData.Stackable );
				}
			}
		}
		#endregion

		#region Position
		/// <summary>
		///  This property gets/sets the instance's Position.  When set to a value, it will
		///  trigger appropriate callbacks for member and static members, and the HeightLock and
		///  PositionLock flags will be respected.
		/// </summary>
		[ Browsable( false ), TypeConverter( typeof( Vector3TypeConverter ) ) ]
		public Vector3 Position
		{
			get
			{
				return( m_cInstanceData.Position );
			}
			set
			{
				// A position-locked group ignores the new value completely and raises no events,
				// so undo records nothing.
				if ( PositionLock == true )
				{
					return;
				}

				// The old position is kept for the event arguments, so undo can move the group
				// back.
				Vector3		cOldPosition = m_cInstanceData.Position;
				m_cInstanceData.Position = value;
				// With HeightLock on, only X and Y take the new value. For example, setting
				// (5,5,9) on a group at (0,0,2) leaves it at (5,5,2).
				if ( HeightLock == true )
				{
					m_cInstanceData.Position.Z = cOldPosition.Z;
				}

				if ( InstancePositionChanged != null )
				{
					// The last argument tells listeners whether the height may have changed. It is
					// false whenever HeightLock is on.
					InstancePositionChanged( this, new PositionChangedEventArgs( cOldPosition, m_cInstanceData.Position, HeightLock == false ) );
				}
				if ( m_sCommonPositionChangedHandler != null )
				{
					m_sCommonPositionChangedHandler( this, new PositionChangedEventArgs( cOldPosition, m_cInstanceData.Position, HeightLock == false ) );
				}
			}
		}

		/// <summary>
		///  This property gets/sets the instance's Position without performing any snapping
		///  operations.  Listeners are notified that the height was not changed.
		/// </summary>
		[ TypeConverter( typeof( Vector3TypeConverter ) ) ]
		public Vector3 PositionNoSnap
		{
			get
			{
				return( m_cInstanceData.Position );
			}
			// Follows the same lock rules as Position. The only difference is that listeners are
			// always told the height did not change.
			set
			{
				if ( PositionLock == true )
				{
					return;
				}

				Vector3		cOldPosition = m_cInstanceData.Position;
				m_cInstanceData.Position = value;
				if ( HeightLock == true )
				{
					m_cInstanceData.Position.Z = cOldPosition.Z;
				}

				if ( InstancePositionChanged != null )
				{
					InstancePositionChanged( this, new PositionChangedEventArgs( cOldPosition, m_cInstanceData.Position, false ) );
				}
				if ( m_sCommonPositionChangedHandler != null )
				{
					m_sCommonPositionChangedHandler( this, new PositionChangedEventArgs( cOldPosition, m_cInstanceData.Position, false ) );
				}
			}
		}
		#endregion
		
		#region Orientation
		/// <summary>
		///  This property gets/sets the instance's Orientation.  When set to a value, it will
		///  trigger appropriate callbacks for member and static members.
		/// </summary>
		[ ReadOnly(true) ]
		public RHQuaternion Orientation
		{
			get
			{
				return( m_cInstanceData.Orientation );
			}
			set
			{
				// Orientation has no lock check. Every assignment is stored and announced.
				RHQuaternion	cOldOrientation = m_cInstanceData.Orientation;
				m_cInstanceData.Orientation = value;

				if ( InstanceOrientationChanged != null )
				{
					InstanceOrientationChanged( this, new OrientationChangedEventArgs( cOldOrientation, m_cInstanceData.Orientation ) );
				}
				if ( m_sCommonOrientationChangedHandler != null )
				{
					m_sCommonOrientationChangedHandler( this, new OrientationChangedEventArgs( cOldOrientation, m_cInstanceData.Orientation ) );
				}
			}
		}
		#endregion

		#region SyncPosition
		/// <summary>
		///  This function will update the instance's position without notifying Move Undo/Redo.
		/// </summary>
		/// <param name="cPosition">The Vector3 value to set the instance's position to.</param>
		public void SyncPosition( Vector3 cPosition )
		{
			// Writes the position directly. Locks are bypassed and no listener is called, so the
			// change never reaches Move Undo/Redo.
			m_cInstanceData.Position = cPosition;
		}
		#endregion
		
		#region InstancePositionChanged
		/// <summary>
		///  This property can be used to set/get the Position changed callback used by the instance.
		///  It should be saved off by an author before this property is set in case it needs to be
		///  restored later.
		/// </summary>
		[ Browsable( false ) ]
		public PositionChangedHandler InstancePositionChanged
		{
			get
			{
				return ( m_cPositionChangedHandler );
			}
			set
			{
				m_cPositionChangedHandler = value;
			}
		}
		#endregion
		
		#region InstanceOrientationChanged
		/// <summary>
		///  This property can be used to set/get the Orientation changed callback used by the instance.
		///  It should be saved off by an author before this property is set in case it needs to be
		///  restored later.
		/// </summary>
		[ Browsable( false ) ]
		public OrientationChangedHandler InstanceOrientationChanged
		{
			get
			{
				return ( m_cOrientationChangedHandler );
			}
			set
			{
				m_cOrientationChangedHandler = value;
			}
		}
		#endregion
		
		#region InstanceLockPropertiesChanged
		/// <summary>
		///  This property can be used to set/get the Lock Property changed callback used by the instance.
		///  It should be saved off by an author before this property is set in case it needs to be
		///  restored later.
		/// </summary>
		[ Browsable( false ) ]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get
			{
				return ( m_LockPropertiesChangedHandler );
			}
			set
			{
				m_LockPropertiesChangedHandler = value;
			}
		}
		#endregion
		#endregion

		#region StaticLockPropertiesChanged
		/// <summary>
		///  This event is used to add/remove Lock Property changed callbacks shared by all instances.
		/// </summary>
		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged
		{
			// These accessors are synchronized, so adding or removing shared handlers from
			// different threads cannot lose a subscription.
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add
			{
				m_sCommonLockPropertiesChangedHandler += value;
			}
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove
			{
				m_sCommonLockPropertiesChangedHandler -= value;
			}
		}
		#endregion
		#region StaticOrientationChanged
		/// <summary>
		///  This event is used to add/remove Orientation changed callbacks shared by all instances.
		/// </summary>
		public static event OrientationChangedHandler StaticOrientationChanged
		{
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add
			{
				m_sCommonOrientationChangedHandler += value;
			}
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove
			{
				m_sCommonOrientationChangedHandler -= value;
			}
		}
		#endregion
		#region StaticPositionChanged
		/// <summary>
		///  This event is used to add/remove Position changed callbacks shared by all instances.
		/// </summary>
		public static event PositionChangedHandler StaticPositionChanged
		{
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add
			{
				m_sCommonPositionChangedHandler += value;
			}
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove
			{
				m_sCommonPositionChangedHandler -= value;
			}
		}
		#endregion
		
		#region StaticPositionChangedHandler
		/// <summary>
		///  This property can be used to set/get the Position changed callback shared by all instances.
		///  It should be saved off by an author before this property is set in case it needs to be
		///  restored later.
		/// </summary>
		[ Browsable( false ) ]
		public PositionChangedHandler StaticPositionChangedHandler
		{
			get
			{
				return ( m_sCommonPositionChangedHandler );
			}
			// This setter is on an instance, but it replaces the handler shared by every group,
			// not just this one. Save the previous value if it must be restored.
			set
			{
				m_sCommonPositionChangedHandler = value;
			}
		}
		#endregion
		
		#region StaticOrientationChangedHandler
		/// <summary>
		///  This property can be used to set/get the Orientation changed callback shared by all instances.
		///  It should be saved off by an author before this property is set in case it needs to be
		///  restored later.
		/// </summary>
		[ Browsable( false ) ]
		public OrientationChangedHandler StaticOrientationChangedHandler
		{
			get
			{
				return ( m_sCommonOrientationChangedHandler );
			}
			// Replaces the orientation handler shared by all groups, so it affects every group,
			// not only this one.
			set
			{
				m_sCommonOrientationChangedHandler = value;
			}
		}
		#endregion
		
		#region StaticLockPropertiesChangedHandler
		/// <summary>
		///  This property can be used to set/get the Lock Property changed callback used shared by all instances.
		///  It should be saved off by an author before this property is set in case it needs to be
		///  restored later.
		/// </summary>
		[ Browsable( false ) ]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get
			{
				return ( m_sCommonLockPropertiesChangedHandler );
			}
			// Replaces the lock handler shared by all groups, so it affects every group, not only
			// this one.
			set
			{
				m_sCommonLockPropertiesChangedHandler = value;
			}
		}

		#endregion

		#region INWN2Instance Members

		/// <summary>
		/// A group never reports a parent group, and assignments to this property are ignored.
		/// </summary>
		public NWN2Group Group
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		///  This method updates the group's offset list based on the current member
		///  positions so that if any group member is moved, the others will follow.
		/// </summary>
		public void RecalculateGroupPosition()
		{
			// sum the positions of all objects in the group
			Vector3 cSum = new Vector3( 0, 0, 0 );
			// Starts at float.MaxValue so the first member's height always becomes the minimum.
			float fMinZ = float.MaxValue;
			foreach ( INWN2SituatedInstance cInstance in GroupCollection )
			{
				fMinZ = Math.Min( fMinZ, cInstance.Position.Z );
				cSum += cInstance.Position;
			}
			// normalize the position
			cSum *= (1.0f / GroupCollection.Count);
			// only translate vertically
			cSum.Z = fMinZ;

			// update the member offsets
			m_cGroupOffsets.Clear();
			// Offsets are stored in the same order as GroupCollection, and GetObjectGroupOffset
			// relies on that order. Any change to member order needs this method to run again. The
			// group position is X and Y averaged over all members, with Z set to the lowest
			// member. For example, members at (0,0,2) and (4,2,5) give (2,1,2) and offsets
			// (-2,-1,0) and (2,1,3).
			foreach ( INWN2SituatedInstance cInstance in GroupCollection )
			{
				m_cGroupOffsets.Add( cInstance.Position - cSum );
			}

			// update the actual instance position
			Position = cSum;
		}

		public void AddObjectToGroup( INWN2Instance cInstance )
		{
			// Duplicates are ignored, and so are members that cannot be placed in the scene.
			// Neither case changes the group position.
			if ( m_cGroupMembers.Contains( cInstance ) || !( cInstance is INWN2SituatedInstance ) )
			{
				return;
			}

			INWN2SituatedInstance cSituated = cInstance as INWN2SituatedInstance;

			// insert the instance into the appropriate position to preserve the sorted-ness of the listing
			// (later entries should be lower and have Z-order rendering priority)
			int nInsertionPoint = 0;
			// Members are kept in ascending Z order as of insertion time. A member with the same
			// height goes after the existing ones. For example, adding Z=2 to members at Z 1 and 3
			// inserts it at index 1.
			foreach ( INWN2SituatedInstance cGroupMember in m_cGroupMembers )
			{
				if ( cSituated.Position.Z < cGroupMember.Position.Z )
				{
					break;
				}
				++nInsertionPoint;
			}
			m_cGroupMembers.Insert( nInsertionPoint, cInstance );

			// set the group to this group and recalculate
			cSituated.Group = this;
			RecalculateGroupPosition();
		}

		public void RemoveObjectFromGroup( INWN2Instance cInstance )
		{
			m_cGroupMembers.Remove( cInstance );
			if( cInstance is INWN2SituatedInstance )
			{
				( cInstance as INWN2SituatedInstance ).Group = null;
			}

			// The position is recomputed even when the instance was not a member.
			RecalculateGroupPosition();
		}

		public Vector3 GetObjectGroupOffset( INWN2Instance cInstance )
		{
			// The index into the member list is used directly as the index into the offset list,
			// which is only valid while both have the same order and length.
			int nIndex = m_cGroupMembers.IndexOf( cInstance );
			return ( m_cGroupOffsets[ nIndex ] );
		}
		#endregion

		#region INWN2Saveable Methods
		#region SaveIntoGFFStruct
		/// <summary>
		///  This function will save the data into the GFFStruct passed into it.
		/// </summary>
		/// <param name="cStruct">The GFFStruct where this data will be stored.</param>
		public void SaveIntoGFFStruct( GFFStruct cStruct )
		{
			// Area form writes only member IDs, not member data. Loading needs the area that holds
			// those instances.
			m_cTemplateData.SaveIntoGFFStruct( cStruct, true, "Prefab List" );
			
			GFFList cListData = new GFFList();
			// write instance list
			foreach ( INWN2Instance cInstance in GroupCollection )
			{
				GFFStruct cInstanceStruct = new GFFStruct();
				// The GUID is stored as its 16 raw bytes. LoadFromGFFStruct skips any entry of a
				// different length.
				cInstanceStruct.Fields.Add( GFFField.CreateGFFField( "id", cInstance.ObjectID.ToByteArray() ) );
				cListData.StructList.Add( cInstanceStruct );
			}
			cStruct.Fields.Add( GFFField.CreateGFFField( "ObjectList", cListData ) );
		}
		#endregion

		#region LoadFromGFFStruct
		/// <summary>
		///  This function will attempt to populate the instance's data with data found in the
		///  Struct passed into it.
		/// </summary>
		/// <param name="cStruct">The GFFStruct containing the data.</param>
		/// <param name="cArea">The NWN2GameArea to link up instance references with.</param>
		public void LoadFromGFFStruct( GFFStruct cStruct, NWN2GameArea cArea )
		{
			m_cTemplateData.LoadFromGFFStruct( cStruct, true, BWResourceTypes.GetResourceType( "prefab" ), "Prefab List" );
			
			// Each stored ID is searched for in every instance collection of the area. IDs with no
			// match are silently dropped from the group.
			GFFList cListData = cStruct.GetListSafe( "ObjectList" );
			foreach ( GFFStruct cStructData in cListData.StructList )
			{
				byte[]		aData = cStructData.GetVoidDataSafe( "id", null );
				if ( aData == null || aData.Length != 16 )
				{
					continue;
				}
				INWN2Instance	cInstance = null;

				foreach ( NWN2InstanceCollection cAreaInstances in cArea.AllInstances )
				{
					cInstance = cAreaInstances[ new Guid( aData ) ];
					if ( cInstance != null )
					{
						// If an ID is found in more than one collection, AddObjectToGroup's
						// duplicate check keeps only one entry.
						AddObjectToGroup( cInstance );
					}
				}
			}

			RecalculateGroupPosition();
		}
		#endregion
		#endregion

		#region Factory functions
		/// <summary>
		///  This function is used to create a blueprint resource handle for editing.  This
		///  resource is not saved with this call and must be saved by the caller.
		/// </summary>
		/// <param name="cBlueprint"></param>
		/// <param name="cRepository"></param>
		/// <param name="bNewName"></param>
		/// <returns></returns>
		public static NWN2Group CreateFromBlueprint( NWN2Group cBlueprint, IResourceRepository cRepository, bool bNewName )
		{
			NWN2Group cNewBlueprint = new NWN2Group();
			// The blueprint data is deep-copied through serialization, so later edits to the copy
			// do not change the source group.
			cNewBlueprint.m_cBlueprintData = CommonUtils.SerializationClone( cBlueprint.m_cBlueprintData ) as NWN2BlueprintData;
			// With bNewName set, a temporary resref derived from the source is used. Otherwise the
			// new resource reuses the source's resref.
			OEIResRef		oNewName = bNewName == true ? cRepository.GetTempResRef( cBlueprint.Resource.ResRef, cNewBlueprint.ResourceType ) : cBlueprint.Resource.ResRef;
			cNewBlueprint.Resource = cRepository.CreateResource( oNewName, cNewBlueprint.ResourceType );
			
			GFFFile cNewFile = new GFFFile();
			cNewFile.FileHeader.FileType = BWResourceTypes.GetFileExtension( cNewBlueprint.ResourceType );
			// Only the cloned blueprint data and the new, empty member list are written here. The
			// source's members and template data are not copied.
			cNewBlueprint.SaveEverythingIntoGFFStruct( cNewFile.TopLevelStruct, true );
			using ( Stream cStream = cNewBlueprint.Resource.GetStream( true ) )
			{
				cNewFile.Save( cStream );
				// The resource is released inside the using block, before the stream is disposed.
				cNewBlueprint.Resource.Release();
			}
			
			return( cNewBlueprint );
		}

		/// <summary>
		///  This function is used to convert a group instance that was placed in the scene to
		///  a blueprint that's ready to be placed.  It will set up resource handles and save the
		///  blueprint to to disk.
		/// </summary>
		/// <param name="cInstance">The group entity to convert to a blueprint.</param>
		/// <param name="cRepository">The repository that will be associated with the new blueprint.</param>
		/// <param name="bNewName">Determines whether the blueprint replaces the group instance binary on disk.</param>
		/// <returns>The newly saved to file blueprint</returns>
		public static NWN2Group CreateBlueprintFromInstance( NWN2Group cInstance, IResourceRepository cRepository, bool bNewName )
		{
			NWN2Group cNewBlueprint = new NWN2Group();
			// Follows CreateFromBlueprint, but also copies the members and template data. The
			// source instance needs a non-null Resource, because its resref is read for the new name.
			cNewBlueprint.m_cBlueprintData = CommonUtils.SerializationClone( cInstance.m_cBlueprintData ) as NWN2BlueprintData;
			OEIResRef		oNewName = bNewName == true ? cRepository.GetTempResRef( cInstance.Resource.ResRef, cNewBlueprint.ResourceType ) : cInstance.Resource.ResRef;
			cNewBlueprint.Resource = cRepository.CreateResource( oNewName, cNewBlueprint.ResourceType );
			
			GFFFile cNewFile = new GFFFile();
			cNewFile.FileHeader.FileType = BWResourceTypes.GetFileExtension( cNewBlueprint.ResourceType );
			cInstance.SaveEverythingIntoGFFStruct( cNewFile.TopLevelStruct, true );
			cNewBlueprint.LoadEverythingFromGFFStruct( cNewFile.TopLevelStruct, true );
			using ( Stream cStream = cNewBlueprint.Resource.GetStream( true ) )
			{
				cNewFile.Save( cStream );
				cNewBlueprint.Resource.Release();
			}
			
			return( cNewBlueprint );
		}

		/// <summary>
		///  This function is used to create a copy of a group blueprint.  The blueprint information is copied,
		///  but instance specific data is not, which makes it primarily useful for reverting a group to
		///  its original state.  No resource handles will be allocated for this reason.
		/// </summary>
		/// <param name="cBlueprint">The blueprint being copied.</param>
		/// <returns>A new blueprint containing a copy of the blueprint's template information.</returns>
		public static NWN2Group CreateFromBlueprint( NWN2Group cBlueprint )
		{
			NWN2Group cNewBlueprint = new NWN2Group();
			// CopyFromTemplate has an empty body, so the result is a fresh default group.
			cNewBlueprint.CopyFromTemplate( cBlueprint );
			
			return( cNewBlueprint );
		}
		#endregion

		#region INWN2Object Members

		/// <summary>
		///  Groups are always prefabs, so return this for the object type.
		/// </summary>
		[ Browsable( false ) ]
		public NWN2ObjectType ObjectType
		{
			get
			{
				return NWN2ObjectType.Prefab;
			}
		}

		#region Name
		/// <summary>
		///  Objects get their names from the template name.
		/// </summary>
		[ OEICategory( typeof( NWN2ToolsetResourceDummy ), "General" ), Browsable( false ) ]
		public string Name
		{
			get
			{
				return ( m_cTemplateData.Tag );
			}
			set
			{
				// Name and Tag share one field, but setting Name raises neither the name-change
				// nor the classification event.
				m_cTemplateData.Tag = value;
			}
		}
		#endregion

		#region NameChanged
		/// <summary>
		///  This event is raised when any method shifts the high level name to a new
		///  name.  It is generally only fired when the object is renamed.  It exists for
		///  limited backwards compatibility reasons.
		/// </summary>
		[ Browsable( false ) ]
		public NameChangedEventHandler NameChanged
		{
			get
			{
				// Always null, and assignments are ignored, so the Tag setter never raises a
				// name-change event.
				return( null );
			}
			set
			{
			}
		}
		#endregion
		
		#region CopyFromTemplate
		/// <summary>
		///  This method copies the relevant template data from an existing object and updates
		///  the current object's state accordingly in preparation for being placed.
		/// </summary>
		/// <param name="cTemplate">The object whose template data is being copied.</param>
		public void CopyFromTemplate( INWN2Template cTemplate )
		{
		}
		#endregion

		#endregion
		
		#region Appearance Updates
		/// <summary>
		///  Triggers the appearance system into queueing appearance updates.
		/// </summary>
		public void BeginAppearanceUpdate()
		{
			// While this flag is false, CanUpdateAppearance tells callers to queue updates rather
			// than apply them.
			m_bCanUpdateAppearance = false;
		}

		/// <summary>
		///  Triggers the appearance system to stop queueing appearance updates.
		/// </summary>
		public void EndAppearanceUpdate()
		{
			m_bCanUpdateAppearance = true;
		}
		
		/// <summary>
		///  Determines whether appearance updates are queued.  This does not check whether updates
		///  have been queued.
		/// </summary>
		/// <returns>False if appearance update events are being queued, true otherwise.</returns>
		public bool CanUpdateAppearance()
		{
			return ( m_bCanUpdateAppearance );
		}
		#endregion
		
		#region GroupID
		/// <summary>
		///  This property retrieves the unique GroupID member.
		/// </summary>
		[ Browsable( false ) ]
		public Guid GroupID
		{
			get
			{
				return ( m_cGroupID );
			}
			set
			{
				m_cGroupID = value;
			}
		}
		#endregion

		#region Area
		/// <summary>
		///  This property manages the parent NWN2GameArea pointer of this group.  Since
		///  some groups can be in multiple areas, the pointer is used to specify which
		///  area the group actually is in.
		/// </summary>
		[ Browsable( false ) ]
		public NWN2GameArea Area
		{
			get
			{
				return( m_cArea );
			}
			set
			{
				m_cArea = value;
			}
		}
		#endregion
		#region GroupCollection
		/// <summary>
		///  This property returns references to the group's members which
		///  currently consists of a collection of instances.  These may or may not be
		///  loaded yet.
		/// </summary>
		[ Browsable( false ) ]
		public NWN2InstanceCollection GroupCollection
		{
			get
			{
				return( m_cGroupMembers );
			}
		}
		#endregion
		#endregion
	}
}
