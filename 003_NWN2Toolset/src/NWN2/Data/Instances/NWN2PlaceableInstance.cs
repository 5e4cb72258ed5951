/*
 * Represents a placeable placed in an area, adding per-instance data (template link, comment,
 * area, object ID), situated data (position, orientation, lock flags), hook-point data and an
 * inventory to the inherited placeable template. Changing position, orientation or a lock flag
 * raises this instance's handler and a static handler shared by every placeable, and position or
 * orientation changes also make the owning group recompute its position. Hooking works both ways:
 * a hooked instance joins its container's HookedObjects and follows the container's move,
 * orientation and area-size notifications, while this instance's own hook points come from the
 * model named in the "placeables" table. Persistence writes base, generic, situated, hookable and
 * inventory data to a GFF struct in a fixed order and reads it back in the same order, and static
 * helpers convert between blueprints and instances.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.DirectX;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Groups;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.Views;
using OEILocalization;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.MDB;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using OEIShared.NetDisplay;
using OEIShared.OEIMath;

namespace NWN2Toolset.NWN2.Data.Instances
{
	[Serializable]
	public class NWN2PlaceableInstance : NWN2PlaceableTemplate, INWN2Instance, INWN2Template, INWN2SituatedInstance, INWN2Exportable, INWN2HookPointContainer, INWN2HookableInstance
	{
		//instance events
		[NonSerialized] private PositionChangedHandler InstancePositionChangedEventHandler;
		[NonSerialized] private OrientationChangedHandler InstanceOrientationChangedEventHandler;
		[NonSerialized] private	LockPropertiesChangedHandler InstanceLockPropertiesChangedEventHandler;
		
		/// <summary>
		/// Returns and replaces the raw delegate, so assigning here drops every subscriber that was
		/// attached before.
		/// </summary>
		[Browsable(false)]
		public PositionChangedHandler InstancePositionChanged
		{
			get {return InstancePositionChangedEventHandler;}
			set {this.InstancePositionChangedEventHandler = value;}
		}

		[Browsable(false)]
		public OrientationChangedHandler InstanceOrientationChanged
		{
			get {return InstanceOrientationChangedEventHandler;}
			set {this.InstanceOrientationChangedEventHandler = value;}
		}

		[Browsable(false)]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get {return InstanceLockPropertiesChangedEventHandler;}
			set {this.InstanceLockPropertiesChangedEventHandler = value;}
		}

		//static events
		private static PositionChangedHandler StaticPositionChangedEventHandler;
		private static OrientationChangedHandler StaticOrientationChangedEventHandler;
		private static LockPropertiesChangedHandler StaticLockPropertiesChangedEventHandler;
		
		public static event PositionChangedHandler StaticPositionChanged
		{
			add {StaticPositionChangedEventHandler += value;}
			remove {StaticPositionChangedEventHandler -= value;}
		}
		public static event OrientationChangedHandler StaticOrientationChanged
		{
			add {StaticOrientationChangedEventHandler += value;}
			remove {StaticOrientationChangedEventHandler -= value;}
		}
		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged
		{
			add {StaticLockPropertiesChangedEventHandler += value;}
			remove {StaticLockPropertiesChangedEventHandler -= value;}
		}

		//static events accessors
		[Browsable(false)]
		public PositionChangedHandler StaticPositionChangedHandler
		{
			get {return StaticPositionChangedEventHandler;}
			set {StaticPositionChangedEventHandler = value;}
		}
		[Browsable(false)]
		public OrientationChangedHandler StaticOrientationChangedHandler
		{
			get {return StaticOrientationChangedEventHandler;}
			set {StaticOrientationChangedEventHandler = value;}
		}
		[Browsable(false)]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get {return StaticLockPropertiesChangedEventHandler;}
			set {StaticLockPropertiesChangedEventHandler = value;}
		}
		
		/// <summary>
		/// The group this instance belongs to; the position, orientation and sync setters call its
		/// RecalculateGroupPosition whenever it is non-null.
		/// </summary>
		[NonSerialized] 
		[Browsable(false)]
		private NWN2Group m_Group;

		[Browsable(false)]
		public NWN2Group Group
		{
			get {return m_Group;}
			set {m_Group = value;}
		}

		/// <summary>
		/// Object ID of the instance this one was copied from; CreateDefaultHookedItems reads it to
		/// copy hooked-item data across and then resets it to Guid.Empty so the copy runs once.
		/// </summary>
		[NonSerialized]
		[Browsable(false)]
		public Guid CopiedObject = Guid.Empty;

		#region INWN2Instance Members

		public NWN2PlaceableInstance()
		{
		}

		[ResourceEntry("UTP")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Template")]
		public OEIShared.IO.IResourceEntry Template
		{
			get
			{
				return m_GenericData.Template;
			}
			set
			{
				m_GenericData.Template = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Comment")]
		public string Comment
		{
			get
			{
				return m_GenericData.Comment;
			}
			set
			{
				m_GenericData.Comment = value;
			}
		}

		[Browsable(false)]
		public OEIShared.IO.GFF.GFFStruct DebugStruct
		{
			get
			{
				return m_GenericData.DebugStruct;
			}
			set
			{
				m_GenericData.DebugStruct = value;
			}
		}

		/// <summary>
		/// important for finding hte correct area to work within.  Should be set before any rendering or other area specific operations are done
		/// to the instance.
		/// </summary>
		[Browsable(false)]
		public NWN2GameArea Area
		{
			get
			{
				return m_GenericData.Area;
			}
			// The AreaSizeChanged handler is attached only while hooked to a container, so the old
			// area's subscription is removed before the swap and the new area's is added after;
			// swapping the order would leave the handler on the old area.
			set
			{
				// ick, we need to hook up the event handler when we set the area, if we have a parent..
				if (m_GenericData.Area != null && m_HookableData.HookedTo != null)
				{
					m_GenericData.Area.AreaSizeChanged -= new EventHandler(this.Area_AreaSizeChanged);
				}

				m_GenericData.Area = value;
				
				// ick, we need to hook up the event handler when we set the area, if we have a parent..
				if (m_GenericData.Area != null && m_HookableData.HookedTo != null)
				{
					m_GenericData.Area.AreaSizeChanged += new EventHandler(this.Area_AreaSizeChanged);
				}
			}
		}

		[Browsable(false)]
		public Guid ObjectID
		{
			get
			{
				return m_GenericData.ObjectID;
			}
			set
			{
				m_GenericData.ObjectID = value;
			}
		}
		#endregion
		#region GetDifferencesFromBlueprint Members

		/// <summary>
		/// Returns an empty list when the blueprint is not a placeable blueprint; otherwise it
		/// compares the object, placeable and situated data groups by reflection and lets each
		/// comparison append its differences to the same list.
		/// </summary>
		public ArrayList GetDifferencesFromBlueprint(INWN2Blueprint cBlueprint)
		{
			ArrayList aReturn = new ArrayList();
			NWN2PlaceableBlueprint aBP = cBlueprint as NWN2PlaceableBlueprint;
			if (aBP == null)
			{
				return aReturn;
			}
			CommonUtils.ReflectionPropertyEquals(this._objectData, aBP._objectData, ref aReturn );
			CommonUtils.ReflectionPropertyEquals(this._placeableData, aBP._placeableData, ref aReturn );
			CommonUtils.ReflectionPropertyEquals(this._situatedData, aBP._situatedData, ref aReturn );
			
			return aReturn;
		}

		#endregion

		#region INWN2SituatedObject Members

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_HeightLock")]
		public bool HeightLock
		{
			get
			{
				return m_SituatedData.HeightLock;
			}
			// Each lock setter reports all three current flags (height, position, stackable)
			// together, to the instance handler first and then the static one.
			set
			{
				m_SituatedData.HeightLock = value;

				if (this.InstanceLockPropertiesChanged != null )
				{
					this.InstanceLockPropertiesChanged(this , m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable);
				}

				if (StaticLockPropertiesChangedEventHandler != null)
				{
					StaticLockPropertiesChangedEventHandler(this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable);	
				}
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

				if (this.InstanceLockPropertiesChanged != null )
				{
					this.InstanceLockPropertiesChanged(this , m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable);
				}

				if (StaticLockPropertiesChangedEventHandler != null)
				{
					StaticLockPropertiesChangedEventHandler(this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable);	
				}
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Stackable")]
		public bool Stackable
		{
			get
			{
				return m_SituatedData.Stackable;
			}
			set
			{
				m_SituatedData.Stackable = value;

				if (this.InstanceLockPropertiesChanged != null )
				{
					this.InstanceLockPropertiesChanged(this , m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable);
				}

				if (StaticLockPropertiesChangedEventHandler != null)
				{
					StaticLockPropertiesChangedEventHandler(this, m_SituatedData.HeightLock, m_SituatedData.PositionLock, m_SituatedData.Stackable);	
				}
			}
		}
		/// <summary>
		/// Delegate raised by SyncPosition; instances hooked onto this one subscribe to it through
		/// their HookedTo setter so they follow its moves.
		/// </summary>
		private PositionChangedHandler m_HookContainerMovedHandler;
		[TypeConverter(typeof(Vector3TypeConverter))] 
		[Browsable(false)]
		public Vector3 Position
		{
			get
			{
				return m_SituatedData.Position;
			}
			// A position lock makes this setter do nothing, with no event. Under a height lock
			// only X and Y change; for example, old (1,2,3) set to (4,5,6) is stored as (4,5,3).
			set
			{
				if (!this.PositionLock)
				{
					Vector3 vOld = m_SituatedData.Position;
					m_SituatedData.Position = value;

					if (this.HeightLock)
					{
						m_SituatedData.Position.Z = vOld.Z;
					}

					if (this.InstancePositionChanged != null)
					{
						// The third argument is true only when neither height-locked nor hooked to
						// a container; PositionNoSnap differs from this setter only in always
						// passing false there.
						this.InstancePositionChanged(this, new PositionChangedEventArgs(vOld, m_SituatedData.Position, !(HeightLock || m_HookableData.HookedTo != null)));
					}

					if (StaticPositionChangedEventHandler != null)
					{
						StaticPositionChangedEventHandler(this, new PositionChangedEventArgs( vOld, m_SituatedData.Position, !(HeightLock || m_HookableData.HookedTo != null )));
					}

					if (this.Group != null)
					{
						this.Group.RecalculateGroupPosition();
					}
				}

			}
		}

		[TypeConverter(typeof(Vector3TypeConverter))] 
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionNoSnap")]
		public Vector3 PositionNoSnap
		{
			get
			{
				return m_SituatedData.Position;
			}
			// Same lock and event sequence as Position, but the third event argument is always
			// false; hook-container handlers move hooked items through this setter.
			set
			{
				if (!this.PositionLock)
				{
					Vector3 vOld = m_SituatedData.Position;
					m_SituatedData.Position = value;

					if (this.HeightLock)
					{
						m_SituatedData.Position.Z = vOld.Z;
					}

					if (this.InstancePositionChanged != null)
					{
						this.InstancePositionChanged(this, new PositionChangedEventArgs(vOld, m_SituatedData.Position, false));
					}

					if (StaticPositionChangedEventHandler != null)
					{
						StaticPositionChangedEventHandler(this, new PositionChangedEventArgs( vOld, m_SituatedData.Position, false ));
					}

					if (this.Group != null)
					{
						this.Group.RecalculateGroupPosition();
					}
				}

			}
		}

		[ReadOnly(true)]
		public RHQuaternion Orientation
		{
			get
			{
				return m_SituatedData.Orientation;
			}
			// The orientation is pushed to the display object found for this instance before the
			// stored value changes, and the old value is captured first so the events can report
			// both.
			set
			{
				RHQuaternion qOld = m_SituatedData.Orientation;

				NetDisplayObject oNetdisplay = NetDisplayManager.Instance.Objects.GetObjectByTag( this );

				if ( oNetdisplay != null )
				{
					oNetdisplay.Orientation = value;
				}

				
				m_SituatedData.Orientation = value;

				if (this.InstanceOrientationChanged != null)
				{
					this.InstanceOrientationChanged(this, new OrientationChangedEventArgs(qOld, m_SituatedData.Orientation));
				}

				if (StaticOrientationChangedEventHandler != null)
				{
					StaticOrientationChangedEventHandler(this, new OrientationChangedEventArgs(qOld, m_SituatedData.Orientation));
				}

				if (this.Group != null)
				{
					this.Group.RecalculateGroupPosition();
				}
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading")]
		public float Heading
		{
			// ToAxisAngle gives a rotation angle about an axis; when that axis points down
			// (negative Z) the angle is negated so the heading is a signed turn about +Z, then
			// converted to degrees.
			get
			{
				Vector3 vAxis = Vector3.Empty;
				float fAngle = 0.0f;

				RHQuaternion.ToAxisAngle(m_SituatedData.Orientation, ref vAxis, ref fAngle);

				if (vAxis.Z < 0.0f)
				{
					fAngle = -fAngle;
				}
				
				return fAngle * 57.295776f; // 180/pi
			}
			set
			{
				// The setter goes through Orientation, so display update, events and group
				// recalculation all happen; for example 90 degrees becomes 90 × 0.017453292 ≈
				// 1.5708 radians about +Z, which the getter turns back into 90.
				this.Orientation = RHQuaternion.RotationAxis(new Vector3(0.0f, 0.0f, 1.0f), value * 0.017453292f);// pi / 180
			}
		}
		#endregion

		#region ISituatedObject Members
		/// <summary>
		/// Certain items don't snap to the grid.  This is handled via an outside force (such as when a hosting point syncs positions.)
		/// </summary>
		/// <param name="cPosition"></param>
		public void SyncPosition(Vector3 cPosition)
		{
			// Unlike the Position setters, this ignores the position and height locks and raises
			// only HookContainerMoved, not the instance or static position events, so instances
			// hooked onto this one follow while other listeners are not told.
			Vector3 vOld = m_SituatedData.Position;
			m_SituatedData.Position = cPosition;

			if (this.HookContainerMoved != null)
			{
				this.HookContainerMoved(this, new PositionChangedEventArgs(vOld, m_SituatedData.Position, false));
			}

			if (this.Group != null)
			{
				this.Group.RecalculateGroupPosition();
			}
		}
		#endregion
		#region IVersionControlItem Members

		public ResourceEntryCollection GetResourcesToExport()
		{
			// Exports exactly what the base template exports, merged into a fresh collection;
			// version control uses the same set.
			ResourceEntryCollection aRetVal = new ResourceEntryCollection();
			aRetVal.Merge(base.GetResourcesToExport());
			return aRetVal;
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}

		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection aRetVal = new ResourceEntryCollection();
			aRetVal.Merge(base.GetResourceDependencies());
			return aRetVal;
		}

		[Browsable(false)]
		public string VersionControlName
		{
			get
			{
				// The version-control name is just the instance's Name.
				return this.Name;
			}
		}

		#endregion
		#region INWN2HookPointContainer Members

		[Browsable(false)]
		public HookPointCollection HookPoints
		{
			get
			{
				return m_HookPointContainerData.HookPoints;
			}
			set
			{
				m_HookPointContainerData.HookPoints = value;
			}
		}

		[Browsable(false)]
		public PositionChangedHandler HookContainerMoved
		{
			get
			{
				return m_HookContainerMovedHandler;
			}
			set
			{
				m_HookContainerMovedHandler = value;
			}
		}

		/// <summary>
		/// THIS ONLY CALCULATES THE HOOK POINTS, NO OTHER INFORMATION
		/// THIS OPERATION CAN BE EXPENSIVE!
		/// </summary>
		public void LoadHookPoints()
		{
			// Passing false only rebuilds the hook-point list from the model; no default hooked
			// items are created.
			UpdateHookPoints(false);
		}

		public void CreateDefaultHookedItems()
		{
			// Rebuilds hook points and creates the default hooked items, then, when this instance
			// is a copy, copies each hooked item's data index by index from the source instance's
			// hooked items, but only when both have the same number of them.
			UpdateHookPoints(true);

			NWN2InstanceCollection aCollection = Area.GetInstancesForObjectType(NWN2ObjectType.Placeable);
			if ((CopiedObject != Guid.Empty) && (HookedObjects != null))
			{
				if (aCollection[CopiedObject] != null)
				{
					NWN2PlaceableInstance aInstance = aCollection[CopiedObject] as NWN2PlaceableInstance;
					if (HookedObjects.Count == aInstance.HookedObjects.Count)
					{
						for (int i = 0; i < HookedObjects.Count ; ++i)
						{
							HookedObjects[i].CopyFromTemplate( aInstance.HookedObjects[i] );
						}
					}
					CopiedObject = Guid.Empty;
				}
			}
		}

		[Browsable(false)]
		public NWN2InstanceCollection HookedObjects
		{
			get
			{
				return m_HookedItems;
			}
			set
			{
				m_HookedItems = value;
			}
		}

		[Browsable(false)]
		public INWN2HookPointContainer HookedTo
		{
			get
			{
				return m_HookableData.HookedTo;
			}
			// Detaches from the old container (leaving its HookedObjects and dropping the move,
			// orientation and area-size handlers) before storing the new one and attaching the
			// same three, so no handler stays on a container this instance has left; both steps
			// are skipped for containers that are not situated instances.
			set
			{
				// remove the old if need be
				if (m_HookableData.HookedTo != null)
				{
					INWN2SituatedInstance aOldSituatedInstance = m_HookableData.HookedTo as INWN2SituatedInstance;
					INWN2HookPointContainer aOldHookPointContainer = m_HookableData.HookedTo;
					if (aOldSituatedInstance  != null)
					{
						aOldHookPointContainer.HookedObjects.Remove(this);
						aOldHookPointContainer.HookContainerMoved -= new PositionChangedHandler(this.HandleHookContainerPositionChanged);
						aOldSituatedInstance.StaticOrientationChangedHandler -= new OrientationChangedHandler(this.HandleHookContainerOrientationChanged);
						if ( this.Area != null )
						{
							Area.AreaSizeChanged -= new EventHandler(Area_AreaSizeChanged);
						}
					}
				}

				// set the new
				m_HookableData.HookedTo = value;
				
				// add it if need be, place on the menu
				if (m_HookableData.HookedTo != null)
				{
					INWN2SituatedInstance aNewSituatedInstance = m_HookableData.HookedTo as INWN2SituatedInstance;
					INWN2HookPointContainer aNewHookPointContainer = m_HookableData.HookedTo;
					if (aNewSituatedInstance  != null)
					{
						aNewHookPointContainer.HookedObjects.Add(this);
						aNewHookPointContainer.HookContainerMoved += new PositionChangedHandler(this.HandleHookContainerPositionChanged);
						aNewSituatedInstance.StaticOrientationChangedHandler += new OrientationChangedHandler(this.HandleHookContainerOrientationChanged);
						if ( this.Area != null )
						{
							Area.AreaSizeChanged += new EventHandler(Area_AreaSizeChanged);
						}
					}
				}

				// Mirrors the link on the display object: -1 when unhooked, otherwise the ID of
				// the display object for the new container.
				NetDisplayObject oNetdisplay = NWN2NetDisplayManager.Instance.Objects.GetObjectByTag( this );

				if ( oNetdisplay != null )
				{
					if ( value == null )
					{
						oNetdisplay.HookedToID = -1;
					}
					else
					{
						oNetdisplay.HookedToID = NWN2NetDisplayManager.Instance.Objects.GetObjectByTag( value).ID;
					}
				}

			}
		}

		/// <summary>
		/// When the area is resized, a hooked instance is placed again on its hook point through
		/// the shared template utility.
		/// </summary>
		protected void Area_AreaSizeChanged(object sender, EventArgs e)
		{
			if (this.HookedTo != null)
			{
				NWN2TemplateUtils.ResetHookableInstanceOnHookPointContainer( this, this.HookedTo, this.HookedToPoint );
			}
		}


		[ReadOnly(true)]
		public OEIHookPoint HookedToPoint
		{
			get
			{
				return m_HookableData.HookedToPoint;
			}
			set
			{
				m_HookableData.HookedToPoint = value;
			}
		}

		/// <summary>
		/// Handlers are removed from the currently referenced container, the hookable data resolves
		/// its reference against the given instances and tiles, and the handlers are added to
		/// whatever container that yields; unlike the HookedTo setter, HookedObjects lists are not
		/// changed here.
		/// </summary>
		public void FixupHookedTo(NWN2InstanceCollection cInstances, NWN2GameAreaTileDataCollection cTiles)
		{
			if (this.HookedTo != null)
			{
				INWN2SituatedInstance aOldSituatedInstance = m_HookableData.HookedTo as INWN2SituatedInstance;
				INWN2HookPointContainer aOldHookPointContainer = m_HookableData.HookedTo;
				if (aOldSituatedInstance  != null)
				{
					aOldHookPointContainer.HookContainerMoved -= new PositionChangedHandler(this.HandleHookContainerPositionChanged);
					aOldSituatedInstance.StaticOrientationChangedHandler -= new OrientationChangedHandler(this.HandleHookContainerOrientationChanged);
					if ( this.Area != null )
					{
						Area.AreaSizeChanged -= new EventHandler(Area_AreaSizeChanged);
					}
				}

			}

			m_HookableData.FixupHookedTo(cInstances, cTiles);

			if (this.HookedTo != null)
			{
				INWN2SituatedInstance aOldSituatedInstance = m_HookableData.HookedTo as INWN2SituatedInstance;
				INWN2HookPointContainer aOldHookPointContainer = m_HookableData.HookedTo;
				if (aOldSituatedInstance  != null)
				{
					aOldHookPointContainer.HookContainerMoved += new PositionChangedHandler(this.HandleHookContainerPositionChanged);
					aOldSituatedInstance.StaticOrientationChangedHandler += new OrientationChangedHandler(this.HandleHookContainerOrientationChanged);
					if ( this.Area != null )
					{
						Area.AreaSizeChanged += new EventHandler(Area_AreaSizeChanged);
					}
				}
			}
			
		}

		[Browsable(false)]
		public HookPointType HookableInstanceType
		{
			get
			{
				// Without the "placeables" table the type is Stackable; otherwise it is
				// LockedObject while snapping is on in the main form and Stackable when it is off.
				TwoDAFile aFile = TwoDAManager.Instance.Get("placeables");
				
				if ( aFile == null )
				{
					return HookPointType.Stackable;
				}

				try
				{
					int.Parse( aFile.Columns["Hardness"][this.Appearance.Row], NumberFormatInfo.InvariantInfo);
				}
				catch( Exception e )
				{
					MessageBox.Show(e.ToString());
				}

				if ( NWN2ToolsetMainForm.App.SnapOn )
				{
					return HookPointType.LockedObject;
				}

				return HookPointType.Stackable;
			}
		}

		[Browsable(false)]
		public HookPointSize HookableInstanceSize
		{
			get
			{
				// Every placeable reports the small hook size.
				return HookPointSize.Small;
			}
		}

		#endregion
		#region INWN2ScalableObject Overrides
		public override void HandleScaleChanged(Vector3 cOldScale)
		{
			// The per-axis ratio of new to old scale is applied to every scalable hooked item; for
			// example, X going from 2 to 4 gives a factor of 2, so a hooked item's X scale of 1.5
			// becomes 3.
			Vector3 vDelta = new Vector3(this.Scale.X / cOldScale.X, this.Scale.Y / cOldScale.Y, this.Scale.Z / cOldScale.Z);
			foreach(INWN2Instance item in this.HookedObjects)
			{
				INWN2ScalableObject aScalable = item as INWN2ScalableObject;
				if (aScalable != null)
				{
					Vector3 vScale = aScalable.Scale;
					aScalable.Scale = new Vector3(vScale.X * vDelta.X, vScale.Y * vDelta.Y, vScale.Z * vDelta.Z);
				}
			}
		}
		#endregion
		#region HookableTemplate Overrides
		/// <summary>
		/// The model name comes from the "ModelName" column of the "placeables" table at this
		/// instance's appearance row.
		/// </summary>
		public override void UpdateHookPoints(bool bCreateDoors)
		{
			// Modify our hookable points	
			TwoDAFile aPlaceableTwoDA = TwoDAManager.Instance.Get("placeables");						
			TwoDAColumn aColumn = aPlaceableTwoDA.Columns["ModelName"]; 
			string ModelName = aColumn[this.Appearance.Row];

			// Both hook points and hooked objects are cleared before the model check, so an
			// appearance with an empty model name leaves the instance with neither.
			HookPoints.Clear();
			HookedObjects.Clear();
			if (ModelName == String.Empty)
			{
				return;
			}
			
			// The model is opened only for its hook-point packets; each MDBHookPoint packet
			// becomes one OEIHookPoint, and the using block releases the model file afterwards.
			using ( MDBFile aMDB = new MDBFile(
				new OEIResRef(ModelName),
				MDBFileLoadFlags.PropertyList,
				FourCC.HookPointType) )
			{
				foreach(MDBPacket aPacket in aMDB.Packets)
				{
					MDBHookPoint aHook = aPacket as MDBHookPoint;
					if (aHook != null)
					{
						OEIHookPoint aPoint = new OEIHookPoint(aHook);
						HookPoints.Add(aPoint);
					}
				}
			}
			if (bCreateDoors)
			{
				// Default hooked items are built from the same table row only when requested,
				// after the hook points exist for them to attach to.
				NWN2TemplateUtils.CreateDefaultHookedItems(this, aPlaceableTwoDA, this.Appearance.Row);
			}
		}
		#endregion
		#region HandleHookContainerMoved/Rotated
		public void HandleHookContainerPositionChanged(object oSender, PositionChangedEventArgs eArgs)
		{
			// Only moves coming from the container this instance is hooked to are applied; the
			// instance shifts by the container's displacement, so container (10,0,0)→(12,1,0)
			// moves this from (11,0,2) to (13,1,2), subject to its own locks.
			INWN2SituatedInstance aContainer = oSender as INWN2SituatedInstance;
			if (aContainer != null && this.HookedTo == aContainer)
			{
				this.PositionNoSnap = this.Position + (Vector3)(eArgs.NewPosition - eArgs.OldPosition);
			}
		}
		/// <summary>
		/// Any orientation notification re-seats this instance on its hook point, recomputing its
		/// placement from the container rather than rotating it by a delta.
		/// </summary>
		public void HandleHookContainerOrientationChanged(object oSender, OrientationChangedEventArgs eArgs)
		{
			if (this.HookedTo != null)
			{
				NWN2TemplateUtils.ResetHookableInstanceOnHookPointContainer( this, this.HookedTo, this.HookedToPoint );
			}
		}
		#endregion
		#region Persistent Data
		/// <summary>
		/// The numbered steps must stay in this order and match LoadEverythingFromGFFStruct, since
		/// both sides write and read the same struct.
		/// </summary>
		public override void SaveEverythingIntoGFFStruct(OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint)
		{
			// 1
			base.SaveEverythingIntoGFFStruct (cStruct, bIsBlueprint);

			// 2
			m_GenericData.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);

			// 3
			m_SituatedData.SaveIntoGFFStruct( 
				cStruct,
				bIsBlueprint,
				"XOrientation",
				"YOrientation",
				"ZOrientation",
				true);

			// 4
			m_HookableData.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);

			// 5
			GFFList aInventoryList = new GFFList();
			// Each inventory entry becomes its own struct whose StructType is its index, for
			// example the third item gets 2, and the list is stored under "InventoryRes".
			for (int i = 0; i < this.Inventory.Count; ++i)
			{
				NWN2InstanceInventoryItem aHandheld = this.Inventory[i];
				GFFStruct aStruct = new GFFStruct();
				aHandheld.SaveToStruct(aStruct);
				aStruct.StructType = (uint)i;
				aInventoryList.StructList.Add(aStruct);
			}
			cStruct.Fields.Add( GFFField.CreateGFFField( "InventoryRes", aInventoryList ) );

		}

		/// <summary>
		/// Reads in the same order as the save; the generic and hookable data also get this
		/// instance's resource type.
		/// </summary>
		public override void LoadEverythingFromGFFStruct(OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint)
		{
			// 1
			base.LoadEverythingFromGFFStruct (cStruct, bIsBlueprint);

			// 2
			m_GenericData.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint, this.ResourceType);

			// 3
			m_SituatedData.LoadFromGFFStruct( 
				cStruct,
				bIsBlueprint,
				"XOrientation",
				"YOrientation",
				"ZOrientation",
				true);
			
			// 4
			m_HookableData.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint, this.ResourceType);

			// 5
			NWN2InstanceInventoryItem aHandheldItem;
			// The inventory is cleared before reading so loading replaces items rather than
			// appending to them.
			m_InventoryItems.Clear();
			GFFList aInventoryList = cStruct.GetListSafe("InventoryRes");
			foreach(GFFStruct aStruct in aInventoryList.StructList)
			{
				aHandheldItem = new NWN2InstanceInventoryItem();
				aHandheldItem.LoadFromGFFStruct(aStruct);
				m_InventoryItems.Add( aHandheldItem );
			}
			// When the debug flag is set, the whole loaded struct is kept as the debug struct.
			if (NWN2InstanceData.UseDebugStruct)
			{
				m_GenericData.DebugStruct = cStruct;
			}
		}
		#endregion		
		/// <summary>
		/// Builds an instance from a blueprint by copying template data, recording the blueprint's
		/// resource as the template, copying its comment and creating item instances for its
		/// inventory.
		/// </summary>
		public static NWN2PlaceableInstance CreateFromBlueprint(NWN2PlaceableBlueprint cBlueprint)
		{
			NWN2PlaceableInstance aInstance = new NWN2PlaceableInstance();

			aInstance.CopyFromTemplate(cBlueprint);
			aInstance.m_GenericData.Template = cBlueprint.Resource;
			aInstance.m_GenericData.Comment = cBlueprint.Comment;
			aInstance.CreateInventoryFromBlueprint(cBlueprint);
			
			return aInstance;
		}

		/// <summary>
		/// Blueprint entries whose item is null, a missing resource or not found as an item
		/// blueprint are skipped, so the instance inventory can hold fewer items than the
		/// blueprint's.
		/// </summary>
		public void CreateInventoryFromBlueprint(NWN2PlaceableBlueprint cBlueprint)
		{
			Inventory.Clear();

			for (int i = 0; i < cBlueprint.Inventory.Count; ++i)
			{
				NWN2BlueprintInventoryItem aItem = cBlueprint.Inventory[i];

				if ((aItem.Item != null) && !(aItem.Item is OEIShared.IO.MissingResourceEntry))
				{
					NWN2ItemBlueprint aBlueprint = NWN2GlobalBlueprintManager.FindBlueprint(aItem.Item) as NWN2ItemBlueprint;

					if (aBlueprint != null)
					{
						NWN2InstanceInventoryItem aInstanceItem = new NWN2InstanceInventoryItem();
						aInstanceItem.Item = NWN2ItemInstance.CreateFromBlueprint(aBlueprint);
						this.Inventory.Add(aInstanceItem);
					}
				}
			}
		}

		/// <summary>
		/// Copies template data, template ResRef, comment and inventory into a new blueprint,
		/// creates its resource either under a temporary name derived from the template ResRef
		/// (when bNewName) or under that ResRef itself, and writes the blueprint out as a GFF file.
		/// </summary>
		public static NWN2PlaceableBlueprint CreateBlueprintFromInstance(NWN2PlaceableInstance cInstance, OEIShared.IO.IResourceRepository cRepository, bool bNewName)
		{
			NWN2PlaceableBlueprint aBlueprint = new NWN2PlaceableBlueprint();

			aBlueprint.CopyFromTemplate(cInstance);
			aBlueprint.TemplateResRef = cInstance.Template.ResRef;
			aBlueprint.Comment = cInstance.Comment;

			aBlueprint.Inventory = new NWN2BlueprintInventoryItemCollection();

			foreach( NWN2InstanceInventoryItem aItem in cInstance.Inventory )
			{
				NWN2BlueprintInventoryItem aBPItem = new NWN2BlueprintInventoryItem( aItem );
				aBlueprint.Inventory.Add( aBPItem );
			}
			
			OEIShared.Utils.OEIResRef aResRef = bNewName ? cRepository.GetTempResRef(cInstance.Template.ResRef, aBlueprint.ResourceType) : cInstance.Template.ResRef;
			aBlueprint.Resource = cRepository.CreateResource(aResRef, aBlueprint.ResourceType);

			// save it out...
			OEIShared.IO.GFF.GFFFile aFile = new OEIShared.IO.GFF.GFFFile();
			// The GFF header's file type is set from the extension for the blueprint's resource
			// type.
			aFile.FileHeader.FileType = OEIShared.Utils.BWResourceTypes.GetFileExtension(aBlueprint.ResourceType);

			aBlueprint.SaveEverythingIntoGFFStruct(aFile.TopLevelStruct, true);

			// The stream is opened through GetStream(true), the file is saved to it, and the
			// resource is released before the using block disposes the stream.
			using (System.IO.Stream aStream = aBlueprint.Resource.GetStream(true))
			{
				aFile.Save(aStream);
				aBlueprint.Resource.Release();
			}
		
			return aBlueprint;	
		}
		

		[Browsable(false)]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public NWN2InstanceInventoryItemCollection Inventory
		{
			get { return m_InventoryItems; }
			set 
			{
				// InventorySize only grows: with a size of 10, assigning 14 items raises it to 14,
				// while assigning 3 leaves it at 10; the result is narrowed to short.
				InventorySize = (short)Math.Max( (int)InventorySize, value.Count );

				m_InventoryItems = value;
				// do NO inventory bookkeeping here.  We just get a blob of info that is already sorted, so do NO automatic inventory
				// logic here.
			}
		}

		/// <summary>
		/// Each data group is created with the instance, so the property accessors above can use
		/// them without null checks.
		/// </summary>
		private NWN2InstanceInventoryItemCollection m_InventoryItems = new NWN2InstanceInventoryItemCollection();
		private NWN2InstanceData m_GenericData = new NWN2InstanceData();
		private NWN2SituatedInstanceData m_SituatedData = new NWN2SituatedInstanceData();
		private NWN2HookPointContainerData m_HookPointContainerData = new NWN2HookPointContainerData();
		private NWN2HookableInstanceData m_HookableData = new NWN2HookableInstanceData();
		/// <summary>
		/// Instances hooked onto this one; the HookedTo setter of each hooked instance adds or
		/// removes it here.
		/// </summary>
		private NWN2InstanceCollection m_HookedItems = new NWN2InstanceCollection();
	}
}
