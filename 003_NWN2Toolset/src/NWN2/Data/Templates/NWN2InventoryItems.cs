/*
 * Models the inventory and encounter data that templates hold, and reads and writes it as GFF
 * structs. Blueprint-based items store only a resource reference, under a field name chosen by
 * InInventory. Instance-based items embed the full item data in the same struct as the shared item
 * fields. The equipment collection holds one slot per single-bit InventorySlot flag, and maps a
 * flag to its list position by bit position. The item and creature collections wrap the base List
 * with typed add, remove and index members, and the item collections also name a clipboard format
 * after their own type.
 */
using System;
using OEIShared.Utils;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.Data.Blueprints;
using OEIShared.IO;
using OEIShared.IO.GFF;
using NWN2Toolset.NWN2.Views;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.Templates
{
	/// <summary>
	/// Inventory item based on a blueprint.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NWN2BlueprintInventoryItem : NWN2InventoryItem
	{
		/// <summary>
		/// Resource entry of the item blueprint; LoadFromGFFStruct resolves it as a "uti" resource.
		/// </summary>
		private IResourceEntry m_Item;

		#region Constructors
		public NWN2BlueprintInventoryItem()
		{
		}

		/// <summary>
		/// Converts a placed item into a blueprint reference by taking the instance's Template as
		/// the resource entry, then copying the shared flags and position; instItemToCopy.Item must
		/// be non-null, and the explicit cast throws if Template is not an IResourceEntry.
		/// </summary>
		public NWN2BlueprintInventoryItem(NWN2InstanceInventoryItem instItemToCopy)
		{
			Item = (IResourceEntry)instItemToCopy.Item.Template;
			Droppable = instItemToCopy.Droppable;
			Pickpocketable = instItemToCopy.Pickpocketable;
			InventoryPosition = instItemToCopy.InventoryPosition;
			InInventory = instItemToCopy.InInventory;
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Resolves the entry through the global blueprint manager so the name is the blueprint's
		/// localized name in the current language, followed by the base text; with no entry or no
		/// matching blueprint only the base text is returned.
		/// </summary>
		public override string ToString()
		{
			if (m_Item != null)
			{
				INWN2Blueprint objItem = NWN2GlobalBlueprintManager.FindBlueprint(m_Item);
				if (objItem != null)
				{
					INWN2Object objObject = objItem as INWN2Object;
					return objObject.LocalizedName[BWLanguages.CurrentLanguage] + base.ToString();
				}
			}
			return base.ToString();
		}

		/// <summary>
		/// Base fields must match first, then the other object must be the same item type; two null
		/// Items count as equal, one null as unequal, otherwise the entries' own Equals decides.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}

			NWN2BlueprintInventoryItem cOtherItem = obj as NWN2BlueprintInventoryItem;
			if (cOtherItem == null)
			{
				return false;
			}

			if ((this.Item == null && cOtherItem.Item != null)
				||(this.Item != null && cOtherItem.Item == null)
				|| (this.Item != null && !this.Item.Equals(cOtherItem.Item)))
			{
				return false;
			}
			return true;
		}

		public override void SaveToStruct(GFFStruct cStruct)
		{
			base.SaveToStruct(cStruct);
			// The reference goes under "InventoryRes" for carried items and "EquippedRes"
			// otherwise, so InInventory must hold the same value when the struct is loaded back.
			if (InInventory)
			{
				cStruct.Fields.Add(GFFField.CreateGFFField("InventoryRes", ResourceEntry.SafeResRef(m_Item)));
			}
			else
			{
				cStruct.Fields.Add(GFFField.CreateGFFField("EquippedRes", ResourceEntry.SafeResRef(m_Item)));
			}

		}

		public override void LoadFromGFFStruct(GFFStruct cStruct)
		{
			base.LoadFromGFFStruct(cStruct);
			// Runs after the base load, so InInventory reflects the struct being read and picks
			// the same field name that SaveToStruct wrote.
			if (InInventory)
			{
				m_Item = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("InventoryRes"), BWResourceTypes.GetResourceType("uti"));
			}
			else
			{
				m_Item = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("EquippedRes"), BWResourceTypes.GetResourceType("uti"));
			}

		}
		#endregion
		#region Properties
		[TypeConverter(typeof(BlueprintResourceEntryTypeConverter))]
		[BlueprintResource(NWN2ObjectType.Item)]
		[Editor(typeof(BlueprintResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry Item
		{
			get { return m_Item; }
			set { m_Item = value;}
		}

		[Browsable(false)]
		public override bool ValidItem
		{
			get
			{
				// An entry that resolved to MissingResourceEntry also counts as invalid, so a
				// reference to an absent blueprint is not treated as a usable item.
				return (m_Item != null && !(Item is MissingResourceEntry));
			}
		}
		#endregion

	}

	/// <summary>
	/// Inventory item based on an instance.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NWN2InstanceInventoryItem : NWN2InventoryItem
	{
		/// <summary>
		/// Full item data owned by this entry, written into and read from the same struct as the
		/// base fields.
		/// </summary>
		private NWN2ItemInstance m_Item;

		#region Constructors
		public NWN2InstanceInventoryItem()
		{
		}
		#endregion

		#region Overrides
		public override string ToString()
		{
			if (m_Item != null)
			{
				// Unlike the blueprint variant, the name comes straight from the held instance
				// with no lookup.
				return m_Item.LocalizedName[BWLanguages.CurrentLanguage] + base.ToString();
			}
			return base.ToString();
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}

			NWN2InstanceInventoryItem cOtherItem = obj as NWN2InstanceInventoryItem;
			if (cOtherItem == null)
			{
				return false;
			}

			if ((this.Item == null && cOtherItem.Item != null)
				||(this.Item != null && cOtherItem.Item == null)
				|| (this.Item != null && !this.Item.Equals(cOtherItem.Item)))
			{
				return false;
			}
			return true;
		}

		public override void SaveToStruct(GFFStruct cStruct)
		{
			base.SaveToStruct(cStruct);
			// With no instance only the base fields are written, so a later load still builds an
			// item from that struct.
			if (m_Item != null)
			{
				m_Item.SaveEverythingIntoGFFStruct(cStruct, false);
			}
		}

		public override void LoadFromGFFStruct(GFFStruct cStruct)
		{
			base.LoadFromGFFStruct(cStruct);
			// A fresh instance is always created, so ValidItem is true after any load, even if the
			// struct carried only base fields.
			m_Item = new NWN2ItemInstance();
			m_Item.LoadEverythingFromGFFStruct(cStruct, false);
		}
		#endregion

		#region Properties
		public NWN2ItemInstance Item
		{
			get
			{
				return m_Item;
			}
			set
			{
				m_Item = value;
			}
		}

		[Browsable(false)]
		public override bool ValidItem
		{
			get
			{
				return (m_Item != null);
			}
		}
		#endregion
	}


	/// <summary>
	/// A collection of equipment slots.
	/// </summary>
	[Serializable]
	[OEICollectionType(typeof(NWN2EquipmentSlot), NWN2Game.InventorySlot.INVALID)]
	public class NWN2EquipmentSlotCollection : OEICollectionWithEvents
	{
		#region Constructors
		public NWN2EquipmentSlotCollection()
		{
			// Slot i gets flag 1 << i, so each of the 18 slots sits at the list index equal to its
			// flag's bit position; the flag indexer depends on this layout.
			for (int i=0; i < 18; i++)
			{
				List.Add(new NWN2EquipmentSlot((NWN2Game.InventorySlot)(1 << i)));
			}
		}
		#endregion Constructors

		#region Public Properties

		public bool IsFixedSize
		{
			get { return true; }
		}

		#endregion Public Properties 
		#region Public Methods

		public bool Contains(NWN2EquipmentSlot cSlot)
		{
			return List.Contains(cSlot);
		}

		public NWN2EquipmentSlot this[int iIndex]
		{
			get { return List[iIndex] as NWN2EquipmentSlot;}
			set { List[iIndex] = value; }
		}

		/// <summary>
		/// Turn a flag into an int.
		/// </summary>
		int GetIndex(NWN2Game.InventorySlot eSlot)
		{
			// Returns the position of the highest set bit: for flag 8 (binary 1000) the loop
			// shifts three times and returns 3; flags 0 and 1 both give 0.
			int iTemp = (int) eSlot;
			int iNum = 0;
			// The unsigned cast makes the shift fill with zeros, so a flag with the top bit set
			// still ends (giving 31) instead of staying negative forever.
			while(((uint)iTemp >> 1)>0)// Shift right until we reach 0 and thus find the index.
			{
				iTemp = (int)((uint)iTemp >> 1);
				iNum++;
			}
			return iNum;
		}

		public NWN2EquipmentSlot this[NWN2Game.InventorySlot eSlot]
		{
			// A flag combining several bits resolves to the slot of its highest bit; a bit
			// position of 18 or more is outside the list and throws.
			get { return List[GetIndex(eSlot)] as NWN2EquipmentSlot;}
			set { List[GetIndex(eSlot)] = value; }
		}

		/// <summary>
		/// Write-only; pushes the value to every slot so all of them agree on whether they describe
		/// a blueprint.
		/// </summary>
		public bool IsBlueprints
		{
			set
			{
				foreach (NWN2EquipmentSlot cSlot in this)
				{
					cSlot.IsBlueprint = value;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// A collection of InventoryItems.
	/// </summary>
	[Serializable]
	[OEICollectionType(typeof(NWN2BlueprintInventoryItem), null)]
	public class NWN2BlueprintInventoryItemCollection : OEICollectionWithEvents
	{
		public NWN2BlueprintInventoryItemCollection()
		{
		}
		#region CollectionMethods
		public int Add(NWN2BlueprintInventoryItem cBlueprintInventoryItem)
		{
			return List.Add(cBlueprintInventoryItem);
		}

		/// <summary>
		/// Removing an item that is not present does nothing, and the argument is returned either
		/// way.
		/// </summary>
		public NWN2BlueprintInventoryItem Remove(NWN2BlueprintInventoryItem cBlueprintInventoryItem)
		{
			if (List.Contains(cBlueprintInventoryItem))
				List.Remove(cBlueprintInventoryItem);

			return cBlueprintInventoryItem;
		}

		public NWN2BlueprintInventoryItem Remove(int iIndex)
		{
			// Read before RemoveAt so the removed element can be returned; an out-of-range index
			// throws from the list.
			NWN2BlueprintInventoryItem cBlueprintInventoryItem = this[iIndex];
			List.RemoveAt(iIndex);
			return cBlueprintInventoryItem;
		}

		// Locating a InventoryItem
		public bool Contains(NWN2BlueprintInventoryItem cBlueprintInventoryItem)
		{
			return List.Contains(cBlueprintInventoryItem);
		}

		public NWN2BlueprintInventoryItem this[int iIndex]
		{
			get { return List[iIndex] as NWN2BlueprintInventoryItem; }
		}

		#endregion

		/// <summary>
		/// Obtains the format registered under the collection's full type name; the same name
		/// returns the same format on every call, so copy and paste share it.
		/// </summary>
		public static DataFormats.Format ClipboardFormat
		{
			get
			{
				return DataFormats.GetFormat(typeof(NWN2BlueprintInventoryItemCollection).FullName);
			}
		}

	}

	/// <summary>
	/// A collection of InventoryItems.
	/// </summary>
	[Serializable]
	[OEICollectionType(typeof(NWN2InstanceInventoryItem), null)]
	public class NWN2InstanceInventoryItemCollection : OEICollectionWithEvents
	{
		public NWN2InstanceInventoryItemCollection()
		{
		}
		#region CollectionMethods
		public int Add(NWN2InstanceInventoryItem cInstanceInventoryItem)
		{
			return List.Add(cInstanceInventoryItem);
		}

		public NWN2InstanceInventoryItem Remove(NWN2InstanceInventoryItem cInstanceInventoryItem)
		{
			if (List.Contains(cInstanceInventoryItem))
				List.Remove(cInstanceInventoryItem);

			return cInstanceInventoryItem;
		}

		public NWN2InstanceInventoryItem Remove(int iIndex)
		{
			NWN2InstanceInventoryItem cInstanceInventoryItem = this[iIndex];
			List.RemoveAt(iIndex);
			return cInstanceInventoryItem;
		}

		// Locating a InventoryItem
		public bool Contains(NWN2InstanceInventoryItem cInstanceInventoryItem)
		{
			return List.Contains(cInstanceInventoryItem);
		}

		public NWN2InstanceInventoryItem this[int iIndex]
		{
			get { return List[iIndex] as NWN2InstanceInventoryItem; }
		}

		#endregion

		public static DataFormats.Format ClipboardFormat
		{
			get
			{
				return DataFormats.GetFormat(typeof(NWN2InstanceInventoryItemCollection).FullName);
			}
		}

	}


	[Serializable]
	public class NWN2EncounterCreatureInfo
	{
		#region Members
		/// <summary>
		/// Creature blueprint reference; the remaining fields are the spawn settings saved beside
		/// it.
		/// </summary>
		IResourceEntry m_Creature;
		bool m_SingleSpawn;
		int m_MinimumToSpawn;
		int m_MaximumToSpawn;
		#endregion

		#region Constructor
		public NWN2EncounterCreatureInfo()
		{

		}
		#endregion

		#region Overrides
		public override string ToString()
		{
			if (m_Creature != null)
			{
				// Shows the creature's resref text, or an empty string when no creature is set.
				return m_Creature.ResRef.Value;
			}

			return string.Empty;
		}
		#endregion

		/// <summary>
		/// Missing fields fall back to defaults: no SingleSpawn byte reads as false and absent
		/// counts read as 0.
		/// </summary>
		public static NWN2EncounterCreatureInfo CreateFromStruct(GFFStruct cStruct)
		{
			NWN2EncounterCreatureInfo cNewInfo = new NWN2EncounterCreatureInfo();

			cNewInfo.Creature = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("Template"), BWResourceTypes.GetResourceType("utc"));
			cNewInfo.m_SingleSpawn = cStruct.GetByteSafe("SingleSpawn", 0) != 0;
			cNewInfo.m_MinimumToSpawn = cStruct.GetIntSafe("MinCreatureCount", 0);
			cNewInfo.m_MaximumToSpawn = cStruct.GetIntSafe("MaxCreatureCount", 0);

			return cNewInfo;
		}

		/// <summary>
		/// Save out to a struct.
		/// </summary>
		/// <returns></returns>
		public GFFStruct SaveToStruct()
		{
			GFFStruct cStruct = new GFFStruct();
			// The blueprint supplies appearance row and challenge rating, which are written
			// alongside the reference so the struct carries them without another lookup.
			NWN2CreatureBlueprint cBlueprint = NWN2GlobalBlueprintManager.FindBlueprint(m_Creature) as NWN2CreatureBlueprint;


			if (cBlueprint != null)
			{
				cStruct.Fields.Add(GFFField.CreateGFFField("AppearanceType", cBlueprint.AppearanceType.Row));
				cStruct.Fields.Add(GFFField.CreateGFFField("ChallengeRating", cBlueprint.ChallengeRating));
				cStruct.Fields.Add(GFFField.CreateGFFField("Template", ResourceEntry.SafeResRef(m_Creature)));
				cStruct.Fields.Add(GFFField.CreateGFFField("SingleSpawn", (byte)(m_SingleSpawn ? 1 : 0)));
				cStruct.Fields.Add(GFFField.CreateGFFField("MinCreatureCount", m_MinimumToSpawn));
				cStruct.Fields.Add(GFFField.CreateGFFField("MaxCreatureCount", m_MaximumToSpawn));
			}
			else
			{
				// Without a resolvable blueprint, appearance and rating are written as 0, and
				// SingleSpawn is written as 0 even when the property is true; Template and both
				// counts are still saved.
				cStruct.Fields.Add(GFFField.CreateGFFField("AppearanceType", 0));
				cStruct.Fields.Add(GFFField.CreateGFFField("ChallengeRating", 0.0f));
				cStruct.Fields.Add(GFFField.CreateGFFField("Template", ResourceEntry.SafeResRef(m_Creature)));
				cStruct.Fields.Add(GFFField.CreateGFFField("SingleSpawn", (byte)0));
				cStruct.Fields.Add(GFFField.CreateGFFField("MinCreatureCount", m_MinimumToSpawn));
				cStruct.Fields.Add(GFFField.CreateGFFField("MaxCreatureCount", m_MaximumToSpawn));
			}

			return cStruct;
		}

		#region Properties.
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Creature")]
		[TypeConverter(typeof(BlueprintResourceEntryTypeConverter))]
		[BlueprintResource(NWN2ObjectType.Creature)]
		[Editor(typeof(BlueprintResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry Creature
		{
			get
			{
				return m_Creature;
			}
			set
			{
				m_Creature = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool SingleSpawn
		{
			get
			{
				return m_SingleSpawn;
			}
			set
			{
				m_SingleSpawn = value;
			}
		}

		/// <summary>
		/// No check ties this to MaximumNumberToSpawn; the two values are stored and saved as set.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public int MinimumNumberToSpawn
		{
			get
			{
				return m_MinimumToSpawn;
			}
			set
			{
				m_MinimumToSpawn = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public int MaximumNumberToSpawn
		{
			get
			{
				return m_MaximumToSpawn;
			}
			set
			{
				m_MaximumToSpawn = value;
			}
		}
		#endregion
	}

	[Serializable]
	[OEICollectionType(typeof(NWN2EncounterCreatureInfo), null)]
	public class NWN2EncounterCreatureCollection : OEICollectionWithEvents
	{
		public NWN2EncounterCreatureCollection()
		{
		}
		#region CollectionMethods
		public int Add(NWN2EncounterCreatureInfo cEncounterCreatureItem)
		{
			return List.Add(cEncounterCreatureItem);
		}

		/// <summary>
		/// Same contract as the item collections: a missing element is ignored and the argument is
		/// still returned.
		/// </summary>
		public NWN2EncounterCreatureInfo Remove(NWN2EncounterCreatureInfo cEncounterCreatureItem)
		{
			if (List.Contains(cEncounterCreatureItem))
				List.Remove(cEncounterCreatureItem);

			return cEncounterCreatureItem;
		}

		public NWN2EncounterCreatureInfo Remove(int iIndex)
		{
			// Fetched before removal so the caller gets the removed entry back; a bad index
			// throws.
			NWN2EncounterCreatureInfo cEncounterCreatureItem = this[iIndex];
			List.RemoveAt(iIndex);
			return cEncounterCreatureItem;
		}

		public bool Contains(NWN2EncounterCreatureInfo cEncounterCreatureItem)
		{
			return List.Contains(cEncounterCreatureItem);
		}

		public NWN2EncounterCreatureInfo this[int iIndex]
		{
			// The 'as' cast yields null for an element of another type rather than throwing.
			get { return List[iIndex] as NWN2EncounterCreatureInfo; }
		}

		#endregion
	}
}
