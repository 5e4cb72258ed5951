/*
 * Defines the abstract base for items held in a creature's inventory. It stores the droppable and
 * pickpocketable flags, a grid position and an in-inventory marker. Only the two flags and the
 * position go to and from GFF fields, and subclasses extend LoadFromGFFStruct and SaveToStruct
 * through the virtual overrides.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Drawing;

using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;

using OEILocalization;

using NWN2Toolset.NWN2.Data.Blueprints;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public abstract class NWN2InventoryItem
	{
		bool		m_bDroppable;
		bool		m_bPickpocketable;
		Point		m_cInventoryPosition = new Point(0,0);
		bool		m_bInInventory;

		public NWN2InventoryItem()
		{
		}

		public override bool Equals(object obj)
		{
			NWN2InventoryItem theOtherThing = obj as NWN2InventoryItem;
			if (theOtherThing == null)
				return false;

			// Equal only when both flags, the position and the in-inventory marker all match.
			if((theOtherThing.Droppable != Droppable) || 
				(theOtherThing.Pickpocketable != Pickpocketable) ||
				(theOtherThing.InventoryPosition != InventoryPosition) ||
				(theOtherThing.InInventory != InInventory))
			{
				return false;
			}

			return true;
		}

		public override string ToString()
		{
			string strString = string.Empty;
			if (Droppable)
			{
				// Text is built from localized strings; with neither flag set the result is "".
				strString = RMManager.GetString(GetType(), "UI_ITEM_BROWSA_DROPPABLE");
			}

			if(Pickpocketable)
			{
				strString += RMManager.GetString(GetType(), "UI_MISC_BROWSKA_PICKPOCKETABLE");
			}

			return strString;
		}

		public virtual void LoadFromGFFStruct(GFFStruct cStruct)
		{
			Pickpocketable = (cStruct.GetByteSafe("Pickpocketable", 0) != 0);
			// The key is spelled "Dropable" here and in SaveToStruct, so both sides must keep that
			// spelling to round-trip.
			Droppable = (cStruct.GetByteSafe("Dropable", 0) != 0);
			// Positions are read as WORD values, so they load in the range 0 to 65535.
			m_cInventoryPosition.X = cStruct.GetWordSafe("Repos_PosX", 0);
			m_cInventoryPosition.Y = cStruct.GetWordSafe("Repos_PosY", 0);
		}

		public virtual void SaveToStruct(GFFStruct cStruct)
		{
			cStruct.Fields.Add(GFFField.CreateGFFField("Dropable", (byte)(Droppable ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("Pickpocketable", (byte)(Pickpocketable ? 1 : 0)));

			// Casting to ushort wraps out-of-range values, e.g. X = -1 is saved as 65535.
			cStruct.Fields.Add(GFFField.CreateGFFField("Repos_PosX", (ushort)m_cInventoryPosition.X));
			cStruct.Fields.Add(GFFField.CreateGFFField("Repos_PosY", (ushort)m_cInventoryPosition.Y));
		}

		public bool Droppable
		{
			get { return m_bDroppable; }
			set { m_bDroppable = value; }
		}

		public bool Pickpocketable
		{
			get { return m_bPickpocketable; }
			set { m_bPickpocketable = value; }
		}

		public Point InventoryPosition
		{
			get { return m_cInventoryPosition; }
			set { m_cInventoryPosition = value; }
		}

		[Browsable(false)]
		public abstract bool ValidItem
		{
			get;
		}

		/// <summary>
		/// Hidden from the property grid and not written by SaveToStruct; the equipment slot's Item
		/// setter clears it.
		/// </summary>
		[Browsable(false)]
		public bool InInventory
		{
			get { return m_bInInventory; }
			set { m_bInInventory = value; }
		}
	}
}
