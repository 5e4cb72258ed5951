/*
 * Represents a door placed in an area. It combines the door template's fields with per-instance
 * data (template link, comment, area, object ID), situated data (position, orientation, lock
 * flags) and hook data that attaches the door to a hook point on another object. Setting a lock
 * flag, Orientation, or a position that is not locked updates the situated data, then raises the
 * per-instance handler and the static event shared by all door instances. While hooked, the door
 * listens to its container's move and orientation events and to area resizes, and puts itself back
 * on its hook point when any of them fires.
 */
using System;

using Microsoft.DirectX;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Groups;
using NWN2Toolset.NWN2.NetDisplay;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.MDB;
using OEIShared.NetDisplay;
using OEIShared.OEIMath;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.Instances
{
	[Serializable]
	public class NWN2DoorInstance :
		NWN2DoorTemplate,
		INWN2Instance,
		INWN2Template,
		INWN2SituatedInstance,
		INWN2Exportable,
		INWN2HookableInstance
	{
		public NWN2DoorInstance()
		{
		}

		#region NWN2InstanceData

		/// <summary>
		/// Backs the Template, Comment, DebugStruct, Area and ObjectID properties, and is saved and
		/// loaded together with the template fields.
		/// </summary>
		private NWN2InstanceData m_oNWN2InstanceData = new NWN2InstanceData();

		/// <summary>
		/// The blueprint resource this door came from. CreateFromBlueprint sets it, and
		/// CreateBlueprintFromInstance reads its ResRef.
		/// </summary>
		[ResourceEntry("UTD")]
		[OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Template")]
		public IResourceEntry Template
		{
			get { return m_oNWN2InstanceData.Template; }
			set { m_oNWN2InstanceData.Template = value; }
		}

		public string Comment
		{
			get { return m_oNWN2InstanceData.Comment; }
			set { m_oNWN2InstanceData.Comment = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public GFFStruct DebugStruct
		{
			get { return m_oNWN2InstanceData.DebugStruct; }
			set { m_oNWN2InstanceData.DebugStruct = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public NWN2GameArea Area
		{
			get { return m_oNWN2InstanceData.Area; }
			set 
			{ 
				// The area-resize handler moves from the old area to the new one only while the
				// door is hooked. An unhooked door does not listen for area resizes.
				if (m_oNWN2InstanceData.Area != null) 
					if (HookedTo != null)
						m_oNWN2InstanceData.Area.AreaSizeChanged -= new EventHandler(Area_AreaSizeChanged); 

				m_oNWN2InstanceData.Area = value;

				if (m_oNWN2InstanceData.Area != null)
					if (HookedTo != null)
						m_oNWN2InstanceData.Area.AreaSizeChanged += new EventHandler(Area_AreaSizeChanged);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Guid ObjectID
		{
			get { return m_oNWN2InstanceData.ObjectID; }
			set { m_oNWN2InstanceData.ObjectID = value; }
		}

		#endregion

		public System.Collections.ArrayList GetDifferencesFromBlueprint(INWN2Blueprint cBlueprint)
		{
			System.Collections.ArrayList alList = new System.Collections.ArrayList();

			// If the argument is not a door blueprint, an empty list is returned. Otherwise the
			// door, situated and base template data are each compared property by property, and
			// all differences go into the one list.
			NWN2DoorBlueprint cDoorBlueprint = cBlueprint as NWN2DoorBlueprint;

			if (cDoorBlueprint == null)
				return alList;

			CommonUtils.ReflectionPropertyEquals( this.m_cDoorTemplateData, cDoorBlueprint.m_cDoorTemplateData, ref alList );
			CommonUtils.ReflectionPropertyEquals( this.m_cSituatedTemplateData, cDoorBlueprint.m_cSituatedTemplateData, ref alList );
			CommonUtils.ReflectionPropertyEquals( this.m_cBaseTemplateData, cDoorBlueprint.m_cBaseTemplateData, ref alList );


			return alList;
		}	
	
		
		/// <summary>
		/// Holds the position, orientation and the three lock flags. Position and PositionNoSnap
		/// both read and write the same Position value.
		/// </summary>
		private NWN2SituatedInstanceData m_oSituatedInstanceData = new NWN2SituatedInstanceData();
		
				
		[OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_HeightLock")]
		public bool HeightLock
		{
			get 
			{ 
				return m_oSituatedInstanceData.HeightLock; 
			}
			set 
			{ 
				// Each lock setter stores its own flag and then reports all three current flags,
				// to this instance's handler first and then to the static event.
				m_oSituatedInstanceData.HeightLock = value;

				if (InstanceLockPropertiesChanged != null)
					InstanceLockPropertiesChanged(this, m_oSituatedInstanceData.HeightLock, m_oSituatedInstanceData.PositionLock, m_oSituatedInstanceData.Stackable);

				if (NWN2DoorInstance.StaticLockPropertiesChanged != null)
					NWN2DoorInstance.StaticLockPropertiesChanged(
						this, 
						m_oSituatedInstanceData.HeightLock, 
						m_oSituatedInstanceData.PositionLock, 
						m_oSituatedInstanceData.Stackable);
					
			}
		}
		
		[OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionLock")]
		public bool PositionLock
		{
			get 
			{ 
				return m_oSituatedInstanceData.PositionLock; 
			}
			set 
			{ 
				m_oSituatedInstanceData.PositionLock = value;

				if (InstanceLockPropertiesChanged != null)
					InstanceLockPropertiesChanged(this, m_oSituatedInstanceData.HeightLock, m_oSituatedInstanceData.PositionLock, m_oSituatedInstanceData.Stackable);

				if (NWN2DoorInstance.StaticLockPropertiesChanged != null)
					NWN2DoorInstance.StaticLockPropertiesChanged(
						this, 
						m_oSituatedInstanceData.HeightLock, 
						m_oSituatedInstanceData.PositionLock, 
						m_oSituatedInstanceData.Stackable);
			}
		}
		
		[OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Stackable")]
		public bool Stackable
		{
			get 
			{ 
				return m_oSituatedInstanceData.Stackable; 
			}
			set 
			{ 
				m_oSituatedInstanceData.Stackable = value;

				if (InstanceLockPropertiesChanged != null)
					InstanceLockPropertiesChanged(this, m_oSituatedInstanceData.HeightLock, m_oSituatedInstanceData.PositionLock, m_oSituatedInstanceData.Stackable);

				if (NWN2DoorInstance.StaticLockPropertiesChanged != null)
					NWN2DoorInstance.StaticLockPropertiesChanged(
						this, 
						m_oSituatedInstanceData.HeightLock, 
						m_oSituatedInstanceData.PositionLock, 
						m_oSituatedInstanceData.Stackable);
			}
		}
		
		[System.ComponentModel.TypeConverter(typeof(Vector3TypeConverter))]
		[System.ComponentModel.Browsable(false)]
		public Vector3 Position
		{
			get 
			{ 
				return m_oSituatedInstanceData.Position; 
			}
			set
			{
				// A position-locked door silently ignores the new value and raises no event.
				if (PositionLock) return;

				Vector3 vOldPos = m_oSituatedInstanceData.Position;
				m_oSituatedInstanceData.Position = value; 

				// With HeightLock on, the old Z is restored. For example, setting (5,5,9) on a
				// door at (1,1,2) leaves it at (5,5,2).
				if (HeightLock)
				{
					m_oSituatedInstanceData.Position.Z = vOldPos.Z;
				}

				if (InstancePositionChanged != null)
					InstancePositionChanged(this, new PositionChangedEventArgs(vOldPos, m_oSituatedInstanceData.Position, !HeightLock));

				if (NWN2DoorInstance.StaticPositionChanged != null)
					NWN2DoorInstance.StaticPositionChanged(this, new PositionChangedEventArgs(vOldPos, m_oSituatedInstanceData.Position, !HeightLock));
				
			}
		}
		
		[System.ComponentModel.TypeConverter(typeof(Vector3TypeConverter))]
		[OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionNoSnap")]
		public Vector3 PositionNoSnap
		{
			get 
			{ 
				return m_oSituatedInstanceData.Position; 
			}
			set
			{
				// Follows the same lock rules as Position, but its events always carry false.
				// Hook-container moves set the door's position through this property.
				if (PositionLock) return;

				Vector3 vOldPos = m_oSituatedInstanceData.Position;
				m_oSituatedInstanceData.Position = value; 

				if (HeightLock)
				{
					m_oSituatedInstanceData.Position.Z = vOldPos.Z;
				}

				if (InstancePositionChanged != null)
					InstancePositionChanged(this, new PositionChangedEventArgs(vOldPos, m_oSituatedInstanceData.Position, false));

				if (NWN2DoorInstance.StaticPositionChanged != null)
					NWN2DoorInstance.StaticPositionChanged(this, new PositionChangedEventArgs(vOldPos, m_oSituatedInstanceData.Position, false));
				
			}
		}
		
		[System.ComponentModel.ReadOnly(true)]
		public RHQuaternion Orientation
		{
			get 
			{ 
				return m_oSituatedInstanceData.Orientation; 
			}
			set
			{
				// The old value is kept so that handlers receive both the old and the new
				// orientation.
				RHQuaternion qOldOrientation = m_oSituatedInstanceData.Orientation;

				m_oSituatedInstanceData.Orientation = value;



				if (InstanceOrientationChanged != null)
					InstanceOrientationChanged(this, new OrientationChangedEventArgs(qOldOrientation, m_oSituatedInstanceData.Orientation));

				if (NWN2DoorInstance.StaticOrientationChanged != null)
					NWN2DoorInstance.StaticOrientationChanged(this, new OrientationChangedEventArgs(qOldOrientation, m_oSituatedInstanceData.Orientation));
				
			}
		}
		
		[OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading")]
		public float Heading
		{
			get
			{
				Vector3 vAxis = new Vector3(0, 0, 0);
				float fAngle = 0;

				// The orientation is split into an axis and an angle. When the axis points down
				// (negative Z), the angle is negated, which makes the result a signed turn about
				// +Z. It is then converted to degrees, so a rotation of pi/2 about (0,0,-1) reads
				// as -90.
				RHQuaternion.ToAxisAngle(m_oSituatedInstanceData.Orientation, ref vAxis, ref fAngle);

				if (vAxis.Z < 0)
				{
					fAngle = -fAngle; 
				}

				return fAngle * 180.0f/(float)Math.PI;
			}
			
			set 
			{
				// Replaces the whole orientation with a pure rotation about +Z, dropping any other
				// rotation. For example, 90 becomes pi/2 radians. Setting it through Orientation
				// raises the orientation events.
				Orientation = RHQuaternion.RotationAxis(new Vector3(0, 0, 1), (float)(value * Math.PI/180.0f)); 
			}
		}

		/// <summary>
		/// Writes the position directly, bypassing both locks and raising no events.
		/// </summary>
		public void SyncPosition(Vector3 cPosition)
		{
			m_oSituatedInstanceData.Position = cPosition;
		}

		#region Static Events

		[NonSerialized] // don't honor this event during serialization/deserialization or cloning
		private PositionChangedHandler m_oInstancePositionChanged;

		[NonSerialized] // don't honor this event during serialization/deserialization or cloning
		private OrientationChangedHandler m_oInstanceOrientationChanged;

		[NonSerialized] // don't honor this event during serialization/deserialization or cloning
		private LockPropertiesChangedHandler m_oInstanceLockPropertiesChanged;

		/// <summary>
		/// These are plain delegate properties, so assigning one replaces all existing subscribers
		/// instead of adding to them.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public PositionChangedHandler InstancePositionChanged
		{
			get { return m_oInstancePositionChanged; }
			set { m_oInstancePositionChanged = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public OrientationChangedHandler InstanceOrientationChanged
		{
			get { return m_oInstanceOrientationChanged; }
			set { m_oInstanceOrientationChanged = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get { return m_oInstanceLockPropertiesChanged; }
			set { m_oInstanceLockPropertiesChanged = value; }
		}


		/// <summary>
		/// This event is accessible for anyone who wants to watch any instance
		/// in the class.  Simply hook into this dude for any instance in the 
		/// class.
		/// 
		/// Useful if you're tracking several of the objects in a list or something,
		/// so that you don't have to rehook each object repeatedly, which can get buggy
		/// </summary>
		public static event PositionChangedHandler StaticPositionChanged;
		/// <summary>
		/// Raised by the Orientation setter, and so also by setting Heading, right after the
		/// per-instance handler.
		/// </summary>
		public static event OrientationChangedHandler StaticOrientationChanged;
		/// <summary>
		/// Raised by each of the three lock setters, with all current flag values.
		/// </summary>
		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged;

		/// <summary>
		/// An instance property over a static event. Assigning it through any one door replaces the
		/// subscribers for every door.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public PositionChangedHandler StaticPositionChangedHandler
		{
			get { return StaticPositionChanged; }
			set { StaticPositionChanged = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public OrientationChangedHandler StaticOrientationChangedHandler
		{
			get { return StaticOrientationChanged; }
			set { StaticOrientationChanged = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get { return StaticLockPropertiesChanged; }
			set { StaticLockPropertiesChanged = value; }
		}
		#endregion			
		
		[NonSerialized] // don't honor this during serialization/deserialization or cloning
		[System.ComponentModel.Browsable(false)]
		private NWN2Group m_oGroup;

		[System.ComponentModel.Browsable(false)]
		public NWN2Group Group
		{
			get { return m_oGroup; }
			set { m_oGroup = value; }
		}
		
		
		/// <summary>
		/// Unlike a blueprint, the instance adds no resource of its own and exports only what the
		/// base template returns.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection cResources = new ResourceEntryCollection();
			cResources.Merge(base.GetResourcesToExport());
			return cResources;
		}
		
		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}
		
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection cResources = new ResourceEntryCollection();
			cResources.Merge(base.GetResourceDependencies());
			return cResources;
		}
		
		[System.ComponentModel.Browsable(false)]
		public string VersionControlName
		{
			get
			{
				// An instance has no resource of its own, so its template Name serves as the
				// version-control name.
				return Name;
			}
		}

		#region INWN2HookableInstance Members

		/// <summary>
		/// Holds HookedTo and HookedToPoint, and is saved and loaded with the rest of the instance.
		/// </summary>
		private NWN2HookableInstanceData m_oHookableInstanceData = new NWN2HookableInstanceData();

		[System.ComponentModel.Browsable(false)]
		public INWN2HookPointContainer HookedTo
		{
			get { return m_oHookableInstanceData.HookedTo; }
			set 
			{
				// unhook

				if (m_oHookableInstanceData.HookedTo != null)
				{
					// Detaching happens only when the old container is also a situated instance,
					// because the orientation event is taken from that interface.
					INWN2SituatedInstance si = m_oHookableInstanceData.HookedTo as INWN2SituatedInstance;

					if (si != null)
					{
						INWN2HookPointContainer hookContainer = m_oHookableInstanceData.HookedTo;
						hookContainer.HookedObjects.Remove(this);
						hookContainer.HookContainerMoved -= new PositionChangedHandler(this.HandleHookContainerPositionChanged);
						si.InstanceOrientationChanged -= new OrientationChangedHandler(this.HandleHookContainerOrientationChanged);

						if (Area != null)
							Area.AreaSizeChanged -= new EventHandler(Area_AreaSizeChanged);
					}
				}

				// set

				m_oHookableInstanceData.HookedTo = value;

				// hook

				if (m_oHookableInstanceData.HookedTo != null)
				{
					INWN2SituatedInstance si = m_oHookableInstanceData.HookedTo as INWN2SituatedInstance;

					if (si != null)
					{
						INWN2HookPointContainer hookContainer = m_oHookableInstanceData.HookedTo;
						// The door joins the container's HookedObjects and subscribes to its
						// moves, its orientation changes and area resizes. Each of these puts the
						// door back on its hook point.
						hookContainer.HookedObjects.Add(this);
						hookContainer.HookContainerMoved += new PositionChangedHandler(this.HandleHookContainerPositionChanged);
						si.InstanceOrientationChanged += new OrientationChangedHandler(this.HandleHookContainerOrientationChanged);

						if (Area != null)
							Area.AreaSizeChanged += new EventHandler(Area_AreaSizeChanged);
					}
				}

				// Mirrors the hook on the door's display object: the hooked-to ID is -1 when
				// unhooked, and the container's display ID otherwise. Nothing happens if the door
				// has no display object.
				NetDisplayObject cNDO = NWN2NetDisplayManager.Instance.Objects.GetObjectByTag(this);

				if( cNDO != null )
				{
					if( value == null )
					{
						cNDO.HookedToID = -1;
					}
					else
					{
						cNDO.HookedToID = NWN2NetDisplayManager.Instance.Objects.GetObjectByTag(value).ID;
					}
					
				}
			}
		}

		[System.ComponentModel.Browsable(false)]
		protected void Area_AreaSizeChanged(object sender, EventArgs e)
		{
			// On an area resize, a hooked door is placed back on its hook point by the shared
			// utility.
			if (HookedTo != null)
			{
				NWN2TemplateUtils.ResetHookableInstanceOnHookPointContainer(this, HookedTo, HookedToPoint);
			}			
		}


		[System.ComponentModel.Browsable(false)]
		public OEIHookPoint HookedToPoint
		{
			get { return m_oHookableInstanceData.HookedToPoint; }
			set { m_oHookableInstanceData.HookedToPoint = value; }
		}

		/// <summary>
		/// Fixes up the hooked to member
		/// </summary>
		public void FixupHookedTo(NWN2InstanceCollection cInstances, NWN2GameAreaTileDataCollection cTiles)
		{
			#region unhook

			// Handlers are detached from the current container before the hook data resolves its
			// reference, then attached to the resolved container, so the subscriptions follow
			// whatever object FixupHookedTo ends up with. HookedObjects is not changed here.
			if (this.HookedTo != null)
			{
				INWN2SituatedInstance si = this.m_oHookableInstanceData.HookedTo as INWN2SituatedInstance;
				INWN2HookPointContainer hookContainer = this.m_oHookableInstanceData.HookedTo;

				if (si != null)
				{
					
					hookContainer.HookContainerMoved -= new PositionChangedHandler(this.HandleHookContainerPositionChanged);
					si.InstanceOrientationChanged -= new OrientationChangedHandler(this.HandleHookContainerOrientationChanged);

					if (Area != null)
						Area.AreaSizeChanged -= new EventHandler(Area_AreaSizeChanged);
				}
			}
			#endregion unhook

			#region fixup
			// Resolves the hook reference against the given instances and tiles, so HookedTo may
			// refer to a different object afterwards.
			m_oHookableInstanceData.FixupHookedTo(cInstances, cTiles);
			#endregion fixup

			#region rehook

			if (this.HookedTo != null)
			{
				INWN2SituatedInstance si = this.m_oHookableInstanceData.HookedTo as INWN2SituatedInstance;
				INWN2HookPointContainer hookContainer = this.m_oHookableInstanceData.HookedTo;

				if (si != null)
				{
					hookContainer.HookContainerMoved += new PositionChangedHandler(this.HandleHookContainerPositionChanged);
					si.InstanceOrientationChanged += new OrientationChangedHandler(this.HandleHookContainerOrientationChanged);

					if (Area != null)
						Area.AreaSizeChanged += new EventHandler(Area_AreaSizeChanged);
				}
			}
			#endregion rehook
		}

		[System.ComponentModel.Browsable(false)]
		public HookPointType HookableInstanceType
		{
			// Doors report the default hook point type and size.
			get { return default(HookPointType); }
		}

		[System.ComponentModel.Browsable(false)]
		public HookPointSize HookableInstanceSize
		{
			get { return default(HookPointSize); }
		}
		#endregion
		
		public override void HandleScaleChanged(Vector3 cOldScale)
		{
			// A scale change puts a hooked door back on its hook point. An unhooked door ignores
			// it.
			if (HookedTo != null)
			{
				NWN2TemplateUtils.ResetHookableInstanceOnHookPointContainer(this, HookedTo, HookedToPoint);
			}
		}

		public void HandleHookContainerPositionChanged(object oSender, PositionChangedEventArgs  eArgs)
		{
			INWN2SituatedInstance cSituated = oSender as INWN2SituatedInstance;

			if (cSituated != null)
			{
				// Events from anything other than the current container are ignored. The door
				// moves to the container's position plus the hook point's offset, so a container
				// at (10,4,0) with offset (1,0,2) gives (11,4,2). The position and height locks
				// still apply.
				if (this.HookedTo == cSituated)
				{
					PositionNoSnap = cSituated.Position + HookedToPoint.Position;
				}
			}
		}

		public void HandleHookContainerOrientationChanged(object oSender, OrientationChangedEventArgs eArgs)
		{
			if (HookedTo != null)
			{
				// An orientation change is handled by the shared reset utility rather than by
				// adding an offset, as is done for moves.
				NWN2TemplateUtils.ResetHookableInstanceOnHookPointContainer(this, HookedTo, HookedToPoint);
			}
		}

		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// Writes the template fields first, then the instance, situated and hook data, into
			// one struct. Positions use the XPosition, YPosition and ZPosition fields, and loading
			// reads everything back in the same order.
			base.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);

			m_oNWN2InstanceData.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);
			m_oSituatedInstanceData.SaveIntoGFFStruct(cStruct, bIsBlueprint, "XPosition", "YPosition", "ZPosition", true);
            m_oHookableInstanceData.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);
		}

		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint);

			m_oNWN2InstanceData.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint, ResourceType);
			m_oSituatedInstanceData.LoadFromGFFStruct(cStruct, bIsBlueprint, "XPosition", "YPosition", "ZPosition", true);
			m_oHookableInstanceData.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint, ResourceType);

			// When the global debug flag is set, the whole loaded struct is kept on the instance.
			if (NWN2InstanceData.UseDebugStruct)
			{
				m_oNWN2InstanceData.DebugStruct = cStruct;
			}
		}
		
		public static NWN2DoorInstance CreateFromBlueprint(NWN2DoorBlueprint cBlueprint)
		{
			NWN2DoorInstance instCreature = new NWN2DoorInstance();

			// Copies the template fields and links the instance to the blueprint's resource and
			// comment. Nothing is written to any resource.
			instCreature.CopyFromTemplate(cBlueprint);
			
			instCreature.m_oNWN2InstanceData.Template = cBlueprint.Resource;
			instCreature.m_oNWN2InstanceData.Comment = cBlueprint.Comment;

			return instCreature;
		}

		public static NWN2DoorBlueprint CreateBlueprintFromInstance(NWN2DoorInstance cInstance, IResourceRepository cRepository, bool bNewName)
		{
			NWN2DoorBlueprint bpDoor = new NWN2DoorBlueprint();

			bpDoor.CopyFromTemplate(cInstance);

			// The blueprint records the instance's template resref. With bNewName, the repository
			// gives a temporary resref for the new resource instead of reusing that one.
			bpDoor.TemplateResRef = cInstance.Template.ResRef;
			bpDoor.Comment = cInstance.Comment;

			OEIResRef ResRef = (bNewName) ? cRepository.GetTempResRef(cInstance.Template.ResRef, bpDoor.ResourceType) : cInstance.Template.ResRef;
			bpDoor.Resource = cRepository.CreateResource(ResRef, bpDoor.ResourceType);

			// The blueprint is written to its new resource at once, with the GFF file type set to
			// the resource type's extension.
			GFFFile gffDoorFile = new GFFFile();
			gffDoorFile.FileHeader.FileType = BWResourceTypes.GetFileExtension(bpDoor.ResourceType);
			bpDoor.SaveEverythingIntoGFFStruct(gffDoorFile.TopLevelStruct, true);

			using (System.IO.Stream dataStream = bpDoor.Resource.GetStream(true))
			{
				gffDoorFile.Save(dataStream);
				bpDoor.Resource.Release();
			}

			return bpDoor;
		}

	}
}
