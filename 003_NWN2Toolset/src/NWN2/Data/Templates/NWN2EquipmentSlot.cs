/*
 * Pairs one equipment slot with the item placed in it. The slot's enum value is written as the GFF
 * struct type, while the item writes its own fields into the same struct. AcceptsItem resolves an
 * inventory item to its item template, reads that base item's "equipableslots" mask from the
 * "baseitems" 2DA and tests the slot's bit against it.
 */
using System;
using System.ComponentModel;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;

using NWN2Toolset.NWN2.Data.Blueprints;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2EquipmentSlot
	{
		NWN2Game.InventorySlot m_eSlot;
		NWN2InventoryItem		m_cItem;
		/// <summary>
		/// Only stored and exposed through IsBlueprint; nothing in this class reads it.
		/// </summary>
		bool					m_bBlueprint = false;

		public NWN2EquipmentSlot(NWN2Game.InventorySlot eSlot)
		{
			m_eSlot = eSlot;
		}

		public override string ToString()
		{
			// Any exception from the localized slot name or from the item's ToString falls back to
			// the default type-name string.
			try
			{
				if (Item != null)
				{
					return Slot + ": " + Item.ToString();
				}
				else
				{
					return Slot + ":";
				}
			}
			catch (Exception)
			{

			}

			return base.ToString();
		}

		public void SaveToStruct(GFFStruct cStruct)
		{
			// The slot enum doubles as the struct type, which is how LoadFromGFFStruct recovers
			// the slot.
			cStruct.StructType = (uint)m_eSlot;
			// Requires an item to be set, since the item writes its fields into the same struct.
			m_cItem.SaveToStruct(cStruct);
		}

		public void LoadFromGFFStruct(GFFStruct cStruct)
		{
			m_eSlot = (NWN2Game.InventorySlot)cStruct.StructType;
			// Loads into the existing item and doesn't create one, so Item must be assigned first.
			m_cItem.LoadFromGFFStruct(cStruct);
		}

		public bool AcceptsItem(NWN2InventoryItem cItem)
		{
			if (cItem == null)
			{
				return false;
			}

			NWN2ItemTemplate cItemTemplate = null;

			if (cItem is NWN2BlueprintInventoryItem)
			{
				NWN2BlueprintInventoryItem cInvItem = cItem as NWN2BlueprintInventoryItem;
				// Blueprint items whose reference is a missing-resource placeholder get no
				// template and are rejected below.
				if ((cInvItem.Item != null) && !(cInvItem.Item is MissingResourceEntry))
				{
					// The template is looked up globally by the blueprint's ResRef.
					cItemTemplate = NWN2GlobalBlueprintManager.FindBlueprint(NWN2ObjectType.Item, cInvItem.Item.ResRef, true, true, true) as NWN2ItemTemplate;
				}
			}
			else if (cItem is NWN2InstanceInventoryItem)
			{
				NWN2InstanceInventoryItem cInstItem = cItem as NWN2InstanceInventoryItem;
				if (cInstItem.Item != null)
				{
					cItemTemplate = cInstItem.Item;
				}
			}
			else
			{
				// Only blueprint and instance items are handled; any other subclass throws.
				throw(new Exception("What the heck is this thing you are sending me?"));
			}

			if (cItemTemplate == null)
			{
				return false;
			}

			TwoDAFile cBaseItemFile = TwoDAManager.Instance.Get("baseitems");
			string strSlots = cBaseItemFile["equipableslots"][cItemTemplate.BaseItem.Row].ToLower();
			bool bCanEquip = false;
			try
			{
				// The text may be decimal or hex; if parsing throws, the catch leaves bCanEquip
				// false.
				int iEquipableSlots = CommonUtils.ParseValueFromDecOrHex(strSlots);
				// Slot values act as bit flags, e.g. a mask of 0x30 and a slot value of 0x10 give
				// 0x10, which is nonzero, so the item fits.
				if ((iEquipableSlots & (int)m_eSlot) != 0)
				{
					bCanEquip = true;
				}
			}
			catch (Exception)
			{
			}
			
			return bCanEquip;
		}

		public string Slot
		{
			get { return OEILocalization.LocalizedEnumTypeConverter.GetLocalizedEnumString(m_eSlot); }
		}

		public bool IsBlueprint
		{
			get { return m_bBlueprint; }
			set { m_bBlueprint = value; }
		}

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public NWN2InventoryItem Item
		{
			get { return m_cItem; }
			set
			{
				m_cItem = value;
				// An item placed in an equipment slot is marked as not in the general inventory.
				if (m_cItem != null)
				{
					m_cItem.InInventory = false;
				}
			}
		}
	}
}
