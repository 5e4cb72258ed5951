/*
 * A creature instance that extends the creature template with three pieces: instance data
 * (template, comment, area, object id, debug struct), situated data (position, orientation and
 * lock flags), and its own inventory and equipped-item slots. Setters for position, orientation
 * and the lock flags first call a per-instance handler and then a static handler shared by every
 * instance. Saving and loading run in the same order: the base template first, then the instance
 * data, then the situated data, then the equipped-item list, then the inventory list. Static
 * helpers build an instance from a creature blueprint, or a blueprint from an instance, by
 * creating fresh item objects for each slot and inventory entry.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.DirectX;
using OEILocalization;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.OEIMath;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Groups;
using VisualHint.SmartPropertyGrid;

namespace NWN2Toolset.NWN2.Data.Instances
{
	[Serializable]
	public class NWN2CreatureInstance : NWN2CreatureTemplate, INWN2Instance, INWN2Template, INWN2SituatedInstance, INWN2Exportable
	{
		/// <summary>
		/// Per-instance handlers are NonSerialized, so a copy produced by serialization starts with
		/// no handlers attached.
		/// </summary>
		[NonSerialized]
		PositionChangedHandler positionChanged;
		[NonSerialized]
		OrientationChangedHandler orientationChanged;
		[NonSerialized]
		LockPropertiesChangedHandler lockPropertiesChanged;
		/// <summary>
		/// The static handlers are shared by all instances and are called after the per-instance
		/// handler.
		/// </summary>
		static PositionChangedHandler staticPositionChanged;
		static OrientationChangedHandler staticOrientationChanged;
		static LockPropertiesChangedHandler staticLockPropertiesChanged;
		[NonSerialized]
		[Browsable(false)]
		NWN2Group group;
		/// <summary>
		/// Each new object gets its own inventory and data holders, and most of the properties
		/// below forward to them.
		/// </summary>
		NWN2InstanceInventoryItemCollection inventory = new NWN2InstanceInventoryItemCollection();
		NWN2InstanceData instanceData = new NWN2InstanceData();
		NWN2SituatedInstanceData situatedData = new NWN2SituatedInstanceData();

		public NWN2CreatureInstance()
		{
			InitializeEquippedItems();
		}

		void InitializeEquippedItems()
		{
			// Marks the slots as holding instance items and gives each slot an empty
			// NWN2InstanceInventoryItem. An item whose inner Item is still null is skipped when
			// saving.
			EquippedItems.IsBlueprints = false;
			for (int i = 0; i < EquippedItems.Count; i++)
			{
				EquippedItems[i].Item = new NWN2InstanceInventoryItem();
			}
		}

		[ResourceEntry("UTC")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Template")]
		public IResourceEntry Template
		{
			get { return instanceData.Template; }
			set { instanceData.Template = value; }
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Comment")]
		public string Comment
		{
			get { return instanceData.Comment; }
			set { instanceData.Comment = value; }
		}

		[Browsable(false)]
		public GFFStruct DebugStruct
		{
			get { return instanceData.DebugStruct; }
			set { instanceData.DebugStruct = value; }
		}

		[Browsable(false)]
		public NWN2GameArea Area
		{
			get { return instanceData.Area; }
			set { instanceData.Area = value; }
		}

		[Browsable(false)]
		public Guid ObjectID
		{
			get { return instanceData.ObjectID; }
			set { instanceData.ObjectID = value; }
		}

		/// <summary>
		/// Collects the differing properties, appended by ReflectionPropertyEquals, from the
		/// creature-only and basic object property sets. A blueprint that is not a creature
		/// blueprint yields an empty list.
		/// </summary>
		public ArrayList GetDifferencesFromBlueprint(INWN2Blueprint cBlueprint)
		{
			ArrayList differences = new ArrayList();
			NWN2CreatureBlueprint blueprint = cBlueprint as NWN2CreatureBlueprint;
			if (blueprint == null)
			{
				return differences;
			}
			CommonUtils.ReflectionPropertyEquals(CreatureOnlyProperties, blueprint.CreatureOnlyProperties, ref differences);
			CommonUtils.ReflectionPropertyEquals(ObjectOnlyBasicProperties, blueprint.ObjectOnlyBasicProperties, ref differences);
			return differences;
		}

		/// <summary>
		/// All three flags are passed on each call, even when only one of them changed.
		/// </summary>
		void FireLockPropertiesChanged()
		{
			if (InstanceLockPropertiesChanged != null)
			{
				InstanceLockPropertiesChanged(this, situatedData.HeightLock, situatedData.PositionLock, situatedData.Stackable);
			}
			if (staticLockPropertiesChanged != null)
			{
				staticLockPropertiesChanged(this, situatedData.HeightLock, situatedData.PositionLock, situatedData.Stackable);
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_HeightLock")]
		public bool HeightLock
		{
			get { return situatedData.HeightLock; }
			set
			{
				situatedData.HeightLock = value;
				// Fires even when the value is unchanged.
				FireLockPropertiesChanged();
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionLock")]
		public bool PositionLock
		{
			get { return situatedData.PositionLock; }
			set
			{
				situatedData.PositionLock = value;
				FireLockPropertiesChanged();
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Stackable")]
		public bool Stackable
		{
			get { return situatedData.Stackable; }
			set
			{
				situatedData.Stackable = value;
				FireLockPropertiesChanged();
			}
		}

		/// <summary>
		/// With PositionLock set, the call does nothing and fires no event. With HeightLock set,
		/// the old Z is kept: old (1,2,3) and new (5,6,7) give (5,6,3). The events carry this final
		/// position, not the requested one.
		/// </summary>
		void SetPosition(Vector3 value, bool snap)
		{
			if (PositionLock)
			{
				return;
			}
			Vector3 oldPosition = situatedData.Position;
			situatedData.Position = value;
			if (HeightLock)
			{
				situatedData.Position.Z = oldPosition.Z;
			}
			if (InstancePositionChanged != null)
			{
				InstancePositionChanged(this, new PositionChangedEventArgs(oldPosition, situatedData.Position, snap));
			}
			if (staticPositionChanged != null)
			{
				staticPositionChanged(this, new PositionChangedEventArgs(oldPosition, situatedData.Position, snap));
			}
		}

		[Browsable(false)]
		[TypeConverter(typeof(Vector3TypeConverter))]
		public Vector3 Position
		{
			get { return situatedData.Position; }
			// Position snaps unless HeightLock is set, while PositionNoSnap below never snaps.
			// Both paths go through the same lock checks.
			set { SetPosition(value, !HeightLock); }
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionNoSnap")]
		[TypeConverter(typeof(Vector3TypeConverter))]
		public Vector3 PositionNoSnap
		{
			get { return situatedData.Position; }
			set { SetPosition(value, false); }
		}

		/// <summary>
		/// This is read-only in the grid, so Heading is the editable path. No lock check applies
		/// here, and both handlers receive the old and new values.
		/// </summary>
		[ReadOnly(true)]
		public RHQuaternion Orientation
		{
			get { return situatedData.Orientation; }
			set
			{
				RHQuaternion oldOrientation = situatedData.Orientation;
				situatedData.Orientation = value;
				if (InstanceOrientationChanged != null)
				{
					InstanceOrientationChanged(this, new OrientationChangedEventArgs(oldOrientation, situatedData.Orientation));
				}
				if (staticOrientationChanged != null)
				{
					staticOrientationChanged(this, new OrientationChangedEventArgs(oldOrientation, situatedData.Orientation));
				}
			}
		}

		[PropertyValidator(typeof(PropertyValidatorMinMax), new object[] { 0, 359 })]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading")]
		[PropertyFeel("trackbaredit")]
		public int Heading
		{
			// Converts the quaternion to axis-angle. A downward axis is folded into a rotation
			// about +Z by negating the angle, which is then wrapped up to non-negative and rounded
			// to degrees. Example: axis (0,0,-1) at π/2 becomes -π/2, then 3π/2, then 270.
			get
			{
				Vector3 axis = Vector3.Empty;
				float angle = 0f;
				RHQuaternion.ToAxisAngle(situatedData.Orientation, ref axis, ref angle);
				if (axis.Z < 0f)
				{
					angle = -angle;
				}
				while (angle < 0f)
				{
					angle += 6.2831855f;
				}
				return (int)Math.Round((double)(angle * 57.295776f));
			}
			set
			{
				// Degrees are converted to radians and the rotation is taken about +Z only, so 90
				// becomes about 1.5708 rad. Assigning through Orientation fires its events.
				Orientation = RHQuaternion.RotationAxis(new Vector3(0f, 0f, 1f), value * 0.017453292f);
			}
		}

		/// <summary>
		/// Writes the position directly, bypassing both locks and all change events.
		/// </summary>
		public void SyncPosition(Vector3 cPosition)
		{
			situatedData.Position = cPosition;
		}

		[Browsable(false)]
		public PositionChangedHandler InstancePositionChanged
		{
			get { return positionChanged; }
			set { positionChanged = value; }
		}

		[Browsable(false)]
		public OrientationChangedHandler InstanceOrientationChanged
		{
			get { return orientationChanged; }
			set { orientationChanged = value; }
		}

		[Browsable(false)]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get { return lockPropertiesChanged; }
			set { lockPropertiesChanged = value; }
		}

		/// <summary>
		/// Synchronized accessors on a static event lock on the type, so concurrent += and -= do
		/// not lose handlers.
		/// </summary>
		public static event PositionChangedHandler StaticPositionChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { staticPositionChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { staticPositionChanged -= value; }
		}

		public static event OrientationChangedHandler StaticOrientationChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { staticOrientationChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { staticOrientationChanged -= value; }
		}

		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { staticLockPropertiesChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { staticLockPropertiesChanged -= value; }
		}

		/// <summary>
		/// These are instance properties over the static delegates. Setting one through any
		/// instance replaces the handler for all instances, and it does so without the synchronized
		/// accessors.
		/// </summary>
		[Browsable(false)]
		public PositionChangedHandler StaticPositionChangedHandler
		{
			get { return staticPositionChanged; }
			set { staticPositionChanged = value; }
		}

		[Browsable(false)]
		public OrientationChangedHandler StaticOrientationChangedHandler
		{
			get { return staticOrientationChanged; }
			set { staticOrientationChanged = value; }
		}

		[Browsable(false)]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get { return staticLockPropertiesChanged; }
			set { staticLockPropertiesChanged = value; }
		}

		[Browsable(false)]
		public NWN2Group Group
		{
			get { return group; }
			set { group = value; }
		}

		/// <summary>
		/// Starts a new collection and merges in only the base template's resources. Version
		/// control uses this same set.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection resources = new ResourceEntryCollection();
			resources.Merge(base.GetResourcesToExport());
			return resources;
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}

		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection resources = new ResourceEntryCollection();
			resources.Merge(base.GetResourceDependencies());
			return resources;
		}

		[Browsable(false)]
		public string VersionControlName
		{
			get { return Name; }
		}

		/// <summary>
		/// The situated data is stored under three field-name constants. The equipped list is
		/// written only for slots whose instance item holds an actual item, so empty slots leave no
		/// entry.
		/// </summary>
		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);
			instanceData.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);
			situatedData.SaveIntoGFFStruct(cStruct, bIsBlueprint, "ᓁᒹᓘᓜᓒᓝᓒᓘᓗ", "ᓂᒹᓘᓜᓒᓝᓒᓘᓗ", "ᓃᒹᓘᓜᓒᓝᓒᓘᓗ", false);

			GFFList list = new GFFList();
			for (int i = 0; i < EquippedItems.Count; i++)
			{
				NWN2InstanceInventoryItem item = EquippedItems[i].Item as NWN2InstanceInventoryItem;
				if (item != null && item.Item != null)
				{
					GFFStruct itemStruct = new GFFStruct();
					EquippedItems[i].SaveToStruct(itemStruct);
					list.StructList.Add(itemStruct);
				}
			}
			cStruct.Fields.Add(GFFField.CreateGFFField("ᒮᓚᓞᓒᓙᓈᒲᓝᓎᓖᒵᓒᓜᓝ", list));

			list = new GFFList();
			for (int i = 0; i < inventory.Count; i++)
			{
				NWN2InstanceInventoryItem item = inventory[i];
				GFFStruct itemStruct = new GFFStruct();
				item.SaveToStruct(itemStruct);
				// StructType records each entry's list position. Loading ignores it and rebuilds
				// the inventory in list order.
				itemStruct.StructType = (uint)i;
				list.StructList.Add(itemStruct);
			}
			cStruct.Fields.Add(GFFField.CreateGFFField("ᒲᓝᓎᓖᒵᓒᓜᓝ", list));
		}

		/// <summary>
		/// Reads in the same order as SaveEverythingIntoGFFStruct, so the two methods must change
		/// together.
		/// </summary>
		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint);
			instanceData.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint, ResourceType);
			situatedData.LoadFromGFFStruct(cStruct, bIsBlueprint, "ᓁᒹᓘᓜᓒᓝᓒᓘᓗ", "ᓂᒹᓘᓜᓒᓝᓒᓘᓗ", "ᓃᒹᓘᓜᓒᓝᓒᓘᓗ", false);

			GFFList list = cStruct.GetListSafe("ᒮᓚᓞᓒᓙᓈᒲᓝᓎᓖᒵᓒᓜᓝ");
			// Each struct's StructType is read as the slot, and the slot at the mapped index is
			// replaced with a fresh instance slot. Slots absent from the list keep their current
			// content, and a repeated slot is overwritten by the later entry.
			foreach (GFFStruct itemStruct in list.StructList)
			{
				NWN2Game.InventorySlot slot = (NWN2Game.InventorySlot)itemStruct.StructType;
				int index = NWN2CreatureTemplate.ConvertEquipmentSlotToIndex(slot);
				EquippedItems[index] = new NWN2EquipmentSlot(slot);
				EquippedItems[index].Item = new NWN2InstanceInventoryItem();
				EquippedItems[index].IsBlueprint = false;
				EquippedItems[index].LoadFromGFFStruct(itemStruct);
			}

			// Clearing first makes loading replace the inventory rather than append to it.
			inventory.Clear();
			list = cStruct.GetListSafe("ᒲᓝᓎᓖᒵᓒᓜᓝ");
			foreach (GFFStruct itemStruct in list.StructList)
			{
				NWN2InstanceInventoryItem item = new NWN2InstanceInventoryItem();
				item.LoadFromGFFStruct(itemStruct);
				inventory.Add(item);
			}

			// The raw struct is kept only while the UseDebugStruct flag is set.
			if (NWN2InstanceData.UseDebugStruct)
			{
				instanceData.DebugStruct = cStruct;
			}
		}

		/// <summary>
		/// Copies the template fields first, then the resource and comment, then builds new item
		/// instances for the slots and the inventory.
		/// </summary>
		public static NWN2CreatureInstance CreateFromBlueprint(NWN2CreatureBlueprint cBlueprint)
		{
			NWN2CreatureInstance instance = new NWN2CreatureInstance();
			instance.CopyFromTemplate(cBlueprint);
			instance.instanceData.Template = cBlueprint.Resource;
			instance.instanceData.Comment = cBlueprint.Comment;
			instance.CreateEquippedItemsFromBlueprint(cBlueprint);
			instance.CreateInventoryFromBlueprint(cBlueprint);
			return instance;
		}

		public void CreateEquippedItemsFromBlueprint(NWN2CreatureBlueprint cBlueprint)
		{
			// Every non-null slot is emptied first. Slots the blueprint cannot fill therefore end
			// with a null Item, which saving skips.
			for (int i = 0; i < EquippedItems.Count; i++)
			{
				if (EquippedItems[i] != null)
				{
					EquippedItems[i].Item = null;
				}
			}
			// Blueprint slot i fills instance slot i, which relies on both collections using the
			// same slot order and count.
			for (int i = 0; i < cBlueprint.EquippedItems.Count; i++)
			{
				NWN2EquipmentSlot slot = cBlueprint.EquippedItems[i];
				NWN2BlueprintInventoryItem blueprintItem = slot.Item as NWN2BlueprintInventoryItem;
				// Null items, missing resources and items whose blueprint cannot be found are
				// skipped, leaving that slot empty.
				if (blueprintItem != null && blueprintItem.Item != null && !(blueprintItem.Item is MissingResourceEntry))
				{
					NWN2ItemBlueprint itemBlueprint = NWN2GlobalBlueprintManager.FindBlueprint(blueprintItem.Item) as NWN2ItemBlueprint;
					if (itemBlueprint != null)
					{
						NWN2InstanceInventoryItem instanceItem = new NWN2InstanceInventoryItem();
						EquippedItems[i].Item = instanceItem;
						instanceItem.Item = NWN2ItemInstance.CreateFromBlueprint(itemBlueprint);
						instanceItem.Droppable = blueprintItem.Droppable;
						instanceItem.Pickpocketable = blueprintItem.Pickpocketable;
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the inventory from scratch, and the Inventory setter is not called, so
		/// ClassificationChanged does not fire. Entries that cannot be resolved to an item
		/// blueprint are dropped, so the result can be shorter than the blueprint's list.
		/// </summary>
		public void CreateInventoryFromBlueprint(NWN2CreatureBlueprint cBlueprint)
		{
			Inventory.Clear();
			for (int i = 0; i < cBlueprint.Inventory.Count; i++)
			{
				NWN2BlueprintInventoryItem blueprintItem = cBlueprint.Inventory[i];
				if (blueprintItem.Item != null && !(blueprintItem.Item is MissingResourceEntry))
				{
					NWN2ItemBlueprint itemBlueprint = NWN2GlobalBlueprintManager.FindBlueprint(blueprintItem.Item) as NWN2ItemBlueprint;
					if (itemBlueprint != null)
					{
						NWN2InstanceInventoryItem instanceItem = new NWN2InstanceInventoryItem();
						instanceItem.Item = NWN2ItemInstance.CreateFromBlueprint(itemBlueprint);
						instanceItem.Droppable = blueprintItem.Droppable;
						instanceItem.Pickpocketable = blueprintItem.Pickpocketable;
						Inventory.Add(instanceItem);
					}
				}
			}
		}

		/// <summary>
		/// Requires cInstance.Template to be non-null, because its ResRef is read. Passing no
		/// repository returns an in-memory blueprint whose Resource is still the instance's
		/// template.
		/// </summary>
		public static NWN2CreatureBlueprint CreateBlueprintFromInstance(NWN2CreatureInstance cInstance, IResourceRepository cRepository, bool bNewName)
		{
			NWN2CreatureBlueprint blueprint = new NWN2CreatureBlueprint();
			blueprint.CopyFromTemplate(cInstance);
			blueprint.Resource = cInstance.Template;
			blueprint.Comment = cInstance.Comment;
			blueprint.TemplateResRef = cInstance.Template.ResRef;
			blueprint.EquippedItems = (NWN2EquipmentSlotCollection)CommonUtils.SerializationClone(cInstance.EquippedItems);
			blueprint.EquippedItems = new NWN2EquipmentSlotCollection();
			// Walks a fixed 18 slots, so both collections must have at least that many. Only slots
			// with a valid item are converted.
			for (int i = 0; i < 18; i++)
			{
				if (cInstance.EquippedItems[i].Item != null && cInstance.EquippedItems[i].Item.ValidItem)
				{
					blueprint.EquippedItems[i].Item = new NWN2BlueprintInventoryItem(cInstance.EquippedItems[i].Item as NWN2InstanceInventoryItem);
				}
			}

			blueprint.Inventory = new NWN2BlueprintInventoryItemCollection();
			// Every inventory entry is converted, with no validity check, unlike the equipped
			// slots.
			foreach (NWN2InstanceInventoryItem instanceItem in cInstance.Inventory)
			{
				NWN2BlueprintInventoryItem blueprintItem = new NWN2BlueprintInventoryItem(instanceItem);
				blueprint.Inventory.Add(blueprintItem);
			}

			if (cRepository != null)
			{
				// With bNewName, a temporary resref derived from the template's resref is used.
				// Otherwise the template resref is reused, so the new resource takes the
				// template's name.
				OEIResRef resRef = bNewName ? cRepository.GetTempResRef(cInstance.Template.ResRef, blueprint.ResourceType) : cInstance.Template.ResRef;
				blueprint.Resource = cRepository.CreateResource(resRef, blueprint.ResourceType);
				GFFFile file = new GFFFile();
				file.FileHeader.FileType = BWResourceTypes.GetFileExtension(blueprint.ResourceType);
				// The blueprint is saved as a blueprint (true) into a new GFF file whose type
				// comes from the resource type's extension. The file is then written to the new
				// resource's stream and the resource is released.
				blueprint.SaveEverythingIntoGFFStruct(file.TopLevelStruct, true);
				using (Stream stream = blueprint.Resource.GetStream(true))
				{
					file.Save(stream);
					blueprint.Resource.Release();
				}
			}
			return blueprint;
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[Browsable(false)]
		public NWN2InstanceInventoryItemCollection Inventory
		{
			get { return inventory; }
			// Only replacing the whole collection fires ClassificationChanged. Clear or Add
			// through the getter does not.
			set
			{
				inventory = value;
				if (NWN2CreatureTemplate.ClassificationChanged != null)
				{
					NWN2CreatureTemplate.ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}
	}
}
