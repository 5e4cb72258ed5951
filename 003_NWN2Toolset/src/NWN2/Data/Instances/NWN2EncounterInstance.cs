using System;
using System.Collections;
using System.ComponentModel;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Blueprints;
using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.IO.GFF;
using Microsoft.DirectX;
using OEIShared.OEIMath;
using NWN2Toolset.NWN2.NetDisplay;
using OEILocalization;
using NWN2Toolset.NWN2.Groups;

namespace NWN2Toolset.NWN2.Data.Instances
{
	/// <summary>
	/// Instance of a Encounter
	/// </summary>
	[Serializable()]
	public class NWN2EncounterInstance : NWN2EncounterTemplate, INWN2Instance, INWN2Template, INWN2SituatedInstance, INWN2Exportable, IRunOnSerializationClone
	{
		#region Instance Events
		
		/// <summary>
		/// Per-instance handlers are not serialized, so a cloned or deserialized instance starts
		/// with no listeners and callers must reattach them.
		/// </summary>
		[NonSerialized]
		private PositionChangedHandler m_oInstancePositionChanged = null;
		[NonSerialized]
		private OrientationChangedHandler m_oInstanceOrientationChanged = null;
		[NonSerialized]
		private LockPropertiesChangedHandler m_oInstanceLockPropertiesChanged = null;
		
		/// <summary>
		/// Static handlers are shared by every encounter instance and fire after the per-instance
		/// handler for the same change.
		/// </summary>
		private static PositionChangedHandler m_oStaticPositionChanged = null;
		private static OrientationChangedHandler m_oStaticOrientationChanged = null;
		private static LockPropertiesChangedHandler m_oStaticLockPropertiesChanged = null;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public NWN2EncounterInstance() : base ()
		{
			// Hooks the spawn point collection events, so any path that swaps in a new SpawnPoints
			// collection has to call InitCtorData again or the view stops refreshing.
			InitCtorData();
		}
		
		#region Init from a CopyCtor or Attach from Castable
		/// <summary>
		/// Init Constructor data
		/// </summary>
		public void InitCtorData()
		{
			// Every insert, remove or clear of a spawn point asks the display manager to redraw
			// this instance, so a bulk change redraws once per item.
			this.SpawnPoints.Inserted += new OEICollectionWithEvents.ChangeHandler( HandleEncounterSpawnPointInserted );
			this.SpawnPoints.Removed  += new OEICollectionWithEvents.ChangeHandler( HandleEncounterSpawnPointRemoved );
			this.SpawnPoints.Cleared  += new OEICollectionWithEvents.ClearHandler( HandleEncounterSpawnPointCleared );
		}

		/// <summary>
		/// event handler for when a spawn point is added
		/// </summary>
		/// <param name="cList"></param>
		/// <param name="iIndex"></param>
		/// <param name="oValue"></param>
		public void HandleEncounterSpawnPointInserted( OEICollectionWithEvents cList, int iIndex, object oValue )
		{
			NWN2NetDisplayManager.Instance.UpdateAppearanceForInstance( this );
		}

		/// <summary>
		/// event handler for when a spawn point is removed
		/// </summary>
		/// <param name="cList"></param>
		/// <param name="iIndex"></param>
		/// <param name="oValue"></param>
		public void HandleEncounterSpawnPointRemoved( OEICollectionWithEvents cList, int iIndex, object oValue )
		{
			NWN2NetDisplayManager.Instance.UpdateAppearanceForInstance( this );
		}

		/// <summary>
		/// event handler for when a spawn point is cleared
		/// </summary>
		/// <param name="cList"></param>
		public void HandleEncounterSpawnPointCleared( OEICollectionWithEvents cList )
		{
			NWN2NetDisplayManager.Instance.UpdateAppearanceForInstance( this );
		}
		
		#endregion

		// Instance Data
		private NWN2InstanceData m_cInstanceData = new NWN2InstanceData();
		private NWN2SituatedInstanceData	m_cSituatedInstanceData	= new NWN2SituatedInstanceData();
		private Vector3Collection m_cGeometry = new Vector3Collection();
		private NWN2EncounterSpawnPointCollection		m_cSpawnPoints			= new NWN2EncounterSpawnPointCollection();
		private NWN2EncounterSpawnPointCollection		m_cShownSpawnPoints		= new NWN2EncounterSpawnPointCollection();

		#region NWN2EncounterInstance Properties
		/// <summary>
		/// template
		/// </summary>
		[OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Template" )]
		[ResourceEntry( "UTE" )]
		public IResourceEntry Template
		{
			get { return m_cInstanceData.Template; }
			set { m_cInstanceData.Template = value; }
		}

		/// <summary>
		/// Comment
		/// </summary>
		[OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Comment" )]
		public  string Comment
		{
			get { return m_cInstanceData.Comment; }
			set { m_cInstanceData.Comment = value; }
		}

		/// <summary>
		/// The debug GIT Struct.
		/// </summary>
		[Browsable( false )]
		public GFFStruct DebugStruct
		{
			get { return m_cInstanceData.DebugStruct; }
			set { m_cInstanceData.DebugStruct = value; }
		}

		/// <summary>
		/// Area if this State is stored in a Area.
		/// </summary>
		[Browsable( false )]
		public NWN2GameArea Area
		{
			get { return m_cInstanceData.Area; }
			set { m_cInstanceData.Area = value; }
		}

		/// <summary>
		/// Object ID
		/// </summary>
		[Browsable(false)]
		public Guid ObjectID
		{
			get { return m_cInstanceData.ObjectID; }
			set { m_cInstanceData.ObjectID = value; }
		}

		/// <summary>
		/// compares what the properties of a blueprint
		/// </summary>
		/// <param name="cBlueprint">the blueprint</param>
		/// <returns>an array of difference field names</returns>
		public ArrayList GetDifferencesFromBlueprint(INWN2Blueprint cBlueprint)
		{
			ArrayList arrDiffs = new ArrayList();

			// A blueprint of any other type yields an empty list, which reads the same as "no
			// differences".
			if ( !(cBlueprint is NWN2EncounterBlueprint)) return arrDiffs;

			NWN2EncounterBlueprint temp = cBlueprint as NWN2EncounterBlueprint;

			// Only the encounter and template data are compared; position, lock flags, geometry
			// and spawn points of the instance are never reported.
			CommonUtils.ReflectionPropertyEquals( m_EncounterData, temp.m_EncounterData, ref arrDiffs );
			CommonUtils.ReflectionPropertyEquals( m_ObjectData, temp.m_ObjectData, ref arrDiffs );

			return arrDiffs;
		}

		
		/// <summary>
		/// True by default; BeginAppearanceUpdate and EndAppearanceUpdate do not nest, so the first
		/// End call turns refreshing back on.
		/// </summary>
		private bool m_bRefreshAppearance = true;

		/// <summary>
		/// these calls tell us to avoid refreshing the net display/conversation appearance because it would be a waste of time
		/// </summary>
		public void BeginAppearanceUpdate()
		{
			m_bRefreshAppearance = false;
		}

		/// <summary>
		/// these calls tell us to start refreshing the net display/conversation appearance when data changes
		/// </summary>
		public void EndAppearanceUpdate()
		{
			m_bRefreshAppearance = true;
			// Raises one AppearanceChanged with All after a batch, replacing the updates that were
			// skipped while refreshing was off.
			if ( AppearanceChanged != null ) AppearanceChanged( this,AppearanceChangeType.All );
			return;
		}

		/// <summary>
		/// can we update appearance?
		/// </summary>
		/// <returns>true if we can</returns>
		public bool CanUpdateAppearance()
		{
			return m_bRefreshAppearance;
		}
		#endregion

		#region NWN2SituatedInstance members

		#region Properties
		/// <summary>
		/// whether the height of the instance is locked or not.
		/// </summary>
		[OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_HeightLock" )]
		public bool HeightLock
		{
			get
			{ 
				return m_cSituatedInstanceData.HeightLock;
			}
			
			set
			{
				m_cSituatedInstanceData.HeightLock = value;
				// All three lock setters report the full current set of HeightLock, PositionLock
				// and Stackable, not just the flag that changed.
				if (InstanceLockPropertiesChanged!=null)
					InstanceLockPropertiesChanged( this, m_cSituatedInstanceData.HeightLock, m_cSituatedInstanceData.PositionLock, m_cSituatedInstanceData.Stackable  );

				if (m_oStaticLockPropertiesChanged!=null)
					m_oStaticLockPropertiesChanged( this, m_cSituatedInstanceData.HeightLock, m_cSituatedInstanceData.PositionLock, m_cSituatedInstanceData.Stackable  );
			}
		}
		
		/// <summary>
		/// whether the situated object can be moved.
		/// </summary>
		[OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionLock" )]
		public bool PositionLock
		{
			get
			{
				return m_cSituatedInstanceData.PositionLock;
			}
			
			set
			{
				m_cSituatedInstanceData.PositionLock = value;
				if (InstanceLockPropertiesChanged!=null)
					InstanceLockPropertiesChanged( this, m_cSituatedInstanceData.HeightLock, m_cSituatedInstanceData.PositionLock, m_cSituatedInstanceData.Stackable  );

				if (m_oStaticLockPropertiesChanged!=null)
					m_oStaticLockPropertiesChanged( this, m_cSituatedInstanceData.HeightLock, m_cSituatedInstanceData.PositionLock, m_cSituatedInstanceData.Stackable  );
			}
		}
		/// <summary>
		/// whether the situated object is allowed to be stacked by dragging and dropping.
		/// </summary>
		[Browsable( false )]
		public bool Stackable
		{
			get
			{
				return m_cSituatedInstanceData.Stackable;
			}
			
			set
			{
				m_cSituatedInstanceData.Stackable = value;
				if (InstanceLockPropertiesChanged!=null)
					InstanceLockPropertiesChanged( this, m_cSituatedInstanceData.HeightLock, m_cSituatedInstanceData.PositionLock, m_cSituatedInstanceData.Stackable  );

				if (m_oStaticLockPropertiesChanged!=null)
					m_oStaticLockPropertiesChanged( this, m_cSituatedInstanceData.HeightLock, m_cSituatedInstanceData.PositionLock, m_cSituatedInstanceData.Stackable  );
			}
		}
		/// <summary>
		/// position, x, y and z.
		/// </summary>
		[Browsable( false )]
		[TypeConverterAttribute( typeof(Vector3TypeConverter) )]
		public Vector3 Position
		{
			get
			{
				return m_cSituatedInstanceData.Position;
			}
			
			set
			{
				// A locked position silently ignores the new value, and no change event is raised.
				if (PositionLock) return;

				Vector3 cOldPosition = m_cSituatedInstanceData.Position;
				m_cSituatedInstanceData.Position = value;

				// With HeightLock on, only X and Y take the new value; Z keeps the old height, and
				// the event args carry the adjusted position.
				if (HeightLock)	m_cSituatedInstanceData.Position.Z = cOldPosition.Z;

				// The last argument is true only when the height is free to change; PositionNoSnap
				// always passes false here.
				if ( InstancePositionChanged != null )
					InstancePositionChanged( this, new PositionChangedEventArgs( cOldPosition, m_cSituatedInstanceData.Position, !HeightLock ) );

				if ( m_oStaticPositionChanged != null )
					m_oStaticPositionChanged( this, new PositionChangedEventArgs( cOldPosition, m_cSituatedInstanceData.Position, !HeightLock ) );
			}
		}

		/// <summary>
		/// position, x, y and z of the instance that does not get snapped to grid
		/// </summary>
		[TypeConverterAttribute( typeof(Vector3TypeConverter) )]
		[OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionNoSnap" )]
		public Vector3 PositionNoSnap
		{
			get
			{
				return m_cSituatedInstanceData.Position;
			}
			
			set
			{
				if (PositionLock) return;

				Vector3 cOldPosition = m_cSituatedInstanceData.Position;
				m_cSituatedInstanceData.Position = value;
				// Same lock rules as Position, but the event always passes false as its last
				// argument.
				if (HeightLock)	m_cSituatedInstanceData.Position.Z = cOldPosition.Z;

				if ( InstancePositionChanged != null )
					InstancePositionChanged( this, new PositionChangedEventArgs( cOldPosition, m_cSituatedInstanceData.Position, false ) );

				if (m_oStaticPositionChanged!=null)
					m_oStaticPositionChanged( this, new PositionChangedEventArgs(cOldPosition,m_cSituatedInstanceData.Position, false) );
			}
		}

		/// <summary>
		/// orientation of the object expressed as a quaternion
		/// </summary>
		[ReadOnly( true )]
		[TypeConverterAttribute( typeof(QuaternionTypeConverter) )]
		public RHQuaternion Orientation
		{
			get
			{
				return m_cSituatedInstanceData.Orientation;
			}
			
			set
			{
				// Orientation has no lock check, unlike Position.
				RHQuaternion cOldOrientation = m_cSituatedInstanceData.Orientation;
				m_cSituatedInstanceData.Orientation = value;

				if ( InstanceOrientationChanged != null )
					InstanceOrientationChanged( this, new OrientationChangedEventArgs( cOldOrientation, m_cSituatedInstanceData.Orientation ) );

				if ( m_oStaticOrientationChanged != null )
					m_oStaticOrientationChanged( this, new OrientationChangedEventArgs( cOldOrientation,m_cSituatedInstanceData.Orientation ) );
			}
		}

		/// <summary>
		/// facing represented as Degrees.
		/// Number from 0 to 359
		/// 0 = East
		/// 90 = North
		/// 180 = West
		/// 270 = South
		/// </summary>
		[OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading" )]
		public float Heading
		{
			get
			{
				Vector3 cAxis = Vector3.Empty;
				float cAngle = 0.0f;
				RHQuaternion.ToAxisAngle( m_cSituatedInstanceData.Orientation, ref cAxis, ref cAngle );
				// The axis-angle split always yields a non-negative angle, so a downward Z axis
				// flips the sign to give a signed heading about Z. For example, a quarter turn
				// about negative Z returns -90, not 270.
				if (cAxis.Z < 0.0f) cAngle = -cAngle;
				// Radians to degrees, so the getter can return values outside 0 to 359 despite the
				// summary.
				return cAngle * 180.0f/(float)Math.PI; 
			}
			
			set
			{
				// Degrees to radians about the Z axis; 90 becomes pi/2. Setting Heading goes
				// through Orientation, so orientation events fire.
				Orientation = RHQuaternion.RotationAxis(new Vector3( 0.0f,0.0f,1.0f ), (value/180.0f)*(float)Math.PI);
			}
		}

		/// <summary>
		/// sync position
		/// </summary>
		/// <param name="cPosition">the new XYZ</param>
		public void SyncPosition( Vector3 cPosition )
		{
			// Writes the position directly, bypassing the locks and raising no position event.
			m_cSituatedInstanceData.Position = cPosition;	
		}

		[Browsable( false )]
		public PositionChangedHandler InstancePositionChanged
		{
			get
			{
				return m_oInstancePositionChanged;
			}
			
			set
			{
				m_oInstancePositionChanged = value;
			}
		}
		
		[Browsable( false )]
		public OrientationChangedHandler InstanceOrientationChanged
		{
			get
			{
				return m_oInstanceOrientationChanged;
			}
			
			set
			{
				m_oInstanceOrientationChanged = value;
			}
		}
				
		[Browsable( false )]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get
			{
				return m_oInstanceLockPropertiesChanged;
			}
			
			set
			{
				m_oInstanceLockPropertiesChanged = value;
			}
		}
		
		public static event PositionChangedHandler StaticPositionChanged
		{
			add
			{
				// Add and remove lock on the type so concurrent subscribers do not lose updates to
				// the shared static delegates.
				lock(typeof(NWN2EncounterInstance))
				{
					m_oStaticPositionChanged += value;
				}
			}
			
			remove
			{
				lock(typeof(NWN2EncounterInstance))
				{
					m_oStaticPositionChanged -= value;
				}
			}
		}
		
		public static event OrientationChangedHandler StaticOrientationChanged
		{
			add
			{
				lock(typeof(NWN2EncounterInstance))
				{
					m_oStaticOrientationChanged += value;
				}
			}
			
			remove
			{
				lock(typeof(NWN2EncounterInstance))
				{
					m_oStaticOrientationChanged -= value;
				}
			}
		}

		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged
		{
			add
			{
				lock(typeof(NWN2EncounterInstance))
				{
					m_oStaticLockPropertiesChanged += value;
				}
			}
			
			remove
			{
				lock(typeof(NWN2EncounterInstance))
				{
					m_oStaticLockPropertiesChanged -= value;
				}
			}
		}

		/// <summary>
		/// This setter replaces the whole static delegate without the lock, dropping every other
		/// subscriber.
		/// </summary>
		[Browsable( false )]
		public PositionChangedHandler StaticPositionChangedHandler
		{
			get
			{
				return m_oStaticPositionChanged;
			}
			
			set
			{
				m_oStaticPositionChanged = value;
			}
		}
		
		[Browsable( false )]
		public OrientationChangedHandler StaticOrientationChangedHandler
		{
			get
			{
				return m_oStaticOrientationChanged;
			}
			
			set
			{
				m_oStaticOrientationChanged = value;
			}
		}
		
		[Browsable( false )]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get
			{
				return m_oStaticLockPropertiesChanged;
			}
			
			set
			{
				m_oStaticLockPropertiesChanged = value;
			}
		}
		#endregion
		#endregion
		#region group
		/// <summary>
		/// The group link is not serialized and must be restored by whoever owns the group.
		/// </summary>
		[NonSerialized]
		[Browsable( false )]
		NWN2Group		m_cGroup;
		[Browsable( false )]
		public NWN2Group Group
		{
			get { return m_cGroup; }
			set { m_cGroup = value; }
		}
		#endregion
		#region INWN2Exportable overrides
		/// <summary>
		/// Gets file dependencies (ie. UTID)
		/// </summary>
		/// <returns></returns>
		public ResourceEntryCollection	GetResourcesToExport()
		{		
			ResourceEntryCollection	resEntryColl	= new ResourceEntryCollection();
			resEntryColl.Merge( base.GetResourcesToExport() );

			return resEntryColl;			
		}
		
		/// <summary>
		/// Gets resources to add to version control
		/// </summary>
		/// <returns></returns>
		public ResourceEntryCollection	GetResourcesToVersionControl()
		{
			return GetResourcesToExport();	 			
		}

		/// <summary>
		/// Returns all the dependencies of this file.  Does not return Templates, only persistent flat sub-files like area maps, blends, and lists
		/// </summary>
		/// <returns></returns>
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection	resEntryColl	= new ResourceEntryCollection();
			resEntryColl.Merge( base.GetResourceDependencies() );

			return resEntryColl;
		}
		
		/// <summary>
		/// Name used for version control...
		/// </summary>
		[Browsable(false)]
		public String	VersionControlName
		{
			get 
			{
				return this.Name;
			}
		}
		#endregion
		
		/// <summary>
		/// transfer data from the object's template into a GFF file
		/// </summary>
		/// <param name="cStruct">the GFF struct</param>
		/// <param name="bIsBlueprint">if this is a creature blueprint</param>
		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);

			//This function clones the m_cInstanceData into the cStruct
			m_cInstanceData.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);

			// The trailing true flag is passed through to the situated data save; the position is
			// written under the XPosition, YPosition and ZPosition field names.
			m_cSituatedInstanceData.SaveIntoGFFStruct(  cStruct, bIsBlueprint, "XPosition", "YPosition", "ZPosition", true );
			
			// Geometry points are written in collection order as structs tagged with the Geometry
			// type, so the outline's vertex order is preserved.
			GFFList geoList = new GFFList();
			foreach( Vector3 v in m_cGeometry )
			{
				GFFStruct s = GFFStruct.SaveVector3( v, "X", "Y", "Z");
				s.StructType = (uint)GIT_StructTypes.Geometry;
				geoList.StructList.Add( s );
			}
			cStruct.Fields.Add( GFFField.CreateGFFField( "Geometry", geoList ) );
			GFFStruct s2;
			{
				// Spawn points are saved as structs of the SpawnPoint type under SpawnPointList;
				// the visible list is not saved separately.
				GFFList spawnPointList = new GFFList();
				foreach( NWN2EncounterSpawnPoint sSpawn in m_cSpawnPoints )
				{
					s2 = sSpawn.SaveToStruct();
					s2.StructType = (uint)GIT_StructTypes.SpawnPoint;
					spawnPointList.StructList.Add( s2 );
				}
				cStruct.Fields.Add( GFFField.CreateGFFField( "SpawnPointList", spawnPointList ) );
			}
		}
		
		/// <summary>
		/// load data from a GFF file into this object
		/// </summary>
		/// <param name="cStruct">the GFF struct</param>
		/// <param name="bIsBlueprint">if this is a creature blueprint</param>
		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{			
			base.LoadEverythingFromGFFStruct( cStruct, bIsBlueprint );

			//This function loads the cStruct data into the m_cInstanceData
			m_cInstanceData.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint, ResourceType);

			m_cSituatedInstanceData.LoadFromGFFStruct(  cStruct, bIsBlueprint, "XPosition", "YPosition", "ZPosition", true );
			// Orientation is reset to identity after loading instead of being read from the
			// struct, and this assignment raises orientation change events.
			this.Orientation = RHQuaternion.Identity;


			// Clears first so a reload does not append to existing points. GetListSafe lets a
			// missing list load as empty.
			Geometry.Clear();
			GFFList geoList = cStruct.GetListSafe("Geometry");
			foreach( GFFStruct s in geoList.StructList )
			{
				Geometry.Add( GFFStruct.GetVector3( s, "X", "Y", "Z" ) );
			}
			// Each Clear and Add raises a spawn point event, so the view is redrawn once for every
			// spawn point loaded.
			SpawnPoints.Clear();
			GFFList spawnList = cStruct.GetListSafe( "SpawnPointList" );
			foreach( GFFStruct s in spawnList.StructList )
			{
                SpawnPoints.Add( NWN2EncounterSpawnPoint.CreateFromStruct( s ) );
			}
			//Force load of spawnPoints to Show
			this.SpawnPointsVisible = SpawnPoints;

			if ( NWN2InstanceData.UseDebugStruct )
				m_cInstanceData.DebugStruct = cStruct;
		}

		private void AddNDO()
		{
			foreach ( NWN2EncounterSpawnPoint spSpawnPoint in this.SpawnPoints )
				NWN2NetDisplayManager.Instance.CreateNDOForEncounterSpawnPoint( spSpawnPoint, this.Area, 0 );
		}

		#region Instance / Blueprint Creation Factory methods
		/// <summary>
		/// Creates a Encounter Instance from a Encounter Blueprint.
		/// </summary>
		/// <param name="cBlueprint"></param>
		/// <returns></returns>
		public static NWN2EncounterInstance CreateFromBlueprint( NWN2EncounterBlueprint cBlueprint )
		{
			NWN2EncounterInstance	cInstance	= new NWN2EncounterInstance();
			cInstance.CopyFromTemplate( cBlueprint );

			cInstance.m_cInstanceData.Template = cBlueprint.Resource;
			cInstance.m_cInstanceData.Comment = cBlueprint.Comment;

			return cInstance;
		}

		/// <summary>
		/// Creates a new blueprint from instance.
		/// </summary>
		/// <param name="cRepository"></param>
		/// <param name="cInstance"></param>
		/// <param name="bNewName">Generate a new resref name for it?</param>
		/// <returns></returns>
		public static NWN2EncounterBlueprint CreateBlueprintFromInstance(  NWN2EncounterInstance cInstance, IResourceRepository cRepository, bool bNewName )
		{
			NWN2EncounterBlueprint	cBlueprint	= new NWN2EncounterBlueprint();
			cBlueprint.CopyFromTemplate( cInstance );

			cBlueprint.TemplateResRef = cInstance.Template.ResRef;
			cBlueprint.Comment = cInstance.Comment;
		
			//Generate a new resref name for it.
			OEIResRef cResRef;

			// With bNewName, a temporary resref derived from the template is used; otherwise the
			// blueprint takes the template's resref, and the resource created under it is
			// overwritten on save.
			cResRef = bNewName ? cRepository.GetTempResRef( cInstance.Template.ResRef, cBlueprint.ResourceType ) : cInstance.Template.ResRef;

			cBlueprint.Resource	= cRepository.CreateResource( cResRef, cBlueprint.ResourceType );

			GFFFile				cNewBlueprintFile	= new GFFFile();
			cNewBlueprintFile.FileHeader.FileType	= BWResourceTypes.GetFileExtension( cBlueprint.ResourceType ); 

			// true marks this as a blueprint save, which the instance data save receives as
			// bIsBlueprint.
			cBlueprint.SaveEverythingIntoGFFStruct( cNewBlueprintFile.TopLevelStruct, true );

			//Save to file
			using ( System.IO.Stream cWriteStream = cBlueprint.Resource.GetStream( true ) )
			{
				cNewBlueprintFile.Save( cWriteStream );
				// Release is called inside the using block so the resource is released while the
				// stream is still open.
				cBlueprint.Resource.Release();//should force flush
			}

			return cBlueprint;
		}
		#endregion

		#region Published Properties

		
		#region Geometry
		/// <summary>
		/// Geometry
		/// </summary>
		[Browsable( false )]
		public Vector3Collection Geometry
		{
			get { return m_cGeometry; }
			// Replacing the collection drops the old one; nothing is copied.
			set { m_cGeometry = value; }
		}
		#endregion
		#region SpawnPoints
		/// <summary>
		/// SpawnPoints
		/// </summary>
		[Browsable( false )]
		public NWN2EncounterSpawnPointCollection SpawnPoints
		{
			get { return m_cSpawnPoints; }
			// A collection assigned here has no spawn point event handlers, so spawn point edits
			// no longer refresh the view until InitCtorData is called.
			set { m_cSpawnPoints = value; }
		}

		/// <summary>
		/// SpawnPoints
		/// </summary>
		[Editor( typeof(System.Drawing.Design.UITypeEditor), typeof(System.Drawing.Design.UITypeEditor) )]
		[ReadOnly(true)]
		public NWN2EncounterSpawnPointCollection SpawnPointsVisible
		{
			get { return m_cShownSpawnPoints; }
			set { m_cShownSpawnPoints = value; }
		}
		#endregion
		#endregion
	}
}
