/*
 * Represents an environment object placed in an area. It combines template data inherited from the
 * base class with per-placement data: the template reference, comment, area and object id;
 * situated data (position, orientation and three lock flags); and hook data (the hook points it
 * offers, the objects hooked onto it and the container it is hooked to). Lock, position and
 * orientation setters notify a per-instance handler first and then a class-wide static event.
 * Assigning HookedTo registers this object with its container and subscribes to that container's
 * moves and rotations, so moving the container drags this object along. GFF save and load write
 * the base data, then instance and hook data, then position, orientation and the lock bytes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Design;

using Microsoft.DirectX;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.MDB;
using OEIShared.IO.TwoDA;
using OEIShared.OEIMath;
using OEIShared.Utils;

using NWN2Toolset;

using NWN2Toolset.NWN2;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;

using NWN2Toolset.NWN2.Groups;

using OEILocalization;

namespace NWN2Toolset.NWN2.Data.Instances
{
	/// <summary>
	/// Instance of an environment template that can be hooked onto a container and can itself act
	/// as a container for other hookable instances.
	/// </summary>
	[Serializable]
	public class NWN2EnvironmentInstance : NWN2EnvironmentTemplate, INWN2Instance, INWN2SituatedInstance, INWN2Exportable, INWN2HookPointContainer, INWN2HookableInstance
	{
		#region Events
		/// <summary>
		/// Handler fields are not serialized, so after deserialization they are null and the
		/// setters below simply skip the per-instance notification.
		/// </summary>
		[NonSerialized]
		private PositionChangedHandler mcInstancePositionChanged;
		[NonSerialized]
		private OrientationChangedHandler mcInstanceOrientationChanged;
		[NonSerialized]
		private LockPropertiesChangedHandler mcInstanceLockPropertiesChanged;

		/// <summary>
		/// Per-instance position delegate, exposed as a property so callers holding the interface
		/// can combine handlers; both Position and PositionNoSnap raise it.
		/// </summary>
		[Browsable( false )]
		public PositionChangedHandler InstancePositionChanged
		{
			get
			{
				return mcInstancePositionChanged;
			}

			set
			{
				mcInstancePositionChanged = value;
			}
		}

		[Browsable( false )]
		public OrientationChangedHandler InstanceOrientationChanged
		{
			get
			{
				return mcInstanceOrientationChanged;
			}

			set
			{
				mcInstanceOrientationChanged = value;
			}
		}

		[Browsable( false )]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get
			{
				return mcInstanceLockPropertiesChanged;
			}

			set
			{
				mcInstanceLockPropertiesChanged = value;
			}
		}

		/// <summary>
		/// Static events shared by every environment instance; each setter raises them after the
		/// per-instance handler, passing the changed instance as sender.
		/// </summary>
		public static event PositionChangedHandler StaticPositionChanged;
		public static event OrientationChangedHandler StaticOrientationChanged;
		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged;
		#endregion
		
		#region Member Variables
		// Instance Data
		private NWN2InstanceData mcInstanceData = new NWN2InstanceData( );

		// Situated Data
		private NWN2SituatedInstanceData mcSituatedData = new NWN2SituatedInstanceData( );

		// Hook Data
		private NWN2HookPointContainerData mcHookPointContainerData = new NWN2HookPointContainerData( );
		/// <summary>
		/// Holds the container this object is hooked to and the point it uses on that container.
		/// </summary>
		private NWN2HookableInstanceData mcHookableData = new NWN2HookableInstanceData( );
		/// <summary>
		/// Objects hooked onto this one; the list is filled and emptied by those objects' HookedTo
		/// setters, not by this class.
		/// </summary>
		private NWN2InstanceCollection mcHookedObjects = new NWN2InstanceCollection( );

		/// <summary>
		/// Exposes the static event as a settable property so interface code can subscribe;
		/// assigning it replaces the subscribers for all environment instances at once.
		/// </summary>
		[Browsable( false )]
		public OEIShared.OEIMath.PositionChangedHandler StaticPositionChangedHandler
		{
			get
			{
				return StaticPositionChanged;
			}

			set
			{
				StaticPositionChanged = value;
			}
		}

		[Browsable( false )]
		public OrientationChangedHandler StaticOrientationChangedHandler
		{
			get
			{
				return StaticOrientationChanged;
			}

			set
			{
				StaticOrientationChanged = value;
			}
		}

		[Browsable( false )]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get
			{
				return StaticLockPropertiesChanged;
			}

			set
			{
				StaticLockPropertiesChanged = value;
			}
		}

		[NonSerialized()]
		[Browsable(false)]
		private NWN2Group mcParentGroup;

		/// <summary>
		/// Public field that starts as Guid.Empty and is excluded from serialization.
		/// </summary>
		[NonSerialized()]
		[Browsable(false)]
		public System.Guid CopiedObject = System.Guid.Empty;

		[Browsable( false )]
		public NWN2Group Group
		{
			get
			{
				return mcParentGroup;
			}

			set
			{
				mcParentGroup = value;
			}
		}

		/// <summary>
		/// Raised only by SyncPosition, not by the Position setters; hooked objects subscribe to it
		/// through their HookedTo setter.
		/// </summary>
		public PositionChangedHandler HookContainerMoved { get; set; }
		
		#endregion

		#region Constructors
		public NWN2EnvironmentInstance( )
		{
		}
		#endregion
		#region Basic Parameters
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Template" )]
		[ResourceEntry( "UEN" )]
		public IResourceEntry Template
		{
			get
			{
				return mcInstanceData.Template;
			}

			set
			{
				mcInstanceData.Template = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Comment" )]
		public string Comment
		{
			get
			{
				return mcInstanceData.Comment;
			}

			set
			{
				 mcInstanceData.Comment = value;
			}
		}

		[Browsable( false )]
		public GFFStruct DebugStruct
		{
			get
			{
				return mcInstanceData.DebugStruct;
			}

			set
			{
				mcInstanceData.DebugStruct = value;
			}
		}


		[Browsable( false )]
		public NWN2GameArea Area
		{
			get
			{
				return mcInstanceData.Area;
			}

			set
			{
				mcInstanceData.Area = value;
			}
		}

		[Browsable( false )]
		public System.Guid ObjectID
		{
			get
			{
				return mcInstanceData.ObjectID;
			}

			set
			{
				mcInstanceData.ObjectID = value;
			}
		}

		/// <summary>
		/// Gets the names of the properties that differ from the passed Blueprint
		/// </summary>
		/// <param name="cBlueprint"></param>
		/// <returns>the differing properties, empty if the blueprint is not an environment blueprint</returns>
		public ArrayList GetDifferencesFromBlueprint( INWN2Blueprint cBlueprint )
		{
			ArrayList alProperty = new ArrayList();

			NWN2EnvironmentBlueprint cMyBlueprint = cBlueprint as NWN2EnvironmentBlueprint;

			if ( cMyBlueprint == null )
			{
				return alProperty;
			}

			// Only the environment data and object template data blocks are compared, so
			// per-instance state such as position, locks and hook links never appears in the
			// result.
			CommonUtils.ReflectionPropertyEquals(this.m_nwn2EnvironmentData, cMyBlueprint.m_nwn2EnvironmentData, ref alProperty);
			CommonUtils.ReflectionPropertyEquals(this.m_objectTemplateData, cMyBlueprint.m_objectTemplateData, ref alProperty);

			return alProperty;
		}

		#endregion

		#region Situated Parameters

		/// <summary>
		/// The setter reports all three lock flags together, so a handler always receives the
		/// current combination and not just the one that changed.
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_HeightLock" )]
		public bool HeightLock
		{
			get
			{
				return mcSituatedData.HeightLock;
			}

			set
			{
				mcSituatedData.HeightLock = value;

				if( InstanceLockPropertiesChanged != null )
				{
					InstanceLockPropertiesChanged( this, mcSituatedData.HeightLock, mcSituatedData.PositionLock, mcSituatedData.Stackable );
				}

				if( NWN2EnvironmentInstance.StaticLockPropertiesChanged != null )
				{
					NWN2EnvironmentInstance.StaticLockPropertiesChanged( this, mcSituatedData.HeightLock, mcSituatedData.PositionLock, mcSituatedData.Stackable );
				}
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionLock" ) ]
		public bool PositionLock
		{
			get
			{
				return mcSituatedData.PositionLock;
			}

			set
			{
				mcSituatedData.PositionLock = value;

				if( InstanceLockPropertiesChanged != null )
				{
					InstanceLockPropertiesChanged( this, mcSituatedData.HeightLock, mcSituatedData.PositionLock, mcSituatedData.Stackable );
				}

				if( NWN2EnvironmentInstance.StaticLockPropertiesChanged != null )
				{
					NWN2EnvironmentInstance.StaticLockPropertiesChanged( this, mcSituatedData.HeightLock, mcSituatedData.PositionLock, mcSituatedData.Stackable );
				}
			}
		}

		[Browsable( false )]
		public bool Stackable
		{
			get
			{
				return mcSituatedData.Stackable;
			}

			set
			{
				mcSituatedData.Stackable = value;

				if( InstanceLockPropertiesChanged != null )
				{
					InstanceLockPropertiesChanged( this, mcSituatedData.HeightLock, mcSituatedData.PositionLock, mcSituatedData.Stackable );
				}

				if( NWN2EnvironmentInstance.StaticLockPropertiesChanged != null )
				{
					NWN2EnvironmentInstance.StaticLockPropertiesChanged( this, mcSituatedData.HeightLock, mcSituatedData.PositionLock, mcSituatedData.Stackable );
				}
			}
		}
		/// <summary>
		/// The setter does nothing while PositionLock is set; with HeightLock it keeps the old Z,
		/// e.g. old (1,2,3) set to (4,5,6) gives (4,5,3). The events' third argument is true only
		/// when the object is neither height-locked nor hooked.
		/// </summary>
		[TypeConverter(typeof(Vector3TypeConverter))]
		[Browsable( false )]
		public Vector3 Position
		{
			get
			{
				return mcSituatedData.Position;
			}

			set
			{			
				if( PositionLock )
				{
					return;
				}

				// The old value is captured before writing so the events can carry both the old
				// and the new position.
				Vector3 cOldPosition = mcSituatedData.Position;
				mcSituatedData.Position = value;

				if( HeightLock )
				{          
					mcSituatedData.Position.Z = cOldPosition.Z;
				}

				if( InstancePositionChanged != null )
				{
					InstancePositionChanged( this, new PositionChangedEventArgs( cOldPosition, mcSituatedData.Position, !HeightLock && mcHookableData.HookedTo == null ) );
				}

				if( NWN2EnvironmentInstance.StaticPositionChanged != null )
				{
					NWN2EnvironmentInstance.StaticPositionChanged( this, new PositionChangedEventArgs( cOldPosition, mcSituatedData.Position, !HeightLock && mcHookableData.HookedTo == null ) );
				}
			}
		}

		/// <summary>
		/// Behaves like Position, including both locks, except that the events' third argument is
		/// always false.
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionNoSnap" )]
		[TypeConverter( typeof( Vector3TypeConverter ) )]
		public Vector3 PositionNoSnap
		{
			get
			{
				return mcSituatedData.Position;
			}

			set
			{
				if( PositionLock )
				{
					return;
				}

				Vector3 cOldPosition = mcSituatedData.Position;
				mcSituatedData.Position = value;

				if( HeightLock )
				{
					mcSituatedData.Position.Z = cOldPosition.Z;
				}

				if( InstancePositionChanged != null )
				{
					InstancePositionChanged( this, new PositionChangedEventArgs( cOldPosition, mcSituatedData.Position, false ) );
				}

				if( NWN2EnvironmentInstance.StaticPositionChanged != null )
				{
					NWN2EnvironmentInstance.StaticPositionChanged( this, new PositionChangedEventArgs( cOldPosition, mcSituatedData.Position, false ) );
				}
			}
		}

		/// <summary>
		/// Read-only in the property grid, so users edit rotation through Heading; the setter
		/// ignores both lock flags.
		/// </summary>
		[ReadOnly( true )]
		public RHQuaternion Orientation
		{
			get
			{
				return mcSituatedData.Orientation;
			}

			set
			{
				RHQuaternion cOldOrientation = mcSituatedData.Orientation;
				mcSituatedData.Orientation = value;

				if( InstanceOrientationChanged != null )
				{
					InstanceOrientationChanged( this, new OrientationChangedEventArgs( cOldOrientation, mcSituatedData.Orientation ) );
				}

				if( NWN2EnvironmentInstance.StaticOrientationChanged != null )
				{
					NWN2EnvironmentInstance.StaticOrientationChanged( this, new OrientationChangedEventArgs( cOldOrientation, mcSituatedData.Orientation ) );
				}
			}
		}

		/// <summary>
		/// The getter converts the quaternion to axis-angle and negates the angle when the axis
		/// points down, then converts radians to degrees; a quarter turn about -Z gives about -90.
		/// The setter builds a rotation about +Z only, so Heading = 90 becomes about 1.5708 radians
		/// and any tilt is discarded.
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading" )]
		public float Heading
		{
			get
			{
				Vector3 axis = Microsoft.DirectX.Vector3.Empty;
				float angle = 0.0f;

				RHQuaternion.ToAxisAngle( mcSituatedData.Orientation, ref axis, ref angle );

				if( axis.Z < 0.0f )
				{
					angle = -angle;
				}

				return angle * 57.295776f;
			}

			set
			{
				Orientation = RHQuaternion.RotationAxis( new Vector3( 0.0f, 0.0f, 1.0f ), value * 0.017453292f );
			}
		}

		/// <summary>
		/// Writes the position directly, bypassing both locks and the position events; only
		/// HookContainerMoved listeners, usually the hooked objects, are told of the move.
		/// </summary>
		public void SyncPosition( Vector3 cPosition )
		{
			Vector3 cOldPosition = mcSituatedData.Position;
			mcSituatedData.Position = cPosition;

			if( HookContainerMoved != null )
			{
				HookContainerMoved( this, new PositionChangedEventArgs( cOldPosition, mcSituatedData.Position, false ) );
			}
		}

		#endregion
		#region IResourceOwner Methods

		[Browsable( false )]
		public string VersionControlName
		{
			get
			{
				return Name;
			}
		}

		/// <summary>
		/// Hides the base method with new, so a call made through the base type reaches the base
		/// version; this one copies the base resources into a fresh collection.
		/// </summary>
		public new ResourceEntryCollection GetResourcesToExport( )
		{
			ResourceEntryCollection resources = new ResourceEntryCollection( );
			resources.Merge( base.GetResourcesToExport( ) );
			return resources;
		}

		/// <summary>
		/// The version-control set is exactly the export set.
		/// </summary>
		public ResourceEntryCollection GetResourcesToVersionControl( )
		{
			return GetResourcesToExport();
		}

		public new ResourceEntryCollection GetResourceDependencies( )
		{
			ResourceEntryCollection resources = new ResourceEntryCollection( );
			resources.Merge( base.GetResourceDependencies( ) );
			return resources;
		}

		#endregion
		#region Hook Methods

		public HookPointCollection HookPoints
		{
			get
			{
				return mcHookPointContainerData.HookPoints;
			}

			set
			{
				mcHookPointContainerData.HookPoints = value;
			}
		}

		/// <summary>
		/// Rebuilds the hook point list from the model without creating default hooked items;
		/// CreateDefaultHookedItems below also creates them.
		/// </summary>
		public void LoadHookPoints( )
		{
			UpdateHookPoints( false );
		}

		public void CreateDefaultHookedItems( )
		{
			UpdateHookPoints( true );
		}

		public NWN2InstanceCollection HookedObjects
		{
			get
			{
				return mcHookedObjects;
			}
			set
			{
				mcHookedObjects = value;
			}
		}

		/// <summary>
		/// The setter first detaches from the old container, removing this object from its
		/// HookedObjects and unsubscribing both handlers, then attaches to the new one. Both steps
		/// happen only when the container is also a situated instance; otherwise the value is just
		/// stored. Assigning null unhooks the object.
		/// </summary>
		[Browsable( false )]
		public INWN2HookPointContainer HookedTo
		{
			get
			{
				return mcHookableData.HookedTo;
			}

			set
			{
				if( mcHookableData.HookedTo != null )
				{
					INWN2SituatedInstance cSituatedInstance = mcHookableData.HookedTo as INWN2SituatedInstance;
					INWN2HookPointContainer cHookContainer = mcHookableData.HookedTo;

					if( cSituatedInstance != null )
					{
						cHookContainer.HookedObjects.Remove( this );
						// Removal with a freshly built delegate works because delegates compare
						// equal when their target and method match.
						cHookContainer.HookContainerMoved -= new PositionChangedHandler( HandleHookContainerPositionChanged );
						cSituatedInstance.StaticOrientationChangedHandler -= new OrientationChangedHandler( HandleHookContainerOrientationChanged );
					}
				}

				mcHookableData.HookedTo = value;

				if( mcHookableData.HookedTo != null )
				{
					INWN2SituatedInstance cSituatedInstance = mcHookableData.HookedTo as INWN2SituatedInstance;
					INWN2HookPointContainer cHookContainer = mcHookableData.HookedTo;

					if( cSituatedInstance != null )
					{
						cHookContainer.HookedObjects.Add( this );
						// Container moves arrive through HookContainerMoved, and rotations through
						// the container's static orientation handler.
						cHookContainer.HookContainerMoved += new PositionChangedHandler( HandleHookContainerPositionChanged );
						cSituatedInstance.StaticOrientationChangedHandler += new OrientationChangedHandler( HandleHookContainerOrientationChanged );
					}
				}
			}
		}

		[Browsable( false )]
		public OEIHookPoint HookedToPoint
		{
			get
			{
				return mcHookableData.HookedToPoint;
			}

			set
			{
				mcHookableData.HookedToPoint = value;
			}
		}

		/// <summary>
		/// Used after loading: it unsubscribes from the currently stored container, lets the
		/// hookable data resolve its reference against the given instances and tiles, and then
		/// subscribes to the resolved container. Unlike the HookedTo setter, it does not add this
		/// object to or remove it from any container's HookedObjects.
		/// </summary>
		public void FixupHookedTo( NWN2InstanceCollection cInstances, NWN2GameAreaTileDataCollection cTiles )
		{
			if( HookedTo != null )
			{
				INWN2SituatedInstance cSituatedInstance = mcHookableData.HookedTo as INWN2SituatedInstance;
				INWN2HookPointContainer cHookContainer = mcHookableData.HookedTo;

				if( cSituatedInstance != null )
				{
					cHookContainer.HookContainerMoved -= new PositionChangedHandler( HandleHookContainerPositionChanged );
					cSituatedInstance.StaticOrientationChangedHandler -= new OrientationChangedHandler( HandleHookContainerOrientationChanged );
				}
			}

			mcHookableData.FixupHookedTo( cInstances, cTiles );

			if( HookedTo != null )
			{
				INWN2SituatedInstance cSituatedInstance = mcHookableData.HookedTo as INWN2SituatedInstance;
				INWN2HookPointContainer cHookContainer = mcHookableData.HookedTo;

				if( cSituatedInstance != null )
				{
					cHookContainer.HookContainerMoved += new PositionChangedHandler( HandleHookContainerPositionChanged );
					cSituatedInstance.StaticOrientationChangedHandler += new OrientationChangedHandler( HandleHookContainerOrientationChanged );
				}
			}
		}

		/// <summary>
		/// Returns Free when the environment table is not loaded; otherwise the result depends only
		/// on the main form's global snap setting, Snapped when it is on and Free when it is off.
		/// </summary>
		[Browsable( false )]
		public HookPointType HookableInstanceType
		{
			get
			{
				TwoDAFile c2DA = TwoDAManager.Instance.Get( "environment" );
				if( c2DA == null )
				{
					return HookPointType.Free;
				}

				try
				{
					int nHookPointType = int.Parse( c2DA[ "HOOKPOINT" ][ this.Appearance.Row ], NumberFormatInfo.InvariantInfo );
				}
				catch( Exception error )
				{
					MessageBox.Show( error.ToString( ) );
				}

				if( NWN2ToolsetMainForm.App.SnapOn )
				{
					return HookPointType.Snapped;
				}
				else
				{
					return HookPointType.Free;
				}
			}
		}

		/// <summary>
		/// Environment instances always report no hook point size.
		/// </summary>
		[Browsable( false )]
		public HookPointSize HookableInstanceSize
		{
			get
			{
				return HookPointSize.None;
			}
		}
		#endregion
		#region Scale Methods

		/// <summary>
		/// Applies the per-axis ratio of new to old scale to every scalable hooked object; old
		/// (1,1,1) and new (2,2,1) give a factor of (2,2,1), turning a child's (0.5,0.5,3) into
		/// (1,1,3). A zero component in the old scale produces an infinite or NaN factor rather
		/// than an exception.
		/// </summary>
		public override void HandleScaleChanged( Vector3 cOldScale )
		{
			Vector3 cScalar = new Vector3( Scale.X / cOldScale.X, Scale.Y / cOldScale.Y, Scale.Z / cOldScale.Z );
			
			foreach( INWN2Instance cInstance in HookedObjects )
			{
				INWN2ScalableObject cScalableInstance = cInstance as INWN2ScalableObject;
				if( cScalableInstance != null )
				{
					Vector3 cVector = cScalableInstance.Scale;
					cScalableInstance.Scale = new Vector3( cVector.X * cScalar.X, cVector.Y * cScalar.Y, cVector.Z * cScalar.Z );
				}
			}
		}

		#endregion
		#region Other Methods

		/// <summary>
		/// Expects the environment table to be loaded with a ModelName column. It reads the model
		/// name for this appearance row, loads only the model's hook point packets, and turns each
		/// one into a hook point; bCreateDoors additionally lets the template utilities create the
		/// default hooked items.
		/// </summary>
		public override void UpdateHookPoints( bool bCreateDoors )
		{
			TwoDAFile c2DA = TwoDAManager.Instance.Get( "environment" );
			TwoDAColumn cColumn = c2DA.Columns[ "ModelName" ];

			string szResRef = cColumn[ Appearance.Row ];

			// The list is cleared before the empty-name check, so a row without a model leaves the
			// instance with no hook points.
			HookPoints.Clear( );

			if( szResRef == String.Empty )
			{
				return;
			}
			
			OEIResRef cMDBResRef = new OEIResRef( szResRef );
			// The load flags and the FourCC filter keep the model load limited to hook point data.
			MDBFile cMDB = new MDBFile( cMDBResRef, MDBFileLoadFlags.HookPoints, new FourCC[] { FourCC.HookPointType } );

			using( cMDB )
			{
				foreach( MDBPacket cPacket in cMDB.Packets )
				{
					MDBHookPoint cHook = cPacket as MDBHookPoint;
					
					if( cHook != null )
					{
						OEIHookPoint cHookPoint = new OEIHookPoint( cHook );
						HookPoints.Add( cHookPoint );
					}
				}
			}

			if( bCreateDoors )
			{
				NWN2TemplateUtils.CreateDefaultHookedItems( this, c2DA, Appearance.Row );
			}
		}

		/// <summary>
		/// Moves this object by the container's displacement through the Position setter, so locks
		/// and position events still apply; a container moving from (0,0,0) to (2,1,0) takes an
		/// object at (5,5,1) to (7,6,1). Events from any other sender are ignored.
		/// </summary>
		public void HandleHookContainerPositionChanged( object oSender, PositionChangedEventArgs eArgs )
		{
			INWN2SituatedInstance cHookContainerInstance = oSender as INWN2SituatedInstance;
			if(		cHookContainerInstance != null
				&&	HookedTo == cHookContainerInstance )
			{
				Position += eArgs.NewPosition - eArgs.OldPosition;
			}
		}

		/// <summary>
		/// Does not check the sender; whenever the object is hooked it is reseated on its container
		/// at the stored hook point.
		/// </summary>
		public void HandleHookContainerOrientationChanged( object oSender, OrientationChangedEventArgs eArgs )
		{
			if( HookedTo != null )
			{
				NWN2TemplateUtils.ResetHookableInstanceOnHookPointContainer( this, HookedTo, HookedToPoint );
			}
		}

		/// <summary>
		/// The order is base template data, instance data, hook data, then situated fields; the
		/// three lock flags are stored as bytes, 1 for true and 0 for false.
		/// </summary>
		public override void SaveEverythingIntoGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			base.SaveEverythingIntoGFFStruct( cStruct, bIsBlueprint );

			mcInstanceData.SaveEverythingIntoGFFStruct( cStruct, bIsBlueprint );
			mcHookableData.SaveEverythingIntoGFFStruct( cStruct, bIsBlueprint );

			GFFStruct cPosition = GFFStruct.SaveVector3( mcSituatedData.Position, "X", "Y", "Z" );
			cStruct.Fields.Add( GFFField.CreateGFFField( "Position", cPosition ) );

			GFFStruct cOrientation = GFFStruct.SaveQuaternion( mcSituatedData.Orientation );
			cStruct.Fields.Add( GFFField.CreateGFFField( "Orientation", cOrientation ) );

			cStruct.Fields.Add( GFFField.CreateGFFField( "GL_HeightLock", (byte)( HeightLock ? 1 : 0 ) ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( "GL_PositionLock", (byte)( PositionLock ? 1 : 0 ) ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( "GL_Stackable", (byte)( Stackable ? 1 : 0 ) ) );
		}

		/// <summary>
		/// Position and orientation are written straight into the situated data, so locks cannot
		/// block them and no position or orientation event fires. The lock flags go through their
		/// setters, so each one raises the lock events. A missing lock byte defaults to 0, and any
		/// value other than 1 reads as false.
		/// </summary>
		public override void LoadEverythingFromGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			base.LoadEverythingFromGFFStruct( cStruct, bIsBlueprint );

			mcInstanceData.LoadEverythingFromGFFStruct( cStruct, bIsBlueprint, ResourceType );
			mcHookableData.LoadEverythingFromGFFStruct( cStruct, bIsBlueprint, ResourceType );

			// When the global debug flag is on, the whole loaded struct is kept for inspection.
			if( NWN2InstanceData.UseDebugStruct )
			{
				mcInstanceData.DebugStruct = cStruct;
			}

			GFFStruct cPosition = cStruct.GetStructSafe( "Position" );
			mcSituatedData.Position = GFFStruct.GetVector3( cPosition, "X", "Y", "Z" );

			GFFStruct cOrientation = cStruct.GetStructSafe( "Orientation" );
			mcSituatedData.Orientation = GFFStruct.GetQuaternion( cOrientation );

			HeightLock = ( cStruct.GetByteSafe( "GL_HeightLock", 0 ) == 1 );
			PositionLock = ( cStruct.GetByteSafe( "GL_PositionLock", 0 ) == 1 );
			Stackable = ( cStruct.GetByteSafe( "GL_Stackable", 0 ) == 1 );
		}
		
		/// <summary>
		/// Copies the template data and records the blueprint's resource as Template and its
		/// comment; position, orientation, locks, area and hook state keep their defaults.
		/// </summary>
		public static NWN2EnvironmentInstance CreateFromBlueprint( NWN2EnvironmentBlueprint cBlueprint )
		{
			NWN2EnvironmentInstance cInstance = new NWN2EnvironmentInstance( );

			cInstance.CopyFromTemplate( cBlueprint );
			cInstance.mcInstanceData.Template = cBlueprint.Resource;
			cInstance.mcInstanceData.Comment = cBlueprint.Comment;

			return cInstance;
		}
		
		/// <summary>
		/// Returns null when the instance has no template. With bNewName the repository supplies a
		/// temporary resref derived from the template's; otherwise the template's own resref is
		/// reused. The blueprint is saved as a GFF file of the blueprint's resource type, with
		/// bIsBlueprint set to true.
		/// </summary>
		public static NWN2EnvironmentBlueprint CreateBlueprintFromInstance( NWN2EnvironmentInstance cInstance, IResourceRepository cRepository, bool bNewName )
		{
			if( cInstance.Template == null )
			{
				return null;
			}

			NWN2EnvironmentBlueprint cBlueprint = new NWN2EnvironmentBlueprint();

			cBlueprint.CopyFromTemplate( cInstance );
			cBlueprint.TemplateResRef = cInstance.Template.ResRef;
			cBlueprint.Comment = cInstance.Comment;

			OEIResRef cResRef = bNewName ? cRepository.GetTempResRef( cInstance.Template.ResRef, cBlueprint.ResourceType ) : cInstance.Template.ResRef;

			cBlueprint.Resource = cRepository.CreateResource( cResRef, cBlueprint.ResourceType );

			GFFFile cFileData = new GFFFile( );

			cFileData.FileHeader.FileType = BWResourceTypes.GetFileExtension( cBlueprint.ResourceType );
			cBlueprint.SaveEverythingIntoGFFStruct( cFileData.TopLevelStruct, true );

			// The resource stream is opened for writing, saved, and the resource released before
			// the stream is disposed.
			using( Stream cStream = cBlueprint.Resource.GetStream( true ) )
			{
				cFileData.Save( cStream );
				cBlueprint.Resource.Release( );
			}

			return cBlueprint;
		}
		#endregion
	}
}
