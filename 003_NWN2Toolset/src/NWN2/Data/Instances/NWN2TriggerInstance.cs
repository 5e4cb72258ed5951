/*
 * Represents a placed trigger: it extends the trigger template data with per-instance data
 * (template resource, comment, area, object ID) held in m_instanceData, placement data (position,
 * orientation, lock flags) held in m_situatedData, and a list of geometry points. Setters for
 * position, orientation and the lock flags update the situated data, then raise this instance's
 * handler followed by the class-wide static handler. SaveEverythingIntoGFFStruct and
 * LoadEverythingFromGFFStruct write and read the base template fields, the instance data,
 * position, lock flags and geometry in one GFF struct. The static factories convert between
 * blueprints and instances, and CreateBlueprintFromInstance also writes the new blueprint into a
 * repository resource.
 */
using Microsoft.DirectX;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Groups;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.OEIMath;
using OEIShared.Utils;
using OEILocalization;
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

namespace NWN2Toolset.NWN2.Data.Instances
{
	[Serializable]
	public class NWN2TriggerInstance : NWN2TriggerTemplate, INWN2Instance, INWN2Template, INWN2SituatedInstance, INWN2Exportable
	{
		/// <summary>
		/// The per-instance handlers are NonSerialized, so subscribers are not carried through
		/// binary serialization and a deserialized instance has null handlers until they are
		/// reassigned.
		/// </summary>
		[NonSerialized]
		private PositionChangedHandler m_positionChangedHandler;

		[NonSerialized]
		private OrientationChangedHandler m_orientationChangedHandler;

		[NonSerialized]
		private LockPropertiesChangedHandler m_lockPropertiesChangedHandler;

		/// <summary>
		/// Static handlers are shared by every trigger instance and, being static, are never
		/// serialized; each change raises them after the per-instance handler.
		/// </summary>
		private static PositionChangedHandler m_staticPositionChangedHandler;

		private static OrientationChangedHandler m_staticOrientationChangedHandler;

		private static LockPropertiesChangedHandler m_staticLockPropertiesChangedHandler;

		private NWN2InstanceData m_instanceData = new NWN2InstanceData();

		private NWN2SituatedInstanceData m_situatedData = new NWN2SituatedInstanceData();

		/// <summary>
		/// Group membership is NonSerialized, so a deserialized instance starts with no group.
		/// </summary>
		[NonSerialized]
		private NWN2Group m_group;

		/// <summary>
		/// Geometry points are saved as a GFF list of structs and reloaded in the same order.
		/// </summary>
		private Vector3Collection m_geometry = new Vector3Collection();

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Template")]
		[ResourceEntry("UTT")]
		public IResourceEntry Template
		{
			get
			{
				return this.m_instanceData.Template;
			}
			set
			{
				this.m_instanceData.Template = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Comment")]
		public string Comment
		{
			get
			{
				return this.m_instanceData.Comment;
			}
			set
			{
				this.m_instanceData.Comment = value;
			}
		}

		[Browsable(false)]
		public GFFStruct DebugStruct
		{
			get
			{
				return this.m_instanceData.DebugStruct;
			}
			set
			{
				this.m_instanceData.DebugStruct = value;
			}
		}

		[Browsable(false)]
		public NWN2GameArea Area
		{
			get
			{
				return this.m_instanceData.Area;
			}
			set
			{
				this.m_instanceData.Area = value;
			}
		}

		[Browsable(false)]
		public Guid ObjectID
		{
			get
			{
				return this.m_instanceData.ObjectID;
			}
			set
			{
				this.m_instanceData.ObjectID = value;
			}
		}

		/// <summary>
		/// Compares the trigger data and then the base object data, collecting whatever
		/// CommonUtils.ReflectionPropertyEquals appends; a blueprint that is not an
		/// NWN2TriggerBlueprint, including null, makes the cast yield null and returns an empty
		/// list instead of failing.
		/// </summary>
		public ArrayList GetDifferencesFromBlueprint(INWN2Blueprint cBlueprint)
		{
			ArrayList arrayLists = new ArrayList();
			NWN2TriggerBlueprint nWN2TriggerBlueprint = cBlueprint as NWN2TriggerBlueprint;
			if (nWN2TriggerBlueprint == null)
			{
				return arrayLists;
			}
			CommonUtils.ReflectionPropertyEquals(base.m_cTriggerData, nWN2TriggerBlueprint.m_cTriggerData, ref arrayLists);
			CommonUtils.ReflectionPropertyEquals(base.m_cBaseObjectData, nWN2TriggerBlueprint.m_cBaseObjectData, ref arrayLists);
			return arrayLists;
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_HeightLock")]
		public bool HeightLock
		{
			get
			{
				return this.m_situatedData.HeightLock;
			}
			set
			{
				// Each of the three lock setters stores the value and then reports all three
				// current flags, first to this instance's handler and then to the static one;
				// there is no equality check, so handlers fire on every assignment, even when the
				// value is unchanged.
				this.m_situatedData.HeightLock = value;
				if (this.InstanceLockPropertiesChanged != null)
				{
					this.InstanceLockPropertiesChanged(this, this.m_situatedData.HeightLock, this.m_situatedData.PositionLock, this.m_situatedData.Stackable);
				}
				if (NWN2TriggerInstance.m_staticLockPropertiesChangedHandler != null)
				{
					NWN2TriggerInstance.m_staticLockPropertiesChangedHandler(this, this.m_situatedData.HeightLock, this.m_situatedData.PositionLock, this.m_situatedData.Stackable);
				}
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionLock")]
		public bool PositionLock
		{
			get
			{
				return this.m_situatedData.PositionLock;
			}
			set
			{
				this.m_situatedData.PositionLock = value;
				if (this.InstanceLockPropertiesChanged != null)
				{
					this.InstanceLockPropertiesChanged(this, this.m_situatedData.HeightLock, this.m_situatedData.PositionLock, this.m_situatedData.Stackable);
				}
				if (NWN2TriggerInstance.m_staticLockPropertiesChangedHandler != null)
				{
					NWN2TriggerInstance.m_staticLockPropertiesChangedHandler(this, this.m_situatedData.HeightLock, this.m_situatedData.PositionLock, this.m_situatedData.Stackable);
				}
			}
		}

		[Browsable(false)]
		public bool Stackable
		{
			get
			{
				return this.m_situatedData.Stackable;
			}
			set
			{
				this.m_situatedData.Stackable = value;
				if (this.InstanceLockPropertiesChanged != null)
				{
					this.InstanceLockPropertiesChanged(this, this.m_situatedData.HeightLock, this.m_situatedData.PositionLock, this.m_situatedData.Stackable);
				}
				if (NWN2TriggerInstance.m_staticLockPropertiesChangedHandler != null)
				{
					NWN2TriggerInstance.m_staticLockPropertiesChangedHandler(this, this.m_situatedData.HeightLock, this.m_situatedData.PositionLock, this.m_situatedData.Stackable);
				}
			}
		}

		[Browsable(false)]
		[TypeConverter(typeof(Vector3TypeConverter))]
		public Vector3 Position
		{
			get
			{
				return this.m_situatedData.Position;
			}
			set
			{
				// While PositionLock is set, the assignment is silently ignored and no event is
				// raised.
				if (this.PositionLock)
				{
					return;
				}
				// The old position is kept so that height lock can restore Z and so that the event
				// can carry both the old and the new value. Example: old (1,2,5), new (3,4,9) with
				// height lock set stores (3,4,5).
				Vector3 position = this.m_situatedData.Position;
				this.m_situatedData.Position = value;
				if (this.HeightLock)
				{
					this.m_situatedData.Position.Z = position.Z;
				}
				if (this.InstancePositionChanged != null)
				{
					// The third event argument is true only when height is not locked;
					// PositionNoSnap always passes false there.
					this.InstancePositionChanged(this, new PositionChangedEventArgs(position, this.m_situatedData.Position, !this.HeightLock));
				}
				if (NWN2TriggerInstance.m_staticPositionChangedHandler != null)
				{
					NWN2TriggerInstance.m_staticPositionChangedHandler(this, new PositionChangedEventArgs(position, this.m_situatedData.Position, !this.HeightLock));
				}
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionNoSnap")]
		[TypeConverter(typeof(Vector3TypeConverter))]
		public Vector3 PositionNoSnap
		{
			get
			{
				return this.m_situatedData.Position;
			}
			set
			{
				// The same steps as Position, except that the third event argument is always
				// false.
				if (this.PositionLock)
				{
					return;
				}
				Vector3 position = this.m_situatedData.Position;
				this.m_situatedData.Position = value;
				if (this.HeightLock)
				{
					this.m_situatedData.Position.Z = position.Z;
				}
				if (this.InstancePositionChanged != null)
				{
					this.InstancePositionChanged(this, new PositionChangedEventArgs(position, this.m_situatedData.Position, false));
				}
				if (NWN2TriggerInstance.m_staticPositionChangedHandler != null)
				{
					NWN2TriggerInstance.m_staticPositionChangedHandler(this, new PositionChangedEventArgs(position, this.m_situatedData.Position, false));
				}
			}
		}

		[ReadOnly(true)]
		public RHQuaternion Orientation
		{
			get
			{
				return this.m_situatedData.Orientation;
			}
			set
			{
				// Orientation has no lock check; the old value is captured so the event can report
				// both values.
				RHQuaternion orientation = this.m_situatedData.Orientation;
				this.m_situatedData.Orientation = value;
				if (this.InstanceOrientationChanged != null)
				{
					this.InstanceOrientationChanged(this, new OrientationChangedEventArgs(orientation, this.m_situatedData.Orientation));
				}
				if (NWN2TriggerInstance.m_staticOrientationChangedHandler != null)
				{
					NWN2TriggerInstance.m_staticOrientationChangedHandler(this, new OrientationChangedEventArgs(orientation, this.m_situatedData.Orientation));
				}
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading")]
		public float Heading
		{
			get
			{
				// Converts the quaternion to axis-angle form, negates the angle when the axis
				// points down (Z < 0), then turns radians into degrees with 57.295776. Example: a
				// rotation of pi/2 about (0,0,-1) gives -90.
				Vector3 empty = Microsoft.DirectX.Vector3.Empty;
				float single = 0f;
				RHQuaternion.ToAxisAngle(this.m_situatedData.Orientation, ref empty, ref single);
				if (empty.Z < 0f)
				{
					single = -single;
				}
				return single * 57.295776f;
			}
			set
			{
				// Degrees are converted to radians with 0.017453292 (90 gives about 1.5708) and
				// used as a rotation about +Z, assigned through Orientation so that the
				// orientation events fire.
				this.Orientation = RHQuaternion.RotationAxis(new Vector3(0f, 0f, 1f), value * 0.017453292f);
			}
		}

		/// <summary>
		/// Writes the position directly, bypassing PositionLock, the HeightLock Z preservation and
		/// every event.
		/// </summary>
		public void SyncPosition(Vector3 cPosition)
		{
			this.m_situatedData.Position = cPosition;
		}

		[Browsable(false)]
		public PositionChangedHandler InstancePositionChanged
		{
			get
			{
				return this.m_positionChangedHandler;
			}
			set
			{
				this.m_positionChangedHandler = value;
			}
		}

		[Browsable(false)]
		public OrientationChangedHandler InstanceOrientationChanged
		{
			get
			{
				return this.m_orientationChangedHandler;
			}
			set
			{
				this.m_orientationChangedHandler = value;
			}
		}

		[Browsable(false)]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get
			{
				return this.m_lockPropertiesChangedHandler;
			}
			set
			{
				this.m_lockPropertiesChangedHandler = value;
			}
		}

		/// <summary>
		/// Add and remove on the shared static delegates are Synchronized; for static members this
		/// locks on the type, so concurrent subscriptions cannot lose one another.
		/// </summary>
		public static event PositionChangedHandler StaticPositionChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				NWN2TriggerInstance.m_staticPositionChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				NWN2TriggerInstance.m_staticPositionChangedHandler -= value;
			}
		}

		public static event OrientationChangedHandler StaticOrientationChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				NWN2TriggerInstance.m_staticOrientationChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				NWN2TriggerInstance.m_staticOrientationChangedHandler -= value;
			}
		}

		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				NWN2TriggerInstance.m_staticLockPropertiesChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				NWN2TriggerInstance.m_staticLockPropertiesChangedHandler -= value;
			}
		}

		/// <summary>
		/// This instance property reads and replaces the shared static delegate, so setting it
		/// through any one trigger replaces the subscribers added through StaticPositionChanged for
		/// all triggers; the two properties that follow behave the same way.
		/// </summary>
		[Browsable(false)]
		public PositionChangedHandler StaticPositionChangedHandler
		{
			get
			{
				return NWN2TriggerInstance.m_staticPositionChangedHandler;
			}
			set
			{
				NWN2TriggerInstance.m_staticPositionChangedHandler = value;
			}
		}

		[Browsable(false)]
		public OrientationChangedHandler StaticOrientationChangedHandler
		{
			get
			{
				return NWN2TriggerInstance.m_staticOrientationChangedHandler;
			}
			set
			{
				NWN2TriggerInstance.m_staticOrientationChangedHandler = value;
			}
		}

		[Browsable(false)]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get
			{
				return NWN2TriggerInstance.m_staticLockPropertiesChangedHandler;
			}
			set
			{
				NWN2TriggerInstance.m_staticLockPropertiesChangedHandler = value;
			}
		}

		[Browsable(false)]
		public NWN2Group Group
		{
			get
			{
				return this.m_group;
			}
			set
			{
				this.m_group = value;
			}
		}

		/// <summary>
		/// Copies the base class's export set into a new collection, so callers can change the
		/// result without affecting the base.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection resourcesToExport = new ResourceEntryCollection();
			resourcesToExport.Merge(base.GetResourcesToExport());
			return resourcesToExport;
		}

		/// <summary>
		/// Version control uses exactly the export set.
		/// </summary>
		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return this.GetResourcesToExport();
		}

		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection resourceDependencies = new ResourceEntryCollection();
			resourceDependencies.Merge(base.GetResourceDependencies());
			return resourceDependencies;
		}

		[Browsable(false)]
		public string VersionControlName
		{
			get
			{
				return this.Name;
			}
		}

		/// <summary>
		/// Writes, in order: the base template fields, the instance data, the three position
		/// components, three float fields that are always 0, the three lock flags as bytes 1 or 0,
		/// and finally the geometry list.
		/// </summary>
		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);
			this.m_instanceData.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᓁᒹᓘᓜᓒᓝᓒᓘᓗ"), this.m_situatedData.Position.X));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᓂᒹᓘᓜᓒᓝᓒᓘᓗ"), this.m_situatedData.Position.Y));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᓃᒹᓘᓜᓒᓝᓒᓘᓗ"), this.m_situatedData.Position.Z));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᓁᒸᓛᓒᓎᓗᓝᓊᓝᓒᓘᓗ"), 0f));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᓂᒸᓛᓒᓎᓗᓝᓊᓝᓒᓘᓗ"), 0f));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᓃᒸᓛᓒᓎᓗᓝᓊᓝᓒᓘᓗ"), 0f));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒱᓎᓒᓐᓑᓝᒵᓘᓌᓔ"), (byte)(this.HeightLock ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒹᓘᓜᓒᓝᓒᓘᓗᒵᓘᓌᓔ"), (byte)(this.PositionLock ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓝᓊᓌᓔᓊᓋᓕᓎ"), (byte)(this.Stackable ? 1 : 0)));
			GFFList gFFList = new GFFList();
			foreach (Vector3 vector3 in this.m_geometry)
			{
				// Each point becomes its own struct with three coordinate fields and StructType 3.
				GFFStruct gFFStruct = GFFStruct.SaveVector3(vector3, Demeanor.StringEncryptor.ᐁ("ᒹᓘᓒᓗᓝᓁ"), Demeanor.StringEncryptor.ᐁ("ᒹᓘᓒᓗᓝᓂ"), Demeanor.StringEncryptor.ᐁ("ᒹᓘᓒᓗᓝᓃ"));
				gFFStruct.StructType = (uint)3;
				gFFList.StructList.Add(gFFStruct);
			}
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒰᓎᓘᓖᓎᓝᓛᓢ"), gFFList));
		}

		/// <summary>
		/// Loading mirrors saving: the base fields and the instance data come first, then the
		/// position is read from the same three keys that saving writes.
		/// </summary>
		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint);
			this.m_instanceData.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint, this.ResourceType);
			this.m_situatedData.LoadFromGFFStruct(cStruct, bIsBlueprint, Demeanor.StringEncryptor.ᐁ("ᓁᒹᓘᓜᓒᓝᓒᓘᓗ"), Demeanor.StringEncryptor.ᐁ("ᓂᒹᓘᓜᓒᓝᓒᓘᓗ"), Demeanor.StringEncryptor.ᐁ("ᓃᒹᓘᓜᓒᓝᓒᓘᓗ"), false);
			// Orientation is reset to identity through the property setter, so the orientation
			// handlers fire during a load; the zero floats written on save are not read back here.
			this.Orientation = RHQuaternion.Identity;
			// Clearing first keeps a repeated load from appending points to those already held.
			this.m_geometry.Clear();
			GFFList listSafe = cStruct.GetListSafe(Demeanor.StringEncryptor.ᐁ("ᒰᓎᓘᓖᓎᓝᓛᓢ"));
			foreach (GFFStruct structList in listSafe.StructList)
			{
				this.m_geometry.Add(GFFStruct.GetVector3(structList, Demeanor.StringEncryptor.ᐁ("ᒹᓘᓒᓗᓝᓁ"), Demeanor.StringEncryptor.ᐁ("ᒹᓘᓒᓗᓝᓂ"), Demeanor.StringEncryptor.ᐁ("ᒹᓘᓒᓗᓝᓃ")));
			}
			// When the global debug switch is on, the raw struct is kept on the instance data.
			if (NWN2InstanceData.UseDebugStruct)
			{
				this.m_instanceData.DebugStruct = cStruct;
			}
		}

		/// <summary>
		/// Copies the blueprint's template data into a new instance and records the blueprint's
		/// resource as the instance's Template, along with its comment.
		/// </summary>
		public static NWN2TriggerInstance CreateFromBlueprint(NWN2TriggerBlueprint cBlueprint)
		{
			NWN2TriggerInstance nWN2TriggerInstance = new NWN2TriggerInstance();
			nWN2TriggerInstance.CopyFromTemplate(cBlueprint);
			nWN2TriggerInstance.m_instanceData.Template = cBlueprint.Resource;
			nWN2TriggerInstance.m_instanceData.Comment = cBlueprint.Comment;
			return nWN2TriggerInstance;
		}

		/// <summary>
		/// Copies the instance's template data into a new blueprint, creates a repository resource
		/// under the instance's template ResRef (or under a temporary ResRef from the repository
		/// when bNewName is true), and saves the blueprint into it as a GFF file whose header type
		/// is the blueprint resource type's extension. cInstance.Template must be non-null because
		/// its ResRef is read.
		/// </summary>
		public static NWN2TriggerBlueprint CreateBlueprintFromInstance(NWN2TriggerInstance cInstance, IResourceRepository cRepository, bool bNewName)
		{
			NWN2TriggerBlueprint nWN2TriggerBlueprint = new NWN2TriggerBlueprint();
			nWN2TriggerBlueprint.CopyFromTemplate(cInstance);
			nWN2TriggerBlueprint.Resource = cInstance.Template;
			nWN2TriggerBlueprint.Comment = cInstance.Comment;
			nWN2TriggerBlueprint.TemplateResRef = cInstance.Template.ResRef;
			OEIResRef resRef = (bNewName ? cRepository.GetTempResRef(cInstance.Template.ResRef, nWN2TriggerBlueprint.ResourceType) : cInstance.Template.ResRef);
			// This replaces the Resource set a few lines above with the newly created repository
			// resource.
			nWN2TriggerBlueprint.Resource = cRepository.CreateResource(resRef, nWN2TriggerBlueprint.ResourceType);
			GFFFile gFFFile = new GFFFile();
			gFFFile.FileHeader.FileType = BWResourceTypes.GetFileExtension(nWN2TriggerBlueprint.ResourceType);
			nWN2TriggerBlueprint.SaveEverythingIntoGFFStruct(gFFFile.TopLevelStruct, true);
			using (Stream stream = nWN2TriggerBlueprint.Resource.GetStream(true))
			{
				gFFFile.Save(stream);
				// Release is called inside the using block, before the stream is disposed.
				nWN2TriggerBlueprint.Resource.Release();
			}
			return nWN2TriggerBlueprint;
		}

		[Browsable(false)]
		public Vector3Collection Geometry
		{
			get
			{
				return this.m_geometry;
			}
			set
			{
				// The setter stores the caller's collection reference, so later changes to either
				// side are shared.
				this.m_geometry = value;
			}
		}
	}
}
