/*
 * Represents an item placed in an area. It combines the inherited item template fields with
 * instance data (template resource, comment, area, GUID) and situated data (position, orientation,
 * lock flags). Setters for position, orientation and lock flags notify a per-instance handler and
 * then a class-wide static handler, so one listener can observe every item. Loading and saving go
 * through the base template first, then the instance data, then the situated data, all in one GFF
 * struct. Two static helpers convert between this class and NWN2ItemBlueprint, and the second
 * writes the new blueprint out as a GFF resource.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.DirectX;
using NWN2Toolset.NWN2.Groups;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEILocalization;
using OEIShared.OEIMath;

namespace NWN2Toolset.NWN2.Data.Instances
{
	[Serializable]
	public class NWN2ItemInstance : NWN2ItemTemplate, INWN2Instance, INWN2Template, INWN2SituatedInstance, INWN2Exportable
	{
		/// <summary>
		/// The per-instance handlers are NonSerialized, so a serialized copy of the item carries
		/// none of the original's subscribers.
		/// </summary>
		[NonSerialized]
		private PositionChangedHandler m_PositionChangedHandler;

		[NonSerialized]
		private OrientationChangedHandler m_OrientationChangedHandler;

		[NonSerialized]
		private LockPropertiesChangedHandler m_LockPropertiesChangedHandler;

		/// <summary>
		/// The static handlers are shared by every item instance and are invoked after the
		/// per-instance handler in each setter below.
		/// </summary>
		static private PositionChangedHandler m_StaticPositionChangedHandler;

		static private OrientationChangedHandler m_StaticOrientationChangedHandler;

		static private LockPropertiesChangedHandler m_StaticLockPropertiesChangedHandler;

		/// <summary>
		/// Group membership is NonSerialized, so a serialized copy starts with no group.
		/// </summary>
		[NonSerialized]
		[Browsable(false)]
		private NWN2Group m_NWN2Group;

		/// <summary>
		/// Only read and written through UseLootBagModel; SaveEverythingIntoGFFStruct below does
		/// not store it.
		/// </summary>
		bool m_UseLootBagModel = false;


		#region Data Variables

		/// <summary>
		/// Both containers are written into the same GFF struct as the template fields. The wrapper
		/// properties below read and write their members directly.
		/// </summary>
		NWN2InstanceData m_NWN2InstanceData = new NWN2InstanceData();
		NWN2SituatedInstanceData m_NWN2SituatedInstanceData = new NWN2SituatedInstanceData();

		#endregion


		#region Constructors

		/// <summary>
		/// The required zero argument constructor
		/// </summary>
		public NWN2ItemInstance()
		{
		}

		/// <summary>
		/// Creates an NWN2ItemInstance from an item blueprint
		/// </summary>
		/// <param name="cResRef">The ResRef of an item BluePrint</param>
		public NWN2ItemInstance(OEIResRef cResRef)
			: this(ResourceManager.Instance.GetEntry(cResRef, BWResourceTypes.GetResourceType("uti")))
		{
		}

		/// <summary>
		/// Creates an NWN2ItemInstance from an item blueprint
		/// </summary>
		/// <param name="cResource">an item BluePrint resource IO_Container</param>
		public NWN2ItemInstance(IResourceEntry cResource)
		{
			// The blueprint is loaded with bIsBlueprint false, so its fields are read in the
			// instance layout. The entry is released once loading finishes.
			GFFFile tGFFFile = new GFFFile(cResource.GetStream(false));
			this.LoadEverythingFromGFFStruct(tGFFFile.TopLevelStruct, false);
			cResource.Release();
		}

		#endregion


		#region Properties

		#region NWN2InstanceData Members
		/// <summary>
		/// Gets/Sets the resource for this item template
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Template")]
		[ResourceEntryAttribute("UTI")]
		public IResourceEntry Template
		{
			get { return m_NWN2InstanceData.Template; }
			set { m_NWN2InstanceData.Template = value; }
		}

		/// <summary>
		/// Gets/Sets the comment for this instance
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Comment")]
		public String Comment
		{
			get { return m_NWN2InstanceData.Comment; }
			set { m_NWN2InstanceData.Comment = value; }
		}

		/// <summary>
		/// Gets/Sets the debug struct for this instance
		/// </summary>
		[Browsable(false)]
		public GFFStruct DebugStruct
		{
			get { return m_NWN2InstanceData.DebugStruct; }
			set { m_NWN2InstanceData.DebugStruct = value; }
		}

		/// <summary>
		/// Gets/Sets the area containing this instance
		/// </summary>
		[Browsable(false)]
		public NWN2GameArea Area
		{
			get { return m_NWN2InstanceData.Area; }
			set { m_NWN2InstanceData.Area = value; }
		}

		/// <summary>
		/// This returns a UUID or Universal Unique Identifier for this instance
		/// This can be used for tracking an instance between toolset sessions.
		/// </summary>
		[Browsable(false)]
		public System.Guid ObjectID
		{
			get { return m_NWN2InstanceData.ObjectID; }
			set { m_NWN2InstanceData.ObjectID = value; }
		}
		#endregion


		#region Settings (non-template)

		/// <summary>
		/// Get a list of differences between this instance and its blueprint. 
		/// Mostly useful for gauging instance modification.
		/// </summary>
		/// <param name="cBlueprint">The instance's blueprint</param>
		/// <returns>An ArrayList of PropertyNames (Strings) of changed/different Instances</returns>
		public ArrayList GetDifferencesFromBlueprint(INWN2Blueprint cBlueprint)
		{
			// The result is always a new list. It stays empty when cBlueprint is not an
			// NWN2ItemBlueprint.
			ArrayList tPropertyChanges = new ArrayList();

			NWN2ItemBlueprint tBlueprint = cBlueprint as NWN2ItemBlueprint;
			if (tBlueprint == null)
				return tPropertyChanges;

			// Blueprint comparrison on sub structures
			CommonUtils.ReflectionPropertyEquals(this.m_cItemData, tBlueprint.m_cItemData, ref tPropertyChanges);
			// Object-level differences are appended after item-level ones into the same list, so a
			// name can come from either comparison.
			CommonUtils.ReflectionPropertyEquals(this.m_cObjectData, tBlueprint.m_cObjectData, ref tPropertyChanges);

			return tPropertyChanges;
		}


		#region NWN2SituatedInstanceData Members

		/// <summary>
		/// Determines whether an item when used should glue itself to the ground.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_HeightLock")]
		public bool HeightLock 
		{
			get { return m_NWN2SituatedInstanceData.HeightLock; }
			set 
			{ 
				// Each lock setter sends all three current flags, not just the changed one, so
				// listeners always receive the full lock state. The handlers fire even when the
				// value is unchanged.
				m_NWN2SituatedInstanceData.HeightLock = value;
				if( InstanceLockPropertiesChanged != null )
					InstanceLockPropertiesChanged(this, m_NWN2SituatedInstanceData.HeightLock, m_NWN2SituatedInstanceData.PositionLock, m_NWN2SituatedInstanceData.Stackable);
				if( m_StaticLockPropertiesChangedHandler != null )
					m_StaticLockPropertiesChangedHandler( this, m_NWN2SituatedInstanceData.HeightLock, m_NWN2SituatedInstanceData.PositionLock, m_NWN2SituatedInstanceData.Stackable );
			}
		}

		/// <summary>
		/// Determines whether an item's position can be modified.
		/// </summary>
		public bool PositionLock 
		{
			get { return m_NWN2SituatedInstanceData.PositionLock; }
			set 
			{ 
				m_NWN2SituatedInstanceData.PositionLock = value;
				if( InstanceLockPropertiesChanged != null )
					InstanceLockPropertiesChanged(this, m_NWN2SituatedInstanceData.HeightLock, m_NWN2SituatedInstanceData.PositionLock, m_NWN2SituatedInstanceData.Stackable);
				if( m_StaticLockPropertiesChangedHandler != null )
					m_StaticLockPropertiesChangedHandler( this, m_NWN2SituatedInstanceData.HeightLock, m_NWN2SituatedInstanceData.PositionLock, m_NWN2SituatedInstanceData.Stackable );
			}
		}

		/// <summary>
		/// Determines whether an item is stacked.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Stackable")]
		public bool Stackable 
		{
			get { return m_NWN2SituatedInstanceData.Stackable; }
			set 
			{ 
				m_NWN2SituatedInstanceData.Stackable = value; 
				if( InstanceLockPropertiesChanged != null )
					InstanceLockPropertiesChanged(this, m_NWN2SituatedInstanceData.HeightLock, m_NWN2SituatedInstanceData.PositionLock, m_NWN2SituatedInstanceData.Stackable);
				if( m_StaticLockPropertiesChangedHandler != null )
					m_StaticLockPropertiesChangedHandler( this, m_NWN2SituatedInstanceData.HeightLock, m_NWN2SituatedInstanceData.PositionLock, m_NWN2SituatedInstanceData.Stackable );
			}
		}

		#endregion

		#region INWN2SituatedInstance Members
		[TypeConverter(typeof(Vector3TypeConverter))]
		[Browsable(false)]
		public Vector3	Position
		{
			get
			{
				return m_NWN2SituatedInstanceData.Position;
			}
			set
			{
				// With PositionLock set the setter returns silently: nothing is stored and no
				// event fires.
				if( PositionLock ) 
					return;

				Vector3 oldPosition = m_NWN2SituatedInstanceData.Position;
				
				// With HeightLock set, only X and Y take effect. For example, old (1,2,3) and
				// value (4,5,6) store (4,5,3), and listeners are told about that stored position.
				m_NWN2SituatedInstanceData.Position = value;

				// If we have height lock then we don't actually let the Z value get set!!
				if( HeightLock )
					m_NWN2SituatedInstanceData.Position.Z = oldPosition.Z;

				// The third event argument is true only when HeightLock is off. PositionNoSnap
				// passes false here instead.
				if( this.InstancePositionChanged != null )
					this.InstancePositionChanged(this, new PositionChangedEventArgs( oldPosition,
																					m_NWN2SituatedInstanceData.Position,
																					!this.HeightLock) );

				if( m_StaticPositionChangedHandler != null )
					m_StaticPositionChangedHandler(this, new PositionChangedEventArgs( oldPosition, 
																						m_NWN2SituatedInstanceData.Position, 
																						!this.HeightLock) );
			}
		}

		/// <summary>
		/// Applies the same lock rules as Position. The only difference is the third event
		/// argument, which is always false.
		/// </summary>
		[TypeConverter(typeof(Vector3TypeConverter))]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionNoSnap")]
		public Vector3	PositionNoSnap
		{
			get
			{
				return m_NWN2SituatedInstanceData.Position;
			}
			set
			{
				if( PositionLock ) 
					return;

				Vector3 oldPosition = m_NWN2SituatedInstanceData.Position;
				
				m_NWN2SituatedInstanceData.Position = value;

				// If we have height lock then we don't actually let the Z value get set!!
				if (HeightLock)
					m_NWN2SituatedInstanceData.Position.Z = oldPosition.Z;

				if( this.InstancePositionChanged != null )
					this.InstancePositionChanged(this, new PositionChangedEventArgs(oldPosition,
																					m_NWN2SituatedInstanceData.Position,
																					false));

				if( m_StaticPositionChangedHandler != null )
					m_StaticPositionChangedHandler(this, new PositionChangedEventArgs(oldPosition, 
																						m_NWN2SituatedInstanceData.Position, 
																						false));
			}
		}

		/// <summary>
		/// The setter applies no lock check and always raises both orientation handlers with the
		/// old and new value.
		/// </summary>
		[ReadOnly(true)]
		public RHQuaternion Orientation
		{
			get
			{
				return m_NWN2SituatedInstanceData.Orientation;
			}
			set
			{
				RHQuaternion oldOrientation = m_NWN2SituatedInstanceData.Orientation;
				m_NWN2SituatedInstanceData.Orientation = value;

				if( this.InstanceOrientationChanged != null )
					this.InstanceOrientationChanged(this, new OrientationChangedEventArgs(oldOrientation, m_NWN2SituatedInstanceData.Orientation));

				if( m_StaticOrientationChangedHandler != null )
					m_StaticOrientationChangedHandler(this, new OrientationChangedEventArgs(oldOrientation, m_NWN2SituatedInstanceData.Orientation));
			}
		}

		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading")]
		public float Heading
		{
			get
			{
				// To get an angle we need an axis and an angle
				// so those are our temp variables which are populated by ToAxisAngle
				Vector3 vAxis = Vector3.Empty;
				float fAngle = 0.0f;
				// ToAxisAngle fills the axis and the angle in radians.
				RHQuaternion.ToAxisAngle(m_NWN2SituatedInstanceData.Orientation, ref vAxis, ref fAngle);

				// A rotation about -Z is reported as a negative heading. For example, 90° about
				// the downward axis reads as -90. The angle is then converted to degrees.
				if (vAxis.Z < 0.0f)
				{
					fAngle = -fAngle;
				}

				return(fAngle * (180.0f / (float)Math.PI));
			}
			set
			{
				// The heading in degrees is turned into a rotation about +Z. For example, 180
				// becomes π radians. Assigning through Orientation means the orientation events
				// fire.
				this.Orientation = RHQuaternion.RotationAxis(new Vector3(0,0,1),value * ((float)Math.PI / 180.0f));
			}
		}

		#endregion


		#region NWN2ItemInstance Members
		[Browsable(false)]
		public bool UseLootBagModel 
		{ 
			get { return m_UseLootBagModel; } 
			set { m_UseLootBagModel = value; }
		}

		#endregion

		#endregion

		#endregion


		#region Functions

		#region INWN2SituatedInstance Members
		/// <summary>
		/// Writes the position directly, skipping PositionLock, HeightLock and every change
		/// handler.
		/// </summary>
		public void SyncPosition(Vector3 cPosition)
		{
			m_NWN2SituatedInstanceData.Position = cPosition;
		}
		#endregion


		#region INWN2SituatedInstance Members
		
		/// <summary>
		/// These are plain delegate properties, not events. Assigning one replaces whatever handler
		/// was there before.
		/// </summary>
		[Browsable(false)]
		public PositionChangedHandler InstancePositionChanged
		{
			get
			{
				return m_PositionChangedHandler;
			}
			set
			{
				m_PositionChangedHandler = value;
			}
		}

		[Browsable(false)]
		public OrientationChangedHandler InstanceOrientationChanged
		{
			get
			{
				return m_OrientationChangedHandler;
			}
			set
			{
				m_OrientationChangedHandler = value;
			}
		}

		[Browsable(false)]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get
			{
				return m_LockPropertiesChangedHandler;
			}
			set
			{
				m_LockPropertiesChangedHandler = value;
			}
		}

		/// <summary>
		/// The static add and remove accessors are Synchronized, so on a static member they lock on
		/// the type while combining delegates.
		/// </summary>
		static public event PositionChangedHandler StaticPositionChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add		{ m_StaticPositionChangedHandler += value;  }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove	{ m_StaticPositionChangedHandler -= value; }
		}

		static public event OrientationChangedHandler StaticOrientationChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add		{ m_StaticOrientationChangedHandler += value;  }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove	{ m_StaticOrientationChangedHandler -= value; }
		}

		static public event LockPropertiesChangedHandler StaticLockPropertiesChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add		{ m_StaticLockPropertiesChangedHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove	{ m_StaticLockPropertiesChangedHandler -= value; }
		}

		/// <summary>
		/// This instance property reads and writes the shared static field directly, bypassing the
		/// synchronized accessors. Assigning it replaces all static subscribers for every item.
		/// </summary>
		[Browsable(false)]
		public PositionChangedHandler StaticPositionChangedHandler
		{
			get
			{
				return m_StaticPositionChangedHandler;
			}

			set
			{
				m_StaticPositionChangedHandler = value;
			}
		}

		[Browsable(false)]
		public OrientationChangedHandler StaticOrientationChangedHandler
		{
			get
			{
				return m_StaticOrientationChangedHandler;
			}

			set
			{
				m_StaticOrientationChangedHandler = value;
			}
		}

		[Browsable(false)]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get
			{
				return m_StaticLockPropertiesChangedHandler;
			}

			set
			{
				m_StaticLockPropertiesChangedHandler = value;
			}
		}
		#endregion


		#region Functions

		#region INWN2SituatedInstance Members

		[Browsable(false)]
		public NWN2Group Group
		{
			get
			{
				return m_NWN2Group;
			}

			set
			{
				m_NWN2Group = value;
			}
		}
		#endregion



		#region INWN2Exportable Members

		/// <summary>
		/// Returns a fresh collection holding the base template's export list. Version control uses
		/// the same list.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection toReturn = new ResourceEntryCollection();
			toReturn.Merge(base.GetResourcesToExport());
			return toReturn;
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return this.GetResourcesToExport();
		}

		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection toReturn = new ResourceEntryCollection();
			toReturn.Merge(base.GetResourceDependencies());
			return toReturn;
		}

		[Browsable(false)]
		public String VersionControlName
		{
			// Uses the inherited Name.
			get { return this.Name; }
		}
		#endregion

		/// <summary>
		/// Fields are written in a fixed order: template, then instance data, then situated data.
		/// The orientation and position are stored under the NWN2GameObject direction and position
		/// field names.
		/// </summary>
		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);

			m_NWN2InstanceData.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);
			m_NWN2SituatedInstanceData.SaveIntoGFFStruct(cStruct, bIsBlueprint, NWN2GameObject.s_FIELD_Dir, "Orientation", NWN2GameObject.s_FIELD_Pos, false);
		}

		/// <summary>
		/// Loads in the same order as the save. The inherited ResourceType is passed to the
		/// instance data. When the static UseDebugStruct flag is on, a reference to the source
		/// struct is kept.
		/// </summary>
		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint);

			this.m_NWN2InstanceData.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint, this.ResourceType);
			this.m_NWN2SituatedInstanceData.LoadFromGFFStruct(cStruct, bIsBlueprint, NWN2GameObject.s_FIELD_Dir, "Orientation", NWN2GameObject.s_FIELD_Pos, false);

			if (NWN2InstanceData.UseDebugStruct)
				m_NWN2InstanceData.DebugStruct = cStruct;
		}

		/// <summary>
		/// Template fields are copied first. The blueprint's resource and comment then become the
		/// instance's template reference and comment. Position and orientation keep their defaults.
		/// </summary>
		static public NWN2ItemInstance CreateFromBlueprint(NWN2ItemBlueprint cBlueprint)
		{
			NWN2ItemInstance toReturn = new NWN2ItemInstance();
			toReturn.CopyFromTemplate(cBlueprint);

			//Copy the instance stuff
			toReturn.m_NWN2InstanceData.Template = cBlueprint.Resource;
			toReturn.m_NWN2InstanceData.Comment = cBlueprint.Comment;

			return toReturn;
		}

		/// <summary>
		/// Copies the template fields back into a new blueprint and records the instance's template
		/// ResRef. Requires cInstance.Template to be non-null, because its ResRef is read several
		/// times.
		/// </summary>
		static public NWN2ItemBlueprint CreateBlueprintFromInstance(NWN2ItemInstance cInstance, IResourceRepository cRepository, bool bNewName)
		{
			NWN2ItemBlueprint toReturn = new NWN2ItemBlueprint();
			toReturn.CopyFromTemplate(cInstance);

			//Now Set the filename stuff
			toReturn.TemplateResRef = cInstance.Template.ResRef;
			toReturn.Comment = cInstance.Comment;

			//Create the new resource
			OEIResRef resref = bNewName ? cRepository.GetTempResRef(cInstance.Template.ResRef, toReturn.ResourceType) : cInstance.Template.ResRef;
			toReturn.Resource = cRepository.CreateResource(resref, toReturn.ResourceType);

			GFFFile tGFFFile = new GFFFile();
			// The GFF header type is taken from the file extension of the blueprint's resource
			// type.
			tGFFFile.FileHeader.FileType = BWResourceTypes.GetFileExtension(toReturn.ResourceType);

			//Save the data 
			toReturn.SaveEverythingIntoGFFStruct(tGFFFile.TopLevelStruct, true);

			//Dump the data into the stream
			using (System.IO.Stream outputStream = toReturn.Resource.GetStream(true))
			{
				// The GFF is saved into the writable stream, and the resource is released inside
				// the using block.
				tGFFFile.Save(outputStream);
				toReturn.Resource.Release();
			}

			return toReturn;
		}

		#endregion
		#endregion
	}
}
