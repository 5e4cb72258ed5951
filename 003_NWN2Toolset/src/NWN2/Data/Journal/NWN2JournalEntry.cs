/*
 * A journal entry with a numeric ID, an endpoint flag, localized text and a free-text comment. It
 * is read from a GFF struct by CreateFromStruct and written back by SaveToStruct using the same
 * four keys. The ID setter asks the parent category whether the new ID is already taken and keeps
 * the old value if so. The tree node and parent category are marked NonSerialized, so
 * serialization does not carry them with the entry.
 */
using System;
using GlacialComponents.Controls.GlacialTreeList;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.Data;
using System.Windows.Forms;
using System.ComponentModel;
using OEILocalization;
using OEIShared.Utils;
using OEIShared.IO.GFF;
using Demeanor;

namespace NWN2Toolset.NWN2.Data.Journal
{
	[Serializable]
	public class NWN2JournalEntry : IRunOnSerializationClone
	{
		#region Private Members
		[NonSerialized]
		private GTLTreeNode m_oTreeNode;
		[NonSerialized]
		private NWN2JournalCategory m_oParentCategory;
		private bool m_bEndpoint;
		/// <summary>
		/// Starts at 1 for entries built directly. CreateFromStruct overwrites it with the stored
		/// value, or with 0 when the field is absent.
		/// </summary>
		private uint m_nID = 1;
		private OEIExoLocString m_oEntryText = new OEIExoLocString();
		private string m_sComment = string.Empty;
		#endregion

		#region Constructors
		public NWN2JournalEntry()
		{
		}

		public NWN2JournalEntry(NWN2JournalCategory cCategory)
		{
			m_oParentCategory = cCategory;
		}
		#endregion

		public void InitCtorData()
		{
		}

		public static NWN2JournalEntry CreateFromStruct(GFFStruct cStruct)
		{
			// The entry is built without a parent category, and the ID below is written straight
			// to the field. No occupied-ID check is made while loading.
			NWN2JournalEntry newEntry = new NWN2JournalEntry();
			newEntry.m_nID = cStruct.GetDwordSafe(StringEncryptor.Decode("ᒲᒭ"), 0u);
			// Endpoint is stored as a 16-bit word, so any nonzero value reads as true and a
			// missing field reads as false.
			newEntry.m_bEndpoint = (cStruct.GetWordSafe(StringEncryptor.Decode("ᒮᓗᓍ"), (ushort)0) != 0 ? true : false);
			newEntry.Text = cStruct.GetExoLocStringSafe(StringEncryptor.Decode("ᒽᓎᓡᓝ"));
			newEntry.Comment = cStruct.GetStringSafe(StringEncryptor.Decode("ᒬᓘᓖᓖᓎᓗᓝ"));
			return newEntry;
		}

		public GFFStruct SaveToStruct()
		{
			GFFStruct entryStruct = new GFFStruct();
			entryStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.Decode("ᒬᓘᓖᓖᓎᓗᓝ"), m_sComment));
			// Written as word 1 or 0, matching the nonzero test in CreateFromStruct.
			entryStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.Decode("ᒮᓗᓍ"), (ushort)(m_bEndpoint ? 1 : 0)));
			entryStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.Decode("ᒲᒭ"), m_nID));
			entryStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.Decode("ᒽᓎᓡᓝ"), m_oEntryText));
			return entryStruct;
		}

		#region Properties
		[Browsable(false)]
		public GTLTreeNode TreeNode
		{
			get { return m_oTreeNode; }
			set { m_oTreeNode = value; }
		}

		internal NWN2JournalCategory ParentCategory
		{
			get { return m_oParentCategory; }
			set { m_oParentCategory = value; }
		}

		/// <summary>
		/// The unique ID.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2JournalCategory_ID")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "JournalEntry")]
		public uint ID
		{
			get { return m_nID; }
			set
			{
				// A taken ID is ignored silently: no exception is thrown and the old ID stays.
				// With no parent category, any value is accepted, including 0.
				if ((m_oParentCategory != null) && m_oParentCategory.IsIDOccupied(value))
					return;

				m_nID = value;
			}
		}

		/// <summary>
		/// Whether this Entry finishes the quest, or if it is an intermediate.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2JournalCategory_Endpoint")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "JournalEntry")]
		public bool Endpoint
		{
			get { return m_bEndpoint; }
			set { m_bEndpoint = value; }
		}

		/// <summary>
		/// Comments about this entry.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2JournalCategory_Comment")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "JournalEntry")]
		public string Comment
		{
			get { return m_sComment; }
			set { m_sComment = value; }
		}

		/// <summary>
		/// The actual message to display to the player..
		/// </summary>
		[Browsable(false)]
		public OEIExoLocString Text
		{
			get { return m_oEntryText; }
			set { m_oEntryText = value; }
		}
		#endregion

		[Browsable(false)]
		public static DataFormats.Format ClipboardFormat
		{
			// The clipboard format is looked up by the type's full name, so every call resolves to
			// the same registered format.
			get { return DataFormats.GetFormat(typeof(NWN2JournalEntry).FullName); }
		}
	}
}
