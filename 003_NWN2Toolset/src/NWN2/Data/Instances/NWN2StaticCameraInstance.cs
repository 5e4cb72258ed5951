using System;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TalkTable;
using OEIShared.UI;
using OEIShared.Utils;
using OEILocalization;
using OEIShared.OEIMath;

using Microsoft.VisualC;
using Microsoft.DirectX;

using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Groups;
using System.ComponentModel;

namespace NWN2Toolset.NWN2.Data.Instances
{
	/// <summary>
	/// A static camera placed in an area. It adds instance data (template link, comment, ID, area)
	/// and situated data (position, orientation, locks) to the inherited template data.
	/// </summary>
	[System.Serializable]
	public class NWN2StaticCameraInstance : NWN2StaticCameraTemplate, INWN2Instance, INWN2Template, INWN2SituatedInstance, INWN2Exportable
	{
		#region Private Variables

		/// <summary>
		/// Per-instance handlers are not serialized, so after SerializationClone or deserialization
		/// they are null until listeners attach again.
		/// </summary>
		[NonSerialized]
		private PositionChangedHandler m_InstancePositionChangedHandler = null;
		[NonSerialized]
		private OrientationChangedHandler m_InstanceOrientationChangedHandler = null;
		[NonSerialized]
		private LockPropertiesChangedHandler m_InstanceLockPropertiesChangedHandler = null;

		/// <summary>
		/// The group link is not serialized either, so clones start with no group.
		/// </summary>
		[NonSerialized]
		[Browsable(false)]
		private NWN2Group m_Group;

		private NWN2InstanceData m_InstanceData = new NWN2InstanceData();
		private NWN2SituatedInstanceData m_SituatedData = new NWN2SituatedInstanceData();
		
		#endregion

		#region Properties

		#region INWN2Instance Properties

		/// <summary>
		/// The Template property of the NWN2StaticCameraInstance object.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Template")]
		[ResourceEntryAttribute("USC")]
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

		/// <summary>
		/// The Comment property of the NWN2Instance object.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Comment")]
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

		/// <summary>
		/// The DebugStruct property of the NWN2Instance object.
		/// </summary>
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

		/// <summary>
		/// Link to the area this instance is associated with.
		/// </summary>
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

		/// <summary>
		/// Each instance has a unique ID
		/// </summary>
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

		#endregion

		#endregion

		#region Methods
		
		/// <summary>
		/// Determines the differences between an NWN2Instance and an NWN2Template.
		/// </summary>
		/// <param name="cBlueprint">The NWN2Template to compare data with.</param>
		/// <returns>An ArrayList containing NWN2ULContainer objects that represent each difference.</returns>
		public System.Collections.ArrayList GetDifferencesFromBlueprint(INWN2Blueprint cBlueprint)
		{
			System.Collections.ArrayList cDifferences = new System.Collections.ArrayList();

			NWN2StaticCameraBlueprint cBlueprintAsType = cBlueprint as NWN2StaticCameraBlueprint;
			if (cBlueprintAsType == null)
			{
				return cDifferences;
			}

			// Only the camera and template data are compared. Instance and situated data
			// (position, locks, comment) never show up as differences. Any blueprint that is not a
			// static camera gives an empty list.
			CommonUtils.ReflectionPropertyEquals(this.m_StaticCameraData, cBlueprintAsType.m_StaticCameraData, ref cDifferences);
			CommonUtils.ReflectionPropertyEquals(this.m_TemplateData, cBlueprintAsType.m_TemplateData, ref cDifferences);

			return cDifferences;
		}	

		#endregion

		#region INWN2Positional Members

		/// <summary>
		/// The HeightLock property of the INWN2Positional object.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_HeightLock")]
		public bool HeightLock
		{
			get
			{
				return this.m_SituatedData.HeightLock;
			}
			set
			{
				this.m_SituatedData.HeightLock = value;
				if (this.m_InstanceLockPropertiesChangedHandler != null)
				{
					// All three lock values are passed on every change, so a listener can sync its
					// whole lock state from one call. The per-instance handler runs first, then
					// the static one.
					this.m_InstanceLockPropertiesChangedHandler(this, this.m_SituatedData.HeightLock, this.m_SituatedData.PositionLock, this.m_SituatedData.Stackable);
				}
				if (NWN2StaticCameraInstance.StaticLockPropertiesChanged != null)
				{
					NWN2StaticCameraInstance.StaticLockPropertiesChanged(this, this.m_SituatedData.HeightLock, this.m_SituatedData.PositionLock, this.m_SituatedData.Stackable);
				}
			}
		}

		/// <summary>
		/// The PositionLock property of the INWN2Positional object.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionLock")]
		public bool PositionLock
		{
			get
			{
				return this.m_SituatedData.PositionLock;
			}
			set
			{
				this.m_SituatedData.PositionLock = value;
				if (this.m_InstanceLockPropertiesChangedHandler != null)
				{
					this.m_InstanceLockPropertiesChangedHandler(this, this.m_SituatedData.HeightLock, this.m_SituatedData.PositionLock, this.m_SituatedData.Stackable);
				}
				if (NWN2StaticCameraInstance.StaticLockPropertiesChanged != null)
				{
					NWN2StaticCameraInstance.StaticLockPropertiesChanged(this, this.m_SituatedData.HeightLock, this.m_SituatedData.PositionLock, this.m_SituatedData.Stackable);
				}
			}
		}

		/// <summary>
		/// The Stackable property of the INWN2Positional object.
		/// </summary>
		[Browsable(false)]
		public bool Stackable
		{
			get
			{
				return this.m_SituatedData.Stackable;
			}
			set
			{
				this.m_SituatedData.Stackable = value;
				if (this.m_InstanceLockPropertiesChangedHandler != null)
				{
					this.m_InstanceLockPropertiesChangedHandler(this, this.m_SituatedData.HeightLock, this.m_SituatedData.PositionLock, this.m_SituatedData.Stackable);
				}
				if (NWN2StaticCameraInstance.StaticLockPropertiesChanged != null)
				{
					NWN2StaticCameraInstance.StaticLockPropertiesChanged(this, this.m_SituatedData.HeightLock, this.m_SituatedData.PositionLock, this.m_SituatedData.Stackable);
				}
			}
		}

		/// <summary>
		/// The Position property of the INWN2Positional object.
		/// </summary>
		[TypeConverterAttribute(typeof(Vector3TypeConverter))]
		[Browsable(false)]
		public Vector3 Position
		{
			get
			{
				return this.m_SituatedData.Position;
			}
			set
			{
				// With PositionLock set, the move is dropped silently and no event fires.
				if (this.PositionLock)
				{
					return;
				}

				Vector3 oldPosition = this.m_SituatedData.Position;
				this.m_SituatedData.Position = value;

				if (this.HeightLock)
				{
					// HeightLock keeps the old Z and takes only X and Y. For example, old (1,2,5)
					// set to (3,4,9) gives (3,4,5). The events then report the clamped position,
					// not the value asked for.
					this.m_SituatedData.Position.Z = oldPosition.Z;
				}

				if (InstancePositionChanged != null)
				{
					// The third argument is !HeightLock here but always false in PositionNoSnap;
					// that flag is the only way listeners can tell the two setters apart.
					// CameraPositionUpdate gets false from both.
					this.InstancePositionChanged(this, new PositionChangedEventArgs(oldPosition, this.m_SituatedData.Position, !this.HeightLock));
				}
				if (NWN2StaticCameraInstance.StaticPositionChanged != null)
				{
					NWN2StaticCameraInstance.StaticPositionChanged(this, new PositionChangedEventArgs(oldPosition, this.m_SituatedData.Position, !this.HeightLock));
				}
				if (NWN2StaticCameraInstance.CameraPositionUpdate != null)
				{
					NWN2StaticCameraInstance.CameraPositionUpdate(this, new PositionChangedEventArgs(oldPosition, this.m_SituatedData.Position, false));
				}
			}
		}

		/// <summary>
		/// The Position property of the INWN2Positional object, without snapping.
		/// </summary>
		[TypeConverterAttribute(typeof(Vector3TypeConverter))]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionNoSnap")]
		public Vector3 PositionNoSnap
		{
			get
			{
				return this.m_SituatedData.Position;
			}
			set
			{
				if (this.PositionLock)
				{
					return;
				}

				Vector3 oldPosition = this.m_SituatedData.Position;
				this.m_SituatedData.Position = value;

				if (this.HeightLock)
				{
					this.m_SituatedData.Position.Z = oldPosition.Z;
				}

				if (InstancePositionChanged != null)
				{
					this.InstancePositionChanged(this, new PositionChangedEventArgs(oldPosition, this.m_SituatedData.Position, false));
				}
				if (NWN2StaticCameraInstance.StaticPositionChanged != null)
				{
					NWN2StaticCameraInstance.StaticPositionChanged(this, new PositionChangedEventArgs(oldPosition, this.m_SituatedData.Position, false));
				}
				if (NWN2StaticCameraInstance.CameraPositionUpdate != null)
				{
					NWN2StaticCameraInstance.CameraPositionUpdate(this, new PositionChangedEventArgs(oldPosition, this.m_SituatedData.Position, false));
				}
			}
		}

		/// <summary>
		/// The Orientation property of the INWN2Positional object.
		/// </summary>	
		[ReadOnly(false)]
		public RHQuaternion Orientation
		{
			get
			{
				return this.m_SituatedData.Orientation;
			}
			set
			{
				RHQuaternion cOldOrientation = this.m_SituatedData.Orientation;
				this.m_SituatedData.Orientation = value;

				if (InstanceOrientationChanged != null)
				{
					this.InstanceOrientationChanged(this, new OrientationChangedEventArgs(cOldOrientation, this.m_SituatedData.Orientation));
				}
				if (NWN2StaticCameraInstance.StaticOrientationChanged != null)
				{
					NWN2StaticCameraInstance.StaticOrientationChanged(this, new OrientationChangedEventArgs(cOldOrientation, this.m_SituatedData.Orientation));
				}
			}
		}

		/// <summary>
		/// The Heading property of the INWN2Positional object.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading")]
		public float Heading
		{
			get
			{
				Vector3 vectAxis = Vector3.Empty;
				float nAngle = 0.0f;
				// The axis-angle conversion gives an angle that does not carry a sign. A downward
				// Z axis means a clockwise turn, so the angle is negated. The result assumes the
				// orientation is a pure turn about Z.
				RHQuaternion.ToAxisAngle(m_SituatedData.Orientation, ref vectAxis, ref nAngle);
				if (vectAxis.Z < 0.0f)
				{
					nAngle = -nAngle;
				}
				nAngle = nAngle * (180.0f / (float)Math.PI);
				return nAngle;
			}
			set
			{
				// The setter rebuilds the orientation as a pure rotation about Z, which drops any
				// pitch and roll. For example, Heading = 90 gives a quaternion for π/2 about +Z.
				Orientation = RHQuaternion.RotationAxis(new Vector3(0.0f, 0.0f, 1.0f), value * ((float)Math.PI / 180.0f));
			}
		}

		/// <summary>
		/// The Pitch property of the INWN2Positional object.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading")]
		public float Pitch
		{
			get
			{
				float nYaw = 0.0f;
				float nPitch = 0.0f;
				float nRoll = 0.0f;
				m_SituatedData.Orientation.GetYawPitchRoll(out nYaw, out nPitch, out nRoll);
				return nPitch * (180.0f / (float)Math.PI);
			}
			set
			{
				float nYaw = 0.0f;
				float nPitch = 0.0f;
				float nRoll = 0.0f;
				// Yaw and roll are read back from the current orientation and kept, so only pitch
				// changes. The round trip through Euler angles may still move the other two angles
				// slightly near their limits.
				m_SituatedData.Orientation.GetYawPitchRoll(out nYaw, out nPitch, out nRoll);
				nPitch = value * ((float)Math.PI / 180.0f);
				Orientation = RHQuaternion.RotationYawPitchRoll(nYaw, nPitch, nRoll);
			}
		}

		/// <summary>
		/// The Roll property of the INWN2Positional object.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading")]
		public float Roll
		{
			get
			{
				float nYaw = 0.0f;
				float nPitch = 0.0f;
				float nRoll = 0.0f;
				m_SituatedData.Orientation.GetYawPitchRoll(out nYaw, out nPitch, out nRoll);
				return nRoll * (180.0f / (float)Math.PI);
			}
			set
			{
				float nYaw = 0.0f;
				float nPitch = 0.0f;
				float nRoll = 0.0f;
				// Same read-modify-rebuild as Pitch: yaw and pitch are kept and only roll is
				// replaced.
				m_SituatedData.Orientation.GetYawPitchRoll(out nYaw, out nPitch, out nRoll);
				nRoll = value * ((float)Math.PI / 180.0f);
				Orientation = RHQuaternion.RotationYawPitchRoll(nYaw, nPitch, nRoll);
			}
		}

		/// <summary>
		/// Sync the position of this instance silently, without sensing or snapping changes.
		/// </summary>
		public void SyncPosition(Vector3 cPosition)
		{
			// Skips the locks and the instance and static move events. Only CameraPositionUpdate
			// fires, and its old and new positions are both the new value.
			m_SituatedData.Position = cPosition;

			if (NWN2StaticCameraInstance.CameraPositionUpdate != null)
			{
				NWN2StaticCameraInstance.CameraPositionUpdate(this, new PositionChangedEventArgs(cPosition, m_SituatedData.Position, false));
			}
		}

		/// <summary>
		/// The callback handler for when a camera gets moved. This callback is called on all instances.
		/// </summary>
		public static event PositionChangedHandler CameraPositionUpdate;

		/// <summary>
		/// The callback handler for when a positional object gets moved.
		/// </summary>
		[Browsable(false)]
		public PositionChangedHandler InstancePositionChanged
		{
			get
			{
				return this.m_InstancePositionChangedHandler;
			}
			set
			{
				this.m_InstancePositionChangedHandler = value;
			}
		}

		/// <summary>
		/// The callback handler for when a positional object gets rotated.
		/// </summary>
		[Browsable(false)]
		public OrientationChangedHandler InstanceOrientationChanged
		{
			get
			{
				return this.m_InstanceOrientationChangedHandler;
			}
			set
			{
				this.m_InstanceOrientationChangedHandler = value;
			}
		}

		/// <summary>
		/// The callback handler for when the lock properties of this instance change.
		/// </summary>
		[Browsable(false)]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get
			{
				return this.m_InstanceLockPropertiesChangedHandler;
			}
			set
			{
				this.m_InstanceLockPropertiesChangedHandler = value;
			}
		}

		/// <summary>
		/// The callback handler for when a instance gets moved. This callback is called on all instances.
		/// </summary>
		public static event PositionChangedHandler StaticPositionChanged;

		/// <summary>
		/// The callback handler for when a instance gets rotated. This callback is called on all instances.
		/// </summary>
		public static event OrientationChangedHandler StaticOrientationChanged;

		/// <summary>
		/// The callback handler for when the lock properties of a instance change. This callback is called on all instances.
		/// </summary>
		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged;

		/// <summary>
		/// The callback handler for when a instance gets moved. This callback is called on all instances.
		/// </summary>
		[Browsable(false)]
		public PositionChangedHandler StaticPositionChangedHandler
		{
			get
			{
				return NWN2StaticCameraInstance.StaticPositionChanged;
			}
			set
			{
				// Assigning here replaces every subscriber on the static event, across all
				// instances, not just this one.
				NWN2StaticCameraInstance.StaticPositionChanged = value;
			}
		}

		/// <summary>
		/// The callback handler for when a instance gets rotated. This callback is called on all instances.
		/// </summary>
		[Browsable(false)]
		public OrientationChangedHandler StaticOrientationChangedHandler
		{
			get
			{
				return NWN2StaticCameraInstance.StaticOrientationChanged;
			}
			set
			{
				NWN2StaticCameraInstance.StaticOrientationChanged = value;
			}
		}

		/// <summary>
		/// The callback handler for when the lock properties of a instance change. This callback is called on all instances.
		/// </summary>
		[Browsable(false)]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get
			{
				return NWN2StaticCameraInstance.StaticLockPropertiesChanged;
			}
			set
			{
				NWN2StaticCameraInstance.StaticLockPropertiesChanged = value;
			}
		}

		#endregion

		#region NWN2SituatedInstance Members

		/// <summary>
		/// The grouping this camera is associated with.
		/// </summary>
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

		#endregion

		#region INWN2Exportable Methods

		/// <summary>
		/// Gets the resources this object edits in the directory.
		/// </summary>
		/// <returns></returns>
		public new ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection cResources = new ResourceEntryCollection();

			// Adds nothing beyond the base, so a placed camera exports exactly what its template
			// does, which is nothing.
			cResources.Merge(base.GetResourcesToExport());	

			return cResources;
		}

		/// <summary>
		/// Gets the resources to place under version control.
		/// </summary>
		public new ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}


		/// <summary>
		/// Gets the resources this object needs in order to function properly.
		/// </summary>
		/// <returns>A ResourceEntryCollection of IResourceEntries.</returns>
		public new ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection cResources = new ResourceEntryCollection();

			cResources.Merge(base.GetResourceDependencies());

			return cResources;
		}

		/// <summary>
		/// Property to return the friendly name to display in the version control plugin.
		/// </summary>
		[Browsable(false)]
		public new string VersionControlName
		{
			get
			{
				return Name;
			}
		}

		#endregion

		#region IO

		/// <summary>
		/// Save all information from memory onto a GFFStruct.
		/// </summary>
		/// <param name="cStruct">The GFFStruct to save to.</param>
		/// <param name="bIsBlueprint"></param>
		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// Order matters: the base writes the template and camera data, then the instance and
			// situated data are added to the same struct. Load reads them back in the same
			// sequence.
			base.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);

			this.m_InstanceData.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);

			// The trailing false is passed in both save and load; keep the two calls matched.
			this.m_SituatedData.SaveIntoGFFStruct(cStruct, bIsBlueprint, Demeanor.StringEncryptor.ᐁ("ᓁᒹᓘᓜᓒᓝᓒᓘᓗ"), Demeanor.StringEncryptor.ᐁ("ᓂᒹᓘᓜᓒᓝᓒᓘᓗ"), Demeanor.StringEncryptor.ᐁ("ᓃᒹᓘᓜᓒᓝᓒᓘᓗ"), false);

			// Position and orientation are saved as their own sub-structs under fixed labels,
			// which the load reads back by the same labels.
			GFFStruct cPositionStruct = GFFStruct.SaveVector3(this.m_SituatedData.Position, Demeanor.StringEncryptor.ᐁ("ᓡ"), Demeanor.StringEncryptor.ᐁ("ᓢ"), Demeanor.StringEncryptor.ᐁ("ᓣ"));
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒹᓘᓜᓒᓝᓒᓘᓗ"), cPositionStruct));

			// orientation
			GFFStruct cOrientationStruct = GFFStruct.SaveQuaternion(this.m_SituatedData.Orientation);
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒸᓛᓒᓎᓗᓝᓊᓝᓒᓘᓗ"), cOrientationStruct));
		}

		/// <summary>
		/// Load all information from a GFFStruct into memory.
		/// </summary>
		/// <param name="cStruct">The GFFStruct to load from.</param>		
		/// <param name="bIsBlueprint"></param>		
		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint);

			this.m_InstanceData.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint, ResourceType);

			this.m_SituatedData.LoadFromGFFStruct(cStruct, bIsBlueprint, Demeanor.StringEncryptor.ᐁ("ᓁᒹᓘᓜᓒᓝᓒᓘᓗ"), Demeanor.StringEncryptor.ᐁ("ᓂᒹᓘᓜᓒᓝᓒᓘᓗ"), Demeanor.StringEncryptor.ᐁ("ᓃᒹᓘᓜᓒᓝᓒᓘᓗ"), false);

			// Keeps a reference to the whole source struct, not a copy, only when debug structs
			// are turned on globally.
			if (NWN2InstanceData.UseDebugStruct)
			{
				this.m_InstanceData.DebugStruct = cStruct;
			}

			// Read through GetStructSafe, so a missing field does not throw at the lookup.
			GFFStruct cPositionStruct = cStruct.GetStructSafe(Demeanor.StringEncryptor.ᐁ("ᒹᓘᓜᓒᓝᓒᓘᓗ"));
			this.m_SituatedData.Position = GFFStruct.GetVector3(cPositionStruct, Demeanor.StringEncryptor.ᐁ("ᓡ"), Demeanor.StringEncryptor.ᐁ("ᓢ"), Demeanor.StringEncryptor.ᐁ("ᓣ"));

			// orientation
			GFFStruct cOrientationStruct = cStruct.GetStructSafe(Demeanor.StringEncryptor.ᐁ("ᒸᓛᓒᓎᓗᓝᓊᓝᓒᓘᓗ"));
			this.m_SituatedData.Orientation = GFFStruct.GetQuaternion(cOrientationStruct);
		}
		#endregion

		#region Bizzare Helper Methods

		/// <summary>
		/// Make a new instance based on the data from this blueprint.
		/// </summary>
		/// <param name="cBlueprint"></param>
		/// <returns></returns>
		public static NWN2StaticCameraInstance CreateFromBlueprint(NWN2StaticCameraBlueprint cBlueprint)
		{
			NWN2StaticCameraInstance cInstance = new NWN2StaticCameraInstance();

			// The blueprint data is cloned in first, then the template link and comment are set
			// from the blueprint. CopyFromTemplate does not touch instance data, so these two
			// steps are needed.
			cInstance.CopyFromTemplate(cBlueprint);
			// The new instance keeps the blueprint's own resource as its template. It has no area,
			// group or ID set here, and its position and orientation are the defaults.
			cInstance.m_InstanceData.Template = cBlueprint.Resource;
			cInstance.m_InstanceData.Comment = cBlueprint.Comment;

			return cInstance;
		}

		/// <summary>
		/// Create a new blueprint based on the data from this static camera.
		/// </summary>
		/// <param name="cInstance"></param>
		/// <param name="cRepository"></param>
		/// <returns></returns>
		public static NWN2StaticCameraBlueprint CreateBlueprintFromInstance(NWN2StaticCameraInstance cInstance, IResourceRepository cRepository, bool bNewName)
		{
			NWN2StaticCameraBlueprint cBlueprint = new NWN2StaticCameraBlueprint();

			cBlueprint.CopyFromTemplate(cInstance);
			// Assumes the instance has a template; Template.ResRef is read without a null check.
			cBlueprint.TemplateResRef = cInstance.Template.ResRef;
			cBlueprint.Comment = cInstance.Comment;
			// With bNewName, the repository picks a temporary name based on the template's ResRef.
			// Otherwise the template's own ResRef is reused, so the new resource takes that name.
			OEIResRef cResRef = (bNewName ? cRepository.GetTempResRef(cInstance.Template.ResRef, cBlueprint.ResourceType) : cInstance.Template.ResRef);
			cBlueprint.Resource = cRepository.CreateResource(cResRef, cBlueprint.ResourceType);

			GFFFile cTemplateFile = new GFFFile();
			cTemplateFile.FileHeader.FileType = BWResourceTypes.GetFileExtension(cBlueprint.ResourceType);
			// Saved as a blueprint (true), so instance-only fields are left out by the data
			// objects that look at that flag.
			cBlueprint.SaveEverythingIntoGFFStruct(cTemplateFile.TopLevelStruct, true);

			using (System.IO.Stream cStream = cBlueprint.Resource.GetStream(true))
			{
				cTemplateFile.Save(cStream);
				// Release is called inside the using block, before the stream is disposed, to pair
				// with GetStream.
				cBlueprint.Resource.Release();
			}

			return cBlueprint;
		}

		#endregion
	}
}
